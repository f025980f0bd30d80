// Stand-in for the Unity player's inner loop: the scene's objects, the messages found by name, coroutines,
// copies and destruction, and the frame with its fixed steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Component> pendingStart = new List<Component>();
		internal static bool building;
		internal static int fixedSteps;
		static bool inEndOfFrame;
		static float fixedAccumulator;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingStart.Clear();
			building = false;
			fixedSteps = 0;
			fixedAccumulator = 0;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (!methods.TryGetValue((type, name), out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
				found = list.ToArray();
				methods[(type, name)] = found;
			}
			return found;
		}

		internal static bool Has(Component c, string name) { return Methods(c.GetType(), name).Length > 0; }

		/// <summary>Calls the method of that name, with the argument when it takes one, and gives what it returns.</summary>
		internal static object Invoke(Component c, string name, object arg)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0)
				return null;
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg != null ? 1 : 0)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>A message: calls the method if the component has it (a returned IEnumerator runs as a coroutine) and says whether it had it.</summary>
		internal static bool Send(Component c, string name, object arg)
		{
			if (!Has(c, name))
				return false;
			IEnumerator routine = Invoke(c, name, arg) as IEnumerator;
			if (routine != null && c is MonoBehaviour)
				StartCoroutine((MonoBehaviour)c, routine);
			return true;
		}

		static void Call(Component c, string name) { Send(c, name, null); }

		// ---- activity ----

		static bool ShouldRun(Component c)
		{
			GameObject go = c.m_gameObject;
			return c.awoken && !c.destroyed && go.activeSelf && !go.prefab && !go.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		internal static void Refresh(Behaviour b)
		{
			if (b.awoken)
				UpdateRunning(b);
		}

		static void UpdateRunning(Component c)
		{
			bool run = ShouldRun(c);
			if (run == c.running)
				return;
			c.running = run;
			if (run)
			{
				Call(c, "OnEnable");
				if (!c.started && !pendingStart.Contains(c))
					pendingStart.Add(c);
			}
			else
				Call(c, "OnDisable");
		}

		/// <summary>The object's own flag or prefab state changed: wakes its components the first time, then enables or disables them.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.activeSelf && !go.prefab && !go.deferAwake)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!c.awoken && !c.destroyed)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
					if (go.activeSelf)
						UpdateRunning(c);
				}
			}
			else
			{
				if (!go.activeSelf)
					coroutines.RemoveAll(co => co.owner.m_gameObject == go);
				foreach (Component c in go.components.ToArray())
					UpdateRunning(c);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(rc.m_Type0) == null)
					AddComponent(go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.components.Add(c);
			if (go.activeSelf && !go.prefab && !go.deferAwake && go.transform != null)
			{
				c.awoken = true;
				Call(c, "Awake");
				UpdateRunning(c);
			}
			return c;
		}

		/// <summary>Wakes, in the order they were made, the objects that a scene build made.</summary>
		internal static void AwakeDeferred()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.deferAwake)
				{
					go.deferAwake = false;
					if (!go.destroyed)
						Refresh(go);
				}
		}

		internal static Object[] FindAll(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || (!includeInactive && !go.activeSelf))
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				found.AddRange(go.GetComponents(type));
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}

		// ---- copies ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = Copy(source, null, map, made);
			copy.name = source.name + "(Clone)";
			foreach (GameObject go in made)
				foreach (Component c in go.components)
					Remap(c, c.GetType(), map, 0);
			foreach (GameObject go in made)
				foreach (Component c in go.components)
					c.OnCloned();
			Transform t = copy.transform;
			t.localPosition = position ?? source.transform.position;
			t.localRotation = rotation ?? source.transform.rotation;
			foreach (GameObject go in made)
			{
				go.deferAwake = building;
				objects.Add(go);
			}
			if (!building)
				foreach (GameObject go in made)
					Refresh(go);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			made.Add(go);
			foreach (Component c in source.components)
			{
				if (c.destroyed)
					continue;
				// MemberwiseClone carries over every field, including private and non-serialized
				// ones. Unity's Instantiate copies only serialized fields and leaves the others at
				// their initial values in the clone.
				Component k = (Component)CloneMethod.Invoke(c, null);
				k.m_gameObject = go;
				k.awoken = k.started = k.running = false;
				go.components.Add(k);
				map[c] = k;
				if (k is Transform)
				{
					Transform kt = (Transform)k;
					go.transform = kt;
					kt.children = new List<Transform>();
					kt.m_parent = parent;
					if (parent != null)
						parent.children.Add(kt);
				}
			}
			foreach (Transform child in source.transform.children)
				if (!child.destroyed)
					Copy(child.gameObject, go.transform, map, made);
			return go;
		}

		static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void Remap(object target, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly == typeof(Object).Assembly && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)))
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					object r = Copied(v, f.FieldType, map, depth);
					if (!ReferenceEquals(r, v))
						f.SetValue(target, r);
				}
			}
		}

		static object Copied(object v, Type declared, Dictionary<object, object> map, int depth)
		{
			if (v == null || depth > 8)
				return v;
			object mapped;
			if (v is Object)
				return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array && !(v is string))
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Copied(a.GetValue(i), a.GetType().GetElementType(), map, depth + 1), i);
				return a;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v)
					list.Add(Copied(e, vt.GetGenericArguments()[0], map, depth + 1));
				return list;
			}
			if (vt.IsClass && (vt.Attributes & TypeAttributes.Serializable) != 0 && !(v is string) && !(v is Delegate) && vt.Assembly != typeof(object).Assembly)
			{
				object k = CloneMethod.Invoke(v, null);
				Remap(k, vt, map, depth + 1);
				return k;
			}
			return v;
		}

		// ---- destruction ----

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
				return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToArray())
				{
					GameObject g = t.gameObject;
					foreach (Component c in g.components.ToArray())
						DestroyComponent(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.m_parent != null)
					go.transform.m_parent.children.Remove(go.transform);
			}
			else if (obj is Transform)
				DestroyNow(((Transform)obj).gameObject);
			else if (obj is Component)
			{
				DestroyComponent((Component)obj);
				((Component)obj).m_gameObject.components.Remove((Component)obj);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.running)
			{
				c.running = false;
				Call(c, "OnDisable");
			}
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == c);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (!owner.m_gameObject.activeSelf || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.wait = co.routine.Current;
			co.waitFrame = Time.frameCount + (inEndOfFrame ? 1 : 0);
			co.waitFixed = fixedSteps;
			WaitForSeconds ws = co.wait as WaitForSeconds;
			if (ws != null)
				ws.until = Time.time + ws.seconds;
		}

		enum Phase { Fixed, Update, EndOfFrame }

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.wait;
			if (w is WaitForFixedUpdate)
				return phase == Phase.Fixed && fixedSteps > co.waitFixed;
			if (w is WaitForEndOfFrame)
				return phase == Phase.EndOfFrame && Time.frameCount >= co.waitFrame;
			if (phase != Phase.Update || Time.frameCount <= co.waitFrame)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= ((WaitForSeconds)w).until;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is IYieldWait)
				return !((IYieldWait)w).keepWaiting;
			return true;
		}

		static void RunCoroutines(Phase phase)
		{
			inEndOfFrame = phase == Phase.EndOfFrame;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co))
					continue;
				if (co.owner.destroyed || !co.owner.m_gameObject.activeSelf)
				{
					coroutines.Remove(co);
					continue;
				}
				if (Ready(co, phase))
					Resume(co);
			}
			inEndOfFrame = false;
		}

		// ---- the frame ----

		static void Broadcast(string message)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeSelf)
					continue;
				foreach (Component c in go.components.ToArray())
					if (c.running && c.started && ShouldRun(c) && Has(c, message))
						Call(c, message);
			}
		}

		/// <summary>Sends a message to every running script, as Application.Quit and pauses do.</summary>
		internal static void BroadcastAll(string message, object arg)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeSelf)
					foreach (Component c in go.components.ToArray())
						if (c.running && c is MonoBehaviour)
							Send(c, message, arg);
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				Component[] batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (Component c in batch)
				{
					if (c.started || c.destroyed)
						continue;
					if (!ShouldRun(c))
						continue;
					c.started = true;
					Call(c, "Start");
				}
			}
		}

		internal static void Frame()
		{
			// Every frame lasts exactly 0.02 s, and realtimeSinceStartup advances by the same
			// step. Unity takes these from the clock, so frame length there varies.
			const float step = 0.02f;
			Time.frameCount++;
			Time.unscaledDeltaTime = step;
			Time.realtimeSinceStartup += step;
			Time.frameDelta = step * Time.timeScale;
			Time.time += Time.frameDelta;
			Input.BeginFrame();
			RunStarts();
			fixedAccumulator += Time.frameDelta;
			// At timeScale 1 each frame adds 0.02 and each pass removes 0.02, so exactly one
			// FixedUpdate and one physics step run per frame. At timeScale 0.5 a step runs every
			// second frame, and at 0 none runs. In Unity the number of steps per frame follows
			// real frame time.
			while (fixedAccumulator >= step - 1e-5f)
			{
				fixedAccumulator -= step;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Simulate();
				Time.inFixedStep = false;
				fixedSteps++;
				RunCoroutines(Phase.Fixed);
			}
			RunStarts();
			Broadcast("Update");
			RunCoroutines(Phase.Update);
			Broadcast("LateUpdate");
			// OnGUI is called once per frame here. Unity calls it at least twice per frame, for
			// the layout and repaint events, and again for input events.
			Broadcast("OnGUI");
			GUI.EndFrame();
			RunCoroutines(Phase.EndOfFrame);
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (Time.time >= d.Value)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			Application.EndFrame();
			Input.EndFrame();
		}
	}
}
