/*
 * Pushes an enemy projectile along one fixed axis, picked by two flags, and removes it after 2.5 s
 * with a ring burst. One of five shot clips is picked at random and plays once, only if the bullet
 * is seen on screen within its first 0.1 s. Touching the player by object name damages the player,
 * spawns hit effects and ends the bullet. Walls, platforms and other enemy bullets also end it,
 * and a "Reflect" trigger turns it into a solid player bullet. The player and its Animator are
 * looked up once in Start and used by the later callbacks.
 */
using UnityEngine;

public class EnemyBullet2Behaviour : MonoBehaviour
{

    private GameObject player;
    public GameObject playerHitPS;
    public GameObject ringHitPS;

    Animator anim;

    public GameObject playerHitSnd;
    /// <summary>
    /// Chosen at random in Start from the five public clips.
    /// </summary>
    AudioClip shootSnd;
    public AudioClip shootSnd1;
    public AudioClip shootSnd2;
    public AudioClip shootSnd3;
    public AudioClip shootSnd4;
    public AudioClip shootSnd5;

    /// <summary>
    /// Start sets this back to 60, so the push is always 60 along the chosen axis.
    /// </summary>
    public float bulletSpeed = 60;
    /// <summary>
    /// shootRight wins over shootDown; both false sends the bullet left, and shootDown alone sends
    /// it down.
    /// </summary>
    public bool shootRight;
    public bool shootDown;
    /// <summary>
    /// Cleared after the first play, so the clip sounds at most once.
    /// </summary>
    public bool playSound = true;

    /// <summary>
    /// Cleared 0.1 s after Start, closing the window in which the shot sound may play.
    /// </summary>
    bool audioAllowed = true;

    // Use this for initialization
    void Start()
    {
        bulletSpeed = 60;
        player = GameObject.Find("Player");
        // The ring burst is scheduled for the same 2.5 s as the timed destroy below.
        Invoke("CallParticle", 2.5f);

        Invoke("DisallowAudio", 0.1f);
        Destroy(gameObject, 2.5f);

        if (shootRight == true)
        {
            // Force is added only here in Start; there is no later steering.
            rigidbody2D.AddForce(transform.right * bulletSpeed);
        }
        else if (shootRight == false && shootDown == false)
        {
            rigidbody2D.AddForce(-transform.right * bulletSpeed);
        }
        else if (shootDown == true && shootRight == false)
        {
            rigidbody2D.AddForce(-transform.up * bulletSpeed);
        }


        anim = player.GetComponent<Animator>();


        // The integer overload excludes the upper bound, so go is 0 to 4 and each value has a
        // case.
        int go = Random.Range(0, 5);

        switch (go)
        {
            case 0:
                shootSnd = shootSnd1;
                break;

            case 1:
                shootSnd = shootSnd2;
                break;

            case 2:
                shootSnd = shootSnd3;
                break;

            case 3:
                shootSnd = shootSnd4;
                break;

            case 4:
                shootSnd = shootSnd5;
                break;
        }

    }

    void DisallowAudio()
    {
        audioAllowed = false;
    }

    // Update is called once per frame
    void Update()
    {

        // Runs every frame and asks for a destroy 5 s out; the 2.5 s request from Start comes
        // sooner.
        ResetPlayerAnimation();

        // True once any camera renders the bullet, so an off-screen shot stays silent.
        if (renderer.isVisible)
        {
            PlaySound();

        }


    }


    void PlaySound()
    {
        if (playSound && audioAllowed)
        {
            MusicPlayer.PlayClip(audio, shootSnd);
            playSound = false;
        }
    }


    void CallParticle()
    {
        // Tilted 45 degrees with a random turn so repeated bursts differ.
        Instantiate(ringHitPS, transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.gameObject.name == "Player" || collider.gameObject.name == "Head" || collider.gameObject.name == "CheckClimb")
        {

            //the normal update function of Player now handles the coloring and still play animation of stand when player losses a shield isHit
            player.GetComponent<PlayerBehaviour>().DamagePlayer();
            anim.SetBool("isHit", false);
            // Destroy takes effect at the end of the frame, so the effects below still spawn at
            // this position.
            Destroy(gameObject);

            Instantiate(playerHitPS, transform.position, Quaternion.identity);
            Instantiate(ringHitPS, transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
            Instantiate(playerHitSnd, Vector3.zero, Quaternion.identity);


        }


        // An enemy bullet matches both this test and the one below, so it gets the ring burst and
        // the other bullet is destroyed as well.
        if (collider.gameObject.tag == "Wall" || collider.gameObject.tag == "Platform" || collider.gameObject.tag == "EnemyBullet")
        {
            Destroy(gameObject);
            Instantiate(ringHitPS, transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
        }

        if (collider.gameObject.tag == "Reflect")
        {
            tag = "PlayerBullet";
            gameObject.layer = 0;
            // With the collider solid, later contacts come as collisions, which EnemyHitCheck
            // handles for PlayerBullet.
            collider2D.isTrigger = false;
        }


        if (collider.gameObject.tag == "EnemyBullet")
        {
            Destroy(gameObject);
            Destroy(collider.gameObject);
        }



    }

    void ResetPlayerAnimation()
    {
        Destroy(gameObject, 5);
        if (gameObject == null)
        {
            anim.SetBool("isHit", false);
        }

    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Matches on tag here, while the enter check matches on object names.
        if (collider.gameObject.tag == "Player")
        {
            anim.SetBool("isHit", false);
            Destroy(gameObject);
        }
    }

}
