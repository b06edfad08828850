using UnityEngine;
using UnityEngine.UI;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// ヘッダーパネルのUI
	/// </summary>
	public class HeaderPanel : BaseUIEntity
	{
		#region MemberProperty
		private Text speedIntegerText = null;
		private Text speedDecimalText = null;
		private Text speedLimitText = null;
		private Text coinsText = null;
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
			this.speedIntegerText = EntitySystem.FindComponent<Text>(this, "SpeedIntegerText");
			this.speedDecimalText = EntitySystem.FindComponent<Text>(this, "SpeedDecimalText");
			this.speedLimitText = EntitySystem.FindComponent<Text>(this, "SpeedLimitText");
			this.coinsText = EntitySystem.FindComponent<Text>(this, "CoinsText");
		}

		/// <summary>
		/// パネルの更新処理
		/// </summary>
		/// <param name="displaySpeed">ディスプレイスピード</param>
		/// <param name="displaySpeedLimit">ディスプレイスピードリミット</param>
		/// <param name="totalCoins">コインの合計</param>
		public void UpdatePanel(float displaySpeed, float displaySpeedLimit, long totalCoins)
		{
			this.UpdateSpeedText(displaySpeed);
			this.UpdateMaxSpeedText(displaySpeedLimit);
			this.UpdateCoinsText(totalCoins);
		}

		/// <summary>
		/// スピードの小数を更新
		/// </summary>
		/// <param name="displaySpeed">ディスプレイスピード</param>
		public void UpdateSpeedDecimal(float displaySpeed)
		{
			// The fraction is taken as two digits with zero padding: 12.05 gives 5 and shows
			// "05", and 12.345 gives 34.
			int speedDecimal = Mathf.Abs((int)((displaySpeed % 1) * 100));
			this.speedDecimalText.text = speedDecimal.ToString("00");
		}

		#endregion

		#region PrivateFunction

		/// <summary>
		/// スピードのテキスト更新
		/// </summary>
		/// <param name="displaySpeed">ディスプレイスピード</param>
		private void UpdateSpeedText(float displaySpeed)
		{
			// The integer part truncates toward zero; Abs keeps the decimal part positive for
			// negative speeds.
			int speedInteger = (int)displaySpeed;
			int speedDecimal = Mathf.Abs((int)((displaySpeed % 1) * 100));
			this.speedIntegerText.text = speedInteger.ToString();
			this.speedDecimalText.text = speedDecimal.ToString("00");
		}

		/// <summary>
		/// 表示リミットスピードのテキスト更新
		/// </summary>
		/// <param name="displaySpeedLimit">ディスプレイスピードリミット</param>
		private void UpdateMaxSpeedText(float displaySpeedLimit)
		{
			// The limit is shown with two decimals, so 120.5 becomes "[ LIMIT: 120.50 km/h ]".
			this.speedLimitText.text = "[ LIMIT: " + displaySpeedLimit.ToString("F2") + " km/h ]";
		}

		/// <summary>
		/// コインのテキスト更新
		/// </summary>
		private void UpdateCoinsText(long totalCoins)
		{
			this.coinsText.text = totalCoins.ToString();
		}

		#endregion

	}

}
