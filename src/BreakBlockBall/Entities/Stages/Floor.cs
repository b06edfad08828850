/*
 * Holds the state a floor needs and hands all the work to FloorSystem. That state is stage
 * settings copied from StageSystem constants, a position record, loaded tile prefabs and a list of
 * built areas. Initialize fills these in and only then calls FloorSystem.CreateFloors with this
 * entity. UpdateFloor and ResetFloor pass the same entity to FloorSystem to move or reset the
 * floor.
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
	/// 床エンティティクラス
	/// </summary>
	public class Floor : BaseEntity, IFloor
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

		#endregion

		#region UnityMessage

		#endregion

		#region PublicFunction

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void Initialize()
		{
			// Uses the floor's own item distance. The other values are shared stage constants, and
			// no start offset is set here, unlike in the hurdle settings.
			this.StageConfig = new StageConfig()
			{
				adjustRotation = StageSystem.STAGE_ADJUST_ROTATION,
				adjustPositionY = StageSystem.STAGE_ADJUST_POS_Y,
				areaMax = StageSystem.STAGE_AREA_MAX,
				areaPartMax = StageSystem.STAGE_AREA_PART_MAX,
				areaPartItemMax = StageSystem.STAGE_AREA_PART_ITEM_MAX,
				distance = StageSystem.FLOOR_AREA_PART_ITEM_DISTANCE,
				occurrences = StageSystem.STAGE_AREA_PART_OCCURRENCES,
				itemSize = StageSystem.STAGE_AREA_PART_ITEM_SIZE
			};
			// Position tracking starts at zero, with moved set to 200.
			this.StagePosition = new StagePosition()
			{
				start = 0,
				end = 0,
				moved = 200,
				area = 0
			};
			// Each prefab is stored under the same name as its asset and loaded through this
			// entity, so FloorSystem can look it up by key.
			this.Prefabs = new Dictionary<string, GameObject>()
			{
				{ "EmptyObject", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/EmptyObject") },
				{ "FloorTile", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/FloorTile") },
				{ "HurdleFloorTile", EntitySystem.LoadAsset<GameObject>(this, "Stages/Prefabs/HurdleFloorTile") }
			};
			// The area list starts empty. CreateFloors runs only after every property above is
			// set, because it receives this entity and reads them.
			this.Areas = new List<GameObject>();
			FloorSystem.CreateFloors(this);
		}

		/// <summary>
		/// 床の更新処理
		/// </summary>
		/// <param name="currentPosition">現在位置</param>
		public void UpdateFloor(Vector3 currentPosition)
		{
			FloorSystem.MovePosition(this, currentPosition);
		}
		
		/// <summary>
		/// 床の段差を初期状態に戻す
		/// </summary>
		public void ResetFloor()
		{
			FloorSystem.ResetPosition(this);
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
