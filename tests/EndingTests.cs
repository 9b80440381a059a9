/*
 * Drives the game's closing sequences through the shared Game base and its StandIn and Scenes
 * helpers. The checks are scene indices, spawned clones, sprite alphas and log lines, each read
 * after a set number of frames or seconds. The three paths are the main menu's Start through scene
 * 3's cinematic to scene 4, the walk off level 11 into the ending that quits, and a shot credit
 * followed by a sign's dialog box.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;
using Object = UnityEngine.Object;

public class EndingTests : Game
{
	[Fact]
	public void StartLeadsThroughTheCinematicsWordsAndAKeyFadesOnToTheGameplay()
	{
		StandIn.Load(Scenes.MainMenu);
		Frames(2);
		Tap(KeyCode.Return);
		Assert.Equal(3, Application.loadedLevel);
		// The image must still be absent at 2.5 s and present by 3.5 s, so its spawn time lies
		// between the two.
		StandIn.Run(2.5f);
		Assert.Equal(0, Count("Image(Clone)"));
		StandIn.Run(1f);
		Assert.Equal(1, Count("Image(Clone)"));
		Assert.Equal(1, Count("Words(Clone)"));

		// An X pressed as soon as the words show does not start the fade; only the one pressed a
		// second later logs "FADING!".
		Tap(KeyCode.X);
		Assert.DoesNotContain("FADING!", StandIn.Log);
		StandIn.Run(1f);
		Tap(KeyCode.X);
		Assert.Contains("FADING!", StandIn.Log);
		// After 2.1 s the fade is fully opaque while scene 3 is still loaded; scene 4 comes within
		// the following second.
		StandIn.Run(2.1f);
		Assert.Equal(1f, Find("Fade").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(3, Application.loadedLevel);
		StandIn.Run(1f);
		Assert.Equal(4, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void TheLastLevelsEndFadesInOverTheCameraAndQuits()
	{
		Play();
		Find<LevelSelection>("_LevelSelectionController").iCurrentLevel = 11;
		StandIn.Press(KeyCode.RightArrow);
		Until(() => Find("The End") && Find<EndGame>("The End").tbc, 1800);
		StandIn.Release(KeyCode.RightArrow);
		GameObject end = Find("The End");
		Assert.Equal(12, Find<LevelSelection>("_LevelSelectionController").iCurrentLevel);
		Assert.Equal(0f, end.GetComponent<SpriteRenderer>().color.a);
		// At 15.2 s the game has not quit and the end object sits at the camera's x to three
		// decimals; 110 more frames bring the quit and switch off the audio controller's source.
		StandIn.Run(15.2f);
		Assert.False(StandIn.QuitCalled);
		Assert.Equal(Camera.main.transform.position.x, end.transform.position.x, 3);
		Frames(110);
		Assert.True(StandIn.QuitCalled);
		Assert.False(Find("_AudioController").audio.enabled);
	}

	[Fact]
	public void AShotBreaksACreditAndTheDialogBoxOpensAndCloses()
	{
		Play();
		GameObject credit = Scenes.Box("Credit", null, new Vector3(5, 3, 0), new Vector2(1, 1), true, typeof(CreditsHitter));
		Scenes.Fill(credit);
		GameObject bullet = (GameObject)Object.Instantiate(Player.GetComponent<PlayerShootingBehaviour>().bullet, new Vector3(5, 3, 0), Quaternion.identity);
		Frames(2);
		Assert.False(credit);
		Assert.False(bullet);

		GameObject box = Scenes.Make("Dialog", null, typeof(SpriteRenderer), typeof(Animator));
		StandIn.Clip(box.GetComponent<Animator>(), new StandIn.Key(0, "box_closed", 0), new StandIn.Key(0.1f, "box_open", 1));
		SpriteRenderer sprite = box.GetComponent<SpriteRenderer>();
		DialougeBox dialog = Scenes.Box("Sign", null, new Vector3(4, 0.5f, 0), new Vector2(1, 1), true, typeof(DialougeBox)).GetComponent<DialougeBox>();
		dialog.diagBox = box;
		Frames(30);
		Assert.Equal("box_closed", sprite.sprite.name);
		// The sign stands at x 4. After 45 frames of walking right the box shows box_open at alpha
		// 1, and 30 frames further on it is back to box_closed at alpha 0.
		Hold(KeyCode.RightArrow, 45);
		Assert.Equal("box_open", sprite.sprite.name);
		Assert.Equal(1f, sprite.color.a);
		Hold(KeyCode.RightArrow, 30);
		Assert.Equal("box_closed", sprite.sprite.name);
		Assert.Equal(0f, sprite.color.a);
	}
}
