// Stand-in for HOTween v1 (Holoville.HOTween.Core): the timeline shared by Tweener and Sequence (loops, callbacks, play/pause/kill), the callback delegates and the ease curves.
using System;
using System.Collections.Generic;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}

	// A callback as given to OnStart/OnComplete/AppendCallback..., with the parameters passed along with it.
	internal class TweenCallbackInfo
	{
		readonly TweenDelegate.TweenCallback m_callback;
		readonly TweenDelegate.TweenCallbackWParms m_callbackWParms;
		readonly object[] m_parms;

		internal TweenCallbackInfo(TweenDelegate.TweenCallback p_callback) { m_callback = p_callback; }
		internal TweenCallbackInfo(TweenDelegate.TweenCallbackWParms p_callback, object[] p_parms) { m_callbackWParms = p_callback; m_parms = p_parms; }

		internal void Invoke()
		{
			if (m_callback != null) m_callback();
			else if (m_callbackWParms != null) m_callbackWParms(new TweenEvent(m_parms));
		}
	}

	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		public string id { get; set; }
		public bool autoKillOnComplete { get; set; } = true;
		public int loops { get; set; } = 1;               // -1: for ever
		public LoopType loopType { get; set; }

		internal float m_duration;      // one loop
		internal float m_delay, m_delayLeft;
		internal float m_elapsed;       // position in the whole run, all loops
		internal int m_loop;            // the loop shown now
		internal bool m_paused, m_reversed, m_killed, m_complete, m_started, m_startFired, m_registered;
		internal Sequence m_parent;
		internal TweenCallbackInfo m_onStart, m_onUpdate, m_onStepComplete, m_onComplete;

		public float duration { get { return m_duration; } }
		public bool isComplete { get { return m_complete; } }
		public bool hasStarted { get { return m_started; } }

		internal int LoopCount { get { return loops == 0 ? 1 : loops; } }
		internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : m_duration * LoopCount; } }

		public void Play()
		{
			if (m_killed) return;
			m_paused = false;
			if (m_parent == null) HOTween.Register(this);
		}

		public void PlayForward() { m_reversed = false; Play(); }
		public void PlayBackwards() { m_reversed = true; Play(); }
		public void Pause() { m_paused = true; }

		public virtual void Kill()
		{
			m_killed = true;
		}

		// Back to the start (the values the tween started from) and playing forward again.
		public void Restart()
		{
			if (m_killed) return;
			if (m_started) Seek(0f, false);
			m_elapsed = 0f;
			m_startFired = false;
			m_complete = false;
			m_delayLeft = m_delay;
			m_reversed = false;
			Play();
		}

		public void GoToAndPlay(float p_time)
		{
			if (m_killed) return;
			Seek(p_time, p_time >= m_elapsed);
			Play();
		}

		// One frame of the driver, for a component that is not inside a sequence.
		internal void Step(float dt)
		{
			if (m_killed || m_paused) return;
			if (TargetGone()) { Kill(); return; }
			if (!m_reversed && m_delayLeft > 0f)
			{
				m_delayLeft -= dt;
				if (m_delayLeft > 0f) return;
				dt = -m_delayLeft;
				m_delayLeft = 0f;
			}
			if (m_reversed) { if (m_elapsed > 0f) Seek(m_elapsed - dt, false); }
			else if (!m_complete) Seek(m_elapsed + dt, true);
		}

		// Moves to a time of the whole run (all loops), applying the values and firing the callbacks passed on the way.
		internal void Seek(float t, bool forward)
		{
			float full = fullDuration;
			if (t < 0f) t = 0f;
			if (t > full) t = full;
			if (forward && !m_startFired)
			{
				m_startFired = true;
				if (!m_started) { m_started = true; Startup(); }
				Fire(m_onStart);
				if (m_killed) return;
			}
			if (!m_started) { m_elapsed = t; return; }

			bool done = loops >= 0 && t >= full && (full > 0f || forward);
			int loop;
			float pos;
			if (m_duration <= 0f) { loop = 0; pos = done ? 1f : 0f; }
			else
			{
				loop = (int)(t / m_duration);
				pos = (t - loop * m_duration) / m_duration;
				if (loops >= 0 && loop >= LoopCount) { loop = LoopCount - 1; pos = 1f; }
			}
			int prevLoop = m_loop;
			m_elapsed = t;
			m_loop = loop;
			Apply(loop, pos, forward);
			Fire(m_onUpdate);
			if (forward)
				for (int i = prevLoop; i < loop && !m_killed; i++) Fire(m_onStepComplete);
			if (!done) { m_complete = false; return; }
			if (m_complete) return;
			m_complete = true;
			Fire(m_onStepComplete);
			Fire(m_onComplete);
		}

		// Eased position 0..1 of a loop, turned back on the return half of a yoyo.
		internal float Position(EaseType ease, int loop, float pos)
		{
			bool back = (loopType == LoopType.Yoyo || loopType == LoopType.YoyoInverse) && (loop & 1) == 1;
			if (!back) return Easing.EaseCurve.Evaluate(ease, pos);
			if (loopType == LoopType.Yoyo) return Easing.EaseCurve.Evaluate(ease, 1f - pos);
			return 1f - Easing.EaseCurve.Evaluate(ease, pos);
		}

		internal virtual bool TargetGone() { return false; }
		internal abstract void Startup();
		internal abstract void Apply(int loop, float pos, bool forward);
		internal abstract List<Tweener> TweenersOf(object target);

		void Fire(TweenCallbackInfo c)
		{
			if (c != null && !m_killed) c.Invoke();
		}
	}
}

