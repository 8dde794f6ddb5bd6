/*
 * Builds the Splash, LoadingScene and Menus scenes object by object with SceneKit's Make, Button
 * and Label helpers, then sets each script's fields to the objects it needs. Menus makes a root
 * holding the scene marker and the main menu with its buttons, then calls BuildUi. The gameplay
 * scene calls BuildUi too, and it returns the screens it made in a MenuUi so the caller can wire
 * them further. BuildUi makes the top bar first because the level selection, store and cash/gem
 * builders write their objects back into its fields.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The menu screens both the Menus and the gameplay scene hold (top bar, level selection, store with
/// its tutorial, tryout and energy warning, cash/gem panel, rate-us, buy-weapon dialog).
/// </summary>
public class MenuUi
{
    /// <summary>
    /// BuildUi fills TopBar, LevelSelect, Store, RateUs and BuyWeapon directly; CashGem is filled
    /// inside BuildCashGemPanel, which is handed this object for that.
    /// </summary>
    public TopBarScript TopBar;
    public LevelSelection LevelSelect;
    public NewStoreScript Store;
    public InAppScreenHandler CashGem;
    public RateUsScript RateUs;
    public BuyWeaponDialogScript BuyWeapon;
}

/// <summary>
/// The Splash, Menus and LoadingScene scenes.
/// </summary>
public static class MenuScenes
{
    // Splash: the object that lives on (GameState, with the energy clock) and the services it calls.
    public static void Splash()
    {
        // Made through the params overload of Make with no components listed, so it is active at
        // the root. GameState and EnergyHandler share this one object, and Commands.Look reads
        // EnergyHandler.Instance for the energy it prints when one exists.
        GameObject state = Make("GameState", null);
        state.AddComponent<GameState>();
        state.AddComponent<EnergyHandler>();
        // The bool overload sets the tag before SetActive(true); the Upsight script is then added
        // on the returned object.
        Make("UpsightManager", null, true, "UpsightManager").AddComponent<UpsightAdmanager>();
        Make("TapJoy", null).AddComponent<CustomTapJoyScript>();
    }

    // LoadingScene: shows the loading screen and goes on to the gameplay scene.
    public static void Loading()
    {
        Make("Loading", null).AddComponent<SwitchScreenScript>();
    }

    public static void Menus()
    {
        GameObject root = Make("Menus", null);
        // Every other Menus object hangs under this root, which carries the scene marker set to
        // Constants.Android_Scene.MENU.
        root.AddComponent<CurrentSceneScript>().Scene = Constants.Android_Scene.MENU;

        GameObject menuObject = Make("MainMenu", root);
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        // These buttons send their handler names to the MainMenu object itself; SigIn_Btn keeps
        // the sign-in button's GameObject rather than its tk2dUIItem.
        menu.SigIn_Btn = Button("SignIn", menuObject, menuObject, "OnLoginPressed").gameObject;
        Button("Play", menuObject, menuObject, "OnPlayButtonPressed");
        Button("Store", menuObject, menuObject, "OnStoreButtonPressed");
        Button("Leaderboard", menuObject, menuObject, "OnLeaderBoardPressed");
        Button("Achievements", menuObject, menuObject, "OnAchievementsPressed");

        // The menu object goes in as mainMenu so the top bar holds it; the store and level
        // selection objects made inside BuildUi are then handed back to MainMenu.
        MenuUi ui = BuildUi(root, menuObject);
        menu.StorePrefab = ui.Store.gameObject;
        menu.LevelSelectScreen = ui.LevelSelect.gameObject;
    }

    /// <summary>
    /// The shared screens under root. mainMenu may be null (gameplay scene). All but the top bar start
    /// hidden; the tryout and store tutorial sit in the store and decide when it first opens.
    /// </summary>
    public static MenuUi BuildUi(GameObject root, GameObject mainMenu)
    {
        MenuUi ui = new MenuUi();

        GameObject barObject = Make("TopBar", root);
        TopBarScript bar = barObject.AddComponent<TopBarScript>();
        ui.TopBar = bar;
        // The top bar's two buttons get no target or method, so TopBarScript hooks their clicks
        // itself; mainMenu is stored as given, which is null in the gameplay scene.
        bar.btnBuyGemCoins = Button("BuyGemCoins", barObject);
        bar.btnBack = Button("Back", barObject);
        bar.txtCashCount = Label("Cash", barObject);
        bar.txtGemCount = Label("Gems", barObject);
        bar.txtLevelCount = Label("Level", barObject);
        bar.energyBar = Make("EnergyBar", barObject);
        bar.xpBar = Make("XpBar", barObject);
        bar.MainMenu = mainMenu;

        // Both builders store their objects into bar, and the selection's store link can only be
        // set once BuildStore has returned; BuildCashGemPanel fills ui.CashGem, which the
        // buy-weapon dialog reads below.
        ui.LevelSelect = BuildLevelSelect(root, bar);
        ui.Store = BuildStore(root, bar);
        ui.LevelSelect.store = ui.Store;
        BuildCashGemPanel(root, bar, ui);

        // Its three buttons send OnYes, OnMayBe and OnDontShow to the RateUs object; the 30 gems
        // appear only in the label text, not in any value set here.
        GameObject rateObject = Make("RateUs", root, false);
        ui.RateUs = rateObject.AddComponent<RateUsScript>();
        ui.RateUs.Bar = bar;
        Label("RateText", rateObject, "Enjoying the game? Rate us for 30 gems");
        Button("RateYes", rateObject, rateObject, "OnYes");
        Button("RateLater", rateObject, rateObject, "OnMayBe");
        Button("RateNever", rateObject, rateObject, "OnDontShow");

        GameObject buyObject = Make("BuyWeapon", root, false);
        ui.BuyWeapon = buyObject.AddComponent<BuyWeaponDialogScript>();
        ui.BuyWeapon.btnYes = Button("BuyWeaponYes", buyObject);
        ui.BuyWeapon.btnNo = Button("BuyWeaponNo", buyObject);
        ui.BuyWeapon.priceText = Label("BuyWeaponPrice", buyObject);
        // One hidden model per gun, numbered from 1, so index i holds the model for gun i + 1: for
        // a count of three the names run BuyWeaponGun1 to BuyWeaponGun3.
        ui.BuyWeapon.GunModels = new GameObject[STATCONSTANTS.TOTAL_GUNS];
        for (int i = 0; i < STATCONSTANTS.TOTAL_GUNS; i++)
        {
            ui.BuyWeapon.GunModels[i] = Make("BuyWeaponGun" + (i + 1), buyObject, false);
        }
        // Reads ui.CashGem, which BuildCashGemPanel set above; if that call moved below this line,
        // ui.CashGem would still be null and this access would throw.
        ui.BuyWeapon.coinDialog = ui.CashGem.gameObject;
        return ui;
    }

    // Stages in a cycle of 15; the current one is clickable and opens the store.
    static LevelSelection BuildLevelSelect(GameObject root, TopBarScript bar)
    {
        GameObject selectObject = Make("LevelSelect", root, false);
        LevelSelection select = selectObject.AddComponent<LevelSelection>();
        select.topBar = bar;
        select.tweenTime = 0.5f;
        select.levels = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // Each stage sends onLevelButton to the LevelSelection object and carries a sprite.
            tk2dUIItem stage = Button("Stage" + (i + 1), selectObject, selectObject, "onLevelButton");
            stage.gameObject.AddComponent<tk2dSprite>();
            // Five columns 140 apart from x = -280 and rows 100 apart from y = 100, by integer
            // division: Stage8 (i = 7) lands at column 2, row 1, so (0, 0), and Stage15 (i = 14)
            // at (280, -100).
            stage.transform.localPosition = new Vector3(-280 + (i % 5) * 140, 100 - (i / 5) * 100, 0);
            select.levels[i] = stage.gameObject;
        }
        select.CurrentLevelAnimatedSprite = Make("CurrentStage", selectObject, false);
        bar.LevelSelect = selectObject;
        return select;
    }

    static NewStoreScript BuildStore(GameObject root, TopBarScript bar)
    {
        // The store root is hidden and tagged Constants.T_STORE; the upgrade sound is an
        // AudioSource on that same root.
        GameObject storeObject = Make("StoreScreen", root, false, Constants.T_STORE);
        NewStoreScript store = storeObject.AddComponent<NewStoreScript>();
        store.upgradeSound = storeObject.AddComponent<AudioSource>();
        store.topBar = bar;

        // Main panel: the guns, their lock, price and selection.
        GameObject main = Make("StoreMain", storeObject);
        store.panelMain = main;
        store.GunsModelParent = Make("Guns", main);
        store.GunsModelArray = new GameObject[STATCONSTANTS.TOTAL_GUNS];
        for (int i = 0; i < STATCONSTANTS.TOTAL_GUNS; i++)
        {
            // Only Gun1 starts active, and the title starts with the name at index 0 of gunNames,
            // so the shown model and the title agree at first.
            store.GunsModelArray[i] = Make("Gun" + (i + 1), store.GunsModelParent, i == 0);
        }
        store.txtGunTitle = Label("GunTitle", main, STATCONSTANTS.gunNames[0]);
        // GunLeft is the one store button made hidden; null target and method are passed only to
        // reach the active parameter, so the store hooks its click itself like the others.
        store.btnGunLeft = Button("GunLeft", main, null, null, false);
        store.btnGunRight = Button("GunRight", main);
        store.lockSprite = Label("Lock", main, "Locked").gameObject;
        store.selectedSprite = Label("Selected", main, "Selected").gameObject;
        store.GunBuyPanel = Make("GunBuyPanel", main, false);
        store.btnBuyGun = Button("BuyGun", store.GunBuyPanel);
        store.txtGunPrice = Label("GunPrice", store.GunBuyPanel);
        store.GunUpgradePanel = Make("GunUpgradePanel", main);
        store.btnSelect = Button("Select", store.GunUpgradePanel);
        store.btnGunUpgrade = Button("GunUpgrades", store.GunUpgradePanel);
        store.btnShipUpgrade = Button("ShipUpgrades", main);
        // Play and Home hang on the store root rather than on a panel, so they stay shown
        // whichever of the main, gun and ship panels is active.
        store.btnPlay = Button("StorePlay", storeObject);
        store.btnBack = Button("Home", storeObject);

        // Gun upgrades: capacity and damage with their prices, bars and fully-upgraded marks.
        GameObject gun = Make("GunUpgrade", storeObject, false);
        store.panelGunUpgrade = gun;
        store.btnUpgradeGunCapacity = Button("UpgradeCapacity", gun);
        store.txtGunCapacityCost = Label("CapacityCost", gun);
        store.gunCapacity = Label("Capacity", gun, "");
        store.gunCapacityBar = Make("CapacityBar", gun);
        store.fullyUpgradedCapacity = Label("CapacityMaxed", gun, "Fully upgraded", false).gameObject;
        store.btnUpgradeGunDamage = Button("UpgradeDamage", gun);
        store.txtGunDamageCost = Label("DamageCost", gun);
        store.gunDamageBar = Make("DamageBar", gun);
        store.fullyUpgradedDamage = Label("DamageMaxed", gun, "Fully upgraded", false).gameObject;
        store.gunUpgradeBarSprite = Make("GunUpgradeBar", gun);
        store.txtGunUpgradeCost = Label("GunUpgradeCost", gun);

        // Ship upgrades: health, shield and stability.
        GameObject ship = Make("ShipUpgrade", storeObject, false);
        store.panelShipUpgrade = ship;
        store.btnHealthUpgrade = Button("UpgradeHealth", ship);
        store.txtHealthUpgradeCost = Label("HealthCost", ship);
        store.txtHealthLvl = Label("HealthLevel", ship);
        store.btnShieldUpgrade = Button("UpgradeShield", ship);
        store.txtShieldUpgradeCost = Label("ShieldCost", ship);
        store.txtShieldLvl = Label("ShieldLevel", ship);
        store.btnUpgradeStability = Button("UpgradeStability", ship);
        store.txtShipStabilityCost = Label("StabilityCost", ship);
        store.shipStabilityBar = Make("StabilityBar", ship);
        store.fullyUpgradedStability = Label("StabilityMaxed", ship, "Fully upgraded", false).gameObject;

        GameObject warning = Make("EnergyWarning", storeObject, false);
        store.EnergyWarningDialog = warning;
        // The price in the text comes from Constants.REFILL_COST_GEM; the two buttons sit in the
        // warning but send their callbacks to the store root, where NewStoreScript is.
        Label("EnergyWarningText", warning, "Not enough energy. Refill for " + Constants.REFILL_COST_GEM + " gems?");
        Button("Refill", warning, storeObject, "EnergyWarningDialogYesButtonCallback");
        Button("NoRefill", warning, storeObject, "EnergyWarningDialogCancelButtonCallback");

        // The store tutorial: its dialogs go on by their Continue buttons.
        GameObject tutorialObject = Make("StoreTutorial", storeObject);
        // The tutorial object itself is active; Dialog hides each dialog and points each Continue
        // button at this object, where StoreTutorial is.
        StoreTutorial tutorial = tutorialObject.AddComponent<StoreTutorial>();
        tutorial.bg = Make("TutorialBg", tutorialObject, false);
        tutorial.welcomeDialog = Dialog(tutorialObject, "Welcome", "Welcome to the store. Upgrade here before each fight.", "OnWelcomeContinuePressed");
        tutorial.upgradeGunDialog = Dialog(tutorialObject, "UpgradeGunInfo", "Upgrade your gun to hit harder.", "OnUpgradeGunContinuePressed");
        // No handler is named, so this dialog gets no Continue button and its text names the
        // buttons to tap instead.
        tutorial.upgradeGunDetailsDialog = Dialog(tutorialObject, "UpgradeGunDetails", "Open GunUpgrades and tap UpgradeDamage.", null);
        tutorial.upgradeGunArrow = Make("UpgradeGunArrow", tutorialObject);
        tutorial.upgradeGunSuccessDialog = Dialog(tutorialObject, "UpgradeGunDone", "Your gun is stronger.", "OnGunUpgradeSuccessContinue");
        tutorial.upgradeShieldDetailDialog = Dialog(tutorialObject, "UpgradeShieldInfo", "The shield blocks bites. Open ShipUpgrades and tap UpgradeShield.", "OnUpgradeShieldContinuePressed");
        tutorial.upgradeShieldArrow = Make("UpgradeShieldArrow", tutorialObject, false);
        tutorial.upgradeShieldSuccessDialog = Dialog(tutorialObject, "UpgradeShieldDone", "Your shield lasts longer.", "OnShieldUpgradeSuccessContinue");
        tutorial.tutorialCompleteDialog = Dialog(tutorialObject, "StoreTutorialDone", "You are ready. Tap StorePlay to fight.", "OnCompleteTutorialContinue");
        // The tutorial gets the very same tk2dUIItem objects the store holds, so these assignments
        // need the store's buttons above to be built first; btnUpgradeGun is the damage upgrade
        // button.
        tutorial.btnBack = store.btnBack;
        tutorial.btnGunLeft = store.btnGunLeft;
        tutorial.btnGunRight = store.btnGunRight;
        tutorial.btnHealthUpgrade = store.btnHealthUpgrade;
        tutorial.btnShieldUpgrade = store.btnShieldUpgrade;
        tutorial.btnUpgradeGun = store.btnUpgradeGunDamage;
        tutorial.btnBuyGun = store.btnBuyGun;
        tutorial.btnSelectGun = store.btnSelect;
        tutorial.btnPlay = store.btnPlay;

        // The tryout offer: decides in its Awake, when the store first opens.
        GameObject tryoutObject = Make("WeaponTryout", storeObject);
        // The tryout's button has no target, so WeaponTryoutScript hooks its click; the offer sits
        // under the hidden store root.
        WeaponTryoutScript tryout = tryoutObject.AddComponent<WeaponTryoutScript>();
        Label("TryoutText", tryoutObject, "Try a locked gun for one level");
        tryout.btnOkay = Button("TryGun", tryoutObject);

        bar.Store = storeObject;
        bar.StoreMain = main;
        bar.StoreGunUpgrade = gun;
        bar.StoreShipUpgrade = ship;
        bar.PlayButton = store.btnPlay.gameObject;
        return store;
    }

    static void BuildCashGemPanel(GameObject root, TopBarScript bar, MenuUi ui)
    {
        // The panel is hidden, with its choice panel shown inside it and its packs panel hidden;
        // BuyGems and BuyCash sit in the choice panel but send to the panel root, where
        // InAppScreenHandler is.
        GameObject panel = Make("CashGemPanel", root, false);
        InAppScreenHandler handler = panel.AddComponent<InAppScreenHandler>();
        ui.CashGem = handler;
        handler.choicePanel = Make("CashGemChoice", panel);
        Button("BuyGems", handler.choicePanel, panel, "OnBuyCoinClicked");
        Button("BuyCash", handler.choicePanel, panel, "OnBuyCashClicked");
        handler.btnRemoveAds = Button("RemoveAds", handler.choicePanel);
        handler.packsPanel = Make("CashGemPacks", panel, false);
        handler.gemPacks = Make("GemPacks", handler.packsPanel);
        handler.cashPacks = Make("CashPacks", handler.packsPanel);
        // One button per entry of GEM_PACK_IDS, numbered from 1, each followed by a label reading
        // the amount at the same index of GEM_PACK_AMOUNTS, which must be at least as long as the
        // ids; the cash packs work the same way.
        handler.gemPackButtons = new tk2dUIItem[InAppHandler.GEM_PACK_IDS.Length];
        for (int i = 0; i < handler.gemPackButtons.Length; i++)
        {
            handler.gemPackButtons[i] = Button("GemPack" + (i + 1), handler.gemPacks);
            Label("GemPack" + (i + 1) + "Amount", handler.gemPacks, InAppHandler.GEM_PACK_AMOUNTS[i] + " gems");
        }
        handler.cashPackButtons = new tk2dUIItem[InAppHandler.CASH_PACK_IDS.Length];
        for (int i = 0; i < handler.cashPackButtons.Length; i++)
        {
            handler.cashPackButtons[i] = Button("CashPack" + (i + 1), handler.cashPacks);
            Label("CashPack" + (i + 1) + "Amount", handler.cashPacks, InAppHandler.CASH_PACK_AMOUNTS[i] + " cash");
        }
        // cashGemPanel and CashGemPanelMain both get the same panel root, while CashGemBuy and
        // CashGemPanelSub get its choice and packs panels.
        bar.cashGemPanel = panel;
        bar.CashGemPanelMain = panel;
        bar.CashGemBuy = handler.choicePanel;
        bar.CashGemPanelSub = handler.packsPanel;
        bar.inAppScreen = handler;
    }
}
