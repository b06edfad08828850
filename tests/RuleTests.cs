/*
 * Checks the game's rules by driving the running scene and asserting on the state it leaves
 * behind. Each fact gets the scene from Scene, often starts play with Game.Run(Scene.START), calls
 * one breaker, stage, loader, steering or touch-panel method, and compares fields against worked
 * numbers. The ring helpers at the end walk area → ring → Block children, so hurdle rings can be
 * compared with the stage CSV rows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BreakBlockBall.Components.Stages;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Systems.Breakers;
using BreakBlockBall.Systems.Resources;
using BreakBlockBall.Systems.Stages;
using CasualGames.Entities.UI;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The rules that the jobs rest on, on the host's scene.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// xUnit builds a new instance for every fact, so each fact starts from a freshly started
		/// scene seeded with 1.
		/// </summary>
		public RuleTests()
		{
			Scene.Start();
		}

		[Fact]
		public void SpeedIsHeldToTheLimitAndTheMaximum()
		{
			var breaker = Scene.Breaker;
			Game.Run(Scene.START);

			// The asserted values fit a speed of ten times the acceleration: 3 gives 30, and 100
			// gives 1000, which is held to the default limit of 80. Raising the limit to 300 still
			// yields 200, which is the maximum.
			breaker.BallStatus.acceleration = 100f;
			breaker.CalculateSpeed();
			Assert.Equal(80f, breaker.BallStatus.speedData.speed);

			breaker.BallStatus.speedData.speedLimit = 300f;
			breaker.CalculateSpeed();
			Assert.Equal(200f, breaker.BallStatus.speedData.speed);

			breaker.BallStatus.acceleration = 3f;
			breaker.CalculateSpeed();
			Assert.Equal(30f, breaker.BallStatus.speedData.speed);
			// The display maximum keeps the 200 that was reached before, even though the speed has
			// fallen to 30.
			Assert.Equal(200f, breaker.BallStatus.displayMaxSpeedData.speed);
		}

		[Fact]
		public void AccelerationIsFlooredAtZeroAndTheBallStops()
		{
			var breaker = Scene.Breaker;
			Game.Run(Scene.START);

			// Starting from an acceleration of 1, each call adds -0.5: first to 0.5 (speed 5),
			// then to 0, where it is floored and Stopped() becomes true.
			breaker.CalculateAcceleration(-1f, -0.5f);
			Assert.Equal(0.5f, breaker.BallStatus.acceleration);
			Assert.Equal(5f, breaker.BallStatus.speedData.speed);
			Assert.False(breaker.Stopped());

			breaker.CalculateAcceleration(-1f, -0.5f);
			Assert.Equal(0f, breaker.BallStatus.acceleration);
			Assert.Equal(0f, breaker.BallStatus.displaySpeedData.speed);
			Assert.True(breaker.Stopped());
		}

		[Fact]
		public void WallsSlowTheBallAndInvincibilitySkipsTheRestitution()
		{
			var breaker = Scene.Breaker;
			Game.Run(Scene.START);
			var block = Scene.FirstBlock();
			// The block is reinitialized as a wall so that the collision uses this acceleration
			// and restitution.
			block.Initialize(new HurdleParameter { hurdleType = HurdleType.WallBlock, acceleration = -0.375f, restitution = -0.25f });

			breaker.Collide(block);
			Assert.Equal(13.75f, breaker.BallStatus.speedData.speed, 4);
			Assert.Equal(1, breaker.Score.breakCount);

			// While invincible, the hit leaves the acceleration at exactly 1 and counts toward the
			// invincible break count instead.
			breaker.BallStatus.invincibleStateData.enabled = true;
			breaker.Collide(block);
			Assert.Equal(1f, breaker.BallStatus.acceleration, 4);
			Assert.Equal(1, breaker.BallStatus.invincibleStateData.breakCount);
		}

		[Fact]
		public void InvincibilityComesForEachTenBreaksAndExpires()
		{
			var breaker = Scene.Breaker;
			var data = breaker.BallStatus.invincibleStateData;
			// 23 breaks give two whole tens, which is more than the one occurrence already used,
			// so the next check turns invincibility on.
			data.breakCount = 23;
			data.occurrenceCount = 1;
			StandIn.Frame(4f);

			Assert.True(breaker.ChangeInvincibleState());
			Assert.Equal(2, data.occurrenceCount);
			Assert.Equal(10f, data.bonusAcceleration);
			// The next two checks report no change; the fourth reports it turning off and resets
			// the bonus to 1.
			Assert.False(breaker.ChangeInvincibleState());
			Assert.False(breaker.ChangeInvincibleState());
			Assert.True(breaker.ChangeInvincibleState());
			Assert.False(data.enabled);
			Assert.Equal(1f, data.bonusAcceleration);
			Assert.False(breaker.ChangeInvincibleState());

			// 39 + 1 = 40 is a fourth ten, so invincibility returns; a break added while it is on
			// leaves the count at 40.
			data.breakCount = 39;
			breaker.AddInvincibleStateBreakCount();
			Assert.True(breaker.ChangeInvincibleState());
			breaker.AddInvincibleStateBreakCount();
			Assert.Equal(40, data.breakCount);
		}

		[Fact]
		public void TheSpeedLimitCostsMoreEachTimeAndStopsAtTheMaximum()
		{
			var breaker = Scene.Breaker;
			breaker.TotalScore.coins = 99;
			Assert.False(breaker.CanEnhance());

			// The two upgrades use all 300 coins and raise the limit from 80 to 82. With 99 coins
			// no upgrade is possible.
			breaker.TotalScore.coins = 300;
			breaker.UpdateBreakerStatus();
			breaker.UpdateBreakerStatus();
			Assert.Equal(0, breaker.TotalScore.coins);
			Assert.Equal(82f, breaker.BallStatus.speedData.speedLimit);
			Assert.Equal(3f, breaker.GetNextEnhanceSpeedLimit());
			Assert.Equal(300, breaker.GetNextEnhanceRequiredCoins());

			// An enhancement of 120 puts the limit at 80 + 120 = 200, the maximum, so further
			// upgrades take no coins.
			breaker.SpeedLimitEnhanceData.count = 120;
			breaker.SpeedLimitEnhanceData.enhance = 120f;
			breaker.TotalScore.coins = 1000000;
			breaker.UpdateBreakerStatus();
			Assert.Equal(1000000, breaker.TotalScore.coins);
			Assert.Equal(200f, breaker.BallStatus.speedData.speedLimit);
		}

		[Fact]
		public void HurdleRingsFollowTheAreasPatternsAndTheRates()
		{
			var hurdle = Scene.Stage.Hurdle;
			// Areas 0–5 use the first pattern file, 6–15 the middle one, and 16 onwards the last.
			foreach (var (area, file) in new[] { (0, "FirstStageArea"), (5, "FirstStageArea"), (6, "MiddleStageArea"), (15, "MiddleStageArea"), (16, "LastStageArea"), (40, "LastStageArea") })
			{
				hurdle.StagePosition.area = area;
				hurdle.StagePosition.start = 0f;
				hurdle.UpdateHurdle(Vector3.zero);
				var allowed = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Stages", file + ".csv"));
				var rings = hurdle.Areas.Last().transform;
				for (var i = 0; i < rings.childCount; i++)
				{
					Assert.Contains(Pattern(rings.GetChild(i)), allowed);
				}
			}

			var blocks = hurdle.Areas.SelectMany(area => area.GetComponentsInRings()).ToList();
			// Instantiated copies are named after their prefab with "(Clone)" appended, so each
			// name shows the parameter type it was built from.
			Assert.All(blocks, block => Assert.StartsWith(block.HurdleParameter.hurdleParameterType + "(Clone)", block.gameObject.name));
			var counts = blocks.GroupBy(block => block.HurdleParameter.hurdleParameterType).ToDictionary(group => group.Key, group => group.Count());
			// With the fixed seed, all seven parameter types appear. The counts must follow their
			// rates, so BrokenBlock1 outnumbers BrokenBlock4 and WallBlock1 outnumbers WallBlock3.
			Assert.Equal(7, counts.Count);
			Assert.True(counts[HurdleParameterType.BrokenBlock1] > counts[HurdleParameterType.BrokenBlock4]);
			Assert.True(counts[HurdleParameterType.WallBlock1] > counts[HurdleParameterType.WallBlock3]);
		}

		/// <summary>
		/// The ring's hurdle types by slot, as a line of the stage CSV.
		/// </summary>
		private static string Pattern(Transform ring)
		{
			// Slots with no block stay 0.
			var types = new int[8];
			foreach (var block in ring.GetComponentsInRing())
			{
				var local = Quaternion.Inverse(ring.rotation) * (block.transform.position - ring.position);
				// The angle in ring space is counted in eighths of a turn and wrapped to 0–7. For
				// example, local (1,0,0) gives π/2 → 2, and (-1,0,0) gives -π/2 → -2 + 8 = 6.
				var slot = ((int)System.Math.Round(System.Math.Atan2(local.x, local.z) * 4 / System.Math.PI) + 8) % 8;
				types[slot] = (int)block.HurdleParameter.hurdleType;
			}
			return string.Join(",", types);
		}

		[Fact]
		public void FloorAreasMoveAheadOnceTheBallPassesTheLastStart()
		{
			var floor = Scene.Stage.Floor;

			// At 199 the areas stay put. Reaching 200, the last area's start, moves both areas
			// ahead by one area length of 200.
			floor.UpdateFloor(new Vector3(0f, 0f, 199f));
			Assert.Equal(new[] { 0f, 200f }, Scene.AreaPositions(floor.Areas));
			floor.UpdateFloor(new Vector3(0f, 0f, 200f));
			Assert.Equal(new[] { 200f, 400f }, Scene.AreaPositions(floor.Areas));
			floor.UpdateFloor(new Vector3(0f, 0f, 400f));
			Assert.Equal(new[] { 400f, 600f }, Scene.AreaPositions(floor.Areas));

			floor.ResetFloor();
			Assert.Equal(new[] { 0f, 200f }, Scene.AreaPositions(floor.Areas));
		}

		[Fact]
		public void HurdleAreasAreAddedAheadAndDroppedOnceTheBallIsPast()
		{
			var hurdle = Scene.Stage.Hurdle;

			// At 200 an area is added at 400. The area at 0 is dropped only once the ball is past
			// 200.
			hurdle.UpdateHurdle(new Vector3(0f, 0f, 5f));
			hurdle.UpdateHurdle(new Vector3(0f, 0f, 199f));
			Assert.Equal(new[] { 0f, 200f }, Scene.AreaPositions(hurdle.Areas));
			hurdle.UpdateHurdle(new Vector3(0f, 0f, 200f));
			Assert.Equal(new[] { 0f, 200f, 400f }, Scene.AreaPositions(hurdle.Areas));
			hurdle.UpdateHurdle(new Vector3(0f, 0f, 201f));
			Assert.Equal(new[] { 200f, 400f }, Scene.AreaPositions(hurdle.Areas));
		}

		[Fact]
		public void TheLoadersReadTheStageDataAndGiveNullForAMissingResource()
		{
			var rows = ResourceLoadSystem.LoadCsv("Stages/FirstStageArea");
			var parameters = ResourceLoadSystem.LoadJsons<HurdleParameter>("Stages/HurdleParameter");

			Assert.Equal(5, rows.Count);
			Assert.All(rows, row => Assert.Equal(8, row.Count));
			// The second row is the alternating pattern. Each of the 5 rows has 8 columns, one per
			// ring slot.
			Assert.Equal(new[] { "1", "0", "1", "0", "1", "0", "1", "0" }, rows[1]);
			Assert.Equal(7, parameters.Count);
			Assert.Equal(HurdleParameterType.WallBlock3, parameters[6].hurdleParameterType);
			Assert.Equal(HurdleType.WallBlock, parameters[6].hurdleType);
			Assert.Equal(99, parameters[6].rate);
			Assert.Null(ResourceLoadSystem.LoadCsv("Stages/Missing"));
			Assert.Null(ResourceLoadSystem.LoadJsons<HurdleParameter>("Stages/Missing"));
			Assert.Null(ResourceLoadSystem.LoadJson<HurdleParameter>("Stages/Missing"));
		}

		[Fact]
		public void SteeringIsClampedAndOnlyWhileHeldAndRolling()
		{
			var breaker = Scene.Breaker;
			var handle = breaker.Handle.transform;
			Game.Run(Scene.START);

			// Without the mouse button held, the axis turns nothing.
			Input.SetAxis("Mouse X", 0.1f);
			PlayerSystem.Driving(breaker, 0.1f);
			Assert.Equal(0f, handle.localRotation.eulerAngles.z);

			Input.SetMouseButton(0, true);
			PlayerSystem.Driving(breaker, 0.1f);
			// An axis of 0.1 turns the handle 12°. An axis of -5 is held at -40°, which
			// eulerAngles reports as 320.
			Assert.Equal(12f, handle.localRotation.eulerAngles.z, 3);
			Input.SetAxis("Mouse X", -5f);
			PlayerSystem.Driving(breaker, 0.1f);
			Assert.Equal(320f, handle.localRotation.eulerAngles.z, 3);

			// With zero acceleration the ball is not rolling, so the handle keeps its angle.
			breaker.BallStatus.acceleration = 0f;
			PlayerSystem.Driving(breaker, 0.1f);
			Assert.Equal(320f, handle.localRotation.eulerAngles.z, 3);
		}

		[Fact]
		public void ATouchFromATouchListenerIsIgnored()
		{
			var touchPanel = new GameObject("Button").AddComponent<TouchPanel>();
			touchPanel.Initialize();
			var touches = 0;
			// The listener taps the panel again from inside the handler. That nested tap is
			// ignored, so two outer taps count 2.
			touchPanel.AddListener(sender => { touches++; sender.OnPointerDown(new PointerEventData()); });

			touchPanel.OnPointerDown(new PointerEventData());
			touchPanel.OnPointerDown(new PointerEventData());

			Assert.Equal(2, touches);
		}
	}

	internal static class RingExtensions
	{
		/// <summary>
		/// Children without a Block, such as other ring parts, are skipped.
		/// </summary>
		public static IEnumerable<Block> GetComponentsInRing(this Transform ring)
			=> Enumerable.Range(0, ring.childCount).Select(i => ring.GetChild(i).GetComponent<Block>()).Where(block => block != null);

		/// <summary>
		/// An area's direct children are its rings.
		/// </summary>
		public static IEnumerable<Block> GetComponentsInRings(this GameObject area)
			=> Enumerable.Range(0, area.transform.childCount).SelectMany(i => area.transform.GetChild(i).GetComponentsInRing());
	}
}
