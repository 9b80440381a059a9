/*
 * Moves the object along x at 3 units per second and carries a player touching it. With
 * distanceBased, it bounces between pos.x - leftPos and pos.x + rightPos, where pos is the start
 * position. Otherwise it moves until it hits something other than the player, which flips
 * moveRight. Movement runs only while the game is neither paused nor over, but alwaysMove keeps a
 * distance-based platform moving at those times. While the player stays in contact, their
 * moveSpeed is changed by the arrow and space keys, and it is reset to 5 when they leave.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
	public float rightPos = 2;
	public float leftPos = 2;
	public Vector3 pos;
	public Vector3 tempPos;
	public bool moveRight = true;
	public bool alwaysMove;
	public bool distanceBased = true;
	float playerMovespeed = 1;
	GameController gameCtrl;
	GameObject player;
	public AudioClip moveLeftSnd;
	public AudioClip moveRightSnd;

	// Use this for initialization
	void Start () {
		gameCtrl = GameObject.Find ("_GameController").GetComponent<GameController>();
		player = GameObject.Find ("Player");
		pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameCtrl.isPaused == false && gameCtrl.isGameOver == false) {
			if (distanceBased) {
				tempPos = transform.position;
				if (moveRight) {
					// The bound is checked before each step, so the platform turns back on the
					// first frame x is at or past it. For example, with a start x of 0 and
					// rightPos of 2, it turns once x reaches 2.
					if (transform.position.x < pos.x + rightPos) {
						tempPos.x += Time.deltaTime * 3;
						transform.position = tempPos;
					} else {
						moveRight = false;
					}
				} else if (!moveRight) {
					if (transform.position.x > pos.x - leftPos) {
						tempPos.x -= Time.deltaTime * 3;
						transform.position = tempPos;
					} else {
						moveRight = true;
					}
				}
			} else {
				tempPos = transform.position;
				if (moveRight) {
					tempPos.x += Time.deltaTime * 3;
					transform.position = tempPos;
				} else if (!moveRight) {
					tempPos.x -= Time.deltaTime * 3;
					transform.position = tempPos;
				}
			}
		}
		// alwaysMove repeats the bounded step when the pause check fails, so it keeps moving while
		// paused.
		else if (alwaysMove && distanceBased) {
			tempPos = transform.position;
			if (moveRight) {
				if (transform.position.x < pos.x + rightPos) {
					tempPos.x += Time.deltaTime * 3;
					transform.position = tempPos;
				} else {
					moveRight = false;
				}
			} else if (!moveRight) {
				if (transform.position.x > pos.x - leftPos) {
					tempPos.x -= Time.deltaTime * 3;
					transform.position = tempPos;
				} else {
					moveRight = true;
				}
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D collider) {
		if (collider.gameObject.name == "Player") {
			if (!moveRight) {
				// Moves the player by the same 3 units per second as the platform, so they ride
				// along with it; playerMovespeed of 1 keeps the two speeds equal.
				player.gameObject.transform.Translate (new Vector3 (-playerMovespeed, 0, 0) * (Time.deltaTime * 3), Space.World);
				if (Input.GetKeyDown (KeyCode.LeftArrow)) {
					// Walking in the platform's direction lowers moveSpeed to 3, while walking
					// against it, releasing the key or jumping sets it back to 5.
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 3;
				}
				
				if (Input.GetKeyDown (KeyCode.RightArrow)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
				}
				
				if (Input.GetKeyUp (KeyCode.LeftArrow)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
				}
				if (Input.GetKeyDown (KeyCode.Space)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
				}
			} else if (moveRight) {
				player.gameObject.transform.Translate (new Vector3 (playerMovespeed, 0, 0) * (Time.deltaTime * 3), Space.World);
				if (Input.GetKeyDown (KeyCode.RightArrow)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 3;
				}
				
				if (Input.GetKeyDown (KeyCode.LeftArrow)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
				}
				
				if (Input.GetKeyUp (KeyCode.RightArrow)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
				}
				if (Input.GetKeyDown (KeyCode.Space)) {
					player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
				}
			}
		}
	}
	
	void OnCollisionExit2D(Collision2D collider) {
		if (collider.gameObject.name == "Player") {
			player.gameObject.GetComponent<PlayerBehaviour> ().moveSpeed = 5;
		}
	}
	
	void OnCollisionEnter2D(Collision2D collider) {
		// Only free-moving platforms reverse on a collision, and never on one with the player.
		if (distanceBased == false) {
			if (collider.gameObject.tag != "Player") {
				moveRight = !moveRight;
			}
		}
	}
}
