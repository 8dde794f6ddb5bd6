/*
 * Works out one level's enemy plan from its level number: how many of each of four enemy types
 * appear, their health, whether a boss shows, and the rewards paid at the end. The constructors
 * must call calculateStrategy first, because shuffling needs the counts and health needs the boss
 * flag. Callers then draw shuffled type ids one at a time through generateEnemyId until it returns
 * -1.
 */
using UnityEngine;

public class AsLevelManager
{
	private const int MINIMUM_ENEMIES = 15;
	private const int MAXIMUM_ENEMIES = 150;
	private const int ENEMY_TYPE_COUNT = 4;
	public const int BOSS_SHOW_LEVEL = 5;

	private const float BOSS_BASE_HEALTH = 1500f;
	private const float BOSS_HEALTH_STEP = 450f;
	
	private float[] baseHealthArray = new float[]{24f, 28f, 32f, 34f, 30f, 32f, 34f};
	private float[] healthOffsetArray = new float[]{0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f};
	
	private int[] unitUnlockLevelArray = new int[]{1, 3, 5, 7, 9, 12, 15};
	private int[] unitStartingCountArray = new int[]{3, 1, 1, 1, 1, 1, 1};
	private int[] unitIncrementCountArray = new int[]{3, 4, 6, 7, 8, 8, 10};
	/// <summary>
	/// Only the first four entries of the seven-entry tables are read, because every loop and
	/// lookup is bounded by ENEMY_TYPE_COUNT.
	/// </summary>
	private int[] individualEnemyCount = new int[ENEMY_TYPE_COUNT];
	private bool isBossLvl;
	private float currentBossHealth;
	private int currentLevel;
	private int totalEnemies;
	private int[] enemySpawnId;
	private int spawnIdCounter;

	private float[] currentHealthArray; 



	/* #################################################### LEVEL MANAGER CLASS METHODS ########################################## */
	
	public AsLevelManager(int pLevel){
		currentLevel = pLevel;
		calculateStrategy();
		shuffleEnemyList();
		calculateHealth();
	}
	
	public AsLevelManager(){
		currentLevel = PreferenceManager.getLevelNumber();
		calculateStrategy();
		shuffleEnemyList();
		calculateHealth();
		Debug.Log("Counter : " + spawnIdCounter);
		Debug.Log("spawnid array length : " + enemySpawnId.Length);
		Constants.totalEnemies = totalEnemies;
	} 
		

	public void shuffleEnemyList(){
		enemySpawnId = new int[totalEnemies];	// initialize array

		// populate the spawnid array
		
		int counter  = 0;
		
		// Writes each type id once for every enemy of that type, in type order, so the array is
		// filled exactly, since its length is the sum of the counts.
		for(int i = 0 ; i < ENEMY_TYPE_COUNT ; i++){
			for(int j = 0 ; j < individualEnemyCount[i] ; j++){
				enemySpawnId[counter] = i;
				counter++;
			}
		}
		
		Methods.Shuffle(enemySpawnId);	// shuffle the array
		
	}

	public int generateEnemyId(){
		if(spawnIdCounter == enemySpawnId.Length)
			return -1;
		else
			return enemySpawnId[spawnIdCounter++];
	}

	public bool isLastShark(){
		return spawnIdCounter == enemySpawnId.Length;
	}

	public int getTotalEnemies(){
		return totalEnemies;
	}

	 /* #####################  LEVEL STRATEGY MANAGEMNT ###############################bb  */
	public float getEnemyHealth(int id){
		// Level 1 returns a fixed 24 instead of the doubled table value.
		if(currentLevel == 1)
			return 24f;
		
		else
			return currentHealthArray[id];
	}

	public int getEnemyCount(int id){
		int count = individualEnemyCount[id];
		return (count == 0) ? -1 : count;
	}

	private void calculateStrategy(){
		for(int i = 0 ; i < ENEMY_TYPE_COUNT ; i++){
			if(isEnemyUnlocked(i)){
				// At level 6, type 0 gets 3 + 6/3 = 5, type 1 gets 1 + 6/4 = 2 and type 2 gets 1 +
				// 6/6 = 2, while type 3 stays locked until level 7, giving a total of 9.
				individualEnemyCount[i] = unitStartingCountArray[i] + (currentLevel / unitIncrementCountArray[i]);
				totalEnemies += individualEnemyCount[i];
			}
		}
		
		if(currentLevel % BOSS_SHOW_LEVEL == 0)
			isBossLvl = true;
		
	}

	private void calculateHealth(){
		currentHealthArray = new float[ENEMY_TYPE_COUNT];
		
		for(int i = 0 ; i < currentHealthArray.Length ; i++){
			// The level term is divided by the base health, so health grows slowly; type 0 at
			// level 6 gets 2 * (24 + 5/24 + 0), about 48.4.
			currentHealthArray[i] = 2 * (baseHealthArray[i] + ((currentLevel - unitUnlockLevelArray[i]) / baseHealthArray[i]) + healthOffsetArray[i]);
		}

		if (isBossLvl) {
			// currentLevel / BOSS_SHOW_LEVEL is integer division done before the float multiply;
			// level 10 gives 1500 + 2 * 450 = 2400.
			currentBossHealth = BOSS_BASE_HEALTH + (currentLevel / BOSS_SHOW_LEVEL * BOSS_HEALTH_STEP);
		}
	}
	
	private bool isEnemyUnlocked(int enemyId){
		return currentLevel >= unitUnlockLevelArray[enemyId];
	}

	public bool IsBossLevel(){
		return isBossLvl;
	}
	 /* #####################  PLAYER REWARD MANAGEMNT ###############################bb  */
	
	public int calculateStagebonus(float healthPercent){
		int stageBonus = STATCONSTANTS.BONUS_LEVEL_COMPLETION;
		if(healthPercent >= 70f) stageBonus+= STATCONSTANTS.BONUS_GOOD_HEALTH;
		if(IsBossLevel()) stageBonus += STATCONSTANTS.BONUS_BOSS_LEVEL;
		
		return stageBonus;
	}
	
	public int calculateStageCompletionCash(){
		float multiplier = Methods.getRandomNumber(STATCONSTANTS.MIN_LIMIT, STATCONSTANTS.MAX_LIMIT) / STATCONSTANTS.DIVIDER; // .5 - .7

		float killedEnemyHealth = Constants.killcount_shark1 * getEnemyHealth(0) +
						Constants.killcount_shark2 * getEnemyHealth(1) + 
						Constants.killcount_shark3 * getEnemyHealth(2) +
						Constants.killcount_shark4 * getEnemyHealth(3) ;
		
	
		// The product is truncated to int before it is doubled, so a multiplier of 0.6 on 100
		// killed health gives 120.
		int earnedCash =  (int)(multiplier * killedEnemyHealth) * 2;
		if(IsBossLevel())
			earnedCash += (int)getBossHealth();

		return earnedCash;
	}

	public float getBossHealth(){
		return currentBossHealth;
	}

	public int getCurrentLevel ()
	{
		return currentLevel;
	}

}
