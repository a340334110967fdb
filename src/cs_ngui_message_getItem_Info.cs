/*
 * Lists the rewards granted by one item card. The constructor keeps a content list laid out as
 * [card number, reward count, cs_reward_info_data array]. V_Create uses the card number to title
 * the panel and writes one localized line per reward into the body label. The OK button only
 * clears the message.
 */
using System.Collections;
using System;
using UnityEngine;
using LitJson;

public class cs_ngui_message_getItem_Info : cs_ngui_base
{
	private GameObject _btn_ok;
	private ArrayList _content;

	private UILabel _label_title;
	private UILabel _label_subtitle;
	private UILabel _label_content;

	public cs_ngui_message_getItem_Info(ArrayList content) : 
	base (true,false)
	{
		_prefabName = "message/panel_message_getItemInfo";
		_pixelPerfect = false;
		_content = content;

	}

	protected override void V_Create()
	{
		_btn_ok = bindGameObject ("button_ok");

		_label_title = bindLabel ("label_title");
		_label_subtitle = bindLabel ("label_subtitle");
		_label_content = bindLabel ("label");

		// 設定訊息
		cs_item_card_data_xml tempXml = cs_xml_data.getInstance.getItemCardData((int)_content[0]-1);
		_label_title.text = cs_xml_data.getInstance.getStr(tempXml.name_id);
		_label_subtitle.text = cs_xml_data.getInstance.getStr(9537);



		// Only the first nRewardCount entries are read, so the count must not exceed the array
		// length. A count of zero leaves the label empty.
		int nRewardCount = (int)_content[1];
		cs_reward_info_data[] nReward = (cs_reward_info_data[])_content[2];
		string nInfo = string.Empty;

		for (int i = 0; i < nRewardCount; i++) 
		{

			// Types 1 and 2 append a localized string followed by the value, with " * " between
			// them only for type 1. Type 5 reads the value as another 1-based card number and
			// shows that card's name with " * 1". Any other type is logged and adds no text, but
			// it still gets its line break.
			switch(nReward[i].rewardType)
			{
				case 1:
					{
						nInfo += cs_xml_data.getInstance.getStr(1264) + " * " + nReward[i].rewardValue;
					}
					break;
				case 2:
					{
						nInfo += cs_xml_data.getInstance.getStr(1036) + nReward[i].rewardValue;
					}
					break;
				case 5:
					{
						cs_item_card_data_xml nTemp = cs_xml_data.getInstance.getItemCardData((int)nReward[i].rewardValue-1);
						nInfo += cs_xml_data.getInstance.getStr(nTemp.name_id) + " * 1";
					}
					break;
				default:
					{
						Debug.Log("錯誤的 rewardType: " + nReward[i].rewardType);
					}
					break;
			}

			// A break goes only between entries, so three rewards produce two "\n" and no trailing
			// blank line.
			if (i < nRewardCount - 1) nInfo += "\n";
			
		}
		_label_content.text = nInfo;


		// 遊戲中被打斷不會關掉結算視窗 因此要設定成message以上的優先度 避免被蓋掉
		setOrder(DefNguiOrder.MESSAGE);

	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_ok))
			{
				cs_main.getInstance.getCsMM.clearMessage ();
			}

			// Any click returns true; other events return false.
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
