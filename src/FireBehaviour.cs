/*
 * Fades a fire area in when isActivated is set, keeps it live for 1.5 s, then turns it off and
 * fades it out. While it is live, a player staying inside takes 0.4 damage on each physics step.
 */
using UnityEngine;
using System.Collections;

public class FireBehaviour : MonoBehaviour {
	float timer = 0;
	public bool isActivated = false;
	float activeDuration = 1.5f;
	float alpha;
	GameObject player;
	PlayerBehaviour playerScript;
	bool once = true;

	void Start(){
		Color newColor = new Color(1f,1f,1f, 0f);
        transform.renderer.material.color = newColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null){
			player = GameObject.FindGameObjectWithTag("Player");
		}
		if(playerScript == null && player){
			playerScript = player.GetComponent<PlayerBehaviour>();
		}

		if(isActivated == true){
			// once makes StartFire run only on the first active frame and StopFire only once when
			// time runs out, so repeated frames don't restart the fades.
			if(once == true){
				once = false;
				StartFire();
			}
			timer += Time.deltaTime;
		}
		if(timer >= activeDuration){
			isActivated = false;
			timer = 0;
			if(once == false){
				once = true;
				StopFire();
			}
		}
	}

	void StartFire(){
		alpha = 0;
		StartCoroutine( FadeTo(1f, 1.5f) );
	}
	void StopFire(){
		alpha = 1;
		StartCoroutine( FadeTo(0f, 1.5f) );
	}

	void OnTriggerStay2D(Collider2D col){
		if(col.gameObject.tag == "Player" && isActivated == true){
			playerScript.DamagePlayer2(0.4f);
		}
	}

	IEnumerator FadeTo(float alphaValue, float duration){
        float t = 0f;
        while(t < 1f) {
            // Lerps from the start alpha set by StartFire or StopFire toward the target. t gains
            // deltaTime/duration, so it reaches 1 after duration seconds.
            Color newColor = new Color(1f,1f,1f, Mathf.Lerp(alpha, alphaValue, t));
       		transform.renderer.material.color = newColor;
            yield return null;
            t += Time.deltaTime / duration;
        }
		StopCoroutine("FadeTo");
    }
}
