/*
 * Base tween component: subclasses fill tweener and may override tweenParms, which returns null
 * here; play and restart do nothing until tweener is set, and onComplete forwards to onFinished
 * when a handler is attached.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class HOTweener : MonoBehaviour, IHOTweener
{
	public HOTweener.OnFinished onFinished;

	/// <summary>
	/// loop, ease_method, loop_type and delay are only stored here; this class does not read them.
	/// </summary>
	public int loop = 1;

	public float duration = 1f;

	public Holoville.HOTween.EaseType ease_method;

	public LoopType loop_type;

	public float delay;

	protected Holoville.HOTween.Tweener tweener;

	public virtual TweenParms tweenParms()
	{
		return null;
	}

	protected void onComplete()
	{
		if (this.onFinished != null)
		{
			this.onFinished(this);
		}
	}

	public void play(bool forward = true)
	{
		if (this.tweener == null)
		{
			return;
		}
		if (forward)
		{
			this.tweener.PlayForward();
		}
		else
		{
			this.tweener.PlayBackwards();
		}
	}

	public void restart()
	{
		if (this.tweener == null)
		{
			return;
		}

		this.tweener.Restart();
	}

	public delegate void OnFinished(HOTweener tween);
}
