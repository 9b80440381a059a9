/*
 * Pushes a new bullet left or right to match the player's facing, destroys it after half a second
 * or on a wall hit, and makes its collider solid when it touches a reflecting object.
 */
using UnityEngine;

public class PlayerBulletBehaviour : MonoBehaviour {

    private GameObject player;
    public GameObject destroyPS;
    public float bulletSpeed = 30;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player");

        // Facing is read once at spawn, so turning later does not steer a bullet already in
        // flight.
        if (player.GetComponent<PlayerBehaviour>().facingRight)
        {
            rigidbody2D.AddForce(new Vector3(10,0,0) * bulletSpeed);
        }
        else{

            rigidbody2D.AddForce(new Vector3(-10,0,0) * bulletSpeed);
        }
	}
	
	// Update is called once per frame
	void Update () {
        Destroy(gameObject, 0.5f);
	}

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Wall" && gameObject != null)
        {
            Destroy(gameObject);
        }
        if (collider.gameObject.tag == "Reflect")
        {
            collider2D.isTrigger = false;
        }
    }
}
