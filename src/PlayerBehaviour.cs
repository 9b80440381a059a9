/*
 * Drives a 2D side-on player character in Unity: Update dispatches on the State enum to run pause,
 * health, movement and run-shoot checks, while FixedUpdate re-tags the object, moves it through
 * CameraMovement and applies any queued jump. Keyboard input is read in Movement, which sets the
 * state, facing, animator flags and the run sound, and requests a jump through shouldJump, which
 * FixedUpdate then applies. Grounding comes from a downward raycast plus contact with Platform
 * colliders. Damage arrives through bullet triggers or the public DamagePlayer methods, which
 * lower PlayerStatus health; HealthCheck then turns that into the Dying state. Start must run
 * first, since it caches the controllers and PlayerStatus that every check dereferences.
 */
using UnityEngine;
using System.Collections;

public class PlayerBehaviour : MonoBehaviour
{
    #region Enum
	/// <summary>
	/// Selects which checks Update runs. Stagger falls back to Idle after one frame, and Dying and
	/// Dead force restrictMovement on.
	/// </summary>
	public enum State
	{
		Idle,//0
		Movement,//1
		Shooting,//2
        Stagger,//3
		Dying,//4
		Dead//5
	};
    #endregion

    #region Properties
	//Player Properties
	public float moveSpeed = 5f;
	/// <summary>
	/// Assigning a Vector3 to a Vector2 drops z. The force is scaled by playerJumpPower in
	/// FixedUpdate, so a modifier of 1.5 pushes (0, 450) instead of (0, 300).
	/// </summary>
	private Vector2 jumpForce = new Vector3(0, 300, 0);
	public bool facingRight = true;
	/// <summary>
	/// True while an arrow key is held. The looping run sound plays only while this and onGround
	/// are both true.
	/// </summary>
	private bool moveAllowed = true;

	//Modifiers 
	private float playerJumpPower = 1f;
	private float playerShootingPower = 1f;
	private float playerMergeTimer = 5f;
	private float playerHealth = 100f;
	public bool canPress = true;
	public bool can_end_level = true;

	public State state;
	/// <summary>
	/// Scratch vector used to rewrite the z of the position every physics step; being static, its
	/// last value is shared by all instances.
	/// </summary>
	public static Vector3 moveDistance = new Vector3 (0, 0, 1);
	public static Vector3 startPoint;
	/// <summary>
	/// Chooses the z depth CameraMovement pins the player to: 1 while true, 0 otherwise.
	/// </summary>
	public static bool planeSwitching = false;
	public static bool pauseCheck;

    //Raycasting and Ground Checking
	public bool onGround = false;
	public bool shouldJump = false;
    /// <summary>
    /// Floor of the y position from the previous CheckIfOnGround call, used to detect leaving the
    /// ground.
    /// </summary>
    private float yPrevious;
    public LayerMask layerMask;

	public GameObject startingPoint;
	public bool _onceFindStartPoint = false;
	public GameObject destroyPS;

	public GameObject jumpAud;

    #region RunSFXVariables
    public AudioClip runSFX;
    public bool isDead;
    private bool isRunning = false;
    
    //Bool for boss to change gravity on flipping
    public static bool isSwitched = false;
    #endregion

    //For Resuming from Menu
    private Vector2 currentVector;
    private Animator animator;

	private GameController gameCtrl;
	private LevelController levelCtrl;

    //Dealing With Scenes & GameObjects
    private PlayerStatus playerStat;

    //Player is Hitted
    public GameObject playerHitPS;
    public GameObject playerHitSnd;
    /// <summary>
    /// Last enemy bullet that hit the player. Once that object is destroyed, Unity's overloaded
    /// null comparison makes HealthCheck reset the state to Idle and clear isHit; before any hit it
    /// is null, so that reset runs every check.
    /// </summary>
    private GameObject bulletHolder;
    private GameObject cam;
    /// <summary>
    /// Blocks Movement, and makes FixedUpdate tag the object "God", which OnTriggerEnter2D ignores.
    /// </summary>
    public bool restrictMovement;
    #endregion

