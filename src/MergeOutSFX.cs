/*
 * Plays the merge-out clip on start, then removes the object after playback.
 */
using UnityEngine;

public class MergeOutSFX : MonoBehaviour {

	public AudioClip mergeOutSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, mergeOutSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}

}
