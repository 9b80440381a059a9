/*
 * Serializable container holding one saved level number.
 */
using UnityEngine;
[System.Serializable]
internal class PlayerData
{
	public int savedLevel;
}
