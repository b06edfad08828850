using UnityEngine;
using CasualGames.Entities;
using CasualGames.Systems;
using BreakBlockBall.Systems.Stages;

namespace BreakBlockBall.Entities.Stages
{
	/// <summary>
	/// 一つのステージエンティティクラス
	/// </summary>
	public class Stage : BaseEntity, IStage
	{
		#region ComponentProperties

		/// <summary>
		/// 床コンポーネントプロパティ
		/// </summary>
		public Floor Floor
		{
			get;	
			private set;
		}

		/// <summary>
		/// ハードルコンポーネントプロパティ
		/// </summary>
		public Hurdle Hurdle
		{
			get;	
			private set;
		}

		#endregion

		#region UnityMessage
		#endregion

		#region PublicFunction

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void Initialize()
		{
			// Floor and Hurdle are found among the children, and a missing one throws on the next
			// line.
			Floor = gameObject.GetComponentInChildren<Floor>();
			// Floor is initialized before Hurdle, and updates and resets follow the same order.
			Floor.Initialize();
			
			Hurdle = gameObject.GetComponentInChildren<Hurdle>();
			Hurdle.Initialize();
		}

		/// <summary>
		/// プレイ準備
		/// </summary>
		public void ReadyPlay()
		{
		}

		/// <summary>
		/// プレイ開始
		/// </summary>
		public void StartPlay()
		{
		}

		/// <summary>
		/// プレイ停止
		/// </summary>
		public void StopPlay()
		{
		}

		/// <summary>
		/// プレイの更新処理
		/// </summary>
		/// <param name="currentPosition">カレント</param>
		public void UpdatePlay(Vector3 currentPosition)
		{
			Floor.UpdateFloor(currentPosition);
			Hurdle.UpdateHurdle(currentPosition);
		}

		/// <summary>
		/// プレイを初期状態に戻す
		/// </summary>
		public void ResetPlay()
		{
			Floor.ResetFloor();
			Hurdle.ResetHurdle();
		}

		/// <summary>
		/// ブロッカーの位置から、エリアを取得する
		/// </summary>
		/// <param name="currentPosition">位置</param>
		/// <returns>エリア</returns>
		public long GetArea(Vector3 currentPosition)
		{
			// The area is derived by StageSystem from this stage and the position given.
			return StageSystem.GetCurrentArea(this, currentPosition);
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
