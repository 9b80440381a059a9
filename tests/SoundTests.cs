/*
 * Checks the music and sound-effect helpers across scene loads and over time. A single
 * Util_AudioManager jukebox must survive the load from the menu into gameplay, switch between
 * level, boss and cinematic themes, and stop on request. One-shot effects must destroy themselves
 * and stay silent while effects are off. MusicPlayer.PlayClip must not restart a clip that is
 * already playing.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;
using Object = UnityEngine.Object;

public class SoundTests : Game
{
	[Fact]
	public void OneJukeboxPlaysAcrossScenesWithLevelAndBossMusic()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		Util_AudioManager jukebox = Util_AudioManager.jukebox;
		// This is the default string of an AudioClip, its name followed by the type in
		// parentheses.
		Assert.Equal("BGM_MainMenu (UnityEngine.AudioClip)", jukebox.CheckCurrentClip());
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Frames(2);
		Assert.Equal(jukebox, Util_AudioManager.jukebox);
		// The same jukebox instance and a single controller remain after the menu choice, so no
		// duplicate is created.
		Assert.Equal(1, Count("_AudioController"));
		Assert.True(jukebox.audio.isPlaying);

		StandIn.Load(Scenes.Gameplay);
		Frames(2);
		Assert.Equal(jukebox, Util_AudioManager.jukebox);
		Assert.Contains("BGM_NormalLevel", jukebox.CheckCurrentClip());
		Util_BGMCaller boss = Scenes.Make("Boss Music", null, typeof(Util_BGMCaller)).GetComponent<Util_BGMCaller>();
		// A caller set to bossLevel switches the jukebox from the level theme to the boss theme
		// within two frames.
		boss.bossLevel = true;
		Frames(2);
		Assert.Contains("BGM_BossLevel", jukebox.CheckCurrentClip());
		jukebox.StopBGM();
		Assert.Null(jukebox.CheckCurrentClip());
		Assert.False(jukebox.audio.isPlaying);
	}

	[Fact]
	public void OneShotsPlayOnceAndGoAndNothingPlaysWhileEffectsAreOff()
	{
		Play();
		GameObject jump = Scenes.Sound<JumpSFX>("Jump");
		GameObject first = (GameObject)Object.Instantiate(jump);
		Frames(2);
		Assert.True(first.audio.isPlaying);
		StandIn.Run(0.6f);
		// A jump effect still plays after two frames and has destroyed itself after 0.6 seconds;
		// with effects off, a new one is destroyed without playing.
		Assert.False(first);

		MusicPlayer.isSFXOn = false;
		GameObject second = (GameObject)Object.Instantiate(jump);
		Frames(2);
		Assert.False(second);
	}

	[Fact]
	public void PlayClipLeavesAClipAlreadyPlayingToRun()
	{
		Play();
		AudioSource source = Scenes.Make("Source", null, typeof(AudioSource)).audio;
		AudioClip clip = StandIn.Clip("Step", 1f);
		MusicPlayer.PlayClip(source, clip);
		StandIn.Run(0.6f);
		MusicPlayer.PlayClip(source, clip);
		StandIn.Run(0.5f);
		// The clip is 1 second long: the second call at 0.6 s leaves it running, so it has ended
		// by 1.1 s instead of playing on until 1.6 s.
		Assert.False(source.isPlaying);

		MusicPlayer.PlayClip(source, clip);
		Assert.True(source.isPlaying);
		MusicPlayer.PlayClip(source, StandIn.Clip("Other", 1f));
		// A different clip is not left running but replaces the current one.
		Assert.Equal("Other", source.clip.name);
	}

	[Fact]
	public void TheCinematicSwitchesThemesOnTimeAndEffectsFollowTheJukeboxVolume()
	{
		StandIn.Load(Scenes.Cinematic);
		Frames(2);
		Util_AudioManager jukebox = Util_AudioManager.jukebox;
		Assert.Contains("BGM_MainMenu", jukebox.CheckCurrentClip());
		jukebox.audio.volume = 0.5f;
		Frames(1);
		AudioSource effects = Find("SFX Player").audio;
		// The effects source follows the jukebox volume one frame after the volume changes.
		Assert.Equal(0.5f, effects.volume);
		Assert.False(effects.isPlaying);
		StandIn.Run(1f);
		Assert.True(effects.isPlaying);
		Assert.Null(effects.clip);
		StandIn.Run(0.55f);
		Assert.False(effects.isPlaying);
		StandIn.Run(6.75f);
		// The timings add up: the effect starts at 1 s and stops by 1.55 s, the menu theme still
		// plays at 8.3 s, the level theme at 8.5 s and the short cinematic theme at 17.6 s.
		Assert.Contains("BGM_MainMenu", jukebox.CheckCurrentClip());
		StandIn.Run(0.2f);
		Assert.Contains("BGM_NormalLevel", jukebox.CheckCurrentClip());
		StandIn.Run(9.1f);
		Assert.Contains("BGM_CineShort", jukebox.CheckCurrentClip());
		NoErrors();
	}
}
