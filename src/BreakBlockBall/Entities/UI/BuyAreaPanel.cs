/*
 * Manages the speed-limit purchase area, which holds a button and a front panel under
 * EnhancePanel1. Initialize finds and initializes both. AddListener forwards tap handlers to the
 * button. UpdateButton shows the front panel when the purchase is not enabled and hides it when it
 * is, then refreshes the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// スタートパネルのバイエリアパネルのUI
	/// </summary>
	public class BuyAreaPanel : BaseUIEntity
	{
		#region MemberProperty
		private SpeedLimitFrontPanel speedLimitFrontPanel = null;
		private SpeedLimitButton speedLimitButton = null;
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
			this.speedLimitFrontPanel = EntitySystem.FindComponent<SpeedLimitFrontPanel>(this, "EnhancePanel1/SpeedLimitFrontPanel");
			this.speedLimitFrontPanel.Initialize();

			this.speedLimitButton = EntitySystem.FindComponent<SpeedLimitButton>(this, "EnhancePanel1/SpeedLimitButton");
			this.speedLimitButton.Initialize();
		}

		/// <summary>
		/// リスナーの追加
		/// </summary>
		/// <param name="caller">コール元</param>
		public void AddListener(UnityAction<TouchPanel> caller)
		{
			this.speedLimitButton.AddListener(caller);
		}

		/// <summary>
		/// ボタンの更新
		/// </summary>
		/// <param name="enabled"></param>
		/// <param name="enhanceSpeedLimit"></param>
		/// <param name="requiredCoins"></param>
		public void UpdateButton(bool enabled, float enhanceSpeedLimit, long requiredCoins)
		{
			// An enabled purchase hides the front panel; a disabled one shows the panel over the
			// button.
			if (enabled){
				this.speedLimitFrontPanel.Hide();
			}
			else{
				this.speedLimitFrontPanel.Show();
			}

			// The button gets the same enabled flag, along with the boost amount and coin cost it
			// displays.
			this.speedLimitButton.UpdateButton(enabled, enhanceSpeedLimit, requiredCoins);
		}
		 
		#endregion

		#region PrivateFunction
		#endregion

	}

}
