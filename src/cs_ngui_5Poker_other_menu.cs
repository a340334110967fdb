/*
 * Shows the info panels for the other players at a five-card poker table: level, gold, avatar,
 * seat-coloured frame, win badges and a fading chat bubble. Each seat's widgets are wrapped in a
 * menu_info stored in _info_buf under the key given to bindFromSeatID. Keys must be bound before
 * notifications for them arrive, or isContainsKey logs an error and the update is dropped.
 * Observer notifications from the player-info, table, game-state and chat subjects come in through
 * V_OnNguiBridge and go to the matching menu_info. Player-info and table cases first convert a
 * seat id to a UI id, while game-state and chat cases use their argument as the key directly.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween.Plugins;
using Holoville.HOTween;
using System.Collections.Generic;

public class cs_ngui_5Poker_other_menu : cs_ngui_base
{
	/// <summary>
	/// Holds one seat's widgets. The constructor finds the face, background and frame children
	/// under the face button by name, so the button must have those children. It ends by calling
	/// init, so a newly built seat starts out empty.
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

		private GameObject _bonus_obj;
		private GameObject _bigwin_obj;
		private GameObject _jackpot_obj;
		private GameObject _megawin_obj;

		private GameObject _chat_obj;

		public menu_info (GameObject btn_face, UILabel label_level, UILabel label_gold, GameObject anim_obj, GameObject bonus_obj, GameObject bigwin_obj, GameObject jackpot_obj, GameObject megawin_obj, GameObject chat_obj)
		{		
			this._btn_face = btn_face;
			_face = this._btn_face.transform.Find("face").gameObject;
			_faceBG = this._btn_face.transform.Find("background").gameObject;
			_faceFrame = this._btn_face.transform.Find("Sprite_faceFrame").gameObject;

			this._label_level = label_level;
			this._label_gold = label_gold;
			this._anim_obj = anim_obj;
			this._bonus_obj = bonus_obj;
			this._bigwin_obj = bigwin_obj;
			this._jackpot_obj = jackpot_obj;
			this._megawin_obj = megawin_obj;
			this._chat_obj = chat_obj;

			init ();
		}
		
		/// <summary>
		/// Resets the seat to its empty state: labels read "0", the face collider is off so the
		/// face cannot be clicked, and the face pieces and all badges are hidden. The frame is
		/// hidden too, so callers re-show it with showFaceFrame afterwards, as table case 1001
		/// does.
		/// </summary>
		public void init()
		{
			this._label_level.text = "0";
			this._label_gold.text = "0";
			
			// btn_face.
			this._btn_face.GetComponent<BoxCollider>().enabled = false;
			_face.SetActive (false);
			_faceBG.SetActive(false);
			_faceFrame.SetActive(false);
			
			// icon
			this._bonus_obj.SetActive (false);
			this._bigwin_obj.SetActive (false);
			this._jackpot_obj.SetActive (false);
			this._megawin_obj.SetActive (false);
			this._chat_obj.SetActive (false);

		}
		
		public void setGold (double num)
		{
			this._label_gold.text = GMethod.conversionCash (num, 0);
		}
		
		/// <summary>
		/// The level text is always replaced. Only a non-zero add_num spawns a floating label under
		/// _anim_obj, white with a blue outline. For example, add_num 15 gives "+ 15 XP", and -3
		/// gives "+ -3 XP".
		/// </summary>
		public void setLevel (uint num, int add_num)
		{
			this._label_level.text = "" + num;

			if (add_num != 0)
			{
				string prefab_path = "_prefab/jump_label";

				GameObject tempObj = ResourcesBundleLoader.Load (prefab_path, typeof(GameObject)) as GameObject;
				if (tempObj == null) {

					Debug.LogError (string.Format ("missing prefab: {0}", prefab_path));
				}

				//使用預設來產生新的物件  
				GameObject Gold_jump_obj = (GameObject)GameObject.Instantiate (tempObj);
				//對生產物件的座標進行設定  
				Gold_jump_obj.transform.parent = _anim_obj.transform;
				Gold_jump_obj.transform.localScale = tempObj.transform.localScale;
				Gold_jump_obj.transform.localPosition = tempObj.transform.localPosition;
				Gold_jump_obj.transform.localRotation = tempObj.transform.localRotation;
				// set label
				UILabel label = Gold_jump_obj.transform.Find("Label").GetComponent<UILabel> ();
				label.color = Color.white;
				label.effectColor = Color.blue;
				label.text = "+ " + add_num + " XP";
				

			}
		}
		
		/// <summary>
		/// Same floating label as setLevel, but green with a black outline. The text uses the
		/// double's default ToString with no cash formatting, so 2500 shows as "+ 2500". A zero
		/// amount shows nothing.
		/// </summary>
		public void showAddGold (double num)
		{
			
			if (num != 0)
			{
				string prefab_path = "_prefab/jump_label";
				
				GameObject tempObj = ResourcesBundleLoader.Load (prefab_path, typeof(GameObject)) as GameObject;
				if (tempObj == null) {
					
					Debug.LogError (string.Format ("missing prefab: {0}", prefab_path));
				}
				
				//使用預設來產生新的物件  
				GameObject Gold_jump_obj = (GameObject)GameObject.Instantiate (tempObj);
				//對生產物件的座標進行設定  
				Gold_jump_obj.transform.parent = _anim_obj.transform;
				Gold_jump_obj.transform.localScale = tempObj.transform.localScale;
				Gold_jump_obj.transform.localPosition = tempObj.transform.localPosition;
				Gold_jump_obj.transform.localRotation = tempObj.transform.localRotation;
				// set label
				UILabel label = Gold_jump_obj.transform.Find("Label").GetComponent<UILabel> ();
				label.color = Color.green;
				label.effectColor = Color.black;
				label.text = "+ " + num;
				
			}
		}
		
		/// <summary>
		/// Enabling the collider lets clicks on this face reach V_OnNguiWndEvent. For web_type 0
		/// the face object is renamed to the uid before it is handed to the web-service image
		/// loader. Otherwise a local image is chosen by profileImage, unless the name, with NUL
		/// characters trimmed from both ends, equals "Guest"; in that case the face keeps its
		/// current sprite.
		/// </summary>
		public void showFace (int web_type, string uid, int profileImage, string name)
		{
			// btn
			this._btn_face.GetComponent<BoxCollider>().enabled = true;
			_face.SetActive (true);
			_faceBG.SetActive(true);
			if (web_type == 0) 
			{
				// face   
				this._face.name = uid;
				cs_main.getInstance.getCsWS.showProfileImage (this._face, 0);
			} 
			else if(name.Trim ('\0').CompareTo("Guest") != 0)
			{
				GMethod.showLocalProfileImage (this._face, profileImage, 0);
			}
		}
		
		/// <summary>
		/// Hides the frame, then maps values 1 to 5 to a colour sprite. Any other value returns
		/// with the frame still hidden. Callers pass key + 1, so key 2 becomes 3, which selects
		/// "frame_blue".
		/// </summary>
		public void showFaceFrame (int nSeatID)
		{
			_faceFrame.SetActive (false);
			string image_frame_name = string.Empty;

			switch(nSeatID)
			{
			case 1:
				image_frame_name = "frame_yallow";
				break;
			case 2:
				image_frame_name = "frame_red";
				break;
			case 3:
				image_frame_name = "frame_blue";
				break;
			case 4:
				image_frame_name = "frame_green";
				break;
			case 5:
				image_frame_name = "frame_purple";
				break;
			default:
				return;
			}

			// face
			this._faceFrame.GetComponent<UISprite>().spriteName = image_frame_name;
			this._faceFrame.SetActive (true);
		}
		
		public void showBonusGame (bool show)
		{
			this._bonus_obj.SetActive (show);
		}
		
		public void showBigWin (bool show)
		{
			this._bigwin_obj.SetActive (show);
		}
		
		public void showJackpot (bool show)
		{
			this._jackpot_obj.SetActive (show);
		}
		
		public void showMwgaWin (bool show)
		{
			this._megawin_obj.SetActive (show);
		}
		
		/// <summary>
		/// If a bubble is already showing, its running tween is killed and alpha is reset to
		/// opaque, so a repeated message restarts the fade from full opacity. The bubble then waits
		/// 0.3 s and fades alpha to 0 over 2.7 s. finishChat hides it and restores alpha so the
		/// next show starts opaque.
		/// </summary>
		public void showChat ()
		{
			if (this._chat_obj.activeSelf)
			{
				HOTween.Kill (this._chat_obj.GetComponent<UISprite> ());
				this._chat_obj.GetComponent<UISprite>().color = new Color (1, 1, 1, 1);
			}
			this._chat_obj.SetActive (true);
			
			// tween
			TweenParms move_parms = new TweenParms ();
			move_parms.Prop ("color", new Color (1, 1, 1, 0));
			move_parms.Delay (0.3f);
			move_parms.OnComplete (finishChat);

			HOTween.To (this._chat_obj.GetComponent<UISprite> (), 2.7f, move_parms);
		}

		public void finishChat()
		{
			this._chat_obj.GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
			this._chat_obj.SetActive (false);
		}
	}
	
	
	// private member
	GameObject _btn_auto;
	UILabel _label_bet;
	
	/// <summary>
	/// Dictionary.Add in bindFromSeatID throws on a duplicate key, so each key can be bound only
	/// once.
	/// </summary>
	Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info> ();
	
	/// <summary>
	/// Subscribes to four subjects; their notifications arrive in V_OnNguiBridge.
	/// </summary>
	public cs_ngui_5Poker_other_menu () : base (false, false)
	{
		this._prefabName = "inGame5Poker/panel_5Poker_other_menu";
		this._pixelPerfect = false;

		base.attachObesrvCb (InGameTableObs.Instance);
		base.attachObesrvCb (PlayInfoObs.Instance);
		base.attachObesrvCb (GameStateObs.Instance);
		base.attachObesrvCb (ChatObs.Instance);
	}

	protected override void V_Create ()
	{
		base.setOrder (DefNguiOrder.BASE);
	}

	/// <summary>
	/// Every click is reported as handled, whether or not it hit a face. For a face, the dictionary
	/// key is mapped to a seat id and then to a net id. If player data exists, its accID is
	/// broadcast to open the profile.
	/// </summary>
	protected override bool V_OnNguiWndEvent (aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			foreach (KeyValuePair<int, menu_info> kvp in this._info_buf)
			{
				if (e.fromGameObj.Equals(kvp.Value._btn_face))
				{
					var seat_id = cs_main.getInstance.getCs5Poker.getSeatIDFromUiID(kvp.Key);
					var player_data = cs_main.getInstance.getCs5Poker.getPlayerData (cs_main.getInstance.getCs5Poker.getNetIdFromSeatId[seat_id]);
					
					if (player_data != null)
					{			
						// show player profile info
						ArrayList args = new ArrayList();
						args.Add ((int)player_data.full_show_info.accID);		
						
						CommonSubject.Instance.SubjectNotify (PlayInfoObs.NOTIFY_SHOW_PROFILE_INFO, args);	
					}
				}
			}		
			
			return true;
		}

		return false;
	}

	protected override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind () == SubjectKind.PLAYER_INFO )
		{
			switch (notify_kind) {
			// Args are net id, new level and level gain. Updates for the local player are ignored,
			// since this panel shows only other players. A seat id of -1 means the net id is not
			// seated.
			case PlayInfoObs.NOTIFY_UPDATE_LEVEL:
			{
				var net_id = (uint)args [0];
				
				if (net_id != cs_player_self_data.getInstance.net_id)
				{
					int seat_id = cs_main.getInstance.getCs5Poker.getSeatIdFromNetId (net_id);
					int ui_id = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);
					
					if(seat_id != -1 && this.isContainsKey(ui_id))
					{
						this._info_buf[ui_id].setLevel ((uint)args [1], (int)args[2]);
					}
				}
				break;
			}
			// Args are net id and the new gold amount as a double. The filtering is the same as
			// for level updates.
			case PlayInfoObs.NOTIFY_UPDATE_GOLD:
			{
				var net_id = (uint)args [0];
				
				if (net_id != cs_player_self_data.getInstance.net_id)
				{
					int seat_id = cs_main.getInstance.getCs5Poker.getSeatIdFromNetId (net_id);
					int ui_id = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);
					
					if(seat_id != -1 && this.isContainsKey(ui_id))
					{
						this._info_buf[ui_id].setGold ((double)args[1]);
					}
				}
				break;
			}
			default:
				break;
			}
		}
		else if (suject.getSubjectKind () == SubjectKind.IN_GAME_TABLE) 
		{
			switch(notify_kind)
			{
			    // Table event 1000 carries a net id and a seat id and fills that seat from the
			    // player's data. The level is set with a gain of 0, so no XP label appears.
			    case 1000:
			    {
					var net_id = (uint)args[0];					
					int seat_id = (int)args[1];
					
					cs_player_data player_data = cs_main.getInstance.getCs5Poker.getPlayerData(net_id);
					if(player_data != null)
					{
						int ui_id = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);
						
						if(this.isContainsKey(ui_id))
						{
							this._info_buf [ui_id].setGold(player_data.full_show_info.money);
							this._info_buf[ui_id].setLevel(player_data.full_show_info.main_level, 0);
							
							// face
							this._info_buf[ui_id].showFace(player_data.full_show_info.login_web_type, player_data.full_show_info.login_web_UID, player_data.full_show_info.profileImage, player_data.full_show_info.nickname);
						}
					}			
				}
				break;
				
				
				// Table event 1001 carries a seat id and empties that seat. Because init hides the
				// frame, it is re-shown afterwards using ui_id + 1.
				case 1001:
				{
					int seat_id = (int)args[0];

					int ui_id = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);
					
					if(this.isContainsKey(ui_id))
					{
						this._info_buf[ui_id].init();

						this._info_buf[ui_id].showFaceFrame (ui_id + 1);
					}
				}
				break;							
				
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.GAME_STATE) 
		{
			switch(notify_kind)
			{
			// Gold-award and card-change events both clear all four badges. A seat value of 0 is
			// skipped, and the value is used as the key without UI-id mapping.
			case GameStateObs.NOTIFY_ADD_GOLD:
			{
				int seat_id = (int)args [0];
				
				if(seat_id != 0)
				{
					if(this.isContainsKey(seat_id))
					{
						this._info_buf[seat_id].showBonusGame (false);
						this._info_buf[seat_id].showBigWin (false);
						this._info_buf[seat_id].showJackpot (false);
						this._info_buf[seat_id].showMwgaWin (false);
					}
				}
			}
				break;

			case GameStateObs.NOTIFY_ADD_GOLD_JUMP:
			{
				int seat_id = (int)args[0];
				
				if (seat_id != 0)
				{
					double gold = (double)args[1];
					
					if (this.isContainsKey (seat_id))
					{
						this._info_buf[seat_id].showAddGold (gold);
					}
				}
			}
			break;

			case GameStateObs.NOTIFY_CHANGE_CARD:
			{
				int seat_id = (int)args [0];
				
				if(seat_id != 0)
				{
					if(this.isContainsKey(seat_id))
					{
						this._info_buf[seat_id].showBonusGame (false);
						this._info_buf[seat_id].showBigWin (false);
						this._info_buf[seat_id].showJackpot (false);
						this._info_buf[seat_id].showMwgaWin (false);
					}
				}
			}

			break;

			// The spin event only turns the bonus badge on. Each of the other three win kinds
			// turns its own badge on and the other three off, leaving one badge visible.
			case GameStateObs.NOF_WIN_GAME_KIND_SPIN:
			{
				int seat_id = (int)args[0];
				
				if (seat_id != 0)
				{
					if (this.isContainsKey (seat_id))
					{
						this._info_buf[seat_id].showBonusGame (true);						
					}
				}
			}			
			break;

			case GameStateObs.NOF_WIN_GAME_KIND_ELECTION:
			{
				int seat_id = (int)args[0];
				
				if (seat_id != 0)
				{
					if (this.isContainsKey (seat_id))
					{
						this._info_buf[seat_id].showBigWin (true);
						this._info_buf[seat_id].showBonusGame (false);
						this._info_buf[seat_id].showJackpot (false);
						this._info_buf[seat_id].showMwgaWin (false);						
					}
				}
			}			
			break;

			case GameStateObs.NOF_WIN_GAME_KIND_JACKPOT:
			{
				int seat_id = (int)args[0];
				
				if (seat_id != 0)
				{
					if (this.isContainsKey (seat_id))
					{
						this._info_buf[seat_id].showJackpot (true);
						this._info_buf[seat_id].showBonusGame (false);
						this._info_buf[seat_id].showBigWin (false);
						this._info_buf[seat_id].showMwgaWin (false);
					}
				}
			}			
			break;
			
			case GameStateObs.NOF_WIN_GAME_KIND_SLOT:
			{
				int seat_id = (int)args[0];
				
				if (seat_id != 0)
				{
					if (this.isContainsKey (seat_id))
					{
						this._info_buf[seat_id].showMwgaWin (true);
						this._info_buf[seat_id].showBonusGame (false);
						this._info_buf[seat_id].showBigWin (false);
						this._info_buf[seat_id].showJackpot (false);
					}
				}
			}			
			break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.CHAT)
		{
			switch (notify_kind)
			{
			// Only NORMAL chat messages show a bubble, and the local player's own messages are
			// skipped. args[2] is used directly as the key.
			case ChatObs.NOTIFY_IS_CHAT_MSG:
				{
					int chat_type = (int)args[0];
					
					if (chat_type == (int)e_chat_type.NORMAL)
					{
						var net_id = (uint)args [1];
						var seat_id = (int)args[2];
						
						var player = cs_player_self_data.getInstance;
						if (player == null) return;
						
						if (player.net_id != net_id)
						{								
							this._info_buf[seat_id].showChat();
						}
					}					
				}			
				break;
			}
		}
	}

	protected override void V_postVisible (bool isVisible)
	{
		this._panelGameObj.SetActive (isVisible);
	}

	protected override void V_Destroy ()
	{
	}
	
	
	/// <summary>
	/// Builds a seat from children of "info_{ui_index}", so ui_index 2 binds "info_2/button_face"
	/// and its siblings. The seat is stored under seat_id, and its frame colour comes from seat_id
	/// + 1.
	/// </summary>
	public void bindFromSeatID (int seat_id, int ui_index)
	{
		this._info_buf.Add (seat_id, new menu_info (this.bindGameObject (string.Format ("info_{0}/button_face", ui_index)),
		                                            this.bindLabel (string.Format ("info_{0}/label_level_num", ui_index)), 
		                                            this.bindLabel (string.Format ("info_{0}/label_gold_num", ui_index)),
		                                            this.bindGameObject (string.Format ("info_{0}/anim_root", ui_index)),
		                                            this.bindGameObject (string.Format ("info_{0}/bonus_obj", ui_index)),
		                                            this.bindGameObject (string.Format ("info_{0}/bigwin_obj", ui_index)),
		                                            this.bindGameObject (string.Format ("info_{0}/jackpot_obj", ui_index)),
		                                            this.bindGameObject (string.Format ("info_{0}/megawin_obj", ui_index)),
		                                            this.bindGameObject (string.Format ("info_{0}/chat_obj", ui_index))		                                            
		                                            )
		                    );

		this._info_buf [seat_id].showFaceFrame (seat_id + 1);
	}
	
	/// <summary>
	/// Returns whether the key is bound; when it is not, it also logs an error so dropped updates
	/// are visible.
	/// </summary>
	private bool isContainsKey (int seat_id)
	{
		if (this._info_buf.ContainsKey (seat_id))
		{
			return true;
		}
		else
		{
			Debug.LogError ("_info_buf overflow : " + seat_id);
			return false;
		}
	}

	/// <summary>
	/// Full mode moves the panel to y -1000. Otherwise it returns to the origin at z -2.
	/// </summary>
	public void changeMode(bool isFull)
	{
		if (isFull)
		{
			this._panelGameObj.transform.localPosition = new Vector3 (0, -1000, 0);
		}
		else
		{
			this._panelGameObj.transform.localPosition = new Vector3 (0, 0, -2);
		}
	}
}
