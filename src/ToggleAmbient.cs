using UnityEngine;

public class ToggleAmbient : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if (Util_AudioManager.jukebox && Util_AudioManager.jukebox.mute) 
			audio.volume = 0;
		else
			audio.volume = 1;
	}
}
