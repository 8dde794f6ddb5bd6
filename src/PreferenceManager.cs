/*
 * Reads and writes player progress, currency, weapon upgrades, ability levels, stats and flags in
 * Unity PlayerPrefs through static methods. Every getter passes a default, so a key that was never
 * written returns a base value instead of zero. Upgrade, increment and update methods read the
 * current value, add a delta and write it back, so on first use they start from that same default.
 * Booleans are kept as 0 or 1 ints because PlayerPrefs stores only ints, floats and strings.
 */
using UnityEngine;

public class PreferenceManager
{
	public const int RATE_US_COINS = 30;

	// key values for player preference data saving
	private const string K_Level = "Level";
	/// <summary>
	/// Each constant here is a PlayerPrefs key. Changing its text leaves earlier saves under the
	/// old key, and the getters fall back to their defaults.
	/// </summary>
	private const string K_AirGunRate1 = "AirGunRate1";
	private const string K_AirGunRate2 = "AirGunRate2";
	private const string K_AirGunRate3 = "AirGunRate3";
	private const string K_AirGunRate4 = "AirGunRate4";
	private const string K_AirGunRate5 = "AirGunRate5";
	private const string K_AirGunCapacity1 = "AirGunCapacity1";
	private const string K_AirGunCapacity2 = "AirGunCapacity2";
	private const string K_AirGunCapacity3 = "AirGunCapacity3";
	private const string K_AirGunCapacity4 = "AirGunCapacity4";
	private const string K_AirGunCapacity5 = "AirGunCapacity5";
	private const string K_AirGunReloadTime1 = "AirGunReloadTime1";
	private const string K_AirGunReloadTime2 = "AirGunReloadTime2";
	private const string K_AirGunReloadTime3 = "AirGunReloadTime3";
	private const string K_AirGunReloadTime4 = "AirGunReloadTime4";
	private const string K_AirGunReloadTime5 = "AirGunReloadTime5";
	private const string K_GrenadeGunRate = "GrenadeGunRate";
	private const string K_GrenadeGunAttack = "GrenadeGunAttack";
	private const string K_HeadShot = "HeadShot";
	private const string K_KillShots = "KillShots";
    private const string K_BOSS_KILLS = "BossKills";
	private const string K_DistanceShot = "DistanceShot";
	private const string K_UnTouchable = "Untouchable";
	private const string K_MinesLevel = "MinesLevel";
	private const string K_Atillary = "AtillaryLevel";
	private const string K_AirStrike = "AirStrikeLevel";
	private const string K_Invisiability = "InvisiabilityLevel";
	private const string K_PlayerCash = "PlayerCash";
	private const string K_PlayerCoins = "PlayerCoins";
	private const string K_PlayerHealth = "PlayerHealth";
	private const string K_PlayerPower = "PlayerPower";
	private const string K_SelectedGun = "SelectedGun";
	private const string K_GunLockStatus = "GunLocked";
	private const string K_GameTutorial = "GameTutorial";
	private const string K_StoreTutorial = "StoreTutorial";
	public const string Has_LogIn = "Has_LogIn";
	public const string ADS_REMOVED = "Ads_Removed"; 
	/// <summary>
	/// Unlike the other keys this is a mutable static field, so reassigning it changes which key
	/// HasRatedUs reads and writes.
	/// </summary>
	public static string Has_Rated_Us = "Has_Rated_Us";

	//default values for player preference data

