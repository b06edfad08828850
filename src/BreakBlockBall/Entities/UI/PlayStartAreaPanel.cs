/*
 * Shows the play-start area. A touch panel takes the tap, and a coroutine blinks StartText by
 * driving its alpha. Show and Hide activate or deactivate the object and restart or stop that
 * coroutine. A single stored coroutine handle keeps blink loops from stacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// スタートエリアパネルのUI
	/// </summary>
	public class PlayStartAreaPanel : BaseUIEntity
	{
		#region MemberProperty
		/// <summary>
		/// Rate at which the sine phase advances per second. At 1.0, one full fade out and in of
		/// the absolute sine takes about 3.14 seconds.
		/// </summary>
		private const float TEXT_ANGULAR_FREQUENCY = 1.0f;  // 点滅角周波数
		private Text startText = null;
		private TouchPanel touchPanel = null;
		private Coroutine blinkTextCoroutine = null;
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
			this.touchPanel = EntitySystem.FindComponent<TouchPanel>(this, string.Empty);
			this.touchPanel.Initialize();

			this.startText = EntitySystem.FindComponent<Text>(this, "StartText");
			// Blinking starts at initialization as well as on Show, which restarts it.
			this.StartBlinkText();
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
		/// 表示
		/// </summary>
		public override void Show()
		{
			this.gameObject.SetActive(true);
			this.StartBlinkText();
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public override void Hide()
		{
			this.StopBlinkText();
			this.gameObject.SetActive(false);
		}

		#endregion

		#region PrivateFunction
		/// <summary>
		/// ブリークテキスト
		/// </summary>
		private IEnumerator BlinkText()
		{
			float blinkTime = 0;
			while (true)
			{
				// The phase grows with frame time, so the blink speed follows elapsed time rather
				// than the frame count.
				blinkTime += TEXT_ANGULAR_FREQUENCY * Time.deltaTime;
				Color color = this.startText.color;
				// The absolute value of the sine keeps alpha between 0 and 1. For example, alpha
				// is 1 at a phase of about 1.57 and falls back to 0 at about 3.14.
				color.a = Mathf.Abs(Mathf.Sin(blinkTime));
				this.startText.color = color;

				// Waits about one frame's duration before the next step, and keeps looping until
				// the coroutine is stopped.
				yield return new WaitForSeconds(Time.deltaTime);
			}
		}

		/// <summary>
		/// ブリークテキスト開始
		/// </summary>
		private void StartBlinkText()
		{
			// Stopping any earlier coroutine first means that Show called after Initialize still
			// runs only one blink loop.
			if (this.blinkTextCoroutine != null) { this.StopBlinkText(); }
			this.blinkTextCoroutine = StartCoroutine(this.BlinkText());
		}

		/// <summary>
		/// ブリークテキスト停止
		/// </summary>
		private void StopBlinkText()
		{
			// The handle is kept after stopping, so a later StartBlinkText stops it again before
			// starting a new loop.
			StopCoroutine(this.blinkTextCoroutine);
		}
		#endregion

	}

}
