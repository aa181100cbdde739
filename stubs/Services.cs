// Stand-in for the Unity engine's static services (input, time, random numbers, log, saved data,
// resources and scene loading), not the engine: the host feeds them, the scripts read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		static int queued, touches;

		/// <summary>
		/// The host's tap: one touch that begins in the next frame.
		/// </summary>
		public static void Tap() => queued++;

		internal static void NextFrame()
		{
			touches = queued;
			queued = 0;
		}

		public static int touchCount => touches;
		public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };
		public static bool GetMouseButtonDown(int button) => touches > 0;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) => generator = new System.Random(seed);

		/// <summary>
		/// The maximum is excluded; when min is above max the two are swapped.
		/// </summary>
		public static int Range(int min, int max)
		{
			if (min > max) (min, max) = (max, min);
			return min == max ? min : generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>
	/// Saved data, in memory; once the host names a file, read from it and written to it on every
	/// change.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var fields in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
				values[fields[0]] = fields[1] == "int" ? int.Parse(fields[2]) : fields[2];
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	/// <summary>
	/// Assets the host registered by path. A registered object leaves the scene: it is a prefab.
	/// A sprite with nothing registered is a blank placeholder named after its path.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			if (asset is GameObject g) Engine.objects.Remove(g);
			assets[path] = asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (assets.TryGetValue(path, out var asset)) return asset as T;
			return typeof(T) == typeof(Sprite) ? (T)(Object)new Sprite { name = path } : null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void Register(string name, Action build) => scenes[name] = build;

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.
		/// </summary>
		public static void LoadScene(string name)
		{
			var build = scenes[name];
			Engine.DestroyScene(keepKept: true);
			Engine.Build(build);
		}
	}
}
