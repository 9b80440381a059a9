/*
 * Plays the player hit clip on start, destroying the object after playback.
 */
using UnityEngine;

public class PlayerHitSFX : MonoBehaviour {

	public AudioClip playerHitSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, playerHitSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
