// Stand-in for the Google Mobile Ads banner (GoogleMobileAds.Api.BannerView): logs; after LoadAd the ad loads on the
// next frame and raises AdLoaded; remembers whether it is shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public event System.EventHandler<System.EventArgs> AdLoaded;

		public string AdUnitId;
		public bool IsLoaded;
		public bool IsShowing;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Banner ad requested: " + AdUnitId);
			GameObject loader = new GameObject("BannerView loader");
			loader.hideFlags = HideFlags.HideAndDontSave;
			Object.DontDestroyOnLoad(loader);
			loader.AddComponent<BannerLoader>().banner = this;
		}

		public void Show()
		{
			Debug.Log("Banner ad shown");
			IsShowing = true;
		}

		public void Hide()
		{
			Debug.Log("Banner ad hidden");
			IsShowing = false;
		}

		internal void Loaded()
		{
			IsLoaded = true;
			Debug.Log("Banner ad loaded");
			if (AdLoaded != null)
			{
				AdLoaded(this, System.EventArgs.Empty);
			}
		}
	}

	// Completes a banner's load in the frame after its request, then goes away.
	public class BannerLoader : MonoBehaviour
	{
		public BannerView banner;

		void Update()
		{
			Destroy(gameObject);
			banner.Loaded();
		}
	}
}
