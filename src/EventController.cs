using UnityEngine;

/// <summary>
/// The boss arena's wall: the player entering its trigger starts the boss event.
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
}
