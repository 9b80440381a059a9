using UnityEngine;
using System.Collections;

public class DropPlatform : MonoBehaviour {
	public float hangTime = 1.0f;
	
	// Use this for initialization
	void Start () {
		name = "Drop Platform";
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Any contact by the player starts the drop, including repeated landings, each of which starts
	/// another coroutine.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collider) {
		if (collider.gameObject.tag == "Player") {
			ActivateDrop();
		}
	}

	public void ActivateDrop() {
		StartCoroutine("Drop");
	}

	/// <summary>
	/// Waits hangTime seconds, then lets gravity move the platform; it is destroyed 2.5 seconds
	/// after falling starts.
	/// </summary>
	IEnumerator Drop() {
		yield return new WaitForSeconds (hangTime);
		// turn off kinematic, so it can move with gravity
		gameObject.rigidbody2D.isKinematic = false;
		// destroy after 2.5 seconds
		StartCoroutine("Destroy");
	}
	
	IEnumerator Destroy() {
		yield return new WaitForSeconds (2.5f);
		Destroy (gameObject);
	}
}
