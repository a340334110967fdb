/*
 * A small panel: V_Create binds a button, a label and all TweenPosition components on Tween_ABC,
 * and sets draw order 999. Clicking the button sets the label text, and every click is reported as
 * handled. Each time the panel becomes visible, every bound tween restarts from its beginning.
 */
using System;
using UnityEngine;

public sealed class cs_ngui_sample : cs_ngui_base
{
	private GameObject _button;

	private UILabel _label;

	private TweenPosition[] _tps;

	public cs_ngui_sample()
		: base(false, false)
	{
		_prefabName = "XXXX";
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_button = bindGameObject("OOXX");
		_label = bindLabel("XXMM");
		_tps = _panelGameObj.transform.Find("Tween_ABC").GetComponents<TweenPosition>();
		setOrder(999f);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_button))
			{
				_label.text = "XXOO";
			}
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{
			TweenPosition[] tps = _tps;
			foreach (TweenPosition tweenPosition in tps)
			{
				tweenPosition.ResetToBeginning();
				tweenPosition.Play();
			}
		}
	}

	protected override void V_Destroy()
	{
	}
}
