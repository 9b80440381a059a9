/*
 * Integration tests that build boss fights inside the running gameplay scene and then drive them
 * frame by frame, asserting on state fields, health, spawned clones and the current music clip.
 * Each test first calls Play, then creates the boss objects and wires their references before
 * calling Scenes.Fill on them, and lets two frames pass before any input. Shot builds projectile
 * prefabs, Boss builds a kinematic 3x3 box carrying the given scripts, and HitWithPlayerBullet
 * spawns the player's own bullet on a target. Spawned projectiles are counted by the "(Clone)"
 * suffix that Instantiate adds to prefab names.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;
using Object = UnityEngine.Object;

public class BossTests : Game
{
	/// <summary>A projectile prefab: a small trigger with a body that gravity leaves alone.</summary>
	static GameObject Shot(string name, params Type[] scripts)
	{
		return StandIn.Prefab(() =>
		{
			// The shared SpriteRenderer and AudioSource are appended after the caller's scripts,
			// so Shot("Energy Bolt") with no scripts still gets both.
			GameObject shot = Scenes.Box(name, null, Vector3.zero, new Vector2(0.3f, 0.3f), true, scripts.Concat(new[] { typeof(SpriteRenderer), typeof(AudioSource) }).ToArray());
			shot.AddComponent<Rigidbody2D>().gravityScale = 0;
			return Scenes.Fill(shot);
		});
	}

	static GameObject Boss(string name, Vector3 position, params Type[] scripts)
	{
		// The standard renderer, animator, audio and body components come first in the list,
		// followed by the boss-specific scripts passed in.
		GameObject boss = Scenes.Box(name, null, position, new Vector2(3, 3), true, new[] { typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Rigidbody2D) }.Concat(scripts).ToArray());
		// A kinematic body ignores gravity and forces, so only the boss scripts move the 3x3 box.
		boss.rigidbody2D.isKinematic = true;
		return boss;
	}

	static void HitWithPlayerBullet(GameObject target)
	{
		// The player's own bullet prefab is used, so the damage each hit deals is whatever that
		// prefab does. It spawns at the target's centre with no rotation, and two frames pass
		// before the caller checks the result.
		Object.Instantiate(Player.GetComponent<PlayerShootingBehaviour>().bullet, target.transform.position, Quaternion.identity);
		Frames(2);
	}

	static GameObject Wall()
	{
		// The 1x3 box is centred at (3, 1.5), so it spans x 2.5 to 3.5 and y 0 to 3, which puts it
		// in the player's path when walking right.
		GameObject wall = Scenes.Box("BossWall", null, new Vector3(3, 1.5f, 0), new Vector2(1, 3), true, typeof(EventController));
		wall.tag = "Level1BossController";
		return wall;
	}

	[Fact]
	public void ScorpionWarnsFightsEnragesShieldsAndOpensTheWallWhenItDies()
	{
		Play();
		// The level index is set before the boss exists, so the boss scripts see level 6 from
		// their first frame.
		Find<LevelSelection>("_LevelSelectionController").iCurrentLevel = 6;
		GameObject wall = Wall();
		Vector3 cam = Camera.main.transform.position;
		// The checkpoints and midpoint sit just right of the camera's start, so the player passes
		// them on the same walk that reaches the wall.
		Scenes.Make("CheckPoint 1", null).transform.position = cam + new Vector3(1, 0, 0);
		Scenes.Make("CheckPoint 2", null).transform.position = cam + new Vector3(1, 0.5f, 0);
		Scenes.Make("Midpoint", null).transform.position = cam + new Vector3(2, 0, 0);
		GameObject boss = Boss("BossChapter1", new Vector3(12, 4, 0), typeof(ScorpionHealth), typeof(BossScorpionBehaviour));
		boss.tag = "Boss";
		BossScorpionBehaviour scorpion = boss.GetComponent<BossScorpionBehaviour>();
		ScorpionHealth health = boss.GetComponent<ScorpionHealth>();
		scorpion.normalBullet = Shot("Energy Bolt");
		scorpion.swordHolder = Scenes.Make("Sword Holder", boss);
		scorpion.swordBullet = Shot("Sword", typeof(SwordBullet));
		Shield shield = Scenes.Make("Shield Manager", boss, typeof(Shield)).GetComponent<Shield>();
		shield.topOrb = Scenes.Make("Top Orb", boss, typeof(SpriteRenderer), typeof(OrbShield));
		shield.bottomOrb = Scenes.Make("Bottom Orb", boss, typeof(SpriteRenderer), typeof(OrbShield));
		scorpion.shield_Manager = shield.gameObject;
		scorpion.ps_enrage = StandIn.Prefab(() => Scenes.Make("Enrage Glow", null, typeof(SpriteRenderer)));
		Scenes.Fill(boss);
		GameObject impale = Scenes.Make("Impale", null, typeof(Impale));
		impale.tag = "Impale";
		impale.GetComponent<Impale>().impaleGO = Shot("Spike", typeof(ImpaleBehaviour));
		Scenes.Fill(impale);
		Frames(2);

		// Forty frames of walking right carry the player into the wall. The asserts that follow
		// show the event starting: camera event mode is on, no music clip is playing and a
		// placeholder has been spawned.
		Hold(KeyCode.RightArrow, 40);
		Assert.True(wall.GetComponent<EventController>().eventCheck);
		Assert.True(Camera.main.GetComponent<PlayerCamera>().eventMode);
		Assert.Null(Util_AudioManager.jukebox.CheckCurrentClip());
		Assert.True(Find("Placeholder(Clone)"));
		Frames(30);
		Assert.True(scorpion.activated);
		Assert.True(health.bossGO);
		StandIn.Run(2f);
		Assert.Equal(BossScorpionBehaviour.State.Idle, scorpion.state);
		Assert.Contains("BGM_BossLevel", Util_AudioManager.jukebox.CheckCurrentClip());
		Assert.True(Count("Energy Bolt(Clone)") >= 3);

		// A second hit while the bar still drains adds to the first.
		HitWithPlayerBullet(boss);
		HitWithPlayerBullet(boss);
		Frames(20);
		// The two unshielded hits together take health to 90. The single hit after the shield
		// rises costs only 2, giving 88.
		Assert.Equal(90f, health.currentHP);
		StandIn.Run(5f);
		Assert.True(shield.activateShield);
		Assert.Equal("orb_Up", shield.topOrb.GetComponent<SpriteRenderer>().sprite.name);
		HitWithPlayerBullet(boss);
		Frames(20);
		Assert.Equal(88f, health.currentHP);

		// Five rounds of the combo have passed when it enrages: the spread still comes after the
		// next round.
		Survive(19.5f);
		// 88 minus 60 leaves 28. The enrage glow checked below shows that this amount is enough to
		// trigger the enraged phase.
		health.TakeDamage(60);
		Frames(40);
		Assert.True(boss.transform.Find("Enrage Glow(Clone)"));
		Survive(4f);
		Assert.True(Count("Energy Bolt(Clone)") > 30);
		// 28 minus 40 goes below zero, which puts the scorpion into its Death state.
		health.TakeDamage(40);
		Frames(40);
		Assert.Equal(BossScorpionBehaviour.State.Death, scorpion.state);
		StandIn.Run(5.5f);
		// Destroyed Unity objects compare as false. After 5.5 seconds both the boss and the wall
		// are gone, and the normal level music is back.
		Assert.False(boss);
		Assert.False(wall);
		Assert.Contains("BGM_NormalLevel", Util_AudioManager.jukebox.CheckCurrentClip());
		NoErrors();
	}

	/// <summary>After a fight: event mode is over and the player walks more than 2 units in a second.</summary>
	static void AssertThePlayerWalksOn()
	{
		Assert.False(Camera.main.GetComponent<PlayerCamera>().eventMode);
		float x = Player.transform.position.x;
		Hold(KeyCode.RightArrow, 60);
		Assert.True(Player.transform.position.x > x + 2);
	}

	/// <summary>Runs the fight for a while with the player kept alive, so time goes on.</summary>
	static void Survive(float seconds)
	{
		// The loop assumes 60 frames per second, so Survive(19.5f) steps 1170 frames.
		for (int i = 0; i < seconds * 60; i++)
		{
			// Health is reset on every frame, so boss attacks landing during the loop can never
			// end the run early.
			Status.currentHealth = 100;
			StandIn.Step();
		}
	}

	static GameObject LaserBot(string name, GameObject parent)
	{
		GameObject bot = Scenes.Make(name, parent, typeof(AudioSource), typeof(LaserShake));
		StaticLaserBot laser = bot.AddComponent<StaticLaserBot>();
		// The short charge and fire durations keep a full laser cycle within the seconds the UFO
		// test waits.
		laser.bossChild = true;
		laser.chargeDuration = 0.5f;
		laser.fireDuration = 1f;
		laser.laserAnim = Scenes.Make("Laser Animation", bot, typeof(Animator));
		Scenes.Make("Beam", bot, typeof(LaserBehaviour2));
		return bot;
	}

	[Fact]
	public void MiniUfoFightsAndWakesTheBigOneWhoseCrashClearsTheRocks()
	{
		Play();
		Find<LevelSelection>("_LevelSelectionController").iCurrentLevel = 11;
		GameObject rocks = Scenes.Make("ROCKS_DOODAD", null, typeof(RockDoodad));
		Scenes.Make("Camera Range", null, typeof(SpecialCameraCondition));
		Vector3 cam = Camera.main.transform.position;
		Scenes.Make("CheckPoint 1", null).transform.position = cam + new Vector3(2, -2, 0);

		// The big UFO starts 20 units above the camera and 10 units deeper, out of the way while
		// the mini UFO fights.
		GameObject big = Boss("UFO", cam + new Vector3(0, 20, 10), typeof(UFOHealth), typeof(BossUFOBehaviour));
		BossUFOBehaviour ufo = big.GetComponent<BossUFOBehaviour>();
		UFOHealth health = big.GetComponent<UFOHealth>();
		ufo.leftTurret = Scenes.Make("Left Turret", big, typeof(UFOTurret));
		ufo.rightTurret = Scenes.Make("Right Turret", big, typeof(UFOTurret));
		// Both side turrets share a single bullet prefab, so one count of "Turret Bullet(Clone)"
		// covers both of them.
		ufo.leftTurret.GetComponent<UFOTurret>().turretBullet = ufo.rightTurret.GetComponent<UFOTurret>().turretBullet = Shot("Turret Bullet", typeof(TurretBullet));
		CenterTurret center = Scenes.Make("Center Turret", big, typeof(CenterTurret)).GetComponent<CenterTurret>();
		center.turretL = Scenes.Make("Gun L", center.gameObject);
		center.turretR = Scenes.Make("Gun R", center.gameObject);
		center.bullet = Shot("Center Bullet", typeof(TurretBullet));
		ufo.centerTurret = center.gameObject;
		ufo.fireManager = Scenes.Make("Fire Manager", big, typeof(FireBomb));
		ufo.fireManager.GetComponent<FireBomb>().bombProjectile = Shot("FireBomb");
		// The dummy starts at the big UFO's position and points back to it through bossGO.
		Dummy_UFO dummy = Boss("Dummy UFO", big.transform.position, typeof(Dummy_UFO)).GetComponent<Dummy_UFO>();
		dummy.bossGO = big;
		dummy.redBullet = dummy.blueBullet = Shot("Dummy Bullet", typeof(EnemyBullet2Behaviour));
		ufo.dummy_UFO = dummy.gameObject;
		ufo.dummyUnit = Scenes.Make("Crash Site", null);
		ufo.boxCol = big.GetComponent<BoxCollider2D>();
		ufo.removeParent = Scenes.Make("Hull", big);

		GameObject mini = Boss("MiniUFO", cam + new Vector3(3, 2, 0), typeof(MiniUFO));
		MiniUFO miniScript = mini.GetComponent<MiniUFO>();
		miniScript.parentUFO = big;
		miniScript.normalBullet = miniScript.redBullet = Shot("Mini Bullet", typeof(EnemyBullet2Behaviour));
		miniScript.energyBomb = Shot("Energy Bomb", typeof(EnergyBomb));
		miniScript.laserLeft = LaserBot("Laser Left", mini);
		miniScript.laserRight = LaserBot("Laser Right", mini);
		// Fill runs only after every reference on all three bosses has been assigned.
		foreach (GameObject go in new[] { big, dummy.gameObject, mini }) Scenes.Fill(go);
		Frames(2);

		Assert.True(Camera.main.GetComponent<PlayerCamera>().eventMode);
		Survive(8f);
		Assert.NotEqual(MiniUFO.State.Prestart, miniScript.state);
		Assert.True(health.beginFight);
		Assert.Contains("BGM_BossLevel", Util_AudioManager.jukebox.CheckCurrentClip());
		Survive(4f);
		Assert.True(Count("Mini Bullet(Clone)") > 0);
		HitWithPlayerBullet(mini);
		HitWithPlayerBullet(mini);
		Survive(1f);
		// The hits land on the mini UFO, yet it is the big UFO's UFOHealth that drops, from 100 to
		// 80.
		Assert.Equal(80f, health.currentHP);

		// Damage of 200 ends the mini stage. The asserts that follow show health refilled to 100
		// once the big UFO reaches Idle.
		health.TakeDamage(200);
		Survive(3f);
		Assert.Equal(MiniUFO.State.Death, miniScript.state);
		Assert.True(ufo.miniDead);
		Survive(16f);
		Assert.Equal(BossUFOBehaviour.State.Idle, ufo.state);
		Assert.Equal(100f, health.currentHP);
		Survive(6f);
		Assert.True(Count("Turret Bullet(Clone)") > 0);
		Assert.True(Count("Center Bullet(Clone)") > 0);
		Assert.True(Count("FireBomb(Clone)") > 0);
		Survive(5f);
		Assert.Equal(BossUFOBehaviour.State.Attack, ufo.state);
		Assert.Equal(Dummy_UFO.State.Activate, dummy.state);
		Survive(3.5f);
		// Five player bullets hit the dummy while it is active. It then deactivates, the big UFO
		// goes back to Idle, and its health ends below 100.
		for (int i = 0; i < 5; i++) HitWithPlayerBullet(dummy.gameObject);
		Survive(3.5f);
		Assert.Equal(Dummy_UFO.State.Deactivate, dummy.state);
		Frames(2);
		Assert.Equal(BossUFOBehaviour.State.Idle, ufo.state);
		Assert.True(health.currentHP < 100);

		health.TakeDamage(200);
		Survive(10f);
		Assert.Equal(BossUFOBehaviour.State.Death, ufo.state);
		// The rocks are destroyed during the big UFO's death sequence, and the hull itself is gone
		// five seconds later.
		Assert.False(rocks);
		Survive(5f);
		Assert.False(big);
		AssertThePlayerWalksOn();
		NoErrors();
	}

	[Fact]
	public void TheWallsEventStartsTheChapterOneBossWhoseArmourGoesBeforeItsHealth()
	{
		Play();
		// The arena holds the boss alone: level 1's patrol guard would come and block the way.
		Object.Destroy(Find("Patrol Enemy"));
		GameObject wall = Wall();
		GameObject boss = Boss("Chapter 1 Boss", new Vector3(10, 5, 0), typeof(BossBehaviorChapter1), typeof(BossStats));
		boss.GetComponent<BossBehaviorChapter1>().enemyBullet = Shot("Boss Bullet");
		BossStats stats = boss.GetComponent<BossStats>();
		// Armour is spent before health: two hits take armour from 2 to 0 while health stays at 2,
		// and two more hits take health to 0.
		stats.bossHP = 2;
		stats.armor = 2;
		Scenes.Fill(boss);
		Frames(2);
		// Five seconds before the player reaches the wall, the boss is already in its Movement
		// state.
		StandIn.Run(5f);
		Assert.Equal(BossBehaviorChapter1.State.Movement, boss.GetComponent<BossBehaviorChapter1>().state);

		Hold(KeyCode.RightArrow, 40);
		Assert.True(wall.GetComponent<EventController>().eventCheck);
		// The wall event leads to the boss being in DefaultShooting 14 seconds later.
		StandIn.Run(14f);
		Assert.Equal(BossBehaviorChapter1.State.DefaultShooting, boss.GetComponent<BossBehaviorChapter1>().state);
		Assert.True(Count("Boss Bullet(Clone)") > 0);

		HitWithPlayerBullet(boss);
		HitWithPlayerBullet(boss);
		Assert.Equal(0f, stats.armor);
		Assert.Equal(2, boss.GetComponent<BossBehaviorChapter1>().bossHealth);
		HitWithPlayerBullet(boss);
		HitWithPlayerBullet(boss);
		Assert.Equal(0, boss.GetComponent<BossBehaviorChapter1>().bossHealth);
		StandIn.Run(11f);
		Assert.False(boss);
		Assert.False(wall);
		AssertThePlayerWalksOn();
		NoErrors();
	}

	[Fact]
	public void SpinningBossFiresFromEachCannonAndItsLaserFollowsTheDirection()
	{
		Play();
		GameObject boss = Boss("Spinner", new Vector3(10, 8, 0), typeof(LineRenderer), typeof(BossBehavior));
		boss.tag = "Boss";
		foreach (string name in new[] { "Cannon A", "Cannon B" })
			Scenes.Make(name, boss).tag = "Cannon";
		boss.GetComponent<BossBehavior>().enemyBullet = Shot("Spinner Bullet", typeof(BossBulletBehavior));
		// The Direction object lies to the boss's left at the same height, and the first bullet's
		// negative x velocity matches that side.
		Scenes.Make("Direction", null).transform.position = new Vector3(0, 8, 0);
		Scenes.Make("Laser", null, typeof(LaserBehavior));
		Scenes.Fill(boss);
		Frames(2);
		StandIn.Run(7.5f);
		BossBehavior spinner = boss.GetComponent<BossBehavior>();
		Assert.Equal(BossBehavior.State.DefaultShooting, spinner.state);
		// The boss has moved down from y 8 to about 6, checked to one decimal place.
		Assert.Equal(6f, boss.transform.position.y, 1);
		int shots = Count("Spinner Bullet(Clone)");
		// The test expects an even number of bullets, consistent with both cannons firing
		// together.
		Assert.True(shots >= 2 && shots % 2 == 0);
		Assert.True(boss.transform.eulerAngles.z > 5);
		GameObject bullet = GameObject.Find("Spinner Bullet(Clone)");
		Assert.True(bullet.rigidbody2D.velocity.x < 0);
		// At 30 health the next shooting phase is the enraged one, which fires too.
		spinner.bossHealth = 30;
		StandIn.Run(15.5f);
		Assert.Equal(BossBehavior.State.EnragedShooting, spinner.state);
		Assert.True(Count("Spinner Bullet(Clone)") > 0);
		NoErrors();
	}
}
