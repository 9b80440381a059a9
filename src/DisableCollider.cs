/*
 * Links a faded sprite to the player's climbing. While the player overlaps this object and its
 * sprite alpha is 0.5 or less, the climb flags on the player's CheckClimb child are cleared and
 * gravity is set to 4. This is skipped if up was held on the ground during the previous stay call.
 */
using UnityEngine;

public class DisableCollider : MonoBehaviour {
	public GameObject player;
	private bool doNothing;
	
	// Use this for initialization
	void Start () {
		doNothing = false;
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<SpriteRenderer> ().color.a > 0.5) {
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	
	void OnTriggerStay2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player") {
			if(GetComponent<SpriteRenderer> ().color.a <= 0.5f){
				DeactivateClimb();
			}
		}
		
		// doNothing is updated only after DeactivateClimb has already run, so this result applies
		// to the next stay call.
		if(Input.GetKey(KeyCode.UpArrow) && collider.gameObject.tag == "Player" && GetComponent<SpriteRenderer> ().color.a <= 0.5f && player.GetComponent<PlayerBehaviour>().onGround){
			doNothing = true;
		}else{
			doNothing = false;
		}
	}
	
	void DeactivateClimb() {
		if(doNothing == false){
			player.rigidbody2D.gravityScale = 4;
			player.transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().climbing = false;
			player.transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().canClimb = false;
			player.transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().anim.SetBool("isClimbing", false);
			player.transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().drop = true;
		}
	}
}
