/*
 * Plays the enrage clip on start and destroys the object once audio stops.
 */
using UnityEngine;

public class EnrageSFX : MonoBehaviour {

	public AudioClip enrageSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, enrageSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
