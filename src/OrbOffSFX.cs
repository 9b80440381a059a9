/*
 * Plays the orb-off clip on start and destroys the object when audio ends.
 */
using UnityEngine;

public class OrbOffSFX : MonoBehaviour {

	public AudioClip orbOffSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, orbOffSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
