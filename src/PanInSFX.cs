/*
 * Plays the pan-in clip on start and destroys the object after playback.
 */
using UnityEngine;

public class PanInSFX : MonoBehaviour {

	public AudioClip panInSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, panInSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