	// Air Gun
	public const int BASE_AIR_GUN_ATTACK_1 = 5;
	public const int BASE_AIR_GUN_ATTACK_2 = 7;
	public const int BASE_AIR_GUN_ATTACK_3 = 10;
    public const int BASE_AIR_GUN_ATTACK_4 = 14;
	/// <summary>
	/// These are the defaults for getAirGunRate1 to 5. The string-keyed getAirGunRate falls back to
	/// BASE_AIR_GUN_RATE_1 whatever key it is given.
	/// </summary>
	public const int BASE_AIR_GUN_RATE_1 = 70;
	public const int BASE_AIR_GUN_RATE_2 = 120;
	public const int BASE_AIR_GUN_RATE_3 = 200;
	public const int BASE_AIR_GUN_RATE_4 = 300;
	public const int BASE_AIR_GUN_RATE_5 = 450;
	public const int BASE_AIR_GUN_CAPACITY_5 = 130;
	/// <summary>
	/// The string-keyed reload getter uses the first of these defaults and getAirGunReloadTime5
	/// uses the fifth. The numbered getters 1 to 4 default from STATCONSTANTS.GunMaxReloadTime
	/// instead.
	/// </summary>
	public const float BASE_AIR_GUN_RELOAD_TIME_1 = 5f;
	public const float BASE_AIR_GUN_RELOAD_TIME_2 = 4.5f;
	public const float BASE_AIR_GUN_RELOAD_TIME_3 = 4.0f;
	public const float BASE_AIR_GUN_RELOAD_TIME_4 = 3.5f;
	public const float BASE_AIR_GUN_RELOAD_TIME_5 = 3f;
	/// <summary>
	/// Amount each reload upgrade subtracts; for example, 5 becomes 4.9.
	/// </summary>
	public const float STEP_RELOAD_UPDATE = 0.1f;
	
	// Grenade Gun
	public const int BASE_GRENADE_GUN_ATTACK = 40;
	public const int BASE_GRENADE_GUN_RATE = 10;
	
	// User Stats
	public const int BASE_CASH = 15000;
	/// <summary>
	/// With BASE_CASH above, these are the balances getPlayerCash and getPlayerCoins return before
	/// any write.
	/// </summary>
	public const int BASE_COINS = 53;
	public const int BASE_HEALTH = 100;
	public const int BASE_POWER = 100;
	/// <summary>
	/// Ability levels start at 1, and the mines level feeds PowerMineScript's ring count.
	/// </summary>
	public const int BASE_InvisiabilityLevel = 1;
	public const int BASE_AirStrikeLevel = 1;
	public const int BASE_AtillaryLevel = 1;
	public const int BASE_MinesLevel = 1;
	/// <summary>
	/// Gameplay counters start at 0.
	/// </summary>
	public const int BASE_HeadShot = 0;
	public const int BASE_KillShot = 0;
	public const int BASE_DistanceShot = 0;
	public const int BASE_Untouchable = 0;
    public const int BASE_BOSS_KILLS = 0;

    /// <summary>
    /// These are prefixes: getGunCapacity and getGunDamage append the gun id, so gun 3 uses the key
    /// K_GunCapacity3.
    /// </summary>
    public const string K_GUNCAPACITY = "K_GunCapacity";
    public const string K_GUNDAMAGE = "K_GunAttack";
    public const string K_STABILITY = "K_Stability";
    public const string K_PLAYERXP = "K_PlayerXP";
    public const string K_PLAYERXPLEVEL = "K_PlayerXPLevel";
    public const string K_WEAPON_TRYOUT = "K_WeaponTryOut";
    public const string K_CURRENT_WEAPON_TRYOUT = "K_CurrentWeaponTryout";

    /// <summary>
    /// Energy as a float under its own key, separate from the keys the Energy class uses.
    /// </summary>
    public const string K_ENERGY = "K_Energy";
    public const int BASE_ENERGY = 100;

    /// <summary>
    /// Stored as a float; the int base converts to 100 when the key is absent.
    /// </summary>
    public static float getEnergy() {
        return PlayerPrefs.GetFloat(K_ENERGY, BASE_ENERGY);
    }

    public static void setEnergy(float val) {
        PlayerPrefs.SetFloat(K_ENERGY, val);
    }

	public static void setLevelNumber( int pLevelNumber )
	{
		PlayerPrefs.SetInt(K_Level, pLevelNumber);
	}

