/*
 * Plays the merge-in clip on start and destroys the object once audio stops.
 */
using UnityEngine;

public class MergeInSFX : MonoBehaviour {

	public AudioClip mergeInSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, mergeInSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
