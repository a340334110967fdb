/*
 * Runs the scene for a nine-square slots table that shows up to five seats: the local player's
 * board, plus four smaller boards for other seated players unless this is a tournament-lobby game.
 * Awake builds the NGUI panels and instantiates one board prefab per seat, storing each board's
 * cs_nineSquare_manager in an array indexed by seat ID. Start picks an opening bet and restores
 * reconnect state, while Update and FixedUpdate step the gamble, news and chat panels frame by
 * frame. Spin, stop and bet actions for the local seat go to the server through the slots net
 * sender, and setSpinInfo and the other cs_proc_base overrides apply results to the matching
 * seat's board. When cs_main has no instance, Awake builds a single board, and onSpin spins it
 * locally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_nineSquare_main : cs_proc_base
{
    /// <summary>
    /// True only when cs_main existed during Awake. Start, OnDestroy, Update and FixedUpdate return
    /// at once when it is false, and onSpin uses it to choose between sending to the server and
    /// spinning the local board.
    /// </summary>
    private bool _ifConnect;

    private cs_slots_machine_config _machineConfig;
    private cs_player_self_data _playerSelfData;
    /// <summary>
    /// Filled once in Awake for the table's game ID and the slot ID chosen there. getBetsData reads
    /// it, and isBetUsable treats a bet value missing from it as unusable.
    /// </summary>
    private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas; //通過押分取得押分狀態

    /// <summary>
    /// Public selector for the gamble panel: 0 creates cs_ngui_gamble and 1 creates
    /// cs_ngui_5Poker_gamble. Update and FixedUpdate drive only the panel that matches; any other
    /// value creates neither.
    /// </summary>
    public int _gambleType;

    /// <summary>
    /// While this is set and the view is not in full mode, Update starts testOther. testOther
    /// clears the flag on entry and sets it again when it ends. It is false by default.
    /// </summary>
    private bool testOtherFlag;
    /// <summary>
    /// Toggled by changeSize. True means the own board is enlarged and the other seats' area is
    /// moved off screen at y -1000.
    /// </summary>
    private bool _full;
    /// <summary>
    /// Set in Awake. Many branches test "!_isTournament || !GameConfig.TOURNAMENT_LOBBY", so other
    /// seats and their menu exist unless both this flag and the lobby setting are true.
    /// </summary>
    private bool _isTournament;
    /// <summary>
    /// Display containers. Entry 0 holds the own board and entries 1–4 hold the other seats in
    /// display order. In connected mode Awake stops unless there are exactly five.
    /// </summary>
    public GameObject[] _nineSquare_game;
    /// <summary>
    /// Indexed by seat ID 0–4, not by display container, so the own board is at
    /// _playerSelfData.SeatID and not necessarily at 0.
    /// </summary>
    private cs_nineSquare_manager[] _cs_nineSquare_manager;
    /// <summary>
    /// Index into _machineConfig.bet_buffer. The displayed bet is bet_buffer[index], and the
    /// displayed total is that bet times _current_line_num.
    /// </summary>
    private int _current_bet_index;

    private cs_ngui_nineSquare_menu _cs_ngui_nineSquare_menu;
    private cs_ngui_nineSquare_other_menu _cs_ngui_nineSquare_other_menu;
    private cs_ngui_nineSquare_feverGet _cs_ngui_nineSquare_feverGet;
    private cs_ngui_top_bar _cs_ngui_top_bar;
    private cs_ngui_player_info _cs_ngui_player_info;
    private cs_ngui_rename _cs_ngui_rename;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;
    private cs_ngui_activity_luckybox _cs_ngui_activity_luckybox;
    private cs_ngui_gamble _cs_ngui_gamble;
    private cs_ngui_5Poker_gamble _cs_ngui_vpkGamble;
    private cs_ngui_paytable _cs_ngui_paytable;
    private cs_ngui_news _cs_ngui_news;
    private cs_ngui_hint _cs_ngui_hint;
    private cs_ngui_activity _cs_ngui_activity;
    private cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;
    private cs_ngui_club _cs_ngui_club;
    private cs_ngui_chat _cs_ngui_chat;

    private GameObject _main;
    private GameObject _other_game;

    /// <summary>
    /// 0 means no auto-spin skip timer is pending. Otherwise it holds the skip type that
    /// callbackAutoSpinSkipMsg will check when its wait ends.
    /// </summary>
    private int _autoSpinSkipID;

    /// <summary>
    /// Line count sent with every spin and used for the total. It starts at 8, and setSpinInfo
    /// overwrites it with the server's play_line for the own seat.
    /// </summary>
    private int _current_line_num = 8;
    /// <summary>
    /// Coin count sent with every spin. Nothing in this class changes it.
    /// </summary>
    private int _current_coin_num = 1;

    /// <summary>
    /// The value set here is replaced in Awake by the slot ID looked up from the table's bet ID.
    /// </summary>
    public int _gameSlotsID = (int)DefGame.SLOTS_NINESQUARE;		//真正slots決勝負的機台

    /// <summary>
    /// Assigned at the very end of Awake and cleared in OnDestroy.
    /// </summary>
    static private cs_nineSquare_main _instance = null;

    public int Current_bet_index
    {
        get { return _current_bet_index; }
    }

    public cs_ngui_nineSquare_menu getNguiNineSquareMenu
    {
        get { return _cs_ngui_nineSquare_menu; }
    }

    public cs_ngui_nineSquare_other_menu getNguiNineSquareOtherMenu
    {
        get { return _cs_ngui_nineSquare_other_menu; }
    }

    public cs_ngui_nineSquare_feverGet getNguiNineSquareFeverGet
    {
        get { return _cs_ngui_nineSquare_feverGet; }
    }

    public cs_ngui_top_bar getNguiTopBar
    {
        get { return _cs_ngui_top_bar; }
    }

    public cs_ngui_player_info getNguiPlayerInfo
    {
        get { return _cs_ngui_player_info; }
    }

    public cs_ngui_rename getNguiRename
    {
        get { return _cs_ngui_rename; }
    }

    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }

    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound
    {
        get { return _cs_ngui_activity_money_rebound; }
    }

    public cs_ngui_activity_luckybox getNguiActivityLuckyBox
    {
        get { return _cs_ngui_activity_luckybox; }
    }

    public cs_ngui_gamble getNguiGambel
    {
        get { return _cs_ngui_gamble; }
    }
    
    public cs_ngui_5Poker_gamble getNguiVpkGambel
    {
        get { return _cs_ngui_vpkGamble; }
    }

    public cs_ngui_paytable getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }

    public cs_ngui_news getNguiNews
    {
        get { return _cs_ngui_news; }
    }    
    
    public cs_ngui_hint getNguiHint
    {
        get { return _cs_ngui_hint; }
    }

    public cs_ngui_activity getNguiActivity
    {
        get { return _cs_ngui_activity; }
    }

    public cs_ngui_tournament_inGame getNguiTournamentInGame
    {
        get { return _cs_ngui_tournament_inGame; }
    }

    public cs_ngui_club getNguiClub
    {
        get { return _cs_ngui_club; }
    }

    public cs_ngui_chat getNguiChat
    {
        get { return _cs_ngui_chat; }
    }

    /// <summary>
    /// In debug builds, logs an error when read before Awake finishes or after OnDestroy, but it
    /// still returns the null.
    /// </summary>
    static public cs_nineSquare_main getInstance
    {
        get
        {
            if (_instance == null && GameConfig.DEBUG)
            {
                Debug.LogError("nineSquare_main instance == null");
            }
            return _instance;
        }
    }

    void Awake() //初始化
    {
        // Whether the scene runs connected depends only on whether cs_main exists.
        if (cs_main.getInstance != null)
        {
            _ifConnect = true;
        }

        _playerSelfData = cs_player_self_data.getInstance;
        _machineConfig = cs_main.getInstance.getCsNSc.getMachineConfig;
        // The table's bet ID selects the slot ID. That slot ID then decides the bet-setting table,
        // the board prefab, the Sherlock-specific branches and the paytable.
        int bet_id = (int)_playerSelfData.table_Info.getBetID();
        _gameSlotsID = cs_xml_data.getInstance.getSlotID(bet_id);

        //取得押分設定值
        int game_id = _playerSelfData.table_Info.game_id;
        _betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(game_id, _gameSlotsID);


        // Tournament mode needs both the machine config flag equal to TOURNAMENT_ACT_OPEN and the
        // XML data reporting tournaments open.
        int con = _machineConfig.isTournament;
        if (con == DefTournament.TOURNAMENT_ACT_OPEN && cs_xml_data.getInstance.isTournamentOpen())
        {
             _isTournament = true;
        }

        _main = GameObject.Find("nineSquare_main_game");
        _other_game = GameObject.Find("nineSquare_other_game");

        if (_ifConnect)
        {
            _cs_ngui_nineSquare_menu = new cs_ngui_nineSquare_menu();
            _cs_ngui_nineSquare_menu.create(DefNguiNameID.NINESQUARE_MENU, true);

            // The other-seat menu is created only outside a tournament-lobby game. Every later use
            // of _cs_ngui_nineSquare_other_menu sits behind this same condition.
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _cs_ngui_nineSquare_other_menu = new cs_ngui_nineSquare_other_menu();
                _cs_ngui_nineSquare_other_menu.create(DefNguiNameID.NINESQUARE_OTHER_MENU, true);
            }

            _cs_ngui_nineSquare_feverGet = new cs_ngui_nineSquare_feverGet();
            _cs_ngui_nineSquare_feverGet.create(DefNguiNameID.NINESQUARE_FEVERGET, true);

            _cs_ngui_news = new cs_ngui_news("fruit_main");
            _cs_ngui_news.create(DefNguiNameID.NEWS, true);
            _cs_ngui_news.setPosition(0, 470);

            _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
            _cs_ngui_hint.create(DefNguiNameID.HINT, true);

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                int Tournamenttype = _machineConfig.tournamentType;
                _cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame(Tournamenttype, _playerSelfData.table_Info.game_id);
                _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);

                // For the Sherlock variant, the tournament panel is shifted 8 units along x.
                if (_gameSlotsID == (int)DefGame.SLOTS_NINESQUARE_SHERLOCK)
                {
                    _cs_ngui_tournament_inGame.panelGameObj.transform.localPosition = new Vector3(8.0f, 0.0f, 0.0f);
                }
            }

            // The main mask goes under main_object and copies the prefab's own local position and
            // scale, because reparenting does not carry them over.
            GameObject main_object = _main.transform.Find("main_object").gameObject;
            string mask_name = "_prefab/sm2/inGame/main_nineSquare_mask";
            GameObject mask_script = ResourcesBundleLoader.Load(mask_name) as GameObject;

            GameObject mask = Instantiate(mask_script) as GameObject;
            mask.transform.parent = main_object.transform;
            mask.transform.localPosition = mask_script.transform.localPosition;
            mask.transform.localScale = mask_script.transform.localScale;

            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                string mask_other_name = "_prefab/sm2/inGame/other_nineSquare_mask";
                GameObject mask_other_script = ResourcesBundleLoader.Load(mask_other_name) as GameObject;

                GameObject mask_other = Instantiate(mask_other_script) as GameObject;
                mask_other.transform.parent = _other_game.transform;
                mask_other.transform.localPosition = mask_other_script.transform.localPosition;
                mask_other.transform.localScale = mask_other_script.transform.localScale;


                // Starting at index 1 leaves the own board's container untouched. Containers 1–4
                // are moved to x 555 and scaled to 0.165, keeping their y and z.
                for (int index = 1; index < _nineSquare_game.Length; index++)
                {
                    Vector3 vec = _nineSquare_game[index].transform.localPosition;
                    _nineSquare_game[index].transform.localPosition = new Vector3(555f, vec.y, vec.z);
                    _nineSquare_game[index].transform.localScale = new Vector3(0.165f, 0.165f, 0.165f);
                }
            }

            // Returning here skips board creation, the remaining panels and the assignment of
            // _instance at the end of Awake.
            if (_nineSquare_game.Length != 5)
            {
                Debug.LogError("座位與物件數量不符合");
                return;
            }

            GameObject slots_script = null;

            string nineSquare_name = "_prefab/sm2/inGame/panel_nineSquare_kind";
            // Four variants share the mahjong-style board prefab. Every other slot ID keeps the
            // default nine-square prefab path.
            switch (_gameSlotsID)
            {
                case DefGame.SLOTS_NINESQUARE_MAHJONG:
                case DefGame.SLOTS_NINESQUARE_SIYOUJI:
                case DefGame.SLOTS_NINESQUARE_PILI:
                case DefGame.SLOTS_NINESQUARE_LOYKRATHONG:
                    nineSquare_name = "_prefab/sm2/inGame/panel_ns_mahjong_kind";
                    break;
            }
            // The Sherlock board is not loaded from a resource path. It is taken from the asset
            // bundle manager's buffer and renamed before being cloned.
            if (_gameSlotsID == (int)DefGame.SLOTS_NINESQUARE_SHERLOCK)
            {
                cs_g_assetbundle_manager _am = cs_main.getInstance.getCsAM;
                if (_am != null)
                {
                    slots_script = (GameObject)_am.data_buffer.getBonusGame;
                    slots_script.name = "panel_sherlock_kind";
                }
            }
            else
            {
                slots_script = (GameObject)ResourcesBundleLoader.Load(nineSquare_name);
            }
            // Counts display containers for other seats. It starts at 1 and advances only when
            // another seat is placed, so other seats fill containers 1–4 in seat order. For
            // example, with own SeatID 2, seats 0, 1, 3 and 4 go to containers 1, 2, 3 and 4, and
            // bindFromSeatID receives 0, 1, 2 and 3.
            int other_num = 1;
            _cs_nineSquare_manager = new cs_nineSquare_manager[5];

            for (int index = 0; index < 5; index++)
            {
                GameObject slots = Instantiate(slots_script) as GameObject;

                // The own seat always goes into container 0, whatever its seat number.
                if (index == _playerSelfData.SeatID)
                {
                    slots.transform.parent = _nineSquare_game[0].transform;
                    if (GameConfig.DEBUG) { Debug.Log("Seat id/Mang id : " + index + "/" + 0); }

                    slots.transform.localScale = slots_script.transform.localScale;
                    slots.transform.localPosition = slots_script.transform.localPosition;
                    
                }
                else if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
                {
                    slots.transform.parent = _nineSquare_game[other_num].transform;
                    if (GameConfig.DEBUG) {Debug.Log("Seat id/Mang id : " + index + "/" + other_num); }

                    _cs_ngui_nineSquare_other_menu.bindFromSeatID(index, other_num - 1);
                    other_num++;

                    slots.transform.localScale = slots_script.transform.localScale;
                    slots.transform.localPosition = slots_script.transform.localPosition;
                }
                else
                {
                    slots.transform.localScale = Vector3.zero;
                    slots.transform.localPosition = slots_script.transform.localPosition;
                }

                // Each manager is stored at its seat index and told its seat ID. initDisplayInfo
                // later sets that ID to -1, and setSpinInfo sets it back.
                _cs_nineSquare_manager[index] = slots.GetComponent<cs_nineSquare_manager>();
                _cs_nineSquare_manager[index].seatID = index;
            }

            _cs_ngui_top_bar = new cs_ngui_top_bar(true);
            _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);

            _cs_ngui_player_info = new cs_ngui_player_info();
            _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

            _cs_ngui_rename = new cs_ngui_rename();
            _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

            _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
            _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

            // The two activity panels are created only when their activity button is OPEN.
            // Otherwise the fields stay null, and every later use of them checks for null first.
            if (cs_xml_data.getInstance.getActBtnData((int)ACTBTN_TYPE.MONEY_REBOUND).getState == (int)DefActBtnState.OPEN)
            {
                _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
                _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);
            }
            
            if (cs_xml_data.getInstance.getActBtnData((int)ACTBTN_TYPE.LUCKY_BOX).getState == (int)DefActBtnState.OPEN)
            {
                _cs_ngui_activity_luckybox = new cs_ngui_activity_luckybox();
                _cs_ngui_activity_luckybox.create(DefNguiNameID.ACTIVITY_LUCKYBOX, true);

                //在NGUI被建立完成前先把核心送出
                cs_net_sender.getInstance.sendClientAction((uint)DefActBtnType.LUCKYBAR_BROADCAST, 0, 0);
            }

            // Only the gamble panel matching _gambleType is created, so the other field stays
            // null.
            if(_gambleType == 0)
            {
                _cs_ngui_gamble = new cs_ngui_gamble();
                _cs_ngui_gamble.create(DefNguiNameID.GAMBLE, true);
            }
            else if(_gambleType == 1)
            {
                _cs_ngui_vpkGamble = new cs_ngui_5Poker_gamble();
                _cs_ngui_vpkGamble.create(DefNguiNameID.FIVEPOKERGAMBLE, true);
            }

            if (cs_main.getInstance.getCsActivityManager.isActivityTime())
            {
                _cs_ngui_activity = new cs_ngui_activity(cs_main.getInstance.getCsActivityManager, false);
                _cs_ngui_activity.create(DefNguiNameID.ACTIVITY, true);
            }

            _cs_ngui_club = new cs_ngui_club();
            _cs_ngui_club.create(DefNguiNameID.CLUB, true);

            _cs_ngui_chat = new cs_ngui_chat(true);
            _cs_ngui_chat.create(DefNguiNameID.CHAT, true);

            // loadPatchData uses the main menu, the other-seat menu and the managers created
            // above, so it must run after them. It is also where the paytable is created.
            loadPatchData();
            cs_main.getInstance.getPM.objProcNow = this;
        }
        else
        {
            // Offline path: only the default prefab is loaded, and a single board is placed in
            // container 0.
            string nineSquare_name = "_prefab/sm2/inGame/panel_nineSquare_kind";
            GameObject slots_script = (GameObject)ResourcesBundleLoader.Load(nineSquare_name);

            GameObject slots = Instantiate(slots_script) as GameObject;
            slots.transform.parent = _nineSquare_game[0].transform;
            slots.transform.localScale = slots_script.transform.localScale;
            slots.transform.localPosition = slots_script.transform.localPosition;

            // All five entries point at the same component, so any seat index reaches the one
            // offline board.
            _cs_nineSquare_manager = new cs_nineSquare_manager[5];

            for (int index = 0; index < 5; index++)
            {
                _cs_nineSquare_manager[index] = slots.GetComponent<cs_nineSquare_manager>();
            }

            // loadPrefabData initialises the plate through entry 0, which is the shared offline
            // board.
            loadPrefabData();
        }
        // Set last, so getInstance returns null while Awake is still building.
        _instance = gameObject.GetComponent<cs_nineSquare_main>();
    }

    void Start()
    {
        if (!_ifConnect)
            return;

        _playerSelfData.canGetDayReward = false;

        cs_main _main = cs_main.getInstance;
        _main.getCsHm.start(true);
        _main.getCsAudioM.playBGMusic((int)DefBGMusic.IN_GAME_3);
        _main.getCsAudioM.closeBGMusicVol();

        // The suggested bet is the default. An item card with a bet limit can replace it below.
        _current_bet_index = getSuggestBet();

        // The card's xmlID is 1-based, so the item-card data is read at xmlID - 1.
        if (cs_player_self_data.getInstance.itemCardID != 0)	//全轉卷
        {
            List<cs_item_card_data> temp = cs_main.getInstance.itemCardListData;
            int cardXmlID = 0;
            int itemCardBet = 0;
            for (int i = 0; i < temp.Count; i++)
            {
                if (temp[i].ID == cs_player_self_data.getInstance.itemCardID)
                {
                    cardXmlID = temp[i].xmlID;
                }
            }
            itemCardBet = cs_xml_data.getInstance.getItemCardData(cardXmlID - 1).bet_max;	//轉卷連bet上限
            // When the card has a nonzero bet_max, the bet index moves to the last bet_buffer
            // entry equal to it. For example, with bet_buffer {10, 50, 100} and bet_max 50 the
            // index becomes 1. If no entry matches, the suggested index stays.
            if (itemCardBet != 0)	//如果有bet上限則執行
            {
                for (int i = 0; i < _machineConfig.bet_buffer.Length; i++)
                {
                    if (_machineConfig.bet_buffer[i] == itemCardBet)	//找到符合轉卷押分為bet字尾值
                    {
                        _current_bet_index = i;
                    }
                }
            }
        }
        // For example, a bet of 100 with 8 lines shows a total of 800.
        _cs_ngui_nineSquare_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        _cs_ngui_nineSquare_menu.setLineNum(_current_line_num);
        _cs_ngui_nineSquare_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);

        // Auto spin always starts off on entering the table. tryBackToReConnectData may turn it
        // back on a frame later.
        _main.getCsNSc.isAutoSpin = false;
        _main.getCsNSc.AutoSpinSwitch = false;
        _cs_ngui_nineSquare_menu.initAutoSpinCount(false);

        // FastSpinOn waits until the end of the frame before switching fast spin on in the menu.
        StartCoroutine(FastSpinOn());
        cs_net_sender_slots.getInstance.sendAction((int)ActionType.UPDATE_TRIGGER_SYMBOL_COUNT, 0, 0);

		// For each seat, the seat's net ID decides what is sent. The own seat sends INIT_LEVEL
		// (the trailing 0 marks the own player) and INIT_MONEY. Other occupied seats, with a
		// nonzero net ID, send INIT_MEMBER with the seat mapped back from the net ID, skipped when
		// that lookup returns -1.
		for (int index = 0; index < 5; index++) 
		{
			uint net_id = _main.getCsNSc.getNetIdFromSeatId[index];

			if (net_id == _playerSelfData.net_id)
			{
				ArrayList arr = new ArrayList();
				arr.Add(_playerSelfData.net_id);
				arr.Add(_playerSelfData.full_show_info.main_level);
				arr.Add(0);	//認定主角 0
				PlayInfoSubject.Instance.SubjectNotify((int)PlayInfoFun.INIT_LEVEL, arr);

				ArrayList arr2 = new ArrayList();
				arr2.Add(_playerSelfData.net_id);
				arr2.Add(_playerSelfData.full_show_info.money);
				PlayInfoSubject.Instance.SubjectNotify((int)PlayInfoFun.INIT_MONEY, arr2);
			} 
			else if (net_id != 0)
			{
				int seat_id = _main.getCsNSc.getSeatIdFromNetId(net_id);

				if (seat_id != -1)
				{
					ArrayList arr3 = new ArrayList();
					arr3.Add(net_id);
					arr3.Add(seat_id);
					InGameTableSubject.Instance.SubjectNotify((int)InGameTableFun.INIT_MEMBER, arr3);
				}
			}
		}
        // Saved state is restored only when the last game was the plain or the Sherlock
        // nine-square kind at the same bet ID. Otherwise the saved data is disabled.
        cs_reconnect_data rc = cs_main.getInstance.getReConnectData;
        if (rc != null && rc.isEnableReConnect)
        {
            if(rc.lastGameID == (int)GAME_KIND_ID.SLOTS_NINESQUARE && rc.lastBetID == (long)_playerSelfData.table_Info.getBetID())
            {
                StartCoroutine(tryBackToReConnectData(rc));
            }
            else if(rc.lastGameID == (int)GAME_KIND_ID.SLOTS_NINESQUARE_SHERLOCK && rc.lastBetID == (long)_playerSelfData.table_Info.getBetID())
            {
                StartCoroutine(tryBackToReConnectData(rc));
            }
            else
            {
                rc.DisableReConnect();
            }
        }
    }

    void OnDestroy()
    {
        if (!_ifConnect)
            return;

        // The seat is released first, and then every panel built in Awake and loadPatchData is
        // destroyed. Optional panels are null-checked.
        cs_main.getInstance.getCsNSc.selfStandUp();

        _cs_ngui_nineSquare_feverGet.destroy();
        _cs_ngui_nineSquare_menu.destroy();

        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            _cs_ngui_nineSquare_other_menu.destroy();
        }

        _cs_ngui_top_bar.destroy();
        _cs_ngui_player_info.destroy();

        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();

        if (_cs_ngui_gamble != null)
        {
            _cs_ngui_gamble.destroy();
        }        
        
        if (_cs_ngui_vpkGamble != null)
        {
            _cs_ngui_vpkGamble.destroy();
        }

        _cs_ngui_paytable.destroy();

        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }

        _cs_ngui_news.destroy();
        
        _cs_ngui_hint.destroy();

        if (_cs_ngui_activity != null)
        {
            _cs_ngui_activity.destroy();
        }
        
        _cs_ngui_club.destroy();

        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.destroy();
        }
        
        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.destroy();
        }

        _cs_ngui_chat.destroy();

        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");

        // Pauses and then kills all HOTween tweens globally, not only those of this scene.
        HOTween.Pause();
        HOTween.Kill();
        _instance = null;

        if (GameConfig.DEBUG) { Debug.Log("in game was destroyed"); }
    }

    void Update() //線性更新
    {
        if (!_ifConnect)
            return;

        // Started by name, and restarted every frame only while testOtherFlag is true. testOther
        // clears the flag on entry, so only one copy runs at a time.
        if (testOtherFlag && !_full)
        {
            StartCoroutine("testOther");
        }

        // Gamble panel state machine. State 1 is idle. States 2 and 3 re-enable the buttons (3
        // also turns off the select button) and return to 1. States 4 and 5 wait on the exit
        // transition: a tween factor of 1 starts the "Out" transition, and a factor of 0 means it
        // has finished.
        if (_gambleType == 0)
        {

            switch (_cs_ngui_gamble.state)
            {
                case 1:
                    break;
                case 2:
                    _cs_ngui_gamble.setButtonState(true);
                    _cs_ngui_gamble.state = 1;
                    break;
                case 3:
                    _cs_ngui_gamble.setButtonState(true);
                    _cs_ngui_gamble.setSelectButton(false);
                    _cs_ngui_gamble.state = 1;
                    break;
                case 4:
                case 5:
                    if (GameConfig.DEBUG) { Debug.Log("過場動畫離開進度 : " + _cs_ngui_gamble.GetTweenFactor()); }
                    if (_cs_ngui_gamble.GetTweenFactor() == 0)
                    {
                        // After the exit transition, the panel is reset and hidden, the in-game
                        // music is restored, the gamble bank is written into the win display, and
                        // UI interaction is released. Any factor between 0 and 1 just waits.
                        _cs_ngui_gamble.Reset();
                        _cs_ngui_gamble.state = 1;
                        _cs_ngui_gamble.visible = false;
                        cs_main.getInstance.getCsAudioM.playBGMusic((int)DefBGMusic.IN_GAME_3);
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol();
                        _cs_ngui_nineSquare_menu.setWinNum(_cs_ngui_gamble.Bank);

                        GameStateSubject.Instance.SubjectNotify((int)GameStateFun.RELEASE_UI_INTERACTION, null);
                    }
                    else if (_cs_ngui_gamble.GetTweenFactor() == 1)
                    {
                        _cs_ngui_gamble.Transitions("Out");
                        if (GameConfig.DEBUG) { Debug.Log("過場動畫離開 : 啟動"); }
                    }
                    break;
            }
        }
        else if (_gambleType == 1)
        {
            // For the poker gamble, states 2, 4, 5 and 7 play the gamble animation and return to
            // idle state 1. State 3 turns off the select button first.
            switch (_cs_ngui_vpkGamble.state)
            {
                case 1:
                    break;
                case 2:
                case 7:
                    _cs_ngui_vpkGamble.playGambleAnim();
                    _cs_ngui_vpkGamble.state = 1;
                    break;
                case 3:
                    _cs_ngui_vpkGamble.setSelectButton(false);
                    _cs_ngui_vpkGamble.playGambleAnim();
                    _cs_ngui_vpkGamble.state = 1;
                    break;
                case 4:
                case 5:
                    _cs_ngui_vpkGamble.playGambleAnim();
                    _cs_ngui_vpkGamble.state = 1;
                    break;
            }

            // In this method the chat panel's Update is called only in the type 1 branch.
            if (_cs_ngui_chat != null)
            {
                _cs_ngui_chat.Update();
            }
        }

        // Escape asks the server for the lobby only when no message box is working and the network
        // is connected.
        if (Input.GetKeyDown(KeyCode.Escape) && !cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
        {
            cs_net_sender.getInstance.sendClientAction(9, (int)DefClientActionValue.LOBBY, 0);
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {
             _cs_ngui_top_bar.setMenuActive();
        }

        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.timeUpdate();
        }

        if (_cs_ngui_club != null)
        {
            _cs_ngui_club.Update();
        }

        if (_cs_ngui_player_info != null)
        {
            _cs_ngui_player_info.Update();
        }
       
    }

    void FixedUpdate() //同delta time 的更新
    {
        if (!_ifConnect)
            return;

        cs_nineSquare_control _main = cs_main.getInstance.getCsNSc;

        // The auto-spin countdown is counted in fixed steps. isAutoSpin is cleared before onSpin,
        // so each countdown triggers exactly one spin. The timer is not reset here. With Unity's
        // default 0.02 s step, a delay of 30 is about 0.6 s.
        if (_main.isAutoSpin)
        {
            _main.AutoSpinTimer++;

            if (_main.AutoSpinTimer >= _main.AutoSpinDelayFrame)
            {
                _main.isAutoSpin = false;
                onSpin(true);
            }
        }

        // Each gamble animation state counts frame up to its threshold, calls the next action and
        // resets frame to 0. States 1 and 2 wait 25 steps, states 3, 4, 5 and 8 wait 40, state 7
        // waits 80, and state 6 waits 25. At the default 0.02 s step, 40 steps is 0.8 s.
        if (_gambleType == 0)
        {
            switch (_cs_ngui_gamble.anim_state)
            {
                case 0:
                    break;
                case 1:
                    if(_cs_ngui_gamble.frame < 25)
                    {
                        _cs_ngui_gamble.frame++;
                        if(_cs_ngui_gamble.frame >= 25)
                        {
                            _cs_ngui_gamble.actionProcessTwo();
                            _cs_ngui_gamble.frame = 0;
                        }                        
                    }
                    break;
                case 2:
                    if(_cs_ngui_gamble.frame < 25)
                    {
                        _cs_ngui_gamble.frame++;
                        if(_cs_ngui_gamble.frame >= 25)
                        {
                            _cs_ngui_gamble.actionProcessThree();
                            _cs_ngui_gamble.frame = 0;
                        }
                    }
                    break;
                case 3:
                    if (_cs_ngui_gamble.frame < 40)
                    {
                        _cs_ngui_gamble.frame++;
                        if(_cs_ngui_gamble.frame >= 40)
                        {
                            _cs_ngui_gamble.actionProcessFour();
                            _cs_ngui_gamble.frame = 0;
                        }
                    }
                    break;
                case 4:
                    if(_cs_ngui_gamble.frame < 40)
                    {
                        _cs_ngui_gamble.frame++;
                        if(_cs_ngui_gamble.frame >= 40)
                        {
                            _cs_ngui_gamble.actionProcessFive();
                            _cs_ngui_gamble.frame = 0;
                        }
                    }
                    break;
                case 5:
				if (_cs_ngui_gamble.frame < 40)
				{
					_cs_ngui_gamble.frame++;
					if(_cs_ngui_gamble.frame >= 40)
					{
						_cs_ngui_gamble.actionProcessSuccess();
						_cs_ngui_gamble.frame = 0;
					}
				}                    
                    break;
                case 8:
				if (_cs_ngui_gamble.frame < 40)
				{
					_cs_ngui_gamble.frame++;
					if(_cs_ngui_gamble.frame >= 40)
					{
						_cs_ngui_gamble.actionProcessFailuer();
						_cs_ngui_gamble.frame = 0;
					}
				}                        
                    break;
                case 7:
				if (_cs_ngui_gamble.frame < 80)
				{
					_cs_ngui_gamble.frame++;
					if(_cs_ngui_gamble.frame >= 80)
					{
						_cs_ngui_gamble.setState();
						_cs_ngui_gamble.frame = 0;
					}
				}                          
                    break;
                case 6:
				if (_cs_ngui_gamble.frame < 25)
				{
					_cs_ngui_gamble.frame++;
					if(_cs_ngui_gamble.frame >= 25)
					{
						_cs_ngui_gamble.setState();
						_cs_ngui_gamble.frame = 0;
					}
				}                    
                    break;
            }
        }
        // Called without a null check, so these two panels must exist whenever connected.
        _cs_ngui_player_info.FixedUpdate();
        _cs_ngui_hint.FixedUpdate();

        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }

        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.FixedUpdate();
        }

        // News state 1 shows an item for 2000 steps and then calls FrameOut. State 2 waits 250
        // steps and then calls ShowNextNews. At the default 0.02 s step these are 40 s and 5 s.
        // ShowFrame is not reset here.
        switch (_cs_ngui_news.State)
        {
            case 0:
                break;
            case 1:
				if(_cs_ngui_news.ShowFrame < 2000)
				{
					_cs_ngui_news.ShowFrame++;
					if(_cs_ngui_news.ShowFrame >= 2000)
					{
						_cs_ngui_news.FrameOut();
					}
				}
                break;
            case 2:
				if(_cs_ngui_news.ShowFrame < 250)
				{
					_cs_ngui_news.ShowFrame++;
					if(_cs_ngui_news.ShowFrame >= 250)
					{
						_cs_ngui_news.ShowNextNews();
					}
				}
                break;
        }

        if (_cs_ngui_chat != null)
        {
            _cs_ngui_chat.FixedUpdate();

            // The chat manager's shine request is consumed: the flag is cleared right after the
            // button shines, so each request shines once.
            if(cs_main.getInstance.getChatMgr.IsIconShine)
            {
                _cs_ngui_chat.callChatBtnShine();
                cs_main.getInstance.getChatMgr.IsIconShine = false;
            }
        }
    }

    /// <summary>
    /// When connected, only the request is sent, with the line count, the bet value from
    /// bet_buffer, the coin count and the auto flag. The board is not spun here; setSpinInfo runs
    /// it when a result is passed in.
    /// </summary>
    public void onSpin(bool isAuto)
    {
        if (_ifConnect)
            cs_net_sender_slots.getInstance.sendSpin(_current_line_num, (int)_machineConfig.bet_buffer[_current_bet_index], _current_coin_num, isAuto);
        else
            _cs_nineSquare_manager[(int)DefSeat.MY].spin();
        
    }

    /// <summary>
    /// The stop request is sent only when the own board reports it can stop and the game is
    /// connected. The boards are actually stopped by stopSpin(seatID).
    /// </summary>
    public void sendAction_stopSpin()
    {
        bool canStop = _cs_nineSquare_manager[_playerSelfData.SeatID].checkCanStop();

        if (_ifConnect && canStop)
        {
            cs_net_sender_slots.getInstance.sendAction((int)ActionType.STOP_SPIN, 0, 0);
        }
    }

    /// <summary>
    /// Seat IDs outside 0–4 are ignored.
    /// </summary>
    public void stopSpin(int seatID)
    {
        if (seatID < 0 || seatID >= 5) { return; }
        _cs_nineSquare_manager[seatID].stopSpinAll();
    }

    public void changeFastSpinEnable(bool enable)
    {
        _cs_nineSquare_manager[_playerSelfData.SeatID].setFastSpinState(enable);
    }

    /// <summary>
    /// Gated the same way as sendAction_stopSpin. The column is handled later by StopColumn.
    /// </summary>
    public void setdAction_stopColumn(int column)
    {
        bool canStop = _cs_nineSquare_manager[_playerSelfData.SeatID].checkCanStop();

        if (_ifConnect && canStop)
        {
            cs_net_sender_slots.getInstance.sendStopColumn(column);
        }
    }

    /// <summary>
    /// Columns 1, 2 and 3 map to the three position groups passed to stopSpinRow. Any other column,
    /// like an out-of-range seat, does nothing.
    /// </summary>
    public void StopColumn(int seatID, int column)
    {
        if (seatID < 0 || seatID >= 5) { return; }

        switch (column)
        {
            case 1:
                _cs_nineSquare_manager[seatID].stopSpinRow((int)DefNineSquarePlatePosArea.ROW_ONE_1,
                    (int)DefNineSquarePlatePosArea.ROW_ONE_2, (int)DefNineSquarePlatePosArea.ROW_ONE_3);
                break;
            case 2:
                _cs_nineSquare_manager[seatID].stopSpinRow((int)DefNineSquarePlatePosArea.ROW_TWO_1,
                    (int)DefNineSquarePlatePosArea.ROW_TWO_2, (int)DefNineSquarePlatePosArea.ROW_TWO_3);
                break;
            case 3:
                _cs_nineSquare_manager[seatID].stopSpinRow((int)DefNineSquarePlatePosArea.ROW_THREE_1,
                    (int)DefNineSquarePlatePosArea.ROW_THREE_2, (int)DefNineSquarePlatePosArea.ROW_THREE_3);
                break;
        }
    }

    /// <summary>
    /// Steps the bet index up by one and wraps to 0 when it passes the end of bet_buffer or lands
    /// on a bet that isBetUsable rejects. For example, with bet_buffer {10, 50, 100, 500}, index 2
    /// and 500 locked, the index wraps to 0. A rejected bet may also queue the safe-bet message.
    /// </summary>
    public void upBetNumber()
    {
        int seatID = _playerSelfData.SeatID;

        if (seatID < 0 || seatID >= 5) { return; }

        _current_bet_index++;

        if (GameConfig.DEBUG)
        {
            Debug.Log(_current_bet_index);
        }

        if (_current_bet_index >= _machineConfig.bet_buffer.Length || !isBetUsable(_machineConfig.bet_buffer[_current_bet_index]
            , (int)_playerSelfData.full_show_info.main_level, _playerSelfData.vip_level))
        {
            _current_bet_index = 0;
        }

        _cs_ngui_nineSquare_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        _cs_ngui_nineSquare_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);
    }

    /// <summary>
    /// Resets the own board, then moves the bet index toward targetBet. A lower target is taken
    /// directly, without a usability check.
    /// </summary>
    public void goBetNumber(int targetBet)
    {
        int seatID = _playerSelfData.SeatID;

        if (seatID < 0 || seatID >= 5) { return; }
        _cs_nineSquare_manager[seatID].initSlotState();

        if (targetBet < _current_bet_index)
        {
            _current_bet_index = targetBet;
        }
        else
        {
            bool forceQuit = false;
            // A higher target is approached one step at a time. Passing the end clamps to the last
            // entry, and an unusable bet steps back down until a usable one is found; either case
            // ends the search. For example, with bet_buffer {10, 50, 100, 500}, current index 0,
            // target 3 and only up to 50 allowed, the index goes 1, then 2, falls back to 1 and
            // stops.
            while (_current_bet_index < targetBet)
            {
                _current_bet_index++;
                if (_current_bet_index >= _machineConfig.bet_buffer.Length)
                {
                    _current_bet_index = _machineConfig.bet_buffer.Length - 1;
                    forceQuit = true;
                }

                while (!isBetUsable(
                        _machineConfig.bet_buffer[_current_bet_index],
                        (int)_playerSelfData.full_show_info.main_level,
                        _playerSelfData.vip_level
                    ))
                {
                    _current_bet_index--;
                    forceQuit = true;
                }

                if (forceQuit)
                {
                    break;
                }
            }
        }

        _cs_ngui_nineSquare_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        _cs_ngui_nineSquare_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num);
    }

    /// <summary>
    /// A bet not in the settings table is refused. A bet no larger than the bought play bet is
    /// allowed at once, skipping the level and safe-betting checks. LV_OPEN needs the level or the
    /// VIP level, and LV_AND_VIP_OPEN needs both. Bets at or above SAFE_BETTING then pass only if
    /// checkSafeBettingStandard agrees, unless isSafeBettingCheck is false. Every caller here uses
    /// the default of true.
    /// </summary>
    private bool isBetUsable(uint bet_value, int main_level, int vip_lv, bool isSafeBettingCheck = true)
    {
        cs_bet_setting_data_xml betSettingData = getBetsData(bet_value);

        if (betSettingData == null)
        {
            return false;
        }
        
        //如果購買的話單注比較大則一律允許
        if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)
        {
            return true;
        }

        //依照押分的開啟條件進行判斷
        switch (betSettingData.condition)
        {
            case (int)DefBetOpenCondition.LV_OPEN:
                if (main_level >= betSettingData.lv || vip_lv >= betSettingData.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= (int)DefBet.SAFE_BETTING)
                    {
                        return checkSafeBettingStandard(bet_value);
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            case (int)DefBetOpenCondition.LV_AND_VIP_OPEN:
                if (main_level >= betSettingData.lv && vip_lv >= betSettingData.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= (int)DefBet.SAFE_BETTING)
                    {
                        return checkSafeBettingStandard(bet_value);
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            default:
                Debug.LogError("BetSettingDatas there is no such open condition");
                return false;
        }

        return false;
    }

    /// <summary>
    /// Logs an error and returns null for a bet value missing from the table. isBetUsable turns
    /// that into false.
    /// </summary>
    private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
    {
        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }

        Debug.LogError("_betSettingDatas do not have this bet");
        return null;
    }

    /// <summary>
    /// The player must afford at least 20 maximum-line spins at this bet. For example, max_bet_line
    /// 9, bet 1000 and money 150000 give 9000 per spin and 16 spins, so the bet is refused. Each
    /// refusal queues an OK message with 20 and the bet, including refusals during getSuggestBet
    /// and the bet-step loops.
    /// </summary>
    private bool checkSafeBettingStandard(uint bet_value)
    {
        int bet_amount = _machineConfig.max_bet_line * (int)bet_value;
        int spin_can_use_num = (int)(_playerSelfData.full_show_info.money / bet_amount);
        if (spin_can_use_num < 20)
        {
            ArrayList list = new ArrayList();

            list.Add(0);
            list.Add((int)define.message.msg_use_safe_bet);
            list.Add(true);
            object[] inputNum = { 20, bet_value };
            list.Add(inputNum);
            cs_main.getInstance.getCsMM.addMessage((int)DefMsg.OK_MODAL, list, MsgUniqueType.TOURNAMENT);

            return false;
        }

        return true;
    }

    /// <summary>
    /// The flag is cleared first so that Update, which checks it every frame, starts no second
    /// copy. Boards at indexes 1–4 are run after waits of 1, 0.8, 1 and 1.2 s, and a further 6 s
    /// passes before re-arming, so one cycle takes about 10 s.
    /// </summary>
    IEnumerator testOther()
    {
        testOtherFlag = false;

        yield return new WaitForSeconds(1f);

        testOtherRun(_cs_nineSquare_manager[1]);

        yield return new WaitForSeconds(0.8f);

        testOtherRun(_cs_nineSquare_manager[2]);

        yield return new WaitForSeconds(1f);

        testOtherRun(_cs_nineSquare_manager[3]);

        yield return new WaitForSeconds(1.2f);

        testOtherRun(_cs_nineSquare_manager[4]);

        yield return new WaitForSeconds(6f);

        testOtherFlag = true;
    }

    private void testOtherRun(cs_nineSquare_manager script)
    {

        // Random.Range with int arguments excludes the maximum, so this picks 0, 1 or 2. Each case
        // passes a fixed layout, an element list and a position list to runSlot.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                script.runSlot(
                    new int[] { 9, 1, 2, 3, 10, 5, 6, 7, 11 },
                    new int[] { (int)DefNSElement.BONUS },
                    new int[] { (int)DefNineSquarePlatePosArea.ROW_ONE_1, (int)DefNineSquarePlatePosArea.ROW_ONE_2, (int)DefNineSquarePlatePosArea.ROW_ONE_3 }
                );
                break;
            case 1:
                script.runSlot(
                    new int[] { 1, 2, 11, 3, 11, 4, 11, 0, 5 },
                    new int[] { (int)DefNSElement.SCATTER },
                    new int[] { (int)DefNineSquarePlatePosArea.ROW_ONE_3, (int)DefNineSquarePlatePosArea.ROW_TWO_2, (int)DefNineSquarePlatePosArea.ROW_THREE_1 }
                );
                break;
            case 2:
                script.runSlot(
                    new int[] { 1, 11, 2, 11, 11, 11, 11, 11, 11 },
                    new int[] { 0, 6, 7 },
                    new int[] {
                        (int)DefNineSquarePlatePosArea.ROW_ONE_2, (int)DefNineSquarePlatePosArea.ROW_TWO_1,
                        (int)DefNineSquarePlatePosArea.ROW_TWO_2, (int)DefNineSquarePlatePosArea.ROW_TWO_3,
                        (int)DefNineSquarePlatePosArea.ROW_THREE_1, (int)DefNineSquarePlatePosArea.ROW_THREE_2,
                        (int)DefNineSquarePlatePosArea.ROW_THREE_3
                    }
                );
                break;
        }
    }

    /// <summary>
    /// Offline setup: the background goes under main_object at a fixed size and position. The plate
    /// is initialised on the shared board with every start frame set to 1.
    /// </summary>
    private void loadPrefabData()
    {
        GameObject main_object = _main.transform.Find("main_object").gameObject;

        string background_name = "_source/_canDelPrefab/_plate33/background";
        GameObject background_script = (GameObject)ResourcesBundleLoader.Load(background_name);

        GameObject background = Instantiate(background_script) as GameObject;

        background.transform.parent = main_object.transform;
        background.transform.localScale = new Vector3(521, 285, 1f);	//背景大小
        background.transform.localPosition = new Vector3(0, 0, 0);	//背景位置
        background.transform.name = "slot_background";

        string plate_name = "_source/_canDelPrefab/_plate33/plate";
        GameObject plate_script = (GameObject)ResourcesBundleLoader.Load(plate_name);

        int[] start_frame = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, };   //遊戲啟動機台底盤圖案編號
        _cs_nineSquare_manager[0].initPlate(plate_script, start_frame);

        string prize_name = "_source/_canDelPrefab/_plate33/prize";
        GameObject prize_script = (GameObject)ResourcesBundleLoader.Load(prize_name);

        // The prize object is not parented and is placed at y -1000, out of view.
        GameObject prize = Instantiate(prize_script) as GameObject;

        prize.transform.localScale = new Vector3(1f, 1f, 1f);
        prize.transform.localPosition = new Vector3(0, -1000, 0);
        prize.transform.name = "prize_object";
    }

    /// <summary>
    /// Everything here comes from the asset bundle manager's buffer. When that manager is null,
    /// nothing is loaded, including the paytable, which is created only inside this branch.
    /// </summary>
    private void loadPatchData()
    {
        cs_g_assetbundle_manager _am = cs_main.getInstance.getCsAM;
        if (_am != null)
        {
            GameObject main_object = this._main.transform.Find("main_object").gameObject;
            GameObject background_script = (GameObject)_am.data_buffer.getBackground;

            GameObject background = Instantiate(background_script) as GameObject;

            background.transform.parent = main_object.transform;
            background.transform.localScale = background_script.transform.localScale;			//背景大小
            background.transform.localPosition = background_script.transform.localPosition;	//背景位置

            // For Sherlock, each other-seat container also gets its own copy of the background,
            // scaled 1.12 and placed at a fixed offset.
            if (cs_main.getInstance.getCsNSc.MachineID == (int)DefGame.SLOTS_NINESQUARE_SHERLOCK)
            {
                for (int i = 1; i < _nineSquare_game.Length; i++)
                {
                    GameObject other_main_object = _nineSquare_game[i];
                    GameObject background_script_other = (GameObject)_am.data_buffer.getBackground;

                    GameObject background_other = Instantiate(background_script_other) as GameObject;

                    background_other.transform.parent = other_main_object.transform;
                    background_other.transform.localScale = new Vector3(1.12f, 1.12f, 1f);			//背景大小
                    background_other.transform.localPosition = new Vector3(-285f, 0, -165f);	//背景位置
                }
            }

            // Placed out of view at y -1000. The paytable receives it later through
            // createNineSquareContent.
            GameObject prize = Instantiate(_am.data_buffer.getPrize) as GameObject;

            prize.transform.localScale = new Vector3(1f, 1f, 1f);
            prize.transform.localPosition = new Vector3(0, -1000, 0);
            prize.transform.name = "prize_object";

            // The free-spin background is optional. Its clone goes under the parent of the menu
            // panel and starts inactive. If it has a winScoreMultiplier child, the menu registers
            // that child, and its text, sprites and labels are enabled.
            GameObject FreeSpinBGObj = _am.data_buffer.getFreeSpinGame;
            if (FreeSpinBGObj != null)
            {
                GameObject cloneFreeSpinBGobj = Instantiate(FreeSpinBGObj) as GameObject;

                cloneFreeSpinBGobj.transform.parent = _cs_ngui_nineSquare_menu.panelGameObj.transform.parent.transform;
                cloneFreeSpinBGobj.SetActive(false);

                Transform scoreMulti = cloneFreeSpinBGobj.transform.Find("winScoreMultiplier");
                if (scoreMulti != null)
                {
                    _cs_ngui_nineSquare_menu.addTotalScoreMulti(scoreMulti.gameObject);

                    GameObject textObj = scoreMulti.Find("text").gameObject;
                    textObj.SetActive(true);
                    scoreMulti.Find("win_score").GetComponent<UISprite>().enabled = true;
                    scoreMulti.Find("score").GetComponent<UILabel>().enabled = true;
                    Transform scoreIconBG = scoreMulti.Find("win_score_bg");

                    if (scoreIconBG != null)
                    {
                        scoreIconBG.GetComponent<UISprite>().enabled = true;
                    }
                }
            }

            GameObject plate_script = (GameObject)_am.data_buffer.getPlate;
            cs_nineSquare_control _main = cs_main.getInstance.getCsNSc;

            // The start layout is indexed by seat. The own seat's plate provides the main menu's
            // fever icon, and the other seats pass their bell and star counts to the other-seat
            // menu.
            NineSquareLayout[] layoutStart = _main.getStartLayout;

            for (int i = 0; i < _nineSquare_game.Length; i++)
            {
                _cs_nineSquare_manager[i].initPlate(plate_script, layoutStart[i].start_frame);

                if (i == _playerSelfData.SeatID)
                {
                    _cs_ngui_nineSquare_menu.setFeverIcon(plate_script);
                }
                else if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
                {
                    _cs_ngui_nineSquare_other_menu.setFeverIconObj(i, plate_script, layoutStart[i].bellCount, layoutStart[i].starCount);
                }
            }

            cs_main.getInstance.getCsAudioM.loadPatchData_nineSquare(_am.data_buffer.getMusicPatch);

            //paytable載入
            switch (_gameSlotsID)
            {
                case DefGame.SLOTS_NINESQUARE:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_nineSquare");
                    break;

                case DefGame.SLOTS_NINESQUARE_MAHJONG:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_mahjong");
                    break;

                case DefGame.SLOTS_NINESQUARE_SIYOUJI:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_siyouji");
                    break;

                case DefGame.SLOTS_NINESQUARE_PILI:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_pili");
                    break;

                case DefGame.SLOTS_NINESQUARE_LUCKY_DINER:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_luckydiner");
                    break;

                case DefGame.SLOTS_NINESQUARE_SHERLOCK:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_sherlock");
                    break;

                case DefGame.SLOTS_NINESQUARE_LOYKRATHONG:
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_ns_loykrathong");
                    break;   
            }

            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
            _cs_ngui_paytable.createNineSquareContent(_gameSlotsID, prize, plate_script);

            // Cleared last, after every buffered object (background, prize, free-spin, plate,
            // music, bonus board) has been read.
            _am.clearBuffer();
        }
    }

    /// <summary>
    /// Toggles between full and normal view. Full enlarges the own board and main_object to scale
    /// 1, moves the other-seat area to y -1000 and moves the clock. Normal restores scale 0.885 and
    /// brings the other-seat area back to the origin, but only outside a tournament-lobby game.
    /// Both paths switch the menus' modes and the news layout and update the top bar's full button.
    /// </summary>
    public override void changeSize()
    {
        _full = !_full;

        GameObject main_game = _main.transform.Find("slot_game_" + 0).gameObject;
        GameObject main_object = _main.transform.Find("main_object").gameObject;

        if (_full)
        {
            main_game.transform.localScale = new Vector3(1f, 1f, 1f);
            main_game.transform.localPosition = new Vector3(37, 2, 155);

            main_object.transform.localScale = new Vector3(1, 1, 1);
            main_object.transform.localPosition = new Vector3(-90, -2, 0);

            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _cs_ngui_nineSquare_other_menu.changeMode(_full);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(_full);
            }

            _cs_ngui_nineSquare_menu.changeMode(_full);
            _cs_ngui_nineSquare_feverGet.changeMode(_full);
            _cs_ngui_news.InGmaeTo("fullNinesquare");
            _cs_ngui_top_bar.setClockPosition(new Vector3(490f, 280f, 0f));
        }
        else
        {
            main_game.transform.localScale = new Vector3(0.885f, 0.885f, 0.885f);
            main_game.transform.localPosition = new Vector3(-123, 40, 155);

            main_object.transform.localScale = new Vector3(0.885f, 0.885f, 0.885f);
            main_object.transform.localPosition = new Vector3(-237.5f, 37, 0);

            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
                _cs_ngui_nineSquare_other_menu.changeMode(_full);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(_full);
            }

            _cs_ngui_nineSquare_menu.changeMode(_full);
            _cs_ngui_nineSquare_feverGet.changeMode(_full);
            _cs_ngui_news.InGmaeTo("ninesquare");
            _cs_ngui_top_bar.setClockPosition(new Vector3(285f, 285f, 0f));
        }

        _cs_ngui_top_bar.changeFullBtnUIDisplaysInfo(_full);
    }

    /// <summary>
    /// Relies on the paytable created in loadPatchData.
    /// </summary>
    public void showPaytable()
    {
        _cs_ngui_paytable.visible = true;
    }

    public void ShowSlot()
    {
        Debug.Log("ninisquare________________________________ShowSlot");
    }

    /// <summary>
    /// The bet cap is money / max_bet_line / 300, with a minimum of 1. The method returns the
    /// highest bet_buffer index whose bet is within the cap and usable, since later matches
    /// overwrite earlier ones. For example, money 270000 with max_bet_line 9 gives a cap of 100, so
    /// bet_buffer {10, 50, 100, 500} yields index 2. When full_show_info is null, it returns 0.
    /// </summary>
    private int getSuggestBet()
    {
        double oneSpinCanUseGom = 1;
        int retBetIndex = 0;
        cs_player_full_show_info info = _playerSelfData.full_show_info;
        if (info != null)
        {
            oneSpinCanUseGom = info.money / _machineConfig.max_bet_line / 300;
            if (oneSpinCanUseGom <= 1) { oneSpinCanUseGom = 1; }
            for (int i = 0; i < _machineConfig.bet_buffer.Length; i++)
            {
                if (_machineConfig.bet_buffer[i] <= oneSpinCanUseGom
                        && isBetUsable(_machineConfig.bet_buffer[i], (int)info.main_level, _playerSelfData.vip_level))
                {
                    retBetIndex = i;
                }
            }
        }
        if (GameConfig.DEBUG) { Debug.Log("至少可以讓玩家玩: " + oneSpinCanUseGom + " / " + retBetIndex); }
        return retBetIndex;
    }
    /// <summary>
    /// Only logs, and only in debug builds. It does not check _ifConnect.
    /// </summary>
    void OnApplicationQuit()
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("ingame byebye");
        }
    }

    /// <summary>
    /// Sends the login on reconnecting, and runs "loadScene" when the pending next scene is
    /// "_Lobby".
    /// </summary>
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("從遊戲聽切換server : LOGIN OK");
        }
        cs_net_sender.getInstance.sendLogin();

        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }

    /// <summary>
    /// The Sherlock machine saves its own game kind, which Start compares against on return. Game,
    /// bet ID and seat are recorded only while reconnect is enabled. Auto-spin state, bet index and
    /// fast spin are saved whenever reconnect data exists, and tryBackToReConnectData reads them
    /// back.
    /// </summary>
    public override void onSvrConnectClose(bool is_client_drive)
    {
        int gameID = (int)GAME_KIND_ID.SLOTS_NINESQUARE;
        if (cs_main.getInstance.getCsNSc.MachineID == (int)DefGame.SLOTS_NINESQUARE_SHERLOCK)
        {
            gameID = (int)GAME_KIND_ID.SLOTS_NINESQUARE_SHERLOCK;
        }

        cs_reconnect_data rc = cs_main.getInstance.getReConnectData;
        if (rc != null && rc.isEnableReConnect)
        {
            rc.EnableReConnect(gameID, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
        }
        if (rc != null)
        {
            rc.saveReConnectAutoSpin(cs_main.getInstance.getCsNSc.AutoSpinSwitch, cs_main.getInstance.getCsNSc.autoSpinCount);
            rc.saveNineSquareData(_current_bet_index, _cs_nineSquare_manager[_playerSelfData.SeatID].isFastSpin);
        }
    }

    /// <summary>
    /// In a tournament-lobby game only the own seat is cleared. Otherwise the seat's board stops,
    /// resets and gets seat ID -1.
    /// </summary>
    public override void initDisplayInfo(int seat_id)
    {
        if(_isTournament && GameConfig.TOURNAMENT_LOBBY 
            && seat_id != _playerSelfData.SeatID)
        { 
            return ;
        }

        _cs_nineSquare_manager[seat_id].leaveAndStopSpin();
        _cs_nineSquare_manager[seat_id].initSlotState();
        _cs_nineSquare_manager[seat_id].seatID = -1;
    }

    /// <summary>
    /// Outside a tournament-lobby game, any seat's board gets its seat ID back and runs the result.
    /// Inside one, only the own board runs.
    /// </summary>
    public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin)
    {
        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            _cs_nineSquare_manager[seat_id].seatID = seat_id;
            _cs_nineSquare_manager[seat_id].runSlot(slots_result_data, free_spin, bonus_spin);
        }
        else if(seat_id == _playerSelfData.SeatID)
        {
            _cs_nineSquare_manager[seat_id].runSlot(slots_result_data, free_spin, bonus_spin);
        }


        // For the own seat, the bet index follows the entry equal to play_bet (unchanged if none
        // matches), and the line count follows play_line. The total is bet × lines × play_mul; for
        // example, 100 × 8 × 2 shows 1600. The win display is reset to 0.
        if (seat_id == _playerSelfData.SeatID)
        {
            for (int i = 0; i < _machineConfig.bet_buffer.Length; i++)
            {
                if (_machineConfig.bet_buffer[i] == slots_result_data.play_bet)
                {
                    _current_bet_index = i;
                }
            }

            _cs_ngui_nineSquare_menu.setBetNum((int)slots_result_data.play_bet);
            _current_line_num = slots_result_data.play_line;
            _cs_ngui_nineSquare_menu.setTotalNum((int)slots_result_data.play_bet * _current_line_num * (int)slots_result_data.play_mul);
            _cs_ngui_nineSquare_menu.setWinNum(0);
        }
    }

    public override void isGoOutsideScene(bool display)
    {
        Debug.Log("ninisquare________________________________isGoOutsideScene");
    }

    /// <summary>
    /// Yielding once lets Start finish before the saved state is applied. goBetNumber may settle on
    /// a lower bet if the saved one is no longer usable. Auto spin is re-armed with the timer at 0,
    /// and isAutoSpin is set only when no spin is running, so FixedUpdate's countdown fires the
    /// next spin. The data is disabled afterwards so it applies only once.
    /// </summary>
    IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        yield return 1;

        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            goBetNumber(reconnect_data.current_bet_index);
            if (reconnect_data.isFastSpin)
                _cs_ngui_nineSquare_menu.SetFastSpin(true);

            if (reconnect_data.autospin_switch)
            {
                cs_nineSquare_control _main = cs_main.getInstance.getCsNSc;
                if (_main != null)
                {
                    _main.autoSpinCount = reconnect_data.auto_spin_count;
                    _cs_ngui_nineSquare_menu.setAutoSpinCount(true, _main.autoSpinCount);
                    _main.AutoSpinSwitch = true;
                    _main.AutoSpinTimer = 0;
                    if (!_main.isSpin)
                    {
                        _main.isAutoSpin = true;
                    }
                }
            }

            reconnect_data.DisableReConnect();
        }
    }

    /// <summary>
    /// Disabling stops the pending timer only if it belongs to the same ID. Enabling always cancels
    /// any pending timer, then starts a new one only when auto spin is on, the skip-message option
    /// is on and the skip time is positive.
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (enable == false)
        {
            if (_autoSpinSkipID == _ID) { StopCoroutine("callbackAutoSpinSkipMsg"); _autoSpinSkipID = 0; }
            return;
        }

        if (_autoSpinSkipID != 0) { StopCoroutine("callbackAutoSpinSkipMsg"); }

        if (cs_main.getInstance.getCsNSc.AutoSpinSwitch == true
            && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == true
            && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0.0f)
        {
            _autoSpinSkipID = _ID;
            StartCoroutine("callbackAutoSpinSkipMsg");
        }
    }

    /// <summary>
    /// Dismisses the open message only when the pending ID matches, skipping is enabled for that
    /// type, the message manager shows the expected message type, and its message object implements
    /// cs_ngui_message_autospinskip_interface. Returns true only after checkAutoSpinSkip has been
    /// called.
    /// </summary>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        if (_autoSpinSkipID == SkipType               &&
            cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] == true &&
            cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID         &&
            cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {
            cs_ngui_message_autospinskip_interface MsgControl = null;
            MsgControl = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;

            if (MsgControl != null)
            {
                MsgControl.checkAutoSpinSkip();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// After waiting the configured time, both switches are checked again, because either may have
    /// been turned off during the wait. Each skip type is then paired with its message type, and
    /// the pending ID is cleared in every path.
    /// </summary>
    IEnumerator callbackAutoSpinSkipMsg()
    {
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0.0f) { _autoSpinSkipID = 0; yield break; }

        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

        if (cs_main.getInstance.getCsNSc.AutoSpinSwitch        == false ||
            cs_main.getInstance.getCsGc.isAutoSpinSkipMsg      == false)  { _autoSpinSkipID = 0; yield break; }
        

        switch (_autoSpinSkipID)
        {
            case (int)NineSquareAutoSkipMsgType.WIN_ALL:       checkAutoSpinSkipMessage(_autoSpinSkipID, (int)define.message.msg_jems);               break;
            case (int)NineSquareAutoSkipMsgType.WIN_SUPERHIGH: checkAutoSpinSkipMessage(_autoSpinSkipID, (int)define.message.msg_jem_bouns);          break;
            case (int)NineSquareAutoSkipMsgType.WIN_MEGA:      checkAutoSpinSkipMessage(_autoSpinSkipID, (int)define.message.msg_jem_bouns_change);   break;
            case (int)NineSquareAutoSkipMsgType.WIN_BIG:       checkAutoSpinSkipMessage(_autoSpinSkipID, (int)define.message.msg_bets);               break;
            case (int)NineSquareAutoSkipMsgType.FEVER:         checkAutoSpinSkipMessage(_autoSpinSkipID, (int)define.message.msg_bet_change);         break;
            case (int)NineSquareAutoSkipMsgType.JACKPOT:       checkAutoSpinSkipMessage(_autoSpinSkipID, (int)define.message.msg_mystery_prize);      break;
        }

        _autoSpinSkipID = 0;
        yield break;
    }

    /// <summary>
    /// Waiting for the end of the frame delays enabling fast spin until the current frame has
    /// finished.
    /// </summary>
    IEnumerator FastSpinOn()
    {
        yield return new WaitForEndOfFrame();

        _cs_ngui_nineSquare_menu.SetFastSpin(true);
    }

    /// <summary>
    /// Passes the values straight to the main menu.
    /// </summary>
    public void showTotalScoreMulti(bool show, double fScore, double tScore, int mul)
    {
        _cs_ngui_nineSquare_menu.showTotalScoreMulti(show, fScore, tScore, mul);
    }
}
