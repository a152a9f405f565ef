// Stand-in for the Unity engine (UnityEngine): the run loop. MonoBehaviour messages, coroutines, Invoke,
// Time, deferred Destroy and level loads, all driven by frames that the host (the player) runs itself.
//
// Manual for the host (the player does the Unity player's part):
//   1. Paths, before anything touches them:
//        Application.dataPath = "<game folder>";          // StreamingAssets live in dataPath + "/StreamingAssets/"
//        Application.persistentDataPath = "<save folder>"; // PlayerPrefs.json is kept there
//      Optional: Screen.SetResolution(w, h, true); a camera's GameObject may be tagged "MainCamera"
//      (go.tag = "MainCamera") to be Camera.main.
//   2. Create the first scene's objects yourself, e.g. new GameObject("X").AddComponent<T>():
//      Awake and OnEnable run inside AddComponent.
//   3. Run frames: UnityEngine.Internal.PlayerLoop.RunFrame(deltaSeconds); each call is one frame:
//      Time advances by deltaSeconds, then Start (once, for components not started yet), Update, due
//      Invokes, coroutines, LateUpdate, WaitForEndOfFrame coroutines, then deferred Destroy calls and a
//      pending Application.LoadLevel. Nothing runs between calls (no timer thread); WWW downloads finish
//      on worker threads and are seen by the next frame. Stop when PlayerLoop.quitRequested turns true
//      (set by Application.Quit, which also sends OnApplicationQuit).
//   4. Pause / resume: PlayerLoop.SetApplicationPause(true) / (false) sends OnApplicationPause(bool) to
//      every live MonoBehaviour of an active object. Keyboard: PlayerLoop.ReleaseKey(key) makes
//      Input.GetKeyUp(key) true until the end of the next frame.
//   5. Assets: PlayerLoop.AddResource(path, asset) hands the engine an asset (a prefab: a GameObject built
//      inactive) that Resources.Load(path) gives; nothing else is loaded (scenes and prefabs are not here).
//   6. Between runs (tests): PlayerLoop.Reset() destroys every live object (OnDisable/OnDestroy run),
//      forgets assets, pending destroys, coroutines and Application.logMessageReceived handlers, sets
//      Time and the frame count to 0, and reloads PlayerPrefs from the current persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Internal
{
	public static class PlayerLoop
	{
		internal static int s_Frame;

		// Set by Application.Quit(): the host stops running frames.
		public static bool quitRequested { get; internal set; }

		public static void RunFrame(float deltaTime)
		{
			s_Frame++;
			Time.s_DeltaTime = deltaTime;
			Time.s_Time += deltaTime;

			MonoBehaviour[] behaviours = Registry.Behaviours();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
				{
					mb.m_Started = true;
					object r = Messages.Send(mb, "Start");
					if (r is IEnumerator && !mb.m_Destroyed) mb.StartCoroutine((IEnumerator)r);
				}
			foreach (MonoBehaviour mb in behaviours)
				if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
					Messages.Send(mb, "Update");
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.m_Destroyed) mb.RunInvokes();
			Scheduler.RunPhase(false);
			foreach (MonoBehaviour mb in behaviours)
				if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed)
					Messages.Send(mb, "LateUpdate");
			Scheduler.RunPhase(true);
			Registry.ProcessDestroys();
			Application.ProcessLevelLoad();
			Scheduler.Cleanup();
			Input.s_KeysUp.Clear();
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.s_KeysUp.Add(key);
		}

		public static void SetApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Registry.Behaviours())
				if (mb.m_Awoken && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					Messages.Send(mb, "OnApplicationPause", paused);
		}

		// Hands the engine an asset that Resources.Load(path) then gives. A GameObject built inactive
		// becomes a prefab: it leaves the scene and turns active without any message, so each
		// Instantiate of it wakes a copy, as in the engine.
		public static void AddResource(string path, Object asset)
		{
			GameObject prefab = asset as GameObject;
			if (prefab != null)
			{
				Registry.Forget(prefab);
				prefab.m_ActiveSelf = true;
			}
			Resources.s_Added[path] = asset;
		}

		public static void Reset()
		{
			Registry.DestroyAll();
			Scheduler.Clear();
			Time.s_Time = 0f;
			Time.s_DeltaTime = 0f;
			s_Frame = 0;
			quitRequested = false;
			Input.s_KeysUp.Clear();
			Application.ResetState();
			PlayerPrefs.Unload();
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.Internal;

	public static class Time
	{
		internal static float s_DeltaTime;
		internal static float s_Time;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return s_Time; } }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
		public WaitForEndOfFrame() { }
	}

	// The operations here (additive loads and unloads of assets that are not here) are done at once.
	public class AsyncOperation
	{
		internal AsyncOperation() { }

		public bool isDone { get { return true; } }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal int m_StepFrame;
		internal object m_Wait;
		internal float m_WaitUntil;
		internal bool m_EndOfFrame;
		internal Coroutine m_Waiter;

		internal Coroutine() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_OnEnableCalled;
		internal bool m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		readonly List<InvokeEntry> m_Invokes = new List<InvokeEntry>();

		class InvokeEntry
		{
			public string name;
			public MethodInfo method;
			public float due;
			public float rate;
		}

		// Awake once the object is active, then OnEnable/OnDisable as the active-and-enabled state changes;
		// an inactive object stops its coroutines.
		internal override void OnActivationChanged()
		{
			if (m_Destroyed) return;
			bool active = m_GameObject.activeInHierarchy;
			if (active && !m_Awoken)
			{
				m_Awoken = true;
				Messages.Send(this, "Awake");
				if (m_Destroyed) return;
				active = m_GameObject.activeInHierarchy;
			}
			bool want = active && m_Enabled && m_Awoken;
			if (want && !m_OnEnableCalled)
			{
				m_OnEnableCalled = true;
				Messages.Send(this, "OnEnable");
			}
			else if (!want && m_OnEnableCalled)
			{
				m_OnEnableCalled = false;
				Messages.Send(this, "OnDisable");
			}
			if (!m_GameObject.activeInHierarchy) StopAllCoroutines();
		}

		internal override void OnDestroyDisable()
		{
			if (!m_OnEnableCalled) return;
			m_OnEnableCalled = false;
			Messages.Send(this, "OnDisable");
		}

		internal override void OnDestroyMessage()
		{
			StopAllCoroutines();
			m_Invokes.Clear();
			if (m_Awoken) Messages.Send(this, "OnDestroy");
		}

		// The body runs at once up to its first yield, then resumes once a frame after Update.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_Destroyed || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = this, m_Routine = routine };
			m_Coroutines.Add(co);
			Scheduler.Add(co);
			Scheduler.Step(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, Type.EmptyTypes);
			IEnumerator routine = m == null ? null : m.Invoke(this, null) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine co = StartCoroutine(routine);
			if (co != null) co.m_MethodName = methodName;
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_Owner == this) Scheduler.Stop(routine);
		}

		// Only coroutines started by name stop this way, as in the engine.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
				if (co.m_MethodName == methodName) Scheduler.Stop(co);
		}

		public void StopAllCoroutines()
		{
			if (m_Coroutines.Count == 0) return;
			foreach (Coroutine co in m_Coroutines.ToArray())
				Scheduler.Stop(co);
		}

		// Invokes are by method name (any access level), delayed in game time; they run while the
		// behaviour lives, enabled or not.
		public void Invoke(string methodName, float time) { AddInvoke(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { AddInvoke(methodName, time, repeatRate); }

		public void CancelInvoke() { m_Invokes.Clear(); }

		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(e => e.name == methodName); }

		void AddInvoke(string methodName, float time, float rate)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, Type.EmptyTypes);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			m_Invokes.Add(new InvokeEntry { name = methodName, method = m, due = Time.time + time, rate = rate });
		}

		internal void RunInvokes()
		{
			if (m_Invokes.Count == 0) return;
			foreach (InvokeEntry e in m_Invokes.ToArray())
			{
				if (m_Destroyed || !m_Invokes.Contains(e) || e.due > Time.time) continue;
				if (e.rate > 0f) e.due += e.rate;
				else m_Invokes.Remove(e);
				Messages.Call(this, e.method, null);
			}
		}
	}

	// Runs the engine's messages found by reflection on the component's class: private or public,
	// the most derived declaration (so a virtual override runs once).
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, Type[] args)
		{
			(Type, string, int) key = (type, name, args.Length);
			MethodInfo m;
			lock (s_Cache)
				if (s_Cache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (m != null) break;
			}
			lock (s_Cache)
				s_Cache[key] = m;
			return m;
		}

		internal static object Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, Type.EmptyTypes);
			return m == null ? null : Call(mb, m, null);
		}

		internal static object Send(MonoBehaviour mb, string name, bool arg)
		{
			MethodInfo m = Find(mb.GetType(), name, new Type[] { typeof(bool) });
			return m == null ? null : Call(mb, m, new object[] { arg });
		}

		internal static object Send(MonoBehaviour mb, string name, int arg)
		{
			MethodInfo m = Find(mb.GetType(), name, new Type[] { typeof(int) });
			return m == null ? null : Call(mb, m, new object[] { arg });
		}

		// An exception in a message is logged and the loop goes on, as in the engine.
		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogExceptionInternal(e.InnerException ?? e);
				return null;
			}
		}
	}

	internal static class Scheduler
	{
		static List<Coroutine> s_All = new List<Coroutine>();

		internal static void Add(Coroutine co) { s_All.Add(co); }

		internal static void Clear() { s_All = new List<Coroutine>(); }

		internal static void Cleanup() { s_All.RemoveAll(c => c.m_Done); }

		internal static void Stop(Coroutine co)
		{
			co.m_Done = true;
			co.m_Owner.m_Coroutines.Remove(co);
		}

		// Moves the routine to its next yield and records what it waits for.
		internal static void Step(Coroutine co)
		{
			if (co.m_Done) return;
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogExceptionInternal(e);
				more = false;
			}
			if (co.m_Done) return;
			if (!more)
			{
				Stop(co);
				Coroutine waiter = co.m_Waiter;
				if (waiter != null && !waiter.m_Done && waiter.m_Wait == co) Step(waiter);
				return;
			}
			object y = co.m_Routine.Current;
			co.m_StepFrame = PlayerLoop.s_Frame;
			co.m_Wait = null;
			co.m_EndOfFrame = false;
			co.m_WaitUntil = 0f;
			if (y is WaitForSeconds) co.m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
			else if (y is WaitForEndOfFrame) co.m_EndOfFrame = true;
			else if (y is IEnumerator) y = co.m_Owner.StartCoroutine((IEnumerator)y);
			if (y is Coroutine || y is WWW || y is AsyncOperation) co.m_Wait = y;
			Coroutine child = y as Coroutine;
			if (child != null && !child.m_Done) child.m_Waiter = co;
		}

		static bool Ready(Coroutine co)
		{
			if (co.m_StepFrame >= PlayerLoop.s_Frame) return false;
			if (co.m_Wait is Coroutine) return ((Coroutine)co.m_Wait).m_Done;
			if (co.m_Wait is WWW) return ((WWW)co.m_Wait).isDone;
			if (co.m_Wait is AsyncOperation) return ((AsyncOperation)co.m_Wait).isDone;
			return Time.time >= co.m_WaitUntil;
		}

		internal static void RunPhase(bool endOfFrame)
		{
			foreach (Coroutine co in s_All.ToArray())
			{
				if (co.m_Done || co.m_EndOfFrame != endOfFrame) continue;
				if (endOfFrame || Ready(co)) Step(co);
			}
		}
	}

	// The live objects: GameObjects (in creation order), MonoBehaviours, and weakly held assets.
	internal static class Registry
	{
		static List<GameObject> s_GameObjects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<WeakReference<Object>> s_Assets = new List<WeakReference<Object>>();
		static List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();

		internal static void AddGameObject(GameObject go) { s_GameObjects.Add(go); }

		internal static void AddComponent(Component c)
		{
			if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
		}

		internal static void AddAsset(Object o)
		{
			if (s_Assets.Count > 1024 && s_Assets.Count % 1024 == 0)
				s_Assets.RemoveAll(w => { Object t; return !w.TryGetTarget(out t) || t.m_Destroyed; });
			s_Assets.Add(new WeakReference<Object>(o));
		}

		// Takes a hierarchy out of the scene (it becomes an asset).
		internal static void Forget(GameObject go)
		{
			s_GameObjects.Remove(go);
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour) s_Behaviours.Remove((MonoBehaviour)c);
			foreach (Transform child in go.transform.m_Children)
				Forget(child.gameObject);
		}

		internal static GameObject[] LiveGameObjects() { return s_GameObjects.ToArray(); }

		internal static MonoBehaviour[] Behaviours() { return s_Behaviours.ToArray(); }

		internal static List<Object> FindObjects(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
			{
				foreach (GameObject go in s_GameObjects.ToArray())
					if (includeInactive || go.activeInHierarchy)
						foreach (Component c in go.m_Components)
							if (type.IsInstanceOfType(c)) found.Add(c);
			}
			if (typeof(GameObject).IsAssignableFrom(type))
				foreach (GameObject go in s_GameObjects.ToArray())
					if (includeInactive || go.activeInHierarchy) found.Add(go);
			if (!typeof(Component).IsAssignableFrom(type) && !typeof(GameObject).IsAssignableFrom(type))
				foreach (WeakReference<Object> w in s_Assets.ToArray())
				{
					Object o;
					if (w.TryGetTarget(out o) && !o.m_Destroyed && type.IsInstanceOfType(o)) found.Add(o);
				}
			return found;
		}

		internal static void QueueDestroy(Object obj, float due) { s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, due)); }

		internal static void ProcessDestroys()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
				{
					if (p.Value > Time.time) continue;
					s_PendingDestroy.Remove(p);
					DestroyNow(p.Key);
					any = true;
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject)
			{
				GameObject root = (GameObject)obj;
				List<GameObject> tree = new List<GameObject>();
				Subtree(root.transform, tree);
				foreach (GameObject go in tree)
					foreach (Component c in go.m_Components.ToArray())
						c.OnDestroyDisable();
				foreach (GameObject go in tree)
					foreach (Component c in go.m_Components.ToArray())
						c.OnDestroyMessage();
				foreach (GameObject go in tree)
				{
					go.m_Destroyed = true;
					foreach (Component c in go.m_Components)
					{
						c.m_Destroyed = true;
						if (c is MonoBehaviour) s_Behaviours.Remove((MonoBehaviour)c);
					}
					s_GameObjects.Remove(go);
				}
				Transform t = root.transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component)
			{
				Component c = (Component)obj;
				c.OnDestroyDisable();
				c.OnDestroyMessage();
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				if (c is MonoBehaviour) s_Behaviours.Remove((MonoBehaviour)c);
			}
			else
				obj.m_Destroyed = true;
		}

		static void Subtree(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform c in t.m_Children.ToArray())
				Subtree(c, into);
		}

		// Application.LoadLevel: every root not marked DontDestroyOnLoad goes.
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
		}

		internal static void DestroyAll()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null)
					DestroyNow(go);
			foreach (WeakReference<Object> w in s_Assets)
			{
				Object o;
				if (w.TryGetTarget(out o)) o.m_Destroyed = true;
			}
			s_GameObjects = new List<GameObject>();
			s_Behaviours = new List<MonoBehaviour>();
			s_Assets = new List<WeakReference<Object>>();
			s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		}

		// Instantiate(GameObject): the hierarchy, its components and their serialized fields (references
		// inside the copied hierarchy point at the copies), then Awake/OnEnable on the whole copy.
		internal static GameObject CloneGameObject(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			clone.name = original.name + "(Clone)";
			Transform ot = original.transform, ct = clone.transform;
			ct.localPosition = ot.position;
			ct.localRotation = ot.rotation;
			ct.localScale = ot.localScale;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform))
					CopyFields(p.Key, p.Value, map);
			ct.RefreshActivation();
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
				go.m_Components.Add(copy);
				AddComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children)
				CloneTree(child.gameObject, t, map);
			return go;
		}

		// Copies what the engine serializes: for the engine's own types every field, for script types the
		// public and [SerializeField] fields that are not [NonSerialized] or readonly.
		internal static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (map == null || value == null) return value;
			Object o = value as Object;
			if (o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : value;
			}
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++)
					b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			// a serialized list is the copy's own, as the engine deserializes one per instance
			IList l = value as IList;
			if (l != null && value.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in l)
					c.Add(Remap(e, map));
				return c;
			}
			return value;
		}
	}
}
