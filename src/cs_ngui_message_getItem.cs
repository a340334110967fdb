/*
 * Shows an item-card notice with a single open-bag button. The content list is kept from the
 * constructor and passed to loadMsgContent during V_Create when it is not null. The button sends
 * subject notification 1056 carrying the player's own account ID, then clears the message.
 */
using System.Collections;
using System;
using UnityEngine;
using LitJson;

public class cs_ngui_message_getItem : cs_ngui_base
{
	private GameObject _btn_openbag;
	private ArrayList _content;

	private UILabel _label_content;

	public cs_ngui_message_getItem(ArrayList content) : 
		base (true,false)
	{
		_prefabName = "message/panel_message_getItemCard";
		_pixelPerfect = false;
		_content = content;

	}

	protected override void V_Create()
	{
		_btn_openbag = bindGameObject ("button_openbag");

		// With a null list no content is loaded and the panel keeps its prefab text.
		if (_content != null)
		{
			loadMsgContent(_content);
		}
			
		// 遊戲中被打斷不會關掉結算視窗 因此要設定成message以上的優先度 避免被蓋掉
		setOrder(DefNguiOrder.MESSAGE);

	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_openbag))
			{
				ArrayList p = new ArrayList();
				// The notification's parameter list holds exactly one item, the local player's
				// accID.
				p.Add(cs_player_self_data.getInstance.full_show_info.accID);
				CommonSubject.Instance.SubjectNotify(1056, p);

				cs_main.getInstance.getCsMM.clearMessage ();
			}

			// Every click returns true, even one that misses the button.
			return true;
		}
		else
		{
			return false;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{

		}
	}


	protected override void V_Destroy()
	{

	}
		
}
