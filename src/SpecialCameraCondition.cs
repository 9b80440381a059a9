/*
 * Each frame copies its expandCameraRange flag into the static PlayerCamera.expandCameraRange; the
 * player entering its trigger clears the flag, which returns the camera to its plain bounds.
 */
using UnityEngine;

public class SpecialCameraCondition : MonoBehaviour
{
	
	//integrate with camera

	public bool expandCameraRange = true;
	
	void Start ()
	{
	}

	void Update ()
	{
		if (expandCameraRange)
		{
			PlayerCamera.expandCameraRange = true;
		}
		else
		{
			PlayerCamera.expandCameraRange = false;
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			expandCameraRange = false;
			// camera is the Camera on this object, if it has one; only then is that object's event
			// mode cleared.
			if (camera)
			{
				camera.GetComponent<PlayerCamera>().eventMode = false;
			}
		}
	}
}
