/*
 * Drives the top bar: cash and gem counters, the level number, an energy bar scaled each frame
 * from EnergyHandler, and an XP bar showing progress through the current level. It subscribes to
 * button clicks and in-app purchase events while enabled and unsubscribes on disable. The back
 * button walks the menu screens recorded in Constants.Current_Scene. In most cases it hides the
 * current panel, shows its parent, and writes the parent scene back into Constants.Current_Scene.
 */
using UnityEngine;

public class TopBarScript : MonoBehaviour 
{
	public tk2dUIItem btnBuyGemCoins;
	public tk2dUIItem btnBack;
    public GameObject cashGemPanel;
    public GameObject energyBar;
	public GameObject xpBar;
    public TextMesh txtCashCount;
    public TextMesh txtGemCount;
    public TextMesh txtLevelCount;
    public GameObject MainMenu;
    public GameObject Store;
    public GameObject LevelSelect;
    public GameObject CashGemPanelMain;
    public GameObject CashGemPanelSub;
    public GameObject CashGemBuy;
    public GameObject levelComplete;
    public GameObject StoreMain;
    public GameObject StoreGunUpgrade;
    public GameObject StoreShipUpgrade;
    public InAppScreenHandler inAppScreen;
    public GameObject PlayButton;
    /// <summary>
    /// True by default, so the energy bar follows EnergyHandler every frame until
    /// energyBarUpdate(false) pauses it.
    /// </summary>
    private bool isEnergyBarUpdating = true;
    
    // Use this for initialization
	void Awake () 
	{

	}

	void OnEnable () 
	{
		btnBuyGemCoins.OnClick +=OnBuyGemCoinsClicked;
        InAppHandler.CashPurchased += OnCashGemsBought;
        InAppHandler.AdStatusRecieved += AdStatus;
        updateCashAndGems();
        updateXp();
        
        int levelNumber = PreferenceManager.getLevelNumber ();
        // Starts a real-time count-up from 0 to the level number, and the next line also sets the
        // final value straight away.
        Methods.AnimateTextRealTime(this, txtLevelCount, 0, levelNumber, 0.2f);
        txtLevelCount.text = levelNumber.ToString ();
        btnBack.OnClick +=OnBackClicked;
	
	}

    void Update () {
        if (isEnergyBarUpdating) {
            UpdateEnergy ();
        }
    }

    void OnDisable()
    {
		btnBuyGemCoins.OnClick -=OnBuyGemCoinsClicked;
        InAppHandler.CashPurchased -= OnCashGemsBought;
        InAppHandler.AdStatusRecieved -= AdStatus;
        btnBack.OnClick -=OnBackClicked;
    }

    void OnCashGemsBought(int amount)
    {
        print("Coins bought" +amount.ToString());
        updateCashAndGems();
    }

    void AdStatus(bool status)
    {
        print("Ad Status = "+ status.ToString());
        if(status)
        {
            // A true status hides the banner and records that ads are removed; a false status
            // changes nothing.
            AdManager.HideAdmobBanner();
            PreferenceManager.AdsRemoved = true;
        }
    }
	public void OnBuyGemCoinsClicked()
	{
		// Taps are ignored while the energy bar is tweening, as they are for the back button.
		if(Constants.isEnergyBarTweening)
		{
			return;
		}
       
       if(levelComplete!=null)
       {
       levelComplete.SetActive(false);
       }
		cashGemPanel.SetActive(true);
	}

    public void showGemsDirect()
    {
        cashGemPanel.SetActive(true);
        // Opens the panel, then jumps straight to the gem purchase screen.
        inAppScreen.OnBuyCoinClicked();
    }

	public void showCashDirect()
	{
		cashGemPanel.SetActive(true);
		inAppScreen.OnBuyCashClicked();
	}

