// Stand-in for HOTween v1 (Holoville.HOTween.Plugins and Plugins.Core): PlugVector3Path, a Vector3 tweened along a path through the given points.
using System;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
	// A value that works out its own course: given as the end value of TweenParms.Prop.
	public abstract class ABSTweenPlugin
	{
		// Told the member's current value when the tween starts; false if it can't tween such a value.
		internal abstract bool Startup(object current, bool relative);
		internal abstract object Evaluate(float p);
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : ABSTweenPlugin
	{
		readonly Vector3[] m_given;
		readonly PathType m_pathType;
		Vector3[] m_points;
		float[] m_at;           // path position (0..1) of each point, by distance along the path

		public PlugVector3Path(Vector3[] p_path) : this(p_path, PathType.Curved) { }

		public PlugVector3Path(Vector3[] p_path, PathType p_type)
		{
			m_given = p_path ?? new Vector3[0];
			m_pathType = p_type;
		}

		internal override bool Startup(object current, bool relative)
		{
			if (!(current is Vector3)) return false;
			Vector3 c = (Vector3)current;
			m_points = m_given.Length > 0 ? (Vector3[])m_given.Clone() : new[] { c };
			if (relative)
				for (int i = 0; i < m_points.Length; i++)
					m_points[i] = new Vector3(m_points[i].x + c.x, m_points[i].y + c.y, m_points[i].z + c.z);
			m_at = new float[m_points.Length];
			float total = 0f;
			for (int i = 1; i < m_points.Length; i++) { total += Distance(m_points[i - 1], m_points[i]); m_at[i] = total; }
			for (int i = 1; i < m_points.Length; i++) m_at[i] = total > 0f ? m_at[i] / total : (float)i / (m_points.Length - 1);
			return true;
		}

		internal override object Evaluate(float p)
		{
			int n = m_points.Length;
			if (n == 1 || p <= 0f) return m_points[0];
			if (p >= 1f) return m_points[n - 1];
			int i = 1;
			while (i < n - 1 && m_at[i] < p) i++;
			float span = m_at[i] - m_at[i - 1];
			float t = span > 0f ? (p - m_at[i - 1]) / span : 1f;
			Vector3 a = m_points[i - 1], b = m_points[i];
			if (m_pathType == PathType.Linear) return Blend(a, b, t);
			Vector3 before = i >= 2 ? m_points[i - 2] : a, after = i + 1 < n ? m_points[i + 1] : b;
			return new Vector3(CatmullRom(before.x, a.x, b.x, after.x, t), CatmullRom(before.y, a.y, b.y, after.y, t), CatmullRom(before.z, a.z, b.z, after.z, t));
		}

		static float CatmullRom(float p0, float p1, float p2, float p3, float t)
		{
			float t2 = t * t, t3 = t2 * t;
			return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
		}

		static Vector3 Blend(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		static float Distance(Vector3 a, Vector3 b)
		{
			float x = b.x - a.x, y = b.y - a.y, z = b.z - a.z;
			return (float)Math.Sqrt(x * x + y * y + z * z);
		}
	}
}
