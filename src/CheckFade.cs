using UnityEngine;

public class CheckFade : MonoBehaviour {
	private Transform theHead;
	private Transform visionCone;
	// Use this for initialization
	void Start () {
		theHead = transform.Find ("Head Model");
		// Needs the child path Head Model/Head/VisionCone, or Start throws.
		visionCone = theHead.transform.Find ("Head").transform.Find ("VisionCone");

	}
	
	// Update is called once per frame
	void Update () {
		CheckPlane ();
	
	}

	void CheckPlane()
	{
		// Once the sprite is half faded or more, the vision cone drops its detection every frame.
		if (gameObject.GetComponent<SpriteRenderer>().color.a <= 0.5f) 
		{
			visionCone.gameObject.GetComponent<EnemySight>().detected = false;
		}
	}
}
