using UnityEngine;

/// <summary>
/// The trigger under a KillPlayer trap: the player entering it drops the trap.
/// </summary>
public class TrapActivate : MonoBehaviour
{
	public bool trapActive;

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			trapActive = true;
			transform.parent.rigidbody2D.isKinematic = false;
		}
	}
}
