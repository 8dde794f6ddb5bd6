/*
 * Checks the numbers and limits the menu and level flows depend on: stage gem rewards, shark
 * health and death counting, stage cash, energy refill and use, store prices and maximums, and
 * object pool reuse. Most tests call the game classes directly; some build scenes through the
 * host. J19 subscribes to a static kill event and switches a static flag, and undoes both in a
 * finally block.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules, branches and limits the jobs rest on: rewards, shark deaths by kind, energy limits,
/// store prices and limits, pool reuse.
/// </summary>
public class RulesTests : GameTest
{
	[Fact]
	public void J22_stage_gems_are_2_plus_2_at_70_percent_health_plus_4_on_a_boss_level_and_level_1_sharks_have_24()
	{
		AsLevelManager level7 = new AsLevelManager(7), level10 = new AsLevelManager(10);
		// 69.9 percent health stays at the base 2 gems and 70 adds 2; on boss level 10 the base
		// rises to 6, and to 8 with full health.
		Assert.Equal(2, level7.calculateStagebonus(69.9f));
		Assert.Equal(4, level7.calculateStagebonus(70));
		Assert.Equal(6, level10.calculateStagebonus(0));
		Assert.Equal(8, level10.calculateStagebonus(100));

		AsLevelManager level1 = new AsLevelManager(1);
		// On level 1 the first and last kinds both have 24 health.
		Assert.Equal(24f, level1.getEnemyHealth(0));
		Assert.Equal(24f, level1.getEnemyHealth(3));
	}

	[Fact]
	public void J19_each_kind_dies_once_counts_into_its_own_kind_and_the_level_pays_by_kind_plus_the_boss()
	{
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.setLevelNumber(10);
		// Splash runs first so the game is set up before New_Swamp is loaded on level 10.
		EngineHost.LoadScene("Splash");
		EngineHost.Run(0.2f);
		EngineHost.LoadScene("New_Swamp");
		EngineHost.Frame();
		EnemySpawnManager spawner = Object.FindObjectOfType<EnemySpawnManager>();
		AsLevelManager level = spawner.getLevelManager();
		BaseSharkScript[] prefabs = { spawner.graySharkPrefab, spawner.greenSharkPrefab, spawner.orangeSharkPrefab, spawner.blackSharkPrefab };
		int left = LMC.g_enemyUnitsRemaining, killed = 0;
		Action onKilled = () => killed++;
		BaseSharkScript.OnEnemyKilled += onKilled;
		try
		{
			float total = 0;
			for (int i = 0; i < 4; i++)
			{
				// Each kind is spawned from the pool well away from the player, with the level's
				// health for that kind.
				BaseSharkScript shark = ObjectPool.Spawn(prefabs[i], new Vector3(0, -20, 300));
				float health = level.getEnemyHealth(i);
				total += health;
				shark.onSpawn(health, false);
				// The tutorial's kill shot takes no damage.
				Constants.isTutorialKillShot = true;
				shark.setDamage(health);
				Constants.isTutorialKillShot = false;
				// The tutorial kill shot does no damage, so the health bar stays off.
				Assert.False(shark.healthScript.enabled);
				// Half the health shows the bar and leaves the shark alive; the second half kills
				// it.
				shark.setDamage(health / 2);
				Assert.True(shark.healthScript.enabled && shark.sharkAlive());
				shark.setDamage(health / 2);
				// A hit after death must not count again: the kill count still equals the number
				// of kinds done so far.
				shark.setDamage(health);
				Assert.False(shark.sharkAlive());
				Assert.Equal(i + 1, killed);
			}
			// Each death also reduces the units remaining in the level by one.
			Assert.Equal(left - 4, LMC.g_enemyUnitsRemaining);
			Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Constants.killcount_shark1, Constants.killcount_shark2, Constants.killcount_shark3, Constants.killcount_shark4 });

			// One kill of each kind pays 2 x (0.5..0.7 x their health), plus the boss's health.
			UnityEngine.Random.seed = 5;
			// Seeding 5 before both draws makes this draw equal the one inside
			// calculateStageCompletionCash; for example, 600 gives 0.6, and (int)(0.6 * total) * 2
			// + 2400 is expected.
			float multiplier = Methods.getRandomNumber(500, 700) / 1000f;
			UnityEngine.Random.seed = 5;
			Assert.Equal((int)(multiplier * total) * 2 + 2400, level.calculateStageCompletionCash());
		}
		finally
		{
			// Both are static and outlive the test, so they are undone even if an assert fails.
			Constants.isTutorialKillShot = false;
			BaseSharkScript.OnEnemyKilled -= onKilled;
		}
	}

	[Fact]
	public void J11_energy_stops_at_100_fills_after_3000_s_away_and_still_allows_a_level_at_exactly_10()
	{
		PreferenceManager.setEnergy(95);
		// The handler reads its last-saved time from this key; saving now means no time has passed
		// away.
		PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
		EngineHost.BeginBuild();
		new GameObject("Energy", typeof(EnergyHandler));
		EngineHost.EndBuild();
		EnergyHandler energy = EnergyHandler.Instance;
		// 300 s of play raise 95 to the full bar and no further.
		EngineHost.Run(300);
		Assert.Equal(1f, energy.getEnergyInPercent());

		EngineHost.ApplicationPause(true);
		Assert.Equal(100f, PreferenceManager.getEnergy());
		PreferenceManager.setEnergy(5);
		// A saved time 3600 s ago is more than the 3000 s it takes to fill, so resuming refills 5
		// straight to 100.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-3600).ToBinary().ToString());
		EngineHost.ApplicationPause(false);
		Assert.Equal(1f, energy.getEnergyInPercent());
		Assert.Equal(100f, PreferenceManager.getEnergy());

		// Nine levels at 10 each leave exactly 10, which is still enough; the tenth leaves 0.
		for (int i = 0; i < 9; i++) energy.consumeEnergyForLevel();
		Assert.True(energy.isEnergyAvailable());
		energy.consumeEnergyForLevel();
		Assert.False(energy.isEnergyAvailable());
	}

	[Fact]
	public void J8_shield_price_steps_at_levels_6_and_12_stability_costs_more_and_stops_at_its_minimum_and_the_exact_price_buys()
	{
		Constants.isEnergyBarTweening = false;
		PreferenceManager.setStoreTutorialShowin();
		Commands game = new Commands { Out = System.IO.TextWriter.Null };
		game.StartGame();
		Assert.True(game.Tap("Store") && game.Tap("ShipUpgrades"));
		NewStoreScript store = Object.FindObjectOfType<NewStoreScript>();
		int[] prices = new int[4], levels = { 5, 6, 11, 12 };
		for (int i = 0; i < 4; i++)
		{
			PreferenceManager.setInvisiabilityLevel(levels[i]);
			// Shield prices step up at levels 6 and 12: 21 then 29, and 44 then 59.
			prices[i] = store.getInvulCost();
		}
		Assert.Equal(new[] { 21, 29, 44, 59 }, prices);

		Assert.Equal(500, store.getShipStabilityPrice());
		game.Tap("UpgradeStability");
		Assert.Equal(15000 - 500, PreferenceManager.getPlayerCash());
		// A stability upgrade costs 500 cash, lowers stability to 4.8 and raises the next price to
		// 1805.
		Assert.Equal(4.8f, PreferenceManager.getShipStability(), 3);
		Assert.Equal(1805, store.getShipStabilityPrice());
		PreferenceManager.setPlayerCash(30000);
		// At 0.5 one more upgrade reaches the minimum and replaces the upgrade button with
		// StabilityMaxed.
		PreferenceManager.setShipStability(0.5f);
		game.Tap("UpgradeStability");
		Assert.NotNull(GameObject.Find("StabilityMaxed"));
		Assert.Null(GameObject.Find("UpgradeStability"));

		// Exactly the price buys the shield; then too few gems buy nothing and open the gem packs.
		PreferenceManager.setPlayerCoins(59);
		game.Tap("UpgradeShield");
		Assert.Equal(13, PreferenceManager.getInvisiabilityLevel());
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		game.Tap("UpgradeShield");
		Assert.Equal(13, PreferenceManager.getInvisiabilityLevel());
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		Assert.NotNull(GameObject.Find("GemPacks"));
		Assert.Null(GameObject.Find("CashPacks"));

		// A grenade rate upgrade raises the grenade rate and leaves the selected gun's; the stepped
		// value climbs from its minimum to its maximum.
		new PreferenceManager().upgradeGrenadeGunRate(5);
		Assert.Equal(PreferenceManager.BASE_GRENADE_GUN_RATE + 5, PreferenceManager.getGrenadeGunRate());
		Assert.Equal(PreferenceManager.BASE_AIR_GUN_RATE_1, PreferenceManager.getAirGunRate(Constants.currentSelectedGunRate));
		Assert.Equal(200f, Methods.getIncrementValue(100, 400, 1, 2), 3);
		Assert.Equal(400f, Methods.getIncrementValue(100, 400, 2, 2), 3);
	}

	[Fact]
	public void J30_a_pool_made_twice_keeps_its_copies_a_recycled_copy_is_reused_and_recycling_twice_returns_it_once()
	{
		Transform prefab = EngineHost.AsPrefab(SceneKit.Make("Thing", null, true)).transform;
		ObjectPool.CreatePool(prefab, 2);
		// A second CreatePool for the same prefab keeps the 2 copies the first call made instead
		// of making 5.
		ObjectPool.CreatePool(prefab, 5);
		Assert.Equal(2, ObjectPool.Count(prefab));
		Transform copy = ObjectPool.Spawn(prefab, Vector3.one);
		Assert.Equal(1, ObjectPool.Count(prefab));
		Assert.True(copy.gameObject.activeSelf);
		Assert.Equal(Vector3.one, copy.transform.position);
		ObjectPool.Recycle(copy);
		// Recycling the same copy twice adds it back only once, so the count returns to 2, not 3.
		ObjectPool.Recycle(copy);
		Assert.False(copy.gameObject.activeSelf);
		Assert.Equal(2, ObjectPool.Count(prefab));
		Transform first = ObjectPool.Spawn(prefab), second = ObjectPool.Spawn(prefab);
		// One of the next two spawns reuses the recycled copy, and the pool is then empty.
		Assert.True(first == copy || second == copy);
		Assert.Equal(0, ObjectPool.Count(prefab));
	}
}
