/*
 * A mini boss driven by a state machine: NextState turns the current State into a method name and
 * starts that coroutine, and each state loops once per frame until `state` changes, then calls
 * NextState to chain the next one. It waits in Prestart until startMini is set, then cycles from
 * Idle into Move, Attack or SpecialMove according to counter_attack. In those states it tweens
 * between three anchor points with iTween and fires bullet fans, lasers or bombs. Its health lives
 * in the UFOHealth on parentUFO. CheckDeath polls that health and switches to Death, which sets
 * miniDead on the parent's BossUFOBehaviour and then destroys this object.
 */
using UnityEngine;
using System.Collections;

public class MiniUFO : MonoBehaviour {
	/// <summary>
	/// When true, each state logs its entry and exit, and pressing B in Update deals 20 damage
	/// through healthScript.
	/// </summary>
	private bool DEBUG_MODE = false;
	//-----State Machine-----
	public enum State { Prestart, Begin, Idle, Move, Attack, SpecialMove, Death };
	/// <summary>
	/// NextState reads this to pick the coroutine to run, and the running state coroutine leaves
	/// its loop as soon as it changes.
	/// </summary>
	public State state;

	/// <summary>
	/// Three anchor points the boss tweens between, chosen by currentPos through LEFT, MID and
	/// RIGHT.
	/// </summary>
	private Vector3 middlePos;
	private Vector3 leftPos;
	private Vector3 rightPos;
	private const int LEFT = 0;
	private const int MID = 1;
	private const int RIGHT = 2;

	// boss variables
	private float timer = 0f;
	/// <summary>
	/// Index of the anchor the boss is heading to; PositionSelect and SpecialPositionSelect change
	/// it and RevertPos tweens to it.
	/// </summary>
	private int currentPos;
	private int selectPos;

	private int moveCounter;

	//regular shot
	public GameObject normalBullet;
	public GameObject redBullet;

	//lasers
	public GameObject laserLeft;
	private StaticLaserBot laserLeftScript;
	public GameObject laserRight;
	private StaticLaserBot laserRightScript;
	private int counter_5Shot;
	private int counter_360Shot;
	private int counter_laser;

	//special bomb
	public GameObject energyBomb;
	private float bombTimer;

	//fixed variables
	private float mid_OffsetX = 5f;
	
	//parent variables
	public GameObject parentUFO;
	private BossUFOBehaviour parentScript;

	//health variables
	private float bossHP = 100f;
	private UFOHealth healthScript;

	//variables for c-c-c-c-Combo!
	public bool startMini;
	/// <summary>
	/// Idle advances this each time it picks an action: Attack at 4, SpecialMove at 7 and Move
	/// otherwise. Update wraps it back to 0 once it passes 7.
	/// </summary>
	private int counter_attack;

	private float laser_offsetY = -17f;
	private float bullet_offsetY = -1.2f;

	//time speed variables
	private float nudgeDuration = 0.4f;
	private float move_Y = 0.15f;
	private float moveTime = 1.5f;
	private float specialMoveTime = 4f;
	private float specialChargeTime = 2f;
	private float normalBulletSpeed = 300f;
	private float redBulletSpeed = 500f;
	private float bombSpeed = 200f;

