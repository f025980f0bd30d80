using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new run of the player: no objects, scenes, settings or records.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		ConsumablesCache.OnWoolChanged = null;
		ConsumablesCache.OnCoinsChanged = null;
		ConsumablesCache.OnPotsChanged = null;
		ConsumablesCache.ForceRefresh();
		PrefsCache.HardMode = false;
	}

	/// <summary>An object as a scene holds it, under an optional parent.</summary>
	protected static GameObject Make(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	protected static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>Builds a scene named name and loads it, as the player loads its first scene.</summary>
	protected static void Load(string name, Action build)
	{
		Host.AddScene(name, build);
		Host.LoadScene(name);
		Host.Frame();
	}

	protected static void AssertNoExceptions()
	{
		Assert.DoesNotContain(Host.Logs, l => l.Key == LogType.Exception);
	}
}
