/*
 * Shows a one-button racing notice whose prefab depends on the message id: either the first-login
 * or the logout confirmation. Pressing OK clears the message. For the logout notice with a live
 * connection, it also sends the betting response and loads the lobby.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public sealed class cs_ngui_message_racing : cs_ngui_base
{
	GameObject _btn_ok;
	UILabel _label_title;

	ArrayList _content;
	int id;

	public cs_ngui_message_racing(int _id)
		:base(true /*全螢幕性質*/, false /*來自bundle*/, null)
	{
		id = _id;
		string panel = string.Empty;
		// Any other id leaves the panel part empty, so the prefab name becomes just message/.
		if(id == (int)ConstantMessageName.RACING_FIRSTLOGIN_OK)
		{
			panel = "panel_message_racing_firstlogin_OK" ;
		}else if(id == (int)ConstantMessageName.RACING_LOGOUT_OK)
		{
			panel = "panel_message_racing_logout_OK" ;
		}

		_prefabName = "message/" + panel;
		_pixelPerfect = false;

	}

	#region implement of cs_ngui_base
	protected override void V_Create()
	{
		_btn_ok		= bindGameObject("button_ok");
		_label_title	= bindLabel("obj_title/label_title");
		_label_title.gameObject.SetActive(true);

		setOrder(DefNguiOrder.MESSAGE);

	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals (_btn_ok)) {
				cs_main.getInstance.getCsMM.clearMessage();
				if(id == (int)ConstantMessageName.RACING_LOGOUT_OK)
				{
					if(cs_net_sender.getInstance.isNetConnected())
					{
						cs_net_sender.getInstance.sendClientAction(ConstantClientAction.HORSERACING_BETRESPONSE, cs_main.getInstance.getCsHorseRacing.tableType, 0);
						Debug.Log("// 回大廳");
						// The next scene and the zeroed table and game ids are set before
						// runScene, so the load scene sees them.
						cs_main.getInstance.getPM.next_scene = "_Lobby";
						cs_player_self_data.getInstance.table_Info.game_table_id = 0;
						cs_player_self_data.getInstance.table_Info.game_id = 0;
						cs_main.getInstance.getPM.runScene ("loadScene");
						cs_player_self_data.getInstance.lastGameTypeID = 16;
						
					}
				}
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
	#endregion
}
