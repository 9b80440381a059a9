/*
 * Applies pickups the player touches. A health chip sets PlayerStatus flags when current health is
 * at most 99.9, and a timer chip sets the merge timer to 5 when it is below 5. Each spawns an
 * effect and plays a sound once, then destroys itself.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
	PlayerStatus player;
	public GameObject pickupPS;
	public GameObject pickUpSnd;
	bool isPlayed;

	void Start () {
		player = GameObject.Find ("Player").GetComponent<PlayerStatus>();
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.name == "Player") {
			if (gameObject.tag == "Health Chip") {
				if (player.currentHealth <= 99.9f) {
					Instantiate (pickupPS, transform.position, Quaternion.identity);
					player.isHC = true;
					player.addedHP = false;
					if (!isPlayed) {
						Instantiate (pickUpSnd, Vector3.zero, Quaternion.identity);
						isPlayed = true;
					}
					Destroy (gameObject);
				} else if (player.currentHealth >= 100) {
					return;
				}
			}
			if (gameObject.tag == "Timer Chip") {
				GameObject temp = GameObject.FindGameObjectWithTag("GUI");
				// If the timer is already 5 or more, the chip stays in place and can be picked up
				// on a later entry.
				if(temp.GetComponent<MergeBehavior>().TimerCheck() < 5){
					Instantiate(pickupPS, transform.position, Quaternion.identity);
					temp.GetComponent<MergeBehavior>().SetTimer(5);
					if (!isPlayed) {
						Instantiate (pickUpSnd, Vector3.zero, Quaternion.identity);
						isPlayed = true;
					}
					Destroy(gameObject);
				}
			}
		}
	}
}
