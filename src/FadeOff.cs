using UnityEngine;

public class FadeOff : MonoBehaviour {
	GameObject player;
	Color objectColor;
	Vector3 oldValue;
	public bool contacted;
	Color oldColor;
	bool _once = false;
	public GameObject effect;
	GameController gameCtrl;
	
	// Use this for initialization
	void Start () {
		gameCtrl = GameObject.Find ("_GameController").GetComponent<GameController>();
		player = GameObject.Find ("Player");
		oldValue = transform.position; 
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing changes while paused or after game over, so depth and colour stay as they were.
		if (gameCtrl.isPaused == false && gameCtrl.isGameOver == false) {
			// Used for checking if the player is in between or at the same z-axis level of the platform
			if (player.transform.position.z != transform.position.z) {
				// Changing the layer for only the platform objects
				if (tag == "Platform") {
					// Off the player's depth, platforms move to the Laser layer so they stop
					// acting as ground.
					gameObject.layer = LayerMask.NameToLayer ("Laser");
				}
				// Making the parent object transparent
				if (GetComponent<SpriteRenderer> () != null) {
					Color temp = GetComponent<SpriteRenderer> ().color;
					// Grey half-alpha marks an unmerged object; red half-alpha marks one the
					// player has touched. Both use alpha 0.5, which DisableCollider reads as
					// faded.
					if (contacted == false) {
						temp.r = 0.5f;
						temp.g = 0.5f;
						temp.b = 0.5f;
						temp.a = 0.5f;
						GetComponent<SpriteRenderer> ().color = temp;
					}
					// Changing the child's color to red, means there is player interaction with the parent
					else {
						temp.r = 1;
						temp.g = 0;
						temp.b = 0;
						temp.a = 0.5f;
						GetComponent<SpriteRenderer> ().color = temp;
					}
					if (tag == "Ladder" || tag == "Enemy") {
						// If there is a child that has this script and has a rigidbody
						if (rigidbody2D != null) {
							// fixed angle is true, so the child doesn't rotate
							rigidbody2D.fixedAngle = true;
						}
						// Collisions between layers 2 and 9 are ignored while a ladder or enemy is
						// off the player's depth, and restored when it shares the depth.
						Physics2D.IgnoreLayerCollision (2, 9, true);
					}
					if (tag == "Platform" || tag == "StoneHold") {
						// When the player merges child object with the parent
						// The child turns into a trigger, so the player can pass through it
						collider2D.isTrigger = true;
						// Retagging to PlatformDiff lets the same-depth branch recognise the
						// object and turn the trigger back off.
						collider2D.tag = "PlatformDiff";
					}
				}
			}
			// Here the player is at the same z-axis height as the platform
			else if (player.transform.position.z == transform.position.z) {
				// Here the player has not collided with the child platform yet
				contacted = false;
				// Changing the layer back to normal
				if (tag == "Platform") {
					gameObject.layer = LayerMask.NameToLayer ("Ground");
				}
				// Making the parent object fully opaque when they are at the same z-axis height
				if (GetComponent<SpriteRenderer> () != null) {
					Color temp = GetComponent<SpriteRenderer> ().color;
					temp.r = 1;
					temp.g = 1;
					temp.b = 1;
					temp.a = 1;
					// Only restores colour when red is below 1, so a sprite already at full red is
					// left as it is.
					if(GetComponent<SpriteRenderer> ().color.r < temp.r)
						GetComponent<SpriteRenderer> ().color = temp;
					if (tag == "Ladder" || tag == "Enemy") {
						if (rigidbody2D != null) {
							rigidbody2D.fixedAngle = true;
						}
						Physics2D.IgnoreLayerCollision (2, 9, false);
					}
					if (tag == "PlatformDiff" || tag == "StoneHold") {
						// They're no longer a trigger, so the player can collide with them again
						collider2D.isTrigger = false;
						collider2D.tag = "Platform";
					}
				}
			}
			// StoneHold objects stay at their original depth and are left out of the merge
			if(tag != "StoneHold"){
				// As long as the MergeBehavior is true, the the parent-child stays at the same z-axis height
				if (MergeBehavior.triggerMerge == true) {
					Vector3 temp = transform.position;
					// oldValue holds the home depth; the effect spawns once per merge, only for
					// platforms that were on another depth.
					if(oldValue.z != player.transform.position.z && !_once){
						if(tag == "PlatformDiff"){
							Instantiate(effect, transform.position, Quaternion.identity);
						}
						_once = true;
					}
					
					// During a merge every non-StoneHold object follows the player's z each frame.
					temp.z = player.transform.position.z;
					transform.position = temp;
				}
				// When the merge ends, the objects are set back to their original positions
				else if (MergeBehavior.triggerMerge == false) {
					if(tag == "Enemy" || tag == "Platform"){
						// Enemies and platforms keep their current x and y on return, so only
						// depth snaps back; other tags return to their start position entirely.
						oldValue.x = transform.position.x;
						oldValue.y = transform.position.y;
					}
					_once = false;
					transform.position = oldValue;
				}
			}
		}
	}
}
