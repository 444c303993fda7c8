// Stands in for the Unity player: the host's API (scenes, frame loop, keys) and the engine's bookkeeping behind the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
	/// <summary>What the host program and the tests drive: scenes by build index and name, frames, keys.</summary>
	public static class Player
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingLevel = -1;

		public static string LoadedLevelName { get; private set; } = "";

		/// <summary>Build index = order of the calls, 0 first.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Loads at the start of the next Frame.</summary>
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count)
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else pendingLevel = index;
		}

		/// <summary>One frame: level load, Start, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame coroutines, Destroys.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			Engine.inFrame = true;
			try
			{
				if (pendingLevel >= 0)
				{
					int level = pendingLevel;
					pendingLevel = -1;
					foreach (GameObject root in Engine.Roots()) if (!root.keepOnLoad) Engine.DestroyNow(root);
					LoadedLevelName = scenes[level].Key;
					Engine.BeginDefer();
					try { scenes[level].Value(); }
					finally { Engine.EndDefer(); }
				}
				foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				{
					if (mb.dead || mb.started || !mb.enableCalled) continue;
					mb.started = true;
					if (Engine.Call(mb, "Start") is IEnumerator routine) Engine.StartCoroutine(mb, routine, "Start");
				}
				// FixedUpdate runs exactly once per frame here. Unity calls it on a fixed
				// timestep, so zero, one or several times in a frame depending on the frame's
				// length.
				Engine.CallAll("FixedUpdate");
				Engine.CallAll("Update");
				Engine.ResumeCoroutines(false);
				Engine.CallAll("LateUpdate");
				// End-of-frame coroutines run here, before the pending Destroys. In Unity they run
				// after rendering, when objects destroyed during the frame are already gone.
				Engine.ResumeCoroutines(true);
				Engine.DestroyPending();
				Engine.Compact();
			}
			finally { Engine.inFrame = false; }
			if (Application.quitRequested) Application.DoQuit();
		}

		/// <summary>Frame, then betweenFrames (false stops), at fps frames a second of real time. Ends with the quit sequence.</summary>
		public static void Run(int fps, Func<bool> betweenFrames)
		{
			Stopwatch clock = Stopwatch.StartNew();
			TimeSpan period = TimeSpan.FromSeconds(1.0 / Math.Max(1, fps)), next = TimeSpan.Zero;
			while (!Application.hasQuit)
			{
				Frame();
				if (Application.hasQuit || !betweenFrames()) break;
				next += period;
				TimeSpan wait = next - clock.Elapsed;
				if (wait > TimeSpan.Zero) Thread.Sleep(wait);
				else next = clock.Elapsed;
			}
			Application.DoQuit();
		}

		/// <summary>Turning the device: Screen.width, height and orientation follow, unless the app locked the orientation (then false).</summary>
		public static bool Turn(int width, int height) { return Screen.Turn(width, height, width > height ? ScreenOrientation.Landscape : ScreenOrientation.Portrait); }

		/// <summary>Input.GetKeyDown(key) and GetKey(key) are true during the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// <summary>For tests: destroys every object at once and forgets scenes, loads, keys, coroutines and marks; Time restarts.</summary>
		public static void Reset()
		{
			Engine.DestroyAll();
			Engine.objects.Clear();
			Engine.behaviours.Clear();
			Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			Engine.deferDepth = 0;
			scenes.Clear();
			pendingLevel = -1;
			LoadedLevelName = "";
			Input.Clear();
			Time.Reset();
			Screen.Reset();
			PlayerPrefs.Forget();
			Application.quitRequested = Application.hasQuit = false;
		}
	}

	/// <summary>The engine's side: registry of live objects, lifecycle calls, messages, coroutines, destroy and clone.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool inFrame;
		internal static int deferDepth;
		static List<MonoBehaviour> deferred;
		static int pass;

		// ---- lifecycle ----

		internal static void Added(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			if (deferDepth > 0) { mb.pendingAwake = true; deferred.Add(mb); }
			else Refresh(mb);
		}

		/// <summary>While deferred (a scene builder, an Instantiate), new components wait; EndDefer runs Awake then OnEnable for each, in creation order.</summary>
		internal static void BeginDefer() { if (deferDepth++ == 0) deferred = new List<MonoBehaviour>(); }

		internal static void EndDefer()
		{
			if (deferDepth == 0 || --deferDepth > 0) return;
			List<MonoBehaviour> list = deferred;
			deferred = null;
			foreach (MonoBehaviour mb in list) mb.pendingAwake = false;
			foreach (MonoBehaviour mb in list) Refresh(mb);
		}

		/// <summary>Brings a behaviour in line with its object's state: Awake once active, OnEnable/OnDisable as enabled and active change.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.pendingAwake || mb.dead) return;
			bool active = mb.gameObject.activeInHierarchy;
			if (!mb.awoken)
			{
				if (!active) return;
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.dead) return;
				active = mb.gameObject.activeInHierarchy;
			}
			bool want = active && mb.on;
			if (want && !mb.enableCalled) { mb.enableCalled = true; Call(mb, "OnEnable"); }
			else if (!want && mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
			if (!active) StopCoroutines(mb, null);
		}

		internal static void HierarchyActivationChanged(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb) Refresh(mb);
		}

		internal static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.dead && mb.started && mb.enableCalled) Call(mb, method);
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(go, list);
			return list;
		}

		static void AddTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.children) AddTree(c.gameObject, list);
		}

		internal static List<GameObject> Roots()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) if (!go.dead && go.transform.parentTransform is null) list.Add(go);
			return list;
		}

		/// <summary>Live objects of the type on active objects, in creation order (the type test first: it is the cheap one).</summary>
		internal static List<Object> FindAll(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (go.dead) continue;
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					if (go.activeInHierarchy) found.Add(go);
					if (type == typeof(GameObject)) continue;
				}
				for (int j = 0; j < go.components.Count; j++)
				{
					Component c = go.components[j];
					if (c.dead || !type.IsInstanceOfType(c)) continue;
					if (!go.activeInHierarchy) break;
					found.Add(c);
					if (firstOnly) return found;
				}
				if (firstOnly && found.Count > 0) return found;
			}
			return found;
		}

		internal static IEnumerable<Type> TypesOf(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); }
		}

		// ---- methods by name (lifecycle and messages), public or private, cached per type ----

		internal sealed class Handler { internal MethodInfo method; internal Type parameter; }

		static readonly Dictionary<(Type, string), Handler[]> handlers = new Dictionary<(Type, string), Handler[]>();

		static Handler[] Handlers(Type type, string name)
		{
			if (handlers.TryGetValue((type, name), out Handler[] found)) return found;
			List<Handler> list = new List<Handler>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1) continue;
					Type p = ps.Length == 1 ? ps[0].ParameterType : null;
					if (!list.Exists(h => h.parameter == p)) list.Add(new Handler { method = m, parameter = p });
				}
			return handlers[(type, name)] = list.ToArray();
		}

		/// <summary>A one-parameter method taking the value, else one without parameters, else (no value) one taking a reference.</summary>
		internal static Handler Pick(Type type, string name, object value)
		{
			Handler[] hs = Handlers(type, name);
			if (value != null) foreach (Handler h in hs) if (h.parameter != null && h.parameter.IsInstanceOfType(value)) return h;
			foreach (Handler h in hs) if (h.parameter == null) return h;
			if (value == null) foreach (Handler h in hs) if (!h.parameter.IsValueType) return h;
			return null;
		}

		/// <summary>Calls a script method; an exception is printed as Unity does and the caller goes on.</summary>
		internal static object Invoke(object target, Handler h, object value)
		{
			try { return h.method.Invoke(target, h.parameter == null ? null : new object[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		internal static object Call(Object target, string name)
		{
			foreach (Handler h in Handlers(target.GetType(), name)) if (h.parameter == null) return Invoke(target, h, null);
			return null;
		}

		internal static bool Message(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.dead) continue;
				Handler h = Pick(mb.GetType(), name, value);
				if (h == null) continue;
				received = true;
				Invoke(mb, h, value);
			}
			return received;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			c.pass = pass;
			object y;
			try
			{
				if (!c.routine.MoveNext()) { Finish(c); return; }
				y = c.routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); Finish(c); return; }
			if (c.done) return;
			c.yieldFrame = Time.frameCount;
			if (y is WaitForSeconds w) { c.wait = Coroutine.Wait.Seconds; c.resumeAt = Time.time + w.seconds; }
			else if (y is WaitForEndOfFrame) c.wait = Coroutine.Wait.EndOfFrame;
			else if (y is Coroutine child) Await(c, child);
			else if (y is IEnumerator nested) Await(c, StartCoroutine(c.owner, nested, null));
			else c.wait = Coroutine.Wait.NextFrame;
		}

		static void Await(Coroutine c, Coroutine child)
		{
			if (child == null || child.done) { c.wait = Coroutine.Wait.NextFrame; return; }
			c.wait = Coroutine.Wait.Child;
			child.waiters.Add(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine w in c.waiters) if (!w.done && w.wait == Coroutine.Wait.Child) Step(w);
		}

		internal static void ResumeCoroutines(bool endOfFrame)
		{
			pass++;
			int frame = Time.frameCount;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.pass == pass) continue;
				if (c.owner.dead || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool ready = endOfFrame
					? c.wait == Coroutine.Wait.EndOfFrame
					: c.yieldFrame < frame && (c.wait == Coroutine.Wait.NextFrame || (c.wait == Coroutine.Wait.Seconds && Time.time >= c.resumeAt));
				if (ready) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (!c.done && ReferenceEquals(c.owner, mb) && (match == null || match(c))) c.done = true;
		}

		// ---- destroy ----

		internal static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.dead) return;
			if (o is GameObject go)
			{
				go.transform.parentTransform?.children.Remove(go.transform);
				DestroyTree(go);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else
			{
				Call(o, "OnDisable");
				Call(o, "OnDestroy");
				o.dead = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.dead = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.dead) return;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, null);
				if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.dead = true;
		}

		internal static void DestroyAll()
		{
			foreach (GameObject root in Roots()) DestroyNow(root);
			Compact();
		}

		internal static void Compact()
		{
			objects.RemoveAll(o => o.dead);
			behaviours.RemoveAll(b => b.dead);
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Instantiate ----

		static readonly HashSet<Type> engineBases = new HashSet<Type> {
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject), typeof(object) };

		/// <summary>Deep copy of the object's GameObject tree; references into the tree point at the copies, others stay.</summary>
		internal static Object Clone(Object original)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			List<Component> sources = new List<Component>();
			BeginDefer();
			try
			{
				GameObject top = CopyTree(source, null, map, sources);
				top.name = source.name + "(Clone)";
				// Only the world position is carried over to the clone. Rotation and scale keep
				// the source's local values, whereas Unity's clone also keeps the original's world
				// rotation.
				top.transform.localPosition = source.transform.position;
				foreach (Component c in sources) CopyFields(c, map[c], map, 0);
			}
			finally { EndDefer(); }
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject dst = new GameObject(src.name);
			dst.SetActiveQuiet(src.activeSelf);
			dst.layer = src.layer;
			if (src.transform is RectTransform) dst.AddComponent(typeof(RectTransform), false);
			Transform t = dst.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent is not null) { t.parentTransform = parent; parent.children.Add(t); }
			map[src] = dst;
			map[src.transform] = t;
			sources.Add(src.transform);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component d = dst.AddComponent(c.GetType(), false);
				if (c is Behaviour b) ((Behaviour)d).on = b.on;
				map[c] = d;
				sources.Add(c);
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, t, map, sources);
			return dst;
		}

#pragma warning disable SYSLIB0050 // the [Serializable]/[NonSerialized] marks, as Unity's serializer reads them
		// All instance fields below the engine's base classes, except readonly, [NonSerialized] and delegates.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); !engineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type type = v.GetType();
			if (type.IsValueType) return v;
			if (v is Array a && a.Rank == 1)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) copy.Add(CopyValue(e, map, depth));
				return copy;
			}
			// [Serializable] classes of the scripts are copied like Unity's serializer does; others are shared.
			if (depth < 10 && type.IsSerializable && !(v is Delegate) && !(type.Namespace ?? "").StartsWith("System"))
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
