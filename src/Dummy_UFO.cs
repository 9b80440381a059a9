/*
 * Moves a boss part between a resting height and a point 10 units lower, and fires spiral bullet
 * patterns while it is lowered. Deactivate raises it and waits. Something else must set state to
 * Activate. Activate lowers it and fires every fireCooldown until five player bullets have hit it,
 * then goes back to Deactivate. hurtIndex counts activations and changes the pattern and fire rate
 * on later rounds. Each hit is passed to the boss's UFOHealth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class Dummy_UFO : MonoBehaviour {
	public enum State {
		Deactivate,
		Activate,
	}
	public State state;
	bool DEBUG_MODE = false;
	
	Vector3 initialPos, activePos;
	public GameObject redBullet;
	public GameObject blueBullet;
	float timer = 0;
	GameObject bullet;

	float bulletAngle = 0;
	int damageCounter = 0;

	float moveDur = 3f;
	float offset_Y = -10f;
	float fireCooldown = 0.12f;
	int index = 1;
	float bulletSpeed = 300f;
	float angleDiff = 10f; //degrees
	float bullet_offsetY = -0.5f;
	bool invul = false;
	
	public GameObject bossGO;
	UFOHealth bossHealthScript;
	
	bool increaseDifficulty = false;
	int hurtIndex = 0;
	
	// Use this for initialization
	void Start () {
		initialPos = transform.position;
		// The lowered position keeps x and z and adds offset_Y to y, so it ends up 10 units below
		// the start.
		activePos = new Vector3(initialPos.x, initialPos.y+offset_Y, initialPos.z);
		
		state = State.Deactivate;
		NextState();
		
		if(bossGO && bossHealthScript == null){
			bossHealthScript = bossGO.GetComponent<UFOHealth>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Fire rates by activation: rounds 1 to 3 keep 0.12 s. Round 4 and later get 0.35 s and a
		// second spiral. On round 5 both checks run, and the later 0.25 s wins.
		if(hurtIndex > 3){
			increaseDifficulty = true;
			fireCooldown = 0.35f;
		}
		if(hurtIndex == 5){
			fireCooldown = 0.25f;
		}
	}

	public void GetPos(){
		initialPos = transform.position;
		activePos = new Vector3(initialPos.x, initialPos.y+offset_Y, initialPos.z);
	}

	void NextState(){
		string methodName = state.ToString() + "State";
		MethodInfo mInfo = GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
		StartCoroutine((IEnumerator)mInfo.Invoke(this, null));
	}

	IEnumerator DeactivateState(){
		if(DEBUG_MODE == true){ Debug.Log("Deactivate: Enter"); }
		
		iTween.MoveTo(gameObject, iTween.Hash("y", (initialPos.y), "time", moveDur, "easeType", "easeOutSine"));
		
		while(state == State.Deactivate){
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Deactivate: Exit"); }
		NextState();
	}
	
	IEnumerator ActivateState(){
		if(DEBUG_MODE == true){ Debug.Log("Activate: Enter"); }
		
		invul = false;
		hurtIndex++;
		
		iTween.MoveTo(gameObject, iTween.Hash("y", (activePos.y), "time", moveDur, "easeType", "easeOutSine"));
		
		// Firing starts only after the descent time has passed.
		yield return new WaitForSeconds(moveDur);

		while(state == State.Activate){
			timer += Time.deltaTime;
			// After the fifth hit the loop exits on the next resume, and the per-round counters
			// below are reset.
			if(damageCounter >= 5){
				state = State.Deactivate;
			}
			if(timer >= fireCooldown){
				timer = 0;
				index++;
				bulletAngle += angleDiff;
				// Round 2 fires the mirrored spiral instead of the usual one. Once
				// increaseDifficulty is set, both spirals fire on each tick.
				if(hurtIndex == 2){
					ShootCircleRight();
				}else{
					ShootCircleLeft();
				}
				
				if(increaseDifficulty == true){
					ShootCircleRight();
				}
			}
			yield return 0;
		}
		if(DEBUG_MODE == true){ Debug.Log("Activate: Exit"); }
		// Hits are ignored while the part retreats, until the next activation clears this flag.
		invul = true;
		//Reset
		index = 1;
		timer = 0;
		bulletAngle = 0;
		damageCounter = 0;
		NextState();
	}

	void ShootCircleLeft(){
		// index alternates the bullet colour on each shot. The two spiral methods use opposite
		// parity, so a tick that fires both makes one red and one blue bullet.
		if(index%2 == 1){
			bullet = Instantiate(redBullet, new Vector3(transform.position.x, transform.position.y+bullet_offsetY, transform.position.z), Quaternion.identity) as GameObject;
		}else{
			bullet = Instantiate(blueBullet, new Vector3(transform.position.x, transform.position.y+bullet_offsetY, transform.position.z), Quaternion.identity) as GameObject;
		}

		// The angle is measured from +Y toward +X and grows 10 degrees per shot. At 10 degrees the
		// direction is (0.17, 0.98), and the mirrored spiral gets (-0.17, 0.98).
		Vector2 force = new Vector2( Mathf.Sin(bulletAngle/180f*Mathf.PI), Mathf.Cos(bulletAngle/180f*Mathf.PI) );
		bullet.rigidbody2D.AddForce(force.normalized * bulletSpeed);
		Destroy(bullet, 5f);
	}
	
	void ShootCircleRight(){
		if(index%2 == 0){
			bullet = Instantiate(redBullet, new Vector3(transform.position.x, transform.position.y+bullet_offsetY, transform.position.z), Quaternion.identity) as GameObject;
		}else{
			bullet = Instantiate(blueBullet, new Vector3(transform.position.x, transform.position.y+bullet_offsetY, transform.position.z), Quaternion.identity) as GameObject;
		}

		Vector2 force = new Vector2( Mathf.Sin(-bulletAngle/180f*Mathf.PI), Mathf.Cos(-bulletAngle/180f*Mathf.PI) );
		bullet.rigidbody2D.AddForce(force.normalized * bulletSpeed);
		Destroy(bullet, 5f);
	}

	void OnTriggerEnter2D(Collider2D col){
		// Each player bullet deals 4 damage, is destroyed, and counts toward the five hits that
		// end the round.
		if(col.gameObject.tag == "PlayerBullet" && invul == false){
			bossHealthScript.TakeDamage(4f);
			Destroy(col.gameObject);
			damageCounter++;
		}
	}
}
