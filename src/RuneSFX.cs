/*
 * Plays the rune clip once on start; this script never destroys the object.
 */
using UnityEngine;

public class RuneSFX : MonoBehaviour {
	
	public AudioClip runeSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, runeSFX);
	}
}
