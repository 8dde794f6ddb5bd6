/*
 * Runs the end-of-level screen for both a won and a lost level, starting each time its object is
 * enabled. OnEnable hides the HUD, silences enemies, starts the slide-in tweens, works out a medal
 * from the player's timer and the kill count, saves XP, shows the score, may show rate-us and ads,
 * then calls setValues to award cash and coins and switch the win or fail widgets on
 * Constants.isGameOver. The stat pulses run as a callback chain: stats panel, mission, headshot
 * and score counts, then coin, then cash. The buttons leave through OnRetry, OnHome,
 * onLevelSelection or OnNext, and OnNext raises OnContinuePressed.
 */
using System;
using UnityEngine;

public class LevelCompleteFailScript : MonoBehaviour
{
	public RateUsScript rateUs;
	public GameObject buyWeaponDialog;
	public HudScript hud;
	public PlayerScript player;
	public AudioSource failSound, completeSound;

	private EnemySpawnManager spawnManager;

	public TextMesh CashText, CoinsText, PlayerHealthText, Plane1KillCount, Plane2KillCount, Plane3KillCount, Plane4KillCount, Plane5KillCount, Plane6KillCount;
	public GameObject WinText, FailText, btnRetry, btnContinue;
    public GameObject MedalsRoot,GoldMedal,SilverMedal,BrawnsMedal;
    /// <summary>
    /// Set in OnEnable before setValues runs, which reads it to pick the medal to show; it is only
    /// used on the win path.
    /// </summary>
    Constants.Medals MEDAL;
	/// <summary>
	/// Index into DestroyText and DestroySections that animDone advances; OnEnable sets it back to
	/// 0 each time the screen opens.
	/// </summary>
	private int counter = 0;
    public tk2dCamera CameraLevelWinFail;

    public GameObject medalParent, LevelSelectionPanel, OtherRoot;

	public GameObject[] DestroySections;
	public GameObject[] DestroyText;

    public GameObject Home_Btn, Continue_Btn, Retry_Button, MissionCount, HeadshotCount, ScoreCount, CoinImage, CashImage, CoinValueText, CashValueText;

    public GameObject StatsPanel, RewardsPanel;

    public TextMesh txtLevel, txtHeadshots, txtScore;

    /// <summary>
    /// Raised by OnNext, and only when at least one handler is subscribed.
    /// </summary>
    public static event Action OnContinuePressed;

    private bool IslevelFail = true;

    private int Cash = 200;
    private int Coins = 3;
    private int PlayerHealth = 100;
    private int EnemyScore = 20;
    private int TankScore = 3;
    private int HelicopterScore = 2;
	public float tweenTime = 0.5f;

    public float CountsAnimDuration = 0.2f, ObjectsAnimDuration=0.2f;

    TopBarScript bar;
    
	// Use this for initialization
	void Start()
	{
	}

