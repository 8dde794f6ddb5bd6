/*
 * Moves a spawned shark toward the player and applies its attacks. startMovement resets the
 * per-spawn state, picks delays from the attack type, schedules the rise to the surface and starts
 * one coroutine for the chosen MovementType. stopMovement stops every coroutine and pending
 * Invoke, and that is how the death sequence halts the shark. The straight, wave and circle
 * routines step the shark each frame. The kill-shot routine ends in a slow-motion lethal bite. The
 * boss routine runs a staged attack cycle through tween callbacks that loop back through
 * resetShark.
 */
using UnityEngine;
using System.Collections;

public class SharkMovementScript : MonoBehaviour
{

	/// <summary>
	/// Y heights reached by rise and riseKillshot; the kill-shot height sits slightly higher.
	/// </summary>
	public const float RISE_POINT_NORMAL = 5;
	public const float RISE_POINT_KILLSHOT = 5.2f;
	public const float RISE_TWEEN_TIME = 1.5f;

	/// <summary>
	/// Range in seconds for the random delay before a normal spawn rises.
	/// </summary>
	public const float RISE_START_MIN = 0.5f;
	public const float RISE_START_MAX = 2;

	float rise_delay;

	public enum MovementType
	{
		Straight,
		Wave,
		Circle,
		LeftRight,
		KillShot,
		Boss
	}
	
	public OpenMouthUpperJaw upperJaw;
	public OpenMouthLowerJaw lowerJaw;
	public GameObject head;

	public GameObject crocModel;
	GameObject player;
	PlayerScript playerScript;

	public BaseSharkScript baseShark;
	
	public MovementType Movement;
	
	Transform center;
	float currentDistance;
	
	public float movementSpeed;
	public float hitDamage;
	public float hitDistance;
	/// <summary>
	/// Distance from the player at which a shark that has hit turns round for another pass.
	/// </summary>
	public float returnDistnace;
	public float circlStopDistance;
	public float circleSpeed;
	
	float fTime;
	
	public float jumpAtDistance;
	public float killDistance;

	/// <summary>
	/// False while approaching and true while retreating, in every hit routine.
	/// </summary>
	bool hasHit;
	float startTime;
	Vector3 basePosition;
	
	bool hasJumped;

	bool isMoving;

	private bool killShot;

	/// <summary>
	/// +1 moves along forward and -1 moves backwards; straightCoroutine flips it on each hit and
	/// return instead of rotating the shark.
	/// </summary>
	private float backsign = 1;

	/// <summary>
	/// Inspector speed captured in Awake. movementSpeed is scaled from it (0.4 after a hit, 0.8 on
	/// return) and restored on each startMovement.
	/// </summary>
	private float baseSpeed;

	/// <summary>
	/// Inspector movement type, kept so that a kill-shot spawn, which overrides Movement, does not
	/// carry over into the next normal spawn.
	/// </summary>
	private MovementType baseMovement;

	public BossSharkScript bossScript;

	private Vector3 startPos;

	/// <summary>
	/// Seconds to wait, per attack type, before damage lands (front) and before swimming on (back);
	/// setDelays chooses among them.
	/// </summary>
	private float attackAnimDelay1Front = 0.8f, attackAnimDelay2Front = 0.5f, attackAnimDelay3Front = 0.5f;
	private float attackAnimDelay1Back = 1.25f, attackAnimDelay2Back = 0.5f, attackAnimDelay3Back = 0.5f;

	public float attackDelay;

	public bool canSpit;

	public float killshotDelay;

	private float currentDelayFront;

	private float currentDelayBack;

	#region Boss

	/// <summary>
	/// Side of the sideways wave offset, and the seconds left before that side flips.
	/// </summary>
	private float waveSign = 1;
	private float wave = 0.5f;
	private bool stopBoss;
	/// <summary>
	/// Stage of the boss cycle in bossHitCases, from 0 to 3; resetShark sets it back to 0.
	/// </summary>
	private int bossAttackCount;
	private bool hasBossJumped;

	private float yBeforeJump;

	private bool isUnderShip;

	private bool hasDived;

	/// <summary>
	/// Player distance at which stage 2 starts the dive under the ship.
	/// </summary>
	private float diveDistance = 30;

