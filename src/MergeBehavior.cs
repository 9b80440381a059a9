using UnityEngine;

/// <summary>
/// Tab merges the two planes while the merge timer lasts. The timer drains while merging and
/// recharges at rechargeValue per second otherwise, up to the player's "MergeTimer" stat.
/// </summary>
public class MergeBehavior : MonoBehaviour
{
	public static bool triggerMerge;

	public float timer;
	public float rechargeValue = 0.25f;

	public GameObject mergeFeedback;
	public GameObject mergeInSnd;
	public GameObject mergeOutSnd;

	private PlayerBehaviour player;
	private GameController gameCtrl;

	void Start ()
	{
		player = GameObject.Find ("Player").GetComponent<PlayerBehaviour> ();
		gameCtrl = GameObject.Find ("_GameController").GetComponent<GameController> ();
		timer = FullTimer ();
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Tab))
		{
			if (triggerMerge)
			{
				EndMerge ();
			}
			else if (timer > 0 && PlayerCamera.isToPlayer && !gameCtrl.isPaused && !gameCtrl.isGameOver && !player.restrictMovement)
			{
				triggerMerge = true;
				Instantiate (mergeFeedback, player.transform.position, Quaternion.identity);
				Instantiate (mergeInSnd, Vector3.zero, Quaternion.identity);
			}
		}

		if (triggerMerge)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				timer = 0;
				EndMerge ();
			}
		}
		else
		{
			timer = Mathf.Clamp (timer + rechargeValue * Time.deltaTime, 0, FullTimer ());
		}
	}

	private float FullTimer ()
	{
		return player.GetPlayerStatsModifier ("MergeTimer");
	}

	private void EndMerge ()
	{
		triggerMerge = false;
		Instantiate (mergeOutSnd, Vector3.zero, Quaternion.identity);
	}

	public float TimerCheck ()
	{
		return timer;
	}

	public void SetTimer (float time)
	{
		timer = time;
	}

	/// <summary>
	/// At a level end: any merge ends and the timer is full again.
	/// </summary>
	public void CheckResetTimer ()
	{
		if (triggerMerge)
		{
			EndMerge ();
		}
		timer = FullTimer ();
	}

	/// <summary>
	/// On death: any merge ends and the player lets go of ladders.
	/// </summary>
	public void DeactivateClimb ()
	{
		if (triggerMerge)
		{
			EndMerge ();
		}
		player.transform.Find ("CheckClimb").GetComponent<ClimbBehaviour> ().StopAllClimb ();
	}
}
