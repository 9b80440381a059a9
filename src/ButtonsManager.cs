using UnityEngine;

/// <summary>
/// Instantiates the button prefabs as children and switches between mouse and key control.
/// </summary>
public class ButtonsManager : MonoBehaviour 
{
	//variables
	private bool b_Mouse0Keys1;									//false = mouse, true = keys
	public System.Collections.Generic.List<GameObject> list_BtnsPre;				//to instantiate at start
	private System.Collections.Generic.List<GameObject> list_Btns;				//instantiated buttons
	/// <summary>
	/// KeysInput checks bounds against list_Btns but indexes this list, so every prefab needs a
	/// ButtonHandler for the indices to line up.
	/// </summary>
	private System.Collections.Generic.List<ButtonHandler> list_ButtonHandlers;		//just the buttons' scripts
	private int i_KeyFocusIndex;					//which button is given Return/Space presses for activation
	private Vector3 v3_prevMousePsn;		//mouse position when keys took over
	
	
	void Start () 
	{
		b_Mouse0Keys1 = false;
		i_KeyFocusIndex = -1;								//initialize to -1 for logic when starting with keys
		v3_prevMousePsn = Vector3.zero;
		list_Btns = new System.Collections.Generic.List<GameObject>();
		list_ButtonHandlers = new System.Collections.Generic.List<ButtonHandler>();
		
		//create buttons at Start() for inspector usage of defining which buttons are made
		foreach(GameObject btn in list_BtnsPre)
		{
			GameObject buildBtn = Instantiate(btn) as GameObject;
			buildBtn.transform.parent = transform;
			list_Btns.Add(buildBtn);
		}
		//register object scripts
		for(int i=0; i<list_Btns.Count; i++)
		{
			if(list_Btns[i].GetComponent<ButtonHandler>())
			{
				list_ButtonHandlers.Add(list_Btns[i].GetComponent<ButtonHandler>());
			}
		}
	}
	
	void Update () 
	{
		//check for switches in input method (eg, pressing key with mouse)
		CheckChangeOfControls();
		
		// This runs in the same frame as the switch and sees the same key press. Up goes from
		// Count to Count-1 (the bottom button); Down goes from -1 to 0 (the top button).
		if(b_Mouse0Keys1 == true)
		{
			KeysInput();
		}
	}
	
	//----------------------------------- utility functions
	/*
	CheckChangeOfControls
	switch input mode to the latest kind of command
	*/
	private void CheckChangeOfControls()
	{
		if(b_Mouse0Keys1 == false)
		{
			//from mouse to keys if navigation keys pressed
			if(Input.GetKeyDown(KeyCode.UpArrow) == true || Input.GetKeyDown(KeyCode.W) == true)
			{			
				//1 past the last button, so the following decrement lands on the bottom button
				i_KeyFocusIndex = list_Btns.Count;
				ToggleControls(true);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) == true || Input.GetKeyDown(KeyCode.S) == true)
			{	
				i_KeyFocusIndex = -1;
				ToggleControls(true);
			}
		}
		else if(b_Mouse0Keys1 == true)
		{
			//from keys to mouse if mouse moved since keys took over
			if((Input.mousePosition - v3_prevMousePsn).magnitude > 0.0f)
			{
				// Any mouse movement since keys took over switches back to mouse mode.
				ToggleControls(false);
			}
		}
	}
	
	
	private void ToggleControls(bool mouse0keys1)
	{
		if(mouse0keys1 == true)
		{
			v3_prevMousePsn = Input.mousePosition;
		}
		
		// The OS cursor is hidden in key mode.
		Screen.showCursor = !mouse0keys1;
		
		ResetAllButtonsFocus(mouse0keys1);	//sets mode and Idle state on all buttons
		
		//toggle flag for disabling/enabling MouseUpdate() vs KeyUpdate()
		b_Mouse0Keys1 = mouse0keys1;
	}
	
	
	private void ResetAllButtonsFocus(bool toggleCtrl)
	{
		foreach(ButtonHandler btn in list_ButtonHandlers)
		{
			btn.mouse0keys1 = toggleCtrl;			//resets mode in button individually
			btn.SetIdle();							//changes image and flags to Idle
		}
	}
	
	
	private void KeysInput()
	{
		// BUTTON KEY COMMAND - pass key presses to the focused button
		if(i_KeyFocusIndex > -1 && i_KeyFocusIndex < list_Btns.Count)
		{
			// Return or Space goes to the button focused at the start of the frame, before arrows
			// move focus.
			list_ButtonHandlers[i_KeyFocusIndex].KeyUpdate();
		}
		
		//shift key focus to prev and set new focus with wraparound
		if(i_KeyFocusIndex <= list_Btns.Count)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow) == true || Input.GetKeyDown(KeyCode.W) == true)
			{
				// An index of Count means no button is focused yet, so there is nothing to set
				// idle.
				if(i_KeyFocusIndex < list_Btns.Count)
				{
					list_ButtonHandlers[i_KeyFocusIndex].SetIdle();
				}
				i_KeyFocusIndex--;
				WraparoundKeyIndex();
				//set highlight to focused state on focused button
				list_ButtonHandlers[i_KeyFocusIndex].SetFocused();
			}
		}
		
		//shift key focus to next and set new focus with wraparound
		if(i_KeyFocusIndex >= -1)
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) == true || Input.GetKeyDown(KeyCode.S) == true)
			{		
				if(i_KeyFocusIndex > -1)	//field is default to -1 so it runs through on 1st key down press
				{
					list_ButtonHandlers[i_KeyFocusIndex].SetIdle();
				}
				i_KeyFocusIndex++;
				WraparoundKeyIndex();
				//set highlight to focused state on focused button
				list_ButtonHandlers[i_KeyFocusIndex].SetFocused();
			}
		}
	}
	
	private void WraparoundKeyIndex()
	{
		// With 3 buttons, -1 wraps to 2 and 3 wraps to 0.
		if(i_KeyFocusIndex == -1)			//set up index to wraparound
		{
			i_KeyFocusIndex = list_Btns.Count - 1;
		}
		else if(i_KeyFocusIndex == list_Btns.Count)
		{
			i_KeyFocusIndex = 0;
		}
	}
}
