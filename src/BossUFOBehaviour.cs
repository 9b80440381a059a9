/*
 * Drives a UFO boss fight as a coroutine state machine. NextState finds the private method named
 * after the current State plus "State" and starts it as a coroutine. Each state loops once per
 * frame until something changes state, then calls NextState itself. Begin waits for miniDead,
 * descends and starts the health bar. Idle fires the turrets, the center turret and fire bombs on
 * separate timers and switches to Attack every ten seconds; Attack hands control to the dummy UFO
 * until it deactivates. CheckDeath, polled from Idle and Attack, switches to Death once
 * UFOHealth's HP reaches zero, and Death plays the explosions and crash and then removes the
 * object.
 */
using UnityEngine;
using System.Collections;

public class BossUFOBehaviour : MonoBehaviour 
{
	/// <summary>
	/// Each value needs a matching private instance method named value plus "State" (Idle needs
	/// IdleState) that returns IEnumerator, because NextState finds the coroutine by that name.
	/// </summary>
	public 	enum 		State {Begin, Idle, Charge, Attack, Death};
	public  State 		state;
	public  float 		delayTime;
	/// <summary>
	/// Shared by Begin, Idle, Charge and Death; Idle uses it for the center turret and zeroes it on
	/// entry and exit, and Death zeroes it before its final countdown.
	/// </summary>
	private float 		timer;
	public 	float 		fireDuration;
	public 	float		chargeDuration;
	/// <summary>
	/// Constant false here, so the Debug.Log lines and the B-key damage in Update only run if this
	/// is set to true.
	/// </summary>
	private bool 		DEBUG_MODE		= false;
	public 	GameObject 	leftTurret;
	private UFOTurret	leftTurretScript;
	public 	GameObject	rightTurret;
	private UFOTurret	rightTurretScript;
	public 	GameObject	centerTurret;
	private CenterTurret centerTurretScript;
	/// <summary>
	/// Set from outside; BeginState waits, without advancing its timer, until this becomes true.
	/// </summary>
	public 	bool		miniDead;
	private UFOHealth	healthScript;
	public 	GameObject	fireManager;
	private FireBomb	fireScript;
	public 	int			bossHP = 3;
	/// <summary>
	/// Idle's own countdowns, each compared in seconds against one of the cooldowns below.
	/// </summary>
	private float		turretTimer;
	private float		fireTimer;
	private float		vulnerableTimer;
	/// <summary>
	/// Seconds between turret volleys, center-turret shots, fire bombs and switches to Attack, in
	/// that order.
	/// </summary>
	private float		turretCooldown = 2f;
	private float		centerTurretCooldown = 3f;
	private float		fireBombCooldown = 5f;
	private float		vulnerableCooldown = 10f;
	public 	GameObject 	dummy_UFO;
	private Dummy_UFO 	dummyScript;
	public 	GameObject	dummyUnit;
	/// <summary>
	/// World position of dummyUnit, taken once in Start; DeathCrash sends the boss down to its y.
	/// </summary>
	private Vector3		crashPos;
	/// <summary>
	/// Makes the descent, beam and health-bar start in BeginState run a single time.
	/// </summary>
	private bool 		once = true;
	private float		moveDuration = 3f;
	/// <summary>
	/// Distance the boss drops in MoveDown, in world units, over moveDuration seconds.
	/// </summary>
	private float		initial_MoveY = 16.5f;
	private float		deathDuration = 5f;
	private float		death_MoveY = 15f;
	public 	GameObject	ps_Beam;
	public 	GameObject 	ps_UFO_FinalExplo;
	public 	GameObject	ps_UFO_MiniExplo;
	public 	GameObject	ps_MiniUFO_Burst;
	public 	BoxCollider2D	boxCol;
	/// <summary>
	/// Pause between random explosions, on top of one frame, while MiniExplosions keeps restarting
	/// itself.
	/// </summary>
	private float		explosionRate = 0.4f;
	/// <summary>
	/// Detached from its parent when Death starts, so it is not destroyed along with this object.
	/// </summary>
	public 	GameObject 	removeParent;