	public static int getLevelNumber()
	{
		// Level numbering starts at 1 when nothing is stored.
		return(PlayerPrefs.GetInt(K_Level, 1));
	}

    /// <summary>
    /// Private, so outside code changes XP only by adding through updatePlayerXP.
    /// </summary>
    private static void setPlayerXP( int XP)
    {
       PlayerPrefs.SetInt(K_PLAYERXP, XP);
    }

    public static int getPlayerXP()
    {
        return (PlayerPrefs.GetInt(K_PLAYERXP, 0));
    }

    public static void updatePlayerXP(int awardedXp)
    {
        // For example, with 40 stored and an award of 25, it reads 40 and writes 65. A negative
        // award lowers the total.
        setPlayerXP(getPlayerXP() + awardedXp);
    }

    public static void incrementXpLevel()
    {
        // Independent of the XP total; with nothing stored, the first call writes 1.
        int level = getXpLevel() + 1;
        PlayerPrefs.SetInt(K_PLAYERXPLEVEL, level);
    }

    public static int getXpLevel()
    {
        return (PlayerPrefs.GetInt(K_PLAYERXPLEVEL, 0));
    }

    public static bool IsWeaponTryOut
    {
        get
        {
            // Any stored value other than 1 reads as false.
            return (PlayerPrefs.GetInt(K_WEAPON_TRYOUT, 0) == 1);
        }
        set
        {
            // true is stored as 1 and false as 0.
            PlayerPrefs.SetInt(K_WEAPON_TRYOUT, value ? 1 : 0);
        }
    }

    public static int CurrentWeaponTryout
    {
        get
        {
            // Defaults to weapon 2 when nothing is stored.
            return PlayerPrefs.GetInt(K_CURRENT_WEAPON_TRYOUT, 2);
        }
        set
        {
            PlayerPrefs.SetInt(K_CURRENT_WEAPON_TRYOUT, value);
        }
    }

	#region AirGunRate
	public static void setAirGunRate(string gunRateName, int pLevel)
	{
		// Writes under whatever key the caller passes, so the caller chooses which gun's rate
		// changes.
		PlayerPrefs.SetInt(gunRateName, pLevel);
	}
	
	public static int getAirGunRate(string gunRateName)
	{
		// Any key not yet written returns 70, the rate-1 base, even for other guns.
		return (PlayerPrefs.GetInt(gunRateName, BASE_AIR_GUN_RATE_1));
	}
	
	/// <summary>
	/// An instance method, unlike its static neighbours, so it needs a PreferenceManager object.
	/// </summary>
	public void upgradeAirGunRate(string gunRateName, int pRate)
	{
		setAirGunRate(gunRateName, getAirGunRate(gunRateName) + pRate);
	}


	public static void setAirGunRate1(int pLevel)
	{
		PlayerPrefs.SetInt(K_AirGunRate1, pLevel);
	}
	
	public static int getAirGunRate1()
	{
		return (PlayerPrefs.GetInt(K_AirGunRate1, BASE_AIR_GUN_RATE_1));
	}
	
	public static void upgradeAirGunRate1(int pRate)
	{
		// For example, an unset rate 1 upgraded by 30 reads the default 70 and writes 100.
		setAirGunRate(K_AirGunRate1, getAirGunRate1() + pRate);
	}
	
	public static void setAirGunRate2(int pLevel)
	{
		PlayerPrefs.SetInt(K_AirGunRate2, pLevel);
	}
	
	public static int getAirGunRate2()
	{
		return (PlayerPrefs.GetInt(K_AirGunRate2, BASE_AIR_GUN_RATE_2));
	}
	
	public static void upgradeAirGunRate2(int pRate)
	{
		setAirGunRate(K_AirGunRate2, getAirGunRate2() + pRate);
	}
	
	public static void setAirGunRate3(int pLevel)
	{
		PlayerPrefs.SetInt(K_AirGunRate3, pLevel);
	}
	
