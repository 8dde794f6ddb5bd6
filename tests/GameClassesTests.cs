/*
 * Checks single game components built by hand instead of through a scene: a cannon and its pooled
 * bullets against a player, a turret and mouse look firing on a click, a homing rocket, the energy
 * manager's stored values, and the timer with the stage cash formula. The two helpers build a
 * player with the collider, HUD bar, shake and hit sprite it reads, and a bullet prefab whose
 * explosion is a prefab too. Each scene test opens a build, adds and wires components, ends the
 * build, runs one frame, and then drives time with frames or runs of seconds.
 */
using UnityEngine;
using Xunit;

public class GameClassesTests : GameTest
{
	/// <summary>
	/// Static and replaced by every call of player(), so assertions read the bar of the last player
	/// built.
	/// </summary>
	static HudScript hud;

	// A player as the swamp holds it: body collider, HUD with its health bar, camera shake, hit flash.
	static PlayerScript player(Vector3 position)
	{
		hud = SceneKit.Add<HudScript>("HUD", null);
		hud.tag = "Hud";
		// The bar is a child transform whose local x scale follows health out of 100, so 90 health
		// reads as 0.9.
		hud.healthBar = SceneKit.Make("HealthBar", hud.gameObject).transform;
		PlayerScript player = SceneKit.Add<PlayerScript>("Player", null);
		player.tag = "Player";
		player.transform.position = position;
		// A 2-unit box centred on the player; its near face sits 1 unit in front of the position.
		player.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		player.hudScript = hud;
		player.shake = SceneKit.Add<CameraShake>("Shake", null);
		player.hitSprite = SceneKit.Add<tk2dSprite>("Hit", player.gameObject, false);
		return player;
	}

	static Bullet bulletPrefab()
	{
		// The explosion is made first so the bullet can hold it as its explosion prefab before
		// both are marked as prefabs.
		Explosion explosion = SceneKit.Add<Explosion>("Explosion", null);
		explosion.duration = 0.5f;
		explosion.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
		Bullet bullet = SceneKit.Add<Bullet>("Bullet", null);
		bullet.gameObject.AddComponent<BoxCollider>();
		bullet.explosionPrefab = explosion;
		EngineHost.AsPrefab(explosion.gameObject);
		EngineHost.AsPrefab(bullet.gameObject);
		return bullet;
	}

	[Fact]
	public void J30_cpu_canon_fires_on_its_rate_and_its_bullets_hit_explode_and_return_to_the_pool()
	{
		EngineHost.BeginBuild();
		PlayerScript target = player(new Vector3(0, 0, 20));
		Bullet prefab = bulletPrefab();
		Canon canon = SceneKit.Add<Canon>("Canon", null);
		canon.isFiredByPlayer = false;
		canon.isPlayerBullet = false;
		canon.bulletPrefab = prefab;
		canon.rateOfFire = 0.4f;
		canon.bulletSpeed = 40;
		canon.mBulletDamage = 10;
		EngineHost.EndBuild();
		EngineHost.Frame();

		// Straight along the muzzle's forward, one shot every 0.4 s; the first lands after 0.47 s.
		canon.setFire(canon.transform);
		// At 0.3 s only the shot fired at 0 is in flight and none has landed.
		EngineHost.Run(0.3f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Bullet>());
		Assert.Equal(100f, target.getHealth());
		// By 0.6 s the first shot has hit at about 0.475 s and gone back to the pool, and the one
		// fired at 0.4 s is still flying.
		EngineHost.Run(0.3f);
		Assert.Equal(90f, target.getHealth());
		Assert.Equal(0.9f, hud.healthBar.localScale.x, 3);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Bullet>());
		Assert.Equal(1, ObjectPool.Count(prefab));
		Explosion explosion = UnityEngine.Object.FindObjectOfType<Explosion>();
		// The explosion began about 0.125 s ago on a 0.5 s linear curve, so its scale is partway,
		// near 0.25.
		Assert.InRange(explosion.transform.localScale.x, 0.05f, 0.95f);

