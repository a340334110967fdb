// Stand-in for HOTween v1 (Holoville.HOTween): the entry points (HOTween.To/From/Kill/...), the hidden driver that steps every tween each frame, the enums and TweenEvent.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween
	{
		public static bool showPathGizmos;

		static readonly List<ABSTweenComponent> s_tweens = new List<ABSTweenComponent>();
		static HOTweenDriver s_driver;

		// The three flags (permanent instance, rename instance, overwrite manager) change nothing here: the driver is
		// always kept across scenes, and a new tween of a property doesn't stop an older one (the newer is applied last).
		public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverwriteManager)
		{
			EnsureDriver();
		}

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			return new Tweener(p_target, p_duration, p_parms, false);
		}

		public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal)
		{
			return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal));
		}

		// Tweens from the given values back to the current ones; the target jumps to the given values at once.
		public static Tweener From(object p_target, float p_duration, TweenParms p_parms)
		{
			return new Tweener(p_target, p_duration, p_parms, true);
		}

		// Kills every tween (not the tweens nested in sequences, which go with their sequence).
		public static int Kill()
		{
			int n = 0;
			foreach (ABSTweenComponent c in Live()) { c.Kill(); n++; }
			return n;
		}

		public static int Kill(string p_id)
		{
			int n = 0;
			foreach (ABSTweenComponent c in Live())
				if (c.id == p_id) { c.Kill(); n++; }
			return n;
		}

		// Kills the given tween, or every tween of the given target (also the ones nested in sequences).
		public static int Kill(object p_target)
		{
			ABSTweenComponent own = p_target as ABSTweenComponent;
			if (own != null) { if (own.m_killed) return 0; own.Kill(); return 1; }
			int n = 0;
			foreach (ABSTweenComponent c in Live())
				foreach (Tweener t in c.TweenersOf(p_target)) { t.Kill(); n++; }
			return n;
		}

		public static int Pause() { int n = 0; foreach (ABSTweenComponent c in Live()) { c.Pause(); n++; } return n; }
		public static int Pause(string p_id) { int n = 0; foreach (ABSTweenComponent c in Live()) if (c.id == p_id) { c.Pause(); n++; } return n; }
		public static int Pause(object p_target) { int n = 0; foreach (ABSTweenComponent c in Live()) if (c.TweenersOf(p_target).Count > 0) { c.Pause(); n++; } return n; }

		public static int Play() { int n = 0; foreach (ABSTweenComponent c in Live()) { c.Play(); n++; } return n; }
		public static int Play(object p_target) { int n = 0; foreach (ABSTweenComponent c in Live()) if (c.TweenersOf(p_target).Count > 0) { c.Play(); n++; } return n; }

		// True while a tween of the target (on its own or in a sequence) is playing and not complete.
		public static bool IsTweening(object p_target)
		{
			foreach (ABSTweenComponent c in Live())
			{
				if (c.m_paused || c.m_complete) continue;
				foreach (Tweener t in c.TweenersOf(p_target))
					if (!t.m_complete) return true;
			}
			return false;
		}

		static List<ABSTweenComponent> Live()
		{
			return s_tweens.FindAll(c => !c.m_killed && c.m_parent == null);
		}

		internal static void Register(ABSTweenComponent c)
		{
			EnsureDriver();
			if (c.m_registered || c.m_killed || c.m_parent != null) return;
			c.m_registered = true;
			s_tweens.Add(c);
		}

		static void EnsureDriver()
		{
			if (s_driver != null) return;
			// a driver destroyed with the whole scene graph (an engine reset) takes the old world's tweens with it
			if (!ReferenceEquals(s_driver, null)) Kill();
			GameObject go = new GameObject("HOTween");
			s_driver = go.AddComponent<HOTweenDriver>();
			Object.DontDestroyOnLoad(go);
		}

		// One frame: every top-level tween advances by the frame's time; the complete ones with autoKill go.
		internal static void Step(float dt)
		{
			foreach (ABSTweenComponent c in s_tweens.ToArray())
			{
				if (c.m_killed || c.m_parent != null) continue;
				c.Step(dt);
				if (c.m_complete && c.autoKillOnComplete && !c.m_reversed && !c.m_killed) c.Kill();
			}
			s_tweens.RemoveAll(c =>
			{
				if (!c.m_killed && c.m_parent == null) return false;
				c.m_registered = false;
				return true;
			});
		}
	}

	// The hidden object that moves all tweens with the engine's frames.
	internal class HOTweenDriver : MonoBehaviour
	{
		void Update()
		{
			HOTween.Step(Time.deltaTime);
		}
	}

	public interface IHOTweenComponent
	{
		float duration { get; }
		bool hasStarted { get; }
		void Pause();
		void Restart();
	}

	// What a callback with parameters receives: the parameters given with it.
	public class TweenEvent
	{
		readonly object[] m_parms;
		internal TweenEvent(object[] p_parms) { m_parms = p_parms; }
		public object[] parms { get { return m_parms; } }
	}

	public enum EaseType
	{
		Linear,
		EaseInSine,
		EaseOutSine,
		EaseInOutSine,
		EaseInQuad,
		EaseOutQuad,
		EaseInOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic,
		EaseInQuart,
		EaseOutQuart,
		EaseInOutQuart,
		EaseInExpo,
		EaseOutExpo,
		EaseInCirc,
		EaseOutCirc,
		EaseOutBack,
		EaseInOutBack,
		EaseInElastic,
		EaseOutElastic,
		EaseInBounce,
		EaseOutBounce,
		AnimationCurve
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		YoyoInverse,
		Incremental
	}

	public enum PathType
	{
		Linear,
		Curved
	}
}
