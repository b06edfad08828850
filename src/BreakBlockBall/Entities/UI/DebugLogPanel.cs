/*
 * Shows debug log text in two Text children found at Initialize. UpdatePanel always replaces the
 * main log text, but it changes the additional text only when the given string is not empty.
 */
using UnityEngine;
using UnityEngine.UI;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// デバッグログパネルのUI
	/// </summary>
	public class DebugLogPanel : BaseUIEntity
	{
		#region MemberProperty
		private Text logMessageText = null;
		private Text addLogMessageText = null;
		#endregion

		#region ComponentProperties
		#endregion

		#region UnityMessage
		#endregion

		#region PublicFunction

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void Initialize()
		{
			this.logMessageText = EntitySystem.FindComponent<Text>(this, "LogMessageText");
			this.addLogMessageText = EntitySystem.FindComponent<Text>(this, "AddLogMessageText");
		}

		/// <summary>
		/// パネルの更新処理
		/// </summary>
		/// <param name="messages">ログテキスト</param>
		/// <param name="addMessages">追加ログテキスト</param>
		public void UpdatePanel(string messages, string addMessages)
		{
			this.logMessageText.text = messages;

			// An empty addMessages leaves the previous additional text on screen. A null value is
			// not equal to the empty string, so it is assigned.
			if ("" != addMessages)
			{
				this.addLogMessageText.text = addMessages;
			}
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
