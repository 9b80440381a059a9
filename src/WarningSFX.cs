/*
 * Plays the warning clip on a loop; this script never destroys the object.
 */
using UnityEngine;

public class WarningSFX : MonoBehaviour {

	public AudioClip warningSFX;
	
	void Start () {
		MusicPlayer.PlayClip(audio, warningSFX);
		audio.loop = true;
	}

}
