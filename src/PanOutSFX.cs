/*
 * Plays the pan-out clip on start, then destroys the object when audio stops.
 */
using UnityEngine;

public class PanOutSFX : MonoBehaviour {

	public AudioClip panOutSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, panOutSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
