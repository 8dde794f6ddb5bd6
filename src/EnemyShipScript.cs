/*
 * Spawns a ship facing the player at zero scale, grows it to full size over three seconds and only
 * then lets its ShipFireScript start firing. Death adds a kill bonus, stops firing and delays
 * sound and particles by two seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyShipScript : EnemyScript
{

	public ShipFireScript fireScript;

	public override void playDeathAnimation ()
	{
		// Cancels the grow tween first, so a ship killed while it grows never starts firing.
		LeanTween.cancel(gameObject);
		base.playDeathAnimation ();

		Constants.killBonus += Methods.getRandomNumber(17, 20);

		StartCoroutine("showParticles");
		fireScript.stopFiring();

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


	
	public void onShipSpawn(float pHealth, float pStopDistace){
		lookAtPlayer();
		transform.localScale = Vector3.zero;
		onSpawn(pHealth, pStopDistace);
		particles.emit = false;
		// The completion callback is the only place firing starts, so playDeathAnimation
		// cancelling this tween also stops firing from ever starting.
		LeanTween.scale(gameObject, Vector3.one, 3f).setOnComplete(onTweenComplete);
	}

	private void onTweenComplete() {
		fireScript.startFiring();
	}

}