		// No new shots, but the bullet fired at 0.4 s still lands near 0.875 s; its explosion ends
		// before 1.5 s, leaving both bullets pooled.
		canon.stopCPUFire();
		EngineHost.Run(0.9f);
		Assert.Equal(80f, target.getHealth());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bullet>());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Explosion>());
		Assert.Equal(2, ObjectPool.Count(prefab));

		// Following: the muzzle faces away, the bullet turns to the player and still hits.
		canon.mBulletPattern = Constants.Bullet_Pattern.FOLLOW;
		// A yaw of 90 points the muzzle along +x, at right angles to the player on +z.
		canon.transform.rotation = Quaternion.Euler(0, 90, 0);
		canon.setFire(canon.transform);
		EngineHost.Run(0.7f);
		canon.stopCPUFire();
		Assert.Equal(70f, target.getHealth());

		// A player's gun fires once, after its start delay.
		canon.isFiredByPlayer = true;
		canon.mBulletPattern = Constants.Bullet_Pattern.STRAIGHT;
		canon.setFire(canon.transform);
		// Nothing by 0.9 s and one bullet by 1.1 s put the start delay between those two times.
		EngineHost.Run(0.9f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bullet>());
		EngineHost.Run(0.2f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Bullet>());
	}

	[Fact]
	public void J30_turret_and_mouse_look_shoot_on_a_click_and_the_player_rocket_homes_then_recycles()
	{
		EngineHost.BeginBuild();
		Bullet prefab = bulletPrefab();
		// The camera sits 10 units up looking straight down, with the pointer placed at screen
		// centre before the first frame.
		GameObject cam = SceneKit.Make("Main Camera", null, true, "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		Turret turret = SceneKit.Add<Turret>("Turret", null);
		turret.transform.position = new Vector3(0, 0, -5);
		turret.bulletPrefab = prefab;
		turret.gun = SceneKit.Make("Gun", turret.gameObject).transform;
		SimpleSmoothMouseLook look = SceneKit.Add<SimpleSmoothMouseLook>("Look", null);
		look.transform.position = new Vector3(5, 0, 0);
		look.bulletPrefab = prefab;
		EngineHost.EndBuild();
		EngineHost.MousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		EngineHost.Frame();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bullet>());

		// One frame with the button held makes the turret and the mouse look each spawn one bullet
		// within a unit of themselves.
		EngineHost.MouseButton(0, true);
		EngineHost.Frame();
		Bullet[] bullets = UnityEngine.Object.FindObjectsOfType<Bullet>();
		Assert.Equal(2, bullets.Length);
		Assert.Contains(bullets, b => Vector3.Distance(b.transform.position, new Vector3(0, 0, -5)) < 1);
		Assert.Contains(bullets, b => Vector3.Distance(b.transform.position, new Vector3(5, 0, 0)) < 1);

		// The rocket starts pointing up, turns to the enemy and flies at it; with no enemy left it
		// goes back to its pool.
		PlayerRocketScript rocketPrefab = SceneKit.Add<PlayerRocketScript>("Rocket", null);
		rocketPrefab.movementSpeed = 10;
		rocketPrefab.rotationSpeed = 5;
		EngineHost.AsPrefab(rocketPrefab.gameObject);
		GameObject enemy = SceneKit.Make("Enemy", null, true, "enemy");
		enemy.transform.position = new Vector3(0, 0, 20);
		ObjectPool.CreatePool(rocketPrefab);
		PlayerRocketScript rocket = ObjectPool.Spawn(rocketPrefab, Vector3.zero);
		rocket.fire(5, -90);
		// After 1.5 s at speed 10 the rocket is expected within 10 units of the enemy at z 20 and
		// heading within 10 degrees of it.
		EngineHost.Run(1.5f);
		Vector3 toEnemy = enemy.transform.position - rocket.transform.position;
		Assert.InRange(toEnemy.magnitude, 0f, 10f);
		Assert.InRange(Vector3.Angle(rocket.transform.forward, toEnemy), 0f, 10f);
		// With the only enemy inactive the rocket has no target and is back in its pool within 0.1
		// s.
		enemy.SetActive(false);
		EngineHost.Run(0.1f);
		Assert.False(rocket.gameObject.activeSelf);
		Assert.Equal(1, ObjectPool.Count(rocketPrefab));
	}

	[Fact]
	public void J12_energy_from_fresh_prefs_consumes_to_90_increments_to_92_and_persists()
	{
		// The base class cleared the prefs, so consuming starts from full and leaves 90; an
		// increment adds 2, and both values are written under the same key.
		GameEnergyManager energy = GameEnergyManager.GetInstance();
		energy.ConsumeLevelEquivalentEnergy();
		Assert.Equal(90, energy.getCurrentEnergy());
		Assert.Equal(90, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
		energy.EnergyIncrement();
		Assert.Equal(92, energy.getCurrentEnergy());
		Assert.Equal(92, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
	}

	[Fact]
	public void J22_timer_measures_and_the_cash_formula_counts_orange_kills()
	{
		Timer timer = SceneKit.Add<Timer>("Timer", null);
		timer.startTime();
		// A 60 ms real sleep; the upper bound of 0.9 s leaves room for a slow machine.
		System.Threading.Thread.Sleep(60);
		Assert.InRange(timer.stopTime(), 0.05f, 0.9f);

		// Level 7 has no boss; one orange kill pays 2 x (0.5..0.7 x its health).
		AsLevelManager level = new AsLevelManager(7);
		// Only the third kill counter is set; the casts truncate each bound the same way an
		// integer cash value would be.
		Constants.killcount_shark3 = 1;
		float health = level.getEnemyHealth(2);
		Assert.InRange(level.calculateStageCompletionCash(), (int)(0.5f * health) * 2, (int)(0.7f * health) * 2);
	}
}
