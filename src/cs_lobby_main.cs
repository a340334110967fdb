/*
 * Runs the lobby scene as a Unity component. Awake builds the lobby NGUI panels and registers this
 * object with the process manager. Some panels are built only when a tournament flag, an activity
 * time window or an activity button state allows them. Start kills running tweens, sends
 * table-list and other requests to the server, pushes the player's level and money to
 * PlayInfoSubject, and lets the select-table panel route onward. Update and FixedUpdate tick the
 * panels, drive step counters for jackpot polling, the day reward, gift queries and news rotation,
 * and handle the Escape and Menu keys. OnDestroy destroys the panels and clears the static
 * instance. The getters below read fields that stay null until Awake has run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Overrides three cs_proc_base callbacks further down: onSvrConnectSuccess, onSvrConnectClose and
/// isGoOutsideScene. Awake also stores this object as the process manager's objProcNow.
/// </summary>
public class cs_lobby_main : cs_proc_base
{
	// Ngui Chat
	private cs_ngui_chat _cs_ngui_chat = null;

	// Ngui Tournament
	private cs_ngui_tournament_lobby _cs_ngui_tournament_lobby = null;

	// Ngui Select Table
	private cs_ngui_select_table _cs_ngui_select_table = null;

	// Ngui Select Table 2
	private cs_ngui_select_table2 _cs_ngui_select_table2 = null;

	// Ngui Select Table_vip
	private cs_ngui_select_table_vip _cs_ngui_select_table_vip = null;

	// Ngui Select Table_slot
	private cs_ngui_select_table_slot _cs_ngui_select_table_slot = null;

	// Ngui Select Table_mario
	private cs_ngui_select_table_mario _cs_ngui_select_table_mario = null;

	// Ngui Top Bar
	private cs_ngui_top_bar _cs_ngui_top_bar = null;

	// Ngui Day Reward
	private cs_ngui_day_reward _cs_ngui_day_reward = null;

	// Ngui Player Info
	private cs_ngui_player_info _cs_ngui_player_info = null;

	// Ngui Rename
	private cs_ngui_rename _cs_ngui_rename = null;

	// Ngui VIP Info
	private cs_ngui_vip_info _cs_ngui_vip_info = null;

	// Ngui InAppPurchase
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase = null;

	// Ngui SNS Bar
	private cs_ngui_sns_bar _cs_ngui_sns_bar = null;

	// Ngui Friends Menu
	private cs_ngui_friends_menu _cs_ngui_friends_menu = null;

	// Ngui Gift
	private cs_ngui_gift _cs_ngui_gift = null;

	// Ngui News
	private cs_ngui_news _cs_ngui_news = null;

	// Ngui Hint
	private cs_ngui_hint _cs_ngui_hint = null;

    // Ngui Activity
    private cs_ngui_activity _cs_ngui_activity = null;

    // Ngui Activity Turntable
    private cs_ngui_activity_turntable _cs_ngui_activity_tunrtable = null;

	//Ngui Activity TimedOffer
	private cs_ngui_activity_timed_offer _cs_ngui_activity_timedOffer = null;

	//Ngui Activity CoinBank Limit
	private cs_ngui_activity_coinbank_limit _cs_ngui_activity_coinBankLim = null;

	// Ngui Daily Quest
	private cs_ngui_dailyquest _cs_ngui_dailyquest = null;

	// Ngui Daily Login
	private cs_ngui_dailylogin _cs_ngui_dailylogin = null;

	// Ngui Club
	private cs_ngui_club _cs_ngui_club = null;

    //是否在 lobby_main的Start時，初始化過GameSocialManager
    bool _is_sns_init = false;
    /// <summary>
    /// Counts FixedUpdate steps from 0 up to 250. When it reaches 250 a jackpot info request is
    /// sent and the counter returns to 0. Start also resets it to 0.
    /// </summary>
    int _ping_jp_timer = 0;

    /// <summary>
    /// Assigned at the end of Awake and set back to null in OnDestroy. Other code reads it through
    /// getInstance and IsInstance.
    /// </summary>
    static cs_lobby_main _instance = null;

	// Ngui Bingo Lobby
	private cs_ngui_bingo_lobby _cs_ngui_bingo_lobby = null;

	// Ngui Daily Bank
	private cs_ngui_dailybank _cs_ngui_dailybank = null;

	// Ngui Level Bank
	private cs_ngui_levelbank _cs_ngui_levelbank = null;

    //DailyRank
    private cs_ngui_dailyRank_view _cs_ngui_dailyRankView = null;

    // Ngui Activity Money Rebound
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound = null;

    // Ngui Activity Lucky Box
    private cs_ngui_activity_luckybox _cs_ngui_activity_luckybox = null;

	/// <summary>
	/// Set once in Awake, and true only when both GameConfig.TOURNAMENT_LOBBY and the XML data
	/// report the tournament as open. Every use of _cs_ngui_tournament_lobby in this class is
	/// guarded by this flag, because that field stays null when the flag is false.
	/// </summary>
	private bool _isTournamentOpen = false;

    /// <summary>
    /// Each getter returns its field directly. Fields that Awake creates only under a condition
    /// return null when the condition was false: the tournament, activity, daily quest, daily
    /// login, daily bank, level bank, daily rank, money rebound and lucky box panels.
    /// </summary>
    public cs_ngui_chat getNguiChat
	{
		get{ return _cs_ngui_chat;}
	}

	public cs_ngui_tournament_lobby getNguiTournamentLobby
	{
		get{ return _cs_ngui_tournament_lobby;}
	}

	public cs_ngui_select_table getNguiSelectTable
	{
		get{ return _cs_ngui_select_table;}
	}

	public cs_ngui_select_table2 getNguiSelectTable2
	{
		get{ return _cs_ngui_select_table2;}
	}

	public cs_ngui_select_table_vip getNguiSelectTableVip
	{
		get{ return _cs_ngui_select_table_vip;}
	}

	public cs_ngui_select_table_slot getNguiSelectTableSlot
	{
		get{ return _cs_ngui_select_table_slot;}
	}

	public cs_ngui_select_table_mario getNguiSelectTableMario
	{
		get{ return _cs_ngui_select_table_mario;}
	}

	public cs_ngui_top_bar getNguiTopBar
	{
		get{ return _cs_ngui_top_bar;}
	}

	public cs_ngui_day_reward getNguiDayReward
	{
		get{ return _cs_ngui_day_reward;}
	}

	public cs_ngui_player_info getNguiPlayerInfo
	{
		get{ return _cs_ngui_player_info;}
	}

	public cs_ngui_rename getNguiRename
	{
		get{ return _cs_ngui_rename;}
	}

	public cs_ngui_vip_info getNguiVipInfo
	{
		get{ return _cs_ngui_vip_info;}
	}

	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{
		get{ return _cs_ngui_InAppPurchase;}
	}

	public cs_ngui_sns_bar getNguiSnsBar
	{
		get{ return _cs_ngui_sns_bar;}
	}

	public cs_ngui_friends_menu getNguiFriendsMenu
	{
		get{ return _cs_ngui_friends_menu;}
	}

	public cs_ngui_gift getNguiGift
	{
		get{ return _cs_ngui_gift;}
	}

	public cs_ngui_news getNguiNews
	{
		get{ return _cs_ngui_news;}
	}

	public cs_ngui_hint getNguiHint
	{
		get{ return _cs_ngui_hint;}
	}

    public cs_ngui_activity getNguiActivity
    {
        get { return _cs_ngui_activity; }
    }

    public cs_ngui_activity_turntable getNguiActivityTurntable
	{
		get{ return _cs_ngui_activity_tunrtable;}
	}

	public cs_ngui_activity_timed_offer getNguiActivityTimedOffer
	{
		get{ return _cs_ngui_activity_timedOffer;}
	}

	public cs_ngui_activity_coinbank_limit getNguiActivityCoinbankLim
	{
		get{ return _cs_ngui_activity_coinBankLim;}
	}

	public cs_ngui_dailyquest getNguiDailyQuest
	{
		get{ return _cs_ngui_dailyquest;}
	}

	public cs_ngui_dailylogin getNguiDailyLogin
	{
		get{ return _cs_ngui_dailylogin;}
	}

	public cs_ngui_club getNguiClub
	{
		get{ return _cs_ngui_club;}
	}

	public cs_ngui_bingo_lobby getNguiBingoLobby
	{
		get{ return _cs_ngui_bingo_lobby;}
	}

	public cs_ngui_dailybank getNguiDailyBank
	{
		get{ return _cs_ngui_dailybank;}
	}

	public cs_ngui_levelbank getNguiLevelBank
	{
		get{ return _cs_ngui_levelbank;}
	}

    /// <summary>
    /// Returns null unless activity button index 5 had state 1 when Awake ran.
    /// </summary>
    public cs_ngui_dailyRank_view getNguiDailyRankViewget
    {
        get { return _cs_ngui_dailyRankView; }
    }

    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound
    {
        get { return _cs_ngui_activity_money_rebound; }
    }

    public cs_ngui_activity_luckybox getNguiActivityLuckyBox
    {
        get { return _cs_ngui_activity_luckybox; }
    }

    /// <summary>
    /// If read before Awake or after OnDestroy, it logs an error in debug builds and still returns
    /// null, so callers must handle null. IsInstance gives the same test without the log.
    /// </summary>
    public static cs_lobby_main getInstance
    {
        get
        {
            if(_instance == null)
            {
                if(GameConfig.DEBUG) Debug.LogError("cs_lobby_main instance == null");
            }
            return _instance;
        }
    }

    /// <summary>
    /// True exactly when getInstance would return a non-null lobby.
    /// </summary>
    public static bool IsInstance
    {
        get
        {
            if(_instance == null)
                return false;
            return true;
        }
    }
		
	//===================================================================================
	void Awake()
	//===================================================================================
    {
		// Looks up the lobby theme asset bundle object. When it is null, no theme is instantiated
		// and no lobby audio patch data is loaded, but the rest of Awake still runs.
		GameObject lobby_theme = cs_main.getInstance.getCsAM.getUIAssetbundle("_lobby_theme");
		if(lobby_theme != null)
		{
			// Needs an active scene object named lobby_theme_obj, since GameObject.Find returns
			// null when there is none and the line after next uses its transform.
			GameObject obj = GameObject.Find("lobby_theme_obj");
		    GameObject newUI = GameObject.Instantiate(lobby_theme) as GameObject;
		    newUI.transform.parent = obj.transform;
		    // Assigning transform.parent keeps the world position and scale. Local scale and
		    // position are therefore reset so the theme sits at the holder's origin at unit scale.
		    newUI.transform.localScale = Vector3.one;
		    newUI.transform.localPosition = Vector3.zero;
		
			// Loads audio patch data from the new theme instance. OnDestroy calls
			// unloadPatchDataLobby.
			cs_main.getInstance.getCsAudioM.loadPatchDataLobby(newUI);
		}

		// Both conditions must hold, so a server-side open tournament is ignored when the config
		// flag is off.
		if(GameConfig.TOURNAMENT_LOBBY && cs_xml_data.getInstance.isTournamentOpen())
		{
			_isTournamentOpen = true;
		}

		if(_isTournamentOpen)
		{
			_cs_ngui_tournament_lobby = new cs_ngui_tournament_lobby();
			_cs_ngui_tournament_lobby.create(DefNguiNameID.TOURNAMENT_LOBBY, true);
		}

		// Each panel is constructed and then create is called with its DefNguiNameID and a
		// boolean.
		_cs_ngui_chat = new cs_ngui_chat(false);// 大廳不要自動顯示聊天內容
		_cs_ngui_chat.create(DefNguiNameID.CHAT, true);


		_cs_ngui_select_table = new cs_ngui_select_table();
		_cs_ngui_select_table.create(DefNguiNameID.SELECT_TABLE, true);

		_cs_ngui_select_table2 = new cs_ngui_select_table2();
		_cs_ngui_select_table2.create(DefNguiNameID.SELECT_TABLE2, true);

		_cs_ngui_select_table_vip = new cs_ngui_select_table_vip();
		_cs_ngui_select_table_vip.create(DefNguiNameID.SELECT_TABLE_VIP, true);

		_cs_ngui_select_table_slot = new cs_ngui_select_table_slot();
		_cs_ngui_select_table_slot.create(DefNguiNameID.SELECT_TABLE_SLOT, true);

		_cs_ngui_select_table_mario = new cs_ngui_select_table_mario();
		_cs_ngui_select_table_mario.create(DefNguiNameID.SELECT_TABLE_MARIO, true);

		// The day reward panel is constructed but create is not called here. FixedUpdate reads its
		// state and frame, and OnDestroy destroys it.
		_cs_ngui_day_reward = new cs_ngui_day_reward();

		_cs_ngui_top_bar = new cs_ngui_top_bar(false);// 大廳不要自動顯示
		_cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);

		_cs_ngui_player_info = new cs_ngui_player_info();
		_cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

		_cs_ngui_rename = new cs_ngui_rename();
		// Rename is the only panel in Awake whose create receives false.
		_cs_ngui_rename.create(DefNguiNameID.RENAME, false);

		_cs_ngui_vip_info = new cs_ngui_vip_info();
		_cs_ngui_vip_info.create(DefNguiNameID.VIP_INFO, true);

		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

		_cs_ngui_sns_bar = new cs_ngui_sns_bar();
		_cs_ngui_sns_bar.create(DefNguiNameID.SNS_BAR, true);

		_cs_ngui_friends_menu = new cs_ngui_friends_menu();
		_cs_ngui_friends_menu.create(DefNguiNameID.FRIENDS_MENU, true);

		_cs_ngui_gift = new cs_ngui_gift();
		_cs_ngui_gift.create(DefNguiNameID.GIFT, true);

		_cs_ngui_news = new cs_ngui_news("lobby_main");
		_cs_ngui_news.create(DefNguiNameID.NEWS, true);

		// The hint panel receives the shared hint manager, and Start later calls that manager's
		// start(true).
		_cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
		_cs_ngui_hint.create(DefNguiNameID.HINT, true);

        // These four panels exist only if their activity-manager time window is already open when
        // Awake runs. A window that opens later does not create them for this lobby, and Update
        // checks three of them for null before ticking them.
        if (cs_main.getInstance.getCsActivityManager.isActivityTime()) 
		{
            _cs_ngui_activity = new cs_ngui_activity(cs_main.getInstance.getCsActivityManager, true);
            _cs_ngui_activity.create(DefNguiNameID.ACTIVITY, true);
        }

        if (cs_main.getInstance.getCsActivityManager.isActivityTurntableTime())
        {
			_cs_ngui_activity_tunrtable = new cs_ngui_activity_turntable(cs_main.getInstance.getCsActivityManager, true);
			_cs_ngui_activity_tunrtable.create(DefNguiNameID.ACTIVITY_TURNTABLE, true);
        }
		
		if(cs_main.getInstance.getCsActivityManager.isActivityTimedOfferTime())
		{
			_cs_ngui_activity_timedOffer = new cs_ngui_activity_timed_offer(cs_main.getInstance.getCsActivityManager, true);
			_cs_ngui_activity_timedOffer.create (DefNguiNameID.ACTIVITY_TIMED_OFFER, true);
		}
		
		if(cs_main.getInstance.getCsActivityManager.isActivityCoinBankLimTime())
		{
			_cs_ngui_activity_coinBankLim = new cs_ngui_activity_coinbank_limit(cs_main.getInstance.getCsActivityManager, true);
			_cs_ngui_activity_coinBankLim.create (DefNguiNameID.ACTIVITY_COINBANK_LIMIT, true);
		}
			
        // Activity button data is read from the XML data by index, and a state of exactly 1
        // enables the matching panel. Indices 0, 1, 2, 3, 5, 6 and 8 are read in this method.
        if (cs_xml_data.getInstance.getActBtnData(0).getState == 1)
        {
            _cs_ngui_dailyquest = new cs_ngui_dailyquest();
            _cs_ngui_dailyquest.create(DefNguiNameID.DAILYQUEST, true);
        }

        if (cs_xml_data.getInstance.getActBtnData(1).getState == 1)
        {
            _cs_ngui_dailylogin = new cs_ngui_dailylogin();
            _cs_ngui_dailylogin.create(DefNguiNameID.DAILYLOGIN, true);
        }

		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create(DefNguiNameID.CLUB, true);

		if(cs_xml_data.getInstance.getActBtnData(2).getState == 1){
			_cs_ngui_dailybank = new cs_ngui_dailybank();
			_cs_ngui_dailybank.create(DefNguiNameID.ACTIVITY, true);
		}

		if(cs_xml_data.getInstance.getActBtnData(3).getState == 1){
			_cs_ngui_levelbank = new cs_ngui_levelbank();
			_cs_ngui_levelbank.create(DefNguiNameID.ACTIVITY, true);
		}

        //每日排行
        if (cs_xml_data.getInstance.getActBtnData(5).getState == 1)
        {
            _cs_ngui_dailyRankView = new cs_ngui_dailyRank_view();
            _cs_ngui_dailyRankView.create(DefNguiNameID.DAILYRANK, true);
        }

        // Activity Money Rebound
        if (cs_xml_data.getInstance.getActBtnData(6).getState == 1)
        {
            _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
            _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);
        }

        // Activity Lucky Box
        if (cs_xml_data.getInstance.getActBtnData(8).getState == 1)
        {
            _cs_ngui_activity_luckybox = new cs_ngui_activity_luckybox();
            _cs_ngui_activity_luckybox.create(DefNguiNameID.ACTIVITY_LUCKYBOX, true);
        }

		// Registers this lobby as the process manager's current process object before the bingo
		// lobby panel is created.
		cs_main.getInstance.getPM.objProcNow = this;

		_cs_ngui_bingo_lobby = new cs_ngui_bingo_lobby();
		_cs_ngui_bingo_lobby.create(DefNguiNameID.BINGO_LOBBY, true);

		// The instance is published last, so getInstance still returns null (and logs in debug
		// builds) while any constructor or create call above runs.
		_instance = this.gameObject.GetComponent<cs_lobby_main>(); 
    }

    //===================================================================================
    void Start()
    //===================================================================================
    {
        // Pauses and then kills all HOTween tweens, so no tween left from the previous scene keeps
        // running in the lobby.
        Holoville.HOTween.HOTween.Pause();
        Holoville.HOTween.HOTween.Kill();
		
		
		cs_net_sender.getInstance.sendClientAction(61, 1, 0);
		
		// Set before any of the table-list requests below are sent.
		cs_main.getInstance.getTournamentData.IsGetInfoOnly = true;
        // The player's locale tempo, cast to uint, is used as the tempo for most table-list
        // requests. Game ids 5 and 4 instead pass a fixed tempo of 2. Every call does nothing when
        // the network is not connected.
        uint player_tempo = (uint)cs_player_self_data.getInstance.GET_LOCALE_TEMPO();
        showGameTableListWindow(3, 1, player_tempo, 0);
        showGameTableListWindow(10, 1, player_tempo, 0);
        showGameTableListWindow(13, 1, player_tempo, 0);
        showGameTableListWindow(7, 1, player_tempo, 0);
        showGameTableListWindow(8, 1, player_tempo, 0);
		showGameTableListWindow(5, 1, 2, 0);
		showGameTableListWindow(4, 1, 2, 0);
        showGameTableListWindow(9, 1, player_tempo, 0);
        showGameTableListWindow(12, 1, player_tempo, 0);
        showGameTableListWindow(14, 1, player_tempo, 0);
        showGameTableListWindow(17, 1, player_tempo, 0);

        //因為會覆蓋subtable中的訊息，所以特別於最後才發送歷史紀錄
        cs_net_sender.getInstance.sendClientAction(60, 0, 0);

        cs_main.getInstance.getCsHorseRacing.IsFromLobby = true;
		
		// Passes the current CBRemainSec value back into setRemainSec.
		cs_main.getInstance.setRemainSec (cs_main.getInstance.CBRemainSec);
	
		// Reselects the coin bank manager's current ActivityType. When the type is -1, the UI
		// creation and data update are skipped; OnDestroy calls doDestory either way.
		int curCBType = cs_main.getInstance.getCsCBManager.ActivityType;
		cs_main.getInstance.getCsCBManager.selectCoinBankType(curCBType);
		
		if(curCBType != -1){
			cs_main.getInstance.getCsCBManager.doCreateUI();
			cs_main.getInstance.getCsCBManager.doUpdateData();
		}

		cs_net_sender.getInstance.sendClientAction(50, 3, 0);
		
		cs_net_sender.getInstance.sendClientAction(52, 0, 0);

		cs_net_sender.getInstance.sendClientAction(62, 2, 0);
		cs_net_sender.getInstance.sendClientAction(65, 0, 0);

		cs_net_sender.getInstance.sendClientAction(63, 2, 0);
		cs_net_sender.getInstance.sendClientAction(66, 0, 0);

		// Starts the hint manager that was handed to the hint panel in Awake.
		cs_main.getInstance.getCsHm.start(true);

        cs_net_sender.getInstance.sendNewsAction(1, 0);

        // Sends one jackpot request right away. FixedUpdate repeats it every 250 steps.
        cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GET_LOCALE_TEMPO());

        cs_player_self_data _data = cs_player_self_data.getInstance;
        // Queries gifts on Start only once isFinishEnterLobby is set. FixedUpdate also sends this
        // query periodically.
        if (cs_player_self_data.getInstance.isFinishEnterLobby)
        {
            cs_net_sender_gift.getInstance.sendCmdQueryGift();
        }
        // PlayInfoSubject gets code 1000 with a list of net id, main level and a third value fixed
        // at 0. It then gets code 1001 with a list of net id and money. These ArrayLists are
        // positional, so the order of the Add calls must be kept.
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        arrayList.Add(_data.net_id);
        arrayList.Add(_data.full_show_info.main_level);
        arrayList.Add(0);//目前暫時設為0
        System.Collections.ArrayList listLevel = arrayList;
        PlayInfoSubject.Instance.SubjectNotify(1000, listLevel);

        arrayList = new System.Collections.ArrayList();
        arrayList.Add(_data.net_id);
        arrayList.Add(_data.full_show_info.money);
        System.Collections.ArrayList listMoney = arrayList;
        PlayInfoSubject.Instance.SubjectNotify(1001, listMoney);
		
		cs_main.getInstance.HandlePlayerComeInGame ();

        // Resets the SNS flag so that Update initializes the SNS bar once the social manager is
        // available. The jackpot counter also restarts at 0 for this lobby.
        _is_sns_init = false;
        _ping_jp_timer = 0;

		// The four routing calls run only when IsGoTournamentLobby returns false, and always in
		// this order.
		if(!_cs_ngui_select_table.IsGoTournamentLobby())
		{
			_cs_ngui_select_table.IsGoToSelectTable2();
			_cs_ngui_select_table.IsGoToSelectVipTable();
			_cs_ngui_select_table.IsGoToBingoLobby();
	        _cs_ngui_select_table.BackLastHouse();
		}
        // Checks the activity time window again at Start, whether or not Awake created the
        // activity panel.
        if (cs_main.getInstance.getCsActivityManager.isActivityTime())
        {
			cs_net_sender.getInstance.sendClientAction(35, 0, 1);
        }

        // Attempts to re-enter the last game only after all the lobby requests above have been
        // sent.
        cs_main.getInstance.getReConnectData.tryEnterLastGame();

		// 沒有社團的話檢查是否有社團邀請
		if ( cs_main.getInstance.getCC.isSystemOpen && !cs_main.getInstance.getCC.hasClub )
		{
			cs_net_sender.getInstance.sendGetClubInvitation();
		}
    }

    //===================================================================================
    void OnEnable()
    //===================================================================================
    {
        // 設BGM並且播放 --相同音樂不會播
        cs_main.getInstance.getCsAudioM.playBGMusic(2);

        if(GameConfig.DEBUG)
            Debug.LogError("_____________________________________lobby OnEnable!!!!!!!!!!!!!!!");
		// Each time the lobby is enabled, the asset manager's downloadContinue is called as well.
		cs_main.getInstance.getCsAM.downloadContinue();
    }

    //===================================================================================
    void OnDestroy()
    //===================================================================================
	{
		// Panels that Awake always creates are destroyed here without null checks. The tournament
		// panel depends on _isTournamentOpen. The four activity-manager panels check both their
		// time window and null.
		_cs_ngui_select_table_slot.destroy ();
		_cs_ngui_select_table_mario.destroy();
		_cs_ngui_day_reward.destroy ();
		_cs_ngui_select_table.destroy();
		_cs_ngui_select_table2.destroy();
		_cs_ngui_select_table_vip.destroy();
		_cs_ngui_top_bar.destroy();
		_cs_ngui_player_info.destroy();
		_cs_ngui_rename.destroy();
		_cs_ngui_vip_info.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_sns_bar.destroy();
		_cs_ngui_friends_menu.destroy();
		_cs_ngui_bingo_lobby.destroy();

		if(_isTournamentOpen)
		{
			_cs_ngui_tournament_lobby.destroy();
		}

		_cs_ngui_gift.destroy();
		_cs_ngui_news.destroy();
		_cs_ngui_hint.destroy();
		_cs_ngui_club.destroy();
		_cs_ngui_chat.destroy();

		if(cs_main.getInstance.getCsActivityManager.isActivityTime()){
			if(_cs_ngui_activity != null){
				_cs_ngui_activity.destroy();
			}
		}
		
		if(cs_main.getInstance.getCsActivityManager.isActivityTurntableTime()){
			if(_cs_ngui_activity_tunrtable != null){
				_cs_ngui_activity_tunrtable.destroy();
			}
		}
		
		if(cs_main.getInstance.getCsActivityManager.isActivityTimedOfferTime()){
			if(_cs_ngui_activity_timedOffer != null){
				_cs_ngui_activity_timedOffer.destroy();
			}
		}
		
		if(cs_main.getInstance.getCsActivityManager.isActivityCoinBankLimTime()){
			if(_cs_ngui_activity_coinBankLim != null){
				_cs_ngui_activity_coinBankLim.destroy();
			}
		}
		
		
		// Counterpart of loadPatchDataLobby in Awake. It runs whether or not a theme was loaded.
		cs_main.getInstance.getCsAudioM.unloadPatchDataLobby();
		cs_main.getInstance.getCsMM.checkClearMessage();

        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

		// While still connected, sends a table-list request with false and all-zero ids, unlike
		// showGameTableListWindow, which always passes true.
		if(cs_net_sender.getInstance.isNetConnected())
		{
			cs_net_sender.getInstance.sendRequestGameTableList(false,0,0,0, 0);
		}

		// Counterpart of the coin bank UI set up in Start.
		cs_main.getInstance.getCsCBManager.doDestory();

		// Each of these panels is destroyed only if Awake created it, which the null check
		// reflects.
		if (_cs_ngui_dailyquest != null)
		{
			_cs_ngui_dailyquest.destroy();
		}
		if (_cs_ngui_dailylogin != null)
		{
			_cs_ngui_dailylogin.destroy();
		}
		if (_cs_ngui_dailybank != null){
			_cs_ngui_dailybank.destroy();
		}
		if (_cs_ngui_levelbank != null){
			_cs_ngui_levelbank.destroy();
		}
        if (_cs_ngui_dailyRankView != null)
        {
            _cs_ngui_dailyRankView.destroy();
        }
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.destroy();
        }
        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.destroy();
        }

		// After this, IsInstance returns false and getInstance logs in debug builds.
		_instance = null;
		
		if (GameConfig.DEBUG) Debug.Log("lobby was destroyed");
	}

    //===================================================================================
    void Update()
    //===================================================================================
	{
        // Runs once per lobby, after the social manager reports it is available. It initializes
        // the SNS bar, clears the bar's loading state and claims a pending day reward. The flag
        // then stops the block from repeating.
        if (!_is_sns_init && cs_main.getInstance.getCsGs.isAvaliable())
        {
            _cs_ngui_sns_bar.init();
            _is_sns_init = true;

            _cs_ngui_sns_bar.setLoading(false);


			if(cs_player_self_data.getInstance.canGetDayReward)
			{
				if(GameConfig.DEBUG) Debug.Log("send 領取每日獎勵的要求");
				cs_net_sender.getInstance.sendCollectDayReward();	
				// Clearing canGetDayReward right after sending keeps the claim from being sent
				// twice.
				cs_player_self_data.getInstance.canGetDayReward = false;
			}
        }

		// Runs every frame. A CBRemainSec above 0 is formatted by GMethod.getTimeFromSec and sent
		// with code 1000. A value of 0 or less sends code 1001 with a null list instead.
		int remainSec = cs_main.getInstance.CBRemainSec;
		if(remainSec <= 0)
		{
			CollectBonusSubject.Instance.SubjectNotify(1001, null);
		}
		else
		{
			ArrayList list = new ArrayList();
			list.Add(GMethod.getTimeFromSec(remainSec));
			CollectBonusSubject.Instance.SubjectNotify(1000, list);
		}

		DailyQuestSubject.Instance.SubjectNotify(1001, null);										//Update DailyQuest Time
		DailyLoginSubject.Instance.SubjectNotify(1001, null);										//Update DailyLogin Time

        _cs_ngui_gift.Update();//因為當發生會使lobby timeout時會導致 PlayInfoTimeSec 需要被清0

        if (_cs_ngui_player_info != null)
            _cs_ngui_player_info.Update();

		if(_isTournamentOpen)
		{
			_cs_ngui_tournament_lobby.Update();
		}

        if (_cs_ngui_activity != null)
        {
            _cs_ngui_activity.UpdateTime();
        }

        if (_cs_ngui_activity_timedOffer != null)
        {
            _cs_ngui_activity_timedOffer.UpdateTime();
        }

		if(_cs_ngui_activity_coinBankLim != null)
		{
			_cs_ngui_activity_coinBankLim.UpdateTime();
		}

		if(_cs_ngui_club != null)
		{
			_cs_ngui_club.Update();
		}

		if (_cs_ngui_bingo_lobby != null)
		{
			_cs_ngui_bingo_lobby.Update();
		}

        // Escape adds a normal dialog message only when the message manager reports no message in
        // progress. The list entries 0, 2018 and false are passed through unchanged.
        if (Input.GetKeyDown(KeyCode.Escape) && !cs_main.getInstance.getCsMM.isWorkMsg())
        {
            ArrayList list = new ArrayList();
            list.Add(0);
            list.Add(2018);
            list.Add(false);
            cs_main.getInstance.getCsMM.addMessage(MsgType.DIALOG, list, MsgUniqueType.NORMAL);
        }


        // Each Menu key press calls setMenuActive on the top bar.
        if(Input.GetKeyDown(KeyCode.Menu))
        {
            _cs_ngui_top_bar.setMenuActive();
        }

		// While bingo is open and 60000 is in OPEN_MACHINE, LobbyTableSubject is notified with
		// code 1003 and that id on every frame, not only once.
		if(cs_xml_data.getInstance.isBingoOpen() && DefOtherGame.OPEN_MACHINE.Contains(60000))
		{
			ArrayList listshow = new ArrayList();
			listshow.Add(60000);
			LobbyTableSubject.Instance.SubjectNotify(1003, listshow);
		}

		if(_cs_ngui_chat != null)
		{
			_cs_ngui_chat.Update();
		}
    }
    
    //===================================================================================
    void FixedUpdate()
    //===================================================================================
    {
        // Counts fixed steps, not seconds. At Unity's default 0.02 s fixed timestep, 250 steps is
        // 5 seconds; changing the timestep changes the period. For example, a counter at 249
        // becomes 250, sends the request and restarts at 0.
        if (_ping_jp_timer < 250)
        {
            _ping_jp_timer++;

            if (_ping_jp_timer >= 250)
            {
                cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GET_LOCALE_TEMPO());
                _ping_jp_timer = 0;
            }
        }


        // State 2 counts frame up to 50 and then calls showAllItem once. State 3 counts up to 75
        // and then calls changeLevel(2). frame is never reset here, so an action fires only if
        // frame starts below its threshold. For example, if state moves from 2 to 3 with frame
        // left at 50, GotoNext fires 25 steps later.
        switch(_cs_ngui_day_reward.state)
        {
            case 1:{//show
                break;
            }
            case 2:{//picked
                if(_cs_ngui_day_reward.frame < 50) 
                {
                    _cs_ngui_day_reward.frame ++;
                    if (_cs_ngui_day_reward.frame >= 50)
                    {
                        if (GameConfig.DEBUG) Debug.Log("PickedFinish");
                        _cs_ngui_day_reward.showAllItem();                    
                    }
                }
                break;
            }
            case 3:{//goto next
                if(_cs_ngui_day_reward.frame < 75) 
                {
                    _cs_ngui_day_reward.frame ++;
                    if (_cs_ngui_day_reward.frame >= 75)
                    {
                        if (GameConfig.DEBUG) Debug.Log("GotoNext");
                        _cs_ngui_day_reward.changeLevel(2);                    
                    }
                }
                break;
            }
        }


        // Both panels are always created in Awake, so they are called here without null checks.
        _cs_ngui_player_info.FixedUpdate();
        _cs_ngui_hint.FixedUpdate();

        // The gift query counter advances only while neither the gift panel nor the friends menu
        // is visible. At 1500 steps (30 s at the default 0.02 s timestep) a query is sent and the
        // counter restarts at 0. While either panel is shown the counter pauses at its current
        // value rather than resetting.
        if (!_cs_ngui_gift.isGiftVisiable() && !_cs_ngui_friends_menu.IsVisiable() && _cs_ngui_gift.query_frame < 1500)
        {
            _cs_ngui_gift.query_frame++;
            if (_cs_ngui_gift.query_frame >= 1500)
            {
                cs_net_sender_gift.getInstance.sendCmdQueryGift();
                _cs_ngui_gift.query_frame = 0;
            }
        }

        // In state 1, ShowFrame counts to 2000 and then FrameOut is called. In state 2, it counts
        // to 250 and then ShowNextNews is called. State 0 and any other value do nothing.
        // ShowFrame is not reset here, so the news panel must lower it for the next cycle to fire.
        switch (_cs_ngui_news.State)
        {
            case 0:break;
            case 1:
                {
                    if(_cs_ngui_news.ShowFrame < 2000)
                    {
                        _cs_ngui_news.ShowFrame ++;

                        if (_cs_ngui_news.ShowFrame >= 2000)
                        {
                            _cs_ngui_news.FrameOut();
                        }
                    }

                    break;
                }
            case 2:
                {
                    if(_cs_ngui_news.ShowFrame < 250)
                    {
                        _cs_ngui_news.ShowFrame ++;
                        if (_cs_ngui_news.ShowFrame >= 250)
                        {
                            _cs_ngui_news.ShowNextNews();
                        }
                    }

                    break;
                }
        }

		if(_cs_ngui_chat != null)
		{
			_cs_ngui_chat.FixedUpdate();
			// When the chat manager raises IsIconShine, the select-table chat button is made to
			// shine and the flag is cleared, so each raise triggers only once. This check runs
			// only while the chat panel exists.
			if(cs_main.getInstance.getChatMgr.IsIconShine)
			{
				_cs_ngui_select_table.callChatBtnShine();
				cs_main.getInstance.getChatMgr.IsIconShine = false;
			}
		}

		if(_cs_ngui_dailybank != null)
		{
			_cs_ngui_dailybank.FixedUpdate();
		}

        if (_cs_ngui_dailyRankView != null)
        {
            _cs_ngui_dailyRankView.FixedUpdate();
        }

        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }

        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.FixedUpdate();
        }
    }

    //===================================================================================
    public void showSNSBar()
    //===================================================================================
    {
        // Sets only the SNS bar's visible flag and does not reinitialize the bar.
        _cs_ngui_sns_bar.visible = true;
    }

    public void showTournamentMenu()
    {
		// Does nothing unless the tournament was enabled in Awake. CommonSubject 1035 is sent only
		// when the tournament panel was hidden. LobbyTableSubject 1012 is sent on every call
		// before the panel is shown.
		if(!_isTournamentOpen)
			return ;

		if(!_cs_ngui_tournament_lobby.visible)
		{
			CommonSubject.Instance.SubjectNotify(1035, null);
		}

		LobbyTableSubject.Instance.SubjectNotify(1012, null);

		_cs_ngui_tournament_lobby.visible = true;
    }

	
	//===================================================================================
	public void showVipLobby()
	//===================================================================================
	{
		// Sets visible only when the VIP panel is not already visible, so a repeated call leaves
		// it unchanged.
		if(!_cs_ngui_select_table_vip.visible)
		{
		    _cs_ngui_select_table_vip.visible = true;
		}
	}
	
	//===================================================================================
	public override void onSvrConnectSuccess()
	//===================================================================================
	{
		if(GameConfig.DEBUG) 
            Debug.Log("從大廳切換server : LOGIN OK");
		
		// Logs in again on the new connection first. Then, if next_scene matches one of the listed
		// in-game scenes, the matching loader scene is run: PachiSlot and HorseBet have their own
		// loaders, and every other listed scene uses loadSceneWithAssetbundle. Any other
		// next_scene value only sends the login.
		cs_net_sender.getInstance.sendLogin();

		if(cs_main.getInstance.getPM.next_scene.Equals("_InGame"))
		{
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		}
		else if(cs_main.getInstance.getPM.next_scene.Equals("_InGameMatch3"))
		{
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		}
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameDiamondStardust"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGamePaylineMag"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameMario"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameNineSquare"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameBlackjack"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameRoulette"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGame5Poker"))
		{
			cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
		}
		else if (cs_main.getInstance.getPM.next_scene.Equals("_InGamePachiSlot"))
		{
			cs_main.getInstance.getPM.runScene("loadPachislotWithAssetbundle");
		}
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameClassic"))
        {
            cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
        }
        else if (cs_main.getInstance.getPM.next_scene.Equals("_InGameHorseBet"))
        {
            cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
        }
	}
	//===================================================================================
    public override void onSvrConnectClose(bool is_client_drive)
    //===================================================================================
    {
        // is_client_drive is not read. Whenever reconnect data exists and is enabled,
        // EnableReConnect is called with three zeros.
        cs_reconnect_data rcData = cs_main.getInstance.getReConnectData;
        if (rcData != null && rcData.isEnableReConnect) rcData.EnableReConnect(0, 0, 0);// 重新進入大廳
    }
	
	//===================================================================================
	public override void isGoOutsideScene(bool display)
	//===================================================================================
	{
		// True puts the three select-table panels, the top bar and the SNS bar at 0,0. False moves
		// the same five to a y of -1000. Visibility is not touched, and no other panel moves.
		if(display)
		{
			_cs_ngui_select_table.setPosition(0,0);
			_cs_ngui_select_table2.setPosition(0, 0);
			_cs_ngui_select_table_vip.setPosition(0, 0);
			_cs_ngui_top_bar.setPosition(0, 0);
			_cs_ngui_sns_bar.setPosition(0, 0);
		}
		else
		{
			_cs_ngui_select_table.setPosition(0, -1000);
			_cs_ngui_select_table2.setPosition(0, -1000);
			_cs_ngui_select_table_vip.setPosition(0, -1000);
			_cs_ngui_top_bar.setPosition(0, -1000);
			_cs_ngui_sns_bar.setPosition(0, -1000);
			
		}
	}
	
	//===================================================================================
	private void showGameTableListWindow(uint game_id, uint area, uint tempo, uint bet)
	//===================================================================================
	{
		// Does nothing when the network is disconnected, so the requests from Start are dropped
		// with no retry from this method.
		if(cs_net_sender.getInstance.isNetConnected())
		{
			cs_net_sender.getInstance.sendRequestGameTableList(true, game_id, 
				area, tempo, bet);
            if (GameConfig.DEBUG) Debug.Log("uint game_id = " + game_id + "   uint area = " + area + "   uint tempo = " + tempo + ", uint bet = " + bet);
        }
	}

    /// <summary>
    /// A null or empty name skips the whole update, including the profile image change.
    /// </summary>
    public void RenamePostProcess(string name, int profileImage)
    {
		if (!string.IsNullOrEmpty(name))
		{
            // Local player data is updated first, because the top bar and player info refreshes
            // that follow read the new nickname and image.
            cs_player_self_data _data = cs_player_self_data.getInstance;
            _data.full_show_info.nickname = name;
            _data.full_show_info.profileImage = profileImage;

            _cs_ngui_top_bar.updateProfileImage();
            _cs_ngui_player_info.updateProfileImage(_data.full_show_info);
            _cs_ngui_player_info.updateRenameButton(false);

            // 去更新朋友列表各朋友的資訊
            cs_game_social_user_data social_user = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(_data.full_show_info.accID);
            // The player's own social entry may be missing. In that case only the SNS bar list is
            // refreshed, with no cached name or image changed.
            if (social_user != null){
                social_user.setName(name);
                social_user.setProfileImage(profileImage);
            }

			_cs_ngui_sns_bar.refreshList();

			// The name goes to the server as string action 2, then the profile image as client
			// action 43. After that the rename window is closed through RenameSubject and
			// CanRename is cleared.
			cs_net_sender.getInstance.sendStringAction(2, name);
            cs_net_sender.getInstance.sendClientAction(43, profileImage, 0);
			RenameSubject.Instance.SubjectNotify(1001, null); // 關閉改名視窗
            cs_player_self_data.getInstance.CanRename = false; // 改名成功後將免改名卡道具的狀態改為false
		}
    }
}
