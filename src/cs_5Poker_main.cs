/*
 * Runs the local player's five-card poker table: Awake builds the NGUI panels and five seat card
 * managers, and Start restores the bet, the other seats' displays, any reconnect state and any
 * bonus game in progress. Player presses go through cmdPressGameState and cmdPressCardState, which
 * pick a server request from m_GameState; onStateChange and onOtherStateChange react to the
 * current m_GameState with card animations and menu changes. Input is gated by shared flags
 * (_IsPrecess, _IsProcessAni, isTouch, isCardLightAni) that delayed coroutines set back to true
 * once each animation ends. Card values use the low 6 bits as the card id and the bits above as a
 * marker, which drives hold and light effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// main is play5PokerGame, main logic and parameter are here,
/// main listen key board and call ngui and 5Poker_manager for effect.
/// </summary>
public class cs_5Poker_main : cs_proc_base
{
    /// <summary>
    /// Assigned at the end of Awake and cleared in OnDestroy, so getInstance returns null before
    /// Awake and after the scene is destroyed.
    /// </summary>
    private static cs_5Poker_main _instance = null;

    /// <summary>
    /// State=(BETorSTART,PEEPorDEAL,CHANGEorDEAL,HOLDorDEAL,GAMBLEorWIN)
    /// </summary>
    public enum gameState {BETORSTART,PEEPORDEAL,CHANGEORDEAL,HOLDORDEAL,GAMBLEORWIN};

    /// <summary>
    /// Selects the branch taken in cmdPressGameState, cmdPressCardState, onStateChange and
    /// onOtherStateChange; Update and several delayed coroutines also read it, so its value when a
    /// coroutine fires decides what that coroutine does.
    /// </summary>
    public gameState m_GameState;
    /// <summary>
    /// Needs at least five entries: Awake parents seat 0's card panel under element 0 and seats 1
    /// to 4 under elements 1 to 4.
    /// </summary>
    public UnityEngine.GameObject[] _5Poker_game;
    private cs_5Poker_manager[] _cs_5Poker_manager;
    /// <summary>
    /// One card manager per UI slot 0 to 4; slot 0 is the local player, which is why every peek,
    /// change and hold path in this class indexes element 0.
    /// </summary>
    private cs_5Poker_poker_manager[] fivePokerManager = new cs_5Poker_poker_manager[5];

    private cs_player_self_data _playerSelfData;
    /// <summary>
    /// Filled in Start from the 5-poker controller, so it is null during Awake; ChangeBestBet and
    /// Current_bet_level depend on Start having run.
    /// </summary>
    private cs_mario_bet_data config; //Copper bet config.
   

    private bool _full;
    private bool _isTournament;
    private cs_ngui_news _cs_ngui_news;
    private cs_ngui_hint _cs_ngui_hint;
    private cs_ngui_top_bar _cs_ngui_top_bar;
    private cs_ngui_player_info _cs_ngui_player_info;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;
    private cs_ngui_5Poker_gamble _cs_ngui_gamble;
    private cs_ngui_5Poker_description _cs_ngui_paytable;
    private cs_ngui_5Poker_menu _5PokerMeau;
    private cs_ngui_5Poker_other_menu _5PokerOtherMeau;
    private cs_ngui_club _cs_ngui_club;
    private cs_ngui_chat _cs_ngui_chat;

    /// <summary>
    /// Per-card input lock: set to false when a peek or change request is sent for a card and set
    /// back to true by IEIsTouch when that card's animation chain finishes.
    /// </summary>
    private bool[] isTouch = new bool[5] { true, true, true, true, true };     //是否可對指定node進行操作
    /// <summary>
    /// Per-card animation lock checked by both press handlers; cmdPressGameState refuses to advance
    /// while any of the five cards is still false.
    /// </summary>
    private bool[] isCardLightAni = { true, true, true, true, true };          //卡片發光動畫是否完成
    /// <summary>
    /// 1 marks a card that has already been changed this round, so a second tap on it sends no
    /// further change request; cleared back to 0 on BETORSTART.
    /// </summary>
    private int[] isChange = new int[5];                //己經換過牌的index是否己換過牌
   
    private UnityEngine.GameObject _main;
    private UnityEngine.GameObject _nguiBonusTarget;
    private UnityEngine.GameObject _other_game;
    private UnityEngine.GameObject _bonusGame;

    /// <summary>
    /// Latest card values for the local player; index i is card i, 0 means not yet known, and the
    /// low 6 bits are the card id.
    /// </summary>
    private int[] _cardData;            //牌pid列陣,Client操作變數
    /// <summary>
    /// Card values already shown or sent to the server; setCardAni and setChangeCardAni find the
    /// changed card by comparing this against _cardData.
    /// </summary>
    private int[] _cardSendData;        //已翻過的牌pid列陣,Client操作變數

    /// <summary>
    /// Seconds left until Update's idle handling; timerCoolDown subtracts 1 each second, and
    /// because it starts at 30 it lands exactly on 0 after 30 ticks.
    /// </summary>
    private float coolDown = 30f;
    /// <summary>
    /// True at the start of each round; the first HOLDORDEAL entry clears it, so the automatic hold
    /// pass in delayHoldCard is scheduled at most once per round.
    /// </summary>
    private bool _isHoldStep = true;
    /// <summary>
    /// Peeks still available; setCardAni decrements it and refuses to open a card once it is 0 or
    /// below. BETORSTART resets it to 0.
    /// </summary>
    public int IsCanTurn;
    /// <summary>
    /// When 0 in PEEPORDEAL, peeks are refused and onStateChange skips the peek step by pressing
    /// deal automatically.
    /// </summary>
    public int TotalTurn;
    /// <summary>
    /// Main input gate: cmdPressGameState does nothing while it is false; BETORSTART and PEEPORDEAL
    /// set it false and the delayed coroutines set it back to true.
    /// </summary>
    private bool _IsPrecess = true;            //是否為可進行階段
    /// <summary>
    /// Second gate for cmdPressGameState; cleared before the idle draw animation and restored by
    /// delayProcessAni three seconds later.
    /// </summary>
    private bool _IsProcessAni = true;
    private bool _IsEffectAni = true;
    private int[] _cardTouchNum = new int[5];

    /// <summary>
    /// Lets hold toggling through cmdPressCardState happen only after delayHoldCard has applied the
    /// automatic holds; false again at BETORSTART.
    /// </summary>
    private bool _isTouchHoldCard;              //是否可選到Hold
    /// <summary>
    /// Set by IEShowGameble when auto play is wanted, so the small-reward notification is deferred
    /// until checkLittleRewardIsNeedStop runs in GAMBLEORWIN.
    /// </summary>
    private bool _islittleRewardNeedStop;       //2019.1.22 小獎需暫停自動並播剪刀石頭布

    /// <summary>
    /// Sent to the server with sendDisplayEnd when the player presses in GAMBLEORWIN.
    /// </summary>
    public int gameEndType;
    /// <summary>
    /// Decides the GAMBLEORWIN flow: true lights the marked cards and later offers the gamble
    /// button, false hides the start button and auto-advances sooner.
    /// </summary>
    public bool isReward;                       //是否可進行賭博

    /// <summary>
    /// When true, Awake creates cs_main itself, Start seeds a fixed bet base and limit, and
    /// goBetNumber treats a negative seat as seat 0.
    /// </summary>
    private bool IsTest = false;
    /// <summary>
    /// Set to true by the HOTween sequence started in delayHoldLight, after twice that coroutine's
    /// delay has passed.
    /// </summary>
    private bool _isCanNextForReward;

    private cs_audio_manager _audio;
    private GameObject _musicGO;
    /// <summary>
    /// ID of the message type currently waiting to be auto-skipped, or GAME_TYPE.NONE when no skip
    /// coroutine is pending.
    /// </summary>
    private int _autoSpinSkipID;

    /// <summary>
    /// Reads config, so it is only usable once Start has assigned it.
    /// </summary>
    public int Current_bet_level
    {
        get { return config.BetLevel; }
    }

    #region ngui   
    public cs_ngui_news getNguiNews
    {
        get { return _cs_ngui_news; }
    }
    public cs_ngui_hint getNguiHint
    {
        get { return _cs_ngui_hint; }
    }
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
    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound
    {
        get { return _cs_ngui_activity_money_rebound; }
    }
    public cs_ngui_5Poker_gamble getNguiGambel
    {
        get { return _cs_ngui_gamble; }
    }
    public cs_ngui_5Poker_description getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }
    public cs_ngui_5Poker_menu get5PokerMeau
    {
        get { return _5PokerMeau; }
    }
    public cs_ngui_5Poker_other_menu get5PokerOtherMeau
    {
        get { return _5PokerOtherMeau; }
    }
    public cs_ngui_club getNguiClub
    {
        get { return _cs_ngui_club; }
    }
    public cs_ngui_chat getNguiChat
    {
        get { return _cs_ngui_chat; }
    }
    public int[] cardData
    {
        get
        {
            return _cardData;
        }
        set{
            _cardData = value;
        }
    }
    public int[] cardSendData
    {
        get
        {
            return _cardSendData;
        }
        set
        {
            _cardSendData = value;
        }
    }



    /// <summary>
    /// Logs in debug builds when no instance exists but still returns the null value, so callers
    /// must handle null themselves.
    /// </summary>
    public static cs_5Poker_main getInstance
    {
        get
        {
            if (_instance == null)
            {
                if (GameConfig.DEBUG)
                    UnityEngine.Debug.LogError("5Poker main instance == null");
            }
            return _instance;
        }
    }
    
    #endregion

    #region 等待操控  public

    /// <summary>
    /// 執行切換狀態動畫是否完成
    /// </summary>
    public bool IsPrecess
    {
        get { return _IsPrecess; }
        set { _IsPrecess = value; }
    }

    /// <summary>
    /// 特效是否進行中
    /// </summary>
    public bool IsProcessAni
    {
        get { return _IsProcessAni; }
        set { _IsProcessAni = value; }
    }

    /// <summary>
    /// 控制開牌也反之轉動的特效
    /// </summary>
    public bool IsEffectAni
    {
        get { return _IsEffectAni; }
        set { _IsEffectAni = value; }
    }

    /// <summary>
    /// 可進行下次賭博
    /// </summary>
    public bool IsCanNextForReward
    {
        get { return _isCanNextForReward; }
        set { _isCanNextForReward = value; }
    }
    #endregion    

    /// <summary>
    /// Order matters here: the NGUI panels and _nguiBonusTarget must exist before loadPatchData
    /// parents the bonus game and creates the paytable, and _instance is only assigned after every
    /// panel and card manager is built.
    /// </summary>
    void Awake()
    {
        if (IsTest)
        {
            cs_main.Create();
        }

        // HOTween must be initialised before any Sequence is built in delayIsCanNextForReward.
        HOTween.Init(true, true, true);
        _playerSelfData = cs_player_self_data.getInstance;
        _main = GameObject.Find("slot_main_game");
        _other_game = GameObject.Find("slot_other_game");

        #region Ngui ctrl
        _cs_ngui_news = new cs_ngui_news("slot_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS, true);
        _cs_ngui_news.InGmaeTo("VPK");

        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT, true);

        _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);

        #region bar btn
        _cs_ngui_player_info = new cs_ngui_player_info();
        _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        // The money-rebound panel is created only when that activity's state is 1, which is why
        // FixedUpdate and OnDestroy null-check it.
        if (cs_xml_data.getInstance.getActBtnData((int)cs_client_app.Act_ID.MONEY_RAIN_REWARDS).getState == 1)
        {
            _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
            _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);
        }
        #endregion

        #region 點數及押注
        _cs_ngui_gamble = new cs_ngui_5Poker_gamble();
        _cs_ngui_gamble.create(DefNguiNameID.FIVEPOKERGAMBLE, true);

        _5PokerMeau = new cs_ngui_5Poker_menu();
        _5PokerMeau.create(DefNguiNameID.FIVEPOKER_MENU, true);

        //特殊遊戲贏分動畫
        _nguiBonusTarget = GameObject.Find("UILayer_Anchor");

        //左右邊選單
        _5PokerOtherMeau = new cs_ngui_5Poker_other_menu();
        _5PokerOtherMeau.create(DefNguiNameID.FIVEPOKER_OTHER_MENU, true);
        _5PokerOtherMeau.setOrder(-2f);
        
        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);
        #endregion
        #endregion

        #region central Server data ctrl
        _cs_5Poker_manager = new cs_5Poker_manager[5];
        string name = @"_prefab/sm2/inGame/panel_5Poker_kind";

        GameObject preCard = (GameObject)ResourcesBundleLoader.Load(name);
        // custom starts at 1 and rises with each seat, so for i = 1..4 it equals i: seat 1 goes
        // under element 1 and is bound to other-menu slot 0, and seat 4 goes under element 4 and
        // is bound to slot 3.
        int custom = 1;

        //初始化撲克牌
        for (int i = 0; i < 5; i++)
        {
            GameObject Cs5Poker = GameObject.Instantiate(preCard) as GameObject;

            if (i == 0)
            {                
                Cs5Poker.transform.parent = _5Poker_game[i].transform;
            }
            else
            {
                Cs5Poker.transform.parent = _5Poker_game[custom].transform;
                _5PokerOtherMeau.bindFromSeatID(i, custom - 1);
                custom++;
            }
            Cs5Poker.transform.localScale = preCard.transform.localScale;
            Cs5Poker.transform.localPosition = preCard.transform.localPosition;
            _cs_5Poker_manager[i] = Cs5Poker.GetComponent<cs_5Poker_manager>();
            _cs_5Poker_manager[i].bind5PokerPrizeManager();
            _cs_5Poker_manager[i].seatID = i;
            _cs_5Poker_manager[i].uiID = i;
        }
        #endregion

        _cs_ngui_chat = new cs_ngui_chat(true);
        _cs_ngui_chat.create(DefNguiNameID.CHAT, true);

        // Also assigns _audio; if the asset manager is null, _audio stays null, and Start's
        // background-music call depends on it.
        loadPatchData();
        //init condition
        fivePokerManager[0] = new cs_5Poker_poker_manager(0);
        fivePokerManager[1] = new cs_5Poker_poker_manager(1);
        fivePokerManager[2] = new cs_5Poker_poker_manager(2);
        fivePokerManager[3] = new cs_5Poker_poker_manager(3);
        fivePokerManager[4] = new cs_5Poker_poker_manager(4);

        // Both arrays hold one value per card position, five in all, and the press handlers index
        // them with card numbers 0 to 4.
        _cardData = new int[5];
        _cardSendData = new int[5];

        // Registers this object as the process manager's current process and marks the 5-poker
        // controller as prepared once setup is complete.
        cs_main.getInstance.getPM.objProcNow = this;
        _instance = gameObject.GetComponent<cs_5Poker_main>();
        cs_main.getInstance.getCs5Poker.isPrepare = true;
    }

   
    /// <summary>
    /// Runs after Awake, once NGUI exists: starts the hint manager, loads the bet config, syncs
    /// every occupied seat's display, starts the one-second cooldown tick, and resumes reconnect or
    /// bonus state.
    /// </summary>
    void Start()
    {
        _playerSelfData.canGetDayReward = false;
        cs_main main_ = cs_main.getInstance;
        main_.getCsHm.start();//they are depended on NGUI need set here

        // Set bet configuration   need to know user current money and vip level

        config = cs_main.getInstance.getCs5Poker.BetData;
        // Test-only bet setup: five bet bases and a limit of 100000 so ChangeBestBet has data
        // without a server.
        if (IsTest)
        {
            uint[] betBase = new uint[]
            {
                5000,
                10000,
                15000,
                20000,
                25000
            };
            config.SetBetBase(betBase);
            config.SetBetLimit(100000);
        }
        // ChangeBestBet runs before the null check below; on a null config it logs and returns
        // without changing the bet, so both error lines appear.
        ChangeBestBet();
        if (config != null)
        {
        }
        else
        {
            Debug.LogError("cs_mario_bet_data is null");
        }
        //finding other data on player ship and other thing on here
        main_.getCs5Poker.isAutoSpin = false;
        main_.getCs5Poker.AutoSpinSwitch = false;
        _5PokerMeau.initAutoSpinCount(false);

        _audio.playBGMusic((int)audio_effect_ctrl.IN_GAME_BACKGROUND);

        //open other player meau
        for (int i = 0; i < (int)cs_ngui_otherPlayerMeau_base.MAX_SEAT_NUM; i++)
        {
            // A seat's network id selects the branch: the local player's id sends own level and
            // money, any other non-zero id sends table info and replays that seat's current prize
            // and card display, and 0 is skipped as an empty seat.
            uint _tmpNetworkId = main_.getCs5Poker.getNetIdFromSeatId[i];
            if (_tmpNetworkId == _playerSelfData.net_id)
            {
                // for self
                ArrayList _slsData = new ArrayList();
                _slsData.Add(_playerSelfData.net_id);
                _slsData.Add(_playerSelfData.full_show_info.main_level);
                _slsData.Add(0);
                PlayInfoSubject.Instance.SubjectNotify(1000, _slsData);

                ArrayList _selfMoneyData = new ArrayList();
                _selfMoneyData.Add(_playerSelfData.net_id);
                _selfMoneyData.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify((int)DefInGameSubjectID.SUB_IN_GAME_SELF_PLAYER_INFO_SET_MONEY, _selfMoneyData);
            }
            else if (_tmpNetworkId != 0)
            {
                int _tmpSeatID = main_.getCs5Poker.getSeatIdFromNetId(_tmpNetworkId);
                // for others 
                if (_tmpSeatID != -1)
                {
                    ArrayList _otherInfoData = new ArrayList();
                    _otherInfoData.Add(_tmpNetworkId);
                    _otherInfoData.Add(_tmpSeatID);
                    InGameTableSubject.Instance.SubjectNotify(1000, _otherInfoData);    
                }

                // The UI-id lookup runs even when the seat lookup returned -1; only a UI id of -1
                // skips the prize and card-display replay below.
                int _tmpUIID = main_.getCs5Poker.getUIIdFromSeatID(_tmpSeatID);
                if (_tmpUIID != -1)
                {
                    // The stored prize type picks which animation is replayed for that seat: 3, 4,
                    // and 5 or 6 each post a different game-state notification, and other values
                    // post none.
                    int _tmpPrizelType = main_.getCs5Poker.get5pokerRewardType[_tmpUIID];
                    if (_tmpPrizelType == 3)
                    {
                        ArrayList _slsData = new ArrayList();
                        _slsData.Add(_tmpUIID);
                        GameStateSubject.Instance.SubjectNotify((int)DefGameStateSubjectID.SUB_IN_GAME_GAME_STATE_SHOW_HIGH_ANIM, _slsData);
                    }

                    if (_tmpPrizelType == 4)
                    {
                        ArrayList _slsData = new ArrayList();
                        _slsData.Add(_tmpUIID);
                        GameStateSubject.Instance.SubjectNotify(1009, _slsData);
                    }

                    if (_tmpPrizelType == 5 || _tmpPrizelType == 6)
                    {
                        ArrayList _slsData = new ArrayList();
                        _slsData.Add(_tmpUIID);
                        GameStateSubject.Instance.SubjectNotify((int)DefGameStateSubjectID.SUB_IN_GAME_GAME_STATE_SHOW_SMALL_REWARD, _slsData);
                    }

                    // A card-visible type of 1 posts SET_FULL_DUE for that seat.
                    int _status = cs_main.getInstance.getCs5Poker.get5pokerCardVisibleType[_tmpUIID];
                    if (_status == 1)
                    {
                        ArrayList _slsData = new ArrayList();
                        _slsData.Add(_tmpUIID);
                        GameStateSubject.Instance.SubjectNotify((int)DefGameStateSubjectID.SUB_IN_GAME_GAME_STATE_SET_FULL_DUE, _slsData);
                    }
                }
            }
        }
        // Lays out the cards of every occupied non-local seat before the cooldown starts.
        updateAllUserCardData();
        // First tick after one second, then once per second; CancelInvoke in OnDestroy stops it.
        InvokeRepeating("timerCoolDown", 1, 1);
        
        // Resumes a saved session only when the last game was 5-poker at the same bet id; a
        // mismatch disables the saved data so it is not reused.
        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        if (reconnect_data != null)
        {
            if (reconnect_data.isEnableReConnect)
            {
                if (reconnect_data.lastGameID == (long)DefGameType.FIVE_POKER
                    && reconnect_data.lastBetID == (long)_playerSelfData.table_Info.getBetID())
                {
                    StartCoroutine(tryBackToReConnectData(reconnect_data));                    
                }
                else
                {
                    reconnect_data.DisableReConnect();
                }
            }
        }
        // bonusData is read as six entries: reward flag, level, reward bet, play bet and two
        // reward parameters; background music is muted before the bonus game info is passed on.
        bool IsInBonus = cs_main.getInstance.getCs5Poker.isInBonus;
        if (IsInBonus)
        {
            if (GameConfig.DEBUG)
                Debug.Log("Bonusgame Res Open");
            int hasReward = main_.getCs5Poker.bonusData[0];
            int level = main_.getCs5Poker.bonusData[1];
            int rewardbet = main_.getCs5Poker.bonusData[2];
            int playbet = main_.getCs5Poker.bonusData[3];
            int rewardparam = main_.getCs5Poker.bonusData[4];
            int rewardparam2 = main_.getCs5Poker.bonusData[5];

            main_.getCsAudioM.closeBGMusicVol();
            // Parameter order differs from bonusData: reward bet first, then the reward flag, then
            // the two reward parameters.
            int[] param = { rewardbet, hasReward, rewardparam, rewardparam2 };
            main_.getPM.setBonusGameInfo(level, playbet, param);
        }
    }


    /// <summary>
    /// Leaves the seat first, then destroys every panel this class created, unloads the audio
    /// patch, stops the win and jackpot sounds, kills all HOTween tweens (including pending
    /// sequences from delayIsCanNextForReward), cancels the cooldown tick and clears the instance.
    /// </summary>
    void OnDestroy()
    {
        //if player leave and not be here.
        cs_main.getInstance.getCs5Poker.selfStandUp();
        _5PokerMeau.destroy();
        _5PokerOtherMeau.destroy();

        _cs_ngui_top_bar.destroy();
        _cs_ngui_player_info.destroy();
        _cs_ngui_InAppPurchase.destroy();
        _cs_ngui_gamble.destroy();
        _cs_ngui_paytable.destroy();
        _cs_ngui_news.destroy();
        _cs_ngui_hint.destroy();
        _cs_ngui_club.destroy();
        if (_cs_ngui_activity_money_rebound != null)
            _cs_ngui_activity_money_rebound.destroy();

        _cs_ngui_chat.destroy();

        cs_main.getInstance.getCsMM.checkClearMessage();

        // Clear bet activation resource
        cs_main.getInstance.getCsAudioM.unloadPatchData();

        // BGM & Sound close 
        _audio.breakMusic((int)audio_effect_ctrl.IN_GAME_BACKGROUND);

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");
        
        HOTween.Pause();
        HOTween.Kill();

        CancelInvoke();
        _instance = null;

        if (GameConfig.DEBUG)
            Debug.Log("in game was destroyed");
    }
    /// <summary>
    /// id:5
    /// create date:2019/02/28
    /// description:運算Misc 測試更換, 監聽ESC關閉遊戲,監聽Menu鍵選單開關
    /// </summary>
    void Update()
    {
        #region state check
        // Gamble-panel handshake: states 2, 3, 4, 5 and 7 play the gamble animation once and set
        // the state back to 1, so the animation runs a single time per state set; state 3 also
        // disables the select button first. State 1 and unlisted values do nothing.
        switch (_cs_ngui_gamble.state)
        {
            case 1://Do nothing
                break;

            case 2://Copper_Point to Copper_gamble
                _cs_ngui_gamble.playGambleAnim();
                _cs_ngui_gamble.state = 1;
                break;

            case 3://Copper_Point to Copper_gamble : get bonus
                _cs_ngui_gamble.setSelectButton(false);
                _cs_ngui_gamble.playGambleAnim();
                _cs_ngui_gamble.state = 1;
                break;

            case 4://Copper_Point to Copper_gamble
            case 5://Copper_Point to Copper_gamble
                _cs_ngui_gamble.playGambleAnim();
                _cs_ngui_gamble.state = 1;
                break;

            case 7://Copper_Point to Copper_gamble
                _cs_ngui_gamble.playGambleAnim();
                _cs_ngui_gamble.state = 1;
                break;
        }


        // Escape sends an exit request only when no message box is active and the network is
        // connected; otherwise the key is ignored.
        if (Input.GetKeyDown(KeyCode.Escape) && !cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
            cs_net_sender.getInstance.sendClientAction((int)DefGameType.FIVE_POKER, (int)DefCsAction.CS5POKER_25_ACTION_REQ_EXIT_GAME, 0);
        if (Input.GetKeyDown(KeyCode.Menu))
            _cs_ngui_top_bar.setMenuActive();

        //AI計時
        if (coolDown == 0)
        {
            // Reached once every 30 cooldown ticks. Outside auto-spin, the start button starts
            // blinking and, in HOLDORDEAL, the unheld cards play their draw animation with
            // _IsProcessAni cleared until delayProcessAni restores it; the timer is reset to 30 in
            // every case.
            if (!cs_main.getInstance.getCs5Poker.isAutoSpin)
            {
                _5PokerMeau.setStartBtnAniEnable(true);
                if (m_GameState == gameState.HOLDORDEAL)
                {
                    _IsProcessAni = false;

                    setProcessCardAni();
                }
            }
            resetTimer(30f);
        }
        if (_cs_ngui_club != null)
        {
            _cs_ngui_club.Update();
        }
        if (_cs_ngui_player_info != null)
        {
            _cs_ngui_player_info.Update();
        }

		if (_cs_ngui_chat != null)
		{
			_cs_ngui_chat.Update();
		}

        #endregion


    }

    void FixedUpdate()
    {

        #region game timer ctrl
        // Auto-spin waits a number of fixed steps, not seconds; during a bonus game the counter is
        // not advanced.
        if (cs_main.getInstance.getCs5Poker.isAutoSpin && !cs_main.getInstance.getCs5Poker.isInBonus)
        {
            cs_main.getInstance.getCs5Poker.AutoSpinTimer++;
            if (cs_main.getInstance.getCs5Poker.AutoSpinTimer >= cs_main.getInstance.getCs5Poker.AutoSpinDelayFrame)
            {
                cs_main.getInstance.getCs5Poker.isAutoSpin = false;
                _5PokerMeau.setAutoBtnColl(false);
                _IsPrecess = true;//special scene
                // isAutoSpin is cleared and _IsPrecess forced true before the press, so each
                // countdown leads to one press attempt, which still returns early if animations or
                // a jackpot are running.
                cmdPressGameState();
            }
        }
        #endregion

        #region ngui frame ctrl
        _cs_ngui_player_info.FixedUpdate();
        _cs_ngui_hint.FixedUpdate();

        // for news
        switch (_cs_ngui_news.State)
        {
            case (int)cs_ngui_news.StateList.WAIT_FOR_MSG:
                // do nothing !!!
                break;
            // Counts fixed frames while the small news frame is shown and calls FrameOut on the
            // frame the counter reaches twice NEWS_SHOW_FRAME; the outer check stops further
            // counting after that.
            case (int)cs_ngui_news.StateList.FRAME_SMALL:
                if (_cs_ngui_news.ShowFrame < 2 * DefShowFrameSetting.NEWS_SHOW_FRAME)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 2 * DefShowFrameSetting.NEWS_SHOW_FRAME)
                    {
                        _cs_ngui_news.FrameOut();
                    }
                }
                break;
            // Same pattern with NEWS_TIME_OUT as the limit, then the next news item is shown.
            case (int)cs_ngui_news.StateList.FRAME_READY_TO_SHOW:
                if (_cs_ngui_news.ShowFrame < DefShowFrameSetting.NEWS_TIME_OUT)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= DefShowFrameSetting.NEWS_TIME_OUT)
                    {
                        _cs_ngui_news.ShowNextNews();
                    }
                }
                break;
            default: break;
        }

        #endregion

        #region active check
        // for activity
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }

        // for chat
		if (_cs_ngui_chat != null)
		{
			_cs_ngui_chat.FixedUpdate();

			// The chat manager's shine flag is consumed once: the button shines and the flag is
			// reset so it does not repeat every frame.
			if (cs_main.getInstance.getChatMgr.IsIconShine)
			{
				_cs_ngui_chat.callChatBtnShine();
				cs_main.getInstance.getChatMgr.IsIconShine = false;
			}
		}

        #endregion
    }


    public override void onSvrConnectSuccess()
    {
        //check if the player is have reconnect data or not      

        if (GameConfig.DEBUG)
            Debug.Log("從遊戲聽切換server : LOGIN OK");

        // Logs in again on the new connection; only when the next scene is the lobby does it
        // switch to the loading scene.
        cs_net_sender.getInstance.sendLogin();

        if (cs_main.getInstance.getPM.next_scene.Equals(cs_main.DEF_LOBBY)) //not in tournament
        {
            cs_main.getInstance.getPM.runScene(DefSlotScene.LOAD_SCENE);
        }
    }

    /// <summary>
    /// 計算是否要反轉連線
    /// </summary>
    /// <param name="is_client_drive"></param>
    public override void onSvrConnectClose(bool is_client_drive)
    {
         // check bet and auto play
         // ready for login data and check line
        cs_reconnect_data reconnect_data = cs_main.getInstance.getReConnectData;
        // When reconnect is enabled, records the game type, bet id and seat; whenever reconnect
        // data exists, the auto-spin state, bet level and AI mode are saved so
        // tryBackToReConnectData can restore them.
        if (reconnect_data != null)
        {
          if (reconnect_data.isEnableReConnect)
          {
              reconnect_data.EnableReConnect((int)DefGameType.FIVE_POKER, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
          }
        reconnect_data.saveReConnectAutoSpin(cs_main.getInstance.getCs5Poker.AutoSpinSwitch, cs_main.getInstance.getCs5Poker.autoSpinCount);
        reconnect_data.saveFivePokerData(cs_main.getInstance.getCs5Poker.BetData.BetLevel,this._5PokerMeau.SelectMode);
       }
    }

    /// <summary>
    /// Speciale animation for bonus game
    /// 獎勵動畫:獎勵值,目前動畫,獎勵規格
    /// </summary>
    public void OnGetMoney(double fGetMoney, int cBigWinType, int cBigWinPrefab)
    {
        // Negative amounts are ignored; zero still goes through the display path.
        if (fGetMoney < 0)
        {
            return;
        }

        // Win effects for the local player run on seat 0's manager.
        cs_5Poker_manager _tmp_manager = _cs_5Poker_manager[0];
        //if big win or mega win
        if (cBigWinPrefab < 7)
        {
            // A prefab id below 7 is a big win: input is reopened, the effect plays, and the coin
            // count-up starts after 3 s, running 27 s for a jackpot or 7 s otherwise, with
            // auto-spin stopped in the non-jackpot case.
            _IsPrecess = true;
            _tmp_manager.OnGetBigWin(fGetMoney, cBigWinType, cBigWinPrefab);

            if (cs_main.getInstance.getCs5Poker.isJp)
            {
                StartCoroutine(IEShowWinCoin(3f, fGetMoney, 27f));
            }
            else
            {
                cs_main.getInstance.getCs5Poker.isAutoSpin = false;
                StartCoroutine(IEShowWinCoin(3f, fGetMoney, 7f));
            }
        }
        else
        {
            // Prefab 7 or above shows a smaller award; unless it is 13, the reward sound follows
            // at 0.7 s and the gamble notification at 3 s. The coin count-up starts after 2 s and
            // runs for 1 s.
            _5PokerMeau.showOtherAward(cBigWinPrefab);
            if (cBigWinPrefab != 13)
            {
                StartCoroutine(IEShowRewardSound(0.7f));
                StartCoroutine(IEShowGameble(3f));
            }
            StartCoroutine(IEShowWinCoin(2f, fGetMoney, 1f));
        }
    }

    /// <summary>
    /// 其他玩家得獎
    /// </summary>
    /// <param name="fGetMoney"></param>
    /// <param name="cBigWinType"></param>
    /// <param name="uiForSeat"></param>
    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int uiForSeat, int prefabReward)
    {
        // Negative UI slots mean the seat is not displayed, so nothing is shown.
        if (uiForSeat < 0)
        {
            return;
        }

        // Only big-win types 2 and up play the seat's win effect, while any positive amount still
        // posts the money notification.
        if (cBigWinType >= 2)
        {
            _cs_5Poker_manager[uiForSeat].uiID = uiForSeat;
            _cs_5Poker_manager[uiForSeat].OnGetBigWin(fGetMoney, cBigWinType, prefabReward);
        }

        if (fGetMoney > 0)
        {
            ArrayList _psfData = new ArrayList();
            _psfData.Add(uiForSeat);
            _psfData.Add(fGetMoney);
            GameStateSubject.Instance.SubjectNotify((int)DefGameStateSubjectID.SUB_OTHERS_GET_MONEY, _psfData);
        }
    }

    public void setUIWinCoin(double _fGetMoney)
    {
        _5PokerMeau.setWinCoin(_fGetMoney);
    }

    /// <summary>
    /// Load in game relative files.
    /// </summary>
    void loadPatchData()
    {
        // Does nothing when no asset manager exists; then the bonus game object, _audio and the
        // paytable stay null.
        cs_g_assetbundle_manager asset_manager = cs_main.getInstance.getCsAM;
        if (asset_manager != null)
        {
            // Bonus models
            _bonusGame = GameObject.Instantiate(asset_manager.data_buffer.getBonusGame) as GameObject;
            // Parented under the UI anchor, reset to the anchor's origin at unit scale and left
            // inactive until ShowBonusGame.
            _bonusGame.transform.parent = _nguiBonusTarget.transform;
            _bonusGame.transform.localPosition = Vector3.zero;
            _bonusGame.transform.localScale = Vector3.one;
            _bonusGame.SetActive(false);

            // Load 5Poker music patch
            cs_main.getInstance.getCsAudioM.loadPatchData(asset_manager.data_buffer.getMusicPatch);

            // Assigned here rather than in Awake directly, so _audio is only set when the asset
            // manager exists.
            _audio = cs_main.getInstance.getCsAudioM;

            _cs_ngui_paytable = new cs_ngui_5Poker_description();
            _cs_ngui_paytable.create(DefNguiNameID.FIVEPOKER_DESCRIPTION, true);


            // The buffer is cleared only after the bonus prefab and music patch have been taken
            // from it.
            asset_manager.clearBuffer();
        }
    }

    /// <summary>
    /// Each call flips _full. Full mode keeps game_0 at scale 1, enlarges main_object to 1.2, moves
    /// the table down 65 units and parks the other players 1000 units below view; windowed mode
    /// shrinks game_0 to 0.83 and shifts the table 162 units left.
    /// </summary>
    public override void changeSize()
    {

        _full = !_full;

        GameObject game_0 = _main.transform.Find("slot_game_0").gameObject;
        GameObject main_object = _main.transform.Find("main_object").gameObject;
        if (_full)
        {
            game_0.transform.localScale = new Vector3(1f, 1f, 1f);
            main_object.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            _main.transform.localPosition = new Vector3(0, -65f, 0);
            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
            // The other-players menu changes mode only when not in tournament play or when the
            // tournament lobby is disabled.
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _5PokerOtherMeau.changeMode(_full);
            }
            _5PokerMeau.changeMode(_full);

            _cs_ngui_news.InGmaeTo("fullVPK");

            _cs_ngui_top_bar.setClockPosition(new Vector3(490f, 280f, 0));
        }
        else
        {
            game_0.transform.localScale = new Vector3(0.83f, 0.83f, 0.83f);
            main_object.transform.localScale = new Vector3(1f, 1f, 1f);
            _main.transform.localPosition = new Vector3(-162f, 0, 0);
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
                _5PokerOtherMeau.changeMode(_full);
            }
            _5PokerMeau.changeMode(_full);

            _cs_ngui_news.InGmaeTo("VPK");

            _cs_ngui_top_bar.setClockPosition(new Vector3(285f, 285f, 0));
        }
        _cs_ngui_top_bar.changeFullBtnUIDisplaysInfo(_full);
    }

    /// <summary>
    /// Special game is running.
    /// </summary>
    public void ShowBonusGame()
    {
        // Hides the table and every table panel, parks the other players 1000 units down, and
        // activates the bonus game object; ShowGame reverses this.
        if (GameConfig.DEBUG)
            Debug.Log("ShowBonusGame");

        _main.SetActive(false);
        _cs_ngui_paytable.visible = false;
        _cs_ngui_player_info.leavePlayerInfo();
        _5PokerMeau.visible = false;
        _cs_ngui_hint.visible = false;
        _cs_ngui_news.InGmaeTo("bonusGame");
        _other_game.transform.localPosition = new Vector3(0, -1000, 0);
        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            _5PokerOtherMeau.changeMode(true);
        }

        
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
        }

        _5PokerOtherMeau.visible = false;
        _cs_ngui_top_bar.visible = false;
        _bonusGame.gameObject.SetActive(true);
    }
    public void showPaytable()
    {
        _cs_ngui_paytable.visible = true;
    }
    public void ShowGame()
    {
        _bonusGame.gameObject.SetActive(false);

        _main.SetActive(true);
        _cs_ngui_paytable.visible = false;
        _cs_ngui_player_info.visible = false;
        _cs_ngui_hint.visible = true;
        _5PokerMeau.visible = true;
        // In full mode the other-players view is left hidden and news stays on its current layout,
        // matching the full-screen table.
        if (!_full)
        {
            _cs_ngui_news.InGmaeTo("VPK");
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
                _5PokerOtherMeau.changeMode(false);
            }

            
            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
            }

            _5PokerOtherMeau.visible = true;
        }
        _cs_ngui_top_bar.visible = true;
        // Background music restore

        _audio.closeBGMusicVol(false);
        _audio.playBGMusic((int)audio_effect_ctrl.IN_GAME_BACKGROUND);
    }
    /// <summary>
    /// Show Poker card.
    /// </summary>
    public void updateAllUserCardData()
    {

        // Only UI slots above 0 are filled, so the local player's slot 0 is left alone; a visible
        // type of 0 marks an empty slot.
        if (GameConfig.DEBUG)
            Debug.Log("updateAllUserCardData");

        for (int i = 0; i < 5; i++)
        {
            int _uiID = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(i);
            // Each card is given its stored value, placed at its target position and shown, with
            // no dealing animation.
            if (_uiID > 0)
            {//if seatID is available

                int _status = cs_main.getInstance.getCs5Poker.get5pokerCardVisibleType[_uiID];
                if (_status != 0)//if _uiID not have user,_status is zero
                {
                    for (int j = 0; j < 5; j++)
                    {
                        int _cardData = cs_main.getInstance.getCs5Poker.get5PokerCardData[_uiID][j];
                        Vector3 _posTarget = fivePokerManager[_uiID].getCardTarget(j);
                        fivePokerManager[_uiID].addCardData(j, _cardData);
                        fivePokerManager[_uiID].addCardPos(j, _posTarget);
                        fivePokerManager[_uiID].visibleCard(j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only UI slots above 0 with card-visible type 5 are laid out; each of the five cards is
    /// placed at its target and shown.
    /// </summary>
    public void updateUserCardDataForBonus(int _uiID)
    {
        if (GameConfig.DEBUG)
            Debug.Log("updateUserCardDataForBonus");

        int uiID = _uiID ;
        if (uiID > 0)
        {//if seatID is available
            int[] _cardData = new int[5];
            int _status = cs_main.getInstance.getCs5Poker.get5pokerCardVisibleType[uiID];
            if (_status == 5)
            {
                for (int i = 0; i < 5; i++)
                {
                    int cd = _cardData[i];
                    Vector3 _posTarget = fivePokerManager[uiID].getCardTarget(i);
                    fivePokerManager[uiID].addCardData(i, cd);
                    fivePokerManager[uiID].addCardPos(i, _posTarget);
                    fivePokerManager[uiID].visibleCard(i);
                }
            }
        }
    }

    /// <summary>
    /// Read Coolling down
    /// </summary>
    void timerCoolDown()
    {
        // Runs once per second from InvokeRepeating; resetTimer sets the value it counts down
        // from.
        coolDown--;
    }
    /// <summary>
    /// set timer time
    /// </summary>
    /// <param name="_time"></param>
    public void resetTimer(float _time)
    {
        // Sets the idle countdown; Update resets it to 30 after each expiry, and BETORSTART does
        // the same.
        coolDown = _time;
    }
    /// <summary>
    /// 下注等級UP 
    /// </summary>
    public void upBetNumber()
    {
        // Seats outside 0 to MAX_SEAT_NUM - 1 mean the player is not seated, so the bet is left
        // unchanged.
        int _seatID = _playerSelfData.SeatID;
        if (_seatID < 0 || _seatID >= (int)cs_ngui_otherPlayerMeau_base.MAX_SEAT_NUM)
        {
            return;
        }

        // The config picks the next level from the player's money, main level and VIP level; the
        // menu then shows the resulting BetNow.
        config.BetLevelUp(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level);
        if (GameConfig.DEBUG)
            Debug.Log("BetLevel : " + config.BetLevel + " BetNow : " + config.BetNow);
        //更新畫面BetNumber
        _5PokerMeau.setBetNum(config.BetNow);
    }

    /// <summary>
    /// 下注等級GO TO
    /// </summary>
    /// <param name="targetBet"></param>
    public void goBetNumber(int targetBet)
    {
        // Same seat rule as upBetNumber, then the config jumps to targetBet, which reconnect uses
        // with the saved bet index.
        int _seatID = _playerSelfData.SeatID;
        // for general
        if (IsTest && _seatID < 0)
        {
            _seatID = 0;
        }

        if (_seatID < 0 || _seatID >= (int)cs_ngui_otherPlayerMeau_base.MAX_SEAT_NUM)
        {
            return;
        }
        config.BetLevelTarget(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level, targetBet);
        _5PokerMeau.setBetNum(config.BetNow);
    }


    /// <summary>
    /// 計算下注額,在購買超值券時可使用
    /// </summary>
    public void ChangeBestBet()
    {
        // Defaults to 1 when no player info exists. Otherwise the base is money / 300 capped at
        // BetLimit: 600000 money gives 2000, and with a BetLimit of 1500 it becomes 1500.
        double customBet = 1;
        cs_player_full_show_info _playerinfo = _playerSelfData.full_show_info;
        if (config == null)
        {
            Debug.LogError("cs_mario_bet_data is null");
            return;
        }
        if (_playerinfo != null)
        {
            customBet = _playerinfo.money / 300;

            if (customBet > config.BetLimit)
            {
                customBet = config.BetLimit;
            }
        }

        // The config turns the base into a bet; the menu then shows BetNow.
        config.ChangeBetBaseTo(customBet);

        _5PokerMeau.setBetNum(config.BetNow);
    }

    /// <summary>
    /// Single entry point for the main button, the auto-spin timer and the delayed auto-presses;
    /// what is sent depends on m_GameState at the moment of the call.
    /// </summary>
    public void cmdPressGameState()
    {
        // Both gates must be open; any press that arrives during a transition or draw animation is
        // dropped, not queued.
        if (_IsPrecess == false || _IsProcessAni == false)
        {
            if (GameConfig.DEBUG)
                Debug.Log("state: " + m_GameState);
            if (GameConfig.DEBUG)
                Debug.Log("_IsPrecess: " + _IsPrecess);
            if (GameConfig.DEBUG)
                Debug.Log("IsProcessAni: " + IsProcessAni);
            return;
        }
        // During a jackpot presses are ignored, so the round stays on the jackpot display.
        if (cs_main.getInstance.getCs5Poker.isJp)//show jp
        {
            if (GameConfig.DEBUG)
                Debug.Log("isJp: true");
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            // All five local cards must be closed or settled and have finished their light effect;
            // one busy card blocks the press.
            if (fivePokerManager[0].checkCanChangeNow(i) == false)//check card is close or not
            {
                if (GameConfig.DEBUG)
                    Debug.Log("card state is opening!!: " + i);
                return;
            }

            if (isCardLightAni[i] == false)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("card state is aniing!!: " + i);
                return;
            }
        }

        _audio.playEffectSound("bonus_" + ((int)copperSlot_effect_ctrl.InGameBtnPush), false);

        switch (m_GameState)
        {
            case gameState.BETORSTART:

                // Starts a round with the current bet, a fixed second value of 1 and the menu's
                // auto selection.
                int sendBetNum = config.BetNow;
                int sendBet = 1;
                int sendAuto = _5PokerMeau.SelectAuto;
                    

                cs_net_sender_5Poker.getInstance.sendReqBegin(sendBetNum, sendBet, sendAuto);
                break;

            case gameState.PEEPORDEAL:
                //open peep will destory all btn
                _5PokerMeau.destoryAllPeep();
                _5PokerMeau.destoryAllChange();

                // Peep and change buttons are removed first, then the server receives the cards
                // revealed so far; unknown positions are still 0.
                cs_net_sender_5Poker.getInstance.sendReqDeal(_cardSendData);
                break;

            case gameState.CHANGEORDEAL:
                break;

            case gameState.HOLDORDEAL:

                // Positions that are not held are zeroed, so the deal request carries held card
                // values and 0 for each card to be replaced: holding cards 1 and 3 sends [0, v1,
                // 0, v3, 0].
                for (int i = 0; i < _cardSendData.Length; i++)
                {
                    bool isHold = fivePokerManager[0].getHoldState(i);
                    if (!isHold)
                    {
                        _cardSendData[i] = 0;
                    }
                }
                cs_net_sender_5Poker.getInstance.sendReqDeal(_cardSendData);
                break;

            case gameState.GAMBLEORWIN:
                _audio.openBGMusicVol();
                // Restores background music volume and reports the end of the display with
                // gameEndType.
                cs_net_sender_5Poker.getInstance.sendDisplayEnd(gameEndType);
                break;

            default:
                Debug.LogError("error game state !!");
                break;
        }
    }
    /// <summary>
    /// Card taps do something only in PEEPORDEAL and HOLDORDEAL; other states ignore them.
    /// </summary>
    public void cmdPressCardState(int cardNo)
    {
        switch (m_GameState)
        {
            case gameState.BETORSTART:
                break;
            case gameState.PEEPORDEAL:
                if (!isTouch[cardNo])
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("card is not Touch!!: " + cardNo);
                    return;
                }
                if (!isCardLightAni[cardNo])
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("card is Aniing!!: " + cardNo);
                    return;
                }
                // A 0 value means the card is face down, so a tap asks to peek; a known card asks
                // to change instead. Both lock the card until IEIsTouch releases it.
                if (_cardData[cardNo] == 0)
                {
                    if (TotalTurn == 0)
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("peek is zero!!: " + cardNo);
                        return;
                    }
                    // Peeks are refused when TotalTurn is 0; the peek count itself is checked
                    // later in setCardAni.
                    cs_net_sender_5Poker.getInstance.sendReqPeek(cardNo);
                    isTouch[cardNo] = false;
                    isCardLightAni[cardNo] = false;
                }
                else
                {
                    // Only the first change per card is sent; isChange is set by setChangeCardAni.
                    if (isChange[cardNo] == 0)
                    {
                        cs_net_sender_5Poker.getInstance.sendReqChange(cardNo);
                        isTouch[cardNo] = false;
                        isCardLightAni[cardNo] = false;
                    }
                    else
                    {
                        if (GameConfig.DEBUG)
                            Debug.Log("card was change!!!");
                    }
                }
                break;
            case gameState.CHANGEORDEAL:
                break;

            case gameState.HOLDORDEAL:

                // Blocked until delayHoldCard has finished applying the automatic holds.
                if (!_isTouchHoldCard)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("card is HOLD Aniing!!!");
                    return;
                }

                // Only open cards toggle; a tap flips hold on or off and plays the matching
                // effect.
                bool isOpen = fivePokerManager[0].checkIsOpen(cardNo);
                bool isHold = fivePokerManager[0].getHoldState(cardNo);
                if (isOpen && !isHold)
                {
                    fivePokerManager[0].setHoldState(cardNo, true);
                    setHoldCardAni(cardNo);
                }

                if (isOpen && isHold)
                {
                    fivePokerManager[0].setHoldState(cardNo, false);
                    setRemoveHoldCardAni(cardNo);
                }

                break;
            case gameState.GAMBLEORWIN:
                break;

            default:
                Debug.LogError("error game state !!");
                break;
        }
    }


    /// <summary>
    /// Reacts to the local player's new state for the given seat: resets on BETORSTART, deals on
    /// PEEPORDEAL, replaces cards on HOLDORDEAL and schedules the win or gamble flow on
    /// GAMBLEORWIN.
    /// </summary>
    public void onStateChange(int seatID)
    {

        switch (m_GameState)
        {
            case gameState.BETORSTART:
                #region 初始化全部的資料值以及把折幾的卡蓋上
                // Clears sent card values and holds, restarts the 30 s timer and resets every
                // per-round flag and per-card array so the next round starts clean.
                resetCardData();
                resetTimer(30f);
                IsCanTurn = 0;
                _isHoldStep = true;

                _isTouchHoldCard = false;
                isReward = false;
                _islittleRewardNeedStop = false;

                _isCanNextForReward = false;

                _5PokerMeau.setStartBtnVis(true);
                _5PokerMeau.setAutoBtnColl(true);
                _5PokerMeau.resetSelfCoin(0);

                for (int i = 0; i < isChange.Length; i++)
                {
                    isChange[i] = 0;
                    _5PokerMeau.destoryTitleEx(i);
                    _cardData[i] = 0;
                    _cardSendData[i] = 0;
                    _cardTouchNum[i] = 0;
                    isTouch[i] = true;
                    isCardLightAni[i] = true;
                }

                _IsProcessAni = true; //特效要動畫
                _IsEffectAni = true; //開牌換牌特效時停止動畫

                //停止動畫效果
                cs_main.getInstance.getCs5Poker.resetCard(seatID);
                _5PokerMeau.destoryAllPeep();
                _5PokerMeau.destoryAllChange();
                // Input stays closed after the reset; resetProcess reopens it.
                _IsPrecess = false;

                //出牌按鈕閃爍效果
                _5PokerMeau.playBetTitle();
                _5PokerMeau.setStateVisible(m_GameState);

                // Jackpot flags are cleared here so a new round is not treated as a jackpot.
                cs_main.getInstance.getCs5Poker.isJp = false;
                cs_main.getInstance.getCs5Poker.isJpBegin = false;
                #endregion
                break;
            case gameState.PEEPORDEAL:
                #region 10x2 發牌後第一步
                _5PokerMeau.resetBetTitle();
                _5PokerMeau.setBtnAutoEnable(false);
                _IsPrecess = false;

                // The deal animation runs before the menu layout is chosen; for seat 0 it reopens
                // input after 0.7 s.
                sendCardAnimation(seatID);
                _audio.playEffectSound("bonus_" + ((int)copperSlot_effect_ctrl.CP1OP), false);

                // Menu layout by priority: a jackpot shows the result layout, auto-spin jumps to
                // the hold layout, otherwise the peep layout; with no peeks left the deal is
                // pressed at once.
                if (cs_main.getInstance.getCs5Poker.isJp)//show jp show 5 card close
                {
                    cs_main.getInstance.getCs5Poker.isJpBegin = true;
                    _5PokerMeau.destoryAllPeep();
                    _5PokerMeau.setStateVisible(gameState.GAMBLEORWIN);
                }
                else if (cs_main.getInstance.getCs5Poker.AutoSpinSwitch)
                {
                    _5PokerMeau.setStateVisible(gameState.HOLDORDEAL);
                }
                else
                {
                    _5PokerMeau.setStateVisible(m_GameState);
                    if (TotalTurn == 0)
                    {
                        _5PokerMeau.setAutoBtnColl(false);
                        _IsPrecess = true;
                        cmdPressGameState();
                    }
                }
                #endregion

                break;
            case gameState.CHANGEORDEAL:
                _5PokerMeau.setStateVisible(m_GameState);
                break;

            case gameState.HOLDORDEAL:

                // Animates every card whose id changed, then on the first HOLDORDEAL of the round,
                // outside a jackpot, applies automatic holds after 0.5 s.
                changeCardAnimation(seatID);
                if (cs_main.getInstance.getCs5Poker.isJp == false)//show jp
                {
                    _5PokerMeau.setStateVisible(m_GameState);
                }
                if (_isHoldStep)
                {
                    _isHoldStep = false;
                    if (cs_main.getInstance.getCs5Poker.isJp == false)
                    {
                        StartCoroutine(delayHoldCard(0.5f));
                    }
                }
                break;
            case gameState.GAMBLEORWIN:
                //show win or keep play
                if (GameConfig.DEBUG)
                    Debug.Log("gameble or win!!!");
                // A jackpot lights the marked cards after 2.5 s; otherwise the result layout is
                // shown now.
                if (cs_main.getInstance.getCs5Poker.isJp)//show jp
                {
                    StartCoroutine(delayHoldLight(2.5f));
                }
                else
                {
                    _5PokerMeau.setStateVisible(m_GameState);
                }

                _5PokerMeau.closeControlBtn();

                // No reward hides the start button; a reward lights the marked cards after 1 s.
                // Without auto-spin, delayToDoThing runs after 3 s with a reward or 1.5 s without,
                // offering gamble or advancing.
                if (isReward == false)
                {
                    _5PokerMeau.setStartBtnVis(false);
                }
                else if (isReward == true)
                {
                    StartCoroutine(delayHoldLight(1f));
                }
                
                //True to Click gamble or any keyboard press.
                if (cs_main.getInstance.getCs5Poker.AutoSpinSwitch == false && isReward == true)
                {
                    StartCoroutine(delayToDoThing(3.0f));
                }
                else if (cs_main.getInstance.getCs5Poker.AutoSpinSwitch == false && isReward == false)
                {
                    StartCoroutine(delayToDoThing(1.5f));
                }
                break;

            default:
                Debug.LogError("error game state !!");
                break;
        }
    }

    /// <summary>
    /// Start Button Visible
    /// </summary>
    /// <param name="_bShow"></param>
    public void setBtnAutoEnable(bool _bShow)
    {
        _5PokerMeau.setBtnAutoEnable(_bShow);
    }
    private IEnumerator IEGambleDelay(float time)
    {
        yield return new WaitForSeconds(time);

        _5PokerMeau.showGambleBtn();
    }



    /// <summary>
    /// Other seats react only to BETORSTART (reset) and PEEPORDEAL (deal); the state tested is this
    /// client's m_GameState.
    /// </summary>
    public void onOtherStateChange(int seatID)
    {
        switch (m_GameState)
        {
            case gameState.BETORSTART:
                cs_main.getInstance.getCs5Poker.resetCard(seatID);
                break;
            case gameState.PEEPORDEAL:
                sendCardAnimation(seatID);
                break;
            case gameState.CHANGEORDEAL:
                break;

            case gameState.HOLDORDEAL:
                break;
            case gameState.GAMBLEORWIN:
                break;

            default:
                Debug.LogError("error game state !!");
                break;
        }
    }

    /// <summary>
    /// Set card animation change.
    /// </summary>
    /// <param name="_seatID"></param>
    public void sendCardAnimation(int _seatID)
    {
        //deal to pick card animation
        Vector3 handPos = new Vector3(-800, -52f, 0f);
        // Cards start at a hand position off to the left and slide to their targets after 0.2 s;
        // the local seat also gets peep buttons in PEEPORDEAL.
        if (_seatID == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                //發下一張牌
                fivePokerManager[_seatID].addCardPos(i, handPos);
                fivePokerManager[_seatID].visibleCard(i);

                if(m_GameState == gameState.PEEPORDEAL )//select first 
                {
                    _5PokerMeau.createPeepObj(i, fivePokerManager[_seatID].cardObjTarget(i));
                }
                Vector3 _posTarget = fivePokerManager[_seatID].getCardTarget(i);
                // Each card's move is scheduled with the same 0.2 s delay, so all five slide
                // together.
                StartCoroutine(delayMoveCard(0.2f, _seatID, i, _posTarget));
            }
            // Input reopens 0.7 s after the local deal, giving the slide time to finish before
            // peeks can be sent.
            if (_seatID == 0 && m_GameState == gameState.PEEPORDEAL)//其他也要可以選牌，造成所有都能選，修改條件為自己選取牌
            {
                StartCoroutine(delayIsPrecess(0.7f));
            }
        }
        else 
        {
            for(int i = 0; i < 5; i++)
            {
                fivePokerManager[_seatID].addCardPos(i, handPos);
                fivePokerManager[_seatID].visibleCard(i);

                Vector3 _posTarget = fivePokerManager[_seatID].getCardTarget(i);
                StartCoroutine(delayMoveCard(0.2f, _seatID, i, _posTarget));
            }
        }
    }

    /// <summary>
    /// Turn over card.
    /// </summary>
    public void setCardAni()
    {
        // Finds the card revealed by a peek reply: the last position whose low-6-bit id differs
        // between _cardData and _cardSendData. If only position 2 has changed, cardIdex is 2; if
        // none differ it stays -1 and nothing happens.
        int cardIdex = -1;
        for (int i = 0; i < cardData.Length; i++)
        {
            int tmp = getClearCard(cardData[i]);
            int tmp2 = getClearCard(_cardSendData[i]);
            if (tmp != tmp2)
            {
                cardIdex = i;
            }
        }

        if (cardIdex < 0)
        {
            if (GameConfig.DEBUG)
                Debug.Log("PeepCard cardIdex is error!!");
            return;
        }

        // The peek is dropped once no peeks remain.
        if (IsCanTurn <= 0)
        {
            if (GameConfig.DEBUG)
                Debug.Log("card peep num is over!!");
            return;
        }

        // The card must still be closed; an already opening card is not turned twice.
        if (fivePokerManager[0].checkCanTurnNow(cardIdex) == false)//check card is close or not
        {
            if (GameConfig.DEBUG)
                Debug.Log("card state is not close!!");
            return;
        }

        // Recording the value first stops later comparisons from finding this card again.
        _cardSendData[cardIdex] = cardData[cardIdex];

        IsCanTurn--;
        _5PokerMeau.destoryPeep(cardIdex);
        _5PokerMeau.createMagnifierAni(cardIdex);
        fivePokerManager[0].setCardOpeningState(cardIdex);
        // Staggered chain: the card turns at 0.1 s, the change button appears at 0.5 s and the
        // light at 0.7 s, and IEIsTouch unlocks the card 0.2 s after that.
        StartCoroutine(IEturnCard(0.1f, 0, cardIdex));
        StartCoroutine(IEChangeTitle(0.5f, cardIdex));
        StartCoroutine(IECardLight(0.7f, cardIdex));
        _5PokerMeau.changePeepCoin(IsCanTurn);

        _audio.playEffectSound("bonus_" + ((int)copperSlot_effect_ctrl.CP1OPOP), false);
    }
    /// <summary>
    /// Change card animation.
    /// </summary>
    public void setChangeCardAni()
    {
        // Finds the changed card the same way as setCardAni, by the last position whose low-6-bit
        // ids differ.
        int cardIdex = -1;
        for (int i = 0; i < cardData.Length; i++)
        {
            int tmp = getClearCard(cardData[i]);
            int tmp2 = getClearCard(_cardSendData[i]);
            if (tmp != tmp2)
            {
                cardIdex = i;
            }
        }

        if (cardIdex < 0)
        {
            if (GameConfig.DEBUG)
                Debug.Log("ChangeCard cardIdex is error!!");
            return;
        }

        if (fivePokerManager[0].checkCanChangeNow(cardIdex) == false)//check card is close or not
        {
            if (GameConfig.DEBUG)
                Debug.Log("card state is opening !!!");
            return;
        }
        //切換己換過牌，防止重複觸發動畫
        isChange[cardIdex] = 1;
        // Marks the card as changed and records its new value before turning it, so repeat taps
        // and comparisons ignore it.
        _cardSendData[cardIdex] = cardData[cardIdex];

        _5PokerMeau.destoryChange(cardIdex);
        // Turns immediately; the change effect follows 0.5 s later and IEIsTouch unlocks the card
        // 1 s after that.
        fivePokerManager[0].turnCard(cardIdex, _cardSendData[cardIdex]);
        StartCoroutine(IEchangeCard(0.5f, cardIdex));


        _audio.playEffectSound("bonus_" + ((int)copperSlot_effect_ctrl.CP1OPNEW), false);
    }
    /// <summary>
    /// change card / effect run
    /// </summary>
    /// <param name="time"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private IEnumerator IEchangeCard(float time, int index)
    {
        // Second half of the change chain started by setChangeCardAni.
        yield return new WaitForSeconds(time);

        _5PokerMeau.creatCardChange(index);
        StartCoroutine(IEIsTouch(1f, index));
    }
    /// <summary>
    /// Update number of view port
    /// </summary>
    /// <param name="_peek"></param>
    public void updatePeenCoin(int _peek)
    {
        // A count of 0 also removes every peep button, since no further peek can be sent.
        _5PokerMeau.changePeepCoin(_peek);
        if (_peek == 0)
        {
            _5PokerMeau.destoryAllPeep();
        }
    }
    /// <summary>
    /// card turn over / effect run
    /// </summary>
    /// <param name="time"></param>
    /// <param name="seatID"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private IEnumerator IEturnCard(float time, int seatID, int index)
    {
        yield return new WaitForSeconds(time);

        // Shows the value from _cardSendData, so callers must record the card there before the
        // turn fires.
        fivePokerManager[seatID].turnCard(index, _cardSendData[index]);
        _audio.playEffectSound("bonus_" + 1, false);
    }
    /// <summary>
    /// 換頭像文字, 開牌前
    /// </summary>
    /// <param name="time"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private IEnumerator IEChangeTitle(float time, int index)
    {
        // Adds the change button over the card just peeked, once it has begun turning.
        yield return new WaitForSeconds(time);
        Transform tran = fivePokerManager[0].cardObjTarget(index);
        _5PokerMeau.createChangeObj(index, tran);
    }
    /// <summary>
    /// turn over card after to light
    /// </summary>
    /// <param name="time"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private IEnumerator IECardLight(float time, int index)
    {
        // Lights the card in the local menu and then unlocks it through IEIsTouch.
        yield return new WaitForSeconds(time);
        _5PokerMeau.creatCardLight(index);
        StartCoroutine(IEIsTouch(0.2f, index));
    }
    /// <summary>
    /// this lighting is true
    /// </summary>
    /// <param name="time"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    private IEnumerator IEIsTouch(float time, int _index)
    {
        // End of every per-card animation chain: reopens input and both locks for that card.
        yield return new WaitForSeconds(time);
        _IsPrecess = true;
        isTouch[_index] = true;
        isCardLightAni[_index] = true;
    }
    /// <summary>
    /// large numbel animation
    /// </summary>
    /// <param name="time"></param>
    /// <param name="_coin"></param>
    /// <param name="_counterTime"></param>
    /// <returns></returns>
    private IEnumerator IEShowWinCoin(float time, double _coin, float _counterTime)
    {
        // Starts the menu's coin count-up after the delay, running for _counterTime seconds.
        yield return new WaitForSeconds(time);

        _5PokerMeau.setWinCoin(_coin, _counterTime);        
    }
    /// <summary>
    /// is condGamble and display
    /// </summary>
    /// <param name="_time"></param>
    private void delayIsCanNextForReward(float _time)
    {
        // An auto-killed HOTween sequence that sets _isCanNextForReward after _time seconds;
        // HOTween.Kill in OnDestroy also removes it if still pending.
        Sequence seq = null;
        seq = new Sequence(
            new SequenceParms()
                .AutoKill(true)
            );
        seq.AppendInterval(_time);
        seq.AppendCallback(isCanNextCallBack);

        seq.Play();
    }
    /// <summary>
    /// set condGamble true
    /// </summary>
    private void isCanNextCallBack()
    {
        _isCanNextForReward = true;
    }

    // set card animation
    /// <summary>
    /// 設定發牌動畫
    /// </summary>
    /// <param name="_index">發下幾張牌</param>
    public void setCardAni(int seatID, int _index)
    {
        // The same chain as a peek, but jackpots run slower: turn at 0.7 s and light at 1.5 s
        // instead of 0.1 s and 0.5 s.
        if (cs_main.getInstance.getCs5Poker.isJp == true)//show jp
        {
            fivePokerManager[seatID].setCardOpeningState(_index);
            StartCoroutine(IEturnCard(0.7f, seatID, _index));
            StartCoroutine(IECardLight(1.5f, _index));
        }
        else
        {
            fivePokerManager[seatID].setCardOpeningState(_index);
            StartCoroutine(IEturnCard(0.1f, seatID, _index));
            StartCoroutine(IECardLight(0.5f, _index));
        }

    }
    /// <summary>
    /// 設定其他玩家發牌動畫
    /// </summary>
    /// <param name="_index"></param>
    public void setOtherCardAni(int seatID, int _index, int _card)
    {
        // A 0 value is a face-down card, so it is not shown or turned.
        if (_card == 0)
        {
            return;
        }
        fivePokerManager[seatID].visibleCard(_index);
        fivePokerManager[seatID].turnCard(_index, _card);
    }

    /// <summary>
    /// Plays the draw animation for unheld cards and reopens both gates 3 s later.
    /// </summary>
    public void setProcessCardAni()
    {
        processCardAnimation();
        StartCoroutine(delayProcessAni(3f));
    }


    //close all card animation
    private void processCardAnimation()
    {
        // Each unheld card closes now and turns 0.2 s after the previous one: with cards 1 and 3
        // held, cards 0, 2 and 4 start at 0.1, 0.3 and 0.5 s.
        float timer = 0.1f;
        for (int index = 0; index < 5; index++)
        {
            bool isHold = fivePokerManager[0].getHoldState(index);
            if (!isHold)
            {
                fivePokerManager[0].closeCard(index);//card close
                StartCoroutine(delayProcessCard(timer, index));
                timer += 0.2f;
            }

        }
    }
    /// <summary>
    /// Turns the card 0.1 s after its slot and lights it 0.6 s after, ending in IEIsTouch.
    /// </summary>
    private IEnumerator delayProcessCard(float delay, int _cardNo)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(IEturnCard(0.1f, 0, _cardNo));
        StartCoroutine(IECardLight(0.6f, _cardNo));
    }
    /// <summary>
    /// Reopens both gates that idle handling closed.
    /// </summary>
    private IEnumerator delayProcessAni(float delay)
    {
        yield return new WaitForSeconds(delay);
        _IsPrecess = true;
        _IsProcessAni = true;
    }

    //change card animation
    public void changeCardAnimation(int seatID)
    {
        // Compares each position's ids: changed cards are animated, unchanged ones lose their hold
        // title. Every position is then synced and its need-hold flag is recomputed from the
        // marker bits.
        int count = 0;
        for (int index = 0; index < cardSendData.Length; index++)
        {
            int tmp = getClearCard(cardSendData[index]);
            int tmp2 = getClearCard(cardData[index]);
            if (tmp != tmp2)
            {
                setCardAni(seatID, index);
                count++;
            }
            else
            {
                _5PokerMeau.destoryTitleEx(index);
            }
            cardSendData[index] = cardData[index];

            //更新是否需要HOLD意思


            bool isNeedHold = checkIsNeedHold(cardSendData[index]);
            // The need-hold flag comes from the card value's bits above the low 6; delayHoldCard
            // reads it later.
            fivePokerManager[seatID].setNeedHoldState(index, isNeedHold);
        }

        // With no changed cards no IEIsTouch chain runs, so input is reopened here.
        if (count == 0)//if count is zero
        {
            _IsPrecess = true;
        }

    }
    /// <summary>
    /// True only when the value shifted right by 6 equals 1: 70 (64 + 6) gives true, 6 gives 0 and
    /// 134 gives 2, both false.
    /// </summary>
    public bool checkIsNeedHold(int cardPID)
    {
        bool isHold = false;
        int _key = cardPID >> 6;
        isHold = _key == 1 ? true : false;
        return isHold;
    }


    /// <summary>
    /// Adding a hold reopens input after 0.2 s and plays the hold sound.
    /// </summary>
    public void setHoldCardAni(int _cardNo)
    {
        _5PokerMeau.creatCardHold(_cardNo);
        StartCoroutine(delayIsPrecess(0.2f));
        StartCoroutine(delayIsEffectAni(0.2f));

        _audio.playEffectSound("bonus_" + ((int)copperSlot_effect_ctrl.CP1OPHOLD), false);
    }
    /// <summary>
    /// Removing a hold waits 1 s before reopening input, longer than adding one.
    /// </summary>
    public void setRemoveHoldCardAni(int _cardNo)
    {
        _5PokerMeau.destoryTitleEx(_cardNo);
        StartCoroutine(delayIsPrecess(1.0f));
        StartCoroutine(delayIsEffectAni(1.0f));
    }

    /// <summary>
    /// Restores IsEffectAni after the hold effect's delay.
    /// </summary>
    private IEnumerator delayIsEffectAni(float delay)
    {
        yield return new WaitForSeconds(delay);

        IsEffectAni = true; //開牌換牌特效時停止動畫
    }
    /// <summary>
    /// Reopens input after the delay; during a jackpot the peep buttons are removed again.
    /// </summary>
    private IEnumerator delayIsPrecess(float _timer)
    {
        yield return new WaitForSeconds(_timer);//for input
        _IsPrecess = true;
        if (cs_main.getInstance.getCs5Poker.isJp == true)//show jp
        {
            _5PokerMeau.destoryAllPeep();//能換牌調整位置用，因為法所以再次destory
        }
    }



    //1.5秒再show 賭博鈕
    private IEnumerator delayToDoThing(float _timer)
    {
        // After the delay, a reward outside a bonus game shows the gamble button and controls;
        // otherwise, outside auto-spin and bonus, the current state is pressed automatically.
        yield return new WaitForSeconds(_timer);//for input
        // Reads isReward and the bonus and auto-spin flags when the coroutine resumes, not when it
        // was started.
        if (isReward == true && cs_main.getInstance.getCs5Poker.isInBonus == false)//大獎賭博
        {
            _5PokerMeau.showGambleBtn();
            _5PokerMeau.openControlBtn();
        }
        else if (cs_main.getInstance.getCs5Poker.isAutoSpin == false && cs_main.getInstance.getCs5Poker.isInBonus == false)
        {
            _IsPrecess = true;
            cmdPressGameState();
        }
    }
    /// <summary>
    /// Lights each card whose _cardData marker equals 1, after the delay.
    /// </summary>
    private IEnumerator delayHoldLight(float _timer)
    {
        yield return new WaitForSeconds(_timer);
        for (int i = 0; i < cardData.Length; i++)
        {
            bool isHold = getIsHoldLight(i);
            if (GameConfig.DEBUG)
                Debug.Log("cardID: " + cardData[i] + ", isNeedHoldLight: " + isHold);
            if (isHold)
            {
                _5PokerMeau.creatCardLight2(i);
            }
        }
        // The flag timer starts after the lights, so with 2.5 s the cards light at 2.5 s and
        // _isCanNextForReward is set at 5 s.
        delayIsCanNextForReward(_timer);
    }
    /// <summary>
    /// Applies every need-hold flag set by changeCardAnimation, with its hold effect, before any
    /// manual toggling.
    /// </summary>
    private IEnumerator delayHoldCard(float _timer)
    {
        yield return new WaitForSeconds(_timer);

        for (int i = 0; i < cardData.Length; i++)
        {
            bool isNeedHold = fivePokerManager[0].getNeedHoldState(i);
            if (GameConfig.DEBUG)
                Debug.Log("cardID: " + cardSendData[i] + ", isNeedHold: " + isNeedHold);
            if (isNeedHold)
            {
                fivePokerManager[0].setHoldState(i, true);
                setHoldCardAni(i);
            }
        }
        // Only now can the player toggle holds by tapping cards.
        _isTouchHoldCard = true;
    }


    /// <summary>
    /// Close all card
    /// </summary>
    /// <param name="_seatID"></param>
    public void foldCardAnimation(int _seatID)
    {
        // Folding closes all five cards, slides them back to the hand position after 0.1 s and
        // re-enables them after 0.2 s; the local seat also reopens input in PEEPORDEAL and plays
        // the deal sound.
        Vector3 handPos = new Vector3(-800, -52f, 0f);
        for (int i = 0; i < 5; i++)
        {
            fivePokerManager[_seatID].closeCard(i);
            StartCoroutine(delayMoveCard(0.1f, _seatID, i, handPos));
        }
        StartCoroutine(delayEnableCard(0.2f, _seatID));
        if (_seatID == 0)
        {
            if (m_GameState == gameState.PEEPORDEAL)
            {
                StartCoroutine(delayIsPrecess(0.7f));
            }

            _audio.playEffectSound("bonus_" + ((int)copperSlot_effect_ctrl.CP1OP), false);
        }
    }
    //delay move card animation
    private IEnumerator delayMoveCard(float _timer, int _seatID, int _index, Vector3 _pos)
    {
        // Shared by dealing and folding to move one card after a delay.
        yield return new WaitForSeconds(_timer);
        fivePokerManager[_seatID].moveCard(_index, _pos);
    }
    //delay enable card animation
    private IEnumerator delayEnableCard(float _timer, int _seatID)
    {
        yield return new WaitForSeconds(_timer);
        fivePokerManager[_seatID].enableAllCard();
    }
    public void resetAllCardPos()
    {
        Vector3 handPos = new Vector3(-800, -52f, 0f);
        for (int i = 0; i < 5; i++)
        {
            fivePokerManager[i].closeCard(i);
            fivePokerManager[i].addCardPos(i, handPos);
        }
    }

    /// <summary>
    /// Clears only the sent values and the local player's holds; _cardData is cleared separately in
    /// onStateChange.
    /// </summary>
    private void resetCardData()
    {
        for (int i = 0; i < cardSendData.Length; i++)
        {
            cardSendData[i] = 0;//清空卡牌編號
            fivePokerManager[0].setHoldState(i, false);
        }
    }

    public void setGambleBtn(bool bShow)
    {
        _5PokerMeau.setGambleBtnVis(bShow);
    }

    public void setStartBtn(bool bShow)
    {
        _5PokerMeau.setStartBtnVis(bShow);
    }
    public void openControl()
    {
        _5PokerMeau.openControlBtn();
    }
    public void closeControl()
    {
        _5PokerMeau.closeControlBtn();
    }

    public void openPayTableBtn()
    {
        _5PokerMeau.setPayTableBtnVis(true);
    }

    IEnumerator IEShowRewardSound(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        _audio.playEffectSound("bonus_" + 6, false);
    }

    /// <summary>
    /// Without auto play wanted, the seat-0 notification posts at once; otherwise it is deferred
    /// through _islittleRewardNeedStop.
    /// </summary>
    IEnumerator IEShowGameble(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        if (!_5PokerMeau.getIsAutoIsWant )
        {
            ArrayList _stateData = new ArrayList();
            _stateData.Add(0);// seatID
            GameStateSubject.Instance.SubjectNotify(1009, _stateData);
        }
        else
        {
            _islittleRewardNeedStop = true;
        }
    }

    /// <summary>
    /// Posts the deferred notification only in GAMBLEORWIN, then clears the flag so it posts once.
    /// </summary>
    public void checkLittleRewardIsNeedStop()
    {
        if(m_GameState == gameState.GAMBLEORWIN && _islittleRewardNeedStop)
        {
            ArrayList _stateData = new ArrayList();
            _stateData.Add(0);// seatID
            GameStateSubject.Instance.SubjectNotify(1009, _stateData);

            _islittleRewardNeedStop = false;
        }
    }

    /// <summary>
    /// Reopens input and, if auto play is wanted at BETORSTART, starts the next round at once.
    /// </summary>
    public void resetProcess()
    {
        getInstance.IsPrecess = true;

        if (m_GameState == cs_5Poker_main.gameState.BETORSTART && _5PokerMeau.getIsAutoIsWant)
        {
            cmdPressGameState();
        }
    }

    //Display the title of the bonus role playing game after 1s
    public void showBonusGameTitle(double _fWinCoin)
    {
        // Hides the gamble button now and shows the bonus title 1 s later.
        setGambleBtn(false);
        StartCoroutine(delayBonusGame(1.0f, _fWinCoin));
        
    }

    //公開關燈，delay為了給時間讓玩家看牌面卡牌
    IEnumerator delayBonusGame(float _timer, double _WinCoin)
    {
        // Mutes the background music, plays the bonus sound, counts the win over 1 s, hides start
        // and shows award 10.
        yield return new WaitForSeconds(_timer);
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        cs_main.getInstance.getCsAudioM.playEffectSound("slot_bonus", false);
        _5PokerMeau.setWinCoin(_WinCoin, 1f);
        _5PokerMeau.setStartBtnVis(false);
        _5PokerMeau.showOtherAward(10);
    }
    /// <outside>
    /// 由handle call，開1s後送net BONUSOPEN
    /// </outside>
    private void callBackForThree()
    {
        // Shows award 30 only while in a bonus game.
        bool tmp = cs_main.getInstance.getCs5Poker.isInBonus;
        if (tmp == true)
        {
            _5PokerMeau.showOtherAward(30);
        }
    }
    /// <outside>
    /// 由動畫 call，開1s後送net BONUSOPEN
    /// </outside>
    private void callBackForBonusgame()
    {
        StartCoroutine(delayCallBackForBonusgame(1.0f));
    }

    /// <summary>
    /// Sends the display-end report before the bonus-open request, one second after the callback.
    /// </summary>
    private IEnumerator delayCallBackForBonusgame(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
        cs_net_sender_5Poker.getInstance.sendBonusOpen();
    }
    /// <outside>
    /// 由handle call，送net END動畫
    /// </outside>
    private void callBackForSmallReward()
    {
        // Reports the end of the display with the fixed type 3.
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }

    /// <summary>
    /// Keeps the low 6 bits as the card id: 0x46 (70) gives 6, and the marker bits are dropped.
    /// </summary>
    private int getClearCard(int _cardData)
    {
        int cardPID = 0;
        cardPID = _cardData & 0x3f;//0x3F HoldCard
        return cardPID;
    }
    /// <summary>
    /// The argument is a card position, not a card value: it reads _cardData at that index and is
    /// true when the bits above the low 6 equal 1.
    /// </summary>
    private bool getIsHoldLight(int _cardID)
    {
        bool isHoldLight = false;
        int _key = _cardData[_cardID] >> 6;
        isHoldLight = _key == 1 ? true : false;
        return isHoldLight;
    }

    /// <summary>
    /// 當使用者退場時的銷毀主要畫面動作
    /// </summary>
    /// <param name="display"></param>
    public override void isGoOutsideScene(bool display)
    {

        // true restores the layout for the current _full mode; false moves the top bar, menus,
        // table and other players 1000 units down.
        if (display)
        {
            _cs_ngui_top_bar.setPosition(0, 0);
            _5PokerMeau.setPosition(0, 0);

            if (_full)
            {
                _5PokerOtherMeau.setPosition(0f, -1000);
                _main.transform.localPosition = new Vector3(0, -65f, 0);
                _other_game.transform.localPosition = new Vector3(0, -1000, 0);
            }
            else
            {
                _5PokerOtherMeau.setPosition(0, 0);
                _main.transform.localPosition = new Vector3(-162f, 0, 0);
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
            }

          
        }
        else
        {
            _cs_ngui_top_bar.setPosition(0, -1000);

            _5PokerMeau.setPosition(0, -1000);

            _5PokerOtherMeau.setPosition(0, -1000);

            _main.transform.localPosition = new Vector3(-162f, -1000, 0);
            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }

    #region 進入Bonus Game
    /// <summary>
    /// 根據卡牌號碼設定Bonus遊戲贏分
    /// 進入Bonus game
    /// </summary>
    /// <param name="level"></param>
    /// <param name="play_bet"></param>
    /// <param name="rewardParams"></param>
    public override void setBonusGameInfo(int level, int play_bet, int[] rewardParams)
    {
        // The table is hidden before the bonus game starts with the given level, bet and
        // parameters.
        ShowBonusGame();
        _bonusGame.GetComponent<cs_BonusGameBase>().Init(level, play_bet, rewardParams, 100);
    }
    #endregion


    #region ReConnect
    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        // Waits one frame, so the rest of Start finishes before saved state is applied.
        yield return 1;

        if (reconnect_data != null)
        {
            if (reconnect_data.isEnableReConnect)
            {
                goBetNumber(reconnect_data.current_bet_index);

                if (_5PokerMeau.SelectMode != reconnect_data.five_poker_AI)
                {
                    _5PokerMeau.setAIType(reconnect_data.five_poker_AI);
                }

                if (reconnect_data.autospin_switch)
                {
                    cs_5Poker_control _5pokerControl = cs_main.getInstance.getCs5Poker;
                    if (_5pokerControl != null)
                    {

                        _5pokerControl.autoSpinCount = reconnect_data.auto_spin_count;
                        _5PokerMeau.setAutoSpinCount(true,_5pokerControl.autoSpinCount);

                        _5pokerControl.AutoSpinSwitch = true;
                        _5pokerControl.AutoSpinTimer = 0;
                        _5PokerMeau.SelectAuto = 1;
                        // isAutoSpin is set only when no spin is running, so the FixedUpdate
                        // countdown does not start mid-spin.
                        if (!_5pokerControl.isSpin)
                        {
                            _5pokerControl.isAutoSpin = true;
                        }
                        cmdPressGameState();
                    }
                }

                // Disabled after use, so the saved session is applied only once.
                reconnect_data.DisableReConnect();
            }
        }
    }
    #endregion

    #region autospin skip message
    /// <summary>
    /// Disabling cancels only when the ID matches the pending one. Enabling replaces any pending
    /// skip and starts a new one only if auto-spin is on, skipping is enabled and the skip time is
    /// positive.
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        if (!enable)
        {
            if (_autoSpinSkipID == _ID)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = (int)cs_msg_system.GAME_TYPE.NONE;
            }
        }
        else
        {
            // StopCoroutine by name works here because the coroutine is also started by name.
            if (_autoSpinSkipID != (int)cs_msg_system.GAME_TYPE.NONE)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
            }
            if (cs_main.getInstance.getCs5Poker.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    /// <summary>
    /// Skips only when the ID matches, skipping is enabled for that type, and the active message
    /// has the expected type and supports auto-skip; then it sends display end with BETORSTART's
    /// value, 0.
    /// </summary>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        if (_autoSpinSkipID == SkipType
                && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType]
                && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID
                && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {

            cs_ngui_message_autospinskip_interface _autoSpinSkipMsg = null;
            _autoSpinSkipMsg = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (_autoSpinSkipMsg != null)
            {
                _autoSpinSkipMsg.checkAutoSpinSkip();

                cs_net_sender_5Poker.getInstance.sendDisplayEnd((int)cs_5Poker_main.gameState.BETORSTART);

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Waits the configured time, checks again that auto-spin and skipping are still on, then tries
    /// the message type mapped to the pending ID.
    /// </summary>
    IEnumerator callbackAutoSpinSkipMsg()
    {
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0)
        {
            _autoSpinSkipID = (int)cs_msg_system.GAME_TYPE.NONE;
            yield break;
        }

        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

        if (!cs_main.getInstance.getCs5Poker.AutoSpinSwitch
                || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
        {
            _autoSpinSkipID = (int)cs_msg_system.GAME_TYPE.NONE;
            yield break;
        }

        // IDs 1 to 4 and 9 map to message types; any other ID just clears.
        switch (_autoSpinSkipID)
        {
            case 1:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (int)cs_msg_system.array_id.SM_C_OTHER_PLAYER_BET);
                break;
            case 2:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (int)cs_msg_system.array_id.SM_C_OTHER_PLAYER_ACTION_DEAL);
                break;
            case 3:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (int)cs_msg_system.array_id.SM_C_OTHER_PLAYER_ACTION_DREW);
                break;
            case 4:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (int)cs_msg_system.array_id.SM_C_OTHER_PLAYER_ACTION_HOLD);
                break;
            case 9:
                checkAutoSpinSkipMessage(_autoSpinSkipID, (int)cs_msg_system.array_id.SM_C_5POKER_RESULT_TITLE);
                break;
        }

        // Cleared in every path, so a new skip can be scheduled.
        _autoSpinSkipID = (int)cs_msg_system.GAME_TYPE.NONE;
    }
    #endregion
}
