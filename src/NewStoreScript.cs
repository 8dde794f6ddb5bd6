/*
 * Runs the store screen. The player pages through guns, buys locked guns with coins, and upgrades
 * gun capacity, gun damage, health, shield level and ship stability. Each purchase computes a
 * price from stored stats, checks the balance in PreferenceManager, deducts it and writes the new
 * stat, then redraws bars, cost labels and maxed markers. OnEnable attaches the button handlers
 * and OnDisable detaches them. Every handler returns at once while Constants.isEnergyBarTweening
 * is set by the play chain tweenPlay, reduceEnergyBar and startLevelCode.
 */
using System;
using UnityEngine;

public class NewStoreScript : MonoBehaviour {

	public TopBarScript topBar;

	public GameObject panelMain;

	public GameObject panelGunUpgrade;

	public GameObject panelShipUpgrade;

	public tk2dUIItem btnGunUpgrade;

	public tk2dUIItem btnShipUpgrade;

	public TextMesh txtHealthUpgradeCost;

	public TextMesh txtShieldUpgradeCost;

	public TextMesh txtHealthLvl;

	public TextMesh txtShieldLvl;

	public TextMesh txtGunUpgradeCost;

	public TextMesh txtGunPrice;

	public TextMesh txtGunDamageCost;

	public TextMesh txtGunCapacityCost;

	public TextMesh txtShipStabilityCost;

	public TextMesh txtGunTitle;

	public GameObject selectedSprite;
	
	public GameObject lockSprite;
	
	public GameObject gunUpgradeBarSprite;

	public GameObject gunDamageBar;
	
	public GameObject gunCapacityBar;

	public GameObject shipStabilityBar;
		
	public GameObject GunUpgradePanel;
	
	public GameObject GunBuyPanel;
	
	public GameObject GunsModelParent;
	
	public GameObject[] GunsModelArray;
	
	public tk2dUIItem btnBack;
	
	public tk2dUIItem btnGunLeft;
	
	public tk2dUIItem btnGunRight;

	public tk2dUIItem btnHealthUpgrade;

	public tk2dUIItem btnShieldUpgrade;

	public tk2dUIItem btnUpgradeStability;

	public tk2dUIItem btnUpgradeGunCapacity;

	public tk2dUIItem btnUpgradeGunDamage;
	
	public tk2dUIItem btnBuyGun;
	
	public tk2dUIItem btnPlay;
	
	public tk2dUIItem btnSelect;
	
	public GameObject fullyUpgradedCapacity;
	
	public GameObject fullyUpgradedDamage;
	
	public GameObject fullyUpgradedStability;

	public AudioSource upgradeSound;

	/// <summary>
	/// Raised by startLevelCode just before the loading scene is loaded, so subscribers run while
	/// the store still exists.
	/// </summary>
	public static event Action OnStorePlayPressed;

	/// <summary>
	/// Raised before a gun capacity, gun damage or ship stability purchase, but only while the
	/// store tutorial has not been shown.
	/// </summary>
	public static event Action OnGunUpgraded;

	/// <summary>
	/// Raised before a shield purchase, but only while the store tutorial has not been shown.
	/// </summary>
	public static event Action OnShieldUpgraded;
	
	//change this var in on.. func
	int gunMoveCounter = 0;
	
	/// <summary>
	/// Shown by tweenPlay when no energy is left; both dialog callbacks hide it again.
	/// </summary>
	public GameObject EnergyWarningDialog;

	/// <summary>
	/// Shows the current gun's capacity as "current / max", written by updateCapacityBar.
	/// </summary>
	public TextMesh gunCapacity;

	private void Awake()
	{
	}
	
