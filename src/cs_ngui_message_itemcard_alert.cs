/*
 * Shows an item-card alert for one slot game: the game's icon beside localized text 9543, closed
 * by the ok button through the message manager.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_message_itemcard_alert : cs_ngui_base
{
    public cs_ngui_message_itemcard_alert(ArrayList content) : base(true, false)
	{
		_prefabName = "message/panel_message_ItemCardAlert";
		
		_pixelPerfect = false;

        _content = content;
	}
	
	GameObject	_btn_ok;
	UISprite	_icon;
	UILabel		_label_content;

    ArrayList   _content;

	//============
	
	protected override void V_Create()
	{
		_btn_ok				= bindGameObject("button_ok");
		_icon				= bindSprite("sprite_icon");
		_label_content		= bindLabel("label");

        //送遊戲ID
        int gameId = (int)_content[0];

        // The first content entry must be a boxed int game ID, and the slot XML must hold data for
        // it, because its theme name builds the sprite name "icon_" + theme.
        cs_slots_data_xml _xml = null;
        _xml = cs_xml_data.getInstance.getSlotData(gameId);

        _label_content.text = cs_xml_data.getInstance.getStr(9543);
        _icon.spriteName = "icon_" + _xml.getThemeName;
        
        setOrder(DefNguiOrder.MESSAGE);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_ok))
			{
				cs_main.getInstance.getCsMM.clearMessage();
			}
			
            // Every click is consumed, whichever object sent it.
            return true;
		}
		
		return false;
	}
	
	protected override void V_postVisible(bool isVisible)
	{
		if (true == isVisible) 
		{
			
		}
	}
	
	protected override void V_Destroy()
	{
		
	}
    
}
