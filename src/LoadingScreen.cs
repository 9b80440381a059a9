using UnityEngine;

/// <summary>
/// Covers the view, waits while LevelController swaps the level behind it, then uncovers and
/// hands the camera back to the player. Enabled at scene start and at each level end.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public bool isLoading, isWaiting;

	private SpriteRenderer sprRend;
	private LevelController levelCtrl;
	private bool isCovered;
	// Alpha per second, so each way takes about a second.
	private float fadeSpeed = 1f;

	void Start ()
	{
		sprRend = GetComponent<SpriteRenderer> ();
		levelCtrl = GameObject.Find ("_LevelController").GetComponent<LevelController> ();
	}

	void Update ()
	{
		Color temp = sprRend.color;
		if (!isCovered)
		{
			isLoading = true;
			temp.a = Mathf.Clamp01 (temp.a + Time.deltaTime * fadeSpeed);
			isCovered = temp.a >= 1f;
		}
		else if (levelCtrl.isAtEnd)
		{
			isWaiting = true;
		}
		else
		{
			isWaiting = false;
			temp.a = Mathf.Clamp01 (temp.a - Time.deltaTime * fadeSpeed);
			if (temp.a <= 0f)
			{
				isLoading = false;
				isCovered = false;
				PlayerCamera.isToPlayer = true;
				enabled = false;
			}
		}
		sprRend.color = temp;
	}
}