	// Use this for initialization
	void OnEnable() 
	{
		topBar.btnBack.gameObject.SetActive(true);
		Constants.Current_Scene = Constants.Android_Scene.STORE;

		GA.API.Design.NewEvent ("Level" + PreferenceManager.getLevelNumber ().ToString() + ":Store");

		AdManager.ShowPHContent("store_open");

		updateCashCoin();
		
		Constants.IsFirstTime = true;
		
		checkGunsUnlocked();
		
		updateHealthStabilityText();
		
		// Every gun lookup passes the carousel index plus one, because PreferenceManager and the
		// price methods use gun ids starting at 1. Index 0 is gun 1.
		updateCapacityBar(gunMoveCounter + 1);
		
		updateDamageBar(gunMoveCounter + 1);
		gunFullyUpgraded(gunMoveCounter + 1);
		
		// Each handler attached here is detached in OnDisable, so disabling and re-enabling the
		// store does not leave a button with two copies of a handler.
		btnGunUpgrade.OnClick += OnGunUpgradeClicked;
		btnShipUpgrade.OnClick += OnShipUpgradeClicked;
		
		btnBack.OnClick += onBackPressed;
		btnGunLeft.OnClick += onGunLeftPressed;
		btnGunRight.OnClick += onGunRightPressed;
		btnHealthUpgrade.OnClick += onHealthUpgradePressed;
		btnShieldUpgrade.OnClick += onShieldUpgradePressed;
		btnUpgradeGunCapacity.OnClick += onUpgradeGunCapacityPressed;
		btnUpgradeGunDamage.OnClick += onUpgradeGunDamagePressed;
		btnUpgradeStability.OnClick += OnStabilityPressed;
		btnBuyGun.OnClick += onBuyGunPressed;
		btnSelect.OnClick += onSelectGunPressed;
		btnPlay.OnClick += onPlayPressed;
	}
	
	void OnDisable()
	{
		btnBack.OnClick -= onBackPressed;
		btnGunLeft.OnClick -= onGunLeftPressed;
		btnGunRight.OnClick -= onGunRightPressed;
		btnHealthUpgrade.OnClick -= onHealthUpgradePressed;
		btnShieldUpgrade.OnClick -= onShieldUpgradePressed;
		btnUpgradeGunCapacity.OnClick -= onUpgradeGunCapacityPressed;
		btnUpgradeGunDamage.OnClick -= onUpgradeGunDamagePressed;
		btnUpgradeStability.OnClick -= OnStabilityPressed;
		btnBuyGun.OnClick -= onBuyGunPressed;
		btnSelect.OnClick -= onSelectGunPressed;
		btnPlay.OnClick -= onPlayPressed;
		
		btnGunUpgrade.OnClick -= OnGunUpgradeClicked;
		btnShipUpgrade.OnClick -= OnShipUpgradeClicked;
	}

	/// <summary>
	/// Swaps the main panel for the gun panel and hides the play button. It records the scene in
	/// both Current_Scene and prevScene.
	/// </summary>
	private void OnGunUpgradeClicked()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		panelMain.SetActive(false);
		panelGunUpgrade.SetActive(true);
		
		Constants.Current_Scene = Constants.Android_Scene.STORE_GUNUPGRADE;
		Constants.prevScene = Constants.Android_Scene.STORE_GUNUPGRADE;

