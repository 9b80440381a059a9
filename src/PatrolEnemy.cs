/*
 * A ground enemy that walks, pauses at walls and platform edges, sweeps its head while paused,
 * then turns back, and dashes faster when its vision cone detects the player. On each frame,
 * PatrolState runs MoveState, SearchBehaviour, CheckTurn and CheckDash in that order, and
 * FixedUpdate separately checks for ground. The parts of the class talk through shared flags. A
 * wall or an edge clears moveAllowed and starts ChangeDir. After searchTime, ChangeDir reverses
 * moveLeft and sets turnLeft or turnRight. CheckTurn then mirrors the sprite and turns movement
 * back on.
 */
using UnityEngine;
using System.Collections;

public class PatrolEnemy : MonoBehaviour
{
    public enum State { Patrol, Die };
    public State state;

    public LayerMask layermask;
    public LayerMask fadeLayerMask;
    private GameObject player;

    public float patrolTime;
    public float searchTime;

    public bool turnLeft;
    public bool turnRight;
    public bool facingLeft;
    public bool searching;
    private bool moveLeft = true;
   
    private bool moveAllowed = true;    
    public float patrolSpeed = 1f;
 
    public bool searchUp;
    public bool once;

    private Transform theHead;
    private Transform visionCone;
   

    public float rotateSpeed = 55;
    public float searchAngle = 30;

    public AudioClip moveRightSFX;
    public AudioClip moveLeftSFX;

    private bool isRight;
    private bool isLeft;

    private GameController gameCtrl;

    private bool couroutineEnabled = true;
    private bool OnPlatform = true;

    private bool canFlip = true;

    private float dashSpeed = 4.0f;
    

    void Awake()
    {
        turnLeft = false;
        turnRight = false;
        // Starting out facing left matches the default of moveLeft, which is true.
        facingLeft = true;
    }

    // Use this for initialization
    void Start()
    {
        gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
        player = GameObject.Find("Player");
        theHead = transform.Find("Head Model");
        // The detected flag of this cone's EnemySight decides between dashing and the normal edge
        // and wall turns.
        visionCone = theHead.transform.Find("Head").transform.Find("VisionCone");
        NextState();
    }

