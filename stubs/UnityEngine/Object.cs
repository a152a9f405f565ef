// Stand-in for the Unity engine (UnityEngine): the object model. Object (with the engine's null
// semantics for destroyed objects), GameObject, Component, Behaviour and Transform (hierarchy, paths and
// local/world placement computed for real), kept in a registry of live objects. The run loop (MonoBehaviour,
// frames, coroutines) is in RunLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. Every object gets an increasing id, objects other than
	/// GameObjects and components are registered as assets, and a destroyed object compares equal
	/// to null and tests false. A GameObject holds its Transform as its first component.
	/// AddComponent attaches a component and calls its activation hook at once, and SetActive or
	/// reparenting walks the Transform subtree to call those hooks again. World position, rotation
	/// and scale are composed through the parent chain, and reparenting keeps them. A null or
	/// destroyed original passed to Instantiate gives null here, where Unity throws an
	/// ArgumentException.
	/// </summary>
	public enum HideFlags
	{
		None = 0,
		HideInInspector = 2,
	}

	public enum PrimitiveType
	{
		Quad = 5,
	}

	public class Object
	{
		static int s_NextId;

		readonly int m_InstanceId;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public Object()
		{
			m_InstanceId = ++s_NextId;
			if (!(this is GameObject) && !(this is Component))
				Registry.AddAsset(this);
		}

		public HideFlags hideFlags { get; set; }

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.m_Name : m_Name; }
			set
			{
				if (this is Component) ((Component)this).gameObject.m_Name = value;
				else m_Name = value;
			}
		}

		public int GetInstanceID() { return m_InstanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && m_Destroyed); }
		public override int GetHashCode() { return m_InstanceId; }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		// Destroyed at the end of the current frame (after `t` seconds of game time when given).
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Registry.QueueDestroy(obj, Time.time + t);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Registry.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// Active objects only, as the engine does.
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Registry.FindObjects(type, false))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return Registry.FindObjects(type, false).ToArray(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return Registry.FindObjects(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }

		public static Object Instantiate(Object original)
		{
			// the tree holds no prefabs (Resources.Load gives null): instantiating one gives nothing,
			// which the game's own checks after a failed load expect
			if (IsNull(original)) return null;
			if (original is GameObject) return Registry.CloneGameObject((GameObject)original);
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject clone = Registry.CloneGameObject(c.gameObject);
				return clone.m_Components[c.gameObject.m_Components.IndexOf(c)];
			}
			// an asset with a copy constructor (a Material) is copied by it
			System.Reflection.ConstructorInfo copier = original.GetType().GetConstructor(new Type[] { original.GetType() });
			Object copy = (Object)(copier != null ? copier.Invoke(new object[] { original }) : Activator.CreateInstance(original.GetType(), true));
			if (copier == null) Registry.CopyFields(original, copy, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject.m_Transform; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return m_GameObject.Collect<T>(false, false).ToArray(); }

		public Component GetComponentInChildren(Type t)
		{
			foreach (Component c in m_GameObject.Collect<Component>(true, false))
				if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		// engine-side hooks (MonoBehaviour runs the messages)
		internal virtual void OnActivationChanged() { }
		internal virtual void OnDestroyDisable() { }
		internal virtual void OnDestroyMessage() { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				OnActivationChanged();
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Registry.AddGameObject(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_Transform; } }

		/// <summary>
		/// Any integer is kept here, unlike Unity, which accepts only layers 0 to 31 and reports an
		/// error for others.
		/// </summary>
		public int layer { get; set; }

		// The engine sets tags from scene assets; the host may set them (e.g. "MainCamera" for Camera.main).
		public string tag { get { return m_Tag; } set { m_Tag = value; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			m_Transform.RefreshActivation();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Awake (and OnEnable) run at once when the object is active, as in the engine.
		internal Component AddComponent(Type type)
		{
			if (m_Destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
			// Only the first type named by each RequireComponent is added here, while Unity adds
			// every type the attribute names.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
					AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Registry.AddComponent(c);
			c.OnActivationChanged();
			return c;
		}

		/// <summary>
		/// Unity also gives a primitive a collider (a MeshCollider for a quad) and a default
		/// material. Here it gets only a mesh filter with the four quad corners and a renderer with
		/// no material set.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			Mesh mesh = go.AddComponent<MeshFilter>().mesh;
			mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
			mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
			mesh.SetTriangles(new int[] { 0, 3, 1, 3, 0, 2 }, 0);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		// An active object by name, or by path ("A/B/C", "/Root/Child").
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string rootName = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Registry.LiveGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0 ? go.name == path : (go.m_Transform.m_Parent == null && go.name == rootName))
				{
					if (slash < 0) return go;
					Transform t = go.m_Transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			foreach (T c in Collect<T>(true, false))
				return c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive).ToArray(); }

		// components of type T on this object (and its children, depth first), skipping inactive objects
		// unless asked (GetComponents sees the object itself whatever its state).
		internal List<T> Collect<T>(bool children, bool includeInactive)
		{
			List<T> list = new List<T>();
			if (!children)
			{
				foreach (Component c in m_Components)
					if (c is T) list.Add((T)(object)c);
				return list;
			}
			CollectInto(list, includeInactive);
			return list;
		}

		void CollectInto<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (c is T) list.Add((T)(object)c);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.CollectInto(list, includeInactive);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParentKeepWorld(value); }
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>
		/// A root transform always reports index 0 here, and SetSiblingIndex leaves it in place,
		/// while Unity gives and changes a root's order among the scene's roots.
		/// </summary>
		public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			List<Transform> siblings = m_Parent.m_Children;
			siblings.Remove(this);
			siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
		}

		// A descendant by path relative to this transform ("a/b/c"); null when missing.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

		public Quaternion localRotation { set { m_LocalRotation = value; } get { return m_LocalRotation; } }

		public Vector3 localEulerAngles { set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : Quaternion.Mul(m_Parent.rotation, m_LocalRotation); }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_Parent.rotation), value); }
		}

		public Vector3 forward
		{
			get { return Quaternion.Rotate(rotation, Vector3.forward); }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public Vector3 right { get { return Quaternion.Rotate(rotation, Vector3.right); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Rotate(m_LocalRotation, Vector3.Scale(m_LocalScale, p)) + m_LocalPosition;
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Rotate(Quaternion.Inverse(m_LocalRotation), p - m_LocalPosition);
			return new Vector3(Mathf.Div(v.x, m_LocalScale.x), Mathf.Div(v.y, m_LocalScale.y), Mathf.Div(v.z, m_LocalScale.z));
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1E-05f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		// Rotations in local space (degrees), as the engine's default Space.Self.
		public void Rotate(Vector3 eulerAngles) { m_LocalRotation = Quaternion.Mul(m_LocalRotation, Quaternion.Euler(eulerAngles)); }

		public void Rotate(Vector3 axis, float angle) { m_LocalRotation = Quaternion.Mul(m_LocalRotation, Quaternion.AngleAxis(angle, axis)); }

		// `parent =` keeps the world placement, as the engine does.
		void SetParentKeepWorld(Transform newParent)
		{
			if (newParent == m_Parent) return;
			for (Transform t = newParent; t != null; t = t.m_Parent)
				if (t == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (m_Parent != null) m_Parent.m_Children.Add(this);
			position = pos;
			rotation = rot;
			if (m_Parent != null)
			{
				Vector3 ps = m_Parent.lossyScale;
				m_LocalScale = new Vector3(Mathf.Div(scale.x, ps.x), Mathf.Div(scale.y, ps.y), Mathf.Div(scale.z, ps.z));
			}
			else m_LocalScale = scale;
			RefreshActivation();
		}

		// runs OnEnable/OnDisable (and a pending Awake) on this subtree after an activation change
		internal void RefreshActivation()
		{
			foreach (Component c in m_GameObject.m_Components.ToArray())
				if (c != this) c.OnActivationChanged();
			foreach (Transform child in m_Children.ToArray())
				child.RefreshActivation();
		}
	}
}
