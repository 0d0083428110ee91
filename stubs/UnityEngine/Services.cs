// Stand-in for the Unity engine's services (not Unity itself): Time, Input, Screen, Application,
// Debug, PlayerPrefs (a file named by the PLAYERPREFS variable), Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }

		internal static void Advance()
		{
			deltaTime = Engine.FrameStep * timeScale;
			time += deltaTime;
			unscaledTime += Engine.FrameStep;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = time = unscaledTime = 0f;
		}
	}

	/// <summary>A tap presses the mouse button for one frame and releases it on the next; there are no touches.</summary>
	public static class Input
	{
		internal static int downFrame = -1, upFrame = -1;
		/// <summary>
		/// Always 0 here; Unity reports the touches on the screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.frame == downFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.frame == upFrame; }

		public static void Tap()
		{
			downFrame = Engine.frame + 1;
			upFrame = Engine.frame + 2;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 here, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum SystemLanguage { English, Japanese }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage
		{
			// Gives only Japanese or English here; Unity reports many other languages.
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		/// <summary>
		/// Only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Print("open: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Print("log: " + message); }
		internal static void Print(string line) { Console.WriteLine(line); }
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		private static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] cols = line.Split('\t');
					if (cols.Length < 3) continue;
					if (cols[1] == "i") values[cols[0]] = int.Parse(cols[2], CultureInfo.InvariantCulture);
					else if (cols[1] == "f") values[cols[0]] = float.Parse(cols[2], CultureInfo.InvariantCulture);
					else values[cols[0]] = cols[2];
				}
				return values;
			}
		}

		internal static void Reset() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(kv.Key + "\t" + type + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Reads NAME.csv from the Resources folder beside the build.</summary>
	public static class Resources
	{
		/// <summary>
		/// Only a .csv file is read, and always as a TextAsset; Unity loads any asset type under
		/// Resources.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}
