/*
 * Fires an enemy's cannon at the player, choosing by gun type and, for planes, by movement type.
 * Helicopter routines loop until the player dies, plane machine guns fire a set number of shots,
 * and plane rockets fire once. Each shot flashes the muzzle and plays a sound; machine guns damage
 * the player directly, while rockets are taken from the pool and aimed at the player.
 */
using UnityEngine;
using System.Collections;


public class GenericCannonScript : MonoBehaviour
{
	public enum PlaneType{
		Helicopter,
		JetPlane
	}

	public enum GunType{
		MachineGun,
		Rocket
	}

	public PlaneType EnemyType;
	public GunType  Gun;
	
	public Transform fireTransform;

	public GameObject Muzzle;

	/// <summary>
	/// This is the damage per shot for machine guns and the damage passed to each rocket.
	/// </summary>
	[Range(1,20)]
	public int 		damage;
	/// <summary>
	/// fireRate is the number of seconds between shots in every looping routine.
	/// </summary>
	[Range(.1f, 2f)]
	public float 	fireRate;
	
	public int 		planeMgShots;

	public AudioSource fireSound;
	private PlayerScript player;

	private int gunId;
	private Vector3 MuzzleScale;
	private int startShots;
	


	void Awake(){
		player = Methods.getPlayer().GetComponent<PlayerScript>();
		MuzzleScale = Muzzle.transform.localScale;
	}

	public void resetCannon(){
		planeMgShots = startShots;
	}


	void OnEnable(){
		// The shot count is remembered on enable so that resetCannon can refill planeMgShots after
		// planeMgRoutine has counted it down.
		startShots = planeMgShots;
		GenericMovementScript.OnStartFiring += HandleOnStartFiring;
	}

	void OnDisable(){
		// Unsubscribing from the static event here stops a disabled cannon from still being
		// called.
		GenericMovementScript.OnStartFiring -= HandleOnStartFiring;
	}

	void HandleOnStartFiring (GenericMovementScript.MovementType movementType)
	{
	}

	

	/* ******************************************** ANIMATION STUFF ********************************** */

	void animateMuzzle(){
		Muzzle.SetActive(true);
		// The scale is restored before each shot because the tween below leaves the muzzle shrunk
		// to zero after 0.1 seconds.
		Muzzle.transform.localScale = MuzzleScale;
		LeanTween.scale(Muzzle, Vector3.zero, .1f).setOnComplete(onMuzzleComplete);
	}

	void onMuzzleComplete(){
		Muzzle.SetActive(false);
	}



	/* ######################################### GENERIC COROUTINES #############################*/

	IEnumerator hcMgRoutine(){
		while(!player.isPlayerDead()){
			animateMuzzle();
			Methods.playSound(fireSound);
			player.setDamage(damage, false);
			yield return new WaitForSeconds(fireRate);
		}
	}

	IEnumerator hcRocketRoutine(){
		while(!player.isPlayerDead()){
			animateMuzzle();
			Methods.playSound(fireSound);

			RocketScript rocket = PoolHandler.Instance.getRocket(transform.position);
			rocket.transform.LookAt(player.transform.position);
			rocket.fire(damage);
			yield return new WaitForSeconds(fireRate);
		}
		
	}

	void planeRocketRoutine(){
		animateMuzzle();
		
		// Unlike the helicopter rocket, this single shot starts from fireTransform, not from the
		// cannon's own position.
		RocketScript rocket = PoolHandler.Instance.getRocket(fireTransform.position);
		rocket.transform.LookAt(player.transform.position);
		rocket.fire(damage);
		Methods.playSound(fireSound);

	}

	IEnumerator planeMgRoutine(){
		// Each shot uses up one of planeMgShots, so the loop ends after that many shots or when
		// resetCannon refills the count.
		while(planeMgShots != 0){
			planeMgShots--;

			animateMuzzle();
			Methods.playSound(fireSound);
			player.setDamage(damage, false);
			yield return new WaitForSeconds(fireRate);
		}
		
	}

	
	public void hcFire(){
		switch(Gun){
		case GunType.MachineGun:
			// Coroutines are started by name so that stopFire can stop them by the same name.
			StartCoroutine("hcMgRoutine");
			break;
		case GunType.Rocket:
			StartCoroutine("hcRocketRoutine");
			break;
		}
		
	}
	
	public void planeFire(GenericMovementScript.MovementType mType){
		// A plane in PlaneRotate movement uses the helicopter machine-gun loop, which keeps firing
		// until the player dies or stopFire is called.
		if(mType == GenericMovementScript.MovementType.PlaneRotate){
			StartCoroutine("hcMgRoutine");
			return;
		}
		switch(Gun){
		case GunType.MachineGun:
			StartCoroutine("planeMgRoutine");
			break;
		case GunType.Rocket:
			planeRocketRoutine();
			break;
		}
	}

	public void stopFire(){
		if(EnemyType == PlaneType.Helicopter){
			StopCoroutine("hcMgRoutine");
			StopCoroutine("hcRocketRoutine");
		}
		else{
			StopCoroutine("planeMgRoutine");
			// hcMgRoutine is stopped for planes too, because planeFire starts it for PlaneRotate
			// movement.
			StopCoroutine("hcMgRoutine");
		}
	}
}
