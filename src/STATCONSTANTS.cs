using UnityEngine;


public class STATCONSTANTS {

	// Refilling
	public const int POWER_REFILL_PRICE  = 1;
	public const int HEALTH_REFILL_PRICE = 1;
	
	// Dont play with these.
	public const float MAX_POWER = 100f;
	public const float MAX_HEALTH = 100f;

	// Special power levels
	public const int PRIMARY_POWER      = 33;
	public const int INTERMEDIATE_POWER = 66;
	public const int ADVANCED_POWER     = 99;

	public const int LV_POWER_PRIMARY      = 1;
	public const int LV_POWER_INTERMEDIATE = 6;
	public const int LV_POWER_ADVANCED     = 12;

	// Mines damage
	public const int MINES_LV1_DAMAGE = 12;
	public const int MINES_LV2_DAMAGE = 18;
	public const int MINES_LV3_DAMAGE = 24;

	// Bonus
	public const int BONUS_COPTER_MIN   = 17;
	public const int BONUS_COPTER_MAX   = 20;
	public const int BONUS_SOLDIER_MIN  = 5;
	public const int BONUS_SOLDIER_MAX  = 7;
	public const int BONUS_TANK_MIN     = 10;
	public const int BONUS_TANK_MAX     = 16;
	public const int BONUS_COMANDER_MIN = 8;
	public const int BONUS_COMANDER_MAX = 12;
	public const int BONUS_LEVEL_COMPLETION = 2;
	public const int BONUS_GOOD_HEALTH      = 2;
	public const int BONUS_BOSS_LEVEL       = 4;

	public const int MIN_LIMIT = 500;
	public const int MAX_LIMIT = 700;
	public const float DIVIDER = 1000f;

    public const int BASE_GRENADE_GUN_RATE = 10;
    public const int BASE_RELOAD_MULTIPLIER = 100;

    // Gun Constants
	public const int TOTAL_GUNS = 4;
	/// <summary>
	/// Per-gun arrays are indexed 0 to 3 in the order of gunNames: Laser, Missile, Plasma, Flak.
	/// </summary>
	public static readonly int[] gunCoinPrice = {0, 100, 300, 450};

	public static readonly float[] GunRateUpgrade = {1f, 1.75f, 2.5f, 3.25f};
	public static readonly float[] GunRateBasePrice = {600, 800, 1200, 1400};
	public static readonly float[] GunRatePriceStep = {310, 420, 535, 680};

	// For each Multiplier. How many levels you want to increment.
	// Ex, for different guns, after saing 1, what should the (next_level = current_level+1) and so forth
	// 1,2,3,4 is what am saying har.. Similarly for each Multiplier, it the same
	public static readonly int[] GunLevelStep = {1, 2, 3, 4};
	
	// Used in Stats throughout the game
	public static readonly string[] gunNames = {"Laser", "Missile", "Plasma", "Flak"};

	static public readonly float[] GunMinReloadTime  = {1f, 1f, 1f, 1f};
	static public readonly float[] GunMaxReloadTime  = {5f, 5f, 5f, 5f};
	public static readonly float[] GunMinDamage = {6, 12, 20, 28, 34};
	public static readonly float[] GunMaxDamage = {12, 20, 28, 34, 32};
	public static readonly float[] GunDamageBasePrice = {600f, 800f, 1200f, 1400f};
	public static readonly float[] GunDamagePriceStep = {310f, 420f, 535f, 680f};
	public static readonly float damageStep = 0.25f;
	
	public static readonly int[] GunMinCapacity = {30, 40, 45, 50};
	public static readonly int[] GunMaxCapacity = {60, 80, 90, 100};
	public static readonly float[] GunCapacityBasePrice = {600f, 800f, 1200f, 1400f};
	public static readonly float[] GunCapacityPriceStep = {310f, 420f, 535f, 680f};
	public static readonly int capacityStep = 1;

	// Stability is increased when higher level and return while weapon fires
	public static readonly float ShipBaseStability = 5;
	public static readonly float ShipMinStability = 0.4f;
	public static readonly float ShipStabilityStep = 0.2f;
	public static readonly float ShipStabilityBasePrice = 500;
	public static readonly float ShipStabilityPriceStep = 300;

	public static readonly int[] gunAttack = { 6, 10, 16, 24, 32 }; //support upto 4.

	//below is used by Store, Set the Base rate for each guns, when you start the game
	//Eg. Default Lazer gun will fire bullet at 15 per second, then baseRate for that gun will be 15.
	public static readonly int[] baseGunRate = {20, 35, 45, 55};

    /// <summary>
    /// The XP needed to unlock each gun; the first gun needs none.
    /// </summary>
    public static readonly int[] GunUnlockXp = {0, 1000, 1500, 2000};

	// X-P Section	
	// X-P required for next level, in multipliers of 100.
	public static readonly int XP_PER_SIMPLEKILL = 10;	//x-p points added per kill
	public static readonly int XP_PER_HEADSHOT = 20;		//x-p points added per kill
	private static readonly int XP_MULTIPLIER    = 100;	//x-p from last level is zero.


	//Calculate X-P for the current level
	//--called from hud script on Add coin--
	public static void calculateAndSaveXp(int simpleKills, int headshots) {

		//######xp is calculated here
		int totalXp = simpleKills * XP_PER_SIMPLEKILL + headshots * XP_PER_HEADSHOT;
		
		//######save xp on every  kill
		PreferenceManager.updatePlayerXP(totalXp);
	}
	
	//determine the max x-p for the current level
	//--called from Game Logic--
	public static int getCurrentMaxXp() {
		
		int xp_level = PreferenceManager.getXpLevel();		
		//the current level max
		int xp = (xp_level+1)*(xp_level+1) * XP_MULTIPLIER;
		
		return xp;
	}
	
	//determine the max x-p for the prevoious to nager bar
	//--called from level screen script--
	public static int getPrevMaxXp() {
		
		// The same formula one level lower; at level 0 it gives 0 * 0 * 100 = 0.
		int xp_level = PreferenceManager.getXpLevel() - 1;
		//the previous level max-xp (or levelup xp)
		int xp = (xp_level+1)*(xp_level+1) * XP_MULTIPLIER;
		
		return xp;
	}

	//checks and updates xplevel if current xp goes above the owned one.
	public static void updateXpLevel(){
		
		int xp = PreferenceManager.getPlayerXP();
		int maxXp = getCurrentMaxXp();
		
		// Raises the level by at most one per call, even when the XP covers several thresholds.
		if(xp >= maxXp){
			PreferenceManager.incrementXpLevel();
		}	

		// The total XP is submitted as the score on every call, whether or not the level changed.
		PlayServicesManager.SubmitScore (PreferenceManager.getPlayerXP(), "LEADERBOARD_ID_PLACEHOLDER");
	}
}
