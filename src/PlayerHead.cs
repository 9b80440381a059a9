/*
 * Lets the player rise through platforms: when this head trigger meets a platform that has a box
 * collider while the player is off the ground, that collider becomes a trigger, and it turns solid
 * again once the head leaves it.
 */
using UnityEngine;

public class PlayerHead : MonoBehaviour {

    GameObject player, cClimb;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player");
        cClimb = player.transform.FindChild("CheckClimb").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
        if (cClimb == null)
        {
        }
	}
    void FixedUpdate(){

    }
    void OnCollisionEnter2D(Collision2D collider)
    {
      
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Only while the player is airborne; touching a platform from the ground leaves it solid.
        if (collider.gameObject.tag == "Platform" && !player.GetComponent<PlayerBehaviour>().onGround && collider.gameObject.GetComponent<BoxCollider2D>() != null)
        {
            collider.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Platform" && collider.gameObject.GetComponent<BoxCollider2D>() != null)
        {
            collider.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }
}
