/*
 * Scrolls the object against its local right axis at spd units per second while the game is
 * unpaused. Once x drops below -endPoint, it jumps forward by nxtSpnPoint, or is destroyed if
 * respawn is false.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {
	public float spd;
	public float endPoint;
	public float nxtSpnPoint;
	bool respawn;
	GameController gameCtrl;
	// Use this for initialization
	void Start () {
		gameCtrl = GameObject.Find ("_GameController").GetComponent<GameController>();
		respawn = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameCtrl.isPaused == false && gameCtrl.isGameOver == false) {
			Vector3 pos = transform.position;
			
			pos -= transform.right * spd * Time.deltaTime;
			
			if (transform.position.x < -endPoint) {
				if (respawn) {
					pos.x += nxtSpnPoint;
				} else {
					Destroy (gameObject);
				}
			}
			transform.position = pos;
		}
	}
}
