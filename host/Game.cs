// Host program: stands in for the Unity player, which would load the game's scene. It builds the
// scene objects and prefabs that the game's code looks up, runs frames of 1/60 s, and carries out
// one command a line: frames N, tap PATH, drag X, ad RESULT, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using BreakBlockBall.Entities;
using BreakBlockBall.Entities.Breakers;
using BreakBlockBall.Entities.Directors;
using BreakBlockBall.Entities.Resources;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Entities.UI;
using CasualGames.Entities.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Game
	{
		/// <summary>
		/// The step passed to StandIn.Frame for every frame, so "frames 120" stands for two seconds
		/// of game time.
		/// </summary>
		public const float FRAME_TIME = 1f / 60f;

		/// <summary>
		/// Screen and the tap command resolve their paths from this object, so Start must run
		/// before them or they dereference null.
		/// </summary>
		public static GameObject Root { get; private set; }

		/// <summary>
		/// Builds the scene and runs its first frame, in which the directors start.
		/// </summary>
		public static string Start()
		{
			// Prefabs are registered and the scene is built before the first frame, because that
			// frame is when the directors start and look these objects up.
			StandIn.Reset();
			RegisterPrefabs();
			Root = BuildScene();
			StandIn.Frame(FRAME_TIME);
			return Screen();
		}

		/// <summary>
		/// Carries out one command and returns the screen after it.
		/// </summary>
		public static string Run(string command)
		{
			// Splits into at most the command word and the rest, so a path keeps its inner text
			// whole; the rest may still begin with a space, hence the Trim below. A blank command
			// gives no words and falls through to the help text.
			var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
				case "frames":
					// int.Parse throws for an empty or non-numeric count; zero or a negative count
					// runs no frame.
					for (var i = int.Parse(argument); i > 0; i--) { StandIn.Frame(FRAME_TIME); }
					break;
				case "tap":
					var target = Root.transform.Find(argument);
					// A tap is refused when the object is missing, when it or any parent is
					// inactive, or when its pointer handler is a disabled Behaviour. An object
					// with no handler passes this check.
					if (target == null || !target.gameObject.activeInHierarchy || target.GetComponent<IPointerDownHandler>() is Behaviour { enabled: false })
					{
						StandIn.Print("nothing to tap at " + argument);
						break;
					}
					// With no IPointerDownHandler the call is skipped by ?. and nothing is
					// printed.
					target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
					break;
				case "drag":
					var mouseX = float.Parse(argument, CultureInfo.InvariantCulture);
					// The invariant culture makes "0.5" parse the same on every locale; any
					// nonzero X holds button 0 down, and "drag 0" releases it.
					Input.SetMouseButton(0, mouseX != 0f);
					Input.SetAxis("Mouse X", mouseX);
					break;
				case "ad":
					// The result name is matched ignoring case, so "ad finished" works; an unknown
					// name makes Enum.Parse throw.
					if (Advertisement.isShowing) { Advertisement.End(Enum.Parse<ShowResult>(argument, true)); }
					else { StandIn.Print("no ad is shown"); }
					break;
				case "quit":
					StandIn.Quit();
					break;
				default:
					StandIn.Print("commands: frames N, tap PATH, drag X, ad Finished|Skipped|Failed, quit");
					break;
			}
			return Screen();
		}

		/// <summary>
		/// The shown panels, each active text under Canvas with its path, then what the stand-ins printed.
		/// </summary>
		public static string Screen()
		{
			// Panels and texts are collected in one depth-first walk from Canvas, so both lists
			// follow the order of the children.
			var panels = new List<string>();
			var texts = new StringBuilder();
			AddScreen(Root.transform.Find("Canvas"), "Canvas", panels, texts);
			var screen = new StringBuilder("-- shown: " + string.Join(", ", panels) + "\n").Append(texts);
			foreach (var line in StandIn.TakeLines()) { screen.Append("> ").Append(line).Append('\n'); }
			return screen.ToString();
		}

		private static void AddScreen(Transform transform, string path, List<string> panels, StringBuilder texts)
		{
			// activeSelf is enough here because returning also skips the whole subtree, so a
			// hidden parent hides every panel and text under it.
			if (!transform.gameObject.activeSelf) { return; }
			// Objects carrying a PrizeCoinText are left out of the panel list, but their text is
			// still listed below.
			if (transform.GetComponent<BaseUIEntity>() != null && transform.GetComponent<PrizeCoinText>() == null) { panels.Add(path); }
			// A UI Text wins over a TextMesh on the same object, and a null Text.text falls
			// through to the TextMesh. An empty string still adds a "path: " line.
			var text = transform.GetComponent<Text>()?.text ?? transform.GetComponent<TextMesh>()?.text;
			if (text != null) { texts.Append(path).Append(": ").Append(text).Append('\n'); }
			for (var i = 0; i < transform.childCount; i++)
			{
				var child = transform.GetChild(i);
				// Paths are rebuilt from names, so same-named siblings print the same path, and
				// tap then reaches only the first of them because Find takes the first match.
				AddScreen(child, path + "/" + child.gameObject.name, panels, texts);
			}
		}

		private static GameObject BuildScene()
		{
			// Add reuses objects already on a path, so later calls can reach deeper into it;
			// StartPanel, for example, is then shared by PlayStartAreaPanel and BuyAreaPanel.
			var root = new GameObject("GamePlay");
			Add<BackgroundPanel>(root, "Canvas/BackgroundPanel").gameObject.AddComponent<AudioSource>();
			AddTexts(Add<HeaderPanel>(root, "Canvas/HeaderPanel"), "SpeedIntegerText", "SpeedDecimalText", "SpeedLimitText", "CoinsText");
			Add<StartPanel>(root, "Canvas/StartPanel");
			AddTexts(AddTouch<PlayStartAreaPanel>(root, "Canvas/StartPanel/PlayStartAreaPanel"), "StartText");
			Add<BuyAreaPanel>(root, "Canvas/StartPanel/BuyAreaPanel");
			Add<SpeedLimitFrontPanel>(root, "Canvas/StartPanel/BuyAreaPanel/EnhancePanel1/SpeedLimitFrontPanel");
			// Text paths are relative to the button's own object, so CountText ends up at
			// .../SpeedLimitButton/CoinAreaPanel/CountBadge/CountText.
			AddTexts(AddTouch<SpeedLimitButton>(root, "Canvas/StartPanel/BuyAreaPanel/EnhancePanel1/SpeedLimitButton"),
				"CoinAreaPanel/CountBadge/CountText", "CoinAreaPanel/CoinText");
			AddTexts(Add<PlayingPanel>(root, "Canvas/PlayingPanel"), "PlayInfo1Panel/AreaText", "PlayInfo2Panel/CoinsText");
			var finishPanel = Add<FinishPanel>(root, "Canvas/FinishPanel");
			// Each button is a TouchPanel on its own object under FinishPanel, tapped as, for
			// example, "tap Canvas/FinishPanel/ResultPanel/ReplayButton".
			foreach (var button in new[] { "ResultPanel/ReplayButton", "ResultPanel/RewardsButton", "UserPanel/ReviewButton", "UserPanel/ShareButton", "UserPanel/LikeButton" })
			{
				Add<TouchPanel>(finishPanel.gameObject, button);
			}
			AddTexts(finishPanel, "ResultPanel/SpeedInfoPanel/SpeedIntegerText", "ResultPanel/CoinsInfoPanel/CoinsText");
			AddTexts(Add<DebugLogPanel>(root, "Canvas/DebugLogPanel"), "LogMessageText", "AddLogMessageText");
			Add<Stage>(root, "Stage");
			Add<Floor>(root, "Stage/Floor");
			Add<Hurdle>(root, "Stage/Hurdle");
			Add<Breaker>(root, "Breaker");
			Add<BreakBlockBall.Entities.Ads.GoogleMobileAds.BannerAds>(root, "Ads/GoogleMobileAds/BannerAds");
			Add<BreakBlockBall.Entities.Ads.UnityAds.VideoAds>(root, "Ads/UnityAds/VideoAds");
			Add<BreakBlockBall.Entities.Ads.UnityAds.RewardVideoAds>(root, "Ads/UnityAds/RewardVideoAds");
			// The directors sit on the root itself, so any path they resolve through
			// EntitySystem.FindComponent is relative to GamePlay and matches the paths built
			// above.
			root.AddComponent<GamePlayDirector>();
			root.AddComponent<DebugDirector>();
			return root;
		}

		private static void RegisterPrefabs()
		{
			var handle = Prefab<Handle>("Breakers/Prefabs/Handle");
			Add<Camera>(handle, "SnapshotCamera");
			foreach (var text in new[] { "SnapshotSpeedText", "SnapshotTitleText", "SnapshotKphText", "SnapshotGameTitleText" })
			{
				Add<TextMeshPro>(handle, text);
			}
			var ball = Prefab<Ball>("Breakers/Prefabs/Ball");
			// The Ball prefab's own collider is a trigger of radius 1, twice the default of 0.5.
			var trigger = ball.AddComponent<SphereCollider>();
			trigger.isTrigger = true;
			trigger.radius = 1f;
			Add<InvincibleEffect>(ball, "InvincibleEffect").gameObject.AddComponent<ParticleSystem>();
			Prefab<ExplosionBall>("Breakers/Prefabs/ExplosionBall").AddComponent<Rigidbody>();
			Prefab<ExplosionEffect>("Breakers/Prefabs/ExplosionBallEffect").AddComponent<ParticleSystem>();
			Resources.Register("Stages/Prefabs/EmptyObject", new GameObject("EmptyObject"));
			Prefab<Tile>("Stages/Prefabs/FloorTile");
			Prefab<Tile>("Stages/Prefabs/HurdleFloorTile");
			foreach (var name in new[] { "BrokenBlock1", "BrokenBlock2", "BrokenBlock3", "BrokenBlock4", "WallBlock1", "WallBlock2", "WallBlock3" })
			{
				var block = Prefab<Block>("Stages/Prefabs/" + name);
				// The last character is dropped, so "BrokenBlock3" is tagged "BrokenBlock" and
				// "WallBlock1" is tagged "WallBlock": all four broken blocks share one tag, and
				// all three walls share another.
				block.tag = name.Substring(0, name.Length - 1);
				block.AddComponent<SphereCollider>().radius = 1f;
				Add<Cube>(block, "Cube1");
				Add<ExplosionEffect>(block, "ExplosionEffect").gameObject.AddComponent<ParticleSystem>();
			}
			// Its TextMesh is what AddScreen falls back to when an object has no UI Text.
			Prefab<PrizeCoinText>("UI/Prefabs/PrizeCoinText").AddComponent<TextMesh>();
			Resources.Register("UI/SE/TapToPlay", new AudioClip { name = "TapToPlay" });
		}

		private static GameObject Prefab<T>(string path) where T : Component, new()
		{
			// The object is named after the last part of the path, so "Breakers/Prefabs/Ball"
			// gives "Ball" and its copies are named "Ball(Clone)". A path with no '/' keeps its
			// whole name, since LastIndexOf returns -1.
			var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			prefab.AddComponent<T>();
			Resources.Register(path, prefab);
			return prefab;
		}

		/// <summary>
		/// Adds the component to the object at the path under parent, making the objects on the way.
		/// </summary>
		private static T Add<T>(GameObject parent, string path) where T : Component, new()
		{
			var transform = parent.transform;
			foreach (var name in path.Split('/'))
			{
				// Missing objects are parented with worldPositionStays false, so they keep
				// identity local values. Using the same path twice adds a second component to one
				// object instead of making a second object.
				var child = transform.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					child.SetParent(transform, false);
				}
				transform = child;
			}
			return transform.gameObject.AddComponent<T>();
		}

		private static T AddTouch<T>(GameObject parent, string path) where T : Component, new()
		{
			var component = Add<T>(parent, path);
			// The TouchPanel goes after T in the component list. Tap uses the first
			// IPointerDownHandler in that order, which is T's when T implements the interface.
			component.gameObject.AddComponent<TouchPanel>();
			return component;
		}

		private static void AddTexts(Component panel, params string[] paths)
		{
			// Each path is relative to the panel's object, and shared prefixes reuse one object,
			// as ResultPanel does for both FinishPanel texts.
			foreach (var path in paths) { Add<Text>(panel.gameObject, path); }
		}
	}
}
