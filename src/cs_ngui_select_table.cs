/*
 * Drives the lobby's table-selection panel. On creation it binds the sub-menu buttons, the
 * collect-bonus button, the activity icon strip and the game/lobby buttons. After that, clicks are
 * routed to network requests, subject notifications or scene loads, and notifications from the
 * observed subjects update badges, button states and which lobby view is shown. Shared state ties
 * the parts together: Act_obj holds the ordered activity icons, _activity_object_menu_open decides
 * how clicks on the strip are handled, and backlasthouse is set by the IsGoTo methods and read by
 * BackLastHouse. The handlers dereference fields bound in V_Create, so V_Create must run before
 * any click or notification arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Sealed panel that supplies its prefab path and paging counts to the base class, registers as
/// observer of seven subjects, and overrides the creation, click and notification hooks.
/// </summary>
public sealed class cs_ngui_select_table : cs_ngui_select_table_base
{
	/// <summary>
	/// Wraps the collect-bonus button's child objects. Every field is assigned only in init, so
	/// init must run before any other member is used.
	/// </summary>
	public class collect_bonus_info
	{
		private GameObject 	_button;
        private UIButton    _ui_btn;
        private UISprite    _bg;
        private GameObject  _bgLight;
		private UILabel		_time;
		private GameObject 	_coin_effect;
		/// <summary>
		/// Particle start lifetime applied to the coin effect, but only on screens narrower than
		/// the 1.6 aspect ratio.
		/// </summary>
		private float hSliderValue = 0.68f;
       
		public 	GameObject		getBtn			{ get {	return _button;}}
        /// <summary>
        /// Reads or moves the countdown label's local position; it works only after init has
        /// assigned the label.
        /// </summary>
        public  Vector3         _timeLocalPos   { set {_time.transform.localPosition = value; } get {return _time.transform.localPosition;}}

        /// <summary>
        /// Finds each child by a fixed name under the button. Transform.Find returns null for a
        /// missing child, so a prefab without one of these names makes the chained GetComponent or
        /// gameObject access throw.
        /// </summary>
        public void init(GameObject CB_btn)
		{
			_button     = CB_btn;
            _ui_btn                 = _button.GetComponent<UIButton>();
            _bg                     = _button.transform.Find("Background").GetComponent<UISprite>();
            _bgLight                = _button.transform.Find("BackgroundLight").gameObject;
			_time 					= _button.transform.Find("Label_time").GetComponent<UILabel>();
			_coin_effect			= _button.transform.Find("Effect_particle").gameObject;


            //NGUI的render queue要設低一點, 才顯示在框框的下面
			GMethod.ParticleAdjustRenderQueue(_coin_effect, 1000);
            // The casts keep this a float division; 1920x1080 gives about 1.78 and keeps the
            // prefab setup, while 1024x768 gives about 1.33, which rotates the effect and shortens
            // its particle lifetime to 0.68.
            float screenRate = (float)Screen.width / (float)Screen.height;
            if (screenRate < 1.6)
            {
                _coin_effect.transform.localEulerAngles = new Vector3(325.5f,270,90);
                // MainModule is a struct, but setting its property still writes through to the
                // particle system, so no reassignment is needed.
                var main1 = _coin_effect.GetComponent<ParticleSystem>().main;
                main1.startLifetime = hSliderValue;
            }
        }

        /// <summary>
        /// Shows the given countdown text, disables the button, hides its highlight and greys the
        /// label's effect colour; canTake reverses all four.
        /// </summary>
        public void canNotTake(string time)
        {
			_time.text	=	time;
            _ui_btn.isEnabled               = false;
            _bgLight.SetActive(false);
            _time.effectColor = Color.gray;
        }

        public void canTake()
        {
            // The localized take title replaces the countdown text, and the button is enabled with
            // a white label effect.
            _time.text = string.Format(GMethod.getLocalizeString(DefLocalizeStringID.CB_TITLE_TAKE));
            _ui_btn.isEnabled = true;
            _bgLight.SetActive(true);
            _time.effectColor = Color.white;
        }


		/// <summary>
		/// The object is activated first, since a particle system on an inactive GameObject does
		/// not play.
		/// </summary>
		public void	playCoinEffect()
		{
			_coin_effect.SetActive(true);
			_coin_effect.GetComponent<ParticleSystem>().Play();
		}
	}

	// View           
	GameObject 	_btn_info 			=	null;	// 資訊
	GameObject	_btn_friend			=	null;	// 好友
	GameObject	_btn_give_gift		=	null;	// 贈送
	GameObject	_btn_inAppPurchase	=	null;	// 購物
	GameObject 	_btn_tournament		=	null;	// 總分賽
	GameObject  _obj_tournamentBonus = null;  //總分賽獎勵提示


	GameObject	_btn_vip			=	null;	// VIP房
	GameObject	_btn_chatRoom		=	null;	// 聊天室

	GameObject	_btn_club			=	null;	// 俱樂部按鈕

	GameObject _obj_club_notify			=	null;	// 俱樂部訊息數
	GameObject _obj_gift_notify			=	null;	// 禮物訊息數
	GameObject _obj_friend_request_notify	=	null;	// 好友訊息數
	GameObject _obj_rank_info			=	null;	// 訊息數
	GameObject _obj_choose_text			= null; //老虎機選擇文字

	collect_bonus_info  _collect_bonus_info =   null;   // 領取接霸

	cs_activity_object 			_activity_object = null;
	cs_activity_object 			_activity_object_turntable = null;
    cs_activity_object          _activity_object_timedoffer         =   null;
    cs_activity_object          _activity_object_coinbanklim        =   null;
    
    /// <summary>
    /// Activity icons parented under _menuBG. An icon's index sets its x position, and the count
    /// sets the background width.
    /// </summary>
    List<cs_activity_object>    Act_obj = new List<cs_activity_object>();
    List<int>                   Act_id = new List<int>();               
	/// <summary>
	/// Background child of the activity menu object; its scale (1 open, 0 closed) shows or
	/// collapses the whole icon strip.
	/// </summary>
	GameObject 					_menuBG;
	/// <summary>
	/// True while the strip counts as open. After creation it changes only in the tween completion
	/// callbacks, so a click during the open or close tween still sees the old value.
	/// </summary>
	bool						_activity_object_menu_open = true;
	cs_activity_object			_activity_object_menu = null;
	cs_activity_object			_activity_object_list = null;
	cs_activity_object			_activity_object_dailyquest = null;
	cs_activity_object			_activity_object_dailylogin = null;
	cs_activity_object			_activity_object_dailybank = null;
	cs_activity_object			_activity_object_levelbank = null;
	cs_activity_object			_activity_object_gatherinformation = null;
	cs_activity_object			_activity_object_dailyrank = null;
	/// <summary>
	/// Six slots, filled only for the year lobby theme; under any other theme the entries stay
	/// null.
	/// </summary>
	GameObject[]				_icon_shadows = new GameObject[6];

	/// <summary>
	/// Label on the tournament badge that shows the bonus multiplier text.
	/// </summary>
	UILabel						_label_tournamentBonusRate;
	// NGUI 處理區
	public cs_ngui_select_table () : base()
	{
		// Base-class settings: prefab path, no pixel-perfect sizing, page size, and a table count
		// equal to the number of lobby machine entries in the XML data.
		_prefabName 	= "lobby/panel_select_table";
		_pixelPerfect	= false;
		_numInPage 		= DefBetID.PLAYAREA_NUM_OF_PAGES;
		_xmlCount		= cs_xml_data.getInstance.XmlLobbyMachineList.Count;
		_maxCount		= _xmlCount;
        _curTable        = 0;

        // Each registration lets V_OnNguiBridge receive that subject's notifications; the bridge
        // branches on the matching subject kinds.
        attachObesrvCb(CollectBonusObs.Instance);//領取時間
		attachObesrvCb(LobbyTableObs.Instance);
		attachObesrvCb(GiftObs.Instance);
		attachObesrvCb(RankObs.Instance);
		attachObesrvCb(ChatObs.Instance);
		attachObesrvCb(ClubObs.Instance);
		attachObesrvCb(CommonObs.Instance);
	}

	/// <summary>
	/// Insertion index for the timed activity icons. It is reset to zero in V_Create, after the XML
	/// buttons are appended, so the timed icons are inserted at the front of Act_obj in the order
	/// activity, turntable, timed offer, coin bank.
	/// </summary>
	private int _activity_account;
	/// <summary>
	/// Public tween target used only by showActivityBtn: HOTween animates it to 0 after a 10-second
	/// delay so that the completion callback serves as a timer.
	/// </summary>
	public int checkInt;
	
	protected override void V_Create()
	{
		_btn_info			=	bindGameObject("sub_menu/button_info");
		_btn_friend 		=	bindGameObject("sub_menu/button_friend");
		_btn_give_gift 		= 	bindGameObject("sub_menu/button_giveGift");
		_btn_inAppPurchase	=	bindGameObject("sub_menu/button_inAppPurchase");
		_btn_tournament		=	bindGameObject("sub_menu/button_tournament");
		_obj_tournamentBonus = bindGameObject("sub_menu/button_tournament/Bonus");
		_label_tournamentBonusRate = bindLabel("sub_menu/button_tournament/Bonus/Label_rate");
		_btn_vip			=	bindGameObject("sub_menu/button_vip");
		_btn_chatRoom		=	bindGameObject("sub_menu/button_chat");
		_btn_club			=   bindGameObject("sub_menu/button_club");
		_obj_choose_text 	= bindGameObject("title(sprite)");

		// The title, VIP button, tournament button and bonus badge start hidden; later branches
		// and lobby events turn them on.
		_obj_choose_text.SetActive(false);

		_btn_vip.SetActive(false);

		_btn_tournament.SetActive(false);
		_obj_tournamentBonus.SetActive(false);

		// In the tournament lobby the tournament button takes the place of the in-app purchase
		// button.
		if(GameConfig.TOURNAMENT_LOBBY == true)
		{
			_btn_tournament.SetActive(true);
			_btn_inAppPurchase.SetActive(false);

			// A closed tournament leaves the button visible but disabled, with its shine hidden.
			if (cs_xml_data.getInstance.isTournamentOpen () == false)
			{
				_btn_tournament.GetComponent<UIButton> ().isEnabled = false;
				_btn_tournament.transform.Find ("BackgroundShine").gameObject.SetActive (false);
			} 
			else 
			{
				float bonusRate1 = cs_xml_data.getInstance.getTournamentBonusRate (1);
				float bonusRate2 = cs_xml_data.getInstance.getTournamentBonusRate (2);
				float bonusRate3 = cs_xml_data.getInstance.getTournamentBonusRate (3);

				// Badge rule: rates 1.5, 1.5 and 1.5 show "$x1.5"; rates of 1, 1 and 1 leave the
				// badge hidden; rates that differ at all, such as 1, 2 and 2, show "$xN". The
				// floats are compared exactly.
				if (bonusRate1 == bonusRate2 && bonusRate2 == bonusRate3) 
				{
					if (bonusRate1 > 1f) 
					{
						_obj_tournamentBonus.SetActive (true);
						_label_tournamentBonusRate.text = "$x" + bonusRate1.ToString ();
					}
				} 
				else
				{
					_obj_tournamentBonus.SetActive (true);
					_label_tournamentBonusRate.text = "$xN";
				}

				// Only tournament entry 1's type picks the sprites; a type other than these two
				// keeps the prefab's sprites.
				int nscore_type = cs_xml_data.getInstance.getTournamentType(1);

				if (nscore_type == TournamentDef.SLOT_TOURNAMENT)
				{
					_btn_tournament.transform.Find ("BackgroundShine").GetComponent<UISprite> ().spriteName = "slotTournament_icon2";
					_btn_tournament.transform.Find ("Background").GetComponent<UISprite> ().spriteName = "btn_tournament";
				}
				else if (nscore_type == TournamentDef.GROUP_TOURNAMENT)
				{
					_btn_tournament.transform.Find ("BackgroundShine").GetComponent<UISprite> ().spriteName = "mainpage_icon_tournament_group_glow";
					_btn_tournament.transform.Find ("Background").GetComponent<UISprite> ().spriteName = "mainpage_icon_tournament_group_noglow";
				}
			}
		}

		// The club button is only ever enabled here; a later CLUB_SYSTEM_ON notification can
		// switch it either way.
		if (cs_main.getInstance.getCC.isSystemOpen == true)
		{
			SetClubOpen (true);
		}

		// isFirst is left at its default of true, so entering with chat open may set the chat
		// status to RoomFirst.
		setChatOpen (!cs_main.getInstance.getChatMgr.IsStopChat);

		// GameObject.Find searches the scene for active objects named icon_shadow_0 to
		// icon_shadow_5; a name it does not find leaves a null entry.
		if (cs_xml_data.getInstance.getThemesData("_lobby_theme").getFileName.Equals("_lobby_year_theme")) 
		{
			for (int i = 0; i < _icon_shadows.Length; i++) 
			{
				_icon_shadows[i] = GameObject.Find ("icon_shadow_" + i);
			}
		}

		// The notify badges start hidden and appear only when a nonzero count arrives through the
		// bridge.
		_obj_club_notify 			= bindGameObject("sub_menu/button_club/obj_notify");
		_obj_club_notify.SetActive(false);
		_obj_gift_notify			= bindGameObject("sub_menu/button_giveGift/obj_notify");
		_obj_gift_notify.SetActive(false);
		_obj_friend_request_notify	= bindGameObject("sub_menu/button_friend/obj_notify");
		_obj_friend_request_notify.SetActive(false);

		_obj_rank_info				= bindGameObject("sub_menu/button_info/obj_rank_info");
		_obj_rank_info.SetActive(false);

		// The collect-bonus button stays disabled until a BONUS_MAY_GET notification calls
		// canTake.
		_collect_bonus_info = new collect_bonus_info();
		_collect_bonus_info.init(bindGameObject("sub_menu/button_collectBonus"));

		_collect_bonus_info.getBtn.GetComponent<UIButton>().isEnabled = false;
	

        // The menu object is always created, but it is shown only when a timed activity is running
        // or the table defines activity buttons.
        _activity_object_menu = new cs_activity_object(_panelGameObj,false);
		// A fixed position, plus its own UIPanel at depth 100, so the menu draws above lower-depth
		// panels.
		_activity_object_menu.getObj.transform.localPosition = new Vector3(-560,220,0);
        _activity_object_menu.setIcon("lobby_icon_active_menu");
		_activity_object_menu.getObj.AddComponent<UIPanel>();
		_activity_object_menu.getObj.GetComponent<UIPanel>().depth = 100;
        // The menu is hidden unless a timed activity is running or the XML defines at least one
        // activity button.
        if (!(cs_main.getInstance.getCsActivityManager.isActivityTime() || cs_xml_data.getInstance.getActBtnCount() > 0))
        {
            _activity_object_menu.getObj.SetActive(false);
        }

		// The open or closed state is restored from the shared isCloseActivityList flag, so the
		// strip looks the same when the lobby is rebuilt.
		_menuBG = _activity_object_menu.getObj.transform.Find("background").gameObject;
		if(cs_main.getInstance.isCloseActivityList == false)
		{
			_activity_object_menu_open = true;
			_menuBG.transform.localScale = new Vector3(1,1,1);
		}
		else
		{
			_activity_object_menu_open = false;
			_menuBG.transform.localScale = new Vector3(0,0,1);
		}
		_menuBG.GetComponent<UISprite>().alpha = 0.9f;

        // The list only sets how many indices the next loop covers. For each index i the activity
        // ID comes from getActID(i), and only buttons whose state is 1 get an icon, appended in
        // index order.
        List<int> list = new List<int>(); // 顯示在大廳的活動 按照表需本 顯示
        for (int i = 0; i < cs_xml_data.getInstance.getActBtnCount(); i++)
        {
            list.Add(cs_xml_data.getInstance.getActBtnData(i).getSort_ID);
        }
        list.Sort();
        for (int i = 0; i < list.Count; i++)
        {
            int ActID = cs_xml_data.getInstance.getActID(i);
            string textureID = cs_xml_data.getInstance.getActBtnData(ActID).getActivityIcon;
            if (cs_xml_data.getInstance.getActBtnData(ActID).getState == 1)
            {
				setActivityList(ActID, 10, textureID);
            }
        }

		// Start inserting the timed activity icons at the front of Act_obj.
		_activity_account = 0;
		
		if(cs_main.getInstance.getCsActivityManager.isActivityTime() == true)
		{
			_activity_object = new cs_activity_object(_menuBG,true);
			Act_obj.Insert(_activity_account, _activity_object);



			// Activity ID 3 asks the server for accumulated coins and hides the button straight
			// away; other IDs leave it as created.
			switch(cs_main.getInstance.getCsActivityManager.GetActiviteID)
			{
			case 3:
				cs_net_sender.getInstance.sendClientAction(DefFncCtrl.CHECK_ACCUMULATED_COIN,-1,-1);
				// This call must come after _activity_object is assigned, because hideActivityBtn
				// dereferences it.
				hideActivityBtn();
				break;
			case 2:
				break;
			}

			// An empty icon name leaves the object's default icon and order.
			if(cs_main.getInstance.getCsActivityManager.GetActiviteIcon != string.Empty)
			{
				_activity_object.setIcon(cs_main.getInstance.getCsActivityManager.GetActiviteIcon);
				_activity_object.setOrder(10);
			}
			_activity_account++;
		}


		// The turntable icon goes right after the main activity icon, or at index 0 if there is
		// none.
		if(cs_main.getInstance.getCsActivityManager.isActivityTurntableTime() == true)
		{
			_activity_object_turntable = new cs_activity_object(_menuBG,true);
			Act_obj.Insert(_activity_account, _activity_object_turntable);

			if(cs_main.getInstance.getCsActivityManager.GetActivityTurntableIcon != string.Empty)
			{
				_activity_object_turntable.setIcon(cs_main.getInstance.getCsActivityManager.GetActivityTurntableIcon);
				_activity_object_turntable.setOrder(10);
			}
			_activity_account++;
		}

        if (cs_main.getInstance.getCsActivityManager.isActivityTimedOfferTime() == true)
        {
            _activity_object_timedoffer = new cs_activity_object(_menuBG, true);
            Act_obj.Insert(_activity_account, _activity_object_timedoffer);

            // The timed offer also triggers an accumulated-coin request, tagged with the sale
            // streak ID.
            cs_net_sender.getInstance.sendClientAction(DefFncCtrl.CHECK_ACCUMULATED_COIN, DefBillboard.SALE_STREAK_ID, -1);
         
            if (cs_main.getInstance.getCsActivityManager.GetActivityTimedOfferIcon != string.Empty)
            {
                _activity_object_timedoffer.setIcon(cs_main.getInstance.getCsActivityManager.GetActivityTimedOfferIcon);
                _activity_object_timedoffer.setOrder(10);
            }
            _activity_account++;
        }

        if (cs_main.getInstance.getCsActivityManager.isActivityCoinBankLimTime() == true)
        {
            _activity_object_coinbanklim = new cs_activity_object(_menuBG, true);
            Act_obj.Insert(_activity_account, _activity_object_coinbanklim);

            if (cs_main.getInstance.getCsActivityManager.GetActivityCoinBankLimIcon != string.Empty)
            {
                _activity_object_coinbanklim.setIcon(cs_main.getInstance.getCsActivityManager.GetActivityCoinBankLimIcon);
                _activity_object_coinbanklim.setOrder(10);
            }
            _activity_account++;
        }

        // Layout: the width is 125 per icon and x is 66 + 120·i at y 5. Three icons give a width
        // of 375 and x values of 66, 186 and 306. reMoveActBtn repeats this formula.
        _menuBG.GetComponent<UISlicedSprite>().width = Act_obj.Count*125 ;
		for(int i=0;i<Act_obj.Count;i++)
		{
			int xStart = 1;
			int y = 5;
			Act_obj [i].getObj.transform.localPosition = new Vector3(xStart + 65 +i*120 , y, 0);
		}

		// The rank hint, page setup and lobby table buttons are built only after the activity
		// strip is in place.
		CheckShowRankHint();
		initOnePage();
        initLobbyTable(cs_xml_data.getInstance.XmlLobbyMachineList);

		//要求伺服器給玩家當前任務資料有沒有更新
		cs_net_sender.getInstance.sendClientAction(DefFncCtrl.USER_REQURST_DAILUQUEDATA, DefDailyqurstRefresh.NULL, 0);

		//把該設false 就不會 lobby開始自動跳每日任務
		cs_main.getInstance.DailyquestRequsetFromUser = false;




		// Sets the panel's draw order to the base level.
		setOrder(DefNguiOrder.BASE);
	}
    /// <summary>
    /// Only delegates to the base implementation.
    /// </summary>
    protected override void initTable(List<int> xmlOpenList)
    {
        base.initTable(xmlOpenList);
    }
	/// <summary>
	/// Handles onClick only. Each matched button returns true, any other click also ends up
	/// returning true, drag does nothing, and every other event type returns false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)	
		{
			// Sends the player's own account ID with the full-info request, then hides the rank
			// hint so it is dismissed once viewed.
			if (e.fromGameObj.Equals(_btn_info))			// 個人資訊按鈕
			{
                ArrayList subject_list = new ArrayList();
                subject_list.Add(cs_player_self_data.getInstance.full_show_info.accID);
				CommonSubject.Instance.SubjectNotify(DefCommonEvt.INFO_SHOW_FULLINFO, subject_list);
				setHintShow (false);
				return true;
			}
			else if(e.fromGameObj.Equals(_btn_friend))		// 好友按鈕
			{
				cs_lobby_main.getInstance.showSNSBar ();
				return true;
			}
			else if(e.fromGameObj.Equals(_btn_give_gift))	// 禮物按鈕
			{
                GiftSubject.Instance.SubjectNotify(DefGift.OPEN_GIFT_WINDOW, null); 
				return true;
			}
			else if (e.fromGameObj.Equals(_btn_tournament))    //總分賽
			{
				cs_net_sender.getInstance.sendClientAction (DefFncCtrl.SERVER_FNC_TORUNAMENTINFO_GETDATA, 0, 0);
				cs_lobby_main.getInstance.showTournamentMenu();
				return true;
			}
			else if(e.fromGameObj.Equals(_btn_inAppPurchase))	// 購物按鈕
			{
				cs_main.getInstance.getCsIAP.requestPayment ();
				return true;
			}
			else if(e.fromGameObj.Equals(_btn_vip))			// Vip按鈕
			{
				CommonSubject.Instance.SubjectNotify(DefCommonEvt.OPEN_VIP_SLOTLIST, null);
                return true;
      
			}
           else if(e.fromGameObj.Equals(_btn_chatRoom)) 							// chat Btn
            {
                // Only the Nothing status moves to RoomFirst; other statuses are kept. The shine
                // is cleared before the room opens.
                if (cs_main.getInstance.getChatMgr.Status == cs_chat_manager.ChatStatus.Nothing)
			    {
                    cs_main.getInstance.getChatMgr.Status = cs_chat_manager.ChatStatus.RoomFirst;
			    }

                setChatBtnShine(false);
                
                ArrayList args = new ArrayList();
                args.Add(true);
			    ChatSubject.Instance.SubjectNotify(DefChat.OPENCHATROOM, args);
                return true;
            }
			else if(e.fromGameObj.Equals(_btn_club))
			{
				// Below the required level, a direct simple message with a fixed ID is queued
				// instead of the club list.
				if (cs_player_self_data.getInstance.full_show_info.main_level < DefClubType.USER_LEVEL_NEED) {
					ArrayList args = new ArrayList ();
					args.Add (DefMessageType.SIMPLE_MESSAGE);
					args.Add (7321);
					args.Add (false);
					cs_main.getInstance.getCsMM.addMessage (DefMessageType.DIRECT, args);
				} else {
					ClubSubject.Instance.SubjectNotify (DefClubEvt.ACTION_LIST, null);
				}
				return true;
			}

			else if(e.fromGameObj.Equals(_collect_bonus_info.getBtn))
			{
				// No local state changes here; the button updates later through the collect-bonus
				// notifications.
				if(cs_net_sender.getInstance.isNetConnected() == true)
				{
					cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_PLAYBONUS_GET,0,0);
				}
			}
			else
			{
				// For 房間外
				for ( int i = 0; i < btn_lobby.Count ; i++)
				{
					if(_btn_lobby[_all_sort_id[i]] == null)
					{
						continue;	
					}
					if(e.fromGameObj.Equals(_btn_lobby[_all_sort_id[i]].getBtn))
					{
						int game_kind = cs_xml_data.getInstance.SortIDgetID(_all_sort_id[i]);
						cs_lobby_data_xml xml_data = null;
						xml_data = cs_xml_data.getInstance.getLobbyData(game_kind);
						string gameType = xml_data.getType;
						string theme = xml_data.getTheme;
						// A gamehouse theme other than these three does nothing, and this branch
						// does not return, so the loop keeps going.
						if(gameType == "gamehouse")
						{
							if( theme == "slots")
							{
								LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OpenSlotLobby, null); 
							}                     							
							else if( theme == "circleslots")
							{
								LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OpenCircleSlotsLobby, null); 
								
							}
							else if (theme == "viproom")
							{
								LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OPEN_VIPLOBBY, null);
							}
						}

						else
						{
                            
							// 房間內
							if(theme == "slot")
							{
								// A locked slot shows a level message and does not start a game.
								if (_btn_lobby[_all_sort_id[i]].isLock)
								{
									ArrayList args = new ArrayList ();
									args.Add (DefMessageType.LEVEL);
									args.Add (2021);
									args.Add (false);
									cs_main.getInstance.getCsMM.addMessage (DefMessageType.DIRECT, args);

									Debug.LogError ("鎖了應該就不能點選 " + cs_xml_data.getInstance.getBetID (xml_data.getSlot_id));
								} 
								else
								{
									// A downloaded slot joins only if the money check passes.
									// Otherwise a download starts only when the download button's
									// collider has nonzero size.
									if (_btn_lobby [_all_sort_id [i]].isDownload) 
									{
										if (GMethod.checkMoneyEnoughJoinGame ()) 
										{
											// 中游戲金額 , 兒童房金額, vip房金額
											GMethod.tryJoinGameArea (cs_xml_data.getInstance.getBetID (xml_data.getSlot_id));
										}
									} 
									else if (_btn_lobby [_all_sort_id [i]].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
									{
										downloadBundle2(i);
									}	
								}

								return true;
							}
							else if (_btn_game.ContainsKey(DefBetID.SHOWHCARD_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.SHOWHCARD_ID].getBtn)) 
							{
								if (_btn_game [DefBetID.SHOWHCARD_ID].isDownload) 
								{
									// Passes a fixed game type on to the OpenRoom notification.
									ChangeSelevtTable2(10000);
								} 
								else if (_btn_game [DefBetID.SHOWHCARD_ID].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
								{
									_btn_game [DefBetID.SHOWHCARD_ID].setDownloadState (true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.SHOWHCARD_ID);
								}

								return true;
							}
							else if (_btn_game.ContainsKey(DefBetID.SPANISH_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.SPANISH_ID].getBtn)) 
							{
								if (_btn_game [DefBetID.SPANISH_ID].isDownload) 
								{
									ChangeSelevtTable2(20000);
								} 
								else if (_btn_game [DefBetID.SPANISH_ID].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
								{
									_btn_game [DefBetID.SPANISH_ID].setDownloadState (true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.SPANISH_ID);
								}

								return true;
							}
							else if (_btn_game.ContainsKey(DefBetID.LOTTERY_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.LOTTERY_ID].getBtn)) 
							{
								if (_btn_game [DefBetID.LOTTERY_ID].isDownload) 
								{
									// The target scene is set first, and runScene then loads it
									// through the lottery asset-bundle loader.
									cs_main.getInstance.getPM.next_scene = "_InGameLottery";
									cs_main.getInstance.getPM.runScene ("loadLotteryWithAssetbundle");
								} 
								else if (_btn_game [DefBetID.LOTTERY_ID].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
								{
									_btn_game [DefBetID.LOTTERY_ID].setDownloadState (true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.LOTTERY_ID);
								}

								return true;
							}
							else if (_btn_game.ContainsKey(DefBetID.ACTIVITY_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.ACTIVITY_ID].getBtn)) 
							{
								if (_btn_game [DefBetID.ACTIVITY_ID].isDownload) 
								{
									if(GMethod.checkMoneyEnoughJoinGame())
									{
										cs_main.getInstance.tryJoinGameArea (DefGameType.HAPPY_PAI_GOW, 1, 0);
									}
								} 
								else if (_btn_game [DefBetID.ACTIVITY_ID].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
								{
									_btn_game [DefBetID.ACTIVITY_ID].setDownloadState (true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.ACTIVITY_ID);
								}


								return true;
							}
							else if(_btn_game.ContainsKey(DefBetID.BINGO_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.BINGO_ID].getBtn))
							{
								if (_btn_game [DefBetID.BINGO_ID].isDownload) 
								{
									ShowBingoLobby (DefBetID.BINGO_ID);
								} 
								else if (_btn_game [DefBetID.BINGO_ID].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
								{
									_btn_game [DefBetID.BINGO_ID].setDownloadState (true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.BINGO_ID);
								}

								return true;	
							}
							else if(_btn_game.ContainsKey(DefBetID.SCRATCH_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.SCRATCH_ID].getBtn))
							{
								// Scratch skips the download and money checks: it requests all
								// scratch info, sets the game ID and loads the scene.
								cs_net_sender.getInstance.sendAskGetScratchAllInfo();

                                cs_player_self_data.getInstance.table_Info.game_id = DefGameType.SCRATCH;
								cs_main.getInstance.getPM.next_scene = "_InGameScratch";
								cs_main.getInstance.getPM.runScene ("loadScene");
                                return true;
							}
							else if(_btn_game.ContainsKey(DefBetID.HORSE_RACING_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.HORSE_RACING_ID].getBtn))
							{
								if (_btn_game [DefBetID.HORSE_RACING_ID].isDownload) 
								{
									if(GMethod.checkMoneyEnoughJoinGame())
									{
                                        cs_player_self_data.getInstance.table_Info.game_id = DefGameType.HORSE_RACE;
										cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
										cs_main.getInstance.getPM.runScene ("loadHorseBetWithAssetbundle");
									}
								} 
								else if (_btn_game [DefBetID.HORSE_RACING_ID].getBtnDownload.GetComponent<BoxCollider> ().size != Vector3.zero) 
								{
									_btn_game [DefBetID.HORSE_RACING_ID].setDownloadState (true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.HORSE_RACING_ID);
								}


								return true;
							}
						}
					} 
				}

				// Second pass for download buttons. The fixed game checks do not depend on i, so
				// they match at the first non-null entry; only the last branch compares this
				// entry's own download button.
				for ( int i = 0; i < _all_sort_id.Count ; i++)
				{
					if(_btn_lobby[_all_sort_id[i]] == null)
					{
						continue;	
					}

					if (_btn_game.ContainsKey(DefBetID.SHOWHCARD_ID) && e.fromGameObj.Equals (_btn_game [DefBetID.SHOWHCARD_ID].getBtnDownload)) 
					{
						_btn_game [DefBetID.SHOWHCARD_ID].setDownloadState (true);
						cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.SHOWHCARD_ID);
						return true;
					}
					else if (_btn_game.ContainsKey(DefBetID.SPANISH_ID) && e.fromGameObj.Equals (_btn_game [DefBetID.SPANISH_ID].getBtnDownload)) 
					{
						_btn_game [DefBetID.SPANISH_ID].setDownloadState (true);
						cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.SPANISH_ID);
						return true;
					}
					else if (_btn_game.ContainsKey(DefBetID.LOTTERY_ID) && e.fromGameObj.Equals (_btn_game [DefBetID.LOTTERY_ID].getBtnDownload)) 
					{
						_btn_game [DefBetID.LOTTERY_ID].setDownloadState (true);
						cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.LOTTERY_ID);
						return true;
					}
					else if (_btn_game.ContainsKey(DefBetID.ACTIVITY_ID) && e.fromGameObj.Equals (_btn_game [DefBetID.ACTIVITY_ID].getBtnDownload)) 
					{
						_btn_game [DefBetID.ACTIVITY_ID].setDownloadState (true);
						cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.ACTIVITY_ID);
						return true;
					}
					else if(_btn_game.ContainsKey(DefBetID.BINGO_ID) && e.fromGameObj.Equals (_btn_game [DefBetID.BINGO_ID].getBtnDownload))
					{
						_btn_game [DefBetID.BINGO_ID].setDownloadState (true);
						cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.BINGO_ID);
						return true;
					}
					else if(_btn_game.ContainsKey(DefBetID.HORSE_RACING_ID) && e.fromGameObj.Equals(_btn_game[DefBetID.HORSE_RACING_ID].getBtnDownload))
					{
						_btn_game [DefBetID.HORSE_RACING_ID].setDownloadState (true);
						cs_main.getInstance.getCsAM.addDownloadFromWeb (DefBetID.HORSE_RACING_ID);
						return true;
					}
					else if (e.fromGameObj.Equals(_btn_lobby [_all_sort_id [i]].getBtnDownload)) 
					{
						downloadBundle2(i);
						return true;
					}
				}
                
                // 開關的Acitvity
                if (_activity_object_menu_open == false)
                {
                    if (e.fromGameObj.Equals(_activity_object_menu.getBtn))
                    {
                        ActivityBtnShowEffect();
						cs_main.getInstance.isCloseActivityList = false;
                    }
                }
                else
                {
                    if (e.fromGameObj.Equals(_activity_object_menu.getBtn))
                    {
                        ActivityBtnHideEffect();
						cs_main.getInstance.isCloseActivityList = true;
                    }
                    for (int i = 0; i < Act_obj.Count;i++ )
                    {
                        if (e.fromGameObj.Equals(Act_obj[i].getBtn))
                        {
                            // Icon names take the form act_<id>, the same form reMoveActBtn
                            // matches. For example "act_12" splits into "act" and "12", and the
                            // switch then runs on 12. int.Parse throws if the part after the
                            // underscore is not an integer.
                            string[] name = Act_obj[i].getObj.name.Split('_');
                            if(name[0].Equals("act"))
                            {
                                switch (int.Parse(name[1]))
                                {
                                     case DefBillboard.ACTIVITY_DAILY_QURST: 
	                                    {
		                                    cs_net_sender.getInstance.sendClientAction(DefFncCtrl.USER_REQURST_DAILUQUEDATA,DefDailyqurstRefresh.NULL,0);
											cs_main.getInstance.DailyquestRequsetFromUser = true;
		                                    break;
	                                    } 
                                     case DefBillboard.ACTIVITY_DAILY_LOGIN: 
	                                    {
		                                    ArrayList subject_list = new ArrayList(); 
		                                    subject_list.Add(true);
		                                    CommonSubject.Instance.SubjectNotify(DefCommonEvt.OPEN_SEVENDAYWINDOW, subject_list);
		                                    break;
	                                    } 
                                     case DefBillboard.ACTIVITY_DAILY_BANK: 
	                                    {
											// Without payment support, both bank cases return at
											// once and send no data request.
											bool bOpen = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
											if(bOpen == false)
											{
												return true;
											}
		                                    int ntype_daily = DefBillboard.DAILY_BANK_ATTACKMATCH_INDEX;
                                            cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_FNCCTRL_GET_OPENBANK_DATA, ntype_daily, 0);
		                                    break;
	                                    } 
                                     case DefBillboard.LEVEL_BANK: 
	                                    {
											bool bOpen = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
											if(bOpen == false)
											{
												return true;
											}
											int ntype_daily = DefBillboard.LEVEL_BANK_INDEX;
                                            cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_FNCCTRL_GET_OPENBANK_DATA, ntype_daily, 0);
		                                    break;
	                                    }
                                     case DefBillboard.ACTIVITY_GAMEINFO: 
	                                    {
											// Every announcement of the game-info kind is queued
											// as a read-announce message; null entries are
											// skipped.
											for(int j = 0;j < cs_xml_data.getInstance.getAnnounceNumber() ;j++)
											{
												cs_announce_data_xml xml = cs_xml_data.getInstance.getAnnounceData (j);
												if(xml != null)
												{
													if(xml.getKind == DefMenuType.GAME_INFO)
													{
														ArrayList args = new ArrayList();
														args.Add(xml);
														cs_main.getInstance.getCsMM.addMessage (DefMessageType.MENU_READ_ANNOUNCE, args, MsgUniqueType.NORMAL);
													}
												}
											}
                                            break;
	                                    } 
                                     case DefBillboard.ACTIVITY_DAILY_RANK: 
	                                    {
		                                    cs_main.getInstance.getCsDailyRank.openDailyBoradUI ();
		                                    break;
	                                    } 
									case DefBillboard.ACTIVITY_ASK_FRIEND:
										{
											cs_net_sender.getInstance.sendClientAction(DefFncCtrl.PSG_UPDATE_CATEGORY_STATE,DefFncCtrl.PSG_UPDATE_TO_FRIEND,0);
											CommonSubject.Instance.SubjectNotify(DefCommonEvt.OPENGATHERINFORMATIONUI,null);
											break;
										}
									case DefBillboard.ACTIVITY_WEEKCARD:
										{
											CommonSubject.Instance.SubjectNotify(DefCommonEvt.OPEN_WEEKCARD,null);
											break;
										}
									}
                            }
                        }
                    }

					// The timed icons are checked only while the strip is open, since they are
					// children of the collapsible background.
					if(_activity_object_turntable != null &&  e.fromGameObj.Equals(_activity_object_turntable.getBtn))
					{
						cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_COINS_GETDATA, DefBillboard.ACTIVITY_TURNTABLE_ID, 0);
					}

                    if (_activity_object_timedoffer != null && e.fromGameObj.Equals(_activity_object_timedoffer.getBtn))
                    {
                        cs_main.getInstance.getCsActivityManager.openActivityTimedOffer();
                    }

                    if (_activity_object_coinbanklim != null && e.fromGameObj.Equals(_activity_object_coinbanklim.getBtn))
                    {
                        cs_net_sender.getInstance.sendClientAction(DefFncCtrl.COINBANKLIM_UPDATE_INFO, 0, 0);
                        cs_main.getInstance.getCsCBManager.IsOpenActivityUI = true;
                    }
                }
				// 活動
				if(_activity_object != null && _activity_object_menu_open == true)
				{
                    if (e.fromGameObj.Equals(_activity_object.getBtn))
                    {
						switch(cs_main.getInstance.getCsActivityManager.GetActiviteID)
						{
						case 0:
							cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_COINS_GETDATA, DefBillboard.ACTIVITY_STREAK_ID, 0);
							break;
						case 1:
							break;
						case 2:
							cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_VIP_GETDATA, DefBillboard.ACTIVITY_STREAK_ID, 0);
							break;
						case 3:
							cs_main.getInstance.getCsActivityManager.openActivity();
							break;
						case 4:
							cs_net_sender.getInstance.sendClientAction(DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_VIP_GETDATA, DefBillboard.ACTIVITY_STREAK_ID, 0);
							break;
                        case 5:
                            cs_net_sender.getInstance.sendClientAction(DefFncCtrl.COINBANKLIM_UPDATE_INFO, 0, 0);
                            cs_main.getInstance.getCsCBManager.IsOpenActivityUI = true;
                            break;
						}
                    }
				}

			}
			return true;
		}
		else if (e.evnetType == NguiEventType.onDrag)	
		{
			// Drag
		}
		return false;
	}
	
	/// <summary>
	/// Dispatches first on subject kind and then on notify kind. The args are cast to fixed types,
	/// such as an int for an ID or a bool flag, so a caller passing another type gets an
	/// InvalidCastException.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		// 來自 CS_subject_LobbyTable 的橋樑
		if(suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
		{
			switch(notify_kind)	
			{
				case DefLobbyEvt.OnDownloading: 
				{
					// args[0] is converted to a bet ID, args[1] is the progress value and args[2]
					// a flag; unknown bet IDs are ignored.
					int bet_id = cs_xml_data.getInstance.getBetID((int)args[0]);
					if(!_btn_game.ContainsKey(bet_id))
					{
						return;
					}
					_btn_game[bet_id].setProgress((int)args[1], (bool)args[2]); 
					break;
				}
				case DefLobbyEvt.OnFinishDownLoad: 
				{
						int bet_id = cs_xml_data.getInstance.getBetID((int)args[0]);
						if(!_btn_game.ContainsKey(bet_id))
						{
							return;
						}
						_btn_game[bet_id].setDownloadState(false);
					break;
				}
				// Here args[0] is used directly as the bet ID, with no conversion. The table is
				// unlocked, and if cached data already exists its progress is set to 100.
				case DefLobbyEvt.OnLv:
				{
					// 等級改變時顯示的桌子
					int bet_id = (int)args[0];
					if (!_btn_game.ContainsKey (bet_id)) 
					{
						return;
					}
					_btn_game [bet_id].setUnlockLevel (false);
					if (checkCacheData (bet_id, false) == true) 
					{
						_btn_game [bet_id].setProgress (100, true); 
					}

					break;
				}
				case DefLobbyEvt.CanOpenGame:
				{
					setGameBtnVisible ((int)args[0]);
					break;
				}
				case DefLobbyEvt.CheckOpenGameButton:
				{
					setGameBtnVisible ((int)args[0]);
					break;
				}
				case DefLobbyEvt.ACTIVITY_ON:
				{
					showActivityBtn();
					break;
				}
				// Hides this panel and resets last_house to 0, so a later BackLastHouse returns to
				// the main slot lobby.
				case DefLobbyEvt.OPEN_SLOTLOBBY:
				{
					_obj_choose_text.SetActive(false);
                    cs_ngui_top_bar.last_house = 0;
					_panelGameObj.SetActive(false);


					break;
				}
				// Turns the game list back on (setGameHouseShow(false) shows the drag panel and
				// pages) and, when VIP slots are enabled, swaps the VIP button back for club and
				// tournament.
				case DefLobbyEvt.BACK_OPEN_SLOTLOBBY:
				{
					// For back from vip room
                    cs_main.getInstance.getCsAudioM.playBGMusic(DefSound.SPIN_BACKMUSIC);

					cs_ngui_top_bar.last_house = 0;
					_obj_choose_text.SetActive(false);
					_panelGameObj.SetActive(true);


					setGameHouseShow(false);
					if (GameConfig.VIPSLOTS_OPEN == true) {
						setVipLobbyShow (false);
					}
					break;
				}
				// setGameHouseShow(true) hides the drag panel and pages; the VIP button appears
				// while club and tournament are hidden.
				case DefLobbyEvt.OPEN_HOUSELOBBY:
				{
					// For vip room
					_obj_choose_text.SetActive(true);
                    cs_main.getInstance.getCsAudioM.playBGMusic(DefSound.VIP_ROOM_MUSIC);

					cs_ngui_top_bar.last_house = 0;

					setGameHouseShow(true);
					setVipLobbyShow (true);
					break;
				}
				// Updates the lottery countdown text only when the lottery bet ID exists and has a
				// button. The text shows while the server is open and time remains; otherwise it
				// is cleared.
				case DefLobbyEvt.TIME_TICK:
				{
					if(!_btn_game.ContainsKey(cs_xml_data.getInstance.getBetID(DefBetID.LOTTERY_ID)))
					{
						break;
					}
					if(cs_xml_data.getInstance.getBetID(DefBetID.LOTTERY_ID) == -1)
					{
						break;
					}
					if(cs_main.getInstance.getCsLo._nType == DefServerOpen.SERVER_OPEN_OPEN && cs_main.getInstance.getCsLo._nLastTime != 0)
					{
						_btn_game[cs_xml_data.getInstance.getBetID(DefBetID.LOTTERY_ID)].root.transform.Find("text").GetComponent<UILabel>().text = GMethod.getWordTimeFromSec(cs_main.getInstance.getCsLo._nLastTime,1);
					}
					else
					{
						_btn_game[cs_xml_data.getInstance.getBetID(DefBetID.LOTTERY_ID)].root.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
					}
					break;
				}
				case DefLobbyEvt.OPEN_BINGOLOBBY: //連上server後的報紙    open bingo
				{
					// Turns on the sibling bingo lobby panel and hides this one; if the sibling is
					// not found, the lookup throws.
					_panelGameObj.transform.parent.Find("panel_bingo_lobby(Clone)").gameObject.SetActive(true);
					_panelGameObj.SetActive(false);
					break;
				}
				// Both slot lobby kinds share one setup and differ only in which event triggered
				// it.
				case DefLobbyEvt.OpenSlotLobby://open slotgame
				case DefLobbyEvt.OpenCircleSlotsLobby:
				{
					_obj_choose_text.SetActive(true);
					cs_ngui_top_bar.last_house = 0;
					cs_main.getInstance.getCsAudioM.playBGMusic(DefSound.SLOTTABLE_LOBBY_MUSIC);
					_panelGameObj.SetActive(true);
					setGameHouseShow(true);
					if (GameConfig.VIPSLOTS_OPEN == true) {
						setVipLobbyShow (false);
					}
					break;
				}
			}
		}
		// 來自 領取接霸
		else if(suject.getSubjectKind() == SubjectKind.COLLECT_BONUS)
		{
			switch(notify_kind)
			{
				case DefCollectBonusOnOff_Evt.BONUS_NOT_YET:
				{
					// args[0] is shown as the countdown text, whatever its type.
					_collect_bonus_info.canNotTake(args[0].ToString());
					break;
				}
				case DefCollectBonusOnOff_Evt.BONUS_MAY_GET: 		// 可領
				{
					_collect_bonus_info.canTake();
					break;
				}
				case DefCollectBonusOnOff_Evt.BONUS_GET:		// 領取效果
				{
					_collect_bonus_info.playCoinEffect();
					break;
				}
			}
		}
		// 來自 禮物
		else if(suject.getSubjectKind() == SubjectKind.GIFT)
		{
			switch(notify_kind)
			{
				// Counts arrive as strings; only the exact string "0" hides a badge.
				case DefGift.GET_COUNT:			// 禮物數
				{
					setGiftNotifyNum(args[0].ToString());
					break;
				}					
				case DefSNS.SNS_GET_REQ_COUNT:		// 好友交友數
				{
					setFriendRequestNotifyNum(args[0].ToString());
					break;
				}					
			}
		}
		// 來自 冠軍排行
		else if(suject.getSubjectKind() == SubjectKind.RANK)
		{
			switch(notify_kind)
			{
				case DefRank.SERVER_ENABLED:		// 冠軍Btn
				{
					CheckShowRankHint();
					break;
				}
			}
		}
		// 來自 Chat
		else if(suject.getSubjectKind() == SubjectKind.CHAT)
		{
			switch(notify_kind)
			{
			// A new message lights the chat button, unless chat is stopped or the chat window is
			// already open.
			case DefChat.NOTIFY_NEW_MSG:             // 新訊息
				{
					callChatBtnShine();
					break;
				}
			case DefChat.ALLCHATICON_SHOW:
				{
					int args0 = (int)args[0];
					// isFirst is false here, so toggling chat from the server never changes the
					// chat status.
					setChatOpen (args0 == DefChat.YES_ON ? true : false, false);
					break;
				}
			}
		}
		// 來自 ClubSubject
		else if(suject.getSubjectKind() == SubjectKind.CLUB)
		{
			switch(notify_kind)
			{
				case DefClubEvt.CLUB_SYSTEM_ON : {
					bool args0 = (bool)args[0];
					SetClubOpen (args0);
					if (GameConfig.DEBUG == true)
					{
						Debug.Log ("club button is " + args0 + "by server");
					}
					break;
				}
				// Both events carry an int message count for the club badge.
				case DefClubEvt.CLUB_WHOLE_NOTIFY :
				case DefClubEvt.LEAVE_CLUB_MODE : {
					int args0 = (int)args[0];
					setClubNotifyNum (args0);	//將讀取訊息數顯示
					break;
				}
			}
		}
        else if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                // args[0] is the ID of the activity whose icon is removed.
                case DefCommonEvt.ACTIVITYUI_DDELETE: //活動刪除
                    {
                        int act_ID = (int)args[0];
                        reMoveActBtn(act_ID);
                        break; 
                    }
            }
        }
	}
	
	protected override void V_postVisible(bool isVisible)
	{
	}
	
	protected override void V_Destroy()
	{
	}

	/// <summary>
	/// Enables or disables the club button without changing whether it is visible.
	/// </summary>
	private void SetClubOpen(bool open)
	{
		_btn_club.GetComponent<UIButton>().isEnabled = open;
	}

	/// <summary>
	/// Sets the chat button's enabled state and clears its shine. Opening with isFirst, while the
	/// lobby main instance exists and RoomID is at least 1, sets the status to RoomFirst; closing
	/// clears the chat buffer.
	/// </summary>
	void setChatOpen(bool open, bool isFirst = true)
	{
		_btn_chatRoom.GetComponent<UIButton>().isEnabled = open;
		setChatBtnShine(false);
		if (open == true)
		{
			if (cs_lobby_main.IsInstance && cs_lobby_main.getInstance != null)
			{
				if(isFirst == true && cs_main.getInstance.getChatMgr.RoomID >= 1)
				{
					cs_main.getInstance.getChatMgr.Status = cs_chat_manager.ChatStatus.RoomFirst;
				}
			}
		}
        else
        {
            cs_main.getInstance.getChatMgr.clearChatBuf();
        }
	}

	/// <summary>
	/// Does nothing while chat is stopped, so the shine state then stays as it is.
	/// </summary>
	public void callChatBtnShine()
	{
		if (cs_main.getInstance.getChatMgr.IsStopChat == false)
		{
			if (cs_main.getInstance.getChatMgr.IsChatWndOpen == false)
			{
				setChatBtnShine (true);
			}
			else 
			{
				setChatBtnShine (false);
			}
		}
	}


	public void setChatBtnShine(bool	shine)
	{
		_btn_chatRoom.transform.Find ("BackgroundShine").gameObject.SetActive(shine);
	}

	/// <summary>
	/// Requires the year theme, since only then are the array entries assigned; a null entry would
	/// throw.
	/// </summary>
	private void IconShadowShow(bool isShow)
	{
		for (int i = 0; i < _icon_shadows.Length; i++) 
		{
			_icon_shadows [i].SetActive(isShow);
		}
	}

	// 處理 遊戲列表顯示
	private void setGameHouseShow(bool show)
	{
		// Despite the name, true hides the drag panel and every page, and false shows them.
		// Showing first sends a CONVERTCLUB notification.
		if(show == true)
		{
			CommonSubject.Instance.SubjectNotify(DefCommonEvt.CONVERTCLUB,null);
		}
		// The drag panel is looked up again on every call instead of being cached.
		GameObject drag_obj = bindGameObject("panel_drag");
		drag_obj.SetActive(!show);
		for (int i = 0; i < _page_data.Count; i++) 
		{
			_page_data [i].SetActive (!show);
		}
	}

	// 處理 VIP房 按鈕顯示
	private void setVipLobbyShow(bool show)
	{
		// The VIP button and the club and tournament buttons are mutually exclusive.
		_btn_vip.SetActive (show);
		_btn_club.SetActive(!show);
		_btn_tournament.SetActive(!show);
	}

	/// <summary>
	/// Only delegates to the base implementation.
	/// </summary>
	protected override void setGameBtnVisible(int index)
	{
		base.setGameBtnVisible(index);
	}

	private void setClubNotifyNum(int num)
	{
		// Any nonzero count, including a negative one, shows the badge with that number; zero
		// hides it.
		if (num != 0)
		{
			_obj_club_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num.ToString();
			_obj_club_notify.SetActive(true);
		}
		else
		{
			_obj_club_notify.SetActive(false);
		}
	}

	private void setGiftNotifyNum(string num)
	{
		if (num.Equals("0") == false)
		{
			_obj_gift_notify.transform.Find("Label_notify").GetComponent<UILabel>().text 
			= num;
			_obj_gift_notify.SetActive(true);
		}
		else
		{
			_obj_gift_notify.SetActive(false);
		}
	}

	private void setFriendRequestNotifyNum(string num)
	{
		if (num.Equals("0") == false)
		{
			_obj_friend_request_notify.transform.Find("Label_notify").GetComponent<UILabel>().text 
			= num;
			_obj_friend_request_notify.SetActive(true);
		}
		else
		{
			_obj_friend_request_notify.SetActive(false);
		}
	}

	/// <summary>
	/// A null manager leaves the hint unchanged, and a rank already opened hides it. A claimable
	/// award shows a word label, and a rank from 1 to RANK_CAN_SHOW shows that rank. A rank of 0 or
	/// one past the limit hides the hint.
	/// </summary>
	private void CheckShowRankHint()
	{
		cs_rank_manager cs_rm = cs_main.getInstance.getCsRM;
		if (cs_rm == null)
			return;

		if (cs_rm.HasBeenOpenRank)
		{
			setHintShow(false);
			return;
		}

		int rank		=	cs_rm.RankThisWeek;
		bool canAward	=	cs_rm.CanAward;

		if (canAward)
		{
			showRankHintText(GMethod.getLocalizeString(DefLocalizeStringID.RANK_GET_REWARD), false);
		}
		else if (rank > 0 && rank <= DefRank.RANK_CAN_SHOW)
		{
			string strRank = cs_rank_def.GetRankStr(rank);
			showRankHintText(strRank, true);
		}
		else
			setHintShow(false);
	}

	/// <summary>
	/// Only the chosen label is set active; the other label keeps whatever state it already had.
	/// </summary>
	private void showRankHintText(string strRank, bool isNum)
	{
		if (isNum)
		{
			_obj_rank_info.transform.Find("Label_notify_num").GetComponent<UILabel>().text = strRank;
			_obj_rank_info.transform.Find("Label_notify_num").gameObject.SetActive(true);
		}
		else
		{
			_obj_rank_info.transform.Find("Label_notify_word").GetComponent<UILabel>().text = strRank;
			_obj_rank_info.transform.Find("Label_notify_word").gameObject.SetActive(true);
		}

		setHintShow(true);
	}

	private void setHintShow(bool bShow)
	{
		_obj_rank_info.SetActive(bShow);
	}
	
	/// <summary>
	/// Walks a schedule of alternating on and off spans. Start at updateTime with eventActive, and
	/// flip the state at each leftTime boundary that has already passed. The times are compared
	/// with UtcNow, so updateTime is taken as UTC. The check repeats every 10 seconds until the
	/// last span ends.
	/// </summary>
	public void showActivityBtn()
	{
		if(_activity_object == null) 
		{	
			return; 
		}
		if(_activity_object.getBtn == null)
		{
			return ;
		}
		
		if(cs_player_self_data.getInstance.count <=0)
		{
			_activity_object.getBtn.SetActive(false);
			return;
		}
		// Example: leftTime 60, 30, 60 with count 3 and eventActive true. At T+70 the walk flips
		// once, shows the button as off and rechecks later. At T+200 it passes the last boundary,
		// flips to off and stops rechecking.
		DateTime time = cs_player_self_data.getInstance.updateTime.AddSeconds(cs_player_self_data.getInstance.leftTime[0]);
		bool firstActive = cs_player_self_data.getInstance.eventActive;
		int n=1;
		while(time < DateTime.UtcNow)
		{
			if(n >= cs_player_self_data.getInstance.count)
			{
				firstActive = !firstActive;
				_activity_object.getBtn.SetActive(firstActive);
				return;
			}
			firstActive = !firstActive;
			time = time.AddSeconds(cs_player_self_data.getInstance.leftTime[n]);
			n++;
		}
		_activity_object.getBtn.SetActive(firstActive);
		// A zero-length tween with a 10-second delay acts as a timer that calls this method again.
		HOTween.To(this, 0, new TweenParms().Prop("checkInt", 0).Delay(10f).OnComplete (showActivityBtn));
	}
	/// <summary>
	/// Requires _activity_object to be set; calling it without a timed activity throws.
	/// </summary>
	public void hideActivityBtn()
	{
		_activity_object.getBtn.SetActive(false);
	}
	/// <summary>
	/// Starts from scale 0 and grows to full size in 0.3 s; the open flag turns true only when the
	/// tween completes.
	/// </summary>
	private void ActivityBtnShowEffect()
	{
		_menuBG.SetActive(true);
		_menuBG.transform.localScale = new Vector3(0,0,1);
		HOTween.To(_menuBG.transform, 0.3f, new TweenParms().  
		           Prop("localScale", new Vector3(1,1,1)). 
		           OnComplete(CompleteOpen));

	}
	/// <summary>
	/// Shrinks over 0.2 s; completion clears the flag and deactivates the background.
	/// </summary>
	private void ActivityBtnHideEffect()
	{
		HOTween.To(_menuBG.transform, 0.2f, new TweenParms().  
		           Prop("localScale", new Vector3(0,0,1)).  
		           OnComplete(CompleteClose));
	}
	private void CompleteOpen()
	{
		_activity_object_menu_open = true;
	}
	private void CompleteClose()
	{
		_activity_object_menu_open = false;
		_menuBG.SetActive(false);
	}

    /// <summary>
    /// Activity 4 gets an icon only while DefGatherinformation.ISOPEN is true. Every other ID
    /// always gets one, named with its ID so that click handling and reMoveActBtn can find it.
    /// </summary>
    private void setActivityList(int actID, int order, string textureID)
    {
		if(actID == 4)
		{
			if(DefGatherinformation.ISOPEN)
			{
		    	cs_activity_object obj = new cs_activity_object(_menuBG, true);
		    	obj.setName(actID.ToString());
		    	obj.setIcon(textureID);
		    	obj.setOrder(order);
				Act_obj.Add(obj);
			}
			return;
		}

        cs_activity_object obj1 = new cs_activity_object(_menuBG, true);
        obj1.setName(actID.ToString());
        obj1.setIcon(textureID);
        obj1.setOrder(order);
        Act_obj.Add(obj1);

    }
    /// <summary>
    /// IDs whose XML state is 0 are ignored. Bank activities also close their open windows before
    /// icons named act_&lt;id&gt; are destroyed and removed. Without activity time and with no
    /// icons left, the whole menu is hidden; otherwise the strip is laid out again.
    /// </summary>
    public void reMoveActBtn(int _act_id)
    {
		if(cs_xml_data.getInstance.getActBtnData(_act_id).getState == 0)
		{
			return;
		}

		switch(_act_id)
		{
		case DefBillboard.ACTIVITY_DAILY_BANK:
		{
			cs_lobby_main.getInstance.getNguiDailyBank.close();
			break;
		}
		case DefBillboard.LEVEL_BANK:
		{
			cs_lobby_main.getInstance.getNguiLevelBank.close();
			break;
		}
		}

        for (int i = 0; i < Act_obj.Count; i++)
        {
            string name = Act_obj[i].getObj.name;
			if(name.Equals("act_"+_act_id))
			{
				Act_obj[i].destory();
				Act_obj.RemoveAt(i);
			}
        }
		if(cs_main.getInstance.getCsActivityManager.isActivityTime()== false && Act_obj.Count == 0)
		{
			_activity_object_menu.getObj.SetActive(false);
			return;
		}
		_menuBG.GetComponent<UISlicedSprite>().width = Act_obj.Count * 125;
		for(int i=0;i<Act_obj.Count;i++)
		{
			int xStart = 1;
			int y = 5;
			Act_obj [i].getObj.transform.localPosition = new Vector3(xStart + 65 + i * 120, y, 0);
		}
    }

	/// <summary>
	/// Before the OpenRoom notification carries the game type, a CONVERTCLUB notification is sent
	/// and this panel is hidden.
	/// </summary>
	private void ChangeSelevtTable2(int gameType)
	{
		CommonSubject.Instance.SubjectNotify(DefCommonEvt.CONVERTCLUB,null);
		_panelGameObj.SetActive(false);
		ArrayList argList = new ArrayList();
		argList.Add (gameType);
		LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OpenRoom,argList);

	}

	/// <summary>
	/// True means BackLastHouse should restore the last house. The IsGoTo methods set it to false
	/// when they navigate elsewhere, and only IsGoToSelectTable2 resets it to true, so that method
	/// has to run first.
	/// </summary>
	bool backlasthouse = true;
	/// <summary>
	/// A last game of Spanish or showhand reopens that table selection with its bet ID. A last VIP
	/// select table reopens the slot lobby and shows the second menu. Either way, BackLastHouse is
	/// suppressed.
	/// </summary>
	public void IsGoToSelectTable2()
	{
		backlasthouse = true;
		int lastGameTypeID = cs_player_self_data.getInstance.lastGameTypeID;
		if(lastGameTypeID == DefGameType.SELECT_SPANISH || lastGameTypeID == DefGameType.SELECT_SHOWHAND)
		{
			int gameType = 0;
			if(lastGameTypeID == DefGameType.SELECT_SPANISH)
			{
				gameType = DefBetID.SPANISH_ID;
			}
			if(lastGameTypeID == DefGameType.SELECT_SHOWHAND)
			{
				gameType = DefBetID.SHOWHCARD_ID;
			}
			ChangeSelevtTable2(gameType);
			backlasthouse = false;
		}
		else if(lastGameTypeID == DefGameType.VIP_SELECTTABLE)
		{
				LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OPENSLOTLOBBY, null);

			CommonSubject.Instance.SubjectNotify(DefCommonEvt.SHOW_MENU2, null);
			backlasthouse = false;
		}
	}

	/// <summary>
	/// A last slot or VIP machine game, with a slot ID other than -1 that the XML marks as VIP,
	/// brings the player back to the VIP lobby.
	/// </summary>
	public void IsGoToSelectVipTable()
	{
		int lastGameTypeID = cs_player_self_data.getInstance.lastGameTypeID;
		if(lastGameTypeID == DefGameType.SLOTTABLE || lastGameTypeID == DefGameType.VIP_MACHINE)
		{
			int gameType = cs_player_self_data.getInstance.lastGameSlotID;
			if(gameType != -1)
			{
				bool isVipSlot = (cs_xml_data.getInstance.isVipSlot(gameType) > 0)? true:false;
				if( isVipSlot == true)
				{
					setVipLobbyShow (true);
					backlasthouse = false;
					LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OPEN_VIPLOBBY, null);
				}
			}
		}
	}

	/// <summary>
	/// Turns on the sibling bingo panel directly, then sends OPEN_BINGOLOBBY with the game type;
	/// the bridge's handler for that event hides this panel.
	/// </summary>
	public void ShowBingoLobby(int gameType)
	{
		CommonSubject.Instance.SubjectNotify(DefCommonEvt.CONVERTCLUB,null);
		_panelGameObj.transform.parent.Find("panel_bingo_lobby(Clone)").gameObject.SetActive(true);
		ArrayList argList = new ArrayList();
		argList.Add (gameType);
		LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OPEN_BINGOLOBBY,argList);
	}
	/// <summary>
	/// A bingo table as the last game returns to the bingo lobby and suppresses BackLastHouse.
	/// </summary>
	public void IsGoToBingoLobby()
	{
		int lastGameTypeID = cs_player_self_data.getInstance.lastGameTypeID;
		if(lastGameTypeID == DefGameType.BINGO_TABLE)
		{
			int gameType = DefBetID.BINGO_ID;
			backlasthouse = false;
			ShowBingoLobby(gameType);
		}
	}

	/// <summary>
	/// Uses the flag once: it is cleared before the tournament data request and menu, so only the
	/// first call after it is set returns true.
	/// </summary>
	public bool IsGoTournamentLobby()
	{
		if (cs_player_self_data.getInstance.isTournamentStarGo == false) 
		{
			return false;
		}

		cs_player_self_data.getInstance.isTournamentStarGo =false;
		cs_net_sender.getInstance.sendClientAction (DefFncCtrl.SERVER_FNC_TORUNAMENTINFO_GETDATA, 0, 0);
		cs_lobby_main.getInstance.showTournamentMenu();
		return true;
	}


	/// <summary>
	/// The if statement governs the whole switch. last_house 0 opens the main slot lobby and
	/// converts the gather-information view; 1, 2 and 3 open the slot, circle-slots and VIP
	/// lobbies; any other value does nothing.
	/// </summary>
	public void BackLastHouse()
	{
		int lastGameTypeID = cs_player_self_data.getInstance.lastGameTypeID;
		if(backlasthouse == true)

		switch(cs_ngui_top_bar.last_house)
		{
		case 0:
			{
				LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OPENSLOTLOBBY, null);
				CommonSubject.Instance.SubjectNotify(DefCommonEvt.CONVERTGATHERINFORMATION,null);
				break;
			}
		case 1:
			{
				LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OpenSlotLobby, null);
				break;
			}
		case 2:
			{
				LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OpenCircleSlotsLobby, null);
				break;
			}
		case 3:
			{
				LobbyTableSubject.Instance.SubjectNotify(DefLobbyEvt.OPEN_VIPLOBBY, null);
				break;
			}
		}
	}
}