    void OnBackClicked()
    {
        if(Constants.isEnergyBarTweening)
        {
            return;
        }
        // In level select, back does nothing unless that screen was reached from the menu.
        if(Constants.Current_Scene == Constants.Android_Scene.LEVELSELECT && !Constants.LevelSwitchFromMenu)
        {
            return;
        }
        switch (Constants.Current_Scene) {
            case Constants.Android_Scene.MENU:
            // On the main menu, back quits the application.
            Application.Quit ();
            break;
            case Constants.Android_Scene.STORE_CASHGEM_PANEL:
                if (this.MainMenu != null) {
                    this.MainMenu.gameObject.SetActive (true);
                }
           
                if(levelComplete!=null)
                {
                levelComplete.SetActive(true);
                }
                CashGemPanelMain.gameObject.SetActive (false);
                print("1");
                // After a cash purchase, back returns to gun upgrade if that was prevScene, and to
                // ship upgrade for any other value.
                if(Constants.isFromCashBought)
                {
                    if(Constants.prevScene == Constants.Android_Scene.STORE_GUNUPGRADE)
                    {
                        Constants.Current_Scene = Constants.Android_Scene.STORE_GUNUPGRADE;
                    }
                    else
                    {
                        Constants.Current_Scene = Constants.Android_Scene.STORE_SHIPUPGRADE;
                    }
                }
            break;
            case Constants.Android_Scene.STORE_CASHGEM_BUY:
                CashGemPanelSub.gameObject.SetActive (false);
                CashGemBuy.SetActive (true);
                Constants.Current_Scene = Constants.Android_Scene.STORE_CASHGEM_PANEL;
                 print("2");
            break;
            case Constants.Android_Scene.STORE:
                Store.gameObject.SetActive (false);
                LevelSelect.gameObject.SetActive (true);
                Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
                print("3");
            break;
            case Constants.Android_Scene.LEVELSELECT:
                LevelSelect.gameObject.SetActive (false);
                this.MainMenu.gameObject.SetActive (true);
            break;
            case Constants.Android_Scene.STORE_GUNUPGRADE:
                Constants.Current_Scene = Constants.Android_Scene.STORE;
                StoreGunUpgrade.gameObject.SetActive(false);
                StoreMain.gameObject.SetActive(true);
                // Leaving gun upgrade also shows the play button again; the ship upgrade case does
                // not.
                PlayButton.SetActive(true);
                print("4");
            break;
            case Constants.Android_Scene.STORE_SHIPUPGRADE:
                Constants.Current_Scene = Constants.Android_Scene.STORE;
                StoreShipUpgrade.gameObject.SetActive(false);
                StoreMain.gameObject.SetActive(true);
                print("5");
            break;
        }
        
    }
    public void updateCashAndGems () {
    	// Each counter animates from the number currently shown, parsed as an integer, to the
    	// stored amount. The text must hold a plain integer or Convert.ToInt32 throws.
    	Methods.AnimateText(this, txtCashCount, System.Convert.ToInt32(txtCashCount.text), PreferenceManager.getPlayerCash(),1);
    	Methods.AnimateText(this, txtGemCount, System.Convert.ToInt32(txtGemCount.text), PreferenceManager.getPlayerCoins(),1);
        txtCashCount.text = PreferenceManager.getPlayerCash ().ToString ();
        txtGemCount.text = PreferenceManager.getPlayerCoins ().ToString ();
    }

    /// <summary>
    /// Sets the same final text as updateCashAndGems but without the count animation.
    /// </summary>
    public void updateCashAndGemsWithotTween () {
        txtCashCount.text = PreferenceManager.getPlayerCash ().ToString ();
        txtGemCount.text = PreferenceManager.getPlayerCoins ().ToString ();
    }
	
    public void updateBars()
    {
		updateXp();
    }

    void UpdateEnergy () {
        energyBar.transform.localScale = new Vector3 (EnergyHandler.GetInstance ().getEnergyInPercent (), 1, 1);
    }

    
    public void energyBarUpdate(bool isUpdating) {
        isEnergyBarUpdating = isUpdating;
    }
	
	void updateXp()
	{
        // Example: a previous max of 100, a current max of 300 and 150 XP give 50 / 200 = 0.25.
        // When no XP has been earned into the level, the division is skipped and the fraction
        // stays 0.
        int xpInLevel = PreferenceManager.getPlayerXP() - STATCONSTANTS.getPrevMaxXp();
        int xpLevelSpan = STATCONSTANTS.getCurrentMaxXp()  - STATCONSTANTS.getPrevMaxXp();
        float xpFraction =0;
          
        if( xpInLevel != 0)
        {    
        xpFraction = ((float) (xpInLevel))/xpLevelSpan;
        }
       
        // Only x changes; y and z keep their existing scale.
        Vector3 scale = xpBar.transform.localScale;
		xpBar.transform.localScale = new Vector3(xpFraction, scale.y, scale.z);
	}
   
}
