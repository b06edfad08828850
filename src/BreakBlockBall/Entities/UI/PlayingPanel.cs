/*
 * Updates the in-play display and spawns floating coin labels for broken blocks. UpdatePanel
 * writes the area with a star prefix and the coins with a plus sign. ShowPrize pops the most
 * recent block off the breaker's broken-block stack and creates a PrizeCoinText at that block's
 * position, showing the block's coin value.
 */
using UnityEngine;
using UnityEngine.UI;
using CasualGames.Systems;
using CasualGames.Entities.UI;
using BreakBlockBall.Entities.Breakers;
using BreakBlockBall.Entities.Stages;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// プレイ中パネルのUI
	/// </summary>
	public class PlayingPanel : BaseUIEntity
	{
		#region MemberProperty
		private GameObject prizeCoinTextPrefab = null;
		private Text areaText = null;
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
			// The prefab is loaded once here and instantiated for each prize shown.
			this.prizeCoinTextPrefab = EntitySystem.LoadAsset<GameObject>(this, "UI/Prefabs/PrizeCoinText");

			this.areaText = EntitySystem.FindComponent<Text>(this, "PlayInfo1Panel/AreaText");
			this.coinsText = EntitySystem.FindComponent<Text>(this, "PlayInfo2Panel/CoinsText");
		}

		/// <summary>
		/// パネルの更新処理
		/// </summary>
		/// <param name="area">エリア</param>
		/// <param name="coins">コイン</param>
		public void UpdatePanel(long area, long coins)
		{
			this.UpdateAreaText(area);
			this.UpdateCoinsText(coins);
		}

		/// <summary>
		/// 獲得コイン表示
		/// </summary>
		/// <param name="breaker">ブロッカー</param>
		public void ShowPrize(Breaker breaker)
		{
			// An empty stack means there is nothing to show. Each call handles at most one block,
			// so draining several blocks takes several calls.
			if (breaker.BreakedBlockStack.Count == 0)
			{
				return;
			}

			Block block = breaker.BreakedBlockStack.Pop();
			GameObject prizeCoinTextObject = Instantiate(this.prizeCoinTextPrefab);
			PrizeCoinText prizeCoinText = prizeCoinTextObject.GetComponent<PrizeCoinText>();
			Vector3 blockPosition = block.transform.position;
			// The label is placed from the block's world position and parented to this panel
			// before its coin text is set.
			prizeCoinText.Initialize(this.gameObject, blockPosition);
			prizeCoinText.SetPrizeCoin(block.HurdleParameter.coin);
		}

		#endregion

		#region PrivateFunction
		/// <summary>
		/// エリアのテキスト更新
		/// </summary>
		private void UpdateAreaText(long area)
		{
			// For example, area 3 shows as ★3.
			this.areaText.text = "★" + area.ToString();
		}

		/// <summary>
		/// コインのテキスト更新
		/// </summary>
		private void UpdateCoinsText(long coins)
		{
			this.coinsText.text = "+" + coins.ToString();
		}
		#endregion

	}

}
