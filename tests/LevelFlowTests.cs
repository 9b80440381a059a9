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
		Assert.True(loading.isLoading);

		Frames(150);
		Assert.Equal(2, Find<LevelSelection>("_LevelSelectionController").iCurrentLevel);
		Assert.NotNull(Find("Level 2(Clone)"));
		Assert.Null(Find("Level 1(Clone)"));
		Assert.False(loading.enabled);
		Assert.Equal(0f, Find("Player").transform.position.x, 1);
		NoErrors();
	}
}
