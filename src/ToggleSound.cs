/*
 * Backs a sound toggle button. Start copies the current jukebox mute state and MusicPlayer.isSFXOn
 * into muteBGM and muteSFX. Each frame, Update writes those flags back to the audio and swaps the
 * sprite between on and off. Which flag applies depends on whether the object's name contains BGM
 * or SFX, and btnGeneric.Toggle flips them.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour {
	
	// Attributes
	public Sprite on;
	public Sprite off;
	private SpriteRenderer sprRend;
	public bool muteBGM = true;
	public bool muteSFX = true;
	
	// Use this for initialization
	void Start () {
		if (sprRend == null)
		{
			sprRend = GetComponent<SpriteRenderer>();
		}
		
		// With no jukebox, muteBGM starts false and Update then leaves the jukebox untouched.
		if(Util_AudioManager.jukebox && Util_AudioManager.jukebox.mute == true)
			muteBGM = true;
		else
			muteBGM = false;
		
		if(MusicPlayer.isSFXOn == true)
			muteSFX = false;
		else
			muteSFX = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.name.Contains("BGM"))
		{
			if (muteBGM == true)
			{
				if(Util_AudioManager.jukebox) Util_AudioManager.jukebox.mute = true;
				
				sprRend.sprite = off;
			}
			else
			{
				if(Util_AudioManager.jukebox) Util_AudioManager.jukebox.mute = false;
				
				sprRend.sprite = on;
			}
		}
		
		if (this.gameObject.name.Contains("SFX"))
		{
			if (muteSFX == true)
			{
				MusicPlayer.isSFXOn = false;
				
				sprRend.sprite = off;
			}
			else
			{
				MusicPlayer.isSFXOn = true;
				
				sprRend.sprite = on;
			}
		}
	}
}