namespace Holoville.HOTween.Core.Easing
{
	// The ease curves: position 0..1 in the loop to eased position (may overshoot for Back and Elastic).
	public static class EaseCurve
	{
		const float BACK = 1.70158f;

		public static float Evaluate(EaseType ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case EaseType.EaseInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
				case EaseType.EaseInOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return 1f - (1f - t) * (1f - t);
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2) / 2f;
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: return 1f - Pow(1f - t, 3);
				case EaseType.EaseInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3) / 2f;
				case EaseType.EaseInQuart: return Pow(t, 4);
				case EaseType.EaseOutQuart: return 1f - Pow(1f - t, 4);
				case EaseType.EaseInOutQuart: return t < 0.5f ? 8f * Pow(t, 4) : 1f - Pow(-2f * t + 2f, 4) / 2f;
				case EaseType.EaseInExpo: return (float)Math.Pow(2, 10 * t - 10);
				case EaseType.EaseOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
				case EaseType.EaseInCirc: return 1f - (float)Math.Sqrt(1 - t * t);
				case EaseType.EaseOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case EaseType.EaseOutBack: return 1f + (BACK + 1f) * Pow(t - 1f, 3) + BACK * Pow(t - 1f, 2);
				case EaseType.EaseInOutBack:
				{
					const float c = BACK * 1.525f;
					return t < 0.5f
						? Pow(2f * t, 2) * ((c + 1f) * 2f * t - c) / 2f
						: (Pow(2f * t - 2f, 2) * ((c + 1f) * (t * 2f - 2f) + c) + 2f) / 2f;
				}
				case EaseType.EaseInElastic: return -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3)));
				case EaseType.EaseOutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3))) + 1f;
				case EaseType.EaseInBounce: return 1f - BounceOut(1f - t);
				case EaseType.EaseOutBounce: return BounceOut(t);
				default: return t;   // Linear, and AnimationCurve (no curve is ever given)
			}
		}

		static float Pow(float v, int n)
		{
			float r = 1f;
			for (int i = 0; i < n; i++) r *= v;
			return r;
		}

		static float BounceOut(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) return n * t * t;
			if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