    // Use this for initialization
    void Start()
    {
        //Deal with GameObjects and Scenes
        gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
        levelCtrl = GameObject.Find("_LevelController").GetComponent<LevelController>();
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        playerStat = GameObject.Find ("Player").GetComponent<PlayerStatus>();
		name = "Player";

		moveDistance = transform.position;

        //Initialize Animation
		GetComponent<Animator>().speed = 1f;

        state = State.Idle;
        GetComponent<Animator>().SetBool("isDead", false);

        animator = gameObject.GetComponent<Animator>();
        shouldJump = false;
        onGround = false;
		// Seeds yPrevious so the first grounding check compares against the spawn height.
		yPrevious = Mathf.Floor(transform.position.y);
    }

    void FixedUpdate()
    {
        // The tag is rewritten every physics step from restrictMovement, so setting the tag
        // directly elsewhere lasts at most one step.
        if (restrictMovement == true)
        {
            tag = "God";
        }
        else
        {
            tag = "Player";
        }
		CameraMovement();

		// A jump is requested in Movement and applied once here; clearing both flags stops the
		// force repeating, and onGround stays false until the raycast or a platform collision
		// restores it.
		if (shouldJump)
		{
			rigidbody2D.AddForce (jumpForce * playerJumpPower);
			Instantiate (jumpAud, Vector3.zero, Quaternion.identity);
			shouldJump = false;
			onGround = false;
			GetComponent<Animator> ().SetBool ("isJumping", true);
		}
    }

