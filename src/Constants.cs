/*
 * Holds game-wide settings and mutable state as statics: scene identifiers, tag names, damage and
 * upgrade figures, per-run counters and flags, and lookup helpers. reset clears the per-stage
 * results before a scene starts. getStore, getHud and getPause find scene objects by tag. Some
 * fields are written by gameplay code: AirStrikeScript sets AIRSTRIKE_DAMAGE, and Canon reads
 * currentSelectedGunAttack.
 */
using UnityEngine;

// Global space to store constants.
public class Constants {

    // App
    public const string PACKAGE_NAME = "com.norrelia.monstersnake.shooter3d"; // Change this if making your own build

    // Android Scene
    public enum Android_Scene {
        SPLASH,
        MENU,
        LOADING,
        STORE,
        GAMEPLAY,
        LEVELFAILCOMPLETE,
        LEVELSELECT,
		STORE_CASHGEM_PANEL,
		STORE_CASHGEM_BUY,
        STORE_GUNUPGRADE,
        STORE_SHIPUPGRADE
    }
    public static class SceneName {

        public const string Gameplay    = "New_Swamp";
        public const string Loading     = "LoadingScene";
        public const string Menu        = "Menus";
    }
    /// <summary>
    /// Defaults to SPLASH, the enum's first member, until scene code sets it.
    /// </summary>
    public static Android_Scene Current_Scene;

    // Tags
    public const string T_PLAYER            = "Player";
    /// <summary>
    /// Tag strings must match the tags defined in the project exactly, case included. The lookup
    /// helpers below search by T_STORE, T_HUD and T_PAUSE.
    /// </summary>
    public const string T_ENEMY             = "enemy";
    public const string T_ENEMY_DEAD        = "dead";
    public const string T_SPAWNMANAGER      = "SpawnManager";
    public const string T_STORE             = "Store";
    public const string T_HUD               = "Hud";
    public const string T_PAUSE             = "Pause";

    // Effects
    public const string N_A_EXPLOSION       = "A_Explosion";
    public const string N_MINE              = "Mine";

    // Gameplay
    public const int AIR_STRIKE_BASE_DAMAGE = 30;
    public const int SPECIAL_POWER_DAMAGE_UPGRADE = 5;
    /// <summary>
    /// Stays zero until AirStrikeScript.setPowerDetails runs.
    /// </summary>
    public static float AIRSTRIKE_DAMAGE;
    public static float MINE_DAMAGE;

    // Directions
    public const int DIRECTION_FRONT = 0;
    public const int DIRECTION_BACK = 1;
    public const int DIRECTION_LEFT = 2;
    public const int DIRECTION_RIGHT = 3;

    public const int REFILL_COST_GEM = 10;
    public const float SLOW_MO_SCALE = 0.1f;
    public const float BLOOD_Y = 6.5f;

    /// <summary>
    /// Ordered BRONZE 0, SILVER 1, GOLD 2.
    /// </summary>
    public enum Medals { BRONZE, SILVER, GOLD }
    public static bool LevelSwitchFromMenu;
    public static int totalSpawn;
    public static int totalEnemies;
    public static bool isGameOver;
    public static bool CashSelected;

    // Rate UI Counter
	public static bool StoreFromMenu=true;
    public static bool isGotHit;
    public static bool isAmazonBuild;
    public static int RATEUS_COUNTER;

    // Stats
	public static int    kill_count_classic1;
	public static int    kill_count_classic2;
	public static int    kill_count_planeMg;
	public static int    kill_count_planeRocket;
	public static int    kill_count_drone;
	public static int    kill_count_bomberMirage;
	public static int    Bullet_Fired;
	
	// stage results 
	public static int    currentCash;
	public static int    currentCoin;
	public static int    stageBonus;
	public static int    killBonus;

	// Special levels
	public static int    killcount_shark1;
	public static int    killcount_shark2;
	public static int    killcount_shark3;
	public static int    killcount_shark4;

	// Air Force Attack upgrade
	public static int    LV_AIRSTRIKE_1  = 1;
	public static int    LV_AIRSTRIKE_2  = 6;
	public static int    LV_AIRSTRIKE_3  = 12;

