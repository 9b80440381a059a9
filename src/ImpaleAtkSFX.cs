/*
 * Plays the impale attack clip on start, then destroys the object after playback.
 */
using UnityEngine;

public class ImpaleAtkSFX : MonoBehaviour {

	public AudioClip impaleAtkSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, impaleAtkSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
