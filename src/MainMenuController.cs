using UnityEngine;

/// <summary>
/// Shows the options menu or the clear-data confirmation, each while its flag holds.
/// </summary>
public class MainMenuController : MonoBehaviour
{
	public bool isOption, isClearData;
	public GameObject optionsMenu, clearDataMenu;

	void Update ()
	{
		if (optionsMenu) { optionsMenu.SetActive (isOption); }
		if (clearDataMenu) { clearDataMenu.SetActive (isClearData); }
	}

	/// <summary>
	/// Sent by the options menu's clear-data button: asks for confirmation first.
	/// </summary>
	private void ClearData ()
	{
		isOption = false;
		isClearData = true;
	}
}