    IEnumerator PatrolState()
    {
        while(state == State.Patrol)
        {
            if(!gameCtrl.isPaused && !gameCtrl.isGameOver)
            {
                MoveState();
                SearchBehaviour();
                CheckTurn();
                CheckDash();

                // Walking off ground stops the enemy and schedules a turn. Clearing canFlip stops
                // ChangeDir from being started on every frame until CheckPlatformEdge finds ground
                // again and sets canFlip back to true.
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

    void NextState()
    {
        // Resolves the coroutine by name, so Patrol runs PatrolState.
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info = GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        CheckPlatformEdge();
    }

    void CheckDash()
    {
        // When the player is seen behind the enemy, the turn flags are set, but only while once is
        // true. For example, an enemy at x 5 that faces left with the player at x 8 gets turnRight
        // and moveLeft = false, and CheckTurn flips it on the next frame.
        if(visionCone.GetComponent<EnemySight>().detected)
        {
            
            if (player.transform.position.x > transform.position.x && facingLeft)
            {
                if(once)
                {
                    searching = false;
                    moveLeft = false;
                    moveAllowed = true;
                    turnRight = true;
                    turnLeft = false;
                    facingLeft = false;
                    once = false;
                }
               
            }
            else if (player.transform.position.x < transform.position.x && !facingLeft)
            {
                if(once)
                {
                    searching = false;
                    moveLeft = true;
                    moveAllowed = true;
                    turnRight = false;
                    turnLeft = true;
                    facingLeft = true;
                    once = false;
                }
               
            }

            // While the player is detected, the speed is 4 and gravity is turned on. Otherwise the
            // speed falls back to 1.
            patrolSpeed = dashSpeed;
            rigidbody2D.gravityScale = 1;
        }
        else
        {
            patrolSpeed = 1f;
            rigidbody2D.fixedAngle = true;
        }

    }

    void CheckPlatformEdge()
    {
        // Skipped while the player is detected, so OnPlatform keeps its last value during a dash.
        if (!visionCone.GetComponent<EnemySight>().detected)
        {
            Vector3 playerpos = transform.position;
            // Two rays of 1 unit are cast straight down. Ground under either layer mask counts as
            // standing on a platform.
            if ((Physics2D.Raycast(playerpos, -Vector3.up, 1f, layermask.value) || Physics2D.Raycast(playerpos, -Vector3.up, 1f, fadeLayerMask.value)))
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
        yield return new WaitForSeconds(3.0f);
        searchUp = !searchUp;
        // Restarts itself, so searchUp flips every 3 seconds from the first search onward.
        StartCoroutine("ChangeSearchDirection");


    }

    void SearchBehaviour() //function to make it so they rotate and search for player
    {
            
            if (searching)
            {
                // The head turns about z at rotateSpeed degrees per second. At 55 with 3 s between
                // reversals, one sweep covers up to 165 degrees.
                if (!searchUp) theHead.transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
                 
                if (searchUp) theHead.transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
                
                // The reversal coroutine is started only once, because it keeps itself running.
                if(couroutineEnabled)
                {
                    StartCoroutine("ChangeSearchDirection");
                    couroutineEnabled = false;
                }
              
            }
        
    }

    void CheckTurn()
    {
        //if statement to check which way enemy is turning, if statement so it doesnt play every frame it is on place 1
        //after he has fliped direction it looses place 1 and slots place 2, back when fliped again
        if (turnRight)
        {
            // isLeft and isRight make the turn clip play only once until MoveState clears them
            // while the enemy stands still. The clip plays only while the enemy is on screen.
            if (!isLeft && renderer.isVisible)
            {
                MusicPlayer.PlayClip(audio, moveLeftSFX);
                isLeft = true;
            }
            
            
            // Reversing the x scale mirrors the body together with its child head and vision cone.
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
            turnRight = false;
            moveAllowed = true;
            facingLeft = false;
        }
        else if (turnLeft)
        {

            if (!isRight && renderer.isVisible)
            {
                MusicPlayer.PlayClip(audio, moveRightSFX);
                isRight = true;
            }
            
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;

            turnLeft = false;
            facingLeft = true;
            moveAllowed = true;
        }
    }

    void MoveState()
    {
        //if the enemy is allowed to move and the player is not dead then move, else dont move. bool is called in patrol side
        if(player != null && player.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying)
        {
            if (moveLeft && moveAllowed)
            {
                transform.Translate(new Vector3(-patrolSpeed, 0, 0) * Time.deltaTime);
            }
            else if (!moveLeft && moveAllowed)
            {
                transform.Translate(new Vector3(patrolSpeed, 0, 0) * Time.deltaTime);
            }
            else
            {
                // These are cleared only on frames when the enemy may not move, which allows the
                // next turn clip to play.
                isLeft = false;
                isRight = false;
            }
        }
        
    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        //if the the enemy has collider with the wall 
        //if statement so the enemy cant fllip while looking at the player
        //stops movement and starts change direction function
        if (collider.gameObject.tag == "Wall")
        {
            // A wall triggers a pause and a turn only while the player is not detected, so a
            // dashing enemy does not turn away.
            if (!visionCone.gameObject.GetComponent<EnemySight>().detected)
            {
                moveAllowed = false;
                searching = true;
                StartCoroutine("ChangeDir");
                canFlip = false;
            }
            if (visionCone.gameObject.GetComponent<EnemySight>().detected)
            {
            }

        }
        
    }

    IEnumerator SearchState()
    {
        yield return new WaitForSeconds(patrolTime);
        
        moveAllowed = false;
        searching = true;
        StartCoroutine("ChangeDir"); 
    }

    IEnumerator ChangeDir()
    {
      
        // After searchTime the enemy stops searching, reverses its direction and stays still. The
        // turn it requests is opposite to its current facing, and CheckTurn carries it out and
        // allows movement again.
        yield return new WaitForSeconds(searchTime);

        //stops the enemy from looking
        searching = false;
        //changes direction by changing bool
        moveLeft = !moveLeft;
        
        //keeps the enemy still until the turn is done
        moveAllowed = false;
       
        //if the enemy is facing left and changing direction then have it flip, and vise versa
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
 

}
