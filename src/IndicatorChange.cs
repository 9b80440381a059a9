/*
 * Each frame shows the unlocked object and hides the locked one once the stored level reaches
 * dataValue, otherwise the reverse.
 */
using UnityEngine;

public class IndicatorChange : MonoBehaviour 
{
	public GameObject unlocked;
	public GameObject locked;
	public int dataValue;
	
	// Update is called once per frame
	void Update () 
	{
		if(DataControl.dataControl.level >= dataValue)
		{
			unlocked.SetActive(true);
			locked.SetActive(false);
		}
		else
		{
			unlocked.SetActive(false);
			locked.SetActive(true);
		}
	}
}
