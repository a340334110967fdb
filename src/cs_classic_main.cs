/*
 * Runs one classic slot-machine table scene: it builds the player's reels and up to four other
 * seats, creates the on-screen panels, and keeps the player's line, coin and bet choices. Awake
 * reads the table's bet and slot ids, loads the scene prefabs, maps seat ids to display slots and
 * then calls loadPatchData, which must finish before Start because Start uses the paytable it
 * creates. Update and FixedUpdate drive the gamble, news and chat panels and the auto-spin timer.
 * Server callbacks start the reels, save reconnect data and restore it, and the static instance
 * lets other code reach the panels while the scene is alive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_classic_main : cs_proc_base
{
	/// <summary>
	/// Set only at the end of Awake and cleared in OnDestroy, so getInstance returns null during
	/// Awake and after the scene is torn down.
	/// </summary>
	private static cs_classic_main _instance = null;

	/// <summary>
	/// Display slots set in the Inspector: index 0 holds the player's own reels and indexes 1 to 4
	/// hold the other seats; Awake needs exactly five entries.
	/// </summary>
	public GameObject[] _slot_game;
	/// <summary>
	/// Indexed by seat id (0 to 4), not by display slot, so the player's manager is always
	/// _cs_classic_manager[SeatID] wherever it is shown.
	/// </summary>
	private cs_classic_manager[] _cs_classic_manager;
	private cs_slots_machine_config _machineConfig;
	private cs_player_self_data _playerSelfData;
	private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;
	/// <summary>
	/// Active line count; it runs from 1 up to the machine's max_bet_line and is one factor of the
	/// displayed total bet.
	/// </summary>
	private int _current_line_num;
	/// <summary>
	/// Index into _machineConfig.bet_buffer, not the bet value itself; every bet change keeps it
	/// inside the array bounds.
	/// </summary>
	private int _current_bet_index;
	private int _game_id = -1;// 遊戲 ID
	/// <summary>
	/// Upper limit for _current_coin_num; raising the coin count past this value wraps it back to
	/// 1.
	/// </summary>
	private const int _max_coin_num = 3;
	private int _current_coin_num = 1;
	private bool _full = false;// 全螢幕
	/// <summary>
	/// True only when the machine config flag equals 1 and the XML data reports tournaments open;
	/// together with GameConfig.TOURNAMENT_LOBBY it selects the single-seat tournament layout.
	/// </summary>
	private bool _isTournament;
    private cs_ngui_classic_menu _cs_ngui_classic_menu;
	private cs_ngui_classic_other_menu _cs_ngui_classic_other_menu;
	private cs_ngui_top_bar _cs_ngui_top_bar;
	private cs_ngui_player_info _cs_ngui_player_info;
	private cs_ngui_rename _cs_ngui_rename;
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
	private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;	// 活動 - 免費加碼
	private cs_ngui_activity_luckybox _cs_ngui_activity_luckybox;	// 活動 - 幸運寶箱1
	private cs_ngui_gamble _cs_ngui_gamble;
	private cs_ngui_paytable _cs_ngui_paytable;
	private cs_ngui_news _cs_ngui_news;
	private cs_ngui_hint _cs_ngui_hint;
	private cs_ngui_activity _cs_ngui_activity;
	private cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;
	private cs_ngui_club _cs_ngui_club;
	private cs_ngui_chat _cs_ngui_chat;

	private GameObject _stick;
    private GameObject _main;
	private GameObject _other_game;	// 玩家以外的容器
	private GameObject[] _plat_for_prize;	// 特殊狀態
	private cs_classic_effect[] _effect;	// 特效

    private IClassicMask m_mask;	// 遮罩

	/// <summary>
	/// Reel panel offsets keyed by slot id; loadPatchData copies the six values in order to the own
	/// seat's manager as OP_X, OP_Y, OFF_X, OFF_Y, then _width and _height cast to int, so the slot
	/// id must be one of these keys.
	/// </summary>
	private Dictionary<int,float[]> _map_exception_slot_panel_offset = new Dictionary<int, float[]> 
	{ 
		{ 7, new float[] {		// 天空樂園
			-258f,		//	_OP_X
			200,		//	_OP_Y
			266f,		//	_OFF_X
			-160f,		//	_OFF_Y
			3,			//	_width
			3,			//	_height
			}
		},
		{ 75, new float[] {		// 瘋狂礦坑
			-251f,		//	_OP_X
			200,		//	_OP_Y
			266f,		//	_OFF_X
			-160f,		//	_OFF_Y
			3,			//	_width
			3,			//	_height
			}
		},
		{ 83, new float[] {		// 閃亮鑽石
			-320f,		//	_OP_X
			128,		//	_OP_Y
			286f,		//	_OFF_X
			-163f,		//	_OFF_Y
			3,			//	_width
			3,			//	_height
			}
		},
	};

	#region UI get CLASS info
	public int Current_line_num { get { return _current_line_num; } }
	public int Current_bet_index { get { return _current_bet_index; } }
	public int CurrentCoinNum { get { return _current_coin_num; } }
	public cs_ngui_classic_menu getNguiClassicMenu { get { return _cs_ngui_classic_menu; } }
	public cs_ngui_classic_other_menu getNguiClassicOtherMenu { get { return _cs_ngui_classic_other_menu; } }
	public cs_ngui_top_bar getNguiTopBar { get { return _cs_ngui_top_bar; } }
	public cs_ngui_player_info getNguiPlayerInfo { get { return _cs_ngui_player_info; } }
	public cs_ngui_rename getNguiRename { get { return _cs_ngui_rename; } }
	public cs_ngui_InAppPurchase getNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }
	public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound { get { return _cs_ngui_activity_money_rebound; } }
	public cs_ngui_activity_luckybox getNguiActivityLuckyBox { get { return _cs_ngui_activity_luckybox; } }
	public cs_ngui_gamble getNguiGambel { get { return _cs_ngui_gamble; } }
	public cs_ngui_paytable getNguiPayTable { get { return _cs_ngui_paytable; } }
	public cs_ngui_news getNguiNews { get { return _cs_ngui_news; } }
	public cs_ngui_hint getNguiHint { get { return _cs_ngui_hint; } }
	public cs_ngui_activity getNguiActivity { get { return _cs_ngui_activity; } }
	public cs_ngui_tournament_inGame getNguiTournamentInGame { get { return _cs_ngui_tournament_inGame; } }
	public cs_ngui_club getNguiClub { get { return _cs_ngui_club; } }
	public cs_ngui_chat getNguiChat { get { return _cs_ngui_chat; } }
	public bool isFullScreen() { return _full; }
	#endregion

	/// <summary>
	/// Returns the live scene instance; in debug builds a null result is logged as an error so
	/// early or late callers show up.
	/// </summary>
	public static cs_classic_main getInstance
	{
		get
		{
			if (_instance == null && GameConfig.DEBUG)
				Debug.LogError("classic_main instance == null");
			return _instance;
		}
	}

	#region MonoBehaviour
	/// <summary>
	/// Build order matters: configuration and bet data come first, then panels, reels, seat mapping
	/// and top-level UI, then loadPatchData, and _instance is published last.
	/// </summary>
	void Awake()
	{
		// 初始化動畫系統
		HOTween.Init(
			true,	// 使用豐富化的效果
			true,	// 遊戲執行時可以重新設定動畫數值
			true	// 報告警告
		);

		_playerSelfData = cs_player_self_data.getInstance;
		_machineConfig = cs_main.getInstance.getCsClassic.getMachineConfig;

		// The table's bet id resolves to a slot id, and that slot id selects the mask, the bet
		// settings and the panel offsets.
		int _bet_id = (int)_playerSelfData.table_Info.getBetID();
		int _slot_id = cs_xml_data.getInstance.getSlotID (_bet_id);

		_game_id = _playerSelfData.table_Info.game_id;
		_betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet (_game_id, _slot_id);

		// A config value of 1 turns tournaments on only while the XML data also reports them open;
		// any other value leaves _isTournament false.
		int _enable_tournament = _machineConfig.isTournament;
		if(_enable_tournament == 1 && cs_xml_data.getInstance.isTournamentOpen()) {
			_isTournament = true;
		}

		int _max_line_num = _machineConfig.max_bet_line;
		if(_max_line_num == -1)
			Debug.LogError("light num error : " + _max_line_num);
		if(GameConfig.DEBUG)
			Debug.Log ("light num error : " + _max_line_num);
		_main = GameObject.Find ("slot_main_game");
		_other_game = GameObject.Find ("slot_other_game");

		_cs_ngui_classic_menu = new cs_ngui_classic_menu (_slot_id);
		_cs_ngui_classic_menu.create (DefNguiNameID.CLASSIC_MENU);

		// The other-seat menu exists only outside the tournament lobby layout, and every later use
		// of it is guarded by this same condition.
		if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY) {
			_cs_ngui_classic_other_menu = new cs_ngui_classic_other_menu ();
			_cs_ngui_classic_other_menu.create (DefNguiNameID.SLOT_OTHER_MENU);
		}

		_cs_ngui_news = new cs_ngui_news ("slot_main");
		_cs_ngui_news.create (DefNguiNameID.NEWS);

		_cs_ngui_hint = new cs_ngui_hint (cs_main.getInstance.getCsHm);
		_cs_ngui_hint.create (DefNguiNameID.HINT);

		if(GameConfig.TOURNAMENT_LOBBY && _isTournament) {
			int _tournament_type = _machineConfig.tournamentType;
			_cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame (_tournament_type, _playerSelfData.game_id);
			_cs_ngui_tournament_inGame.create (DefNguiNameID.TOURNAMENT_INGAME);
		}

		GameObject _main_object = _main.transform.Find ("main_object").gameObject;

		// 設定遊戲場景
        string _background_path = string.Empty;
		// The mask chosen by slot id supplies the prefab paths for the main and background scenes,
		// the reel prefab name and, later, the materials.
		ClassMaskFactory _mask_factory = new ClassMaskFactory ();
        m_mask = _mask_factory.createMask (_slot_id);
        _background_path = m_mask.getPathMainMask();

		GameObject _background_prefab = ResourcesBundleLoader.Load(_background_path) as GameObject;
		GameObject _background_game = (GameObject)GameObject.Instantiate (_background_prefab);
		_background_game.transform.parent = _main_object.transform;
		_background_game.transform.localPosition = _background_prefab.transform.localPosition;
		_background_game.transform.localScale = _background_prefab.transform.localScale;
		// The lever sprite inside the background prefab; setSpinInfo plays its animation when the
		// player's spin starts.
		_stick = _background_game.transform.Find ("stick").gameObject;

        // 設定背景遊戲場景
        string _other_background_path = m_mask.getPathOtherMask();
		GameObject _other_background_prefab = ResourcesBundleLoader.Load(_other_background_path) as GameObject;
		GameObject _other_background_game = (GameObject)GameObject.Instantiate (_other_background_prefab);
		_other_background_game.transform.parent = _other_game.transform;
		_other_background_game.transform.localPosition = _other_background_prefab.transform.localPosition;
		_other_background_game.transform.localScale = _other_background_prefab.transform.localScale;

		// 其他座位的位置與縮放
		for(int i = 1; i < _slot_game.Length; i++) 
		{
			// Other-seat slots are moved down by 10 units and shrunk to 22 %, so they appear as
			// small previews next to the player's reels.
			Vector3 _loc = _slot_game[i].transform.localPosition;
			_slot_game[i].transform.localPosition = new Vector3(_loc.x,_loc.y - 10f,_loc.z);
			_slot_game[i].transform.localScale = new Vector3(0.22f,0.22f,0.22f);
		}

		// A wrong slot count stops Awake here, so the reels, top bar, gamble panel and
		// loadPatchData are never set up for that scene.
		if(_slot_game.Length != 5)
		{
			Debug.LogError("座位與物件數量不符合");
			return;
		}

        _cs_classic_manager = new cs_classic_manager[5];
		_effect = new cs_classic_effect[5];
        // 拉王控制
        string _wheel_path = m_mask.getSlotGameName();
        string _panel_path = "_prefab/sm2/inGame/panel_slot_line_"+_max_line_num;
		GameObject _wheel = (GameObject)ResourcesBundleLoader.Load(_wheel_path);
		// Next free display slot for another seat; it starts at 1 because slot 0 is kept for the
		// player.
		int temp = 1;
		for(int i = 0; i < 5; i++) 
		{
			GameObject _mask_game = (GameObject)GameObject.Instantiate(_wheel);
			// The player's seat always goes to display slot 0. For example, with SeatID 2, seats
			// 0, 1, 3 and 4 take slots 1 to 4 and bind other-menu boxes 0 to 3.
			if(i == _playerSelfData.SeatID)
			{
				_mask_game.transform.parent = _slot_game[0].transform;
				if(GameConfig.DEBUG)
					Debug.Log("Seat id/Mang id : " + i + "/" + 0);
			}
			else if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
			{
				// temp-1 converts the display slot into the other-seat menu's 0-based box index
				// before temp moves on.
				_mask_game.transform.parent = _slot_game[temp].transform;
				if(GameConfig.DEBUG)
					Debug.Log("Seat id/Mang id : " + i + "/" + temp);
				// 建立JACKPOT框
				_cs_ngui_classic_other_menu.bindFromSeatID(i, (temp-1));
				temp += 1;
			}
			_mask_game.transform.localScale = _wheel.transform.localScale;
			_mask_game.transform.localPosition = _wheel.transform.localPosition;
			// In the tournament lobby layout, other seats still get a reel object and manager
			// here, but it is not parented under any display slot.
			_cs_classic_manager[i] = _mask_game.GetComponent<cs_classic_manager>();
			_cs_classic_manager[i].bindSlotPrizeManager();
			_cs_classic_manager[i].seatID = i;
		}

		// 初始化 TOP_BAR
		_cs_ngui_top_bar = new cs_ngui_top_bar (true);
		_cs_ngui_top_bar.create (DefNguiNameID.TOP_BAR);
		_cs_ngui_player_info = new cs_ngui_player_info ();
		_cs_ngui_player_info.create (DefNguiNameID.PLAYER_INFO);
		_cs_ngui_rename = new cs_ngui_rename ();
		_cs_ngui_rename.create (DefNguiNameID.RENAME, false);
		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase ();
		_cs_ngui_InAppPurchase.create (DefNguiNameID.IN_APP_PURCHASE);

		// The money-rebound and lucky-box panels are created only when their activity button state
		// is 1, which is why later calls check them for null.
		if (cs_xml_data.getInstance.getActBtnData(6).getState == 1)
		{
			_cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound ();
			_cs_ngui_activity_money_rebound.create (DefNguiNameID.ACTIVITY_MONEY_REBOUND);
		}

		if (cs_xml_data.getInstance.getActBtnData(8).getState == 1)
		{
			_cs_ngui_activity_luckybox = new cs_ngui_activity_luckybox ();
			_cs_ngui_activity_luckybox.create (DefNguiNameID.ACTIVITY_LUCKYBOX);
			cs_net_sender.getInstance.sendClientAction(0x42, 0, 0);
		}


		_cs_ngui_gamble = new cs_ngui_gamble ();
		_cs_ngui_gamble.create (DefNguiNameID.GAMBLE);

		if(cs_main.getInstance.getCsActivityManager.isActivityTime()) {
			_cs_ngui_activity = new cs_ngui_activity (cs_main.getInstance.getCsActivityManager, false);
			_cs_ngui_activity.create (DefNguiNameID.ACTIVITY);
		}

		_cs_ngui_club = new cs_ngui_club ();
		_cs_ngui_club.create (DefNguiNameID.CLUB);
		_cs_ngui_chat = new cs_ngui_chat(true);
		_cs_ngui_chat.create (DefNguiNameID.CHAT);

		_plat_for_prize = new GameObject[4];
		// 下載遊戲資源
		loadPatchData ();

		// 觀察者設定
		cs_main.getInstance.getPM.objProcNow = this;
		// Publishing the instance last means panels created above cannot reach this class through
		// getInstance while Awake runs.
		_instance = gameObject.GetComponent<cs_classic_main> ();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start sets the default stake (maximum coins, maximum lines and a suggested bet), resets
		// auto-spin, refreshes the seat data and may restore a reconnect session.
		_playerSelfData.canGetDayReward = false;

		cs_main _cs_main = cs_main.getInstance;
		_cs_main.getCsHm.start(true);
		// 設定背景音樂
		_cs_main.getCsAudioM.playBGMusic (3);
		_cs_main.getCsAudioM.closeBGMusicVol (false);

		int _bet_id = (int)_playerSelfData.table_Info.getBetID();
		int _slot_id = cs_xml_data.getInstance.getSlotID (_bet_id);

		// 初始化線數、下注、選賽程
		_current_coin_num = _max_coin_num;
		// The coin count starts at the maximum of 3 rather than at the field's initial value of 1.
		_cs_ngui_classic_menu.setCoinNum (_max_coin_num);

		// 設定 paytable 內容, 必須在 loadpatchdata() 後再來呼叫
		_cs_ngui_paytable.updateClassicInfo (_slot_id);// 匯率有變動在 loadPatchData()裡呼叫此函式

		_current_line_num = _machineConfig.max_bet_line;
		_cs_ngui_classic_menu.setLineNum (_current_line_num);
		// The suggested bet index is the highest usable bet that fits the player's money; see
		// getSuggestBet.
		_current_bet_index = getSuggestBet();
		_cs_ngui_classic_menu.setBetNum ((int)_machineConfig.bet_buffer [_current_bet_index]);
		// The displayed total is bet × lines × coins; for example a bet of 100 on 9 lines with 3
		// coins shows 2700.
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);

		_cs_main.getCsClassic.isAutoSpin = false;
		_cs_main.getCsClassic.AutoSpinSwitch = false;
		_cs_ngui_classic_menu.initAutoSpinCount (false);

		// 快速轉動按鈕開啟
		StartCoroutine(FastSpinOn());

		// 重整遊戲資料(次數)
		cs_net_sender_slots.getInstance.sendAction(enum_classic_action.RESTART_INFO, 0, 0);

		// 重刷遊戲顯示資料(映射表需要在初始化時納入計算, 包含自己連續送出轉動時的資料)
		for (int i = 0; i < 5; i++)
		{
			// Each seat's net id is looked up; the player's own seat triggers a level and money
			// refresh, and any other non-zero net id triggers a spectator refresh.
			var net_id = _cs_main.getCsClassic.getNetIdFromSeatId[i];

			if (net_id == _playerSelfData.net_id)
			{
				PlayInfoSubject.Instance.SubjectNotify(
					1000,// 更新個人大廳資料
					new System.Collections.ArrayList {
						_playerSelfData.net_id,
						_playerSelfData.full_show_info.main_level,
						0
					}
				);
				PlayInfoSubject.Instance.SubjectNotify(
					1001,// 更新金幣資料
					new System.Collections.ArrayList {
						_playerSelfData.net_id,
						_playerSelfData.full_show_info.money
					}
				);
			}
			else if(net_id != 0 )
			{
				// A seat id of -1 means no mapping was found for that net id, and no notification
				// is sent for it.
				var seat_id_get = _cs_main.getCsClassic.getSeatIdFromNetId(net_id);

				if(seat_id_get != -1)
				{
					InGameTableSubject.Instance.SubjectNotify(
						1000,// 更新遊戲內旁觀區資料
						new System.Collections.ArrayList {
							net_id,
							seat_id_get
						}
					);
				}
			}
		}

		// 斷線重連, 只會在連線成功且玩法正確的場景執行一次
		cs_reconnect_data _reconnect_data = cs_main.getInstance.getReConnectData;
		if(_reconnect_data != null && _reconnect_data.isEnableReConnect)
		{
			// The session is restored only when the saved game id is 14 and the saved bet id
			// equals this table's bet id; in every other case reconnect is disabled so it is not
			// tried again.
			if(_reconnect_data.lastGameID == 14 
			&& _reconnect_data.lastBetID == (long)_playerSelfData.table_Info.getBetID())
			{
				StartCoroutine(tryBackToReConnectData(_reconnect_data, _slot_id));
			}
			else
			{
				_reconnect_data.DisableReConnect();
			}
		}
	}
	
	/// <summary>
	/// Teardown stands the player up first, then destroys each panel that Awake created, using the
	/// same guards as creation, and ends by stopping sounds and tweens.
	/// </summary>
	void OnDestroy ()
	{
		// 執行客戶端玩家離開遊戲
		cs_main.getInstance.getCsClassic.selfStandUp ();

		_cs_ngui_classic_menu.destroy ();
		if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
			_cs_ngui_classic_other_menu.destroy ();
		_cs_ngui_top_bar.destroy ();
		_cs_ngui_player_info.destroy ();
		_cs_ngui_rename.destroy ();
		_cs_ngui_InAppPurchase.destroy ();
		_cs_ngui_gamble.destroy ();
		_cs_ngui_paytable.destroy ();
		if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
			_cs_ngui_tournament_inGame.destroy ();
		_cs_ngui_news.destroy ();
		_cs_ngui_hint.destroy ();
		// The activity panel exists only if the activity window was open during Awake.
		if(_cs_ngui_activity != null)
			_cs_ngui_activity.destroy ();
		_cs_ngui_club.destroy();
		if(_cs_ngui_activity_money_rebound != null)
			_cs_ngui_activity_money_rebound.destroy();
		if(_cs_ngui_activity_luckybox != null)
			_cs_ngui_activity_luckybox.destroy();
		_cs_ngui_chat.destroy();
		cs_main.getInstance.getCsMM.checkClearMessage ();

		cs_main.getInstance.getCsAudioM.unloadPatchData ();
		cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_big_win_copper");
		cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_big_win_silver");
		cs_main.getInstance.getCsAudioM.stopEffectSound ("slot_mega_win");
		cs_main.getInstance.getCsAudioM.stopEffectSound ("effect_jackpot_sound");

		// 注意！當場景切換時要清除所有動畫
		HOTween.Pause();	// 暫停所有動畫
		HOTween.Kill();		// 清除所有動畫

		// Clearing the instance lets getInstance report the scene as gone to any code that runs
		// after teardown.
		_instance = null;
		if(GameConfig.DEBUG)
			Debug.Log ("in game was destroyed");
	}

	void Update ()
	{
		// The coroutine clears testOtherFlag as soon as it starts, so at most one run is active;
		// it sets the flag again after its final wait.
		if(testOtherFlag && !_full)
		{
			StartCoroutine("testOther");
		}

		// Gamble panel state machine polled each frame: states 2 and 3 re-enable the buttons and
		// drop to idle state 1, and states 4 and 5 wait for the exit transition to finish.
		switch (_cs_ngui_gamble.state)
		{
		case 0:	// gamble_win_bg 有動,換下一個按鈕 
			break;
		case 1:	//	什麼都不做
			break;
		case 2:	//	重設選單
			_cs_ngui_gamble.setButtonState(true);
			_cs_ngui_gamble.state = 1;
			break;
		case 3:	//	重設選單
			_cs_ngui_gamble.setButtonState(true);
			_cs_ngui_gamble.setSelectButton(false);
			_cs_ngui_gamble.state = 1;
			break;
		case 4:
		case 5: // 過場動畫 1.2	Trans->Act->Game->Trans
			if(GameConfig.DEBUG)
				Debug.Log ("過場動畫離開進度 : " + _cs_ngui_gamble.GetTweenFactor());
			// A tween factor of 0 means the exit transition has finished, so the panel is reset
			// and hidden, the background music restarts and the gamble bank is shown as the win.
			if(_cs_ngui_gamble.GetTweenFactor() == 0)
			{
				_cs_ngui_gamble.Reset();
				_cs_ngui_gamble.state = 1;	// 什麼都不做
				_cs_ngui_gamble.visible = false;
				// 解除動態之後,要開啟BGM聲效
				cs_main.getInstance.getCsAudioM.playBGMusic (3);
				cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
				_cs_ngui_classic_menu.setWinNum (_cs_ngui_gamble.Bank, true);
				GameStateSubject.Instance.SubjectNotify (
					1000,// 切換遊戲模式(免費、punch、動態開啟時賠率需要調整)
					null
				);
			}	
			else if(_cs_ngui_gamble.GetTweenFactor() == 1)
			{
				// A factor of exactly 1 starts the "Out" transition; any value in between leaves
				// the state alone until a later frame.
				_cs_ngui_gamble.Transitions("Out");
				if(GameConfig.DEBUG)
					Debug.Log ("過場動畫離開 : 啟動");
			}
			break;
		}

		// Back or Escape asks the server to pause, but only when no message box is active and the
		// network is connected.
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			// 不是 tips 或 message
			if(!cs_main.getInstance.getCsMM.isWorkMsg () && cs_net_sender.getInstance.isNetConnected ())
			{
				cs_net_sender.getInstance.sendClientAction (enum_action.client_action_set_pause, enum_set_pause.set_pause_request_pause, 0);
			}
        }

		if(Input.GetKeyDown(KeyCode.Menu))
		{
			_cs_ngui_top_bar.setMenuActive ();
		}

		// The tournament panel clock ticks only in the tournament lobby layout, where that panel
		// exists.
		if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
			_cs_ngui_tournament_inGame.timeUpdate();

		if(_cs_ngui_club != null)
			_cs_ngui_club.Update ();
		if (_cs_ngui_player_info != null) {
			_cs_ngui_player_info.Update ();
		}
		if(_cs_ngui_chat != null)
			_cs_ngui_chat.Update ();
	}

	void FixedUpdate ()
	{
		cs_classic_control _script_classic = cs_main.getInstance.getCsClassic;
		// Auto-spin counts fixed steps until AutoSpinDelayFrame is reached, then clears isAutoSpin
		// so the next spin fires only once, and sends it as automatic.
		if(_script_classic.isAutoSpin)
		{
			_script_classic.AutoSpinTimer++;

			if(_script_classic.AutoSpinTimer >= _script_classic.AutoSpinDelayFrame)
			{
				_script_classic.isAutoSpin = false;
				onSpin(true, _script_classic.isFastSpin);
			}
		}

		// Each gamble animation state counts fixed steps up to a limit (25, 40 or 80), calls the
		// next step once and resets frame to 0 for that next step.
		switch (_cs_ngui_gamble.anim_state)
		{
		case 0:	// 動畫結束
			break;
		case 1:	// 開始順序動畫控制
			if(_cs_ngui_gamble.frame < 25)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 25)
				{
					_cs_ngui_gamble.actionProcessTwo();	// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 2:	// 繼續順序動畫控制
			if(_cs_ngui_gamble.frame < 25)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 25)
				{
					_cs_ngui_gamble.actionProcessThree();	// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 3:	// 贏線
			if(_cs_ngui_gamble.frame < 40)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 40)
				{
					_cs_ngui_gamble.actionProcessFour();	// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 4:	// 輸線
			if(_cs_ngui_gamble.frame < 40)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 40)
				{
					_cs_ngui_gamble.actionProcessFive();		// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 5:	// 猜中的動畫
			if(_cs_ngui_gamble.frame < 40)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 40)
				{
					_cs_ngui_gamble.actionProcessSuccess();		// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 8:	// 猜錯的動畫
			if(_cs_ngui_gamble.frame < 40)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 40)
				{
					_cs_ngui_gamble.actionProcessFailuer();		// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 7:	// 重组動畫 (punch猜錯)
			if(_cs_ngui_gamble.frame < 80)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 80)
				{
					_cs_ngui_gamble.setState();		// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 6:	// 重组動畫 (punch猜中)
			if(_cs_ngui_gamble.frame < 25)
			{
				_cs_ngui_gamble.frame++;
				if(_cs_ngui_gamble.frame >= 25)
				{
					_cs_ngui_gamble.setState();		// 完成後執行()
					_cs_ngui_gamble.frame = 0;
				}
			}
			break;
		}

		_cs_ngui_player_info.FixedUpdate ();
		_cs_ngui_hint.FixedUpdate ();
		if(_cs_ngui_activity_money_rebound != null)
			_cs_ngui_activity_money_rebound.FixedUpdate ();
		if(_cs_ngui_activity_luckybox != null)
			_cs_ngui_activity_luckybox.FixedUpdate ();

		// News cycle: state 1 keeps an item on screen for 2000 fixed steps before FrameOut, and
		// state 2 waits 250 steps before ShowNextNews.
		switch (_cs_ngui_news.State)
		{
		case 0:	// 跑馬燈 == 正在更新或空閒
			break;
		case 1:	// 顯示一段時間
			if(_cs_ngui_news.ShowFrame < 2000)
			{
				_cs_ngui_news.ShowFrame++;
				if(_cs_ngui_news.ShowFrame >= 2000)
				{
					_cs_ngui_news.FrameOut();
				}
			}
			break;
		case 2:	// 顯示下一則公告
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
		if(_cs_ngui_chat != null) {
			_cs_ngui_chat.FixedUpdate ();
			// The chat manager's shine flag is consumed here: the icon flashes once and the flag
			// is cleared so the flash is not repeated.
			if(cs_main.getInstance.getChatMgr.IsIconShine) {
				_cs_ngui_chat.callChatBtnShine();
				cs_main.getInstance.getChatMgr.IsIconShine = false;
			}
		}
	}
	#endregion
	#region INPUT EVENT
	// 送出轉動的訊息
	public void onSpin(bool auto)
	{
		// The spin request sends the bet value looked up from bet_buffer, not the bet index.
		cs_net_sender_slots.getInstance.sendSpin (_current_line_num, (int)_machineConfig.bet_buffer [_current_bet_index], _current_coin_num, auto);
	}
	public void onSpin(bool auto, bool fastspin)
	{
		cs_net_sender_slots.getInstance.sendSpin (_current_line_num, (int)_machineConfig.bet_buffer [_current_bet_index], _current_coin_num, auto, fastspin);
	}

	/// <summary>
	/// Every line, coin and bet change is ignored unless SeatID is 0 to 4, and it clears the seat's
	/// reel state before applying the new value.
	/// </summary>
	public void upLineNumber()
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		_current_line_num++;
		if(_current_line_num > _machineConfig.max_bet_line)
			_current_line_num = 1;

		_cs_classic_manager [_currentSeat].setBetLight (_current_line_num, false);
		_cs_ngui_classic_menu.setLineNum (_current_line_num);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);
	}

	public void goLineNumber(int targetLine)
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		_current_line_num = targetLine;
		// Targets above the maximum are clamped to it; the second setBetLight argument is false
		// only in this clamped case.
		if(_current_line_num > _machineConfig.max_bet_line) {
			_current_line_num = _machineConfig.max_bet_line;
			_cs_classic_manager [_currentSeat].setBetLight (_current_line_num, false);
		} else
			_cs_classic_manager [_currentSeat].setBetLight (_current_line_num, true);
		
		_cs_ngui_classic_menu.setLineNum (_current_line_num);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);

	}

	public void maxLineNumber() 
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		_current_line_num = _machineConfig.max_bet_line;

		_cs_classic_manager [_currentSeat].setBetLight (_current_line_num, false);
		_cs_ngui_classic_menu.setLineNum (_current_line_num);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);
	}

	public void upCoinNumber(bool allCounter)
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		// Adding one wraps 3 to 1, while allCounter forces 3; because the wrap test comes after,
		// allCounter at 3 keeps 3.
		_current_coin_num++;
		if(allCounter) _current_coin_num = _max_coin_num;
		if(_current_coin_num > _max_coin_num)
			_current_coin_num = 1;

		_cs_ngui_classic_menu.setCoinNum (_current_coin_num);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);

		int _bet_id = (int)_playerSelfData.table_Info.getBetID();
		int _slot_id = cs_xml_data.getInstance.getSlotID (_bet_id);

		// The paytable is refreshed because the coin count changed.
		_cs_ngui_paytable.updateClassicInfo (_slot_id);// 匯率有變動在 loadPatchData()裡呼叫此函式
	}

	public void goCoinNumber(int targetCoin)
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		// Targets above 3 become 1; any other target is stored unchanged.
		_current_coin_num = targetCoin;
		if(_current_coin_num > _max_coin_num)
			_current_coin_num = 1;

		_cs_ngui_classic_menu.setCoinNum (_current_coin_num);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);

	}

	public void upBetNumber()
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		// The index moves up one step and wraps to 0 when it passes the end of bet_buffer or lands
		// on a bet the player's level and VIP level do not unlock.
		_current_bet_index++;
		if(GameConfig.DEBUG)
			Debug.Log (_current_bet_index);

		// 提高protectrol無法使用的bet
		if(_current_bet_index >= _machineConfig.bet_buffer.Length || 
			!isBetUsable(_machineConfig.bet_buffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, 
				_playerSelfData.vip_level, false))
		{
			_current_bet_index = 0;
		}
		
		_cs_ngui_classic_menu.setBetNum ((int)_machineConfig.bet_buffer [_current_bet_index]);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer [_current_bet_index] * _current_line_num * _current_coin_num);
	}

	public void goBetNumber(int targetBet)
	{
		int _currentSeat = _playerSelfData.SeatID;
		if(_currentSeat < 0 || _currentSeat >= 5)
			return;

		_cs_classic_manager [_currentSeat].initSlotState (0);

		// 跳的數字比現在還要小
		if(targetBet < _current_bet_index)
			_current_bet_index = targetBet;
		// 跳的數字比現在還要大
		else 
		{
			bool isMax = false;
			// A higher target is approached one step at a time: the index is clamped to the last
			// entry and, if that bet is not unlocked, stepped down until it is. For example, with
			// 4 bets, index 1 and target 6, the index reaches 3 and then stops.
			while(_current_bet_index < targetBet)
			{
				_current_bet_index++;
				if(_current_bet_index >= _machineConfig.bet_buffer.Length) {
					_current_bet_index = _machineConfig.bet_buffer.Length - 1;
					isMax = true;
				}
					
				// protactedol 所有Bet已經預先檢查完畢, 所以使用繼續往下檢查的方式代替LOOP
				while(!isBetUsable(_machineConfig.bet_buffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, _playerSelfData.vip_level, false))
				{
					_current_bet_index--;
					isMax = true;
				}
				
				// isMax ends the climb after a clamp or a step down, so the index never goes back
				// past a bet that is locked.
				if(isMax)
					break;
			}
		}

		_cs_ngui_classic_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
		_cs_ngui_classic_menu.setTotalNum ((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
	}

	// 檢查BET是否可使用
	private bool isBetUsable(uint bet_value, int main_level, int vip_lv, bool isSafeBettingCheck = true)
	{
		// Returns false when the bet has no settings entry; any bet at or below the buy-play bet
		// is allowed whatever the player's level.
		var _bet_set = getBetsData(bet_value);
		if(_bet_set == null)
			return false;

		// if play for prize
		if (cs_xml_data.getInstance.getBuyPlayBet () >= bet_value)
			return true;

		// Condition 1 needs the level or the VIP level to be high enough, condition 2 needs both;
		// any other condition value logs an error and rejects the bet.
		switch (_bet_set.condition)
		{
		case 1://DefGameState.HONESTY_GAMESTATE_OR:
			if(main_level >= _bet_set.lv || vip_lv >= _bet_set.vip_lv)
			{
				// With isSafeBettingCheck set, bets of 200000 or more must also pass the
				// money-based check below.
				if(isSafeBettingCheck && bet_value >= 200000)
					return checkSafeBettingStandard(bet_value);
				else
					return true;
			}
			break;
		case 2://DefGameState.HONESTY_GAMESTATE_AND:
			if(main_level >= _bet_set.lv && vip_lv >= _bet_set.vip_lv)
			{
				if(isSafeBettingCheck && bet_value >= 200000)
					return checkSafeBettingStandard(bet_value);
				else
					return true;
			}
			break;
		default:
			Debug.LogError("BetSettingDatas there is no such open condition");
			return false;
		}

		return false;
	}

	// 根據taget尋找對應的bet資料
	private cs_bet_setting_data_xml getBetsData(uint targetBetValue) 
	{
		if (_betSettingDatas.ContainsKey(targetBetValue))
			return _betSettingDatas[targetBetValue];
		else
		{
			Debug.LogError("_betSettingDatas do not have this bet");
			return null;
		}
	}

	private bool checkSafeBettingStandard(uint bet_value)
	{
		// Rounds affordable = money / (max_bet_line × bet). For example, 9 lines at a bet of
		// 200000 cost 1,800,000 per round, so 30,000,000 coins give 16 rounds, which is below 20,
		// queues a warning message and rejects the bet.
		int _total_enable_play_round = _machineConfig.max_bet_line * (int)bet_value;
		int _can_play_round = (int)(_playerSelfData.full_show_info.money / _total_enable_play_round);
		if (_can_play_round < 20) {
			ArrayList _msg_list = new ArrayList();
			_msg_list.Add(0);
			_msg_list.Add(2031);
			_msg_list.Add(true);
			_msg_list.Add(new object[]{20, bet_value});
			cs_main.getInstance.getCsMM.addMessage(1, _msg_list, MsgUniqueType.TOURNAMENT);
			return false;
		} else
			return true;
	}

	private bool testOtherFlag;
	/// <summary>
	/// Plays sample spins on the other seats' managers 1 to 4 with short gaps, then waits 6 seconds
	/// before allowing another run.
	/// </summary>
	private IEnumerator testOther()
	{
		testOtherFlag = false;

		yield return new WaitForSeconds(1f);
		testOtherRun(_cs_classic_manager[1]);

		yield return new WaitForSeconds(0.8f);
		testOtherRun(_cs_classic_manager[2]);

		yield return new WaitForSeconds(1f);
		testOtherRun(_cs_classic_manager[3]);

		yield return new WaitForSeconds(1.2f);
		testOtherRun(_cs_classic_manager[4]);

		yield return new WaitForSeconds(6f);
		testOtherFlag = true;
	}

	private void testOtherRun(cs_classic_manager script)
	{
		// Picks one of three fixed layouts at random; each call gives runSlot a 15-symbol grid, a
		// list of line ids and, for each of those lines, the grid positions it covers.
		switch (UnityEngine.Random.Range(0, 3))
		{
		case 0:
			script.runSlot (new int[] { 9, 1, 2, 3, 10, 5, 6, 7, 11, 10, 12, 11, 9, 1, 2 },
				new int[] { 2, 3 },
				new int[][] {
					new int[]	{	2,	5	},
					new int[]	{	0,	4,	8,	10,	12	}
				});
			break;
		case 1:
			script.runSlot (new int[] { 1, 2, 11, 3, 11, 4, 11, 5, 6, 7, 11, 8, 10, 9, 11 },
				new int[]{ 4 },
				new int[][] {
					new int[]	{	2,	4,	6,	10,	14	}
				});
			break;
		case 2:
			script.runSlot (new int[] { 1, 12, 2, 12, 10, 12, 12, 7, 12, 12, 12, 12, 9, 12, 2 },
				new int[] { 5,6 },
				new int[][] {
					new int[]	{	1,	3,	6,	9,	13	},
					new int[]	{	1,	5,	8,	11,	13	}
				});
			break;
		}
	}



	/// <summary>
	/// Builds the downloaded content for this table: the background, materials, panel offsets,
	/// plates and effects, prize objects, sound and paytable. The buffer is cleared last because
	/// every step before it reads from it.
	/// </summary>
	private void loadPatchData()
	{
		cs_g_assetbundle_manager _am = cs_main.getInstance.getCsAM;

		// With no asset manager nothing here runs and _cs_ngui_paytable stays null, which Start
		// and later paytable calls depend on.
		if(_am != null)
		{
			int _bet_id = (int)_playerSelfData.table_Info.getBetID();
			int _slot_id = cs_xml_data.getInstance.getSlotID (_bet_id);
			GameObject _main_object = _main.transform.Find ("main_object").gameObject;

			// 主機遊戲畫面
			GameObject _background_patch = _am.data_buffer.getBackground;
			GameObject _background_game = (GameObject)GameObject.Instantiate (_background_patch);
			_background_game.transform.parent = _main_object.transform;
			_background_game.transform.localScale = _background_patch.transform.localScale;
			_background_game.transform.localPosition = _background_patch.transform.localPosition;

			// 指定材質
			m_mask.setMaterial (_main_object, _other_game, _background_game);

			// 主機盤面
			GameObject _background_plate = _am.data_buffer.getPlate;
			// 設定控制臺
			cs_classic_control _script_classic = cs_main.getInstance.getCsClassic;
			int currentSeat = _playerSelfData.SeatID;
			// Offsets are applied only to the player's own seat; other seats keep their prefab
			// defaults.
			float[] _exceptionSlotNeed = _map_exception_slot_panel_offset[_slot_id];
            _cs_classic_manager[currentSeat].OP_X = _exceptionSlotNeed[0];
            _cs_classic_manager[currentSeat].OP_Y = _exceptionSlotNeed[1];
            _cs_classic_manager[currentSeat].OFF_X = _exceptionSlotNeed[2];
            _cs_classic_manager[currentSeat].OFF_Y = _exceptionSlotNeed[3];
            _cs_classic_manager[currentSeat]._width = (int)_exceptionSlotNeed[4];
            _cs_classic_manager[currentSeat]._height = (int)_exceptionSlotNeed[5];

			// Outside the tournament lobby layout every seat gets a plate and an effect component;
			// inside it only the player's seat does, so the other _effect entries stay null.
			if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY) {
				for (int i = 0; i < _slot_game.Length; i++) 
				{
					_cs_classic_manager[i].initPlate (_background_plate, _script_classic.getStartLayout[i]);
					_cs_classic_manager[i].gameObject.AddComponent<cs_classic_effect>();
					_effect[i] = _cs_classic_manager[i].gameObject.GetComponent<cs_classic_effect>();
				}
			}
			else
			{
				_cs_classic_manager[currentSeat].initPlate (_background_plate, _script_classic.getStartLayout[currentSeat]);
				_cs_classic_manager[currentSeat].gameObject.AddComponent<cs_classic_effect>();
				_effect[currentSeat] = _cs_classic_manager[currentSeat].gameObject.GetComponent<cs_classic_effect>();
			}

			// 初始化特殊隨機狀態 - 獎品
			GameObject _prize_ptch = _am.data_buffer.getPrize;
			GameObject _temp_object = (GameObject)GameObject.Instantiate (_prize_ptch);
			_temp_object.transform.localScale = new Vector3(1f,1f,1f);
			_temp_object.transform.localPosition = new Vector3(0,0f,0);
			_temp_object.transform.name = "prize_object";

			// 免費遊戲插入
			if(_am.data_buffer.getFreeSpinGame != null)
			{
				GameObject __prize_ptch = _am.data_buffer.getFreeSpinGame;
				GameObject __temp_object = (GameObject)GameObject.Instantiate(__prize_ptch);
				__temp_object.transform.localScale = Vector3.one;
				__temp_object.transform.localPosition = new Vector3(1000,0f,0);
				__temp_object.transform.name = "prize_effect";

				// The null check skips seats that got no effect component in the tournament lobby
				// layout.
				for(int i = 0; i < _effect.Length; i++) 
				{
					if(_effect[i] != null)
					{
						_effect[i].init();
					}
				}
            }

            // 音效資料
            cs_main.getInstance.getCsAudioM.loadPatchData(_am.data_buffer.getMusicPatch);
            
			// Created here rather than in Awake because its content needs the slot plate from the
			// asset buffer.
			_cs_ngui_paytable = new cs_ngui_paytable ("panel_slot_paytable");
			_cs_ngui_paytable.create (DefNguiNameID.PAYTABLE);
			_cs_ngui_paytable.creatContent (_slot_id, _background_plate);

			// 清除遊戲資料包
			_am.clearBuffer();
		}
	}

	/// <summary>
	/// Toggles between full-screen, where the player's reels are scaled to 100 % and other seats
	/// are hidden, and windowed, where the reels are scaled to 83 %, offset left, and other seats
	/// are shown.
	/// </summary>
	public override void changeSize()
	{
		_full = !_full;

		GameObject _object = _main.transform.Find ("slot_game_0").gameObject;
		GameObject _main_object = _main.transform.Find ("main_object").gameObject;
		if(_full)
		{
			// 主機遊戲畫面置中並放大至100 %
			_object.transform.localScale = new Vector3(1f,1f,1f);
			_object.transform.localPosition = new Vector3(0,60,0);
			_main_object.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			_main.transform.localPosition = new Vector3(0,-65f,0);

			// 隱藏背景
			_other_game.transform.localPosition = new Vector3(0,-1000f,0);

			if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
				_cs_ngui_classic_other_menu.changeMode(_full);
			if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
				_cs_ngui_tournament_inGame.changeMode(_full);
			_cs_ngui_classic_menu.changeMode (_full);
			_cs_ngui_news.InGmaeTo("fullSlot");
			_cs_ngui_top_bar.setClockPosition (new Vector3(490,280,0));
		}
		else
		{
			// 主機遊戲畫面置中並放大至83 %
			_object.transform.localScale = new Vector3(0.83f,0.83f,0.83f);
			_object.transform.localPosition = new Vector3(0,50,0);
			_main_object.transform.localScale = new Vector3(1f,1f,1f);
			_main.transform.localPosition = new Vector3(-162f,0f,0);

			// 顯示背景
			if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY) {
				_other_game.transform.localPosition = new Vector3(0,0f,0);
				_cs_ngui_classic_other_menu.changeMode(_full);
			}
			if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
				_cs_ngui_tournament_inGame.changeMode(_full);
			_cs_ngui_classic_menu.changeMode (_full);

			int _bet_id = (int)_playerSelfData.table_Info.getBetID();
			int _slot_id = cs_xml_data.getInstance.getSlotID (_bet_id);

			// Slot 83 uses its own news position in windowed mode; every other slot uses the
			// shared "slot" position.
			if(_slot_id == 83)
				_cs_ngui_news.InGmaeTo("diamond_classic");
			else
				_cs_ngui_news.InGmaeTo("slot");

			_cs_ngui_top_bar.setClockPosition (new Vector3(285,285,0));
		}

		_cs_ngui_top_bar.changeFullBtnUIDisplaysInfo(_full);
	}

	/// <summary>
	/// Only makes the paytable visible; ShowSlot reverses this and restores the rest of the view.
	/// </summary>
	public void showPaytable ()
	{
		_cs_ngui_paytable.visible = true;
	}

	public void ShowSlot() 
	{
		// Re-activates the main game and panels after the paytable; the layout is reset to
		// windowed only when not in full-screen mode.
		_main.SetActive (true);

		_cs_ngui_paytable.visible = false;
		_cs_ngui_hint.visible = true;
		_cs_ngui_classic_menu.visible = true;
		// 全螢幕模式不需要切回來
		if(!_full)
		{
			_cs_ngui_news.InGmaeTo("slot");
            if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY){
                _other_game.transform.localPosition = new Vector3(0, 0f, 0);
                _cs_ngui_classic_other_menu.changeMode(false);
            }
			if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
				_cs_ngui_tournament_inGame.changeMode (false);
		}
		_cs_ngui_top_bar.visible = true;
		cs_main.getInstance.getCsAudioM.playBGMusic (3);
		cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
	}

	// 取得推薦玩家玩的bet
	private int getSuggestBet()
	{
		// Base bet = money / max_bet_line / 300, at least 1; for example 810000 coins on 9 lines
		// gives 300. With no player info the method returns index 0.
		double _basic_bet = 1;
		int _suggest_id = 0;
		var _main_info = _playerSelfData.full_show_info;
		if (_main_info != null)
		{
			_basic_bet = _main_info.money / _machineConfig.max_bet_line / 300d;
			if (_basic_bet <= 1)
				_basic_bet = 1;
			// The loop continues to the end, so the last index whose bet fits under the base bet
			// and is unlocked wins; bet_buffer appears to be assumed in ascending order.
			for(int i = 0; i < _machineConfig.bet_buffer.Length ; i++) {
				if (_machineConfig.bet_buffer [i] <= _basic_bet && 
					isBetUsable (_machineConfig.bet_buffer[i], (int)_main_info.main_level, 
						_playerSelfData.vip_level, false)) {
					_suggest_id = i;
				}
			}
		}

		if(GameConfig.DEBUG)
			Debug.Log("至少可以讓玩家玩: " + _basic_bet + " / " + _suggest_id);
		return _suggest_id;
	}
	#endregion
	#region SVR事件控制
	public override void onSvrConnectSuccess()
	{
		if(GameConfig.DEBUG)
			Debug.Log ("從遊戲聽切換server : LOGIN OK");

		// The login is sent again on every reconnect to the server.
		cs_net_sender.getInstance.sendLogin ();

		// A scene change starts only when the lobby is the pending scene.
		if(cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
		{
			cs_main.getInstance.getPM.runScene ("loadScene");	// 場景切換
		}
	}

	public override void onSvrConnectClose(bool is_client_drive)
	{
		cs_reconnect_data _reconnect_data = cs_main.getInstance.getReConnectData;
		// The reconnect target is refreshed only when reconnect is already enabled, but the
		// auto-spin and slot settings are saved on every close while reconnect data exists.
		if(_reconnect_data != null && _reconnect_data.isEnableReConnect)
		{
			_reconnect_data.EnableReConnect(3,_playerSelfData.table_Info.getBetID(),_playerSelfData.SeatID);
		}
		if(_reconnect_data != null)
		{
			_reconnect_data.saveReConnectAutoSpin(
				cs_main.getInstance.getCsClassic.AutoSpinSwitch,
				cs_main.getInstance.getCsClassic.autoSpinCount);
			// Saves the current line, bet index, coin count and fast-spin flag;
			// tryBackToReConnectData restores the bet index and coin count from this data.
			_reconnect_data.saveSlotData(
				_current_line_num,_current_bet_index,_current_coin_num,
				cs_main.getInstance.getCsGc.isFastSpin);
		}
	}

	/// <summary>
	/// In the tournament lobby layout only the player's own seat is reset, matching the single-seat
	/// layout built in loadPatchData.
	/// </summary>
	public override void initDisplayInfo(int seat_id)
	{
		if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
			_cs_classic_manager [seat_id].initSlotState (0);// 初始化盤面
		else if(seat_id == _playerSelfData.SeatID)
			_cs_classic_manager [seat_id].initSlotState (0);// 初始化盤面
	}

	public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin)
	{
		setSpinInfo (seat_id, slots_result_data, free_spin, false);
	}

	public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin = false)
	{
		// The reels animate for every seat outside the tournament lobby layout, and only for the
		// player's seat inside it.
		if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY) {
			_cs_classic_manager [seat_id].runSlot (slots_result_data, free_spin);
		} else if(seat_id == _playerSelfData.SeatID) {
			_cs_classic_manager [seat_id].runSlot (slots_result_data, free_spin);
		}
			

		if(seat_id == _playerSelfData.SeatID)
		{
			// The bet index follows the server's play_bet; if several entries match, the last one
			// wins, and with no match the index stays unchanged.
			for(int i = 0; i < _machineConfig.bet_buffer.Length; i++)
			{
				if(_machineConfig.bet_buffer[i] == slots_result_data.play_bet )
				{
					_current_bet_index = i;
				}
			}

			_cs_ngui_classic_menu.setBetNum ((int)slots_result_data.play_bet);
			_current_line_num = slots_result_data.play_line;
			_cs_ngui_classic_menu.setLineNum (_current_line_num);
			// The total uses the server's multiplier play_mul in place of the local coin count.
			_cs_ngui_classic_menu.setTotalNum ((int)( slots_result_data.play_bet * _current_line_num * slots_result_data.play_mul ));
			_cs_ngui_classic_menu.setWinNum (0, false);

			// 播放stick
			int _bet_id = (int)_playerSelfData.table_Info.getBetID();
			int _slot_id = cs_xml_data.getInstance.getSlotID (_bet_id);
			// For slot 83 the lever animation is delayed 1 second during free spins; every other
			// case plays it at once.
			if(_slot_id == 83)
			{
				if(free_spin)
					StartCoroutine(delayStick(1f));
				else
					_stick.GetComponent<PackedSprite>().PlayAnim(0);
			}
			else
			{
				_stick.GetComponent<PackedSprite>().PlayAnim(0);
			}
		}
	}

	/// <summary>
	/// display=false moves the hub, menus and both game roots to y -1000 off screen; display=true
	/// restores positions that depend on full-screen mode and the tournament layout.
	/// </summary>
	public override void isGoOutsideScene(bool display)
	{
		if(display)
		{
			// 使用者hub
			_cs_ngui_top_bar.setPosition (0,0);
			_cs_ngui_classic_menu.setPosition (0,0);
			if(_full)
			{
				if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
					_cs_ngui_classic_other_menu.setPosition (0,-1000f);
				if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
					_cs_ngui_tournament_inGame.setPosition (0f, -1000f);
				_main.transform.localPosition = new Vector3(0f,-65f,0);
				_other_game.transform.localPosition = new Vector3(0,-1000f,0);
			}
			else
			{
				if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
					_cs_ngui_tournament_inGame.setPosition (0f, 0f);
				_main.transform.localPosition = new Vector3(-162f,0f,0);
				if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY) {
					_other_game.transform.localPosition = new Vector3(0,0f,0);
					_cs_ngui_classic_other_menu.setPosition (0,0);
				}
			}
		}
		else
		{
			// 使用者hub
			_cs_ngui_top_bar.setPosition (0,-1000f);
			_cs_ngui_classic_menu.setPosition (0,-1000f);
			if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
				_cs_ngui_classic_other_menu.setPosition (0,-1000f);
			if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
				_cs_ngui_tournament_inGame.setPosition (0f, -1000f);
			_main.transform.localPosition = new Vector3(-162f,-1000f,0);
			_other_game.transform.localPosition = new Vector3(0,-1000f,0);
		}
	}

	private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data, int slot_id)
	{
		// Waiting one frame lets Start finish its default setup first, so the restored bet and
		// coin values are not overwritten.
		yield return 1;
		// The reconnect flag is checked again because it may have been disabled during the
		// one-frame wait.
		if(reconnect_data != null && reconnect_data.isEnableReConnect)
		{
			// 轉動設定回記憶
			goBetNumber(reconnect_data.current_bet_index);
			goCoinNumber(reconnect_data.current_coin_num);
			// 自動轉控制回記憶
			if(reconnect_data.autospin_switch)
			{
				cs_classic_control _classic_control = cs_main.getInstance.getCsClassic;
				if(_classic_control != null)
				{
					_classic_control.autoSpinCount = reconnect_data.auto_spin_count;
					_cs_ngui_classic_menu.setAutoSpinCount(true,_classic_control.autoSpinCount);
					_classic_control.AutoSpinSwitch = true;
					_classic_control.AutoSpinTimer = 0;
					// Auto-spin is re-armed only if no spin is running; the timer is reset to 0 so
					// FixedUpdate waits the full delay.
					if(!_classic_control.isSpin)
						_classic_control.isAutoSpin = true;
				}
			}

			// 回復記憶後, 資料取消
			reconnect_data.DisableReConnect();
		}
	}

	/// <summary>
	/// Id of the pending auto-spin skip check; 0 means none is pending.
	/// </summary>
	private int _autoSpinSkipID = 0;
	/// <summary>
	/// enable=false cancels the pending check only if it has the same id; enable=true replaces any
	/// pending check and starts a new one only when auto-spin, the skip option and a positive delay
	/// are all on.
	/// </summary>
	public void checkAutoSpinSkipMsg(int _ID, bool enable)
	{
		if(!enable)
		{
			if(_autoSpinSkipID == _ID)
			{
				// Stopping by name works here because the coroutine was started by name.
				StopCoroutine("callbackAutoSpinSkipMsg");
				_autoSpinSkipID = 0;
			}
		}
		else
		{
			if(_autoSpinSkipID != 0)
				StopCoroutine("callbackAutoSpinSkipMsg");

			// 開啟 檢查自動轉時是否略過訊息功能並且倒數計時大於0才執行
			if(cs_main.getInstance.getCsClassic.AutoSpinSwitch
				 && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg
				 && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0) {
				_autoSpinSkipID = _ID;
				StartCoroutine("callbackAutoSpinSkipMsg");
			}
		}
	}

	private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
	{
		// A message is skipped only if its type is still pending, its per-type skip option is on,
		// the shown message has the expected type and the message object supports auto-spin
		// skipping.
		if(_autoSpinSkipID == SkipType
			&& cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType]
			&& cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID
			&& cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
		{
			cs_ngui_message_autospinskip_interface _nguiMessage = null;
			_nguiMessage = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
			if(_nguiMessage != null)
			{
				_nguiMessage.checkAutoSpinSkip();
				return true;
			}
		}
		return false;
	}

	private IEnumerator callbackAutoSpinSkipMsg()
	{
		// The delay is checked again here because it may have changed since the coroutine was
		// started.
		if(cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
		{
			_autoSpinSkipID = 0;
			yield break;
		}

		// After the delay, the check runs only if auto-spin and the skip option are both still on.
		yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

		if(!cs_main.getInstance.getCsClassic.AutoSpinSwitch
		   || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg )
		{
			_autoSpinSkipID = 0;
			yield break;
		}

		// Maps each skip id to the message type it must match; any id not listed here skips
		// nothing.
		switch (_autoSpinSkipID)
		{
		case 1:	// 沒錢(Message)
			checkAutoSpinSkipMessage(_autoSpinSkipID, 61);
			break;
		case 2:	// 伺服器因未知因素中斷連線(Message)
			checkAutoSpinSkipMessage(_autoSpinSkipID, 65);
			break;
		case 3:	// 進入點餘額超過商城20%充值中心(Message)
			checkAutoSpinSkipMessage(_autoSpinSkipID, 62);
			break;
		case 4:	// 被迫中斷進入遊戲(Message)
			checkAutoSpinSkipMessage(_autoSpinSkipID, 60); 
			break;
		case 9:// 在連線過久,關閉自動轉
			checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
			break;
		}

		// The pending id is cleared on every path, so the next message can schedule its own check.
		_autoSpinSkipID = 0;
		yield break;
	}
	#endregion



	/// <summary>
	/// Effects run only on a seat whose effect component was set up in loadPatchData and reports
	/// IsInit; callers must pass such a seat.
	/// </summary>
	public void createEffect(int seatID, int index, int typeID)
	{
		if(_effect[seatID].IsInit)
		{
			_effect[seatID].createEffect(index, typeID);
		}
	}

	public void createSingleEffect(int seatID, int index, int typeID)
	{
		if(_effect[seatID].IsInit)
		{
			_effect[seatID].createSingleEffect(index, typeID);
		}
	}
	
	public void showEffect(int seatID, int index, int typeID)
	{
		if(_effect[seatID].IsInit)
		{
			_effect[seatID].showEffect(index, typeID);
		}
	}

	public void destroyEffect(int seatID, int index, int typeID)
	{
		if(_effect[seatID].IsInit)
		{
			_effect[seatID].destroyEffect(index, typeID);
		}
	}

	public void destroyAllEffect(int seatID)
	{
		if(_effect[seatID].IsInit)
		{
			_effect[seatID].destroyAllEffect ();
		}
	}



	/// <summary>
	/// Plays the lever animation after the given delay; setSpinInfo uses it for slot 83 free spins.
	/// </summary>
	private IEnumerator delayStick(float time)
	{
		yield return new WaitForSeconds (time);
		_stick.GetComponent<PackedSprite>().PlayAnim(0);
	}

	/// <summary>
	/// Turns the fast-spin button on one frame later, after the menu has finished its setup.
	/// </summary>
	private IEnumerator FastSpinOn()
	{
		yield return new WaitForEndOfFrame(); // 自動等到程式最後確認已完成隱藏 / 取得Button Size
		_cs_ngui_classic_menu.SetFastSpin(true);
	}
}
