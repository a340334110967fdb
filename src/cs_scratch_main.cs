/*
 * Runs the scratch-card scene: it builds the lobby, menu, in-game and side panels, downloads a
 * chosen card's asset bundle, and drives each card through a small state machine. Awake creates
 * the panels and the card manager, Start shows the lobby, and loadBundle starts a chain: download,
 * then loadPatchData builds the board, then initScratchBase waits for both the load and the
 * server's in-game data before showing the card. Each round goes through ChangeStep: idle,
 * askResult, setResult, claimResult, showScrollPageAnim, scrollPageAnimFin, and back to idle. The
 * steps after askResult, and each later reward in claimResult, start from outside calls such as
 * setScratchRusult, onRewardClear and callback_scrollpage_finish. The round state lives in _state,
 * _curScratchResult, _checkRewardIndex and _curScratchWin.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using Holoville.HOTween;

// 負責刮刮卡的主要控管

public class cs_scratch_main : cs_proc_base
{
    /// <summary>
    /// When true, Start also fills the lobby with a fixed set of four cards, and loadPatchData
    /// passes the flag on to initCard.
    /// </summary>
    private bool _isTest = false;

    public GameObject _main_game;

    private cs_player_self_data _playerSelfData;

    // ngui
    private cs_ngui_scratch_lobby _cs_ngui_scratch_lobby;
    public cs_ngui_scratch_lobby getNguiScratchLobby { get { return _cs_ngui_scratch_lobby; } }
    private cs_ngui_scratch_menu _cs_ngui_scratch_menu;
    public cs_ngui_scratch_menu getNguiScratchMenu { get { return _cs_ngui_scratch_menu; } }
    private cs_ngui_scratch_ingame _cs_ngui_scratch_ingame;
    public cs_ngui_scratch_ingame getNguiScratchGame { get { return _cs_ngui_scratch_ingame; } }
    private cs_ngui_top_bar _cs_ngui_top_bar;
    public cs_ngui_top_bar getNguiTopBar { get { return _cs_ngui_top_bar; } }
    private cs_ngui_player_info _cs_ngui_player_info;
    public cs_ngui_player_info getNguiPlayerInfo { get { return _cs_ngui_player_info; } }
    private cs_ngui_rename _cs_ngui_rename;
    public cs_ngui_rename getNguiRename { get { return _cs_ngui_rename; } }
    private cs_ngui_paytable _cs_ngui_paytable;
    public cs_ngui_paytable getNguiPayTable { get { return _cs_ngui_paytable; } }
    private cs_ngui_news _cs_ngui_news;
    public cs_ngui_news getNguiNews { get { return _cs_ngui_news; } }
    private cs_ngui_hint _cs_ngui_hint;
    public cs_ngui_hint getNguiHint { get { return _cs_ngui_hint; } }
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    public cs_ngui_InAppPurchase getNguiInAppPurchase { get { return _cs_ngui_InAppPurchase; } }
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;
    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound { get { return _cs_ngui_activity_money_rebound; } }
    private cs_ngui_club _cs_ngui_club;
    public cs_ngui_club getNguiClub { get { return _cs_ngui_club; } }
    private cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;
    public cs_ngui_tournament_inGame getNguiTournamentInGame { get { return _cs_ngui_tournament_inGame; } }

    // bet
    private int _curBetIndex;
    public int Current_bet_index { get { return _curBetIndex; } }
    /// <summary>
    /// The price of one card at the chosen bet, taken from betBuffer[_curBetIndex];
    /// checkMoneyEnough compares it with the player's money, and the result request and the claim
    /// both send it to the server.
    /// </summary>
    private uint _curBet;
    public uint getCurBet { get { return _curBet; } }

    // data
    private cs_scratch_data_xml _cs_scratch_data_xml;
    /// <summary>
    /// Set from the instantiated panel_scratch_kind prefab in Awake; it gets OnPrizeWin for each
    /// money prize, and initState is called on it when a result is set or the player returns to the
    /// lobby.
    /// </summary>
    private cs_scratch_manager _cs_scratch_manager;
    private static cs_scratch_main _instance = null;
    /// <summary>
    /// Holds null before Awake and after OnDestroy; reading it then logs an error and still returns
    /// null.
    /// </summary>
    public static cs_scratch_main getInstance
    {
        get
        {
            if(_instance == null)
            {
                Debug.LogError("instance == null");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Shared game controller from cs_main; it holds the lobby data, the last server result, the
    /// quick-play id and all auto-spin flags and counters.
    /// </summary>
    private cs_scratch_control _game_control;
    /// <summary>
    /// Zero means no auto-spin skip timer is pending; any other value is the id that
    /// callbackAutoSpinSkipMsg will check when its delay ends.
    /// </summary>
    private int _autoSpinSkipID = 0;
    private int[] testPrize = { 2, 3 };
    /// <summary>
    /// Counts FixedUpdate calls from 0 to 250; each time it reaches 250 a jackpot info request is
    /// sent and the count starts again.
    /// </summary>
    private int _ping_jp_timer = 0;

    // start

    public GameObject _loadingPage;
    /// <summary>
    /// -1 until loadBundle picks a card; updateScratchNum and setScratchData ignore data whose id
    /// differs from this.
    /// </summary>
    private int _curScratchID = -1;
    /// <summary>
    /// Set to false by loadBundle and to true at the end of loadPatchData; initScratchBase polls
    /// it.
    /// </summary>
    private bool _isLoadFinish = false;
    // tournament
    private bool _isTournament = false;
    /// <summary>
    /// Set in loadPatchData only when the card's xml flag, the global tournament switch and the
    /// per-game tournament flag all agree.
    /// </summary>
    public bool IsTournament { get { return _isTournament; } }
    
    private int _tournament_id;
    // layout
    private bool _isBetLayout = false;

    /// <summary>
    /// The sum of all prizes on the current card, added up in setResult and sent as one amount in
    /// the claim; it goes back to 0 only after the claim finishes or in goScratchLobby.
    /// </summary>
    private double _curScratchWin = 0;
    private scratchResultData _curScratchResult;
    /// <summary>
    /// Index of the next prize slot that claimResult will check; 0 means the claim has not started,
    /// so the first pass also plays the auto-scratch animation and sends the claim.
    /// </summary>
    private int _checkRewardIndex;
    /// <summary>
    /// Set when the player asks to claim before any result exists; setResult then moves on to
    /// claimResult at once and clears it.
    /// </summary>
    private bool _shouldClaim;
    public scratchResultData getResultData { get { return _curScratchResult; } }
    /// <summary>
    /// Cards already owned at the current bet; when above zero, checkMoneyEnough allows a round
    /// without looking at money.
    /// </summary>
    private int _curOwnNum;
    private scratchInGameData _curScratchInGameData;
    public scratchInGameData getCurInGameData { get { return _curScratchInGameData; } }
    // back from tournament
    private bool _luckyStarGoLobbyScene;
    public bool LuckyStarGoLobbyScene { get { return _luckyStarGoLobbyScene; } set { _luckyStarGoLobbyScene = value; } }
    /// <summary>
    /// Seconds since the last tournament rank refresh, reset to 0 each time it passes 3.
    /// </summary>
    private float _reflashTimer;

    // act state

    public enum ActState
    {
        /// <summary>
        /// The steps of one card round in the order ChangeStep goes through them; the menu's button
        /// states follow each change.
        /// </summary>
        idle,
        askResult,
        setResult,
        claimResult,
        showScrollPageAnim,  // 翻頁
        scrollPageAnimFin,   // 完成翻頁
    }
    private ActState _state = ActState.idle;
    public ActState getState { get { return _state; } }
    /// <summary>
    /// True from the first claim pass when the card has any money prize, until the claim ends;
    /// checkLeaveLock reports it.
    /// </summary>
    private bool _leaveLock = false;
    /// <summary>
    /// The bundle of the loaded card, kept so clear() can unload it together with everything loaded
    /// from it.
    /// </summary>
    private AssetBundle _curAsset;

    private void Awake()
    {
        // HOTween must be set up before any panel below creates tweens; OnDestroy later pauses and
        // kills all of them.
        HOTween.Init(true, true, true);

        // get data
        _playerSelfData = cs_player_self_data.getInstance;
        // add ngui
        _cs_ngui_scratch_lobby = new cs_ngui_scratch_lobby();
        _cs_ngui_scratch_lobby.create(DefNguiNameID.SCRATCH_LOBBY);
        _cs_ngui_scratch_menu = new cs_ngui_scratch_menu();
        _cs_ngui_scratch_menu.create(DefNguiNameID.SCRATCH_MENU);
        _cs_ngui_scratch_ingame = new cs_ngui_scratch_ingame();
        _cs_ngui_scratch_ingame.create(DefNguiNameID.SCRATCH_INGAME);
        _cs_ngui_news = new cs_ngui_news("slot_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS);
        _cs_ngui_news.InGmaeTo("scratch");
        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT);
        _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR);
        _cs_ngui_top_bar.setScratchClockPosition(true);
        _cs_ngui_top_bar.ScratchState = 0;
        _cs_ngui_player_info = new cs_ngui_player_info();
        _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO);
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);
        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE);
        // The activity rebound panel is created only when that activity button's state is 1, so
        // every later use checks it for null.
        if (cs_xml_data.getInstance.getActBtnData(6).getState == 1)
        {
            _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
            _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND);
        }
        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB);

        // get scratch_kind
        string prefab_name = "_prefab/sm2/inGame/panel_scratch_kind";
        // Assigning a parent keeps the world transform, so the prefab's local scale and position
        // are copied back afterwards to lay it out under _main_game as the prefab defines.
        GameObject _main_object = (GameObject)ResourcesBundleLoader.Load(prefab_name);
        GameObject _object = GameObject.Instantiate(_main_object) as GameObject;
        _object.transform.parent = _main_game.transform;
        _object.transform.localScale = _main_object.transform.localScale;
        _object.transform.localPosition = _main_object.transform.localPosition;
        _cs_scratch_manager = _object.GetComponent<cs_scratch_manager>();

        // Registers this scene as the current procedure before _instance is set, so both hold the
        // same object once Awake returns.
        cs_main.getInstance.getPM.objProcNow = this;
        _instance = this.gameObject.GetComponent<cs_scratch_main>();

        if (_loadingPage == null)
        {
            Debug.LogError("請把load_page物件拖進Loading Page");
        }
        // The loading page is hidden by moving it off screen, not by deactivating it; a missing
        // reference would throw here after the error log above.
        showLoadingPage(false);
    }

    void Start()
    {
        // Daily reward collection is turned off while in this scene.
        _playerSelfData.canGetDayReward = false;

        cs_main mCsMain = cs_main.getInstance;
        _game_control = cs_main.getInstance.getCsScratch;

        mCsMain.getCsHm.start(true);
        mCsMain.getCsAudioM.playBGMusic(2);

        // Two notifications go to PlayInfoSubject under ids 1000 and 1001, carrying the net id
        // with the level and an extra 0, then the net id with the money.
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        arrayList.Add(_playerSelfData.net_id);
        arrayList.Add(_playerSelfData.full_show_info.main_level);
        arrayList.Add(0);

        PlayInfoSubject.Instance.SubjectNotify(1000, arrayList);

        System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
        arrayList2.Add(_playerSelfData.net_id);
        arrayList2.Add(_playerSelfData.full_show_info.money);

        PlayInfoSubject.Instance.SubjectNotify(1001, arrayList2);
        
        // Asks for jackpot info once at start; FixedUpdate repeats the request every 250 fixed
        // steps.
        cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GET_LOCALE_TEMPO());

        setScratchLobbyData(_game_control.getScratchLobbyData);

        // A quick-play id other than -1 skips the lobby: the id is reset to -1 so it is used only
        // once, the join is sent, and the card bundle starts loading at once.
        int quickId = _game_control.QuickPlayID;
        if (quickId != -1)
        {
            // 直接進卡
            _game_control.QuickPlayID = -1;
            int tempo = _playerSelfData.GET_LOCALE_TEMPO();
            cs_net_sender.getInstance.sendJoinScratch(quickId, tempo);
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("load & 進入卡片");
            }
            loadBundle(quickId);
        }

        // The test lobby data replaces what setScratchLobbyData got from the game controller a few
        // lines earlier.
        if (_isTest)
        {
            scratchLobbyData testLobbyData = new scratchLobbyData();
            testLobbyData.lobbyTotalNum = 4;
            testLobbyData.lobbyAllScratchID = new int[] { 1, 2, 3, 4 };
            testLobbyData.lobbyAllScratchOwn = new int[] { 1, 20, 300, 999 };
            testLobbyData.lobbyAllScratchMaxprize = new double[] { 1000, 20000, 300000, 4000000 };
            testLobbyData.lobbyAllSalePrice = new double[] { 500000, 10000000, 20000000, 3000000000 };
            getInstance.setScratchLobbyData(testLobbyData);
        }
    }    

	void Update () {

        // Escape sends a client action to the server only when no message is being shown and the
        // network is connected; nothing happens locally.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (cs_main.getInstance.getCsMM.isWorkMsg() == false && cs_net_sender.getInstance.isNetConnected())
            {
                cs_net_sender.getInstance.sendClientAction(9, 3, 0);
            }            
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            _cs_ngui_top_bar.setMenuActive();
        }

        // tournament
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            // Only while a tournament card is loaded: the panel's clock advances every frame, and
            // every 3 seconds the rank data is cleared and asked for again for _tournament_id.
            if(_cs_ngui_tournament_inGame != null)
            {
                _cs_ngui_tournament_inGame.timeUpdate();
                // refresh button
                _reflashTimer += Time.deltaTime;
                if (_reflashTimer > 3.0f)
                {
                    _reflashTimer = 0;
                    cs_main.getInstance.getTournamentData.tournamentRankInfo = null; // 為了提示正在讀取
                    cs_net_sender.getInstance.sendClientAction(41, 4, _tournament_id);
                }
            }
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

    void FixedUpdate()
    {
        // Example: starting at 0, the 250th call sends the request and sets the counter back to 0,
        // so the ping repeats every 250 fixed steps.
        if (_ping_jp_timer < 250)
        {
            _ping_jp_timer++;
            if (_ping_jp_timer >= 250)
            {
                cs_net_sender.getInstance.sendJackpotInfo(3, _playerSelfData.GET_LOCALE_TEMPO());
                _ping_jp_timer = 0;
            }
        }

        _cs_ngui_player_info.FixedUpdate();

        #region AutoSpin
        // The auto-spin delay only counts while a card is on screen (ScratchState 1). When it runs
        // out, isAutoSpin is cleared first, so a lack of money stops the loop until
        // scrollPageAnimFin arms it again.
        if (_game_control.isAutoSpin && _cs_ngui_top_bar.ScratchState == 1)
        {
            _game_control.AutoSpinTimer++;
            if (_game_control.AutoSpinTimer >= _game_control.AutoSpinDelayFrame)
            {
                _game_control.isAutoSpin = false;
                if (checkMoneyEnough() == true)
                {
                    StartCoroutine(ChangeStep(ActState.askResult));
                }
            }
        }
        #endregion
        
        _cs_ngui_player_info.FixedUpdate();
        _cs_ngui_hint.FixedUpdate();
        #region activity rebound
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }
        #endregion
        #region news
        // News state 1 keeps an item up until ShowFrame reaches 2000 and then calls FrameOut;
        // state 2 waits until it reaches 250 and then shows the next item. State 0 does nothing.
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
        #endregion
        _cs_ngui_scratch_ingame.FixedUpdate();
    }

    void OnDestroy()
    {
        #region destroy ngui
        // clear() runs first so coroutines stop and the bundle and optional panels are released
        // before the always-present panels are destroyed.
        clear();

        _cs_ngui_scratch_lobby.destroy();
        _cs_ngui_scratch_menu.destroy();
        _cs_ngui_scratch_ingame.destroy();
        _cs_ngui_top_bar.destroy();
        _cs_ngui_player_info.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        // The paytable and the activity rebound panel exist only when they were created, so both
        // are checked for null.
        if (_cs_ngui_paytable != null)
        {
            _cs_ngui_paytable.destroy();
        }        
        _cs_ngui_news.destroy();
        _cs_ngui_hint.destroy();
        _cs_ngui_club.destroy();
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.destroy();
        }
        #endregion

        cs_main.getInstance.getCsMM.checkClearMessage();

        cs_main.getInstance.getCsAudioM.unloadPatchData();
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");

        // Stops and removes every HOTween tween, not just the ones this scene started, then drops
        // the static instance.
        HOTween.Pause();
        HOTween.Kill();
        _instance = null;
        if (GameConfig.DEBUG)
        {
            Debug.Log("in game was destroyed");
        } 
    }

    private void loadPatchData()
    {
        cs_g_assetbundle_manager com_AM = cs_main.getInstance.getCsAM;
        // Depends on loadScratchWithAssetbundle having filled the asset manager's data buffer and
        // on loadBundle having set _cs_scratch_data_xml. If there is no asset manager, nothing is
        // built and _isLoadFinish stays false, so initScratchBase keeps waiting.
        if (com_AM != null)
        {
            #region create board
            // The background and the bonus game object are instantiated here, while the plate is
            // passed to initCard as loaded from the bundle.
            GameObject _bgObject = com_AM.data_buffer.getBackground;
            GameObject _board_background = GameObject.Instantiate(_bgObject) as GameObject;
            GameObject _board_plate = com_AM.data_buffer.getPlate;
            GameObject _gameObject = com_AM.data_buffer.getBonusGame;
            GameObject _board_prize = GameObject.Instantiate(_gameObject) as GameObject;
            _board_prize.name = "scratch";

            cs_main.getInstance.getCsAudioM.loadPatchData(com_AM.data_buffer.getMusicPatch);

            // 判斷此卡片是不是贊助賽版
            int is_tournament = _cs_scratch_data_xml.getIsTournament;
            // Example: a card with tournament flag 1 is still played as a normal card when
            // tournaments are closed or game type 3 is not marked as a tournament game.
            if (is_tournament == 1 && cs_xml_data.getInstance.isTournamentOpen() && cs_xml_data.getInstance.getGameIsTournament(3))
            {
                _isTournament = true;
            }
            else
            {
                _isTournament = false;
            }

            int isJion = _cs_scratch_data_xml.getLayoutType; 
            // Layout type 1 selects the bet layout, which changes the menu and how owned card
            // counts are shown.
            _isBetLayout = (isJion == 1)? true: false;
            #endregion

            // The tournament panel is created only once; clear() destroys it and sets it back to
            // null when leaving.
            if (_isTournament && _cs_ngui_tournament_inGame == null)
            {
                _tournament_id = cs_xml_data.getInstance.getTournamentIDByGameType(3);
                _cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame(_tournament_id, 15);
                _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME);
                _cs_ngui_tournament_inGame.setPosition(0, 10);
                _cs_ngui_news.InGmaeTo("tournamentScratch");
            }

            _cs_ngui_scratch_menu.switchMenu(_isBetLayout);
            _cs_ngui_scratch_menu.setAutoSkip(cs_main.getInstance.getCsGc.isAutoSpinSkip[11]);
            _cs_ngui_scratch_ingame.initCard(_curScratchID, _board_background, _board_prize, _board_plate, _isBetLayout, _isTest);
            // get data
            if (_curScratchInGameData != null)
            {
                // Only when the in-game data came before the load finished: a starting bet is
                // picked from the player's money and the owned count and bonus bar are filled for
                // it.
                _curBetIndex = getSuggestBet();
                _curBet = _curScratchInGameData.betBuffer[_curBetIndex];
                if (GameConfig.DEBUG)
                {
                    Debug.LogWarning("選bet = " + _curBet + ",  index = " + _curBetIndex);
                }
                // set button text
                _cs_ngui_scratch_menu.setBetNum(_curBet);

                // broken init
                ScratchBetData _betData = _curScratchInGameData.getBetData(_curBet);
                if (_betData != null)
                {
                    updateScratchNum(_curScratchID, _betData.amount, _betData.cumulation);
                }
            }

            // The buffer is cleared once the board is built; setting ScratchState to 1 lets
            // FixedUpdate count the auto-spin delay, and _isLoadFinish releases initScratchBase.
            com_AM.clearBuffer();
            _cs_ngui_top_bar.setScratchClockPosition(false);
            _cs_ngui_top_bar.ScratchState = 1;
            _isLoadFinish = true;
        }
    }

    IEnumerator loadScratchWithAssetbundle()
    {
        // An empty error_msg after the download means success; any text in it sends the player a
        // connection message instead of opening the card.
        string error_msg = string.Empty;

        GameObject background = null;
        GameObject plate = null;
        GameObject prize = null;
        GameObject patch_music = null;
        GameObject bonusGame = null;
        GameObject freeSpinGame = null;
        GameObject ui = null;
        GameObject fever = null;
        GameObject vipAnim = null;
        GameObject marioSlot = null;
        GameObject slotAnim = null;
        GameObject particleCoin = null;

        // 卡號暫時由plate.asset來判斷
        string download_name = string.Empty;
        int download_ver = -1;
        // The bundle name joins a prefix from the other-game name table with the card id into
        // "plate<prefix><id>.asset"; its version comes from the xml data.
        string temp = string.Format("{0}{1}", DefOtherGame.OTHER_GAME_NAME[70000], _curScratchID);
        download_name = string.Format("plate{0}.asset", temp);
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("loadScratchWithAssetbundle, download_name" + download_name);
        }
        download_ver = cs_xml_data.getInstance.getVer(download_name);
        // A version of -1 means the xml data has no entry for this bundle name, so no download is
        // tried.
        if (download_ver == -1)
        {
            error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", _curScratchID, download_ver + ", download_name = " + download_name);
        }
        else
        {
            // Uses a cached copy when the version matches, otherwise downloads; the request is
            // disposed when the using block ends.
            using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver))
            {
                yield return www.Send();

                // Both a transport error and any HTTP status of 400 or more count as a failed
                // load.
                if (www.isError || www.responseCode >= 400)
                {
                    Debug.LogError(string.Format("load scratch assetbundle failed, error: {0}, response code: {1}, id: {2}", www.error, www.responseCode, _curScratchID));
                    error_msg = string.Format("載入失敗[{0}]/[{1}]\n", _curScratchID, www.error);
                }
                else
                {
                    // The bundle is kept in _curAsset until clear() unloads it along with the
                    // objects loaded from it.
                    _curAsset = DownloadHandlerAssetBundle.GetContent(www);
                    background = (GameObject)_curAsset.LoadAsset("background");
                    // Yielding a plain object only waits one frame, so each asset load is followed
                    // by a one-frame pause.
                    yield return background;
                    plate = (GameObject)_curAsset.LoadAsset("plate");
                    yield return plate;
                    prize = (GameObject)_curAsset.LoadAsset("prize");
                    yield return prize;
                    patch_music = (GameObject)_curAsset.LoadAsset("patch_music");
                    yield return patch_music;
                    bonusGame = (GameObject)_curAsset.LoadAsset("bonusGame");
                    yield return bonusGame;

                    // common
                    particleCoin = (GameObject)_curAsset.LoadAsset("particleCoin");
                    yield return particleCoin;

                    // Only the background, plate, prize, bonus game, music patch and coin particle
                    // are loaded for a scratch card; every other slot of the buffer gets null.
                    cs_main.getInstance.getCsAM.initDataBuffer(_curScratchID, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame, patch_music, slotAnim, freeSpinGame, null, particleCoin, null, null, null, null, null, null);
                }
            }
        }

        // The half-second wait runs on both paths, before either the error message or the board
        // build.
        yield return new WaitForSeconds(0.5f);
        if (!string.IsNullOrEmpty(error_msg))
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            arrayList.Add(0);
            arrayList.Add(4003);
            arrayList.Add(true); // TRUE就是強制連線
            arrayList.Add(new object[]{error_msg});
            cs_main.getInstance.getCsMM.addMessage(1, arrayList, MsgUniqueType.NORMAL);
            yield return null;
        }
        else
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("scratch bundle load over");
            }
            // The board is built, the card music and sound effects are bound, and initScratchBase
            // then waits for the server's in-game data before showing the card.
            loadPatchData();
            cs_main.getInstance.getCsAudioM.playBGMusic(3);

            // 綁定音效
            cs_main _cs_main = cs_main.getInstance;
            _cs_main.getCsAudioM.bindSound("effect_page", null, string.Empty);
            _cs_main.getCsAudioM.bindSound("effect_fail", null, string.Empty);
            _cs_main.getCsAudioM.bindSound("effect_win_s", null, string.Empty);
            _cs_main.getCsAudioM.bindSound("effect_win_m", null, string.Empty);
            _cs_main.getCsAudioM.bindSound("effect_win_b", null, string.Empty);
            _cs_main.getCsAudioM.bindSound("effect_scratch",null,string.Empty);
            _cs_main.getCsAudioM.bindSound("effect_bar_add", null, string.Empty);
            // Started by name, so it can also be stopped by name; clear() stops it along with
            // every other coroutine.
            StartCoroutine("initScratchBase");
        }
    }

    private void showLoadingPage(bool isShow)
    {
        // Shown at the local origin and hidden 1000 units below it; the page is never deactivated.
        if (isShow == true)
        {
            _loadingPage.transform.localPosition = Vector3.zero;
        }
        else
        {
            _loadingPage.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }

    public void goScratchLobby()
    {
        // Sends for fresh lobby data, hides the in-game panels and resets every per-card field, so
        // the next loadBundle starts from a clean round.
        cs_main.getInstance.getCsAudioM.playBGMusic(2);
        _cs_ngui_scratch_menu.showLoadPage(false, false);
        cs_net_sender.getInstance.sendAskGetScratchAllInfo();
        _cs_ngui_scratch_lobby.showLobby(true);

        _cs_ngui_scratch_menu.setMenuAuto(false);
        _cs_ngui_scratch_menu.showMenu(false);
        _cs_ngui_scratch_ingame.showInGame(false);
        _cs_ngui_scratch_ingame.reset();
        _cs_ngui_news.InGmaeTo("scratch");
        _cs_scratch_manager.initState();
        _cs_ngui_top_bar.setScratchClockPosition(true);

        _cs_ngui_top_bar.ScratchState = 0;
        // The top bar leaves the game only when the lucky-star flag was set and the tournament
        // lucky-star state is not 1; the flag is then cleared.
        if (_luckyStarGoLobbyScene == true && cs_main.getInstance.getTournamentData.LuckyStarState != 1)
        {
            _cs_ngui_top_bar.leaveGame();
            _luckyStarGoLobbyScene = false;
        }
        // ChangeStep sets _state and the menu buttons before its first yield, so idle still takes
        // effect even though clear() below stops all coroutines.
        StartCoroutine(ChangeStep(ActState.idle));
        _curScratchInGameData = null;
        _curScratchResult = null;
        _checkRewardIndex = 0;
        _curScratchWin = 0;
        _shouldClaim = false;
        _leaveLock = false;
        // Stops every coroutine on this component, which also ends any pending claim, auto-spin
        // skip timer or bundle load.
        clear();
    }

    private void clear()
    {
        // Stops coroutines first so no running step can touch the panels or the bundle released
        // below. Auto-spin is turned off in the game controller.
        StopAllCoroutines();
        btn_set_autospin(false);
        if (_cs_ngui_paytable != null)
        {
            _cs_ngui_paytable.destroy();
            _cs_ngui_paytable = null;
        }
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            if (_cs_ngui_tournament_inGame != null)
            {
                _cs_ngui_tournament_inGame.destroy();
                _cs_ngui_tournament_inGame = null;
            }
        }
        // Unload(true) frees the bundle and every object loaded from it, so nothing from the old
        // card can be used after this.
        if(_curAsset != null)
        {
            _curAsset.Unload(true);
            _curAsset = null;
        }
    }

    public void loadBundle(int scratch_id)
    {
        // Sets the card id before the download starts; the name of the download and the later id
        // checks in setScratchData and updateScratchNum all use it.
        _curScratchID = scratch_id;
        _isLoadFinish = false;
        _cs_scratch_data_xml = cs_xml_data.getInstance.getScratchData(scratch_id);
        showLoadingPage(true);
        StartCoroutine("loadScratchWithAssetbundle");
    }

    private void firstInGame()
    {
        // Runs once per card, after both the load and the in-game data are ready; it swaps the
        // lobby for the menu and card view and enables all menu buttons.
        showLoadingPage(false);
        _cs_ngui_scratch_lobby.showLobby(false);
        _cs_ngui_scratch_menu.showMenu(true);
        _cs_ngui_scratch_menu.setEnableAllButton(true);
        _cs_ngui_scratch_ingame.showInGame(true);
        _cs_ngui_scratch_ingame.resetScratch();


    }

    public void getCard(bool auto)
    {
        // The auto flag tells the server whether this request came from auto-spin; the answer
        // comes back through the game controller and setScratchRusult.
        cs_net_sender.getInstance.sendAskScratchResult(_curScratchID, _curBet, auto);
    }

    public void setScratchLobbyData(scratchLobbyData lobbyData)
    {
        _cs_ngui_scratch_lobby.setCardInfo(lobbyData);
    }

    public void setScratchData(scratchInGameData data)
    {
        // Data for another card is logged as an error and dropped. When it matches, the owned
        // count and bonus bar are refreshed for the current bet, if that bet has data.
        if(data.scratchID == _curScratchID)
        {
            _curScratchInGameData = data;
            ScratchBetData betData = _curScratchInGameData.getBetData(_curBet);
            if(betData != null)
            {
                updateScratchNum(_curScratchID, betData.amount, betData.cumulation);
            }
        }
        else
        {
            Debug.LogError("id資料錯誤");
        }
    }

    public void updateScratchNum(int scratchID, int amount, int cumulation, int freeNum = 0)
    {
        // Only applies to the loaded card. The stored owned count lets checkMoneyEnough skip the
        // money test while cards remain.
        if (scratchID == _curScratchID)
        {
            _curOwnNum = amount;
            _cs_ngui_scratch_menu.setOwnScratchNum(_isBetLayout, amount);
            _cs_ngui_scratch_ingame.setBonusProgress(cumulation, freeNum);
            if (GameConfig.DEBUG)
            {
                Debug.Log("購買刮刮卡(更新ui數量), scratchID = " + scratchID + ",  持有:" + amount + ", 累計:" + cumulation + ", 免費贈卡:" + freeNum);
            }
        }
    }

    public void setScratchRusult()
    {
        // Called from outside once the server result is in the game controller; the setResult step
        // reads it from there.
        StartCoroutine(ChangeStep(ActState.setResult));
    }

    // 將PrizeNum放掉再撥贈獎/JP
    public void onRewardClear()
    {
        // Each finished reward display re-enters claimResult, which continues from
        // _checkRewardIndex to the next money prize; outside claimResult only the music volume is
        // restored.
        cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
        if (_state == ActState.claimResult)
        {
            StartCoroutine(ChangeStep(ActState.claimResult));
        }
    }

    // ========== =========== =========== ==========
    //      初始化
    // ========== =========== =========== ==========

    IEnumerator initScratchBase()
    {
        // Waits in 0.3-second steps, first for loadPatchData to finish and then for setScratchData
        // to deliver in-game data, in either order.
        while (!_isLoadFinish)
        {
            yield return new WaitForSeconds(0.3f);
        }
        while (_curScratchInGameData == null)
        {
            yield return new WaitForSeconds(0.3f);
        }
        // The card's bet data uses _curBet, which loadPatchData has chosen when the data was
        // already there.
        _cs_ngui_scratch_ingame.setScratchData(_curScratchInGameData.getBetData(_curBet));
        firstInGame();
    }

    /// <summary>
    /// 選定當前餘額推薦以下玩的第一個投注初始值
    /// </summary>
    private uint getSuggestBet_old()
    {
        // Picks the last bet below the player's money, but the first bet that is not below sends
        // it back to index 0. Example: money 100 and bets 10, 50, 200 gives 10 at index 0. With no
        // bets it returns 1. It also sets _curBetIndex.
        uint betNum = 1;
        for (int i = 0; i < _curScratchInGameData.totalBet; i++)
        {
            uint curBet = _curScratchInGameData.betBuffer[i];
            if (curBet < _playerSelfData.full_show_info.money)
            {
                betNum = curBet;
                _curBetIndex = i;
            }
            else
            {
                Debug.LogError("金錢不足一次, 預設顯示第一筆");
                _curBetIndex = 0;
                betNum = _curScratchInGameData.betBuffer[0];
                break;
            }
        }
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("選bet = " + betNum + ",  index = " + _curBetIndex);
        }
        return betNum;
    }

    private int getSuggestBet()
    {
        // Budget is money divided by 300, at least 1, and the result is the last index whose bet
        // fits within it. Example: money 30000 gives a budget of 100; bets 10, 50, 100, 500 give
        // index 2. If no bet fits, or there is no show info, index 0 is used.
        double mmoney = 1;
        int index = 0;
        var showInfo = _playerSelfData.full_show_info;
        if (showInfo != null)
        {
            mmoney = showInfo.money / 300.0;
            if (mmoney <= 1d)
            {
                mmoney = 1d;
            }
            var bets = _curScratchInGameData.betBuffer;
            for (int i = 0, l = bets.Count; i < l; i++)
            {
                if (bets[i] <= mmoney)
                {
                    index = i;
                }
            }
        }
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("index = " + index + ", 至少可以讓玩家玩: " + mmoney);
        }
        return index;
    }

    // =========== ========== ============ ============ ============ 
    //          BUTTON -- Start
    // =========== ========== ============ ============ ============ 
    
    public void btn_bet_up()
    {
        // Bets change only while idle, so a round in progress keeps the price it was asked with.
        // Example with 4 bets: index 3 moves up to 4 and wraps to 0.
        if (_state != ActState.idle) { return; }

        _curBetIndex++;
        if (_curBetIndex >= _curScratchInGameData.betBuffer.Count)
        {
            _curBetIndex = 0;
        }

        changeBet(_curBetIndex);
    }

    public void btn_bet_down()
    {
        if (_state != ActState.idle) { return; }

        _curBetIndex--;
        // Moving down from index 0 wraps to the last bet.
        if (_curBetIndex < 0)
        {
            _curBetIndex = _curScratchInGameData.betBuffer.Count - 1;
        }

        changeBet(_curBetIndex);
    }

    private void changeBet(int betIndex)
    {
        // An index outside betBuffer is logged and ignored, so _curBet keeps its old value.
        if (betIndex < 0 || betIndex >= _curScratchInGameData.betBuffer.Count)
        {
            Debug.LogError("changeBet error, index = " + betIndex);
            return;
        }
        _curBet = _curScratchInGameData.betBuffer[betIndex];

        // menu button
        _cs_ngui_scratch_menu.setBetNum(_curBet);
        // prize
        _cs_ngui_scratch_ingame.updatePirzeContent(_curScratchInGameData.getPrize(_curBet));
        // anim
        _cs_ngui_scratch_ingame.changeBetAnim();
        // update ui and bonus bar
        ScratchBetData betData = _curScratchInGameData.getBetData(_curBet);
        if (betData != null)
        {
            updateScratchNum(_curScratchID, betData.amount, betData.cumulation);
        }

        // Changing the bet turns the auto-spin menu switch off when it was on.
        if (_game_control.AutoSpinSwitch)
        {
            _cs_ngui_scratch_menu.setMenuAuto(false);
        }
    }

    public void btn_show_paytable()
    {
        // The paytable is built on first use and later refreshed and shown again for the current
        // card and bet; clear() destroys it when leaving the card.
        if (_cs_ngui_paytable == null)
        {
            _cs_ngui_paytable = new cs_ngui_paytable("panel_paytable_scratch");
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE);
            _cs_ngui_paytable.createScratchContent(_curScratchInGameData.scratchID, _curScratchInGameData, _curBet);
        }
        else
        {
            _cs_ngui_paytable.updateScratchContent(_curScratchInGameData.scratchID, _curScratchInGameData, _curBet);
            _cs_ngui_paytable.visible = true;
        }
    }

    public bool btn_ask_result() //return是否有穫取結果, bonus
    {
        // The return value only reports whether money or owned cards allow a round; a new request
        // starts only from idle or after the page turn has finished.
        if (checkMoneyEnough() == true)
        {
            if (_state == ActState.idle || _state == ActState.scrollPageAnimFin)
            {
                // 進入結果段落
                StartCoroutine(ChangeStep(ActState.askResult));
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public void btn_prize_claim()
    {
        // Without a result yet, the claim is marked and a result is asked for, and setResult goes
        // on to the claim once the result arrives. With a result, the claim starts unless one is
        // already running.
        if (_curScratchResult == null)
        {
            _shouldClaim = true;
            btn_ask_result();
        }
        else
        {
            if (_state != ActState.claimResult)
            {
                StartCoroutine(ChangeStep(ActState.claimResult));
            }
        }
    }

    public void btn_set_autospin(bool isAuto)
    {
        // Turning auto on resets the delay. From idle it arms the FixedUpdate countdown, and with
        // a result already shown it goes straight to claiming.
        if (isAuto)
        {
            _game_control.AutoSpinSwitch = isAuto;
            _game_control.AutoSpinTimer = 0;
            if (_state == ActState.idle)
            {
                _game_control.isAutoSpin = true;
            }
            if (_state == ActState.setResult)
            {
                StartCoroutine(ChangeStep(ActState.claimResult));
            }
        }
        else
        {
            // Turning auto off clears both the running countdown and the switch, so
            // scrollPageAnimFin does not arm it again.
            _game_control.isAutoSpin = isAuto;
            _game_control.AutoSpinSwitch = isAuto;
        }
    }

    public bool checkStateCanScratch()
    {
        // Manual scratching is allowed only after a result is set and before the claim, and never
        // while auto-spin is on.
        if (_state == ActState.setResult && !_game_control.AutoSpinSwitch)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool checkLeaveLock()
    {
        // True while a claim with money prizes is running; reset when the claim ends or in
        // goScratchLobby.
        return _leaveLock;
    }

    // =========== ========== ============ ============ ============
    //          BUTTON -- End
    // =========== ========== ============ ============ ============

    // 供檢查客戶端佈局用
    public void sendScratchLayoutLog(string strLog)
    {
        // Sends the card id and current bet with the given text to the server.
        cs_net_sender.getInstance.sendScratchLayout(_curScratchID, _curBet, strLog);
    }

    public void callback_scrollpage_finish()
    {
        // Called when the page-turn animation ends; that step returns to idle and arms auto-spin
        // again if it is on.
        StartCoroutine(ChangeStep(ActState.scrollPageAnimFin));
    }

    // 卡片獲得獎金
    public void OnGetMoney(double prizeMoney, int winType, bool isFirstPrize)
    {
        if (prizeMoney < 0) // -1是通知廣播
        {
            return;
        }
        // The card manager gets each money prize with its type and whether it is the first prize
        // shown in this claim.
        _cs_scratch_manager.OnPrizeWin(prizeMoney, winType, isFirstPrize);
    }

    private bool checkMoneyEnough()
    {
        // Owned cards allow a round no matter how much money the player has.
        if (_curOwnNum > 0)
        {
            return true;
        }
        double haveMoney = _playerSelfData.full_show_info.money;
        // Example: money 400 with bet 500 and no owned cards fails. Auto-spin is turned off in the
        // menu, a marked claim is dropped, and a no-money message is queued.
        if (haveMoney < _curBet)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("財產不足 = " + haveMoney + ", 卡片售價 = " + _curBet);
            }

            if (_game_control.AutoSpinSwitch)
            {
                _cs_ngui_scratch_menu.setMenuAuto(false);
            }
            _shouldClaim = false;
            // 做提示
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            arrayList.Add(0);
            arrayList.Add(2030);
            arrayList.Add(false); // TRUE就是強制連線
            cs_main.getInstance.getCsMM.addMessage(0, arrayList, MsgUniqueType.NOMONEY);
            return false;
        }
        return true;
    }

    private void playSound()
    {
        if (_curScratchResult.totalPrize == 0)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_fail", true);
        }
        else
        {
            // Starts from the first prize type; type 11 found after it wins at once, otherwise the
            // smallest type is kept. Example: types 7, 3, 11 end as 11 and play effect_win_m;
            // types 11, 3 end as 3 and play effect_win_b.
            int soundPrizeType = _curScratchResult.prizeType[0];
            for (int i = 1; i < _curScratchResult.totalPrize; i++)
            {
                int curPrizeType = _curScratchResult.prizeType[i];
                if (curPrizeType == 11)
                {
                    soundPrizeType = curPrizeType;
                    break;
                }
                else if (curPrizeType < soundPrizeType)
                {
                    soundPrizeType = curPrizeType;
                }
            }
            // Type 11 plays the middle win sound, types 1 to 5 the big one, and any other type the
            // small one.
            if (soundPrizeType == 11)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_win_m", true);
            }
            else if (soundPrizeType == 1 || soundPrizeType == 2 || soundPrizeType == 3
                || soundPrizeType == 4 || soundPrizeType == 5)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_win_b", true);
            }
            else
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_win_s", true);
            }
        }
    }

    /// <summary>
    /// Every step first stores the new state and updates the menu buttons. Several steps start the
    /// next step as a new coroutine, so each step runs in its own coroutine.
    /// </summary>
    IEnumerator ChangeStep(ActState step)
    {
        _state = step;
        _cs_ngui_scratch_menu.changeBtnState(_state);
        switch (_state)
        {
            case ActState.idle:
                break;
            // Sends the result request and shows a light loading page; if after 0.5 seconds no
            // result is set and the state has not moved on, the page turns dark.
            case ActState.askResult:                
                getCard(_game_control.AutoSpinSwitch);
                _cs_ngui_scratch_menu.showLoadPage(true, false);
                yield return new WaitForSeconds(0.5f);
                if (_curScratchResult == null && _state == ActState.askResult)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.LogWarning("loading超過0.5秒，loading Page變黑色");
                    }
                    _cs_ngui_scratch_menu.showLoadPage(true, true);
                }
                break;
            case ActState.setResult:
                _curScratchResult = _game_control.getScratchResultData;
                _cs_scratch_manager.initState();
                updateScratchNum(_curScratchID, _curScratchResult.amount, _curScratchResult.cumulation, _curScratchResult.freeNum);
                // Adds the prize for each slot's type at the current bet to _curScratchWin, which
                // the claim later sends as one total.
                for (int i = 0; i < _curScratchResult.totalPrize; i++)
                {
                    double curWin = _curScratchInGameData.getPrize(_curBet, _curScratchResult.prizeType[i]);
                    _curScratchWin += curWin;
                }
                _cs_ngui_scratch_ingame.setScratchResult(_curScratchResult);
                _cs_ngui_scratch_menu.showLoadPage(false, false);
                // A marked claim or auto-spin goes straight to claiming; otherwise the state stays
                // setResult and the player can scratch by hand.
                if (_shouldClaim || _game_control.AutoSpinSwitch)
                {
                    StartCoroutine(ChangeStep(ActState.claimResult));
                    _shouldClaim = false;
                }
                break;
            case ActState.claimResult:
                if (_checkRewardIndex == 0)
                {
                    // Only on the first pass of a claim: the remaining cover is scratched off by
                    // animation, and after 0.75 seconds the whole win is claimed at once.
                    _cs_ngui_scratch_ingame.callAutoScratchAnim();
                    yield return new WaitForSeconds(0.75f);

                    // The leave lock is set only if some slot has a money prize type, so the
                    // player cannot leave while prizes are still being shown.
                    cs_net_sender.getInstance.sendAskScratchClaim(_curScratchID, _curBet, _curScratchWin); // 全部集中領取
                    if (checkBigWinRewqrd())
                    {
                        _leaveLock = true;
                    }
                    _cs_ngui_scratch_ingame.callCheckPrize();
                    playSound();
                }
                int count = _curScratchResult.totalPrize;
                // Goes on from the first slot not yet handled and stops at the first money prize
                // type, types 1 to 5 or 11. Other types are skipped without any display.
                for (int i = _checkRewardIndex; i < count; i++)
                {
                    int curType = _curScratchResult.prizeType[i];
                    switch (curType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 11:
                            // The first-prize flag is true only while _checkRewardIndex is still
                            // 0, so only the first money prize of the card is marked first.
                            OnGetMoney(_curScratchInGameData.getPrize(_curBet, curType), curType, (_checkRewardIndex == 0) ? true : false);
                            _checkRewardIndex = i + 1;
                            // Ends this pass after one prize; onRewardClear starts claimResult
                            // again and it goes on from _checkRewardIndex.
                            yield break;
                        default:
                            break;
                    }
                }
                // After the last prize the card stays up 2.3 seconds, or 1 second when there were
                // no prizes, before the round data is reset and the page turns.
                float waitTime = 2.3f;
                if (count == 0)
                {
                    waitTime = 1.0f;
                }
                yield return new WaitForSeconds(waitTime);

                // Resetting the result, index and total here gets the next card ready; the leave
                // lock and the lucky-star flag are cleared as well.
                _curScratchResult = null;
                _checkRewardIndex = 0;
                _curScratchWin = 0;
                _luckyStarGoLobbyScene = false;
                _leaveLock = false;
                StartCoroutine(ChangeStep(ActState.showScrollPageAnim));
                break;

            case ActState.showScrollPageAnim:
                // call animation

                cs_main.getInstance.getCsAudioM.playEffectSound("effect_page", true);
                // The animation's end should call callback_scrollpage_finish, which moves on to
                // scrollPageAnimFin.
                _cs_ngui_scratch_ingame.callNextCardAnim();

                break;

            case ActState.scrollPageAnimFin:

                // Returns to idle, and with auto-spin still on, restarts the FixedUpdate countdown
                // for the next card.
                StartCoroutine(ChangeStep(ActState.idle));
                if (_game_control.AutoSpinSwitch)
                {
                    _game_control.isAutoSpin = true;
                    _game_control.AutoSpinTimer = 0;
                }
                break;
        }

    }

    private bool checkBigWinRewqrd()
    {
        // Looks at slots from _checkRewardIndex, which is still 0 when the claim calls it, and
        // reports whether any has a money prize type 1 to 5 or 11.
        int count = _curScratchResult.totalPrize;
        for (int i = _checkRewardIndex; i < count; i++)
        {
            int curType = _curScratchResult.prizeType[i];
            switch (curType)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 11:
                    return true;
                default:
                    break;
            }
        }
        return false;
    }

    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        // Disabling cancels the pending timer only when it belongs to the same id, so a newer id's
        // timer keeps running.
        if (enable == false)
        {
            if (_autoSpinSkipID == _ID)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
        }
        else
        {
            // Any pending timer is cancelled first, so only the newest id is ever waiting.
            if (_autoSpinSkipID != 0)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
            }
            // A new timer starts only when auto-spin is on, skip messages are enabled and the skip
            // time is positive; otherwise the id stays as it was.
            if (_game_control.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        // 1.檢查AutoSpinSkip開關, 2.檢查是當前的訊息IO單位,  3.檢查訊息的單位type是在服務器授權範圍中
        if (_autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {
            // Acts only when the id matches, that skip type is allowed, the message shown has the
            // expected type, and its object implements the auto-skip interface; then that object
            // handles the skip and true is returned.
            cs_ngui_message_autospinskip_interface checkObj = null;
            checkObj = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (checkObj != null)
            {
                checkObj.checkAutoSpinSkip();
                return true;
            }
        }
        return false;
    }

    IEnumerator callbackAutoSpinSkipMsg()
    {
        // A skip time of zero or less clears the id and ends at once instead of waiting.
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0) // 避免出錯
        {
            _autoSpinSkipID = 0;
            yield break;
        }
        // After the wait, auto-spin and the skip switch are checked again, since either may have
        // been turned off meanwhile.
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

        // 1.檢查是否Autospin開啟, 2. 檢查AutoSkip總開關
        if (cs_main.getInstance.getCsScratch.AutoSpinSwitch == false || cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == false)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        // Id 9 expects message type 50 and every other id expects 67; the id is cleared afterwards
        // whatever the outcome.
        if (_autoSpinSkipID == 9)
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
        }
        else
        {
            checkAutoSpinSkipMessage(_autoSpinSkipID, 67);
        }
        _autoSpinSkipID = 0;
        yield break;
    }
}
