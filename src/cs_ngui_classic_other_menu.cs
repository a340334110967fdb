/*
 * Shows the other players at a classic slot table, one info block per seat, and keeps each block
 * current from observer notifications. bindFromSeatID must run for each seat first: it fills
 * _info_buf, keyed by seat id, with a menu_info that wraps that block's face button, labels and
 * effect objects. V_OnNguiBridge routes player, table, game-state and chat notifications to the
 * matching seat's menu_info. Most handlers skip the local player's own seat or net id. Clicking a
 * filled face posts the seated player's account id on CommonSubject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public sealed class cs_ngui_classic_other_menu : cs_ngui_base
{
	////// bind gameobjec
	private GameObject _btn_auto = null;

	////// bind label
	private UILabel _label_bet = null;

	////////////////////////////////////
	
	private Dictionary<int,menu_info> _info_buf = new Dictionary<int, menu_info>();
	
	/////////////////////////////////////////////
	// 모든 객체는 instance를 가져와서 사용하자.
	/////////////////////////////////////////////
	public cs_ngui_classic_other_menu():base(false,false)
	{
		_prefabName = "inGameClassic/panel_classic_other_menu";
		_pixelPerfect = false;
		
		// Registers with all four subjects whose notifications V_OnNguiBridge handles; a subject
		// left out here would never reach this panel.
		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(GameStateObs.Instance);
		attachObesrvCb(ChatObs.Instance);
	}

	// nguiwnd 객체가 생성될 때 발생.
	protected override void V_Create()
	{
		setOrder(DefNguiOrder.BASE);
		
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Every click returns true, whether or not it hit a face button; other event types return
		// false.
		if (e.evnetType == NguiEventType.onClick)
		{
			foreach (KeyValuePair<int, menu_info> item in _info_buf)
			{
				// A click is matched to a seat by comparing the clicked object with each seat's
				// face button; the button's collider is enabled only while a player sits there.
				if (e.fromGameObj.Equals(item.Value._btn_face))
				{
					cs_player_data player_data = cs_main.getInstance.getCsClassic.getSlotsPlayerData(cs_main.getInstance.getCsClassic.getNetIdFromSeatId[item.Key]);
					if (player_data != null)
					{
						ArrayList list = new ArrayList();
						// The account id is cast to int before it is sent as notification 1000 on
						// CommonSubject.
						list.Add((int)player_data.full_show_info.accID);
						CommonSubject.Instance.SubjectNotify(1000, list);
					}
				}
			}
			return true;
		}
		return false;
	}
	
	// 변경된 정보를 수신
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		// Args by case: PLAYER_INFO 1000 is (net id, level, XP gained) and 1001 is (net id, gold).
		// Both ignore the local player and any net id with no seat (-1).
		if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			switch (notify_kind)
			{
			case 1000:
				uint level_net_id = (uint)args[0];
				if (level_net_id != cs_player_self_data.getInstance.net_id)
				{
					int level_seat_id = cs_main.getInstance.getCsClassic.getSeatIdFromNetId(level_net_id);
					if (level_seat_id != -1 && isContainsKey(level_seat_id))
					{
						// The gain in args[2] lets setLevel show a "+ n XP" popup when it is not
						// zero.
						_info_buf[level_seat_id].setLevel((uint)args[1],(int)args[2]);
					}
				}
				break;
			case 1001:
				uint cash_net_id = (uint)args[0];
				if (cash_net_id != cs_player_self_data.getInstance.net_id)
				{
					int cash_seat_id = cs_main.getInstance.getCsClassic.getSeatIdFromNetId(cash_net_id);
					if (cash_seat_id != -1 && isContainsKey(cash_seat_id))
					{
						_info_buf[cash_seat_id].setGold((double)args[1]);
					}
				}
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
		{
			switch (notify_kind)
			{
			case 1000:
				uint join_net_id = (uint)args[0];
				// A join brings the seat id with it, so the seat is not looked up from the net id
				// here.
				int join_seat_id = (int)args[1];
				cs_player_data player_data = cs_main.getInstance.getCsClassic.getSlotsPlayerData(join_net_id);
				if (player_data != null && isContainsKey(join_seat_id))
				{
					_info_buf[join_seat_id].setGold(player_data.full_show_info.money);
					// The added XP is 0, so filling in a joining player's level shows no popup.
					_info_buf[join_seat_id].setLevel(player_data.full_show_info.main_level,0);
					_info_buf[join_seat_id].showFace(player_data.full_show_info.login_web_type,
					                                 player_data.full_show_info.login_web_UID,
					                                 player_data.full_show_info.profileImage,
					                                 player_data.full_show_info.nickname);
				}
				break;
			case 1001:
				int exit_seat_id = (int)args[0];
				if (isContainsKey(exit_seat_id))
				{
					// init hides the seat colour frame along with everything else, so it is shown
					// again right after.
					_info_buf[exit_seat_id].init();
					_info_buf[exit_seat_id].showFaceFrame(exit_seat_id + 1);
				}
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			switch (notify_kind)
			{
			case 1001:
				int seat_id0 = (int)args[0];
				// Clears the bonus, big win, jackpot and mega win markers but leaves the free spin
				// marker as it is.
				if (seat_id0 != cs_player_self_data.getInstance.SeatID && isContainsKey(seat_id0))
				{
					_info_buf[seat_id0].showBonusGame(false);
					_info_buf[seat_id0].showBigWin(false);
					_info_buf[seat_id0].showJackpot(false);
					_info_buf[seat_id0].showMwgaWin(false);
				}
				break;
			case 999:
				int seat_id1 = (int)args[0];
				if (seat_id1 != cs_player_self_data.getInstance.SeatID)
				{
					double num = (double)args[1];
					if (isContainsKey(seat_id1))
					{
						// Shows the gold gained and ends the free spin marker; when the gain is 0,
						// showAddGold shows nothing.
						_info_buf[seat_id1].showAddGold(num);
						_info_buf[seat_id1].showFreeSpin(false);
					}
				}
				break;
			case 1003:
				int seat_id3 = (int)args[0];
				if (seat_id3 != cs_player_self_data.getInstance.SeatID && isContainsKey(seat_id3))
				{
					// Marks 1003, 1007, 1008 and 1009 each show their own marker and hide the
					// other four, so a seat shows at most one of them. 1005 only turns the bonus
					// marker on.
					_info_buf[seat_id3].showFreeSpin(true);
					_info_buf[seat_id3].showBonusGame(false);
					_info_buf[seat_id3].showBigWin(false);
					_info_buf[seat_id3].showJackpot(false);
					_info_buf[seat_id3].showMwgaWin(false);
				}
				break;
			case 1005:
				int seat_id5 = (int)args[0];
				if (seat_id5 != cs_player_self_data.getInstance.SeatID && isContainsKey(seat_id5))
				{
					_info_buf[seat_id5].showBonusGame(true);
				}
				break;
			case 1007:
				int seat_id7 = (int)args[0];
				if (seat_id7 != cs_player_self_data.getInstance.SeatID && isContainsKey(seat_id7))
				{
					_info_buf[seat_id7].showBigWin(true);
					_info_buf[seat_id7].showBonusGame(false);
					_info_buf[seat_id7].showFreeSpin(false);
					_info_buf[seat_id7].showJackpot(false);
					_info_buf[seat_id7].showMwgaWin(false);
				}
				break;
			case 1008:
				int seat_id8 = (int)args[0];
				if (seat_id8 != cs_player_self_data.getInstance.SeatID && isContainsKey(seat_id8))
				{
					_info_buf[seat_id8].showJackpot(true);
					_info_buf[seat_id8].showBonusGame(false);
					_info_buf[seat_id8].showFreeSpin(false);
					_info_buf[seat_id8].showBigWin(false);
					_info_buf[seat_id8].showMwgaWin(false);
				}
				break;
			case 1009:
				int seat_id9 = (int)args[0];
				if (seat_id9 != cs_player_self_data.getInstance.SeatID && isContainsKey(seat_id9))
				{
					_info_buf[seat_id9].showMwgaWin(true);
					_info_buf[seat_id9].showBonusGame(false);
					_info_buf[seat_id9].showFreeSpin(false);
					_info_buf[seat_id9].showBigWin(false);
					_info_buf[seat_id9].showJackpot(false);
				}
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.CHAT)
		{
			switch (notify_kind)
			{
			case 1001:
			{
				// Only protocol 1 is handled here; args[1] is the sender's net id and args[2] the
				// seat position, which indexes _info_buf directly.
				int protocol = (int)args[0];
				if(protocol == 1)
				{
					uint net_id = (uint)args[1];
					int position = (int)args[2];
					
					cs_player_self_data player = cs_player_self_data.getInstance;
					if (player == null)
						return;


					// The local player's own messages show no chat bubble on these blocks.
					if(player.net_id != net_id)
						_info_buf[position].showChat();
				}
				break;
			}
			}
		}
	}

	// hide, visible 일때 실행되는 함수.
	// 이벤트 수신도 hide 상태면 V_OnNguiWndEvent 통해 오지 않는다.
	protected override void V_postVisible(bool isVisible)
	{
		// Hiding the panel deactivates its root object, which also hides all seat blocks.
		_panelGameObj.SetActive(isVisible);
	}

	// destory 될때 실행되는 함수.
	protected override void V_Destroy()
	{
		
	}

	/////////////////////////////////////////////
	// 모든 객체는 instance를 가져와서 사용하자.
	/////////////////////////////////////////////
	public void bindFromSeatID(int seat_id , int ui_index)
	{
		// Each child path is built from ui_index, so seat 2 bound to ui_index 0 uses
		// "info_0/button_face" and so on. Binding the same seat_id twice throws, because
		// Dictionary.Add rejects a duplicate key.
		_info_buf.Add(seat_id,new menu_info(bindGameObject(string.Format("info_{0}/button_face",ui_index)),
		                                    bindLabel(string.Format("info_{0}/label_level_num",ui_index)),
		                                    bindLabel(string.Format("info_{0}/label_gold_num",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/anim_root",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/bonus_obj",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/freespin_obj",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/bigwin_obj",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/jackpot_obj",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/megawin_obj",ui_index)),
		                                    bindGameObject(string.Format("info_{0}/chat_obj",ui_index))));
		
		// Seat ids are 0-based and frame numbers 1-based, so seat 0 gets frame 1.
		_info_buf[seat_id].showFaceFrame(seat_id + 1);
	}
	
	private bool isContainsKey(int seat_id)
	{
		if(_info_buf.ContainsKey(seat_id))
		{
			return true;
		}
		else
		{
			// Logs a missing seat instead of throwing; callers then skip the update.
			Debug.LogError("_info_buf overflow : " + seat_id);
			return false;
		}
	}
	
	// 풀보기 / 일반보기 모드 변경
	public void changeMode(bool isFull)
	{
		if(isFull)
		{
			// Full view moves the panel 1000 units down on local y; normal view puts it back at
			// the origin.
			_panelGameObj.transform.localPosition = new Vector3(0,-1000,0);
		}
		else
		{
			_panelGameObj.transform.localPosition = new Vector3(0,0,0);
		}
	}

	/// <summary>
	/// Holds one seat block's UI objects, plus the steps that clear, fill and animate them.
	/// </summary>
	private class menu_info
	{
		public GameObject _btn_face = null;
		private GameObject _face = null;
		private GameObject _faceBG = null;
		private GameObject _faceFrame = null;
		public UILabel _label_level = null;
		public UILabel _label_gold = null;
		public GameObject _anim_obj = null;
		private GameObject _bonus_obj = null;
		private GameObject _freespin_obj = null;
		private GameObject _bigwin_obj = null;
		private GameObject _jackpot_obj = null;
		private GameObject _megawin_obj = null;
		private GameObject _chat_obj = null;


		public menu_info(GameObject btn_face, 
		                 UILabel label_level, 
		                 UILabel label_gold,
		                 GameObject anim_obj,
		                 GameObject bonus_obj,
		                 GameObject freespin_obj,
		                 GameObject bigwin_obj,
		                 GameObject jackpot_obj,
		                 GameObject megawin_obj,
		                 GameObject chat_obj)
		{
			_btn_face = btn_face;
			// The face button must have the children "face", "background" and "Sprite_faceFrame";
			// Find returning null here throws when .gameObject is read.
			_face = _btn_face.transform.Find("face").gameObject;
			_faceBG = _btn_face.transform.Find("background").gameObject;
			_faceFrame = _btn_face.transform.Find("Sprite_faceFrame").gameObject;
			_label_level = label_level;
			_label_gold = label_gold;
			_anim_obj = anim_obj;
			_bonus_obj = bonus_obj;
			_freespin_obj = freespin_obj;
			_bigwin_obj = bigwin_obj;
			_jackpot_obj = jackpot_obj;
			_megawin_obj = megawin_obj;
			_chat_obj = chat_obj;
			
			// Each block starts out empty and hidden, the same state an exit notification puts it
			// back into.
			init();
		}
		
		public void init()
		{
			_label_level.text = "0";
			_label_gold.text = "0";
			
			// An empty seat's face cannot be clicked; showFace turns the collider back on.
			_btn_face.GetComponent<BoxCollider>().enabled = false;
			
			_face.SetActive(false);
			_faceBG.SetActive(false);
			_faceFrame.SetActive(false);
			_bonus_obj.SetActive(false);
			_freespin_obj.SetActive(false);
			_bigwin_obj.SetActive(false);
			_jackpot_obj.SetActive(false);
			_megawin_obj.SetActive(false);
			_chat_obj.SetActive(false);
		}
		
		public void setGold(double num)
		{
			// Gold is shown as GMethod.conversionCash formats it, not as the raw number.
			_label_gold.text = GMethod.conversionCash(num,0);
		}

		public void setLevel(uint num,int add_num)
		{
			_label_level.text = "" + num;
			
			if(add_num != 0)
			{
				string res_path = "_prefab/jump_label";
				GameObject prefab_jump = ResourcesBundleLoader.Load(res_path, typeof(GameObject)) as GameObject;
				if (prefab_jump == null) 
				{
					Debug.LogError(string.Format("missing prefab: {0}", res_path));
				}
				// Each call leaves a new popup object under _anim_obj; this code never removes it.
				GameObject go = (GameObject)GameObject.Instantiate(prefab_jump);
				// Setting parent keeps world position, so the prefab's local scale, position and
				// rotation are copied afterwards to place the popup the same way under _anim_obj.
				go.transform.parent = _anim_obj.transform;
				go.transform.localScale = prefab_jump.transform.localScale;
				go.transform.localPosition = prefab_jump.transform.localPosition;
				go.transform.localRotation = prefab_jump.transform.localRotation;
				UILabel label = go.transform.Find("Label").GetComponent<UILabel>();
				label.color = Color.white;
				label.effectColor = Color.blue;
				// A gain of 5 shows "+ 5 XP" in white with a blue effect colour.
				label.text = "+ " + add_num +" XP";
			}
		}
		
		public void showAddGold(double num)
		{
			if(num != 0)
			{
				string res_path = "_prefab/jump_label";
				GameObject prefab_jump = ResourcesBundleLoader.Load(res_path, typeof(GameObject)) as GameObject;
				if (prefab_jump == null) 
				{
					Debug.LogError(string.Format("missing prefab: {0}", res_path));
				}
				GameObject go = (GameObject)GameObject.Instantiate(prefab_jump);
				go.transform.parent = _anim_obj.transform;
				go.transform.localScale = prefab_jump.transform.localScale;
				go.transform.localPosition = prefab_jump.transform.localPosition;
				go.transform.localRotation = prefab_jump.transform.localRotation;
				UILabel label = go.transform.Find("Label").GetComponent<UILabel>();
				label.color = Color.green;
				label.effectColor = Color.black;
				// A win of 1500 shows "+ 1500" in green with a black effect colour.
				label.text = "+ " + num;
			}
		}
		
		public void showFace(int web_type,string uid,int profileImage,string name)
		{
			_btn_face.GetComponent<BoxCollider>().enabled = true;
			_face.SetActive(true);
			_faceBG.SetActive(true);
			
			// web_type 0 renames the face object to the uid before handing it to showProfileImage;
			// any other type uses a local image chosen by index.
			if(web_type == 0)
			{
				_face.name = uid;
				cs_main.getInstance.getCsWS.showProfileImage(_face,0);
			}
			else
			{
				// new char[1] holds one '\0', so only null characters are trimmed before the name
				// is compared with "Guest"; such guests get image 98 in place of their
				// profileImage.
				if(name.Trim(new char[1]).CompareTo("Guest")== 0)
				{
					GMethod.showLocalProfileImage(_face,98,0);
				}
				else
				{
					GMethod.showLocalProfileImage(_face,profileImage,0);
				}
				
			}
		}
		
		public void showFaceFrame(int nSeatID)
		{
			_faceFrame.SetActive(false);
			
			string sSpriteName = string.Empty;
			
			// Frame numbers 1 to 5 pick a colour sprite; any other number returns early and leaves
			// the frame hidden.
			switch (nSeatID)	{
			case 1: sSpriteName = "frame_yallow"; 	break;
			case 2: sSpriteName = "frame_red";    	break;
			case 3: sSpriteName = "frame_blue";    	break;
			case 4: sSpriteName = "frame_green";    break;
			case 5: sSpriteName = "frame_purple";   break;
			default:  return;
			}
			
			_faceFrame.GetComponent<UISprite>().spriteName = sSpriteName;
			_faceFrame.SetActive(true);
		}

		public void showFreeSpin(bool show)
		{
			_freespin_obj.SetActive(show);
		}

		public void showBonusGame(bool show)
		{
			_bonus_obj.SetActive(show);
		}

		public void showBigWin(bool show)
		{
			_bigwin_obj.SetActive(show);
		}

		public void showJackpot(bool show)
		{
			_jackpot_obj.SetActive(show);
		}

		public void showMwgaWin(bool show)
		{
			_megawin_obj.SetActive(show);
		}

		public void showChat()
		{
			// When a bubble is still showing, its running fade is killed and it is made opaque
			// again, so the new fade starts from full colour.
			if(_chat_obj.activeSelf)
			{
				HOTween.Kill(_chat_obj.GetComponent<UISprite>());
				_chat_obj.GetComponent<UISprite>().color = new Color(1,1,1,1);
			}
			
			_chat_obj.SetActive(true);
			
			TweenParms tp0 = new TweenParms();
			// Fades the sprite's alpha to 0 over 2.7 seconds after a 0.3 second delay, then calls
			// finishChat.
			tp0.Prop("color",new Color(1,1,1,0));
			tp0.Delay(0.3f);
			tp0.OnComplete(new TweenDelegate.TweenCallback(finishChat));
			
			HOTween.To(_chat_obj.GetComponent<UISprite>(),2.7f,tp0);
		}

		public void finishChat()
		{
			// Makes the sprite opaque again before hiding it, so the next showChat starts from
			// full opacity.
			_chat_obj.GetComponent<UISprite>().color = new Color(1,1,1,1);
			_chat_obj.SetActive(false);
		}
	}
}