	public static int getAirGunRate3()
	{
		return (PlayerPrefs.GetInt(K_AirGunRate3, BASE_AIR_GUN_RATE_3));
	}
	
	public static void upgradeAirGunRate3(int pRate)
	{
		setAirGunRate(K_AirGunRate3, getAirGunRate3() + pRate);
	}	
	
	public static void setAirGunRate4(int pLevel)
	{
		PlayerPrefs.SetInt(K_AirGunRate4, pLevel);
	}
	
	public static int getAirGunRate4()
	{
		return (PlayerPrefs.GetInt(K_AirGunRate4, BASE_AIR_GUN_RATE_4));
	}
	
	public static void upgradeAirGunRate4(int pRate)
	{
		setAirGunRate(K_AirGunRate4, getAirGunRate4() + pRate);
	}
	
	public static void setAirGunRate5(int pLevel)
	{
		PlayerPrefs.SetInt(K_AirGunRate5, pLevel);
	}
	
	public static int getAirGunRate5()
	{
		return (PlayerPrefs.GetInt(K_AirGunRate5, BASE_AIR_GUN_RATE_5));
	}
	
	public static void upgradeAirGunRate5(int pRate)
	{
		setAirGunRate(K_AirGunRate5, getAirGunRate5() + pRate);
	}
	
	#endregion
	#region AirGunCapacity

    public static void setGunCapacity(int gunId, int pCapacity)
	{
        // gunId : gun1-1,gun2-2,gun3-3 .... nth -> n
        PlayerPrefs.SetInt(K_GUNCAPACITY + gunId, pCapacity);
	}
    
	/// <summary>
	/// gunId is 1-based because the default indexes GunMinCapacity[gunId - 1]. C# evaluates that
	/// argument even when the key exists, so gunId 0 throws IndexOutOfRangeException.
	/// </summary>
	public static int getGunCapacity(int gunId)
    {
        // gunId : gun1-1,gun2-2,gun3-3 .... nth -> n
        return (PlayerPrefs.GetInt(K_GUNCAPACITY + gunId, STATCONSTANTS.GunMinCapacity[gunId - 1]));
	}
	
	public static void upgradeGunCapacity(int gunId, int upgradeValue)
	{
		// Adds upgradeValue to the stored or default capacity and writes the sum back.
		setGunCapacity(gunId, getGunCapacity(gunId) + upgradeValue);
	}

    public static void setGunDamage(int gunId, float pDamage)
    {
        // gunId : gun1-1,gun2-2,gun3-3 .... nth -> n
        PlayerPrefs.SetFloat(K_GUNDAMAGE + gunId, pDamage);
    }

    /// <summary>
    /// Same 1-based rule as getGunCapacity, applied to GunMinDamage.
    /// </summary>
    public static float getGunDamage(int gunId)
    {
        // gunId : gun1-1,gun2-2,gun3-3 .... nth -> n
        return (PlayerPrefs.GetFloat(K_GUNDAMAGE + gunId, STATCONSTANTS.GunMinDamage[gunId - 1]));
    }

    public static void upgradeGunDamage(int gunId, float pDamage)
    {
        setGunDamage(gunId, getGunDamage(gunId) + pDamage);
    }

    #endregion
    #region Stability Getter & Setter Operation
    public static void setShipStability(float pValue)
    {
        PlayerPrefs.SetFloat(K_STABILITY, pValue);
    }

    public static float getShipStability()
    {
        return (PlayerPrefs.GetFloat(K_STABILITY, STATCONSTANTS.ShipBaseStability));
    }

    public static void upgradeShipStability()
    {
        // An upgrade subtracts ShipStabilityStep, so a lower stored value means more upgrades. No
        // floor is applied here.
        setShipStability(getShipStability() - STATCONSTANTS.ShipStabilityStep);
    }
    #endregion

    #region AirGunReloadTime
	public static void setAirGunReloadTime(string GunReloadTimeName, float pGunReloadTime)
	{
		PlayerPrefs.SetFloat(GunReloadTimeName, pGunReloadTime);
	}
	
