// Stand-in for the Unity engine, which these machines lack: time, input, screen, application and
// player preferences, as the game's scripts read them. The host sets the input and the file the
// preferences live in. Not Unity's code.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Time, input, screen, application and prefs, set by the host. Each frame advances time by a
	/// fixed 0.02 × timeScale rather than the real elapsed time.
	/// </summary>
	public static class Time
	{
		static double now;
		public static float time { get { return (float)now; } internal set { now = value; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		internal static void Advance() { deltaTime = 0.02f * timeScale; now += deltaTime; }
	}

	public static class Input
	{
		public static bool GetKeyDown(string name) { return Engine.keys.Contains(name); }
		public static bool GetButtonDown(string buttonName) { return Engine.buttons.Contains(buttonName); }
		public static float GetAxis(string axisName) { return Engine.axes.TryGetValue(axisName, out var v) ? v : 0; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen, lockCursor;
		public static Resolution[] resolutions =
		{
			new Resolution { width = 800, height = 600 },
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1280, height = 1024 },
			new Resolution { width = 1920, height = 1080 },
		};
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Application
	{
		internal static int loadedLevel;
		public static string loadedLevelName { get { return Engine.LevelName(loadedLevel); } }
		/// <summary>
		/// Always false here, and dataPath is the working directory rather than the game's data
		/// folder.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>Kept in the file the host names, read on first use and written on each Set.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		internal static void Open(string path) { file = path; values = null; }

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (file != null && File.Exists(file))
				foreach (var line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}

		static void Set(string key, string typed)
		{
			Values()[key] = typed;
			if (file == null) return;
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			// Unlike Unity, which saves on quit or Save, the whole file is rewritten on every Set.
			File.WriteAllLines(file, lines);
		}

		static string Get(string key, char type)
		{
			return Values().TryGetValue(key, out var typed) && typed[0] == type ? typed.Substring(1) : null;
		}

		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Get(key, 's') ?? ""; }
		public static int GetInt(string key) { var v = Get(key, 'i'); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { var v = Get(key, 'f'); return v == null ? 0 : float.Parse(v, CultureInfo.InvariantCulture); }
	}
}
