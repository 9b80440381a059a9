/*
 * Builds a row of spike objects once and, each time isTriggered is set, raises them one after
 * another and lowers them in the same order a moment later. Update consumes the flag and starts
 * ImpaleBegin and ImpaleStop together. The two coroutines run in parallel, with ImpaleStop delayed
 * only by returnDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Impale : MonoBehaviour 
{
	/// <summary>
	/// Spawns 19 spikes spaced 1.75 units leftward: the first sits at this object's x and the last
	/// 31.5 units to the left.
	/// </summary>
	private int 				impaleCounter 	= 19;
	private float 				offsetX 		= 1.75f;
	private float 				impaleHeight 	= 5f;
	private float 				impaleDelay 	= 0.1f;
	private float 				returnDelay 	= 0.3f;
	private float 				timeInAir 		= 0.2f;
	public	bool				isTriggered;
	public	GameObject 			impaleGO;
	private IList<GameObject> 	impaleList;	
	private Vector3				spawnPos;
	private float				timer;
	private Vector3				originalPos;
	public 	Sprite				sprImpale_1;
	public 	Sprite 				sprImpale_2;
	public 	Sprite 				sprImpale_3;
	public	GameObject			impaleAtkSnd;
	/// <summary>
	/// Makes the attack sound play once per attack; ImpaleStop clears it one frame after the last
	/// spike starts down.
	/// </summary>
	private bool				isImpaleAtk;

	// Use this for initialization
	void Start () 
	{
		impaleList 		= new List<GameObject>();
		spawnPos 		= transform.position;
		isImpaleAtk 	= false;
		
		for(int i = 0; i < impaleCounter; ++i)
		{
			GameObject impale 		= Instantiate(impaleGO, new Vector3(spawnPos.x - offsetX * i, spawnPos.y, spawnPos.z), Quaternion.identity) as GameObject;
			Transform parent		= this.transform;
			impale.transform.parent	= parent;
			impaleList.Add(impale);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isTriggered)
		{
			// Cleared before the attack starts, so one setting of the flag gives one attack.
			isTriggered = false;
			ImpaleAttack();
		}
	}

	IEnumerator ImpaleBegin()
	{
		int i = 0;
		while(i < impaleList.Count)
		{
			SpriteRenderer sprRend 	= impaleList[i].GetComponent<SpriteRenderer>();
			// Random.Range(0,3) yields 0, 1 or 2, choosing one of three spike sprites with equal
			// odds.
			int rand 				= Random.Range(0,3);
			if(rand == 0)
			{
				sprRend.sprite = sprImpale_1;
			}
			else if(rand == 1)
			{
				sprRend.sprite = sprImpale_2;
			}
			else 
			{
				sprRend.sprite = sprImpale_3;
			}

			if(!isImpaleAtk)
			{
				Instantiate(impaleAtkSnd, transform.position, Quaternion.identity);
				isImpaleAtk = true;
			}

			// Relative move of 5 units up over 0.2 s; with the 0.1 s stagger, neighbouring spikes
			// are in motion at the same time.
			iTween.MoveBy(impaleList[i], iTween.Hash("y", impaleHeight, "time", timeInAir, "easeType", "easeOutSine"));
			yield return new WaitForSeconds(impaleDelay);
			++i;
		}
	}

	IEnumerator ImpaleStop()
	{
		// Lowering starts 0.3 s after raising, so spike i starts up at about 0.1·i s and starts
		// down at about 0.3 + 0.1·i s.
		yield return new WaitForSeconds(returnDelay);
		int i = 0;
		while(i < impaleList.Count)
		{
			iTween.MoveBy(impaleList[i], iTween.Hash("y", -impaleHeight, "time", timeInAir, "easeType", "easeOutSine"));
			yield return new WaitForSeconds(impaleDelay);
			++i;
		}
		yield return 0;
		isImpaleAtk = false;
	}

	void ImpaleAttack()
	{
		StartCoroutine("ImpaleBegin");
		StartCoroutine("ImpaleStop");
	}
}
