/*
 * Keeps one scene-surviving sprite that tracks the mouse in world space in place of the hidden
 * system pointer, and removes itself once the SystemController's getCursor is no longer true.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {

	private static Cursor instance = null;
	/// <summary>
	/// Found lazily by scene search, so the first copy found is the one Awake keeps.
	/// </summary>
	public static Cursor Instance {
		
		get {
			if (instance == null)
			{
				instance = (Cursor)FindObjectOfType(typeof(Cursor));
			}
			return instance;
		}
	}
	
	private void Awake()
	{
		if(Instance !=this)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad (gameObject);
		}
	}
	
	private Vector3 mousePos;
	public GameObject trail;
	private SystemController sysCtrl;
	
	// Use this for initialization
	void Start () 
	{
		Instantiate(trail);
		DontDestroyOnLoad (gameObject);
		
		Screen.showCursor = false;
		sysCtrl = GameObject.Find("_SystemController").GetComponent<SystemController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		mousePos = Input.mousePosition;
		mousePos = Camera.main.ScreenToWorldPoint(mousePos);
		// Offset from the pointer by +0.3 right, 0.3 down and +1 in depth.
		transform.position = new Vector3(mousePos.x + .3f, mousePos.y - .3f, mousePos.z+1);
		
		if(sysCtrl.getCursor != true)
			Destroy(gameObject);
		
		if(Screen.showCursor)
			Screen.showCursor = false;
	}
}
