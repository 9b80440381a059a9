/*
 * Each state is a coroutine that NextState starts by reflection on the state's name. A coroutine
 * sets its sprite, waits frame by frame until state changes, and hands over by calling NextState
 * again. LateUpdate maps the focus flag to a state while the mouse isn't over the button. The
 * DummyMouse trigger callbacks set useMouse and switch between Hover and Idle.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Like btnOptions, but entering Down loads "HowToPlay", and focus lifts only Idle to Hover, so a
/// key press reaches Down.
/// </summary>
public class btnTutorial : MonoBehaviour 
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
	
	
	
	
	// OPERATIONS - - - - - - - - - - - - - -
	
	// Use this for initialization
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
	
	// Update is called once per frame
	void LateUpdate () 
	{	
		// Testing for Idle leaves a Down state untouched while focus stays true.
		if(focus == true && state == State.Idle && useMouse == false)
		{
				state = State.Hover;
		}
		
		// Losing focus with no mouse over the button drops any state, Down included, back to Idle.
		if(focus == false && useMouse == false)
		{
				state = State.Idle;
		}
	}
	
	void NextState()
	{
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info = 
		GetType().GetMethod(methodName, 
		                    System.Reflection.BindingFlags.NonPublic | 
		                    System.Reflection.BindingFlags.Instance);
		// The cast requires the target method to return IEnumerator, and all three state methods
		// do.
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
		
		sprRend.sprite = clickSpr;
		// The scene load is requested on entering Down, before the release loop below runs.
		Application.LoadLevel("HowToPlay");
		
		while(state == State.Down)
		{
			if(Input.GetMouseButtonUp(0))
			{
				state = State.Hover;
			}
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
			// Mouse entry goes straight to Hover from any state, and setting useMouse stops
			// LateUpdate from overriding it.
			state = State.Hover;
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "DummyMouse")
		{
			useMouse = false;
			state = State.Idle;
		}
	}
}
