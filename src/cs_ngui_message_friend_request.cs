/*
 * Shows an incoming friend request built from one cs_friend_share_data, taken from the first
 * element of the constructor's list and read again by V_Create and the click handler. V_Create
 * fills the localized captions and the nickname, picks a profile image, and formats the last
 * logout time. It also starts a GID lookup whose reply arrives later in CallbackGID and fills the
 * ID label. OK sends an invite for the same data and clears the message; No only clears it.
 */
using System.Collections;
using System;
using UnityEngine;
using LitJson;

public class cs_ngui_message_friend_request : cs_ngui_base
{
	private GameObject _btn_no;
	private GameObject _btn_ok;
	private GameObject _obj_face; //頭像

	private UILabel _Label_ID_num;			// ID 數字
	private UILabel _label_last_login_time_value;		// 上次登入遊戲的時間
	private UILabel _label_nickname_value;

	private UILabel _label_invitation_info;
	private UILabel _label_title;
	private UILabel _label_last_login_time;

	private cs_friend_share_data _fsDate;

	public cs_ngui_message_friend_request(ArrayList content) : 
		base (true,false)
	{
		_prefabName = "message/panel_message_friends_request";
		_pixelPerfect = false;

		// The list must have at least one element, and that element must be a
		// cs_friend_share_data; an empty list or another type throws here, before the panel
		// exists.
		_fsDate = (cs_friend_share_data)content [0];
	}

	protected override void V_Create()
	{
		_btn_no = bindGameObject ("button_no");
		_btn_ok = bindGameObject ("button_ok");

		_obj_face = bindGameObject ("texture_face");	//頭像

		_label_title = bindLabel("obj_title/label_title");
		_label_title.text = cs_xml_data.getInstance.getStr(7020);

		_Label_ID_num = bindLabel("label_ID_num");

		_label_nickname_value = bindLabel("label_nickname_value");

		_label_last_login_time = bindLabel("label_last_login_time");
		_label_last_login_time.text = cs_xml_data.getInstance.getStr(7030);

		_label_last_login_time_value = bindLabel("label_last_login_time_value");

		_label_invitation_info = bindLabel("label_invitation_info");
		_label_invitation_info.text = cs_xml_data.getInstance.getStr(7013);


		// The reply is asynchronous, so until CallbackGID runs the ID label keeps whatever text
		// the prefab gives it.
		cs_net_sender.getInstance.sendGetGID(_fsDate.acc_ID, new cs_gid_callback.DelegateFormat(CallbackGID));

		_label_nickname_value.text = _fsDate.nickname;

		// 讀取顯示頭像
		if (_fsDate.login_web_type == 0) 			// facebook
		{
			// The face object is renamed to the login UID just before showProfileImage receives
			// it, so anything that reads the object's name afterwards sees that UID.
			_obj_face.name = _fsDate.login_web_UID;
			cs_main.getInstance.getCsWS.showProfileImage (_obj_face, 1);
		}
		else
		{
			// Trim('\0') removes padding null characters, so a nickname stored as "Guest" followed
			// by nulls still matches and gets fixed image 98; any other nickname uses its own
			// profileImage.
			if ( _fsDate.nickname.Trim('\0').CompareTo("Guest") != 0 )
			{
				GMethod.showLocalProfileImage(_obj_face, _fsDate.profileImage, 1);
			}
			else
			{
				GMethod.showLocalProfileImage(_obj_face, 98, 1);
			}
		}


		// 最近登入遊戲
		System.DateTime unixTime = new System.DateTime(1970, 1, 1);
		// logout_time counts seconds from the Unix epoch. The epoch DateTime has Unspecified kind,
		// which ToLocalTime treats as UTC, so the label shows the player's local day, month, year
		// and 24-hour time.
		System.DateTime nativeTime = unixTime.AddSeconds(_fsDate.logout_time).ToLocalTime();
		_label_last_login_time_value.text = nativeTime.ToString("dd MM yyyy HH:mm");

		// 遊戲中被打斷不會關掉結算視窗 因此要設定成message以上的優先度 避免被蓋掉
		setOrder(DefNguiOrder.MESSAGE);
			
	}
		
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_ok))			// 確定加對方為好友
			{
				cs_main.getInstance.getCsGy.sendInvite (_fsDate);

				cs_main.getInstance.getCsMM.clearMessage ();
			}
			else if (e.fromGameObj.Equals(_btn_no))		// 取消
			{
				cs_main.getInstance.getCsMM.clearMessage ();
			}

			// Any click returns true, whether it hits a button or not; only non-click events
			// return false.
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


	public void CallbackGID(uint accID, string gID)
	{
		// accID is not compared with _fsDate.acc_ID, so the label takes the gID of whatever reply
		// arrives.
		_Label_ID_num.text = GMethod.conversionCashPoint (gID, 3, "-");
	}
}
