// Stand-in for the Unity engine's player services: Application, Screen, Time, Input, Debug, PlayerPrefs (kept in a
// file), Resources (read from the Resources folder), QualitySettings, SystemInfo, LayerMask and their enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, IPhonePlayer, Android, WindowsWebPlayer, OSXWebPlayer, WP, WP8Player, MetroPlayerX86 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { None, Escape, S, Return, Space, Backspace }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextureFormat { Alpha8, ARGB4444, RGB24, RGBA32, ARGB32 }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate;
		/// <summary>The game's own files live beside the PlayerPrefs file.</summary>
		public static string persistentDataPath { get { return Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); } }
		/// <summary>Where the start hands on what the hosting page would do with ExternalCall.</summary>
		public static Action<string, object[]> ExternalCallHandler;

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static bool CanStreamedLevelBeLoaded(string name) { return File.Exists(Path.Combine(Engine.ScenesPath, name + ".scene")); }
		/// <summary>
		/// Only prints the URL, whereas Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
			if (ExternalCallHandler != null)
				ExternalCallHandler(functionName, args);
		}
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
		public static bool fullScreen;
		public static int sleepTimeout;
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = 800, height = 600, refreshRate = 60 }, new Resolution { width = 1280, height = 720, refreshRate = 60 } }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			// Real time grows only by each frame's dt here, whereas Unity reads the wall clock, so
			// the two can drift apart.
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { timeScale = 1f; time = 0; deltaTime = 0; realtimeSinceStartup = 0; }
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		/// <summary>
		/// No touches, mouse buttons or axes are ever reported, and GetTouch gives an empty Touch,
		/// whereas Unity reports the device's real input; only keys queued by PressKey show up.
		/// </summary>
		public static int touchCount { get { return 0; } }

		/// <summary>The start's key command: the key reads as pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) { queued.Add(key); }
		internal static void BeginFrame()
		{
			down = queued;
			queued = new HashSet<KeyCode>();
		}
		internal static void Clear() { down.Clear(); queued.Clear(); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string key) { return down.Any(k => k.ToString().Equals(key, StringComparison.OrdinalIgnoreCase)); }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static float GetAxis(string axis) { return 0f; }
		public static Touch GetTouch(int index) { return new Touch(); }
	}

	public static class Debug
	{
		/// <summary>Where logs go; the start points it at standard error.</summary>
		public static TextWriter Writer = TextWriter.Null;
		public static void Log(object message) { Writer.WriteLine(message); }
		public static void LogError(object message) { Writer.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>The file the preferences live in (PLAYERPREFS_FILE, or PlayerPrefs.txt in the working folder).</summary>
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static Dictionary<string, object> Prefs()
		{
			if (prefs != null && loadedFrom == FilePath)
				return prefs;
			prefs = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3)
						continue;
					string value = Unescape(p[2]);
					prefs[Unescape(p[0])] = p[1] == "int" ? int.Parse(value) : p[1] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
				}
			return prefs;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Prefs())
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs().Remove(key)) Save(); }
		/// <summary>
		/// Each set writes the whole file at once, whereas Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		public static void SetString(string key, string value) { Prefs()[key] = value ?? ""; Save(); }
		public static void SetInt(string key, int value) { Prefs()[key] = value; Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Prefs().TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs().TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
	}

	public static class Resources
	{
		/// <summary>The folder Resources.Load reads (the project's Resources/).</summary>
		public static string RootPath = "Resources";
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExt = { ".txt", ".xml", ".json", ".bytes" };

		internal static void ClearCache() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			string key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out o))
				return o;
			string file = Path.Combine(RootPath, path);
			if (File.Exists(file + ".prefab") && (type == typeof(Object) || type == typeof(GameObject)))
			{
				List<GameObject> roots = Description.Build(File.ReadAllText(file + ".prefab"), true);
				o = roots[0];
			}
			else if (File.Exists(file + ".png") && (type == typeof(Object) || typeof(Texture).IsAssignableFrom(type)))
			{
				Texture2D tex = new Texture2D(4, 4);
				tex.LoadImage(File.ReadAllBytes(file + ".png"));
				o = tex;
			}
			else
			{
				string text = textExt.Select(e => file + e).FirstOrDefault(File.Exists);
				if (text != null && (type == typeof(Object) || type == typeof(TextAsset)))
					o = new TextAsset(File.ReadAllText(text)) { name = Path.GetFileName(path) };
			}
			if (o != null)
			{
				o.name = Path.GetFileName(path);
				cache[key] = o;
			}
			return o;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static void UnloadUnusedAssets() { }
	}

	public static class QualitySettings
	{
		public static int vSyncCount, antiAliasing, shadowCascades;
		public static float shadowDistance;
		/// <summary>
		/// Both overloads do nothing, whereas Unity switches the active quality level.
		/// </summary>
		public static void SetQualityLevel(int index) { }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed value, whereas Unity reports the device's memory in megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 2048; } }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Any name but Default gives 8, whereas Unity gives the layer's own index, or -1 for a
		/// name that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : 8; }
	}
}
