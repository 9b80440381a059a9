/*
 * Runs a boss health bar on the HUD camera. On the first Update after beginFight, it spawns a
 * frame, a red bar and a hidden full-width bar under the camera, resets HP to 100 and starts
 * InitHP to grow the red bar. Once that finishes, the start flag lets ScaleHP run each frame.
 * TakeDamage only lowers reducedHP; ScaleHP eases currentHP down toward it and sizes the red bar
 * from currentHP.
 */
using UnityEngine;
using System.Collections;


public class UFOHealth : MonoBehaviour {
	public float maxHP = 100;
	public float currentHP;

	public GameObject currentHP_Bar;
	public GameObject maxHP_Bar;
	/// <summary>
	/// X scale per HP point, so 100 HP gives a bar scale of 1100.
	/// </summary>
	private float length = 11f;
	private Vector3 theScale;
	private Vector3 maxScale = new Vector3(1f, 1f, 1f);
	private Vector3 initScale = new Vector3(1f, 1f, 1f);
	private float percent;

	private float offsetX = 8.04f;
	private float offsetY = 4.34f;
	private float offsetZ = 1f;

	private GameObject playerGO;
	private PlayerBehaviour playerScript;

	private GameObject cam;
	public GameObject redHP;
	public GameObject dummyHP;
	/// <summary>
	/// Target HP after all damage so far; ScaleHP eases currentHP down toward it.
	/// </summary>
	public float reducedHP;

	public bool beginFight;
	private bool start;

	public GameObject bossHPFrame;
	public GameObject bossGO;

	private float frameX = -2.9f;
	private float frameY = -0.1f;

	/// <summary>
	/// Limits the bar setup in Update to a single run.
	/// </summary>
	public bool once = true;

	void Awake()
	{
		playerGO = GameObject.FindGameObjectWithTag("Player");
		if (playerGO) 
		{
			playerScript = playerGO.GetComponent<PlayerBehaviour>();
		}
	}

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update () 
	{	
		// The HUD camera is looked up until found; the setup needs it by the time beginFight is
		// set.
		if (cam == null) 
		{
			cam = GameObject.FindGameObjectWithTag("HUDCam");
		}

		if(beginFight)
		{
			if (once) 
			{
				once = false;
				Transform cameraTransform = cam.transform;
				
				bossGO = Instantiate(bossHPFrame, new Vector3(cam.transform.position.x + offsetX + frameX, cam.transform.position.y + offsetY + frameY, cam.transform.position.z + offsetZ), Quaternion.identity) as GameObject;
				bossGO.transform.parent = cameraTransform;
				
				redHP = Instantiate (currentHP_Bar, new Vector3 (cam.transform.position.x + offsetX, cam.transform.position.y + offsetY, cam.transform.position.z + offsetZ), Quaternion.identity) as GameObject;
				dummyHP = Instantiate (maxHP_Bar, new Vector3 (cam.transform.position.x + offsetX, cam.transform.position.y + offsetY, cam.transform.position.z + offsetZ), Quaternion.identity) as GameObject;
				redHP.transform.parent = cameraTransform;
				dummyHP.transform.parent = cameraTransform;
				
				bossGO.transform.parent = cameraTransform;
				bossGO.transform.localScale = new Vector3(1f, 1f, 1f);
				
				//hide the dummy HP bar
				SpriteRenderer sprite_1 = dummyHP.GetComponent<SpriteRenderer>();
				
				Color tempColor = sprite_1.color;
				// Alpha 0 hides the full-length bar.
				tempColor.a = 0f;
				
				sprite_1.color = tempColor; 
				
				
				maxScale = dummyHP.transform.localScale;
				maxScale.x = maxHP * length;
				maxScale.y = 1;
				maxScale.z = 1;
				
				dummyHP.transform.localScale = maxScale;
				
				// HP and its target both start at 100.
				currentHP = 100f;
				reducedHP = currentHP;
				
				// Sends ActivateUFO to the HUD camera's parent object.
				cam.transform.parent.gameObject.SendMessage("ActivateUFO");

				StartCoroutine ("InitHP");
			}

			// ScaleHP runs only after InitHP has finished filling the bar.
			if (start) 
			{
				ScaleHP();

				
			}
			
			
			// Keeps currentHP between 0 and maxHP after each frame's drain.
			if(currentHP <= 0)
			{
				currentHP = 0;
			}
			
			if (currentHP >= maxHP) 
			{
				currentHP = maxHP;
			}
		}
	}

	/// <summary>
	/// Resets HP to full and refills the bar without creating the HUD objects again, so redHP must
	/// already exist.
	/// </summary>
	public void BigBossInit()
	{
		currentHP = 100f;
		reducedHP = 100f;
		StartCoroutine ("InitHP");
	}

	IEnumerator InitHP()
	{
		// 101 steps scale the red bar from 0 to 1100. Each wait lasts at least one frame, so the
		// fill takes about 101 frames.
		for (int i = 0; i<101; i++) 
		{
			initScale = redHP.transform.localScale;
			initScale.x = i * length;
			initScale.y = 1;
			initScale.z = 1;
			
			redHP.transform.localScale = initScale;
			yield return new WaitForSeconds(0.001f);
		}
		start = true;
		
		
		yield return 0;
	}

	public void TakeDamage(float dmg)
	{
		// Lowers the target; ScaleHP then lowers currentHP toward it, so a hit before the drain ends
		// adds to the damage still to drain.
		reducedHP -= dmg;
	}

	private void ScaleHP()
	{
		if(currentHP > reducedHP)
		{
			// define the duration to decrement here
			float velocity = 0f;
			// velocity is reset on each call and smoothTime spans six frames, so each call covers
			// only part of the gap. Flooring a value just below a whole number then removes at
			// least one point per frame; 100 moving toward 90 lands just under 100 and floors to a
			// whole number below it.
			float smoothTime = Time.deltaTime * 6;
			float hp = Mathf.SmoothDamp(currentHP, reducedHP, ref velocity, smoothTime);
			currentHP = Mathf.Floor(hp);
		}
		
		theScale = redHP.transform.localScale;
		
		percent = currentHP/maxHP;
		// percent * maxHP * length reduces to currentHP * length, so 60 HP gives a scale of 660.
		theScale.x = percent * maxHP * length;
		
		redHP.transform.localScale = theScale;
	}
}
