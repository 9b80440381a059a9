/*
 * Picks one of five hit clips at random on start and passes it to MusicPlayer.PlayClip with this
 * object's AudioSource. The object is destroyed once that source stops playing.
 */
using UnityEngine;

public class EnemyHitSFX : MonoBehaviour {

	public AudioClip hitSFX1;
	public AudioClip hitSFX2;
	public AudioClip hitSFX3;
	public AudioClip hitSFX4;
	public AudioClip hitSFX5;
	private AudioClip hitSFX;
	
	void Start () {
		int rand = Random.Range(0, 5);
		switch(rand) {
		case 0:
			hitSFX = hitSFX1;
			break;
		case 1:
			hitSFX = hitSFX2;
			break;
		case 2:
			hitSFX = hitSFX3;
			break;
		case 3:
			hitSFX = hitSFX4;
			break;
		case 4:
			hitSFX = hitSFX5;
			break;
		}
		MusicPlayer.PlayClip(audio, hitSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
