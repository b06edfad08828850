/*
 * Builds the stage's hurdle areas along z and keeps them streaming as the player moves forward.
 * CreateHurdles places the first area. AddHurdle, given the current position, adds an area one
 * step ahead and destroys areas left behind, and ResetHurdles clears everything and starts over.
 * All of these share the entity's StagePosition (start, end, area count) and its Areas collection.
 * Each area holds parts, and each part holds a ring of blocks: block types come from CSV rows and
 * block parameters from JSON, both loaded once and cached on the entity.
 */
using BreakBlockBall.Components.Stages;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Systems.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using CasualGames.Systems;
using UnityEngine;

namespace BreakBlockBall.Systems.Stages
{

	public static class HurdleSystem
	{
		public static void CreateHurdles(this IHurdle entity)
		{
			var stageConfig = entity.StageConfig;

			AddHurdleArea(entity, Vector3.zero, stageConfig.startOffset);
		}

		public static void RemoveHurdles(this IHurdle entity)
		{
			// Areas is copied first, so destroying entries never changes the collection being
			// enumerated.
			var removeGameObjects = new List<GameObject>(entity.Areas);
			foreach (var removeGameObject in removeGameObjects)
			{
				entity.Areas.Remove(removeGameObject);
				UnityEngine.Object.Destroy(removeGameObject);
			}
		}

		public static void AddHurdle(this IHurdle entity, Vector3 currentPosition)
		{
			AddHurdleArea(entity, currentPosition);
			RemoveHurdleArea(entity, currentPosition);
		}

		public static void ResetHurdles(this IHurdle entity)
		{
			// The order matters: areas are removed first, then start is zeroed so the guard in
			// AddHurdleArea passes for position zero, and CreateHurdles rebuilds the first area at
			// z 0 with the start offset.
			entity.RemoveHurdles();
			entity.StagePosition.start = 0;
			entity.StagePosition.end = 0;
			entity.StagePosition.area = 0;
			entity.CreateHurdles();
		}

		/// <summary>
		/// An area is added only once the position reaches start; start then takes the old end and
		/// end grows by moved. With moved 200, the first area sits at z 0; the next call, at any z
		/// of 0 or more, places one at 200 and sets start to 200; the third waits until z reaches
		/// 200 and lands at 400.
		/// </summary>
		private static void AddHurdleArea(this IHurdle entity, Vector3 currentPosition, int startOffset = 0)
		{
			if (currentPosition.z < entity.StagePosition.start) { return; }
			var area = entity.CreateArea(startOffset);
			entity.StagePosition.start = entity.StagePosition.end;
			entity.StagePosition.end += entity.StagePosition.moved;
			entity.StagePosition.area++;
			// The z shift is applied after CreateArea has set the area's base position.
			area.transform.position += new Vector3(0, 0, entity.StagePosition.start);
		}

		private static void RemoveHurdleArea(this IHurdle entity, Vector3 currentPosition)
		{
			var removeAreas = new List<GameObject>();
			foreach (var area in entity.Areas)
			{
				// An area is dropped once the position is more than moved past its z, so with
				// moved 200 the area at z 0 goes when z exceeds 200.
				if (currentPosition.z > area.transform.position.z + entity.StagePosition.moved)
				{
					removeAreas.Add(area);
				}
			}

			// Removal happens in a second pass so the collection being enumerated isn't changed
			// mid-loop.
			foreach (var removeArea in removeAreas)
			{
				entity.Areas.Remove(removeArea);
				UnityEngine.Object.Destroy(removeArea);
			}
		}

		/// <summary>
		/// The area is parented to the entity's transform and filled with parts, then rotated about
		/// local x by adjustRotation; the parts are already its children, so they turn with it. Its
		/// position copies the base transform with y forced to adjustPositionY, and the caller adds
		/// the z shift.
		/// </summary>
		private static GameObject CreateArea(this IHurdle entity, int startOffset)
		{
			var stageConfig = entity.StageConfig;
			var prefabs = entity.Prefabs;
			var baseTransform = entity.Transform;
			var area = EntitySystem.CreateGameObject(entity, prefabs["EmptyObject"], baseTransform, "Area");
			entity.CreateAreaParts(area.transform, startOffset);
			var rotation = area.transform.localRotation;
			var eulerAngles = rotation.eulerAngles;
			eulerAngles.x = eulerAngles.x + stageConfig.adjustRotation;
			area.transform.localRotation = Quaternion.Euler(eulerAngles);
			var position = baseTransform.transform.position;
			position.y = stageConfig.adjustPositionY;
			area.transform.position = position;
			entity.Areas.Add(area);
			return area;
		}

