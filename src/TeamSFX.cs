/*
 * Plays the team clip on start, then destroys the object after playback.
 */
using UnityEngine;

public class TeamSFX : MonoBehaviour {

	public AudioClip teamSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, teamSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
