/*
 * Keeps a progress percentage and mirrors it on a slider and a label.
 */
using UnityEngine;

/// <summary>
/// The loading scene's progress bar: setProgress takes a percentage (0 to 100).
/// </summary>
public class cs_ngui_loading_bar : cs_ngui_base
{
	private UISlider _bar;
	private UILabel _label_progress;
	private int _progress = 0;

	public cs_ngui_loading_bar() : base(false, false, null)
	{
		_prefabName = "loading/panel_loading_bar";
		_pixelPerfect = false;
	}

	public int progress { get { return _progress; } }

	protected override void V_Create()
	{
		_bar = GMethod.bindComponent<UISlider>(_panelGameObj, "progress_bar");
		_label_progress = bindLabel("label_progress");
		setProgress(0);
	}

	public void setProgress(int percent)
	{
		// Input is clamped: 150 shows 100% with a full bar, and -5 shows 0%.
		_progress = Mathf.Clamp(percent, 0, 100);
		if (_bar != null)
			_bar.value = _progress / 100f;
		if (_label_progress != null)
			_label_progress.text = _progress + "%";
	}
}
