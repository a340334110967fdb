/*
 * Runs the betting scene for horse racing. Awake loads the music patch, resets the racing flag and
 * the gamble data, and builds the bet panel plus the top bar, purchase, news, hint and player-info
 * panels. It adds a tournament panel only when the tournament lobby is enabled and the session is
 * a tournament. Start wires hold-to-repeat behaviour onto the plus and minus buttons and asks the
 * server for tournament state, Update and FixedUpdate tick the panels, and OnDestroy tears them
 * down. Most public methods forward straight to the bet panel, and the static instance is set only
 * between the end of Awake and OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Game.Core.Data;
using Game.Gamble;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Racing;

public class cs_horsebet_main : cs_proc_base 
{
    /// <summary>
    /// Set at the end of Awake and cleared in OnDestroy, so getInstance returns null before the
    /// panels are built and after the scene is torn down.
    /// </summary>
    private static cs_horsebet_main _instance = null;

    cs_ngui_top_bar _cs_ngui_top_bar;
    cs_ngui_player_info _cs_ngui_player_info;
    cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;

    cs_ngui_horseracing_bet _Panelbet;

    bool _isTournament;
    cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;


    cs_ngui_news _cs_ngui_news;
    cs_ngui_hint _cs_ngui_hint;


    /// <summary>
    /// False while the app is paused and for one second after it resumes; the same value is
    /// mirrored into the shared racing controller.
    /// </summary>
    public bool _isForeground = true;

    /// <summary>
    /// Press/release counters for the plus (_i_isUp) and minus (_i_isUp2) buttons. A release that
    /// brings a counter to exactly 1 sends the bet count once, so the repeat coroutines set it to 0
    /// or 1 to decide whether the next release still sends.
    /// </summary>
    int _i_isUp = 0;
    int _i_isUp2 = 0;
    /// <summary>
    /// True while the matching button is up; each is set from the press flag before the counter
    /// changes.
    /// </summary>
    bool _isUp = true;
    bool _isUp2 = true;
    /// <summary>
    /// Handles to the running repeat coroutines, kept so a release stops the coroutine its own
    /// press started.
    /// </summary>
    Coroutine _isUp_coroutine = null;
    Coroutine _isUp2_coroutine = null;

    public cs_ngui_top_bar getNguiTopBar
    {
        get { return _cs_ngui_top_bar; }
    }

    public cs_ngui_player_info getNguiPlayerInfo
    {
        get { return _cs_ngui_player_info; }
    }

    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }

    public cs_ngui_horseracing_bet getPanelbet
    {
        get { return _Panelbet; }
    }

    public cs_ngui_tournament_inGame getNguiTournamentInGame
    {
        get { return _cs_ngui_tournament_inGame; }
    }

    public cs_ngui_news getNguiNews
    {
        get { return _cs_ngui_news; }
    }

    public cs_ngui_hint getNguiHint
    {
        get { return _cs_ngui_hint; }
    }

    

    public static cs_horsebet_main getInstance
    {
        get
        {
            // The error is logged only when the instance is missing while the bet scene is active;
            // in any other scene null is returned silently.
            if (_instance == null && cs_main.getInstance.getPM.scene_name == "_InGameHorseBet")
            {
                Debug.LogError("instance == null");
            }
            return _instance;
        }
    }

	private void Awake()
	{
        LoadPatchData();

        // The shared controller's racing flag is reset on every entry to this scene.
        cs_main.getInstance.getCsHorseRacing.IsToRacing = false;
        GambleData gambleData = SingletonBase<GambleData>.Instance;
        gambleData.GambleDataInit();
        DataContainerManager dataContainerManager = SingletonBase<DataContainerManager>.Instance;
        dataContainerManager.GetDataContainer<RacingData>();
        
        // Read once here; Start, Update and OnDestroy use this cached value, so a later change in
        // the controller does not affect this scene's panels.
        _isTournament = cs_main.getInstance.getCsHorseRacing.IsTournament;


        _Panelbet = new cs_ngui_horseracing_bet();
        _Panelbet.create(DefNguiNameID.HORSERACING_BET, true);


        _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        _cs_ngui_news = new cs_ngui_news("horsebet_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS, true);

        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT, true);

        _cs_ngui_player_info = new cs_ngui_player_info();
        _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

        // The tournament panel exists only under both conditions; Update and OnDestroy test the
        // same pair before touching it, and Start tests the lobby flag inside its own tournament
        // branch.
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            int _tournament_id = cs_main.getInstance.getCsHorseRacing.TournamentID;
            _cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame(_tournament_id, (int)E_GAME_NUM.E_GN_H_BET);
            _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);

            // The tournament panel is placed at x -1300 and scaled to 0.95 on x.
            _cs_ngui_tournament_inGame.setPosition(-1300, 0);
            _cs_ngui_tournament_inGame.setScale(0.95f, 1);
        }
        

		// Assigned last, so getInstance returns null while the panels above are being created,
		// with an error log when the bet scene is active.
		_instance = gameObject.GetComponent<cs_horsebet_main>();
	}
	
	private void Start()
	{
        cs_main.getInstance.getCsHm.start(true);



        // The panel's initialisation runs as a coroutine on this component, so it stops if this
        // object is destroyed first.
        StartCoroutine(_Panelbet.InitPanel());

        // Both buttons are looked up by full hierarchy path under the bet panel clone built in
        // Awake; renaming any node in the path breaks the lookup.
        GameObject _plus = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_bet(Clone)/group_bottom/btn_plus");
        GameObject _less = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_bet(Clone)/group_bottom/btn_less");
        // onPress fires with true on press and false on release; the two callbacks below build
        // hold-to-repeat on top of that.
        UIEventListener.Get(_plus).onPress = bottonPlusCallback;
        UIEventListener.Get(_less).onPress = bottonLessCallback;

        // tournaments
        if (_isTournament)
        {
            // Prizes can only be set when the tournament panel was created, which also needs the
            // lobby flag.
            if (GameConfig.TOURNAMENT_LOBBY)
                _cs_ngui_tournament_inGame.setAllPrizes((int)E_GAME_NUM.E_GN_H_BET);    // 設定獎金

            int _tournament_id = cs_main.getInstance.getCsHorseRacing.TournamentID;
            // -1 is the controller's value after init, meaning no tournament id is set, so no
            // state request is sent.
            if (_tournament_id != -1)
            {
                cs_net_sender.getInstance.sendClientAction(41, (int)E_RESPONSE_ACTION.CHK_TOURNAMENT_STATE, _tournament_id);
            }
        }
        
	}

	private void OnDestroy()
	{
        // The tournament panel is destroyed under the same condition that created it in Awake.
        _Panelbet.destroy();

        _cs_ngui_top_bar.destroy();
        _cs_ngui_news.destroy();
        _cs_ngui_hint.destroy();
        _cs_ngui_player_info.destroy();
        _cs_ngui_InAppPurchase.destroy();
        if(GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }

        DataContainerManager dataContainerManager = SingletonBase<DataContainerManager>.Instance;
        dataContainerManager.GetRacingSound().UnLoad();
        

        cs_main.getInstance.getCsAudioM.unloadPatchDataImmediate();
        cs_main.getInstance.getCsMM.checkClearMessage();

		_instance = null;
        // Pauses and kills every HOTween tween, not only this scene's, so no tween outlives the
        // destroyed panels.
        HOTween.Pause();
        HOTween.Kill();

		if(GameConfig.DEBUG)
            Debug.Log("horsebet in game was destroyed");
	}

	private void Update()
	{
        // Escape sends client action 9 with arguments 3 and 0, but only when the message manager
        // reports no active message and the connection is up; otherwise the key does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!cs_main.getInstance.getCsMM.isWorkMsg())
            {
                if (cs_net_sender.getInstance.isNetConnected())
                {
                    cs_net_sender.getInstance.sendClientAction(9, 3, 0);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {
            _cs_ngui_top_bar.setMenuActive();
        }

        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.timeUpdate();
        }

        // This is the only panel null-checked before its per-frame update.
        if (_cs_ngui_player_info != null)
            _cs_ngui_player_info.Update();
	}

    private void FixedUpdate()
    {
        _Panelbet.fixedUpdate();

        // News timer counted in FixedUpdate steps. In state 1 the count runs to 2000, then
        // FrameOut is called; in state 2 it runs to 250, then the next item is shown. The count
        // stops at its limit, so each call happens once until the news panel changes state or
        // ShowFrame. State 0 is idle.
        switch (_cs_ngui_news.State)
        {
            case 0:
                break;
            case 1:
                if (_cs_ngui_news.ShowFrame < 2000)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 2000)
                    {
                        _cs_ngui_news.FrameOut();
                    }
                }
                break;
            case 2:
                if (_cs_ngui_news.ShowFrame < 250)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 250)
                    {
                        _cs_ngui_news.ShowNextNews();
                    }
                }
                break;
        }

        _cs_ngui_hint.FixedUpdate();
        _cs_ngui_player_info.FixedUpdate();
    }

    private void bottonPlusCallback(GameObject _go, bool _isPress)
    {
        // While playerState is 2, presses and releases are ignored entirely, so neither the flags
        // nor the counter change.
        if (cs_player_self_data.getInstance.playerState == 2)
            return;
        // Example: a press sets the counter to 0 and starts grow, and a release within one second
        // raises it to 1, stops grow and sends the count once. A longer hold lets grow step the
        // count every 0.1 s while holding the counter at 0, so the release again lands on 1 and
        // sends once.
        _isUp = !_isPress;
        _i_isUp++;
        if (_isPress)
        {
            _i_isUp = 0;
            _isUp_coroutine = StartCoroutine(grow());
        }
        else
        {
            StopCoroutine(_isUp_coroutine);
            if (_i_isUp == 1)
            {
                _i_isUp = 0;
                _Panelbet.sendAutoCount();
            }
        }
    }

    /// <summary>
    /// The one-second delay means a short tap makes no setPressCount step, only the send on
    /// release.
    /// </summary>
    IEnumerator grow()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            if (cs_player_self_data.getInstance.playerState == 2)
            {
                // Sends the count and sets the counter to 1, so the following release raises it to
                // 2 and does not send a second time.
                _i_isUp = 1;
                _Panelbet.sendAutoCount();
                break;
            }

            if (_isUp)
            {
                _Panelbet.sendAutoCount();
                break;
            }

            // Reset to 0 on every step so the release after a long hold still reaches exactly 1.
            _i_isUp = 0;
            _Panelbet.setPressCount();
            yield return new WaitForSeconds(0.1f);
        }
    }


    /// <summary>
    /// Same scheme as the plus button, using the second set of flags and counter, with decrease
    /// stepping through setLessCount.
    /// </summary>
    private void bottonLessCallback(GameObject _go, bool _isPress)
    {
        if (cs_player_self_data.getInstance.playerState == 2)
            return;
        _isUp2 = !_isPress;
        _i_isUp2++;
        if (_isPress)
        {
            _i_isUp2 = 0;
            _isUp2_coroutine = StartCoroutine(decrease());
        }
        else
        {
            StopCoroutine(_isUp2_coroutine);
            if (_i_isUp2 == 1)
            {
                _i_isUp2 = 0;
                _Panelbet.sendAutoCount();
            }
        }
    }


    /// <summary>
    /// Mirror of grow for the minus button; see the counter example in bottonPlusCallback.
    /// </summary>
    IEnumerator decrease()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            if (cs_player_self_data.getInstance.playerState == 2)
            {
                _i_isUp2 = 1;
                _Panelbet.sendAutoCount();
                break;
            }

            if (_isUp2)
            {
                _Panelbet.sendAutoCount();
                break;
            }
            _i_isUp2 = 0;
            _Panelbet.setLessCount();
            yield return new WaitForSeconds(0.1f);
        }
    }

    // 增減注碼、顯示模式回復調整值
    public void ShowStakeValueAndJpType()
    {
        _Panelbet.ShowStakeValueAndJpType();
    }

    // 顯示另外單雙的個數
    public void showBetNumber()
    {
        _Panelbet.showBetNumber();
    }

    private void LoadPatchData()
    {
        // With no asset-bundle manager nothing is loaded and no error is logged; otherwise the
        // buffer is cleared whether or not the patch was found.
        cs_g_assetbundle_manager _ab_manager = cs_main.getInstance.getCsAM;
        if (_ab_manager != null)
        {
            //音樂patch
            GameObject _p_music_patch = _ab_manager.data_buffer.getMusicPatch;
            if (_p_music_patch != null)
            {
                cs_main.getInstance.getCsAudioM.loadPatchData_horseracing(_p_music_patch);
            }
            else
            {
                Debug.LogError("missing prefab: HorseRacingMusicPatch");
            }

            _ab_manager.clearBuffer();
        }
    }

    //設定測試資料
    private void SetTestRacingData()
    {
        // Fills diff data for rounds 1 to 100 with six horses each; Random.Range with int bounds
        // excludes the upper bound, so values fall between 10 and 44.
        SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().InitDiffDatas();
        for (int loopCount=1 ; loopCount<=100 ; ++loopCount)
        {
            Dictionary<int, int> testData = new Dictionary<int, int>();
            for (int loopHorse=1 ; loopHorse<=6 ; ++loopHorse)
            {
                int diff = UnityEngine.Random.Range(10,45);
                testData.Add(loopHorse, diff);   // 馬匹號碼, 差異值(被除數)
            }
            SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().SetDiffZData(loopCount, testData); // 場次, 差異值(被除數)
        }
    }

    private void SetTestFinalRacingData()
    {
        Dictionary<int, int> testData = new Dictionary<int, int>();
        for (int loopHorse=1 ; loopHorse<=6 ; ++loopHorse)
        {
            int diff = UnityEngine.Random.Range(10,45);
            testData.Add(loopHorse, diff);   // 馬匹號碼, 差異值(被除數)
        }
        // Same value range, written as the final set instead of under a round number.
        SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().SetFinalDiffZData(testData); // 場次, 差異值(被除數)
    }

    // 即時賽馬結果
    private void SetTestRank()
    {
        // rank 2
        SingletonBase<GambleData>.Instance.SetInGameRank(2);
        // Ranks are fed one horse per call, in the order 2, 1, 4, 6, 5, 3.
        SingletonBase<GambleData>.Instance.SetInGameRank(1);
        SingletonBase<GambleData>.Instance.SetInGameRank(4);
        SingletonBase<GambleData>.Instance.SetInGameRank(6);
        SingletonBase<GambleData>.Instance.SetInGameRank(5);
        SingletonBase<GambleData>.Instance.SetInGameRank(3);
    }

    public void LoadHorseInfo()
    {
        _Panelbet.LoadHorseInfo();
    }

    public void ShowHistory(int historyNum, int racingMod, int rank, float aloneOdd, float doubleOdd)
    {
        _Panelbet.ShowHistory(historyNum, racingMod, rank, aloneOdd, doubleOdd);
    }

    public void ShowOdds()
    {
        _Panelbet.ShowOdds();
    }

    public void ShowHot()
    {
        _Panelbet.ShowHot();
    }

    public void StartShowGambleTime()
    {
        _Panelbet.StartShowGambleTime();
    }

    // 當回到前景時
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Taken only when the app goes to the background during offline auto-bet with a live
            // connection. It notifies the server with action 58 and the table type, then leaves
            // for the lobby through the loading scene.
            if (cs_player_self_data.getInstance.autoBetState == Game.Play.AutoBet.AutoBetState.OfflineAutoBet
                && cs_net_sender.getInstance.isNetConnected())
            {
                cs_net_sender.getInstance.sendClientAction(58, cs_main.getInstance.getCsHorseRacing.tableType, 0);
                // 回大廳
                cs_main.getInstance.getPM.next_scene = "_Lobby";
                cs_player_self_data.getInstance.table_Info.game_table_id = 0; // 將targetTableID 清為0，由server pick一張適合桌自動進， 否則server會送template回來DialogID=5(不適合您唷)會造成回前景回不了大廳
                cs_player_self_data.getInstance.table_Info.game_id = 0;       // 清為0 下點allin時才能選場
                cs_main.getInstance.getPM.runScene("loadScene");
                cs_player_self_data.getInstance.lastGameTypeID = 16;          // 回大廳時，如果lastGameTypeID有設定到換pordo大廳會閃一下
            }

            // Stopping by name works because the coroutine is also started by name. This cancels a
            // pending resume, so pausing within a second of resuming keeps the flag false.
            StopCoroutine("WaitTimeToChangeForEgroundState");
            _isForeground = false;
            cs_main.getInstance.getCsHorseRacing.IsForeground = false;
            if(_Panelbet._gambleBehavior != null)
            {
                _Panelbet._gambleBehavior.CheckStopTooLongKick(pause);
            }
        }
        else
        {
            StartCoroutine("WaitTimeToChangeForEgroundState");
            if(_Panelbet._gambleBehavior != null)
            {
                _Panelbet._gambleBehavior.CheckStopTooLongKick(pause);
            }
        }
    }

    /// <summary>
    /// Sets the foreground flag here and in the controller only after one second, so both stay
    /// false briefly after the app resumes.
    /// </summary>
    IEnumerator WaitTimeToChangeForEgroundState()
    {
        yield return new WaitForSeconds(1.0f);
        _isForeground = true;
        cs_main.getInstance.getCsHorseRacing.IsForeground = true;
    }

    public void ChooseHorseInfoTab(int nIndex)
    {
        _Panelbet.ChooseHorseInfoTab(0);
    }

    public void AskStartGamble(int waitTime)
    {
        _Panelbet.AskStartGamble(waitTime);
    }

    public void ShowHorseLoading()
    {
        _Panelbet.ShowHorseLoading();
    }

    public void ShowAddBetEffect()
    {
        _Panelbet.ShowAddBetEffect();
    }

    // 進入新局
    public void NewGameInit()
    {
        _Panelbet.NewGameInit();
    }

    // 設定Auto狀態(自動下注中離開遊戲再回來會使用到)
    public void SetAutoState(int is_auto, int _auto_count)
    {
        _Panelbet.SetAutoState(is_auto, _auto_count);
    }

    // 設定本局的局號
    public void SetHorseInfoSessionText(uint sessionInfo)
    {
        _Panelbet.SetHorseInfoSessionText(sessionInfo);
    }

    // 儲存流水號
    public void saveSerialNumber(List<int> _data)
    {
        _Panelbet.saveSerialNumber(_data);
    }

    // 顯示押注編號閃爍
    public void checkTicketNumAni(UISprite _sp_target, UITweener _ui_tween)
    {
        _Panelbet.checkTicketNumAni(_sp_target, _ui_tween);
    }

    // 顯示押注編號獎
    public void showTicketAni()
    {
        _Panelbet.showTicketAni();
    }

    // 系統自動跳出報名場比賽介面
    public void autoShowTournametUI()
    {
        _Panelbet.autoShowTournametUI();
    }

    // 感知師時間到，要求結算
    public void sendTimeOut()
    {
        int _tournament_id = cs_main.getInstance.getCsHorseRacing.TournamentID;
        cs_net_sender.getInstance.sendClientAction(41, (int)E_RESPONSE_ACTION.CHK_TOURNAMENT_STATE, _tournament_id);
    }

    public void sendNextGame()
    {
        // Runs on this component, so leaving the scene before the wait ends cancels the request.
        StartCoroutine(IEnumeratorSendNextGame());
    }

    private IEnumerator IEnumeratorSendNextGame()
    {
        int _tournament_id = cs_main.getInstance.getCsHorseRacing.TournamentID;
        // Waits the tournament cool-down minus 7 seconds before asking for tournament state again;
        // a cool-down of 30 gives a 23-second wait.
        int _restTime = cs_xml_data.getInstance.getTournamentCoolDownTime(_tournament_id) - 7;

        float f_restTime = (float) _restTime;
        yield return new WaitForSeconds(f_restTime);
        cs_net_sender.getInstance.sendClientAction(41, (int)E_RESPONSE_ACTION.CHK_TOURNAMENT_STATE, _tournament_id);
    }
}
