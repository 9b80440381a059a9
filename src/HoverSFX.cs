/*
 * Plays the hover clip on start and destroys the object once audio stops.
 */
using UnityEngine;

public class HoverSFX : MonoBehaviour {

	public AudioClip hoverSFX;

	void Start () {
		MusicPlayer.PlayClip(audio, hoverSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