		private static void CreateAreaParts(this IHurdle entity, Transform parent, int startOffset)
		{
			var stageConfig = entity.StageConfig;
			var prefabs = entity.Prefabs;


			// Only every occurrences-th index from startOffset up to areaPartMax-1 gets a part, at
			// offset (0, itemSize*i, 0). With startOffset 15, areaPartMax 50 and occurrences 5
			// that is i = 15, 20 … 45, seven parts, while an offset of 0 gives ten. An occurrences
			// of 0 throws DivideByZeroException. Each part draws its own pattern.
			for (int i = startOffset; i < stageConfig.areaPartMax; ++i)
			{

				if ((i % stageConfig.occurrences) != 0) { continue; }
				var offset = new Vector3(0, (stageConfig.itemSize * i), 0);
				var areaPart = EntitySystem.CreateGameObject(entity, prefabs["EmptyObject"], offset, parent, "AreaPart");
				var hurdleTypes = entity.LotteryHurdlePatterns();
				entity.CreateBlock(areaPart.transform, prefabs, hurdleTypes);
			}
		}

		private static void CreateBlock(this IHurdle entity, Transform parent, Dictionary<string, GameObject> blockPrefabs, List<HurdleType> hurdlePatterns)
		{
			var stageConfig = entity.StageConfig;
			for (int i = 0; i < stageConfig.areaPartItemMax; ++i)
			{
				// Slot i reads hurdlePatterns[i], so each pattern row needs at least
				// areaPartItemMax entries; None leaves the slot empty.
				HurdleType hurdleType = hurdlePatterns[i];
				if (hurdleType == HurdleType.None) { continue; }

				HurdleParameter hurdleParameter = entity.LotteryHurdleParameterPattern(hurdleType);

				// The prefab is looked up by the parameter type's name, so every type that is used
				// needs a prefab under that key.
				GameObject blockPrefab = blockPrefabs[hurdleParameter.hurdleParameterType.ToString()];

				// BrokenBlock sits 0.35 closer to the part's centre than other blocks.
				var blockDistance = (hurdleType == HurdleType.BrokenBlock) ? stageConfig.distance - 0.35f : stageConfig.distance;
				var hurdleDirection = parent.transform.forward * blockDistance;
				// Slots are spread evenly around the Y axis: with 8 slots they are 45° apart and
				// slot 3 is at 135°. Each block sits at blockDistance along the part's forward,
				// rotated by that angle, and is then turned to face the part's centre.
				Quaternion angle = Quaternion.Euler(0, ((360f / stageConfig.areaPartItemMax) * i), 0);
				Vector3 position = parent.transform.position + (angle * hurdleDirection);
				GameObject block = EntitySystem.CreateGameObject(entity, blockPrefab, position, parent);
				block.transform.LookAt(parent.transform);

				var behaviour = block.GetComponent<Block>();
				behaviour.Initialize(hurdleParameter);
			}
		}

		private static List<HurdleType> LotteryHurdlePatterns(this IHurdle entity)
		{
			var stagePosition = entity.StagePosition;
			var stageAreaPatterns = CreateStageAreaPatterns(entity);
			// The cached list is in descending StageAreaType order, so Find returns the highest
			// type whose value does not exceed the current area count. When none qualifies,
			// FirstStageArea is used.
			var stageAreaPattern = stageAreaPatterns.Find(x => (int)x.stageAreaType <= stagePosition.area);
			if (stageAreaPattern == null)
			{
				stageAreaPattern = stageAreaPatterns.Find(x => x.stageAreaType == StageAreaType.FirstStageArea);
			}

			// The int overload of Random.Range excludes its upper bound, so every row is a valid
			// and equally likely pick.
			var index = UnityEngine.Random.Range(0, stageAreaPattern.hurdlePartPatterns.Count);
			return stageAreaPattern.hurdlePartPatterns[index];
		}

