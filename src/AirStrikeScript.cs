/*
 * Runs one air strike. launchStrike returns the jet to its stored start, aims it level at the
 * player and moves it forward each frame. When the jet reaches the player's z it releases a salvo
 * of randomly tilted pooled bombs aimed at the player's height. Five seconds later it stops the
 * flight, raises OnAirstrikeComplete and hides the jet. setPowerDetails reads the upgrade level to
 * pick the bomb count and writes the shared air strike damage.
 */
using UnityEngine;
using System;
using System.Collections;

public class AirStrikeScript : MonoBehaviour {

	public static event Action OnAirstrikeComplete;

	private const float MAX_THROW_ANGLE = 15f;

	private const float DROP_BOMB_DISTANCE = 0.2f;

	public GameObject player;

	public GameObject jet;
	public AirStrikeBomb bombPrefab;

	private float distance;

	/// <summary>
	/// Units per second along the jet's forward axis.
	/// </summary>
	public float SPEED = 100f;
	private const float ROTATION_SPEED = 100f;

	private int mAirStrikeLevel;

	private int mTotalBombs;

	private bool bombsDropped;

	private Vector3 startingPos;

	public AudioSource jetSound;
	public AudioSource launchSound;

	// Use this for initialization
	void Start () {

		setPowerDetails ();
		// The pool is sized to the bomb count known at Start, before any later call re-reads the
		// upgrade level.
		ObjectPool.CreatePool <AirStrikeBomb> (bombPrefab, mTotalBombs);
	}
	
	public void launchStrike(){
		resetPowerSettings ();
		StartCoroutine ("moveJets");
		Methods.playSound (jetSound);
	}

	public void resetPowerSettings()
	{
		bombsDropped = false;
		jet.SetActive (true);
		jet.transform.position = startingPos;
		jet.transform.LookAt (player.transform.position);
		// Only yaw and roll are kept from LookAt, so the jet flies level instead of pitching down
		// at the player.
		jet.transform.eulerAngles = new Vector3 (0, jet.transform.eulerAngles.y, jet.transform.eulerAngles.z);
		setPowerDetails ();
	}

	IEnumerator moveJets(){

		while(true){
			yield return new WaitForEndOfFrame();
		
			distance = jet.transform.position.z - player.transform.position.z;
		
			// bombsDropped limits this to one salvo per strike; the jet keeps moving until
			// recycleSelf stops the loop. Measured along the jet's approach, so a frame's step longer
			// than the window still drops the salvo on the first frame at or past the player's z.
			if(distance * Mathf.Sign(startingPos.z - player.transform.position.z)<DROP_BOMB_DISTANCE && !bombsDropped){

				Methods.playSound (launchSound);
				bombsDropped = true;

				for(int i=0;i<mTotalBombs;i++){

					//Instantiate
					float zTiltSign = UnityEngine.Random.Range(0, 100) > 50 ? -1 : 1;
					// Int Range(0, 100) yields 0 to 99, so 51 to 99 give -1. That is 49 of 100
					// cases, a slight lean toward +1 on each axis.
					float xTiltSign = UnityEngine.Random.Range(0, 100) > 50 ? -1 : 1;
					AirStrikeBomb bomb = ObjectPoolExtensions.Spawn<AirStrikeBomb>(bombPrefab, jet.transform.position, Quaternion.Euler(xTiltSign * UnityEngine.Random.Range(0f, MAX_THROW_ANGLE), 0, zTiltSign*UnityEngine.Random.Range(0f, MAX_THROW_ANGLE)));
					bomb.dropBomb(player.transform.position.y);
				}

				StartCoroutine("recycleSelf");
			}

			jet.transform.position += jet.transform.forward * SPEED * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}

	IEnumerator recycleSelf(){
		// The five seconds count from the drop, so the jet keeps flying past the player until
		// then.
		yield return new WaitForSeconds (5f);
		StopCoroutine ("moveJets"); 

		// The null check avoids invoking an event that has no subscribers.
		if(OnAirstrikeComplete != null){
				OnAirstrikeComplete();
		}

		jet.SetActive (false);
	}

	public void setPowerDetails()
	{
		// Start calls this before any flight, and resetPowerSettings calls it after moving the jet
		// back, so the stored start does not drift.
		startingPos = jet.transform.position;

		mAirStrikeLevel = PreferenceManager.getAirStrikeLevel ();
		
		// Level 12 or more gives 18 bombs and 6 to 11 gives 14. Anything lower, including 0, gives
		// 10.
		if (mAirStrikeLevel >= Constants.LV_AIRSTRIKE_3) {
			mTotalBombs = 18;
		}
		else if (mAirStrikeLevel >= Constants.LV_AIRSTRIKE_2) {
			mTotalBombs = 14;
		}
		else{
			mTotalBombs = 10;
		}

		// Example: level 6 gives 30 + 6 * 5 = 60 damage.
		Constants.AIRSTRIKE_DAMAGE = Constants.AIR_STRIKE_BASE_DAMAGE  + mAirStrikeLevel * Constants.SPECIAL_POWER_DAMAGE_UPGRADE;
	}
}
