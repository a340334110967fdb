using UnityEngine;
using System;

/// <summary>
/// Sits on the auto-skip panel of a slot menu: holding the auto button long enough slides the
/// panel from its hidden position to its shown position; HidePanel slides it back.
/// </summary>
public class FenmeRel_LongPressController : MonoBehaviour
{
	public float longPressTime = 1.0f;
	public float moveTime = 0.3f;

	private Vector3 _hidePos;
	private Vector3 _showPos;
	private bool _counting = false;
	private float _pressTime = 0f;
	private bool _isShow = false;
	// Set when a long press opened the panel, so the release of that press is not also a click.
	private bool _longPressed = false;
	private Action _showComplete;

	public bool IsShowPanel { get { return _isShow; } }

	public void SetMovePosition(Vector3 hidePos, Vector3 showPos)
	{
		_hidePos = hidePos;
		_showPos = showPos;
	}

	public void SetShowCompleteCallBack(Action callback)
	{
		_showComplete = callback;
	}

	public void StartLongPressCount()
	{
		_counting = true;
		_pressTime = 0f;
	}

	public void StopLongPressCount()
	{
		_counting = false;
		_pressTime = 0f;
	}

	/// <summary>
	/// False for the click that ends the long press which opened the panel.
	/// </summary>
	public bool CheckDependButtonCanClick()
	{
		if (_longPressed)
		{
			_longPressed = false;
			return false;
		}
		return true;
	}

	public void ShowPanel()
	{
		_isShow = true;
		TweenPosition tw = TweenPosition.Begin(gameObject, moveTime, _showPos);
		tw.from = _hidePos;
		tw.onFinished.Clear();
		EventDelegate.Add(tw.onFinished, new EventDelegate(onShowFinished), false);
	}

	public void HidePanel()
	{
		_isShow = false;
		TweenPosition tw = TweenPosition.Begin(gameObject, moveTime, _hidePos);
		tw.from = _showPos;
		tw.onFinished.Clear();
	}

	private void onShowFinished()
	{
		if (_showComplete != null)
			_showComplete();
	}

	void Update()
	{
		if (!_counting)
			return;

		_pressTime += Time.deltaTime;
		if (_pressTime >= longPressTime)
		{
			StopLongPressCount();
			_longPressed = true;
			if (!_isShow)
				ShowPanel();
		}
	}
}
