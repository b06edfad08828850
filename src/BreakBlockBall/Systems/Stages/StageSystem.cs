/*
 * Holds numeric stage layout constants, and maps a position to the index of the area it lies in,
 * using the floor's area length.
 */
using BreakBlockBall.Components.Stages;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Entities.UI;
using UnityEngine;

namespace BreakBlockBall.Systems.Stages
{
	public static class StageSystem
	{
		public const float STAGE_ADJUST_POS_X = 0f;
		public const float STAGE_ADJUST_POS_Y = 5f;
		public const float STAGE_ADJUST_POS_Z = 0f;
		public const float STAGE_ADJUST_ROTATION = 90f;
		public const float STAGE_AREA_PART_ITEM_SIZE = 4f;
		/// <summary>
		/// Stage layout constants that the floor and hurdle configs are built from.
		/// </summary>
		public const int STAGE_AREA_MAX = 2;
		public const int STAGE_AREA_PART_MAX = 50;
		public const int STAGE_AREA_PART_ITEM_MAX = 8;
		public const int STAGE_AREA_PART_OCCURRENCES = 5;
		public const int STAGE_AREA_PART_START_OFFSET = 15;

		public const float FLOOR_AREA_PART_ITEM_DISTANCE = 6.7f;
		public const float HURDLE_AREA_PART_ITEM_DISTANCE = 4f;

		public static long GetCurrentArea(this IStage entity, Vector3 currentPosition)
		{
			// The result is rounded up. With moved 200, a z of 450 gives 2.25 and so area 3,
			// exactly 400 gives 2, and z 0 gives 0.
			float currentArea = currentPosition.z / entity.Floor.StagePosition.moved;

			return Mathf.CeilToInt(currentArea);
		}
	}
}
