/*
 * Creates and keeps the single main object of the game and everything it owns. Create makes a
 * GameObject kept across scene loads and adds cs_main to it. Awake registers the object, adds the
 * component managers to that GameObject, builds the game controls and the social managers, sets up
 * the response functions and then loads the net agent prefab and gives it this object as callback
 * target. Update counts down the timed-reward and lucky-star seconds that the two setters load,
 * and initGameData resets manager state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

/// <summary>
/// The core part of cs_main: creation, the managers and controls it owns, and their accessors.
/// </summary>
public partial class cs_main : cs_proc_base
{
	public const string DEF_LOBBY = "_Lobby";

	private cs_audio_manager _cs_audio_manager;
	private cs_g_assetbundle_manager _cs_g_assetbundle_manager;
	private cs_game_social _cs_game_social;
	private cs_InAppPurchase_manager _cs_InAppPurchase_manager;
	private cs_web_service _cs_web_service;
	private cs_reconnect_data _cs_reconncet_data;
	private cs_club_control _cs_club_control;
	private cs_chat_manager _cs_chat_manager;
	private cs_gift_system _gift_system;
	private cs_bingo_control _cs_bingo_control;
	private cs_scratch_control _cs_scratch_control;
	private cs_lottery_data _cs_lottery_data;
	private cs_advertising_manager _cs_advertising_manager;
	private cs_activity_manager _cs_activity_manager;
	private cs_coinbank_manager _cs_coinbank_manager;
	private cs_dailyRank_control _cs_dailyRank_control;
	private cs_rank_manager _cs_rank_manager;
	private cs_tournament_data _cs_tournament_data;
	private cs_shop_item_container _ShopItemContainer;
	private cs_ngui_load_page _cs_ngui_load_page;
	private cs_ngui_gm_publish _cs_ngui_gm_publish;
	private cs_app_custom_url _appCustomUrl;
	/// <summary>
	/// Made only on Android in Awake; on other platforms it stays null.
	/// </summary>
	private GameObject _myCardInstance;

	private cs_day_reward_data _day_reward_data;
	/// <summary>
	/// Built with the field rather than in Awake, so SlotEventData returns the same object for the
	/// life of cs_main; initGameData does not replace it.
	/// </summary>
	private cs_slots_event_data_lv_limit _slot_event_data = new cs_slots_event_data_lv_limit();
	private bool[] _playerEXFlagData;
	private int _vipMaxLv;
	private bool _new_char = false;
	private bool _isNetError = false;
	private bool _stateShowNetCloseMsgBox = true;
	private bool _log_guesture = true;

	// 定時獎勵與幸運星的倒數(秒)
	private int _remain_sec = 0;
	/// <summary>
	/// Fraction of a second carried between frames; each whole second taken from it lowers
	/// _remain_sec by one, and _luckystar_tick does the same for the lucky-star count.
	/// </summary>
	private float _remain_sec_tick = 0f;
	private int _luckystar_timer_remain_sec = 0;
	private float _luckystar_tick = 0f;

	private cs_net_agent _cs_net_agent { get { return cs_net_agent.getInstance; } }

	/// <summary>
	/// Makes the one cs_main, on a GameObject kept across scenes. A second call does nothing.
	/// </summary>
	public static void Create()
	{
		// Awake sets instance, so once the first object exists any later Create returns here and
		// Create makes only one _Main.
		if (instance != null)
			return;

		GameObject obj = new GameObject("_Main");
		// Called before AddComponent so cs_main and the managers Awake adds to this GameObject all
		// survive scene changes.
		DontDestroyOnLoad(obj);
		obj.AddComponent<cs_main>();
	}

	void Awake()
	{
		// Set first, before any manager is built; Create relies on it to refuse a second object.
		instance = this;
		_proc_manager.addProc("main", this);

		_cs_player_self_data = new cs_player_self_data();
		_net_obj_loader = new cs_net_object_data_loader();
		_login_receive_checker = new cs_login_receive_checker();

		// 元件型的管理者
		// cs_audio_manager switches the AudioSource of this object on and off (sound setting)
		gameObject.AddComponent<AudioSource>();
		// Component managers that need it get init right after AddComponent; the managers further
		// down are plain objects built with new.
		_cs_audio_manager = gameObject.AddComponent<cs_audio_manager>();
		_cs_audio_manager.init();
		_cs_g_message_manager = gameObject.AddComponent<cs_g_message_manager>();
		_cs_g_assetbundle_manager = gameObject.AddComponent<cs_g_assetbundle_manager>();
		_cs_game_social = gameObject.AddComponent<cs_game_social>();
		_cs_game_social.init();
		_cs_InAppPurchase_manager = gameObject.AddComponent<cs_InAppPurchase_manager>();
		_cs_InAppPurchase_manager.initIAP();
		_cs_web_service = gameObject.AddComponent<cs_web_service>();
		_appCustomUrl = gameObject.AddComponent<cs_app_custom_url>();

		// 各遊戲控制端
		_cs_game_control = new cs_game_control();
		_cs_game_control.init();
		// Each game control gets init to reset its state and then its net callback setup; the
		// classic control uses the same setup name as the slot control.
		_cs_game_control.initNetSlotCallbackFunctions();
		_cs_mario_control = new cs_mario_control();
		_cs_mario_control.init();
		_cs_mario_control.initNetMarioCallbackFunctions();
		_cs_nineSquare_control = new cs_nineSquare_control();
		_cs_nineSquare_control.init();
		_cs_nineSquare_control.initNetNineSquareCallbackFunctions();
		_cs_Bj_control = new cs_blackjack_control();
		_cs_Bj_control.init();
		_cs_Bj_control.initNetBlackjackCallbackFunctions();
		_cs_roulette_control = new cs_roulette_control();
		_cs_roulette_control.init();
		_cs_roulette_control.initNetRouletteCallbackFunctions();
		_cs_5Poker_control = new cs_5Poker_control();
		_cs_5Poker_control.init();
		_cs_5Poker_control.initNet5PokerCallbackFunctions();
		_cs_pachislot_control = new cs_pachiSlot_control();
		_cs_pachislot_control.init();
		_cs_pachislot_control.initNetPachiSlotCallbackFunctions();
		_cs_horseracing_control = new cs_horseracing_control();
		_cs_horseracing_control.init();
		_cs_horseracing_control.initNetHorseRacingCallbackFunctions();
		_cs_classic_control = new cs_classic_control();
		_cs_classic_control.init();
		_cs_classic_control.initNetSlotCallbackFunctions();
		// Bingo, scratch and lottery are only constructed: no init or callback setup runs for them
		// here, and initGameData never resets them.
		_cs_bingo_control = new cs_bingo_control();
		_cs_scratch_control = new cs_scratch_control();
		_cs_lottery_data = new cs_lottery_data();

		// 社交與活動
		_cs_reconncet_data = new cs_reconnect_data();
		_cs_club_control = new cs_club_control();
		_cs_club_control.init();
		_cs_club_control.initNetClubCallbackFunctions();
		_cs_chat_manager = new cs_chat_manager();
		_gift_system = new cs_gift_system();
		_gift_system.init();
		_gift_system.initNetGiftCallbackFunctions();
		_cs_advertising_manager = new cs_advertising_manager();
		_cs_advertising_manager.Init();
		_cs_activity_manager = new cs_activity_manager();
		_cs_coinbank_manager = new cs_coinbank_manager();
		_cs_coinbank_manager.init();
		_cs_dailyRank_control = new cs_dailyRank_control();
		_cs_rank_manager = new cs_rank_manager();
		_cs_rank_manager.init();
		_cs_tournament_data = new cs_tournament_data();
		_cs_tournament_data.init();
		_ShopItemContainer = new cs_shop_item_container();
		// The hint manager starts not started, so hints added now only queue until its start is
		// called.
		_cs_hint_manager = new cs_hint_manager();
		_cs_ngui_load_page = new cs_ngui_load_page();

		// The FreeMyCard plugin object exists only on Android and, like _Main, is kept across
		// scenes.
		if (Application.platform == RuntimePlatform.Android)
		{
			_myCardInstance = new GameObject("_FreeMyCard");
			_myCardInstance.AddComponent<FreeMyCard_SDK_Plugin>();
			DontDestroyOnLoad(_myCardInstance);
		}

		initResponseFunc();

		//載入Net_agnet
		GameObject tmp = (GameObject)Object.Instantiate(ResourcesBundleLoader.Load(string.Format("_prefab/net_agnet")));
		// The loaded net agent prefab is set to unit scale at the origin, renamed and kept across
		// scenes; only after that is this object set as the net agent's callback target.
		tmp.transform.localScale = new Vector3(1,1,1);
		tmp.transform.localPosition = new Vector3(0,0,0);
		tmp.transform.name = "_Net_Agnet";
		DontDestroyOnLoad(tmp);
		cs_net_agent.getInstance.setCallbackProcBase(this);
	}

	/// <summary>
	/// Frame time is added to a tick and the loops take one second per whole second of tick, so a
	/// long frame still counts every second: _remain_sec 10 and a 2.5 s frame leave 8 with 0.5
	/// carried. Both loops stop at zero, never going negative.
	/// </summary>
	void Update()
	{
		// 定時獎勵倒數
		if (_remain_sec > 0)
		{
			_remain_sec_tick += Time.deltaTime;
			while (_remain_sec_tick >= 1f && _remain_sec > 0)
			{
				_remain_sec_tick -= 1f;
				_remain_sec--;
			}
		}
		// 幸運星倒數: each second counted is told (1012), as the top bar and the lucky-star window show it
		if (_luckystar_timer_remain_sec > 0)
		{
			_luckystar_tick += Time.deltaTime;
			while (_luckystar_tick >= 1f && _luckystar_timer_remain_sec > 0)
			{
				_luckystar_tick -= 1f;
				_luckystar_timer_remain_sec--;
				// Inside the loop, so a frame that covers two seconds sends two refresh notices.
				TournamentSubject.Instance.SubjectNotify(TournamentSubject.NotifyKind_LuckyStarFreshTime, null);
			}
		}
	}

	/// <summary>
	/// 設定定時獎勵的剩餘秒數
	/// </summary>
	public void setRemainSec(int sec)
	{
		// Zero or a negative value gives 0, which stops the countdown in Update; the tick is
		// cleared so the first second is counted in full from now.
		_remain_sec = sec > 0 ? sec : 0;
		_remain_sec_tick = 0f;
	}

	/// <summary>
	/// 設定幸運星的剩餘秒數
	/// </summary>
	public void setRemainSec_luckystar(int sec)
	{
		_luckystar_timer_remain_sec = sec > 0 ? sec : 0;
		_luckystar_tick = 0f;
	}

	public int CBRemainSec { get { return _remain_sec; } }
	public int LSRemainSec { get { return _luckystar_timer_remain_sec; } }
	public uint ServerTime { get { return _serverTime; } }

	/// <summary>
	/// 重置遊戲資料. all = false 時保留斷線重連要用的遊戲桌資料.
	/// </summary>
	public void initGameData(bool all)
	{
		// These managers and the item-card selection are reset on every call: no selected button,
		// card 0 and no pending table change (-1).
		_cs_club_control.init();
		_gift_system.init();
		_cs_rank_manager.init();
		_cs_tournament_data.init();
		_cs_coinbank_manager.init();
		itemCardListData.Clear();
		selectCardIndex = ItemCardDefaultData.NoSelectButton;
		selectCardID = 0;
		inGameChgTableID = -1;
		// Only a full reset reaches the nine game controls.
		if (all)
		{
			_cs_game_control.init();
			_cs_mario_control.init();
			_cs_nineSquare_control.init();
			_cs_Bj_control.init();
			_cs_roulette_control.init();
			_cs_5Poker_control.init();
			_cs_pachislot_control.init();
			_cs_horseracing_control.init();
			_cs_classic_control.init();
		}
	}

	/// <summary>
	/// 玩家進入遊戲(大廳)後的處理
	/// </summary>
	public void HandlePlayerComeInGame()
	{
		// The flag is only ever set to true; a second call finds it set and does nothing.
		if (!_cs_player_self_data.isFinishEnterLobby)
			_cs_player_self_data.isFinishEnterLobby = true;
	}

	/// <summary>
	/// 資源下載進度, 轉給大廳的機台按鈕
	/// </summary>
	public void downloadWebResult(int id, int progress, bool finish = false)
	{
		ArrayList args = new ArrayList();
		args.Add(id);
		args.Add(progress);
		args.Add(finish);
		// Every call sends id, progress and finish; when finish is true a completion notice with
		// only the id follows, so (3, 100, true) gives a progress notice and then a completion for
		// 3.
		LobbyTableSubject.Instance.SubjectNotify(CommonNotify.DOWNLOAD_PROGRESS, args);
		if (finish)
		{
			ArrayList done = new ArrayList();
			done.Add(id);
			LobbyTableSubject.Instance.SubjectNotify(CommonNotify.DOWNLOAD_COMPLETE, done);
		}
	}

	public void SwitchLogGuesture(bool on)
	{
		_log_guesture = on;
	}

	/// <summary>
	/// 老虎機場景建立的共用獎項物件
	/// </summary>
	public GameObject getPrizeGeneric()
	{
		// GameObject.Find searches active objects by name on each call and gives null when the
		// current scene has no such object.
		return GameObject.Find("prize_generic_object");
	}

	#region 狀態
	public bool isNewChar { get { return _new_char; } set { _new_char = value; } }
	public bool DailyquestRequsetFromUser { get; set; }
	public bool isCloseActivityList { get; set; }
	public bool isCloseItemCardChangeSence { get; set; }
	public int inGameChgTableID = -1;
	public int inGameChangeTableByItemCardID = -1;
	public List<cs_item_card_data> itemCardListData = new List<cs_item_card_data>();
	public int selectCardIndex = ItemCardDefaultData.NoSelectButton;
	public uint selectCardID = 0;
	public cs_slots_event_data_lv_limit SlotEventData { get { return _slot_event_data; } }

	public GameObject ParticleCoin { get; set; }
	public GameObject ParticleOtherCoin { get; set; }
	public GameObject PanelMessageBigWin { get; set; }
	public GameObject PanelMessageMegaWin { get; set; }
	public GameObject PanelMessageJackpot { get; set; }
	public GameObject PanelFreeSpinEnd { get; set; }
	#endregion

	#region accessors
	public cs_proc_manager getPM { get { return _proc_manager; } }
	/// <summary>
	/// These getters hand out the objects built in Awake as they are; read before Awake runs they
	/// give null.
	/// </summary>
	public cs_audio_manager getCsAudioM { get { return _cs_audio_manager; } }
	public cs_g_message_manager getCsMM { get { return _cs_g_message_manager; } }
	public cs_g_assetbundle_manager getCsAM { get { return _cs_g_assetbundle_manager; } }
	public cs_web_service getCsWS { get { return _cs_web_service; } }
	public cs_game_social getCsGs { get { return _cs_game_social; } }
	public cs_InAppPurchase_manager getCsIAP { get { return _cs_InAppPurchase_manager; } }
	public cs_reconnect_data getReConnectData { get { return _cs_reconncet_data; } }
	public cs_hint_manager getCsHm { get { return _cs_hint_manager; } }
	public cs_ngui_load_page getNguiLoadPage { get { return _cs_ngui_load_page; } }

	public cs_game_control getCsGc { get { return _cs_game_control; } }
	public cs_mario_control getCsMc { get { return _cs_mario_control; } }
	public cs_nineSquare_control getCsNSc { get { return _cs_nineSquare_control; } }
	public cs_blackjack_control getCsBjc { get { return _cs_Bj_control; } }
	public cs_roulette_control getCsRc { get { return _cs_roulette_control; } }
	public cs_5Poker_control getCs5Poker { get { return _cs_5Poker_control; } }
	public cs_pachiSlot_control getCsPachiSlot { get { return _cs_pachislot_control; } }
	public cs_horseracing_control getCsHorseRacing { get { return _cs_horseracing_control; } }
	public cs_classic_control getCsClassic { get { return _cs_classic_control; } }
	public cs_bingo_control getCsBingo { get { return _cs_bingo_control; } }
	public cs_scratch_control getCsScratch { get { return _cs_scratch_control; } }
	/// <summary>
	/// The same lottery data object for the whole session; its timers and hot numbers persist
	/// across initGameData.
	/// </summary>
	public cs_lottery_data getCsLo { get { return _cs_lottery_data; } }

	public cs_club_control getCC { get { return _cs_club_control; } }
	public cs_chat_manager getChatMgr { get { return _cs_chat_manager; } }
	public cs_gift_system getCsGy { get { return _gift_system; } }
	public cs_advertising_manager getCsADM { get { return _cs_advertising_manager; } }
	public cs_activity_manager getCsActivityManager { get { return _cs_activity_manager; } }
	public cs_coinbank_manager getCsCBManager { get { return _cs_coinbank_manager; } }
	public cs_dailyRank_control getCsDailyRank { get { return _cs_dailyRank_control; } }
	public cs_rank_manager getCsRM { get { return _cs_rank_manager; } }
	public cs_tournament_data getTournamentData { get { return _cs_tournament_data; } }
	public cs_shop_item_container getSIC { get { return _ShopItemContainer; } }
	public int getVipMaxLv { get { return _vipMaxLv; } }
	#endregion
}
