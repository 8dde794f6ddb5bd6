// Stand-in for the Google Mobile Ads load-failure event arguments (GoogleMobileAds.Api.AdFailedToLoadEventArgs).
namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : System.EventArgs
	{
		public string Message;
	}
}
