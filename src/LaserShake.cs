using UnityEngine;

/// <summary>
/// Shakes the object around its rest position for shake seconds.
/// </summary>
public class LaserShake : MonoBehaviour
{
	public float shake;
	public float shakeAmount;

	private Vector3 restPosition;

	void Start ()
	{
		restPosition = transform.localPosition;
	}

	void Update ()
	{
		if (shake > 0)
		{
			Vector2 offset = Random.insideUnitCircle * shakeAmount;
			transform.localPosition = new Vector3 (restPosition.x + offset.x, restPosition.y + offset.y, restPosition.z);
			shake -= Time.deltaTime;
		}
		else
		{
			transform.localPosition = restPosition;
		}
	}
}
