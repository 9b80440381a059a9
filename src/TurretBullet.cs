/*
 * A turret projectile: hitting the Player deals 8 damage through DamagePlayer2, and hitting a
 * Platform just ends it. Both cases spawn a hit effect, removed after 30 s, plus a sound, and
 * destroy the bullet.
 */
using UnityEngine;

public class TurretBullet : MonoBehaviour
{
	private GameObject player;
	private PlayerBehaviour playerScript;
	private float damage = 8;
	public GameObject ps_Feedback;
	public GameObject hitPlayerSnd;
	public GameObject hitPlatformSnd;
	
	void Update()
	{
		// Keeps looking up the player every frame until one is found.
		if (player == null) 
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		
		if (playerScript == null && player) 
		{
			playerScript = player.GetComponent<PlayerBehaviour>();
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") 
		{
			player = GameObject.FindGameObjectWithTag("Player");
			
			GameObject tempVFX = (GameObject)Instantiate(ps_Feedback, transform.position, Quaternion.identity);
			Destroy (tempVFX, 30);
			
			col.GetComponent<PlayerBehaviour>().DamagePlayer2(damage);
			
			// Destroy takes effect at the end of the frame, so the sound below still spawns.
			Destroy(this.gameObject);
			
			Instantiate(hitPlayerSnd, col.transform.position, Quaternion.identity);
			
		}
		
		if (col.gameObject.tag == "Platform") 
		{
			
			GameObject tempVFX = (GameObject)Instantiate(ps_Feedback, transform.position, Quaternion.identity);
			Destroy (tempVFX, 30);
			
			Destroy(this.gameObject);
			
			Instantiate(hitPlatformSnd, col.transform.position, Quaternion.identity);
			
		}
	}
}