		btnPlay.gameObject.SetActive(false);
	}

	private void OnShipUpgradeClicked()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}

		Constants.prevScene = Constants.Android_Scene.STORE_SHIPUPGRADE;
		Constants.Current_Scene = Constants.Android_Scene.STORE_SHIPUPGRADE;

		panelMain.SetActive(false);
		// The bar and cost label are refreshed before the panel is activated, so the panel first
		// appears with current values.
		updateShipStabilityBar();
		panelShipUpgrade.SetActive(true);
	}
	
	private void onPlayPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		tweenPlay();
	}
	
	/// <summary>
	/// Disabling the store first runs OnDisable, which detaches all button handlers. Only then is
	/// the Menus scene loaded.
	/// </summary>
	private void onBackPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		gameObject.SetActive(false);
		
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		
		Application.LoadLevel("Menus");
	}

	private void onGunLeftPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// At index 0 nothing happens. Otherwise the current model is hidden and the previous one
		// shown, then lock state, title and maxed markers are refreshed for the new gun.
		if(gunMoveCounter != 0)
		{
			GunsModelArray[gunMoveCounter].SetActive(false);
			gunMoveCounter --;
			
			GunsModelArray[gunMoveCounter].SetActive(true);	
			
			checkGunsUnlocked();
			
			txtGunTitle.text = STATCONSTANTS.gunNames[gunMoveCounter];
			
			if(gunMoveCounter == 0)
			{
				// The left arrow is hidden at the first gun. The right arrow is always shown,
				// since after a step left there is at least one gun to the right.
				btnGunLeft.gameObject.SetActive(false);		
			}
			
			gunFullyUpgraded(gunMoveCounter + 1);
			
			btnGunRight.gameObject.SetActive(true);
		}
	}

	private void onGunRightPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// The guard keeps the index within GunsModelArray, whose length sets how many guns the
		// carousel shows.
		if(gunMoveCounter < GunsModelArray.Length-1)
		{
			GunsModelArray[gunMoveCounter].SetActive(false);
			gunMoveCounter ++;
			
			GunsModelArray[gunMoveCounter].SetActive(true);	
			
			checkGunsUnlocked();
			
			txtGunTitle.text = STATCONSTANTS.gunNames[gunMoveCounter];
			
			if(gunMoveCounter == GunsModelArray.Length-1)
			{
				// The right arrow is hidden on the last model. The left arrow is shown because
				// there is now a gun to the left.
				btnGunRight.gameObject.SetActive(false);		
			}
			
			gunFullyUpgraded(gunMoveCounter + 1);
			
			btnGunLeft.gameObject.SetActive(true);
		}
	}
	
	private void onHealthUpgradePressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// Health is paid in cash. The cost is taken before any change, so the player pays the
		// price currently displayed.
		int cost = getHealthCost();
		
		if(PreferenceManager.getPlayerCash() >= cost)
		{
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Upgrade:Health");
			// Health rises by HEALTH_STEP before the cash is deducted. The labels are then
			// redrawn, so they show the next, higher cost.
			PreferenceManager.UpdatePlayerHealth(SC.HEALTH_STEP);
			PreferenceManager.decrementPlayerCash(cost);
			updateHealthStabilityText();

			updateCashCoin();
			Methods.playSound(upgradeSound);

			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UPGRADE");

		}
		else
		{
			// Short of cash: CashSelected is set true and the top bar's cash view is opened
			// directly.
			Constants.CashSelected = true;
			Constants.isFromCashBought =true;
			topBar.showCashDirect();
		}
	}

	private void onShieldUpgradePressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// The shield is paid in coins, not cash. When coins are short, CashSelected is set false
		// and the gem view is opened.
		int cost = getInvulCost();
		
		if(PreferenceManager.getPlayerCoins() >= cost)
		{
			if(!PreferenceManager.getStoreTutorialShown())
			{
				if(OnShieldUpgraded != null)
					OnShieldUpgraded();
			}

			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Upgrade:Invulnerability");

			PreferenceManager.upgradeInvisiabilityLevel(1);
			PreferenceManager.decrementPlayerCoins(cost);
			
			updateHealthStabilityText();
			updateCashCoin();
			Methods.playSound(upgradeSound);
			
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UPGRADE");
		}
		else
		{
			Constants.CashSelected = false;
			Constants.isFromCashBought =true;
			topBar.showGemsDirect();
		}
	}

	
	
	private void onSelectGunPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// Only an unlocked gun can be selected. Pressing on a locked gun leaves the stored
		// selection unchanged.
		if(PreferenceManager.getIsGunUnLocked(gunMoveCounter + 1))
		{
			PreferenceManager.setSelectedGun(gunMoveCounter + 1);
			
			selectedSprite.SetActive(true);
		}
	}
	
	private void onUpgradeGunCapacityPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// The capacity price depends on the gun's current capacity, so each purchase raises the
		// next price.
		int cost = getGunCapacityPrice(gunMoveCounter+1);
		
		if(PreferenceManager.getPlayerCash() >= cost)
		{
			if(!PreferenceManager.getStoreTutorialShown())
			{
				if(OnGunUpgraded != null)
					OnGunUpgraded();
			}
			
			PreferenceManager.decrementPlayerCash(cost);
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Upgrade:Gun" + (gunMoveCounter + 1).ToString());
			updateCashCoin();
			// Capacity grows by capacityStep only after payment. gunFullyUpgraded then hides the
			// upgrade button once capacity reaches the gun's maximum.
			PreferenceManager.upgradeGunCapacity(gunMoveCounter + 1, STATCONSTANTS.capacityStep);
			updateCapacityBar(gunMoveCounter + 1);
			gunFullyUpgraded(gunMoveCounter + 1);
			Methods.playSound(upgradeSound);

			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UPGRADE");
		}
		else
		{
			Constants.CashSelected = true;
			Constants.isFromCashBought =true;
			topBar.showCashDirect();
		}
	}
	
	private void onUpgradeGunDamagePressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// Follows the capacity flow, but uses the damage price and grows damage by damageStep.
		int cost = getGunDamagePrice(gunMoveCounter+1);
		
		if(PreferenceManager.getPlayerCash() >= cost)
		{
			if(!PreferenceManager.getStoreTutorialShown())
			{
				if(OnGunUpgraded != null)
					OnGunUpgraded();
			}
			
			PreferenceManager.decrementPlayerCash(cost);
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Upgrade:Gun" + (gunMoveCounter + 1).ToString());
			updateCashCoin();
			PreferenceManager.upgradeGunDamage(gunMoveCounter+1, STATCONSTANTS.damageStep);
			
			updateDamageBar(gunMoveCounter+1);
			gunFullyUpgraded(gunMoveCounter + 1);
			Methods.playSound(upgradeSound);

			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UPGRADE");
		}
		else
		{
			Constants.CashSelected = true;
			Constants.isFromCashBought =true;
			topBar.showCashDirect();
		}
	}
	
	private void OnStabilityPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// Stability is paid in cash, and a purchase also raises OnGunUpgraded during the tutorial.
		int cost = getShipStabilityPrice();
		
		if(PreferenceManager.getPlayerCash() >= cost)
		{
			if(!PreferenceManager.getStoreTutorialShown())
			{
				if(OnGunUpgraded != null)
					OnGunUpgraded();
			}
			
			PreferenceManager.decrementPlayerCash(cost);
			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Upgrade:Stability");
			updateCashCoin();
			PreferenceManager.upgradeShipStability();
			updateShipStabilityBar();
			stabilityFullyUpgraded();
			Methods.playSound(upgradeSound);
			
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UPGRADE");
		}
		else
		{
			Constants.CashSelected = true;
			Constants.isFromCashBought =true;
			topBar.showCashDirect();
		}
	}

	private void stabilityFullyUpgraded()
	{
		// Stability counts down toward ShipMinStability. At or below that value the maxed marker
		// replaces the button. This method only hides the button and never shows it again.
		if(PreferenceManager.getShipStability() <= STATCONSTANTS.ShipMinStability)
		{
			fullyUpgradedStability.SetActive(true);
			btnUpgradeStability.gameObject.SetActive(false);
		}
	}
	
	private void onBuyGunPressed()
	{
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
		
		// The coin price is indexed by the zero-based carousel index, while the unlock flag below
		// uses the one-based gun id.
		if(PreferenceManager.getPlayerCoins() >= STATCONSTANTS.gunCoinPrice[gunMoveCounter])
		{
			
			// The panels are swapped here directly, so the gun shows as unlocked without calling
			// checkGunsUnlocked.
			GunBuyPanel.SetActive(false);
			lockSprite.SetActive(false);
			GunUpgradePanel.SetActive(true);
			
			PreferenceManager.setIsGunUnLocked(gunMoveCounter+1, true);
			PreferenceManager.decrementPlayerCoins(STATCONSTANTS.gunCoinPrice[gunMoveCounter]);
			updateCashCoin();
			Methods.playSound(upgradeSound);

			// The all-guns achievement checks guns 2, 3 and 4 only.
			if(PreferenceManager.getIsGunUnLocked(2) && 
			   PreferenceManager.getIsGunUnLocked(3) && 
			   PreferenceManager.getIsGunUnLocked(4))
			{
				PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_ALL_GUNS_UNLOCKED");
			}

			GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Buy:Gun" + (gunMoveCounter + 1).ToString());
		}
		else
		{
			Constants.CashSelected = false;
			Constants.isFromCashBought = true;
			topBar.showGemsDirect();
		}
	}
	
	public void updateCashCoin()
	{
		topBar.updateCashAndGems();
	}
	
	public void updateHealthStabilityText()
	{
		// Integer division gives the level: stored health 100 shows 100/10 - 9 = 1, and 125 shows
		// 12 - 9 = 3.
		txtHealthLvl.text = ((PreferenceManager.getPlayeHealth()/10) - 9).ToString();
		txtShieldLvl.text = PreferenceManager.getInvisiabilityLevel().ToString();
		
		// AnimateText starts from the label's current text parsed as an integer, so the label must
		// hold a whole number before this runs. The text is then set straight to the final cost.
		Methods.AnimateText(this,txtHealthUpgradeCost,System.Convert.ToInt32(txtHealthUpgradeCost.text), getHealthCost(),1);
		txtHealthUpgradeCost.text = getHealthCost().ToString();
		txtShieldUpgradeCost.text = getInvulCost().ToString();
		txtShipStabilityCost.text = getShipStabilityPrice().ToString();
		stabilityFullyUpgraded();
	}
	
	public void checkGunsUnlocked()
	{
		// When the gun is unlocked, the lock and buy panel are replaced by the upgrade panel. When
		// it is locked, its coin price is written and the buy panel is shown.
		if(PreferenceManager.getIsGunUnLocked(gunMoveCounter+1))
		{
			lockSprite.SetActive(false);
			GunBuyPanel.SetActive(false);
			
			GunUpgradePanel.SetActive(true);
		}
		else
		{
			txtGunPrice.text = STATCONSTANTS.gunCoinPrice[gunMoveCounter].ToString();
			lockSprite.SetActive(true);
			GunBuyPanel.SetActive(true);
			
			GunUpgradePanel.SetActive(false);
		}
		
		// The selected marker shows only when the gun under the carousel is the stored selected
		// gun.
		if(gunMoveCounter + 1 == PreferenceManager.getSelectedGun())
		{
			selectedSprite.SetActive(true);
		}
		else
		{
			selectedSprite.SetActive(false);
		}
		
		updateCapacityBar(gunMoveCounter+1);
		updateDamageBar(gunMoveCounter+1);
	}
	
	public int getHealthCost ()
	{
		// Whole steps above INITIAL_HEALTH each add HEALTH_STEP_COST. For example, at
		// INITIAL_HEALTH + 2 × HEALTH_STEP the cost is HEALTH_BASE_COST + 2 × HEALTH_STEP_COST.
		// Integer division drops any partial step.
		return SC.HEALTH_BASE_COST + ((PreferenceManager.getPlayeHealth() - SC.INITIAL_HEALTH) / SC.HEALTH_STEP) * SC.HEALTH_STEP_COST;
	}

	public int getInvulCost()
	{
		// The whole level is multiplied by the step of its current tier, so crossing a tier
		// threshold reprices every level. A level at P_LEVEL_2 costs BASE_PRICE_INVUL + level ×
		// PRICE_STEPPING_POWER_INTERMEDIATE.
		return SC.BASE_PRICE_INVUL + PreferenceManager.getInvisiabilityLevel()*getPowerCoinStep(PreferenceManager.getInvisiabilityLevel());
	}
	
	private int getPowerCoinStep(int powerLevel)
	{
		// Thresholds are tested from the highest tier down. Any level below P_LEVEL_2 uses the
		// primary step.
		if(powerLevel >= SC.P_LEVEL_3)
			return SC.PRICE_STEPPING_POWER_ADVANCED;
		else if(powerLevel >= SC.P_LEVEL_2)
			return SC.PRICE_STEPPING_POWER_INTERMEDIATE;
		
		return SC.PRICE_STEPPING_POWER_PRIMARY;
	}
	
	public float getReloadTime(int id)
	{
		// Only ids 1 to 4 have a stored reload time. Any other id returns -1f.
		if(id == 1)
			return PreferenceManager.getAirGunReloadTime1();
		else if(id == 2)
			return PreferenceManager.getAirGunReloadTime2();
		else if(id == 3)
			return PreferenceManager.getAirGunReloadTime3();
		else if(id == 4)
			return PreferenceManager.getAirGunReloadTime4();
		
		return -1f;
	}
	
	public void upgradeReloadTime(int id)
	{
		// Ids other than 1 to 4 match no branch and change nothing.
		if(id == 1)
			PreferenceManager.upgradeAirGunReloadTime1();
		if(id == 2)
			PreferenceManager.upgradeAirGunReloadTime2();
		if(id == 3)
			PreferenceManager.upgradeAirGunReloadTime3();
		if(id == 4)
			PreferenceManager.upgradeAirGunReloadTime4();
	}
	
	public void updateShipStabilityBar()
	{
		float minStab = STATCONSTANTS.ShipBaseStability;
		float maxStab = STATCONSTANTS.ShipMinStability;
		
		float stab = PreferenceManager.getShipStability();
		
		// ShipBaseStability is the empty end of the bar and ShipMinStability the full end.
		// Stability at the base gives 1 - 1 = 0, and stability at ShipMinStability gives 1 - 0 =
		// 1.
		float newStabRatio = 1.0f - (maxStab-PreferenceManager.getShipStability())/(maxStab-minStab);
		
		shipStabilityBar.transform.localScale = new Vector3(newStabRatio,1,1);
		
		Methods.AnimateText(this,txtShipStabilityCost,System.Convert.ToInt32(txtShipStabilityCost.text),getShipStabilityPrice(),1);
		txtShipStabilityCost.text = getShipStabilityPrice().ToString();
	}
	
	public void updateDamageBar(int id)
	{
		float minDamage = STATCONSTANTS.GunMinDamage[id-1];
		float maxDamage = STATCONSTANTS.GunMaxDamage[id-1];
		float damage = PreferenceManager.getGunDamage(id);
		
		// The bar fills linearly between the gun's minimum and maximum damage. With a minimum of
		// 10, a maximum of 30 and damage of 20, it gives 0.5.
		float newdamageRatio = (damage-minDamage)/(maxDamage-minDamage);
		
		gunDamageBar.transform.localScale = new Vector3(newdamageRatio,1,1);
		
		Methods.AnimateText(this,txtGunDamageCost,System.Convert.ToInt32(txtGunDamageCost.text),getGunDamagePrice(id),1);
		txtGunDamageCost.text = getGunDamagePrice(id).ToString();
	}
	
	public void updateCapacityBar(int id)
	{
		int minCapacity = STATCONSTANTS.GunMinCapacity[id-1];
		int maxCapacity = STATCONSTANTS.GunMaxCapacity[id-1];
		int Capacity = PreferenceManager.getGunCapacity(id);

		gunCapacity.text = Capacity + " / " + maxCapacity;

		// The integer differences are cast to float before dividing, so the ratio is not
		// truncated. A range of 10 to 30 with capacity 20 gives 0.5.
		float newCapacityRatio = (float)(Capacity-minCapacity)/(float)(maxCapacity-minCapacity);
		
		gunCapacityBar.transform.localScale = new Vector3(newCapacityRatio,1,1);
		
		Methods.AnimateText(this,txtGunCapacityCost,System.Convert.ToInt32(txtGunCapacityCost.text),getGunCapacityPrice(id),1);
		txtGunCapacityCost.text = getGunCapacityPrice(id).ToString();
	}
	
	public int getGunUpgradePrice(int id)
	{
		// Each second the reload time sits below the gun's maximum adds GunRatePriceStep. The int
		// cast drops the fraction.
		return (int)(STATCONSTANTS.GunRateBasePrice[id-1] 
			+ (STATCONSTANTS.GunMaxReloadTime[id-1] - getReloadTime(id)) * STATCONSTANTS.GunRatePriceStep[id-1]);
	}
	
	public int getGunDamagePrice(int id)
	{
		float minDamage = STATCONSTANTS.GunMinDamage[id-1];
		float maxDamage = STATCONSTANTS.GunMaxDamage[id-1];
		float damage = PreferenceManager.getGunDamage(id);
		
		// This uses the same 0 to 1 fraction as the damage bar, and Ceil rounds the price up. At
		// half range the price is ceil(base + 0.5 × step).
		float damagePercentage = (damage - minDamage)/(maxDamage-minDamage);
		
		float price = Mathf.Ceil(STATCONSTANTS.GunDamageBasePrice[id-1] + 
			damagePercentage * STATCONSTANTS.GunDamagePriceStep[id-1]); 
		
		return (int)price;
	}
	
	public int getGunCapacityPrice(int id)
	{
		int minCapacity = STATCONSTANTS.GunMinCapacity[id-1];
		int maxCapacity = STATCONSTANTS.GunMaxCapacity[id-1];
		int Capacity = PreferenceManager.getGunCapacity(id);
		
		// The fraction is measured against the maximum alone, not the min–max range, so a gun at
		// its minimum already pays part of the step. Capacity 15 of 30 gives ceil(base + 0.5 ×
		// step).
		float capacityPercentage = (Capacity)/(float)(maxCapacity);
		
		float price = Mathf.Ceil(STATCONSTANTS.GunCapacityBasePrice[id-1] + 
			capacityPercentage * STATCONSTANTS.GunCapacityPriceStep[id-1]); 
		
		return (int)price;
	}
	
	public int getGunReloadPrice(int id)
	{
		float maxReload = STATCONSTANTS.GunMaxReloadTime[id-1];
		float minReload = STATCONSTANTS.GunMinReloadTime[id-1];
		float reloadTime = getReloadTime(id);
		
		// The getPercentage result is scaled by 100 before being multiplied by the per-step price,
		// then rounded up.
		float reloadTimePercentage = 100 * Methods.getPercentage(minReload,maxReload,reloadTime);
		
		float price = Mathf.Ceil(STATCONSTANTS.GunRateBasePrice[id-1] + 
			reloadTimePercentage * STATCONSTANTS.GunRatePriceStep[id-1]); 
		
		return (int)price;
	}

	public int getShipStabilityPrice()
	{	
		float minStab = STATCONSTANTS.ShipBaseStability;
		float maxStab = STATCONSTANTS.ShipMinStability;
		float stab = PreferenceManager.getShipStability();
		
		// The arguments run from ShipMinStability to ShipBaseStability, with the result scaled by
		// 100 and rounded up like the reload price.
		float stabilityPercentage = 100 * Methods.getPercentage(maxStab, minStab, stab);
		
		float price = Mathf.Ceil(STATCONSTANTS.ShipStabilityBasePrice + 
			stabilityPercentage * STATCONSTANTS.ShipStabilityPriceStep); 
		
		return (int)price;
	}
	
	private void gunFullyUpgraded(int id)
	{
		// For each stat, a maxed stat shows its marker and hides its button, and otherwise the
		// reverse. Switching guns therefore restores buttons hidden for another gun.
		if(PreferenceManager.getGunCapacity(id) >= STATCONSTANTS.GunMaxCapacity[id - 1])
		{
			fullyUpgradedCapacity.SetActive(true);
			btnUpgradeGunCapacity.gameObject.SetActive(false);
		}
		else
		{
			fullyUpgradedCapacity.SetActive(false);
			btnUpgradeGunCapacity.gameObject.SetActive(true);
		}
		
		if(PreferenceManager.getGunDamage(id) >= STATCONSTANTS.GunMaxDamage[id - 1])
		{
			fullyUpgradedDamage.SetActive(true);
			btnUpgradeGunDamage.gameObject.SetActive(false);
		}
		else
		{
			fullyUpgradedDamage.SetActive(false);
			btnUpgradeGunDamage.gameObject.SetActive(true);
		}

		// Both achievement checks run on every call, including when a gun is only browsed.
		firstGunFullyUpgraded();
		fullyUpgradedAllGuns();
	}

	private void tweenPlay()
	{
		// With no energy, the warning dialog opens and nothing else happens.
		if(!EnergyHandler.Instance.isEnergyAvailable()) 	// checking energy at 0 or not
		{
			EnergyWarningDialog.SetActive(true);
			return;
		}
		
		// The flag is set before energy is consumed, so every store button is ignored until
		// startLevelCode clears it.
		Constants.isEnergyBarTweening = true;
		topBar.energyBarUpdate(false);
		
		EnergyHandler.Instance.consumeEnergyForLevel();
		
		Vector3 originalScale = topBar.energyBar.transform.localScale;
		
		// The bar's y scale is pulsed up to 3 over 0.25 s with LeanTween's repeat and clamp
		// settings, and the chain then continues in reduceEnergyBar.
		LeanTween.scale(topBar.energyBar, new Vector3(originalScale.x, 3f, originalScale.z), 0.25f).setRepeat(1).setLoopClamp().setOnComplete(reduceEnergyBar);
	}
	
	private void reduceEnergyBar()
	{
		// The energy percent is read after consumption, so the bar shrinks to the energy that is
		// left.
		Vector3 finalScale = new Vector3(EnergyHandler.GetInstance().getEnergyInPercent(), 1f, 1f);
		LeanTween.scale(topBar.energyBar, finalScale, 0.5f).setOnComplete(startLevelCode);
	}
	
	private void startLevelCode()
	{
		// The flag is cleared and the top bar updated again before the event fires and the loading
		// scene loads.
		Constants.isEnergyBarTweening = false;
		topBar.energyBarUpdate(true);
		
		if(OnStorePlayPressed != null)
			OnStorePlayPressed();
		
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel("LoadingScene");
	}
	
	private void EnergyWarningDialogYesButtonCallback()
	{
		// A refill costs REFILL_COST_GEM coins. If coins are short, the gem view opens instead.
		// The dialog closes either way.
		if(PreferenceManager.getPlayerCoins() >= Constants.REFILL_COST_GEM)
		{
			EnergyHandler.Instance.fillFullEnergy();
			
			PreferenceManager.decrementPlayerCoins(Constants.REFILL_COST_GEM);
			
			topBar.updateCashAndGems();
		}
		else
		{
			topBar.showGemsDirect();
		}
		
		EnergyWarningDialog.SetActive(false);
	}
	
	private void EnergyWarningDialogCancelButtonCallback()
	{
		EnergyWarningDialog.SetActive(false);
	}

	private void firstGunFullyUpgraded()
	{
		// Gun id 1 counts as maxed only when both capacity and damage are at their limits.
		int gunCounter = 1;
		
		// 무기 레벨 MAX(100%)확인
		bool capacity = PreferenceManager.getGunCapacity(gunCounter) >= STATCONSTANTS.GunMaxCapacity[gunCounter - 1];
		bool damage = PreferenceManager.getGunDamage(gunCounter) >= STATCONSTANTS.GunMaxDamage[gunCounter - 1];

		
		// 각 스탯 레벨 MAX(100%)이라면 업적 완료
		if(capacity && damage)
		{
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_FIRST_GUN_MAXED");
			
		}
	}

	private void fullyUpgradedAllGuns()
	{
		bool allGunsMaxed = false;

		// Ids run from 1 to TOTAL_GUNS, and the loop stops at the first gun not fully upgraded. If
		// TOTAL_GUNS is 0, the flag stays false and no achievement is unlocked.
		for (int i = 1; i <= STATCONSTANTS.TOTAL_GUNS; i++)
		{
			bool capacity = PreferenceManager.getGunCapacity(i) >= STATCONSTANTS.GunMaxCapacity[i - 1];
			bool damage = PreferenceManager.getGunDamage(i) >= STATCONSTANTS.GunMaxDamage[i - 1];

			if(capacity && damage)
				allGunsMaxed = true;
			else
			{
				allGunsMaxed = false;
				break;
			}
		}

		if(allGunsMaxed == true)
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_ALL_GUNS_MAXED");
	}
}
