// Stand-in for the Unity engine (not Unity's code): time, the application and its scenes, saved prefs, the
// screen, the device and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static bool runInBackground;
		public static int levelCount { get { return EngineHost.sceneOrder.Count; } }
		/// <summary>True once Quit was called; the host stops then.</summary>
		public static bool quitting { get; private set; }

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
		public static void LoadLevel(int index) { EngineHost.LoadLevel(index >= 0 && index < levelCount ? EngineHost.sceneOrder[index] : "#" + index); }
		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return new AsyncOperation(EngineHost.sceneOrder[index]); }
		public static bool CanStreamedLevelBeLoaded(string name) { return EngineHost.HasScene(name); }
		public static bool CanStreamedLevelBeLoaded(int index) { return index >= 0 && index < levelCount; }
		public static void Quit() { PlayerPrefs.Save(); quitting = true; }
		internal static void Reset() { loadedLevelName = null; loadedLevel = -1; quitting = false; runInBackground = false; }
	}

	/// <summary>A scene loading in the background: progress reaches 0.9 and waits there while allowSceneActivation
	/// is false; then the scene loads and isDone is true.</summary>
	public class AsyncOperation : YieldInstruction
	{
		readonly string scene;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation = true;

		internal AsyncOperation(string scene)
		{
			this.scene = scene;
			if (!EngineHost.HasScene(scene)) { Debug.LogError("Level '" + scene + "' couldn't be loaded"); return; }
			EngineHost.loads.Add(this);
		}

		internal void Step()
		{
			if (progress < 0.9f) { progress = Mathf.Min(0.9f, progress + 0.3f); return; }
			if (!allowSceneActivation) return;
			EngineHost.loads.Remove(this);
			EngineHost.LoadLevel(scene);
			progress = 1f;
			isDone = true;
		}
	}

	/// <summary>Key/value prefs, written through to a file so that they survive a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		/// <summary>Where the prefs are kept; the host may point it elsewhere (a test's own file).</summary>
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
			?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, string>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen;
		public static bool showCursor = true;
		public static bool lockCursor;
		/// <summary>The resolutions the display offers; the host may set them.</summary>
		public static Resolution[] resolutions;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset()
		{
			width = 1280; height = 720; fullScreen = false; showCursor = true; lockCursor = false;
			resolutions = new[] { R(800, 600), R(1024, 768), R(1280, 720), R(1366, 768), R(1600, 900), R(1920, 1080) };
		}
		static Resolution R(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }
		static Screen() { Reset(); }
	}

	public static class SystemInfo
	{
		public static int graphicsMemorySize = 1024;
	}

	public static class Debug
	{
		/// <summary>Whether Log writes to the console (the host may silence it).</summary>
		public static bool echo = true;
		public static void Log(object message) { if (echo) Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
