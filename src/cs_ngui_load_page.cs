using UnityEngine;

/// <summary>
/// The waiting page shown over every scene while a request is on its way (purchase, download...).
/// It is a message-layer window, created when first shown.
/// </summary>
public class cs_ngui_load_page : cs_ngui_base
{
	private UILabel _label_msg;
	private bool _isShow = false;

	public cs_ngui_load_page() : base(true, false, null)
	{
		_prefabName = "share/panel_load_page";
		_pixelPerfect = false;
	}

	public bool isShow { get { return _isShow; } }

	protected override void V_Create()
	{
		_label_msg = bindLabel("label");
		setOrder(DefNguiOrder.MESSAGE);
	}

	public void showLoadPage(string msg)
	{
		// The window lives under the message root of the current scene; a scene change takes it
		// away, so it is made again when needed.
		if (_panelGameObj == null && createFinished)
			destroy();
		if (!createFinished)
			create(DefNguiNameID.LOAD_PAGE, true);
		if (_label_msg != null)
			_label_msg.text = msg;
		_isShow = true;
		visible = true;
	}

	public void hideLoadPage()
	{
		_isShow = false;
		if (_panelGameObj != null)
			visible = false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}
}
