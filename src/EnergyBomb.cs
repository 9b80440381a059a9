/*
 * Keeps looking up the player and its PlayerBehaviour each frame until both are found. On touching
 * the player or a platform, it leaves a feedback effect that lasts five seconds and removes
 * itself.
 */
using UnityEngine;

public class EnergyBomb : MonoBehaviour {
	GameObject player;
	PlayerBehaviour playerScript;
	public GameObject ps_Feedback;
	public GameObject hitPlayerSnd;
	public GameObject hitPlatformSnd;
	float damage = 8f;
	
	// Update is called once per frame
	void Update () {
		if(player == null){
			player = GameObject.FindGameObjectWithTag("Player");
		}
		if(playerScript == null && player){
			playerScript = player.GetComponent<PlayerBehaviour>();
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player" || col.gameObject.tag == "Platform"){
			GameObject bulletFeedback = Instantiate (ps_Feedback, this.transform.position, Quaternion.identity) as GameObject;
			Destroy (bulletFeedback, 5f);
			Destroy (this.gameObject);
		}
	}
}
