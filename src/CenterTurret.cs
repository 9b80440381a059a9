/*
 * Runs a turret through Begin, Attack, Retreat and Death states, each a coroutine that loops until
 * the state field changes and then hands over through NextState. Begin waits half a second and
 * moves to Attack. In Attack the turret turns toward the player every frame. Whenever
 * activateCenterTurret is set true, it also fires a three-volley burst from the turretL and
 * turretR objects along its facing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class CenterTurret : MonoBehaviour {
	public enum State {
		Begin,
		Attack,
		Retreat,
		Death,
	}
	public GameObject bullet;
	GameObject player;
	Vector3 playerPos;
	public State state = State.Begin;
	bool DEBUG_MODE = false;

	float timer = 0;
	float timeToBegin = 0.5f;
	float rotateSpeed = 0.8f;
	float offsetX = 1.3f;
	float offsetY = 1.3f;
	float bulletSpeed = 500f;
	float bulletAngle;

	Vector3 turretPos;

	public GameObject turretL;
	public GameObject turretR;
	public bool activateCenterTurret = false;


	// Use this for initialization
	void Start () {
		state = State.Begin;
		NextState();
		if(player == null){
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator BeginState(){
		if(DEBUG_MODE == true){ Debug.Log("Begin: Enter"); }
		timer = 0;
		// Begin ends after 0.5 s: the state is switched here, and the loop test fails on the next
		// resume, which then starts AttackState.
		while(state == State.Begin){
			timer += Time.deltaTime;
			if(timer >= timeToBegin){
				state = State.Attack;
			}
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Begin: Exit"); }
		NextState();
	}

	IEnumerator AttackState(){
		if(DEBUG_MODE == true){ Debug.Log("Attack: Enter"); }
		while(state == State.Attack){
			timer += Time.deltaTime;
			Homing();
			// The flag is cleared before the burst starts, so setting it once fires one burst.
			if( activateCenterTurret ){
				activateCenterTurret = false;
				StartCoroutine("ActivateCenterTurret");
			}

			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Attack: Exit"); }
		NextState();
	}

	IEnumerator RetreatState(){
		if(DEBUG_MODE == true){ Debug.Log("Retreat: Enter"); }
		while(state == State.Retreat){
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Retreat: Exit"); }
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

	void NextState(){
		// The enum value picks the coroutine by name, for example State.Retreat gives
		// "RetreatState", so each state needs a private instance method with that name.
		string methodName = state.ToString() + "State";
		MethodInfo mInfo = GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
		StartCoroutine((IEnumerator)mInfo.Invoke(this, null));
	}

	void Homing(){
		playerPos = player.transform.position;
		turretPos = transform.position;

		Vector3 directionVector = playerPos - turretPos;
		// Atan2(x, y) measures clockwise from +Y, and 90 minus it turns that into a Z rotation
		// measured from +X. A player straight to the right gives Atan2(1, 0) = 90, so the target Z
		// is 0.
		bulletAngle = Mathf.Atan2(directionVector.x, directionVector.y) * Mathf.Rad2Deg;

		// Each frame the rotation moves only a fraction of the way toward the target, about 0.013
		// at 60 fps, so the turret eases round instead of snapping.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,90-bulletAngle), rotateSpeed * Time.deltaTime);
	}

	IEnumerator ActivateCenterTurret(){
		int count = 0;
		while(count < 3){
			Shooting();
			yield return new WaitForSeconds(0.2f);
			count++;
		}
		yield return 0f;
	}

	void Shooting(){
		float turretAngle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
		Vector3 posL = turretL.transform.position;
		Vector3 posR = turretR.transform.position;
		GameObject projectileL = Instantiate(bullet, posL, Quaternion.identity) as GameObject;
		GameObject projectileR = Instantiate(bullet, posR, Quaternion.identity) as GameObject;

		// Cos and sin of the Z angle point along the turret's local +X, the side Homing aims at
		// the player. Both shots get the same direction, so they fly parallel.
		float x = Mathf.Cos(turretAngle);
		float y = Mathf.Sin(turretAngle);
		projectileL.rigidbody2D.AddForce(new Vector2(x,y).normalized * bulletSpeed);
		projectileR.rigidbody2D.AddForce(new Vector2(x,y).normalized * bulletSpeed);

		Destroy(projectileL, 5f);
		Destroy(projectileR, 5f);
	}
}
