/*
 * Fades this object with iTween and loads scenes. GoMain fades it to opaque and loads the given
 * level after 1.5 s; MainMenu loads levelToGo after 1 s with no fade.
 */
using UnityEngine;
using System.Collections;

public class Util_GoMain : MonoBehaviour {

	public string levelToGo;
	public bool fadeToWhite;
	public bool initiallyWhite;
	
	void Awake(){
		if (initiallyWhite) {
			// A time of zero applies the transparent alpha immediately on Awake.
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0f, "time", 0f));
		}
		if (fadeToWhite) {
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0f, "time", 1.5f));
		}
	}

	public void GoMain(string myLevel){
		StartCoroutine(FadeToLevel(myLevel));
	}

	IEnumerator FadeToLevel (string myLevel){		
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1f, "time", 1f));
			yield return new WaitForSeconds(1.5f);

			Application.LoadLevel(myLevel);
	}

	public void MainMenu(){
		StartCoroutine("FadeToMain");
	}
	
	IEnumerator FadeToMain (){		
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(levelToGo);
	}
	
}
