using UnityEngine;

/// <summary>
/// Applies hits to the enemy, plays its death and tells the vision cone to resume searching when a
/// hit came from outside it.
/// </summary>
public class EnemyHitCheck : MonoBehaviour
{

    public GameObject destroyPS;
    public GameObject hitAud;
    public GameObject explosionAud;
    bool isPlayed;
    bool once = false;
    public int enemyHealth;
    Animator thisAnim;
    SpriteRenderer spriteRend;

    float myTimer;

    bool startTimer;



    GameObject theCone;

    //this uses a timer system and takes care of turning off the enemy's power on hit, as well as the effect it has            Section #1_1
    //it also has the method contSearch, in case the player comes back into the vision cone, this takes care of that senario    Section #1_2

    // Use this for initialization
    void Start()
    {
        // Snapshot taken at start; later damage goes to EnemyHealth.curHealth, not to this copy.
        enemyHealth = gameObject.GetComponent<EnemyHealth>().enemyHp;
        thisAnim = gameObject.GetComponent<Animator>();
        spriteRend = gameObject.GetComponent<SpriteRenderer>();

        //define what cone is needed through a child ref
        if (transform.Find("BulletSPawnPoint") != null)
        {
        }
        else if (transform.Find("Head Model/Head/Gun") != null)
        {
        }
        else if (transform.Find("Head Model/Head/rotatingGun") != null)
        {
            // Only rotating-gun enemies and the fallback case get a cone; the others leave theCone
            // null and skip the cone logic.
            theCone = transform.Find("Head Model/Head/VisionCone").gameObject;

        }
        else
        {
            theCone = transform.Find("Head Model/Head/VisionCone").gameObject;
        }


    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "PlayerBullet")
        {
            // Reset so TestStop can run again after this new hit's timer.
            once = false;
            if (gameObject != null)
            {
                if (hitAud != null)
                {
                    Instantiate(hitAud, Vector3.zero, Quaternion.identity);
                }

                GameObject go = Instantiate(destroyPS, collider.transform.position, Quaternion.identity) as GameObject;
                go.renderer.sortingLayerName = "ForeGround";

                Destroy(collider.gameObject);
                // One player bullet removes exactly one health point.
                gameObject.GetComponent<EnemyHealth>().curHealth -= 1;

                ////Section#1_1                        
                //This section only happens when a player enters the vision cone, hit the enemy, move out of a vision cone, then the timer waits for 4 seconds (or an agreed time to activate)
                //if the player doesn't jump back in the vision cone it activates, if not the cone has the source to keep enemy chasing the player.

                if (theCone != null && theCone.GetComponent<EnemySight>().playerIn == false)
                {

                    theCone.GetComponent<EnemySight>().detected = true;
                    myTimer = 0;
                    startTimer = true;
                }

                //as long as the enemyAI type is patrol, "once" will always be true on any hit for the enemy. This will prevent glitches with contSearch
                if (GetComponent<PatrolEnemy>() != null)
                {
                    GetComponent<PatrolEnemy>().once = true;
                }
            }

        }

    }

    void TestStop()
    {
        //turn parent lose power to search and start coroutine to search again, this is after the four seconds goes by with out detecting the player
        if (theCone.GetComponent<EnemySight>().theParent.gameObject.GetComponent<StaticEnemy>() != null)
        {
            // canStop is set just before it is tested, so the branch always runs for static
            // enemies.
            theCone.GetComponent<EnemySight>().canStop = true;
            if (theCone.GetComponent<EnemySight>().canStop == true)
            {
                theCone.GetComponent<EnemySight>().headModel.transform.eulerAngles = new Vector3(0, 0, 0);
                theCone.GetComponent<EnemySight>().theParent.gameObject.GetComponent<StaticEnemy>().canSearch = false;
                theCone.GetComponent<EnemySight>().theParent.gameObject.GetComponent<StaticEnemy>().searchTime = 0;
                theCone.GetComponent<EnemySight>().StartCoroutine("contSearch");
            }
        }
        // Keeps TestStop from running every frame once the timer has passed 4 seconds.
        once = true;

    }


    void Update()
    {
        ////Section #1_2
        //method is already explained above, handles the timer to check or it resets the timer if the enemy still sees the player in the cone
        if (startTimer == true)
        {
            myTimer += Time.deltaTime;
        }
        // theCone is dereferenced without a null check here; this is only reached safely when
        // startTimer was set, which requires a cone.
        if (myTimer >= 4 && theCone.GetComponent<EnemySight>().playerIn == false)
        {
            theCone.GetComponent<EnemySight>().detected = false;
            if (once == false)
            {
                TestStop();
            }
        }


        if (gameObject.GetComponent<EnemyHealth>().curHealth <= 0)
        {
            if (!isPlayed)
            {
                Instantiate(explosionAud, transform.position, Quaternion.identity);
                thisAnim.SetTrigger("isDead");
                isPlayed = true;
            }

            // Waits for the death animation to fade the sprite to 10% alpha or less before
            // destroying.
            if (spriteRend.color.a <= 0.1)
            {
                Destroy(gameObject);
            }

        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        // Traps and enemy bullets kill the enemy outright, whatever its health.
        if (collision.gameObject.tag == "Trap" || collision.gameObject.tag == "EnemyBullet")
        {
            if (gameObject != null)
            {
                if (!isPlayed)
                {
                    Instantiate(explosionAud, collision.transform.position, Quaternion.identity);
                    isPlayed = true;
                }
                Instantiate(destroyPS, collision.transform.position, Quaternion.identity);
                if (collision.gameObject.tag == "EnemyBullet")
                {
                    Destroy(gameObject);
                    Destroy(collision.gameObject);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
        if (collision.gameObject.tag == "PlayerBullet")
        {
            if (gameObject != null)
            {
                if (!isPlayed)
                {
                    Instantiate(hitAud, Vector3.zero, Quaternion.identity);
                }

                GameObject go = Instantiate(destroyPS, collision.transform.position, Quaternion.identity) as GameObject;
                go.renderer.sortingLayerName = "ForeGround";

                Destroy(collision.gameObject);
                gameObject.GetComponent<EnemyHealth>().curHealth -= 1;
            }

        }
    }



}
