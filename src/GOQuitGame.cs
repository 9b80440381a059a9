/*
 * Answers to a game-over quit prompt: FunctionOne returns to the game-over state, FunctionTwo
 * restores normal time and loads the main menu.
 */
using UnityEngine;

public class GOQuitGame : MonoBehaviour 
{
	GameController gameCtrl;

	void Start () 
	{
		gameCtrl = GameObject.Find ("_GameController").GetComponent<GameController> ();
	}
		
	private void FunctionOne (){
		gameCtrl.isOnGameOver = true;
		gameCtrl.isGameOverQuit = false;
	}
	
	private void FunctionTwo (){
		Time.timeScale = 1;
		Application.LoadLevel("Robin's Main Menu");
	}
}
