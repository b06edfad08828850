/*
 * Drives the result screen shown when play ends. Initialize finds five touch buttons and two text
 * fields by path under ResultPanel and UserPanel, and initializes each button. Callers attach tap
 * handlers through the per-button listener methods and write results through UpdatePanel, which
 * shows the maximum speed as a whole number and the coin count. Initialize must run first, because
 * every other method uses the fields it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// 終了パネルのUI
	/// </summary>
	public class FinishPanel : BaseUIEntity
	{
		#region MemberProperty
		private TouchPanel replayButton = null;
		private TouchPanel rewardsButton = null;
		private TouchPanel reviewButton = null;
		private TouchPanel shareButton = null;
		private TouchPanel likeButton = null;
		private Text speedIntegerText = null;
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
			this.replayButton = EntitySystem.FindComponent<TouchPanel>(this, "ResultPanel/ReplayButton");
			this.replayButton.Initialize();

			this.rewardsButton = EntitySystem.FindComponent<TouchPanel>(this, "ResultPanel/RewardsButton");
			this.rewardsButton.Initialize();

			this.reviewButton = EntitySystem.FindComponent<TouchPanel>(this, "UserPanel/ReviewButton");
			this.reviewButton.Initialize();

			this.shareButton = EntitySystem.FindComponent<TouchPanel>(this, "UserPanel/ShareButton");
			this.shareButton.Initialize();

			this.likeButton = EntitySystem.FindComponent<TouchPanel>(this, "UserPanel/LikeButton");
			this.likeButton.Initialize();

			// The two texts are only looked up; unlike the buttons, they get no Initialize call.
			this.speedIntegerText = EntitySystem.FindComponent<Text>(this, "ResultPanel/SpeedInfoPanel/SpeedIntegerText");
			this.coinsText = EntitySystem.FindComponent<Text>(this, "ResultPanel/CoinsInfoPanel/CoinsText");
		}

		/// <summary>
		/// Each listener method forwards to one button's TouchPanel, so handlers are attached to
		/// one button at a time.
		/// </summary>
		public void AddReplayButtonTouchListener(UnityAction<TouchPanel> caller)
		{
			this.replayButton.AddListener(caller);
		}
		public void AddRewardsButtonTouchListener(UnityAction<TouchPanel> caller)
		{
			this.rewardsButton.AddListener(caller);
		}

		public void AddReviewButtonTouchListener(UnityAction<TouchPanel> caller)
		{
			this.reviewButton.AddListener(caller);
		}

		public void AddShareButtonTouchListener(UnityAction<TouchPanel> caller)
		{
			this.shareButton.AddListener(caller);
		}

		public void AddLikeButtonTouchListener(UnityAction<TouchPanel> caller)
		{
			this.likeButton.AddListener(caller);
		}

		/// <summary>
		/// パネルの更新
		/// </summary>
		public void UpdatePanel(float displayMaxSpeed, long coins)
		{
			// Speed and coins are always written together.
			this.UpdateSpeedText(displayMaxSpeed);
			this.UpdateCoinsText(coins);
		}

		#endregion

		#region PrivateFunction

		/// <summary>
		/// スピードのテキスト更新
		/// </summary>
		private void UpdateSpeedText(float displayMaxSpeed)
		{
			// The cast truncates toward zero, so 123.9 shows as 123 and no decimal part is
			// displayed.
			int speedInteger = (int)displayMaxSpeed;
			this.speedIntegerText.text = speedInteger.ToString();
		}

		/// <summary>
		/// コインのテキスト更新
		/// </summary>
		private void UpdateCoinsText(long coins)
		{
			// Coins appear as a plain number, with no plus sign or prefix.
			this.coinsText.text = coins.ToString();
		}

		#endregion

	}

}
