/*
 * Acts as a vision cone trigger. The player or its CheckClimb part entering sets detected, which
 * shows the alert sign, plays the spot sound once and starts a self-repeating shooting coroutine.
 * Leaving starts a 4 s StopAlert that clears detection if the player has not come back. It also
 * resets the head rotation and, through contSearch, restarts a StaticEnemy's search. The cone sits
 * three levels below the enemy root, with the head model two levels up. EnemyHitCheck also writes
 * detected and canStop from outside.
 */
using UnityEngine;
using System.Collections;

public class EnemySight : MonoBehaviour
{

    public GameObject thePlayer;			//reference for player object
    public GameObject theParent;            //reference for the static object
    public GameObject headModel;
    public GameObject alertSign;			//reference for the exclamation after enemy detects player
    public GameObject Enemybullet;

    /// <summary>
    /// The main switch: while true, Update keeps the alert up and shooting; while false, it resets
    /// the alert state.
    /// </summary>
    public bool detected;
    public bool canStop;

    private Quaternion lookRotation;
    private Vector3 direction;

    /// <summary>
    /// True means the next detection may start shooting; cleared once it starts, so only one
    /// shooting chain runs per detection.
    /// </summary>
    private bool alerted = true;



    public float shootInterval;    // the delay between the enemy's shots
    public bool shootEnabled = true;
    public bool playSound = true;
    public bool playerIn;
    public AudioClip spotPlayerSFX;

    void Start()
    {
        thePlayer = GameObject.Find("Player");
        // Always 1 second between shots, whatever the inspector sets.
        shootInterval = 1;
        headModel = transform.parent.transform.parent.gameObject;
        // Root enemy object, whose EnemyHealth and StaticEnemy are used below.
        theParent = transform.parent.transform.parent.transform.parent.gameObject;
    }



    void Update()
    {
        // A dead enemy stops detecting.
        if(transform.parent.transform.parent.transform.parent.gameObject.GetComponent<EnemyHealth>().curHealth <= 0)
            detected = false;

        if (gameObject != null)
        {
            // While this flag stays true, the block runs every frame and starts a fresh contSearch
            // each time.
            if (CheckPointController.CPcontrol.dropCheck == true)
            {
				detected = false;

                headModel.transform.eulerAngles = new Vector3(0, 0, 0);
                if (theParent != null && theParent.gameObject.GetComponent<StaticEnemy>() != null)
                {
                    theParent.gameObject.GetComponent<StaticEnemy>().canSearch = false;
                    theParent.gameObject.GetComponent<StaticEnemy>().searchTime = 5;
                    StartCoroutine("contSearch");
                    StopCoroutine("StopAlert");
                }

            }


            if (detected)
            {
                alertSign.SetActive(true);

                if (playSound)
                {
                    MusicPlayer.PlayClip(audio, spotPlayerSFX);
                    playSound = false;
                }


                if (alerted)
                {

                    //if condition, although may not be necessary, insures less script execution occurance later
                    if (shootEnabled)
                    {
                        //shoots a bullets after spotting the player
                        //should delay a second and then shoot

                        StartCoroutine("ShootAtPlayer");

                    }

                    alerted = false;


                }
            }

            else

            {
                // Stopping by name also halts the chain, because ShootAtPlayer restarts itself by
                // name.
                if(shootEnabled)
                    StopCoroutine("ShootAtPlayer");


                alertSign.SetActive(false);
                alerted = true;
                // Re-arms the spot sound and the shooting for the next detection.
                playSound = true;

            }

        }
    }

    IEnumerator ShootAtPlayer()
    {
        // With shootInterval 1, this gives a shot every second while detected.
        yield return new WaitForSeconds(shootInterval);

        if (thePlayer.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying)
        {

            // Spawned at the head's x and y but on the player's z plane, turned like the cone.
            Instantiate(Enemybullet, new Vector3(gameObject.transform.parent.gameObject.transform.position.x, gameObject.transform.parent.gameObject.transform.position.y, thePlayer.transform.position.z), transform.rotation);
            // Restarts itself, so the shots continue until Update stops the coroutine by name or
            // the player is dying.
            StartCoroutine("ShootAtPlayer");
        }

    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.gameObject.name == "CheckClimb" || collider.gameObject.name == "Player")
        {
            playerIn = true;
            canStop = false;
            detected = true;
            if (theParent.GetComponent<StaticEnemy>() != null)
            {
                // Halts the StaticEnemy's own Switch coroutine while the player is seen.
                theParent.GetComponent<StaticEnemy>().StopCoroutine("Switch");
            }





        }
        else if (collider.gameObject.tag == null)
        {
            Debug.Log("not touching");
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.name == "Player")
        {
            playerIn = false;
            canStop = true;
            // After 4 seconds outside, counted from the last exit, detection ends unless re-entry
            // cleared canStop.
            StopCoroutine("StopAlert");
            StartCoroutine("StopAlert");
        }
    }


    public IEnumerator StopAlert()
    {
        yield return new WaitForSeconds(4);
        // canStop is checked again after the wait; entering the cone in the meantime sets it false
        // and keeps detection.
        if (canStop == true)
        {
            detected = false;
            headModel.transform.eulerAngles = new Vector3(0, 0, 0);
            if (theParent.GetComponent<StaticEnemy>() != null)
            { 
                theParent.GetComponent<StaticEnemy>().canSearch = false;
                // Search is paused here; contSearch turns it back on after 0.2 s.
                theParent.GetComponent<StaticEnemy>().searchTime = 5;
            }
            StartCoroutine("contSearch");
            StopCoroutine("StopAlert");
        }
    }

   /// <summary>
   /// After a 0.2 s delay, re-enables a StaticEnemy's search with searchTime 5 and sets turn.
   /// Objects without StaticEnemy are left alone.
   /// </summary>
   public IEnumerator contSearch()
    {
        yield return new WaitForSeconds(0.2f);

        if (theParent.gameObject.GetComponent<StaticEnemy>() != null)
        {
            theParent.gameObject.GetComponent<StaticEnemy>().searchTime = 5;
            theParent.gameObject.GetComponent<StaticEnemy>().canSearch = true;
			 theParent.GetComponent<StaticEnemy>().turn = true;
        }
    }
}
