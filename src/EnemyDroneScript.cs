/*
 * On death this drone adds a kill bonus, counts the kill, stops its orbiting coroutine and spins
 * and falls for three seconds, with sound and particles starting two seconds in.
 */
using UnityEngine;
using System.Collections;

public class EnemyDroneScript : EnemyScript
{



	public override void playDeathAnimation ()
	{
		base.playDeathAnimation ();
		
		Constants.killBonus += Methods.getRandomNumber(17, 20);
		Constants.kill_count_drone++;
		
		StopCoroutine("rotateAroundPlayer");

		// 1080 degrees is three full turns, run together with a drop to y = -10 over the same 3
		// seconds.
		LeanTween.rotateY(gameObject, 1080, 3f);
		LeanTween.moveY(gameObject, -10f, 3f);

		StartCoroutine("showParticles");

	}

	IEnumerator showParticles(){
		yield return new WaitForSeconds(2f);
		Methods.playSound(deathSound);
		particles.emit = true;
	}

	public override void OnStartingFire ()
	{
		//NOOP
	}


	public void onDroneSpawn(float pHealth, float pStopDistace){
		onSpawn(pHealth, pStopDistace);
		particles.emit = false;
	}

}
