using UnityEngine;

public class ClickSFX : MonoBehaviour {

    public AudioClip clickSFX;
	// Use this for initialization
	void Start () {
        MusicPlayer.PlayClip(audio, clickSFX);
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Removes this object once its clip finishes playing.
        if (!audio.isPlaying)
        {
            Destroy(gameObject);
        }
	}
}
