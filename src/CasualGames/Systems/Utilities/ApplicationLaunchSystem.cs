using UnityEngine;

namespace CasualGames.Systems.Utilities
{
	public static class ApplicationLaunchSystem
	{
		private const string PLAY_STORE_URL = "market://details?id=";
		private const string APP_STORE_URL = "itms-apps://itunes.apple.com/app/";
		private const string TWITTER_URL = "https://twitter.com/";

		/// <summary>
		/// Opens the store's page: target is the package name on Android, an "id…" string elsewhere.
		/// </summary>
		public static void StartReview(string target)
		{
			var url = Application.platform == RuntimePlatform.Android ? PLAY_STORE_URL : APP_STORE_URL;
			Application.OpenURL(url + target);
		}

		public static void StartTwitter()
		{
			Application.OpenURL(TWITTER_URL);
		}
	}
}
