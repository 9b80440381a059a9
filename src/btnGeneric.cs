using UnityEngine;
using System.Collections;

/// <summary>
/// Button state machine with Idle, Hover and Down states. Each state runs as its own coroutine, and
/// that coroutine starts the next one when state changes.
/// </summary>
public class btnGeneric : MonoBehaviour 
{
	// ATTRIBUTES
	
	// state
	public State state;
	public enum State
	{
		Idle,
		Hover,
		Down
	};
	
	// sprites
	public Sprite normalSpr;
	public Sprite hoverSpr;
	public Sprite clickSpr;
	private SpriteRenderer sprRend;
	
	// boolean
	bool DEBUG_MODE = false;
	
	// for joystick and keyboard input
	public bool focus = false;
	public bool useMouse = false;
	
	private _MainMenuController mainScript;
	/// <summary>
	/// Starts at 1 so the first toggle or clear is not blocked by a cooldown.
	/// </summary>
	private float timer = 1f;
	private float toggleCooldown = 0.1f; // for toggling BGM or SFX
	private float clearCooldown = 1f; // for clearing user data
	
	// For toggling the BGM or SFX
	public bool toggleType; // button is a toggle or not
	public GameObject objectToggle; // objects that are hit by Toggle()
	
	// For going to different scene
	// string
	public string levelToGo = "";
	
	// For quitting game
	public bool quitType; // button is a quit or not
	
	// For clearing user data
	public bool clearType;
	public GameObject clearSign;
	
	// For SFX
	public GameObject sfx_Hover;
	public GameObject sfx_Click;
	
	// For fading
	public GameObject fadeToBlack;
	
	
	
	
	// OPERATIONS - - - - - - - - - - - - - -
	
	void Start () 
	{
		if (sprRend == null)
		{
			sprRend = GetComponent<SpriteRenderer>();
		}
		
		if (mainScript == null)
		{
			mainScript = GetComponentInParent<_MainMenuController>();
		}
		
		state = State.Idle;
		NextState();
	}
	
	void NextState()
	{
		// Relies on the method names being the enum name plus "State". Renaming one of them makes
		// info null and the Invoke throws.
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info = 
		GetType().GetMethod(methodName, 
		                    System.Reflection.BindingFlags.NonPublic | 
		                    System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator) info.Invoke (this, null));
	}
	
	IEnumerator IdleState()
	{
		if(DEBUG_MODE) Debug.Log("Idle: Enter");
		
		sprRend.sprite = normalSpr;
		while(state == State.Idle)
		{
			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Idle: Exit");
		
		NextState();
	}
	
	IEnumerator HoverState()
	{
		if(DEBUG_MODE) Debug.Log("Hover: Enter");
		
		// Instantiate HOVER SFX here
		Instantiate(sfx_Hover);
		
		sprRend.sprite = hoverSpr;
		while(state == State.Hover)
		{
			// click on it, space, enter
			if(Input.GetMouseButtonDown(0) || 
			   Input.GetKeyDown("space") || 
			   Input.GetKeyDown("return"))
			{
				state = State.Down;
			}
			
			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Hover: Exit");
		
		NextState();
	}
	
	IEnumerator DownState()
	{
		if(DEBUG_MODE) Debug.Log("Down: Enter");
		
		// Instantiate CLICK SFX here
		Instantiate(sfx_Click);
		
		sprRend.sprite = clickSpr;
		
		// LOAD SCENES HERE!!!
		if(toggleType == true)
			Toggle();
		else if(quitType == true)
			QuitGame();
		else if(clearType == true)
			ClearData();
		else
		{
			DataControl.dataControl.LoadData();

			// Scene names are compared by exact string.
			if(levelToGo == "Cinematic One")
				Util_AudioManager.jukebox.StopBGM();

			// Fades out first when a fade object is set; otherwise the scene loads right away.
			if (fadeToBlack)
				fadeToBlack.GetComponent<Util_GoMain>().GoMain(levelToGo);
			else
				Application.LoadLevel(levelToGo);
		}
		
		while(state == State.Down)
		{
			if(Input.GetMouseButtonUp(0))
			{
				state = State.Hover;
			}
			
			// For objects that you can't
			// point and click to push
			if(toggleType == true)
				state = State.Hover;
			
			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Down: Exit");
		
		NextState();
	}
	
	// Dummy Mouse Control
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "DummyMouse")
		{
			useMouse = true;
			// Tells the controller that the mouse owns focus, which turns off arrow-key
			// navigation.
			mainScript.usingMouse = true;
			state = State.Hover;
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "DummyMouse")
		{
			useMouse = false;
			mainScript.usingMouse = false;
			state = State.Idle;
		}
	}
	
	void Update() 
	{
		timer += Time.deltaTime;
	
		// Joystick & Keyboard
		if(focus == true && state != State.Hover && useMouse == false)
		{
				state = State.Hover;
		}
		
		if(focus == false && useMouse == false)
		{
				state = State.Idle;
		}
	}

	// For toggling the BGM or SFX
	public void Toggle()
	{
		// Shares timer with ClearData, so one action resets the cooldown of the other.
		if(timer >= toggleCooldown)
		{
    		timer = 0;
		
			ToggleSound toggleScript;
			
			toggleScript = objectToggle.GetComponent<ToggleSound>();
			
			// The name check uses this button's name, not the toggled object's.
			if(toggleScript)
				if(this.gameObject.name.Contains("SFX"))
				{
					toggleScript.muteSFX = !toggleScript.muteSFX;
				}
				else
				{
					toggleScript.muteBGM = !toggleScript.muteBGM;
				}
		}
	}
	
	public void QuitGame() 
	{
		Application.Quit();
	}
	
	public void ClearData()
	{
		if(timer >= clearCooldown)
		{
			timer = 0;
			
			GameObject sign;
			
			sign = (GameObject)Instantiate(
									clearSign,
			                        this.transform.position,
			                        Quaternion.identity);
			
			// The sign is removed after 5 seconds.
			Destroy(sign, 5f);
			
			DataControl.dataControl.ClearData();
		}
	}
}
