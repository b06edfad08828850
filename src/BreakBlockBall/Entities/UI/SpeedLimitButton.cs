using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// スピードリミットボタンのUI
	/// </summary>
	public class SpeedLimitButton : BaseUIEntity
	{
		#region MemberProperty
		private TouchPanel touchPanel = null;
		private Text countText = null;
		private Text coinText = null;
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
			// An empty path looks up the TouchPanel on this object itself.
			this.touchPanel = EntitySystem.FindComponent<TouchPanel>(this, string.Empty);
			this.touchPanel.Initialize();

			this.countText = EntitySystem.FindComponent<Text>(this, "CoinAreaPanel/CountBadge/CountText");
			this.coinText = EntitySystem.FindComponent<Text>(this, "CoinAreaPanel/CoinText");
		}

		/// <summary>
		/// リスナーの追加
		/// </summary>
		/// <param name="caller">コール元</param>
		public void AddListener(UnityAction<TouchPanel> caller)
		{
			this.touchPanel.AddListener(caller);
		}

		/// <summary>
		/// ボタンの更新
		/// </summary>
		public void UpdateButton(bool enabled, float enhanceSpeedLimit, long requiredCoins)
		{
			// The TouchPanel is disabled with this script component, so a disabled button takes no tap.
			this.enabled = enabled;
			this.touchPanel.enabled = enabled;
			this.UpdateCountText(enhanceSpeedLimit);
			this.UpdateCoinsText(requiredCoins);
		}
		 
		#endregion

		#region PrivateFunction

		/// <summary>
		/// エンハンススピード制限のカウントテキスト更新
		/// </summary>
		/// <param name="enhanceSpeedLimit">エンハンススピード制限</param>
		private void UpdateCountText(float enhanceSpeedLimit)
		{
			// The cast drops the fraction, so 2.9 shows as "+2".
			this.countText.text = "+" + (int)enhanceSpeedLimit;
		}

		/// <summary>
		/// 必要なコインのテキスト更新
		/// </summary>
		/// <param name="requiredCoins">必要なコイン</param>
		private void UpdateCoinsText(long requiredCoins)
		{
			// Required coins are shown with a "$" prefix, for example "$500".
			this.coinText.text = "$" + requiredCoins.ToString();
		}

		#endregion

	}

}
