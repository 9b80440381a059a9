using UnityEngine;

public class RockDoodad : MonoBehaviour
{
	// Once set, the rocks remove themselves.
	public bool destroy;

	void Update ()
	{
		if (destroy)
		{
			Destroy (gameObject);
		}
	}
}
