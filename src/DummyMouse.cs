using UnityEngine;

/// <summary>
/// Moves this object to the mouse each frame so trigger colliders on the buttons can detect
/// hovering.
/// </summary>
public class DummyMouse : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 mousePos = Input.mousePosition;
		// The mouse position has z = 0, so the world point lands on the camera's own z plane.
		transform.position = Camera.main.ScreenToWorldPoint(mousePos);
	}
}
