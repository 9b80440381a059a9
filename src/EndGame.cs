/*
 * Once the collider named Player enters this trigger, waits 15 seconds. It then keeps the sprite
 * centred on the main camera while raising its alpha each frame. When the sprite is fully opaque,
 * it silences the _AudioController object and quits the application.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {

	public bool tbc = false;
	float timer = 15.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {		
		if (tbc == true)
		{
			if(timer>0){
				timer-=Time.deltaTime;
			}
			else if(timer <=0){
				gameObject.transform.position = new Vector3(GameObject.FindGameObjectWithTag("MainCamera").transform.position.x, GameObject.FindGameObjectWithTag("MainCamera").transform.position.y, gameObject.transform.position.z);
				if(gameObject.GetComponent<SpriteRenderer>().color.a<1.0f){
					// Alpha rises 0.01 per frame, so fading in from 0 takes about 100 frames,
					// whatever the frame rate.
					gameObject.GetComponent<SpriteRenderer>().color+=new Color(0,0,0,0.01f);
				}
				else if (gameObject.GetComponent<SpriteRenderer>().color.a>=1.0f){
					GameObject.Find("_AudioController").audio.enabled = false;
					Application.Quit();
					Debug.Log ("endgame");
				}
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "Player")
		{
			tbc = true;
		}
	}
}
