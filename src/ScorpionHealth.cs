/*
 * Draws and animates a boss health bar on the HUD camera. The first time Update sees beginFight,
 * it builds a frame, a red bar and an invisible full-length bar as children of the HUD camera. It
 * also sends ActivateScor to the camera's parent and starts InitHP to grow the red bar to full.
 * After that, TakeDamage only lowers reducedHP, and each frame ScaleHP drains the shown currentHP
 * toward it and resizes the red bar.
 */
using UnityEngine;
using System.Collections;

public class ScorpionHealth : MonoBehaviour 
{
	/// <summary>
	/// Shown HP, which trails reducedHP; the bar's x scale is currentHP × length.
	/// </summary>
	public  float 		currentHP;
	public 	GameObject 	currentHP_Bar;
	public 	GameObject 	maxHP_Bar;
	private Vector3 	theScale;
	private float 		percent;
	private GameObject 	playerGO;
	private PlayerBehaviour	playerScript;
	private GameObject	cam;
	public 	GameObject	redHP;
	public 	GameObject	dummyHP;
	/// <summary>
	/// Target HP after damage; once the fight starts, only TakeDamage changes it.
	/// </summary>
	public 	float		reducedHP;
	public 	float		maxHP = 100f;
	public 	bool		beginFight;
	/// <summary>
	/// Bar units per HP point, so 100 HP is 1100 wide on x.
	/// </summary>
	private float		length = 11f;
	private bool		start;
	private Vector3		maxScale = new Vector3(1,1,1);
	private Vector3		initScale = new Vector3(1,1,1);
	private float		offsetX = 8.04f;
	private float		offsetY = 4.34f;
	private float 		offsetZ = 1.0f;
	public  GameObject	bossHPFrame;
	public	GameObject 	bossGO;
	public 	bool 		once = true;
	private float		frameX = -2.9f;
	private float 		frameY = -0.1f;


	// Use this for initialization
	void Awake () 
	{
		playerGO 	= GameObject.FindGameObjectWithTag("Player");
		if(playerGO)
		{
			playerScript = playerGO.GetComponent<PlayerBehaviour>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(cam == null)
		{
			// The HUD camera is looked up every frame until found, and it must exist by the time
			// beginFight is set.
			cam = GameObject.FindGameObjectWithTag("HUDCam");
		}
		if(beginFight)
		{
			// once makes the HUD setup run a single time.
			if(once)
			{
				once = false;
				Transform parent 	= cam.transform;
				bossGO 				= Instantiate(bossHPFrame, 
				                          new Vector3(cam.transform.position.x + offsetX + frameX, 
				           							  cam.transform.position.y + offsetY + frameY, 
				                                      cam.transform.position.z + offsetZ),
				                                      Quaternion.identity)
				                                      as GameObject;
				bossGO.transform.parent = parent;
				// Both bars sit at offset (8.04, 4.34, 1) from the camera, and the frame is
				// shifted a further (-2.9, -0.1).
				redHP 				= Instantiate(currentHP_Bar, 
				                          new Vector3(cam.transform.position.x + offsetX, 
				                                      cam.transform.position.y + offsetY, 
				                                      cam.transform.position.z + offsetZ),
				                                      Quaternion.identity)
				                                      as GameObject;
				dummyHP 			= Instantiate(maxHP_Bar, 
				                          new Vector3(cam.transform.position.x + offsetX, 
				                                      cam.transform.position.y + offsetY, 
				                                      cam.transform.position.z + offsetZ),
				                                      Quaternion.identity)
				                                      as GameObject;
				redHP.transform.parent 				= parent;
				dummyHP.transform.parent 			= parent;
				bossGO.transform.parent 			= parent;
				bossGO.transform.localScale 		= new Vector3(1.0f,1.0f,1.0f);

				SpriteRenderer sprRend				= dummyHP.GetComponent<SpriteRenderer>();
				Color clr 							= sprRend.color;
				// The full-length bar is made fully transparent, so it marks the maximum width
				// without being seen.
				clr.a								= 0f;
				sprRend.color						= clr;
				maxScale 							= dummyHP.transform.localScale;
				maxScale.x							= maxHP*length;
				maxScale.y							= 1f;
				maxScale.z							= 1f;
				dummyHP.transform.localScale 		= maxScale;
				currentHP							= 100f;
				reducedHP							= currentHP;
				cam.transform.parent.gameObject.SendMessage("ActivateScor");
				// ScaleHP stays off until InitHP sets start, so damage taken during the fill
				// animation shows only after it ends.
				StartCoroutine("InitHP");
			}

			if(start)
			{
				ScaleHP();
			}

			// Clamps only the shown value to 0..maxHP; reducedHP itself can go below zero.
			if(currentHP <= 0)
			{
				currentHP = 0;
			}

			if(currentHP >= maxHP)
			{
				currentHP = maxHP;
			}
		}
	}


	IEnumerator InitHP()
	{
		int i = 0;
		// Runs 101 steps, i = 0..100, so the last width is 100 × 11 = 1100; each wait lasts at
		// least a frame, so the fill takes about 101 frames.
		while(i < 101)
		{
			initScale 					= redHP.transform.localScale;
			initScale.x					= i*length;
			initScale.y 				= 1f;
			initScale.z 				= 1f;
			redHP.transform.localScale 	= initScale;
			yield return new WaitForSeconds(.001f);
			++i;
		}
		start = true;
		yield return 0;
	}

	public void TakeDamage(float dmg)
	{
		reducedHP -= dmg;
	}

	void ScaleHP()
	{
		if(currentHP > reducedHP)
		{
			// Velocity restarts at zero on each call and smoothTime is six frames, so each call
			// closes about 4.4% of the gap, and Floor then drops at least one whole point. From
			// 100 toward 80 the result is 99.1, floored to 99.
			float MyVelocity= 0.0F;
			float newValue	= Mathf.SmoothDamp(currentHP, reducedHP, ref MyVelocity, Time.deltaTime * 6.0f);
			currentHP 		= Mathf.Floor(newValue);
		}
		theScale 			= redHP.transform.localScale;
		// percent × maxHP × length equals currentHP × length: 50 HP gives a width of 550.
		percent 			= currentHP/maxHP;
		theScale.x 			= percent * maxHP * length;
		redHP.transform.localScale = theScale;
	}
}
