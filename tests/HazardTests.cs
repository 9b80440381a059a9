/*
 * Tests the hazards that hurt or kill the player: a dropping trap, timed laser bots, an always-on
 * wall laser, fires lit in pairs by a bomb, and two damaging projectiles. Each hazard is built
 * with the Scenes helpers beside the player at the origin, and its state fields and the player's
 * health are checked after set frames or seconds.
 */
using UnityEngine;
using Xunit;

namespace PlatformerTests;

using Assert = Xunit.Assert;
using Object = UnityEngine.Object;

public class HazardTests : Game
{
	[Fact]
	public void ATrapDropsWhenThePlayerPassesUnderAndKillsFromAbove()
	{
		Play();
		GameObject trap = Scenes.Box("Trap", null, new Vector3(0, 4, 0), new Vector2(1, 2), false, typeof(SpriteRenderer), typeof(KillPlayer));
		trap.tag = "Trap";
		trap.AddComponent<Rigidbody2D>().isKinematic = true;
		TrapActivate trigger = Scenes.Box("Trap Trigger", trap, new Vector3(0, 1, 0), new Vector2(1, 2), true, typeof(TrapActivate)).GetComponent<TrapActivate>();
		Scenes.Fill(trap);
		// The player already stands in the trigger, so within 2 frames the trap is active and
		// non-kinematic. Sixty frames later it has landed on him.
		Frames(2);
		Assert.True(trigger.trapActive);
		Assert.False(trap.rigidbody2D.isKinematic);
		Frames(60);
		Assert.Equal(PlayerBehaviour.State.Dying, Behaviour.state);
		Assert.True(Find<GameController>("_GameController").isOnGameOver);

		Object.Destroy(trap);
		Frames(1);
		Assert.False(trigger.trapActive);
	}

	[Fact]
	public void LaserBotsIdleChargeFireAndShakeAndBeamsHurtWhatTheyHit()
	{
		Play();
		GameObject bot = Scenes.Make("Laser Bot", null, typeof(AudioSource), typeof(LaserShake));
		bot.transform.position = new Vector3(-5, 0.5f, 0);
		StaticLaserBot laser = bot.AddComponent<StaticLaserBot>();
		laser.delayTime = 1;
		laser.chargeDuration = 0.5f;
		laser.fireDuration = 1;
		laser.laserAnim = Scenes.Make("Laser Animation", bot, typeof(Animator));
		LaserBehaviour2 beam = Scenes.Make("Beam", bot, typeof(LaserBehaviour2)).GetComponent<LaserBehaviour2>();
		// A layerMask of 1 selects only layer 0 for the beam's hits.
		beam.layerMask = 1;
		Scenes.Fill(bot);
		// With delay 1, charge 0.5 and fire 1, the check at 1.2 s falls inside the charge window
		// from 1 to 1.5. The check at 1.8 s falls inside the attack window from 1.5 to 2.5, and by
		// 2.8 s the bot is idle and back at its start position.
		StandIn.Run(1.2f);
		Assert.Equal(StaticLaserBot.State.Charge, laser.state);
		Assert.True(laser.laserAnim.GetComponent<Animator>().GetBool("isCharging"));
		Assert.Equal(100f, Status.currentHealth);

		StandIn.Run(0.6f);
		Assert.Equal(StaticLaserBot.State.Attack, laser.state);
		Assert.True(beam.activated);
		Assert.True(Status.currentHealth < 100);
		Assert.NotEqual(new Vector3(-5, 0.5f, 0), bot.transform.position);
		StandIn.Run(1f);
		Assert.Equal(StaticLaserBot.State.Idle, laser.state);
		Assert.Equal(new Vector3(-5, 0.5f, 0), bot.transform.position);
		float health = Status.currentHealth;
		Frames(10);
		Assert.Equal(health, Status.currentHealth);
		// A boss child idles until its boss activates it, then charges for the full time.
		laser.bossChild = true;
		StandIn.Run(1f);
		laser.bossActivate = true;
		Frames(2);
		Assert.Equal(StaticLaserBot.State.Charge, laser.state);
		Assert.True(laser.laserAnim.GetComponent<Animator>().GetBool("isCharging"));

		GameObject always = Scenes.Make("Wall Laser", null, typeof(LaserBehaviour));
		always.transform.position = new Vector3(-2, 0.5f, 0);
		always.GetComponent<LaserBehaviour>().layerMask = 1;
		Scenes.Fill(always);
		// The wall laser costs 5 health over these 10 frames, checked to one decimal.
		Frames(10);
		Assert.Equal(health - 5f, Status.currentHealth, 1);
		NoErrors();
	}

	[Fact]
	public void ABombLightsTheFiresInPairsAndFireAndShotsHurt()
	{
		Play();
		TriggerFire trigger = Scenes.Box("Fire Trigger", null, new Vector3(6, 4, 0), new Vector2(2, 1), true, typeof(TriggerFire)).GetComponent<TriggerFire>();
		FireBehaviour[] fires = new FireBehaviour[8];
		for (int i = 0; i < 8; i++)
		{
			fires[i] = Scenes.Box("Fire " + i, null, new Vector3(i * 2, 0.5f, 0), new Vector2(1, 1), true, typeof(SpriteRenderer), typeof(FireBehaviour)).GetComponent<FireBehaviour>();
			// Reflection sets TriggerFire's public fields fire1 to fire8, so fires[i] fills field
			// fire(i+1). The fires stand every 2 units from x 0 to 14.
			typeof(TriggerFire).GetField("fire" + (i + 1)).SetValue(trigger, fires[i].gameObject);
		}
		Frames(2);
		GameObject bomb = Scenes.Box("FireBomb", null, new Vector3(6, 6, 0), new Vector2(0.5f, 0.5f), false);
		bomb.AddComponent<Rigidbody2D>();
		// Within 40 frames the bomb dropped on the trigger is gone, the first pair is lit, and the
		// player standing in fire 0 has been hurt.
		Frames(40);
		Assert.False(bomb);
		Assert.True(fires[0].isActivated && fires[1].isActivated);
		Assert.False(fires[2].isActivated);
		float health = Status.currentHealth;
		Assert.True(health < 100);
		// The asserts fit the lit pair moving on about every 0.8 s: fires 2 and 3 at 0.8 s, then 6
		// and 7 at 2.4 s, by which time fire 0 has gone out.
		StandIn.Run(0.8f);
		Assert.True(fires[2].isActivated && fires[3].isActivated);
		Assert.False(fires[4].isActivated);
		StandIn.Run(1.6f);
		Assert.True(fires[6].isActivated && fires[7].isActivated);
		Assert.False(fires[0].isActivated);
		Assert.True(Status.currentHealth < health);

		health = Status.currentHealth;
		GameObject shot = Scenes.Box("Turret Shot", null, new Vector3(0, 0.5f, 0), new Vector2(0.3f, 0.3f), true, typeof(TurretBullet));
		shot.AddComponent<Rigidbody2D>().gravityScale = 0;
		GameObject bolt = Scenes.Box("Energy Bomb", null, new Vector3(20, 0f, 0), new Vector2(0.3f, 0.3f), true, typeof(EnergyBomb));
		bolt.AddComponent<Rigidbody2D>().gravityScale = 0;
		Scenes.Fill(shot);
		Scenes.Fill(bolt);
		Frames(2);
		// Together the turret shot and the energy bomb cost exactly 8 health, and both are
		// destroyed within 2 frames.
		Assert.Equal(health - 8, Status.currentHealth);
		Assert.False(shot);
		Assert.False(bolt);
	}
}