	public static float getAirGunReloadTime(string GunReloadTimeName)
    {
        // Returns 5 for any name never written.
        return (PlayerPrefs.GetFloat(GunReloadTimeName, BASE_AIR_GUN_RELOAD_TIME_1));
	}
	
    public void upgradeAirGunReloadTime(string gunReloadTimeName)
	{
		// Only values above 1 are lowered: 1.05 becomes 0.95, after which further calls leave it
		// unchanged.
		if (getAirGunReloadTime(gunReloadTimeName) > 1)
		{
			setAirGunReloadTime(gunReloadTimeName, getAirGunReloadTime(gunReloadTimeName) - STEP_RELOAD_UPDATE);
		}
	}

    public static void setAirGunReloadTime1(float pReloadTime)
    {
        PlayerPrefs.SetFloat(K_AirGunReloadTime1, pReloadTime);
    }

    public static float getAirGunReloadTime1()
    {
        // Numbered getters 1 to 4 default from GunMaxReloadTime at index n - 1; this one reads
        // index 0.
        return (PlayerPrefs.GetFloat(K_AirGunReloadTime1, STATCONSTANTS.GunMaxReloadTime[0]));
    }

    public static void upgradeAirGunReloadTime1()
    {
        // Unlike the string-keyed upgrade, this has no lower bound; each call subtracts 0.1 from
        // the stored or default time.
        setAirGunReloadTime(K_AirGunReloadTime1, getAirGunReloadTime1() - STEP_RELOAD_UPDATE);
    }

    public static void setAirGunReloadTime2(float pReloadTime)
    {
        PlayerPrefs.SetFloat(K_AirGunReloadTime2, pReloadTime);
    }

    public static float getAirGunReloadTime2()
    {
        return (PlayerPrefs.GetFloat(K_AirGunReloadTime2, STATCONSTANTS.GunMaxReloadTime[1]));
    }

    public static void upgradeAirGunReloadTime2()
    {
        setAirGunReloadTime(K_AirGunReloadTime2, getAirGunReloadTime2() - STEP_RELOAD_UPDATE);
    }

    public static void setAirGunReloadTime3(float pReloadTime)
    {
        PlayerPrefs.SetFloat(K_AirGunReloadTime3, pReloadTime);
    }

    public static float getAirGunReloadTime3()
    {
        return (PlayerPrefs.GetFloat(K_AirGunReloadTime3, STATCONSTANTS.GunMaxReloadTime[2]));
    }

    public static void upgradeAirGunReloadTime3()
    {
        setAirGunReloadTime(K_AirGunReloadTime3, getAirGunReloadTime3() - STEP_RELOAD_UPDATE);
    }	
	
	public static void setAirGunReloadTime4(float pReloadTime)
	{
		PlayerPrefs.SetFloat(K_AirGunReloadTime4, pReloadTime);
	}
	
	public static float getAirGunReloadTime4()
    {
        return(PlayerPrefs.GetFloat(K_AirGunReloadTime4, STATCONSTANTS.GunMaxReloadTime[3]));
	}
	
	public static void upgradeAirGunReloadTime4()
	{
        setAirGunReloadTime(K_AirGunReloadTime4, getAirGunReloadTime4() - STEP_RELOAD_UPDATE);
	}
	
	public static void setAirGunReloadTime5(float pReloadTime)
	{
		PlayerPrefs.SetFloat(K_AirGunReloadTime5, pReloadTime);
	}
	
	public static float getAirGunReloadTime5()
	{
		// Slot 5 defaults to BASE_AIR_GUN_RELOAD_TIME_5, which is 3, rather than a STATCONSTANTS
		// entry.
		return(PlayerPrefs.GetFloat(K_AirGunReloadTime5, BASE_AIR_GUN_RELOAD_TIME_5));
	}
	
