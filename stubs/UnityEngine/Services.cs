// Stand-in for the Unity Ads and Unity Analytics services (UnityEngine.Advertisements,
// UnityEngine.Analytics): nothing is sent anywhere. Each call prints a line; a shown ad waits until
// the host or a test ends it with a ShowResult.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private static ShowOptions shown;

		public static bool isShowing => shown != null;

		/// <summary>
		/// Any placement with an id is ready.
		/// </summary>
		public static bool IsReady(string placementId) => !string.IsNullOrEmpty(placementId);

		public static void Show(string placementId, ShowOptions showOptions)
		{
			StandIn.Print("Advertisement.Show " + placementId);
			shown = showOptions;
		}

		public static class Banner
		{
			public static void Show(string placementId) => StandIn.Print("Advertisement.Banner.Show " + placementId);
		}

		/// <summary>
		/// Stand-in only: the ad being shown ends with this result.
		/// </summary>
		public static void End(ShowResult result)
		{
			var options = shown;
			shown = null;
			StandIn.Print("Advertisement ended: " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class AnalyticsEvent
	{
		public static void GameStart() => Send("GameStart", null, null);

		public static void GameOver(string name, IDictionary<string, object> eventData) => Send("GameOver", name, eventData);

		public static void LevelStart(string name, IDictionary<string, object> eventData) => Send("LevelStart", name, eventData);

		public static void LevelComplete(string name, IDictionary<string, object> eventData) => Send("LevelComplete", name, eventData);

		public static void Custom(string customEventName, IDictionary<string, object> eventData = null) => Send("Custom", customEventName, eventData);

		private static void Send(string kind, string name, IDictionary<string, object> eventData)
		{
			var data = eventData == null ? string.Empty : " " + string.Join(" ", eventData.Select(item => item.Key + "=" + item.Value));
			StandIn.Print(("AnalyticsEvent." + kind + " " + name).TrimEnd() + data);
		}
	}
}
