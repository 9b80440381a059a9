/*
 * Plays the shield reflect clip on start; this script never destroys the object.
 */
using UnityEngine;

public class ShieldReflectSFX : MonoBehaviour {

	public AudioClip shieldReflectSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, shieldReflectSFX);
	}
}