	void OnEnable()
	{
        hud.gameObject.SetActive(false);
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		stopAllEnemySounds ();
		counter = 0;

		// Starts the tween chain; every later step runs from completion callbacks, so the rest of
		// OnEnable finishes long before the animations do.
		animateStats ();
        // Must run before Constants.totalEnemies is zeroed below, because the time budget is built
        // from it; with zero enemies the budget is 0, so any time above 0 seconds gives bronze.
        MEDAL=calculateMedals(player.timer.stopTime());
        // XP is based on kills, counted as total enemies minus those still remaining.
        STATCONSTANTS.calculateAndSaveXp(Constants.totalEnemies - LMC.g_enemyUnitsRemaining, 0);

        STATCONSTANTS.updateXpLevel();
        // GameObject.Find only finds active objects, so an active object named "TopBar" with a
        // TopBarScript must exist here or this line throws.
        bar = GameObject.Find("TopBar").GetComponent<TopBarScript>();
        bar.btnBack.gameObject.SetActive(false);
        bar.updateBars();

        // getScore also reads totalEnemies, so it has to run before the reset two lines below.
        txtScore.text = getScore().ToString();
        txtHeadshots.text = 0.ToString();

        // Counters are cleared for the next level; anything that reads them after this point sees
        // zero.
        Constants.totalEnemies = 0;
        Constants.totalSpawn = 0;

        // The untouchable counter only grows when the player took no hit this level; the exit
        // buttons clear isGotHit for the next run.
        if (!Constants.isGotHit)
        {
            PreferenceManager.upgradeUntouchable(1);
            int untouchableCount = PreferenceManager.getUntouchable();
            Debug.Log("===================Untouchable================="+untouchableCount);
        }
        Debug.Log("Has rated us: " + PreferenceManager.HasRatedUs);
        if (!PreferenceManager.HasRatedUs)
        {
            // Counts level ends only while the player has not rated; if SHOW_RATEUS_VALUE were 3,
            // the dialog would appear on the 3rd, 6th, 9th end and so on.
            Constants.RATEUS_COUNTER++;
            if (Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0)
            {
                rateUs.gameObject.SetActive(true);
            }
        }
        AdManager.ShowPHContent("level_complete");
        AdManager.ShowAdmobInterstitial();
        // These totals are read before setValues adds this level's reward at its end, so the top
        // bar shows the balance from before the reward.
        bar.txtCashCount.text = PreferenceManager.getPlayerCash().ToString();
        bar.txtGemCount.text = PreferenceManager.getPlayerCoins().ToString();

		setValues ();
	}

    /// <summary>
    /// Gold if the time is within half the budget, silver within 80 percent, else bronze, each
    /// cutoff rounded up. With a 25 second budget gold needs at most ceil(12.5) = 13 seconds and
    /// silver at most 20; 21 seconds gives bronze.
    /// </summary>
    private Constants.Medals calculateMedals(float levelTime)
    {
        float timeBudget = Constants.totalEnemies * Constants.TIME_PER_KILL;
        float goldCutoff = Mathf.Ceil(timeBudget * 0.5f);    //Calculating 50% gold
        float silverCutoff = Mathf.Ceil(timeBudget * 0.8f);

        if (levelTime <= goldCutoff)
            return Constants.Medals.GOLD;
        else if (levelTime <= silverCutoff)
            return Constants.Medals.SILVER;

        return Constants.Medals.BRONZE;

    }
    /// <summary>
    /// 50 points per enemy killed; with 12 total and 4 remaining the score is (12 - 4) * 50 = 400.
    /// </summary>
    private int getScore()
    {        
        Debug.Log("Total : " + Constants.totalEnemies);
        Debug.Log("Remaining : " + LMC.g_enemyUnitsRemaining);
        return (Constants.totalEnemies - LMC.g_enemyUnitsRemaining) * 50;
    }


