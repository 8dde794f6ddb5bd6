// Stand-in for the Google Mobile Ads banner position (GoogleMobileAds.Api.AdPosition).
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}
}
