using UnityEngine;
using System.Collections;

/*
 * Generic Code. Used for all the different gun. 
 * This code will take care of firing the bullets
 * on the crrospnding point of the gun.
 */
public class Canon : MonoBehaviour {

	public bool	isFiredByPlayer = true;		// Decide whether the cannon will be fired br player or enemy
	
	public Bullet bulletPrefab;

	
	public float    rateOfFire              = 0.25f;   // Will it fire repeatedly
	public float	angleOfFire				= 90;		// No use of this as of now. Remove if required
	public int 		numberOfBullets 		= 2;		// Amount of multiple bullets to be fired
	public float	bulletSpeed 			= 10;		
	public float    startDelay              = 1; 		// Intial delay before firing the gun
	
	public float	followShotTolerance 	= 2;		// The distance from which the bullets start following
	
	public Constants.Bullet_Pattern mBulletPattern;

	
	public bool 	isPlayerBullet 			= true;		// This is toggled in case of Amazon
											   			// Bullets are designed to kill the enemy. 
														// If this is true, it will not kill player
	
	public bool	    isTriggerOn;						// single Fire limit. Enable to stop auto single fire

	bool			isFiring;
	Transform       BulletTransform;
	public float 	mBulletDamage;

	private const int MULTISHOT_2 = 2;
	private const int MULTISHOT_3 = 3;
	private const int MULTISHOT_5 = 5;


	// Use this for initialization
	void Start () {
		
		if(isFiredByPlayer){
			setBulletDmaage();
		}
		
		if(isTriggerOn){
			this.triggerOn (); 			// Start to trigger onlce if auto is toggled
		}

		ObjectPool.CreatePool <Bullet> (bulletPrefab);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/*
	 * Triggers the gun to fire bullets once
	 */
	public void triggerOn(){

		isTriggerOn = true;

		if(!isFiring) {
			isFiring = true;
		}
	}
	
	/*
	 * Disables the triggering of the gun to fire bullets which are being called
	 * on clicking the button
	 */
	public void triggerOff(){
		isTriggerOn = false;
	}

	/// <summary>
	/// Stores the muzzle transform that every spawned bullet copies, so this must run before any
	/// shot.
	/// </summary>
	public void setFire (Transform posTransform){
		// Used for multiple shot
		BulletTransform = posTransform;

		if (isFiredByPlayer) {
			Invoke("Fire", startDelay);
		} else {
			StartCoroutine("continuousFire", startDelay);
		}	
	}

	/*
	 * Used to stop gun fire in CPU
	 */
	public void stopCPUFire() {
		StopCoroutine ("continuousFire");
	}

	private void Fire () {

		// Skips firing while the gun's object is inactive.
		if (!gameObject.activeSelf) {
			return;
		}
		switch (mBulletPattern) {
		case Constants.Bullet_Pattern.STRAIGHT:
			straightFire();
			break;
		case Constants.Bullet_Pattern.FOLLOW:
			followFire();
			break;
		}
		
		if(isTriggerOn){	   // check if the single fire is enabled and single fire has already occured
		}else{
			isFiring = false;
		}    
	}

	IEnumerator continuousFire()
	{
		while (true) {
			Fire ();
			// rateOfFire is the number of seconds between shots; the default of 0.25 gives four
			// shots a second.
			yield return new WaitForSeconds(rateOfFire);
		}
	}

	private void straightFire () {
		Bullet bullet = getBullet ();
		bullet.shootSpeed = bulletSpeed;
		bullet.fire ();
	}

	/// <summary>
	/// Player bullets chase the first object tagged enemy, and none is spawned when no enemy
	/// exists; enemy bullets chase the player.
	/// </summary>
	private void followFire () {
		GameObject target;

		if (isFiredByPlayer) {			
			target = GameObject.FindGameObjectWithTag(Constants.T_ENEMY);
			
			if(target == null) {
				return;
			}	
		} else {
			target = GameObject.FindGameObjectWithTag(Constants.T_PLAYER).gameObject;
		}

		Bullet bullet = getBullet ();
		bullet.shootSpeed = bulletSpeed;							
		bullet.startFollowShot(target, bulletSpeed, followShotTolerance);
	}

	/// <summary>
	/// Spawns a new bullet
	/// </summary>
	/// <returns>The bullet.</returns>
	private Bullet getBullet(){
		Bullet bullet = ObjectPoolExtensions.Spawn<Bullet>(bulletPrefab, BulletTransform.position, BulletTransform.rotation);
		// Side and damage are passed on every spawn, because the bullet may be a reused pooled
		// instance.
		bullet.onSpawn(isPlayerBullet, mBulletDamage);
		return bullet;
	}

	private void setBulletDmaage(){
		// Damage is the stored value for the selected gun-attack key, read once at Start.
		mBulletDamage = PreferenceManager.getAirGunAttack (Constants.currentSelectedGunAttack);
	}
}
