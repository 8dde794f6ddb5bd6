// Stand-in for the Google Mobile Ads banner size (GoogleMobileAds.Api.AdSize).
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public int Width;
		public int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}
}
