using UnityEngine;

/// <summary>
/// Plays sound effects on their own sources while SFX is on.
/// </summary>
public static class MusicPlayer
{
	public static bool isSFXOn = true;

	/// <summary>
	/// Callers may call this every frame: a clip already playing on the source is left to run.
	/// While SFX is off nothing plays.
	/// </summary>
	public static void PlayClip (AudioSource source, AudioClip clip)
	{
		if (isSFXOn && !(source.clip == clip && source.isPlaying))
		{
			source.clip = clip;
			source.Play ();
		}
	}
}
