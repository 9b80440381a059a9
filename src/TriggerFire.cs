/*
 * When an object whose name contains FireBomb enters this trigger, the bomb is removed and eight
 * FireBehaviour objects are switched on in pairs, 0.8 s apart.
 */
using UnityEngine;
using System.Collections;

public class TriggerFire : MonoBehaviour {
	public GameObject fire1;
	private FireBehaviour script1;
	public GameObject fire2;
	private FireBehaviour script2;
	public GameObject fire3;
	private FireBehaviour script3;
	public GameObject fire4;
	private FireBehaviour script4;
	public GameObject fire5;
	private FireBehaviour script5;
	public GameObject fire6;
	private FireBehaviour script6;
	public GameObject fire7;
	private FireBehaviour script7;
	public GameObject fire8;
	private FireBehaviour script8;

	private float fireDelay = 0.8f;
	
	// Use this for initialization
	void Start () {
		// Every fire object needs a FireBehaviour, because ActivateFire writes to all eight.
		script1 = fire1.GetComponent<FireBehaviour>();
		script2 = fire2.GetComponent<FireBehaviour>();
		script3 = fire3.GetComponent<FireBehaviour>();
		script4 = fire4.GetComponent<FireBehaviour>();
		script5 = fire5.GetComponent<FireBehaviour>();
		script6 = fire6.GetComponent<FireBehaviour>();
		script7 = fire7.GetComponent<FireBehaviour>();
		script8 = fire8.GetComponent<FireBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Matching by substring also accepts copies with suffixed names such as FireBomb(Clone).
		if(col.gameObject.name.Contains("FireBomb"))
		{
			Destroy(col.gameObject);
			StartCoroutine("ActivateFire");
		}
	}

	/// <summary>
	/// The pairs light at 0, 0.8, 1.6 and 2.4 s after the bomb; a second bomb starts another run
	/// alongside the first.
	/// </summary>
	IEnumerator ActivateFire()
	{
		script1.isActivated = true;
		script2.isActivated = true;
		yield return new WaitForSeconds(fireDelay);
		
		script3.isActivated = true;
		script4.isActivated = true;
		yield return new WaitForSeconds(fireDelay);
		
		script5.isActivated = true;
		script6.isActivated = true;
		yield return new WaitForSeconds(fireDelay);
		
		script7.isActivated = true;
		script8.isActivated = true;

		StopCoroutine("ActivateFire");
	}
	
}
