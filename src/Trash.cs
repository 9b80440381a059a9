using UnityEngine;

/// <summary>
/// Fades out over 2 seconds while it drifts up 0.02 units per frame; the drift depends on frame
/// rate.
/// </summary>
public class Trash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 2, "easeType", "easeInSine"));
		Vector3 pos = this.transform.position;
		pos.x -= 3f;
		this.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = this.transform.position;
		pos.y += 0.02f;
		this.transform.position = pos;
	}
}
