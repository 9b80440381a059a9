/*
 * Exercises enemy behaviour in a running level: patrolling, vision-cone detection, health bars,
 * reflected bullets, timed firing and the diving flyer. Each test builds its enemies with the
 * Scenes helpers, steps frames or seconds, and reads the components' public fields, so every
 * asserted number depends on those exact frame counts.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;

public class EnemyTests : Game
{
	/// <summary>
	/// Reaches EnemySight through the fixed child path Head Model/Head/VisionCone. On an enemy
	/// without that hierarchy, Find returns null and the GetComponent call throws.
	/// </summary>
	static EnemySight Sight(GameObject enemy) { return enemy.transform.Find("Head Model/Head/VisionCone").GetComponent<EnemySight>(); }

	[Fact]
	public void PatrolEnemyTurnsAtTheLedgeSpotsThePlayerAndItsBulletsHurt()
	{
		Play();
		Scenes.Floor("Ledge", null, new Vector3(10, 5, 0), new Vector2(4, 0.5f));
		GameObject enemy = Scenes.Fill(Scenes.PatrolEnemy(null, new Vector3(10, 5.75f, 0)));
		// Starting at x 10, after 150 frames the patroller has stopped at x 8 and is searching.
		// Sixty frames later it has flipped to face right, and after 60 more it is past 8.6.
		Frames(150);
		Assert.Equal(8f, enemy.transform.position.x, 1);
		Assert.True(enemy.GetComponent<PatrolEnemy>().searching);
		Frames(60);
		Assert.True(enemy.transform.localScale.x < 0);
		Assert.False(enemy.GetComponent<PatrolEnemy>().facingLeft);
		Frames(60);
		Assert.True(enemy.transform.position.x > 8.6f);

		// The static guard at x 1.3 must detect the player within 10 frames and hurt him within 2
		// s of game time.
		GameObject guard = Scenes.Fill(Scenes.StaticEnemy(null, new Vector3(1.3f, 0.5f, 0)));
		Frames(10);
		Assert.True(Sight(guard).detected);
		Assert.True(Sight(guard).alertSign.activeSelf);
		StandIn.Run(2f);
		Assert.True(Status.currentHealth < 100);
		NoErrors();
	}

	[Fact]
	public void PlayerBulletsLowerTheHealthBarAndKillTheEnemy()
	{
		Play();
		GameObject enemy = Scenes.Fill(Scenes.PatrolEnemy(null, new Vector3(-2, 0.5f, 0)));
		Player.transform.position = new Vector3(-0.5f, 0.5f, 0);
		Hold(KeyCode.LeftArrow, 1);
		EnemyHealth health = enemy.GetComponent<EnemyHealth>();
		// One frame of D fires a single shot. Health goes from 3 to 2, and the bar's x scale
		// follows as 2/3, checked as 0.666 to three places.
		Hold(KeyCode.D, 1);
		Frames(20);
		Assert.Equal(2, health.curHealth);
		Assert.Equal(0.666f, Mathf.Abs(health.hpObj.transform.localScale.x), 3);

		StandIn.Press(KeyCode.D);
		Until(() => health.curHealth == 0, 200);
		// D stays held for 90 frames after health reaches 0, so further hits push curHealth below
		// zero before the enemy object is gone.
		Frames(90);
		StandIn.Release(KeyCode.D);
		Assert.True(health.curHealth < 0);
		Assert.False(enemy);
	}

	[Fact]
	public void ABulletCrossingTheVisionConeIsNoHit()
	{
		Play();
		GameObject guard = Scenes.Fill(Scenes.StaticEnemy(null, new Vector3(-6, 0.5f, 0)));
		Frames(2);
		// The player's bullet is spawned at x -10, four units beyond the guard at -6. The asserts
		// require the bullet to survive and the guard to keep all 3 health.
		GameObject bullet = (GameObject)Object.Instantiate(Player.GetComponent<PlayerShootingBehaviour>().bullet, new Vector3(-10, 1, 0), Quaternion.identity);
		Frames(2);
		Assert.True(bullet);
		Assert.Equal(3, guard.GetComponent<EnemyHealth>().curHealth);
	}

	[Fact]
	public void TheGuardOnTheLeftKeepsThePlayerInSightAndShootsHim()
	{
		Play();
		Hold(KeyCode.LeftArrow, 240);
		StandIn.Run(6f);
		EnemySight sight = Sight(Find("Static Enemy"));
		Assert.True(sight.playerIn);
		Assert.True(Status.currentHealth < 100);
	}

	[Fact]
	public void AReflectedBulletTurnsIntoThePlayersBullet()
	{
		Play();
		GameObject bullet = (GameObject)Object.Instantiate(Scenes.EnemyBullet(), new Vector3(5, 3, 0), Quaternion.identity);
		GameObject mirror = Scenes.Box("Mirror", null, new Vector3(5, 3, 0), new Vector2(1, 1), true);
		mirror.tag = "Reflect";
		Frames(2);
		Assert.Equal("PlayerBullet", bullet.tag);
		Assert.False(bullet.collider2D.isTrigger);

		GameObject guard = Scenes.Fill(Scenes.StaticEnemy(null, new Vector3(-5, 0.5f, 0)));
		Frames(2);
		// The bullet is moved beside the guard only after it has had two frames on the mirror. One
		// hit takes the guard from 3 health to 2.
		bullet.transform.position = guard.transform.position + new Vector3(0.4f, 0, 0);
		Frames(2);
		Assert.False(bullet);
		Assert.Equal(2, guard.GetComponent<EnemyHealth>().curHealth);

		// Two more reflected bullets bring health from 2 to 0, and the guard object disappears
		// within the next 90 frames.
		for (int hit = 0; hit < 2; hit++)
		{
			bullet = (GameObject)Object.Instantiate(Scenes.EnemyBullet(), new Vector3(5, 3, 0), Quaternion.identity);
			Frames(2);
			bullet.transform.position = guard.transform.position + new Vector3(0.4f, 0, 0);
			Frames(2);
		}
		Assert.Equal(0, guard.GetComponent<EnemyHealth>().curHealth);
		Frames(90);
		Assert.False(guard);
	}

	[Fact]
	public void FlyingAndTurretEnemiesFireOnTheirTimersAndTheSpecialOneDivesAndDiesOnContact()
	{
		Play();
		GameObject flyer = Scenes.Enemy("Flyer", null, new Vector3(5, 5, 0), 3);
		FlyingEnemy flying = flyer.AddComponent<FlyingEnemy>();
		flying.patrolTime = 1;
		GameObject turret = Scenes.Make("Turret", Scenes.Enemy("Turret Base", null, new Vector3(-5, 5, 0), 3), typeof(TurretEnemy));
		GameObject bobber = Scenes.Make("Bobber", null, typeof(TestEnemy));
		bobber.GetComponent<TestEnemy>().canMove = true;
		Scenes.Fill(flyer);
		Scenes.Fill(turret.transform.parent.gameObject);
		// Both shooters get the same enemy bullet object, assigned after Fill but before any frame
		// runs.
		flying.Enemybullet = turret.GetComponent<TurretEnemy>().Enemybullet = Scenes.EnemyBullet();
		Frames(30);
		Assert.Equal(3.75f, flyer.transform.position.x, 1);
		Assert.Equal(0.6f, bobber.transform.position.y, 3);
		// By frame 65 exactly two objects tagged EnemyBullet exist.
		Frames(35);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("EnemyBullet").Length);
		Frames(30);
		Assert.True(flyer.transform.position.x > 2.6f);

		GameObject diver = Scenes.Box("Diver", null, new Vector3(0, 3.4f, 0), new Vector2(1, 1), false, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource));
		diver.AddComponent<Rigidbody2D>().gravityScale = 0;
		// With gravity off, the diver holds y 3.4 until detected is set by hand. Within 30 frames
		// of that it is Dead, has hurt the player and has disabled its collider, and it is
		// destroyed 40 frames later.
		StandIn.Clip(diver.GetComponent<Animator>(), "isDead", new StandIn.Key(0.5f, null, 0f));
		SpecialFlyingEnemy special = diver.AddComponent<SpecialFlyingEnemy>();
		special.flyLeft = true;
		Scenes.Fill(diver);
		float health = Status.currentHealth;
		Frames(10);
		Assert.Equal(3.4f, diver.transform.position.y, 3);
		special.detected = true;
		Frames(30);
		Assert.Equal(SpecialFlyingEnemy.State.Dead, special.state);
		Assert.True(Status.currentHealth < health);
		Assert.False(diver.collider2D.enabled);
		Frames(40);
		Assert.False(diver);
	}
}
