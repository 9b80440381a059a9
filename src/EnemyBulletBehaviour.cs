/*
 * Aims an enemy projectile at where the player stands at spawn time and plays one of five random
 * shot clips at once. It lives about one second. Touching the player by object name damages the
 * player, spawns hit effects and ends the bullet. Walls and platforms end it with a ring burst,
 * and a "Reflect" trigger turns it into a solid player bullet.
 */
using UnityEngine;



public class EnemyBulletBehaviour : MonoBehaviour
{

    private GameObject player;		//The player object
    public GameObject playerHitPS;
    public GameObject ringHitPS;

    Animator anim;

    public GameObject playerHitSnd;


    AudioClip shootSnd;
    public AudioClip shootSnd1;
    public AudioClip shootSnd2;
    public AudioClip shootSnd3;
    public AudioClip shootSnd4;
    public AudioClip shootSnd5;

    /// <summary>
    /// Start sets this back to 60 whatever the inspector holds.
    /// </summary>
    public float bulletSpeed = 60;


    // Use this for initialization
    void Start()
    {
        bulletSpeed = 60;
        player = GameObject.Find("Player");
        // Direction is taken once; e.g. bullet at (0,0) and player at (3,4) gives (3,4),
        // normalized (0.6,0.8), so the force is (36,48) at speed 60.
        Vector3 dir = player.transform.position - transform.position;
        // Ring burst at one second, matching the bullet's short life.
        Invoke("CallParticle", 1.0f);

        rigidbody2D.AddForce(dir.normalized * bulletSpeed);
        anim = player.GetComponent<Animator>();
        //setting the sound for this gun

        int go = Random.Range(0, 5);

        // go is 0 to 4 because the integer Random.Range excludes its upper bound.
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

        // Plays right away, with no visibility check or once-only flag.
        MusicPlayer.PlayClip(audio, shootSnd);

    }


    // Update is called once per frame
    void Update()
    {

        ResetPlayerAnimation();

    }

    void ResetPlayerAnimation()
    {
        // Requested every frame; the first request ends the bullet about a second after its first
        // frame.
        Destroy(gameObject, 1);
        if (gameObject == null)
        {
            anim.SetBool("isHit", false);
        }

    }

    void CallParticle()
    {
        Instantiate(ringHitPS, transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.gameObject.name == "Player" || collider.gameObject.name == "Head" || collider.gameObject.name == "CheckClimb")
        {
            //the normal update function of Player now handles the coloring and still play animation of stand when player losses a shield isHit

            player.GetComponent<PlayerBehaviour>().DamagePlayer();
            anim.SetBool("isHit", false);
            // Destroy is deferred to the end of the frame, so the effects below still use this
            // position.
            Destroy(gameObject);

            Instantiate(playerHitPS, transform.position, Quaternion.identity);
            Instantiate(ringHitPS, transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
            Instantiate(playerHitSnd, Vector3.zero, Quaternion.identity);


        }


        // Enemy bullets are not listed here, so two of these can pass through each other.
        if (collider.gameObject.tag == "Wall" || collider.gameObject.tag == "Platform")
        {
            Destroy(gameObject);
            Instantiate(ringHitPS, transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
        }

        if (collider.gameObject.tag == "Reflect")
        {
            tag = "PlayerBullet";
            gameObject.layer = 0;
            // Making the collider solid sends later contacts to collision callbacks such as
            // EnemyHitCheck.OnCollisionEnter2D.
            collider2D.isTrigger = false;
        }



    }


    void OnTriggerExit2D(Collider2D collider)
    {
        // Matches on tag, while the enter check matches on object names.
        if (collider.gameObject.tag == "Player")
        {
            anim.SetBool("isHit", false);
            Destroy(gameObject);
        }
    }
}
