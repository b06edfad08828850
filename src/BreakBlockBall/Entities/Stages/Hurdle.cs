/*
 * Holds the state the obstacles need and leaves the work to HurdleSystem. That state is stage
 * settings, a position record, broken-block and wall-block prefabs, built areas, and lists of area
 * patterns and hurdle parameters. Initialize sets every property and only then calls
 * HurdleSystem.CreateHurdles with this entity. Each UpdateHurdle call passes the current position
 * to HurdleSystem.AddHurdle, and ResetHurdle calls HurdleSystem.ResetHurdles.
 */
using System.Collections.Generic;
using UnityEngine;
using CasualGames.Entities;
using CasualGames.Systems;
using BreakBlockBall.Components.Stages;
using BreakBlockBall.Systems.Stages;

namespace BreakBlockBall.Entities.Stages
{
	/// <summary>
	/// ハードルのエンティティクラス
	/// </summary>
	public class Hurdle : BaseEntity, IHurdle
	{
		#region ComponentProperties

		/// <summary>
		/// StageConfigコンポーネントプロパティ
		/// </summary>
		public StageConfig StageConfig
		{
			get;
			private set;
		}

		/// <summary>
		/// StagePositionコンポーネントプロパティ
		/// </summary>
		public StagePosition StagePosition
		{
			get;
			private set;
		}

		/// <summary>
		/// 各種プレハブプロパティ
		/// </summary>
		public Dictionary<string, GameObject> Prefabs
		{
			get;
			private set;
		}

		/// <summary>
		/// エリアプロパティ
		/// </summary>
		public List<GameObject> Areas
		{
			get;
			private set;
		}

		/// <summary>
		/// ステージエリアパターンプロパティ
		/// </summary>
		public List<StageAreaPattern> StageAreaPatterns
		{
			get;
			private set;
		}

		/// <summary>
		/// ハードルパラメータパターンプロパティ
		/// </summary>
		public List<HurdleParameter> HurdleParameterPatterns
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
			// Differs from the floor settings by using the hurdle item distance and adding a start
			// offset.
			this.StageConfig = new StageConfig()
			{
				adjustRotation = StageSystem.STAGE_ADJUST_ROTATION,
				adjustPositionY = StageSystem.STAGE_ADJUST_POS_Y,
				areaMax = StageSystem.STAGE_AREA_MAX,
				areaPartMax = StageSystem.STAGE_AREA_PART_MAX,
				areaPartItemMax = StageSystem.STAGE_AREA_PART_ITEM_MAX,
				distance = StageSystem.HURDLE_AREA_PART_ITEM_DISTANCE,
				occurrences = StageSystem.STAGE_AREA_PART_OCCURRENCES,
				itemSize = StageSystem.STAGE_AREA_PART_ITEM_SIZE,
				startOffset = StageSystem.STAGE_AREA_PART_START_OFFSET
			};
			// Starts from the same position values as the floor: zero everywhere except moved,
			// which is 200.
			this.StagePosition = new StagePosition()
			{
				start = 0,
				end = 0,
				moved = 200,
				area = 0
			};
			// Each key matches its prefab's asset name: four broken-block variants and three
			// wall-block variants, all loaded through this entity.
			this.Prefabs = new Dictionary<string, GameObject>()
			{
				{ "EmptyObject", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/EmptyObject") },
				{ "BrokenBlock1", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/BrokenBlock1") },
				{ "BrokenBlock2", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/BrokenBlock2") },
				{ "BrokenBlock3", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/BrokenBlock3") },
				{ "BrokenBlock4", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/BrokenBlock4") },
				{ "WallBlock1", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/WallBlock1") },
				{ "WallBlock2", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/WallBlock2") },
				{ "WallBlock3", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/WallBlock3") },
			};
			// The three lists start empty. HurdleSystem reaches them through this entity when
			// CreateHurdles runs below, so they must exist before that call.
			this.Areas = new List<GameObject>();
			this.StageAreaPatterns = new List<StageAreaPattern>();
			this.HurdleParameterPatterns = new List<HurdleParameter>();
			HurdleSystem.CreateHurdles(this);
		}

		/// <summary>
		/// ハードルの更新処理
		/// </summary>
		/// <param name="currentPosition">現在位置</param>
		public void UpdateHurdle(Vector3 currentPosition)
		{
			// Runs on every update with the current position, and leaves any adding of hurdles to
			// HurdleSystem.
			HurdleSystem.AddHurdle(this, currentPosition);
		}
		
		/// <summary>
		/// ハードルを初期状態に戻す
		/// </summary>
		public void ResetHurdle()
		{
			HurdleSystem.ResetHurdles(this);
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
