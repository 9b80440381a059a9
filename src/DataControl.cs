using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Saves and loads the player's progress. The first instance is kept across scenes and later
/// copies are removed.
/// </summary>
public class DataControl : MonoBehaviour
{
	public static DataControl dataControl;

	// Saved level, 0 when nothing is saved.
	public int level;

	void Awake ()
	{
		if (dataControl == null)
		{
			DontDestroyOnLoad (gameObject);
			dataControl = this;
		}
		else if (dataControl != this)
		{
			Destroy (gameObject);
		}
	}

	public void SaveData (int level)
	{
		this.level = level;
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/playerInfo.dat");
		PlayerData data = new PlayerData ();
		data.savedLevel = level;
		bf.Serialize (file, data);
		file.Close ();
	}

	public void LoadData ()
	{
		if (File.Exists (Application.persistentDataPath + "/playerInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Open (Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
			PlayerData data = (PlayerData)bf.Deserialize (file);
			file.Close ();
			level = data.savedLevel;
		}
	}

	public void ClearData ()
	{
		File.Delete (Application.persistentDataPath + "/playerInfo.dat");
		level = 0;
	}
}
