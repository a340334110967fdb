/*
 * Moves the object's local position with a linear HOTween tween and kills any earlier scroll so
 * only the latest one runs. Durations under 0.001 jump straight to To and call the finish callback
 * at once. Otherwise the tween runs Loop times with restart looping. The second overload snaps to
 * From first, so every pass starts there; the first starts from the current position.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Bonus Game Screen Scroller: Tween Position
/// </summary>
class BonusGameScroller : BonusGameSprite
{
	protected Tweener _twScroll = null;

	public BonusGameScroller(UnityEngine.GameObject assign_go, params object[] param) : base(assign_go, param)
	{

	}	
	public void Scroll(Vector3 To,float Duration,int Loop = 1,TweenDelegate.TweenCallback ScrollFinishCallback = null)
	{
		// Without this kill, two tweens would drive localPosition at the same time.
		if (_twScroll != null)
			HOTween.Kill(_twScroll);

        if (Duration < 0.001f)
        {
            Debug.Log("Duration too small Execute Immediatelly!!!");
            _tr.localPosition = To;
            if (ScrollFinishCallback != null)
            {
                Debug.LogWarning(string.Format("Duration too small ({0}) Instant Call ScrollFinish Callback!!!", Duration));
                ScrollFinishCallback();
            }
        }
        else 
        {
            // Loop values of zero or less are treated as endless here, so a callback passed with
            // them only triggers a warning.
            if (Loop <= 0 && ScrollFinishCallback != null)
            {
                Debug.LogWarning("ScrollFinishCallback will not be called, because of the infinite loop!!!");
            }

            _twScroll = HOTween.To(_tr, Duration, new TweenParms().Prop("localPosition", To).Ease(EaseType.Linear).Loops(Loop, LoopType.Restart).OnComplete(ScrollFinishCallback));		
        }
	}
    public void Scroll(Vector3 From,Vector3 To, float Duration, int Loop = 1, TweenDelegate.TweenCallback ScrollFinishCallback = null)
	{
		if (_twScroll != null)
			HOTween.Kill(_twScroll);

        if (Duration < 0.001f)
        {
            Debug.Log("Duration too small Execute Immediatelly!!!");
            _tr.localPosition = To;
            if (ScrollFinishCallback != null)
            {
                Debug.LogWarning(string.Format("Duration too small ({0}) Instant Call ScrollFinish Callback!!!", Duration));
                ScrollFinishCallback();
            }
        }
        else
        {
            if (Loop <= 0 && ScrollFinishCallback != null)
            {
                Debug.LogWarning("ScrollFinishCallback will not be called, because of the infinite loop!!!");
            }

            // Snapping before the tween is created makes From the tween's start and the point each
            // restart returns to.
            _tr.localPosition = From;

            _twScroll = HOTween.To(_tr, Duration, new TweenParms().Prop("localPosition", To).Ease(EaseType.Linear).Loops(Loop, LoopType.Restart).OnComplete(ScrollFinishCallback));
        }
	}
}