	public static void upgradeAirGunReloadTime5()
	{
		setAirGunReloadTime(K_AirGunReloadTime5, getAirGunReloadTime5() - STEP_RELOAD_UPDATE);
	}
	
	#endregion
	#region GrenadeGunRate
	
	public static void setGrenadeGunRate(int pLevel)
	{
		PlayerPrefs.SetInt(K_GrenadeGunRate, pLevel);
	}
	
	public static int getGrenadeGunRate()
	{
		// Defaults to 10 until set.
		return (PlayerPrefs.GetInt(K_GrenadeGunRate, BASE_GRENADE_GUN_RATE));
	}
	
	/// <summary>
	/// Instance method like upgradeAirGunRate; adds pRate to the current rate.
	/// </summary>
	public void upgradeGrenadeGunRate(int pRate)
	{
        setGrenadeGunRate(getGrenadeGunRate() + pRate);
	}
	
	#endregion
	#region AirGunAttack
	
	public static void setAirGunAttack(string GunName, int pAirGunAttack)
	{
		// GunName is used as the key itself, so each gun needs its own name string.
		PlayerPrefs.SetInt(GunName, pAirGunAttack);
	}

	public static void upgradeAirGunAttack(string GunName, int pAttack)
	{
		setAirGunAttack(GunName, getAirGunAttack(GunName) + pAttack);
	}
	
	public static int getAirGunAttack(string GunName)
	{
		// Any unset gun name reads as 5.
		return (PlayerPrefs.GetInt(GunName, BASE_AIR_GUN_ATTACK_1));
	}
	
	#endregion
	#region SelectedGun

	public static void setSelectedGun(int gunId)
	{
		PlayerPrefs.SetInt(K_SelectedGun, gunId);
	}
	
	public static int getSelectedGun()
	{
		// Gun 1 is selected when nothing is stored.
		return (PlayerPrefs.GetInt(K_SelectedGun, 1));
	}
	
	#endregion
	#region Unlock Status

    // true: unlocked, false: locked
    public static bool getIsGunUnLocked(int gunId)
    {
        // Gun 1 reads as unlocked whatever is stored. Other guns need a stored 1 under the
        // GunLocked prefix plus their id.
        if (gunId == 1)  
            return true;
        return PlayerPrefs.GetInt(K_GunLockStatus + gunId, 0) == 1;
    } 
	
	public static void setIsGunUnLocked(int gunId, bool unlocked)
	{
        // Writing false for gun 1 has no effect on getIsGunUnLocked.
        PlayerPrefs.SetInt(K_GunLockStatus + gunId, unlocked == true ? 1 : 0);
	}
	
	#endregion
	#region MinesLevel

	public static void setMinesLevel(int pMinesLevel)
	{
		PlayerPrefs.SetInt(K_MinesLevel, pMinesLevel);
	}
	
	public static void upgradeMinesLevel(int pLevel)
	{
		// Reads, adds and writes; for example, the default 1 upgraded by 1 stores 2.
		setMinesLevel(getMinesLevel() + pLevel);
	}
	
	public static int getMinesLevel()
	{
		// PowerMineScript reads this value to choose its ring count.
		return (PlayerPrefs.GetInt(K_MinesLevel, BASE_MinesLevel));
	}

	#endregion
	#region AtillaryLevel
	
	public static void setAtillaryLevel(int pAtillaryLevel)
	{
		PlayerPrefs.SetInt(K_Atillary, pAtillaryLevel);
	}
	
	public static void upgradeAtillaryLevel(int pLevel)
	{
		// Same read-add-write pattern as the mines level, starting from 1.
		setAtillaryLevel(getAtillaryLevel() + pLevel);
	}
	
	public static int getAtillaryLevel()
	{
		return (PlayerPrefs.GetInt(K_Atillary, BASE_AtillaryLevel));
	}
	
	#endregion 
	#region InvisiabilityLevel
	
	public static void setInvisiabilityLevel(int pInvisiabilityLevel)
	{
		PlayerPrefs.SetInt(K_Invisiability, pInvisiabilityLevel);
	}
	
