using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A pachislot number drawn with digit sprites ("number_0".."number_9"): the child sprites in order
/// are the digit places, the last one the ones; places left of the number are hidden. The number can
/// count up to a value over a time.
/// </summary>
public class cs_pachislot_score_texture : MonoBehaviour
{
	private UISprite[] _digits = new UISprite[0];
	private double _value;
	private Tweener _scroll;

	/// <summary>
	/// The number shown; setting it redraws the digits (the fraction is dropped).
	/// </summary>
	public double scrollValue
	{
		get { return _value; }
		set
		{
			_value = value;
			showNumTexture(value);
		}
	}

	public void init()
	{
		_digits = GetComponentsInChildren<UISprite>(true);
		_value = 0;
	}

	public void showNumTexture(double num)
	{
		string str = string.Empty + (long)num;
		int place = _digits.Length;
		for (int i = str.Length - 1; i >= 0 && place > 0; i--)
		{
			place--;
			_digits[place].spriteName = "number_" + str.Substring(i, 1);
			_digits[place].enabled = true;
		}
		for (int i = 0; i < place; i++)
		{
			_digits[i].enabled = false;
		}
	}

	/// <summary>
	/// Counts from the number shown (from 0 when fromStart) up to target in duration seconds.
	/// </summary>
	public void playScrollTexture(double target, float duration, bool fromStart)
	{
		if (_scroll != null)
		{
			_scroll.Kill();
			_scroll = null;
		}
		if (fromStart)
		{
			scrollValue = 0;
		}
		if (duration <= 0)
		{
			scrollValue = target;
			return;
		}
		_scroll = HOTween.To(this, duration, new TweenParms().Prop("scrollValue", target).Ease(EaseType.Linear));
	}

	public void resetCoin()
	{
		if (_scroll != null)
		{
			_scroll.Kill();
			_scroll = null;
		}
		scrollValue = 0;
	}
}
