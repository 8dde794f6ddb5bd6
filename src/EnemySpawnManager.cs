/*
 * Drives one level's enemy flow. startSpawning builds the level data, then either leaves spawning
 * to the tutorial calls or runs a timed coroutine. That coroutine picks a shark type, spawns it
 * from a pooled prefab at a random spawn point, and repeats until the remaining-enemy count
 * reaches zero. Then it waits and either moves the boat in and spawns one or two bosses, or raises
 * OnLevelCompleted. Pools and spawn points are built in Awake. The level manager created in
 * startSpawning is shared by every later spawn call, so startSpawning must run before them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;


using UnityEngine;


public class EnemySpawnManager : MonoBehaviour
{
    public static event Action OnLevelCompleted;

    /// <summary>
    /// Seconds before the first spawn, and the gap until the next spawn; spawnTimer keeps its last
    /// value while the game is paused.
    /// </summary>
    private float mStartSpawnDelay = 3.0f,
			  mGrenadeNextActiveTime = 0.05f,
			  spawnTimer = 1;
	
	private const float COMMON_SPAWN_POINT = 50f,
						SECOND_BOSS_DELAY = 10f;
	private const int TUTORIAL_ENEMIES = 4;
	
	public GameObject boat;
	public GameObject SharkSpawnPointParent;
    public float levelCompleteOrBossShowDelay;
	public GameObject LevelCompleteFailPrefab;

	private float mBulletsTimerFistStart;
	
	private int mTanksDestroyed,
				mCoptersDestroyed,
				mSoldiersDestroyed,
				mTotalKillBonus;
	/// <summary>
	/// Per-type toggles that make consecutive sharks of the same colour alternate fins; all start
	/// false, so the first shark of each type has fins.
	/// </summary>
	private bool lastGrayHadFins, lastGreenHadFins, lastOrangeHadFins, lastBlackHadFins;
	
	private int mEnemyCountTutorial;

	private float mPlayerHealth;
	
	private AsLevelManager asLevelManagerScript;
	
	private List<GameObject> sharkSpawPointList;
	
	private List<EnemyScript> enemyList;
	
	private int tutorialEnemyCounter;
	
	private List<string> subsets;

	private int[] spawnDirections;
	private string combinationString;
	private int pointCounter;

	public GameObject[] tutorialPoints;
	
	public GraySharkScript graySharkPrefab;
	public GreenSharkScript greenSharkPrefab;
	public OrangeSharkScript orangeSharkPrefab;
	public BlackSharkScript blackSharkPrefab;
	public BossSharkScript bossPrefab;

	/// <summary>
	/// Set for the last shark of a level; it makes the next spawnSharks call produce a green
	/// kill-shot shark and is then cleared.
	/// </summary>
	private bool isKillShotShark;

	public Transform bossSpawnPoint;
	public GameObject bossWaypointParent;
	
	void Awake()
	{
		subsets = Methods.generateSubset("0123");
		
		// Sets global gravity for every physics body in the scene, not just the sharks.
		Physics.gravity = new Vector3(0f,-9.8f,0f);	
		enemyList = new List<EnemyScript>();
		// Pools and spawn points must exist before any spawn call, so they are built here rather
		// than in startSpawning.
		createPools();
		saveSpawnPoints();
		pointCounter = 0;
	}

	public void startSpawning()
	{
		asLevelManagerScript = new AsLevelManager();
		
		if(asLevelManagerScript.IsBossLevel())
		{
			// Later levels can have two bosses live at once, so the boss pool holds two.
			ObjectPool.CreatePool<BossSharkScript>(bossPrefab, 2);
		}
		
		// When the tutorial has not been shown, the level is capped at four enemies and no spawn
		// coroutine starts; the tutorial methods below drive spawning instead.
		if(!PreferenceManager.getGameTutorialShowin())
		{
			Constants.totalEnemies = TUTORIAL_ENEMIES;
			LMC.g_enemyUnitsRemaining = TUTORIAL_ENEMIES;
		}
		else
		{
			LMC.g_enemyUnitsRemaining = asLevelManagerScript.getTotalEnemies();
			// The coroutine is started by its string name, so renaming spawnRoutine stops spawning
			// without a compile error.
			StartCoroutine("spawnRoutine");			
		}
		
		
		Constants.getHud().updateHUD();
	}
	
	
	private void createPools()
	{
		ObjectPoolExtensions.CreatePool<GraySharkScript>(graySharkPrefab);
		ObjectPoolExtensions.CreatePool<GreenSharkScript>(greenSharkPrefab);
		ObjectPoolExtensions.CreatePool<OrangeSharkScript>(orangeSharkPrefab);
		ObjectPoolExtensions.CreatePool<BlackSharkScript>(blackSharkPrefab);
	}
	
	public void spawnTutorialSharks(int quantity, bool isKillShot)
	{
		Constants.isTutorialKillShot = isKillShot;
		
		// Non-kill-shot sharks take the tutorial points in order, wrapping round: with three
		// points and five sharks the indices are 0, 1, 2, 0, 1.
		int pointIndex = 0;
		
		for(int i=0;i<quantity;i++)
		{
			if(pointIndex >= tutorialPoints.Length)
			{
				pointIndex = 0;
			}
			
			Vector3 spawnPosition = tutorialPoints[pointIndex].transform.position;
			
			pointIndex++;
			
			if(isKillShot)
			{
				// Kill-shot tutorial sharks use a random level spawn point instead of the tutorial
				// point. They are spawned with full green health, and setTutorialHealth then sets
				// half of that value.
				GreenSharkScript spawnedEnemy = ObjectPoolExtensions.Spawn<GreenSharkScript>(greenSharkPrefab, getSharkSpawnPosition());	
			
				spawnedEnemy.OnGreenSharkSpawn(asLevelManagerScript.getEnemyHealth(1), isKillShot);
				spawnedEnemy.setTutorialHealth(asLevelManagerScript.getEnemyHealth(1)/2);
			}
			else
			{
				GraySharkScript spawnedEnemy = ObjectPoolExtensions.Spawn<GraySharkScript>(graySharkPrefab, spawnPosition);
			
				spawnedEnemy.OnGrayShark(asLevelManagerScript.getEnemyHealth(0), isKillShot);
			}
		}
	}
	
	public void onTutorialSpawning()
	{
		StartCoroutine("tutorialSpawnRoutine");
	}
	
	public void tutorialLevelComplete()
	{
		// The null check avoids an exception when nothing has subscribed to the event.
		if(OnLevelCompleted != null)
		{
			OnLevelCompleted();
		}
	}

	public void spawnBoss()
	{
        // Levels up to 10 get one boss and later levels get two; the count is stored globally in
        // Constants.
        if (asLevelManagerScript.getCurrentLevel() <= 10)
        {
            Constants.TOTAL_BOSSES = 1;
        }
        else
        {
            Constants.TOTAL_BOSSES = 2;
        }

        Debug.Log("Bosses : " + Constants.TOTAL_BOSSES);



        BossSharkScript spawnedBoss = ObjectPoolExtensions.Spawn<BossSharkScript>(bossPrefab, bossSpawnPoint.position);

        Debug.Log("$$$$$$ Boss Health $$$$$$$$$$$$$$:" + asLevelManagerScript.getBossHealth());

        spawnedBoss.OnBossSpawn(asLevelManagerScript.getBossHealth(), false, bossWaypointParent);

        if (Constants.TOTAL_BOSSES == 2)
        {
            // The second boss appears ten seconds later, at the same point and with the same
            // health, through a name-based Invoke.
            Invoke("secondBoss", SECOND_BOSS_DELAY);
        }
	}
    private void secondBoss()
    {
        BossSharkScript spawnedBoss = ObjectPoolExtensions.Spawn<BossSharkScript>(bossPrefab, bossSpawnPoint.position);

        Debug.Log("$$$$$$ Boss Health $$$$$$$$$$$$$$:" + asLevelManagerScript.getBossHealth());

        spawnedBoss.OnBossSpawn(asLevelManagerScript.getBossHealth(), false, bossWaypointParent);
    }

	IEnumerator spawnRoutine()
	{
		yield return new WaitForSeconds(mStartSpawnDelay);
		
		// The loop never lowers the count itself; it ends only when other code brings
		// g_enemyUnitsRemaining to zero.
		while(LMC.g_enemyUnitsRemaining > 0)
		{
			if(!Methods.isPaused())
			{
				// An id of -1 spawns nothing this tick, but the wait below still happens.
				int id = asLevelManagerScript.generateEnemyId();
				
				if(id != -1)
				{	
					if(asLevelManagerScript.isLastShark())
					{
						isKillShotShark = true;
					}
					
					spawnSharks(id);
				}
				
				// The interval value is divided by 100, so a random value of 150 gives a
				// 1.5-second wait.
				spawnTimer = Methods.getRandomNumber(LMC.ENEMY_INTERVAL_MIN, LMC.ENEMY_INTERVAL_MAX) / 100f;
			}
			
			yield return new WaitForSeconds(spawnTimer);
		}
		
		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
		
		if(asLevelManagerScript.IsBossLevel())
		{
            // On boss levels the boat slides to local Z 0 over six seconds, and the boss spawns
            // only when that tween finishes.
            LeanTween.moveLocalZ(boat, 0f, 6f).setOnComplete(onBoatReaced);
		}
        else if (OnLevelCompleted != null)
		{
			OnLevelCompleted();
		}
	}

    void onBoatReaced()
    {
        spawnBoss();
    }

    public void spawnEnemyWithDirection()
    {
    }

	void spawnSharks(int pType)
	{
		if(isKillShotShark)
		{
			// A kill-shot request overrides the chosen type with green.
			pType = 1;
		}
		
		
		// Types 0 to 3 map to gray, green, orange and black. Any other id spawns nothing but still
		// clears the kill-shot flag below.
		switch(pType)
		{
			case 0:              
				GraySharkScript graySharkScript = ObjectPoolExtensions.Spawn<GraySharkScript>(graySharkPrefab, getSharkSpawnPosition());
                graySharkScript.OnGrayShark(asLevelManagerScript.getEnemyHealth(0), isKillShotShark);
				graySharkScript.isWithFins = !lastGrayHadFins ? true:false;
				lastGrayHadFins = !lastGrayHadFins;
				break;

			case 1: 
				GreenSharkScript greenSharkScript = ObjectPoolExtensions.Spawn<GreenSharkScript>(greenSharkPrefab, getSharkSpawnPosition());
                greenSharkScript.isWithFins = !lastGreenHadFins ? true:false;
				lastGreenHadFins = !lastGreenHadFins;
				greenSharkScript.OnGreenSharkSpawn(asLevelManagerScript.getEnemyHealth(1), isKillShotShark);
				break;

			case 2: 	
				OrangeSharkScript orangeSharkScript = ObjectPoolExtensions.Spawn<OrangeSharkScript>(orangeSharkPrefab, getSharkSpawnPosition());
				orangeSharkScript.OnOrangeSharkSpawn(asLevelManagerScript.getEnemyHealth(2), isKillShotShark);
				orangeSharkScript.isWithFins = !lastOrangeHadFins ? true:false;
				lastOrangeHadFins = !lastOrangeHadFins;
				break;

			case 3: 				
				BlackSharkScript blackSharkScript = ObjectPoolExtensions.Spawn<BlackSharkScript>(blackSharkPrefab, getSharkSpawnPosition());
                blackSharkScript.OnBlackSharkSpawn(asLevelManagerScript.getEnemyHealth(3), isKillShotShark);
				blackSharkScript.isWithFins = !lastBlackHadFins ? true:false;
				lastBlackHadFins = !lastBlackHadFins;
				break;
			
			default:
				break;
		}
		
		isKillShotShark = false;
	}
	
	void spawnEnemy (int pEnemyType, bool isTutorial)
	{
	}
	
	public void tutorialSpawn()
	{
		LMC.g_enemyUnitsRemaining += 5;

		for(int i=0; i<5; i++)
		{
			spawnEnemy(1, true);			
		}		
	}

	Vector3 getSharkSpawnPosition()
	{
		if(sharkSpawPointList == null)
		{
			Debug.Log("list null");
		}
        // Picks a child spawn point with equal chance; the integer overload of Random.Range
        // excludes the upper bound.
        return sharkSpawPointList[UnityEngine.Random.Range(0, sharkSpawPointList.Count)].transform.position;
	}
	
	int calculateStageCompletionCash()
	{
		// Each kill counts as one, and player health is scaled by 1.5 and truncated: 4 kills and
		// 41 health give 4 + 61 = 65. Boss levels also add the health value for enemy type 7.
		int stageCompletionCash = (mCoptersDestroyed + mTanksDestroyed + mSoldiersDestroyed) + (int)(mPlayerHealth * 1.5f);
		
		if(asLevelManagerScript.IsBossLevel())
		{
			stageCompletionCash += (int)asLevelManagerScript.getEnemyHealth(7);
		}
		
		return stageCompletionCash;
	}
	
	void saveSpawnPoints()
	{
		sharkSpawPointList = new List<GameObject>();
		
		// Iterating a Transform visits only its direct children, so nested spawn points are not
		// collected.
		foreach (Transform child in SharkSpawnPointParent.transform) 
		{			
			sharkSpawPointList.Add(child.gameObject);
		}
	}
	
	public void refreshList()
	{
		enemyList.Clear();
	}
	
	public List<EnemyScript> getEnemyList()
	{
		return enemyList;
	}
	
	public void recycleAllEnemies()
	{
		for(int i=0;i<enemyList.Count;i++)
		{
			
			// Inactive entries are skipped and left in the list.
			if(enemyList[i].gameObject.activeSelf)
			{
				enemyList[i].Recycle();	
			}
		}
	}
	
	public void killSpawning()
	{
		
	}
	
	public AsLevelManager getLevelManager()
	{
		return asLevelManagerScript;
	}
}
