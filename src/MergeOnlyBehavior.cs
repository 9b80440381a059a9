/*
 * Follows the static MergeBehavior.triggerMerge each frame. When it is true, the sprite is drawn
 * at full white with the collider enabled. When it is false, the sprite is dimmed and the collider
 * is disabled, so the player passes through it.
 */
using UnityEngine;

public class MergeOnlyBehavior : MonoBehaviour 
{
	public GameObject player;
	private Vector3 defaultPos;		

	private Color hiddenColor;
	private Color shownColor;
	private Color colorSpeed;

	private bool internalTriggerMerge;

	void Start () 
	{
		player = GameObject.Find ("Player");

		// 0.3 on every channel darkens the sprite and makes it mostly transparent.
		hiddenColor.r = 0.3f;
		hiddenColor.g = 0.3f;
		hiddenColor.b = 0.3f;
		hiddenColor.a = 0.3f;

		shownColor.r = 1f;
		shownColor.g = 1f;
		shownColor.b = 1f;
		shownColor.a = 1f;

		colorSpeed.r = 0.1f;
		colorSpeed.g = 0.1f;
		colorSpeed.b = 0.1f;
		colorSpeed.a = 0.1f;

		defaultPos = transform.position;

		internalTriggerMerge = MergeBehavior.triggerMerge;
	}

	void Update () 
	{
		defaultPos = transform.position;

		internalTriggerMerge = MergeBehavior.triggerMerge;

		if (internalTriggerMerge) {
			this.GetComponent<SpriteRenderer> ().color = shownColor;
			this.transform.position = defaultPos;
			this.collider2D.enabled = true;
		} else {
			this.GetComponent<SpriteRenderer> ().color = hiddenColor;
			this.transform.position = defaultPos;
			this.collider2D.enabled = false;
		}
	}
}
