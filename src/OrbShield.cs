/*
 * Shows an orb as raised or lowered every frame according to activateOrb, keeping a shine effect
 * parented to it only while it is raised.
 */
using UnityEngine;

public class OrbShield : MonoBehaviour 
{
	public 	bool	activateOrb;
	private SpriteRenderer sprRend;
	public 	Sprite	orb_Up;
	public 	Sprite 	orb_Down;
	public 	GameObject	shine;
	private GameObject	shineGO;

	// Use this for initialization
	void Start () 
	{
		sprRend 	= GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(activateOrb)
		{
			OrbUp();
		}
		else
		{
			OrbDown();
		}
	}

	void OrbUp()
	{
		sprRend.sprite = orb_Up;
		// The null check spawns one shine per raise instead of one every frame.
		if(shineGO == null)
		{
			shineGO				= Instantiate(shine, this.transform.position, Quaternion.identity) as GameObject;
			shineGO.transform.parent = this.transform;
		}
	}

	void OrbDown()
	{
		sprRend.sprite = orb_Down;
		if(shineGO != null)
		{
			Destroy(shineGO);	
		}
	}

}
