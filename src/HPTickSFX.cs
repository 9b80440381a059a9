/*
 * Plays its clip set to loop, so LateUpdate destroys the object only once the source stops.
 */
using UnityEngine;

public class HPTickSFX : MonoBehaviour {

	public AudioClip hpTickSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, hpTickSFX);
		audio.loop = true;
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}

}
