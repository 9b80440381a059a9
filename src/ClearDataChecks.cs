/*
 * Answers to a clear-data prompt: both return the main menu to options; FunctionTwo first erases
 * data through DataControl.
 */
using UnityEngine;

public class ClearDataChecks : MonoBehaviour 
{
	MainMenuController mainCtrl;

	void Start () 
	{
		mainCtrl = GameObject.Find ("Main Controller").GetComponent<MainMenuController> ();
	}
	
	private void FunctionOne ()
	{
		mainCtrl.isOption = true;
		mainCtrl.isClearData = false;
	}
	
	private void FunctionTwo ()
	{
		DataControl.dataControl.ClearData();
		mainCtrl.isOption = true;
		mainCtrl.isClearData = false;
	}
}
