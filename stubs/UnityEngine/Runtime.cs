// Stand-in for the Unity engine: time, input, application, resources and JSON as the game calls them.
// The host sets the input; Resources reads text files under Resources/ beside the program and the
// assets that the host registers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale => 1f;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
	}

	public static class Input
	{
		private static readonly HashSet<int> buttons = new HashSet<int>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButton(int button) => buttons.Contains(button);

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

		/// <summary>
		/// Stand-in only: the host holds or lets go of a mouse button.
		/// </summary>
		public static void SetMouseButton(int button, bool held)
		{
			if (held) { buttons.Add(button); } else { buttons.Remove(button); }
		}

		/// <summary>
		/// Stand-in only: the host sets an axis, such as "Mouse X".
		/// </summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string identifier => "com.example.BreakBlockBall";

		public static string persistentDataPath
			=> Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BreakBlockBall")).FullName;

		public static void OpenURL(string url) => StandIn.Print("Application.OpenURL " + url);
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Stand-in only: makes an asset loadable by path; a game object becomes a prefab outside the scene.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject prefab) { StandIn.roots.Remove(prefab); }
		}

		/// <summary>
		/// A registered asset, or the text file at that path (without extension) under Resources/; null when there is none.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (assets.TryGetValue(path, out var asset)) { return asset as T; }
			var directory = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var files = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) { return null; }
			return new TextAsset(File.ReadAllText(files[0])) as T;
		}
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
