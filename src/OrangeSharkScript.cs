/*
 * Orange shark variant. On death it adds Methods.getRandomNumber(17, 20) to the kill bonus and
 * counts a shark-3 kill. After a zero-second wait, showParticles replays the death sound and
 * activates the particles.
 */
using UnityEngine;
using System.Collections;

public class OrangeSharkScript : BaseSharkScript {

	public override void playDeathAnimation ()
	{
		base.playDeathAnimation ();
		Constants.killBonus += Methods.getRandomNumber(17, 20);
		Constants.killcount_shark3++;
		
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
	
	public void OnOrangeSharkSpawn(float pHealth, bool killShot)
	{
		onSpawn(pHealth, killShot);
	}
}
