/*
 * Chooses one of five energy bolt clips at random and plays it through this object's AudioSource.
 * LateUpdate destroys the object when playback ends.
 */
using UnityEngine;

public class EnergyBoltSFX : MonoBehaviour {

	public AudioClip energyBoltSFX1;
	public AudioClip energyBoltSFX2;
	public AudioClip energyBoltSFX3;
	public AudioClip energyBoltSFX4;
	public AudioClip energyBoltSFX5;
	private AudioClip energyBoltSFX;
	
	void Start () {
		// Integer Random.Range excludes its upper bound, so rand is 0 to 4 and every case can
		// occur.
		int rand = Random.Range(0, 5);
		switch(rand) {
		case 0:
			energyBoltSFX = energyBoltSFX1;
			break;
		case 1:
			energyBoltSFX = energyBoltSFX2;
			break;
		case 2:
			energyBoltSFX = energyBoltSFX3;
			break;
		case 3:
			energyBoltSFX = energyBoltSFX4;
			break;
		case 4:
			energyBoltSFX = energyBoltSFX5;
			break;
		}
		MusicPlayer.PlayClip(audio, energyBoltSFX);
	}
	
	void LateUpdate () {
		if (!audio.isPlaying) {
			Destroy (this.gameObject);
		}
	}
}
