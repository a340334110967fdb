// Stand-in for HOTween v1 (Holoville.HOTween.TweenParms and SequenceParms): the fluent settings given to HOTween.To/From and new Sequence.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal struct PropSpec
		{
			internal string name;
			internal object value;
			internal bool relative;
		}

		internal readonly List<PropSpec> m_props = new List<PropSpec>();
		/// <summary>
		/// Tweens made from these settings ease linearly unless Ease is called, whereas HOTween's
		/// TweenParms start from HOTween.defEaseType, which is EaseOutQuad by default.
		/// </summary>
		internal EaseType m_ease = EaseType.Linear;
		internal float m_delay;
		internal int m_loops = 1;
		internal LoopType m_loopType = LoopType.Restart;
		internal bool m_autoKill = true;
		internal bool m_paused;
		internal string m_id;
		internal TweenCallbackInfo m_onStart, m_onUpdate, m_onStepComplete, m_onComplete;

		// The end value (or a plugin such as PlugVector3Path) of the named property or field; relative: added to the start value.
		public TweenParms Prop(string p_propName, object p_endValOrPlugin) { return Prop(p_propName, p_endValOrPlugin, false); }
		public TweenParms Prop(string p_propName, object p_endValOrPlugin, bool p_isRelative)
		{
			m_props.Add(new PropSpec { name = p_propName, value = p_endValOrPlugin, relative = p_isRelative });
			return this;
		}

		public TweenParms Ease(EaseType p_easeType) { m_ease = p_easeType; return this; }
		public TweenParms Delay(float p_delay) { m_delay = p_delay; return this; }
		public TweenParms Loops(int p_loops) { m_loops = p_loops; return this; }
		public TweenParms Loops(int p_loops, LoopType p_loopType) { m_loops = p_loops; m_loopType = p_loopType; return this; }
		public TweenParms Pause() { m_paused = true; return this; }
		public TweenParms AutoKill(bool p_active) { m_autoKill = p_active; return this; }
		public TweenParms Id(string p_id) { m_id = p_id; return this; }

		public TweenParms OnStart(TweenDelegate.TweenCallback p_function) { m_onStart = new TweenCallbackInfo(p_function); return this; }
		public TweenParms OnStart(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { m_onStart = new TweenCallbackInfo(p_function, p_funcParms); return this; }
		public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function) { m_onUpdate = new TweenCallbackInfo(p_function); return this; }
		public TweenParms OnUpdate(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { m_onUpdate = new TweenCallbackInfo(p_function, p_funcParms); return this; }
		public TweenParms OnStepComplete(TweenDelegate.TweenCallback p_function) { m_onStepComplete = new TweenCallbackInfo(p_function); return this; }
		public TweenParms OnStepComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { m_onStepComplete = new TweenCallbackInfo(p_function, p_funcParms); return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { m_onComplete = new TweenCallbackInfo(p_function); return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { m_onComplete = new TweenCallbackInfo(p_function, p_funcParms); return this; }
	}

	public class SequenceParms
	{
		internal int m_loops = 1;
		internal LoopType m_loopType = LoopType.Restart;
		internal bool m_autoKill = true;
		internal string m_id;
		internal TweenCallbackInfo m_onComplete;

		public SequenceParms AutoKill(bool autoKillOnComplete = true) { m_autoKill = autoKillOnComplete; return this; }
		public SequenceParms Loops(int p_loops) { m_loops = p_loops; return this; }
		public SequenceParms Loops(int p_loops, LoopType p_loopType) { m_loops = p_loops; m_loopType = p_loopType; return this; }
		public SequenceParms Id(string p_id) { m_id = p_id; return this; }
		public SequenceParms OnComplete(TweenDelegate.TweenCallback p_function) { m_onComplete = new TweenCallbackInfo(p_function); return this; }
		public SequenceParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { m_onComplete = new TweenCallbackInfo(p_function, p_funcParms); return this; }
	}
}
