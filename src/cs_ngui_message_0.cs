/*
 * Shows a generic two-button message dialog described by a content ArrayList, which the base
 * loadMsgContent applies when the dialog is created. OK runs enterMsgCallback with the content and
 * No runs cancelMsgCallback; both then clear the current message through the message manager.
 */
using UnityEngine;
using System.Collections;
using System;

public sealed class cs_ngui_message_0 : cs_ngui_base
{
	GameObject _btn_ok;
	GameObject _btn_no;
	UILabel _label_title;

	ArrayList _content;

	public cs_ngui_message_0(ArrayList content) : base(true, false, null)
	{
		_prefabName = "message/panel_message_0";
		_pixelPerfect = false;
		_content = content;
	}
	
	protected override void V_Create()
	{
		_btn_ok =  bindGameObject("button_ok");
		_btn_no =  bindGameObject("button_no");

		_label_title = bindLabel("obj_title/label_title");
		_label_title.gameObject.SetActive (false);
		
		if( _content !=null){
			loadMsgContent(_content);
			
			// content[0] selects the variant. Only type 1 changes anything here: when content[1]
			// is 7015, the hidden title is shown with string 7018 from cs_xml_data.
			switch( (int)_content[0] )
			{
			case 0:
				break;

			case 1:
				if( (int)_content[1] == 7015 ){
					_label_title.gameObject.SetActive(true);
					_label_title.text = cs_xml_data.getInstance.getStr( 7018 );
				}
				
				break;
			}
		}
		
		setOrder(DefNguiOrder.MESSAGE);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick)
		{
			if( e.fromGameObj.Equals(_btn_ok))
			{
				enterMsgCallback( _content );
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals(_btn_no))
			{
				cancelMsgCallback(_content);
				cs_main.getInstance.getCsMM.clearMessage();
			}
			// Every click is consumed, including clicks that hit neither button.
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
