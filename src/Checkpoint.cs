/*
 * Lets the player register a checkpoint and recharge there. The first player entry plays a sound,
 * spawns an effect and stores this object as CheckPointController.WorldCheckPoint, and every
 * player entry also sets triggerStartPoint and returnToCheckpoint. While the player stays, the
 * MergeBehavior on the GUI-tagged object gets a 1.25 recharge rate, and charge effects show until
 * its timer reaches 5. Leaving sets the rate to 0.25 and removes those effects.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	
    public bool s_Left = true;
    public GameObject checkpointPS;
    /// <summary>
    /// Becomes true on the first player entry, so the sound, effect and registration happen once
    /// per checkpoint.
    /// </summary>
    private bool playerCheck;
    public AudioClip cpSFX;
    public bool returnToCheckpoint;
	public GameObject chargePS;
	private GameObject chargingPS;
	public GameObject subChargePS;
	private GameObject subChargingPS;
    public bool faceLeftDirection;
	/// <summary>
	/// Tracks whether the three charge objects exist, so they are spawned once and destroyed only
	/// when present.
	/// </summary>
	private bool onScreen;
	public GameObject regeneration;
	private GameObject regenAud;
	// Use this for initialization
	void Start () 
	{
		playerCheck = false;
		onScreen = false;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
		Vector3 checkPointPosition = transform.position;
        if (collider.gameObject.tag == "Player")
        {
            if (!playerCheck)
            {
	            MusicPlayer.PlayClip(audio, cpSFX);
	            Instantiate(checkpointPS, new Vector3(checkPointPosition.x, checkPointPosition.y + .8f, 0), Quaternion.identity);
                playerCheck = true; 
                CheckPointController.WorldCheckPoint = this.gameObject;
            }
            CheckPointController.triggerStartPoint = true;
            returnToCheckpoint = true;
        }
    }
	
	void OnTriggerStay2D(Collider2D collider){		
		Vector3 checkPointPosition = transform.position;
		
		GameObject gui = GameObject.FindGameObjectWithTag("GUI");
		if(collider.gameObject.tag == "Player")
		{
			gui.GetComponent<MergeBehavior>().rechargeValue = 1.25f;
			// A timer below 5 shows the charging effects; at 5 or more they are removed while the
			// player stays.
			if(gui.GetComponent<MergeBehavior>().timer < 5)
			{
				if(!onScreen)
				{
					chargingPS = Instantiate(chargePS, new Vector3(checkPointPosition.x, checkPointPosition.y, 0), Quaternion.identity) as GameObject;
					subChargingPS = Instantiate(subChargePS, new Vector3(checkPointPosition.x, checkPointPosition.y, 0), Quaternion.identity) as GameObject;
					regenAud = Instantiate(regeneration, new Vector3(checkPointPosition.x, checkPointPosition.y, 0), Quaternion.identity) as GameObject;
					onScreen = true;
				}
			} else if (onScreen)
			{
				Destroy(chargingPS);
				Destroy(subChargingPS);
				Destroy(regenAud);
				onScreen = false;
			}
			
		}
		// Set for any collider staying, not only the player.
		returnToCheckpoint = true;
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		GameObject gui = GameObject.FindGameObjectWithTag("GUI");
		if(collider.gameObject.tag == "Player")
		{
			gui.GetComponent<MergeBehavior>().rechargeValue = 0.25f;
			if(onScreen)
			{
				Destroy(chargingPS);
				Destroy(subChargingPS);
				Destroy(regenAud);
				onScreen = false;
			}
		}
		// Cleared when any collider leaves, including non-player ones.
		returnToCheckpoint = false;
	}
}
