// Stand-in for Unity's player services: Time, Input, PlayerPrefs, Application, Debug, Resources, Screen and
// SystemInfo, kept in memory for the run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameDelta;
		internal static bool inFixedStep;
		internal static float levelLoadTime;

		public static float time { get; internal set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		/// <summary>
		/// Always 0.02 here, which is Unity's default, and read-only, while Unity lets a script set
		/// it.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; internal set; }
		/// <summary>This frame's real time, which runs on at timeScale 0.</summary>
		internal static float unscaledDeltaTime;

		internal static void Reset()
		{
			frameDelta = 0;
			inFixedStep = false;
			levelLoadTime = 0;
			time = 0;
			timeScale = 1f;
			realtimeSinceStartup = 0;
			frameCount = 0;
			unscaledDeltaTime = 0;
		}
	}

	public enum KeyCode { None = 0, C = 99, X = 120, Z = 122, Escape = 27 }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Press(KeyCode key) { held.Add(key); pressed.Add(key); }
		internal static void Release(KeyCode key) { held.Remove(key); released.Add(key); }

		internal static void BeginFrame()
		{
			down = pressed;
			up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			pressed.Clear();
			released.Clear();
			down.Clear();
			up.Clear();
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static bool pendingAdditive;
		internal static LogCallback logCallback;

		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return pendingLevel != null; } }

		public static void LoadLevel(string name) { Queue(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { Queue(name, false); return new AsyncOperation(); }
		public static void LoadLevelAdditive(string name) { Queue(name, true); }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return scenes.ContainsKey(levelName); }

		static void Queue(string name, bool additive)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
			pendingAdditive = additive;
		}

		/// <summary>The player quits once: the first call sends OnApplicationQuit, later ones do nothing.</summary>
		public static void Quit()
		{
			if (Host.Quitted)
				return;
			Engine.BroadcastAll("OnApplicationQuit", null);
			Host.Quitted = true;
		}

		/// <summary>
		/// Records the address in Host.OpenedUrls and opens nothing, unlike Unity, which opens it
		/// in the browser.
		/// </summary>
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
		/// <summary>
		/// Records the file name only: no image is written and superSize is ignored. Unity saves a
		/// screenshot at that scale.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) { Host.Screenshots.Add(filename); }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		/// <summary>Builds the named scene: alone, after every object not kept is destroyed, or beside the current one.</summary>
		internal static void Load(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.transform.m_parent == null && !go.keep && !go.destroyed)
						Engine.DestroyNow(go);
				Engine.coroutines.RemoveAll(c => c.owner.destroyed);
				loadedLevelName = name;
				Time.levelLoadTime = Time.time;
			}
			Engine.building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				Engine.building = false;
			}
			Engine.AwakeDeferred();
		}

		internal static void EndFrame()
		{
			if (pendingLevel == null)
				return;
			string name = pendingLevel;
			pendingLevel = null;
			Load(name, pendingAdditive);
		}

		internal static void Reset()
		{
			scenes.Clear();
			pendingLevel = null;
			logCallback = null;
			platform = RuntimePlatform.Android;
			loadedLevelName = "";
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? ""); }

		static void Write(object message, LogType type, string stackTrace = "")
		{
			string text = message == null ? "Null" : message.ToString();
			Host.Logs.Add(new KeyValuePair<LogType, string>(type, type == LogType.Exception ? text + "\n" + stackTrace : text));
			if (Application.logCallback != null)
				Application.logCallback(text, stackTrace, type);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance) { Object o = Load(path); return systemTypeInstance.IsInstanceOfType(o) ? o : null; }
		/// <summary>Inactive objects too.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.FindAll(type, true); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	/// <summary>
	/// Fixed text and a shader level of 20 here, whatever the machine, while Unity reports the
	/// device it runs on.
	/// </summary>
	public static class SystemInfo
	{
		public static string deviceName { get { return "Stand-in device"; } }
		public static string graphicsDeviceName { get; internal set; } = "Stand-in renderer";
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
		public static string graphicsDeviceVersion { get; internal set; } = "OpenGL ES 2.0 stand-in";
		public static int graphicsShaderLevel { get { return 20; } }
	}
}