	#endregion
	#region Boss
	private bool isHitLogicPaused;
	
	private float yPos;

	private float baseRx;

	/// <summary>
	/// Timing, height and X tilt used by the sharkUp leap tweens.
	/// </summary>
	private float upDownTime = 1.2f;

	private float upDistance = 1;

	private float angleChange = 5;

	#endregion

    void Awake()
    {
		// Caches the player and the inspector values once, before any spawn changes Movement or
		// movementSpeed.
		player = Methods.getPlayer ();
		playerScript = player.GetComponent<PlayerScript> ();
		center = player.transform;
		baseSpeed = movementSpeed;
		baseMovement = Movement;
    }

	void rise()
	{
		LeanTween.moveY (gameObject, RISE_POINT_NORMAL, RISE_TWEEN_TIME);
	}

	void riseKillshot()
	{
		LeanTween.moveY (gameObject, RISE_POINT_KILLSHOT, RISE_TWEEN_TIME);
	}

	void setDelays()
	{
		// Only Attack1 depends on the kill-shot flag: a normal spawn gets 0.5/0.5 and a kill-shot
		// spawn gets 0.8/1.25. startMovement sets killShot before calling this. Attack types with
		// no case keep their previous values.
		switch(baseShark.anim.attackType)
		{
		case SnakeAnimator.AttackType.Attack1:
			if(!killShot)
			{
				currentDelayFront = 0.5f;
				currentDelayBack = 0.5f;
			}
			else
			{
				currentDelayFront = attackAnimDelay1Front;
				currentDelayBack = attackAnimDelay1Back;
			}		
			break;
		case SnakeAnimator.AttackType.Attack2:
			currentDelayFront = attackAnimDelay2Front;
			currentDelayBack = attackAnimDelay2Back;
			break;
		case SnakeAnimator.AttackType.Attack3:
			currentDelayFront = attackAnimDelay3Front;
			currentDelayBack = attackAnimDelay3Back;
			break;
		}
	}

	public bool IsKillShot
	{
		// Read by playDeathAnimation to decide whether to undo slow motion.
		get
		{
			return killShot;
		}
	}

    public void startMovement(bool isKillShot)
    {
		killShot = isKillShot;

		hasHit = false;
        hasJumped = false;
		startTime = Time.time;
		basePosition = transform.position;
		startPos = transform.position;

		// Clears any tween still running on this pooled object from its previous life, such as a
		// rise or a boss tween.
		LeanTween.cancel (gameObject);
		backsign = 1;

		setDelays ();

		if (killShot)
		{
			movementSpeed = baseSpeed;
			Movement = MovementType.KillShot;
			riseKillshot ();
		}
		else
		{
			movementSpeed = baseSpeed;
			Movement = baseMovement;
			// Normal spawns rise after 0.5 to 2 seconds, while kill-shot spawns rise immediately.
			rise_delay = Random.Range(RISE_START_MIN,RISE_START_MAX);
			Invoke ("rise", rise_delay);
		}

		baseShark.anim.playAnimation (SnakeAnimator.AnimState.SWIM, true);

		// LeftRight has no case here, so no movement coroutine starts for it.
		switch (Movement) {
		case MovementType.Straight:
			StartCoroutine ("straightCoroutine");
			break;
		case MovementType.Wave:
			StartCoroutine ("waveCoroutine");
			break;
		case MovementType.Circle:
			StartCoroutine ("circleRoutine");
			break;
		case MovementType.KillShot:
			StartCoroutine ("killShotCoroutine");
			break;
		case MovementType.Boss:
			StartCoroutine ("BossCoroutine");
			break;
		default:
			break;
		}
    }
	
