/*
 * Plays the explosion clip on start, then removes the object when playback ends.
 */
using UnityEngine;

public class ExplosionSFX : MonoBehaviour {

	public AudioClip explosionSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, explosionSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
