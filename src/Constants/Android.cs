/*
 * Groups string constants under the Android class so other code can refer to them by name instead
 * of repeating literals.
 */
namespace Constants
{
	public class Android
	{
		public const string SIGNATURE = "signature";
		public const string TOKEN = "purchaseToken";
		public const string JSON = "json";
		public const string PUBLIC_KEY = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		public const string ADS_FULL_SCREEN = "YOUR_FULL_SCREEN_AD_UNIT_ID";
		public const string ADS_BANNER = "YOUR_BANNER_AD_UNIT_ID";
	}
}