    // Update is called once per frame
    void Update()
    {
        //Gravity
        if (!onGround && !transform.FindChild("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().canClimb)
        {
            rigidbody2D.gravityScale = 4f;
        }

        // Dying and Dead skip HealthCheck and CheckRunningShoot, but still run MovementCheck so
        // ground and plane checks continue.
        switch (state)
        {
            case State.Idle:
                PauseCheck();
                HealthCheck();
                MovementCheck();
                CheckRunningShoot();
                break;
            case State.Movement:
                PauseCheck();
                HealthCheck();
                MovementCheck();
                CheckRunningShoot();
                break;
            case State.Stagger:
                PauseCheck();
                HealthCheck();
                CheckRunningShoot();
                state = State.Idle;
                break;
			case State.Shooting:
                PauseCheck();
				HealthCheck ();
				MovementCheck();
                CheckRunningShoot();
                break;
            case State.Dying:
                restrictMovement = true;
				PauseCheck();
                MovementCheck();
                break;
            case State.Dead:
                restrictMovement = true;
				PauseCheck();
                MovementCheck();
                break;
        }
    }

    #region Player Logic
    private void MovementCheck()
    {
		// Ground and plane checks only run while the camera follows the player and the game is
		// neither paused nor over.
		if (PlayerCamera.isToPlayer && !gameCtrl.isPaused && !gameCtrl.isGameOver)
        {
            CheckIfOnGround();

            //Check if switching plane
            gameObject.GetComponent<SwitchingPlane>().SwitchPlayerAxis();
        }

        // Holding Up while airborne over a climbable spot stops all motion and zeroes gravity.
        // Update skips its gravity reset while canClimb is true, so gravity stays at 0 during the
        // climb.
        if (!onGround && Input.GetKey(KeyCode.UpArrow) && transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().canClimb)
        {
            gameObject.rigidbody2D.gravityScale = 0;
            gameObject.rigidbody2D.velocity = Vector2.zero;
            GetComponent<Animator>().SetBool("isJumping", false);
            GetComponent<Animator>().SetBool("isClimbing", true);
        }
    }

    private void HealthCheck()
    {
        if (bulletHolder == null)
        {
            state = State.Idle;
            animator.SetBool("isHit", false);
        }
        // Health at or below zero moves the player to Dying; Dying no longer calls HealthCheck, so
        // the state is not reset from here.
        if (playerStat.currentHealth <= 0)
        {
            GetComponent<Animator>().SetBool("isDead", true);
            state = State.Dying;
        }
    }

	private void CameraMovement()
	{
		if (PlayerCamera.isToPlayer && !gameCtrl.isPaused && !gameCtrl.isGameOver)
		{
			if(!Camera.main.GetComponent<PlayerCamera>().panningMode && !cam.GetComponent<PlayerCamera>().eventMode && !restrictMovement)		
			{
				Movement();
			}
			
			// Only z changes; for example, a position of (3, 2, 0.4) becomes (3, 2, 1) while plane
			// switching and (3, 2, 0) otherwise.
			if (planeSwitching)
			{
				moveDistance = transform.position;
				moveDistance.z = 1.0f;
				transform.position = moveDistance;
			}
			else
			{
				moveDistance = transform.position;
				moveDistance.z = 0;
				transform.position = moveDistance;
			}
		}
	}

    private void PauseCheck()
    {
        // Pausing sleeps the rigidbody and saves its velocity in currentVector. Unpausing restores
        // that velocity once before WakeUp, so a jump or fall continues where it stopped. This runs
        // every frame in every state, so pause works even while dying.
        pauseCheck = gameCtrl.isPaused;
        if (!gameCtrl.isPaused)
        {
            animator.speed = 1;
            if (rigidbody2D.IsSleeping())
            {
                rigidbody2D.velocity = currentVector;
                currentVector = Vector2.zero;
                rigidbody2D.WakeUp();
            }
        }
        else
        {
            animator.speed = 0;
            if (!rigidbody2D.IsSleeping())
            {
                currentVector = rigidbody2D.velocity;
                rigidbody2D.Sleep();
            }
        }
    }    

	/// <summary>
	/// Called from FixedUpdate, where Time.deltaTime returns the fixed step, so at moveSpeed 5 and
	/// a 0.02 s step the player moves 0.1 units per call. Position is moved through the transform,
	/// not through rigidbody velocity.
	/// </summary>
	private void Movement()
	{
        //Control Player
        if (!restrictMovement)
        {
			if (!isDead)
			{
				if (Input.GetKey (KeyCode.LeftArrow)) 
				{
					state = State.Movement;
					moveAllowed = true;
					// Flip already toggles facingRight; the assignment after it only restates the
					// result.
					if (facingRight) { Flip (); }
					facingRight = false;
					rigidbody2D.isKinematic = false;
					GetComponent<Animator> ().SetBool ("isWalking", true);
					GetComponent<Animator> ().SetBool ("isShooting", false);
					Vector3 moveLeft = new Vector3 (1f, 0, 0);
					transform.position -= moveLeft * Time.deltaTime * moveSpeed;
				} 
				else if (Input.GetKey (KeyCode.RightArrow)) 
				{
					state = State.Movement;
					moveAllowed = true;
					if (!facingRight) { Flip (); }
					facingRight = true;
					rigidbody2D.isKinematic = false;
					GetComponent<Animator> ().SetBool ("isWalking", true);
					GetComponent<Animator> ().SetBool ("isShooting", false);
					Vector3 moveRight = new Vector3 (1f, 0, 0);
					transform.position += moveRight * Time.deltaTime * moveSpeed;
				}
				else if(Input.GetKey (KeyCode.D))
				{
					// D with no arrow key sets the Shooting state and stops the walk animation; no
					// bullet is created here.
					state = State.Shooting;
					GetComponent<Animator> ().SetBool ("isWalking", false);
				}
				else
				{
					moveAllowed = false;
					GetComponent<Animator> ().SetBool ("isWalking", false);
					GetComponent<Animator> ().SetBool ("isRunShoot", false);
					state = State.Idle;
				}

				// Jumping is only possible from the ground; the force is applied on the next
				// FixedUpdate.
				if (Input.GetKeyDown (KeyCode.Space) && onGround)
				{
					shouldJump = true;
				}

				if(Input.GetKeyUp (KeyCode.D)) 
				{
					GetComponent<Animator>().SetBool("isShooting", false);
				}

				//Run SFX
				if (moveAllowed == true && onGround == true)
				{
					if (isRunning == false)
					{
						MusicPlayer.PlayClip(audio, runSFX);
						audio.loop = true;
						isRunning = true;
					}
					else if (isRunning == true && levelCtrl.isAtEnd == true)
					{
						isRunning = false;
						audio.Stop();
					}
				}
				else if (moveAllowed == false || onGround == false)
				{
					isRunning = false;
					audio.Stop();
				}
			}
			else
			{
				// When isDead is true, any call moves the player into Dying instead of reading
				// input.
				state = State.Dying;
			}
        }
	}

	private void CheckRunningShoot()
	{
		// The first case holds while D and an arrow are held together. The other two fire only on
		// the frame an arrow or D is released, switching to the standing-shoot or walk animation.
		if (( Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.D)) ||
		    (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.D)))
		{
			GetComponent<Animator>().SetBool("isRunShoot", true);
			GetComponent<Animator>().SetBool("isWalking", false);
			GetComponent<Animator>().SetBool("isShooting", false);
		}
		else if ((Input.GetKeyUp(KeyCode.LeftArrow) && Input.GetKey(KeyCode.D)) || 
		   (Input.GetKeyUp(KeyCode.RightArrow) && Input.GetKey(KeyCode.D)))
		{
			GetComponent<Animator>().SetBool("isRunShoot", false);
			GetComponent<Animator>().SetBool("isWalking", false);
			GetComponent<Animator>().SetBool("isShooting", true);
		}
		else if ((Input.GetKey(KeyCode.LeftArrow) && Input.GetKeyUp(KeyCode.D)) || 
		   (Input.GetKey(KeyCode.RightArrow) && Input.GetKeyUp(KeyCode.D)))
		{
			GetComponent<Animator>().SetBool("isRunShoot", false);
			GetComponent<Animator>().SetBool("isWalking", true);
			GetComponent<Animator>().SetBool("isShooting", false);
		}
	}

