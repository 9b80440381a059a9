/*
 * Boss projectile that is pushed left once on spawn and removed when it hits a wall or platform or
 * leaves the player's trigger.
 */
using UnityEngine;

public class BossBulletBehavior : MonoBehaviour
{
    public GameObject boss;
    GameObject player;
    public GameObject playerHitPS;
    Animator anim;


    //sound
    public AudioClip shootSnd;
    public GameObject playerHitSnd;

    public float bulletSpeed = 10f;

    // Use this for initialization
    void Start()
    {
        boss = GameObject.FindGameObjectWithTag("Boss");

        // Overrides any inspector value, so every bullet gets a force of 50.
        bulletSpeed = 50;

        Vector3 shootNorm = Vector3.left;
        rigidbody2D.AddForce(shootNorm.normalized * bulletSpeed);

        player = GameObject.Find("Player");
        anim = player.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Destroy(gameObject, 2f);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Reflect")
        {
            // Touching a Reflect collider turns this bullet's own collider solid, so physics can
            // bounce it instead of letting it pass through.
            collider2D.isTrigger = false;
        }

        if (collider.gameObject.tag == "Wall" || collider.gameObject.tag == "Platform")
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            // Clears the player's hit animation flag as the bullet leaves the player.
            anim.SetBool("isHit", false);
            Destroy(gameObject);
        }
    }
}
