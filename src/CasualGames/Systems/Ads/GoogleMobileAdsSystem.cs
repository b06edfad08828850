/*
 * Supplies the Google Mobile Ads app ID and ad unit IDs used by the ad entities, and initializes
 * the SDK at most once. Each public property returns its private constant.
 */
using GoogleMobileAds.Api;

namespace CasualGames.Systems.Ads
{
	public static class GoogleMobileAdsSystem
	{
		private const string TEST_APP_ID = "YOUR_ADMOB_APP_ID";
		private const string TEST_BANNER_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
		private const string TEST_INTERSTITIAL_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		private const string TEST_REWARD_VIDEO_AD_UNIT_ID = "YOUR_REWARD_VIDEO_AD_UNIT_ID";
		
		public static string APP_ID { get { return TEST_APP_ID; } }
		public static string BANNER_AD_UNIT_ID { get { return TEST_BANNER_AD_UNIT_ID; } }
		public static string INTERSTITIAL_AD_UNIT_ID { get { return TEST_INTERSTITIAL_AD_UNIT_ID; } }
		public static string REWARD_VIDEO_AD_UNIT_ID { get { return TEST_REWARD_VIDEO_AD_UNIT_ID; } }
		private static bool initialized;

		public static void Initialize(string appId)
		{
			// Only the first call's appId reaches MobileAds.Initialize; later calls do nothing,
			// whatever ID they pass.
			if (!initialized)
			{
				MobileAds.Initialize(appId);
				initialized = true;
			}
		}
	}
}
