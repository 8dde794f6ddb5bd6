/*
 * Plays whole levels of the swamp scene the host builds, steering the aim only with simulated
 * mouse drags and the HUD only with simulated button clicks, and checks spawns, fire rate, damage,
 * pay, powers, pause, tutorial and enemy units against game state, prefs and statics. Play loads
 * the splash once, then the gameplay scene, and Found caches the player, look, HUD and spawner
 * that every helper reads. AimAt turns a world point into yaw and pitch and then into a drag
 * through PX. Hunt and RunUntil step frames until a condition holds or a real-time limit passes,
 * then assert it. Shark health bars are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The gameplay jobs in the New_Swamp scene the host builds, played by frames, finger drags and
/// button taps as a player would.
/// </summary>
public class GameplayTests : GameTest
{
	/// <summary>
	/// Filled by Found; after a scene reload they point at destroyed objects until Found runs
	/// again.
	/// </summary>
	PlayerScript player;
	MouseLook look;
	HudScript hud;
	EnemySpawnManager spawner;

	// Splash first (its services live on), then the gameplay scene at that level.
	void Play(int level)
	{
		// Stored before loading so the gameplay scene starts at this level.
		PreferenceManager.setLevelNumber(level);
		EngineHost.SceneBuilder = Scenes.Build;
		// A GameState already present means the splash ran earlier in this test, so a second Play
		// skips it.
		if (Object.FindObjectOfType<GameState>() == null)
		{
			EngineHost.LoadScene("Splash");
			EngineHost.Run(0.2f);
		}
		EngineHost.LoadScene("New_Swamp");
		Found();
		EngineHost.Frame();
	}

	void Found()
	{
		player = Object.FindObjectOfType<PlayerScript>();
		look = Object.FindObjectOfType<MouseLook>();
		hud = Object.FindObjectOfType<HudScript>();
		spawner = Object.FindObjectOfType<EnemySpawnManager>();
	}

	static void Tap(string button)
	{
		// Finding by name only works while the button is active; the frame lets the click's
		// effects show.
		GameObject.Find(button).GetComponent<tk2dUIItem>().SimulateClick();
		EngineHost.Frame();
	}

	static void Drag(float dx, float dy)
	{
		// Press, three equal moves and a release, each on its own frame, so the whole drag covers
		// five frames.
		Vector3 at = new Vector3(640, 360, 0);
		EngineHost.MousePosition(at);
		EngineHost.MouseButton(0, true);
		EngineHost.Frame();
		for (int i = 1; i <= 3; i++)
		{
			EngineHost.MousePosition(at + new Vector3(dx, dy, 0) * i / 3f);
			EngineHost.Frame();
		}
		EngineHost.MouseButton(0, false);
		EngineHost.Frame();
	}

	// Pixels of drag a degree of aim: the scene's sensitivity 6 at 30 frames a second.
	const float PX = 5;

	void AimAt(Vector3 point)
	{
		Vector3 d = point - look.transform.position;
		// Yaw is 0 along +z and grows toward +x; pitch is the elevation above the horizontal
		// plane.
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float pitch = Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		Vector3 e = look.transform.localEulerAngles;
		// Euler x is positive downward, so the current pitch is minus DeltaAngle(0, x) and the
		// needed upward drag is pitch + DeltaAngle(0, x); for instance, looking 20 degrees up at a
		// level target gives (0 - 20) × 5 = -100 px.
		Drag((yaw - Mathf.DeltaAngle(0, e.y)) * PX, (pitch + Mathf.DeltaAngle(0, e.x)) * PX);
	}

	void AimUp()
	{
		// 500 px asks for 100 degrees up, more than the limit J18 finds at x = -60, so the aim
		// ends at the top limit, looking away from the water.
		Drag(0, 500);
	}

	static Vector3 Risen(Component shark)
	{
		Vector3 at = shark.transform.position;
		// Keeps the shark's x and z but uses the height it rises to, so the aim waits where it
		// will surface.
		return new Vector3(at.x, SharkMovementScript.RISE_POINT_NORMAL, at.z);
	}

	static BaseSharkScript[] Sharks()
	{
		return Object.FindObjectsOfType<BaseSharkScript>().Where(s => s.sharkAlive()).ToArray();
	}

	float Distance(Component c)
	{
		return Vector3.Distance(c.transform.position, player.transform.position);
	}

	/// <summary>
	/// Real time rather than game time, so limits still run out while paused or in slow motion.
	/// </summary>
	static float Now { get { return Time.realtimeSinceStartup; } }

	// Plays on, aiming at the nearest risen shark of those chosen (all by default), else at the sky,
	// until the condition holds or the seconds pass.
	void Hunt(float seconds, Func<bool> until, Func<BaseSharkScript, bool> which = null)
	{
		float end = Now + seconds;
		bool up = false;
		while (Now < end && !until())
		{
			BaseSharkScript target = Sharks()
				.Where(s => (s.transform.position.y > 3 || s.isBoss) && (which == null || which(s)))
				.OrderBy(s => Distance(s)).FirstOrDefault();
			if (target != null)
			{
				// The head collider's centre in world space when the head is exposed, else the
				// shark's pivot.
				AimAt(target.headCollider.enabled ? target.transform.TransformPoint(target.headCollider.center) : target.transform.position);
				up = false;
			}
			else if (!up)
			{
				// AimUp is sent once after the targets run out; later idle passes just step a
				// frame, and up is cleared as soon as a target appears again.
				AimUp();
				up = true;
			}
			else
			{
				EngineHost.Frame();
			}
		}
		Assert.True(until(), "not reached in " + seconds + " s");
	}

	static bool KillShot(BaseSharkScript shark)
	{
		// A shark without movement is never a kill shot here.
		return shark.movement != null && shark.movement.IsKillShot;
	}

	static void RunUntil(float seconds, Func<bool> until)
	{
		float end = Now + seconds;
		while (Now < end && !until())
		{
			EngineHost.Frame();
		}
		Assert.True(until(), "not reached in " + seconds + " s");
	}

	bool ResultShown { get { return Object.FindObjectOfType<LevelCompleteFailScript>() != null; } }

	// This level's kills, all kinds.
	static int Kills()
	{
		return Constants.killcount_shark1 + Constants.killcount_shark2 + Constants.killcount_shark3 + Constants.killcount_shark4;
	}

	bool Still()
	{
		// True only while the camera is at its resting local position and the player has no
		// rotation, that is, no hit has shaken or turned the view.
		return look.transform.localPosition == Vector3.up && player.transform.rotation == Quaternion.identity;
	}

	static float BarOf(BaseSharkScript shark)
	{
		// HealthScript keeps its fraction in a private field, so it is read by reflection; 1 is
		// full.
		return (float)typeof(HealthScript).GetField("health", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shark.healthScript);
	}

	[Fact]
	public void J16_level_three_spawns_its_wave_at_the_spawn_points_every_3_to_5_5_seconds()
	{
		PreferenceManager.setGameTutorialShown();
		// 1000 health so the player outlives the whole wave.
		PreferenceManager.setPlayerHealth(1000);
		Play(3);
		Assert.Equal("3", hud.txtLevel.text);
		int wave = new AsLevelManager(3).getTotalEnemies();
		Assert.Equal(wave, LMC.g_enemyUnitsRemaining);
		// GetComponentsInChildren lists the parent itself first, so Skip(1) keeps only the spawn
		// points.
		Vector3[] points = spawner.SharkSpawnPointParent.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray();

		List<float> times = new List<float>();
		int before = Constants.totalSpawn;
		float start = Time.time;
		// Game time is capped at 40 s in case fewer sharks than the wave ever appear.
		while (times.Count < wave && Time.time < start + 40)
		{
			EngineHost.Frame();
			// Comparing the spawn delta with the recorded count logs each new spawn once, at the
			// frame it shows up.
			if (Constants.totalSpawn - before > times.Count)
			{
				times.Add(Time.time - start);
				// Within a frame's swim (12 units a second, a wave one a little more) of a spawn point.
				Assert.Contains(Object.FindObjectsOfType<BaseSharkScript>(), s => points.Any(p => Vector3.Distance(s.transform.position, p) < 1));
			}
		}
		Assert.Equal(wave, times.Count);
		// The first spawn comes 3 s in, with 0.1 s for frame steps.
		Assert.InRange(times[0], 3f, 3.1f);
		for (int i = 1; i < wave; i++)
		{
			// Gaps of 3 to 5.5 s, widened by 0.05 s for frame timing.
			Assert.InRange(times[i] - times[i - 1], 2.95f, 5.55f);
		}
		// Six more seconds with no extra spawn shows the wave stops at its count.
		EngineHost.Run(6);
		Assert.Equal(wave, Constants.totalSpawn - before);
	}

	[Fact]
	public void J18_drag_turns_the_aim_within_limits_and_the_guns_fire_every_0_2_s_then_reload_at_capacity()
	{
		PreferenceManager.setGameTutorialShown();
		// Gun 1 holds 5 rounds, so the sixth shot waits for a reload.
		PreferenceManager.setGunCapacity(1, 5);
		Play(2);
		Drag(150, 0);
		Assert.Equal(30f, look.transform.localEulerAngles.y, 1);
		// 1000 px more asks for 200 degrees more, but the yaw stops at 120.
		Drag(1000, 0);
		Assert.Equal(120f, look.transform.localEulerAngles.y, 1);
		Drag(0, 1000);
		Assert.Equal(-60f, Mathf.DeltaAngle(0, look.transform.localEulerAngles.x), 1);
		// -1000 px vertical asks for 200 degrees down; the pitch stops 20 degrees below level.
		Drag(-600, -1000);
		Assert.Equal(20f, Mathf.DeltaAngle(0, look.transform.localEulerAngles.x), 1);
		AimUp();

		// Aimed where the shark will rise, on its way in.
		RunUntil(20, () => Sharks().Length > 0);
		BaseSharkScript shark = Sharks()[0];
		AimAt(Risen(shark));
		Assert.Equal(0, Constants.Bullet_Fired);
		List<float> shots = new List<float>();
		int fired = 0;
		RunUntil(6, () =>
		{
			if (Constants.Bullet_Fired != fired)
			{
				fired = Constants.Bullet_Fired;
				// Only nonzero counter values are logged, so a drop back to 0 is not taken for a
				// shot.
				if (fired > 0)
				{
					shots.Add(Time.time);
				}
			}
			return shots.Count == 7;
		});
		for (int i = 1; i < 5; i++)
		{
			// Shots 1 to 5 come about 0.2 s apart, with room for frame steps.
			Assert.InRange(shots[i] - shots[i - 1], 0.19f, 0.24f);
		}
		// The sixth shot follows the reload, 1 to 1.5 s after the fifth.
		Assert.InRange(shots[5] - shots[4], 1f, 1.5f);
		Assert.InRange(shots[6] - shots[5], 0.19f, 0.24f);
	}

	[Fact]
	public void J19_hits_lower_the_bar_and_the_kill_pays_counts_unlocks_and_recycles_the_shark()
	{
		PreferenceManager.setGameTutorialShown();
		// A local social platform records achievement reports so IAchievementList can read them
		// back.
		Social.Active = new UnityEngine.SocialPlatforms.Local();
		Social.localUser.Authenticate(ok => { });
		Play(2);
		AimUp();
		// Above 4.9 the shark has fully surfaced.
		RunUntil(20, () => Sharks().Any(s => s.transform.position.y > 4.9f));
		BaseSharkScript shark = Sharks()[0];
		AimAt(shark.transform.position);
		// The shark's health script is enabled once hits land, so its bar can then be read.
		RunUntil(1, () => shark.healthScript.enabled);
		Assert.InRange(BarOf(shark), 0.01f, 0.99f);
		RunUntil(3, () => !shark.sharkAlive());

		Assert.InRange(Constants.killBonus, 17, 19);
		Assert.Equal(1, Constants.killcount_shark1);
		Assert.Equal(1, PreferenceManager.getKillShots());
		Assert.Equal("dead", shark.tag);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_1", IAchievementList());
		// Still active right after death; the recycle comes after about 2 s.
		Assert.True(shark.gameObject.activeSelf);
		EngineHost.Run(2.1f);
		Assert.False(shark.gameObject.activeSelf);
	}

	static List<string> IAchievementList()
	{
		List<string> ids = new List<string>();
		// The ids are returned right after the call, so this reads only what the callback has
		// added by then.
		Social.LoadAchievements(list => ids.AddRange(list.Where(a => a.completed).Select(a => a.id)));
		return ids;
	}

	[Fact]
	public void J21_bites_lower_the_bar_the_shield_blocks_them_and_at_zero_the_fail_result_pays_kills_only()
	{
		PreferenceManager.setGameTutorialShown();
		Play(3);
		// Gems and cash are taken before play to measure what the fail result pays.
		int gems = PreferenceManager.getPlayerCoins(), cash = PreferenceManager.getPlayerCash();
		AimUp();
		RunUntil(20, () => Sharks().Length > 0);
		BaseSharkScript first = Sharks()[0];
		AimAt(Risen(first));
		RunUntil(5, () => !first.sharkAlive());
		AimUp();

		// Only the kill shot is shot down from now on, so the bites go on.
		Hunt(40, () => player.getHealth() < 100, KillShot);
		float bitten = player.getHealth();
		// The HUD bar shows the player's health out of 100.
		Assert.Equal(bitten / 100, hud.healthBar.localScale.x, 3);
		Func<bool> attacking = () => Sharks().Any(s => s.anim.getCurrentAnim() == SnakeAnimator.AnimState.ATTACK);
		// Wait out the current attack, then start the shield at the start of a fresh one.
		RunUntil(2, () => !attacking());
		Hunt(30, attacking, KillShot);
		float health = player.getHealth();
		Tap("ShieldButton");
		float shielded = Time.time;
		RunUntil(2, () => !attacking());
		// No health is lost through the shielded attack.
		Assert.Equal(health, player.getHealth());
		Hunt(30, () => player.getHealth() < health, KillShot);
		// The next bite comes only after the shield has lasted more than 6 s.
		Assert.True(Time.time > shielded + 6);

		Hunt(90, () => player.isPlayerDead(), KillShot);
		Assert.False(player.guns.activeSelf);
		Assert.False(player.HUDItems.activeSelf);
		RunUntil(3, () => ResultShown);
		LevelCompleteFailScript result = Object.FindObjectOfType<LevelCompleteFailScript>();
		Assert.True(Constants.isGameOver);
		Assert.True(result.FailText.activeSelf);
		Assert.False(result.WinText.activeSelf);
		// A failed level pays no gems and adds only the kill bonus to cash.
		Assert.Equal("0", result.CoinsText.text);
		Assert.Equal(gems, PreferenceManager.getPlayerCoins());
		Assert.True(Constants.killBonus >= 17);
		Assert.Equal(cash + Constants.killBonus, PreferenceManager.getPlayerCash());
		// The stored level is not advanced after a loss.
		Assert.Equal(3, PreferenceManager.getLevelNumber());

		Tap("HomeButton");
		Assert.Equal("Menus", Application.loadedLevelName);
	}

	[Fact]
	public void J22_a_won_level_pays_gives_xp_and_a_medal_offers_rate_us_and_goes_on_by_its_buttons()
	{
		PreferenceManager.setGameTutorialShown();
		// Preset so the rate-us prompt appears on this result.
		Constants.RATEUS_COUNTER = 2;
		Play(2);
		int gems = PreferenceManager.getPlayerCoins(), cash = PreferenceManager.getPlayerCash(), xp = PreferenceManager.getPlayerXP();
		// Every risen shark is shot until the result screen appears.
		Hunt(60, () => ResultShown);
		LevelCompleteFailScript result = Object.FindObjectOfType<LevelCompleteFailScript>();
		Assert.False(Constants.isGameOver);
		Assert.True(result.WinText.activeSelf);
		// The stored level is already 3 while the result still shows level 2.
		Assert.Equal(3, PreferenceManager.getLevelNumber());
		Assert.Equal("2", result.txtLevel.text);
		int paid = int.Parse(result.CashText.text), gemsPaid = int.Parse(result.CoinsText.text);
		// The pay is more than the kill bonus alone, so the level's completion cash is included.
		Assert.True(paid > Constants.killBonus);
		Assert.Equal(cash + paid, PreferenceManager.getPlayerCash());
		Assert.InRange(gemsPaid, 2, 4);
		Assert.Equal(gems + gemsPaid, PreferenceManager.getPlayerCoins());
		Assert.True(PreferenceManager.getPlayerXP() > xp);
		// Exactly one of the three medals is shown.
		Assert.Single(new[] { result.GoldMedal, result.SilverMedal, result.BrawnsMedal }, m => m.activeSelf);
		Assert.True(result.rateUs.gameObject.activeSelf);

		Tap("LevelSelectionButton");
		Assert.True(result.LevelSelectionPanel.activeSelf);
		Assert.False(result.OtherRoot.activeSelf);
		Tap("NextButton");
		// Next starts level 3 in the same scene, hiding the result and resetting the HUD and
		// remaining count without a reload.
		Assert.False(ResultShown);
		Assert.True(hud.gameObject.activeSelf);
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
		Assert.Equal(new AsLevelManager(3).getTotalEnemies(), LMC.g_enemyUnitsRemaining);
		Assert.Equal("3", hud.txtLevel.text);
		// Next came within a second of the result, and the guns still fire all through level 3.
		Hunt(30, () => Kills() > 0);
	}

	[Fact]
	public void J17_a_straight_shark_bites_backs_off_and_comes_again_and_a_spitting_one_spits_first()
	{
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.setPlayerHealth(6000); // outlives a missed kill shot (5000)
		Play(6);
		// health is the last seen value, so each pass yields the bite taken since the previous
		// pass.
		float health = player.getHealth(), spitAt = -1;
		int spits = 0, phase = 0;
		bool spitFirst = false;
		GraySharkScript gray = null;
		Hunt(70, () =>
		{
			float bite = health - player.getHealth();
			health = player.getHealth();
			int spitting = Object.FindObjectsOfType<SpitParticleScript>().Length;
			// A rise in live spit particles marks a new spit and its time.
			if (spitting > spits)
			{
				spitAt = Time.time;
			}
			spits = spitting;
			// The orange shark's bite (25) lands 0.1 s after its spit.
			if (bite == 25)
			{
				spitFirst = spitAt >= 0 && Time.time - spitAt < 0.25f;
			}
			// The first gray shark found is kept so its phases are followed even among others.
			gray = gray ?? Object.FindObjectsOfType<GraySharkScript>().FirstOrDefault();
			if (gray != null)
			{
				float d = Distance(gray);
				// Phase 0: the gray shark bites for 20 or more from within 12.5 units; phase 1: it
				// backs off to 34.5 or more; phase 2: it comes back within 12.5.
				if (phase == 0 && bite >= 20 && d <= 12.5f && gray.anim.getCurrentAnim() == SnakeAnimator.AnimState.ATTACK
					|| phase == 1 && d >= 34.5f || phase == 2 && d <= 12.5f)
				{
					phase++;
				}
			}
			return phase == 3 && spitFirst;
		}, KillShot);
	}

	[Fact]
	public void J27_pause_freezes_sharks_and_timers_and_resume_goes_on()
	{
		PreferenceManager.setGameTutorialShown();
		Play(3);
		AimUp();
		RunUntil(20, () => Sharks().Any(s => s.transform.position.y > 4.9f));
		BaseSharkScript shark = Sharks()[0];
		Tap("PauseButton");
		// The pause panel opens and the frozen shark, spawn count and game clock are recorded.
		Assert.True(hud.pausePanel.activeSelf);
		Vector3 at = shark.transform.position;
		int spawned = Constants.totalSpawn;
		float time = Time.time;
		// Ten real seconds of frames move nothing while paused.
		EngineHost.Run(10);
		Assert.Equal(at, shark.transform.position);
		Assert.Equal(spawned, Constants.totalSpawn);
		Assert.Equal(time, Time.time);

		Tap("ResumeButton");
		Assert.False(hud.pausePanel.activeSelf);
		EngineHost.Run(0.5f);
		// After resuming, half a second moves the shark and spawning starts again within 6 s.
		Assert.NotEqual(at, shark.transform.position);
		RunUntil(6, () => Constants.totalSpawn > spawned);
	}

	[Fact]
	public void J20_the_last_shark_jumps_as_a_kill_shot_in_slow_motion_and_kills_unless_shot_then()
	{
		PreferenceManager.setGameTutorialShown();
		Play(2);
		// First try: the other sharks are shot, the kill shot is spared.
		BaseSharkScript killShot = null;
		// Every shark but kill shots is shot; the condition stores the first kill shot whose head
		// is exposed.
		Hunt(60, () => (killShot = Sharks().FirstOrDefault(s => KillShot(s) && s.headCollider.enabled)) != null, s => !KillShot(s));
		// Aiming up spares the kill shot.
		AimUp();
		Assert.IsType<GreenSharkScript>(killShot);
		// During the jump only the head can be hit.
		Assert.False(killShot.bodyCollider.enabled);
		RunUntil(1, () => Time.timeScale == 0.1f);
		RunUntil(5, () => player.isPlayerDead());
		// Once the player is dead, time runs at normal speed again.
		Assert.Equal(1, Time.timeScale);
		RunUntil(5, () => ResultShown);
		Assert.True(Constants.isGameOver);

		// Retry spends the level's energy and plays the level again.
		Assert.Equal(100, PreferenceManager.getEnergy());
		Tap("RetryButton");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(90, PreferenceManager.getEnergy());
		RunUntil(1, () => Application.loadedLevelName == "New_Swamp");
		// The scene was reloaded, so the cached objects are found again.
		Found();

		// Second try: the kill shot is shot in the slow motion.
		Hunt(60, () => Time.timeScale == 0.1f, s => !KillShot(s) || s.headCollider.enabled);
		killShot = Sharks().Single(KillShot);
		Hunt(4, () => !killShot.sharkAlive(), KillShot);
		Assert.Equal(1, Time.timeScale);
		EngineHost.Run(3);
		// Three more seconds pass without the kill shot having killed the player.
		Assert.False(player.isPlayerDead());
		RunUntil(5, () => ResultShown);
		Assert.False(Constants.isGameOver);
	}

	[Fact]
	public void J23_level_five_brings_the_boat_and_a_boss_that_hits_spits_and_bites_and_level_fifteen_two()
	{
		PreferenceManager.setGameTutorialShown();
		// 300 health and gun 4 unlocked and selected so the player lasts through the boss.
		PreferenceManager.setPlayerHealth(300);
		PreferenceManager.setIsGunUnLocked(4, true);
		PreferenceManager.setSelectedGun(4);
		Social.Active = new UnityEngine.SocialPlatforms.Local();
		Social.localUser.Authenticate(ok => { });
		Play(5);
		Hunt(90, () => LMC.g_enemyUnitsRemaining == 0);
		Transform boat = spawner.boat.transform;
		// The boat waits 100 units out until the wave is cleared, then sits at 0 once the boss is
		// in.
		Assert.Equal(100, boat.localPosition.z, 2);
		RunUntil(12, () => Object.FindObjectOfType<BossSharkScript>() != null);
		Assert.Equal(0, boat.localPosition.z, 2);
		BossSharkScript boss = Object.FindObjectOfType<BossSharkScript>();
		AimUp();
		List<float> hits = new List<float>();
		float health = player.getHealth();
		// Logs each drop in health until four are seen, while the aim points up so the boss is not
		// shot.
		RunUntil(120, () =>
		{
			if (player.getHealth() < health)
			{
				hits.Add(health - player.getHealth());
				health = player.getHealth();
			}
			return hits.Count >= 4;
		});
		// The boss's first four hits, in order.
		Assert.Equal(new float[] { 15, 10, 10, 5 }, hits.Take(4));
		// Sunk to hit or spit, or rising again, the boss is shot with the aim more than 14 degrees down
		// from a camera that no hit has shaken or turned.
		bool shotLow = false;
		RunUntil(60, () =>
		{
			Vector3 d = boss.transform.position - look.transform.position;
			// The angle is how far below horizontal the boss lies from the camera.
			if (!shotLow && Mathf.Atan2(-d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg > 14)
			{
				AimAt(boss.transform.position);
				for (int i = 0; i < 6 && !shotLow; i++)
				{
					float bar = BarOf(boss);
					bool still = Still();
					EngineHost.Frame();
					// A frame counts only if the view was still before and after, the boss's bar
					// changed, and the aim pointed more than 14 degrees down.
					shotLow = still && Still() && BarOf(boss) != bar && look.transform.forward.y < -Mathf.Sin(14 * Mathf.Deg2Rad);
				}
			}
			return shotLow;
		});
		Hunt(120, () => ResultShown, s => s == boss);
		Assert.False(Constants.isGameOver);
		Assert.Equal(1, PreferenceManager.GetBossKills());
		Assert.Contains("YOUR_ACHIEVEMENT_ID_5", IAchievementList());

		PreferenceManager.setPlayerHealth(30);
		Play(15);
		AimUp();
		// Forces a boss, and level 15 brings a second one within the 10.5 s.
		spawner.spawnBoss();
		EngineHost.Run(10.5f);
		Assert.Equal(2, Object.FindObjectsOfType<BossSharkScript>().Length);
		Assert.Equal(2, Constants.TOTAL_BOSSES);

		// Lost to them, Retry plays the level again from its wave, whose sharks' deaths are no boss's.
		RunUntil(60, () => ResultShown);
		Assert.True(Constants.isGameOver);
		// Health is raised again before Retry so the rerun level can be played through.
		PreferenceManager.setPlayerHealth(300);
		Tap("RetryButton");
		RunUntil(1, () => Application.loadedLevelName == "New_Swamp");
		Found();
		Hunt(60, () => Kills() >= 2);
		EngineHost.Run(5);
		// Two kills and five more seconds end nothing, since the level still has its wave.
		Assert.False(ResultShown);
	}

	[Fact]
	public void J24_the_airstrike_jet_passes_over_and_drops_its_levels_bombs_whose_blasts_hurt_the_sharks_they_reach()
	{
		PreferenceManager.setGameTutorialShown();
		// Air strike level 6 drops 14 bombs.
		PreferenceManager.setAirStrikeLevel(6);
		Play(3);
		AimUp();
		// Waits for a surfaced shark within 25 units, which the blasts should reach.
		RunUntil(30, () => Sharks().Any(s => s.transform.position.y > 4.9f && Distance(s) < 25));
		BaseSharkScript near = Sharks().First(s => Distance(s) < 25);
		AirStrikeScript strike = Object.FindObjectOfType<AirStrikeScript>();
		Tap("AirstrikeButton");
		Assert.True(strike.jet.activeSelf);
		RunUntil(5, () => Object.FindObjectsOfType<AirStrikeBomb>().Length > 0);
		Assert.Equal(14, Object.FindObjectsOfType<AirStrikeBomb>().Length);
		// All bombs fall within 1 unit of z 0.
		Assert.All(Object.FindObjectsOfType<AirStrikeBomb>(), b => Assert.InRange(b.transform.position.z, -1, 1));
		Assert.Equal(60, Constants.AIRSTRIKE_DAMAGE);
		// Sharks over 60 units away are taken before the blasts and must never be hit.
		BaseSharkScript[] far = Sharks().Where(s => Distance(s) > 60).ToArray();
		RunUntil(3, () => !near.sharkAlive());
		Assert.All(far, s => Assert.False(s.healthScript.enabled));
		// The jet's pass ends within 6 s and leaves no bombs behind.
		RunUntil(6, () => !strike.jet.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<AirStrikeBomb>());

		// A frame's step (70 / 30) is longer than the drop window and does not land on the player's z.
		strike.SPEED = 70;
		Tap("AirstrikeButton");
		RunUntil(1, () => Object.FindObjectsOfType<AirStrikeBomb>().Length > 0);
		RunUntil(6, () => !strike.jet.activeSelf);
	}

	[Fact]
	public void J25_mines_ring_the_player_by_level_explode_on_a_shark_free_their_place_and_reset_clears_them()
	{
		PreferenceManager.setGameTutorialShown();
		// Mines level 6 places 45 mines.
		PreferenceManager.setMinesLevel(6);
		Play(3);
		AimUp();
		Func<MineItemScript[]> mines = () => Object.FindObjectsOfType<MineItemScript>();
		Tap("MinesButton");
		Assert.Equal(45, mines().Length);
		Vector3 center = player.transform.position;
		// Every mine lies at a rounded distance of 10, 13 or 16 from the player, and all three
		// distances occur.
		Assert.Equal(new[] { 10f, 13f, 16f }, mines().Select(m => (float)Math.Round(Vector3.Distance(m.transform.position, center), 2)).Distinct().OrderBy(r => r));

		// A mine that has exploded has its collider turned off.
		RunUntil(40, () => mines().Any(m => !m.collider.enabled));
		MineItemScript mine = mines().First(m => !m.collider.enabled);
		Assert.True(mine.particles.emit);
		BaseSharkScript shark = Object.FindObjectsOfType<BaseSharkScript>().OrderBy(s => Vector3.Distance(s.transform.position, mine.transform.position)).First();
		// The shark nearest the blast is dead or has lost health.
		Assert.True(!shark.sharkAlive() || BarOf(shark) < 1);
		RunUntil(2, () => !mine.gameObject.activeSelf);
		// Remaining mines are armed again; between 30 and 44 are left.
		RunUntil(2, () => mines().All(m => m.collider.enabled));
		Assert.InRange(mines().Length, 30, 44);
		// Another tap fills the freed places back up to 45.
		Tap("MinesButton");
		Assert.Equal(45, mines().Length);

		// Resetting powers removes all mines, and a tap after it places 45 again.
		hud.resetPowers();
		EngineHost.Frame();
		Assert.Empty(mines());
		Tap("MinesButton");
		Assert.Equal(45, mines().Length);
	}

	[Fact]
	public void J28_moveplayer_drives_the_boat_to_a_checkpoint_hides_its_gun_shows_the_guns_and_opens_the_store()
	{
		PreferenceManager.setGameTutorialShown();
		// The store tutorial is marked as shown so the store opens without it.
		PreferenceManager.setStoreTutorialShowin();
		Play(2);
		// The last checkpoint, whose name ends in 8.
		GameObject point = GameObject.Find("Point8");
		CheckPointGuns guns = point.GetComponent<CheckPointGuns>();
		Assert.True(guns.Gun1.activeSelf);
		// Starts the boat toward the checkpoint, with the spawner passed along.
		player.moveplayer(point.transform, spawner);
		Assert.True(Constants.isPlayerMoving);
		RunUntil(25, () => !Constants.isPlayerMoving);
		// The boat stops within 5 units of the checkpoint.
		Assert.InRange(Vector3.Distance(player.transform.position, point.transform.position), 0, 5);
		Assert.False(guns.Gun1.activeSelf);
		Assert.True(player.guns.activeSelf);
		Assert.NotNull(GameObject.FindWithTag(Constants.T_STORE));
		Assert.Equal(Constants.Android_Scene.STORE, Constants.Current_Scene);
	}

	[Fact]
	public void J26_the_first_level_runs_the_tutorial_from_welcome_to_its_completion_and_the_result()
	{
		// The tutorial flag is not set here, so level 1 runs the tutorial.
		Play(1);
		TutorialScript tutorial = Object.FindObjectOfType<TutorialScript>();
		Assert.True(tutorial.welcomeDialog.activeSelf);
		Assert.True(Methods.isPaused());
		// Time runs while paused so the level text can be set.
		EngineHost.Run(0.3f);
		Assert.Equal("1", GameObject.Find("Level").GetComponent<TextMesh>().text);
		Tap("WelcomeDialogContinue");
		Assert.False(Methods.isPaused());
		// The shield button is disabled during the tutorial.
		Assert.False(GameObject.Find("ShieldButton").collider.enabled);
		RunUntil(4, () => tutorial.moveDialog.activeSelf);
		Assert.True(Methods.isPaused());
		Tap("MoveDialogContinue");
		Hunt(40, () => tutorial.instructionDialogue.activeSelf);
		Tap("InstructionDialogContinue");
		Hunt(40, () => tutorial.killMoreDialog.activeSelf);
		Tap("KillShotDialogContinue");
		// Only sharks with exposed heads are shot, until the completion dialog shows.
		Hunt(40, () => tutorial.tutorialCompleteDialog.activeSelf, s => s.headCollider.enabled);
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Tap("TutorialCompleteDialogContinue");
		// Closing the tutorial enables the shield button again.
		Assert.True(GameObject.Find("ShieldButton").collider.enabled);
		RunUntil(4, () => ResultShown);
		Assert.False(Constants.isGameOver);
		Assert.Equal(2, PreferenceManager.getLevelNumber());
	}

	[Fact]
	public void J29_a_plane_a_copter_a_ship_a_tank_and_a_soldier_move_fire_at_the_player_take_damage_die_and_recycle()
	{
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.setPlayerHealth(1000);
		Play(4);
		Vector3 p = player.transform.position;
		// Each enemy is spawned from the scene's prefab list at an offset from the player.
		Func<string, Vector3, EnemyScript> spawn = (kind, at) => ObjectPool.Spawn(SwampScene.EnemyPrefabs[kind], p + at);
		EnemyPlaneMGScript plane = (EnemyPlaneMGScript)spawn("plane", new Vector3(20, 30, 150));
		plane.onPlaneMgSpawn(50, 0);
		EnemyCopterScript copter = (EnemyCopterScript)spawn("copter", new Vector3(-40, 20, 80));
		copter.onCopterSpawn(50, 0);
		EnemyShipScript ship = (EnemyShipScript)spawn("ship", new Vector3(60, -5, 100));
		ship.onShipSpawn(50, 0);
		EnemyTankScript tank = (EnemyTankScript)spawn("tank", new Vector3(-30, -5, 90));
		tank.onTankSpawn(50, 0);
		EnemySoldierScript soldier = (EnemySoldierScript)spawn("soldier", new Vector3(10, -5, 85));
		soldier.onSpawn(50, 0);
		soldier.onSpawn();
		EnemyScript[] enemies = { plane, copter, ship, tank, soldier };
		Vector3[] start = enemies.Select(e => e.transform.position).ToArray();

		// Each one's shots hurt by its own amount: soldier 1, plane 2, copter 5, ship 6, tank 8.
		HashSet<float> hits = new HashSet<float>();
		float health = player.getHealth();
		Hunt(20, () =>
		{
			// Every health change is recorded, zero included; the hunt ends once all five amounts
			// have been seen.
			hits.Add(health - player.getHealth());
			health = player.getHealth();
			return new[] { 1f, 2, 5, 6, 8 }.All(hits.Contains);
		}, KillShot);
		for (int i = 0; i < enemies.Length; i++)
		{
			// All but the ship, at index 2, moved more than 5 units from where they started.
			Assert.True(i == 2 || Vector3.Distance(start[i], enemies[i].transform.position) > 5, enemies[i].name);
		}
		// The ship has finished growing to full size.
		Assert.Equal(Vector3.one, ship.transform.localScale);

		foreach (EnemyScript enemy in enemies)
		{
			// 20 damage leaves each alive with its bar shown; a further 30 kills it and disables
			// its collider.
			enemy.setDamage(20);
			Assert.True(enemy.healthScript.enabled);
			enemy.setDamage(30);
			Assert.False(enemy.healthScript.enabled);
			Assert.False(enemy.collider.enabled);
		}
		// Five kills add at least 25 to the kill bonus.
		Assert.True(Constants.killBonus >= 5 * 5);
		// Spawned with no pool, the recycle destroys them.
		RunUntil(2.1f, () => enemies.All(e => e == null));

		// A pooled copter used again flies in to its stop distance before it circles.
		ObjectPool.CreatePool(SwampScene.EnemyPrefabs["copter"]);
		copter = (EnemyCopterScript)spawn("copter", new Vector3(-40, 20, 80));
		copter.onCopterSpawn(50, 0);
		copter.Recycle();
		// A pooled copter, once recycled, is the same object the next spawn returns.
		Assert.Same(copter, spawn("copter", new Vector3(-40, 20, 80)));
		copter.onCopterSpawn(50, 0);
		EngineHost.Run(1f);
		// After 1 s it stops 60 to 80 units from the player.
		Assert.InRange(Distance(copter), 60, 80);

		// A ship killed while it grows never fires.
		ship = (EnemyShipScript)spawn("ship", new Vector3(60, -5, 100));
		ship.onShipSpawn(50, 0);
		EngineHost.Run(1.5f);
		ship.setDamage(50);
		// Killed at 1.5 s, the ship never shows its muzzle in the next 1.6 s.
		EngineHost.Run(1.6f);
		Assert.False(ship.fireScript.Muzzle.activeSelf);

		// A commando's death takes the base steps (the tag) and stops its turn toward the player.
		GameObject go = SceneKit.Make("Commando", null, typeof(BoxCollider), typeof(HealthScript), typeof(Animator));
		EnemyCommandoScript commando = go.AddComponent<EnemyCommandoScript>();
		commando.animator = go.GetComponent<Animator>();
		commando.healthScript = go.GetComponent<HealthScript>();
		commando.gunObject = go;
		commando.recycleDelay = 2;
		go.transform.position = p + new Vector3(50, 0, 0);
		commando.onSpawn(50, 0);
		commando.OnStartingFire();
		commando.setDamage(50);
		Assert.Equal("dead", go.tag);
		EngineHost.Run(0.5f);
		// Still unturned after 0.5 s, so the death stopped its turn toward the player.
		Assert.Equal(Quaternion.identity, go.transform.rotation);
	}
}
