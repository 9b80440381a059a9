/*
 * Moves the player between two depth planes: when called, SwitchPlayerAxis toggles the shared
 * planeSwitching flag on an A press if the player may switch, stops climbing, plays a switch
 * sound, then places the player at z = 1 or z = 0 to match the flag.
 */
using UnityEngine;

public class SwitchingPlane : MonoBehaviour {

    public GameObject switchAud;
    public bool canSwitch = true;
	
	// Update is called once per frame
	void Update () {
	}
    public void SwitchPlayerAxis()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (!gameObject.GetComponent<PlayerBehaviour>().restrictMovement && canSwitch)
            {
                if (!MergeBehavior.triggerMerge)
                {
                    PlayerBehaviour.planeSwitching = !PlayerBehaviour.planeSwitching;
                }
                transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().climbing = false;
                transform.Find("CheckClimb").gameObject.GetComponent<ClimbBehaviour>().anim.SetBool("isClimbing", false);
                // isSwitched limits the sound to one per press and is cleared on any call where A
                // was not just pressed.
                if (!PlayerBehaviour.isSwitched)
                {
                    Instantiate(switchAud, Vector3.zero, Quaternion.identity);
                    PlayerBehaviour.isSwitched = true;
                }
            }
        }
        else
        {
            PlayerBehaviour.isSwitched = false;
        }

        if (PlayerBehaviour.planeSwitching)
        {
            Vector3 pos = transform.position;
            pos.z = 1;
            transform.position = pos;
        }
        else
        {
            Vector3 pos = transform.position;
            pos.z = 0;
            transform.position = pos;
        }
    }
}