	/// <summary>
	/// Re-enables the ClimbBehaviour on the CheckClimb child 0.7 seconds after the coroutine
	/// starts.
	/// </summary>
	IEnumerator DisableClimb()
	{
		yield return new WaitForSeconds(0.7f);
		transform.Find ("CheckClimb").gameObject.GetComponent<ClimbBehaviour> ().enabled = true;
	}
	
	/// <summary>
	/// Waits 0.4 seconds, then blocks canPress for 0.1 seconds through AllowPress, which is started
	/// by name.
	/// </summary>
	IEnumerator DisallowPress()
	{
		yield return new WaitForSeconds(0.4f);
		canPress = false;
		StartCoroutine ("AllowPress");
	}
	IEnumerator AllowPress()
	{
		yield return new WaitForSeconds(0.1f);
		canPress = true;
	}

	/// <summary>
	/// Mirrors the sprite by negating localScale.x, which also flips any child objects.
	/// </summary>
	public void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	private void OnTriggerEnter2D(Collider2D collider)
    {
        // Bullets only hurt while the tag is "Player", so a restricted ("God") player takes no
        // bullet damage.
        if (collider.gameObject.tag == "EnemyBullet" && tag == "Player")
        {
            bulletHolder = collider.gameObject;
            DamagePlayer();
            gameObject.GetComponent<KnockBackEffect>().KnockBack(collider.gameObject);
            Instantiate(playerHitPS, transform.position, Quaternion.identity);
			Instantiate(playerHitSnd, Vector3.zero, Quaternion.identity);
        }
    }

    /// <summary>
    /// Applies PlayerStatus's own reduction. Health of 1 or more clears isDead and 0 or less sets
    /// it; a value in between, such as 0.5, leaves the flag as it was.
    /// </summary>
    public void DamagePlayer()
    {
        playerStat.HealthReduction();
        animator.SetBool("isHit", true);
        if (playerStat.currentHealth >= 1)
        {
            animator.SetBool("isDead", false);
        }
        if (playerStat.currentHealth <= 0)
        {
            animator.SetBool("isDead", true);
        }
    }

