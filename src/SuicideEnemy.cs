/*
 * Moves a patrolling enemy sideways, reverses it at walls and platform edges after a pause, speeds
 * it up while the player is seen, and destroys it on contact with the player. PatrolState runs
 * MoveState, SearchBehaviour, CheckTurn and CheckDash each unpaused frame, while FixedUpdate
 * raycasts for the ground edge. A reversal passes through shared flags: moveAllowed halts
 * movement, ChangeDir waits searchTime and sets turnRight or turnLeft, and CheckTurn consumes that
 * flag on a later frame by mirroring the scale and re-enabling movement.
 */
using UnityEngine;
using System.Collections;


public class SuicideEnemy : MonoBehaviour {
	
	public State 		state;
	public LayerMask 	layermask;
	private GameObject	player;
	
	public float 		patrolSpeed = 1.0f;
	private float 		walkSpeed;
	private float 		dashSpeed = 4.0f;

	public float 		rotateSpeed = 55.0f;
	public float 		searchAngle = 30.0f;
	public float 		patrolTime;
	public float 		searchTime;
	private bool 		moveLeft = true;
	public bool 		turnLeft;
	public bool 		turnRight;
	public bool 		facingLeft;
	public bool 		searching;
	public bool 		searchUp;
	private bool		moveAllowed = true;
	private bool 		couroutineEnabled = true;
	private bool		OnPlatform = true;
	private bool 		canFlip = true;
	
	private Transform 	theHead;
	private Transform 	visionCone;
	private GameController gameCtrl;
	
	public AudioClip 	moveRightSFX;
	public AudioClip 	moveLeftSFX;
	private bool 		isRight;
	private bool 		isLeft;	
	
	void Awake()
	{
		turnLeft = false;
		turnRight = false;
		facingLeft = true;
	}
		
	void Start () 
	{
		gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
		player = GameObject.Find("Player");
		// Keeps the inspector speed so that CheckDash can restore it.
		walkSpeed = patrolSpeed;
		
		theHead = transform.Find("Head Model");
		visionCone = theHead.transform.Find("Head").transform.Find("VisionCone");
		
		NextState();
	}
	
	IEnumerator PatrolState()
	{
		while (state == State.Patrol) 
		{
			if (!gameCtrl.isPaused && !gameCtrl.isGameOver) 
			{
				MoveState();
				SearchBehaviour();
				CheckTurn();
				CheckDash();
				// canFlip stops the reversal from restarting every frame while off the edge;
				// CheckPlatformEdge re-arms it only once the ground ray hits again.
				if (!OnPlatform && canFlip)
				{
					moveAllowed = false;
					searching = true;
					StartCoroutine("ChangeDir");
					canFlip = false;
				}
			}	
			yield return 0;
		}
		
		NextState();

	}

	void Update () 
	{

	}
	
