using UnityEngine;

/// <summary>
/// Sprite button that calls functionMessage on managerGO. Mouse mode uses the OnMouse events; key
/// mode relies on ButtonsManager calling KeyUpdate.
/// </summary>
public class ButtonHandler : MonoBehaviour 
{
	//variables
	//user inputs
	public string functionMessage;				//manager GameObject method to call
	public GameObject managerGO;			//set to this object's ButtonsManager
	//internals
	private SpriteRenderer sprRdr;		//initialized at start
	private bool isFocused;				//mouse over, or otherwise tagged for next Enter
	private bool isClicked;				//mouse pressed (no release) or Enter just pressed
	public bool mouse0keys1;	// ButtonsManager classifies this for all Buttons.  Keep it false if you're not using a Manager
	//public button images
	public Sprite spr_Idle;
	public Sprite spr_Focused;
	public Sprite spr_Triggered;
	// Sound Clips;
	public GameObject hoverSnd;
	public GameObject clickSnd;
	private bool isHoverSnd;
	private bool isClickSnd;	
	//for selecting scenes to load
	public int levelInt;	// CurrentLevel -1
	
	//start
	void Start () 
	{
		isFocused = false;
		isClicked = false;
		isHoverSnd = false;
		isClickSnd = false;
		mouse0keys1 = false;
		sprRdr = gameObject.GetComponent<SpriteRenderer>();
		
		//look up the manager object in the scene by name
		GameObject tempManager = GameObject.Find(managerGO.name);
		// The assigned object is only used for its name; the first scene object with that name
		// replaces it, or null if none exists.
		managerGO = tempManager;
	}
	
	
	//mouse and keys functions ---------------------------
	/*
	KeyUpdate
	mouse0keys1 = true - for Button keypresses
	*/
	public void KeyUpdate()
	{
		//Trigger on press of Return or Space if focused
		if(isFocused == true && isClicked == false)
		{		
			// GetKeyDown is true for one frame only, so each press triggers once.
			if(Input.GetKeyDown(KeyCode.Return) == true || Input.GetKeyDown(KeyCode.Space) == true)
			{
				SetTriggered();
			}
		}
	}
	
	
	/*
	MouseUpdate
	mouse0keys1 = false - for Button mouse usage
	*/
	public void MouseUpdate()
	{
		if(isFocused == false && isClicked == false)
		{
			SetIdle();
		}
		else if(isFocused == true && isClicked == false)
		{
			SetFocused();
		}
		//trigger the button when clicked
		if(isClicked == true)
		{
			SetTriggered();			
		}
	}
	
	
	/*
	ChangeState
	*/
	public void SetIdle()
	{
		isFocused = false;
		isClicked = false;
		sprRdr.sprite = spr_Idle;
		isHoverSnd = false;
		isClickSnd = false;
	}
	
	public void SetFocused()
	{
		isFocused = true;
		isClicked = false;
		// Without a cached SpriteRenderer it returns before the hover sound.
		if(sprRdr)
		{
			sprRdr.sprite = spr_Focused;
		}
		else
		{
			return;
		}
		
		// The hover sound plays once per focus; SetIdle clears the flag so the next focus plays it
		// again.
		if(isHoverSnd == false)
		{
			Instantiate(hoverSnd, Vector3.zero, Quaternion.identity);
			isHoverSnd = true;
			isClickSnd = false;
		}
	}
	
	public void SetTriggered()
	{
		isClicked = true;
		sprRdr.sprite = spr_Triggered;
		// isClicked is true only during this call, because it is cleared right after.
		managerGO.SendMessage(functionMessage);	
		//reset click flag right after sending the message
		isClicked = false;
		
		// The click sound plays again only after SetIdle, or after SetFocused plays the hover
		// sound.
		if(isClickSnd == false)
		{
			Instantiate(clickSnd, Vector3.zero, Quaternion.identity);
			isClickSnd = true;
		}
	}	
	
	
	//mouse events, ignored while in key mode
	void OnMouseOver()
	{
		if(mouse0keys1 == false)
		{
			isFocused = true;
			MouseUpdate();
		}
	}
	
	//only a focused button can be clicked
	void OnMouseDown()
	{
		// Clearing focus then calling MouseUpdate goes straight to SetTriggered, so the action
		// fires on press, not release.
		if(isFocused == true && mouse0keys1 == false)
		{
			isFocused = false;
			isClicked = true;
			MouseUpdate();
		}
	}
	
	/// <summary>
	/// On release both flags are cleared, so MouseUpdate returns the button to Idle.
	/// </summary>
	void OnMouseUpAsButton()
	{
		if(mouse0keys1 == false)
		{
			isClicked = false;
			isFocused = false;
			MouseUpdate();
		}
	}
	
	//handle mouse moving off the button
	void OnMouseExit()
	{
		if(mouse0keys1 == false)
		{
			isFocused = false;
			isClicked = false;
			MouseUpdate();
		}
	}
}
