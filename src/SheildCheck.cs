using UnityEngine;

/// <summary>
/// Shield that destroys player bullets entering it, so they never reach the enemy.
/// </summary>
public class SheildCheck : MonoBehaviour {

    public GameObject destroyPS;
    public GameObject explosionAud;
    private bool isPlayed;
	// Use this for initialization
	void Start () {
	
	}

    //resolved same issue as enemy hitcheck, but differnt check to see if the bullet has hit the sheild
    void OnTriggerEnter2D(Collider2D collider)
        {
            if (collider.gameObject.tag == "PlayerBullet")
            {
                Destroy(collider.gameObject);
                // Needs a parent with EnemyHitCheck, or this line throws once a bullet is
                // destroyed.
                Debug.Log(transform.parent.gameObject.GetComponent<EnemyHitCheck>().enemyHealth);
            }
        }

}
