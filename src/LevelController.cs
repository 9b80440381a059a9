/*
 * Loads level prefabs from Resources by the number held in LevelSelection, swaps the backdrop as
 * that number crosses ranges, and reacts each frame to flags on GameController. Update runs in a
 * fixed order: background check, then reset (reload the same level and reposition the player),
 * then restart (reload the whole scene), then advancing to the next level once the player has
 * reached the end and the loading screen is waiting. Level number changes are written back into
 * LevelSelection, so they persist there.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class LevelController : MonoBehaviour
{
	private GameObject currentLevel;
	public bool isAtEnd;
	LoadingScreen loadScreen;

	public GameObject player;
	private GameObject startPoint;

	/// <summary>
	/// Highest level number; set to 12 in Start, so levels run up to "Level 12".
	/// </summary>
	private int maxLevel;

	public GameObject abandonCity, onTheWayToCorp, miniBoss;
	private GameObject currentBG;
	GameController gameCtrl;

	/// <summary>
	/// Mark which backdrop is shown, one true at a time; ChangeBackground rebuilds only when the
	/// level's range differs from the marked one.
	/// </summary>
	private bool isAC, isOC, isMB;
	private LevelSelection lvlSelect;

	void Start ()
	{
		maxLevel = 12;
		isAtEnd = false;
		isAC = true;
		isOC = false;
		isMB = false;

		player = GameObject.Find ("Player") as GameObject;
		gameCtrl = GameObject.Find ("_GameController").GetComponent<GameController> ();
		loadScreen = GameObject.FindGameObjectWithTag ("Loading").GetComponent<LoadingScreen> ();
		lvlSelect = GameObject.Find ("_LevelSelectionController").GetComponent<LevelSelection> ();

		// The prefab path is built from the number, e.g. level 3 loads "R_Levels/Level 3".
		currentLevel = Instantiate (Resources.Load ("R_Levels/Level " + lvlSelect.iCurrentLevel.ToString ())) as GameObject;
		currentBG = Instantiate (abandonCity, Vector3.zero, Quaternion.identity) as GameObject;
	}

	void Update ()
	{
		ChangeBackground ();

		// ChangeLevel(true) reloads the current number without incrementing; the flag is cleared
		// so the reset runs once.
		if (gameCtrl.isReset) {
			ChangeLevel (true);
			player.GetComponent<PlayerBehaviour> ().RestartPlayerPosition ();
			gameCtrl.isReset = false;
		}
		if (gameCtrl.isRestart) {
			Application.LoadLevel (Application.loadedLevel);
		}

		// Advances only while the loading screen is waiting, so the swap happens behind it. The
		// bound is checked before the number is incremented, so no level follows the last.
		if (isAtEnd && loadScreen.isWaiting && currentLevel && lvlSelect.iCurrentLevel < maxLevel) {
				Destroy (currentLevel);
				currentLevel = null;
				lvlSelect.iCurrentLevel++;
				currentLevel = Instantiate (Resources.Load ("R_Levels/Level " + lvlSelect.iCurrentLevel.ToString ())) as GameObject;
				// Resets the player's one-shot flag on EndPointChecker for the new level.
				player.GetComponent<EndPointChecker> ()._onceFindStartPoint = false;
			if (!player.GetComponent<PlayerBehaviour>().ReturnFacingDirection()) {
					player.GetComponent<PlayerBehaviour> ().Flip ();
				}
				isAtEnd = false;
			CheckPointController.triggerStartPoint = false;
			PlayerBehaviour.planeSwitching= false;
			player.GetComponent<PlayerBehaviour> ().can_end_level = true;
		}
		Debugging ();

	}

	/// <summary>
	/// With isReset false the number is incremented before loading; the bound uses &lt;= so a reset
	/// still works on level 12.
	/// </summary>
	private void ChangeLevel (bool isReset)
	{
		if (currentLevel && lvlSelect.iCurrentLevel <= maxLevel) {
			Destroy (currentLevel);
			currentLevel = null;
			if (!isReset) {
				lvlSelect.iCurrentLevel++;
			}
			currentLevel = Instantiate (Resources.Load ("R_Levels/Level " + lvlSelect.iCurrentLevel.ToString ())) as GameObject;
			isAtEnd = true;

			CheckPointController.triggerStartPoint = false;
			PlayerBehaviour.planeSwitching = false;

			if (!player.GetComponent<PlayerBehaviour>().ReturnFacingDirection()) {
				player.GetComponent<PlayerBehaviour> ().Flip ();
			}

			PlayerCamera.isToPlayer = true;
		}
	}

	/// <summary>
	/// Only acts in scene index 4 with a backdrop present. Levels 1–4 use abandonCity, 5–8
	/// onTheWayToCorp, 9 and up miniBoss. Going from level 8 to 9, isOC is true, so the old
	/// backdrop is destroyed and miniBoss is created; on level 10 isMB is already true and nothing
	/// changes.
	/// </summary>
	private void ChangeBackground ()
	{
		if (Application.loadedLevel == 4 && currentBG) {
			if (lvlSelect.iCurrentLevel > 4 && lvlSelect.iCurrentLevel <= 8) {
				if ((isAC && currentBG) || (isMB && currentBG)) {
					Destroy (currentBG);
					currentBG = null;
					onTheWayToCorp.transform.localScale = new Vector3 (1f, 1f, 1f);
					currentBG = Instantiate (onTheWayToCorp, Vector3.zero, Quaternion.identity) as GameObject;
					isAC = false;
					isOC = true;
					isMB = false;
				}
			}
				else if (lvlSelect.iCurrentLevel > 8 ) {
					if ((isAC && currentBG) || (isOC && currentBG)) {
					Destroy (currentBG);
					currentBG = null;
					miniBoss.transform.localScale = new Vector3 (1.5f, 1.5f, 1f);
					// The miniBoss backdrop is scaled to 1.5 and raised to y = 9, unlike the
					// others at the origin.
					currentBG = Instantiate (miniBoss, new Vector3 (0f, 9f, 0f), Quaternion.identity) as GameObject;
					isAC = false;
					isOC = false;
					isMB = true;
				}
			}
				else if (lvlSelect.iCurrentLevel <= 4) {
					if ((isOC && currentBG) || (isMB && currentBG)) {
					Destroy (currentBG);
					currentBG = null;
					currentBG = Instantiate (abandonCity, Vector3.zero, Quaternion.identity) as GameObject;
					isAC = true;
					isOC = false;
					isMB = false;
				}	
			}
		}
	}

	/// <summary>
	/// Each frame with a level loaded, copies the position of the object tagged "Start Point" into
	/// PlayerBehaviour.startPoint.
	/// </summary>
	private void Debugging ()
	{
		if (currentLevel) {
			PlayerBehaviour.startPoint = GameObject.FindGameObjectWithTag ("Start Point").transform.position;
			}
		// Key 1 increments the number but instantiates the Level 12 prefab, then moves the player
		// to the stored start point.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			if (currentLevel && lvlSelect.iCurrentLevel < maxLevel) {
				Destroy (currentLevel);
				currentLevel = null;
				lvlSelect.iCurrentLevel++;
				currentLevel = Instantiate (Resources.Load ("R_Levels/Level 12")) as GameObject;
				isAtEnd = false;
				CheckPointController.triggerStartPoint = false;
				player.transform.position = PlayerBehaviour.startPoint;
			}
		} 
	}
}
