// Stand-in for HOTween v1 (Holoville.HOTween.Tweener): tweens named properties or fields of any object through reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Turns each property given in TweenParms into a PropTween entry: Startup finds the named
	/// member by reflection, checking each base type in turn, and fixes its start and end values
	/// from the current value, and Apply eases the position and writes the blended value back,
	/// adding the loop number to the position for incremental loops. A From tween starts and writes
	/// its start values as soon as it is built. A member that is missing, read-only, or given a
	/// value it can't take is skipped without any message, and nothing is read or written once a
	/// Unity target has been destroyed.
	/// </summary>
	public class Tweener : ABSTweenComponent
	{
		internal readonly object m_target;
		readonly EaseType m_ease;
		readonly bool m_isFrom;
		readonly List<PropTween> m_props = new List<PropTween>();

		internal Tweener(object p_target, float p_duration, TweenParms p_parms, bool p_isFrom)
		{
			m_target = p_target;
			m_duration = p_duration;
			m_isFrom = p_isFrom;
			m_ease = p_parms.m_ease;
			m_delay = m_delayLeft = p_parms.m_delay;
			loops = p_parms.m_loops;
			loopType = p_parms.m_loopType;
			autoKillOnComplete = p_parms.m_autoKill;
			id = p_parms.m_id;
			m_paused = p_parms.m_paused;
			m_onStart = p_parms.m_onStart;
			m_onUpdate = p_parms.m_onUpdate;
			m_onStepComplete = p_parms.m_onStepComplete;
			m_onComplete = p_parms.m_onComplete;
			foreach (TweenParms.PropSpec s in p_parms.m_props) m_props.Add(new PropTween(s.name, s.value, s.relative));
			if (m_isFrom)
			{
				m_started = true;
				Startup();
				Apply(0, 0f, false);
			}
			HOTween.Register(this);
		}

		internal override bool TargetGone()
		{
			UnityEngine.Object o = m_target as UnityEngine.Object;
			return !ReferenceEquals(o, null) && o == null;
		}

		// The start values are read when the tween starts (after its delay, or when its sequence reaches it).
		internal override void Startup()
		{
			if (m_target == null || TargetGone()) return;
			foreach (PropTween p in m_props) p.Startup(m_target, m_isFrom);
		}

		internal override void Apply(int loop, float pos, bool forward)
		{
			if (m_target == null || TargetGone()) return;
			float p = Position(m_ease, loop, pos);
			int increments = loopType == LoopType.Incremental ? loop : 0;
			foreach (PropTween pt in m_props) pt.Apply(m_target, p, increments);
		}

		internal override List<Tweener> TweenersOf(object target)
		{
			List<Tweener> list = new List<Tweener>();
			if (!m_killed && target != null && ReferenceEquals(m_target, target)) list.Add(this);
			return list;
		}
	}

	// One tweened property or field: where it is, and its start and end values.
	internal class PropTween
	{
		readonly string m_name;
		readonly object m_value;
		readonly bool m_relative;
		PropertyInfo m_property;
		FieldInfo m_field;
		Type m_type;            // null: nothing to tween (no such member, or a value it can't take)
		bool m_euler;           // a Quaternion member given a Vector3: tween the Euler angles
		ABSTweenPlugin m_plugin;
		object m_start, m_end;

		internal PropTween(string p_name, object p_value, bool p_relative)
		{
			m_name = p_name;
			m_value = p_value;
			m_relative = p_relative;
		}

		internal void Startup(object target, bool isFrom)
		{
			m_type = null;
			for (Type t = target.GetType(); t != null && m_type == null; t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				PropertyInfo p = t.GetProperty(m_name, flags);
				if (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) { m_property = p; m_type = p.PropertyType; break; }
				FieldInfo f = t.GetField(m_name, flags);
				if (f != null && !f.IsInitOnly && !f.IsLiteral) { m_field = f; m_type = f.FieldType; }
			}
			if (m_type == null) return;

			object current = m_property != null ? m_property.GetValue(target) : m_field.GetValue(target);
			m_plugin = m_value as ABSTweenPlugin;
			if (m_plugin != null)
			{
				if (!m_plugin.Startup(current, m_relative)) m_type = null;
				return;
			}
			m_euler = m_type == typeof(Quaternion) && m_value is Vector3;
			if (m_euler) current = ((Quaternion)current).eulerAngles;
			object given = To(m_value, m_euler ? typeof(Vector3) : m_type);
			if (given == null) { m_type = null; return; }
			if (m_relative) given = Add(current, given);
			if (isFrom) { m_start = given; m_end = current; }
			else { m_start = current; m_end = given; }
		}

		internal void Apply(object target, float p, int increments)
		{
			if (m_type == null) return;
			object v = m_plugin != null ? m_plugin.Evaluate(p) : Lerp(m_start, m_end, p + increments);
			if (m_euler) v = Quaternion.Euler((Vector3)v);
			if (m_property != null) m_property.SetValue(target, v);
			else m_field.SetValue(target, v);
		}

		// The given value as the member's type (an int given for a float field, and the like); null if it can't be.
		static object To(object v, Type type)
		{
			if (v == null) return null;
			if (type.IsInstanceOfType(v)) return v;
			if (v is IConvertible && type.IsPrimitive) return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
			return null;
		}

		static object Add(object a, object b)
		{
			if (a is float) return (float)a + (float)b;
			if (a is double) return (double)a + (double)b;
			if (a is int) return (int)a + (int)b;
			if (a is Vector3) { Vector3 u = (Vector3)a, v = (Vector3)b; return new Vector3(u.x + v.x, u.y + v.y, u.z + v.z); }
			if (a is Vector2) { Vector2 u = (Vector2)a, v = (Vector2)b; return new Vector2(u.x + v.x, u.y + v.y); }
			if (a is Color) { Color u = (Color)a, v = (Color)b; return new Color(u.r + v.r, u.g + v.g, u.b + v.b, u.a + v.a); }
			if (a is Quaternion) return (Quaternion)a * (Quaternion)b;
			return b;
		}

		// Values at position p (0 = start, 1 = end; beyond 1 for overshooting eases and incremental loops).
		static object Lerp(object a, object b, float p)
		{
			if (a is float) { float u = (float)a; return u + ((float)b - u) * p; }
			if (a is double) { double u = (double)a; return u + ((double)b - u) * p; }
			if (a is int) { int u = (int)a; return (int)Math.Round(u + ((int)b - u) * (double)p); }
			if (a is Vector3) { Vector3 u = (Vector3)a, v = (Vector3)b; return new Vector3(u.x + (v.x - u.x) * p, u.y + (v.y - u.y) * p, u.z + (v.z - u.z) * p); }
			if (a is Vector2) { Vector2 u = (Vector2)a, v = (Vector2)b; return new Vector2(u.x + (v.x - u.x) * p, u.y + (v.y - u.y) * p); }
			if (a is Color) { Color u = (Color)a, v = (Color)b; return new Color(u.r + (v.r - u.r) * p, u.g + (v.g - u.g) * p, u.b + (v.b - u.b) * p, u.a + (v.a - u.a) * p); }
			if (a is Quaternion) return Slerp((Quaternion)a, (Quaternion)b, p);
			return p >= 1f ? b : a;   // strings and other values that don't blend switch at the end
		}

		static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			float wa, wb;
			if (dot > 0.9995f) { wa = 1f - t; wb = t; }
			else
			{
				double th = Math.Acos(dot), s = Math.Sin(th);
				wa = (float)(Math.Sin((1 - t) * th) / s);
				wb = (float)(Math.Sin(t * th) / s);
			}
			Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : b;
		}
	}
}