		private static List<StageAreaPattern> CreateStageAreaPatterns(this IHurdle entity)
		{
			var stageAreaPatterns = entity.StageAreaPatterns;
			// A non-empty list on the entity serves as the cache, so the CSVs are read only once.
			if (stageAreaPatterns.Count != 0) { return stageAreaPatterns; }

			var csvDirectory = "Stages/";
			var values = Enum.GetValues(typeof(StageAreaType));
			foreach (StageAreaType stageAreaType in values)
			{
				var stageAreaPattern = new StageAreaPattern();
				stageAreaPattern.stageAreaType = stageAreaType;
				stageAreaPattern.hurdlePartPatterns = new List<List<HurdleType>>();

				// One CSV is read per StageAreaType, named after the enum member. Each row becomes
				// one pattern and each cell an integer cast to HurdleType; int.Parse throws on a
				// non-numeric cell, and Enum.ToObject accepts numbers that have no named member.
				var path = csvDirectory + stageAreaType.ToString();
				var csvs = ResourceLoadSystem.LoadCsv(path);
				foreach (var addCsv in csvs)
				{
					var types = new List<HurdleType>();
					for (int i = 0; i < addCsv.Count; ++i)
					{
						var itemType = (HurdleType)Enum.ToObject(typeof(HurdleType), int.Parse(addCsv[i]));
						types.Add(itemType);
					}
					stageAreaPattern.hurdlePartPatterns.Add(types);
				}
				stageAreaPatterns.Add(stageAreaPattern);
			}

			// Descending order is what lets LotteryHurdlePatterns take the first match.
			stageAreaPatterns.Sort((x, y) => (int)y.stageAreaType - (int)x.stageAreaType);
			return stageAreaPatterns;
		}

		private static HurdleParameter LotteryHurdleParameterPattern(this IHurdle entity, HurdleType hurdleType)
		{
			var hurdleParameterPatterns = CreateHurdleParameterPatterns(entity);
			var rate = UnityEngine.Random.Range(0, 100);
			// Entries are in ascending rate order, so rates act as cumulative thresholds: for a
			// type with rates 60 and 100, a roll of 0–60 picks the first and 61–99 the second.
			// Find yields null when the roll exceeds every rate of the type.
			var hurdleParameterPattern = hurdleParameterPatterns.FindAll(x => x.hurdleType == hurdleType).Find(x => rate <= x.rate);

			return AdjustHurdleParameter(hurdleParameterPattern);
		}

		private static List<HurdleParameter> CreateHurdleParameterPatterns(this IHurdle entity)
		{
			var hurdleParameterPatterns = entity.HurdleParameterPatterns;
			if (hurdleParameterPatterns.Count != 0) { return hurdleParameterPatterns; }

			var path = "Stages/HurdleParameter";
			var hurdleParameters = ResourceLoadSystem.LoadJsons<HurdleParameter>(path);
			hurdleParameterPatterns.AddRange(hurdleParameters);
			// Ascending rate order underpins the threshold lookup in
			// LotteryHurdleParameterPattern.
			entity.HurdleParameterPatterns.Sort((x, y) => x.rate - y.rate);
			return hurdleParameterPatterns;
		}

		private static HurdleParameter AdjustHurdleParameter(HurdleParameter baseHurdleParameter)
		{
			// A fresh copy is returned so Block.Initialize never alters the cached entry. Only the
			// coin fluctuates: acceleration and restitution stay exact, so that a ball that has lost
			// its speed stops at 0.
			var hurdleParameter = new HurdleParameter
			{
				hurdleType = baseHurdleParameter.hurdleType,
				hurdleParameterType = baseHurdleParameter.hurdleParameterType,
				acceleration = baseHurdleParameter.acceleration,
				restitution = baseHurdleParameter.restitution,
				coin = AdjustCoin(baseHurdleParameter.coin),
				rate = baseHurdleParameter.rate
			};
			return hurdleParameter;
		}

		private static float FluctuationAcceleration(float baseAcceleration)
		{
			// This scales by 1.01 to 1.19, because the int Range excludes 20; the rate is built in
			// decimal before the conversion to float.
			var randomNumber = UnityEngine.Random.Range(1, 20);
			var randomRate = 1f + (float)((decimal)randomNumber / 100);
			return baseAcceleration * randomRate;
		}

		private static float FluctuationRestitution(float baseRestitution)
		{
			// Same 1.01 to 1.19 scaling as FluctuationAcceleration.
			var randomNumber = UnityEngine.Random.Range(1, 20);
			var randomRate = 1f + (float)((decimal)randomNumber / 100);
			return baseRestitution * randomRate;
		}

		private static long AdjustCoin(long baseCoin)
		{
			// Zero coins stay zero. Otherwise the coin grows by 1 to 19 percent and the decimal
			// product is truncated: 100 with a roll of 7 gives 107, and 10 with a roll of 7 gives
			// 10.
			if (baseCoin == 0) { return baseCoin; }
			var randomNumber = UnityEngine.Random.Range(1, 20);
			var randomRate = 1 + ((decimal)randomNumber / 100);
			return (long)(baseCoin * randomRate);
		}
	}
}
