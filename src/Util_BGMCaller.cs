/*
 * On start, runs a coroutine that tells the persistent jukebox to play either the boss or the
 * normal level music. When muteOnStart is set, it starts nothing.
 */
using UnityEngine;
using System.Collections;

public class Util_BGMCaller : MonoBehaviour {

	public bool bossLevel;
	public bool muteOnStart;

	// Use this for initialization
	void Start () {
		StartCoroutine("BeginBGM");
	}
	
	IEnumerator BeginBGM (){
		if (!muteOnStart){
			if (bossLevel) {
				Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_BossLevel);
			} else {
				Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_NormalLevel);
			}
		}
		yield return 0;
	}
}
