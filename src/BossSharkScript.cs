/*
 * Boss shark variant. OnBossSpawn raises the global Constants.isBossShark flag, then calls
 * onSpawn, which skips normal movement for bosses, and then hands the waypoint parent to aiScript.
 * On death it adds the random kill bonus, counts a kill and increments the stored boss kills. It
 * unlocks an achievement when that stored total is exactly 1, 2, 5, 10 or 20.
 */
using UnityEngine;
using System.Collections;

public class BossSharkScript : BaseSharkScript {

	public BossAiScript aiScript;

	public override void playDeathAnimation ()
	{
		base.playDeathAnimation ();
		Constants.killBonus += Methods.getRandomNumber(17, 20);
		Constants.killcount_shark1++;
		PreferenceManager.IncBossKills ();
		bossAchievements ();
	}

	IEnumerator showParticles()
	{
		yield return new WaitForSeconds(0);
		Methods.playSound(deathSound);
		if (particles != null)
			particles.gameObject.SetActive(true);
	}

	public override void OnStartingFire ()
	{
		base.OnGunFired();
	}

	public void OnBossSpawn(float pHealth, bool killShot, GameObject wayPointParent)
	{
		// The flag must be raised before the boss dies so that recycleSelf counts this death
		// against TOTAL_BOSSES.
		Constants.isBossShark = true;
		onSpawn(pHealth, killShot);
		aiScript.startMovement(wayPointParent);
	}

	void bossAchievements()
	{
		int bossKills = PreferenceManager.GetBossKills ();

		switch (bossKills)
		{
		case 1:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_5");
			break;
		case 2:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_6");
			break;
		case 5:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_7");
			break;
		case 10:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_8");
			break;
		case 20:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_9");
			break;
		}
	}
}
