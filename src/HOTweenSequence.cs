using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Sibling of HOTweener holding a HOTween Sequence; duration is the length of the sequence.
/// </summary>
public class HOTweenSequence : MonoBehaviour, IHOTweener
{
	public float duration = 1f;

	protected Sequence sequence;

	public void play(bool forward = true)
	{
		if (this.sequence == null)
		{
			return;
		}
		if (forward)
		{
			this.sequence.PlayForward();
		}
		else
		{
			this.sequence.PlayBackwards();
		}
	}

	public void restart()
	{
		if (this.sequence == null)
		{
			return;
		}
		this.sequence.Restart();
	}
}