	public static void upgradeInvisiabilityLevel(int pLevel)
	{
		// Adds pLevel to the stored Invisiability level, starting from 1.
		setInvisiabilityLevel(getInvisiabilityLevel() + pLevel);
	}
	
	public static int getInvisiabilityLevel()
	{
		return (PlayerPrefs.GetInt(K_Invisiability, BASE_InvisiabilityLevel));
	}
	
	#endregion
	#region AirStrikeLevel
	
	public static void setAirStrikeLevel(int pAirStrikeLevel)
	{
		PlayerPrefs.SetInt(K_AirStrike, pAirStrikeLevel);
	}
	
	public static void upgradeAirStrikeLevel(int pLevel)
	{
		// Adds pLevel to the air strike level, starting from 1.
		setAirStrikeLevel(getAirStrikeLevel() + pLevel);
	}
	
	public static int getAirStrikeLevel()
	{
		return (PlayerPrefs.GetInt(K_AirStrike, BASE_AirStrikeLevel));
	}
	
	#endregion
	#region Cash
	public static void setPlayerCash(int pCash)
	{
		PlayerPrefs.SetInt(K_PlayerCash, pCash);
	}
	
	public static int getPlayerCash()
	{
		// Returns 15000 until first written.
		return (PlayerPrefs.GetInt(K_PlayerCash, BASE_CASH));
	}
	
	public static void decrementPlayerCash(int decrementBy)
	{
		// The difference is stored as is, so spending more than the balance leaves a negative
		// value.
		setPlayerCash(getPlayerCash() - decrementBy);
	}
	
	public static void incrementPlayerCash(int incrementBy)
	{
		// Adds incrementBy to the stored cash or to the default 15000.
		setPlayerCash(getPlayerCash() + incrementBy);
	}
	#endregion
	#region Coin
	public static void setPlayerCoins(int pCoins)
	{
		PlayerPrefs.SetInt(K_PlayerCoins, pCoins);
	}
	
	public static int getPlayerCoins()
	{
		return (PlayerPrefs.GetInt(K_PlayerCoins, BASE_COINS));
	}
	
	public static void decrementPlayerCoins(int decrementBy)
	{
		// As with cash, nothing here keeps coins at or above zero.
		setPlayerCoins(getPlayerCoins() - decrementBy);
	}
	
	public static void incrementPlayerCoins(int incrementBy)
	{
		// Adds incrementBy to the stored coins or to the default 53.
		setPlayerCoins(getPlayerCoins() + incrementBy);
	}
	
	
	#endregion
	#region Health
	public static void setPlayerHealth(int pHealth)
	{
		PlayerPrefs.SetInt(K_PlayerHealth, pHealth);
	}
	
	public static int getPlayeHealth()
	{
		// Starts at 100; UpdatePlayerHealth below adds a signed delta.
		return(PlayerPrefs.GetInt(K_PlayerHealth, BASE_HEALTH));
	}
	
	public static void UpdatePlayerHealth(int pHealth)
	{
		setPlayerHealth(getPlayeHealth() + pHealth);
	}
	
	#endregion
	#region Power
		
	public static void setPlayerPower(int pPower)
	{
		PlayerPrefs.SetInt(K_PlayerPower, pPower);
	}
	
	public static int getPlayePower()
	{
		return(PlayerPrefs.GetInt(K_PlayerPower, BASE_POWER));
	}
	
	public static void UpdatePlayerPower(int pPower)
	{
		// Adds pPower, which may be negative, to the stored power or to the default 100.
		setPlayerPower(getPlayePower() + pPower);
	}
	
	#endregion
	#region Tutorial
	public static bool getGameTutorialShowin()
	{
		// True only for a stored 1. setGameTutorialShown writes it, and nothing here clears it.
		return ((PlayerPrefs.GetInt(K_GameTutorial, 0) == 1)?true:false);
	}
	
