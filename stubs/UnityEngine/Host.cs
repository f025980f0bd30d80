// The host that stands in for the Unity player around the game: it names the build's scenes, loads one,
// presses keys, taps buttons as NGUI's UICamera does, and steps frames. The example and the tests drive
// the engine stand-in through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static bool Quitted;
		public static List<string> OpenedUrls = new List<string>();
		public static List<string> Screenshots = new List<string>();
		public static List<KeyValuePair<LogType, string>> Logs = new List<KeyValuePair<LogType, string>>();

		/// <summary>Forgets every object, scene, setting and record: a new run of the player.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Application.Reset();
			Time.Reset();
			Input.Reset();
			Random.source = new System.Random(1);
			PlayerPrefs.DeleteAll();
			Resources.assets.Clear();
			GUI.EndFrame();
			Physics.ResetState();
			AudioSource.ResetState();
			AndroidJavaObject.Calls.Clear();
			WWW.Requests.Clear();
			GoogleIAB.TestReset();
			DisplayMetricsAndroid.Density = 160f;
			Screen.width = 1280;
			Screen.height = 720;
			SetGraphicsDevice("Stand-in renderer", "OpenGL ES 2.0 stand-in");
			Quitted = false;
			OpenedUrls.Clear();
			Screenshots.Clear();
			Logs.Clear();
		}

		public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>The device's renderer and its graphics API version, as SystemInfo answers them.</summary>
		public static void SetGraphicsDevice(string name, string version)
		{
			SystemInfo.graphicsDeviceName = name;
			SystemInfo.graphicsDeviceVersion = version;
		}

		/// <summary>Names a scene of the build with the code that builds it.</summary>
		public static void AddScene(string name, Action build) { Application.scenes[name] = build; }

		/// <summary>Loads a scene of the build now, as the player's first scene.</summary>
		public static void LoadScene(string name) { Application.Load(name, false); }

		public static void Frame() { Engine.Frame(); }

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Frame();
		}

		/// <summary>Steps frames for that many seconds of real time.</summary>
		public static void Seconds(float seconds) { Frames(Mathf.CeilToInt(seconds / 0.02f - 1e-3f)); }

		public static void KeyDown(KeyCode key) { Input.Press(key); }
		public static void KeyUp(KeyCode key) { Input.Release(key); }

		/// <summary>Presses and releases a key over two frames.</summary>
		public static void PressKey(KeyCode key)
		{
			KeyDown(key);
			Frame();
			KeyUp(key);
			Frame();
		}

		/// <summary>A tap on a button, as NGUI's UICamera sends it.</summary>
		public static void Tap(GameObject button)
		{
			Press(button, true);
			Press(button, false);
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		public static void Press(GameObject button, bool pressed) { button.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }

		/// <summary>A click at a screen point, seen by GUI.Button in the next frame's OnGUI.</summary>
		public static void Click(float x, float y)
		{
			GUI.click = new Vector2(x, y);
			Frame();
		}

		public static void SetVisible(GameObject go, bool visible) { go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver); }

		/// <summary>Keeps an object as a prefab: out of the scene, while its copies join it.</summary>
		public static void MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.gameObject.prefab = true;
				Engine.objects.Remove(t.gameObject);
			}
		}

		public static void AddResource(string path, Object asset) { Resources.assets[path] = asset; }

		public static void Pause(bool paused) { Engine.BroadcastAll("OnApplicationPause", paused); }
	}
}
