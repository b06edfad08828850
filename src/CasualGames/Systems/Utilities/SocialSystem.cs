using System;
using UnityEngine;

namespace CasualGames.Systems.Utilities
{
	public static class SocialSystem
	{
		private const string SHARE_URL = "https://twitter.com/intent/tweet";

		/// <summary>
		/// Opens a share of the text and url, both escaped.
		/// </summary>
		public static void Share(string text, string url)
		{
			Application.OpenURL(SHARE_URL + "?text=" + Uri.EscapeDataString(text) + "&url=" + Uri.EscapeDataString(url));
		}
	}
}