	public static void setGameTutorialShown()
	{
		PlayerPrefs.SetInt(K_GameTutorial, 1);
	}
	public static bool getStoreTutorialShown()
	{
		// Same scheme for the store tutorial.
		return PlayerPrefs.GetInt(K_StoreTutorial, 0) == 1;
	}
	
	public static void setStoreTutorialShowin()
	{
		PlayerPrefs.SetInt(K_StoreTutorial, 1);
	}
	
	#endregion
	#region UserSettings
	
    public static bool HasRatedUs
    {
        get
        {
            return (PlayerPrefs.GetInt(Has_Rated_Us, 0) == 1);
        }
        set
        {
            // Writes 1 for any assigned value, so setting false does not clear the flag.
            PlayerPrefs.SetInt(Has_Rated_Us, 1);
        }
    }

    public static bool HasLogIn {
        get {
            return (PlayerPrefs.GetInt(Has_LogIn, 0) == 1);
        }
        set {
            // Same as HasRatedUs: every assignment stores 1.
            PlayerPrefs.SetInt(Has_LogIn, 1);
        }
    }

    public static bool AdsRemoved
    {
        get
        {
            return (PlayerPrefs.GetInt(ADS_REMOVED, 0) == 1);
        }
        set
        {
            // Every assignment marks ads as removed.
            PlayerPrefs.SetInt(ADS_REMOVED, 1);
        }
    }

   #endregion

	//GamePlay
	#region KillShot
	
	public static void setKillShot(int pKIllShot)
	{
		PlayerPrefs.SetInt(K_KillShots, pKIllShot);
	}
	
	public static void upgradeKillShots(int pKillshot)
	{
		// Adds the given count to the stored kill shots, starting from 0.
		setKillShot(getKillShots() + pKillshot);
	}
	
	public static int getKillShots()
	{
		return (PlayerPrefs.GetInt(K_KillShots, BASE_KillShot));
	}

    #endregion
    #region  Boss kill
    public static int GetBossKills()
    {
        return (PlayerPrefs.GetInt(K_BOSS_KILLS, BASE_BOSS_KILLS));
    }

    public static void IncBossKills()
    {
        // Adds exactly one per call.
        PlayerPrefs.SetInt(K_BOSS_KILLS, GetBossKills() + 1);
    }
    #endregion

	#region HeadShot
	
	public static void setHeadShot(int pHeadShot)
	{
		PlayerPrefs.SetInt(K_HeadShot, pHeadShot);		
	}
	
	public static void upgradeHeadShots(int pHeadshot)
	{
		// Adds pHeadshot to the stored count.
		setHeadShot(getHeadShots() + pHeadshot);
	}
	
	public static int getHeadShots()
	{
		return (PlayerPrefs.GetInt(K_HeadShot, BASE_HeadShot));
	}
	
	#endregion
	#region DistanceShot
	
	public static void setDistanceShot(int pDistanceShot)
	{
		PlayerPrefs.SetInt(K_DistanceShot, pDistanceShot);
	}
	
	public static void upgradeDistanceShots(int pDistanceshot)
	{
		// Adds to the distance-shot count, starting from 0.
		setDistanceShot(getDistanceShots() + pDistanceshot);
	}
	
	public static int getDistanceShots()
	{
		return (PlayerPrefs.GetInt(K_DistanceShot, BASE_DistanceShot));
	}
	
	#endregion
	#region UnTouchable
	
	public static void setUntouchable(int pUntouchable)
	{
		PlayerPrefs.SetInt(K_UnTouchable, pUntouchable);
	}
	
	public static void upgradeUntouchable(int pUntouchable)
	{
		// Adds pUntouchable to the stored count, which starts at 0.
		setUntouchable(getUntouchable() + pUntouchable);
	}
	
	public static int getUntouchable()
	{
		return (PlayerPrefs.GetInt(K_UnTouchable, BASE_Untouchable));
	}
	
	#endregion
}
