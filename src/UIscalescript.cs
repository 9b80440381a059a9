using UnityEngine;

/// <summary>
/// Holds only empty Start and Update.
/// </summary>
public class UIscalescript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
