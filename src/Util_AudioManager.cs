using UnityEngine;
// ---------------------------------------------------------------
// Desc:    Reaches out to Audio prefab in our character and level prefabs, and gives us access to their Audio Source object. This in turn allows us to
//			have all of the numerous scripts dealing with bits of overall game audio play their respective clips through the SAME sourceaudio object that's persistent.
//			Think of it is as Audio Source "Central", allowing us to have one persistent level and character music that never restarts or gets cut off.
// ---------------------------------------------------------------

public class Util_AudioManager : MonoBehaviour {
	
	// Global instance of music script, to allow others to reference me - so the current scene's scripts can all call the SAME instance of the audio script, and therefore, talk to the
	// same audio source object sitting in the character prefab that's persisting.
	public static Util_AudioManager jukebox;

	/// <summary>
	/// Clips are set on this object; other scripts reach them through the static jukebox.
	/// </summary>
	public AudioClip BGM_MainMenu;
	public AudioClip BGM_NormalLevel;
	public AudioClip BGM_BossLevel;
	public AudioClip BGM_CineShort;
	public bool mute;
	private AudioSource audioSrc;
	
	void Awake () {
			
			// Determine if an instance of the script is already running; if so this copy removes itself, keeping that audio source running and clean.
			if (jukebox != null) {
				// The running jukebox stays and this later copy goes, so the music is not cut off.
				Destroy (gameObject);
			} else {
				// Otherwise, declare it's an instance and run it
				jukebox = this;
			}
			
			// Guarantees this level audio object WILL run through the levels, and not get destroyed mid way.
			DontDestroyOnLoad(this.gameObject);
			audioSrc = this.GetComponent<AudioSource>();
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Applied every frame, so mute set from outside takes effect within one frame.
		audioSrc.mute = mute;
	}
	
	public void PlayBGM(AudioClip clipToPlay){
		// Volume is reset to full on each new track, which also reaches Util_SFXPlayer as it
		// copies this source's volume.
		audioSrc.volume = 1;
		audioSrc.clip = clipToPlay;
		audioSrc.Play();
	}

	public void StopBGM(){
		audioSrc.clip = null;
		audioSrc.Stop();
	}
	
	/// <summary>
	/// Returns null when no clip is set, such as right after StopBGM.
	/// </summary>
	public string CheckCurrentClip(){
		if (audioSrc.clip) {
			return audioSrc.clip.ToString();
		}
		return null;
	}
	
	public void CinematicSFX(){
		// PlayOneShot layers the boss clip over the current track without replacing the source's
		// clip.
		audioSrc.PlayOneShot(BGM_BossLevel);
	}
}
