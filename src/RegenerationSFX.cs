/*
 * Plays the regeneration clip on a loop; this script never destroys the object.
 */
using UnityEngine;

public class RegenerationSFX : MonoBehaviour {
	
	public AudioClip regenSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, regenSFX);
		audio.loop = true;
	}
}
