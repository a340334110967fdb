/*
 * Runs one slot-table scene, for either of two game types, with five seats. Awake works out the
 * game type and whether this is a tournament, builds the UI panels, and creates one seat manager
 * per seat. The player's own seat is always placed in the first seat object. Start applies the bet
 * data, announces the seated players to the subjects, and may restore state saved before a
 * disconnect. Update and FixedUpdate drive frame-counted state machines for the gamble, news and
 * auto-spin features. Server spin results come in through setSpinInfo and OnGetMoney and are
 * routed to the seat managers, which are indexed by seat ID.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_mario_main : cs_proc_base {
    /// <summary>
    /// Set in Awake and reset to null in OnDestroy, so getInstance only returns a live object while
    /// the scene exists.
    /// </summary>
    private static cs_mario_main _instance = null;
    /// <summary>
    /// Exactly five seat roots are expected. Index 0 always holds the player's own seat, and
    /// indices 1 to 4 hold the other seats in ascending seat order.
    /// </summary>
    public GameObject[] _mario_game;

    /// <summary>
    /// Indexed by seat ID (0 to 4), not by the position in _mario_game. A seat at index 2 may
    /// therefore be drawn under _mario_game[3].
    /// </summary>
    private cs_mario_manager_base[] _cs_mario_manager;
	private cs_mario2_slot_manager[] _mario2_slot_manager;

    private cs_player_self_data _playerSelfData;
    /// <summary>
    /// Stays null until Start assigns it from the control's bet data. Members that read it, such as
    /// Current_bet_level, need Start to have run first.
    /// </summary>
    private cs_mario_bet_data config = null;
    private const int _max_coin_num = 3;
    /// <summary>
    /// True while the enlarged single-table layout is shown. changeSize flips it, and the layout,
    /// news and menu code branch on it.
    /// </summary>
    private bool _full = false;
	/// <summary>
	/// 1 for the original game, 2 when the slot XML marks the game as the second variant. It picks
	/// the prefab paths, menus, sounds and paytable.
	/// </summary>
	private int _mario_type = 1;
	/// <summary>
	/// In tournament mode the other seats are hidden, and only the player's own seat runs spins and
	/// gets display updates.
	/// </summary>
	private bool _isTournament = false;

    private cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;
    private cs_ngui_mario_menu _cs_ngui_mario_menu;
    private cs_ngui_mario_other_menu _cs_ngui_mario_other_menu;
    private cs_ngui_top_bar _cs_ngui_top_bar;
    private cs_ngui_player_info _cs_ngui_player_info;
    private cs_ngui_rename _cs_ngui_rename;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;
    private cs_ngui_gamble _cs_ngui_gamble;
    private cs_ngui_paytable _cs_ngui_paytable;
    private cs_ngui_news _cs_ngui_news;
    private cs_ngui_hint _cs_ngui_hint;
    private cs_ngui_club _cs_ngui_club;
	private cs_ngui_chat _cs_ngui_chat;

    private GameObject _main;
    private GameObject _other_game;
	private cs_ngui_mario2_slot _cs_ngui_mario2_slot;

    public int Current_bet_level { get { return config.BetLevel; } }
    public bool FULL { get { return _full; } }
    public cs_ngui_tournament_inGame getNguiTournamentInGame { get { return _cs_ngui_tournament_inGame; } }
    public cs_ngui_mario_menu getNguiMarioMenu { get { return _cs_ngui_mario_menu; } }
    public cs_ngui_mario_other_menu getNguiMarioOtherMenu { get { return _cs_ngui_mario_other_menu; } }
    public cs_ngui_top_bar getNguiTopBar { get { return _cs_ngui_top_bar; } }
    public cs_ngui_player_info getNguiPlayerInfo { get { return _cs_ngui_player_info; } }
    public cs_ngui_rename getNguiRename { get { return _cs_ngui_rename; } }
    public cs_ngui_InAppPurchase getNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }
    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound { get { return _cs_ngui_activity_money_rebound; } }
    public cs_ngui_gamble getNguiGambel { get { return _cs_ngui_gamble; } }
    public cs_ngui_paytable getNguiPayTable { get { return _cs_ngui_paytable; } }
    public cs_ngui_news getNguiNews { get { return _cs_ngui_news; } }
    public cs_ngui_hint getNguiHint { get { return _cs_ngui_hint; } }
    public cs_ngui_club getNguiClub { get { return _cs_ngui_club; } }
    public cs_ngui_chat getNguiChat { get { return _cs_ngui_chat; } }
    public cs_ngui_mario2_slot getNguiMario2Slot { get { return _cs_ngui_mario2_slot; } }

    /// <summary>
    /// Logs an error in debug builds when read before Awake or after OnDestroy, but still returns
    /// the null.
    /// </summary>
    public static cs_mario_main getInstance {
        get { 
            if (_instance == null && GameConfig.DEBUG) {
                Debug.LogError("mario main instance == null"); 
            }
            return _instance; 
        }
    }

    /// <summary>
    /// Builds the whole scene in a fixed order: mode flags, menus, mask overlays, seat managers,
    /// then the remaining panels and patch data. Later steps depend on the earlier ones.
    /// </summary>
    private void Awake()
    {
        _instance = gameObject.GetComponent<cs_mario_main>();
        HOTween.Init(true, true, true);

        _playerSelfData = cs_player_self_data.getInstance;
        // The table's bet ID is mapped to a game index through the XML data. That index selects
        // both the slot settings and the game type.
        int slot_id = (int)_playerSelfData.table_Info.getBetID();
        int game_idx = cs_xml_data.getInstance.getSlotID(slot_id);
        cs_slots_data_xml s_data = cs_xml_data.getInstance.getSlotData(game_idx);
        int tournament_enable = s_data.getIsTournament;
        // All three conditions must hold: the lobby-level tournament flag, the slot entry's
        // tournament value equal to 1, and the XML reporting that a tournament is open.
        if (GameConfig.TOURNAMENT_LOBBY && tournament_enable == 1 && cs_xml_data.getInstance.isTournamentOpen()) {
            _isTournament = true;
        }
     
        _main = GameObject.Find("mario_main_game");
        _other_game = GameObject.Find("mario_other_game");
		if(cs_xml_data.getInstance.isMario2(game_idx)) {
			_mario_type = 2;
        }
		
		// Type 2 builds a different menu subclass plus the extra slot panel. The slot panel's
		// field stays null for type 1, and later code tests that field to tell the types apart.
		if (_mario_type == 1) {
			_cs_ngui_mario_menu = new cs_ngui_mario_menu(false, false);
			_cs_ngui_mario_menu.create(DefNguiNameID.MARIO_MENU, true);
		}
		else{
			_cs_ngui_mario_menu = new cs_ngui_mario2_menu();
			_cs_ngui_mario_menu.create(DefNguiNameID.MARIO2_MENU, true);
			_cs_ngui_mario2_slot = new cs_ngui_mario2_slot();
			_cs_ngui_mario2_slot.create(DefNguiNameID.MARIO2_MENU, true);
		}

        // Exactly one of the other-seats menu and the tournament panel is created, depending on
        // _isTournament. OnDestroy, changeSize and isGoOutsideScene rely on that split.
        if (!_isTournament)
        {
            _cs_ngui_mario_other_menu = new cs_ngui_mario_other_menu(_mario_type);
            _cs_ngui_mario_other_menu.create(DefNguiNameID.MARIO_OTHER_MENU, true);
        }

        _cs_ngui_news = new cs_ngui_news("mario_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS, true);

        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT, true);

        if (_isTournament)
        {
            int game_type = s_data.getTournamentType;
            _cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame(game_type, _playerSelfData.game_id);
            _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
        }

        // The mask instance is parented under main_object and keeps the prefab's local position
        // and scale. changeSize later finds it by its "(Clone)" name.
        GameObject show = _main.transform.Find("main_object").gameObject;
		string file_name = "_prefab/sm2/inGame/main_mario_mask";
		if(_mario_type == 2) {
			file_name = "_prefab/sm2/inGame/main_mario2_mask";
        }
        GameObject obj1 = ResourcesBundleLoader.Load(file_name) as GameObject;
        GameObject cover1 = GameObject.Instantiate(obj1) as GameObject;
        cover1.transform.parent = show.transform;
        cover1.transform.localPosition = obj1.transform.localPosition;
        cover1.transform.localScale = obj1.transform.localScale;

        if (!_isTournament)
        {

			file_name = "_prefab/sm2/inGame/other_mario_mask";
			if(_mario_type == 2) {
				file_name = "_prefab/sm2/inGame/other_mario2_mask";
			}
			GameObject obj2 = ResourcesBundleLoader.Load(file_name) as GameObject;
            GameObject cover2 = GameObject.Instantiate(obj2) as GameObject;
            cover2.transform.parent = _other_game.transform;
            cover2.transform.localPosition = obj2.transform.localPosition;
            cover2.transform.localScale = obj2.transform.localScale;

            // Skips index 0, the player's own seat. Each other seat root is shifted 1.5 right and
            // 11 down, then shrunk to the small side-panel scale.
            for (int i = 1; i < _mario_game.Length; i++)
            {
                Vector3 p = _mario_game[i].transform.localPosition;
                _mario_game[i].transform.localPosition = new Vector3(p.x + 1.5f, p.y - 9.0f - 2.0f, p.z);
                _mario_game[i].transform.localScale = new Vector3(0.15f, 0.18f, 0.22f);
            }
        }

        // With any count other than five, the rest of Awake is skipped. That leaves the seat
        // managers, the later panels and the patch data unset.
        if (_mario_game.Length != 5)
        {
            Debug.LogError("座位與物件數量不符合");
            return;
        }

        _cs_mario_manager = new cs_mario_manager_base[5];

		file_name = "_prefab/sm2/inGame/panel_mario_kind";
		if(_mario_type == 2) {
			file_name = "_prefab/sm2/inGame/panel_mario2_kind";
		}
        GameObject obj3 = (GameObject)ResourcesBundleLoader.Load(file_name);

        // Next free side slot for another player's seat. It starts at 1 because index 0 is
        // reserved for the player's own seat.
        int order_write = 1;

        // Example with own SeatID 2: seat 2 goes to _mario_game[0], and seats 0, 1, 3 and 4 go to
        // _mario_game[1] to [4]. They bind to other-menu indices 0 to 3.
        for (int i = 0; i < 5; i++)
        {
            GameObject cover3 = GameObject.Instantiate(obj3) as GameObject;
            // The own seat binds the slot panel with index -1, which sets it apart from the
            // side-slot indices 0 to 3.
            if (i == _playerSelfData.SeatID)
            {
                cover3.transform.parent = _mario_game[0].transform;
                if (GameConfig.DEBUG) Debug.Log("Seat id/Mang id : " + i + "/" + 0);
				if(_cs_ngui_mario2_slot != null) {
					_cs_ngui_mario2_slot.bindFromSeatID(i, -1);
				}
                cover3.transform.localScale = obj3.transform.localScale;
                cover3.transform.localPosition = obj3.transform.localPosition;
            }
            else
            {
                if (!_isTournament)
                {
                    cover3.transform.parent = _mario_game[order_write].transform;
                    if (GameConfig.DEBUG) Debug.Log("Seat id/Mang id : " + i + "/" + order_write);
                    _cs_ngui_mario_other_menu.bindFromSeatID(i, order_write - 1);
					if(_cs_ngui_mario2_slot != null) {
						_cs_ngui_mario2_slot.bindFromSeatID(i, order_write - 1);
					}
                    order_write += 1;
                    cover3.transform.localScale = obj3.transform.localScale;
                    cover3.transform.localPosition = obj3.transform.localPosition;
                }
                else
                {
                    // In tournaments the other seats still get a manager instance, so indexing by
                    // seat stays valid. Their panel is left unparented, scaled to zero and
                    // deactivated.
                    cover3.transform.localScale = Vector3.zero;
                    cover3.transform.localPosition = obj3.transform.localPosition;
                    cover3.gameObject.SetActive(false);
                }
            }
            // Each manager is stored at its seat ID and tagged with that seat, whatever visual
            // slot it was parented to.
            _cs_mario_manager[i] = cover3.GetComponent<cs_mario_manager_base>();
			_cs_mario_manager[i].bindMarioPrizeManager();
            _cs_mario_manager[i].seatID = i;
        }

        _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);

        _cs_ngui_player_info = new cs_ngui_player_info();
        _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        // The money-rebound panel exists only when activity entry 6 reports state 1. Later code
        // checks it for null before use.
        if (cs_xml_data.getInstance.getActBtnData(6).getState == 1) {
            _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
            _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);
        }

        _cs_ngui_gamble = new cs_ngui_gamble();
        _cs_ngui_gamble.create(DefNguiNameID.GAMBLE, true);

        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);

        _cs_ngui_chat = new cs_ngui_chat(true);
		_cs_ngui_chat.create(DefNguiNameID.CHAT, true);

        // Must run after the seat managers exist, because it gives every manager its plate. It
        // also creates the paytable.
        loadPatchData();
        _cs_ngui_mario_menu.setBtnSound();
        // Registers this scene as the current process, so the shared manager routes overridden
        // calls such as setSpinInfo here.
        cs_main.getInstance.getPM.objProcNow = this;
    }

    /// <summary>
    /// Runs after Awake. It wires audio, applies the bet data, announces seated players and checks
    /// for a pending reconnect restore.
    /// </summary>
    void Start()
    {
        _playerSelfData.canGetDayReward = false;
        cs_main scr_cs_main = cs_main.getInstance;
        scr_cs_main.getCsHm.start(true);
        scr_cs_main.getCsAudioM.playBGMusic(3);
        scr_cs_main.getCsAudioM.closeBGMusicVol(false);
		// Sounds shared by both game types are bound first, then the type-specific ones.
		scr_cs_main.getCsAudioM.bindSound("effect_slot_shoot",null,string.Empty);
		scr_cs_main.getCsAudioM.bindSound("effect_slot_lose",null,string.Empty);
		scr_cs_main.getCsAudioM.bindSound("effect_slot_specialstop",null,string.Empty);
		scr_cs_main.getCsAudioM.bindSound("effect_slot_oncemore",null,string.Empty);
		if(_mario_type == 1) {
			scr_cs_main.getCsAudioM.bindSound("effect_slot_train",null,string.Empty);
			scr_cs_main.getCsAudioM.bindSound("effect_slot_running",null,string.Empty);
			scr_cs_main.getCsAudioM.bindSound("bonus_get_monay",null,string.Empty);
			scr_cs_main.getCsAudioM.bindSound("effect_slot_mario",null,string.Empty);
		} else if(_mario_type == 2) {
			int lenRunning = 9;
			string soundPath_Running = "effect_run_1";
			// Removes the final digit from "effect_run_1" to get "effect_run_", then appends 1 to
			// 9. This binds effect_run_1 through effect_run_9.
			soundPath_Running = soundPath_Running.Substring(0, soundPath_Running.Length - 1);
			for(int i = 0; i < lenRunning; i++){
				scr_cs_main.getCsAudioM.bindSound(soundPath_Running + (i + 1),null,string.Empty);
			}
			scr_cs_main.getCsAudioM.bindSound("effect_slot_win",null,string.Empty);
			scr_cs_main.getCsAudioM.bindSound("effect_slot_win_train",null,string.Empty);
			scr_cs_main.getCsAudioM.bindSound("effect_slot_win_scatter",null,string.Empty);
			scr_cs_main.getCsAudioM.bindSound("effect_slot_win_jp",null,string.Empty);
		}
		
        if (cs_main.getInstance == null) Debug.LogError("cs_main is null");
        // The bet data comes from the shared control object. From here on, every bet and stake
        // method reads and changes this same instance.
        config = cs_main.getInstance.getCsMc.BetData;
        _cs_ngui_mario_menu.setStakeNum(config.BetValue);
        // Sets the starting bet from the player's money before the total is shown. See
        // ChangeBestBet for how the bet is derived.
        ChangeBestBet();
        if (config != null)
        {
            _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
        }
        else
        {
            Debug.LogError("cs_mario_bet_data is null");
        }

        // Auto spin is forced off on entry. InitAutoSpin then resets the menu's auto-spin counter
        // at the end of the first frame.
        scr_cs_main.getCsMc.isAutoSpin = false;
        scr_cs_main.getCsMc.AutoSpinSwitch = false;
        StartCoroutine(InitAutoSpin());

        // Scans all five seats. The own seat publishes level and money updates, and each other
        // occupied seat publishes its net ID and seat ID so the table UI can fill it.
        for (int i = 0; i < 5; i++)
        {
            uint getNetID = scr_cs_main.getCsMc.getNetIdFromSeatId[i];
            if (getNetID == _playerSelfData.net_id)
            {
                ArrayList args = new ArrayList();
                args.Add(_playerSelfData.net_id);
                args.Add(_playerSelfData.full_show_info.main_level);
                args.Add(0);
                PlayInfoSubject.Instance.SubjectNotify(1000, args);

                args = new ArrayList();
                args.Add(_playerSelfData.net_id);
                args.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify(1001, args);
            }
            else
            {
                // A net ID of 0 marks an empty seat. A seat lookup of -1 means the net ID is not
                // mapped, and both cases are skipped.
                if (getNetID == 0) continue;
                int seatId = scr_cs_main.getCsMc.getSeatIdFromNetId(getNetID);
                if (seatId == -1) continue;
                ArrayList args = new ArrayList();
                args.Add(getNetID);
                args.Add(seatId);
                InGameTableSubject.Instance.SubjectNotify(1000, args);
            }
        }

        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        if (reconnect_data != null && reconnect_data.isEnableReConnect) {
            // Game ID 7 is the value onSvrConnectClose stores for this scene. Saved data is
            // restored only when it is for this game and the same bet table; otherwise it is
            // discarded.
            if (reconnect_data.lastGameID == 7 && reconnect_data.lastBetID == (long) _playerSelfData.table_Info.getBetID()) {
                StartCoroutine(tryBackToReConnectData(reconnect_data));
            } else {
                reconnect_data.DisableReConnect();
            }
        }

        // Chooses the news feed for the normal layout. On a fresh scene _full is false here, so
        // this branch always runs at that point.
        if (!_full) {
			if(_mario_type == 2) {
				_cs_ngui_news.InGmaeTo("mario2");
			} else {
				_cs_ngui_news.InGmaeTo("mario");
			}
        }
    }

    /// <summary>
    /// Plays the wake animation on the player's own character. The seat is bounds-checked first
    /// because the seat array has five entries.
    /// </summary>
    void OnEnable()
    {
        int seat_id = _playerSelfData.SeatID;
        if (seat_id >= 0 && seat_id < 5)
        {
            cs_mario_char_ctrl scr_mario_char = _cs_mario_manager[seat_id].getCsMarioCharCtrl();
            if (scr_mario_char != null) scr_mario_char.PlayMarioAnim("Awake");
        }
    }

    /// <summary>
    /// Stands the player up, destroys every panel this scene created, and stops long-running win
    /// sounds. It then pauses and kills all HOTween tweens, so no tween outlives the scene's
    /// objects.
    /// </summary>
    void OnDestroy() {
        cs_main.getInstance.getCsMc.OnStandUp(null);

		// The slot panel and the money-rebound panel are optional, so they are null-checked. The
		// other-menu and tournament panels are destroyed according to the same _isTournament split
		// used in Awake.
		if(_cs_ngui_mario2_slot != null) {
			_cs_ngui_mario2_slot.destroy();
		}
		_cs_ngui_mario_menu.destroy();
        if (!_isTournament) {
            _cs_ngui_mario_other_menu.destroy();
        } else {
            _cs_ngui_tournament_inGame.destroy();
        }
        _cs_ngui_top_bar.destroy();
        _cs_ngui_player_info.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        _cs_ngui_gamble.destroy();
        _cs_ngui_paytable.destroy();
        _cs_ngui_news.destroy();
        _cs_ngui_hint.destroy();
        _cs_ngui_club.destroy();
        if (_cs_ngui_activity_money_rebound != null) {
            _cs_ngui_activity_money_rebound.destroy();
        }
		_cs_ngui_chat.destroy();
        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();
		
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");
        HOTween.Pause();
        HOTween.Kill();

        _instance = null;
        if (GameConfig.DEBUG) Debug.Log("in game was destroyed");
    }

    void Update()
    {
        if (testOtherFlag && !_full)
        {
            StartCoroutine("testOther");
        }
        // Gamble UI state machine. States 2 and 3 are one-shot button setups that fall back to
        // idle state 1. States 4 and 5 watch the exit transition.
        switch (_cs_ngui_gamble.state)
        {
            case 0:
                break;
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
                if (GameConfig.DEBUG) Debug.Log("過場動畫離開進度 : " + _cs_ngui_gamble.GetTweenFactor());
                // A tween factor of 0 means the exit transition has finished. The gamble resets
                // and hides, background music returns, and the gamble's bank is shown as the win
                // amount.
                if (_cs_ngui_gamble.GetTweenFactor() == 0)
                {
                    _cs_ngui_gamble.Reset();
                    _cs_ngui_gamble.state = 1;
                    _cs_ngui_gamble.visible = false;
                    cs_main.getInstance.getCsAudioM.playBGMusic(3);
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                    _cs_ngui_mario_menu.setWinNum(_cs_ngui_gamble.Bank);
                    GameStateSubject.Instance.SubjectNotify(1000, null);
                }
                else if (_cs_ngui_gamble.GetTweenFactor() == 1.0f)
                {
                    _cs_ngui_gamble.Transitions("Out");
                    if (GameConfig.DEBUG) Debug.Log("過場動畫離開 : 啟動");
                    cs_net_sender_mario.getInstance.SendGambleEnd();
                }
                break;
            default:
                break;
        }
        // Escape asks the server to log out, but only while no message box is shown and the
        // network is connected.
        if (Input.GetKeyDown(KeyCode.Escape) && !cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
        {
            cs_net_sender.getInstance.sendClientAction((uint)ClientActionID.MESSSAGE, (ushort)MessageID.LOGOUT, (ushort)0);
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {   
            _cs_ngui_top_bar.setMenuActive();
        }

        if (_isTournament) {
            _cs_ngui_tournament_inGame.timeUpdate();
        }

        // These panels have no MonoBehaviour of their own, so this scene drives their per-frame
        // updates.
        if (_cs_ngui_club != null) _cs_ngui_club.Update();

        if (_cs_ngui_player_info != null) _cs_ngui_player_info.Update();

        if (_cs_ngui_chat != null) _cs_ngui_chat.Update();
    }

    /// <summary>
    /// Uses fixed-step counters instead of seconds. Each threshold below is a number of FixedUpdate
    /// calls.
    /// </summary>
    void FixedUpdate()
    {
        cs_mario_control scr_mario_control = cs_main.getInstance.getCsMc;
        // Counts fixed steps while auto spin is pending. When AutoSpinDelayFrame is reached, the
        // flag is cleared first, so only one spin is sent per arming.
        if (scr_mario_control.isAutoSpin)
        {
            scr_mario_control.AutoSpinTimer += 1;
            if (scr_mario_control.AutoSpinTimer >= scr_mario_control.AutoSpinDelayFrame)
            {
                scr_mario_control.isAutoSpin = false;
                onSpin(true);
            }
        }
        // Gamble animation steps. States 1, 2 and 6 advance after 25 steps, states 3, 4, 5 and 8
        // after 40, and state 7 after 80. The counter is reset to 0 after each step call.
        switch (_cs_ngui_gamble.anim_state)
        {
            case 0:
                break;
            case 1:
                if(_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.actionProcessTwo();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 2:
                if(_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.actionProcessThree();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 3:
                if(_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFour();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 4:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFive();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 5:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessSuccess();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 8:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFailuer();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 7:
                if (_cs_ngui_gamble.frame < 80)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 80)
                    {
                        _cs_ngui_gamble.setState();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            case 6:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame += 1;
                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.setState();
                        _cs_ngui_gamble.frame = 0;
                    }

                }
                break;
            default:
                break;
        }
        _cs_ngui_player_info.FixedUpdate();
        _cs_ngui_hint.FixedUpdate();
        // News ticker. State 1 shows an item for 2000 steps and then calls FrameOut, and state 2
        // waits 250 steps before the next item. ShowFrame is not reset here.
        switch (_cs_ngui_news.State)
        {
            case 0:
                break;
            case 1:
                if (_cs_ngui_news.ShowFrame < 2000)
                {
                    _cs_ngui_news.ShowFrame += 1;
                    if (_cs_ngui_news.ShowFrame >= 2000)
                    {
                        _cs_ngui_news.FrameOut();
                    }
                }
                break;
            case 2:
                if (_cs_ngui_news.ShowFrame < 250)
                {
                    _cs_ngui_news.ShowFrame += 1;
                    if (_cs_ngui_news.ShowFrame >= 250)
                    {
                        _cs_ngui_news.ShowNextNews();
                    }
                }
                break;
            default:
                break;
        }
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }

        if (_cs_ngui_chat != null)
        {
            _cs_ngui_chat.FixedUpdate();
            // The chat manager's shine flag is one-shot. It is cleared right after the button
            // animation is started.
            if (cs_main.getInstance.getChatMgr.IsIconShine == true)
            {
                _cs_ngui_chat.callChatBtnShine();
                cs_main.getInstance.getChatMgr.IsIconShine = false;
            }
		}
    }

    /// <summary>
    /// Sets both odds displays to the -2 placeholder before the request. setSpinInfo then tweens
    /// them to the server's result.
    /// </summary>
    public void onSpin(bool auto)
    {
        getNguiMarioMenu.leftOdd = -2;
        getNguiMarioMenu.rightOdd = -2;
        cs_net_sender_mario.getInstance.SendSpin(config, auto);
    }

    
    /// <summary>
    /// Plays the own seat's result feedback. The animation depends on the result type (jackpot 1
    /// hit, mega or big result, or other) and on the win size compared with the total bet.
    /// </summary>
    public void OnGetMoney(double fGetMoney, int cBigWinType)
    {
        int seat_id = _playerSelfData.SeatID;
        cs_mario_manager_base scr_mario_manager = _cs_mario_manager[seat_id];
        // Returns early on a negative amount, unless the result is mega, big, or a jackpot 1 hit.
        if (fGetMoney < 0 && scr_mario_manager.GetResultType() != (int)EnumSlotResultType.SLOT_RET_TYPE_MEGA && scr_mario_manager.GetResultType() != (int)EnumSlotResultType.SLOT_RET_TYPE_BIG && !scr_mario_manager._bHitJP1)
        {
            return;
        }
        // For a jackpot 1 hit, any positive amount plays ScatterRun. This branch does not compare
        // the amount with the total bet.
        if (scr_mario_manager._bHitJP1)
        {
            if (cBigWinType >= (int)enumSLOT_GIFT_TYPE.SLOT_GIFT_TYPE_MEGA_WIN)
            {
                scr_mario_manager.OnGetBigWin(fGetMoney, cBigWinType);
                scr_mario_manager.playMarioAnim("ScatterRun");
                scr_mario_manager.playSound_WinLine();
            }
            else if (fGetMoney > 0)
            {
                scr_mario_manager.playMarioAnim("ScatterRun");
                scr_mario_manager.playSound_WinLine();
            }
            else
            {
                scr_mario_manager.playMarioAnim("Idle");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose", true);
            }
        }
        else if (scr_mario_manager.GetResultType() == (int)EnumSlotResultType.SLOT_RET_TYPE_MEGA || scr_mario_manager.GetResultType() == (int)EnumSlotResultType.SLOT_RET_TYPE_BIG)
        {
            if (cBigWinType >= (int)enumSLOT_GIFT_TYPE.SLOT_GIFT_TYPE_MEGA_WIN)
            {
                scr_mario_manager.OnGetBigWin(fGetMoney, cBigWinType);
                scr_mario_manager.playMarioAnim("NormalRun");
                scr_mario_manager.playEffectAnim("Circle");
                scr_mario_manager.playEffectAnim("Star");
                scr_mario_manager.playSound_WinLine();
            }
            else if (fGetMoney > (double)config.BetNow * (double)config.AllBetValue)
            {
                scr_mario_manager.playMarioAnim("NormalRun");
                scr_mario_manager.playEffectAnim("Circle");
                scr_mario_manager.playEffectAnim("Star");
                scr_mario_manager.playSound_WinLine();
            }
            else if (fGetMoney > 0)
            {
                scr_mario_manager.playMarioAnim("Idle");
                scr_mario_manager.playSound_WinLine();
            }
            else
            {
                scr_mario_manager.playMarioAnim("Idle");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose", true);
            }
        }
        else
        {
            if (cBigWinType >= (int)enumSLOT_GIFT_TYPE.SLOT_GIFT_TYPE_MEGA_WIN)
            {
                scr_mario_manager.OnGetBigWin(fGetMoney, cBigWinType);
                scr_mario_manager.playMarioAnim("NormalRun");
                scr_mario_manager.playSound_WinLine();
            }
            else if (fGetMoney > (double)config.BetNow * (double)config.AllBetValue)
            {
                scr_mario_manager.playMarioAnim("NormalRun");
                scr_mario_manager.playSound_WinLine();
            }
            else if (fGetMoney > 0)
            {
                scr_mario_manager.playMarioAnim("Idle");
                scr_mario_manager.playSound_WinLine();
            }
            else
            {
                scr_mario_manager.playMarioAnim("Idle");
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose", true);
            }
        }

        // Other seats' displays are notified for zero and positive amounts, including a zero from
        // a losing spin.
        if (fGetMoney >= 0)
        {
            ArrayList args = new ArrayList();
            args.Add(_playerSelfData.SeatID);
            args.Add(fGetMoney);
            GameStateSubject.Instance.SubjectNotify((int)EnumSendType.OTHER_WIN, args);
        }
    }

    /// <summary>
    /// Plays the celebration on the own seat. It then either re-arms auto spin, so FixedUpdate
    /// fires the next spin after its delay, or ends auto-spin mode and resets the menu counter.
    /// </summary>
    public void OnFinishBigWin(int cBigWinType)
    {
        Debug.Log("OnFinishBigWin");
        _cs_mario_manager[_playerSelfData.SeatID].playMarioAnim("Jump");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Paper");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Circle");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Star");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Light");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Blue");
        // Auto spin continues only while the switch is on and spins remain. Clearing isSpin and
        // setting isAutoSpin restarts the FixedUpdate countdown.
        if (cs_main.getInstance.getCsMc.AutoSpinSwitch && cs_main.getInstance.getCsMc.autoSpinCount > 0)
        {
            cs_main.getInstance.getCsMc.isSpin = false;
            cs_main.getInstance.getCsMc.isAutoSpin = true;
        }
        else
        {
            GameStateSubject.Instance.SubjectNotify(1002, null);
            cs_main.getInstance.getCsMc.AutoSpinSwitch = false;
            cs_main.getInstance.getCsMc.isSpin = false;
            _cs_ngui_mario_menu.initAutoSpinCount(false);
        }
    }

    /// <summary>
    /// Handles another seat's result. A negative seat is ignored, and the big-win display plays
    /// only at mega level or above.
    /// </summary>
    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int nSeat)
    {
        if (nSeat < 0)
        {
            return;
        }
        if (cBigWinType >= (int)enumSLOT_GIFT_TYPE.SLOT_GIFT_TYPE_MEGA_WIN)
        {
            _cs_mario_manager[nSeat].OnGetBigWin(fGetMoney, cBigWinType);
        }
        // Unlike OnGetMoney, this notifies for every amount, including zero and negative values.
        GameStateSubject.Instance.SubjectNotify((int)EnumSendType.OTHER_WIN, new ArrayList { nSeat, fGetMoney });
    }

    /*********調整BET************/
    public void upBetNumber()
    {
        // The seat is bounds-checked because the managers are indexed by seat. The character state
        // is reset before the bet changes.
        int select_seat_id = _playerSelfData.SeatID;
        if (select_seat_id < 0 || select_seat_id >= 5) return;
        _cs_mario_manager[select_seat_id].initMarioState();
        // The level step is limited by the player's money, main level and VIP level. Those limits
        // are applied inside the bet data.
        config.BetLevelUp(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level);
        if (GameConfig.DEBUG) Debug.Log("BetLevel : " + config.BetLevel + " BetNow : " + config.BetNow);
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }
    /// <summary>
    /// Jumps to a given bet index with the same money, level and VIP limits as upBetNumber.
    /// Reconnect restore uses it too.
    /// </summary>
    public void goBetNumber(int targetBet)
    {
        int select_seat_id = _playerSelfData.SeatID;
        if (select_seat_id < 0 || select_seat_id >= 5) return;
        _cs_mario_manager[select_seat_id].initMarioState();
        config.BetLevelTarget(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level, targetBet);
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }
    /// <summary>
    /// Derives a starting bet from the player's money. The money is divided by 81 and then by 300,
    /// raised to at least 10, and capped at BetLimit.
    /// </summary>
    public void ChangeBestBet()
    {
        double fStakeCost = 1;
        cs_player_full_show_info fs_info = _playerSelfData.full_show_info;

        if (config == null)
        {
            Debug.LogError("cs_mario_bet_data is null");
            return;
        }
        // With no player info, the base passed on stays at its initial value of 1.
        if (fs_info != null)
        {
            // Example: 24,300,000 / 81 = 300,000, and / 300 = 1000. That is then capped at
            // BetLimit if the limit is lower. A balance of 243,000 gives 10 and stays at the
            // minimum of 10.
            fStakeCost = fs_info.money / 81 / 300;
            if (fStakeCost <= 10) fStakeCost = 10;
            if (fStakeCost > config.BetLimit) fStakeCost = config.BetLimit;
        }

        config.ChangeBetBaseTo(fStakeCost);
        _cs_ngui_mario_menu.setBetNum(config.BetNow);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
	}
    /// <summary>
    /// Stake index id is converted to a UI slot through STAKE_TO_UI. The displayed value is read
    /// back from the bet data, so any adjustment made inside SetBetValue is shown.
    /// </summary>
    public void setStakeNum(int id, int stake)
    {
        if (config == null)
        {
            Debug.LogError("config is null");
            return;
        }
        config.SetBetValue(id, stake);
        _cs_ngui_mario_menu.setStakeNum(_cs_ngui_mario_menu.STAKE_TO_UI[id], config.GetBetValue(id));
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }
	/// <summary>
	/// Adds one to stake id. Any bounds on the value are applied by SetBetValue, not here.
	/// </summary>
	public void upStakeNum(int id)
    {
        if (config == null)
        {
            Debug.LogError("config is null");
            return;
        }
        config.SetBetValue(id, config.GetBetValue(id) + 1);
        _cs_ngui_mario_menu.setStakeNum(_cs_ngui_mario_menu.STAKE_TO_UI[id], config.GetBetValue(id));
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }
    /// <summary>
    /// Calls the single-argument overloads with 9, unlike the per-index setters above.
    /// </summary>
    public void goMaxStake()
    {
        config.SetBetValue(9);
        _cs_ngui_mario_menu.setStakeNum(9);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }
    public void goMinStake()
    {
        config.SetBetValue(1);
        _cs_ngui_mario_menu.setStakeNum(1);
        _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
    }

    public void danceMario()
    {
        _cs_mario_manager[_playerSelfData.SeatID].playMarioAnim("ScatterRun");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Circle");
        _cs_mario_manager[_playerSelfData.SeatID].playEffectAnim("Star");
    }

    bool testOtherFlag = false;
    IEnumerator testOther()
    {
        testOtherFlag = false;
        yield return new WaitForSeconds(1.0f);
        testOtherRun(_cs_mario_manager[1]);
        yield return new WaitForSeconds(0.8f);
        testOtherRun(_cs_mario_manager[2]);
        yield return new WaitForSeconds(1.0f);
        testOtherRun(_cs_mario_manager[3]);
        yield return new WaitForSeconds(1.2f);
        testOtherRun(_cs_mario_manager[4]);
        yield return new WaitForSeconds(6.0f);
        testOtherFlag = true;
    }

    void testOtherRun(cs_mario_manager_base script)
    {
        int index = Random.Range(0, 3);
        switch (index)
        {
            case 0:
                script.runMario(new int[15]{9, 1, 2, 3, 10, 5, 6, 7, 11, 
                    10, 12, 11, 9, 1, 2 }, new int[2]{2, 3}, new int[2][]{new int[2]{2, 5 },new int[5]{0, 4, 8, 10, 12}});
                break;
            case 1:
                script.runMario(new int[15]{ 1, 2, 11, 3, 11, 4, 11, 5, 6, 7, 
                    11, 8, 10, 9, 11 }, new int[1]{ 4 }, new int[1][]{new int[5]{2, 4, 6, 10, 14}});
                break;
            case 2: default:
                script.runMario(new int[15]{ 1, 12, 2, 12, 10, 12, 12, 7, 12, 
                    12, 12, 12, 9, 12, 2 }, new int[2]{ 5, 6 }, new int[2][]{new int[5]{ 1, 3, 6, 9, 13 }, new int[5]{ 1, 5, 8, 11, 13 }});
                break;
        }
    }

    /// <summary>
    /// Works only when the asset bundle manager exists. It builds the background, the prize object
    /// and the per-seat plates from its buffer, loads the music patch, and creates the paytable.
    /// </summary>
    private void loadPatchData()
    {
        cs_g_assetbundle_manager scr_am = cs_main.getInstance.getCsAM;
        if (scr_am != null)
        {
            GameObject show = _main.transform.Find("main_object").gameObject;

            GameObject cover = scr_am.data_buffer.getBackground;
            GameObject get_background = GameObject.Instantiate(cover) as GameObject;
            get_background.transform.parent = show.transform;
            get_background.transform.localScale = cover.transform.localScale;
            get_background.transform.localPosition = cover.transform.localPosition;

            // The prize object is not parented here. Its first child is always hidden, and its
            // second child is also hidden for game type 1.
            GameObject prize_object = GameObject.Instantiate(scr_am.data_buffer.getPrize) as GameObject;
            prize_object.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            prize_object.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            prize_object.transform.name = "prize_object";
            prize_object.transform.GetChild(0).gameObject.SetActive(false);
            if (_mario_type == 1) prize_object.transform.GetChild(1).gameObject.SetActive(false);

            GameObject plate_obj1 = scr_am.data_buffer.getPlate;
            GameObject plate_obj2 = scr_am.data_buffer.getMarioSlot;

            // Type 1 gives every seat the plain plate and a character. Type 2 also gives a fresh
            // slot-plate instance, to every seat outside tournaments and to the own seat only in
            // tournaments.
            for (int index = 0; index < _mario_game.Length; index++)
            {
				if(_mario_type == 1) {
					_cs_mario_manager[index].initPlate(plate_obj1, null);
					_cs_mario_manager[index].initMarioChar();
				} else if(_isTournament) {
					if(index == _playerSelfData.SeatID) {
						GameObject slotPlate1 = GameObject.Instantiate(plate_obj2) as GameObject;
						_cs_mario_manager[index].initPlate(plate_obj1,slotPlate1);
					} else {
						_cs_mario_manager[index].initPlate(plate_obj1,null);
					}
				}else{
					GameObject slotPlate = GameObject.Instantiate(plate_obj2) as GameObject;
					_cs_mario_manager[index].initPlate(plate_obj1,slotPlate);
				}
            }
            cs_main.getInstance.getCsAudioM.loadPatchData(scr_am.data_buffer.getMusicPatch);

			// The paytable is created only on this path. If the bundle manager is null,
			// _cs_ngui_paytable stays null.
			if(_mario_type == 1) {
				_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_mario");
			}else{
				_cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_mario2");
			}
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
            _cs_ngui_paytable.creatContent(_mario_type);
            // The buffer is cleared after every prefab has been instantiated. The plates and
            // background cannot be read from it again.
            scr_am.clearBuffer();
        }
    }

    /// <summary>
    /// Toggles between the normal layout and the enlarged single-table layout. _full is flipped
    /// first, so the branch below applies the new mode.
    /// </summary>
    public override void changeSize()
    {
        _full = !_full;
        GameObject cover = _main.transform.Find("mario_game_0").gameObject;
        GameObject show = _main.transform.Find("main_object").gameObject;
        GameObject obj_c1 = null;
        GameObject obj_c2 = null;
        // Only type 1 has a character object to resize, so obj_c2 stays null for type 2. The mask
        // is found by the "(Clone)" name that Instantiate gave it in Awake.
        if(_mario_type == 1) {
            obj_c2 = cover.transform.Find("mario_char/marioChar").gameObject;
            obj_c1 = show.transform.Find("main_mario_mask(Clone)").gameObject;
        }else{
            obj_c1 = show.transform.Find("main_mario2_mask(Clone)").gameObject;
        }

        if (_full)
        {
            obj_c1.transform.Find("blackD").gameObject.transform.localPosition = new Vector3(-107.01258f, -65.9f, 16.0f);
            obj_c1.transform.Find("blackL").gameObject.transform.localPosition = new Vector3(-513.3238f, 8.3f, 16.0f);
            obj_c1.transform.Find("blackR").gameObject.transform.localPosition = new Vector3(513.6659f, -16.66974f, 16.0f);
			obj_c1.transform.Find("blackU").gameObject.transform.localPosition = new Vector3(143.5f, 263.6659f, 16.0f);
			obj_c1.transform.Find("mid").gameObject.transform.localPosition = new Vector3(0.09678515f, 98.62731f, 19.0f);

			obj_c1.transform.Find("blackU").gameObject.transform.localScale = new Vector3(107.1f, 23.27f, 1.0f);
			obj_c1.transform.Find("mid").gameObject.transform.localScale = new Vector3(1.045f, 1.0f, 1.0f);

			if(_mario_type == 1) {
				cover.transform.localPosition = new Vector3(-6.1f, 58.2f, 0.0f);
				cover.transform.localScale = new Vector3(1.1f, 1.05f, 1.0f);
				show.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				_main.transform.localPosition = new Vector3(0.0f, -65.0f, 0.0f);
				obj_c2.transform.localPosition = new Vector3(0.9733887f, 1.76f, -3.0f);
				obj_c2.transform.localScale = new Vector3(0.765f, 0.765f, 1.0f);
			}else{
				cover.transform.localPosition = new Vector3( 1.0f, 58.2f, 0.0f);
				cover.transform.localScale = new Vector3(1.1f, 1.0f, 1.0f);
				_main.transform.localPosition = new Vector3(0.0f, -65.0f, 0.0f);
			}

            if (!_isTournament)
            {
                // The other seats are pushed 1000 units down to move them off screen, rather than
                // being deactivated.
                _other_game.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);
            }
            _cs_ngui_news.InGmaeTo("fullMario");
            _cs_ngui_top_bar.setClockPosition(new Vector3(490.0f, 280.0f, 0.0f));
        }
        else
        {
            obj_c1.transform.Find("blackD").gameObject.transform.localPosition = new Vector3(-107.01258f, -57.89081f, 16.0f);
            obj_c1.transform.Find("blackL").gameObject.transform.localPosition = new Vector3(-454.9273f, 8.3f, 16.0f);
            obj_c1.transform.Find("blackR").gameObject.transform.localPosition = new Vector3(463.05165f, -16.66974f, 16.0f);
			obj_c1.transform.Find("blackU").gameObject.transform.localPosition = new Vector3(143.5f, 249.20021f, 16.0f);
			obj_c1.transform.Find("mid").gameObject.transform.localPosition = new Vector3(4.0f, 96.02526f, 19.0f);

			obj_c1.transform.Find("blackU").gameObject.transform.localScale = new Vector3(107.1f, 19.3f, 1.0f);
			obj_c1.transform.Find("mid").gameObject.transform.localScale = new Vector3(.934f, .934f, 1.0f);

            cover.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);
            cover.transform.localScale = new Vector3(0.83f, 0.83f, 0.83f);
            show.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_main.transform.localPosition = new Vector3(-162.0f, 0.0f, 0.0f);

			// Needed because obj_c2 is null for game type 2.
			if(obj_c2 != null) {
				obj_c2.transform.localPosition = new Vector3(0.9733887f, 2.92012f, -3.0f);
				obj_c2.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
			}

            if (!_isTournament)
            {
                _other_game.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }
			if(_mario_type == 2) {
				_cs_ngui_news.InGmaeTo("mario2");
			} else {
				_cs_ngui_news.InGmaeTo("mario");
			}
            _cs_ngui_top_bar.setClockPosition(new Vector3(285.0f, 285.0f, 0.0f));
        }

        // The other-menu or the tournament panel follows the mode change, matching the panel that
        // Awake created for this mode.
        if (!_isTournament)
        {
            _cs_ngui_mario_other_menu.changeMode(_full);
        }
        else
        {
            _cs_ngui_tournament_inGame.changeMode(_full);
        }
		if(_cs_ngui_mario2_slot != null) {
			_cs_ngui_mario2_slot.changeMode(_full);
		}
        _cs_ngui_mario_menu.changeMode(_full);
        _cs_ngui_top_bar.changeFullBtnUIDisplaysInfo(_full);
    }

    /// <summary>
    /// Assumes loadPatchData ran, since the paytable is created only there.
    /// </summary>
    public void showPaytable()
    {
        _cs_ngui_paytable.visible = true;
    }

    /// <summary>
    /// Restores the main table view after the paytable. Menus and the top bar are made visible and
    /// the background music starts again.
    /// </summary>
    public void ShowMario()
    {
        _main.SetActive(true);
        _cs_ngui_paytable.visible = false;
        _cs_ngui_hint.visible = true;
        _cs_ngui_mario_menu.visible = true;
        if (!_full)
        {
			if(_mario_type == 2) {
				_cs_ngui_news.InGmaeTo("mario2");
			} else {
				_cs_ngui_news.InGmaeTo("mario");
			}
            // Returning to the normal layout brings back the other seats' panel outside tournaments.
            if (!_isTournament)
            {
                _other_game.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                _cs_ngui_mario_other_menu.changeMode(false);
            }
        }
        _cs_ngui_top_bar.visible = true;
        cs_main.getInstance.getCsAudioM.playBGMusic(3);
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
    }


    /// <summary>
    /// After a server switch it logs in again, and if the pending scene is the lobby it starts the
    /// loading scene.
    /// </summary>
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG) Debug.Log("從遊戲聽切換server : LOGIN OK");
        cs_net_sender.getInstance.sendLogin();
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }
    public override void onSvrConnectClose(bool is_client_drive)
    {
        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            // Reconnect data is re-armed only if it is already enabled. The saves below run
            // whenever reconnect_data exists.
            reconnect_data.EnableReConnect(7, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
        }
        // These values are what tryBackToReConnectData reads back: the auto-spin switch and count,
        // the bet level and the stake values.
        if (reconnect_data != null)
        {
            reconnect_data.saveReConnectAutoSpin(cs_main.getInstance.getCsMc.AutoSpinSwitch, cs_main.getInstance.getCsMc.autoSpinCount);
            reconnect_data.saveMarioData(cs_main.getInstance.getCsMc.BetData.BetLevel, cs_main.getInstance.getCsMc.BetData.BetValue);
        }
    }

    /// <summary>
    /// In tournaments only the own seat is reset, because the other seats' managers are hidden.
    /// </summary>
    public override void initDisplayInfo(int seat_id)
    {
        if (_isTournament)
        {
            if (seat_id != _playerSelfData.SeatID) return;
        }
        _cs_mario_manager[seat_id].initMarioState();
        return;
    }

    /// <summary>
    /// Seat -1 means the player's own seat. In tournaments other seats' results are dropped,
    /// because their panels are hidden.
    /// </summary>
    public override void setSpinInfo(int seat_id, cs_mario_result_data mario_result_data, long getMoney = -1)
    {
        if (seat_id == -1)
        {
            seat_id = _playerSelfData.SeatID;
        }
        if (!_isTournament)
        {
            _cs_mario_manager[seat_id].runMario(mario_result_data, getMoney);
        }
        else
        {
            if (seat_id == _playerSelfData.SeatID)
            {
                _cs_mario_manager[seat_id].runMario(mario_result_data, getMoney);
            }
        }
        if (seat_id == _playerSelfData.SeatID)
        {
            getNguiMarioMenu.InitSpin();
            // Both odds displays tween linearly over 4/3 seconds. The left value is OddsType % 4 -
            // 1 + 15, and the right is floor(OddsType / 4) - 1 + 15. For OddsType 6 that gives
            // left 16 and right 15.
            HOTween.To(getNguiMarioMenu, 4.0f / 3.0f, new TweenParms().Prop("leftOdd",Mathf.FloorToInt(mario_result_data.OddsType % 4) - 1 + 15).Ease(EaseType.Linear));
            HOTween.To(getNguiMarioMenu, 4.0f / 3.0f, new TweenParms().Prop("rightOdd", Mathf.FloorToInt(mario_result_data.OddsType / 4) - 1 + 15).Ease(EaseType.Linear));
            _cs_ngui_mario_menu.setWinNum(0);
        }
    }

    /// <summary>
    /// Shows or hides the scene UI, for example while another screen covers it. Hiding moves
    /// everything 1000 units down, and showing restores the positions for the current layout mode.
    /// </summary>
    public override void isGoOutsideScene(bool display)
    {
        if (display)
        {
            _cs_ngui_top_bar.setPosition(0.0f, 0.0f);
            _cs_ngui_mario_menu.setPosition(0.0f, 0.0f);
            if (_full)
            {
                if (!_isTournament) _cs_ngui_mario_other_menu.setPosition(0.0f, -1000.0f);
                _main.transform.localPosition = new Vector3(0.0f, -65.0f, 0.0f);
                _other_game.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);
            }
            else
            {
                if (!_isTournament) _cs_ngui_mario_other_menu.setPosition(0.0f, 0.0f);
                _main.transform.localPosition = new Vector3(-162.0f, 0.0f, 0.0f);
                _other_game.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else
        {
            _cs_ngui_top_bar.setPosition(0.0f, -1000.0f);
            _cs_ngui_mario_menu.setPosition(0.0f, -1000.0f);
            if (!_isTournament) _cs_ngui_mario_other_menu.setPosition(0.0f, -1000.0f);
            _main.transform.localPosition = new Vector3(-162.0f, -1000.0f, 0.0f);
            _other_game.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);
        }
    }

    /// <summary>
    /// Waits one frame so Start's bet setup (config and ChangeBestBet) is in place. It then
    /// overwrites the bet index, all nine stakes and the auto-spin state with the saved values.
    /// </summary>
    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        yield return 1;

        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            goBetNumber(reconnect_data.current_bet_index);
            // Restores stake indices 0 to 8 one by one, and updates each UI slot through
            // STAKE_TO_UI.
            for (int i = 0; i < 9; i++) {
                config.SetBetValue(i, reconnect_data.mario_bet_value[i]);
                _cs_ngui_mario_menu.setStakeNum(_cs_ngui_mario_menu.STAKE_TO_UI[i], config.GetBetValue(i));
            }
            _cs_ngui_mario_menu.setTotalNum(config.BetNow * config.AllBetValue);
            if (reconnect_data.autospin_switch) {
                cs_mario_control scr_mario_control = cs_main.getInstance.getCsMc;
                if (scr_mario_control != null) {
                    scr_mario_control.autoSpinCount = reconnect_data.auto_spin_count;
                    _cs_ngui_mario_menu.setAutoSpinCount(true, scr_mario_control.autoSpinCount);
                    scr_mario_control.AutoSpinSwitch = true;
                    // The timer restarts from 0, so the first restored auto spin waits the full
                    // delay. It is armed only if no spin is already running.
                    scr_mario_control.AutoSpinTimer = 0;
                    if (!scr_mario_control.isSpin) {
                        scr_mario_control.isAutoSpin = true;
                    }
                }
            }
            // Disabled after use, so the saved data is applied only once.
            reconnect_data.DisableReConnect();
        }
    }

    /// <summary>
    /// ID of the message type whose auto-skip timer is running; 0 means none. Only one timer runs
    /// at a time.
    /// </summary>
    private int _autoSpinSkipID = 0;

    /// <summary>
    /// Starts or cancels the auto-skip timer for message type _ID. A cancel is ignored unless it
    /// names the active ID, and starting a new one stops any running timer first.
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (enable == false)
        {
            if (_autoSpinSkipID == _ID)
            {
                // The coroutine is started by name, which lets Unity's StopCoroutine(string) stop
                // it.
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
        }
        else
        {
            if (_autoSpinSkipID != 0)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
            }
            // A timer starts only while auto spin is on, the skip setting is enabled and the skip
            // time is positive.
            if (cs_main.getInstance.getCsMc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == true && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    /// <summary>
    /// Skips the open message only if the timer's ID matches, that type's skip flag is set, the
    /// shown message has the expected type, and its object implements the auto-skip interface. It
    /// returns whether the skip was triggered.
    /// </summary>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        if (_autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] == true && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID &&
            cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {
            cs_ngui_message_autospinskip_interface buyobj = null;
            buyobj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (buyobj != null)
            {
                buyobj.checkAutoSpinSkip();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Waits autoSpinSkipTime seconds, then checks again that auto spin and the skip setting are
    /// still on, because either may change during the wait.
    /// </summary>
    private IEnumerator callbackAutoSpinSkipMsg()
    {
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
        if (cs_main.getInstance.getCsMc.AutoSpinSwitch == false || cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == false)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        // Message types 1, 2, 3 and 9 map to the four message IDs below. Any other ID does
        // nothing, and the ID is cleared in every case.
        switch (_autoSpinSkipID)
        {
            case 1:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (short)MessageID.AUTHENTICATIONIDNUMBER);
                break;
            case 2:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (short)MessageID.AUTHENTICATIONPHONENUMBER);
                break;
            case 3:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (short)MessageID.AUTHENTICATIONCREDITCARD);
                break;
            case 9:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (short)MessageID.GETMONEYSMS);
                break;
            default:
                break;
        }
        _autoSpinSkipID = 0;
        yield break;
    }

    /// <summary>
    /// Waits until the end of the first frame so the menu is fully set up. It then resets its
    /// auto-spin counter display to the off state.
    /// </summary>
    private IEnumerator InitAutoSpin()
    {
        yield return new WaitForEndOfFrame();
        if (_cs_ngui_mario_menu != null) _cs_ngui_mario_menu.initAutoSpinCount(false);

    }
}
