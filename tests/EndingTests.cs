using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;
using Object = UnityEngine.Object;

public class EndingTests : Game
{
	[Fact]
	public void EndWordsShowThenAKeyFadesToTheMainMenu()
	{
		StandIn.Load(Scenes.HowToPlay);
		GameObject top = Scenes.Make("Top Word", null, typeof(SpriteRenderer), typeof(Animation));
		StandIn.Clip(top.animation, 2f);
		GameObject fade = Scenes.Make("End Fade", null, typeof(SpriteRenderer), typeof(Util_GoMain));
		fade.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		fade.GetComponent<Util_GoMain>().levelToGo = Scenes.MainMenu;
		EndSceneWord words = Scenes.Make("End Words", null, typeof(EndSceneWord)).GetComponent<EndSceneWord>();
		words.topWord = top;
		words.fadeGO = fade;
		words.image = StandIn.Prefab(() => Scenes.Make("End Image", null, typeof(SpriteRenderer)));
		Scenes.Fill(words.gameObject);
		StandIn.Run(1.5f);
		Assert.Equal(0, Count("End Image(Clone)"));
		StandIn.Run(1f);
		Assert.Equal(1, Count("End Image(Clone)"));

		Tap(KeyCode.X);
		Assert.DoesNotContain("FADING!", StandIn.Log);
		StandIn.Run(2f);
		Tap(KeyCode.X);
		Assert.Contains("FADING!", StandIn.Log);
		StandIn.Run(2.1f);
		Assert.Equal(1f, fade.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(2, Application.loadedLevel);
		StandIn.Run(1f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EndGameFadesInOverTheCameraAndQuits()
	{
		Play();
		GameObject end = Scenes.Box("The End", null, new Vector3(2, 0.5f, 0), new Vector2(1, 2), true, typeof(SpriteRenderer), typeof(EndGame));
		end.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		Hold(KeyCode.RightArrow, 30);
		Assert.True(end.GetComponent<EndGame>().tbc);
		StandIn.Run(15f);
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
		Hold(KeyCode.RightArrow, 45);
		Assert.Equal("box_open", sprite.sprite.name);
		Assert.Equal(1f, sprite.color.a);
		Hold(KeyCode.RightArrow, 30);
		Assert.Equal("box_closed", sprite.sprite.name);
		Assert.Equal(0f, sprite.color.a);
	}
}
