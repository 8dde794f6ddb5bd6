/*
 * On death this enemy adds a random kill bonus, counts the kill and starts its particles; spawning
 * through onPlaneRocketSpawn turns those particles off again.
 */
using UnityEngine;
using System.Collections;

public class EnemyPlaneRocketScript : EnemyScript
{
	
	
	
	public override void playDeathAnimation ()
	{
		base.playDeathAnimation ();
		
		Constants.killBonus += Methods.getRandomNumber(17, 20);
		Constants.kill_count_planeRocket++;

        
		StartCoroutine("showParticles");
		
	}
	
	IEnumerator showParticles(){
		yield return new WaitForSeconds(0f);
		Methods.playSound(deathSound);
		particles.emit = true;
	}
	public override void OnStartingFire ()
	{
		//noop
	}


	
	public void onPlaneRocketSpawn(float pHealth, float pStopDistace){
		onSpawn(pHealth, pStopDistace);
		// Particles are switched off here because the death coroutine leaves them emitting.
		particles.emit = false;
	}
	
}
