// Stand-in for Unity's UnityEngine.GameObject: a named node holding a Transform and components, active or not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly Transform m_transform;
		internal bool m_active = true;
		internal string m_tag = "Untagged";
		internal bool m_placeholder;   // stands for something the project doesn't ship: Find and GetComponent make what is asked
		internal bool m_closed;        // a placeholder that holds only the children it has: Find makes no more under it
		internal bool m_asset;         // a loaded asset (prefab), not in the scene: no life cycle until instantiated
		internal bool m_keepOnLoad;

		// A placeholder, or under one.
		internal bool IsPlaceholder
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (t.m_gameObject.m_placeholder) return true;
				return false;
			}
		}

		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (register) Runtime.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_active) return false;
				return true;
			}
		}
		public bool CompareTag(string tag) { return m_tag == tag; }

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			bool now = activeInHierarchy;
			if (was != now) Runtime.HierarchyActiveChanged(this, now);
		}

		// ---- components ----
		internal Component AttachComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour) Runtime.AddBehaviour((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return AddComponent(componentType, Runtime.FillingScene); }
		// A component the scene or a placeholder prefab holds (not one the game's code adds) gets its null fields filled.
		internal Component AddComponent(Type componentType, bool fill)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = AttachComponent(componentType);
			if (fill) Placeholders.Fill(c);
			if (c is MonoBehaviour) Runtime.ActivateAdded((MonoBehaviour)c);
			return c;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		// A placeholder answers GetComponent with a new component of the kind asked.
		internal Component FindOrMake(Type type)
		{
			Component c = FindComponent(type);
			// an abstract kind is answered with its nearest concrete subclass, as a serialized field is filled
			if (c == null && IsPlaceholder && type.IsAbstract && typeof(Component).IsAssignableFrom(type) && type.Assembly != typeof(Component).Assembly)
				type = Placeholders.Concrete(type) ?? type;
			if (c == null && IsPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type != typeof(Transform))
				c = AddComponent(type, true);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)FindOrMake(typeof(T)); }
		public Component GetComponent(Type type) { return FindOrMake(type); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && c.GetType().Name == type) return c;
			if (IsPlaceholder)
			{
				Type t = Placeholders.TypeByName(type);
				if (t != null) return FindOrMake(t);
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			// a placeholder (an unshipped prefab) holds what is asked of it, as GetComponent does
			if (all.Length == 0 && IsPlaceholder) return (T)(object)FindOrMake(typeof(T));
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && c is T) list.Add((T)(object)c);
			foreach (Transform child in go.m_transform.m_children)
				if (!child.m_destroyed) Collect(child.m_gameObject, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_gameObject.m_components)
					if (!c.m_destroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		// ---- lookup ----
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.StartsWith("/") ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.name == path) return go;
				}
				else if (go.m_transform.m_parent == null && go.name == path.Substring(0, slash))
				{
					// A path into a placeholder answers blank children, as Transform.Find does.
					Transform t = go.m_transform.FindPath(path.Substring(slash + 1), true);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Runtime.SceneObjects())
				if (go.activeInHierarchy && go.m_tag == tag) return go;
			return null;
		}
	}
}
