/*
 * Plays the victory clip on start and destroys the object once audio stops.
 */
using UnityEngine;

public class VictorySFX : MonoBehaviour {
	
	public AudioClip victorySFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, victorySFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}

	
}
