using UnityEngine;
using CasualGames.Entities;
using CasualGames.Systems;

namespace BreakBlockBall.Entities.Stages
{
	/// <summary>
	/// タイルのエンティティクラス
	/// </summary>
	public class Tile : BaseEntity
	{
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
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
