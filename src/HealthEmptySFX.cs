/*
 * Plays the empty-health clip on start and destroys the object after playback.
 */
using UnityEngine;

public class HealthEmptySFX : MonoBehaviour {

	public AudioClip hpEmptySFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, hpEmptySFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}

}
