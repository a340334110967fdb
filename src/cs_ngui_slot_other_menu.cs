/*
 * Shows the other players' seats in a slot room, with one menu_info per seat. Each menu_info holds
 * that seat's face button, its level and gold labels, and its effect objects: bonus, free spin,
 * big win, jackpot, mega win, combo, chat and VIP animation. bindFromSeatID must run for a seat
 * before that seat's notifications can change anything. V_OnNguiBridge takes notifications from
 * the player-info, table, game-state and chat subjects, finds the seat, skips the local player,
 * and switches that seat's effects. Clicking a face button publishes a request to show that
 * player's info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public sealed class cs_ngui_slot_other_menu : cs_ngui_base
{
	/// <summary>
	/// View state for one seat. The constructor looks up the "face", "background" and
	/// "Sprite_faceFrame" children under the button, so the prefab must contain them, and then
	/// calls init so the seat starts out empty.
	/// </summary>
	private class menu_info
	{
		public GameObject _btn_face;
		GameObject _face;
		GameObject _faceBG;
		GameObject _faceFrame;
		
		public UILabel _label_level;
		public UILabel _label_gold;
		public GameObject _anim_obj;
		GameObject _bonus_obj;
		GameObject _freespin_obj;
		GameObject _bigwin_obj;
		GameObject _jackpot_obj;
		GameObject _megawin_obj;
		GameObject _combo_obj;
		GameObject _combo_tens;
		GameObject _combo_ones;
		GameObject _chat_obj;
		/// <summary>
		/// Only bindVipAnimObj sets this to true, and init sets it back to false. While it is
		/// false, showVipAnimation does nothing, so after init the VIP animation stays hidden until
		/// bindVipAnimObj is called again.
		/// </summary>
		bool _isChangeShowSlot;
		/// <summary>
		/// Holds the last combo index shown. RESULT_WIN keeps the combo label on screen while this
		/// is nonzero, and CLEAR_WINGOLD sets it back to zero.
		/// </summary>
		int _match4ComboCount;
		GameObject _vipAnim_Obj;
		GameObject _freespin_game_obj;

		public menu_info(GameObject btn_face, 
						 UILabel label_level,
						 UILabel label_gold,
						 GameObject anim_obj,
						 GameObject bonus_obj,
						 GameObject freespin_obj,
						 GameObject freespin_game_obj,
						 GameObject bigwin_obj,
						 GameObject jackpot_obj,
						 GameObject megawin_obj,
						 GameObject combo_obj,
						 GameObject combo_tens,
						 GameObject combo_ones,
						 GameObject chat_obj
						 )
		{
			_btn_face = btn_face;
			// Find returns null for a missing child, and reading .gameObject on that null throws
			// NullReferenceException.
			_face = _btn_face.transform.Find("face").gameObject;
			_faceBG = _btn_face.transform.Find("background").gameObject;
			_faceFrame = _btn_face.transform.Find ("Sprite_faceFrame").gameObject;
			_label_level = label_level;
			_label_gold = label_gold;
			_anim_obj = anim_obj;
			_bonus_obj = bonus_obj;
			_freespin_obj = freespin_obj;
			_bigwin_obj = bigwin_obj;
			_jackpot_obj = jackpot_obj;
			_megawin_obj = megawin_obj;
			_freespin_game_obj = freespin_game_obj;
			_combo_obj = combo_obj;
			_combo_tens = combo_tens;
			_combo_ones = combo_ones;
			_chat_obj = chat_obj;

			init();
		}

		public int match4ComboCount 
		{
			get{ return _match4ComboCount; }
			set{ _match4ComboCount = value; }
		}

		public void init()
		{
			// Also used to blank a seat when its player leaves. The collider is turned off so
			// clicking an empty seat does nothing.
			_label_level.text = "0";
			_label_gold.text = "0";
			_btn_face.GetComponent<BoxCollider>().enabled = false;
			_face.SetActive(false);
			_faceBG.SetActive(false);
			_faceFrame.SetActive (false);
			_bonus_obj.SetActive(false);
			_freespin_obj.SetActive(false);
			// 賭け金が少ない時は初期化でnullになることもある
			if(_freespin_game_obj != null)
			{
				_freespin_game_obj.SetActive(false);
			}
			_bigwin_obj.SetActive(false);
			_jackpot_obj.SetActive(false);
			_megawin_obj.SetActive(false);
			_combo_obj.SetActive(false);
			_chat_obj.SetActive(false);
			_isChangeShowSlot = false;
		}
		
		public void setGold(double num)
		{
			_label_gold.text = GMethod.conversionCash(num, 0);
		}
		
		public void setLevel(uint num, int add_num)
		{
			// The level text is always updated. A nonzero add_num also spawns a floating label,
			// for example add_num 25 shows "+ 25 XP".
			_label_level.text = "" + num;
			if (add_num == 0)
			{
				return;
			}
			
			// The prefab is loaded and a new copy is made on every call, and each copy is placed
			// under the seat's anim root.
			string resources_name = "_prefab/jump_label";
			GameObject pobj = ResourcesBundleLoader.Load(resources_name, typeof(GameObject)) as GameObject;
			if (pobj == null)
			{
				Debug.LogError(string.Format("missing prefab: {0}", resources_name));
			}
			GameObject obj = (GameObject)GameObject.Instantiate(pobj);
			// Setting parent keeps the world transform, so the next three lines copy the prefab's
			// local scale, position and rotation to place the label inside the anim root.
			obj.transform.parent = _anim_obj.transform;
			obj.transform.localScale = pobj.transform.localScale;
			obj.transform.localPosition = pobj.transform.localPosition;
			obj.transform.localRotation = pobj.transform.localRotation;
			UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
			label.color = Color.white;
			label.effectColor = Color.blue;
			label.text = "+ " + add_num + " XP";
		}
		
		public void showAddGold(double num)
		{
			// A zero amount shows nothing. Any other amount floats in green, for example 1500
			// shows "+ 1500".
			if (num == 0)
			{
				return;
			}
			
			string resources_name = "_prefab/jump_label";
			GameObject pobj = ResourcesBundleLoader.Load(resources_name, typeof(GameObject)) as GameObject;
			if (pobj == null)
			{
				Debug.LogError(string.Format("missing prefab: {0}", resources_name));
			}
			GameObject obj = (GameObject)GameObject.Instantiate(pobj);
			obj.transform.parent = _anim_obj.transform;
			obj.transform.localScale = pobj.transform.localScale;
			obj.transform.localPosition = pobj.transform.localPosition;
			obj.transform.localRotation = pobj.transform.localRotation;
			UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
			label.color = Color.green;
			label.effectColor = Color.black;
			label.text = "+ " + num;
		}
		
		/// <summary>
		/// Turns on the face and its click collider. With web_type 0 the image is loaded by uid
		/// through showProfileImage. Any other web_type uses a local icon picked by profileImage,
		/// or icon 98 when the name is "Guest".
		/// </summary>
		public void showFace(int web_type, string uid, int profileImage, string name)
		{			
			_btn_face.GetComponent<BoxCollider>().enabled = true;
			_face.SetActive(true);
			_faceBG.SetActive(true);
			if(web_type == 0)
			{
				_face.name = uid;
				cs_main.getInstance.getCsWS.showProfileImage( _face, 0 );	
			}
			// ゲストは初回のみprofileImage(===アイコン)が変更されるので、nameからアイコンを更新しないといけない
			else
			{
			    // new char[1] holds only '\0', so Trim removes NUL characters and leaves spaces in
			    // place. " Guest" therefore does not match.
			    if(name.Trim(new char[1]).CompareTo("Guest")!=0)
				{
					GMethod.showLocalProfileImage(_face, profileImage, 0);					
				}
				else
				{
				  	GMethod.showLocalProfileImage(_face, 98, 0);
				}
			}
		}

		/// <summary>
		/// Callers pass seat id + 1. Values 1 to 5 pick a colored frame, for example seat 0 gives 1
		/// and "frame_yallow". Any other value leaves the frame hidden.
		/// </summary>
		public void showFaceFrame(int nSeatID)
		{
			_faceFrame.SetActive (false);
			string strName = string.Empty;
			switch(nSeatID)
			{
				case 1: {strName = "frame_yallow" ; break;}
				case 2: {strName = "frame_red"; break;}
				case 3: {strName = "frame_blue"; break;}
				case 4: {strName = "frame_green"; break;}
				case 5: {strName = "frame_purple"; break;}
				default:{ return; }
			}
			_faceFrame.GetComponent<UISprite> ().spriteName = strName;
			_faceFrame.SetActive (true);
		}


		public void showFreeSpin(bool show)
		{
			_freespin_obj.SetActive(show);
		}

		public void showBonusGame(bool show)
		{
			_bonus_obj.SetActive(show);
		}

		public bool getBonusGameState()
		{
			return _bonus_obj.activeSelf;
		}

		/// <summary>
		/// Does nothing when the object, the atlas or the name is missing, or when the atlas has no
		/// sprite with the language-suffixed name. On success the sprite takes the atlas sprite's
		/// pixel size, then a fixed scale and position.
		/// </summary>
		public void setFreeSpinGameSprite(UIAtlas atlas, string spriteName)
		{
			if (_freespin_game_obj == null || atlas == null || string.IsNullOrEmpty(spriteName)) 
			{
				return;
			}
			string lang;
			// Both Chinese settings map to the "Chinese" key, and every other language maps to
			// "English". The key chooses the suffix from DefMultiLang.FILE_NAME.
			if (Localization.language == "Chinese" || Localization.language == "Simplified") 
			{
				lang = "Chinese";
			} 
			else 
			{
				lang = "English";
			}
			spriteName = spriteName + "_" + DefMultiLang.FILE_NAME[lang];
			// 登録されれいるスプライト情報を検索
			UISpriteData sprite = atlas.spriteList.Find(delegate(UISpriteData s) {
				return s.name == spriteName;
			});
			if (sprite == null) 
			{
				return;
			}

			UISprite uiSprite = _freespin_game_obj.GetComponent<UISprite> ();
			uiSprite.spriteName = spriteName;
			uiSprite.atlas = atlas;
			uiSprite.type = UIBasicSprite.Type.Simple;
			uiSprite.centerType = UIBasicSprite.AdvancedType.Sliced; // Sliced
			uiSprite.fillAmount = 1.0f;
			uiSprite.fillDirection = UIBasicSprite.FillDirection.Radial360;
			uiSprite.invert = false;
			uiSprite.width = sprite.width;
			uiSprite.height = sprite.height;

			// フェイスボタンのサイズ（大：100×100、小：45×45）に合わせて調整する必要有り
			_freespin_game_obj.transform.localScale = new Vector3(0.45f, 0.38f, 1f);
			_freespin_game_obj.transform.localPosition = new Vector3(250f, 50f, 0f);
		}
		
		/// <summary>
		/// Does nothing when the object is already in the requested active state. Showing turns it
		/// on and fades alpha from 0 to 1 over 0.5 s. Hiding fades from 1 to 0 and turns it off
		/// only when the tween completes.
		/// </summary>
		public void showFreeSpinGame(bool show)
		{
			// 賭け金が少ない時は初期化でnullになることもある
			if(_freespin_game_obj != null)
			{
				if(show == _freespin_game_obj.activeSelf)
				{
					return;
				}
				if(show)
				{
					_freespin_game_obj.SetActive(true);
				}
				UISprite sprite = _freespin_game_obj.transform.GetComponent<UISprite>();
				// The start alpha is set before the tween so each fade always begins at fully
				// clear or fully opaque.
				sprite.color = new Color(1, 1, 1, show ? 0 : 1);
				HOTween.To(sprite,
				           0.5f,
				           new TweenParms().Prop("color", new Color(1, 1, 1, show ? 1 : 0)).OnComplete(() =>
				{
					if(!show) _freespin_game_obj.SetActive(false);				
				})).Play();
			}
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

		/// <summary>
		/// Makes a copy of obj as a sibling of the anim root, sizes and places it for the slot
		/// type, moves it to the other-player UI layer and leaves it hidden. This also allows
		/// showVipAnimation to run.
		/// </summary>
		public void bindVipAnimObj(GameObject obj, int slot_id)
		{
			_isChangeShowSlot = true;
    		_vipAnim_Obj = GameObject.Instantiate(obj) as GameObject;
    		// Parenting to the anim root's parent keeps the VIP copy outside the root where the
    		// jump labels are created.
    		_vipAnim_Obj.transform.parent = _anim_obj.transform.parent.transform;
			// VIP演出あり
			if (slot_id == DefSlot.SLOT_ID__MONKEY_TOURNAMENT 
			    || slot_id == DefSlot.SLOT_ID__BIG_MONEY_WHEEL)
			{
				_vipAnim_Obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				_vipAnim_Obj.transform.localPosition = new Vector3(235, 47, 0);
			}
			// diamond drop
			else if (slot_id == DefSlot.SLOT_ID__DIAMOND_DROP)
			{
				_vipAnim_Obj.transform.localScale = new Vector3(0.45f, 0.55f, 0.5f);
				_vipAnim_Obj.transform.localPosition = new Vector3(245, 60, 0);
			}
			else
			{
				_vipAnim_Obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				_vipAnim_Obj.transform.localPosition = new Vector3(236, 49, 0);
			}
			_vipAnim_Obj.layer = DefCamera.OTHER_UI_PLAYER_LAYER;
    		_vipAnim_Obj.SetActive(false);
		}
		
		/// <summary>
		/// Showing turns the object on and plays PackedSprite animation 0 through a Sequence that
		/// kills itself once done. The delay is 1.2 s for the monkey tournament slot and 0 s
		/// otherwise, including the default -1. Hiding turns it off and stops the animation.
		/// </summary>
		public void showVipAnimation(bool show, int slot_id = -1)
		{
			if (_isChangeShowSlot == false)
			{
				return;
			}
			
			if (_vipAnim_Obj == null)
			{
				return;
			}
			
			// モンキートーナメント は1.2秒ディレイさせる
			float delay = (slot_id == DefSlot.SLOT_ID__MONKEY_TOURNAMENT ? 1.2f : 0.0f);
			_vipAnim_Obj.SetActive(show);
			
			if(show)
			{
				Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
				seq.AppendInterval(delay);
				seq.AppendCallback(playAnim);
				seq.Play();
			}
			else
			{
				stopAnim();
			}
		}
		
		private void playAnim()
		{
			_vipAnim_Obj.transform.GetComponent<PackedSprite>().PlayAnim( 0 );
		}
		
		private void stopAnim()
		{
			_vipAnim_Obj.transform.GetComponent<PackedSprite>().StopAnim();
		}

		// match4Comboの演出
		public void showMatch4Combo(int comboIndex)
		{
			// The ones sprite is set first for the one-digit case. With two digits it is replaced
			// by the last digit, for example 13 gives tens "word_combo_orange_1", ones
			// "word_combo_orange_3", and x = 250.
			_combo_ones.GetComponent<UISprite>().spriteName = string.Format ("word_combo_orange_{0}", comboIndex.ToString());
			// 1桁
			if (comboIndex < 10)
			{
				_combo_obj.transform.localPosition = new Vector3(230, 0, 0);
				_combo_tens.SetActive(false);
			}
			// 2桁
			else
			{
				// position調整
				_combo_obj.transform.localPosition = new Vector3(250, 0, 0);
				_combo_ones.GetComponent<UISprite>().spriteName = string.Format ("word_combo_orange_{0}", (comboIndex%10).ToString());
				_combo_tens.GetComponent<UISprite>().spriteName = string.Format ("word_combo_orange_{0}", (comboIndex/10).ToString());
				_combo_tens.SetActive(true);
			}
			_combo_obj.SetActive (true);
		}
		
		// match4Comboの表示を非表示に
		public void hideComboLabel()
		{
			_combo_obj.SetActive(false);
		}

		// チャット開始
		public void showChat()
		{
			// When the bubble is already showing, its running fade is killed and full opacity
			// restored, so a new message starts a new fade.
			if (_chat_obj.activeSelf == true)
			{
				HOTween.Kill(_chat_obj.GetComponent<UISprite>());
				_chat_obj.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}
			_chat_obj.SetActive(true);

			// The bubble stays fully visible for 0.3 s, fades to clear over 2.7 s, and then
			// finishChat runs.
			TweenParms parms = new TweenParms();
			parms.Prop("color", new Color(1f, 1f, 1f, 0.0f));
			parms.Delay(0.3f);
			parms.OnComplete(finishChat);
			HOTween.To(_chat_obj.GetComponent<UISprite>(), 2.7f, parms);
		}
		
		// チャット終了
		public void finishChat()
		{
			// Opacity is reset before the object is hidden, so the next showChat does not start
			// from a faded bubble.
			_chat_obj.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			_chat_obj.SetActive(false);
		}
	}
	
	private GameObject _btn_auto;
	private UILabel _label_bet;
	/// <summary>
	/// Maps seat id to that seat's menu_info and is filled by bindFromSeatID. Dictionary.Add throws
	/// ArgumentException when a seat is bound twice.
	/// </summary>
	private Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();


	public cs_ngui_slot_other_menu() : base(false, false)
	{
		_prefabName = "inGame/panel_slot_other_menu";
		_pixelPerfect = false;
		
		// Registers for the four subjects whose notifications arrive in V_OnNguiBridge.
		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(GameStateObs.Instance);
		attachObesrvCb(ChatObs.Instance);
	}
	
	// ---------------------------------
	// base からのキャールバックメソッド 
	// ---------------------------------
	protected override void V_Create()
	{
		setOrder(DefNguiOrder.BASE);
	}

	// Nguiのeventを監視する
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Every click is reported as handled by returning true, even when it hits no face button.
		// Other event types return false.
		if (e.evnetType == NguiEventType.onClick)
		{
			foreach(KeyValuePair<int, menu_info> n in _info_buf)
			{
				if(e.fromGameObj.Equals(n.Value._btn_face) == true)
				{
                    // Goes from seat id to net id to player data. If that player has no data,
                    // nothing is published.
                    cs_player_data playerData = cs_main.getInstance.getCsGc.getSlotsPlayerData(cs_main.getInstance.getCsGc.getNetIdFromSeatId[n.Key]);
					if(playerData != null)
					{
						System.Collections.ArrayList arg_list = new System.Collections.ArrayList();
						arg_list.Add((int)playerData.full_show_info.accID);
						CommonSubject.Instance.SubjectNotify(DefNotifyType.PINFO_OBS__NOTIFY_CHANGE_SHOW_PLAYER_INFO, arg_list);
					}
				}
			}
			return true;
		}
		
		return false;
	}
	
	// Subjectから監視されたSubjectの情報を取得する
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			switch (notify_kind)
			{
				case DefNotifyType.PINFO_OBS__NOTIFY_LEVELINFO:
				{
					// args holds the net id, the new level and the XP gained. A net id with no
					// seat gives -1 and is ignored.
					uint net_id = (uint)args[0];
					if (net_id != cs_player_self_data.getInstance.net_id)
					{
						int seat_id = cs_main.getInstance.getCsGc.getSeatIdFromNetId(net_id);
						if (seat_id != -1)
						{
							if (isContainsKey(seat_id) == true)
							{
								_info_buf[seat_id].setLevel((uint)args[1], (int)args[2]);
							}
						}
					}
					break;
				}
				
				case DefNotifyType.PINFO_OBS__NOTIFY_GOLD_DATA:
				{
					uint net_id = (uint)args[0];
					// 自分の情報はここでは反映させない
					if (net_id != cs_player_self_data.getInstance.net_id)
					{
						// A net id with no seat gives -1. A seat that was never bound is rejected,
						// with a log message, by isContainsKey.
						int seat_id = cs_main.getInstance.getCsGc.getSeatIdFromNetId(net_id);
						if (seat_id != -1)
						{
							if (isContainsKey(seat_id) == true)
							{
								_info_buf[seat_id].setGold( (double)args[1] );
							}
						}
					}
					break;
				}
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
		{
			switch (notify_kind)
			{
				case DefNotifyType.INGAME_OBS__NOTIFY_SLOG_ENTRY_COMPLETE:
				{
					uint net_id = (uint)args[0];
					int seat_id = (int)args[1];
					// args holds the net id and the seat id. The level is set with 0 added, so
					// joining does not spawn an XP label.
					cs_player_data src_player = cs_main.getInstance.getCsGc.getSlotsPlayerData(net_id);
					if(src_player != null && isContainsKey(seat_id) == true)
					{
						// お金をセットする
						_info_buf[seat_id].setGold( (double)src_player.full_show_info.money );
						// レベルをセットする
						_info_buf[seat_id].setLevel( (uint)src_player.full_show_info.main_level, 0);
						// 顔のイメージをセットする
						_info_buf[seat_id].showFace(src_player.full_show_info.login_web_type, src_player.full_show_info.login_web_UID, src_player.full_show_info.profileImage, src_player.full_show_info.nickname);
					}
					break;
				}
				
				case DefNotifyType.INGAME_OBS__NOTIFY_EXIT_SLOT:
				{
					int seat_id = (int)args[0];
					if (isContainsKey(seat_id) == true)
					{
						// init also hides the face frame, so it is shown again right after with
						// the seat's color.
						_info_buf[seat_id].init();
						_info_buf[seat_id].showFaceFrame(seat_id + 1);
					}
					break;
				}
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			switch (notify_kind)
			{
				case DefNotifyType.GAMESTATE_OBS__RESULT_WIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showBonusGame(false);
							_info_buf[seat_id].showBigWin(false);
							_info_buf[seat_id].showJackpot(false);
							_info_buf[seat_id].showMwgaWin(false);
							_info_buf[seat_id].showVipAnimation(false);
							_info_buf[seat_id].showFreeSpinGame(false);
							// A running match-4 combo streak keeps its label visible through a win
							// result.
							if (_info_buf[seat_id].match4ComboCount == 0)
							{
								_info_buf[seat_id].hideComboLabel();
							}
						}
					}
					break;
				}
				
				case DefNotifyType.GAMESTATE_OBS__CLEAR_WINGOLD:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						// args holds the seat id and the gold won. Setting the combo count to zero
						// lets the next RESULT_WIN hide the combo label.
						double gold = (double)args[1];
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showAddGold(gold);
							_info_buf[seat_id].showFreeSpin(false);
							_info_buf[seat_id].match4ComboCount = 0;
						}
					}
					break;
				}
				
				case DefNotifyType.GAMESTATE_OBS__FREESPIN_BEGIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showFreeSpin(true);
							_info_buf[seat_id].showBonusGame(false);
							_info_buf[seat_id].showFreeSpinGame(false);
							_info_buf[seat_id].showBigWin(false);
							_info_buf[seat_id].showJackpot(false);
							_info_buf[seat_id].showMwgaWin(false);
							_info_buf[seat_id].showVipAnimation(false);
							_info_buf[seat_id].hideComboLabel();
						}
					}
					break;
				}
				
				case DefNotifyType.GAMESTATE_OBS__BONUS_BEGIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showBonusGame(true);
						}
					}
					break;
				}
				case DefNotifyType.GAMESTATE_OBS__FREESPIN_GAME_BEGIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showFreeSpinGame(true);
						}
					}
					break;
				}

				case DefNotifyType.GAMESTATE_OBS__BIGWIN_BEGIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showBigWin(true);
							_info_buf[seat_id].showBonusGame(false);
							_info_buf[seat_id].showFreeSpin(false);
							_info_buf[seat_id].showFreeSpinGame(false);
							_info_buf[seat_id].showJackpot(false);
							_info_buf[seat_id].showMwgaWin(false);
							_info_buf[seat_id].showVipAnimation(false);
							_info_buf[seat_id].hideComboLabel();
						}
					}
					break;
				}
				
				case DefNotifyType.GAMESTATE_OBS__JACKPOT_BEGIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showJackpot(true);
							_info_buf[seat_id].showBonusGame(false);
							_info_buf[seat_id].showFreeSpin(false);
							_info_buf[seat_id].showFreeSpinGame(false);
							_info_buf[seat_id].showBigWin(false);
							_info_buf[seat_id].showMwgaWin(false);
							_info_buf[seat_id].showVipAnimation(false);
							_info_buf[seat_id].hideComboLabel();
						}
					}
					break;
				}
				
				case DefNotifyType.GAMESTATE_OBS__MWGA_BEGIN:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showMwgaWin(true);
							_info_buf[seat_id].showBonusGame(false);
							_info_buf[seat_id].showFreeSpin(false);
							_info_buf[seat_id].showFreeSpinGame(false);
							_info_buf[seat_id].showBigWin(false);
							_info_buf[seat_id].showJackpot(false);
							_info_buf[seat_id].showVipAnimation(false);
							_info_buf[seat_id].hideComboLabel();
						}
					}
					break;
				}
				
				case DefNotifyType.GAMESTATE_OBS__SLOT_ANIM_COUNTER_UP:
				{
					int seat_id = (int)args[0];
					int slot_id = (int)args[1];
					// args holds the seat id, the slot id and a show flag. The slot id only sets
					// the VIP animation's start delay.
					bool show = (bool)args[2];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seat_id) == true)
						{
							_info_buf[seat_id].showVipAnimation(show, slot_id);
							_info_buf[seat_id].showMwgaWin(false);
							_info_buf[seat_id].showBonusGame(false);
							_info_buf[seat_id].showFreeSpin(false);
							_info_buf[seat_id].showFreeSpinGame(false);
							_info_buf[seat_id].showBigWin(false);
							_info_buf[seat_id].showJackpot(false);
						}
					}
					break;
				}
				// free spinが終了したぜ
				case DefNotifyType.GAMESTATE_OBS__FREESPIN_END:
				{
					int seat_id = (int)args[0];
					// 自分の情報はここでは反映させない
					if (seat_id != cs_player_self_data.getInstance.SeatID)
					{
						double gold = (double)args[1];
						if (isContainsKey(seat_id) == true)
						{
							// When args[2] is true and args[3] is false, the free spin marker is
							// hidden and then shown again, so it stays visible.
							_info_buf[seat_id].showAddGold(gold);
							_info_buf[seat_id].showFreeSpin(false);
							// もし、guaranteed free spinゲームで全図柄が出揃わなかったら再度表示する必要がある
							if((bool)args[2] && !(bool)args[3])
							{
								_info_buf[seat_id].showFreeSpin(true);
							}
						}
					}
					break;
				}
				// Match 4 Spin ReStartの時
				case DefNotifyType.GAMESTATE_OBS__SLOT_REQUEST_CONTINUE_COMBO_MATCH_4_ON_ANOTHER_PLAYER:
				{
					int seatId = (int)args[0];
					int comboIndex = (int)args[1];
					// 自分の情報はここでは反映させない
					if (seatId != cs_player_self_data.getInstance.SeatID)
					{
						if (isContainsKey(seatId) == true)
						{
							// Shows and stores the combo index. Unlike the big-win, jackpot and
							// mega-win cases, this one keeps the combo label visible.
							_info_buf[seatId].showMatch4Combo(comboIndex);
							_info_buf[seatId].match4ComboCount = comboIndex;
							_info_buf[seatId].showMwgaWin(false);
							_info_buf[seatId].showBonusGame(false);
							_info_buf[seatId].showFreeSpin(false);
							_info_buf[seatId].showFreeSpinGame(false);
							_info_buf[seatId].showBigWin(false);
							_info_buf[seatId].showJackpot(false);
							_info_buf[seatId].showVipAnimation(false);
					}
				}
				break;
			}
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.CHAT)
		{
			switch (notify_kind)
			{
				case DefNotifyType.CHAT_OBS__NOTIFY_CHAT_DATA_RECEIVE:
				{
					// Only CHAT_NORMAL messages are handled. For those, args holds the chat kind,
					// the net id and the seat id.
					int chat_kind = (int)args[0];
					// 通常のチャット表示
					if (chat_kind == DefNguiChat.CHAT_NORMAL)
					{
						uint net_id = (uint)args[1];
						int seat_id = (int)args[2];
						cs_player_self_data self_data = cs_player_self_data.getInstance;
						if (self_data == null)
						{
							return;
						}
						// 自分の情報はここでは反映させない
						if (self_data.net_id != net_id)
						{
							// The seat is read without an isContainsKey check, so if it was never
							// bound the indexer throws KeyNotFoundException.
							_info_buf[seat_id].showChat();
						}
					}
				}
				break;
			}
		}
	}
	
	// NGUI の表示、非表示切り替え時に呼ばれるフック
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}
	
	// 破棄時に呼ばれるフック
	protected override void V_Destroy()
	{
		// NGUI Prefab はBaseで処理
	}
	
	// -------------------
	// public method
	// -------------------
	public void bindFromSeatID(int seat_id, int ui_index)
	{
		// ui_index chooses the "info_N" subtree in the prefab and seat_id is the dictionary key.
		// For example seat 2 on ui 0 binds "info_0/button_face" and gets frame 3, "frame_blue".
		string np = string.Format("info_{0}", ui_index);
		_info_buf.Add(seat_id, new menu_info(
			bindGameObject(np+ "/button_face"), 
			bindLabel(np + "/label_level_num"), 
			bindLabel(np + "/label_gold_num"),
			bindGameObject(np + "/anim_root"),
			bindGameObject(np + "/bonus_obj"),
			bindGameObject(np + "/freespin_obj"),
			bindGameObject(np + "/freespingame_obj"),
			bindGameObject(np + "/bigwin_obj"),
			bindGameObject(np + "/jackpot_obj"),
			bindGameObject(np + "/megawin_obj"),
			bindGameObject(np + "/combo_obj"),
			bindGameObject(np + "/combo_obj/number/tens"),
			bindGameObject(np + "/combo_obj/number/ones"),
			bindGameObject(np + "/chat_obj")
			));

		_info_buf[seat_id].showFaceFrame (seat_id + 1);
	}
	
	/// <summary>
	/// The seat must already be bound, or the dictionary indexer throws KeyNotFoundException.
	/// </summary>
	public void bindVipAnimObj(int seat_id, GameObject obj, int slot_id)
	{
		_info_buf[seat_id].bindVipAnimObj(obj, slot_id);
	}

	/// <summary>
	/// Returns false for a seat that was never bound and logs it as an error. Notification handlers
	/// use it so they skip unbound seats.
	/// </summary>
	private bool isContainsKey(int seat_id)
	{
		if (_info_buf.ContainsKey(seat_id) == true)
		{
			return true;
		}

		Debug.LogError("_info_buf overflow : " + seat_id);
		return false;
	}
	
	public void changeMode(bool isFull)
	{
		if (isFull)
		{
			// Full mode moves the whole panel 1000 units down. Normal mode puts it back at the
			// origin.
			_panelGameObj.transform.localPosition = new Vector3(0, -1000, 0);
		}
		else
		{
			_panelGameObj.transform.localPosition = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// The seat must already be bound, or the indexer throws KeyNotFoundException.
	/// </summary>
	public void setFreeSpinGameSprite(int seat_id, UIAtlas atlas, string spriteName)
	{
		_info_buf[seat_id].setFreeSpinGameSprite(atlas, spriteName);
	}
}
