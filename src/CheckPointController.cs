using UnityEngine;

/// <summary>
/// Drops the player back at the last checkpoint touched on this level when he dies.
/// </summary>
public class CheckPointController : MonoBehaviour
{
	public static GameObject WorldCheckPoint;
	public static bool triggerStartPoint;
	public static CheckPointController CPcontrol;

	// True for the one frame of a drop, so the enemies' sight cones forget the player.
	public bool dropCheck;

	private GameObject player;

	void Awake ()
	{
		CPcontrol = this;
	}

	void Start ()
	{
		player = GameObject.Find ("Player");
	}

	void Update ()
	{
		dropCheck = false;
		PlayerBehaviour playerScript = player.GetComponent<PlayerBehaviour> ();
		if (playerScript.state == PlayerBehaviour.State.Dying && triggerStartPoint && WorldCheckPoint != null)
		{
			PlayerStatus playerStat = player.GetComponent<PlayerStatus> ();
			player.transform.position = WorldCheckPoint.transform.position;
			playerStat.currentHealth = playerStat.health;
			playerScript.state = PlayerBehaviour.State.Idle;
			playerScript.restrictMovement = false;
			playerScript.ResetAnim ();
			dropCheck = true;
		}
	}
}
