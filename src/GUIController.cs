/*
 * Builds the health bar, HUD and level indicator under the scene's GUI object, then shows player
 * health as the bar's x scale. Update only pins the scale to 0 or 1 at the health limits, while
 * changes in between come from the ModifyHPscale calls.
 */
using UnityEngine;

public class GUIController : MonoBehaviour 
{
	//hp bar prefab, its instance, and the bar being scaled
	public GameObject hp;
	private GameObject hpObj;
	public GameObject hpBar;
	
	//GUI style
	public GUIStyle myStyle;
	
	private GameObject GUIparent;
	
	public GameObject hud;
	private GameObject hudObj;
	
	private PlayerStatus playerStat;
	
	public GameObject levelIndicator;
	private GameObject lvlIndi;
	
	// Use this for initialization
	void Start () 
	{
		GUIparent = GameObject.Find("GUI");
		
		playerStat = GameObject.Find("Player").GetComponent<PlayerStatus>();
		
		
		//hpObj to make gameobject, used as the hp bar
		hpObj = Instantiate(hp,new Vector3(-8.4f,4.55f,0), Quaternion.identity) as GameObject;
		hpObj.transform.parent = GUIparent.transform;
		
		hudObj = Instantiate(hud,new Vector3(-7.6f,5.4f,-7f),Quaternion.identity) as GameObject;
		hudObj.transform.parent = GUIparent.transform;
		// The field now points at the spawned bar, so scaling acts on the scene object rather than
		// the prefab.
		hpBar = hpObj;
		
		lvlIndi = Instantiate(levelIndicator,new Vector3(-7.5f,5.3f,-6),Quaternion.identity) as GameObject;
		lvlIndi.transform.parent = GUIparent.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 slider = hpBar.transform.localScale;
		
		if(playerStat.currentHealth <= 0)
			slider.x = 0;
		else if(playerStat.currentHealth >= 100)
			slider.x = 1;
			
		hpBar.transform.localScale = slider;
	}
	
	/// <summary>
	/// Mode 0 adds addHP/100 to the scale and mode 1 subtracts reduceHP/100, so reduceHP 25 takes
	/// 1.0 to 0.75; other values change nothing.
	/// </summary>
	public void ModifyHPscale(int hpModifier)
	{
		Vector3 slider = hpBar.transform.localScale;
		
		//To add HP
		if(hpModifier == 0)
		    slider.x += playerStat.addHP/100f;
		
		else if(hpModifier == 1)
			slider.x -= playerStat.reduceHP/100f;
		
		hpBar.transform.localScale = slider;
	}
	
	public void ModifyHPscale2(float hpModifier)
	{
		Vector3 iCantThinkOfAnythingSoICalledItSlider = hpBar.transform.localScale;
		iCantThinkOfAnythingSoICalledItSlider.x -= hpModifier/100f;
		hpBar.transform.localScale = iCantThinkOfAnythingSoICalledItSlider;
	}
}
