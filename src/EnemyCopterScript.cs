/*
 * Copter enemy with no firing behaviour: onCopterSpawn spawns it with particles off, and death
 * adds a random bonus, spins it three turns while moving to y = -10 over 3 s, then after 2 s plays
 * the death sound and starts the particles.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript {

	public override void playDeathAnimation()
	{
		base.playDeathAnimation();
		Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_COPTER_MIN, STATCONSTANTS.BONUS_COPTER_MAX);
		StopCoroutine("rotateAroundPlayer");

		LeanTween.rotateY(gameObject, 360 * 3, 3);
		LeanTween.moveY(gameObject, -10, 3);
		StartCoroutine("showParticles");
		
	}

	private IEnumerator showParticles()
	{
		yield return new WaitForSeconds(2);
		Methods.playSound(deathSound);
		this.particles.emit = true;
	}

	public override void OnStartingFire()
	{
	}

	public void onCopterSpawn(float pHealth, float pStopDistace){
		onSpawn(pHealth,pStopDistace);
		particles.emit=false;
	}

}
