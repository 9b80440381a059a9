/*
 * Shows one mergeFB instance at the parent's x and y, at z 0, while the player is inside this
 * trigger. onScreen stops a second copy being made, and leaving the trigger destroys the copy.
 */
using UnityEngine;

public class MergeFeedback : MonoBehaviour {
	public GameObject mergeFB;
	GameObject mergeOnly;
	bool onScreen;

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player" && onScreen == false) {
			Vector3 temp = transform.parent.position;
			mergeOnly = Instantiate(mergeFB, new Vector3(temp.x, temp.y, 0), Quaternion.identity) as GameObject;
			mergeOnly.transform.parent = transform.parent;
			onScreen = true;
		}
	}

	void OnTriggerExit2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player") {
			Destroy(mergeOnly);
			onScreen = false;
		}
	}
}
