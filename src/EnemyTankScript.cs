/*
 * Tank enemy: when firing starts a coroutine turns only the turret toward the target, each shot
 * plays the fire sound, widens and flattens the barrel and kicks the tank back before tweening
 * both back, and death adds a random bonus and starts its particle emitter.
 */
using UnityEngine;
using System.Collections;

public class EnemyTankScript : EnemyScript
{
	private const float animZ = 1;
    private const float speed = 200;
	public GameObject tankBarrel;
	public GameObject tankTop;
	Vector3 barrelBaseScale;
	Vector3 basePosition;
	/// <summary>
	/// This field hides the base class's particles, so onTankSpawn and playDeathAnimation here use
	/// this emitter while base code uses its own.
	/// </summary>
	public ParticleEmitter particles;
	public AudioSource fireSound;

	public void onTankSpawn(float pHealth, float pStopDistace){
		onSpawn(pHealth,pStopDistace);
		particles.emit=false;
	}
	public override void OnGunFired()
	{
		base.OnGunFired();
		Methods.playSound(fireSound);
		barrelBaseScale = tankBarrel.transform.localScale;
		basePosition = transform.position;
		// A barrel of (1, 1, 1) becomes (2, 0.5, 1), with z always set to animZ; the scale returns
		// over 0.3 s and the tank slides 0.5 units back to basePosition over 1 s.
		tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x * 2, barrelBaseScale.y / 2, animZ);
		transform.position = basePosition - (transform.forward * 0.5f);
		LeanTween.scale(tankBarrel, barrelBaseScale, 0.3f);
		LeanTween.move(transform.gameObject, basePosition, animZ);
	}

	public override void OnStartingFire()
	{
		StartCoroutine("moveTankHead");
	}

	private IEnumerator moveTankHead()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			Quaternion targetRotation = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
			// Only tankTop rotates, at up to 200 degrees per second, so the hull keeps its
			// heading.
			tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, targetRotation, speed * Time.deltaTime);
			yield return Methods._sync(this);
		}
	}
	public override void playDeathAnimation()
	{
		base.playDeathAnimation();
		Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_TANK_MIN, STATCONSTANTS.BONUS_TANK_MAX);
		particles.emit = true;
		
	}
}
