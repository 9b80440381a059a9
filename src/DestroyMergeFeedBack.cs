using UnityEngine;

/// <summary>
/// Lives only while MergeBehavior.triggerMerge is true; it is destroyed the first frame it is
/// false.
/// </summary>
public class DestroyMergeFeedBack : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if(MergeBehavior.triggerMerge == false)
		{
			Destroy(gameObject);
		}
	}
}
