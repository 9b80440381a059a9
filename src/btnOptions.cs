/*
 * Runs a three-state button (Idle, Hover, Down) as a chain of coroutines. NextState finds, by
 * reflection, the private method named after the current state plus "State" and starts it. Each
 * coroutine sets its sprite, yields once per frame until state changes, and then calls NextState
 * for the new state. State is changed from outside the coroutines by LateUpdate, which follows the
 * focus flag while the mouse isn't over the button, and by the trigger callbacks for the
 * DummyMouse-tagged object. Down here only swaps sprites.
 */
using UnityEngine;
using System.Collections;

public class btnOptions : MonoBehaviour 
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
		if(focus == true && state != State.Hover && useMouse == false)
		{
				state = State.Hover;
		}
		
		// Without focus or the mouse, state is forced to Idle every frame, and this also pulls the
		// button out of Down.
		if(focus == false && useMouse == false)
		{
				state = State.Idle;
		}
	}
	
	void NextState()
	{
		// Enum names must match the coroutine names (Idle becomes IdleState), so renaming either
		// one breaks the lookup.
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
