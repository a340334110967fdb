// Stand-in for HOTween v1 (Holoville.HOTween.Sequence): tweens, intervals and callbacks laid end to end on one timeline; made paused, started by Play.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		class Item
		{
			internal float start, span;
			internal ABSTweenComponent tween;
			internal TweenCallbackInfo callback;
			internal bool fired;
		}

		readonly List<Item> m_items = new List<Item>();
		float m_local;          // time inside the current loop that the members were moved to
		int m_appliedLoop;

		public Sequence() : this(null) { }

		public Sequence(SequenceParms p_parms)
		{
			if (p_parms != null)
			{
				loops = p_parms.m_loops;
				loopType = p_parms.m_loopType;
				autoKillOnComplete = p_parms.m_autoKill;
				id = p_parms.m_id;
				m_onComplete = p_parms.m_onComplete;
			}
			m_paused = true;
			HOTween.Register(this);
		}

		// Adds a tween (or sequence) after everything appended so far; it then runs only as part of this sequence.
		public float Append(IHOTweenComponent p_twMember)
		{
			ABSTweenComponent c = (ABSTweenComponent)p_twMember;
			c.m_parent = this;
			float span = c.m_delay + (c.loops < 0 ? c.m_duration : c.fullDuration);
			m_items.Add(new Item { start = m_duration, span = span, tween = c });
			m_duration += span;
			return m_duration;
		}

		public float AppendInterval(float p_duration)
		{
			m_duration += p_duration;
			return m_duration;
		}

		public float AppendCallback(TweenDelegate.TweenCallback p_callback)
		{
			m_items.Add(new Item { start = m_duration, callback = new TweenCallbackInfo(p_callback) });
			return m_duration;
		}

		public float AppendCallback(TweenDelegate.TweenCallbackWParms p_callback, params object[] p_callbackParms)
		{
			m_items.Add(new Item { start = m_duration, callback = new TweenCallbackInfo(p_callback, p_callbackParms) });
			return m_duration;
		}

		// Calls the named method, with the value, on each MonoBehaviour of the target, as SendMessage does.
		public float AppendCallback(UnityEngine.GameObject p_sendMessageTarget, string p_methodName, object p_value)
		{
			return AppendCallback(() =>
			{
				if (p_sendMessageTarget == null) return;
				foreach (UnityEngine.MonoBehaviour mb in p_sendMessageTarget.GetComponents<UnityEngine.MonoBehaviour>())
				{
					System.Reflection.MethodInfo m = UnityEngine.Runtime.FindMethod(mb.GetType(), p_methodName, 1);
					if (m != null) UnityEngine.Runtime.Call(mb, m, new object[] { p_value });
				}
			});
		}

		public override void Kill()
		{
			base.Kill();
			foreach (Item it in m_items)
				if (it.tween != null) it.tween.Kill();
		}

		internal override void Startup() { }

		internal override void Apply(int loop, float pos, bool forward)
		{
			bool yoyo = loopType == LoopType.Yoyo || loopType == LoopType.YoyoInverse;
			if (loop > m_appliedLoop)
			{
				// finish each loop passed over, then start the next one over (a yoyo turns round instead)
				for (int l = m_appliedLoop; l < loop && !m_killed; l++)
				{
					bool back = yoyo && (l & 1) == 1;
					RunTo(back ? 0f : m_duration, !back);
					if (!yoyo) RunTo(0f, false);
				}
			}
			else if (loop < m_appliedLoop) RunTo(0f, false);
			m_appliedLoop = loop;
			if (m_killed) return;
			float lt = pos * m_duration;
			if (yoyo && (loop & 1) == 1) lt = m_duration - lt;
			RunTo(lt, lt > m_local || (lt == m_local && forward));
		}

		// Moves the members to a time of the loop: forwards in order (callbacks fire as they are reached), backwards in
		// reverse order (callbacks are re-armed as they are passed).
		void RunTo(float lt, bool forward)
		{
			m_local = lt;
			if (forward)
			{
				foreach (Item it in m_items.ToArray())
				{
					if (m_killed) return;
					if (lt < it.start) continue;
					if (it.callback != null)
					{
						if (!it.fired) { it.fired = true; it.callback.Invoke(); }
						continue;
					}
					ABSTweenComponent c = it.tween;
					if (c.m_killed) continue;
					float ct = Local(lt, it);
					if (ct < 0f) continue;
					if (ct != c.m_elapsed || !c.m_startFired || (!c.m_complete && ct >= c.fullDuration)) c.Seek(ct, true);
				}
				return;
			}
			for (int i = m_items.Count - 1; i >= 0; i--)
			{
				Item it = m_items[i];
				if (it.callback != null)
				{
					if (lt < it.start || lt <= 0f) it.fired = false;
					continue;
				}
				ABSTweenComponent c = it.tween;
				if (c.m_killed) continue;
				float ct = Math.Max(0f, Local(lt, it));
				bool rewound = lt <= it.start;
				if (ct != c.m_elapsed || (c.m_complete && (ct < c.fullDuration || rewound))) c.Seek(ct, false);
				if (rewound) c.m_startFired = false;
			}
		}

		// The member's own time (after its delay) at sequence time lt; once lt is past its end, its whole run, free of rounding.
		static float Local(float lt, Item it)
		{
			if (lt >= it.start + it.span) return it.tween.loops < 0 ? it.tween.m_duration : it.tween.fullDuration;
			return lt - it.start - it.tween.m_delay;
		}

		internal override List<Tweener> TweenersOf(object target)
		{
			List<Tweener> list = new List<Tweener>();
			if (m_killed) return list;
			foreach (Item it in m_items)
				if (it.tween != null) list.AddRange(it.tween.TweenersOf(target));
			return list;
		}
	}
}
