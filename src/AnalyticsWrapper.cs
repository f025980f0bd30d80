/*
 * Static bridge to an Android analytics library through Unity's Java interop. InitGA must run
 * first: it gets the library instance from the current Unity activity, a tracker for the given id
 * and the service manager. It also hooks Unity's log so errors and exceptions are sent as events.
 * Every send uses the tracker InitGA stores, so InitGA must run before any of them.
 */
using System;
using UnityEngine;

public static class AnalyticsWrapper
{
	private static AndroidJavaObject j_gaInst;
	private static AndroidJavaObject j_gaTrackerInst;
	private static AndroidJavaObject j_GAServiceMgrInst;

	/// <summary>
	/// Set by InitGA and cleared by CloseGA. Only GALogHandler reads it.
	/// </summary>
	public static bool Enabled;

	/// <summary>
	/// JNI class name used to wrap C# longs as java.lang.Long objects for tracker calls.
	/// </summary>
	private static string m_longSignature = "java/lang/Long";

	/// <param name="trackingId">"UA-XXXXXXX-Y"</param>
	public static void InitGA(string trackingId)
	{
		AndroidJavaClass j_gaClass = new AndroidJavaClass("com.google.analytics.tracking.android.GoogleAnalytics");
		AndroidJavaClass j_GAServiceManager = new AndroidJavaClass("com.google.analytics.tracking.android.GAServiceManager");
		AndroidJavaClass j_UnityPlayerActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (j_gaClass == null)
		{
			Debug.LogError("ga: Nie znaleziono klasy GA");
		}
		if (j_UnityPlayerActivity == null)
		{
			Debug.LogError("ga: Nie znaleziono klasy UnityPlayer");
		}
		if (j_GAServiceManager == null)
		{
			Debug.LogError("ga: Nie znaleziono klasy GAServiceMgr");
		}

		// currentActivity is UnityPlayer's static field holding the running activity, which is
		// passed to the library's getInstance.
		AndroidJavaObject j_activity = j_UnityPlayerActivity.GetStatic<AndroidJavaObject>("currentActivity");
		if (j_activity == null)
		{
			Debug.LogError("ga: Nie mozna pobrac Activity UnityPlayera");
		}

		j_gaInst = j_gaClass.CallStatic<AndroidJavaObject>("getInstance", j_activity);
		if (j_gaInst == null)
		{
			Debug.LogError("ga: Nie mozna pobrac instance GA");
		}

		j_gaInst.Call("setDebug", true);

		j_gaTrackerInst = j_gaInst.Call<AndroidJavaObject>("getTracker", trackingId);
		if (j_gaTrackerInst == null)
		{
			Debug.LogError("ga: Nie mozna pobrac instance trackera");
		}

		j_GAServiceMgrInst = j_GAServiceManager.CallStatic<AndroidJavaObject>("getInstance");
		if (j_GAServiceMgrInst == null)
		{
			Debug.LogError("ga: Nie mozna pobrac instance GAServiceMgr");
		}

		// Routes every Unity log entry through GALogHandler from here on.
		Application.RegisterLogCallback(GALogHandler);

		// Enabled is set last, so the log handler sends nothing while setup is still running.
		Enabled = true;
	}

	public static void CloseGA()
	{
		Enabled = false;
		j_gaTrackerInst.Call("close");
	}

	public static void DispatchEvents()
	{
		j_GAServiceMgrInst.Call("dispatch");
	}

	/// <param name="hitType">"item" | "event" | "transaction" | "social" | "timing" | "exception" | "appview"</param>
	public static void SendHit(string hitType, params string[] parameters)
	{
		// Parameters are flat key/value pairs: ("k1","v1","k2","v2") gives two entries. A null
		// array or an odd count throws before any Java object is created.
		if (parameters == null || parameters.Length % 2 != 0)
		{
			throw new System.ArgumentException("odd number of parameters");
		}

		AndroidJavaObject j_hashmap = new AndroidJavaObject("java/util/HashMap");
		if (j_hashmap == null)
		{
			Debug.LogError("ga: nie udalo sie stworzyc hashmapy");
		}

		// Steps two at a time, putting parameters[i] as the key and parameters[i+1] as the value.
		// A repeated key keeps the later value, as HashMap.put does.
		for (int i = 0; i < parameters.Length; i += 2)
		{
			string key = parameters[i];
			string value = parameters[i + 1];
			j_hashmap.Call("put", key, value);
		}

		j_gaTrackerInst.Call("send", hitType, j_hashmap);
	}

	public static void SendView(string appScreen)
	{
		j_gaTrackerInst.Call("sendView", appScreen);
	}

	/// <param name="val">0 for none</param>
	public static void SendEvent(string category, string action, string label, long val)
	{
		// The value is passed to sendEvent as a java.lang.Long object built from val.
		AndroidJavaObject j_val = new AndroidJavaObject(m_longSignature, val);
		j_gaTrackerInst.Call("sendEvent", category, action, label, j_val);
	}

	public static void SendEvent(string category, string action, string label)
	{
		// Same call as the four-argument overload, with a Long of 0 as the value.
		AndroidJavaObject j_nullVal = new AndroidJavaObject(m_longSignature, 0L);
		j_gaTrackerInst.Call("sendEvent", category, action, label, j_nullVal);
	}

	/// <param name="category">"UX" | "Loading"</param>
	public static void SendTiming(string category, long intervalInMilliseconds, string name, string label)
	{
		// The interval is wrapped as a Long and passed second, before name and label.
		AndroidJavaObject val = new AndroidJavaObject(m_longSignature, intervalInMilliseconds);
		j_gaTrackerInst.Call("sendTiming", category, val, name, label);
	}

	public static void SendCurrentScene()
	{
		// Sends the current scene name as a view, the same tracker call SendView makes.
		j_gaTrackerInst.Call("sendView", Application.loadedLevelName);
	}

	/// <summary>
	/// Only Error and Exception entries are sent, as events with the log type as category, the
	/// message as action and the stack trace as label. Other log types are dropped, and nothing is
	/// sent while Enabled is false.
	/// </summary>
	private static void GALogHandler(string msg, string stackTrace, LogType type)
	{
		if (!Enabled)
		{
			return;
		}

		if (type == LogType.Error)
		{
			SendEvent(type.ToString(), msg, stackTrace, 0);
		}
		else if (type == LogType.Exception)
		{
			SendEvent(type.ToString(), msg, stackTrace, 0);
		}
	}
}
