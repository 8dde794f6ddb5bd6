/*
 * Static ad helpers built on Unity and the Google Mobile Ads API, holding ad network keys,
 * placement tags and shared ad state in static fields. RequestAdmobBanner creates and loads a
 * bottom banner, which ShowAdmobBanner and HideAdmobBanner then toggle. ShowAdmobInterstitial
 * shows the stored interstitial when it is ready and otherwise starts a fresh load through
 * RequestAdMobInterstitial. ShowPHContent forwards a placement tag to an UpsightAdmanager found in
 * the scene. Most entry points do nothing once PreferenceManager.AdsRemoved is true, and the
 * instance Handle methods match AdMob event signatures and mostly log.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager
{
	// TAPJOY KEYS

	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    public const string FB_LIKE = "https://www.facebook.com";


    // CHARTBOOST KEYS

    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";


    // HEYZAP KEYS

    public const string HeyzapSDK_PublisherID = "YOUR_HEYZAP_PUBLISHER_ID";


    // GOOGLE KEYS

    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";


	// PLAYHAVEN KEYS

	public const string PH_GAMELAUNCH="game_launch";
	/// <summary>
	/// These tag strings are the values meant for ShowPHContent, which passes them unchanged to
	/// SendContentRequest.
	/// </summary>
	public const string PH_GAMERESUME="game_resume";
	public const string PH_LEVELCOMPLETE="level_complete";
	public const string PH_STOREOPEN="store_open";
	public const string PH_MAINMENU="main_menu";
	public const string PH_MOPUPADS="mopub_ads";

	/// <summary>
	/// ////////////PLATFORM NUMBER/////////////////
	/// </summary>
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	/// <summary>
	/// PLATFORM is a const, so the platform choice is fixed at compile time; it currently equals
	/// P_ANDROID (0).
	/// </summary>
	public const int PLATFORM = P_ANDROID;


	/// <summary>
	/// //////////AMAZON KEYS////////////////
	/// </summary>
	// MoPub KEYS
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";


	
	public static bool isRateUsShowing;
	public static bool TAPJOY_INIT;
	/// <summary>
	/// Stays null until RequestAdmobBanner runs, and ShowAdmobBanner and HideAdmobBanner skip their
	/// call while it is null.
	/// </summary>
	public static BannerView bannerView;
	/// <summary>
	/// RequestAdMobInterstitial destroys the previous instance before assigning a new one, so this
	/// field holds at most one live interstitial.
	/// </summary>
	public static InterstitialAd interstitial;
	public static bool isBannerLoaded;
	public static bool areAdsInitialized = false;
	public static bool isExitPressed = false;
    public static bool showInterstatialWhenLoaded = false;
	public static bool Islaunched = false;

//BANNER	



    public static void RequestAdmobBanner()
    {
      
        // Unlike the other entry points, this does not consult PreferenceManager.AdsRemoved; that
        // flag is checked only when the banner is shown or hidden.
        bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
            .Build();
        // Loading is asynchronous, and HandleAdLoaded shows the banner once the loaded event
        // arrives.
        bannerView.LoadAd(request);
    }

    public static void ShowAdmobBanner()
    {
        // When ads are removed, both show and hide do nothing.
        if (!PreferenceManager.AdsRemoved)
        {
            Debug.Log("BannerShow");
            if (bannerView != null)
            {
                bannerView.Show();
            }
        }
    }

    public static void HideAdmobBanner()
    {
        if (!PreferenceManager.AdsRemoved)
        {

            Debug.Log("HideBanner");
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }
    }

//INSTERSTIAL
    public static void RequestAdMobInterstitial()
    {
        if (!PreferenceManager.AdsRemoved)
        {
            // Destroying the old ad first releases it before the field is overwritten by the new
            // request.
            if (interstitial != null)
                interstitial.Destroy();
            interstitial = new InterstitialAd(AdMob_AllInterstitial);
            AdRequest request = new AdRequest.Builder()
               .Build();
            interstitial.LoadAd(request);

            Debug.Log("RequestAdMobInterstitial");

        }
    }

    public static void ShowAdmobInterstitial()
    {
        if (!PreferenceManager.AdsRemoved)
        {
          

            // A call that finds no ready ad shows nothing and only starts a load. For example, a
            // first call at launch requests an ad, and a later call made after loading finishes
            // shows it.
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
                Debug.Log("ShowAdmonInterstitial");
            }
            else
            {
                RequestAdMobInterstitial();
            }
        }
    }

    public static void cacheChartBoost()
    {
    }

    public static void showChartBoost()
    {
    }

    public static void ShowPHContent(string tag)
    {
        if (!PreferenceManager.AdsRemoved)
        {
            
            // Each call repeats the scene lookup done by the upSightAdmanager getter.
            upSightAdmanager.SendContentRequest(tag);
        }
    }


   public static void LoadMopubInterstitial()
    {
        if (!PreferenceManager.AdsRemoved)
        {
            try
            {
            }
            catch
            {
            }
        }
    }
   public static void ShowMopubInterstitial()
   {
       if (!PreferenceManager.AdsRemoved)
       {
           try
           {
           }
           catch
           {
           }
       }
   }
    



	/// <summary>
	/// Searches the scene by tag on every access. It needs an object tagged UpsightManager that
	/// carries an UpsightAdmanager component, because GetComponent is called on whatever
	/// FindGameObjectWithTag returns.
	/// </summary>
	public static UpsightAdmanager upSightAdmanager{
		get{
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}

    #region AdMob Banner CallBacks

    /// <summary>
    /// Shows the banner as soon as it loads, still subject to the AdsRemoved check inside
    /// ShowAdmobBanner.
    /// </summary>
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received.");
        ShowAdmobBanner();
    }

    /// <summary>
    /// Only logs the failure message and makes no retry.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        Debug.Log("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }
    #endregion

    #region AdMob Interstatial CallBacks

    /// <summary>
    /// Only logs, and showing is left to ShowAdmobInterstitial with its IsLoaded check.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialLoaded event received.");

    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialClosing event received");
    }

    /// <summary>
    /// Only logs; no replacement ad is requested here.
    /// </summary>
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
