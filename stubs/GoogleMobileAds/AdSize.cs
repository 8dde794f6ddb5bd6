// Stand-in for the Google Mobile Ads banner size (GoogleMobileAds.Api.AdSize).
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}
}
