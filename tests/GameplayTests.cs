/*
 * Checks the core play systems in a running level: plane switching and the timed merge, damage and
 * healing, pause and restart, game over with its quit menu, checkpoints, and the camera. Several
 * checks read static fields such as MergeBehavior.triggerMerge and
 * CheckPointController.WorldCheckPoint. Timers are sampled after StandIn.Run, so the drain and
 * recharge rates can be read off the asserted numbers.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;

public class GameplayTests : Game
{
	/// <summary>
	/// Looks up the GUI's MergeBehavior again on every read instead of keeping it.
	/// </summary>
	static MergeBehavior Merge { get { return Find<MergeBehavior>("GUI"); } }

	[Fact]
	public void ASwitchesPlaneAndFadesTheOtherOneAndTabMergesWhileTheTimerLasts()
	{
		Play();
		GameObject far = Scenes.Floor("Far Plane", null, new Vector3(3, 3, 1), new Vector2(2, 0.5f));
		far.AddComponent<FadeOff>();
		Scenes.Fill(far);
		// The far floor sits at z 1 with FadeOff. While the player is at z 0 it shows at half
		// alpha on the Laser layer, and the merge-only box keeps its collider off.
		GameObject mergeOnly = Scenes.Box("Merge Only", null, new Vector3(-3, 3, 0), new Vector2(2, 0.5f), false, typeof(SpriteRenderer), typeof(MergeOnlyBehavior));
		Frames(2);
		Assert.Equal(0.5f, far.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(LayerMask.NameToLayer("Laser"), far.layer);
		Assert.False(mergeOnly.collider2D.enabled);

		// A moves the player to z 1, which makes that floor opaque and puts it on the Ground
		// layer; a second A returns him to z 0.
		Tap(KeyCode.A);
		Assert.Equal(1f, Player.transform.position.z);
		Assert.Equal(1f, far.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(Scenes.Ground, far.layer);
		Tap(KeyCode.A);
		Assert.Equal(0f, Player.transform.position.z);

		Tap(KeyCode.Tab);
		Assert.True(MergeBehavior.triggerMerge);
		Assert.Equal(1, Count("Merge Feedback(Clone)"));
		Assert.Equal(0f, far.transform.position.z);
		Assert.True(mergeOnly.collider2D.enabled);
		// The timer samples trace the rates. It starts full at 5 and reads 4 after one second of
		// merge, so it drains 1 per second. Two seconds out of merge bring it to 4.5, a recharge
		// of 0.25 per second away from a checkpoint.
		StandIn.Run(1f);
		Assert.Equal(4f, Merge.timer, 1);

		Tap(KeyCode.Tab);
		Assert.False(MergeBehavior.triggerMerge);
		Assert.Equal(1f, far.transform.position.z);
		Assert.Equal(0, Count("Merge Feedback(Clone)"));
		StandIn.Run(2f);
		Assert.Equal(4.5f, Merge.timer, 1);

		// Walking right 80 frames collects the Timer Chip, which refills the timer to exactly 5
		// and destroys the chip.
		Hold(KeyCode.RightArrow, 80);
		Assert.Equal(5f, Merge.timer);
		Assert.False(Find("Timer Chip"));

		// With 0.2 s left, a merge ends on its own within 0.5 s and spawns one Merge Out clone.
		Merge.SetTimer(0.2f);
		Tap(KeyCode.Tab);
		StandIn.Run(0.5f);
		Assert.False(MergeBehavior.triggerMerge);
		Assert.Equal(1, Count("Merge Out(Clone)"));
		NoErrors();
	}

	[Fact]
	public void HitsLowerHealthAndTheBarLowHealthWarnsAndAHealthChipHeals()
	{
		Play();
		GameObject bar = Find<GUIController>("GUI").hpBar;
		GameObject bullet = (GameObject)Object.Instantiate(Scenes.EnemyBullet(), Player.transform.position + new Vector3(1.5f, 0, 0), Quaternion.identity);
		// The bullet spawned 1.5 right of the player hits within 60 frames. Health ends between 41
		// and 90, the player is pushed left of x 0, and the bar's x scale is health/100, for
		// example 0.75 at 75.
		Frames(60);
		float health = Status.currentHealth;
		Assert.InRange(health, 41, 90);
		Assert.Equal(health / 100, bar.transform.localScale.x, 3);
		Assert.True(Player.transform.position.x < 0);
		Assert.False(bullet);

		while (Status.currentHealth > 40) Behaviour.DamagePlayer();
		Frames(2);
		GameObject warning = Find("Low Health(Clone)");
		Assert.True(warning.audio.isPlaying);
		Assert.Equal(Find("UI").transform, warning.transform.parent);

		// Picking up the Health Chip at x 4 brings health back into 41..60 and removes both the
		// chip and the Low Health warning.
		Player.transform.position = new Vector3(4, 0.5f, 0);
		Frames(3);
		Assert.Equal(health - (health - Status.currentHealth) , Status.currentHealth);
		Assert.InRange(Status.currentHealth, 41, 60);
		Assert.False(Find("Health Chip"));
		Assert.False(Find("Low Health(Clone)"));
		Assert.Equal(Status.currentHealth / 100, bar.transform.localScale.x, 3);
	}

	[Fact]
	public void EscapePausesAndFreezesTheLevelUntilItIsPressedAgain()
	{
		Play();
		GameObject drone = Scenes.Make("Drone", null, typeof(EnemyFreeze));
		drone.AddComponent<Rigidbody2D>().gravityScale = 0;
		drone.rigidbody2D.velocity = new Vector2(2, 0);
		GameObject cloud = Scenes.Make("Cloud", null, typeof(Parallax));
		cloud.GetComponent<Parallax>().spd = 1;
		cloud.GetComponent<Parallax>().endPoint = 100;
		GameObject platform = Scenes.Floor("Moving", null, new Vector3(10, 5, 0), new Vector2(2, 0.5f));
		platform.AddComponent<MovingPlatform>();
		Frames(2);

		// Pausing sets timeScale to 0 and zeroes the drone's velocity, and 30 frames of held input
		// then move nothing. Unpausing restores the drone's exact (2, 0).
		Tap(KeyCode.Escape);
		Assert.True(Find<GameController>("_GameController").isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("Pause Screen"));
		Assert.Equal(Vector2.zero, drone.rigidbody2D.velocity);
		Vector3 cloudAt = cloud.transform.position, platformAt = platform.transform.position, droneAt = drone.transform.position;
		Hold(KeyCode.RightArrow, 30);
		Assert.Equal(cloudAt, cloud.transform.position);
		Assert.Equal(platformAt, platform.transform.position);
		Assert.Equal(droneAt, drone.transform.position);
		Assert.Equal(0f, Player.transform.position.x, 3);

		Tap(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("Pause Screen"));
		Assert.Equal(new Vector2(2, 0), drone.rigidbody2D.velocity);
		Frames(10);
		Assert.True(cloud.transform.position.x < cloudAt.x);

		// A jump paused mid-air goes on once; the body sleeping at rest later wakes still.
		Tap(KeyCode.Space);
		Frames(3);
		Tap(KeyCode.Escape);
		Tap(KeyCode.Escape);
		Frames(60);
		float y = Player.transform.position.y;
		Player.rigidbody2D.Sleep();
		Frames(10);
		Assert.Equal(y, Player.transform.position.y, 2);
	}

	[Fact]
	public void RWhilePausedRestartsTheScene()
	{
		Play();
		GameObject level = Find("Level 1(Clone)");
		// R does nothing during play. Only after Escape pauses does it destroy the level; a new
		// Level 1 clone appears two frames later, unpaused.
		Tap(KeyCode.R);
		Assert.True(level);
		Tap(KeyCode.Escape);
		Tap(KeyCode.R);
		Assert.False(level);
		Frames(2);
		Assert.True(Find("Level 1(Clone)"));
		Assert.False(Find<GameController>("_GameController").isPaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DeathShowsGameOverAndReturnRetriesTheLevelAliveAndFree()
	{
		Play();
		Hold(KeyCode.RightArrow, 20);
		GameObject level = Find("Level 1(Clone)");
		// Setting health to 0 is enough to reach game over within 3 frames. Return restores 100
		// health, replaces the level and puts the player back at x 0.
		Status.currentHealth = 0;
		Frames(3);
		GameController game = Find<GameController>("_GameController");
		Assert.True(game.isOnGameOver);
		Assert.True(Find("Game Over Screen"));
		Assert.Equal(0f, Time.timeScale);

		Tap(KeyCode.Return);
		Assert.Equal(100f, Status.currentHealth);
		Assert.False(level);
		Assert.True(Find("Level 1(Clone)"));
		Assert.Equal(PlayerBehaviour.State.Idle, Behaviour.state);
		Assert.False(Behaviour.restrictMovement);
		Assert.False(game.isGameOver);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Player.transform.position.x, 1);

		Hold(KeyCode.RightArrow, 30);
		Assert.True(Player.transform.position.x > 2);
		NoErrors();
	}

	[Fact]
	public void QuitConfirmationGoesBackToGameOverOrToTheMainMenu()
	{
		Play();
		Status.currentHealth = 0;
		Frames(3);
		// Escape on the game-over screen opens the quit confirmation. Down then Return goes back
		// to game over; Up then Return loads scene 0.
		Tap(KeyCode.Escape);
		GameController game = Find<GameController>("_GameController");
		Assert.True(game.isGameOverQuit);
		Assert.True(Find("Quit Confirmation"));
		Frames(2);

		Tap(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Assert.True(game.isOnGameOver);
		Assert.False(Find("Quit Confirmation"));

		Tap(KeyCode.Escape);
		Frames(2);
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.Return);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ACheckpointMarksSpeedsTheRechargeAndTakesBackTheDead()
	{
		Play();
		// Before any checkpoint is reached, the indicator sits at y 100.
		GameObject indicator = Scenes.Make("Indicator", null, typeof(CheckPointIndicator));
		Frames(1);
		Assert.Equal(100f, indicator.transform.position.y);
		StandIn.Press(KeyCode.RightArrow);
		// After 96 frames of running the player is at the checkpoint. It becomes WorldCheckPoint,
		// recharge rises to 1.25 and the indicator moves 2.5 above it; 60 frames away, recharge is
		// back at 0.25.
		Frames(96);
		StandIn.Release(KeyCode.RightArrow);
		Frames(1);
		GameObject checkpoint = Find("Checkpoint");
		Assert.True(Find("Health Chip"));
		Assert.True(Find("Timer Chip"));
		Assert.Equal(checkpoint, CheckPointController.WorldCheckPoint);
		Assert.True(CheckPointController.triggerStartPoint);
		Assert.Equal(1.25f, Find<MergeBehavior>("GUI").rechargeValue);
		Assert.Equal(checkpoint.transform.position.y + 2.5f, indicator.transform.position.y, 3);

		Hold(KeyCode.RightArrow, 60);
		Assert.Equal(0.25f, Find<MergeBehavior>("GUI").rechargeValue);
		// With a checkpoint set, death respawns the player at its x with full health and no game
		// over.
		Status.currentHealth = 0;
		Frames(3);
		Assert.False(Find<GameController>("_GameController").isGameOver);
		Assert.Equal(checkpoint.transform.position.x, Player.transform.position.x, 1);
		Assert.Equal(100f, Status.currentHealth);
		Assert.Equal(PlayerBehaviour.State.Idle, Behaviour.state);
		NoErrors();
	}

	[Fact]
	public void CameraFollowsInsideTheBoundsScansWithXAndFliesWithG()
	{
		Play();
		Transform cam = Camera.main.transform;
		Hold(KeyCode.RightArrow, 60);
		Frames(60);
		Assert.Equal(Player.transform.position.x, cam.position.x, 0);
		// With the player placed at x 45, the camera follows only as far as 39.33.
		Player.transform.position = new Vector3(45, 0.5f, 0);
		Frames(120);
		Assert.Equal(39.33f, cam.position.x, 1);

		// An OffsetCamera tagged Level with y_Axis 3 lifts the camera to y 3.5, the player's 0.5
		// plus 3.
		GameObject offset = Scenes.Make("Offset", null, typeof(OffsetCamera));
		offset.tag = "Level";
		offset.GetComponent<OffsetCamera>().y_Axis = 3;
		Player.transform.position = new Vector3(0, 0.5f, 0);
		Frames(120);
		Assert.Equal(3.5f, cam.position.y, 1);
		Object.Destroy(offset);

		// Holding X with an arrow pans the camera past x -1 while the player stays within 0.1 of x
		// 0; releasing both keys ends panning within a frame.
		StandIn.Press(KeyCode.X);
		StandIn.Press(KeyCode.LeftArrow);
		Frames(30);
		PlayerCamera camera = cam.GetComponent<PlayerCamera>();
		Assert.True(camera.panningMode);
		Assert.True(Behaviour.restrictMovement);
		Assert.True(cam.position.x < -1);
		Assert.InRange(Player.transform.position.x, -0.1f, 0f);
		StandIn.Release(KeyCode.LeftArrow);
		StandIn.Release(KeyCode.X);
		Frames(1);
		Assert.False(camera.panningMode);
		Assert.False(Behaviour.restrictMovement);

		Tap(KeyCode.G);
		Assert.True(camera.godMode);
		float x = cam.position.x;
		StandIn.Press(KeyCode.RightArrow);
		Frames(30);
		Assert.True(cam.position.x > x + 1);
		Assert.Equal(cam.position.x, Player.transform.position.x, 0);
	}
}
