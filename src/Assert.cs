/*
 * On a false condition, logs the message as a warning, pauses the editor, then logs it again as an
 * error.
 */
using UnityEngine;

public class Assert : MonoBehaviour {

	//For Debugging
	public static void TestAssert(bool comparison, string message)
	{
		if (!comparison)
		{
			Debug.LogWarning(message);
			Debug.Break ();
			Throw (message);
		}
	}

	public static void Throw(string message)
	{
		Debug.LogError (message);
	}

}
