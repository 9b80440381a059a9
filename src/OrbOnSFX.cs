/*
 * Plays the orb-on clip on start, removing the object once playback stops.
 */
using UnityEngine;

public class OrbOnSFX : MonoBehaviour {

	public AudioClip orbOnSFX;

	void Start () {
		MusicPlayer.PlayClip(audio, orbOnSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
