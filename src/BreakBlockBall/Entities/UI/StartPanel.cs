/*
 * Builds the start screen from a play-start area and a buy area, both found by name and
 * initialized in Initialize. It forwards start-tap and buy-tap listeners to the matching child.
 * Show and Hide pass down to both children, so the start text's blink coroutine starts and stops
 * with the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// スタートパネルのUI
	/// </summary>
	public class StartPanel : BaseUIEntity
	{
		#region MemberProperty
		private PlayStartAreaPanel playStartAreaPanel = null;
		private BuyAreaPanel buyAreaPanel = null;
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
			this.playStartAreaPanel = EntitySystem.FindComponent<PlayStartAreaPanel>(this, "PlayStartAreaPanel");
			this.playStartAreaPanel.Initialize();

			this.buyAreaPanel = EntitySystem.FindComponent<BuyAreaPanel>(this, "BuyAreaPanel");
			this.buyAreaPanel.Initialize();
		}

		/// <summary>
		/// リスナーの追加
		/// </summary>
		/// <param name="caller"></param>
		public void AddStartTouchListener(UnityAction<TouchPanel> caller)
		{
			this.playStartAreaPanel.AddListener(caller);
		}

		/// <summary>
		/// リスナーの追加
		/// </summary>
		/// <param name="caller"></param>
		public void AddBuyButtonTouchListener(UnityAction<TouchPanel> caller)
		{
			this.buyAreaPanel.AddListener(caller);
		}

		/// <summary>
		/// This panel is activated before its children are shown, because PlayStartAreaPanel starts
		/// a coroutine in Show and Unity needs an active object for that.
		/// </summary>
		public override void Show()
		{
			this.gameObject.SetActive(true);
			this.playStartAreaPanel.Show();
			this.buyAreaPanel.Show();
		}

		/// <summary>
		/// The children are hidden first, so PlayStartAreaPanel stops its blink coroutine before
		/// this panel is deactivated.
		/// </summary>
		public override void Hide()
		{
			this.playStartAreaPanel.Hide();
			this.buyAreaPanel.Hide();
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// パネルの更新
		/// </summary>
		public void UpdatePanel(bool enabled, float enhanceSpeedLimit, long requiredCoins)
		{
			// Only the buy area depends on the purchase state. The flag, boost amount and cost
			// pass through unchanged.
			this.buyAreaPanel.UpdateButton(enabled, enhanceSpeedLimit, requiredCoins);
		}

		#endregion

		#region PrivateFunction

		#endregion

	}

}
