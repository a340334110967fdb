/*
 * Declares the betting panel's shared state, binds its widgets, and routes user clicks and
 * observer notifications to the methods in the other parts of the class. The constructor names the
 * prefab and subscribes to the game-state and tournament observers. V_Create binds every widget by
 * path, builds the 21 bet buttons and the three ranking rows, and starts the music.
 * V_OnNguiWndEvent handles help and tournament clicks in any state, but bet and auto-bet clicks
 * only while playerState is 1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class cs_ngui_horseracing_bet : cs_ngui_base {
	//---------------------------------------------------------------------------------------------
	//#區域--宣告定義<區域>
	//|內容    :
	//|註解說明:
	//---------------------------------------------------------------------------------------------
	#region 宣告定義區
	private const float PRIZE_RATE = 0.0001f;
	// -1:賽道開啟 0=等待加入比賽 1=下注 2=最後消失10秒 3=開跑 
	private const int PROC_START = -1;
	/// <summary>
	/// V_OnNguiBridge compares PROC_START and PROC_CLOSING with the tournament panel's Proc. At
	/// either value the ranking rows are emptied.
	/// </summary>
	private const int PROC_CLOSING = 2;
	/// <summary>
	/// Counts 0.25 second countdown ticks; ShowNowGambleTime resets it when it reaches 12.
	/// </summary>
	private int _timesec;

	
	
	private const int RANK_OF_CLUB_TYPE_NO = 0;  // 0 = 所有玩家排名  1 = 公會玩家排名
	private const int RANK_OF_CLUB_TYPE_YES = 1;

	private GameObject horseinfoGroup;
	private GameObject historyGroup;
	private GameObject hotGroup;
	private GameObject explainGroup;

    //時間顯示group
    private UISprite _gambleTimebg; //通知餵動畫_和時間條底_
    private UISprite _gambleTimeText; //動畫文字
    private UISprite _timeSprite1;
    private UISprite _timeSprite2;
    
	private GameObject _waitingObject;//等待過場圖與框
	private UISprite _waitingSprite;

	private GameObject _bgMask;   //遮罩（看板往上推時出現）

	private UILabel _labelTotalBetMoney; //下注總金額
    
	public GameObject _horseInfoTabToggleCtrlObj;
	/// <summary>
	/// Null until WaitTimeToAskStartGamble attaches a PHRGamble component. The click and ranking
	/// code that calls it assumes a round has been prepared.
	/// </summary>
	public Game.Gamble.GambleBase _gambleBehavior;
    
    //此局是否有播放過聲音
    Boolean _islastTenSec;
    /// <summary>
    /// _islastTenSec and _playGambleSoundAlready each guard a sound so it plays only once.
    /// </summary>
    Boolean _playGambleSoundAlready;
    //注金
    private UILabel _lbl_betMoney;//下注金額。。2013.01.29.add
    //局數資訊
    private UILabel _lblSessionTitle;
    //解釋重鍵
    private int _pageOfExplain;
    //賽馬場一般聲音
    private RacingSoundBase _racingSound;

    
    ///////////////////////////////////////////////////以下為2013.01.29.add
    private bool isClinetOnAutoBet;

    /// <summary>
    /// Starts disabled in V_Create and is enabled by the first bet in ShowAddBetEffect.
    /// </summary>
    private BoxCollider _collider_autobet;
    private BoxCollider _btn_horseBook;//看板按哪測試用
    private int _frame;
    /// <summary>
    /// The plus/minus handlers and the count setters keep _auto_count between 0 and 999.
    /// </summary>
    private int _auto_count;  //自動下注次數
    private int _grow_frame; //紀錄多久時間增加一次自動下注（按哪自動下注時觸發）

    private UISprite _sp_auto_title_yes;
    private UISprite _sp_auto_title_no;
    private UILabel _lbl_waiting;
    private UILabel _lbl_auto_count;

    /// <summary>
    /// Only a scratch reference used while V_Create builds the buttons; each button's HorseBet
    /// lives in dic_horseBet.
    /// </summary>
    private HorseBet m_horseBet;

    private UISprite _sp_auto_bg;

    private UISprite _sp_explain_mask;

    private string _loc = string.Empty;
    private GameObject _btn_tournament;
    private GameObject _go_timeTarget;
    private GameObject _btn_explainTarget;
    private GameObject _panel_tournament_name;
    /// <summary>
    /// Flipped by showTournamentAni; its callback reads it to decide where to place the buttons.
    /// </summary>
    private bool isShow;
    /// <summary>
    /// Set once the ranking rows begin scrolling, so the tween loop starts only once.
    /// </summary>
    private bool isTurnTournamentOpen;
    private cs_tournament_rank_data[] _rank_ary_info;
    private cs_tournament_rank_data[] _rank_ary_info_in_club;
    private string _waitingMessage = string.Empty;
    private UISprite[] _sp_serial_no = new UISprite[6];
    private UITweener[] _tween_serial_no = new UITweener[6];
    private UISprite[] _sp_racebet_bg = new UISprite[2];
    /// <summary>
    /// Keys are 1 to 6 for single bets and j|k for pairs, the same keys GambleData uses for odds
    /// and bets.
    /// </summary>
    private Dictionary<string, HorseBet> dic_horseBet = new Dictionary<string, HorseBet>();
    private float offset = 70f;
    #endregion
	
	#region 初始化 cs_ngui_horseracing_bet(...)
	/// <summary>
	/// 初始化 cs_ngui_horseracing_bet 類別的新執行個體。
	/// </summary>
	public cs_ngui_horseracing_bet() : base(false, false, null) {
		//panel名稱.
		_prefabName = "inGameHorseRacing/panel_bet";
		//關閉Nguiui縮放.
		_pixelPerfect = false;
		// Tournament notifications from these subscriptions arrive in V_OnNguiBridge.
		attachObesrvCb(GameStateObs.Instance);
		attachObesrvCb(TournamentObs.Instance);
	}
	#endregion
	
	/// <summary>
	/// Formats and logs only when GameConfig.DEBUG is set.
	/// </summary>
	private void DebugLog(string fmt, params object[] args)
	{
		if(!GameConfig.DEBUG)
			return;
		Debug.Log( string.Format(fmt, args));
	}
	#region GUI元件事件 V_Create()
	/// <summary>
	/// 初始設定.
	/// </summary>
	protected override void V_Create() {

		horseinfoGroup = bindGameObject("Group_HorseInfo/Group_Page_HorseInfo");
		historyGroup = bindGameObject("Group_HorseInfo/Group_History");
		hotGroup = bindGameObject("Group_HorseInfo/Group_Page_Hot");
		explainGroup = bindGameObject("Group_Explain");

		_go_timeTarget = bindGameObject("Group_HorseInfo/Group_Time_Reciprocal");

		_gambleTimebg = bindGameObject("Group_HorseInfo/Group_Time_Reciprocal/Sprite_BG").GetComponent<UISprite>();
		_gambleTimeText = bindGameObject("Group_HorseInfo/Group_Time_Reciprocal/Group_ScaleText/Sprite_text").GetComponent<UISprite>();
		_timeSprite1= bindGameObject("Group_HorseInfo/Group_Time_Reciprocal/Sprite_Time_1").GetComponent<UISprite>();
		_timeSprite2= bindGameObject("Group_HorseInfo/Group_Time_Reciprocal/Sprite_Time_2").GetComponent<UISprite>();
		
		_waitingObject = bindGameObject("Group_HorseInfo/Group_Waiting");
		
		_bgMask = bindGameObject("Group_HorseInfo/Sprite_Bg_Mask");
		
		_waitingSprite =bindGameObject("Group_HorseInfo/Group_Waiting/Sprite_Waiting").GetComponent<UISprite>();


		
		_horseInfoTabToggleCtrlObj = bindGameObject("Group_HorseInfo");

		_labelTotalBetMoney = bindGameObject("group_bottom/group_bet/Label_TotalBet").GetComponent<UILabel>();

		_lbl_betMoney = bindGameObject("group_bottom/group_bet/Label_Bet").GetComponent<UILabel>();//就是注金，下注金額。。2013.01.29.add
		
        //等待期間的資訊內容 

		_lbl_waiting = bindLabel("Group_HorseInfo/Group_Waiting/Label_Waitng");//等待開始賽馬的資訊內容
		//自動下注
		_lbl_auto_count = bindLabel("group_bottom/btn_autobet/group_num/Label_num");

		_collider_autobet = bindGameObject("group_bottom/btn_autobet").GetComponent<BoxCollider>();
        // The auto-bet button cannot be clicked until a bet is made.
        _collider_autobet.enabled = false;
		_sp_auto_title_no = bindSprite("group_bottom/btn_autobet/sprite_bg/sprite_title_0");//自動下注標題關
		_sp_auto_title_yes = bindSprite("group_bottom/btn_autobet/sprite_bg/sprite_title_1");//自動下注標題開

        _sp_auto_bg = bindSprite("group_bottom/btn_autobet/sprite_bg");

		_collider_auto_mark[0] = bindGameObject("group_bottom/btn_plus").GetComponent<BoxCollider>();
		_collider_auto_mark[1] = bindGameObject("group_bottom/btn_less").GetComponent<BoxCollider>();

        _btn_horseBook = bindGameObject("Group_HorseInfo/Btn_HorseBook").GetComponent<BoxCollider>();

        _sp_auto_mark[0] = bindSprite("group_bottom/btn_plus/Sprite_+");
		_sp_auto_mark[1] = bindSprite("group_bottom/btn_less/Sprite_-");

		_lblSessionTitle = bindGameObject("Group_HorseInfo/Label_SessionContent").GetComponent<UILabel>();//真實三碼的靶號
        _sp_racebet_bg[0] = bindSprite("group_background/bg_normal");
        _sp_racebet_bg[1] = bindSprite("group_background/bg_competition");
        _sp_explain_mask = bindSprite("Group_HorseInfo/explain_mask"); //看板與OS說明黑色遮罩
        //序號設定
        for (int i = 0; i < 6; i++) {
            // Serial sprites are named sprite_number_1 to sprite_number_6; checkTicketFinish
            // parses that suffix back out.
            _sp_serial_no[i] = bindSprite(string.Format(@"Group_ticket_panel/group_ticket/sprite_number_" + (i + 1)));
            _tween_serial_no[i] = bindGameObject(@"Group_ticket_panel/group_ticket/sprite_number_" + (i + 1)).GetComponent<UITweener>();
        }

		
        //賭注設定
		for (int i = 1; i <= 6; i++){
			// Single buttons Btn_Bet_1 to Btn_Bet_6 are keyed 1 to 6. The pair loop below keys
			// Btn_Bet_12 as 1|2, giving 21 buttons in all.
			string _key = string.Format(@"group_allbet/Btn_Bet_{0}",i);
			string _value = i.ToString();

			GameObject _go = bindGameObject(_key);
			m_horseBet =  new HorseBet();
			m_horseBet.init(_go);
			// Each button starts with 0 odds and 0 stake.
			m_horseBet.reset();
			dic_horseBet.Add(_value , m_horseBet);
		}

		for(int _j = 1; _j <= 5; _j++) {
			for(int _k = _j+1; _k <= 6; _k++){
				string _key = string.Format("group_allbet/Btn_Bet_{0}{1}",_j, _k);
				string _value = string.Format("{0}|{1}",_j, _k);
				
				GameObject _go = bindGameObject(_key);
				m_horseBet =  new HorseBet();
				m_horseBet.init(_go);
				m_horseBet.reset();
				dic_horseBet.Add(_value , m_horseBet);
			}
		}

		//load解釋器
		for (int i= 0; i < _explainPages.Length; i++) {
			_explainPages[i] = bindGameObject(string.Format(@"Group_Explain/Anchor/page_{0}", i));
		}

        _btn_tournament = bindGameObject("Group_HorseInfo/btn_tournament");
        _btn_explainTarget = bindGameObject("Group_HorseInfo/btn_explain");
        _panel_tournament_name = bindGameObject("panel_tournament_name");

        //new Tournament panel
        for (int i = 0; i < _tournamentTarget.Length; i++) {
            _tournamentTarget[i] = bindGameObject("panel_tournament_name/name_target_" + i).GetComponent<Transform>();
            Tournament_rankInfo info = new Tournament_rankInfo(_tournamentTarget[i].gameObject);
            // Each row's tournament type is fixed at creation from the current TournamentID.
            info.tournamentType = cs_main.getInstance.getCsHorseRacing.TournamentID;
            _tournament_buf.Add(i, info);
        }

        if (cs_main.getInstance.getCsHorseRacing.IsTournament) {
            _panel_tournament_name.SetActive(true);
        }
        else {
            _panel_tournament_name.SetActive(false);
        }
        
		//解釋器初始化
		InitExplainPages();
		// Shows page 0 inside the help panel, then hides the mask again so it appears only while
		// the panel is open.
		SwitchExplainPage();
		_sp_explain_mask.enabled = false;
		initAutoSpinCount();//自動下注初始化.
		_waitingMessage = GMethod.getLocalizeString("42045");
		//播放賽馬場背景音樂
		_racingSound = Game.Core.Common.SingletonBase<Game.Core.Data.DataContainerManager>.Instance.GetRacingSound();
		if (_racingSound) { _racingSound.PlayGambleMusic(); }
	}
	#endregion
	
	#region 按鈕事件 V_OnNguiWndEvent()
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {

			if (e.fromGameObj.name.Equals("btn_explain")) {

				if (!explainGroup.activeSelf) {
					showExplainGroup();
				}
				else {
					hideExplainGroup();
				}
			}

			if (e.fromGameObj.name.Equals("button_close")) {
				hideExplainGroup();
			}

			if (e.fromGameObj.name.Equals("button_next")) {
				SwitchExplainPage("next");
			}
			
			if (e.fromGameObj.name.Equals("button_back")) {
				SwitchExplainPage("back");
			}

			if (e.fromGameObj.name.Equals("Btn_HorseBook")) {

				if (explainGroup.activeSelf) { hideExplainGroup(); }

				bool _canActive = _gambleBehavior.IsRankingActive();
				if (_canActive) {
					// The board's x position shows whether it is pushed aside. Negative hides the
					// tournament button and positive grows it back in; exactly 0 does neither.
					if (_horseInfoTabToggleCtrlObj.transform.localPosition.x < 0) {
						_btn_tournament.SetActive(false);
					}
					if (_horseInfoTabToggleCtrlObj.transform.localPosition.x > 0) {
						showBtnTournamet();
					}
					
				}
				
			}
            //Btn_tournnewbg show open
            if (e.fromGameObj.Equals(_btn_tournament)) {
                if (explainGroup.activeSelf) { hideExplainGroup(); }
                showTournamentAni();
            }


            // From here on, clicks are ignored unless playerState is 1; the handler still returns
            // true.
            if (cs_player_self_data.getInstance.playerState != 1) { return true; }
            
            //開發使用再用...
			if (e.fromGameObj.name.Equals("btn_start")) {
				cs_main.getInstance.getPM.next_scene = "_InGameHorseRacing";
				cs_main.getInstance.getPM.runScene("loadHorseRacingWithAssetbundle");
			}

			if (e.fromGameObj.name.Equals("btn_reset")) {
				GameObject _scene = GameObject.Find("scene_c01(Clone)");
				Animator _animator = _scene.GetComponent<Animator>();
				_animator = _scene.GetComponent<Animator>();
				_animator.SetBool("Open", false);
				
				CameraEvent _cameraEvents = GameObject.Find("CameraMove").GetComponent<CameraEvent>();
			}
			//下注相關
			if (e.fromGameObj.name.Equals("btn_autobet")) {
                
				// Toggles auto-bet and sends the new flag together with the current count.
				if(isClinetOnAutoBet)
                    isClinetOnAutoBet = false;
				else
                    isClinetOnAutoBet = true;
                
                int _is_auto = isClinetOnAutoBet ? 1 : 0;
                setAutoSprite(_is_auto);
                cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_BET_AUTO_SWITCH, _is_auto, _auto_count);
			}
			

			if (e.fromGameObj.name.Equals("btn_fastbet")) {
                //下注前再度檢查某些條件

                if (!checkMoneyIsCanBuy(10)) {
                    // When the money check fails, an error message is queued and no bet is sent.
                    // The fast bet must leave room for 10 tickets.
                    ArrayList _id = new ArrayList();
                    _id.Add((int)0);
                    _id.Add(2030);  //錯誤代碼
                    _id.Add(false);  //純粹當錯誤代碼顯示
                    cs_main.getInstance.getCsMM.addMessage(0, _id, MsgUniqueType.NORMAL);
                    return true;
                }
                
				showFastBetData();
			}
			
			if (e.fromGameObj.name.Equals("btn_plus")) {
				// Plus wraps past 999 to 0 and turns auto-bet off: 999 becomes 1000, then 0, sent
				// with flag 0.
				_auto_count ++;
                isClinetOnAutoBet = true;
				if (_auto_count > 999){
					_auto_count = 0;
					isClinetOnAutoBet = false;
				}
				_lbl_auto_count.text = _auto_count.ToString();
                int _is_auto = isClinetOnAutoBet ? 1 : 0;
				setAutoSprite(_is_auto);
				cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_BET_AUTO_SWITCH, _is_auto, _auto_count);
				
			}	
			if (e.fromGameObj.name.Equals("btn_less")) {
				// Minus wraps below 0 to 999 with auto-bet on, and reaching exactly 0 turns it
				// off. So 1 gives 0 with auto-bet off, and 0 gives 999 with it on.
				_auto_count --;
                isClinetOnAutoBet = true;
				if (_auto_count < 0) {                
					_auto_count = 999;
					
				}
				else if (_auto_count == 0) {
					isClinetOnAutoBet = false;
				}
				_lbl_auto_count.text = _auto_count.ToString();
				int _is_auto = isClinetOnAutoBet ? 1 : 0;
				setAutoSprite(_is_auto);
				cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_BET_AUTO_SWITCH, _is_auto, _auto_count);
			}
			
			foreach( KeyValuePair<string, HorseBet> _dic in dic_horseBet )
			{
				// Bet buttons are matched by object name, and the ticket number comes from that
				// name. For example, Btn_Bet_35 sends number 35 with one ticket.
				if(e.fromGameObj.name.Equals(_dic.Value.getGameObjectName()))
				{
                                 //下注前再度檢查某些條件
                    if (!checkMoneyIsCanBuy(1)) {
                        ArrayList _id = new ArrayList();
                        _id.Add((int)0);
                        _id.Add(2030);  //錯誤代碼
                        _id.Add(false);  //純粹當錯誤代碼顯示
                        cs_main.getInstance.getCsMM.addMessage(0, _id, MsgUniqueType.NORMAL);
                        return true;
                    }

					//送出下注訊息.
					int _betCount = 1;
					int[] _betNumber = new int[_betCount];
					int[] _betAmount = new int[_betCount];

					_betNumber[0] = _dic.Value.getGameObjectNum();
					_betAmount[0] = _betCount;
                    _gambleBehavior.SendBetData(_betCount, false, _betNumber, _betAmount);
					return true;
				}
			}
		}
		return true;
	}
	#endregion

	#region Observe事件 V_OnNguiBridge()
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
		if(suject.getSubjectKind() == SubjectKind.TOURNAMENT) 
        {
			switch(notify_kind)
			{
			case 1000:
				
				// Notification 1000 carries the tournament type, the prize pool and the proc time.
				// Only the pool of the current tournament is applied.
				int _type = (int)args[0];
				double _prize = (double)args[1];
				int _ProcTime = (int)args[2];

                int _tournamentid = cs_main.getInstance.getCsHorseRacing.TournamentID;
				if(_type == _tournamentid)  //只更新同一種，避免不同時出現的畫面跑位
                {
                    if (_ProcTime < 10 && GameConfig.DEBUG) {
                        Debug.LogError("更新彩池!! 時間 = " + _ProcTime +  ",  彩金 = " + _prize);
                    }
					updatePrize(_prize); 
				}
				break;
			
			
			case 1006:

				// Ranking notifications are ignored unless playerState is 1 or 2.
				if (cs_player_self_data.getInstance.playerState != 1 && cs_player_self_data.getInstance.playerState != 2) {
					return;
				}

				int _Proc = cs_horsebet_main.getInstance.getNguiTournamentInGame.Proc;
				if(_Proc == PROC_CLOSING || _Proc == PROC_START) {
					reSetTournamentbuf();
					_rank_ary_info = null;
					return;
				}
				
				// checkTournament fills _rank_ary_info. If it is null, or its first entry has a
				// zero score, the rows are emptied instead.
				checkTournament();
				if(_rank_ary_info == null) {
					reSetTournamentbuf();
					return;
				}
				if(_rank_ary_info[0].Score == 0) {
					reSetTournamentbuf(); 
					return;
				}

				updateRank(_rank_ary_info);
				// The scroll loop starts once, on the first update whose leading entry has a rank.
				if(_rank_ary_info[0].Rank != 0 && (!isTurnTournamentOpen)) {
					isTurnTournamentOpen = true;
					showTurnTournament1();
					showTurnTournament2();
					showTurnTournament3();
				}
				
				// Cleared after use, so the next notification reads fresh data.
				_rank_ary_info = null;
				break;
			
			case 1007:
				// Notification 1007 empties all three rows.
				reSetTournamentbuf();
				break;
			default:
				break; }} }
	#endregion
	
	#region V_postVisible()
	protected override void V_postVisible(bool isVisible) {
		// Visibility is applied by activating or deactivating the panel's root object.
		_panelGameObj.SetActive(isVisible);
	}
	#endregion

	#region 銷毀方法 V_Destroy()
	/// <summary>
	/// 銷毀方法.
	/// </summary>
	protected override void V_Destroy() {}
	#endregion
}
