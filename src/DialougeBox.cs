/*
 * Drives the Animator on diagBox from whether the player is in this trigger. It starts frozen at
 * speed 0, runs at speed 1 when the player enters, and is set to -1 when the player leaves.
 */
using UnityEngine;

public class DialougeBox : MonoBehaviour {
	public GameObject diagBox;
	private Animator dBoxAnim;

	// Use this for initialization
	void Start () {
		dBoxAnim = diagBox.GetComponent<Animator> ();
		dBoxAnim.speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player") {
			dBoxAnim.speed = 1;
			Debug.Log("in");
		}
	}

	void OnTriggerExit2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player") {
			dBoxAnim.speed = -1;
			Debug.Log("out");
		}
	}
}
