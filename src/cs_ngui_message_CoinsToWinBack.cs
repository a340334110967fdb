/*
 * Shows a coin amount and one button. Pressing the button sends a charge client action of type
 * SLOTGAME_RESTORE_COIN and then closes the message.
 */
using UnityEngine;
using System;

public sealed class cs_ngui_message_CoinsToWinBack : cs_ngui_base
{
	GameObject _btn_get_coins;

	UILabel _label_num;

	double _win;
	public cs_ngui_message_CoinsToWinBack(double win) : base(true, false, null)
	{
		_prefabName = "message/panel_message_CoinsToWinBack";
		_pixelPerfect = false;
		_win = win;
	}
	
	protected override void V_Create()
	{

		_btn_get_coins =  bindGameObject("button_get_coins");

		_label_num = bindLabel("label_num");
		_label_num.text = GMethod.conversionCashPoint( _win, 3, "," );

		setOrder(DefNguiOrder.MESSAGE);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick)
		{
			if( e.fromGameObj.Equals(_btn_get_coins))
			{
				// The displayed amount is not sent; the request carries only the action, the
				// charge type and 0.
				cs_net_sender.getInstance.sendClientAction((int)Def.ClientAction.CHARGE, (int)Def.ChargeType.SLOTGAME_RESTORE_COIN, (int)0);
				cs_main.getInstance.getCsMM.clearMessage();
			}
			return true;
		}
		return false;
	}
	
	protected override void V_postVisible(bool isVisible)
	{
	}
	
	protected override void V_Destroy()
	{
		
	}
}
