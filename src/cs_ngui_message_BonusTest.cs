/*
 * Shows a bonus result dialog with the win amount passed to the constructor. The first button
 * sends a leave-bonus request with that amount and closes the message. The second sends a
 * collect-bonus request with the same amount.
 */
using UnityEngine;
using System;

public class cs_ngui_message_BonusTest : cs_ngui_base
{
	GameObject _btn_enter1;
	GameObject _btn_enter2;
	UILabel _label_win;
	int _num;
	double _win;
	public cs_ngui_message_BonusTest(double win) : base(true, false, null)
	{
		_prefabName = "message/panel_message_BonusTest";
		_pixelPerfect = false;
		_win = win;
	}

	protected override void V_Create()
	{
		_btn_enter1 =  bindGameObject("button_enter1");
		_btn_enter2 =  bindGameObject("button_enter2");
		_label_win = bindLabel ("label_win");
		// Uses plain double formatting, so 1234.5 shows as "1234.5", with no cash formatting.
		_label_win.text = _win.ToString ();
		setOrder(DefNguiOrder.MESSAGE);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick)
		{
			if( e.fromGameObj.Equals(_btn_enter1))
			{
				cs_net_sender_slots.getInstance.sendLeaveBonusGame(_win);
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals(_btn_enter2))
			{
				// Unlike the first button, this path does not call clearMessage, so the dialog
				// stays open after a collect request.
				cs_net_sender_slots.getInstance.sendCollectBonusGame(_win);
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
