using UnityEngine;

/// <summary>
/// Looping low-health warning whose volume rises in steps as the player's health falls.
/// </summary>
public class HealthLowSFX : MonoBehaviour {
	
	public AudioClip hpLowSFX;
	private PlayerStatus playerStat;

	
	void Start () {
		// Requires an object named "Player" carrying PlayerStatus, or Update will fail on the null
		// reference.
		playerStat = GameObject.Find("Player").GetComponent<PlayerStatus>();
		MusicPlayer.PlayClip(audio, hpLowSFX);
		audio.volume = 0.2f;
		audio.loop = true;
	}
	
	void Update () {
		// Leaves at 41 or more, or at zero and below; the volume checks below still run this frame
		// since Destroy takes effect at frame end.
		if (playerStat.currentHealth >= 41 || playerStat.currentHealth <= 0){
			Destroy(this.gameObject);
			PlayerStatus.onScreen = false;
		}
		// Bands: 31 to 40 is the 0.2 set in Start, 16 to 30 is 0.4, 6 to 15 is 0.7, 1 to 5 is
		// full.
		if (playerStat.currentHealth <= 30 && playerStat.currentHealth > 15){
			audio.volume = 0.4f; //adjust volume a tad	
		} else if (playerStat.currentHealth <= 15 && playerStat.currentHealth > 5){
			audio.volume = 0.7f; //adjust volume a tad
		} else if (playerStat.currentHealth <= 5 && playerStat.currentHealth > 0){
			audio.volume = 1f; //adjust volume a tad, max volume
		} else if (playerStat.currentHealth > 30){
			audio.volume = 0.2f;
		}

	}

}
