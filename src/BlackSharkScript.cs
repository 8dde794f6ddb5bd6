/*
 * Black shark variant. On death it adds Methods.getRandomNumber(17, 20) to the kill bonus and
 * counts a shark-4 kill. After a zero-second wait, showParticles plays the death sound again and
 * activates the particles.
 */
using UnityEngine;
using System.Collections;

public class BlackSharkScript : BaseSharkScript {

	public override void playDeathAnimation ()
	{
		base.playDeathAnimation ();
		Constants.killBonus += Methods.getRandomNumber(17, 20);
		Constants.killcount_shark4++;

		StartCoroutine("showParticles");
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

	public void OnBlackSharkSpawn(float pHealth, bool killShot)
	{
		onSpawn(pHealth, killShot);
	}
}
