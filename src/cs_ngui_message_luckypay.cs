/*
 * Shows a timed lucky-pay offer panel with the coin amount, remaining count, price and a
 * countdown, and starts the in-app purchase when Buy is pressed. The constructor stores the values
 * and registers with PayMentObs so that V_OnNguiBridge receives payment notices. V_Create binds
 * the labels and starts the one-second timer. Each timer tick goes through onDecSec and
 * setRemainSec, which share _remainSec and refresh the time label until it reaches zero. Cancel,
 * Buy and a successful receipt check all close the panel through clearLuckyMenu, and V_Destroy
 * stops and closes the timer.
 */
using System;
using System.Timers;
using System.Collections;
using UnityEngine;

public sealed class cs_ngui_message_luckypay : cs_ngui_base
{
	#region variable
	GameObject _btn_cancel;
	GameObject _btn_buy;

	UILabel _label_coin;
	UILabel _label_count;
	UILabel _label_price;
	UILabel _label_time;

	string _png_name;

	int _coin;
	string _price;
	int _remainSec;
	int _count;
	#endregion

	PELMEVOTimer _timer = new PELMEVOTimer();

	public cs_ngui_message_luckypay(int coin, string price, int remainSec, int count, string name)
		: base(true /*全螢幕性質*/, false /*來自bundle*/, null)
	{
		_prefabName = "message/panel_message_luckypay";
		_pixelPerfect = false;
		// The image file name is built as name, underscore, language suffix, then .jpg. V_Create
		// gives this name to the download panel's GameObject before that panel is passed to
		// showActivitiesBG.
		_png_name = string.Format("{0}_{1}.jpg", name, GMethod.getLanguageFileNameWithSpecialCase());
		_coin = coin;
		_price = price;
		_remainSec = remainSec;
		_count = count;

		attachObesrvCb(PayMentObs.Instance);
	}

	#region implement of cs_ngui_base
	protected override void V_Create()
	{
		var panel_download			= bindGameObject("content/download");
		var panel_remove			= bindGameObject("remove");
		var panel_reserve			= bindGameObject("content/reserve");
		panel_reserve.SetActive(false);
		_btn_cancel				= bindGameObject("content/button_cancal");
		_btn_buy				= bindGameObject("content/button_buy");
		_label_coin				= bindLabel("content/label_coin");
		_label_coin.text = GMethod.conversionCashPoint (_coin, 3, ",");
		_label_count			= bindLabel("content/label_count");
		_label_count.text = _count + "";
		_label_price			= bindLabel("content/label_price");
		_label_price.text		= _price;
		_label_time				= bindLabel("content/label_time");

		createBunnyGirlInCircle(panel_remove, 29);
		panel_download.name = _png_name;

		cs_main.getInstance.getCsWS.showActivitiesBG(panel_download);

		// PELMEVOTimer raises Elapsed every 1000 ms; each tick takes one second off the countdown.
		_timer.Elapsed += new ElapsedEventHandler(onDecSec);
		_timer.Interval = 1000;
		_timer.Enabled = true;
		setRemainSec(_remainSec);

		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals (_btn_cancel)) {
				GMethod.hideMsg (_panelGameObj,new HOTweenCallbackFun(
					delegate(HOTweenAnimEvent e2){
						clearLuckyMenu();
					}
				), null);
			} else if (e.fromGameObj.Equals (_btn_buy)) {
				clearLuckyMenu();
				// The panel is cleared first in every case. The purchase only starts while time
				// remains and the count is above zero, so an expired or sold-out offer just
				// closes.
				if(	_remainSec > 0 && _count > 0)
					cs_main.getInstance.getCsIAP.readyPurchaseProduct (cs_main.getInstance.getCsIAP.getPurchaseID (cs_main.getInstance.getCsIAP.ItemLuckyIDNow), -1);
			}
				
			return true;
		}

		return false;
	}


	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.PAY_MENT)
		{
			if(notify_kind == PayMentObs.CHECK_RECEIPT_OK)
			{
				clearLuckyMenu();
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
		_timer.Stop ();
		_timer.Close ();
	}

	#endregion

	#region private method

	/// <summary>
	/// Restarts the timer so the next tick comes a full second later, stores the new value and
	/// redraws the label. A value of zero or less stops the timer through onDecSec. For example, a
	/// tick that turns 1 into 0 ends with the label showing zero time and no further ticks.
	/// </summary>
	void setRemainSec(int sec)
	{
		_timer.Stop ();
		_timer.Interval = 1000;
		_timer.Start ();
		_remainSec = sec;
		if (_remainSec <= 0) {
			onDecSec (null, null);
		}
		_label_time.text = GMethod.getTimeFromSec (_remainSec);
	}
	void onDecSec(System.Object source, ElapsedEventArgs e)
	{
		if (_remainSec > 0) {
			--_remainSec;
			setRemainSec (_remainSec);
		} else {
			_timer.Stop ();
		}				
	}

	private void clearLuckyMenu()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
	#endregion
}
