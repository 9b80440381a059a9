/*
 * Drives a played scene with simulated key input and frame stepping, then checks the player's
 * position, facing and state and the reaction of platforms, ladders and bullets. Each test calls
 * Play() first, then alternates held or pressed keys with waits, so every assertion depends on how
 * many frames or seconds have passed. Float checks use xUnit's precision argument, which rounds
 * both values to that many decimal places before comparing them.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;

public class PlayerTests : Game
{
	[Fact]
	public void PlayerWalksTurnsJumpsAndShootsWhereHeFaces()
	{
		Play();
		Hold(KeyCode.RightArrow, 30);
		// Precision 0 compares whole numbers after rounding, so this only checks that the walk
		// ended near x 2.5.
		Assert.Equal(2.5f, Player.transform.position.x, 0);
		Assert.True(Behaviour.facingRight);

		Hold(KeyCode.LeftArrow, 6);
		Assert.False(Behaviour.facingRight);
		// Turning is checked twice: the flag, and the sprite mirrored by a negative x scale.
		Assert.True(Player.transform.localScale.x < 0);

		float ground = Player.transform.position.y;
		StandIn.Press(KeyCode.Space);
		Frames(4);
		StandIn.Release(KeyCode.Space);
		Assert.True(Player.transform.position.y > ground + 0.1f);
		// Exactly one jump effect clone exists after the jump starts.
		Assert.Equal(1, Count("Jump(Clone)"));
		Frames(40);
		Assert.Equal(ground, Player.transform.position.y, 1);

		StandIn.Press(KeyCode.D);
		Frames(20);
		GameObject first = GameObject.FindGameObjectWithTag("PlayerBullet");
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerBullet"));
		// The bullet flies left because the player was turned left above.
		Assert.True(first.rigidbody2D.velocity.x < 0);
		Assert.True(first.transform.position.x < Player.transform.position.x - 1);
		Frames(30);
		StandIn.Release(KeyCode.D);
		// A destroyed Unity object converts to false, so the first bullet is gone while D is still
		// held, yet another single bullet has replaced it.
		Assert.False(first);
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerBullet"));
		NoErrors();
	}

	[Fact]
	public void AJumpGoesUpThroughAPlatformAndLandsOnIt()
	{
		Play();
		GameObject above = Find("Platform");
		Hold(KeyCode.RightArrow, 144);
		// The platform stays solid until the player jumps under it, turns into a trigger so the
		// rising player can pass through, and is solid again for the landing at y 2.
		Assert.False(above.collider2D.isTrigger);

		StandIn.Press(KeyCode.Space);
		Frames(3);
		StandIn.Release(KeyCode.Space);
		Assert.True(above.collider2D.isTrigger);
		Frames(60);
		Assert.False(above.collider2D.isTrigger);
		Assert.Equal(2f, Player.transform.position.y, 2);
		Assert.True(Behaviour.onGround);
	}

	[Fact]
	public void MovingPlatformCarriesThePlayerAndDropPlatformFallsThenGoes()
	{
		Play();
		GameObject moving = Scenes.Floor("Moving", null, new Vector3(0, 3, 0), new Vector2(2, 0.5f));
		MovingPlatform ride = moving.AddComponent<MovingPlatform>();
		ride.rightPos = 20;
		// One that moves on through pauses keeps the same speed while unpaused.
		ride.alwaysMove = true;
		Player.transform.position = new Vector3(0, 3.8f, 0);
		Frames(60);
		// At precision 0 the player's x only has to round to the same whole number as the
		// platform's x, which shows the player is carried along.
		Assert.Equal(moving.transform.position.x, Player.transform.position.x, 0);
		Assert.True(Player.transform.position.x > 2);

		GameObject drop = Scenes.Floor("Drop", null, new Vector3(-3, 3, 0), new Vector2(2, 0.5f));
		drop.AddComponent<Rigidbody2D>().isKinematic = true;
		drop.AddComponent<DropPlatform>();
		Player.transform.position = new Vector3(-3, 3.8f, 0);
		Frames(30);
		// For the first 30 frames the drop platform holds at y 3, then it falls below 2, and after
		// three more seconds it is destroyed.
		Assert.Equal(3f, drop.transform.position.y, 3);
		Frames(60);
		Assert.True(drop.transform.position.y < 2);
		StandIn.Run(3f);
		Assert.False(drop);
	}

	[Fact]
	public void UpClimbsALadderWithoutGravityDownDescendsAndTheTopLands()
	{
		Play();
		Hold(KeyCode.LeftArrow, 72);
		StandIn.Press(KeyCode.UpArrow);
		Frames(60);
		ClimbBehaviour climb = Find<ClimbBehaviour>("CheckClimb");
		Assert.True(climb.climbing);
		// Climbing turns gravity off, so releasing Down later leaves the player hanging at the
		// same height.
		Assert.Equal(0f, Player.rigidbody2D.gravityScale);
		Assert.Equal(3f, Player.transform.position.y, 0);

		StandIn.Release(KeyCode.UpArrow);
		StandIn.Press(KeyCode.DownArrow);
		Frames(20);
		StandIn.Release(KeyCode.DownArrow);
		Frames(1);
		float y = Player.transform.position.y;
		Assert.True(y < 2.5f);
		Frames(30);
		Assert.Equal(y, Player.transform.position.y, 2);

		StandIn.Press(KeyCode.UpArrow);
		Frames(150);
		StandIn.Release(KeyCode.UpArrow);
		Frames(60);
		// Holding Up to the ladder's top ends the climb at y 6.5, with canClimb off and the player
		// standing on ground.
		Assert.Equal(6.5f, Player.transform.position.y, 2);
		Assert.False(climb.canClimb);
		Assert.True(Behaviour.onGround);
		NoErrors();
	}

	[Fact]
	public void AFadedLadderDropsTheClimber()
	{
		Play();
		GameObject ladder = Find("Ladder");
		ladder.AddComponent<DisableCollider>();
		Hold(KeyCode.LeftArrow, 72);
		StandIn.Press(KeyCode.UpArrow);
		Frames(40);
		// Half alpha marks the ladder as faded, which sets drop, gives gravity 4 back and lets the
		// climber fall to y 0.5.
		ladder.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		StandIn.Release(KeyCode.UpArrow);
		Frames(2);
		ClimbBehaviour climb = Find<ClimbBehaviour>("CheckClimb");
		Assert.True(climb.drop);
		Assert.Equal(4f, Player.rigidbody2D.gravityScale);
		Frames(60);
		Assert.Equal(0.5f, Player.transform.position.y, 1);
	}
}
