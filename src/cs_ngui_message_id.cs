/*
 * Shows the player's game ID and avatar in a message panel that the ok button closes through the
 * message manager.
 */
using UnityEngine;

public sealed class cs_ngui_message_id : cs_ngui_base
{
	public cs_ngui_message_id() : base(true, false)
	{
		_prefabName = "message/panel_message_id";
		
		_pixelPerfect = false;
	}
	
	GameObject _btn_ok;
	GameObject _face;
	string _id;
	
	//============
	
	protected override void V_Create()
	{
		_btn_ok = bindGameObject("button_ok");
        _face = bindGameObject("sprite_face");
        _face.SetActive(false);
		// The GID is passed to conversionCashPoint with 3 and "-" as its formatting arguments.
		bindLabel("label").text = GMethod.conversionCashPoint(cs_player_self_data.getInstance.GID, 3, "-");
        // WebType 0 names the face object after the UID and requests the online profile image.
        // Other players use their local image index, or index 98 when the user name is "Guest".
        if (cs_player_self_data.getInstance.WebType == 0)
        {
            _face.name = cs_player_self_data.getInstance.UID;
            cs_main.getInstance.getCsWS.showProfileImage(_face, 1);
        }
        else if(cs_player_self_data.getInstance.UserName.Trim().CompareTo("Guest") != 0)
        {
            GMethod.showLocalProfileImage(_face, cs_player_self_data.getInstance.full_show_info.profileImage, 1);
        }
        else
        {
            GMethod.showLocalProfileImage(_face, 98, 1);    //98 : GUEST 頭像Index
        }

        int index = UnityEngine.Random.Range(0, 8);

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
			
            // Any click is consumed, not only clicks on the ok button.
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
