/*
 * Turns two orb shields on or off together from activateShield, playing one sound on each change.
 * While active, it answers each player bullet entering its trigger with a short-lived shield
 * effect at the bullet's position.
 */
using UnityEngine;

public class Shield : MonoBehaviour 
{
	public 	GameObject  shield;
	public 	GameObject	topOrb;
	public 	GameObject	bottomOrb;
	private OrbShield	orbScript_top;
	private OrbShield	orbScript_bottom;
	public 	bool		activateShield;
	private Vector3		bulletPos;
	public 	GameObject	orbOnSnd;
	public 	GameObject	orbOffSnd;
	private float		offsetX = 3f;
	private bool		once = true;

	// Update is called once per frame
	void Update () 
	{
		if(orbScript_top == null)
		{
			// OrbShield references are fetched lazily, and both orbs must be assigned.
			orbScript_top 	= topOrb.GetComponent<OrbShield>();
		}

		if(orbScript_bottom == null)
		{
			orbScript_bottom= bottomOrb.GetComponent<OrbShield>();
		}

		if(activateShield)
		{
			// once is true while the shield is off, so the on-sound plays on the frame it turns on
			// and the off-sound on the frame it turns off, never at start-up.
			if(once)
			{
				once = false;
				Instantiate(orbOnSnd);
			}
			ActivateOrbs();
		}
		else
		{
			if(!once)
			{
				once = true;
				Instantiate(orbOffSnd);
			}
			DeactivateOrbs();
		}
	}

	void CreateShield()
	{
		GameObject shieldAtk	= Instantiate(shield, bulletPos, Quaternion.identity) as GameObject;
		// Each effect is removed after 1 s.
		Destroy(shieldAtk, 1);
	}

	void ActivateOrbs()
	{
		orbScript_top.activateOrb 		= true;
		orbScript_bottom.activateOrb 	= true;
	}

	void DeactivateOrbs()
	{
		orbScript_top.activateOrb 		= false;
		orbScript_bottom.activateOrb 	= false;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "PlayerBullet" && activateShield)
		{
			bulletPos = col.transform.position;
			CreateShield();
		}
	}

}