	/// <summary>
	/// Valid range per its comment is 0 to 3, and the default is the last gun.
	/// </summary>
	public static int    CurrentGun      = 3; // 0-1-2-3

	/// <summary>
	/// Key strings for per-gun attack entries. Canon passes currentSelectedGunAttack to
	/// PreferenceManager.getAirGunAttack to get its bullet damage.
	/// </summary>
	public static string GunAttack1 = "AirGunAttack1";
    public static string GunAttack2 = "AirGunAttack2";
	public static string GunAttack3 = "AirGunAttack3";
    public static string GunAttack4 = "AirGunAttack4";
    public static string currentSelectedGunAttack = GunAttack1;
	
	/// <summary>
	/// Same scheme for fire-rate entries, with currentSelectedGunRate starting at the first gun.
	/// </summary>
	public static string GunRate1   = "AirGunRate1";
    public static string GunRate2   = "AirGunRate2";
	public static string GunRate3   = "AirGunRate3";
    public static string GunRate4   = "AirGunRate4";
    public static string currentSelectedGunRate = GunRate1;

    public static bool IsFirstTime = true; //First time played

    public static int SHOW_RATEUS_VALUE=3;

    public static float TIME_PER_KILL = 20f;

    public static bool isTutorialSpawningPaused;
    public static bool isPlayerMoving;
    public static bool isWeaponTryOut;
	public static int PrevWeaponId;

    public static bool TOPBAR_BACK_FROMLEVELCOMPLETE=false;
    public static bool isTutorialKillShot;
    public static bool isEnergyBarTweening = false;

    // Weapon Damage
    public static class WeaponDamage {
        public const float DEFAULT = 5f;
    }

    /// <summary>
    /// Chooses the branch in Canon.Fire. STRAIGHT is the default value 0.
    /// </summary>
    public enum Bullet_Pattern {
        STRAIGHT, FOLLOW
    }

    public static bool isBossShark;

    public static bool isFromCashBought;

    private static NewStoreScript store;
    private static HudScript hud;

#region shortcuts

    /// <summary>
    /// Returns the angle in radians, from -PI to PI, of the vector from start to dest, measured
    /// from +x. Example: start (0,0) and dest (0,1) give PI/2. Equal points give Atan2(0,0) = 0.
    /// </summary>
    public static float getAngle(Vector2 destVect, Vector2 startVect) {

        float deltaX = destVect.x - startVect.x;
        float deltaY = destVect.y - startVect.y;

        return Mathf.Atan2(deltaY, deltaX);
    }

    // Resets the values before the scene launch
    public static void reset() {

        // Only stage results and boss state are cleared. Kill stats, spawn totals and the other
        // flags carry over between scenes.
        isGameOver = false;
        killcount_shark4 = killcount_shark3 = killcount_shark2 = killcount_shark1 = 0;
        killBonus = 0;
        currentCash = currentCoin = 0;
        stageBonus = 0;
        isBossShark = false;
    }

    // Get the store within a scene
    public static NewStoreScript getStore() {
        // Falls back to a tag search without storing the result. If no active object has the Store
        // tag, GetComponent is called on null and throws.
        if(store == null) {
            return GameObject.FindGameObjectWithTag(Constants.T_STORE).GetComponent<NewStoreScript>();
        }

        return store;
    }

    // Get the hud within a scene
    public static HudScript getHud() {
        // Same lookup as getStore, using the Hud tag.
        if(hud == null) {
            return GameObject.FindGameObjectWithTag(Constants.T_HUD).GetComponent<HudScript>();
        }

        return hud;
    }

    /// <summary>
    /// Searches on every call and returns null when no active object has the Pause tag.
    /// </summary>
    public static GameObject getPause() {
        return GameObject.FindGameObjectWithTag(Constants.T_PAUSE);
    }
#endregion
    //indivisual previous scene.
    public static Android_Scene prevScene;
    public static bool backToMainMenu;

	public static int  TOTAL_BOSSES;
}
