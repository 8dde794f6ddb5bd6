/*
 * Base enemy behaviour extended by the soldier, commando, copter and tank scripts. onSpawn resets
 * health and state, caches the player, HUD and camera scripts, and starts the movement script.
 * setDamage lowers health and updates the bar; on the first drop to zero or below it stops firing,
 * decrements the remaining-unit count, raises OnEnemyKilled, disables the collider, runs the
 * overridable death animation and recycles the object after recycleDelay. A trigger whose name
 * contains "bound" sends the enemy back to its spawn point. Subclasses hook OnStartingFire,
 * OnGunFired and playDeathAnimation.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyScript : MonoBehaviour
{
  
    private const float speed = 5;
    private float MAX_HEALTH;
	private Bullet hitBullet;
    public GenericMovementScript movementScript;
	public GenericCannonScript cannonScript;
    public ParticleEmitter particles;
	public float rotationSpeed;
	public float moveSpeed;
    /// <summary>
    /// Static, so one subscription hears kills from every enemy.
    /// </summary>
    public static event System.Action OnEnemyKilled;
    float offsetForShake = -1;
	private GameObject target;
	private float health;
	private float stopDistance;
	private PlayerScript playerScript;
	private bool isFiring;
	private bool isAlive;
	private Transform targetTransform;
	public float recycleDelay;
    /// <summary>
    /// The first spawn skips the cannon and movement resets, since nothing has run yet; later
    /// recycled spawns reset both.
    /// </summary>
    bool firstTime = true;
	public AudioSource deathSound;
    private HudScript hud;
	private MouseLook MouseScript;
	private Vector3 spawnPosition;
    public HealthScript healthScript;
	public AudioSource flyBySound;

    void Start()
    {
    }


	public void onSpawn(float pHealth, float pStopDistamce)
	{
		gameObject.tag = "enemy";
		Constants.totalSpawn++;
		// The player lookup happens once and stays cached across recycled spawns.
		if (target == null)
		{
			target = GameObject.FindGameObjectWithTag("Player");
			playerScript = target.GetComponent<PlayerScript>();
		}
		// MAX_HEALTH keeps the spawn health so the bar can show a ratio: 30 of 120 gives 0.25.
		MAX_HEALTH=health = pHealth;
		stopDistance = pStopDistamce;
		isAlive = true;
		isFiring = false;

		gameObject.collider.enabled = true;
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		MouseScript = GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>();

		spawnPosition = transform.position;
	if(!firstTime){
			transform.position = spawnPosition;
		if(cannonScript!=null){
			cannonScript. resetCannon();
		}

		  if(movementScript!=null){
			movementScript.resetMovement();
		 }
	   }
		firstTime = false;

		if(movementScript!=null){
		  movementScript.startMovement();
		}
	}
	private void playFlyBySound()
	{
		Methods.playSound(flyBySound);
	}
	void OnTriggerEnter(Collider collider)
	{
		if (collider.name.Contains("bound"))
		{
			resetEnemySettings();
		}
	}
	public void resetEnemySettings(){
		transform.position = spawnPosition;
		if(cannonScript!=null){
			cannonScript.resetCannon();
		}
		if(movementScript!=null){
			movementScript.resetWrapSettings();
		}
	}

	public void setDamage(float damage)
	{
		health -= damage;
		setHealthBar();
		// isAlive makes the death branch run once; further hits only lower health. Health 10 hit
		// for 15 gives -5 and triggers death.
		if (health <= 0 && isAlive)
		{
			healthScript.enabled = false;
			if(cannonScript!=null){
				cannonScript. stopFire();
			}
			LMC.g_enemyUnitsRemaining--;
			if(OnEnemyKilled!=null){
			OnEnemyKilled();
			}
			isAlive = false;
			transform.collider.enabled=false;
			stopMovement();
			float Distance=Vector3.Distance(playerScript.gameObject.transform.position,gameObject.transform.position);
			
			playDeathAnimation();				
			StartCoroutine("recycleSelf");
		}	
	}

	private void stopMovement(){
	}

	private void setHealthBar()
	{
		// On the killing hit isAlive is still true here, so the bar updates once before the death
		// branch disables it.
		if (!isAlive)
		{
			return;
		}
		healthScript.enabled = true;
		
		healthScript.setHealth(health / MAX_HEALTH);
    }
	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(recycleDelay);
		Methods.stopSound(flyBySound);
        this.Recycle<EnemyScript>();
    }


    // just for calling during death..
    public virtual void playDeathAnimation()
    {
		MouseScript.SlowThenStopGuns();

        gameObject.tag = ("dead");
        LeanTween.moveLocalY(gameObject, 0, 3);
		Methods.playSound(deathSound);
		PreferenceManager.upgradeKillShots(1);
		int shots=PreferenceManager.getKillShots();
		Debug.Log(  "+++++++++++Kill Shots+++++++++"+shots);
    }

	public virtual void OnStartingFire()
	{
		
	}

	public virtual void OnGunFired()
	{
	}


	public void lookAtPlayer()
	{		

		transform.LookAt(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position);
		// Keeps only the yaw so the enemy stays upright when the player is higher or lower.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
	}
	public GameObject getTarget(){
		return target;
	}

}
