/*
 * Player state for health, damage, death, shield, hit flash and moving between checkpoints.
 * Rockets entering the trigger reach setDamage, which, unless the shield is up or the player is
 * dead, shakes the camera and lowers health, then either flashes the hit sprite or, at zero,
 * disables controls, hides the guns, plays the death tweens and later raises OnGameOver.
 * moveplayer drives the NavMeshAgent to a checkpoint, then hides that checkpoint's gun, restores
 * the guns and opens the tutorial or store. Start fetches the agent, so it must run before
 * moveplayer.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour
{
    public Timer timer;
	private const float SHIELD_OFFSET_TIME = 5;
	private const float SHIELD_TWEEN_TIME = 2;
    public EnemySpawnManager spawnManager;
    public HudScript hudScript;
	public bool immortal;
	private const float MAX_HEALTH = 100;
	public GameObject guns;
	public MouseLook controlScript;
	public GameObject shield;
	public GameObject HUDItems;
	public float dirNum;
	public bool isHit;
	private RocketScript hitBullet;
	private float health;
	private bool isDead;
	public static event System.Action OnShieldDisaled;
	public static event System.Action OnGameOver;
	public Transform movTransform;
	private Vector3 startLocalPos;
	private float shieldTime = SHIELD_OFFSET_TIME;
    float offsetForShake = -1;
	private NavMeshAgent self;
	private bool isShieldEnabled;
	public tk2dSpriteAnimator BloodSplat;
	public CheckPointGuns[] GunsCheckPoint;
	public tk2dSprite hitSprite;
	private bool isHitSpriteAnimating;
	float hitTweenTime = 0.1f;
	public AudioSource completeSound;
	public CameraShake shake;
	public GameObject sharkMark;
	public float gameOverdelay;
	public ShipWobble wobble;
	EnemySpawnManager currentSpawner;
    void Start()
    {
		Constants.backToMainMenu = true;
		updateStartingHealth();
		self = GetComponent<NavMeshAgent>();
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
    }


	/// <summary>
	/// Overwrites the current health with the stored value, so calling it mid-level refills health.
	/// </summary>
	void updateStartingHealth()
	{
		health = PreferenceManager.getPlayeHealth();
		hudScript.updateHealthBar(health);
	}

	public void onMovementComplete()
    {
    }

    void Update()
    {
        // Alternates +0.000001 and -0.000001 on x each frame, so the player jitters without
        // drifting.
        offsetForShake *= -1;
        transform.Translate(0.000001f * offsetForShake, 0, 0);
    }

	/// <summary>
	/// The target is not used; only the blood splat plays.
	/// </summary>
	public void CalculateEnemyDirection(Transform target)
	{
		BloodSplat.Play();
	}

	/// <summary>
	/// Returns the sign of (fwd × targetDir) · up: with fwd (0, 0, 1), up (0, 1, 0) and a target at
	/// (1, 0, 0) the cross is (0, 1, 0), giving 1; the mirrored side gives -1, and collinear
	/// directions give 0.
	/// </summary>
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0.0) {
			return 1.0f;
		} else if (dir < 0.0) {
			return -1.0f;
		} else {
			return 0.0f;
		}
	}
	void gameoverFunctionality()
	{
		Invoke("showGameOver", gameOverdelay);
	}

	void showGameOver()
	{
		sharkMark.SetActive(false);
		hitSprite.gameObject.SetActive(false);
		if (OnGameOver != null)
		{
			OnGameOver();
		}
	}

	void loadLoadingScene()
	{
		Application.LoadLevel("LoadingScene");
	}
    void OnTriggerEnter(Collider collider)
    {
		// A RocketScript is checked first; ShipRocketScript only when there is none, and other
		// colliders do nothing.
		hitBullet = collider.GetComponent<RocketScript>();
		if (hitBullet != null)
		{
			setDamage(hitBullet.getDamage(), false);
			hitBullet.Recycle<RocketScript>();
		}
		else
		{
			ShipRocketScript hitShipBullet = collider.GetComponent<ShipRocketScript>();
			if (hitShipBullet != null)
			{
				setDamage(hitShipBullet.getDamage(), false);
				hitShipBullet.Recycle<ShipRocketScript>();   
			}
		}

    }

	public void setDamage(float pDamage, bool isKilShot)
	{
		// Once dead every hit is ignored, and while the shield is up a hit causes no damage, shake
		// or flash.
		if (isDead)
		{
			return;
		}
		if (!isShieldEnabled)
		{
			wobbleShip();
			// Health 50 hit for 20 leaves 30 and flashes the hit sprite; health 30 hit for 40
			// leaves -10 and takes the death path.
			health -= pDamage;
			hudScript.updateHealthBar(health);
			Constants.isGotHit = true;
			if (health <= 0)
			{
				// With immortal set, health can fall below zero and nothing further happens, not
				// even the hit flash.
				if (!immortal)
				{
					hitSprite.gameObject.SetActive(true);
					isDead = true;
					controlScript.disableFireControl();
					hideGuns();
					
					controlScript.isMovementDisabled = true;
					LeanTween.rotate(gameObject, new Vector3(180, -270, 0), 2);
					LeanTween.scale(sharkMark, Vector3.one, 1).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
					// A kill shot waits an extra 2 s before gameoverFunctionality, which then
					// waits gameOverdelay more.
					if (!isKilShot)
					{
						gameoverFunctionality();
					}
					else
					{
						Invoke("gameoverFunctionality", 2.0f);	
					}
				}
			}
			else
			{
				animateHitEffect();
			}
		}
	}


	public void wobbleShip()
	{
		shake.shakeCamera();
	}


	public bool isPlayerDead()
	{
		return isDead;
	}

	public void moveplayer(Transform moveTransForm, EnemySpawnManager spawn)
	{
        Constants.isPlayerMoving = true;
		moveTransForm.gameObject.SetActive(true);
		// Constants.isPlayerMoving stays true until the coroutine reaches the checkpoint.
		StartCoroutine(moveToNewPosition(moveTransForm, spawn));
	}

   /// <summary>
   /// Starts a level in place: resets Constants, logs the level event and starts the wobble; unlike
   /// arrival at a checkpoint, it calls onStoreClosed instead of showStore when the tutorial is
   /// already done.
   /// </summary>
   public void directStart()
   {
       Constants.reset();

       AdManager.HideAdmobBanner();
       GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString());

       controlScript.showGuns();
       Methods.stopSound(completeSound);

       Constants.isPlayerMoving = false;
       wobble.startWobble();

       if (!PreferenceManager.getGameTutorialShowin())
       {
           Debug.Log("Show tutorial 1");

           hudScript.TutorialPanel.SetActive(true);
       }
       else
       {
           hudScript.onStoreClosed();
       }
  
   
   }
	/// <summary>
	/// Re-sets the NavMeshAgent destination every frame until within 5 units. The checkpoint name
	/// must end in a digit, e.g. "Point3" selects GunsCheckPoint[2], 8 and 0 select [7] and 9 selects
	/// [0]. A non-digit fails int.Parse.
	/// </summary>
	IEnumerator moveToNewPosition(Transform targetTransform, EnemySpawnManager spawner)
	{
		while (Vector3.Distance(targetTransform.position, transform.position) > 5)
		{
			yield return new WaitForEndOfFrame();
			self.destination = targetTransform.position;
			yield return Methods._sync(this);
		}
		string name = targetTransform.name;
		name = GetLast(name, 1);
		int index = int.Parse(name);

		GunsCheckPoint [(index + 7) % 8].HideCheckPointGun();
        controlScript.showGuns();
		Methods.stopSound(completeSound);

        Constants.isPlayerMoving = false;

        if (!PreferenceManager.getGameTutorialShowin())
        {

            Debug.Log("Show tutorial 1");

            hudScript.TutorialPanel.SetActive(true);
        }
        else
        {
            hudScript.showStore();
        }
        // Stored only after arrival, so it still refers to the previous spawner while moving.
        currentSpawner = spawner;

    }

	/// <summary>
	/// "Point3" with 1 gives "3"; a tail length of at least the string's length returns the whole
	/// string.
	/// </summary>
	public string GetLast(string source, int tail_length) {
		if(tail_length >= source.Length) 
			return source;
		return source.Substring(source.Length - tail_length);
	}
	/// <summary>
	/// "Point3" with 5 gives "3"; a head length of at least the length returns the source
	/// unchanged.
	/// </summary>
	public string GetAfterFirst(string source, int head_length) {
		if(head_length >= source.Length) 
			return source;
		return source.Substring(head_length);
	}
	public void updatePlayerDetails()

	{
		updateStartingHealth();
		controlScript.updateGunAndRate();
		showGuns();
	}

	/// <summary>
	/// Fire control is switched off 1 s later through dFire; showGuns cancels that pending call, so
	/// reshowing within the second keeps firing enabled.
	/// </summary>
	public void hideGuns()
	{
		HUDItems.SetActive(false);
		Invoke("dFire", 1.0f);
        guns.SetActive(false);

}
	void dFire() {
		controlScript.disableFireControl();
	}

	public void showGuns()
	{
		CancelInvoke("dFire");
		guns.SetActive(true);
		onShowGunComplete();

	}

	/// <summary>
	/// Besides showing the HUD and enabling fire, this starts the level timer, so each showGuns
	/// call starts it again.
	/// </summary>
	public void onShowGunComplete()
	{
        hudScript.updateHUD();
        hudScript.disableEnableHudCamera();
        HUDItems.SetActive(true);
        controlScript.enableFireControl();
		Debug.Log("Gun show complete");
		timer.startTime();
		
	}

	/// <summary>
	/// Ignored while the shield is up. The shield lasts the invisibility level plus 5 s (level 3
	/// gives 8 s), then shrinks over 2 s; damage resumes as soon as the shrink starts.
	/// </summary>
	public void enableShield()
	{
		if (!isShieldEnabled)
		{
			isShieldEnabled = true;
			LeanTween.scale(shield, Vector3.one, SHIELD_TWEEN_TIME);
			StartCoroutine("disableShield");


			StartCoroutine("spinShield");


		}
	}

	IEnumerator spinShield()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			// Spins 10 degrees per second until disableShield stops it.
			shield.transform.Rotate(0, 10 * Time.deltaTime, 0);
			yield return Methods._sync(this);
		}
	}

	IEnumerator disableShield()
	{
		yield return new WaitForSeconds(PreferenceManager.getInvisiabilityLevel() + SHIELD_OFFSET_TIME);
		isShieldEnabled = false;
		LeanTween.scale(shield, Vector3.zero, SHIELD_TWEEN_TIME);
		StopCoroutine("spinShield");
		if(OnShieldDisaled!=null){
		OnShieldDisaled();
		}
	}

	public void setHealth(float pValue)
	{
		health = pValue;
	}
	public float getHealth()
	{
		return health;
	}
	/// <summary>
	/// A hit during a running flash stops the old routine first, so the new flash gets the full 0.1
	/// s.
	/// </summary>
	private void animateHitEffect()
	{
		if (!isHitSpriteAnimating)
		{
			onHitStart();
		}
		else
		{
			StopCoroutine("hitEffectRoutine");
			hitSprite.gameObject.SetActive(false);
			onHitStart();
		}
	}

	private void onHitStart()
	{
		isHitSpriteAnimating = true;
		hitSprite.gameObject.SetActive(true);
		StartCoroutine("hitEffectRoutine");
	}
	private IEnumerator hitEffectRoutine()
	{
		yield return new WaitForSeconds(hitTweenTime);
		hitSprite.gameObject.SetActive(false);
		isHitSpriteAnimating = false;
	}

	public void seeAtEnemy()
	{

	}

	private void onSeeAtEnemyEnd()
	{
		controlScript.resetRotations();
		controlScript.isMovementDisabled = false;
	}
}
