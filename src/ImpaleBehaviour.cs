/*
 * Makes a spike hurt and launch the player on contact. When the player enters its trigger it plays
 * a hit sound and deals impaleDamage through PlayerBehaviour. It then cancels the player's motion
 * and pushes them straight up.
 */
using UnityEngine;

public class ImpaleBehaviour : MonoBehaviour 
{
	private Vector2 		impaleDirection;
	private float			impaleForce = 500f;
	private float			impaleDamage = 12f;
	private GameObject 		player;
	private PlayerBehaviour playerScript;
	public 	GameObject		hitPlayerSnd;
	public	GameObject		dustEffect;


	// Use this for initialization
	void Start () 
	{
		impaleDirection = Vector2.up;
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}

		if(player != null)
		{
			playerScript = player.GetComponent<PlayerBehaviour>();
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			Instantiate(hitPlayerSnd, col.transform.position, Quaternion.identity);
			col.GetComponent<PlayerBehaviour>().DamagePlayer2(impaleDamage);
			// Velocity is zeroed first so the upward force of 500 gives the same launch whatever
			// the player was doing.
			col.gameObject.rigidbody2D.velocity 		= Vector2.zero;
			col.gameObject.rigidbody2D.angularVelocity 	= 0f;
			col.gameObject.rigidbody2D.AddForce(impaleDirection * impaleForce);
			Instantiate(dustEffect, col.transform.position, Quaternion.identity);
		}
	}
}
