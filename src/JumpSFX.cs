/*
 * Picks one of five jump clips at random on start and plays it through this object's AudioSource.
 * The object is destroyed once that source stops playing.
 */
using UnityEngine;

public class JumpSFX : MonoBehaviour {

	public AudioClip jumpSFX1;
	public AudioClip jumpSFX2;
	public AudioClip jumpSFX3;
	public AudioClip jumpSFX4;
	public AudioClip jumpSFX5;
	private AudioClip jumpSFX;

	void Start () {
		int rand = Random.Range(0, 5);
		switch(rand) {
		case 0:
			jumpSFX = jumpSFX1;
			break;
		case 1:
			jumpSFX = jumpSFX2;
			break;
		case 2:
			jumpSFX = jumpSFX3;
			break;
		case 3:
			jumpSFX = jumpSFX4;
			break;
		case 4:
			jumpSFX = jumpSFX5;
			break;
		}
		MusicPlayer.PlayClip(audio, jumpSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
