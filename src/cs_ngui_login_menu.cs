using UnityEngine;

/// <summary>
/// The login screen: one button a route (0 Facebook, 1 guest/console, 2 external account, as
/// DefLoginType). A click picks the route in current_login_type; cs_login_main starts it
/// login_delay_frame ticks later and sets the type back to -1.
/// </summary>
public class cs_ngui_login_menu : cs_ngui_base {
	public const int LOGIN_TYPE_NONE = -1;

	private int _current_login_type = LOGIN_TYPE_NONE;
	private int _login_delay_frame = 0;

	private GameObject _btn_facebook;
	private GameObject _btn_guest;
	private GameObject _btn_ex_login;

	public cs_ngui_login_menu() : base(false, false) {
		_prefabName = "login/panel_login_menu";
	}

	/// <summary>
	/// The route picked and not yet started; -1 when none.
	/// </summary>
	public int current_login_type {
		get { return _current_login_type; }
		set { _current_login_type = value; }
	}

	public int login_delay_frame {
		get { return _login_delay_frame; }
		set { _login_delay_frame = value; }
	}

	protected override void V_Create() {
		_btn_facebook	= bindGameObject("button_facebook");
		_btn_guest		= bindGameObject("button_guest");
		_btn_ex_login	= bindGameObject("button_ex_login");

		// The external-account route is offered only where the ex login UI is shown.
		_btn_ex_login.SetActive(false);
		if (DefAndroidApp.IS_SHOW_EX_LOGIN_UI)
			addExLogin();
	}

	/// <summary>
	/// Offers the external-account login button.
	/// </summary>
	public void addExLogin() {
		_btn_ex_login.SetActive(true);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			// A route already picked is started first; clicks meanwhile are ignored.
			if (_current_login_type != LOGIN_TYPE_NONE)
				return true;

			if (e.fromGameObj.Equals(_btn_facebook))
				pickLoginType(DefLoginType.LOGIN_WEB_TYPE_FACEBOOK);
			else if (e.fromGameObj.Equals(_btn_guest))
				pickLoginType(DefLoginType.LOGIN_WEB_TYPE_CONSOLE);
			else if (e.fromGameObj.Equals(_btn_ex_login))
				pickLoginType(DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC);
			return true;
		}
		return false;
	}

	private void pickLoginType(int login_type) {
		cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
		_login_delay_frame = 0;
		_current_login_type = login_type;
		cs_main.getInstance.getReConnectData.recordLoginBySelf(login_type, true);
	}

	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy() {
	}
}
