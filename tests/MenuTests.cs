/*
 * Drives the menu scenes through the test host as a player would, by tapping named buttons,
 * pressing back and stepping frames, then reading scene state, saved preferences and visible
 * objects. Each test starts from the static flags reset in the constructor. It then usually calls
 * StartGame, or the StoreFromMenu or PlayFromStore helpers, before a sequence of taps. Visibility
 * is read with GameObject.Find, which only finds active objects, so a hidden panel counts as not
 * shown. Paid purchases are switched on only inside a try block that switches them off again.
 */
using System.IO;
using Billing;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The menu jobs, played through the host's scenes and commands as a player would.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Command output is discarded; Look is still used to describe the current state when RunUntil
    /// fails.
    /// </summary>
    readonly Commands game = new Commands { Out = TextWriter.Null };

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; the Constants
    /// fields are static and keep whatever the previous test left in them, for example the tweening
    /// flag that J9 sees turn true.
    /// </summary>
    public MenuTests()
    {
        Constants.isEnergyBarTweening = false;
        Constants.isPlayerMoving = false;
        Constants.isWeaponTryOut = false;
        Constants.backToMainMenu = false;
        Constants.RATEUS_COUNTER = 0;
        Constants.isFromCashBought = false;
    }

    /// <summary>
    /// True only while an object with this name is active in the scene.
    /// </summary>
    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    static string Text(string name)
    {
        // The object must be shown and carry a TextMesh, or this throws rather than returning a
        // value.
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    /// <summary>
    /// Taps run in the given order, and the first one the host cannot find fails the test with that
    /// button's name.
    /// </summary>
    void Tap(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(game.Tap(name), "no button " + name);
        }
    }

    /// <summary>
    /// Shown is not enough: a button can be visible while its collider is off, as the tutorial does
    /// with Home and StorePlay, and then taps do not reach it.
    /// </summary>
    static bool Clickable(string name)
    {
        GameObject button = GameObject.Find(name);
        // Expects every named button to carry a Collider component.
        return button != null && button.GetComponent<Collider>().enabled;
    }

    void StoreFromMenu()
    {
        // Marks the store tutorial as seen so the store opens straight to its main screen; without
        // it, J10 shows the Welcome step first.
        PreferenceManager.setStoreTutorialShowin();
        game.StartGame();
        Tap("Store");
    }

    // From the menu's store into the gameplay scene's wave, the game tutorial done.
    void PlayFromStore()
    {
        PreferenceManager.setGameTutorialShown();
        StoreFromMenu();
        Tap("StorePlay");
        // StorePlay goes through the loading scene first, so several seconds of frames are allowed
        // before gameplay starts.
        RunUntil(5, () => Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY);
        Assert.Equal("New_Swamp", Application.loadedLevelName);
    }

    void RunUntil(float seconds, System.Func<bool> done)
    {
        // Runs at most seconds / FrameSeconds frames and checks done before each step, so a
        // condition that already holds costs no frame.
        for (int i = 0; i < seconds / EngineHost.FrameSeconds && !done(); i++)
        {
            game.Step();
        }
        // Checked once more after the loop, because the loop also ends when the frame budget runs
        // out.
        Assert.True(done(), "not reached in " + seconds + " s:\n" + game.Look());
    }

    // The wave is cleared: the spawn manager tells the level switch handler, as in play.
    static void WinLevel()
    {
        // Needs the gameplay scene to be loaded; it calls the same completion method the spawn
        // manager uses at the end of a wave.
        Object.FindObjectOfType<LevelSwitchHandler>().OnLevelComplete();
    }

    [Fact]
    public void J1_Splash_reaches_Menus_after_a_tenth_of_a_second_with_Play_Games_and_the_banner()
    {
        // Clearing both first proves that loading Splash sets them again.
        PlayGamesPlatform.Activated = false;
        AdManager.interstitial = null;
        EngineHost.LoadScene("Splash");
        Assert.True(PlayGamesPlatform.Activated);
        Assert.NotNull(AdManager.interstitial);
        Assert.False(AdManager.bannerView.IsShowing);

        // The banner starts showing only after two frames, while Splash is still the loaded scene.
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal("Splash", Application.loadedLevelName);
        Assert.True(AdManager.bannerView.IsShowing);

        // Another 0.05 s is enough to reach Menus, which sets the current scene to MENU only after
        // one more frame.
        EngineHost.Run(0.05f);
        Assert.Equal("Menus", Application.loadedLevelName);
        EngineHost.Frame();
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void J4_main_menu_signs_in_and_opens_level_selection_and_the_store()
    {
        Assert.False(PreferenceManager.HasLogIn);
        // StartGame signs the player in, so the SignIn button is hidden afterwards.
        game.StartGame();
        Assert.True(Social.localUser.authenticated);
        Assert.True(PreferenceManager.HasLogIn);
        Assert.False(Shown("SignIn"));

        Tap("Play");
        Assert.True(Shown("LevelSelect"));
        Assert.Equal(Constants.Android_Scene.LEVELSELECT, Constants.Current_Scene);
        Tap("Back");
        Assert.False(Shown("LevelSelect"));

        // Leaderboard and Achievements only need to exist and take a tap; the store must still
        // open afterwards.
        Tap("Leaderboard", "Achievements", "Store");
        Assert.True(Shown("StoreScreen"));
        Assert.Equal(Constants.Android_Scene.STORE, Constants.Current_Scene);
    }

    [Fact]
    public void J5_level_17_makes_stage_2_current_in_the_cycle_of_15()
    {
        // Levels map onto a cycle of 15 stages: level 17 is stage 2 (17 - 15), and level 31 is
        // stage 1 (31 - 30).
        PreferenceManager.setLevelNumber(17);
        PreferenceManager.setStoreTutorialShowin();
        game.StartGame();
        Tap("Play");
        // Stages before the current one are hidden, and the stages after it are shown but have
        // their colliders off.
        Assert.False(Shown("Stage1"));
        Assert.True(Clickable("Stage2"));
        Assert.True(Shown("CurrentStage"));
        Assert.Equal(GameObject.Find("Stage2").transform.position, GameObject.Find("CurrentStage").transform.position);
        for (int stage = 3; stage <= 15; stage++)
        {
            Assert.True(Shown("Stage" + stage));
            Assert.False(Clickable("Stage" + stage));
        }

        // A tap on a locked stage is accepted but opens nothing; only the current stage opens the
        // store.
        Tap("Stage3");
        Assert.False(Shown("StoreScreen"));
        Tap("Stage2");
        Assert.True(Shown("StoreScreen"));

        // The cycle starts again at level 31 while the panel lives on: stage 1 shows again.
        Tap("Back", "Back");
        PreferenceManager.setLevelNumber(31);
        Tap("Play");
        Assert.True(Clickable("Stage1"));
        Assert.True(Shown("Stage2") && !Clickable("Stage2"));
    }

    [Fact]
    public void J6_top_bar_shows_the_saved_numbers_goes_back_and_opens_the_cash_gem_panel()
    {
        // A saved XP of 25 shows as a quarter-filled bar.
        PreferenceManager.setPlayerCash(1234);
        PreferenceManager.setPlayerCoins(56);
        PreferenceManager.setLevelNumber(4);
        PreferenceManager.updatePlayerXP(25);
        PreferenceManager.setStoreTutorialShowin();
        game.StartGame();
        // The top bar texts are read only after 1.2 s, the same wait used elsewhere before
        // checking a changed text.
        game.Wait(1.2f);
        Assert.Equal("1234", Text("Cash"));
        Assert.Equal("56", Text("Gems"));
        Assert.Equal("4", Text("Level"));
        Assert.Equal(0.25f, GameObject.Find("XpBar").transform.localScale.x, 3);

        // The buy button opens the cash/gem panel; back leaves the packs, then the panel.
        Tap("BuyGemCoins");
        Assert.Equal(Constants.Android_Scene.STORE_CASHGEM_PANEL, Constants.Current_Scene);
        // The gem choice shows only the gem packs and moves the scene state from PANEL to BUY.
        Tap("BuyGems");
        Assert.True(Shown("GemPacks") && !Shown("CashPacks"));
        Assert.Equal(Constants.Android_Scene.STORE_CASHGEM_BUY, Constants.Current_Scene);
        Tap("Back");
        Assert.True(Shown("CashGemChoice") && !Shown("CashGemPacks"));
        Tap("Back");
        Assert.False(Shown("CashGemPanel"));
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);

        // Back from each store panel: gun and ship upgrades to the store, store to the level
        // selection, level selection to the main menu.
        Tap("Play", "Stage4", "GunUpgrades");
        // The upgrade panels hide StorePlay, and back from either of them brings it back.
        Assert.False(Shown("StorePlay"));
        Tap("Back");
        Assert.Equal(Constants.Android_Scene.STORE, Constants.Current_Scene);
        Assert.True(Shown("StoreMain") && Shown("StorePlay") && !Shown("GunUpgrade"));
        Tap("ShipUpgrades", "Back");
        Assert.True(Shown("StoreMain") && !Shown("ShipUpgrade"));
        Tap("Back");
        Assert.False(Shown("StoreScreen"));
        Assert.Equal(Constants.Android_Scene.LEVELSELECT, Constants.Current_Scene);
        Tap("Back");
        Assert.False(Shown("LevelSelect"));
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void J7_gem_and_remove_ads_packs_are_credited_only_when_billing_answers_paid()
    {
        game.StartGame();
        int gems = PreferenceManager.getPlayerCoins();
        Assert.True(AdManager.bannerView.IsShowing);
        // Before billing answers paid, RemoveAds and the gem pack are accepted taps that change
        // nothing.
        Tap("BuyGemCoins", "RemoveAds", "BuyGems", "GemPack2");
        Assert.Equal(gems, PreferenceManager.getPlayerCoins());
        Assert.False(PreferenceManager.AdsRemoved);
        try
        {
            // Only test code sets the payment service to paid.
            BillingService.PaidForTests = true;
            // The same pack, now paid, credits the second entry of the gem amounts table.
            Tap("GemPack2");
            Assert.Equal(gems + InAppHandler.GEM_PACK_AMOUNTS[1], PreferenceManager.getPlayerCoins());
            game.Wait(1.2f);
            Assert.Equal(PreferenceManager.getPlayerCoins().ToString(), Text("Gems"));

            // Back to the panel's choice: remove-ads hides the banner and turns ads off.
            Tap("Back", "RemoveAds");
            Assert.False(AdManager.bannerView.IsShowing);
            Assert.True(PreferenceManager.AdsRemoved);
        }
        finally
        {
            // The flag is static, so it is cleared even when an assert fails, to keep it from
            // reaching later tests.
            BillingService.PaidForTests = false;
        }
    }

    [Fact]
    public void J8_store_buys_selects_and_upgrades_at_their_prices()
    {
        // 120 gems cover the 100-gem Missile with 20 to spare; capacity 60 is the first gun's
        // maximum.
        PreferenceManager.setPlayerCoins(120);
        PreferenceManager.setGunCapacity(1, 60);
        StoreFromMenu();
        // The first gun's capacity is at its maximum when the store opens: no upgrade is offered.
        Tap("GunUpgrades");
        Assert.True(Shown("CapacityMaxed") && !Shown("UpgradeCapacity"));
        Tap("Back");

        Tap("GunRight");
        Assert.Equal("Missile", Text("GunTitle"));
        Assert.True(Shown("Lock"));
        Assert.Equal("100", Text("GunPrice"));
        Tap("BuyGun");
        // Buying takes 100 gems and unlocks gun 2, but the gun becomes the selected one only after
        // Select.
        Assert.Equal(20, PreferenceManager.getPlayerCoins());
        Assert.True(PreferenceManager.getIsGunUnLocked(2));
        Assert.False(Shown("Lock"));
        Tap("Select");
        Assert.Equal(2, PreferenceManager.getSelectedGun());
        Assert.True(Shown("Selected"));

        // Capacity 40 of 80 costs 800 + 0.5 * 420; damage at its minimum costs 800.
        Tap("GunUpgrades");
        game.Wait(1.2f);
        Assert.Equal("1010", Text("CapacityCost"));
        Assert.Equal("800", Text("DamageCost"));
        Tap("UpgradeCapacity", "UpgradeDamage");
        // A new player's cash starts at 15000 here; the two upgrades together cost 1010 + 800.
        Assert.Equal(15000 - 1010 - 800, PreferenceManager.getPlayerCash());
        // Each upgrade raises capacity by one and damage to 12.25.
        Assert.Equal(41, PreferenceManager.getGunCapacity(2));
        Assert.Equal(12.25f, PreferenceManager.getGunDamage(2));
        Assert.False(Shown("CapacityMaxed"));
        // From 79, one more upgrade reaches the maximum of 80 and swaps the upgrade button for
        // CapacityMaxed.
        PreferenceManager.setGunCapacity(2, 79);
        Tap("UpgradeCapacity");
        Assert.True(Shown("CapacityMaxed"));
        Assert.False(Shown("UpgradeCapacity"));

        // Health 700 then 1400 cash; the shield 13 gems.
        Tap("Back", "ShipUpgrades");
        Assert.Equal("700", Text("HealthCost"));
        int cash = PreferenceManager.getPlayerCash();
        Tap("UpgradeHealth");
        Assert.Equal(cash - 700, PreferenceManager.getPlayerCash());
        // One health upgrade brings health to 110, and the next one doubles its price to 1400.
        Assert.Equal(110, PreferenceManager.getPlayeHealth());
        game.Wait(1.2f);
        Assert.Equal("1400", Text("HealthCost"));
        Tap("UpgradeShield");
        // The shield takes 13 of the 20 gems left after the gun purchase and raises the shield
        // level to 2.
        Assert.Equal(7, PreferenceManager.getPlayerCoins());
        Assert.Equal(2, PreferenceManager.getInvisiabilityLevel());

        // Too little cash opens the cash packs.
        PreferenceManager.setPlayerCash(100);
        // 100 cash is below the 1400 price, so health stays at 110 and the panel opens on its cash
        // packs.
        Tap("UpgradeHealth");
        Assert.Equal(110, PreferenceManager.getPlayeHealth());
        Assert.True(Shown("CashGemPanel") && Shown("CashPacks") && !Shown("GemPacks"));
    }

    [Fact]
    public void J10_store_tutorial_runs_on_the_first_visit_until_saved()
    {
        game.StartGame();
        Tap("Store");
        Assert.True(Shown("Welcome"));
        // While the tutorial runs, Home and StorePlay are shown but cannot be tapped, so the
        // player cannot leave.
        Assert.False(Clickable("Home"));
        Assert.False(Clickable("StorePlay"));
        Tap("WelcomeContinue", "UpgradeGunInfoContinue");
        Assert.True(Shown("UpgradeGunDetails"));
        Tap("GunUpgrades", "UpgradeDamage");
        Assert.True(Shown("UpgradeGunDone"));
        // The shield step is reached through Back and ShipUpgrades like any visit; the tutorial
        // only waits for that upgrade.
        Tap("UpgradeGunDoneContinue", "UpgradeShieldInfoContinue", "Back", "ShipUpgrades", "UpgradeShield");
        Assert.True(Shown("UpgradeShieldDone"));
        Tap("UpgradeShieldDoneContinue");
        // The tutorial counts as seen only after its final continue is tapped, not when its last
        // step appears.
        Assert.False(PreferenceManager.getStoreTutorialShown());
        Tap("StoreTutorialDoneContinue");
        Assert.True(PreferenceManager.getStoreTutorialShown());
        Assert.True(Clickable("Home") && Clickable("StorePlay"));

        // The next visit has no tutorial.
        Tap("Home");
        // One frame lets the menu come back after Home before the store is opened again.
        game.Step();
        Tap("Store");
        Assert.False(Shown("Welcome"));
        Assert.True(Clickable("StorePlay"));

        // A new player's tutorial answers the gun upgrade; the hidden one above does not.
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        game.StartGame();
        Tap("Store", "WelcomeContinue", "UpgradeGunInfoContinue", "GunUpgrades", "UpgradeDamage");
        Assert.True(Shown("UpgradeGunDone"));
    }

    [Fact]
    public void J2_back_key_on_each_screen()
    {
        PlayFromStore();
        // In gameplay, back pauses the game and shows the pause panel; resuming is needed before
        // the level can be won.
        game.Back();
        Assert.True(Methods.isPaused());
        Assert.True(Shown("PausePanel"));
        Tap("ResumeButton");
        WinLevel();
        Assert.Equal(Constants.Android_Scene.LEVELFAILCOMPLETE, Constants.Current_Scene);
        // From the level result, back returns to the Menus scene.
        game.Back();
        Assert.Equal("Menus", Application.loadedLevelName);
        Tap("Play");
        Assert.Equal(Constants.Android_Scene.LEVELSELECT, Constants.Current_Scene);
        // Back from level selection returns to the main menu, where the store can be opened.
        game.Back();

        Tap("Store");
        game.Back();
        Assert.False(Shown("StoreScreen"));
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
        int shown = AdManager.interstitial.TimesShown;
        // On the main menu, the first back shows an interstitial and keeps the app running; the
        // next back asks to quit.
        game.Back();
        Assert.Equal(shown + 1, AdManager.interstitial.TimesShown);
        Assert.False(EngineHost.QuitRequested);
        game.Back();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void J3_back_from_the_background_after_25_s_pauses_the_game()
    {
        game.StartGame();
        // 20 s on the menu plus the time taken to start play keeps the clock below 25 s, and a
        // return then does not pause.
        game.Wait(20);
        PlayFromStore();
        game.Away(0.5f);
        Assert.False(Methods.isPaused());
        Assert.False(Shown("PausePanel"));

        // Play continues until 25 s have passed since startup, after which leaving and returning
        // pauses the game.
        RunUntil(5, () => Time.realtimeSinceStartup >= 25);
        Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
        game.Away(0.5f);
        Assert.True(Methods.isPaused());
        Assert.True(Shown("PausePanel"));
    }

    [Fact]
    public void J9_store_Play_spends_energy_or_offers_a_refill()
    {
        // With 50 energy a level takes 10, leaving 40, which shows as 0.4 of the bar.
        PreferenceManager.setEnergy(50);
        StoreFromMenu();
        Tap("StorePlay");
        Assert.Equal(0.4f, EnergyHandler.Instance.getEnergyInPercent(), 2);
        Assert.True(Constants.isEnergyBarTweening);
        game.Wait(0.25f);
        // The bar is still tweening a quarter second in, so its scale is still above 2; the scene
        // then moves to loading.
        Assert.True(GameObject.Find("EnergyBar").transform.localScale.y > 2);
        RunUntil(2, () => Application.loadedLevelName == "LoadingScene");
        Assert.Equal(Constants.Android_Scene.LOADING, Constants.Current_Scene);
        Assert.Equal(40f, PreferenceManager.getEnergy(), 0);

        // With 5 the warning shows; its yes fills the energy for 10 gems.
        EngineHost.Reset();
        // 5 is below the 10 a level needs, so StorePlay shows the warning and stays in Menus.
        PreferenceManager.setEnergy(5);
        StoreFromMenu();
        Tap("StorePlay");
        Assert.True(Shown("EnergyWarning"));
        Assert.Equal("Menus", Application.loadedLevelName);
        Tap("Refill");
        Assert.False(Shown("EnergyWarning"));
        // Refill fills the bar to 1 and hides the warning.
        Assert.Equal(1f, EnergyHandler.Instance.getEnergyInPercent());
        Assert.Equal(43, PreferenceManager.getPlayerCoins());
    }

    [Fact]
    public void J14_rate_us_gives_gems_and_can_be_declined_for_good()
    {
        PlayFromStore();
        // With the counter set to 2, the next win brings up the rate-us dialog.
        Constants.RATEUS_COUNTER = 2;
        WinLevel();
        Assert.True(Shown("RateUs"));
        // Declining for good is saved as rated, so the dialog is not offered again.
        Tap("RateNever");
        Assert.True(PreferenceManager.HasRatedUs);
        Assert.False(Shown("RateUs"));

        EngineHost.Reset();
        // A fresh player makes sure the second dialog is not blocked by the rated flag the first
        // one saved.
        PlayerPrefs.DeleteAll();
        PlayFromStore();
        Constants.RATEUS_COUNTER = 2;
        WinLevel();
        int gems = PreferenceManager.getPlayerCoins();
        Tap("RateYes");
        Assert.Equal(gems + 30, PreferenceManager.getPlayerCoins());
        // Accepting pays 30 gems and opens a store page before saving the rated flag.
        Assert.StartsWith("market://details", EngineHost.OpenedURL);
        Assert.False(Shown("RateUs"));
        Assert.True(PreferenceManager.HasRatedUs);
    }

    [Fact]
    public void J15_weapon_tryout_for_one_level_then_the_buy_dialog()
    {
        // On level 6 the store offers gun 2 as a tryout, and TryGun selects it for one level.
        PreferenceManager.setLevelNumber(6);
        PreferenceManager.setGameTutorialShown();
        StoreFromMenu();
        Assert.True(Shown("WeaponTryout"));
        Assert.Equal(2, PreferenceManager.CurrentWeaponTryout);
        Tap("TryGun");
        Assert.False(Shown("WeaponTryout"));
        Assert.Equal(2, PreferenceManager.getSelectedGun());
        Tap("StorePlay");
        RunUntil(5, () => Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY);

        WinLevel();
        // Winning the level puts the first gun back as selected and offers the tried gun for sale.
        Assert.Equal(1, PreferenceManager.getSelectedGun());
        Assert.True(Shown("BuyWeapon"));
        Assert.Equal("100 Diamonds?", Text("BuyWeaponPrice"));
        PreferenceManager.setPlayerCoins(79);
        // With 79 gems the purchase fails, leaves the gun locked and opens the cash/gem panel.
        Tap("BuyWeaponYes");
        Assert.False(PreferenceManager.getIsGunUnLocked(2));
        Assert.True(Shown("CashGemPanel"));
        PreferenceManager.setPlayerCoins(100);
        Tap("BuyWeaponYes");
        Assert.True(PreferenceManager.getIsGunUnLocked(2));
        Assert.Equal(20, PreferenceManager.getPlayerCoins());

        // Offered again after the next tryout, the dialog shows only that gun.
        GameObject dialog = GameObject.Find("BuyWeapon");
        // Turning the dialog off and on makes it refresh against the new tryout value, so only the
        // matching gun is shown.
        dialog.SetActive(false);
        PreferenceManager.CurrentWeaponTryout = 4;
        dialog.SetActive(true);
        Assert.True(Shown("BuyWeaponGun3") && !Shown("BuyWeaponGun2"));
    }
}