	// Sounds
	public GameObject energyBoltSFX;
	//--------------------------------------------------------------- Flow Handling Methods
	void Start () {
		// The side anchors are built before middlePos is raised, so they stay at spawn height
		// while the middle anchor sits 5 units higher. Spawning at (0, 0, 0) gives left (-5, 0,
		// 0), right (5, 0, 0) and middle (0, 5, 0).
		middlePos = transform.position;
		leftPos = new Vector3(middlePos.x - mid_OffsetX, middlePos.y, middlePos.z);
		rightPos = new Vector3(middlePos.x + mid_OffsetX, middlePos.y, middlePos.z);

		middlePos.y += 5f;

		// Starting at MID means the first PositionSelect moves the boss to LEFT or RIGHT.
		currentPos = MID;

		state = State.Prestart;
		// The mini boss has no health of its own; every hit and the death check go through the
		// UFOHealth on parentUFO.
		if (parentUFO && healthScript == null)
		{
			healthScript = parentUFO.GetComponent<UFOHealth>();
		}
		// PrestartState runs to its first yield inside this call, but it only polls startMini, so
		// the laser and parent lookups below finish before any state uses them.
		NextState ();

		if (laserLeft && laserLeftScript == null) {
			laserLeftScript = laserLeft.GetComponent<StaticLaserBot>();
		}
		if (laserRight && laserRightScript == null) {
			laserRightScript = laserRight.GetComponent<StaticLaserBot>();
		}

		if(parentUFO && parentScript == null)
		{
			parentScript = parentUFO.GetComponent<BossUFOBehaviour>();	
		}
	}

