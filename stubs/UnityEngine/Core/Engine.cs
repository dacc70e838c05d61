// Stand-in for the Unity engine: the runner that a player drives. It keeps the scene's objects, calls the
// MonoBehaviour messages by reflection (FixedUpdate at each fixed step), runs coroutines and invokes, destroys objects and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<MonoBehaviour> s_deferredAwake = new List<MonoBehaviour>();
		static readonly Queue<KeyValuePair<string, bool>> s_loads = new Queue<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static int s_building;
		static float s_fixedTime;

		/// <summary>Builds a scene's objects by name; answers false for a scene it doesn't know. Set by the player.</summary>
		public static Func<string, bool> SceneBuilder;
		/// <summary>Builds the prefab at a Resources path, or answers null for one it doesn't know. Set by the player.</summary>
		public static Func<string, GameObject> AssetBuilder;
		/// <summary>Called after each scene load with its name and whether it was additive.</summary>
		public static Action<string, bool> SceneLoaded;
		/// <summary>Exceptions thrown by the game's messages and coroutines (logged, and the frame goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly List<string> LoadedScenes = new List<string>();
		internal static bool BuildingAsset;
		internal static List<AsyncOperation> s_loadOps = new List<AsyncOperation>();

		/// <summary>Destroys every object and forgets coroutines and pending loads (for a fresh run); the clock goes on.</summary>
		public static void Reset()
		{
			foreach (var go in RootObjects()) DestroyNow(go);
			s_objects.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
			s_deferredAwake.Clear(); s_loads.Clear(); s_loadOps.Clear(); Exceptions.Clear(); LoadedScenes.Clear();
			AudioSource.Played.Clear(); DeviceDialog.Shown = null;
			Time.Reset();
			Application.loadedLevelName = string.Empty;
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }
		/// <summary>Whether the object, or one above it, is a scene object that the code copies (a template, never shown as such).</summary>
		public static bool IsTemplate(GameObject go) { for (var t = go.transform; t != null; t = t.parent) if (t.gameObject.m_isTemplate) return true; return false; }
		/// <summary>Whether the object belongs to the global objects kept across scene loads (DontDestroyOnLoad), not to the scene.</summary>
		public static bool IsKept(GameObject go) { return go.transform.root.gameObject.m_keepOnLoad; }
		internal static IEnumerable<GameObject> LiveObjects() { return s_objects.Where(g => !g.m_destroyed).ToList(); }
		public static GameObject[] RootObjects() { return LiveObjects().Where(g => g.transform.parent == null).ToArray(); }

		// ---- building a scene: Awake waits until the scene's objects and their fields are all there ----
		public static void BeginBuild() { s_building++; }
		public static void EndBuild()
		{
			if (--s_building > 0) return;
			var list = s_deferredAwake.ToList();
			s_deferredAwake.Clear();
			foreach (var mb in list) if (!mb.m_destroyed && mb.gameObject.IsLive) Wake(mb);
		}

		/// <summary>Makes a detached object that is not in the scene (a prefab or other asset).</summary>
		public static GameObject CreateAsset(string name)
		{
			BuildingAsset = true;
			try { return new GameObject(name); } finally { BuildingAsset = false; }
		}

		// ---- messages ----
		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			if (s_methods.TryGetValue(key, out var found)) return found;
			MethodInfo best = null;
			for (var t = type; t != null && best == null; t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && (best == null || !withArg)) best = m;
					else if (n == 1 && withArg) { best = m; break; }
				}
			}
			s_methods[key] = best;
			return best;
		}

		internal static bool HasMethod(object target, string name) { return FindMethod(target.GetType(), name, false) != null || FindMethod(target.GetType(), name, true) != null; }

		/// <summary>Calls a method by name as the engine would; exceptions are logged. Returns its result.</summary>
		public static object CallMethod(object target, string name, object arg = null, bool withArg = false)
		{
			var m = FindMethod(target.GetType(), name, withArg || arg != null);
			if (m == null) return null;
			var args = m.GetParameters().Length == 1 ? new[] { arg } : null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		static void Message(MonoBehaviour mb, string name)
		{
			var r = CallMethod(mb, name);
			if (r is IEnumerator e && mb.gameObject.IsLive) StartCoroutine(mb, e);
		}

		internal static bool SendMessage(GameObject go, string name, object value)
		{
			bool any = false;
			if (!go.activeInHierarchy) return false;
			foreach (var c in go.m_components.ToList())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed) continue;
				var m = FindMethod(c.GetType(), name, value != null) ?? FindMethod(c.GetType(), name, true);
				if (m == null) continue;
				any = true;
				var r = CallMethod(c, name, value, m.GetParameters().Length == 1);
				if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
			}
			return any;
		}

		// ---- life cycle ----
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Message(mb, "Awake");
				if (mb.m_destroyed || !mb.gameObject.IsLive) return;
			}
			if (mb.enabled) Message(mb, "OnEnable");
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.m_awoken && mb.enabled) Message(mb, "OnDisable");
			StopCoroutines(mb, c => true);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is Animation anim && anim.playAutomatically && c.gameObject.IsLive) anim.Play();
			if (!(c is MonoBehaviour mb) || !c.gameObject.IsLive) return;
			if (s_building > 0) s_deferredAwake.Add(mb);
			else Wake(mb);
		}

		internal static void ActivationChanged(GameObject go, bool wasLive) { Propagate(go, wasLive, go.IsLive); }
		internal static void ParentChanged(GameObject go, bool wasLive) { if (wasLive != go.IsLive) Propagate(go, wasLive, go.IsLive); }

		static void Propagate(GameObject go, bool was, bool now)
		{
			if (was == now) return;
			foreach (var c in go.m_components.ToList())
			{
				if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
				if (now) { if (s_building > 0 && !mb.m_awoken) s_deferredAwake.Add(mb); else Wake(mb); }
				else Sleep(mb);
			}
			foreach (var child in go.transform.m_children.ToList())
				if (child.gameObject.activeSelf) Propagate(child.gameObject, was, now);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !b.gameObject.IsLive) return;
			if (b.enabled) Wake(mb);
			else if (mb.m_awoken) Message(mb, "OnDisable");
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.m_children.ToList()) DestroyNow(child.gameObject);
				bool live = go.IsLive;
				foreach (var c in go.m_components.ToList()) DestroyComponent(c, live);
				go.transform.parent?.m_children.Remove(go.transform);
				go.m_destroyed = true;
				s_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c, c.gameObject.IsLive);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c, bool live)
		{
			if (c is MonoBehaviour mb)
			{
				if (live) Sleep(mb);
				if (mb.m_awoken) CallMethod(mb, "OnDestroy");
				CancelInvoke(mb, null);
			}
			c.m_destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.gameObject == null || !owner.gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var co in s_coroutines.Where(c => c.owner == owner && which(c)).ToList()) Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			s_coroutines.Remove(co);
		}

		// Runs a coroutine until it waits; a yielded IEnumerator runs nested before its parent goes on.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); Finish(co); return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested && !(y is Coroutine)) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.frame = Time.frameCount;
				co.until = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			var y = co.wait;
			if (y is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (y is WaitForSeconds) return Time.time >= co.until;
			if (y is Coroutine other) return other.done;
			if (y is AsyncOperation op) return op.isDone;
			if (y is WWW www) return www.isDone;
			if (y is CustomYieldInstruction cy) return !cy.keepWaiting;
			return co.frame < Time.frameCount;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in s_coroutines.ToList())
			{
				if (co.done || !Ready(co, endOfFrame)) continue;
				if (co.owner.m_destroyed || !co.owner.gameObject.IsLive) { Finish(co); continue; }
				Step(co);
			}
		}

		// ---- invoke ----
		class InvokeEntry { public MonoBehaviour owner; public string name; public float at; public float repeat; }

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { owner = mb, name = name, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_invokes.RemoveAll(i => i.owner == mb && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return s_invokes.Any(i => i.owner == mb && (name == null || i.name == name)); }

		static void RunInvokes()
		{
			foreach (var i in s_invokes.ToList())
			{
				if (!s_invokes.Contains(i) || Time.time < i.at) continue;
				if (i.owner.m_destroyed) { s_invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.at += i.repeat; else s_invokes.Remove(i);
				if (i.owner.gameObject.IsLive) Message(i.owner, i.name);
			}
		}

		// ---- scenes ----
		internal static void RequestLoad(string name, bool additive, AsyncOperation op = null)
		{
			s_loads.Enqueue(new KeyValuePair<string, bool>(name, additive));
			if (op != null) s_loadOps.Add(op);
			Application.isLoadingLevel = true;
		}

		/// <summary>Loads a scene now: a single load destroys what is not kept, then the player builds the scene.</summary>
		public static void LoadNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (var go in RootObjects()) if (!go.m_keepOnLoad) DestroyNow(go);
				Application.loadedLevelName = name;
				Time.OnLevelLoaded();
			}
			LoadedScenes.Add(name);
			// The player says itself why a scene it can't build stays empty.
			if (SceneBuilder == null) Debug.Log("Scene '" + name + "' has no root in the repo; it stays empty");
			else SceneBuilder(name);
			SceneLoaded?.Invoke(name, additive);
			foreach (var op in s_loadOps.Where(o => o.sceneName == name).ToList()) { op.isDone = true; op.progress = 1f; s_loadOps.Remove(op); }
		}

		// ---- the frame ----
		/// <summary>Runs one frame: scene loads, Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, end of frame, destroys.</summary>
		public static void Frame()
		{
			WWW.WaitForInFlight(TimeSpan.FromSeconds(10));
			Time.Advance();
			while (s_loads.Count > 0)
			{
				var l = s_loads.Dequeue();
				LoadNow(l.Key, l.Value);
			}
			Application.isLoadingLevel = false;
			var behaviours = LiveBehaviours();
			foreach (var mb in behaviours)
				if (!mb.m_started && mb.m_awoken && mb.enabled && !mb.m_destroyed && mb.gameObject.IsLive) { mb.m_started = true; Message(mb, "Start"); }
			// FixedUpdate as many times as fixed steps fit in the time gone by, before Update.
			for (s_fixedTime += Time.deltaTime; s_fixedTime >= Time.fixedDeltaTime; s_fixedTime -= Time.fixedDeltaTime)
				foreach (var mb in behaviours) if (Updatable(mb)) CallIf(mb, "FixedUpdate");
			foreach (var mb in behaviours) if (Updatable(mb)) CallIf(mb, "Update");
			RunCoroutines(false);
			RunInvokes();
			foreach (var mb in LiveBehaviours()) if (Updatable(mb)) CallIf(mb, "LateUpdate");
			foreach (var mb in LiveBehaviours()) if (Updatable(mb)) CallIf(mb, "OnGUI");
			GUI.EndPass();
			RunCoroutines(true);
			foreach (var d in s_destroys.ToList())
				if (Time.time >= d.Value) { s_destroys.Remove(d); DestroyNow(d.Key); }
		}

		/// <summary>Runs frames until the condition holds or the count is used up; answers whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		static bool Updatable(MonoBehaviour mb) { return mb.m_started && mb.enabled && !mb.m_destroyed && mb.gameObject.IsLive; }
		static void CallIf(MonoBehaviour mb, string name) { if (FindMethod(mb.GetType(), name, false) != null) CallMethod(mb, name); }
		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in s_objects.ToList())
				if (go.IsLive) foreach (var c in go.m_components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static Type FindType(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = a.GetType(name, false);
				if (t != null) return t;
			}
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				var t = types.FirstOrDefault(x => x.Name == name);
				if (t != null) return t;
			}
			return null;
		}
	}
}
