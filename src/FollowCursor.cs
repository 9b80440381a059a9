/*
 * Moves its object beside the mouse each frame and keeps it across scene loads, destroying it once
 * the SystemController stops allowing the cursor.
 */
using UnityEngine;

public class FollowCursor : MonoBehaviour 
{
	private Vector3 mousePos;
	private SystemController sysCtrl;
	
	void Start()
	{
		sysCtrl = GameObject.Find("_SystemController").GetComponent<SystemController>();
		
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		mousePos = Input.mousePosition;
		mousePos = Camera.main.ScreenToWorldPoint(mousePos);
		transform.position = new Vector3(mousePos.x + 0.5f, mousePos.y - 0.5f, mousePos.z + 0.1f);
		
		if(sysCtrl.getCursor != true)
			Destroy(gameObject);
	}
}