	void Update () {
		if (DEBUG_MODE && Input.GetKeyDown(KeyCode.B)) 
		{
			healthScript.TakeDamage(20);
		}


		// Idle has just raised the counter to 8 after choosing SpecialMove. Resetting it here
		// restarts the cycle of eight choices: four Moves, Attack, two Moves, SpecialMove.
		if (counter_attack > 7) 
		{
			counter_attack = 0;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Each player bullet is removed and deals 10 damage to the shared health.
		if (col.gameObject.tag == "PlayerBullet") 
		{
			Destroy(col.gameObject);
			healthScript.TakeDamage(10);
		}
	}

	//--------------------------------------------------------------- State Methods
	void NextState()
	{
		// Maps a state to a private instance method by name, e.g. State.Move becomes MoveState.
		// Each State value needs a matching parameterless IEnumerator method, or GetMethod returns
		// null and Invoke throws.
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info = GetType().GetMethod(methodName,
			                                                    System.Reflection.BindingFlags.NonPublic | 
			                                                    System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}

	IEnumerator PrestartState()
	{
		if(DEBUG_MODE) Debug.Log("Prestart: Enter");

		while(state == State.Prestart)
		{
			// startMini is consumed here, so the fight starts only once.
			if (startMini) 
			{
				startMini = false;
				state = State.Begin;
			}

			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Prestart: Exit");
		NextState();
	}
	IEnumerator BeginState()
	{
		if(DEBUG_MODE) Debug.Log("Begin: Enter");

		// Switches the background music to the boss track through the shared jukebox.
		Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_BossLevel);

		// MoveUp and MoveDown restart each other, giving a constant bob until both are stopped by
		// name.
		StartCoroutine ("MoveUp");

		// Tells UFOHealth to build its HUD bar and start filling it on its next Update.
		healthScript.beginFight = true;

		while(state == State.Begin)
		{
			timer+= Time.deltaTime;
			
			if(timer >= 3)
			{
				state = State.Idle;
			}
			
			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Begin: Exit");

		// Both names are stopped because only one half of the bob runs at any moment.
		StopCoroutine ("MoveUp");
		StopCoroutine ("MoveDown");

		NextState();
		
	}
	IEnumerator IdleState()
	{
		if(DEBUG_MODE) Debug.Log("Idle: Enter");

		StartCoroutine ("MoveUp");
		
		while(state == State.Idle)
		{
			// Polled on every frame of each combat state; it may set state to Death, which ends
			// this loop.
			CheckDeath();

			timer+= Time.deltaTime;
			
			// Every three seconds Idle picks the next action from counter_attack and advances it.
			// For example, at 4 the boss attacks and the counter becomes 5.
			if(timer >= 3)
			{
				timer = 0;
				if(counter_attack == 4)
				{
					counter_attack++;
					state = State.Attack;
				}
				else if(counter_attack == 7)
				{
					counter_attack++;
					state = State.SpecialMove;
				}
				else
				{
					counter_attack++;
					state = State.Move;
				}
			}
			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Idle: Exit");

		StopCoroutine ("MoveUp");
		StopCoroutine ("MoveDown");

		NextState();
	}
	IEnumerator MoveState()
	{
		if(DEBUG_MODE) Debug.Log("Move: Enter");

		moveCounter++;
		counter_5Shot++;
		counter_360Shot++;
		counter_laser++;

		// Picks one of the two other anchors at random and tweens there over moveTime (1.5 s).
		PositionSelect ();
		StartCoroutine (RevertPos (false));

		//fire here
		StartCoroutine ("MoveAndShoot");

		while(state == State.Move)
		{
			CheckDeath();

			timer += Time.deltaTime;

			if (timer >= moveTime) 
			{
				timer = 0;
				state = State.Idle;
			}

			yield return 0;
		}

		if(DEBUG_MODE) Debug.Log("Move: Exit");

		StopCoroutine ("RevertPos");

		// counter_attack was advanced when Idle chose this Move. The ring therefore fires after
		// the Moves chosen at 2 and 5, when the counter reads 3 and 6.
		if (counter_attack % 3 == 0) 
		{
			//360 attack
			MiniUFO_360Shots();
		}

		NextState();
	}
	IEnumerator AttackState()
	{
		if(DEBUG_MODE) Debug.Log("Attack: Enter");

		// Tweens to the middle anchor over 2.5 s and waits the same time, so the lasers switch on
		// once the boss is centred.
		ReturnMid ();
		currentPos = MID;
		yield return new WaitForSeconds (2.5f);
		// The laser bots act on bossActivate themselves; Attack then lasts 9 s before returning to
		// Idle.
		ActivateBothLasers ();
		StartCoroutine("LaserMoveDown");

		timer = 0;

		while(state == State.Attack)
		{
			CheckDeath();

			timer += Time.deltaTime;
			
			if (timer >= 9) 
			{
				timer = 0;
				state = State.Idle;
			}

			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Attack: Exit");
		StartCoroutine("ReturnMid");
		NextState();
	}
	IEnumerator SpecialMoveState()
	{
		if(DEBUG_MODE) Debug.Log("SpecialMove: Enter");

		// Jumps to a side anchor over moveTime (LEFT from MID or RIGHT, RIGHT from LEFT). After
		// the 2 s charge it crosses to the opposite side over specialMoveTime (4 s).
		SpecialPositionSelect (true);
		StartCoroutine (RevertPos (false));

		// Going to drop energy bombs
		yield return new WaitForSeconds (specialChargeTime);
		SpecialPositionSelect (false);
		StartCoroutine (RevertPos (true));

		timer = 0;
		bombTimer = 0;

		while(state == State.SpecialMove)
		{
			CheckDeath();

			timer += Time.deltaTime;
			bombTimer += Time.deltaTime;

			// A bomb every 0.7 s during the 4 s crossing lands at 0.7, 1.4, 2.1, 2.8 and 3.5 s,
			// about five bombs.
			if (bombTimer >= 0.7f) 
			{
				bombTimer = 0;
				DropEnergyBomb ();
			}

			if (timer >= specialMoveTime) 
			{
				timer = 0;
				state = State.Idle;
			}

			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("SpecialMove: Exit");

		timer = 0;
		bombTimer = 0;
		NextState();
	}
	IEnumerator DeathState()
	{
		if(DEBUG_MODE) Debug.Log("Death: Enter");

		// Sinks to 8 units below the middle anchor over 2.5 s, and the wait lets that tween
		// finish.
		DeathReturnMid ();
		yield return new WaitForSeconds (2.5f);

		// Tells the parent boss the mini is down, then detaches from the parent transform so the
		// parent's movement no longer carries it.
		parentScript.miniDead = true;

		transform.parent = null;
		yield return new WaitForSeconds (3);

		// Rises 10 units over 5 s, and the object is destroyed once that tween ends.
		BeamUp ();
		yield return new WaitForSeconds (5);

		Destroy (this.gameObject);
		
		while(state == State.Death)
		{
			yield return 0;
		}
		
		if(DEBUG_MODE) Debug.Log("Death: Exit");
		NextState();
	}

	//--------------------------------------------------------------- Shooting Methods
	IEnumerator MoveAndShoot()
	{
		MiniUFO_5Shots ();
		yield return new WaitForSeconds (0.7f);
		MiniUFO_5Shots ();
		yield return new WaitForSeconds (0.7f);
		MiniUFO_5Shots ();
		yield return new WaitForSeconds (0.7f);
	}

	void MiniUFO_5Shots()
	{
		// Fires at 135, 157.5, 180, 202.5 and 225 degrees. Since 180 points straight down (see
		// BulletSpawn), this is a 90-degree fan centred below the boss.
		float startAng = 135f;
		float angStep = 22.5f;

		Instantiate (energyBoltSFX);

		for(int i=0; i<5; i++)
		{
			BulletSpawn(startAng+angStep*i, false);
		}
	}

	void MiniUFO_360Shots()
	{
		float startAng = 0f;
		float angStep = 10f;

		Instantiate (energyBoltSFX);

		// 36 red bullets 10 degrees apart cover the full circle, from 0 to 350.
		for(int i=0; i<36; i++)
		{
			BulletSpawn(startAng+angStep*i, true);
		}
	}

	void BulletSpawn(float bulletAngle, bool red)
	{
		GameObject tempBullet;
		float bulletSpeed;

		if(!red)
		{
			// Normal bullets appear bullet_offsetY (1.2 units) below the centre; red ones spawn at
			// the centre.
			tempBullet = Instantiate (normalBullet, new Vector3 (transform.position.x, transform.position.y + bullet_offsetY, transform.position.z), Quaternion.identity) as GameObject;
			bulletSpeed = normalBulletSpeed;
		}
		else
		{
			tempBullet = Instantiate (redBullet, transform.position, Quaternion.identity) as GameObject;
			bulletSpeed = redBulletSpeed;
		}

		// Angles are degrees clockwise from straight up, with x from the sine and y from the
		// cosine: 0 gives (0, 1), 90 gives (1, 0) and 180 gives (0, -1).
		Vector2 bulletDir = new Vector2 (Mathf.Sin (bulletAngle / 180 * Mathf.PI), Mathf.Cos (bulletAngle / 180 * Mathf.PI));
		// The force is applied once at spawn, and the bullet is removed after 5 s whether or not
		// it hit anything.
		tempBullet.rigidbody2D.AddForce (bulletDir.normalized * bulletSpeed);
		
		Destroy (tempBullet.gameObject, 5);
	}

	void ActivateBothLasers()
	{
		laserLeftScript.bossActivate = true;
		laserRightScript.bossActivate = true;
	}

	void DropEnergyBomb()
	{
		GameObject tempBullet = Instantiate (energyBomb, transform.position, Quaternion.identity) as GameObject;
		// Bombs are pushed straight down and removed after 5 s.
		tempBullet.rigidbody2D.AddForce (new Vector2 (0, -1) * bombSpeed);
		Destroy (tempBullet.gameObject, 5);
	}

	//--------------------------------------------------------------- Death Methods
	void CheckDeath()
	{
		// UFOHealth drains currentHP toward its target over several frames, so death starts when
		// the drained value reaches 0, not on the hit itself. The named coroutines are stopped and
		// both lasers destroyed before switching to Death.
		if (healthScript.currentHP <= 0) 
		{
			StopCoroutine("MoveUp");
			StopCoroutine("MoveDown");
			StopCoroutine("RevertPos");
			StopCoroutine("SpecialPositionSelect");
			StopCoroutine("MoveAndShoot");
			StopCoroutine("MoveLaserDown");
			StopCoroutine("ReturnMid");

			Destroy(laserLeft);
			Destroy(laserRight);

			state = State.Death;
		}
	}

	//--------------------------------------------------------------- Moving Methods
	IEnumerator MoveUp()
	{
		// Each half of the bob moves 0.15 units over 0.4 s, then starts the other half.
		iTween.MoveBy(gameObject, iTween.Hash("y", move_Y, "time", nudgeDuration, "easeType", "easeInOutBounce"));
		yield return new WaitForSeconds(nudgeDuration);
		StopCoroutine("MoveUp");
		StartCoroutine("MoveDown");
	}

	IEnumerator MoveDown()
	{
		iTween.MoveBy(gameObject, iTween.Hash("y", -move_Y, "time", nudgeDuration, "easeType", "easeInOutBounce"));
		yield return new WaitForSeconds(nudgeDuration);
		StopCoroutine("MoveDown");
		StartCoroutine("MoveUp");
	}

	IEnumerator RevertPos(bool special)
	{
		// While the game is paused no tween starts. currentPos has still been changed, so later
		// moves pick from the new index.
		if(!PlayerBehaviour.pauseCheck)
		{
			float timeToMove;

			if(special)
			{
				timeToMove = specialMoveTime;
			}
			else
			{
				timeToMove = moveTime;
			}

			if(currentPos == LEFT)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x", leftPos.x, "y", leftPos.y, "time", timeToMove, "easeType", "easeInSine"));
			}
			else if(currentPos == MID)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x", middlePos.x, "y", middlePos.y, "time", timeToMove, "easeType", "easeInSine"));
			}
			else if(currentPos == RIGHT)
			{
				iTween.MoveTo(gameObject, iTween.Hash("x", rightPos.x, "y", rightPos.y, "time", timeToMove, "easeType", "easeInSine"));
			}
			yield return 0;
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
		}
		
	}
	void ReturnMid()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", middlePos.x, "y", middlePos.y, "time", 2.5f, "easeType", "easeInSine"));
	}

	void LaserMoveDown()
	{
		// Descends 17 units below the middle anchor over 9 s, the same length as the Attack state.
		iTween.MoveTo(gameObject, iTween.Hash("x", middlePos.x, "y", middlePos.y + laser_offsetY, "time", 9, "easeType", "easeInSine"));
	}

	void DeathReturnMid()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", middlePos.x, "y", middlePos.y - 8f, "time", 2.5f, "easeType", "easeInSine"));
	}

	void BeamUp()
	{
		iTween.MoveBy(gameObject, iTween.Hash("y", 10f, "time", 5, "easeType", "easeInSine"));
	}

	/// <summary>
	/// With initial set, MID or RIGHT goes to LEFT and LEFT goes to RIGHT. Later calls swap LEFT
	/// and RIGHT, so the second call always crosses to the opposite side.
	/// </summary>
	void SpecialPositionSelect(bool initial)
	{
		if(initial)
		{
			if(currentPos == MID || currentPos == RIGHT)
			{
				currentPos = LEFT;
			}
			else if(currentPos == MID || currentPos == LEFT)
			{
				currentPos = RIGHT;
			}
		}
		else
		{
			if(currentPos == LEFT)
			{
				currentPos = RIGHT;
			}
			else if(currentPos == RIGHT)
			{
				currentPos = LEFT;
			}
		}
	}

	/// <summary>
	/// Random.Range(0, 2) on ints returns 0 or 1, so each of the two other anchors is equally
	/// likely and the boss never stays where it is.
	/// </summary>
	void PositionSelect()
	{
		if(currentPos == LEFT)//if it is at left before
		{
			//randomise
			selectPos = Random.Range(0,2);
			if(selectPos == 0)
			{
				currentPos = MID;
			}
			else
			{
				currentPos = RIGHT;
			}
		}
		else if(currentPos == MID)//if it is at middle before
		{
			//randomise
			selectPos = Random.Range(0,2);
			if(selectPos == 0)
			{
				currentPos = LEFT;
			}
			else
			{
				currentPos = RIGHT;
			}
		}
		else if(currentPos == RIGHT)//if it is at right before
		{
			//randomise
			selectPos = Random.Range(0,2);
			if(selectPos == 0)
			{
				currentPos = LEFT;
			}
			else
			{
				currentPos = MID;
			}
		}
	}
}
