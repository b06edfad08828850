using System.Linq;
using BreakBlockBall.Entities.Breakers;
using BreakBlockBall.Entities.Directors;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Systems.Directors;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The host's scene, started with a fixed seed so that the stage is the same each time.
	/// </summary>
	internal static class Scene
	{
		public const string START = "tap Canvas/StartPanel/PlayStartAreaPanel";

		public static string Start(int seed = 1)
		{
			UnityEngine.Random.InitState(seed);
			return Game.Start();
		}

		public static T Find<T>(string path) => Game.Root.transform.Find(path).GetComponent<T>();
		public static string Text(string path) => Find<Text>("Canvas/" + path).text;
		public static Breaker Breaker => Find<Breaker>("Breaker");
		public static Stage Stage => Find<Stage>("Stage");
		public static GamePlayDirector Director => Game.Root.GetComponent<GamePlayDirector>();
		public static bool Shown(string path) => Game.Root.transform.Find("Canvas/" + path).gameObject.activeInHierarchy;

		public static void Frames(int count, float frameTime = Game.FRAME_TIME)
		{
			for (var i = 0; i < count; i++) { StandIn.Frame(frameTime); }
		}

		/// <summary>
		/// Frames until the condition holds; fails past the bound.
		/// </summary>
		public static void FramesUntil(System.Func<bool> condition, int bound = 6000)
		{
			for (var i = 0; !condition(); i++)
			{
				Assert.True(i < bound, "the condition did not come within the bound");
				StandIn.Frame(Game.FRAME_TIME);
			}
		}

		/// <summary>
		/// Plays a run that nobody steers until the finish panel shows.
		/// </summary>
		public static void PlayToFinish()
		{
			Game.Run(START);
			FramesUntil(() => Director.Status == GamePlayScreenStatus.Finishing);
		}

		/// <summary>
		/// The block at slot 0 of the first hurdle ring, which the unsteered ball meets first.
		/// </summary>
		public static Block FirstBlock()
			=> Stage.Hurdle.Areas[0].transform.GetChild(0).gameObject.GetComponentInChildren<Block>();

		public static float[] AreaPositions(System.Collections.Generic.List<GameObject> areas)
			=> areas.Select(area => area.transform.position.z).OrderBy(z => z).ToArray();
	}
}