    //With damage value
    public void DamagePlayer2(float dmg)
    {
        // Same as DamagePlayer, but with a caller-given damage amount passed to PlayerStatus.
        playerStat.TakeDamage(dmg);
        animator.SetBool("isHit", true);
        if (playerStat.currentHealth >= 1)
        {
            animator.SetBool("isDead", false);
        }
        if (playerStat.currentHealth <= 0)
        {
            animator.SetBool("isDead", true);
        }
    }

	public bool ReturnFacingDirection()
	{
		return facingRight;
	}

    /// <summary>
    /// While airborne, a 1-unit raycast straight down against layerMask lands the player. While
    /// grounded, any change in the floored y counts as leaving the ground: y going from 2.9 to 3.1
    /// (floor 2 to 3) ungrounds the player, but 2.1 to 2.9 does not.
    /// </summary>
    private void CheckIfOnGround()
    {
		float dist = 1f;
		Vector3 dir = transform.TransformDirection(-Vector3.up);
		Vector3 pos = transform.position;
		
		if (!onGround)
		{
			if(Physics2D.Raycast(pos, dir, dist, layerMask.value))
			{
				onGround = true;      
				GetComponent<Animator>().SetBool("isJumping", false);
			}
		}
		else
		{
			if(Mathf.Floor(transform.position.y) != yPrevious)
			{
				onGround = false;
                rigidbody2D.gravityScale = 4f;
			}
		}
		// Updated on every call, so the comparison always spans a single check.
		yPrevious = Mathf.Floor(transform.position.y);
	}

	public void ResetAnim()
	{
		GetComponent<Animator>().SetBool ("isWalking", false);
		GetComponent<Animator>().SetBool ("isShooting", false);
		GetComponent<Animator>().SetBool ("isJumping", false);
		GetComponent<Animator>().SetBool ("isDead", false);
		GetComponent<Animator>().SetBool ("isHit", false);
	}

    public void RestartPlayerPosition()
    {
        // Requires an object tagged "Start Point" in the scene; only the position is moved, not
        // the velocity.
        startingPoint = GameObject.FindGameObjectWithTag("Start Point");
		transform.position = startingPoint.transform.position;
    }

	void OnDrawGizmos() 
    {
        // Draws the current velocity as a red line from the player in the Scene view.
        Debug.DrawLine(transform.position, transform.position + new Vector3(rigidbody2D.velocity.x, rigidbody2D.velocity.y), Color.red);
	}
	
	void OnCollisionStay2D(Collision2D collider)
	{
		if (collider.gameObject.tag == "Platform")
		{
			// Grounds the player only when its pivot is above the platform's pivot, so side or
			// underside contact does not count; it also clears the climb drop flag.
			if(transform.position.y > collider.gameObject.transform.position.y)
			{
				onGround = true;
				transform.FindChild("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().drop = false;
                rigidbody2D.gravityScale = 4f;
			}
		}
	}
	#endregion
    #region Modifiers
	/// <summary>
	/// Unrecognised keys are ignored. "Health" also writes the value through to
	/// PlayerStatus.health.
	/// </summary>
	public void SetPlayerStatsModifier(string stats, float value)
	{
		if (stats == "JumpPower") 
		{
			playerJumpPower = value;
		}
		if (stats == "ShootingPower") 
		{
			playerShootingPower = value;
		}
		if (stats == "MergeTimer") 
		{
			playerMergeTimer = value;
		}
		if (stats == "Health") 
		{
			playerHealth = value;
			playerStat.health = playerHealth;
		}
	}
	
	/// <summary>
	/// Returns 1 for any unrecognised key.
	/// </summary>
	public float GetPlayerStatsModifier(string stats)
	{
		if (stats == "JumpPower") 
		{
			return playerJumpPower;
		}
		if (stats == "ShootingPower") 
		{
			return playerShootingPower;
		}
		if (stats == "MergeTimer") 
		{
			return playerMergeTimer;
		}
		if (stats == "Health") 
		{
			return playerHealth;
		}
		return 1f;
	}
    public void SwitchState(string name)
    {
        // "Dying" is the only recognised name; any other name leaves the state unchanged.
        if (name == "Dying")
        {
            state = State.Dying;
        }
    }
    #endregion
}
