/*
 * Plays the wall hit clip on start, removing the object when audio ends.
 */
using UnityEngine;

public class HitWallSFX : MonoBehaviour {

	public AudioClip hitWallSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, hitWallSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
