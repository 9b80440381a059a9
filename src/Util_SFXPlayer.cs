/*
 * Plays one-shot clips through its own AudioSource, and each frame sets that source's volume to
 * the jukebox's while a jukebox exists.
 */
using UnityEngine;

public class Util_SFXPlayer : MonoBehaviour {

	private AudioSource audioSrc;
	
	void Start () {
		audioSrc = this.GetComponent<AudioSource>();
	}
	
	void Update () {
		if (Util_AudioManager.jukebox) {
			audioSrc.volume = Util_AudioManager.jukebox.audio.volume;
		}
	}
	
	public void PlaySFX(AudioClip clip){
		audioSrc.PlayOneShot(clip);
	}
}
