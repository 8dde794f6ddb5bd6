/*
 * Main menu scene controller: on start it marks the scene, shows ads and tries Google Play sign-in
 * through Unity's Social API. Buttons open level select, the store, leaderboards and achievements.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public GameObject StorePrefab;
    public GameObject SigIn_Btn;

    public GameObject LevelSelectScreen;

	// Use this for initialization
	void Start () 
    {
        Constants.Current_Scene = Constants.Android_Scene.MENU;
		AdManager.ShowPHContent("main_menu");
        AdManager.ShowAdmobBanner();
        // Sign-in is always tried once here; when an earlier login was recorded, a second attempt
        // is made with OnAuthCB as its callback.
        OnLoginPressed();
        if (PreferenceManager.HasLogIn)
        {
            Social.localUser.Authenticate(OnAuthCB);
        }
        // An interstitial is shown only when returning to the menu is flagged.
        if (Constants.backToMainMenu)
        {
            AdManager.ShowAdmobInterstitial();
        }
	}


    // Update is called once per frame
	void Update () {
	
	}

    public void OnPlayButtonPressed()
    {
        // Read by LevelSelection to know it was opened from this menu.
        Constants.LevelSwitchFromMenu = true;
        LevelSelectScreen.gameObject.SetActive(true);
    }
    public void OnStoreButtonPressed()
    {
        Constants.StoreFromMenu = true;
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        StorePrefab.SetActive(true);
    }
    public void OnLoginPressed()
    {
        // The callback runs once authentication answers; on success it records the login, loads
        // achievements and hides the sign-in button, while a failure only logs and the button
        // stays visible.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Debug.Log("Log In successfull with google play games");
                PreferenceManager.HasLogIn = true;

                Social.LoadAchievements(OnLoadAC);
                SigIn_Btn.SetActive(false);
            }
            else
            {
                Debug.Log("Failed to sign in with Google Play Games.");
            }
        });
    }
    public void OnLeaderBoardPressed()
    {
        PlayServicesManager.ShowLeaderboard();
    }
    public void OnAchievementsPressed()
    {
        PlayServicesManager.ShowAchievement();
    }
    private void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        if (result)
        {
            PreferenceManager.HasLogIn = true;
            Social.LoadAchievements(OnLoadAC);
            SigIn_Btn.SetActive(false);
        }
    }

    public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }

    /// <summary>
    /// Marks the menu as the current scene again whenever this object is re-enabled.
    /// </summary>
    void OnEnable() { Constants.Current_Scene = Constants.Android_Scene.MENU; }

}
