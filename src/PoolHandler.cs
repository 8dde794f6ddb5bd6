/*
 * Gives other scripts one shared spawner for rockets, ship rockets, fire effects, blood splashes
 * and spit effects, all created through ObjectPool. Only the blood splash pool, sized by
 * bloodSplashQuantity, and the spit pool, sized 3, are created here. Blood and spit effects are
 * started right after spawning. Rockets and fire effects are returned for the caller to start.
 */
using UnityEngine;

public class PoolHandler : MonoBehaviour {
	
	public RocketScript rocketPrefab;
	public ShipRocketScript shipRocketPrefab;
	public FireEffectParticleScript fireEffectPrefab;
	public DeathBloodParticleScript bloodSplashPrefab;
	public SpitParticleScript spitPrefab;
	
	public int rocketQuantity;
	public int fireEffectQuantity;
	public int bloodSplashQuantity;
	
	public static PoolHandler Instance { get; private set; }
	
	// Use this for initialization
	void Awake () 
	{
		// The static Instance is set in Awake, so callers can reach the pools through
		// PoolHandler.Instance once this object has woken.
		Instance = this;
		
		ObjectPool.CreatePool<DeathBloodParticleScript>(bloodSplashPrefab, bloodSplashQuantity);
		ObjectPool.CreatePool<SpitParticleScript>(spitPrefab, 3);
	}
	
	public void animateBloodEffect(Vector3 pos)
	{
		DeathBloodParticleScript bloodSplash = ObjectPool.Spawn<DeathBloodParticleScript>(bloodSplashPrefab, pos);
		bloodSplash.animate();
	}
	
	public RocketScript getRocket(Vector3 position)
	{
		RocketScript rocket = ObjectPool.Spawn<RocketScript>(rocketPrefab, position);
		return rocket;
	}

	public ShipRocketScript getShipRocket(Vector3 position)
	{
		ShipRocketScript rocket = ObjectPool.Spawn<ShipRocketScript>(shipRocketPrefab, position);
		return rocket;
	}
	
	public FireEffectParticleScript getFireEffect(Vector3 position)
	{
		FireEffectParticleScript fire = ObjectPool.Spawn<FireEffectParticleScript>(fireEffectPrefab, position);
		return fire;
	}
	
	//boss spit
	public void spit(Vector3 pos, Vector3 target,bool isBossSpit)
	{
		SpitParticleScript spit = ObjectPool.Spawn<SpitParticleScript>(spitPrefab, pos);
		// The spawned spit plays its particles toward the target, and isBossSpit is passed through
		// unchanged.
		spit.playParticles(target,isBossSpit);
	}

}
