/*
 * Chooses the AdMob app ID and ad unit IDs for the running platform and initializes the Google
 * Mobile Ads SDK once. Each ID property returns its RELEASE constant on Android or iPhone players
 * and its TEST constant on every other platform, such as the editor. Initialize takes the app ID
 * from its caller, and a static flag makes repeated calls do nothing.
 */
using UnityEngine;

namespace BreakBlockBall.Systems.Ads
{
	/// <summary>
	/// GoogleMobileAdのシステム
	/// </summary>
	public static class GoogleMobileAdsSystem
	{
		#region MemberProperty
		// ADMOBのアプリID
		private const string TEST_APP_ID = "ca-app-pub-3940256099942544~3347511713";

		// ADMOBのバナー用ユニットID
		private const string TEST_BANNER_AD_UNIT_ID = "ca-app-pub-3940256099942544/6300978111";

		// ADMOBのインタースティシャル用ユニットID
		private const string TEST_INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-3940256099942544/1033173712";

		// ADMOBのリワード用ユニットID
		private const string TEST_REWARD_VIDEO_AD_UNIT_ID = "ca-app-pub-3940256099942544/5224354917";

		// ADMOBのアプリID
		private const string RELEASE_APP_ID = "YOUR_ADMOB_APP_ID";

		// ADMOBのバナー用ユニットID
		private const string RELEASE_BANNER_AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

		// ADMOBのインタースティシャル用ユニットID
		private const string RELEASE_INTERSTITIAL_AD_UNIT_ID = "ca-app-pub-3940256099942544/1033173712";

		// ADMOBのリワード用ユニットID
		private const string RELEASE_REWARD_VIDEO_AD_UNIT_ID = "ca-app-pub-3940256099942544/5224354917";

		/// <summary>
		/// Set only after MobileAds.Initialize returns, so if that call throws, a later Initialize
		/// tries again.
		/// </summary>
		private static bool initialized = false;

		public static string APP_ID
		{
			get
			{
				// On an Android device this returns RELEASE_APP_ID. In the Unity editor the
				// platform matches neither case, so TEST_APP_ID is returned.
				return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? RELEASE_APP_ID : TEST_APP_ID;
			}
		}

		public static  string BANNER_AD_UNIT_ID
		{
			get
			{
				return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? RELEASE_BANNER_AD_UNIT_ID : TEST_BANNER_AD_UNIT_ID;
			}
		}

		public static  string INTERSTITIAL_AD_UNIT_ID
		{
			get
			{
				return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? RELEASE_INTERSTITIAL_AD_UNIT_ID : TEST_INTERSTITIAL_AD_UNIT_ID;
			}
		}

		public static  string REWARD_VIDEO_AD_UNIT_ID
		{
			get
			{
				return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? RELEASE_REWARD_VIDEO_AD_UNIT_ID : TEST_REWARD_VIDEO_AD_UNIT_ID;
			}
		}

		#endregion

		#region PublicFunction
		/// <summary>
		/// ADMOBの初期化
		/// </summary>
		/// <param name="appId"></param>
		public static void Initialize(string appId)
		{
			// A second call is ignored even if it passes a different appId, so the first ID passed
			// stays in effect.
			if (initialized == false)
			{
				GoogleMobileAds.Api.MobileAds.Initialize(appId);
				initialized = true;
			}
		}
		#endregion
	}
}
