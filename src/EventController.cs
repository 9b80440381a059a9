using UnityEngine;

/// <summary>
/// The boss arena's wall: the player entering its trigger starts the boss event, which ends when
/// the wall goes.
/// </summary>
public class EventController : MonoBehaviour
{
	public bool eventCheck;

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			eventCheck = true;
			Camera.main.GetComponent<PlayerCamera> ().eventMode = true;
		}
	}

	// The wall goes when its fight is over, and the event ends with it.
	void OnDestroy ()
	{
		if (eventCheck && Camera.main)
		{
			Camera.main.GetComponent<PlayerCamera> ().eventMode = false;
		}
	}
}
