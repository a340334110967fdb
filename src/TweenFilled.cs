using UnityEngine;

/// <summary>
/// Tweens the fill amount of the UISprite on its object, from "from" to "to".
/// </summary>
public class TweenFilled : UITweener
{
	public float from = 0f;
	public float to = 1f;

	private UISprite _sprite;

	public float value
	{
		get
		{
			if (_sprite == null) _sprite = GetComponent<UISprite>();
			return _sprite != null ? _sprite.fillAmount : 0f;
		}
		set
		{
			if (_sprite == null) _sprite = GetComponent<UISprite>();
			if (_sprite != null) _sprite.fillAmount = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}
}
