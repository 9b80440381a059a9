/*
 * Chooses one of six shoot clips at random and plays it through this object's AudioSource.
 * LateUpdate destroys the object once the source is no longer playing.
 */
using UnityEngine;

public class PlayerShootSFX : MonoBehaviour {
	
	public AudioClip shootSFX1;
	public AudioClip shootSFX2;
	public AudioClip shootSFX3;
	public AudioClip shootSFX4;
	public AudioClip shootSFX5;
	public AudioClip shootSFX6;
	private AudioClip shootSFX;

	void Start () {
		// The upper bound 6 is excluded, giving 0 to 5, one value per clip.
		int rand = Random.Range(0, 6);
		switch(rand) {
		case 0:
			shootSFX = shootSFX1;
			break;
		case 1:
			shootSFX = shootSFX2;
			break;
		case 2:
			shootSFX = shootSFX3;
			break;
		case 3:
			shootSFX = shootSFX4;
			break;
		case 4:
			shootSFX = shootSFX5;
			break;
		case 5:
			shootSFX = shootSFX6;
			break;
		}
		MusicPlayer.PlayClip(audio, shootSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
