/*
 * Shows a web-view panel whose close button asks cs_main's web-service component to destroy the
 * web view; clearWebView tears down this panel through the base destroy, and every click counts as
 * handled.
 */
using UnityEngine;

public sealed class cs_ngui_webview : cs_ngui_base {
	private GameObject _btn_close;
	
	public cs_ngui_webview() : base(true, false) {
		_prefabName = "share/panel_webview";
		_pixelPerfect = false;
	}
	
	protected override void V_Create() {
		_btn_close 		= bindGameObject("button_close");
		
		setOrder(DefNguiOrder.WEB_VIEW);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if(e.evnetType == NguiEventType.onClick) {
			if(e.fromGameObj.Equals(_btn_close)) {
				cs_main.getInstance.getCsWS.destroyWebView();
			}
			return true;
		}
		
		return false;
	}
	
	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy() {
		
	}
	
	public void clearWebView() {
		destroy();
	}
	
}
