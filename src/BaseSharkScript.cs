/*
 * Runs one pooled shark enemy's life from spawn to recycle. onSpawn picks the finned or finless
 * model, resets health, finds the player, HUD and camera by tag, and starts SharkMovementScript
 * unless the shark is a boss. Damage comes in through setDamage, from mine and airstrike triggers
 * or from outside callers. It updates the health bar, and the first time health reaches zero or
 * below it fires OnEnemyKilled, disables the colliders, plays the death sequence and starts
 * recycleSelf. Subclasses override playDeathAnimation to add scoring, and boss deaths count down
 * Constants.TOTAL_BOSSES so the last one schedules level completion.
 */
using UnityEngine;
using System.Collections;

public class BaseSharkScript : MonoBehaviour {

	/// <summary>
	/// Raised from setDamage once per death, when health first reaches zero or below while alive;
	/// being static, one subscription hears every shark.
	/// </summary>
	public static event System.Action OnEnemyKilled;

	/// <summary>
	/// Seconds that delayLevelComplete is deferred once the last boss's recycle delay has passed.
	/// </summary>
	private const float BOSS_DEATH_DELAY = 2;

	public bool isBoss;

	private const float speed = 5;
	public SnakeAnimator anim;
	public ParticleEmitter particles;

	/// <summary>
	/// Health at the last onSpawn and the divisor for the bar fraction; e.g. 25 health of 100 shows
	/// 0.25.
	/// </summary>
	float MAX_HEALTH;

	private GameObject target;
	private float health;
	private Bullet hitBullet;
	private PlayerScript playerScript;
	private Transform targetTransform;
	public float recycleDelay;
	public AudioSource deathSound;

	HudScript hud;
	MouseLook MouseScript;
	private float offsetForShake = -1f;

	Vector3 spawnPosition;

	public HealthScript healthScript;

	public AudioSource flyBySound;

	/// <summary>
	/// Makes death handling run once, so later hits cannot count a second kill; also gates
	/// setHealthBar and the movement attacks.
	/// </summary>
	bool isAlive;
	bool firstTime = true;

	public SharkMovementScript movement;

	public BoxCollider bodyCollider;
	public BoxCollider headCollider;

	public GameObject targetSprite;
	public GameObject FinsModel;
	public GameObject NoFinsModel;

	public AudioSource biteSound;
	public AudioSource swimSound;

	public bool isWithFins;

	public GameObject spitPoint;
	public AudioSource spitSound;

	public AudioSource[] roarSound;
	EnemySpawnManager spawnManager;

	void Start ()
	{

	}
	
	public void playBiteSound()
	{
		Methods.playSound (biteSound);
	}

	/// <summary>
	/// Sets current health only, leaving MAX_HEALTH alone; a later onSpawn overwrites it.
	/// </summary>
	public void setTutorialHealth(float pHealth)
	{
		health = pHealth;
	}

	public void onSpawn(float pHealth, bool isKillShot)
	{
		Debug.Log("IsFins" + isWithFins);
		// Kill-shot spawns always use the finless model, whatever the inspector flag says.
		if(isKillShot)
		{
			isWithFins = false;
		}
		if(isWithFins)
		{
			if(FinsModel != null)
			{
				FinsModel.SetActive (true);
				gameObject.GetComponent<SnakeAnimator>().anim = FinsModel.GetComponent<Animation>();
			}
			NoFinsModel.SetActive (false);
		}
		else if(!isWithFins)
		{
			// The animator's Animation is only re-pointed to the finless model when a finned model
			// exists; otherwise the existing reference is kept.
			if(FinsModel != null)
			{
				FinsModel.SetActive (false);
				gameObject.GetComponent<SnakeAnimator>().anim = NoFinsModel.GetComponent<Animation>();
			}
			NoFinsModel.SetActive (true);
		}
		GetComponent<SnakeAnimator> ().enabled = true;
		Debug.Log("isModelwithFins" + isWithFins);
		// Death retags the object as dead, so a pooled reuse needs the enemy tag restored here.
		gameObject.tag = "enemy";
		Constants.totalSpawn++;
		Methods.playSound (swimSound);
		// The player lookup is cached across respawns; only the first spawn searches by tag.
		if(target == null)
		{
			target = GameObject.FindGameObjectWithTag("Player");
			playerScript = target.GetComponent<PlayerScript>();
		}
		
		// Both are set together so a fresh spawn shows a full bar (fraction 1).
		MAX_HEALTH = health = pHealth;
		isAlive = true;
		bodyCollider.enabled = true;
		// The head collider stays off until enableHeadcollider during the kill-shot jump; until
		// then the body takes the hits.
		if(headCollider != null)
		{
			headCollider.enabled = false;
		}
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		MouseScript = GameObject.FindWithTag("MainCamera").GetComponent<MouseLook>();
		// Remembered so that resetEnemySettings can put the shark back here.
		spawnPosition = transform.position;

		// Bosses are moved by BossSharkScript.OnBossSpawn, which starts the boss AI after this
		// returns.
		if(!isBoss)
		{
			movement.startMovement(isKillShot);
		}
	}
	
	public PlayerScript getPlayer()
	{
		return playerScript;
	}
	
	void playFlyBySound()
	{
		Methods.playSound(flyBySound);	
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Hits are matched by collider name; a mine deals its own Damage and is then handed back
		// through onRecycle.
		if(collider.name == Constants.N_MINE)
		{
			MineItemScript mine = collider.GetComponent<MineItemScript>();
			setDamage(mine.Damage);
			mine.onRecycle();
		}
		else if(collider.name == Constants.N_A_EXPLOSION)
		{
			setDamage(Constants.AIRSTRIKE_DAMAGE);
		}
	}
	
