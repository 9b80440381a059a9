using UnityEngine;

public class ClimbBehaviour : MonoBehaviour {

    public bool canClimb;
    public bool climbing;
    bool justLeft;

    //Check if user stop climbing
    public bool stopClimb;

    //check if user drop from the ladder
    public bool drop;

    //Player object Reference
    private GameObject player;

    //Animator
    public Animator anim;
    private GameController gameCtrl;

    float climbSpeed = 2.5f;

    public AudioClip climbSnd;

    void Start()
    {
        gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
        player = GameObject.Find("Player");
        anim = player.GetComponent<Animator>();
    }

    void Update ()
    {
        if ((gameCtrl.isPaused == false) && (gameCtrl.isGameOver == false))
        {
            ClimbAction();

            //don't want to be able to climb when tabbing in a ladder, so i made it illegal
            if (Input.GetKey(KeyCode.UpArrow) && Input.GetKeyDown(KeyCode.Tab))
            {
                // Disabling this component stops ClimbAction and the reset below until something
                // enables it again.
                this.enabled = false;
            }
        }

        // Runs even while paused or after game over, so leaving a ladder always resets the
        // animator flags and restores gravity to 4 every frame.
        if (canClimb == false)
        {
            stopClimb = false; //so the player can be able to climb without the stop
            canClimb = false;

            //which will stop all the climb animation
            anim.SetBool("isClimbing", false); //we use our animator here for idle animation
            anim.SetBool("isIdleClimb", false);

            //This set player gravity back to normal
            transform.root.gameObject.rigidbody2D.gravityScale = 4;
        }      
    }   

    void ClimbAction()
    {
        // Up is ignored while stopClimb or drop is set; Down instead requires the player not to be
        // on ground.
        if (Input.GetKey (KeyCode.UpArrow) && canClimb == true && stopClimb == false && drop == false)
        {
            //Translate the player up in Y axis
            transform.root.gameObject.transform.Translate(new Vector3(0,climbSpeed, 0) * Time.deltaTime);

            //Also remove the object gravity in Y axis when climbing
            transform.root.gameObject.rigidbody2D.gravityScale = 0;
            // Both the root collider and this object's collider turn into triggers so the ladder
            // climb passes through platforms; the else branch turns them back.
            transform.root.gameObject.collider2D.isTrigger = true;

            //also removing the collider of the object when climbing
            collider2D.isTrigger = true;

            //checking that user is climbing the ladder
            transform.parent.GetComponent<PlayerBehaviour>().onGround = false;

            //controlling animator
            anim.SetBool("isClimbing", true);
            anim.SetBool("isIdleClimb", false);

            //user is now climbing in this instant
            climbing = true;

            // Called every frame the key is held, so PlayClip decides whether the clip restarts.
            MusicPlayer.PlayClip (audio, climbSnd);
        }
        //Now for go down the ladder
        else if (Input.GetKey (KeyCode.DownArrow) && canClimb == true && !transform.parent.GetComponent<PlayerBehaviour>().onGround)
        {
            //Translate the player down in Y axis
            transform.root.gameObject.transform.Translate(new Vector3(0, -climbSpeed, 0) * Time.deltaTime);

            //Also remove the object gravity in Y axis when climbing
            transform.root.gameObject.rigidbody2D.gravityScale = 0;
            transform.root.gameObject.collider2D.isTrigger = true;

            //also removing the collider of the object when climbing
            collider2D.isTrigger = true;

            //controlling animator
            anim.SetBool("isClimbing", true);
            anim.SetBool("isIdleClimb", false);

            //user is now climbing in this instant
            climbing = true;

            MusicPlayer.PlayClip (audio, climbSnd);
        }
        //now if the player decide to stop climbing
        else
        {
            //It should stop caring about the animation, and go back to our first idle state.
            if (Input.GetKeyUp (KeyCode.UpArrow) && climbing == true && drop == false || Input.GetKeyUp(KeyCode.DownArrow) && climbing == true)
            {
                //the user should be still in climbing action here
                transform.root.gameObject.rigidbody2D.gravityScale = 0;

                //This animation is controlled in the animator
                anim.SetBool("isIdleClimb", true);

                // Gravity stays 0 here so the player hangs on the ladder in the idle climb pose.
                climbing = false;
            }

            //Checking if the user stop climb while not on ladder
            if (Input.GetKeyUp (KeyCode.UpArrow) && canClimb == false)
            {
                //automatically set the gravity back on to normal.
                transform.root.gameObject.rigidbody2D.gravityScale = 4;
            }

            //check if the user drop while climbing
            if (Input.GetKey(KeyCode.RightArrow) && canClimb == false || Input.GetKey(KeyCode.LeftArrow) && canClimb == false)
            {
                //getting the player normal after the player dropped from the ladder
                transform.root.gameObject.rigidbody2D.gravityScale = 4;
                anim.SetBool("isClimbing", false);
                anim.SetBool("isIdleClimb", false);
                climbing = false;
                drop = false;
            }

            //finally
            transform.root.gameObject.collider2D.isTrigger = false;
            // Runs on every frame without Up or Down held, restoring solid collisions as soon as
            // the keys are released.
            collider2D.isTrigger = false;
        }            
    }


    /// <summary>
    /// canClimb is set every frame while overlapping a ladder; Update clears it only after
    /// OnTriggerExit2D.
    /// </summary>
    void OnTriggerStay2D(Collider2D collider)
    {
        if(collider.gameObject.tag == "Ladder") //<--IMPORTANT PART
        {
            canClimb = true;
        }

        if (collider.gameObject.tag == "Laddertop")
        {
            // Touching the ladder top counts as ground, which also blocks the Down branch of
            // ClimbAction.
            player.GetComponent<PlayerBehaviour> ().onGround = true;

            //so the player can be able to climb without the stop
            stopClimb = false;
            canClimb = false;

            //independently get back to controlling the player again
            anim.SetBool ("isClimbing", false);
            anim.SetBool ("isIdleClimb", false);
        }

        // Clears the climb animations whenever the player is grounded, whatever the collider's
        // tag.
        if (player.GetComponent<PlayerBehaviour> ().onGround == true)
        {
            anim.SetBool ("isIdleClimb", false);
            anim.SetBool ("isClimbing", false);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if(collider.gameObject.tag == "Ladder") //<--IMPORTANT PART, if not, it will become bug later on
        {
            stopClimb = false; //so the player can be able to climb without the stop
            canClimb = false;

            //independently get back to controlling the player again
            anim.SetBool("isClimbing", false);
            anim.SetBool("isIdleClimb", false);

            transform.root.gameObject.rigidbody2D.gravityScale = 4;
        }



    }

    /// <summary>
    /// Same reset as leaving a ladder, and also marks the player grounded.
    /// </summary>
    public void StopAllClimb()
    {
        player.GetComponent<PlayerBehaviour> ().onGround = true;

        //so the player can be able to climb without the stop
        stopClimb = false;
        canClimb = false;

        //independently get back to controlling the player again
        anim.SetBool("isClimbing", false);
        anim.SetBool("isIdleClimb", false);

        transform.root.gameObject.rigidbody2D.gravityScale = 4;
    }
}
