// Stand-in for Unity's Application, Time, Screen, SystemInfo, QualitySettings, PlayerPrefs, Debug and
// Resources (engine not rebuilt): an Android device in English, scenes by name through StubEngine,
// fixed frame time, PlayerPrefs kept in a file in persistentDataPath, Debug lines printed and kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Korean = 23 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string streamingAssetsPath { get { return Path.Combine(StubEngine.RepoRoot(), "StreamingAssets"); } }
		public static string persistentDataPath { get { return StubEngine.PersistentDataPath; } }
		public static bool runInBackground { get; set; }

		/// <summary>The scene switches at the end of the current frame.</summary>
		public static void LoadLevel(string name) { StubEngine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return StubEngine.RequestLevelAsync(name); }
		public static void Quit() { StubEngine.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// Nothing is drawn, so the screenshot is an empty file where a device writes it.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
		}
	}

	public static class Time
	{
		internal static int frame;
		static double scaled, real;
		static float scale = 1f, delta = StubEngine.FrameTime;

		// Scaled seconds since the start (what WaitForSeconds and Invoke count in).
		internal static float time { get { return (float)scaled; } }

		public static float deltaTime { get { return delta; } }
		public static float maximumDeltaTime { get { return 1f / 3f; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void Advance()
		{
			frame++;
			delta = StubEngine.FrameTime * scale;
			scaled += (double)scale / 30.0;
			real += 1.0 / 30.0;
		}

		internal static void Reset() { frame = 0; scaled = 0; real = 0; scale = 1f; delta = StubEngine.FrameTime; }
		// Real time passing while no frames run (the app in the background).
		internal static void AddRealTime(float seconds) { real += seconds; }
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		public static int masterTextureLimit { get; set; }
		public static void DecreaseLevel() { if (level > 0) level--; }
		public static void IncreaseLevel() { if (level < 5) level++; }
	}

	/// PlayerPrefs: a dictionary written to persistentDataPath/playerprefs.txt on each change (one
	/// "key\tkind\tvalue" a line, tabs and breaks escaped) and read again when that path is set.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(StubEngine.PersistentDataPath, "playerprefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				string path = FilePath;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char n = s[++i];
				sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> p in Values) sb.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }

		static void Write(string line)
		{
			StubEngine.Log.Add(line);
			if (StubEngine.Echo) Console.WriteLine(line);
		}
	}

	/// Resources.Load: the object a scene set-up registered for the path, else a blank placeholder
	/// (an empty prefab for GameObjects).
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = StubEngine.GetResource(path);
			if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) o = StubEngine.CreatePrefab(name);
			else
			{
				o = (Object)Activator.CreateInstance(systemTypeInstance, true);
				o.name = name;
			}
			StubEngine.RegisterResource(path, o);
			return o;
		}
	}
}
