/*
 * A persistent object that turns on Google Play Games and shows launch ad content. It also
 * requests an AdMob banner and an interstitial, then loads the Menus scene 0.1 s later. The banner
 * is shown only when its load event fires. After that, the object handles app resume, showing
 * resume content and opening the pause panel during gameplay. It also handles the Escape or Space
 * back key, whose action depends on the shared Constants.Current_Scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using GooglePlayGames;
using System;

public class GameState : MonoBehaviour {
	/// <summary>
	/// Seconds since startup before which OnApplicationPause ignores every pause event.
	/// </summary>
	private const float INIT_TIME = 25f;
    /// <summary>
    /// doneInit swallows the first pause event after INIT_TIME. shownOnce then flips on each
    /// unpause, so resume handling runs on every other resume.
    /// </summary>
    private bool doneInit, shownOnce;
  
    GameObject Pause;
    HudScript hud; 
	
	/// <summary>
	/// Set by the first back press in the menu, so that press shows the interstitial and the next
	/// one quits.
	/// </summary>
	bool admobInterstitialShown;

	void Awake () {
		Debug.Log ("Awake");
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();		
		
		AdManager.ShowPHContent("game_launch");
		// Keeps this object alive through the scene load below, so the back key and pause handling
		// keep working in later scenes.
		DontDestroyOnLoad (gameObject);			          
		Invoke ("loadGameplayScene", 0.1f);
		
		//admob
		AdManager.RequestAdmobBanner();
		AdManager.RequestAdMobInterstitial();
		
	   
	}	
	
	/// <summary>
	/// Coroutine that waits 3 s, then signs in only if the user is not already signed in. On
	/// success it records the login and loads achievements.
	/// </summary>
	IEnumerator LoginPlayServices() {
        // wait for Startup initializations to complete
        yield return new WaitForSeconds(3.0f);

        if (!Social.localUser.authenticated) 
		{
            Social.localUser.Authenticate((bool success) => 
			{
                if (success) {
                    //authenticated
                    Debug.Log("Log In successfull with google play games");
                    PreferenceManager.HasLogIn = true;
                    Social.LoadAchievements(OnLoadAC);
                }else {
                    Debug.Log("Failed to sign in with Google Play Games.");
                }
            });
        }
    }
    public void OnLoadAC(IAchievement[] achievements) {
		Debug.Log ("GPGUI: Loaded Achievements: " + achievements.Length);
	}
	
	void OnEnable()
	{
		// The banner is shown from its load event, so it only appears once an ad has actually
		// loaded.
		AdManager.bannerView.AdLoaded += new System.EventHandler<System.EventArgs> (onAdLoaded);
	}
	void OnDisable()
	{
		AdManager.bannerView.AdLoaded -= new System.EventHandler<System.EventArgs> (onAdLoaded);
	}
	
	void onAdLoaded(object sender, System.EventArgs args)
	{
		print ("HandleAdLoaded event received.");
		AdManager.ShowAdmobBanner();
	}
	void loadGameplayScene()
	{
		Application.LoadLevel("Menus");
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
        // Example: a pause at 10 s is ignored, and the first event after 25 s only sets doneInit.
        if (Time.realtimeSinceStartup < INIT_TIME)
        return;

        if (!doneInit)
        {
            doneInit = true;
        }
        else if (!pauseStatus)
        {
            if (!shownOnce)
            {
                shownOnce = true;
                AdManager.ShowPHContent("game_resume");
                //We are in gameplay and we opened from pause
                if (Constants.Current_Scene == Constants.Android_Scene.GAMEPLAY)
                {
                    hud = Constants.getHud();
                    Pause = hud.pausePanel;
                    if (Pause != null)
                    {
                        hud.onBackPause();
                        Pause.SetActive(true);
                        Debug.Log("PauseName" + Pause.name);
                    }
                    else
                    {
                        Debug.Log("No Pause");
                    }
                }
            }
            else
            {
                shownOnce = false;
            }
        }
	}
	void Update()
	{
		// Escape and Space both act as the back key. Presses are ignored while the player is
		// moving or a scene is loading.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Space))
		{
			if(Constants.isPlayerMoving)
			{
				return;
			}
			if (Constants.Current_Scene == Constants.Android_Scene.LOADING) 
			{
				return;	
			}
			switch(Constants.Current_Scene)
			{
				case Constants.Android_Scene.SPLASH:
				break;
				case Constants.Android_Scene.MENU:
				//onExitAppAction
				if(!admobInterstitialShown)
				{
					admobInterstitialShown = true;
					AdManager.ShowAdmobInterstitial();
				}
				else
				Application.Quit();
				break;
				
				//onBackStore
				case Constants.Android_Scene.STORE:
				// Back from the store is ignored until the store tutorial has been shown. After
				// that it returns to the menu or the HUD, depending on where the store was opened
				// from.
				if(PreferenceManager.getStoreTutorialShown())
				{	
					if(Constants.StoreFromMenu)
					{
						Constants.Current_Scene = Constants.Android_Scene.MENU;
						Constants.getStore().gameObject.SetActive(false);
					}
					else
					{				
						Constants.getHud().onStoreClosed();
						Constants.getStore().gameObject.SetActive(false);
					}
				}
				break;
				case Constants.Android_Scene.LOADING:
				break;
				case Constants.Android_Scene.GAMEPLAY:
					if(!Methods.isPaused())
					{
						Methods.pauseGame();
						Constants.getHud().onBackPause();
					}
				break;
				// Leaving the fail or complete screen clears the hit flag and the shared
				// constants, resumes time, and reloads the menu.
				case Constants.Android_Scene.LEVELFAILCOMPLETE:
					Constants.isGotHit = false;
					Constants.reset();			
					Methods.resumeGame();					
					Constants.Current_Scene = Constants.Android_Scene.MENU;	
					Application.LoadLevel("Menus");
					
				break;
				// Any other scene goes back to the menu.
				default:
				Application.LoadLevel("Menus");
				break;
			}
		}		
	}
	

}