	// Use this for initialization
	void Start () 
	{
		// Each reference is filled only if its linked object is assigned; the turrets, fire
		// manager and dummy must be set before Idle or Attack uses their scripts.
		if(leftTurretScript == null && leftTurret)
		{
			leftTurretScript = leftTurret.GetComponent<UFOTurret>();
		}

		if(rightTurretScript == null && rightTurret)
		{
			rightTurretScript	= rightTurret.GetComponent<UFOTurret>();
		}

		if(centerTurretScript == null && centerTurret)
		{
			centerTurretScript	= centerTurret.GetComponent<CenterTurret>();
		}

		if(healthScript == null)
		{
			healthScript 	= GetComponent<UFOHealth>();
		}

		if(fireScript == null && fireManager)
		{
			fireScript		= fireManager.GetComponent<FireBomb>();
		}

		if(dummyScript == null && dummy_UFO)
		{
			dummyScript		= dummy_UFO.GetComponent<Dummy_UFO>();
		}

		if(dummyUnit != null)
		{
			crashPos		= dummyUnit.transform.position;
		}
		// Start always enters Begin; NextState then starts BeginState, which runs up to its first
		// yield right away.
		state = State.Begin;
		NextState();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// In debug mode the B key deals 20 damage directly.
		if(DEBUG_MODE && Input.GetKeyDown(KeyCode.B))
		{
			healthScript.TakeDamage(20f);
		}
	}


	private void NextState()
	{
		// Builds the coroutine name from the enum (State.Attack gives "AttackState").
		// Instance|NonPublic finds only non-public instance methods, so a public or renamed state
		// method is not found and Invoke on the null result throws.
		string 	methodName 	= state.ToString() + "State";
		var 	info 		= GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		// Each state coroutine ends by calling NextState, so one state coroutine runs at a time.
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}

