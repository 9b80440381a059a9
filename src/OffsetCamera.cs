using UnityEngine;

/// <summary>
/// Only holds the two public values; nothing here reads them.
/// </summary>
public class OffsetCamera : MonoBehaviour {
	public float y_Axis;
	public float x_Axis;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
