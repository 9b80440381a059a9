/*
 * Drives the menu scenes with keys and the mouse through StandIn: focus movement, scene loading,
 * sound toggles, saving and clearing data, and the cursor that persists between scenes. The save
 * tests go through DataControl's static instance and check playerInfo.dat under the base class's
 * dataPath.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;

public class MenuTests : Game
{
	/// <summary>
	/// Reads the focus flag of the btnGeneric on the named object.
	/// </summary>
	static bool Focused(string button) { return Find<btnGeneric>(button).focus; }

	[Fact]
	public void MainMenuLaysOutButtonsMovesFocusWithWrapAndLoadsTheChosenScene()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		Assert.Equal(-1.6f, Find("Options").transform.position.y, 3);
		Assert.True(Focused("Start"));

		// Up from Start wraps to Quit and Down from Quit wraps back to Start, so the order runs
		// from Start through Tutorial to Quit.
		Tap(KeyCode.UpArrow);
		Assert.True(Focused("Quit"));
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.DownArrow);
		Assert.True(Focused("Tutorial"));
		Assert.False(Focused("Start"));

		Tap(KeyCode.UpArrow);
		Tap(KeyCode.Return);
		Assert.Equal(3, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void QuitButtonQuits()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.Return);
		Assert.True(StandIn.QuitCalled);
	}

	[Fact]
	public void DummyMouseHoverTakesFocusAndAClickFadesToTheButtonsScene()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		StandIn.MoveMouse(Scenes.ScreenPoint(Find("Tutorial").transform.position));
		Frames(3);
		Assert.True(Find<btnGeneric>("Tutorial").useMouse);
		Assert.True(Focused("Tutorial"));
		Assert.Equal(btnGeneric.State.Hover, Find<btnGeneric>("Tutorial").state);

		StandIn.Press(KeyCode.Mouse0);
		Frames(3);
		StandIn.Release(KeyCode.Mouse0);
		// After the click the scene still reads 0 at 30 frames and becomes 2 only within the next
		// 90.
		Frames(30);
		Assert.Equal(0, Application.loadedLevel);
		Frames(90);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SoundTogglesMuteTheJukeboxAndSoundEffectsOnceAPressAndSwapIcons()
	{
		StandIn.Load(Scenes.Options);
		GameObject ambient = Scenes.Make("Ambient", null, typeof(AudioSource), typeof(ToggleAmbient));
		Frames(2);
		// The first button mutes the jukebox, switches the BGM icon to off and sets the ambient
		// source's volume to 0; the second button does the same for sound effects.
		Tap(KeyCode.Return);
		Frames(10);
		Assert.True(Util_AudioManager.jukebox.mute);
		Assert.Equal("off", Find<SpriteRenderer>("BGM Icon").sprite.name);
		Assert.Equal(0f, ambient.audio.volume);

		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Frames(10);
		Assert.False(MusicPlayer.isSFXOn);
		Assert.Equal("off", Find<SpriteRenderer>("SFX Icon").sprite.name);

		Tap(KeyCode.Return);
		Assert.True(MusicPlayer.isSFXOn);
		Find<btnGeneric>("SFX Button").Toggle();
		Assert.False(Find<ToggleSound>("SFX Icon").muteSFX);

		// With no jukebox, a new icon still starts from the sound effects being on.
		Object.Destroy(Util_AudioManager.jukebox.gameObject);
		Util_AudioManager.jukebox = null;
		Frames(1);
		Scenes.Fill(Scenes.Make("SFX Icon 2", null, typeof(SpriteRenderer), typeof(ToggleSound)));
		Frames(2);
		Assert.True(MusicPlayer.isSFXOn);
		NoErrors();
	}

	[Fact]
	public void SavedLevelIsReadBackInANewRunAndIndicatorsFollowIt()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		DataControl.dataControl.SaveData(3);

		// After the reload the level reads 0 until LoadData reads the file back, and an indicator
		// with dataValue 3 stays locked until then.
		Scenes.Register(dataPath);
		StandIn.Load(Scenes.MainMenu);
		Assert.Equal(0, DataControl.dataControl.level);
		GameObject indicator = Scenes.Make("Level 4 Indicator", null);
		IndicatorChange change = indicator.AddComponent<IndicatorChange>();
		change.unlocked = Scenes.Make("Unlocked", indicator);
		change.locked = Scenes.Make("Locked", indicator);
		change.dataValue = 3;
		Frames(2);
		Assert.False(change.unlocked.activeSelf);

		DataControl.dataControl.LoadData();
		Frames(1);
		Assert.Equal(3, DataControl.dataControl.level);
		Assert.True(change.unlocked.activeSelf);
		Assert.False(change.locked.activeSelf);
	}

	[Fact]
	public void ClearDataButtonShowsItsSignEmptiesTheSaveAndWaitsOutItsCooldown()
	{
		StandIn.Load(Scenes.Options);
		Frames(2);
		DataControl.dataControl.SaveData(2);
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.DownArrow);
		// The clear button deletes playerInfo.dat and resets the level to 0 at once. A second
		// press straight after is ignored, one 1.2 s later works, and the sign is gone within 6 s.
		Tap(KeyCode.Return);
		Assert.Equal(0, DataControl.dataControl.level);
		Assert.False(File.Exists(Path.Combine(dataPath, "playerInfo.dat")));
		Assert.Equal(1, Count("Clear Sign(Clone)"));

		DataControl.dataControl.SaveData(2);
		Tap(KeyCode.Return);
		Assert.Equal(2, DataControl.dataControl.level);
		StandIn.Run(1.2f);
		Tap(KeyCode.Return);
		Assert.Equal(0, DataControl.dataControl.level);
		StandIn.Run(6f);
		Assert.Equal(0, Count("Clear Sign(Clone)"));
	}

	[Fact]
	public void ClearDataConfirmationTakesKeysWrapsFocusAndSendsTheChosenMessage()
	{
		StandIn.Load(Scenes.Options);
		Frames(2);
		DataControl.dataControl.SaveData(5);
		Find("Main Controller").SendMessage("ClearData");
		Frames(2);
		Assert.False(Find("Options Menu"));
		ButtonHandler no = Find<ButtonHandler>("No(Clone)"), yes = Find<ButtonHandler>("Yes(Clone)");

		// Up focuses Yes and hides the cursor. Two more Ups land back on Yes, so focus wraps over
		// the two buttons.
		Tap(KeyCode.UpArrow);
		Assert.Equal("spr_Focused", yes.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("spr_Idle", no.GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Screen.showCursor);
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.UpArrow);
		Assert.Equal("spr_Focused", yes.GetComponent<SpriteRenderer>().sprite.name);

		// Moving the mouse shows the cursor again and drops the keyboard focus from Yes.
		StandIn.MoveMouse(new Vector3(10, 10, 0));
		Frames(1);
		Assert.True(Screen.showCursor);
		Assert.Equal("spr_Idle", yes.GetComponent<SpriteRenderer>().sprite.name);

		// Choosing No keeps the saved level 5 and brings the options menu back. Choosing Yes with
		// the mouse below clears it to 0.
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Frames(2);
		Assert.Equal("spr_Triggered", no.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(5, DataControl.dataControl.level);
		Assert.True(Find("Options Menu"));
		Assert.False(Find("Clear Data Menu"));

		Find("Main Controller").SendMessage("ClearData");
		Frames(2);
		StandIn.MoveMouse(Scenes.ScreenPoint(yes.transform.position));
		Frames(2);
		Assert.Equal("spr_Focused", yes.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("spr_Idle", no.GetComponent<SpriteRenderer>().sprite.name);
		StandIn.Press(KeyCode.Mouse0);
		Frames(1);
		Assert.Equal(0, DataControl.dataControl.level);
	}

	[Fact]
	public void OneCursorFollowsTheMouseAcrossScenesUntilItIsTurnedOff()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		StandIn.MoveMouse(Scenes.ScreenPoint(new Vector3(1, 1, 0)));
		Frames(1);
		// The cursor sits 0.3 right of and 0.3 below the mouse: (1, 1) gives (1.3, 0.7), and x -2
		// gives -1.7.
		Assert.Equal(1.3f, Find("Cursor").transform.position.x, 3);
		Assert.Equal(0.7f, Find("Cursor").transform.position.y, 3);

		Tap(KeyCode.DownArrow);
		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Frames(3);
		// Exactly one cursor and one trail carry into scene 1. Setting getCursor to false after a
		// reload removes both.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Count("Cursor"));
		Assert.Equal(1, Count("Cursor Trail(Clone)"));

		StandIn.MoveMouse(Scenes.ScreenPoint(new Vector3(-2, 0, 0)));
		Frames(1);
		Assert.Equal(-1.7f, Find("Cursor").transform.position.x, 3);

		Scenes.Register(dataPath);
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		Find<SystemController>("_SystemController").getCursor = false;
		Frames(2);
		Assert.Null(Find("Cursor"));
		Assert.Null(Find("Cursor Trail(Clone)"));
	}
}
