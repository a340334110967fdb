// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenColor, UIPlayTween): values interpolated frame by frame over real time; a one-shot tween disables itself at its end, runs onFinished
// and sends callWhenFinished to its eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public bool steeperCurves = false;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	int mDirection = 1;

	// How far the tween has run, 0 at its start value and 1 at its end value.
	public float tweenFactor { get { return mFactor; } }

	void Update()
	{
		float now = RealTime.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = now + delay;
		}
		if (now < mStartTime) return;

		float step = duration > 0f ? RealTime.deltaTime / duration : 1f;
		mFactor += step * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		bool ended = style == Style.Once && (duration <= 0f || (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f));
		if (ended)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			// NGUI's older finish message: the named method on the receiver's scripts, if they have it
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) Component.Deliver(eventReceiver, callWhenFinished, this);
		}
		else Sample(mFactor, false);
	}

	// Applies the value at the given point of the tween, shaped by the method.
	protected void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseOut)
		{
			// Fast at first, slowing to a stop; steeper curves slow down harder.
			float rest = 1f - val;
			val = steeperCurves ? 1f - rest * rest * rest * rest : 1f - rest * rest;
		}
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	// Runs the tween towards its end value (forward) or back towards its start value, from where it is now.
	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
		Update();
	}

	// Back to the start of the direction it plays in (the start value forward, the end value in reverse), applied at
	// once; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	// Takes the tween of this kind on the object (one outside any tween group first), or adds one, and sets it to run
	// once, forward, from the start, over the given time.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = null;
		foreach (T c in go.GetComponents<T>())
			if (c.tweenGroup == 0) { comp = c; break; }
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	// For Begin with no time: the end value at once, and the tween off.
	protected void FinishNow()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.FinishNow();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	[SerializeField] float mAlpha = 1f;

	// The alpha of the widget or panel on this object; without one the tween keeps the value itself.
	public float value
	{
		get { UIRect r = Rect(); return r != null ? r.alpha : mAlpha; }
		set { mAlpha = value; UIRect r = Rect(); if (r != null) r.alpha = value; }
	}

	UIRect Rect() { return Existing.Get<UIRect>(gameObject); }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.FinishNow();
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	[SerializeField] Color mColor = Color.white;

	// The colour of the widget on this object; without one the tween keeps the value itself.
	public Color value
	{
		get { UIWidget w = Widget(); return w != null ? w.color : mColor; }
		set { mColor = value; UIWidget w = Widget(); if (w != null) w.color = value; }
	}

	UIWidget Widget() { return Existing.Get<UIWidget>(gameObject); }

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}

// Plays the tweens of one group on a target object (its own object unless set), and on the target's children too when
// includeChildren is set.
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public bool includeChildren = false;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(false) : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			tw.Play(forward);
		}
	}
}
