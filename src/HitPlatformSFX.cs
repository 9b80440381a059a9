/*
 * Plays the platform hit clip on start and destroys this object once the source stops.
 */
using UnityEngine;

public class HitPlatformSFX : MonoBehaviour {

	public AudioClip hitPlatformSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, hitPlatformSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
