/*
 * Commando enemy: once firing starts it switches its animator to the fire state and turns its
 * whole body toward the target each frame; each shot squashes the gun and tweens it back, and
 * death stops the turning, adds a random kill bonus and sets the death state.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript
{
	private const float speed = 200;
	public Animator animator;
	public GameObject gunObject;
	Vector3 baseGunScale;
	public override void OnStartingFire()
	{
		baseGunScale = gunObject.transform.localScale;
		animator.SetInteger("State", ANIMSTATES.SOLDIER.FIRE);
		StartCoroutine("moveHead");
	}

	public override void OnGunFired()
	{
		base.OnGunFired();
		// A resting scale of (1, 1, 1) jumps to (0.7, 1.3, 1) and tweens back over 0.3 s;
		// baseGunScale is only set in OnStartingFire, so that call must come first.
		gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, 0.3f);
    }

	public override void playDeathAnimation()
	{
		base.playDeathAnimation();
		StopCoroutine("moveHead");

		Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_COMANDER_MIN, STATCONSTANTS.BONUS_COMANDER_MAX);
		animator.SetInteger("State", ANIMSTATES.SOLDIER.DEATH);
		
	
	}

	private IEnumerator moveHead()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			Quaternion targetRotation = Quaternion.LookRotation(getTarget().transform.position - transform.position);
			// Turns at most 200 degrees per second, so a target 90 degrees off is faced in about
			// 0.45 s.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, speed * Time.deltaTime);
			yield return Methods._sync(this);
		}
	}
}
