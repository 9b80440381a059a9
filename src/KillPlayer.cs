/*
 * Kills the player on contact from above and spawns hit and destroy effects. When this object is
 * destroyed, it clears the active flag on its child TrapActivate.
 */
using UnityEngine;

public class KillPlayer : MonoBehaviour {
	public GameObject playerhit2PS;
	public GameObject destroyPS;
	PlayerStatus playerStat;
	TrapActivate trapAct;
	
	// Use this for initialization
	void Start () {
		playerStat = GameObject.Find ("Player").GetComponent<PlayerStatus> ();
		trapAct = GetComponentInChildren<TrapActivate> ();
	}
	
	void OnDestroy() {
		trapAct.trapActive = false;
	}
	
	void OnCollisionEnter2D(Collision2D collider) {
		if (collider.gameObject.tag == "Player") {
			// Only a hit from above counts: this object's y must be more than one unit above the
			// player's, e.g. 3.5 against 2.
			if (transform.position.y > collider.transform.position.y + 1) {
				Instantiate (playerhit2PS, collider.transform.position, Quaternion.identity);
				Instantiate (destroyPS, transform.position, Quaternion.identity);
				collider.gameObject.GetComponent<PlayerBehaviour>().SwitchState("Dying");
			}
		}
	}
}
