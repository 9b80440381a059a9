/*
 * Destroys this object and the player bullet that hits it, leaving a destruction effect on the
 * ForeGround sorting layer and an optional hit sound at the world origin.
 */
using UnityEngine;

public class CreditsHitter : MonoBehaviour {

    public GameObject destroyPS;
    public GameObject hitAud;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter2D(Collider2D collider)
    {
        //if projectile
		if(collider.gameObject.tag == "PlayerBullet" && gameObject != null)
        {
			// The hit sound is optional; when it is null, it is skipped.
			if(hitAud != null)
			{
				Instantiate(hitAud, Vector3.zero, Quaternion.identity);
			}
			GameObject temp = Instantiate(destroyPS, transform.position, Quaternion.identity) as GameObject;
			temp.renderer.sortingLayerName = "ForeGround";
            Destroy(collider.gameObject);
            Destroy(gameObject);
        }
    }
}