	// Begin
	// transition to idle
	private IEnumerator BeginState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log("Begin: Enter");
		}

		while(state == State.Begin)
		{
			if(miniDead)
			{
				if(once)
				{
					once = false;
					MoveDown();
					// Waits for the iTween descent to finish before placing the beam 5 units below
					// the boss.
					yield return new WaitForSeconds(moveDuration);
					GameObject ps 	= Instantiate(ps_Beam, 
					                              new Vector3(transform.position.x - .1f, 
					                                          transform.position.y - 5f, 
					                                          transform.position.z), 
					                                          Quaternion.identity) 
					                                          as GameObject;
					Quaternion rot	= ps.transform.rotation;
					// BigBossInit starts the health bar 10 s later, so this intro takes
					// moveDuration + 10 = 13 s after miniDead is set.
					yield return new WaitForSeconds(10f);
					healthScript.BigBossInit();
				}
				// The 2 s count begins in the same pass as BigBossInit, because the yields above
				// hold this loop, so Idle starts about 2 s after the health bar.
				timer += Time.deltaTime;
				if(timer >= 2f)
				{
					state = State.Idle;
				}
			}
			yield return 0;
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Begin: Exit");
		}
		NextState();
	}

	// Idle 
	// turret default mode
	private IEnumerator IdleState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log("Idle: Enter");
		}
		// Timers restart so every cooldown counts from entering Idle, including returns from
		// Attack.
		turretTimer 	= 0;
		timer			= 0;
		fireTimer		= 0;
		vulnerableTimer	= 0;

		while(state == State.Idle)
		{
			// May switch state to Death, which ends this loop at its next check.
			CheckDeath();
			turretTimer += Time.deltaTime;
			timer		+= Time.deltaTime;
			fireTimer	+= Time.deltaTime;
			vulnerableTimer	+= Time.deltaTime;
			//trigger turrets
			if(turretTimer >= turretCooldown)
			{
				turretTimer = 0;
				// The int overload excludes the upper bound, so rand is 0 to 3. Values 1 and 2
				// fire both turrets (0.7 s delay at speed 200, or 0.5 s at 300); 3 fires only the
				// left turret and 0 only the right, both at 0.25 s and speed 450.
				float rand	= Random.Range(0,4);
				if(rand == 1)
				{
					ActivateTurrets(true, true, .7f, .7f, 200);
				}
				else if(rand == 2)
				{
					ActivateTurrets(true, true, .5f, .5f, 300);
				}
				else if(rand == 3)
				{
					ActivateTurrets(true, false, .25f, .25f, 450);
				}
				else
				{
					ActivateTurrets(false, true, .25f, .25f, 450);
				}
			}
			//trigger centerTurret
			if(timer > centerTurretCooldown)
			{
				timer = 0;
				// Hands the shot to CenterTurret through its public flag; the strict > means the
				// first shot comes one frame after 3 s at the earliest.
				centerTurretScript.activateCenterTurret = true;
			}
			//trigger fireBomb
			if(fireTimer >= fireBombCooldown)
			{
				fireTimer 		= 0;
				fireScript.fuego		= true;
			}
			//trigger vulnerable state
			if(vulnerableTimer >= vulnerableCooldown)
			{
				vulnerableTimer = 0;
				state		 	= State.Attack;
			}
			yield return 0;	
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Idle: Exit");
		}
		// Cleared again on exit so the next state starts with timer at zero.
		turretTimer = 0;
		timer 		= 0;
		fireTimer	= 0;
		vulnerableTimer = 0;
		NextState();
	}

	// Charge
	private IEnumerator ChargeState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log("Charge: Enter");
		}

		while(state == State.Charge)
		{
			timer += Time.deltaTime;
			yield return 0;
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Charge: Exit");
		}
		NextState();
	}

	// Attack
	// transition to the Idle after sequence is done
	private IEnumerator AttackState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log("Attack: Enter");
		}
		// GetPos is called before Activate is set; the dummy reaching Deactivate is the only
		// signal in this loop that returns the boss to Idle.
		dummyScript.GetPos();
		dummyScript.state = Dummy_UFO.State.Activate;
		
		while(state == State.Attack)
		{
			CheckDeath();
			if(dummyScript.state == Dummy_UFO.State.Deactivate)
			{
				state = State.Idle;
			}
			yield return 0;
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Attack: Exit");
		}
		NextState();
	}

	
	private IEnumerator DeathState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log("Death: Enter");
		}
		// Unparenting first keeps removeParent out of the Destroy(gameObject) at the end of this
		// state.
		UnparentChild();
		timer 					= 0;
		// The burst spawns at the dummy's position before the dummy is destroyed, and the burst
		// itself is removed after 4 s.
		GameObject ps_mini 		= Instantiate(ps_MiniUFO_Burst, 
		                                      dummy_UFO.transform.position, 
		                                      Quaternion.identity) 
		                                      as GameObject;
		Destroy(dummy_UFO);
		Destroy(ps_mini, 4);

		yield return new WaitForSeconds(2f);
		// Started by name so the StopCoroutine call by name further down can end the chain that
		// restarts itself.
		StartCoroutine("MiniExplosions");

		yield return new WaitForSeconds(2f);

		// Timeline from entering Death: burst at 0 s, random explosions from 2 s, crash from 4 s
		// lasting deathDuration, then the final explosion, UI removal and rock trigger at 9 s.
		DeathCrash();
		yield return new WaitForSeconds(deathDuration);
		GameObject ps 			= Instantiate(ps_UFO_FinalExplo, 
		                                      transform.position, 
		                                      Quaternion.identity) 
		                                      as GameObject;
		Destroy(ps, 5);
		DestroyUI();
		// Needs an object named ROCKS_DOODAD with a RockDoodad component in the scene, because
		// Find returns null when none exists.
		GameObject	 rocks		= GameObject.Find("ROCKS_DOODAD");
		RockDoodad rockScript	= rocks.GetComponent<RockDoodad>();
		rockScript.destroy		= true;

		// Stops every running MiniExplosions coroutine on this behaviour, which ends the
		// self-restarting chain.
		StopCoroutine("MiniExplosions");
		
		// timer was zeroed on entry and nothing advances it in between, so the object is destroyed
		// deathDuration seconds after the final explosion, about 14 s after Death began.
		while(state == State.Death)
		{
			timer += Time.deltaTime;
			if(timer >= deathDuration)
			{
				Destroy(gameObject);
			}
			yield return 0;
		}
		
		if(DEBUG_MODE)
		{
			Debug.Log ("Death: Exit");
		}
		NextState();
	}

	/// <summary>
	/// The left turret always shoots left and the right one right, and both share one bullet speed;
	/// CheckDeath passes false, false and zeros to clear both activation flags.
	/// </summary>
	void ActivateTurrets(bool leftActivate, bool rightActivate, float leftDelay, float rightDelay, float speed)
	{
		leftTurretScript.isActivated		= leftActivate;
		leftTurretScript.shootLeft			= true;
		leftTurretScript.shootDelay			= leftDelay;

		rightTurretScript.isActivated		= rightActivate;
		rightTurretScript.shootLeft			= false;
		rightTurretScript.shootDelay		= rightDelay;

		leftTurretScript.bulletSpeed		= speed;
		rightTurretScript.bulletSpeed		= speed;
	}

	void MoveDown()
	{
		// Moves relative to the current position: a boss at y = 20 ends at y = 3.5 after 3 s.
		iTween.MoveBy(gameObject, 
		              iTween.Hash("y", -initial_MoveY, 
		                          "time", moveDuration, 
		                          "easeType", "easeOutSine"));
	}

	void DeathCrash()
	{
		// MoveTo targets crashPos.y in world space while RotateTo tilts to 15 degrees about z,
		// both over deathDuration, so they finish together.
		iTween.MoveTo(gameObject, 
		              iTween.Hash("y", crashPos.y, 
		                          "time", deathDuration, 
		                          "easeType", "easeInSine"));
		iTween.RotateTo(gameObject, 
		                iTween.Hash("z", 15, 
		                            "time", deathDuration, 
		                            "easeType", "easeOutSine"));
	}

	void CheckDeath()
	{
		// Zero or below counts as dead.
		if(healthScript.currentHP <= 0)
		{
			StopCoroutine("MoveDown");
			ActivateTurrets(false, false, 0, 0, 0);
			state = State.Death;
		}
	}

	IEnumerator MiniExplosions()
	{
		//Start particle system on boss randomly
		Vector3 minPt = boxCol.bounds.min;
		Vector3 maxPt = boxCol.bounds.max;

		// Picks a random point inside the collider's world-space bounds, placed at z = 0.
		float box_X = Random.Range(minPt.x, maxPt.x);
		float box_Y = Random.Range(minPt.y, maxPt.y);
		GameObject ps 		= Instantiate(ps_UFO_MiniExplo, 
		                                  new Vector3(box_X,box_Y,0), 
		                                  Quaternion.identity) 
		                                  as GameObject;
		yield return 0;

		yield return new WaitForSeconds(explosionRate);
		// Each run spawns one explosion and starts a fresh copy of itself, giving about one
		// explosion every 0.4 s plus a frame until DeathState stops the chain.
		StartCoroutine("MiniExplosions");
	}

	void DestroyUI()
	{
		// Removes the HUD frame and bars that UFOHealth holds, then disables UFOHealth itself.
		if(healthScript.bossGO)
		{
			Destroy(healthScript.bossGO);
		}

		if(healthScript.redHP)
		{
			Destroy(healthScript.redHP);
		}

		if(healthScript.dummyHP)
		{
			Destroy(healthScript.dummyHP);
		}

		if(healthScript)
		{
			healthScript.enabled = false;
		}
	}

	void UnparentChild()
	{
		// Setting parent to null keeps the child's world position.
		removeParent.transform.parent = null;
	}
}
