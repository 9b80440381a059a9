/*
 * Covers small utilities: the project's own Assert.TestAssert, particle cleanup and sorting
 * layers, and menu buttons that swap sprites on keyboard or mouse input.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;

public class HelperTests : Game
{
	[Fact]
	public void TestAssertLogsAndBreaksOnlyOnAFalseComparison()
	{
		// global:: reaches the project's Assert class, which the using alias hides behind
		// Xunit.Assert. A false check logs a warning and then an error with the same message and
		// counts one break.
		global::Assert.TestAssert(true, "fine");
		Assert.Empty(StandIn.Log);
		global::Assert.TestAssert(false, "broken");
		Assert.Equal(new[] { "Warning: broken", "Error: broken" }, StandIn.Log);
		Assert.Equal(1, StandIn.Breaks);
	}

	[Fact]
	public void SpentParticlesGoAndTakeTheirSortingLayer()
	{
		Play();
		GameObject sparks = Scenes.Make("Sparks", null, typeof(ParticleSystem), typeof(SpriteRenderer), typeof(ParticleDestroy), typeof(Util_PSLayer));
		sparks.GetComponent<Util_PSLayer>().layer = "ForeGround";
		Frames(2);
		Assert.Equal("ForeGround", sparks.renderer.sortingLayerName);
		// ParticleDestroy removes the sparks within 1.1 s, and a new TileSet starts with no
		// prefabs.
		StandIn.Run(1.1f);
		Assert.False(sparks);
		Assert.Empty(new TileSet().prefabs);
	}

	[Fact]
	public void SpriteButtonsSwapSpritesOnMouseEvents()
	{
		StandIn.Load(Scenes.HowToPlay);
		GameObject button = Scenes.Box("Start Sprite", null, new Vector3(-6, -3, 0), new Vector2(2, 1), false, typeof(SpriteRenderer), typeof(btnStart));
		Scenes.Fill(button);
		Frames(1);
		SpriteRenderer sprite = button.GetComponent<SpriteRenderer>();
		// The sprite name tracks the mouse: hoverSpr over the button, clickSpr while it is
		// pressed, hoverSpr again on release, and normalSpr once the mouse moves away.
		StandIn.MoveMouse(Scenes.ScreenPoint(new Vector3(-6, -3, 0)));
		Frames(1);
		Assert.Equal("hoverSpr", sprite.sprite.name);
		StandIn.Press(KeyCode.Mouse0);
		Frames(1);
		Assert.Equal("clickSpr", sprite.sprite.name);
		StandIn.Release(KeyCode.Mouse0);
		Frames(1);
		Assert.Equal("hoverSpr", sprite.sprite.name);
		StandIn.MoveMouse(Scenes.ScreenPoint(new Vector3(6, -3, 0)));
		Frames(1);
		Assert.Equal("normalSpr", sprite.sprite.name);

		// A tutorial button with the keyboard's focus takes Return and opens how to play.
		Play();
		GameObject tutorial = Scenes.Make("Tutorial Button", null, typeof(SpriteRenderer), typeof(btnTutorial));
		tutorial.GetComponent<btnTutorial>().focus = true;
		Scenes.Fill(tutorial);
		Frames(2);
		// Return on a focused tutorial button loads scene 2.
		Tap(KeyCode.Return);
		Frames(1);
		Assert.Equal(2, Application.loadedLevel);
	}
}
