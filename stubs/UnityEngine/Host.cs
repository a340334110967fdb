// Stand-in for Unity's UnityEngine player loop: the frame driver, life-cycle calls, coroutines, Invoke, Destroy,
// the scene table and the blank placeholders that stand for assets the project doesn't ship.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// What Unity keeps to itself, opened for the start program and the tests.
	public static class EngineHost
	{
		// Real time slept after each frame, so that sockets and HTTP progress between frames.
		public static int FrameSleepMs = 1;

		public static int FrameCount { get { return Time.frameCount; } }
		public static void RegisterScene(string name, Action build) { Runtime.s_scenes[name] = build; }
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Runtime.Frame(); }
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			if (done()) return true;
			for (int i = 0; i < maxFrames; i++)
			{
				Runtime.Frame();
				if (done()) return true;
			}
			return false;
		}
		public static Object LoadPlaceholder(string path, Type type) { return Placeholders.Load(path, type); }
		// The placeholder holds only the children it has (a shipped object's known parts): Find makes no more under it.
		public static void Close(GameObject placeholder) { placeholder.m_closed = true; }
		public static void Reset() { Runtime.Reset(); }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame advances by this fixed step (times timeScale for deltaTime), where Unity
		/// measures each frame's real duration.
		/// </summary>
		internal const float Step = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// Counted from frames, not the wall clock, so the FrameSleepMs pause and slow frames don't
		/// add to it, unlike Unity's real time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// The frame loop here steps by Step and never reads this value.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = Step;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	static class Runtime
	{
		internal const int WAIT_FRAME = 0, WAIT_SECONDS = 1, WAIT_END = 2, WAIT_FIXED = 3, WAIT_ON = 4;

		sealed class Pending { internal MonoBehaviour mb; internal string name; internal float at, rate; internal bool gone; }

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Pending> s_invokes = new List<Pending>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static readonly List<AsyncOperation> s_loads = new List<AsyncOperation>();
		internal static string s_activeScene = "";
		static int s_callDepth;
		static double s_time;
		static bool s_building, s_inEnd, s_inFixed;

		// Components added by the scene builder itself (not by game code it sets off) get their null fields filled.
		internal static bool FillingScene { get { return s_building && s_callDepth == 0; } }

		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static void AddBehaviour(MonoBehaviour mb) { s_behaviours.Add(mb); }

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>(s_objects.Count);
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed) list.Add(go);
			return list;
		}

		// ---- reflection ----
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
				if (found != null) break;
			}
			s_methods[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			s_callDepth++;
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			finally { s_callDepth--; }
			return null;
		}

		static void Magic(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			object r = Call(mb, m, null);
			if (name == "Start" && r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
		}

		// ---- life cycle ----
		internal static void ActivateAdded(MonoBehaviour mb)
		{
			if (mb.m_gameObject.m_asset) return;
			if (FillingScene) { mb.m_deferred = true; s_deferred.Add(mb); return; }
			if (mb.m_gameObject.activeInHierarchy) Activate(mb);
		}

		internal static void ActivateNew(GameObject root)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true)) list.Add(mb);
			foreach (MonoBehaviour mb in list)
				if (!mb.m_destroyed) ActivateAdded(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.m_deferred || mb.m_gameObject.m_asset) return;
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Magic(mb, "Awake");
			}
			if (!mb.m_destroyed && mb.m_enabled && !mb.m_live && mb.m_gameObject.activeInHierarchy)
			{
				mb.m_live = true;
				Magic(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb, bool objectGoes)
		{
			if (mb.m_live)
			{
				mb.m_live = false;
				Magic(mb, "OnDisable");
			}
			if (objectGoes) StopCoroutines(mb, c => true);
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(go, list);
			return list;
		}
		static void AddSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.m_transform.m_children.ToArray()) AddSubtree(t.m_gameObject, list);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool now)
		{
			if (go.m_asset) return;
			foreach (GameObject g in Subtree(go))
			{
				if (g.m_destroyed || g.activeInHierarchy != now) continue;
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed) continue;
					if (now) Activate(mb); else Deactivate(mb, true);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.m_deferred || !mb.m_awoken || mb.m_gameObject.m_asset || !mb.m_gameObject.activeInHierarchy) return;
			if (mb.m_enabled && !mb.m_live) { mb.m_live = true; Magic(mb, "OnEnable"); }
			else if (!mb.m_enabled && mb.m_live) { mb.m_live = false; Magic(mb, "OnDisable"); }
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float at) { s_destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		/// <summary>Whether the object is to be destroyed at the end of this frame (a Destroy without delay).</summary>
		internal static bool IsDying(Object obj)
		{
			foreach (KeyValuePair<Object, float> d in s_destroys)
				if (d.Key == (object)obj && d.Value <= Time.time) return true;
			return false;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject) DestroyObjectTree((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Deactivate(mb, true);
				if (mb.m_awoken) Magic(mb, "OnDestroy");
				CancelInvoke(mb, null);
			}
			c.m_destroyed = true;
			if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
		}

		static void DestroyObjectTree(GameObject go)
		{
			List<GameObject> tree = Subtree(go);
			foreach (GameObject g in tree)
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed) Deactivate((MonoBehaviour)c, true);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						if (mb.m_awoken) Magic(mb, "OnDestroy");
						StopCoroutines(mb, x => true);
						CancelInvoke(mb, null);
					}
					c.m_destroyed = true;
				}
				g.m_destroyed = true;
			}
			Transform t = go.m_transform;
			if (t.m_parent != null) { t.m_parent.m_children.Remove(t); t.m_parent = null; }
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) { Debug.LogError("Coroutine couldn't be started: routine is null"); return null; }
			if (mb.m_destroyed || mb.m_gameObject.m_asset || !mb.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = mb;
			co.m_root = routine;
			co.m_methodName = name;
			co.m_stack.Push(routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.m_done)
			{
				if (co.m_stack.Count == 0) { co.m_done = true; return; }
				IEnumerator e = co.m_stack.Peek();
				bool moved;
				s_callDepth++;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.m_done = true; return; }
				finally { s_callDepth--; }
				if (co.m_done) return;
				if (!moved) { co.m_stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { co.m_wait = WAIT_SECONDS; co.m_until = Time.time + ((WaitForSeconds)y).m_Seconds; }
				else if (y is WaitForEndOfFrame) { co.m_wait = WAIT_END; co.m_frame = s_inEnd ? Time.frameCount + 1 : Time.frameCount; }
				else if (y is WaitForFixedUpdate) { co.m_wait = WAIT_FIXED; co.m_frame = s_inFixed ? Time.frameCount + 1 : Time.frameCount; }
				else if (y is Coroutine || y is AsyncOperation) { co.m_wait = WAIT_ON; co.m_on = y; }
				else { co.m_wait = WAIT_FRAME; co.m_frame = Time.frameCount + 1; }
				return;
			}
		}

		static bool Ready(Coroutine co, int phase)
		{
			if (co.m_done || co.m_wait != phase) return false;
			switch (phase)
			{
				case WAIT_FRAME: return Time.frameCount >= co.m_frame;
				case WAIT_SECONDS: return Time.time >= co.m_until - 1E-04f;
				case WAIT_ON:
					Coroutine other = co.m_on as Coroutine;
					return other != null ? other.m_done : ((AsyncOperation)co.m_on).isDone;
				default: return Time.frameCount >= co.m_frame;
			}
		}

		static void Resume(params int[] phases)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (co.m_owner.m_destroyed) { co.m_done = true; continue; }
				foreach (int p in phases)
					if (Ready(co, p)) { Step(co); break; }
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_coroutines)
				if (co.m_owner == (object)mb && !co.m_done && which(co)) co.m_done = true;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			s_invokes.Add(new Pending { mb = mb, name = name, at = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Pending p in s_invokes)
				if (p.mb == (object)mb && (name == null || p.name == name)) p.gone = true;
		}

		static void RunInvokes()
		{
			foreach (Pending p in s_invokes.ToArray())
			{
				if (p.gone || p.at > Time.time + 1E-04f) continue;
				if (p.mb.m_destroyed) { p.gone = true; continue; }
				if (p.rate >= 0f) p.at += Math.Max(p.rate, Time.Step); else p.gone = true;
				MethodInfo m = FindMethod(p.mb.GetType(), p.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.mb.GetType().Name + "." + p.name + " couldn't be called.");
				else Call(p.mb, m, null);
			}
			s_invokes.RemoveAll(p => p.gone);
		}

		// ---- the frame ----
		static void Each(string name, bool startedOnly)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_live && !mb.m_destroyed && (mb.m_started || !startedOnly)) Magic(mb, name);
		}

		internal static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = Time.Step;
			Time.deltaTime = Time.Step * Time.timeScale;
			s_time += Time.deltaTime;
			Time.time = (float)s_time;
			Time.unscaledTime = Time.frameCount * Time.Step;

			Input.BeginFrame();
			SceneLoads();

			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_live && !mb.m_destroyed && !mb.m_started) { mb.m_started = true; Magic(mb, "Start"); }

			// FixedUpdate runs exactly once per frame whenever time is not stopped, where Unity
			// runs it as many times as fixed steps fit in the frame.
			if (Time.timeScale > 0f)
			{
				Each("FixedUpdate", true);
				Collider.Step();
				s_inFixed = true;
				Resume(WAIT_FIXED);
				s_inFixed = false;
			}
			Each("Update", true);
			RunInvokes();
			Resume(WAIT_FRAME, WAIT_SECONDS, WAIT_ON);
			Each("LateUpdate", true);
			s_inEnd = true;
			Resume(WAIT_END);
			s_inEnd = false;

			foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
				if (d.Value <= Time.time) { s_destroys.Remove(d); DestroyNow(d.Key); }

			Input.EndFrame();
			s_coroutines.RemoveAll(c => c.m_done);
			s_behaviours.RemoveAll(b => b.m_destroyed);
			s_objects.RemoveAll(g => g.m_destroyed);
			if (EngineHost.FrameSleepMs > 0) Thread.Sleep(EngineHost.FrameSleepMs);
		}

		// ---- scenes ----
		static void SceneLoads()
		{
			while (s_loads.Count > 0)
			{
				AsyncOperation op = s_loads[0];
				// An async load climbs by 0.3 progress a frame up to 0.9 instead of tracking real
				// loading, then loads whole on a later frame once allowSceneActivation is set.
				if (!op.m_sync && op.m_progress < 0.9f) { op.m_progress = Math.Min(0.9f, op.m_progress + 0.3f); return; }
				if (!op.allowSceneActivation) return;
				s_loads.RemoveAt(0);
				LoadNow(op.m_scene);
				op.m_progress = 1f;
				op.m_done = true;
			}
		}

		static void LoadNow(string name)
		{
			foreach (GameObject go in SceneObjects())
				if (go.m_transform.m_parent == null && !go.m_keepOnLoad) DestroyNow(go);
			s_activeScene = name;
			s_building = true;
			// A name never registered throws here and is logged after the old scene's roots are
			// already gone, where Unity's load of an unknown scene leaves the current one
			// standing.
			try { s_scenes[name](); }
			catch (Exception e) { Debug.LogException(e); }
			finally { s_building = false; }
			MonoBehaviour[] waiting = s_deferred.ToArray();
			s_deferred.Clear();
			foreach (MonoBehaviour mb in waiting)
			{
				mb.m_deferred = false;
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Activate(mb);
			}
		}

		internal static void Reset()
		{
			// An OnDestroy may create objects (a singleton's getInstance): they go too, so none outlives the world.
			for (int pass = 0; pass < 5 && SceneObjects().Count > 0; pass++)
				foreach (GameObject go in SceneObjects())
					if (go.m_transform.m_parent == null) DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_deferred.Clear();
			s_scenes.Clear();
			s_loads.Clear();
			s_activeScene = "";
			s_building = false;
			Placeholders.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Random.InitState(0);
			Time.frameCount = 0;
			s_time = 0;
			Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
		}
	}

	// Blank stand-ins for whatever the project doesn't ship (prefabs, art, sound).
	static class Placeholders
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static int s_depth;

		internal static void Clear() { s_loaded.Clear(); }

		internal static Object Load(string path, Type type)
		{
			if (type == null) type = typeof(GameObject);
			// Object and GameObject ask for the same prefab (Resources.Load(path), LoadAsset(name)).
			string key = (type == typeof(Object) ? typeof(GameObject) : type).FullName + "|" + path;
			Object found;
			// Unity's Resources.Load gives null for a path with no asset; here every path gives a
			// blank, made once and then handed back for the same type and path until Clear.
			if (s_loaded.TryGetValue(key, out found) && found != null) return found;
			string name = path ?? "";
			int slash = name.LastIndexOf('/');
			if (slash >= 0) name = name.Substring(slash + 1);
			int dot = name.LastIndexOf('.');
			if (dot > 0) name = name.Substring(0, dot);
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, false);
				go.m_placeholder = true;
				go.m_asset = true;
				found = go;
				// A component type is answered with a component on a blank prefab object, which
				// FindOrMake adds.
				if (typeof(Component).IsAssignableFrom(type)) found = go.FindOrMake(type);
			}
			else found = MakeBlank(type, name);
			s_loaded[key] = found;
			return found;
		}

		internal static Object MakeBlank(Type type, string name)
		{
			// Abstract types, plain Object and components can't be made standalone, so they get
			// null.
			if (type.IsAbstract || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		internal static GameObject MakeChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, !parent.m_asset);
			go.m_placeholder = true;
			go.m_asset = parent.m_asset;
			go.m_transform.m_parent = parent.m_transform;
			parent.m_transform.m_children.Add(go.m_transform);
			return go;
		}

		internal static Type TypeByName(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
				if (found != null) break;
			}
			s_types[name] = found;
			return found;
		}

		// Null serialized fields of the game's own component types get blanks: a placeholder child for an object
		// reference, an empty array or list for a collection. A field declared to default to null ([DefaultValue(null)],
		// one a prefab may leave unset) stays null.
		internal static void Fill(Component c)
		{
			// Nesting is capped, so blank components holding blank components stop filling after
			// four levels of Fill; deeper fields stay null.
			if (s_depth > 3) return;
			s_depth++;
			try
			{
				foreach (FieldInfo f in Cloner.SerializedFields(c.GetType(), false))
				{
					if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.GetValue(c) != null) continue;
					System.ComponentModel.DefaultValueAttribute unset = (System.ComponentModel.DefaultValueAttribute)Attribute.GetCustomAttribute(f, typeof(System.ComponentModel.DefaultValueAttribute));
					if (unset != null && unset.Value == null) continue;
					// Unity's serializer leaves a missing object reference null and only gives
					// empty arrays and lists; this also fills object references with blank
					// children.
					Type ft = f.FieldType;
					if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (typeof(Object).IsAssignableFrom(ft))
					{
						Object blank = Blank(c.gameObject, ft, f.Name);
						if (blank != null) f.SetValue(c, blank);
					}
				}
			}
			finally { s_depth--; }
		}

		// An abstract field type gets its nearest concrete subclass, as a scene would hold one.
		static readonly Dictionary<Type, Type> s_concrete = new Dictionary<Type, Type>();

		internal static Type Concrete(Type type)
		{
			Type best;
			if (s_concrete.TryGetValue(type, out best)) return best;
			int bestDepth = int.MaxValue;
			foreach (Type t in type.Assembly.GetTypes())
			{
				if (t.IsAbstract || !type.IsAssignableFrom(t)) continue;
				int depth = 0;
				for (Type b = t; b != type; b = b.BaseType) depth++;
				// The fewest base steps wins, and strict less-than keeps the first type listed on
				// a tie: a direct subclass at depth 1 beats its own subclass at depth 2.
				if (depth < bestDepth) { best = t; bestDepth = depth; }
			}
			s_concrete[type] = best;
			return best;
		}

		static Object Blank(GameObject owner, Type type, string name)
		{
			if (type == typeof(GameObject)) return MakeChild(owner, name);
			if (type == typeof(Transform)) return MakeChild(owner, name).transform;
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) type = Concrete(type);
				// With no concrete subclass in the assembly, the field stays null.
				if (type == null) return null;
				return MakeChild(owner, name).FindOrMake(type);
			}
			return MakeBlank(type, name);
		}
	}
}
