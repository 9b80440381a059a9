/*
 * Scripts the audio of a cinematic by elapsed time. The jukebox moves from menu music to the
 * normal theme at 8.4 s, then to a short cine track at 17.5 s, while clipArray plays on the SFX
 * player.
 */
using UnityEngine;

public class Util_CineAudio : MonoBehaviour {

	private float timer;
	private bool normalThemeOnce;
	private bool bossThemeOnce;
	public float[] timingArray = new float[15];
	public AudioClip[] clipArray = new AudioClip[15];
	public GameObject SFXplayer;
	
	private Util_SFXPlayer sfxScript;
	private float sfxTimer;
	private int sfxIndex;
	private float normalThemeTime = 8.4f;
	private float bossThemeTime = 17.5f;
	private float testTimer;
	
	void Start () {
		Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_MainMenu);
		if (SFXplayer) {
			sfxScript = SFXplayer.GetComponent<Util_SFXPlayer>();
		}
	}
	
	void Update () {
		timer 		+= Time.deltaTime;
		sfxTimer 	+= Time.deltaTime;
		
		if (timer >= normalThemeTime && !normalThemeOnce){
			Util_AudioManager.jukebox.CinematicSFX();
			normalThemeOnce = true;
			Util_AudioManager.jukebox.StopBGM();
			Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_NormalLevel);
		}
		if (timer >= bossThemeTime && !bossThemeOnce){			
			bossThemeOnce = true;
			Util_AudioManager.jukebox.StopBGM();
			Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_CineShort);
		}
		// The index increments before playing, so each timingArray[i] is the wait before
		// clipArray[i+1] and clipArray[0] never plays. The cap of 14 stops at the last of the
		// fifteen default slots.
		if (sfxIndex < 14 && sfxTimer >= timingArray[sfxIndex]) {
			sfxTimer = 0;
			sfxIndex++;
			sfxScript.PlaySFX(clipArray[sfxIndex]);
		}
	}
}
