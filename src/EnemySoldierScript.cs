/*
 * Soldier enemy driven by legacy Animation clips: spawning plays the run clip and shows the head
 * hit area, firing plays the firing clip, each shot plays the fire sound and squash-tweens the
 * gun, and death hides the head area, adds a random bonus and plays the front death clip.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
	public Animation anim;
	private AnimationClip clip;
	public GameObject gunObject;
	Vector3 baseGunScale;
	public AudioSource fireSound;
	public AudioSource stepsSound;

	public GameObject HeadArea;

	public void playStepSound()
	{
		Methods.playSound(stepsSound);
	}
	/// <summary>
	/// An overload beside the base onSpawn(float, float); it touches only sound, animation and the
	/// head area, leaving health and movement to the base method.
	/// </summary>
	public void onSpawn()
	{
		fireSound.Stop();

        HeadArea.SetActive(true);
        clip = anim.GetClip("soldierRun");
		anim.clip = clip;
		anim.Play();
	}
	public override void OnStartingFire()
	{
		stepsSound.Stop();
		baseGunScale = gunObject.transform.localScale;
		clip = anim.GetClip("soldierFiring");
		anim.clip = clip;
		anim.Play();
	}

	public override void OnGunFired()
	{
		base.OnGunFired();
		Methods.playSound(fireSound);
		// Uses the scale captured in OnStartingFire: (1, 1, 1) becomes (0.7, 1.3, 1) and tweens
		// back over 0.3 s.
		gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
		LeanTween.scale(gunObject, baseGunScale, 0.3f);
	}

	public override void playDeathAnimation()
	{
		fireSound.Stop();
		base.playDeathAnimation();

        /// HIDE HEAD AREA:::
        HeadArea.SetActive(false);

        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_SOLDIER_MIN, STATCONSTANTS.BONUS_SOLDIER_MAX);
		clip = anim.GetClip("soldierDieFront");
		anim.clip = clip;
		anim.Play();

	}

}