	/// <summary>
	/// Approach and retreat without turning. At hitDistance it plays the attack, waits the front
	/// delay, optionally spits, damages the player, then reverses at 40% speed. At returnDistnace
	/// it waits attackDelay and reverses again at 80% speed; e.g. with baseSpeed 10 it moves at 4
	/// units/s away and 8 units/s back.
	/// </summary>
	IEnumerator straightCoroutine()
	{
		customLookAt();
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			calculateDistance();
			
			baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
			
			if(!hasHit)
			{
				// The sharkAlive check keeps a dying shark from starting an attack.
				if(currentDistance <= hitDistance && baseShark.sharkAlive())
				{
					baseShark.anim.playAnimation(SnakeAnimator.AnimState.ATTACK, false);
					yield return new WaitForSeconds(currentDelayFront);

					if(canSpit)
					{
						PoolHandler.Instance.spit(baseShark.spitPoint.transform.position, baseShark.getPlayer().transform.position, false);
						Methods.playSound(baseShark.spitSound);
						yield return new WaitForSeconds(0.1f);
					}

					playerScript.setDamage(hitDamage, false);
					movementSpeed = baseSpeed * 0.4f;
					backsign *= -1;
					hasHit = true;
					yield return new WaitForSeconds(currentDelayBack);
					baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
				}
			}
			else
			{
				if(currentDistance >= returnDistnace)
				{
					yield return new WaitForSeconds(attackDelay);
					baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
					movementSpeed = baseSpeed * 0.8f;
					backsign *= -1;
					hasHit = false;
				}		
			}
			transform.position += transform.forward * movementSpeed * Time.deltaTime * backsign;
			yield return Methods._sync(this);	
		}
		
		
	}
	
	/// <summary>
	/// Adds a sideways offset of ±wave to forward.x. The offset shrinks from 0.5 to 0 over half a
	/// second, then flips side. hitLogic turns the shark round on the hit and on the return.
	/// </summary>
	IEnumerator waveCoroutine()
	{
		customLookAt();
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			calculateDistance();
			
			hitLogic();

			Vector3 fwd = new Vector3(transform.forward.x + (waveSign * wave), transform.forward.y, transform.forward.z);
			transform.position += fwd * movementSpeed * Time.deltaTime;
			
			wave -= Time.deltaTime;
			
			if(wave <= 0)
			{
				wave = 0.5f;
				waveSign *= -1;
			}
			yield return Methods._sync(this);		
		}
	}

	/// <summary>
	/// Swims straight in until within circlStopDistance, then orbits the player at circleSpeed
	/// degrees per second. The yaw comes from the position's angle about the world origin, e.g. at
	/// (0,0,10) atan2 gives 90, so the yaw is -90.
	/// </summary>
	IEnumerator circleRoutine()
	{
		customLookAt();
		
		calculateDistance();
		while(currentDistance > circlStopDistance)
		{
			yield return new WaitForEndOfFrame();
			calculateDistance();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
		
		customLookAt();
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			transform.RotateAround (player.transform.position, Vector3.down, circleSpeed * Time.deltaTime);
			
			float rotationAngle = Mathf.Atan2(transform.position.z, transform.position.x) * Mathf.Rad2Deg;
			transform.localEulerAngles = new Vector3(0, -rotationAngle, 0);
			
			yield return Methods._sync(this);
		}
	}

	/// <summary>
	/// Swims in until jumpAtDistance. Then it clears the tutorial damage lock, switches hits to the
	/// head, lunges, waits 0.6 s and enters slow motion. WaitForSeconds runs on scaled time, so
	/// scaling the delay keeps it in real seconds: a delay of 2 at scale 0.25 waits 0.5 scaled
	/// seconds, which is 2 real seconds.
	/// </summary>
	IEnumerator killShotCoroutine()
	{
		customLookAt();
		
		while(!hasJumped)
		{
			yield return new WaitForEndOfFrame();
			calculateDistance();


			if(currentDistance <= jumpAtDistance)
			{
				Methods.stopSound(baseShark.swimSound);
				Debug.Log("stop distance : " + currentDistance);
				Constants.isTutorialKillShot = false;
				baseShark.enableHeadcollider();
				baseShark.anim.changekillshotspeed();
				baseShark.anim.playAnimation(SnakeAnimator.AnimState.KILLSHOTATTACK, false);

				yield return new WaitForSeconds(0.6f);
				Debug.Log("Set slow mo");
				Time.timeScale = Constants.SLOW_MO_SCALE;
				yield return new WaitForSeconds(killshotDelay * Constants.SLOW_MO_SCALE);
				stopAnimation();
				hasJumped = true;
			}
			
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			
			yield return Methods._sync(this);
		}
	}

	void stopAnimation()
	{
		// The bite happens only if the shark survived the slow-motion window; it deals 5000 damage
		// and restores normal time.
		if(baseShark.sharkAlive())
		{
			playerScript.setDamage(5000, true);
			baseShark.playBiteSound();
			Time.timeScale = 1;
		}
	}

	void startSlowMo()
	{
	}

	/// <summary>
	/// The same approach and retreat toggle as straightCoroutine, but it turns the shark 180
	/// degrees each time instead of reversing direction, with no attack animation or delays.
	/// </summary>
	void hitLogic()
	{
		if(!hasHit)
		{
			if(currentDistance <= hitDistance)
			{
				if(!baseShark.sharkAlive())
				{
					return;
				}
				playerScript.setDamage(hitDamage, false);
				seeBack();
				hasHit = true;
			}
		}
		else
		{
			if(currentDistance >= returnDistnace)
			{
				seeBack();
				hasHit = false;
			}		
		}
	}

	void bossHitCases()
	{
		// Stage 0 waits for hitDistance, damages the player, sinks to y -7 and turns away. Stage 1
		// waits for 80% of returnDistnace, turns and schedules sharkUp. Stage 2 dives at
		// diveDistance and halts BossCoroutine through stopBoss. Stage 3 idles until resetShark.
		switch (bossAttackCount) {
		case 0:
			if(!hasHit)
			{
				if(currentDistance <= hitDistance)
				{
					if(!baseShark.sharkAlive())
					{
						return;
					}
					playerScript.setDamage(hitDamage, false);
					hasHit = true;
					LeanTween.moveY(gameObject, -7, 0.5f);
					simpleBossSeeBack();
					bossAttackCount++;
				}
			}
			break;
		case 1:
			if(hasHit)
			{
				if(currentDistance >= returnDistnace * .8f)
				{
					simpleBossSeeBackLookAt();
					hasHit = false;
					Invoke("sharkUp", 2.5f);
					bossAttackCount++;
				}
			}
			break;
		case 2:
			if(!hasHit)
			{
				if(currentDistance <= diveDistance)
				{
					if(!baseShark.sharkAlive())
					{
						return;
					}
					if(!hasDived)
					{
						hasDived = true;
						diveInWater();
						stopBoss = true;
						if(!isUnderShip)
						{
							isUnderShip = true;
							Debug.Log("Go under ship");
							// Moves 1 back on z over 2 s, then underShip runs; separately, x
							// slides to 2.3 after 3 s.
							LeanTween.moveZ(gameObject, transform.position.z - 1, 2).setOnComplete(underShip);
							LeanTween.moveX(gameObject, 2.3f, 1).setDelay(3);
						}
					}
					bossAttackCount++;
				}
			}
			break;
		case 3:
			break;
		}
	}

	void goLeft()
	{
		LeanTween.rotateY(gameObject, -180, 1).setOnComplete(tweenLookAtPlayer);
	}

	void tweenLookAtPlayer()
	{
		iTween.LookTo(gameObject, player.transform.position, 1);
	}

	void underShip()
	{
		// Tilts the boss and shakes the player's view for 7 s. A quarter of hitDamage is dealt
		// every 2 s, e.g. 5 per tick for hitDamage 20, until finishAttack cancels the ticks at 6
		// s.
		LeanTween.rotateX(gameObject, 270, 1);
		LeanTween.rotateY(gameObject, 270, 1);
		iTween.ShakeRotation(player.gameObject, new Vector3(2, 2, 2), 7);
		Invoke("finishAttack", 6);
		InvokeRepeating("setPlayerContinuousDamage", 0, 2);
	}

	void setPlayerContinuousDamage()
	{
		playerScript.setDamage(hitDamage / 4, false);
	}

	void finishAttack()
	{
		// Stops the damage ticks and sinks the boss to y -20; two seconds after that tween ends,
		// resetShark starts the next cycle.
		CancelInvoke("setPlayerContinuousDamage");
		LeanTween.moveY(gameObject, -20, 2).setOnComplete(OnFinishAttack);
	}

	void OnFinishAttack()
	{
		Invoke("resetShark", 2);
	}

	void resetShark()
	{
		// Puts the boss at y -10 under its start point, faces the player and rises back to the
		// start height. It clears every stage flag so BossCoroutine resumes from stage 0.
		isHitLogicPaused = true;
		float y = startPos.y;
		transform.position = new Vector3(startPos.x, -10, startPos.z);
		customLookAt();
		LeanTween.moveY(gameObject, y, RISE_TWEEN_TIME);
		bossAttackCount = 0;
		hasDived = false;
		stopBoss = false;
		isUnderShip = false;
		hasHit = false;
	}

	void diveInWater()
	{
		// Records the height and dives 4 units down over 2 s.
		yBeforeJump = transform.position.y;
		LeanTween.moveY(gameObject, yBeforeJump - 4, 2);
	}

	void sharkUp()
	{
		// The leap rises to y upDistance with an overshoot ease, then onUpComplete returns the
		// boss to the recorded height. Meanwhile it pitches to -5 and then +5, and
		// onRotateDownComplete snaps back to the recorded pitch.
		yPos = transform.position.y;
		baseRx = transform.eulerAngles.x;

		Debug.Log("Before jump angle : " + baseRx); 

		LeanTween.moveY(gameObject, upDistance, upDownTime).setOnComplete(onUpComplete).setEase(LeanTweenType.easeOutBack);
		LeanTween.rotateX(gameObject, -angleChange, upDownTime / 2).setOnComplete(onRotateUpComplete);
		Invoke("onRotateUpComplete", 1.2f);
	}

	void onRotateUpComplete()
	{
		LeanTween.rotateX(gameObject, angleChange, upDownTime).setEase(LeanTweenType.easeOutBack).setOnComplete(onRotateDownComplete);
	}

	void onRotateDownComplete()
	{
		Vector3 eulerAngles = transform.eulerAngles;
		transform.eulerAngles = new Vector3(baseRx, eulerAngles.y, eulerAngles.z);
	}

	void onUpComplete()
	{
		LeanTween.moveY(gameObject, yPos, upDownTime).setEase(LeanTweenType.easeInOutCirc).setOnComplete(onDownComplete);
	}

	void onDownComplete()
	{
		customLookAt();
	}

	void simpleBossSeeBack()
	{
		// Turns 180 degrees from the current yaw over one second.
		LeanTween.rotateY(gameObject, transform.eulerAngles.y - 180, 1).setOnComplete(simpleSeeComplete);
	}

	void simpleSeeComplete()
	{
	}

	void simpleBossSeeBackLookAt()
	{
		// Turns a further 120 degrees over one second.
		LeanTween.rotateY(gameObject, transform.eulerAngles.y + 120, 1).setOnComplete(simpleSeeLookAtComplete);
	}

	void simpleSeeLookAtComplete()
	{
	}

	IEnumerator SetAnimation()
	{
		yield return new WaitForSeconds(3);
		baseShark.anim.playAnimation(SnakeAnimator.AnimState.SWIM, true);
	}

	IEnumerator BossCoroutine()
	{
		customLookAt();

		while(true)
		{
			yield return new WaitForEndOfFrame();
			calculateDistance();

			// During the under-ship attack only the distance is updated; the stage logic and
			// forward movement resume once resetShark clears stopBoss.
			if(!stopBoss)
			{
				bossHitCases();
				transform.position += transform.forward * movementSpeed * Time.deltaTime;
			}
			
			yield return Methods._sync(this);	
		}
	}

	void calculateDistance()
	{
		// Full 3D distance, so height changes from rising or diving count too.
		currentDistance = Vector3.Distance(player.transform.position, transform.position);
	}
	
	void customLookAt()
	{
		transform.LookAt(player.transform.position);
		// Faces the player by yaw only, zeroing pitch and roll.
		transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
	}
	
	void seeBack()
	{
		// Flips the yaw by 180 degrees and zeroes pitch and roll.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y - 180, 0);	
	}

	public void stopMovement()
	{
		// Halts the animation, every coroutine and every pending Invoke on this component, such as
		// rise, sharkUp and the boss damage ticks; LeanTween tweens already running are not
		// cancelled here.
		baseShark.anim.anim.Stop();

		StopAllCoroutines();
		CancelInvoke ();
	}
	
}
