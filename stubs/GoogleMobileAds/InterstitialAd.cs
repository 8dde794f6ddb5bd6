// Stand-in for the Google Mobile Ads full-screen ad (GoogleMobileAds.Api.InterstitialAd): logs; loaded once LoadAd is called.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public string AdUnitId;
		public int TimesShown;

		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Interstitial ad requested: " + AdUnitId);
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Debug.Log("Interstitial ad shown");
			TimesShown++;
		}

		public void Destroy()
		{
			Debug.Log("Interstitial ad destroyed: " + AdUnitId);
			loaded = false;
		}
	}
}
