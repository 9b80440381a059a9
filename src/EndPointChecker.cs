/*
 * Detects the player reaching a level's end point and runs the level-clear sequence. Update waits
 * for a "Start Point" tagged object, stores its position in PlayerBehaviour.startPoint and parks
 * this object just below it. Entering an "End Point" trigger switches the player to the "End"
 * state and locks movement. While the trigger stays occupied, the player's current sprite name and
 * alpha drive the next steps: the victory effects, then the going-end animation, and finally, once
 * the sprite is fully transparent, the save, the loading screens and the reset.
 */
using UnityEngine;

public class EndPointChecker : MonoBehaviour
{
    private LevelController levelCtrl;
    private PlayerStatus playerStat;

    private GameObject[] loadScreen;

    public GameObject player;

    public bool _onceFindStartPoint;
    /// <summary>
    /// Seconds left before LookForCheckPoint runs its reset; it only counts down while that method
    /// is called, and goes back to 10 after each reset.
    /// </summary>
    private float nextLevelTimer = 10;

    bool once = true;

    Animator anim;

    public GameObject levelClearTxt;
    public GameObject levelClear;

    /// <summary>
    /// Guards the victory spawn so the sound, text and particles are created once; only Start sets
    /// it back to false.
    /// </summary>
    public bool onScreen;

    public GameObject lvlClearPS;
    GameObject lvlCPS;

    public GameObject victorySFX;


    void Start()
    {
        player = GameObject.Find("Player");
        levelCtrl = GameObject.Find("_LevelController").GetComponent<LevelController>();
        loadScreen = GameObject.FindGameObjectsWithTag("Loading");
        playerStat = GameObject.Find("Player").GetComponent<PlayerStatus>();
        anim = player.GetComponent<Animator>();

        onScreen = false;
    }

    void Update()
    {
        // Polls every frame until a start point exists, returning early while none is found.
        if (_onceFindStartPoint == false)
        {

            if (GameObject.FindGameObjectWithTag("Start Point") == null)
            {
                return;
            }
            else
            {
                PlayerBehaviour.startPoint = GameObject.FindGameObjectWithTag("Start Point").transform.position;
                // Example: a start point at (3, 1, 0) puts this object at (3, 0.58, 0).
                transform.position = new Vector3(PlayerBehaviour.startPoint.x, PlayerBehaviour.startPoint.y - 0.42f, PlayerBehaviour.startPoint.z);

                _onceFindStartPoint = true;
            }           
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // can_end_level is read from this object's PlayerBehaviour; the finishing step clears it,
        // so later enter and stay calls do nothing.
        if (GetComponent<PlayerBehaviour>().can_end_level == true)
        {
            if (collider.gameObject.tag == "End Point")
            {
                Debug.Log("invi");
                player.GetComponent<PlayerBehaviour>().SwitchState("End");

                anim.SetTrigger("fireEnd");

                player.GetComponent<PlayerBehaviour>().restrictMovement = true;
            }
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if(GetComponent<PlayerBehaviour>().can_end_level == true)
        {
            if (collider.gameObject.tag == "End Point")
            {
                player.GetComponent<PlayerBehaviour> ().restrictMovement = true;

                if (onScreen == false)
                {
                    // The spawn is tied to one animation frame, so it happens on a stay call where
                    // the player shows that sprite.
                    if (player.GetComponent<SpriteRenderer> ().sprite.name == "charaSprite3_7")
                    {
                        Instantiate (victorySFX, Vector3.zero, Quaternion.identity);

                        Vector3 camPos = GameObject.Find("Main Camera").transform.position;
                        // Text and particles are placed at the camera's x and y with z set to -8.
                        levelClear = Instantiate (levelClearTxt, new Vector3 (camPos.x, camPos.y, -8f), Quaternion.identity) as GameObject;
                        lvlCPS = Instantiate (lvlClearPS, new Vector3 (camPos.x, camPos.y, -8f), Quaternion.identity) as GameObject;
                        lvlCPS.renderer.sortingLayerName = "ForeGround";

                        onScreen = true;
                    }
                }

                if (player.GetComponent<SpriteRenderer> ().sprite.name == "charaSprite3_8")
                {
                    anim.SetBool ("isGoingEnd", true);
                }

                // The finishing step runs only when the alpha is exactly zero.
                if (player.GetComponent<SpriteRenderer> ().color.a == 0f)
                {
                    GameObject gui = GameObject.Find ("GUI");
                    gui.GetComponent<MergeBehavior> ().CheckResetTimer ();

                    levelCtrl.isAtEnd = true;

                    audio.Stop ();

                    // so the camera can move to its destination
                    PlayerCamera.isToPlayer = false;

                    //Disable gravity so the player won't slip from the checkpoint
                    rigidbody2D.gravityScale = 0;

                    foreach (GameObject loading in loadScreen)
                    {
                        if (loading.GetComponent<LoadingScreen> ())
                        {
                            loading.GetComponent<LoadingScreen> ().enabled = true;
                        }
                    }

                    GetComponent<PlayerBehaviour> ().can_end_level = false;

                    // Each call subtracts one frame's deltaTime from nextLevelTimer; the reset
                    // branch runs only after enough calls push it below zero.
                    LookForCheckPoint ();
                    _onceFindStartPoint = true;

                    playerStat.currentHealth = playerStat.health;
                    //we need to save these at the end of each level
                    DataControl.dataControl.SaveData (GameObject.Find ("_LevelSelectionController").GetComponent<LevelSelection> ().iCurrentLevel);

                    // Movement is locked here, and the check just below is then always true, so
                    // the sequence ends with movement unlocked.
                    player.GetComponent<PlayerBehaviour> ().restrictMovement = true;

                    Destroy (levelClear);
                    GetComponent<Animator> ().SetBool ("isGoingEnd", false);
                    player.GetComponent<PlayerBehaviour> ().ResetAnim ();
                    player.GetComponent<Animator>().SetBool("isFalling", true);
                    if (player.GetComponent<PlayerBehaviour> ().restrictMovement == true)
                    {
                        player.GetComponent<PlayerBehaviour> ().restrictMovement = false;
                    }
                }
            }
        }        
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "End Point")
        {
        }
    }

    void LookForCheckPoint()
    {
        // Example: from 10 with 0.02 s frames, about 500 calls bring the timer near zero; the
        // first call that finds it below zero does the reset.
        if (nextLevelTimer >= 0)
        {
            nextLevelTimer -= Time.deltaTime;
        }
        else if (nextLevelTimer < 0)
        {
            // Kinematic mode is switched on and back off within the same call, around the flag and
            // animation resets.
            rigidbody2D.isKinematic = true;
            CheckPointController.triggerStartPoint = false;
            PlayerBehaviour.planeSwitching = false;
            player.GetComponent<PlayerBehaviour>().ResetAnim();
            rigidbody2D.isKinematic = false;

            nextLevelTimer = 10;

        }
    }

    /// <summary>
    /// Lets other code advance the same countdown and mark the start point as already found, so
    /// Update stops searching.
    /// </summary>
    public void ResetCheckPoint()
    {
        LookForCheckPoint();
        _onceFindStartPoint = true;
    }
}
