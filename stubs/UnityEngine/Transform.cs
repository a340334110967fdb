// Stand-in for Unity's UnityEngine.Transform: parent/children, Find by path, local and world position/rotation/scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Vector3? m_eulerHint;   // the angles last set through localEulerAngles, answered back as set

		// ---- hierarchy ----
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index)
		{
			// a placeholder (an unshipped prefab's part) answers blank children, as Find does
			while (index >= m_children.Count && gameObject.IsPlaceholder) Placeholders.MakeChild(gameObject, "child" + m_children.Count);
			return m_children[index];
		}
		/// <summary>
		/// Walks a copy of the child list taken at the start, so children reparented during the
		/// loop are still visited, whereas Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (m_parent == parent) return;
			for (Transform t = parent; t != null; t = t.m_parent)
				if (t == this) { Debug.LogError("Can't set a Transform's parent to itself or a child of it"); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null) parent.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool now = gameObject.activeInHierarchy;
			if (was != now) Runtime.HierarchyActiveChanged(gameObject, now);
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public void SetSiblingIndex(int index)
		{
			// A root Transform is left as it is, whereas Unity reorders root objects within their
			// scene.
			if (m_parent == null) return;
			List<Transform> list = m_parent.m_children;
			list.Remove(this);
			if (index < 0) index = 0;
			if (index > list.Count) index = list.Count;
			list.Insert(index, this);
		}

		public Transform Find(string name) { return FindPath(name, true); }

		internal Transform FindPath(string path, bool makeMissing)
		{
			// As Unity does, a path through same-named children tries each of them in turn; a
			// placeholder's blank parts are made only when no child has the path, under the first
			// same-named child that is not being destroyed this frame (the page a window replaces).
			string[] parts = path.Split('/');
			Transform found = FindExisting(parts, 0);
			if (found != null || !makeMissing) return found;
			Transform t = this;
			foreach (string part in parts)
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (!c.m_destroyed && c.gameObject.name == part && (next == null || Runtime.IsDying(next.gameObject)))
					{
						next = c;
						if (!Runtime.IsDying(c.gameObject)) break;
					}
				if (next == null)
				{
					if (!t.gameObject.IsPlaceholder || t.gameObject.m_closed) return null;
					next = Placeholders.MakeChild(t.gameObject, part).transform;
				}
				t = next;
			}
			return t;
		}

		Transform FindExisting(string[] parts, int from)
		{
			while (from < parts.Length && parts[from].Length == 0) from++;
			if (from == parts.Length) return this;
			foreach (Transform c in m_children)
			{
				if (c.m_destroyed || c.gameObject.name != parts[from]) continue;
				Transform found = c.FindExisting(parts, from + 1);
				if (found != null) return found;
			}
			return null;
		}

		// ---- local values ----
		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; m_eulerHint = null; } }
		public Vector3 localEulerAngles
		{
			get { return m_eulerHint ?? m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); m_eulerHint = value; }
		}

		// ---- world values: the parents composed ----
		public Vector3 lossyScale
		{
			// Scales multiply per axis, which matches Unity's lossyScale only when no parent is
			// rotated against a non-uniform scale; TransformPoint below rests on the same product.
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return m_parent == null ? localEulerAngles : rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); if (m_parent == null) m_eulerHint = value; }
		}
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.WorldToLocal(position, rotation, lossyScale); } }

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { localRotation = m_localRotation * Quaternion.Euler(eulerAngles); }
	}
}
