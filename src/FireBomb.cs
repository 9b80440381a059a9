/*
 * Idles until something sets fuego, then drops a single bomb and returns to Idle. The state
 * machine chains coroutines by name through reflection, as in the other enemy scripts. The Death
 * state only waits for the state to change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class FireBomb : MonoBehaviour {
	public enum State {
		Idle,
		Attack,
		Death,
	}
	public State state;
	float timer = 0;
	public float delayTime;
	bool DEBUG_MODE = false;
	float bombSpeed = 200f;
	public GameObject bombProjectile;
	public float dropFreq = 12f;
	public bool fuego = false;

	// Use this for initialization
	void Start () {
		
		state = State.Idle;
		NextState();
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter2D(Collision2D col){
		
	}

	void OnTriggerEnter2D(Collider2D col){
		
	}
	
	void NextState(){
		string methodName = state.ToString() + "State";
		MethodInfo mInfo = GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
		StartCoroutine((IEnumerator)mInfo.Invoke(this, null));
	}
	
	IEnumerator IdleState(){
		if(DEBUG_MODE == true){ Debug.Log("Idle: Enter"); }
		while(state == State.Idle){
			// The flag is consumed, so each time fuego is set, exactly one bomb is dropped.
			if(fuego == true){
				fuego = false;
				state = State.Attack;
			}
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Idle: Exit"); }
		NextState();
	}
	
	IEnumerator AttackState(){
		if(DEBUG_MODE == true){ Debug.Log("Attack: Enter"); }
		
		DropBomb();
		
		while(state == State.Attack){
			// Attack lasts a single frame: state goes back to Idle before the first yield, so the
			// loop exits on the next resume.
			state = State.Idle;
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Attack: Exit"); }
		NextState();
	}
	
	IEnumerator DeathState(){
		if(DEBUG_MODE == true){ Debug.Log("Death: Enter"); }
		while(state == State.Death){
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Death: Exit"); }
		NextState();
	}

	void DropBomb(){
		GameObject fireBomb;
		fireBomb = Instantiate(bombProjectile, transform.position, Quaternion.identity) as GameObject;
		// The bomb is pushed straight down with a force of 200 and is destroyed after five seconds
		// if nothing removes it sooner.
		fireBomb.rigidbody2D.AddForce(Vector2.up * -1 * bombSpeed);
		Destroy(fireBomb, 5f);
	}
}