	public void resetEnemySettings()
	{
		transform.position = spawnPosition;
	}

	public void setDamage(float damage)
	{
		// While the tutorial kill-shot flag is set, all damage is ignored; killShotCoroutine
		// clears the flag when the jump starts.
		if(Constants.isTutorialKillShot)
		{
			return;
		}
		health -= damage;
		setHealthBar ();
		// isAlive makes this branch run only once: 10 health hit for 30 drops to -20 and dies, and
		// a later hit leaves health negative but skips here.
		if(health <= 0 && isAlive)
		{
			healthScript.enabled = false;

			// The global remaining count drops once per kill, before any OnEnemyKilled listener
			// runs.
			LMC.g_enemyUnitsRemaining--;
			if(OnEnemyKilled != null)
			{
				OnEnemyKilled();
			}

			bodyCollider.enabled = false;
			isAlive = false;
			transform.collider.enabled = false;
			float distFromPlayer = Vector3.Distance (playerScript.gameObject.transform.position, gameObject.transform.position);
			
			playDeathAnimation();
			StartCoroutine("recycleSelf");
		}
	}

	public bool sharkAlive()
	{
		return isAlive;
	}

	void setHealthBar()
	{
		// The killing hit still reaches this point before isAlive is cleared, so it passes a
		// fraction at or below zero, e.g. -20/100 = -0.2, just before healthScript is disabled.
		if(!isAlive)
		{
			return;
		}
		healthScript.enabled = true;
		healthScript.setHealth (health / MAX_HEALTH);
	}
	
	IEnumerator recycleSelf()
	{

		// Waits recycleDelay so the death sequence can play before the object goes back to the
		// pool.
		yield return new WaitForSeconds(recycleDelay);
		if (Constants.isBossShark)
		{
			// Each boss-wave death decrements the total; only the death that reaches zero clears
			// the flag and schedules delayLevelComplete, which uses the spawnManager looked up
			// just above.
			Constants.TOTAL_BOSSES--;
			spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
			if (Constants.TOTAL_BOSSES == 0)
			{
				Constants.isBossShark = false;
				Invoke("delayLevelComplete",BOSS_DEATH_DELAY);
			}
			this.Recycle();
		}
		else
		{
			this.Recycle();
		}
	}
	void delayLevelComplete()
	{
		spawnManager.tutorialLevelComplete();
	}

	public void instantRecycle()
	{
		// Restores normal time first, because a kill-shot may have left slow motion on.
		Time.timeScale = 1;
		this.Recycle();
	}

	public virtual void playDeathAnimation()
	{
		// Slow motion is undone only when the scale equals the slow-mo value, so other time scales
		// are left alone.
		if(movement != null && movement.IsKillShot && Time.timeScale == Constants.SLOW_MO_SCALE)
		{
			Time.timeScale = 1;
			Debug.Log("Scale set back");
		}
		Methods.stopSound(swimSound);
		Vector3 pos = gameObject.transform.position;
		// An attacking shark sinks 10 and moves 3 along z over one second, e.g. from (0,5,20) to
		// (0,-5,23).
		Vector3 newPos = new Vector3 (pos.x, pos.y - 10, pos.z + 3);

		if(movement != null)
		{
			movement.stopMovement ();
		}

		if(anim.getCurrentAnim() == SnakeAnimator.AnimState.ATTACK)
		{
			LeanTween.move(gameObject, newPos, 1);
		}

		anim.playAnimation(SnakeAnimator.AnimState.DEATH, false);
		Vector3 posForParticle = new Vector3(transform.position.x, Constants.BLOOD_Y, transform.position.z);
		PoolHandler.Instance.animateBloodEffect(posForParticle);
		// The marker's ping-pong scale tween is cancelled before its scale is reset, otherwise the
		// tween would keep changing it.
		LeanTween.cancel(targetSprite);
		targetSprite.SetActive (false);
		targetSprite.transform.localScale = new Vector3 (1, 1, 1);
		MouseScript.SlowThenStopGuns();
		gameObject.tag = ("dead");
		Methods.playSound (deathSound);
		PreferenceManager.upgradeKillShots (1);
		int kills = PreferenceManager.getKillShots ();

		// Exact matches only, so each achievement fires on the kill that reaches 1, 5, 10 or 50.
		switch (kills)
		{
		case 1:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_1");
			break;
		case 5:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_2");
			break;
		case 10:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_3");
			break;
		case 50:
			PlayServicesManager.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_4");
			break;
		}
	}
	
	public virtual void OnStartingFire()
	{}
	
	public virtual void OnGunFired()
	{}

	public void enableHeadcollider()
	{
		if(headCollider != null)
		{
			headCollider.enabled = true;
		}
		bodyCollider.enabled = false;
		targetSprite.SetActive (true);
		// Pulses the marker between scale 1 and 1.2 every 0.25 s; estimated time keeps the pulse
		// running at a steady pace under the slow-motion scale.
		LeanTween.scale (targetSprite, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong().setUseEstimatedTime(true);
	}

	public void lookAtPlayer()
	{
		transform.LookAt (GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position);
		// Keeps only the yaw, so the shark turns to face the player without tilting.
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
	}

	public GameObject getTarget()
	{
		return target;
	}
}
