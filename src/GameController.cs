using UnityEngine;

/// <summary>
/// Pause, game over and retry for the gameplay scene. Each screen is shown while its flag holds,
/// and time stands still while one of them is up.
/// </summary>
public class GameController : MonoBehaviour
{
	public bool isPaused, isGameOver, isReset, isRestart, isOnGameOver, isGameOverQuit;
	public GameObject pauseScreen, gameOverScreen, quitScreen;

	private PlayerBehaviour player;
	private bool isRetrying;

	void Start ()
	{
		player = GameObject.Find ("Player").GetComponent<PlayerBehaviour> ();
	}

	void Update ()
	{
		if (isRetrying && !isReset)
		{
			// LevelController has rebuilt the level and PlayerStatus refilled health, so the player
			// comes back to life on the frame after.
			isRetrying = false;
			isGameOver = false;
			isOnGameOver = false;
			player.state = PlayerBehaviour.State.Idle;
			player.restrictMovement = false;
			player.isDead = false;
			player.ResetAnim ();
			Camera.main.GetComponent<PlayerCamera> ().RestartPlayerCamera ();
		}
		else if (isOnGameOver && !isRetrying)
		{
			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.Space))
			{
				isReset = true;
				isRetrying = true;
			}
			else if (Input.GetKeyDown (KeyCode.Escape))
			{
				isGameOverQuit = true;
				isOnGameOver = false;
			}
		}
		else if (!isGameOver)
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				isPaused = !isPaused;
			}
			if (isPaused && Input.GetKeyDown (KeyCode.R))
			{
				isRestart = true;
			}
			// A death after a checkpoint was touched belongs to CheckPointController.
			if (player.state == PlayerBehaviour.State.Dying && !CheckPointController.triggerStartPoint)
			{
				isGameOver = true;
				isOnGameOver = true;
			}
		}

		if (pauseScreen) { pauseScreen.SetActive (isPaused); }
		if (gameOverScreen) { gameOverScreen.SetActive (isOnGameOver); }
		if (quitScreen) { quitScreen.SetActive (isGameOverQuit); }
		Time.timeScale = (isPaused || isOnGameOver || isGameOverQuit) ? 0f : 1f;
	}
}
