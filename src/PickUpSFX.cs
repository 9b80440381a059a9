/*
 * Plays the pickup clip on start and removes the object once playback ends.
 */
using UnityEngine;

public class PickUpSFX : MonoBehaviour {

	public AudioClip pickUpSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, pickUpSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
