using UnityEngine;

/// <summary>
/// The level being played; LevelController loads it as "R_Levels/Level N" and advances it.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	public int iCurrentLevel = 1;
}
