/*
 * Drives the seat panels for the other players at a Mario slot table. Each seat id registered
 * through bindFromSeatID gets a menu_info, which wraps that seat's face button, level and gold
 * labels, animation root, win-effect objects and chat bubble. Notifications from the player-info,
 * table, game-state and chat subjects arrive in V_OnNguiBridge. There they are mapped to a seat id
 * and passed to that seat's menu_info, and updates about the local player are filtered out. Seats
 * must be bound before notifications for them arrive; most handlers check the id through
 * isContainsKey, which logs and rejects unknown seats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class cs_ngui_mario_other_menu : cs_ngui_base
{
	/// <summary>
	/// Holds one seat's widgets. The constructor finds the face, background and frame children of
	/// the face button by name and then calls init, so a newly bound seat starts blank.
	/// </summary>
	private class menu_info
	{
		public GameObject _btn_face;
		private GameObject _face;
		private GameObject _faceBG;
		private GameObject _faceFrame;
		public UILabel _label_level;
		public UILabel _label_gold;
		public GameObject _anim_obj;
		private GameObject _bigwin_obj;
		private GameObject _jackpot_obj;
		private GameObject _megawin_obj;
		private GameObject _train_obj;
		private GameObject _winextra_obj;

		/// <summary>
		/// Null when the menu type is 1, because bindFromSeatID passes null for it then; init and
		/// showDouble both check for null before using it.
		/// </summary>
		private GameObject _slotdouble_obj;

		private GameObject _chat_obj;
		
		public menu_info( GameObject btn_face, 
		                  UILabel label_level , UILabel label_gold, 
		                  GameObject anim_obj, GameObject bigwin_obj, GameObject jackpot_obj , GameObject megawin_obj, GameObject train_obj, GameObject winextra_obj, GameObject slotdouble_obj, GameObject chat_obj)
		{
			_btn_face = btn_face;
			// Find looks up direct children by name, so the face button prefab must contain
			// children named face, background and Sprite_faceFrame, or .gameObject throws here.
			_face = _btn_face.transform.Find("face").gameObject;
			_faceBG = _btn_face.transform.Find("background").gameObject;
			_faceFrame = _btn_face.transform.Find ("Sprite_faceFrame").gameObject;
			
			_label_level = label_level;
			_label_gold = label_gold;
			
			_anim_obj = anim_obj;
			_bigwin_obj = bigwin_obj;
			_jackpot_obj = jackpot_obj;
			_megawin_obj = megawin_obj;
			_train_obj = train_obj;
			_winextra_obj = winextra_obj;
			_slotdouble_obj = slotdouble_obj;

			_chat_obj = chat_obj;
			init ();
		}
		
		/// <summary>
		/// Resets the seat to empty: both labels show "0", the face button's collider is disabled
		/// so an empty seat takes no clicks, and the face, frame, every effect object and the chat
		/// bubble are hidden. Because the frame is hidden too, callers that want it visible call
		/// showFaceFrame afterward.
		/// </summary>
		public void init()
		{
			_label_level.text = "0";
			_label_gold.text = "0";
			_btn_face.GetComponent<BoxCollider>().enabled = false;
			_face.SetActive (false);
			_faceBG.SetActive (false);
			_faceFrame.SetActive (false);
			_bigwin_obj.SetActive (false);
			_jackpot_obj.SetActive (false);
			_megawin_obj.SetActive (false);
			_train_obj.SetActive (false);
			_winextra_obj.SetActive (false);
			_chat_obj.SetActive (false);

			if (_slotdouble_obj != null)
			{
				_slotdouble_obj.SetActive (false);
			}
		}
		
		public void setGold(double num)
		{
			_label_gold.text = GMethod.conversionCash (num, 0);
		}
		
		/// <summary>
		/// Writes the level number, and when add_num is nonzero also spawns a floating label from
		/// the jump_label prefab under the seat's anim root. For example, add_num 25 shows "+ 25
		/// XP", and -5 shows "+ -5 XP".
		/// </summary>
		public void setLevel(uint num, int add_num)
		{
			_label_level.text = string.Empty+num;
			if( add_num != 0 )
			{
				string file_path = "_prefab/jump_label";
				GameObject backPrefab = ResourcesBundleLoader.Load (file_path, typeof(GameObject)) as GameObject;
				if(backPrefab == null)
				{
					Debug.LogError( string.Format("missing prefab: {0}", file_path) );
				}
				GameObject newObj = (GameObject) Object.Instantiate(backPrefab);
				
				// Setting parent keeps the world transform, so the prefab's local scale, position
				// and rotation are copied back afterward to place the label relative to the anim
				// root.
				newObj.transform.parent = _anim_obj.transform;
				newObj.transform.localScale = backPrefab.transform.localScale;
				newObj.transform.localPosition = backPrefab.transform.localPosition;
				newObj.transform.localRotation = backPrefab.transform.localRotation;
				
				UILabel jump_label = newObj.transform.Find("Label").GetComponent<UILabel>();
				jump_label.color = Color.white;
				jump_label.effectColor = (Color.blue);
				jump_label.text = "+ "+add_num+" XP";
			}
		}
		
		/// <summary>
		/// Uses the same floating-label spawn as setLevel, but in green with a black effect and the
		/// raw amount. For example, 1500 shows "+ 1500", using plain number formatting rather than
		/// the conversionCash formatting that setGold uses.
		/// </summary>
		public void showAddGold(double num)
		{
			if( num != 0 )
			{
				string file_path = "_prefab/jump_label";
				GameObject backPrefab = ResourcesBundleLoader.Load (file_path, typeof(GameObject)) as GameObject;
				if(backPrefab == null)
				{
					Debug.LogError( string.Format("missing prefab: {0}", file_path) );
				}
				GameObject newObj = (GameObject) Object.Instantiate(backPrefab);
				
				newObj.transform.parent = _anim_obj.transform;
				newObj.transform.localScale = backPrefab.transform.localScale;
				newObj.transform.localPosition = backPrefab.transform.localPosition;
				newObj.transform.localRotation = backPrefab.transform.localRotation;
				
				UILabel jump_label = newObj.transform.Find("Label").GetComponent<UILabel>();
				jump_label.color = Color.green;
				jump_label.effectColor = (Color.black);
				jump_label.text = "+ "+num;
			}
		}
		
		/// <summary>
		/// Turns on the click collider, face and background. For web_type 0, the face object is
		/// renamed to the uid and passed to showProfileImage. Any other web type shows a local
		/// profile image by index; a "Guest" name uses the fixed index 98 instead of profileImage.
		/// </summary>
		public void showFace(int web_type,string uid, int profileImage, string name)
		{
			_btn_face.GetComponent<BoxCollider>().enabled = true;
			_face.SetActive (true);
			_faceBG.SetActive (true);
			if(web_type == 0)
			{
				// showProfileImage receives only the GameObject and 0, so the uid reaches that
				// call only through the object's name, and this assignment must come before it.
				_face.name = uid;
				cs_main.getInstance.getCsWS.showProfileImage(_face, 0);
			}
			else
			{
				// Trimming NUL characters lets a name padded with '\0', such as "Guest\0\0", still
				// compare equal to "Guest".
				if( name.Trim('\0').CompareTo("Guest") != 0 )
				{
					GMethod.showLocalProfileImage(_face,profileImage, 0);
				}
				else
				{
					GMethod.showLocalProfileImage(_face,98, 0);
				}
			}
		}
		
		/// <summary>
		/// Hides the frame first, then picks a colored sprite for values 1 to 5. Any other value
		/// returns early and leaves the frame hidden. Callers pass seat id + 1, so seat 0 gets
		/// frame_yallow, seat 4 gets frame_purple, and seat 5 or higher gets no frame.
		/// </summary>
		public void showFaceFrame(int nSeatID)
		{
			_faceFrame.SetActive(false);
			string spriteName = string.Empty;
			switch(nSeatID)
			{
			case 1:
				spriteName = "frame_yallow";
				break;
			case 2:
				spriteName = "frame_red";
				break;
			case 3:
				spriteName = "frame_blue";
				break;
			case 4:
				spriteName = "frame_green";
				break;
			case 5:
				spriteName = "frame_purple";
				break;
				
			default:
				return;
			}
			
			_faceFrame.GetComponent<UISprite>().spriteName = spriteName;
			_faceFrame.SetActive(true);
		}

		/// <summary>
		/// The effect toggles are called in groups by V_OnNguiBridge, which turns on one effect and
		/// turns off the other five.
		/// </summary>
		public void showBigWin(bool show)
		{
			_bigwin_obj.SetActive (show);
		}

		public void showJackpot(bool show)
		{
			_jackpot_obj.SetActive (show);
		}

		public void showMegaWin(bool show)
		{
			_megawin_obj.SetActive (show);
		}

		public void showTrain(bool show)
		{
			_train_obj.SetActive (show);
		}

		public void showWinExtra(bool show)
		{
			_winextra_obj.SetActive (show);
		}
		
		public void showDouble(bool show)
		{
			if( _slotdouble_obj == null )
				return;
			_slotdouble_obj.SetActive (show);
	    }

		/// <summary>
		/// If the bubble is already showing, its running tween is killed and full alpha is
		/// restored, so a repeated chat restarts the fade from opaque instead of stacking tweens.
		/// The bubble then waits 0.3 s, fades its color alpha to 0 over 2.7 s, and finishChat hides
		/// it.
		/// </summary>
		public void showChat()
		{
			if( _chat_obj.activeSelf == true ) {
				Holoville.HOTween.HOTween.Kill( _chat_obj.GetComponent<UISprite>() );
				_chat_obj.GetComponent<UISprite>().color = new Color(1,1,1,1);
			}
			_chat_obj.SetActive(true);
			
			Holoville.HOTween.TweenParms parm = new Holoville.HOTween.TweenParms();
			parm.Prop("color", new Color(1,1,1,0));
			parm.Delay(0.3f);
			parm.OnComplete( finishChat );
			
			Holoville.HOTween.HOTween.To( _chat_obj.GetComponent<UISprite>(), 2.7f, parm );
		}

		
		/// <summary>
		/// Restores alpha to 1 before deactivating, so the next showChat starts from an opaque
		/// sprite.
		/// </summary>
		public void finishChat() {
			
			_chat_obj.GetComponent<UISprite>().color = new Color(1,1,1,1);
			_chat_obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Maps seat id to that seat's widgets. It is filled only by bindFromSeatID, and Dictionary.Add
	/// throws if the same seat id is bound twice.
	/// </summary>
	Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();
	GameObject _btn_auto;
	UILabel _label_bet;
	/// <summary>
	/// A value of 1 selects the panel_mario_other_menu prefab and binds no double object; any other
	/// value selects panel_mario2_other_menu and binds double_obj for every seat.
	/// </summary>
	int _mario_type = 0;
	
	public cs_ngui_mario_other_menu(int type) : base(false, false, null)
	{
		_mario_type = type;
		if( type == 1 )
		{
			_prefabName = "inGameMario/panel_mario_other_menu";
		}
		else
		{
			_prefabName = "inGameMario/panel_mario2_other_menu";
		}
		
		_pixelPerfect = false;
		
		// Registers with four observer subjects; their notifications are delivered to
		// V_OnNguiBridge.
		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(GameStateObs.Instance);
		attachObesrvCb(ChatObs.Instance);
	}
	
	protected override void V_Create()
	{
		setOrder(DefNguiOrder.MARIO2_OTHER_MENU);
		
	}
	
	/// <summary>
	/// On any click, scans every seat for the face button that was clicked. It converts that seat
	/// id to a net id, fetches the player data and notifies SLOT_SHOW_OTHER_INFO_POPUP with the
	/// account id in an ArrayList. Every click returns true, including clicks that hit no face.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick)
		{
			foreach( KeyValuePair<int, menu_info> kvp in _info_buf )
			{
				if( e.fromGameObj.Equals(kvp.Value._btn_face) )
				{
					cs_player_data data = cs_main.getInstance.getCsMc.getMarioPlayerData( cs_main.getInstance.getCsMc.getNetIdFromSeatId[kvp.Key] );
					if( data != null )
					{
						ArrayList _msg = new ArrayList();
						_msg.Add ((int)data.full_show_info.accID);
						CommonSubject.Instance.SubjectNotify( (int)Def.Notify.SLOT_SHOW_OTHER_INFO_POPUP , _msg );
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Dispatches on subject kind. Player-info notifications carry a net id that is converted to a
	/// seat id, and game-state ones carry a seat id directly. In both cases the local player's own
	/// net id or seat id is skipped, so only other seats change.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if( suject.getSubjectKind() == SubjectKind.PLAYER_INFO )
		{
			switch(notify_kind)
			{
			case (int)Def.Notify.SLOT_SHOW_PLAY_LEVEL:
				// Expected args: [0] net id, boxed as uint; [1] level, boxed as uint; [2] added
				// XP, boxed as int. Unboxing requires those exact boxed types, or the cast throws
				// InvalidCastException.
				uint n = (uint)args[0];
				
				if( n != cs_player_self_data.getInstance.net_id )
				{
					int nSeatID = cs_main.getInstance.getCsMc.getSeatIdFromNetId(n);
					// A seat id of -1 is dropped before the dictionary lookup, and isContainsKey
					// rejects any other seat that was never bound.
					if( nSeatID != -1 && isContainsKey(nSeatID) == true )
					{
						_info_buf[nSeatID].setLevel((uint)args[1], (int)args[2]);
					}
				}
				break;
			case (int)Def.Notify.SLOT_SHOW_PLAY_GOLD:
				uint n2 = (uint)args[0];
				
				if( n2 != cs_player_self_data.getInstance.net_id )
				{
					int nSeatID = cs_main.getInstance.getCsMc.getSeatIdFromNetId(n2);
					
					if( nSeatID != -1 && isContainsKey(nSeatID) == true )
					{
						_info_buf[nSeatID].setGold((double)args[1]);
					}
				}
				break;
			}
		}
		else if(suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE )
		{
			switch(notify_kind)
			{
			// args[0] is a net id and args[1] a seat id. The seat is filled from the player's
			// data: gold, the level with 0 added so no XP popup spawns, and the face.
			case (int)Def.Notify.MARIO_SHOW_OTHER_INFO:
				uint n = (uint)args[0];
				int nSeatID = (int)args[1];
				cs_player_data data = cs_main.getInstance.getCsMc.getMarioPlayerData( n );
				if( data != null && isContainsKey(nSeatID) == true  )
				{
					_info_buf[nSeatID].setGold(data.full_show_info.money);
					_info_buf[nSeatID].setLevel( data.full_show_info.main_level, 0 );
					_info_buf[nSeatID].showFace(data.full_show_info.login_web_type, data.full_show_info.login_web_UID, data.full_show_info.profileImage, data.full_show_info.nickname);
				}
				break;
			// args[0] is a seat id. init clears the seat and hides its frame, so the frame is
			// shown again straight after with seat id + 1.
			case (int)Def.Notify.MARIO_HIDE_OTHER_INFO:
				int n2 = (int)args[0];
				if( isContainsKey(n2) == true  )
				{
					_info_buf[n2].init ();
					_info_buf[n2].showFaceFrame(n2+1);
				}
				break;
			}
		}
		else if(suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			switch(notify_kind)
			{
			// Hides all six effects, but only when the seat's face button object is active.
			case (int)Def.Notify.MARIO_OTHER_HIDE_WIN_EFFECT:
				int nSeatID = (int)args[0];
				if( nSeatID != cs_player_self_data.getInstance.SeatID && isContainsKey(nSeatID) == true )
				{
					if( _info_buf[nSeatID]._btn_face.activeSelf == true )
					{
						_info_buf[nSeatID].showBigWin(false);
						_info_buf[nSeatID].showJackpot(false);
						_info_buf[nSeatID].showMegaWin(false);
						_info_buf[nSeatID].showTrain(false);
						_info_buf[nSeatID].showWinExtra(false);
						_info_buf[nSeatID].showDouble(false);
					}
				}
				break;
			// args[0] is a seat id and args[1] a gold amount boxed as double; the floating gold
			// label appears only on seats whose face button object is active.
			case (int)Def.Notify.MARIO_GAME_WIN_GOLD:
				int nSeatID2 = (int)args[0];
				
				if( nSeatID2 != cs_player_self_data.getInstance.SeatID )
				{
					double num= (double)args[1];
					if( isContainsKey(nSeatID2) == true )
					{
						if( _info_buf[nSeatID2]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID2].showAddGold(num);
						}
					}
				}
				break;
			// Each show-effect case turns on its own effect and turns off the other five, so the
			// latest win effect replaces any earlier one on that seat.
			case (int)Def.Notify.MARIO_SHOW_BIGWIN_EFFECT:
				int nSeatID3 = (int)args[0];
				
				if( nSeatID3 != cs_player_self_data.getInstance.SeatID )
				{
					if( isContainsKey(nSeatID3) == true )
					{
						if( _info_buf[nSeatID3]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID3].showBigWin(true);
							_info_buf[nSeatID3].showJackpot(false);
							_info_buf[nSeatID3].showMegaWin(false);
							_info_buf[nSeatID3].showTrain(false);
							_info_buf[nSeatID3].showWinExtra(false);
							_info_buf[nSeatID3].showDouble(false);
						}
					}
				}
				break;
			case (int)Def.Notify.MARIO_SHOW_JACKPOT_EFFECT:
				int nSeatID4 = (int)args[0];
				
				if( nSeatID4 != cs_player_self_data.getInstance.SeatID )
				{
					if( isContainsKey(nSeatID4) == true )
					{
						if( _info_buf[nSeatID4]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID4].showJackpot(true);
							_info_buf[nSeatID4].showBigWin(false);
							_info_buf[nSeatID4].showMegaWin(false);
							_info_buf[nSeatID4].showTrain(false);
							_info_buf[nSeatID4].showWinExtra(false);
							_info_buf[nSeatID4].showDouble(false);
						}
					}
				}
				break;
			case (int)Def.Notify.MARIO_SHOW_MEGAWIN_EFFECT:
				int nSeatID5 = (int)args[0];
				
				if( nSeatID5 != cs_player_self_data.getInstance.SeatID )
				{
					if( isContainsKey(nSeatID5) == true )
					{
						if( _info_buf[nSeatID5]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID5].showMegaWin(true);
							_info_buf[nSeatID5].showBigWin(false);
							_info_buf[nSeatID5].showJackpot(false);
							_info_buf[nSeatID5].showTrain(false);
							_info_buf[nSeatID5].showWinExtra(false);
							_info_buf[nSeatID5].showDouble(false);
						}
					}
				}
				break;
			case (int)Def.Notify.MARIO_SHOW_WINEXTRA_EFFECT:
				int nSeatID6 = (int)args[0];
				
				if( nSeatID6 != cs_player_self_data.getInstance.SeatID )
				{
					if( isContainsKey(nSeatID6) == true )
					{
						if( _info_buf[nSeatID6]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID6].showWinExtra(true);
							_info_buf[nSeatID6].showBigWin(false);
							_info_buf[nSeatID6].showJackpot(false);
							_info_buf[nSeatID6].showMegaWin(false);
							_info_buf[nSeatID6].showTrain(false);
							_info_buf[nSeatID6].showDouble(false);
						}
					}
				}
				break;
			case (int)Def.Notify.MARIO_SHOW_TRAINEFFECT:
				int nSeatID7 = (int)args[0];
				
				if( nSeatID7 != cs_player_self_data.getInstance.SeatID )
				{
					if( isContainsKey(nSeatID7) == true )
					{
						if( _info_buf[nSeatID7]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID7].showTrain(true);
							_info_buf[nSeatID7].showBigWin(false);
							_info_buf[nSeatID7].showJackpot(false);
							_info_buf[nSeatID7].showMegaWin(false);
							_info_buf[nSeatID7].showWinExtra(false);
							_info_buf[nSeatID7].showDouble(false);
						}
					}
				}
				break;
			case (int)Def.Notify.SLOT_DOUBLE:
				int nSeatID8 = (int)args[0];
				
				if( nSeatID8 != cs_player_self_data.getInstance.SeatID )
				{
					if( isContainsKey(nSeatID8) == true )
					{
						if( _info_buf[nSeatID8]._btn_face.activeSelf == true )
						{
							_info_buf[nSeatID8].showDouble(true);
							_info_buf[nSeatID8].showTrain(false);
							_info_buf[nSeatID8].showBigWin(false);
							_info_buf[nSeatID8].showJackpot(false);
							_info_buf[nSeatID8].showMegaWin(false);
							_info_buf[nSeatID8].showWinExtra(false);
						}
					}
				}
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.CHAT)
		{
			switch ( notify_kind )
			{
			case (int)Def.Notify.SLOT_SHOW_CHAT_EMOTICON:
				// Only message type 1 is handled; for it, args[1] is the sender's net id and
				// args[2] the seat id. The local player's own messages are skipped.
				int message_type = (int)args[0];

				if( message_type == 1 ){
					uint n = (uint)args[1];
					int nSeatID = (int)args[2];
					if( cs_player_self_data.getInstance == null ) return;
					if( cs_player_self_data.getInstance.net_id != n )
					{
						_info_buf[nSeatID].showChat();
					}

				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Showing and hiding the panel is done by activating or deactivating its root object.
	/// </summary>
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy()
	{
		
	}
	
	/// <summary>
	/// Builds child paths from ui_index, so the seat id and the UI slot can differ; for example,
	/// seat 3 placed in slot 1 binds "info_1/button_face". After adding the seat, its frame is
	/// shown with seat id + 1.
	/// </summary>
	public void bindFromSeatID( int seat_id, int ui_index )
	{
		_info_buf.Add(seat_id, new menu_info( bindGameObject(string.Format("info_{0}/button_face", ui_index))
		                                      , bindLabel(string.Format("info_{0}/label_level_num", ui_index))
		                                      , bindLabel(string.Format("info_{0}/label_gold_num", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/anim_root", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/megawin_obj", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/train_obj", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/winextra_obj", ui_index))
		                                      , (_mario_type == 1)? null:bindGameObject(string.Format("info_{0}/double_obj", ui_index))
		                                      , bindGameObject(string.Format("info_{0}/chat_obj", ui_index))
		                                      ));
		_info_buf[seat_id].showFaceFrame(seat_id+1);
	}
	
	/// <summary>
	/// Returns whether the seat is bound, and logs an error for any id that is not.
	/// </summary>
	private bool isContainsKey(int seat_id)
	{
		if( _info_buf.ContainsKey(seat_id) == true ) return true;
		Debug.LogError("_info_buf overflow : "+seat_id);
		return false;
	}
	
	/// <summary>
	/// Full mode moves the panel 1000 units down rather than deactivating it; normal mode puts it
	/// back at the local origin.
	/// </summary>
	public void changeMode(bool isFull)
	{
		if( isFull == true )
		{
			_panelGameObj.transform.localPosition = new Vector3(0, -1000f, 0);
		}
		else
		{
			_panelGameObj.transform.localPosition = new Vector3(0, 0, 0);
		}
	}
}
