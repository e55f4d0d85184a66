// Stand-in for the game engine's player loop (the engine's part): scene builders, frames, life cycle, destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stand-in engine. Frame order: Input.BeginFrame; time advance; Start for components not
	/// yet started; fixed steps of 0.02 s scaled time (FixedUpdate, Physics.Step); Start again for any
	/// enabled meanwhile; Update; coroutines; LateUpdate; end-of-frame destroys; pending scene loads;
	/// Input.EndFrame.
	/// </summary>
	public static partial class EngineHost
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int LoadSteps = 3; // an async load reaches progress 0.9 over this many frames, then loads

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static List<MonoBehaviour> ordered; // behaviours by execution order; rebuilt when null
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static SceneData activeScene, ddolScene, buildScene;
		static List<MonoBehaviour> buildNew; // while a scene builder runs: its new scripts, woken after it
		static long serialCounter;
		static double fixedLeft;

		static readonly Dictionary<Type, int> orderCache = new Dictionary<Type, int>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo[]> messageCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Every message given to Debug.LogError or Debug.LogException since the last Reset.</summary>
		public static readonly List<string> Errors = new List<string>();

		static EngineHost() { ResetScenes(); }

		// ================= public driver API =================

		/// <summary>Registers a scene: build creates its objects; they wake after it returns.</summary>
		public static void RegisterScene(string name, Action build)
		{
			builders[name] = build;
		}

		/// <summary>For tests: destroys every object (calling OnDestroy), clears scenes, pending loads,
		/// time and errors, and drops the PlayerPrefs cache so it is read again from its file.</summary>
		public static void Reset()
		{
			foreach (MonoBehaviour mb in Ordered())
				if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			ordered = null;
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			builders.Clear();
			fixedLeft = 0;
			ResetScenes();
			Time.Reset();
			PlayerPrefs.Drop();
			SceneManager.ClearHandlers();
			Errors.Clear();
			OnReset();
		}

		/// <summary>The other parts' share of Reset (input, trigger contacts, quality level).</summary>
		static partial void OnReset();

		/// <summary>One frame of this many seconds (deltaTime is it times timeScale).</summary>
		public static void RunFrame(float seconds)
		{
			Input.BeginFrame();
			Time.Advance(seconds);
			RunStarts();
			float step = Time.fixedDeltaTime;
			fixedLeft += Time.delta;
			while (fixedLeft + 1e-6 >= step)
			{
				fixedLeft -= step;
				Time.fixedClock += step;
				Time.inFixedStep = true;
				try
				{
					foreach (MonoBehaviour mb in Ordered())
						if (Running(mb)) Call(mb, "FixedUpdate");
					Physics.Step();
				}
				finally { Time.inFixedStep = false; }
			}
			RunStarts();
			foreach (MonoBehaviour mb in Ordered())
				if (Running(mb)) Call(mb, "Update");
			RunCoroutines();
			foreach (MonoBehaviour mb in Ordered())
				if (Running(mb)) Call(mb, "LateUpdate");
			ProcessDestroys();
			ProcessLoads();
			ProcessDestroys();
			Input.EndFrame();
		}

		/// <summary>Frames of the given length (the last one shorter if needed) until seconds have passed.</summary>
		public static void Run(float seconds, float frame = 1f / 30f)
		{
			double left = seconds;
			while (left > 1e-6)
			{
				float dt = (float)Math.Min(frame, left);
				RunFrame(dt);
				left -= dt;
			}
		}

		/// <summary>OnApplicationFocus(focus) to every active and enabled script.</summary>
		public static void SendApplicationFocus(bool focus)
		{
			foreach (MonoBehaviour mb in Ordered())
				if (mb.awoken && mb.isActiveAndEnabled) CallWith(mb, "OnApplicationFocus", focus);
		}

		// ================= components and life cycle =================

		/// <summary>Creates a component of the type through its parameterless constructor (field
		/// initialisers run), attached to go but not yet registered.</summary>
		internal static Component NewComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			c.serial = ++serialCounter;
			return c;
		}

		/// <summary>Registers a component just added to its object; wakes it if asked and the object is active.</summary>
		internal static void Added(Component c, bool wake)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			ordered = null;
			if (buildNew != null) buildNew.Add(mb);
			else if (wake) Refresh(mb);
		}

		/// <summary>Brings a script's state in line with its object: Awake the first time it is active in
		/// hierarchy, then OnEnable/OnDisable as active-and-enabled changes; stops its coroutines when inactive.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			if (buildNew != null || mb.destroyed) return;
			bool active = mb.go.activeInHierarchy;
			if (!mb.awoken)
			{
				if (!active) return;
				mb.awoken = true;
				Call(mb, "Awake");
				active = mb.go.activeInHierarchy;
			}
			bool want = active && mb.m_Enabled;
			if (want && !mb.onEnabled)
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable");
			}
			else if (!want && mb.onEnabled)
			{
				mb.onEnabled = false;
				Call(mb, "OnDisable");
			}
			if (!mb.go.activeInHierarchy) StopRoutines(mb);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (buildNew != null || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) Refresh(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.go);
		}

		static bool Running(MonoBehaviour mb) { return mb.onEnabled && mb.started && !mb.destroyed; }

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Ordered())
			{
				if (mb.started || !mb.onEnabled || mb.destroyed) continue;
				mb.started = true;
				IEnumerator routine = Call(mb, "Start") as IEnumerator;
				if (routine != null && mb.go.activeInHierarchy) mb.StartCoroutine(routine);
			}
		}

		static List<MonoBehaviour> Ordered()
		{
			if (ordered == null)
			{
				ordered = new List<MonoBehaviour>(behaviours);
				ordered.Sort(CompareOrder);
			}
			return ordered;
		}

		/// <summary>[DefaultExecutionOrder] first (lowest first), then creation order.</summary>
		static int CompareOrder(MonoBehaviour a, MonoBehaviour b)
		{
			int c = OrderOf(a.GetType()).CompareTo(OrderOf(b.GetType()));
			return c != 0 ? c : a.serial.CompareTo(b.serial);
		}

		static int OrderOf(Type t)
		{
			int order;
			if (!orderCache.TryGetValue(t, out order))
			{
				DefaultExecutionOrder a = (DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder), true);
				orderCache[t] = order = a != null ? a.order : 0;
			}
			return order;
		}

		// ================= calling methods by name =================

		/// <summary>Calls a parameterless method of any visibility (base classes searched); null if none.</summary>
		internal static object Call(object target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			return m != null ? Invoke(m, target, null) : null;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methodCache.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, AnyInstance, null, Type.EmptyTypes, null);
			return methodCache[(type, name)] = m;
		}

		/// <summary>The method a message with this value reaches: one taking the value, else one taking nothing.</summary>
		static MethodInfo FindMessageTarget(Type type, string name, object value)
		{
			MethodInfo[] found;
			if (!messageCache.TryGetValue((type, name), out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(AnyInstance))
						if (mi.Name == name && mi.GetParameters().Length <= 1) list.Add(mi);
				messageCache[(type, name)] = found = list.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			foreach (MethodInfo m in found)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		static bool CallWith(object target, string name, object value)
		{
			MethodInfo m = FindMessageTarget(target.GetType(), name, value);
			if (m == null) return false;
			Invoke(m, target, m.GetParameters().Length == 0 ? null : new object[] { value });
			return true;
		}

		/// <summary>Sends a message to every script of go, enabled or not; returns how many had the method.</summary>
		internal static int SendToScripts(GameObject go, string method, object value)
		{
			int received = 0;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue; // a destroyed script compares as null
				if (CallWith(mb, method, value)) received++;
			}
			return received;
		}

		/// <summary>Like the engine, an exception in a script is logged and the frame goes on.</summary>
		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// ================= coroutines =================

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		/// <summary>Runs the routine to its next yield and records what it waits for.</summary>
		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.done) return; // stopped while it ran
			if (!more)
			{
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.waitFor = y;
			if (y is WaitForSeconds) c.waitUntil = Time.scaled + ((WaitForSeconds)y).seconds;
			else if (y is WaitForSecondsRealtime) c.waitUntil = Time.unscaled + ((WaitForSecondsRealtime)y).seconds;
			else if (y is IEnumerator) c.waitFor = StartRoutine(c.owner, (IEnumerator)y);
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= Time.frameCount) return false; // never twice in one frame
			object y = c.waitFor;
			if (y is WaitForSeconds) return Time.scaled + 1e-6 >= c.waitUntil;
			if (y is WaitForSecondsRealtime) return Time.unscaled + 1e-6 >= c.waitUntil;
			if (y is Coroutine) return ((Coroutine)y).done;
			return true; // null or anything else: the next frame
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				// A routine whose script has gone (even one started in OnDisable or OnDestroy) ends with it.
				if (!c.owner) c.done = true;
				if (!c.done && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ================= destruction =================

		/// <summary>A null, destroyed or repeated entry is passed over when the queue is processed.</summary>
		internal static void QueueDestroy(Object obj) { pendingDestroy.Add(obj); }

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch)
					if (o) DestroyNow(o);
			}
		}

		/// <summary>A GameObject with its children, or a single component (the scripts destroy nothing else).</summary>
		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyObject(go);
				return;
			}
			Component comp = (Component)obj;
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null)
			{
				if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
				StopRoutines(mb);
				if (mb.awoken) Call(mb, "OnDestroy");
				behaviours.Remove(mb);
				ordered = null;
			}
			comp.go.components.Remove(comp);
			comp.destroyed = true;
		}

		/// <summary>OnDisable (and its coroutines stopped) then OnDestroy for the scripts of the object and its
		/// children, then all are gone.</summary>
		static void DestroyObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			CollectTree(go.transform, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
					StopRoutines(mb);
				}
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken) Call(mb, "OnDestroy");
				}
			// Taken from its parent while it still compares as itself (a destroyed object equals null).
			Transform parent = go.transform.parentT;
			if (parent != null) parent.children.Remove(go.transform);
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			ordered = null;
		}

		static void CollectTree(Transform t, List<GameObject> all)
		{
			all.Add(t.go);
			foreach (Transform c in t.children) CollectTree(c, all);
		}

		// ================= scenes =================

		/// <summary>The scene new objects go to: the one being built, else the active one.</summary>
		internal static SceneData CurrentScene { get { return buildScene ?? activeScene; } }
		internal static SceneData ActiveScene { get { return activeScene; } }

		static void ResetScenes()
		{
			activeScene = new SceneData("Untitled");
			ddolScene = new SceneData("DontDestroyOnLoad");
		}

		/// <summary>The scripts keep root objects only.</summary>
		internal static void KeepOnLoad(GameObject go) { go.sceneData = ddolScene; }

		/// <summary>Queues a load for the end of a frame; a synchronous one loads at the end of this frame.</summary>
		internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode, bool async)
		{
			if (!builders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered (EngineHost.RegisterScene).");
				return null;
			}
			AsyncOperation op = new AsyncOperation(name, mode);
			if (!async) op.steps = LoadSteps;
			pendingLoads.Add(op);
			return op;
		}

		static void ProcessLoads()
		{
			while (pendingLoads.Count > 0)
			{
				AsyncOperation op = pendingLoads[0];
				if (op.steps < LoadSteps)
				{
					op.steps++;
					op.progress = 0.9f * op.steps / LoadSteps;
					if (op.steps < LoadSteps) return;
				}
				pendingLoads.RemoveAt(0);
				LoadNow(op.sceneName, op.mode);
				op.progress = 1f;
				op.isDone = true;
			}
		}

		/// <summary>Single unloads every object not kept by DontDestroyOnLoad; then the builder runs and
		/// its scripts wake: all Awakes (by execution order, then creation order), then OnEnables.</summary>
		static void LoadNow(string name, LoadSceneMode mode)
		{
			SceneData scene = new SceneData(name);
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parentT == null && go.sceneData != ddolScene) DestroyObject(go);
				activeScene = scene;
			}
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			buildScene = scene;
			buildNew = created;
			try { builders[name](); }
			catch (Exception e) { Debug.LogException(e); }
			finally
			{
				buildScene = null;
				buildNew = null;
			}
			created.Sort(CompareOrder);
			foreach (MonoBehaviour mb in created)
			{
				if (mb.destroyed || mb.awoken || !mb.go.activeInHierarchy) continue;
				mb.awoken = true;
				Call(mb, "Awake");
			}
			foreach (MonoBehaviour mb in created) Refresh(mb);
			SceneManager.RaiseLoaded(new Scene(scene), mode);
		}
	}
}
