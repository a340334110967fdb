using System.Collections;
using UnityEngine;

/// <summary>
/// 7日銀行: the daily bank offer. The server's payment list for the bank (requestDailyBankPayment)
/// opens it with the store price; buying goes through the store, and the time the offer has left
/// counts down while it is known.
/// </summary>
public class cs_ngui_dailybank : cs_ngui_base
{
	private GameObject _btn_buy;
	private GameObject _btn_close;
	private UILabel _lab_price;
	private UILabel _lab_time;

	private int _remain_sec = 0;
	private GameTimerSimple _update_timer;

	public cs_ngui_dailybank() : base(false, false, null)
	{
		_prefabName = "activity/dailyBank/panel_activity_dailyBank";
		_pixelPerfect = false;
		attachObesrvCb(CommonObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_buy = bindGameObject("content/button_buy");
		_btn_close = bindGameObject("content/button_x");
		_lab_price = bindLabel("content/button_buy/Label");
		_lab_time = bindLabel("content/label_time");
		setOrder(DefNguiOrder.ACTIVITY);
		visible = false;
	}

	public void FixedUpdate()
	{
		if (_update_timer == null)
		{
			_update_timer = new GameTimerSimple();
			_update_timer.Init(1.0f, true);
		}
		if (_remain_sec > 0 && _update_timer.IsTimeOut())
		{
			_remain_sec--;
			showRemainTime();
		}
	}

	public void close()
	{
		visible = false;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_close))
			{
				close();
				return true;
			}
			if (e.fromGameObj.Equals(_btn_buy))
			{
				cs_InAppPurchase_manager iap = cs_main.getInstance.getCsIAP;
				iap.readyPurchaseProduct(iap.getPurchaseID(cs_InAppPurchase_manager.ITEM_DAILYBANK_PAY_THB2300), -1);
				close();
				return true;
			}
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.COMMON)
			return;

		switch (notify_kind)
		{
			// The bank's state (SERVER_FNCCTRL_GET_OPENBANK_DATA's answer), args[0]: the seconds the offer has
			// left; the bank's payment list is asked, whose answer opens the window.
			case CommonSubject.NotifyKind_SaveDailyBankData:
				_remain_sec = (int)args[0];
				showRemainTime();
				cs_main.getInstance.getCsIAP.requestDailyBankPayment();
				break;
			// args[0]: the store price of the bank.
			case CommonSubject.NotifyKind_ShowDailyBank:
				_lab_price.text = (string)args[0];
				visible = true;
				break;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	private void showRemainTime()
	{
		_lab_time.text = GMethod.getTimeFromSecWithDay(_remain_sec);
	}
}
