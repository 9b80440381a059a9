/*
 * Picks one of five sword-hit clips at random on start and plays it through this object's
 * AudioSource. LateUpdate removes the object when playback ends.
 */
using UnityEngine;

public class SwordHitsPlayerSFX : MonoBehaviour {
	
	public AudioClip swordHitsPlayerSFX1;
	public AudioClip swordHitsPlayerSFX2;
	public AudioClip swordHitsPlayerSFX3;
	public AudioClip swordHitsPlayerSFX4;
	public AudioClip swordHitsPlayerSFX5;
	private AudioClip swordHitsPlayerSFX;
	
	void Start () {
		// Random.Range with integer bounds never returns 5, so rand is 0 to 4. For example, a
		// result of 2 selects swordHitsPlayerSFX3.
		int rand = Random.Range(0, 5);
		switch(rand) {
		case 0:
			swordHitsPlayerSFX = swordHitsPlayerSFX1;
			break;
		case 1:
			swordHitsPlayerSFX = swordHitsPlayerSFX2;
			break;
		case 2:
			swordHitsPlayerSFX = swordHitsPlayerSFX3;
			break;
		case 3:
			swordHitsPlayerSFX = swordHitsPlayerSFX4;
			break;
		case 4:
			swordHitsPlayerSFX = swordHitsPlayerSFX5;
			break;
		}
		MusicPlayer.PlayClip(audio, swordHitsPlayerSFX);
	}

	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
