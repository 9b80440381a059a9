// The ground enemies as the game's prefabs hold them: body, health and hit check at the root, and
// the vision cone at Head Model/Head/VisionCone.
using UnityEngine;

public static partial class Scenes
{
	public static GameObject EnemyBullet()
	{
		return StandIn.Prefab(() =>
		{
			GameObject bullet = Box("Enemy Bullet", null, Vector3.zero, new Vector2(0.3f, 0.3f), true, typeof(SpriteRenderer), typeof(AudioSource), typeof(EnemyBulletBehaviour));
			bullet.tag = "EnemyBullet";
			bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
			return Fill(bullet);
		});
	}

	/// <summary>An enemy with its head, vision cone and health bar; its death fades it out.</summary>
	public static GameObject Enemy(string name, GameObject parent, Vector3 position, int health)
	{
		GameObject enemy = Box(name, parent, position, new Vector2(1, 1), false, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(AudioSource));
		enemy.tag = "Enemy";
		enemy.rigidbody2D.fixedAngle = true;
		StandIn.Clip(enemy.GetComponent<Animator>(), "isDead", new StandIn.Key(0.5f, null, 0.5f), new StandIn.Key(1f, null, 0f));
		enemy.AddComponent<EnemyHealth>().enemyHp = health;
		GameObject model = Make("Head Model", enemy, typeof(SpriteRenderer));
		model.transform.localPosition = new Vector3(0, 0.5f, 0);
		GameObject head = Make("Head", model);
		// The cone has a kinematic body of its own, so what crosses it is not a hit on the enemy.
		GameObject cone = Box("VisionCone", head, head.transform.position + new Vector3(-3, 0, 0), new Vector2(6, 2), true, typeof(AudioSource));
		cone.AddComponent<Rigidbody2D>().isKinematic = true;
		EnemySight sight = cone.AddComponent<EnemySight>();
		sight.alertSign = Make("Alert", cone, typeof(SpriteRenderer));
		sight.Enemybullet = EnemyBullet();
		enemy.AddComponent<EnemyHitCheck>();
		return enemy;
	}

	public static GameObject PatrolEnemy(GameObject parent, Vector3 position)
	{
		GameObject enemy = Enemy("Patrol Enemy", parent, position, 3);
		PatrolEnemy patrol = enemy.AddComponent<PatrolEnemy>();
		patrol.layermask = 1 << Ground;
		patrol.fadeLayerMask = 1 << LayerMask.NameToLayer("Laser");
		patrol.searchTime = 1;
		return enemy;
	}

	public static GameObject StaticEnemy(GameObject parent, Vector3 position)
	{
		GameObject enemy = Enemy("Static Enemy", parent, position, 3);
		enemy.AddComponent<StaticEnemy>();
		return enemy;
	}
}
