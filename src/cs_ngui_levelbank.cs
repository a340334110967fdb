using System.Collections;
using UnityEngine;

/// <summary>
/// 基金: the level bank offer. The server's payment list for the bank (requestLevelBankPayment)
/// opens it with the store price; buying goes through the store.
/// </summary>
public class cs_ngui_levelbank : cs_ngui_base
{
	private GameObject _btn_buy;
	private GameObject _btn_close;
	private UILabel _lab_price;

	public cs_ngui_levelbank() : base(false, false, null)
	{
		_prefabName = "activity/levelBank/panel_activity_levelBank";
		_pixelPerfect = false;
		attachObesrvCb(CommonObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_buy = bindGameObject("content/button_buy");
		_btn_close = bindGameObject("content/button_x");
		_lab_price = bindLabel("content/button_buy/Label");
		setOrder(DefNguiOrder.ACTIVITY);
		visible = false;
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
				iap.readyPurchaseProduct(iap.getPurchaseID(cs_InAppPurchase_manager.ITEM_LEVELBANK_PAY_THB1150), -1);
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

		// The bank is open (SERVER_FNCCTRL_GET_OPENBANK_DATA's answer): its payment list is asked, whose answer
		// opens the window.
		if (notify_kind == CommonSubject.NotifyKind_SaveLevelBankData)
			cs_main.getInstance.getCsIAP.requestLevelBankPayment();
		// args[0]: the store price of the bank.
		else if (notify_kind == CommonSubject.NotifyKind_ShowLevelBank)
		{
			_lab_price.text = (string)args[0];
			visible = true;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}
}
