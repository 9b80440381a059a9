/*
 * Lays out one menu's buttons in a column and tracks which button has keyboard focus. Start
 * positions the buttons by the layout flags that are set. Each frame, Update runs CheckMouse,
 * KeyboardInput and Highlight in that order, so a button under the dummy mouse claims the index
 * before the arrow keys can move it, and then focus is pushed to each btnGeneric in buttonArray.
 * Space or Return activates the focused button directly, choosing toggle, quit, clear data or
 * scene load by that button's flags.
 */
using UnityEngine;

public class _MainMenuController : MonoBehaviour {
	// Attributes
	private float initialX = 0f;
	private float initialY = 0.2f;
	/// <summary>
	/// In the main layout, button i sits at y = 0.2 - 0.9*i, so four buttons land at 0.2, -0.7,
	/// -1.6 and -2.5.
	/// </summary>
	private float diffY = -0.9f;
	
	private float initialX_quit = 0f;
	private float initialY_quit = -3.0f;
	/// <summary>
	/// The quit layout stacks upward: y = -3.0 + 1.2*i, giving -3.0 and then -1.8.
	/// </summary>
	private float diffY_quit = 1.2f;
	
	public GameObject[] buttonArray;
	private int indexButton = 0;
	private int indexMouse = 0;
	
	public bool mainSort = false;
	public bool optionsSort = false;
	public bool quitSort = false;
	public bool chooseSort = false;
	public bool usingMouse = false;
	
	// For Options
	private float initialX_opt = 2.7f;
	private float initialY_opt = -0.7f;
	private float diffY_opt = -1f;
	
	/// <summary>
	/// Added to initialX_opt only for the button at index 2, which puts it at x = 0.
	/// </summary>
	private float offsetX_opt = -2.7f;
	
	// For Choose
	private float initialX_choose;
	/// <summary>
	/// initialX_choose keeps its default of 0, so choose buttons line up at x = 0.
	/// </summary>
	private float initialY_choose = -0.7f;
	private float diffY_choose = -1.3f;
	
	// Operations
	// - - - - - - - - - - - - - - - - - - -
	
	// Use this for initialization
	void Start () {
		
		// The flags are checked independently. If several are set, each later arrangement
		// overwrites the positions from the earlier one.
		if(mainSort == true)
		{
			// Starts the main-menu music only when a different clip is playing, so coming back to
			// the menu doesn't restart it.
			if(Util_AudioManager.jukebox && Util_AudioManager.jukebox.CheckCurrentClip() != Util_AudioManager.jukebox.BGM_MainMenu.ToString())
			   Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_MainMenu);
			
			ArrangeButtons();
		}
		
		if(optionsSort == true)
		{
			ArrangeOptions();
		}
		
		if(quitSort == true)
		{
			ArrangeQuit();
		}
		
		if(chooseSort == true)
		{
			ArrangeChoose();
		}
		
		// RESUME ANIMATION!
		Time.timeScale = 1f;
		
		indexButton = 0;
	}
	
	// Update is called once per frame
	void Update () {
		CheckMouse();
		KeyboardInput();
		Highlight();
	}
	
	/////////////////////
	// Functions
	
	// For main menu:
	// Start, Tutorial, Options, Quit
	void ArrangeButtons() 
	{
		for(int i = 0; i < buttonArray.Length; i++)
		{
			Vector3 pos = buttonArray[i].transform.position;
			
			pos.x = initialX;
			pos.y = initialY + (diffY * i);
			
			buttonArray[i].transform.position = pos;
		}
	}
	
	void ArrangeQuit() 
	{
		for(int i = 0; i < buttonArray.Length; i++)
		{
			Vector3 pos = buttonArray[i].transform.position;
			
			pos.x = initialX_quit;
			pos.y = initialY_quit + (diffY_quit * i);
			
			buttonArray[i].transform.position = pos;
		}
	}
	
	void ArrangeOptions()
	{
		for(int i = 0; i < buttonArray.Length; i++)
		{
			Vector3 pos = buttonArray[i].transform.position;
			
			if(i != 2)
				pos.x = initialX_opt;
			else
				pos.x = initialX_opt + offsetX_opt;
			
			pos.y = initialY_opt + (diffY_opt * i);
			
			buttonArray[i].transform.position = pos;
		}
	}
	
	void ArrangeChoose()
	{
		for(int i = 0; i < buttonArray.Length; i++)
		{
			Vector3 pos = buttonArray[i].transform.position;
			
			pos.x = initialX_choose;
			pos.y = initialY_choose + (diffY_choose * i);
			
			buttonArray[i].transform.position = pos;
		}
	}
	
	void Highlight() 
	{
		for(int i = 0; i < buttonArray.Length; i++)
		{
			btnGeneric btnScript;
			
			btnScript = buttonArray[i].GetComponent<btnGeneric>();
			
			if(i != indexButton)
			{
				btnScript.focus = false;
			}
			else
			{
				btnScript.focus = true;
			}
		}
	}
	
	void CheckMouse() 
	{
		// indexMouse counts the buttons not under the mouse that come before a hovered one. With
		// buttons 0 and 1 not hovered and button 2 hovered, it reaches 2 at i = 2, and indexButton
		// becomes 2.
		indexMouse = 0;
		
		for(int i = 0; i < buttonArray.Length; i++)
		{
			btnGeneric btnScript;
			
			btnScript = buttonArray[i].GetComponent<btnGeneric>();
			
			if(btnScript.useMouse == false)
				indexMouse++;
			else
				indexButton = indexMouse;
		}
	}
	
	void KeyboardInput() 
	{
		// Going Up
		if(Input.GetKeyDown(KeyCode.UpArrow) && usingMouse == false)
		{
			// Up from the first button wraps to the last. Arrow keys are ignored while the mouse
			// is over a button.
			if(indexButton > 0)
				indexButton--;
			else
				indexButton = buttonArray.Length - 1;
		}
		
		// Going Down
		if(Input.GetKeyDown(KeyCode.DownArrow) && usingMouse == false)
		{
			if(indexButton < buttonArray.Length - 1)
				indexButton++;
			else
				indexButton = 0;
		}
		
		// Spacebar, Enter
		if(Input.GetKeyDown("space") || Input.GetKeyDown("return"))
		{
			btnGeneric btnScript;
		
			btnScript = buttonArray[indexButton].GetComponent<btnGeneric>();
			
			// For toggling BGM or SFX
			if(btnScript.toggleType == true)
				btnScript.Toggle();
			
			// For quitting game
			else if(btnScript.quitType == true)
				btnScript.QuitGame();
			
			// For clearing user data
			else if(btnScript.clearType == true)
				btnScript.ClearData();
			
			// For going to another scene
			// LOAD SCENES HERE!
			else
			{
				// Saved data is loaded before each scene change started from here.
				DataControl.dataControl.LoadData();
				Application.LoadLevel(btnScript.levelToGo);
			}
		}
	}
}
