/*
 * Runs the betting phase of a horse race round. InitPanel resets the data and the board, tells the
 * server the player left, and calls AskStartGamble. Its coroutine waits until GambleData says the
 * round may start, sends the ready request, attaches a PHRGamble behavior and runs NewGameInit.
 * ShowNowGambleTime then ticks every 0.25 seconds while playerState is 1 or 2, drawing the
 * two-digit timer and polling the prize pool. At state 3 it hands off to TryToStartRacing, and in
 * other states to the idle kick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public partial class cs_ngui_horseracing_bet : cs_ngui_base {
	
	private bool isUp = true;
    /// <summary>
    /// _explainPages holds the three help pages, shown one at a time. Index 0 of
    /// _collider_auto_mark and _sp_auto_mark is the plus button and index 1 the minus button.
    /// </summary>
    private GameObject[] _explainPages = new GameObject[3];
    private BoxCollider[] _collider_auto_mark = new BoxCollider[2];
    private UISprite[] _sp_auto_mark = new UISprite[2];
    private bool _isShowReadyTenSoundAlready = false;  //開始前10秒是否有進來過，避免在更新進來

    /// <summary>
    /// Polls while the round has not opened, and rewrites the waiting label only on every 30th
    /// call.
    /// </summary>
    public void fixedUpdate() {
        if (!Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.IsTimeToStartGamble()) {
            _frame++;
            if (_frame >= 30) {
                int _waitTime = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetWaitToStartTime();
                _lbl_waiting.text = string.Format(_waitingMessage, _waitTime);
                _frame = 0;
            }
        }
    }

    /// <summary>
    /// A round with no horse ranking is abandoned here, and CheckHasRankToRacing also sets
    /// playerState to 0. An app that is not in the foreground goes to the lobby instead of loading
    /// the race scene.
    /// </summary>
    private void TryToStartRacing() {
        if (!CheckHasRankToRacing()) {
            return;
        }
        if (GameConfig.DEBUG)
            Debug.Log("準備要開始賽馬 _isForeground = " + cs_horsebet_main.getInstance._isForeground);

        if (cs_horsebet_main.getInstance._isForeground) {
            cs_main.getInstance.getPM.next_scene = "_InGameHorseRacing";
            cs_main.getInstance.getPM.runScene("loadHorseRacingWithAssetbundle");
        }
        else {
            ReturnToLobbyAndShowMsg();
        }
    }

    private void ReturnToLobbyAndShowMsg() {
        DebugLog("暫停太久，被強制踢回大廳");
        // The leave message is sent even without a connection. Turning auto-bet off, clearing the
        // table ids and loading the lobby happen only when the sender reports it is connected.
        cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_HORSERACE_OUT, cs_main.getInstance.getCsHorseRacing.tableType, 0);
        if (cs_net_sender.getInstance.isNetConnected()) {
            cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_BET_AUTO_SWITCH, 0, 0);
            cs_main.getInstance.getPM.next_scene = "_Lobby";
            cs_player_self_data.getInstance.table_Info.game_table_id = 0;
            cs_player_self_data.getInstance.table_Info.game_id = 0;
            cs_main.getInstance.getPM.runScene("loadScene");
            cs_player_self_data.getInstance.lastGameTypeID = 16;
        }
    }

    //下注前檢查剩餘金額是否足夠
    private bool checkMoneyIsCanBuy(int _count) {
        // Example: 10 tickets at a bet value of 5000 cost 50000, so the check passes only when the
        // balance minus 50000 is at least 1000000.
        double _cost = _count * Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetBetValue();
        double _money = cs_player_self_data.getInstance.full_show_info.money;
        if (_money - _cost >= 1000000) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restarts all six serial-number tweens from the beginning.
    /// </summary>
    public void showTicketAni() {
        for (int i = 0; i < _tween_serial_no.Length; i++) {
            _tween_serial_no[i].ResetToBeginning();
            _tween_serial_no[i].enabled = true;
        }
    }

    #region  自動下注

    /// <summary>
    /// Shows the auto-bet on title. While the auto-bet button's collider is off, the plus and minus
    /// buttons are grayed and their colliders disabled; ShowAddBetEffect enables that collider.
    /// Only the label is set to 0; _auto_count keeps its value.
    /// </summary>
    public void initAutoSpinCount() {

        _sp_auto_title_no.enabled = false;
        _sp_auto_title_yes.enabled = true;

        if (_collider_autobet.enabled) {
            _collider_auto_mark[0].enabled = true;
            _collider_auto_mark[1].enabled = true;
            _sp_auto_mark[0].color = new Color(1f, 1f, 1f);
            _sp_auto_mark[1].color = new Color(1f, 1f, 1f);
        }
        else {
            _collider_auto_mark[0].enabled = false;
            _collider_auto_mark[1].enabled = false;
            _sp_auto_mark[0].color = new Color(0.5f, 0.5f, 0.5f);
            _sp_auto_mark[1].color = new Color(0.5f, 0.5f, 0.5f);
        }

        int count = 0;
        _lbl_auto_count.text = count.ToString();//自動下注次數

        if (_sp_auto_title_no.enabled) {
			_sp_auto_bg.spriteName = "hourse_btn_purple";
		}
		else {
			_sp_auto_bg.spriteName = "hourse_btn_purple";
		}

	}

	/// <summary>
	/// A value of 1 turns looping on and unlocks plus and minus. Any other value turns looping off
	/// but leaves plus and minus as they were. The on state shows sprite_title_0 and the off state
	/// sprite_title_1.
	/// </summary>
	public void setAutoSprite(int _auto) {
		if (_auto == 1) {
            _sp_auto_title_no.enabled = true;
            _sp_auto_title_yes.enabled = false;
            _collider_auto_mark[0].enabled = true;
            _collider_auto_mark[1].enabled = true;
            _sp_auto_mark[0].color = new Color(1f, 1f, 1f);
            _sp_auto_mark[1].color = new Color(1f, 1f, 1f);
            cs_main.getInstance.getCsHorseRacing.IsLoop = true;
		}
		else {  
            _sp_auto_title_no.enabled = false;
            _sp_auto_title_yes.enabled = true;
            cs_main.getInstance.getCsHorseRacing.IsLoop = false;
		}

        if (_sp_auto_title_no.enabled) {			 
			_sp_auto_bg.spriteName = "hourse_btn_purple";
		}
		else {
			_sp_auto_bg.spriteName = "hourse_btn_purple";
		}
	}

    public void setPressCount() {
        // Capped at 999. At the cap the label is left alone, because it already reads 999.
        _auto_count++;
        isClinetOnAutoBet = true;
        if (_auto_count > 999) {
            _auto_count = 999;
            return;
        }
        _lbl_auto_count.text = _auto_count.ToString();
    }

    public void setLessCount() {
        // Going below zero resets the count to 0 and turns auto-bet off. Stepping from 1 down to
        // exactly 0 leaves the flag set.
        _auto_count--;
        isClinetOnAutoBet = true;
        if (_auto_count < 0) {
            isClinetOnAutoBet = false;
            _auto_count = 0;
            return;
        }
        _lbl_auto_count.text = _auto_count.ToString();

    }

	/// <summary>
	/// Sends the current flag and count to the server, and mirrors the flag into IsLoop.
	/// </summary>
	public void sendAutoCount() {
		if (_auto_count > 999)
			_auto_count = 999;
		
		int _is_auto = isClinetOnAutoBet ? 1 : 0;
		cs_main.getInstance.getCsHorseRacing.IsLoop = isClinetOnAutoBet;
		cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_BET_AUTO_SWITCH, _is_auto, _auto_count);
	}
	#endregion

	public void ShowStakeValueAndJpType() {
        int _stake = (int)Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetBetValue();
	}

    #region 注金方法 showBetNumber()
    public void showBetNumber() {
        // Shows the stake per ticket taken from GambleData.
        _lbl_betMoney.text = GMethod.conversionCashPoint(Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetBetValue());
    }
    #endregion

	#region 顯示下注區內容
	/// <summary>
	/// 顯示看板.
	/// </summary>
	public void LoadHorseInfo() { 
		horseinfoGroup.GetComponent<HorseInfo>().ShowHorseInfo(); 
	}

	/// <summary>
	/// 顯示馬履歷.
	/// </summary>
    public void ShowHistory(int historyNum, int racingMod, int rank, float aloneOdd, float doubleOdd) {
        historyGroup.GetComponent<HorseInfo>().ShowHistory(historyNum, racingMod, rank, aloneOdd, doubleOdd);
	}

	/// <summary>
	/// 下注區下注的賠率
	/// </summary>
	public void ShowOdds() {

		// Writes odds into all 21 bet buttons. Keys 1 to 6 are single-horse bets, and j|k with j
		// below k are the 15 pairs, for example 2|5. Both GambleData.odds and dic_horseBet must
		// hold every key, or the dictionary lookup throws.
		for(int _i = 1; _i <= 6; _i++)
		{
			string _key = string.Format("{0}", _i);
			string _value = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.odds[_key].ToString();
			dic_horseBet[_key].setBet(_value);
		}
		for(int _j = 1; _j <= 5; _j++){
			for(int _k = _j+1; _k <= 6; _k++)
			{
				string _key = string.Format("{0}|{1}",_j,_k);
				string _value = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.odds[_key].ToString();
				dic_horseBet[_key].setBet(_value);
			}
		}
	}
	
	/// <summary>
	/// 顯示馬Hot度.
	/// </summary>
	public void ShowHot() {
		hotGroup.GetComponent<HorseInfo>().ShowHotInfo();
	}
	
	public void StartShowGambleTime() {
		cs_horsebet_main.getInstance.StartCoroutine(ShowNowGambleTime());
	}
	
	#endregion
	
	#region 計時區協程方法
	
	/// <summary>
	/// 下注時間倒數 & 轉時間圖.
	/// </summary>
	/// <returns>The gamble time.</returns>
	IEnumerator ShowNowGambleTime() {
        //判斷有沒有開開始鈴聲
		switch (cs_player_self_data.getInstance.playerState) {
			// State 1 draws the main countdown. The ten-second cue plays at most once per panel,
			// because _isShowReadyTenSoundAlready is set the first time the value is exactly 10.
			case 1:
				int _nowProcGambleTime = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetNowGambleTime();
				if (_nowProcGambleTime == 10 && !_isShowReadyTenSoundAlready) { 
                    if (_racingSound) { _racingSound.PlaytenRepeatSound(); }  //倒數最後10秒提示音
                    _isShowReadyTenSoundAlready = true;
                }
				_gambleTimebg.spriteName = "hourse_timebg_standby"; //紅色背景
				_gambleTimeText.spriteName = Localization.Get("42074");//換字
				// Digits become sprite names: 27 gives hourse_time_7 for the ones and
				// hourse_time_2 for the tens. So the display covers 0 to 99.
				_timeSprite1.spriteName = SetTheSpriteName(_nowProcGambleTime%10, "hourse_time_");//個位數
				_timeSprite2.spriteName = SetTheSpriteName(_nowProcGambleTime/10, "hourse_time_");//十位數
				// At zero, the behavior is asked to check whether betting has run too long.
				if (_nowProcGambleTime == 0) { _gambleBehavior.CheckGambleStateTooLong(); }
				break;
			case 2:
				int _nowRedWaitdTime = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetNowRedWaitdTime();
				// State 2 plays its cues only on the first tick, guarded by _islastTenSec.
				if (!_islastTenSec) {
					_islastTenSec = true;
					if (_racingSound) { _racingSound.PlaytenSecondMusic(); _racingSound.PlayfinalSound(); /*開跑前10秒 倒數提示聲+跑馬燈提示音*/ }
				}
				_gambleTimebg.spriteName = "hourse_timebg_start";
				_gambleTimeText.spriteName = Localization.Get("42073");
				_timeSprite1.spriteName = SetTheSpriteName(_nowRedWaitdTime%10, "hourse_time_");
				_timeSprite2.spriteName = SetTheSpriteName(_nowRedWaitdTime/10, "hourse_time_");

				// At zero this only checks for a ranking. If there is none, playerState becomes 0,
				// and the state check after the switch stops scheduling more ticks.
				if (_nowRedWaitdTime == 0) {
					if (!CheckHasRankToRacing()) {} }
				break;
			case 3:
				if(GameConfig.DEBUG)
					Debug.Log("跑馬狀態");
				// State 3 leaves the tick chain. TryToStartRacing loads the race or returns to the
				// lobby, and no new tick is scheduled.
				TryToStartRacing();
				break;
			default:
				// Any other state waits in KickToLobbyWhenIdle, which resumes this countdown if
				// the state has moved on.
				cs_horsebet_main.getInstance.StartCoroutine(KickToLobbyWhenIdle());
				break;
		}
	

        // playerState is read again here, so a change made inside the switch above decides whether
        // the chain continues.
        if (cs_player_self_data.getInstance.playerState == 1 || cs_player_self_data.getInstance.playerState == 2) {

            _timesec++;
            // 12 ticks of 0.25 seconds each ask the server for the prize pool every 3 seconds.
            if(_timesec >= 12) //每3秒拿一次彩池錢
            {
            	_timesec = 0;
            	int _tournamenttype = cs_main.getInstance.getCsHorseRacing.TournamentID;
				cs_net_sender.getInstance.sendClientAction((uint)CliProtocol.CS_TOURNAMENT_PRIZE_UPDATE, 4, _tournamenttype); 
			}
            yield return new WaitForSeconds(0.25f);
            // Each tick starts a fresh coroutine instead of looping, so each StartShowGambleTime
            // call begins its own chain.
            cs_horsebet_main.getInstance.StartCoroutine(ShowNowGambleTime());
        }
    }

	IEnumerator KickToLobbyWhenIdle()
	{
		// Gives the state two seconds to change. If it is still 0 or 4 the player goes to the
		// lobby; anything else restarts the countdown.
		yield return new WaitForSeconds(2);
		switch (cs_player_self_data.getInstance.playerState) {
			case 0:case 4:
				ReturnToLobbyAndShowMsg();
				break;
			default:
				cs_horsebet_main.getInstance.StartCoroutine(ShowNowGambleTime());
				break;
		}
	}

	string SetTheSpriteName(int number, string SpriteName) {
		string _name = string.Format("{0}{1}", SpriteName, number);
		return _name;
	}
	#endregion
	
	/**
	 * 選擇進入哪個馬場，若沒有則不開馬次
	 */
	private bool CheckHasRankToRacing() {
        // On failure this sets playerState to 0 as a side effect, which ends the ShowNowGambleTime
        // chain at its next state check.
        if (Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.inGameRank.Count != 0) {
			return true;	
		}
		cs_player_self_data.getInstance.playerState = 0;
		if(GameConfig.DEBUG)
			Debug.Log("沒有馬序，不開始這場");
		return false;
	}
	
	#region 良爵系統
	public void ChooseHorseInfoTab(int nIndex) {
        _horseInfoTabToggleCtrlObj.GetComponent<HorseInfoTabToggle>().ChooseThisTab(nIndex);
	}
	/**
	 * 主要有開局的呼叫點
	 */
	public void SetRankingObjActive() {
        // Hides the ranking tab first, then shows the tournament button only if the current
        // behavior allows rankings. It calls _gambleBehavior, so call it only after
        // WaitTimeToAskStartGamble has attached one.
        _horseInfoTabToggleCtrlObj.GetComponent<HorseInfoTabToggle>().SetRankingActive(false);

        bool _canActive = _gambleBehavior.IsRankingActive();        
        _btn_tournament.SetActive(_canActive);
	}
	#endregion
	/// <summary>
	/// 初始化通盤面
	/// </summary>
	public System.Collections.IEnumerator InitPanel() {
        // Waits one frame before touching GambleData and the widgets.
        yield return null;
		Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GambleDataInit();
		ClearTheBet();
		ShowOdds();
		ShowGambleBg();
		ShowAutoBetUI();
		

		_bgMask.SetActive(false);
		
        _waitingObject.SetActive(false);
		if(GameConfig.DEBUG)
			Debug.Log("跟server請求離開馬場");
		// Tells the server the player left this table type, then restarts the wait for a new round
		// with no delay.
		cs_net_sender.getInstance.sendClientAction((int)CliProtocol.CS_HORSERACE_OUT, 
			cs_main.getInstance.getCsHorseRacing.tableType, 0);	
		AskStartGamble(0);
	}

	public void ClearTheBet() {
        // Clears the bets in GambleData and sets every button and both money labels to 0.
        Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.clearAllBet();
		foreach(KeyValuePair<string, HorseBet> _dic in dic_horseBet)
		{
			_dic.Value.reset();
		}
		_lbl_betMoney.text = "0";
		_labelTotalBetMoney.text = "0";
	}
    
	private void ShowGambleBg() {
        // Table type 1 shows the normal background and type 2 the competition one. Other types
        // leave both sprites unchanged.
        if (cs_main.getInstance.getCsHorseRacing.tableType == 1) {
            _sp_racebet_bg[0].enabled = true;
            _sp_racebet_bg[1].enabled = false;
        }
        else if (cs_main.getInstance.getCsHorseRacing.tableType == 2) {
            _sp_racebet_bg[0].enabled = false;
            _sp_racebet_bg[1].enabled = true;
        }
	}
	
	public void AskStartGamble(int waitTime) {
		// The waiting label is filled at once; WaitTimeToAskStartGamble then polls until the wait
		// is over.
		Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GambleDataInit();
        Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.SetWaitTime(waitTime);
        int _getWaitingTime = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetWaitToStartTime();
		_lbl_waiting.text = string.Format(_waitingMessage, _getWaitingTime);
		cs_horsebet_main.getInstance.StartCoroutine(WaitTimeToAskStartGamble());	
	}
	
	System.Collections.IEnumerator WaitTimeToAskStartGamble() {
        // Polls once per frame until GambleData reports that the round may start.
        while (!Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.IsTimeToStartGamble()) {
			yield return null;
		}

        // Both branches send the same ready request with the table type and locale tempo, and both
        // attach a PHRGamble behavior.
        switch (cs_player_self_data.getInstance.hrGameType) {
            case 2: //0平台馬   ,2:P馬（官方包）
                cs_net_sender.getInstance.sendClientAction((int)CliProtocol.BC_HORSEACE_READY,
                    cs_main.getInstance.getCsHorseRacing.tableType,
                    cs_player_self_data.getInstance.GET_LOCALE_TEMPO());

                _gambleBehavior = _panelGameObj.AddComponent<Game.Gamble.PHRGamble>();
                break;
            default:
				if(GameConfig.DEBUG)
					Debug.Log("詢問是否能開始這局..." + cs_main.getInstance.getCsHorseRacing.tableType);
                cs_net_sender.getInstance.sendClientAction((int)CliProtocol.BC_HORSEACE_READY,
                    cs_main.getInstance.getCsHorseRacing.tableType,
                    cs_player_self_data.getInstance.GET_LOCALE_TEMPO());
                _gambleBehavior = _panelGameObj.AddComponent<Game.Gamble.PHRGamble>();
                break;
        }
        // The behavior must be initialised before NewGameInit, which calls into it several times.
        _gambleBehavior.Init(cs_horsebet_main.getInstance);
        _gambleBehavior.ChooseHorseInfoTab();
		NewGameInit();

	}
		
	/// <summary>
	/// 等待伺服器回應等待開啟
	/// </summary>
	public void NewGameInit() {
        // The ready sound plays only on the first NewGameInit of this panel instance.
        if (!_playGambleSoundAlready) {
            _playGambleSoundAlready = true;
            if (_racingSound) { _racingSound.Playready1Sound(); }  //在選擇區有進來過，才放第二段音效
        }
        
        ClearTheBet();
        // The round start time is stored as local DateTime ticks, in 100-nanosecond units.
        Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.clientGameStartTime = System.DateTime.Now.Ticks;

        _gambleBehavior.ShowLastGambleTime();
		SetRankingObjActive();		
		_gambleBehavior.CheckShowRankMilestone();
        _gambleBehavior.CheckOpenRankingShow();
        _waitingObject.SetActive(false);
		_bgMask.SetActive(false);
	}
	
    #region 自動下注
    private void ShowAutoBetUI() {
        switch (cs_player_self_data.getInstance.autoBetState) {
            case Game.Play.AutoBet.AutoBetState.None:
                break;
            case Game.Play.AutoBet.AutoBetState.OfflineAutoBet:            
                break;
            case Game.Play.AutoBet.AutoBetState.OnlineAutoBet:
                break;
        }
    }
    public void SetAutoState(int _is_auto, int auto_count)
    {
		int _tmp_is_auto = _is_auto;
		_auto_count = auto_count;
		_lbl_auto_count.text = _auto_count.ToString();
		
		// A count of 0 forces auto-bet off whatever the server flag says. For example, arguments
		// (1, 0) give IsLoop false and the off sprite.
		if(auto_count == 0)
		{
			_tmp_is_auto = 0;
		}
		bool _is_loop = (_tmp_is_auto == 1) ? true : false;
		
		cs_main.getInstance.getCsHorseRacing.IsLoop = _is_loop;
		isClinetOnAutoBet = _is_loop;
		setAutoSprite(_tmp_is_auto);
    }
    #endregion

    /// <summary>
    /// 顯示賽馬的資訊(需等service告知誰賽馬)
    /// </summary>
    public void ShowHorseLoading() {
        // Shows the waiting art and the mask; NewGameInit hides both again.
        _waitingObject.SetActive(true);
		_bgMask.SetActive(true);
    }

    /// <summary>
    /// 顯示下注效果(注區UI放大+下注值)
    /// 
    /// </summary>
    public void ShowAddBetEffect() {
        if (_racingSound) { _racingSound.PlayaddBetSound(); }
		
		// The first bet enables the auto-bet button and unlocks plus and minus, undoing the grayed
		// state from initAutoSpinCount.
		if(!_collider_autobet.enabled)
		{
			_collider_autobet.enabled = true;
			
			_collider_auto_mark[0].enabled = true;
            _collider_auto_mark[1].enabled = true;
            _sp_auto_mark[0].color = new Color(1f, 1f, 1f);
			_sp_auto_mark[1].color = new Color(1f, 1f, 1f);
		}
		
		int _dic_keys_count = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.bets.Count;
		foreach(KeyValuePair<string, double> pair_dic_bets in Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.bets ) 
		{
			// Zero totals are skipped, so buttons nobody bet on keep showing 0. Every non-zero key
			// must exist in dic_horseBet.
			if(pair_dic_bets.Value == 0)
				continue;
			
			string _bettingType = pair_dic_bets.Key;
			double _bettingPool = pair_dic_bets.Value;
			
			string str_bet = GMethod.conversionCash(_bettingPool);//--_str_bet格式
			
			dic_horseBet[_bettingType].setMoney(str_bet);
		}
		
		double _totalMoney = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetTotalBetMoney();
		_labelTotalBetMoney.text = GMethod.conversionCashPoint( Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetTotalBetMoney());
    }

    #region 解釋器

    public void SetHorseInfoSessionText(uint sessionInfo) {
        // The [b] tags are NGUI bold markup around the session number.
        _lblSessionTitle.text = string.Format(@"[b]{0}[/b]", sessionInfo);
    }

	private void SwitchExplainPage(string order) {
		switch (order) {
			case "next":
				_pageOfExplain++;
				break;
			case "back":
				_pageOfExplain--;
				break;
		}
		
		// Wraps across the three pages: next from page 2 gives 0, and back from page 0 gives 2.
		// Any other order string leaves the page index and just redraws it.
		if (_pageOfExplain > 2) _pageOfExplain = 0;
		if (_pageOfExplain < 0) _pageOfExplain = 2;
		
		InitExplainPages();
		SwitchExplainPage();
	}
	
	/// <summary>
	/// Hides the mask and every page. SwitchExplainPage() then shows the mask and only the current
	/// page, so the two always run as a pair.
	/// </summary>
	private void InitExplainPages() {
		_sp_explain_mask.enabled = false;
		for (int i = 0; i < _explainPages.Length; i++) {
			_explainPages[i].SetActive(false);
		}
	}
	
	private void SwitchExplainPage() {
		_sp_explain_mask.enabled = true;
		_explainPages[_pageOfExplain].SetActive(true);
	}
    #endregion
	
	//服務票序號
	public void saveSerialNumber(List<int> _number) {
		// Digit sprites are named hourse_number_ plus the number. The list must have at most six
		// entries, one per serial sprite.
		for (int i = 0; i < _number.Count; i++) {
			string _sprite_name = "hourse_number_" + _number[i];
			_sp_serial_no[i].spriteName = _sprite_name;
		}
	}
	
	private void showExplainGroup() {
		_sp_explain_mask.enabled = true;
        explainGroup.SetActive(true);
        // Activates the help group, then scales its Anchor up to full size over 0.3 seconds.
        HOTween.To(explainGroup.transform.Find("Anchor"), 0.3f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)));
	}
    
	private void hideExplainGroup() {
		// The group is deactivated only in onComplete, after the shrink to zero has finished.
		HOTween.To(explainGroup.transform.Find("Anchor"), 0.3f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).OnComplete(onComplete));
	}
    
	void onComplete() {
		_sp_explain_mask.enabled = false;
        explainGroup.SetActive(false);
	}
	
	/**
	*		轉換號碼
	*/
	public void checkTicketNumAni(UISprite _target, UITweener _tween_target) {
		// Random.Range with int bounds excludes the top value, so the digit is 0 to 9.
		int _num = Random.Range(0, 10);
		_target.spriteName = "hourse_number_" + _num;
		_tween_target.ResetToBeginning();
		_tween_target.enabled = true;
	}
	
	public void checkTicketFinish(UISprite _target){
		// The sprite index comes from its name. sprite_number_3 splits into sprite, number and 3,
		// so finish sprite 3 shows myLotteryNumber[2].
		string[] _target_num = _target.name.Split('_');
		int _index = int.Parse(_target_num[2]);
		
		UISprite _number_sp = _panelGameObj.transform.Find("Group_ticket_panel/group_ticket/sprite_finish_number" + _index).GetComponent<UISprite>();
		UITweener _number_tw = _panelGameObj.transform.Find("Group_ticket_panel/group_ticket/sprite_finish_number" + _index).GetComponent<UITweener>();
		
		_number_sp.spriteName = "hourse_number_"+ Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.myLotteryNumber[_index -1];
		_number_tw.ResetToBeginning();
		_number_tw.enabled = true;
	}
}