	private void NextState()
	{
		// This uses the same reflection dispatch: the state name plus "State" must match a private
		// instance method that returns IEnumerator.
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info =
			GetType().GetMethod(methodName,
			                    System.Reflection.BindingFlags.NonPublic |
			                    System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}

	void FixedUpdate()
	{
		if (!gameCtrl.isPaused)
		{
			CheckPlatformEdge();
		}
	}

	private void CheckDash()
	{
		if (visionCone.GetComponent<EnemySight>().detected)
		{
			// Overwrites patrolSpeed; it returns to the inspector value when the player is not
			// seen.
			patrolSpeed = dashSpeed;
			rigidbody2D.gravityScale = 1;
			
			
		}
		else
		{
			patrolSpeed = walkSpeed;
			rigidbody2D.fixedAngle = true;
		}
		
	}

	private void CheckPlatformEdge()
	{
		// Edge checks pause while the player is detected, so OnPlatform keeps its last value
		// during a dash.
		if(!visionCone.GetComponent<EnemySight>().detected)
		{
			Vector3 pos = transform.position;
			// Casts one unit straight down against layermask; no hit means the enemy has passed
			// the edge.
			if (Physics2D.Raycast(pos, -Vector3.up, 1, layermask.value)) 
			{
				OnPlatform = true;
				canFlip = true;
			} 
			else
			{
				OnPlatform = false;
			}
		}
	}
	
	IEnumerator ChangeSearchDirection()
	{
		yield return new WaitForSeconds(3);
		searchUp = !searchUp;
		StartCoroutine("ChangeSearchDirection");
	}
	
	void SearchBehaviour()
	{
		
		if (searching)
		{
			if (!searchUp)
			{
				theHead.transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime, Space.World); 
			}
			if (searchUp)
			{
				theHead.transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime, Space.World); 
			}
			
			// Starts the self-restarting ChangeSearchDirection chain only once; after that,
			// searchUp flips every 3 seconds for the rest of the object's life.
			if (couroutineEnabled)
			{
				StartCoroutine("ChangeSearchDirection");
				couroutineEnabled = false;
			}
			
		}
	}
	
	private void CheckTurn()
	{
		if (player != null && player.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying)
		{
			
			if(turnRight)
			{
				Vector3 currTrans = transform.localScale;
				currTrans.x *= -1;
				transform.localScale = currTrans;
				turnRight = false;
				moveAllowed = true;
				facingLeft = !facingLeft;		
				
			}
			else if (turnLeft)
			{
				Vector3 currTrans = transform.localScale;
				currTrans.x *= -1;
				transform.localScale = currTrans;
				turnLeft = false;
				facingLeft = !facingLeft;	
				moveAllowed = true;
			}
			
		}
	}

	void MoveState()
	{
		if (player != null && player.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying)
		{
			// Each move sound plays once per stretch of movement. isLeft and isRight reset only
			// when movement stops, as during a reversal, so the next direction plays its clip
			// again.
			if (moveLeft && moveAllowed)
			{
				transform.Translate(new Vector3(-patrolSpeed, 0, 0) * Time.deltaTime, Space.World);

				if (!isLeft) {
					MusicPlayer.PlayClip(audio, moveLeftSFX);
					isLeft = true;
				}
			}
			else if (!moveLeft && moveAllowed)
			{
				transform.Translate(new Vector3(patrolSpeed, 0, 0) * Time.deltaTime, Space.World);
				
				if (!isRight) {
					MusicPlayer.PlayClip(audio, moveRightSFX);
					isRight = true;
				}
			}
			else {
				isLeft = false;
				isRight = false;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collider)
	{
		if(collider.gameObject.tag == "Wall")
		{
			// Walls start the same pause-and-reverse sequence as an edge, except while the player
			// is detected.
			if (!visionCone.gameObject.GetComponent<EnemySight>().detected)
			{		
				moveAllowed = false;
				searching = true;	
				StartCoroutine("ChangeDir");
				canFlip = false;
			} 
		}
		
		if(collider.gameObject.tag == "Player")
		{
			// Touching the player removes this enemy.
			Destroy(gameObject);
		}
		
	}

	
	IEnumerator SearchState()
	{
		yield return new WaitForSeconds(patrolTime);
		moveAllowed = false;
		searching = true;
		StartCoroutine("ChangeDir");
	}
	
	/// <summary>
	/// After searchTime, the movement direction flips and the turn flag is chosen from facingLeft,
	/// so facing left sets turnRight. moveAllowed stays false until CheckTurn mirrors the sprite.
	/// </summary>
	IEnumerator ChangeDir()
	{
		yield return new WaitForSeconds(searchTime);
		searching = false;
		moveLeft = !moveLeft;
		moveAllowed = false;
		
		if (facingLeft)
		{
			turnRight = true;
			turnLeft = false;
		}
		else if (!facingLeft)
		{
			turnRight = false;
			turnLeft = true;
		}
		
	}

	public enum State
	{
		Patrol,
		Die
	}
}
