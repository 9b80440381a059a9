/*
 * Plays the switch clip on start and destroys the object once audio stops.
 */
using UnityEngine;

public class SwitchSFX : MonoBehaviour {

	public AudioClip switchSFX;

	void Start () {
		MusicPlayer.PlayClip(audio, switchSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
