/*
 * Follows the move between levels. Reaching the end point saves progress and fades the loading
 * cover in; once it is opaque the next level replaces the old one and the cover fades back out. A
 * second test checks which background each level range gets.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;

public class LevelFlowTests : Game
{
	[Fact]
	public void ReachingTheEndPointSavesAndLoadsTheNextLevelBehindTheLoadingScreen()
	{
		Play();
		LoadingScreen loading = GameObject.FindGameObjectWithTag("Loading").GetComponent<LoadingScreen>();
		Assert.False(loading.enabled);
		Assert.True(PlayerCamera.isToPlayer);

		StandIn.Press(KeyCode.RightArrow);
		Frames(240);
		StandIn.Release(KeyCode.RightArrow);
		Frames(30);
		Assert.Equal(1, DataControl.dataControl.level);
		Assert.Equal(PlayerBehaviour.State.Idle, Find<PlayerBehaviour>("Player").state);
		// Mid-fade the cover's alpha lies between 0.1 and 0.9. The level index has become 2 two
		// frames after the alpha reaches 1.
		Assert.True(loading.isLoading);
		Assert.False(PlayerCamera.isToPlayer);
		SpriteRenderer cover = loading.GetComponent<SpriteRenderer>();
		Assert.InRange(cover.color.a, 0.1f, 0.9f);

		Until(() => cover.color.a == 1f, 60);
		Frames(2);
		Assert.Equal(2, Find<LevelSelection>("_LevelSelectionController").iCurrentLevel);
		Assert.False(Find<LevelController>("_LevelController").isAtEnd);
		Frames(30);
		Assert.InRange(cover.color.a, 0.1f, 0.9f);
		Assert.False(loading.isWaiting);

		Frames(80);
		Assert.Equal(2, Find<LevelSelection>("_LevelSelectionController").iCurrentLevel);
		Assert.NotNull(Find("Level 2(Clone)"));
		Assert.Null(Find("Level 1(Clone)"));
		Assert.False(loading.enabled);
		Assert.Equal(0f, Find("Player").transform.position.x, 1);

		// The end of the last level loads no level after it.
		Find<LevelSelection>("_LevelSelectionController").iCurrentLevel = 12;
		Hold(KeyCode.RightArrow, 360);
		Until(() => cover.color.a == 1f, 120);
		Frames(2);
		Assert.Equal(12, Find<LevelSelection>("_LevelSelectionController").iCurrentLevel);
		NoErrors();
	}

	[Fact]
	public void TheBackgroundFollowsTheLevelRange()
	{
		Play();
		// The background follows iCurrentLevel within 2 frames: Abandon City at levels 1 and 3, On
		// The Way To Corp at 5, and Mini Boss at x scale 1.5 at 9.
		Assert.Equal(1, Count("Abandon City(Clone)"));
		LevelSelection selection = Find<LevelSelection>("_LevelSelectionController");
		selection.iCurrentLevel = 5;
		Frames(2);
		Assert.Equal(0, Count("Abandon City(Clone)"));
		Assert.Equal(1, Count("On The Way To Corp(Clone)"));
		selection.iCurrentLevel = 9;
		Frames(2);
		Assert.Equal(1.5f, Find("Mini Boss(Clone)").transform.localScale.x);
		Assert.Equal(0, Count("On The Way To Corp(Clone)"));
		selection.iCurrentLevel = 3;
		Frames(2);
		Assert.Equal(1, Count("Abandon City(Clone)"));
		Assert.Equal(0, Count("Mini Boss(Clone)"));
	}
}
