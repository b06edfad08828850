using CasualGames.Entities;
using BreakBlockBall.Systems.Stages;

namespace BreakBlockBall.Entities.Stages
{
	/// <summary>
	/// ブロックのキューブのエンティティクラス
	/// </summary>
	public class Cube : BaseEntity
	{
		#region PublicFunction

		/// <summary>
		/// 初期化処理
		/// </summary>
		public void Initialize(HurdleType hurdleType)
		{
			this.Show();
		}

		/// <summary>
		/// 表示
		/// </summary>
		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		#endregion
	}
}