    /// <summary>
    /// All tweens use estimated (unscaled) time so they still play while the game's time scale is
    /// stopped; the stats panel's slide starts the pulse chain when it ends.
    /// </summary>
    private void animateStats()
    {
        LeanTween.moveLocalY(StatsPanel, -470,0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true).setOnComplete(MissionCountAnim);
        LeanTween.moveLocalX(Continue_Btn, 45, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Retry_Button, 45, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Home_Btn, -130, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
    }

    /// <summary>
    /// Each count pulses to double size and back, and the shrink's completion starts the next step:
    /// mission, headshot, score, then CoinAnim, then CashAnim.
    /// </summary>
    private void MissionCountAnim()
    {
        LeanTween.scale(MissionCount, Vector3.one * 2, CountsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(MissionCount, Vector3.one, CountsAnimDuration).setOnComplete(HeadshotCountAnim).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);
    }
    private void HeadshotCountAnim()
    {
        LeanTween.scale(HeadshotCount, Vector3.one * 2, CountsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(HeadshotCount, Vector3.one, CountsAnimDuration).setOnComplete(ScoreCountAnim).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);
    }

    private void ScoreCountAnim()
    {
        LeanTween.scale(ScoreCount, Vector3.one * 2, CountsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(ScoreCount, Vector3.one, CountsAnimDuration).setOnComplete(CoinAnim).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);
    }

    private void CashAnim()
    {
        LeanTween.scale(CashImage, Vector3.one * 2, ObjectsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(CashImage, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);

        LeanTween.scale(CashValueText, Vector3.one * 2, ObjectsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(CashValueText, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);
    }

    /// <summary>
    /// The coin image and its value pulse together, but only the coin image's shrink goes on to
    /// CashAnim, so the cash pulse waits on it.
    /// </summary>
    private void CoinAnim()
    {
        LeanTween.scale(CoinImage, Vector3.one * 2, ObjectsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(CoinImage, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true).setOnComplete(CashAnim).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);

        LeanTween.scale(CoinValueText, Vector3.one * 2, ObjectsAnimDuration).setOnComplete(() =>
        {
            LeanTween.scale(CoinValueText, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true);
        }).setUseEstimatedTime(true);
    }

    /// <summary>
    /// Each call reveals the next text and scales its section to full size, so both arrays need at
    /// least as many entries as calls made since the last enable.
    /// </summary>
    private void animDone()
	{
		DestroyText[counter].SetActive (true);
		LeanTween.scale (DestroySections [counter].gameObject, new Vector3 (1, 1, 1), 0.1f).setUseEstimatedTime(true);
		counter++;
	}

	void ShowMopub()
	{
		Debug.Log ("****************Mopub");
		AdManager.ShowMopubInterstitial ();
	}

	/// <summary>
	/// Reads health before the clamp, so the coin bonus is computed from the raw value, which may
	/// be negative.
	/// </summary>
	private void setValues()
	{
		float health = player.getHealth ();
		
		spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager> ();
		
		// Cash is the kill bonus plus stage completion cash, which is only added when the level
		// was won.
		int ammountCash = Constants.killBonus + (Constants.isGameOver ? 0 : spawnManager.getLevelManager ().calculateStageCompletionCash());

		int ammountCoins = spawnManager.getLevelManager().calculateStagebonus(health);

		CashText.text = ammountCash.ToString ();
		CoinsText.text = ammountCoins.ToString ();
		if (health < 0)
			health = 0;

		// On a loss the coins are zeroed after the label was first written, so the label is
		// written again; the cash from kill bonus is still paid.
		if (Constants.isGameOver) 
		{
            GA.API.Design.NewEvent("Level" + (PreferenceManager.getLevelNumber()-1).ToString() +":Failure");
			ammountCoins = 0;
			WinText.gameObject.SetActive(false);
			btnRetry.SetActive(true);
            btnContinue.SetActive(false);
			FailText.gameObject.SetActive(true);
			WinText.gameObject.SetActive(false);
			CoinsText.text=ammountCoins.ToString();
            txtLevel.text = PreferenceManager.getLevelNumber().ToString();

            Debug.Log("TEXT-----------CHANGED" + PreferenceManager.getPlayerCash());
		} 
		else 
		{
            // A weapon tried out for this level is swapped back for the gun that was selected
            // before, the tryout is counted and the buy dialog opens.
            if (Constants.isWeaponTryOut)
            {
                Constants.isWeaponTryOut = false;
                PreferenceManager.setSelectedGun(Constants.PrevWeaponId);
                PreferenceManager.CurrentWeaponTryout++;
                buyWeaponDialog.SetActive(true);
            }
            GA.API.Design.NewEvent("Level" + (PreferenceManager.getLevelNumber()-1).ToString() +":Success");
            // The success branch labels the level as one less than the stored level number, while
            // the failure branch shows the stored number as it is.
            txtLevel.text = (PreferenceManager.getLevelNumber() - 1).ToString();
            PlayServicesManager.SubmitScore(PreferenceManager.getLevelNumber(), "YOUR_LEADERBOARD_ID");
            WinText.gameObject.SetActive(true);
            FailText.gameObject.SetActive(false);
            btnRetry.SetActive(false);
            btnContinue.SetActive(true);
            MedalsRoot.gameObject.SetActive(true);

            // Exactly one medal object is left active, matching the MEDAL worked out in OnEnable.
            if (MEDAL == Constants.Medals.BRONZE)
            {
                BrawnsMedal.gameObject.SetActive(true);
                GoldMedal.gameObject.SetActive(false);
                SilverMedal.gameObject.SetActive(false);
            }
            else if (MEDAL == Constants.Medals.GOLD)
            {
                GoldMedal.gameObject.SetActive(true);
                BrawnsMedal.gameObject.SetActive(false);
                SilverMedal.gameObject.SetActive(false);
            }
            else if (MEDAL == Constants.Medals.SILVER)
            {
                SilverMedal.gameObject.SetActive(true);
                GoldMedal.gameObject.SetActive(false);
                BrawnsMedal.gameObject.SetActive(false);
            }
		}
		
		// Rewards are saved only after the UI is set, using the amounts after any zeroing on loss.
		PreferenceManager.incrementPlayerCoins (ammountCoins);
		PreferenceManager.incrementPlayerCash(ammountCash);
	}




	/// <summary>
	/// Uses up energy for the retried level, slides the buttons off screen, clears the per-level
	/// state, resumes the game and loads the loading scene.
	/// </summary>
	public void OnRetry() 		
    {
        EnergyHandler.Instance.consumeEnergyForLevel();

        LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
        
        Constants.isGotHit = false;
		Constants.reset ();
        Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
        AdManager.LoadMopubInterstitial();
        Application.LoadLevel ("LoadingScene");
    }

	public void OnHome() 
	{
        LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
        Constants.isGotHit = false;
		Constants.reset ();
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Application.LoadLevel ("Menus");
    }

    /// <summary>
    /// Clearing LevelSwitchFromMenu tells LevelSelection that it was opened from here, which
    /// decides where its onBack slides it.
    /// </summary>
    public void onLevelSelection()
    {
        bar.gameObject.SetActive(true);

        LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
        Constants.LevelSwitchFromMenu = false;
        LevelSelectionPanel.SetActive(true);
        OtherRoot.SetActive(false);
    }

	/// <summary>
	/// The scene marker only changes to gameplay when a handler is subscribed; in both cases the
	/// win sound stops and this screen hides itself.
	/// </summary>
	public void OnNext() 
    {
        LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
        Constants.isGotHit = false;
        if (OnContinuePressed != null)
        {
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
            OnContinuePressed();
        }

        Methods.stopSound(completeSound);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Counts the label up from 0 to val over 2 seconds after a 1 second delay, passing the label
    /// as the update parameter for valueChanged.
    /// </summary>
    private void animateText(TextMesh txt, float val)
    {
        LeanTween.value(gameObject, new System.Action<float,object>(valueChanged), 0, val, 2).setUseEstimatedTime(true).setOnUpdateParam(txt).setDelay(1f);
    }

    private void valueChanged(float val, object obj)
    {
        TextMesh label = (TextMesh)obj;
        // Truncates toward zero, so 149.7 is shown as "149".
        label.text = ((int)val).ToString();
    }
	/// <summary>
	/// Stops every AudioSource on each active object tagged "enemy", so enemy sounds do not play on
	/// over the result screen.
	/// </summary>
	private void stopAllEnemySounds()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

		for (int i = 0; i < enemies.Length; i++) 
		{
			AudioSource[] sources = enemies[i].GetComponents<AudioSource>();
			for (int j= 0; j < sources.Length; j++) 
			{
				Methods.stopSound(sources[j]);
			}
		}

	}
}
