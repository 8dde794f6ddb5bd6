/*
 * Aims a first-person gun with drag gestures and fires it automatically. On each unpaused frame
 * where firing is armed, a ray from the cast point along the facing direction that hits an object
 * tagged enemy calls OnTap. OnTap counts the shot, damages the target and starts a cooldown
 * coroutine, which re-arms firing and plays the muzzle flash. Shots are counted in the shared
 * Constants.Bullet_Fired against the selected gun's capacity. When the count reaches the capacity,
 * reload coroutines start; they refill the ammo icons and reset the count after the reload time.
 * updateGun reads the selected gun from PreferenceManager and swaps the active model, animators,
 * sounds, muzzle flashes and capacity together.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes 
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	/// <summary>
	/// A single 0.2 second delay shared by several timers: the blood splat lifetime, the barrel
	/// slow-down wait, the reload text blink and the final fire cooldown.
	/// </summary>
	const float BLOODSPLAT_DISABLE_TIME = 0.2f;

	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivity = 250f;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float MinRotationX = -120f;
	public float maxRotationX = 120f;

	public float MinRotationY = -20f;
	public float maxRotationY = 90f;
	float rotationY = 0F;
	public Bullet bulletPrefab;
	bool isDown = false;
	/// <summary>
	/// Gates the raycast in Update. OnTap clears it on each shot, and enableFire sets it again
	/// after the cooldown.
	/// </summary>
	bool canFire = false;


	public float smoothing = 3f;
	bool HitYes = false;
	
	public GameObject Player;
	public Canon Gun;
	/// <summary>
	/// Seconds that enableFire waits before re-arming firing.
	/// </summary>
	private float FIRE_RATE;
	int mGrenadeLauncherReLoadingTime;
	int mGrenadeLauncherTotalDelay;
	FingerGestures.SwipeDirection direction;
	bool isTouchOver = true;
	/// <summary>
	/// Yaw and pitch in degrees, accumulated from drag deltas in OnDrag and cleared by
	/// resetRotations.
	/// </summary>
	float rotationX = 0F;
	float deltaX ,deltaY;
	bool SwitchMuzzle=true;
	Animator Left, Right;

	public GameObject Gun1;
	public GameObject Gun2;
	public GameObject Gun3;
	public GameObject Gun4;
	public GameObject Gun5;


	public Animator Gun1Left;
	public Animator Gun1Right;
	public Animator Gun2Left;
	public Animator Gun2Right;
	public Animator Gun3Left;
	public Animator Gun3Right;
	public Animator Gun4Left;
	public Animator Gun4Right;
	public Animator Gun5Left;
	public Animator Gun5Right;
	RaycastHit hit;
	RaycastHit hit1;
	RaycastHit hit2;
	RaycastHit hit3;
	RaycastHit hit4;
	public Transform bulletCastPoint;
	public Transform bulletCastPointLeft;
	public Transform bulletCastPointRight;
	public Transform bulletCastPointUp;
	public Transform bulletCastPointDown;

	private float mBulletDamage = 0f;
	GameObject MuzzleFlashLeft;
	GameObject MuzzleFlashRight;

	public GameObject Gun1MuzzleLeft;
	public GameObject Gun1MuzzleRight;

	public GameObject Gun2MuzzleLeft;
	public GameObject Gun2MuzzleRight;

	public GameObject Gun3MuzzleLeft;
	public GameObject Gun3MuzzleRight;

	public GameObject Gun4MuzzleLeft;
	public GameObject Gun4MuzzleRight;

	public GameObject Gun5MuzzleLeft;
	public GameObject Gun5MuzzleRight;

	/// <summary>
	/// Each shot restores the flash to this scale, because the tween in animateMuzzle shrinks the
	/// flash to zero.
	/// </summary>
	Vector3 MuzzleScale;
	Vector3 MuzzleScale1;
	Vector3 MuzzleScale2;
	Vector3 MuzzleScale3;
	Vector3 MuzzleScale4;
	Vector3 MuzzleScale5;


	public GameObject BloodSplat;

	int CurrentGun;

	public bool isEnabled;

	public DragRecognizer drag;
	public bool isMovementDisabled = false;
	public AudioSource[] gunSounds;
	AudioSource cg1Sound;
	AudioSource cg2Sound;
	public AudioSource shellSound;

	private HudScript hud;
	/// <summary>
	/// Shots allowed per load, compared with the shared Constants.Bullet_Fired counter.
	/// </summary>
	float AirGunCapacity;
	float AirGunReloadtime;
	public Texture2D emptyProgressBar; // The bar that does not move
	public Texture2D fullProgressBar; // The bar that moves

	
	/// <summary>
	/// Index of the next ammo icon in bullets that drawNow reveals. It is reset by each gun change
	/// and each finished reload.
	/// </summary>
	int Count = 0;
	float progress;
	/// <summary>
	/// True while reloadBullets waits. This keeps OnTap from starting a second reload on top of the
	/// first.
	/// </summary>
	bool loading = false;
	public GameObject[] bullets;
	public LevelSwitchHandler LevelSwitcher;

	/// <summary>
	/// The handler is added on enable and removed on disable, so subscriptions stay balanced when
	/// the component is toggled and a disabled component receives no drags.
	/// </summary>
	void OnEnable()
	{
		drag.OnGesture += OnDrag;
	}
	
	void OnDisable()
	{
		drag.OnGesture -= OnDrag;
	}

	void Start ()
	{
		// With the field defaults, this centres an 80 by 40 rectangle on the screen.
		box2 = new Rect(Screen.width/2 - b2width/2,Screen.height/2 - b2height/2,b2width,b2height);
		Debug.Log("Gun Selected : "+PreferenceManager.getSelectedGun());
		LevelSwitcher.startMovement();
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		// The pools are created before any shot can happen, so pooled bullets and explosions exist
		// once firing starts.
		bulletPrefab.CreatePool();
		bulletPrefab.explosionPrefab.CreatePool();

		setGunsFiringRate();
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
		// These point at gun 1 only as defaults; the updateGun call at the end of Start replaces
		// them with the selected gun's references.
		Left = Gun1Left;
		Right = Gun1Right;
		AirGunCapacity = PreferenceManager.getGunCapacity(PreferenceManager.getSelectedGun()); 
		AirGunReloadtime = PreferenceManager.getAirGunReloadTime1()	;

		MuzzleFlashLeft = Gun1MuzzleLeft;
		MuzzleFlashRight = Gun1MuzzleRight;
		MuzzleScale = MuzzleFlashLeft.transform.localScale;
		// Each gun's flash scale is captured here while it still has its authored size, before any
		// tween has shrunk it.
		MuzzleScale1 = Gun1MuzzleLeft.transform.localScale;
		MuzzleScale2 = Gun2MuzzleLeft.transform.localScale;
		MuzzleScale3 = Gun3MuzzleLeft.transform.localScale;
		MuzzleScale4 = Gun4MuzzleLeft.transform.localScale;
		MuzzleScale5 = Gun5MuzzleLeft.transform.localScale;
		updateGun();
	}
	public Transform[] firePoints;
	int firePtIndex = 0;
	int fireMaterialId = 0;
	public Texture FrontBlue;
	public Texture SideBlue;
	
	public Texture FrontGreen;
	public Texture SideGreen;
	
	public Texture FrontRed;
	public Texture SideRed;
	
	public Texture FrontViolet;
	public Texture SideViolet;
	
	public Texture FrontFire;
	public Texture SideFire;

	public GameObject MuzzleFront;
	public GameObject MuzzleSide;
	public GameObject MuzzleSide2;


	void updateGun()
	{
		CurrentGun = PreferenceManager.getSelectedGun();


		fireMaterialId = CurrentGun;
		// Resetting the shared shot counter and the icon index gives the newly selected gun a full
		// load.
		Constants.Bullet_Fired = 0;
		Count = 0;
		setSound(CurrentGun);
		switch (CurrentGun)
		{
			
		// Each case shows one gun model, hides the other four, and points the animators, capacity,
		// reload time and muzzle flashes at that gun. An id outside 1 to 5 matches no case.
		case 1:
			Gun1.SetActive(true);
			Left = Gun1Left;
			Right = Gun1Right;
			if(PreferenceManager.getLevelNumber() == 1)
			{
				AirGunCapacity = 20f;
			}
			else
			{
				AirGunCapacity = PreferenceManager.getGunCapacity(1);
			}
			AirGunReloadtime = PreferenceManager.getAirGunReloadTime1();

			Gun2.SetActive(false);
			Gun3.SetActive(false);
			Gun4.SetActive(false);
			Gun5.SetActive(false);

			MuzzleFlashLeft = Gun1MuzzleLeft;
			MuzzleFlashRight = Gun1MuzzleRight;
			MuzzleScale =MuzzleScale1;

			// The model's first child holds two barrel groups of three renderers each. Child 0 of
			// each group gets the front texture, and children 1 and 2 get the side texture.
			Gun1.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontBlue;
			Gun1.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideBlue;
			Gun1.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideBlue;
			Gun1.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontBlue;
			Gun1.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideBlue;
			Gun1.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideBlue;
			break;
		case 2:
			Gun2.SetActive(true);
			Left = Gun2Left;
			Right = Gun2Right;
			AirGunCapacity = PreferenceManager.getGunCapacity(2);
			AirGunReloadtime = PreferenceManager.getAirGunReloadTime2()	;

			Gun1.SetActive(false);
			Gun3.SetActive(false);
			Gun4.SetActive(false);
			Gun5.SetActive(false);

			MuzzleFlashLeft = Gun2MuzzleLeft;
			MuzzleFlashRight = Gun2MuzzleRight;
			MuzzleScale = MuzzleScale2;
			Gun2.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontRed;
			Gun2.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideRed;
			Gun2.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideRed;
			Gun2.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontRed;
			Gun2.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideRed;
			Gun2.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideRed;
			break;
		case 3:
			Gun3.SetActive(true);
			Left = Gun3Left;
			Right = Gun3Right;	
			AirGunCapacity = PreferenceManager.getGunCapacity(3);
			AirGunReloadtime = PreferenceManager.getAirGunReloadTime3()	;

			Gun2.SetActive(false);
			Gun1.SetActive(false);
			Gun4.SetActive(false);
			Gun5.SetActive(false);

			MuzzleFlashLeft = Gun3MuzzleLeft;
			MuzzleFlashRight = Gun3MuzzleRight;
			MuzzleScale = MuzzleScale3;
			Gun3.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontGreen;
			Gun3.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideGreen;
			Gun3.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideGreen;
			Gun3.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontGreen;
			Gun3.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideGreen;
			Gun3.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideGreen;
			break;
		case 4:
			Gun4.SetActive(true);
			Left = Gun4Left;
			Right = Gun4Right;
			AirGunCapacity = PreferenceManager.getGunCapacity(4);
			AirGunReloadtime = PreferenceManager.getAirGunReloadTime4()	;
			
			Gun2.SetActive(false);
			Gun3.SetActive(false);
			Gun5.SetActive(false);
			Gun1.SetActive(false);

			MuzzleFlashLeft = Gun4MuzzleLeft;
			MuzzleFlashRight = Gun4MuzzleRight;
			MuzzleScale = MuzzleScale4;
			Gun4.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontViolet;
			Gun4.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideViolet;
			Gun4.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideViolet;
			Gun4.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontViolet;
			Gun4.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideViolet;
			Gun4.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideViolet;
			break;
		case 5:
			Gun5.SetActive(true);
			Left = Gun5Left;
			Right = Gun5Right;
			
			AirGunCapacity = PreferenceManager.getGunCapacity(5);
			AirGunReloadtime = PreferenceManager.getAirGunReloadTime5()	;
			Gun4.SetActive(false);
			Gun2.SetActive(false);
			Gun3.SetActive(false);
			Gun1.SetActive(false);

			MuzzleFlashLeft = Gun5MuzzleLeft;
			MuzzleFlashRight = Gun5MuzzleRight;
			MuzzleScale = MuzzleScale5;
			Gun5.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontFire;
			Gun5.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideFire;
			Gun5.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideFire;
			Gun5.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).renderer.material.mainTexture = FrontFire;
			Gun5.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(1).renderer.material.mainTexture = SideFire;
			Gun5.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.transform.GetChild(2).renderer.material.mainTexture = SideFire;
			break;
		}
		// Every gun leaves this method with a one second reload time, whatever value its case
		// read.
		AirGunReloadtime = 1f;
		mBulletDamage = PreferenceManager.getGunDamage(CurrentGun);
		setGunsFiringRate();

		// Level 1 gets 250 shots per load and other levels get the gun's stored capacity. Because
		// this runs after the switch, it decides the final capacity.
		if(PreferenceManager.getLevelNumber() == 1)
		{
			AirGunCapacity = 250f;
		}
		else
		{
			AirGunCapacity = PreferenceManager.getGunCapacity(CurrentGun);
		}
	}

	/// <summary>
	/// Public entry point that reapplies the selected gun; updateGun also recomputes the fire rate.
	/// </summary>
	public void updateGunAndRate()
	{
		updateGun ();
	}
	void Update ()
	{
	// Nothing is aimed or fired while the game is paused or movement is disabled.
	if (Methods.isPaused() || isMovementDisabled)
	{
		return;
	}
	if(canFire)
	{


		// Fires only when a 500 unit ray hits an object tagged enemy. The hit is stored in the
		// field, and OnTap later places the blood splat at its point.
		if (Physics.Raycast (bulletCastPoint.position, transform.forward, out hit,500f))
		{
			if(hit.transform.tag.Equals("enemy"))
			{
				OnTap(hit.transform.gameObject);
			}
		}
		else if(Left.GetInteger("State") == 2)
		{
			// A ray that hits nothing while the barrels are in state 2 winds them down: state 1
			// after 0.2 seconds, then state 0 after 0.5 seconds.
			StartCoroutine("SlowBarrel");
			StartCoroutine("StopBarrel");
		}

	}
		

	}
	
	/// <summary>
	/// From state 2 the barrels pass through state 1 before stopping. From any other state they go
	/// straight to 0 after 0.5 seconds.
	/// </summary>
	public void SlowThenStopGuns()
	{
		if(Left.GetInteger("State") == 2)
		{
			StartCoroutine("SlowBarrel");
			StartCoroutine("StopBarrel");
			
		}
		else
		{
			StartCoroutine("StopBarrel");
		}
	}

	public tk2dSprite FireButton;
	bool isPressed= false;
	public void onDown()
	{
		isPressed = true;
		FireButton.SetSprite(17);
	}
	public void onUp()
	{
		// While Constants.IsFirstTime is set, a release does nothing. The button keeps its pressed
		// sprite until a shot in OnTap clears the flag.
		if(Constants.IsFirstTime)
		{

			return;
		}
		FireButton.SetSprite(18);
		isTouchOver = true;
		isPressed = false;
		StartCoroutine("SlowBarrel");
		StartCoroutine("StopBarrel");


	}
	private void setGunsFiringRate()
	{
		float delay = getAirgunRate(CurrentGun);
		if(delay < 90) //reducing firing rate 
		{
			FIRE_RATE = 1 - (delay * 0.01f);
		}
		else
		{
			FIRE_RATE =  0.1f;
		}
		// This last assignment sets the cooldown to 0.2 seconds whichever branch ran above.
		FIRE_RATE = BLOODSPLAT_DISABLE_TIME;
	}

	IEnumerator enableFire()
	{
                       
		float fireRate = FIRE_RATE;
		
		// WaitForSeconds counts scaled time, so in slow motion the wait is cut to a tenth.
		if(Time.timeScale == Constants.SLOW_MO_SCALE)
		{
			fireRate = fireRate/10;
		}
		yield return new WaitForSeconds(fireRate);
		canFire = true;
		animateMuzzle ();
		// True only when more shots have been counted than the capacity allows; the barrels are
		// then wound down.
		if(AirGunCapacity < Constants.Bullet_Fired)
		{
			isTouchOver = true;
			StartCoroutine("SlowBarrel");
			StartCoroutine("StopBarrel");
			StopCoroutine("enableFire");
		}
		// Both barrels are set to state 2 after every cooldown, whether or not the fire button is
		// held.
		Left.SetInteger("State", 2);
		Right.SetInteger("State", 2);
		if (isPressed)
		{		
			Left.SetInteger ("State", 2);
			Right.SetInteger ("State", 2);
		}


	}
	/// <summary>
	/// Hides all five ammo icons, then reveals them one at a time starting from Count, spaced by a
	/// fifth of the reload time. With a 1 second reload and Count 0, icons appear at 0.1, 0.3, 0.5,
	/// 0.7 and 0.9 seconds. bullets needs at least five entries.
	/// </summary>
	IEnumerator drawNow()
	{
		float reloadTime = AirGunReloadtime;
		float bulletDelay = 0.1f;
		
		if(Time.timeScale == Constants.SLOW_MO_SCALE)
		{
			reloadTime = reloadTime/10;
			bulletDelay = bulletDelay/10;
		}

		for(int i =0;i<5;i++)
		{
			bullets[i].gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(bulletDelay);
		
		while(Count<5)
		{
			bullets[Count++].gameObject.SetActive(true);
			if(Count == 5)
			{
				yield return true;
				break;
			}
			yield return new WaitForSeconds (reloadTime/5);
		}
	}
	/// <summary>
	/// Toggles the reload text every 0.2 seconds until reloadBullets stops this coroutine by name.
	/// </summary>
	IEnumerator reloadEffectRoutine()
	{
		float txtEffectTime = BLOODSPLAT_DISABLE_TIME;
		
		if(Time.timeScale == Constants.SLOW_MO_SCALE)
		{
			txtEffectTime = txtEffectTime/10;
		}


		while(true)
		{
			yield return new WaitForSeconds(txtEffectTime);
			reloadText.SetActive(!reloadText.activeSelf);
		}
		
	}
	/// <summary>
	/// Holds loading for the reload time, then empties the shot counter so OnTap can fire again,
	/// and stops the blink and hides its text. In level 1 it also lets tutorial spawning resume.
	/// </summary>
	IEnumerator reloadBullets()
	{
		float reloadTime = AirGunReloadtime;
		
		if(Time.timeScale == Constants.SLOW_MO_SCALE)
		{
			reloadTime = reloadTime/10;
		}
		Methods.playSound(shellSound);

		StartCoroutine("reloadEffectRoutine");
		loading = true;
		

		yield return new WaitForSeconds(reloadTime);
		Constants.Bullet_Fired = 0;
		loading = false;
		Count = 0;
		StopCoroutine("reloadEffectRoutine");
		reloadText.SetActive(false);
		if(PreferenceManager.getLevelNumber() == 1)
		{
			Constants.isTutorialSpawningPaused = false;
		}
	}
	/// <summary>
	/// Called from Update with the enemy the ray hit. With capacity 250 and 249 shots counted, the
	/// shot goes through and the count becomes 250. In level 1 that equality starts the reload at
	/// once; on other levels the next call fails the capacity test and reloads through the else
	/// branch.
	/// </summary>
	public void OnTap(GameObject enemyPlane)
	{

		if (AirGunCapacity > Constants.Bullet_Fired)
		{
			if (canFire)
			{
				
				Constants.Bullet_Fired++;
				isDown = true;
				canFire = false; 

				// Spin-up state 1 and its sounds happen only when the barrels are not already in
				// state 2. After the first cooldown sets state 2, later shots skip them.
				if(Left.GetInteger("State") != 2)
				{
					if(Constants.IsFirstTime)
					{
						Constants.IsFirstTime = false;
					}
					Left.SetInteger("State", 1);
					Right.SetInteger("State", 1);
					Methods.playSound(cg1Sound);
					Methods.playSound(cg2Sound);
				}
				// Effects alternate between the first two fire points, so firePoints needs at
				// least two entries.
				FireEffectParticleScript effect = PoolHandler.Instance.getFireEffect(firePoints[(firePtIndex++)%2].position);
				effect.fire(transform.eulerAngles,fireMaterialId);
				StartCoroutine ("enableFire");
				// Only targets with a BaseSharkScript take damage; the splat and the hit flag
				// apply either way.
				BaseSharkScript enemy = enemyPlane.GetComponent<BaseSharkScript>();
				if(enemy != null)
				{
					enemy.setDamage(mBulletDamage);
				}
				animateBloodSplat (hit.point);
				HitYes = true;
				if(PreferenceManager.getLevelNumber() == 1 &&AirGunCapacity == Constants.Bullet_Fired &&!loading)
				{
					StartCoroutine("SlowBarrel");
					StartCoroutine("StopBarrel");
					StartCoroutine(drawNow());
					StartCoroutine("reloadBullets");
				}
				
			}
			
		}
		else if(!loading)
		{
				StartCoroutine("SlowBarrel");
				StartCoroutine("StopBarrel");
				StartCoroutine(drawNow());
				StartCoroutine("reloadBullets");
		}

	}

	/// <summary>
	/// Alternates between the right and left flash. Each call resets the flash to the stored scale,
	/// shows it and shrinks it to zero over 0.3 seconds.
	/// </summary>
	void animateMuzzle()
	{
		Methods.playSound(shellSound);
		if (SwitchMuzzle) 
		{
			MuzzleFlashRight.SetActive (true);
			MuzzleFlashRight.transform.localScale = MuzzleScale;
			LeanTween.scale(MuzzleFlashRight, Vector3.zero,0.3f).setOnComplete(onMuzzleComplete);
			SwitchMuzzle = false;
			Methods.playSound(cg1Sound);
			Methods.playSound(cg2Sound);
		
		} 
		else 
		{
			MuzzleFlashLeft.SetActive (true);
			MuzzleFlashLeft.transform.localScale = MuzzleScale;
			LeanTween.scale(MuzzleFlashLeft, Vector3.zero,0.3f).setOnComplete(onMuzzleComplete);
			SwitchMuzzle = true;	
			Methods.playSound(cg2Sound);
			Methods.playSound(cg1Sound);
		}
	}



	void onMuzzleComplete()
	{
		if(SwitchMuzzle)
		{
			MuzzleFlashRight.SetActive(false);
		}
		else
		{
			MuzzleFlashLeft.SetActive(false);
		}
	}
	public GameObject Guns;

	public void showGuns()
	{
		Guns.SetActive (true);
	}
	/// <summary>
	/// There is one BloodSplat object, so a new hit moves the splat that is still showing. Each hit
	/// also starts its own 0.2 second hide.
	/// </summary>
	void animateBloodSplat(Vector3 pos)
	{
		BloodSplat.transform.position = pos;
		BloodSplat.SetActive (true);
		StartCoroutine ("disableBloodSplat");

	}

	IEnumerator disableBloodSplat()
	{
		yield return new WaitForSeconds (BLOODSPLAT_DISABLE_TIME);
		BloodSplat.SetActive (false);
	}

	/// <summary>
	/// Sets both barrels to state 0 after 0.5 seconds. When started together with SlowBarrel, it
	/// lands after SlowBarrel's state 1.
	/// </summary>
	IEnumerator StopBarrel()
	{
		yield return new WaitForSeconds(0.5f);
		Left.SetInteger ("State", 0);
		Right.SetInteger ("State", 0);
	}
	
	/// <summary>
	/// Sets both barrels to state 1 after 0.2 seconds.
	/// </summary>
	IEnumerator SlowBarrel()
	{
		yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
		Left.SetInteger ("State", 1);
		Right.SetInteger ("State", 1);
	}


	/// <summary>
	/// Turns the view by the drag delta times frame time times sensitivity. A delta of 2 on x at
	/// 0.02 seconds with sensitivity 250 adds 10 degrees of yaw.
	/// </summary>
	void OnDrag(DragGesture gesture)
	{
		if (Methods.isPaused() || isMovementDisabled)
		{
			return;
		}
		isTouchOver = false;

		if (axes == RotationAxes.MouseXAndY) 
		{		
			float timeChange = Time.deltaTime;
			if(Time.timeScale == Constants.SLOW_MO_SCALE)
			{
				// Time.deltaTime shrinks in slow motion, so it is scaled up by 10 to keep drag
				// turning responsive.
				timeChange = timeChange * 10;
			}
			deltaX = (gesture.DeltaMove.x) * (timeChange * sensitivity);
			deltaY = (gesture.DeltaMove.y) * (timeChange * sensitivity);
			rotationX = rotationX + deltaX;
			if(rotationX < MinRotationX)
			{
				rotationX = MinRotationX;
			}
			else if(rotationX > maxRotationX)
			{
				rotationX = maxRotationX;				
			}
			
			rotationY = rotationY + deltaY;
			// Pitch passes through two clamps. With the defaults, -60 to 60 and then -20 to 90,
			// the allowed range is -20 to 60 degrees.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			if(rotationY < MinRotationY)
			{
				rotationY = MinRotationY;
			}
			else if(rotationY > maxRotationY)
			{
				rotationY = maxRotationY;				
			}
			
			// Pitch is negated because a positive x Euler angle tilts the view downward in Unity.
			transform.localEulerAngles = new Vector3 (-rotationY,rotationX,0);
		}
		
	}

	public void disableFireControl()
	{
		canFire = false;
	}
	/// <summary>
	/// Arms firing at once, without waiting for a cooldown.
	/// </summary>
	public void enableFireControl()
	{
		canFire = true ;
	}
	/// <summary>
	/// Gun 5 and any other unmatched id return -1.
	/// </summary>
	public int getAirgunRate(int id)
	{
		if(id == 1)
		{
			return PreferenceManager.getAirGunRate1();
		}
		else if(id == 2)
		{
			return PreferenceManager.getAirGunRate2();
		}
		else if(id == 3)
		{
			return PreferenceManager.getAirGunRate3();
		}
		else if(id == 4)
		{
			return PreferenceManager.getAirGunRate4();
		}
		return -1;
	}
	/// <summary>
	/// Clears the accumulated angles only; the transform keeps its rotation until the next drag
	/// rewrites it.
	/// </summary>
	public void resetRotations()
	{
		rotationX = rotationY = 0;
	}
	/// <summary>
	/// Gun ids start at 1, and gunSounds holds two clips per gun in order: gun 3 uses entries 4 and
	/// 5.
	/// </summary>
	public void setSound(int selectedGun)
	{
		selectedGun -- ;
		cg1Sound = gunSounds[selectedGun * 2];
		cg2Sound = gunSounds[selectedGun * 2 + 1];
	}
	bool found = false;
	/// <summary>
	/// Blinked by reloadEffectRoutine during a reload and hidden when the reload ends.
	/// </summary>
	public GameObject reloadText;
	Rect box2; 
	float b2width = 80;
	float b2height = 40;
	private Vector2 pos = new Vector2(20, 40);
	private Vector2 size = new Vector2(96, 96);
	GameObject[] gos;
	AudioSource emptyGunSound;


}
