/*
 * Runs the control panel of the five-card poker game. V_Create binds every button, digit sprite,
 * title sprite and effect template once. Click, press and drag events, and game-state
 * notifications, are forwarded to cs_5Poker_main and to the shared cs_5Poker_control. The handlers
 * also switch sprites and colliders so each button matches the current state. Auto-play state
 * lives on cs_5Poker_control (AutoSpinSwitch, isAutoSpin, autoSpinCount) and is mirrored here in
 * SelectAuto and _isAutoIsWant. A masked button is a pair: its "mark" sprite enabled and its
 * BoxCollider disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_5Poker_menu : cs_ngui_base
{
    /// <summary>
    /// Set to 1 when auto play is started and to 0 when it is stopped. It is written by the Auto
    /// click branches, by the close-bonus notification and by setAutoSpinCount.
    /// </summary>
    public int SelectAuto = 0;

    /// <summary>
    /// Values 0 to 3 double as indexes into buttonAI. changeAIType cycles NONE, MAXNUM, ODDS when
    /// auto play is off and only MAXNUM and ODDS when it is on. GAMBLE is shown by showGambleBtn
    /// and is not part of either cycle.
    /// </summary>
    private enum selectMode
    {
        NONE,
        MAXNUM,
        ODDS,
        GAMBLE
    }

    /// <summary>
    /// Kept as an int so it can index buttonAI directly. It starts at GAMBLE, so Init first shows
    /// the gamble sprite. While it holds GAMBLE, changeAIType only logs and leaves it unchanged.
    /// </summary>
    public int SelectMode = (int)selectMode.GAMBLE;

    /// <summary>
    /// Indexes the two-sprite arrays buttonAuto and buttonAutoIsWant. The AUTO sprite shows while
    /// auto play is idle and the STOP sprite while a counter run is active.
    /// </summary>
    private enum selfMode
    {
        AUTO,
        STOP
    }

    /// <summary>
    /// Indexes buttonStart, of which changeGameWords enables exactly one. START is used in the bet
    /// state, DEAL in the peep, change and hold states, and COLLECT in GAMBLEORWIN.
    /// </summary>
    private enum activeType
    {
        COLLECT,
        DEAL,
        START
    }

    private enum awardType
    {
        THREEOfAKIND,
        FLUSH,
        FULLHOUSE,
        HIGHPAIR,
        STRAIGHT,
        TWOPAIRS
    }

    /// <summary>
    /// Flag codes passed as the second argument of sendClientAction. For the three toggles,
    /// SetAutoSkipFlag switches on the code to choose which isAutoSpinSkip entries flip. FIRST is
    /// sent only when the first auto-skip hint completes.
    /// </summary>
    private const uint AUTO_SKIP_FLAG_BIG_WIN = 4;
    private const uint AUTO_SKIP_FLAG_FREE_SPIN = 5;
    private const uint AUTO_SKIP_FLAG_BONUS = 6;
    private const int AUTO_SKIP_FLAG_FIRST = 8;

    /// <summary>
    /// Four overlapping sprites on Button_AI, one per selectMode value. The code keeps only the
    /// current mode's sprite enabled, or the gamble sprite.
    /// </summary>
    private UISprite[] buttonAI = new UISprite[4];
    private UISprite[] buttonAuto = new UISprite[2];
    private UISprite[] buttonStart = new UISprite[3];
    
    /// <summary>
    /// Twins of buttonAuto and _auto_number that live on Button_IsWantStop. setBtnAutoEnable shows
    /// this button in place of Button_Auto while auto play is on.
    /// </summary>
    private UISprite[] buttonAutoIsWant = new UISprite[2];
    /// <summary>
    /// Digit sprites Number_0 to Number_3, ones digit at index 0. With only four slots, the
    /// setAutoSpin methods refuse counts above 9999.
    /// </summary>
    private GameObject[] _auto_number = new GameObject[4];
    private GameObject[] _auto_number_IsWant = new GameObject[4];
    
    /// <summary>
    /// btnColl and buttonMark share indexes: 0 is Bet, 1 is Auto, 2 is AI. setButtonEnable walks
    /// all three, so the two arrays must stay the same length.
    /// </summary>
    private BoxCollider[] btnColl = new BoxCollider[3];
    private UISprite[] buttonMark = new UISprite[3];

    /// <summary>
    /// Index 0 is the alpha sprite and index 1 the animation sprite of the start effect. Every
    /// window event turns index 1 off through setStartBtnAniEnable.
    /// </summary>
    private UISprite[] buttonStartEx = new UISprite[2];
    /// <summary>
    /// Title sprites re1 to re5 sit at indexes 0 to 4; changeGameWords picks one by its titleType.
    /// </summary>
    private UISprite[] TopTitle = new UISprite[5];
    /// <summary>
    /// Index 0 shows the bet amount. Index 1 shows the win amount and carries the cs_scroll_value
    /// cached in TopCoinAni.
    /// </summary>
    private UILabel[] TopCoin = new UILabel[2];
    private GameObject BetorStartTitle;
    private TweenPosition BetorStartTween;
    
    private GameObject _btn_bet;
    private GameObject _dragHintH;
    private GameObject _dragHintHArr0;
    private GameObject _dragHintHArr1;
    /// <summary>
    /// Captured when the Bet button is pressed: the touch's world-space x and the bet level at that
    /// moment. The drag handler measures movement and level change from these two values.
    /// </summary>
    private float _dragStartX;
    private int _dragStartVal;
    
    private GameObject BtnStart;
    private GameObject BtnPayTable;
    private BoxCollider btnStartColl;
    private BoxCollider btnPayTableColl;

    private GameObject BtnAuto;
    private GameObject BtnAutoIsWant;
    private GameObject _obj_auto_skip;
    /// <summary>
    /// Component on the auto-skip panel. A long press on Auto starts its count, and Auto clicks are
    /// accepted only when its CheckDependButtonCanClick returns true.
    /// </summary>
    private FenmeRel_LongPressController _LPC;
    private GameObject _btn_skip_big_win;
    private GameObject _btn_skip_free_spin;
    private GameObject _btn_skip_bonus_game;
    private UISprite btnStartMark;
    private UISprite btnPayTableMark;

    private GameObject _object_first_play;
    private GameObject _object_first_auto_skip;

    private UISprite PeepCount;
    private cs_scroll_value TopCoinAni;
    private int autoCount = 99;
    public int autoCon
    {
        get { return autoCount; }
        set { autoCount = value; }
    }

    private bool IsAuto = false;
    /// <summary>
    /// This panel's copy of the auto-play switch while Button_IsWantStop is showing.
    /// setBtnAutoEnable(false) copies AutoSpinSwitch in and setBtnAutoEnable(true) writes it back.
    /// setStateVisible masks Bet, AI, Start and PayTable in the bet state while it is true.
    /// </summary>
    private bool _isAutoIsWant = false;
    public bool getIsAutoIsWant { get { return _isAutoIsWant; } }
    /// <summary>
    /// Read only by Init, where it holds START and so selects the start sprite.
    /// </summary>
    private int actState = (int)activeType.START;

    /// <summary>
    /// Local positions for card slots 0 to 4; x grows by 182 per card (for example -514, -332,
    /// -150). Effect methods index them with the card number, which must be 0 to 4.
    /// </summary>
    private Vector3[] peepExPos = new Vector3[5];
    private Vector3[] cardExPos = new Vector3[5];
    private cardEffect _cardEx;

    /// <summary>
    /// Per-card overlay clones indexed by card number. A second create for the same index
    /// overwrites the slot, and only the newest clone can then be destroyed through it.
    /// </summary>
    private GameObject[] peepListGo = new GameObject[5];
    private GameObject[] changeListGo = new GameObject[5];

    private GameObject _prefab_Award_3ofakind;
    private GameObject _prefab_Award_FLUSH;
    private GameObject _prefab_Award_FullHouse;
    private GameObject _prefab_Award_HighPair;
    private GameObject _prefab_Award_STRAIGHT;
    private GameObject _prefab_Award_TwoPairs;
    private GameObject _prefab_Award_BonusGame;
    private GameObject peepPrefab;
    private GameObject changePrefab;

    private cs_game_control _game_control;
    /// <summary>
    /// Sets the panel prefab path and turns pixel-perfect off. It registers with
    /// GameStateObs.Instance; V_OnNguiBridge handles the notifications whose subject kind is
    /// GAME_STATE.
    /// </summary>
    public cs_ngui_5Poker_menu()
        : base(false, false, null)
    {
        _prefabName = "inGame5Poker/panel_5Poker_menu";
        this._pixelPerfect = false;

        this.attachObesrvCb(GameStateObs.Instance);
    }

    /****************************************************\
     * override protected function
    */

    protected override void V_Create()
    {
        // Cached first because the skip buttons below read isAutoSpinSkip to set their tick marks.
        _game_control = cs_main.getInstance.getCsGc;
        
        BetorStartTitle = this.bindGameObject("Bulletin_BetorStart");
        BetorStartTween = BetorStartTitle.GetComponent<TweenPosition>();
        // Tween finish events go to the scene object named _InGame5Poker. It is looked up by name,
        // so it must exist when the panel is created.
        BetorStartTween.eventReceiver = GameObject.Find("_InGame5Poker");
        BtnStart = this.bindGameObject("Button_Start");
        BtnPayTable = this.bindGameObject("Button_PayTable");
        btnStartMark = BtnStart.transform.Find("mark").GetComponent<UISprite>();
        btnPayTableMark = BtnPayTable.transform.Find("mark").GetComponent<UISprite>();
        btnStartColl = BtnStart.GetComponent<BoxCollider>();
        btnPayTableColl = BtnPayTable.GetComponent<BoxCollider>();
        BtnAuto = this.bindGameObject("Button_Auto");
        _btn_skip_big_win = this.bindGameObject("Button_Auto/Panel_auto_spin_hint/object_auto_skip/button_skip_big_win");
        // Each skip button's sprite_tick child starts visible exactly when its saved skip flag is
        // true. SetAutoSkipFlag keeps the tick and the flag in step afterwards.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BIG_WIN]);

        _btn_skip_free_spin = this.bindGameObject("Button_Auto/Panel_auto_spin_hint/object_auto_skip/button_skip_free_spin");
        _btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.FREE_SPIN]);

        _btn_skip_bonus_game = this.bindGameObject("Button_Auto/Panel_auto_spin_hint/object_auto_skip/button_skip_bonus_game");
        _btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BONUS]);

        _obj_auto_skip = bindGameObject("Button_Auto/Panel_auto_spin_hint/object_auto_skip");
        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        // When the panel's show sequence completes, ShowFirstAutoSkipHinetComplete records that
        // the first auto-skip hint has been seen.
        _LPC.SetShowCompleteCallBack(ShowFirstAutoSkipHinetComplete);

        // The panel starts at y = -230. The controller is given -230 and 225 as the two positions
        // it moves the panel between.
        _obj_auto_skip.transform.localPosition = new Vector3(0, -230, 0);
        _LPC.SetMovePosition(new Vector3(0, -230, 0), new Vector3(0, 225, 0));

        BtnAutoIsWant = this.bindGameObject("Button_IsWantStop");

        // Sprites are stored by enum index so buttonAI[SelectMode] always names the sprite for the
        // current mode.
        buttonAI[(int)selectMode.GAMBLE] = this.bindGameObject("Button_AI/gamble").GetComponent<UISprite>();
        buttonAI[(int)selectMode.MAXNUM] = this.bindGameObject("Button_AI/maxnum").GetComponent<UISprite>();
        buttonAI[(int)selectMode.NONE] = this.bindGameObject("Button_AI/none").GetComponent<UISprite>();
        buttonAI[(int)selectMode.ODDS] = this.bindGameObject("Button_AI/odds").GetComponent<UISprite>();
        buttonAuto[(int)selfMode.AUTO] = this.bindGameObject("Button_Auto/auto").GetComponent<UISprite>();
        buttonAuto[(int)selfMode.STOP] = this.bindGameObject("Button_Auto/stop").GetComponent<UISprite>();
        buttonAutoIsWant[(int)selfMode.AUTO] = this.bindGameObject("Button_IsWantStop/auto").GetComponent<UISprite>();
        buttonAutoIsWant[(int)selfMode.STOP] = this.bindGameObject("Button_IsWantStop/stop").GetComponent<UISprite>();
        
        // Binds Number_0 to Number_3 on both auto buttons in one pass; the loop bound of 4 comes
        // from _auto_number.
        for (int i = 0; i < _auto_number.Length; ++i)
        {
            _auto_number[i] = this.bindGameObject("Button_Auto/Number_" + i);
            _auto_number_IsWant[i] = this.bindGameObject("Button_IsWantStop/Number_" + i);
        }

        buttonStart[(int)activeType.COLLECT] = this.bindGameObject("Button_Start/collect").GetComponent<UISprite>();
        buttonStart[(int)activeType.DEAL] = this.bindGameObject("Button_Start/deal").GetComponent<UISprite>();
        buttonStart[(int)activeType.START] = this.bindGameObject("Button_Start/start").GetComponent<UISprite>();
        
        buttonStartEx[0] = this.bindGameObject("Button_start_vfx/alpha").GetComponent<UISprite>();
        buttonStartEx[1] = this.bindGameObject("Button_start_vfx/animation").GetComponent<UISprite>();

        // The array order (peep, change, hold, light, light2) is what the cardEffect constructor
        // reads by position. The templates are hidden at once so only clones made by cardEffect
        // are ever seen.
        GameObject[] tGameObject = new GameObject[5];
        tGameObject[0] = this.bindGameObject("PeepEffect");
        tGameObject[1] = this.bindGameObject("PokerChangeEffect");
        tGameObject[2] = this.bindGameObject("PokerHoldEffect");
        tGameObject[3] = this.bindGameObject("PokerLightEffect");
        tGameObject[4] = this.bindGameObject("PokerLightEffect2");
        for(int i = 0 ;i < tGameObject.Length; ++i)
        {
            tGameObject[i].SetActive(false);
        }
        _cardEx = new cardEffect(tGameObject, _panelGameObj.transform);
        PeepCount = this.bindGameObject("PeepCount").GetComponent<UISprite>();
        // These two scene objects act as templates for createPeepObj and createChangeObj; they are
        // never shown directly.
        peepPrefab = this.bindGameObject("PeepMode");
        changePrefab = this.bindGameObject("ChangeMode");

        TopCoin[0] = this.bindGameObject ("Title_bet_num").GetComponent<UILabel>();
        TopCoin[1] = this.bindGameObject ("Title_win_num").GetComponent<UILabel>();
        TopCoinAni = TopCoin[1].GetComponent<cs_scroll_value>();
        // re1 to re5 go into indexes 0 to 4, all hidden until changeGameWords enables one.
        for (int j=0;j<TopTitle.Length;j++)
        {
            TopTitle[j] = this.bindGameObject("Table_words/re" + (j+1)).GetComponent<UISprite>();
            TopTitle[j].enabled = false;
        }
        
        _btn_bet = this.bindGameObject("Button_Bet");
        _dragHintH = this.bindGameObject("Button_Bet_Arrow");
        _dragHintHArr0 = this.bindGameObject("Button_Bet_Arrow/ReduceBet");
        _dragHintHArr1 = this.bindGameObject("Button_Bet_Arrow/AddBet");
        // The index order Bet, Auto, AI is fixed here and relied on everywhere btnColl or
        // buttonMark is used.
        btnColl[0] = this.bindGameObject("Button_Bet").GetComponent<BoxCollider>();
        btnColl[1] = this.bindGameObject("Button_Auto").GetComponent<BoxCollider>();
        btnColl[2] = this.bindGameObject("Button_AI").GetComponent<BoxCollider>();
        buttonMark[0] = this.bindGameObject ("Button_Bet/mark").GetComponent<UISprite>();
        buttonMark[1] = this.bindGameObject ("Button_Auto/mark").GetComponent<UISprite>();
        buttonMark[2] = this.bindGameObject ("Button_AI/mark").GetComponent<UISprite>();

        // Init needs every sprite and collider bound above. It does not use the positions or
        // prefabs set up below.
        Init();

        // Peep effects sit 12 units right of and 39 below the matching card light position, and 2
        // units toward the camera.
        peepExPos[0] = new UnityEngine.Vector3(-514, -89, -2);
        peepExPos[1] = new UnityEngine.Vector3(-332, -89, -2);
        peepExPos[2] = new UnityEngine.Vector3(-150, -89, -2);
        peepExPos[3] = new UnityEngine.Vector3(32, -89, -2);
        peepExPos[4] = new UnityEngine.Vector3(214, -89, -2);


        cardExPos[0] = new UnityEngine.Vector3(-526, -50, 0);
        cardExPos[1] = new UnityEngine.Vector3(-344, -50, 0);
        cardExPos[2] = new UnityEngine.Vector3(-162, -50, 0);
        cardExPos[3] = new UnityEngine.Vector3(20, -50, 0);
        cardExPos[4] = new UnityEngine.Vector3(202, -50, 0);

        string path1 = "_prefab/ngui/inGame5Poker/reward/Award_3ofakind";

        string path2 = "_prefab/ngui/inGame5Poker/reward/Award_FLUSH";

        string path3 = "_prefab/ngui/inGame5Poker/reward/Award_FullHouse";

        string path4 = "_prefab/ngui/inGame5Poker/reward/Award_HighPair";

        string path5 = "_prefab/ngui/inGame5Poker/reward/Award_STRAIGHT";

        string path6 = "_prefab/ngui/inGame5Poker/reward/Award_TwoPairs";
        
        string path7 = "_prefab/ngui/inGame5Poker/reward/Award_bonusgame";

        // Award banners are loaded once and cloned per award. The "as" cast yields null if an
        // asset is not a GameObject, and the eventReceiver lines below would then throw.
        _prefab_Award_3ofakind = ResourcesBundleLoader.Load(path1, typeof(GameObject)) as GameObject;

        _prefab_Award_FLUSH = ResourcesBundleLoader.Load(path2, typeof(GameObject)) as GameObject;

        _prefab_Award_FullHouse = ResourcesBundleLoader.Load(path3, typeof(GameObject)) as GameObject;

        _prefab_Award_HighPair = ResourcesBundleLoader.Load(path4, typeof(GameObject)) as GameObject;

        _prefab_Award_STRAIGHT = ResourcesBundleLoader.Load(path5, typeof(GameObject)) as GameObject;

        _prefab_Award_TwoPairs = ResourcesBundleLoader.Load(path6, typeof(GameObject)) as GameObject;

        _prefab_Award_BonusGame = ResourcesBundleLoader.Load(path7, typeof(GameObject)) as GameObject;

        // The receiver is set on the loaded prefab assets, so every clone made in showOtherAward
        // inherits it.
        _prefab_Award_3ofakind.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");
        _prefab_Award_BonusGame.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");
        _prefab_Award_FLUSH.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");
        _prefab_Award_FullHouse.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");
        _prefab_Award_HighPair.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");
        _prefab_Award_STRAIGHT.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");
        _prefab_Award_TwoPairs.GetComponent<TweenPosition>().eventReceiver = GameObject.Find("_InGame5Poker");

        _object_first_play = this.bindGameObject("Button_Auto/Panel_auto_spin_hint/FirstPlayHintAnchor");
        _object_first_auto_skip = this.bindGameObject("Button_Auto/Panel_auto_spin_hint/anchor_first_auto_skip_hint");

        // If the first-play check returns true, the auto-skip hint is hidden so it does not appear
        // alongside the first-play hint. Otherwise the auto-skip hint shows only until the FIRST
        // skip flag is set.
        if (GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstPlay", _object_first_play))
        {
            _object_first_auto_skip.SetActive(false);
        }
        else
        {
            if (_game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.FIRST])
            {
                _object_first_auto_skip.SetActive(false);
            }
            else
            {
                _object_first_auto_skip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Every event first resets the 30-second timer and stops the start button animation. Clicks
    /// always return true. Presses return the pressed value, or false when the drag hint is already
    /// up. Drags and other events return true.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        cs_5Poker_control testcs52 = cs_main.getInstance.getCs5Poker;
        cs_5Poker_main.getInstance.resetTimer(30.0f);
        setStartBtnAniEnable(false);

        if (e.evnetType == NguiEventType.onClick)
        {
            // Any click on the panel closes the top bar menu and dismisses the first auto-skip
            // hint.
            cs_5Poker_main.getInstance.getNguiTopBar.setMenuActive(false, false);

            if (_object_first_auto_skip.activeSelf)
            {
                _object_first_auto_skip.SetActive(false);
            }

            // Start forwards to cmdPressGameState whatever the balance. IsPrecess is set only when
            // money is strictly greater than the lowest base bet, BetBaseList[0]. The first-play
            // hint is then marked complete.
            if (e.fromGameObj.name.Equals("Button_Start"))
            {
                hideBetArrow();
                cs_5Poker_main.getInstance.cmdPressGameState();
                int[] _bet_value = cs_main.getInstance.getCs5Poker.BetData.BetBaseList;
                int _bet_low = _bet_value[0];
                bool _is_enough = cs_player_self_data.getInstance.full_show_info.money > _bet_low;
                if (_is_enough)
                {
                    cs_5Poker_main.getInstance.IsPrecess = true;
                }

                GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
            }

            // Card_0 to Card_4 pass their index to cmdPressCardState. Card clicks are ignored
            // while AutoSpinSwitch is on.
            for (int i=0; i<5; i++)
            {
                if (e.fromGameObj.name.Equals("Card_" + i) && !testcs52.AutoSpinSwitch)
                {
                    cs_5Poker_main.getInstance.cmdPressCardState(i);
                }
            }

            // The AI button doubles as the gamble button. In GAMBLEORWIN it sends the gamble
            // request and disables Start, PayTable and its own collider, so it cannot be sent
            // twice. In other states it cycles the AI mode, but only while the Button_AI UIButton
            // is enabled.
            if (e.fromGameObj.name.Equals("Button_AI"))
            {
                if (cs_5Poker_main.getInstance.m_GameState == cs_5Poker_main.gameState.GAMBLEORWIN)
                {
                    cs_net_sender_5Poker.getInstance.sendGambleOpen();
                    closeControlBtn();
                    btnColl[2].enabled = false;
                }
                else
                {
                    if (buttonAI[(int)selectMode.MAXNUM].transform.parent.GetComponent<UIButton>().isEnabled)
                    {
                        changeAIType();
                    }
                }
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
			}

            // PayTable and Bet act only while their UIButton is enabled. A Bet click calls
            // upBetNumber, and a drag on the same button sets the level directly below.
            if (e.fromGameObj.name.Equals ("Button_PayTable") && BtnPayTable.GetComponent<UIButton> ().isEnabled)
            {
                cs_5Poker_main.getInstance.showPaytable();
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
            }
            if (e.fromGameObj.name.Equals ("Button_Bet") && _btn_bet.GetComponent<UIButton> ().isEnabled)
            {
                cs_5Poker_main.getInstance.upBetNumber ();
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
            }

            // The first press (when not already set and the count is above 0) refills the counter
            // to the VIP allowance with the STOP sprite. It may also advance the game state at
            // once if IsCanNextForReward. A second press clears the flag, shows AUTO, and asks
            // checkLittleRewardIsNeedStop. IsWantStop is set whenever auto play is running.
            if (e.fromGameObj.name.Equals("Button_IsWantStop") && BtnAutoIsWant.GetComponent<UIButton>().isEnabled)
            {
                if (testcs52 != null && testcs52.AutoSpinSwitch == true)
                {
                    testcs52.IsWantStop = true;
                }
                if (!_isAutoIsWant && testcs52.autoSpinCount > 0)
                {
                    initAutoSpinCount(true);
                    _isAutoIsWant = true;
                    if (cs_5Poker_main.getInstance.IsCanNextForReward)
                    {
                        cs_5Poker_main.getInstance.cmdPressGameState();
                    }
                }
                else
                {
                    initAutoSpinCount(false);
                    _isAutoIsWant = false;
                    cs_5Poker_main.getInstance.checkLittleRewardIsNeedStop();
                }
            }

            // Auto cannot run in NONE mode, so a click from NONE moves the AI selection to MAXNUM
            // first. This matches changeAIType and setAIType, which both keep auto play out of
            // NONE.
            if (e.fromGameObj.name.Equals("Button_Auto") && BtnAuto.GetComponent<UIButton>().isEnabled && _LPC.CheckDependButtonCanClick())
            {
                if (SelectMode == (int)selectMode.NONE)
                {
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[(int)selectMode.MAXNUM].enabled = true;
                    SelectMode = (int)selectMode.MAXNUM;
                }
                if (testcs52 != null)
                {
                    // Starting needs the switch off, a positive count and money at least the
                    // lowest base bet. Starting refills the counter, turns the switch on and
                    // zeroes AutoSpinTimer. isAutoSpin is raised only if no spin is in progress.
                    // cmdPressGameState runs even when the balance is too low.
                    if (testcs52.AutoSpinSwitch == false && testcs52.autoSpinCount > 0)
                    {
                        int[] _bet_value = cs_main.getInstance.getCs5Poker.BetData.BetBaseList;
                        int _bet_low = _bet_value[0];
                        bool _is_enough = cs_player_self_data.getInstance.full_show_info.money >= _bet_low;
                        if (_is_enough)
                        {
                            initAutoSpinCount(true);
                            testcs52.AutoSpinSwitch = true;
                            testcs52.AutoSpinTimer = 0;
                            SelectAuto = 1;
                            if (!testcs52.isSpin)
                            {
                                testcs52.isAutoSpin = true;
                            }

                            GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
                        }
                        cs_5Poker_main.getInstance.cmdPressGameState();
                    }
                    else
                    {
                        testcs52.AutoSpinSwitch = false;
                        testcs52.isAutoSpin = false;
                        SelectAuto = 0;
                        _isAutoIsWant = false;
                        btnStartMark.enabled = false;
                        btnStartColl.enabled = true;
                        btnPayTableMark.enabled = false;
                        btnPayTableColl.enabled = true;
                        btnColl[0].enabled = true;
                        btnColl[2].enabled = true;
                        buttonMark[0].enabled = false;
                        buttonMark[2].enabled = false;
                        initAutoSpinCount(false);
                        setStartGambleBtnVis(false);
                    }
                }
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
            }

            // The three skip toggles return early so the auto-skip panel stays open. Any other
            // click falls through and hides the panel if it is showing.
            if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                SetAutoSkipFlag(AUTO_SKIP_FLAG_BIG_WIN, _btn_skip_big_win);
                return true;
            }

            if (e.fromGameObj.Equals(_btn_skip_bonus_game))
            {
                SetAutoSkipFlag(AUTO_SKIP_FLAG_BONUS, _btn_skip_bonus_game);
                return true;
            }

            if (e.fromGameObj.Equals(_btn_skip_free_spin))
            {
                SetAutoSkipFlag(AUTO_SKIP_FLAG_FREE_SPIN, _btn_skip_free_spin);
                return true;
            }

            if(_LPC.IsShowPanel)
            {
                _LPC.HidePanel();
            }

            return true;
        }

        if(e.evnetType == NguiEventType.onPress)
        {
            if((bool)e.value)
            {
                if(_dragHintH.activeSelf)
                {
                    //已經被啟動了，表示不是drag事件
                    return false;
                }

                // The arrow hint is moved onto the Bet button and shown, and the drag origin and
                // starting level are captured for the drag handler.
                if(e.fromGameObj.Equals(_btn_bet))
                {
                    _dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
                    _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                    _dragStartVal = cs_5Poker_main.getInstance.Current_bet_level;
                    //檢查左右
                    _dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintH.SetActive((bool)e.value);
                }
                else if(e.fromGameObj.Equals(BtnAuto))
                {
                    if(testcs52 != null)
                    {
                        if(testcs52.AutoSpinSwitch == false)
                        {
                            _LPC.StartLongPressCount();
                        }
                    }
                }
                
            }
            else
            {
                // Release hides the arrows by zeroing their alpha and deactivating the hint. The
                // next press then sees an inactive hint and starts a new drag.
                if(e.fromGameObj.Equals(_btn_bet))
                {
                    _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                    _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                    _dragHintH.SetActive((bool)e.value);
                }
                else if(e.fromGameObj.Equals(BtnAuto))
                {
                    if(testcs52 != null)
                    {
                        if(testcs52.AutoSpinSwitch == false)
                        {
                            _LPC.StopLongPressCount();
                        }
                    }   
                }
            }
            return (bool)e.value;
        }

        // Each 0.2 world units of horizontal drag is one bet level, floored. For example, from
        // level 3 a drag of +0.45 gives floor(2.25) = 2, so level 5. A drag of -0.1 gives
        // floor(-0.5) = -1, so level 2. Results below 0 become 0; no upper clamp is applied here.
        // goBetNumber runs only when the level actually changes.
        if(e.evnetType == NguiEventType.onDrag)
        {
            if(e.fromGameObj.Equals(_btn_bet))
            {
                if(_btn_bet.GetComponent<UIButton>().isEnabled && _dragHintH.activeSelf)
                {
                    float effPosition = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX;

                    int targetVal = _dragStartVal + Mathf.FloorToInt(effPosition / 0.2f);
                    if(targetVal < 0)
                    {
                        targetVal = 0;
                    }
                    
                    if(targetVal != cs_5Poker_main.getInstance.Current_bet_level)
                    {
                        cs_5Poker_main.getInstance.goBetNumber(targetVal);
                    }
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// Handles only GAME_STATE subjects. cmd_close_bonus performs the same full auto-play reset as
    /// the Auto click's stop branch.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        cs_5Poker_control testcs52 = cs_main.getInstance.getCs5Poker;
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case (int)GameStateObs.Notify.cmd_close_bonus:
                    testcs52.AutoSpinSwitch = false;
                    testcs52.isAutoSpin = false;
                    SelectAuto = 0;
                    _isAutoIsWant = false;
                    btnStartMark.enabled = false;
                    btnStartColl.enabled = true;
                    btnPayTableMark.enabled = false;
                    btnPayTableColl.enabled = true;
                    btnColl[0].enabled = true;
                    btnColl[2].enabled = true;
                    buttonMark[0].enabled = false;
                    buttonMark[2].enabled = false;
                    initAutoSpinCount(false);
                    setStartGambleBtnVis(false);
                    break;
                // args holds the win level, whether the round was auto, and the remaining auto
                // count. Only a level of 0 in auto mode updates the counters. A negative count
                // turns auto play off and is shown as 0; for example -1 displays "0" with the STOP
                // sprite, since start is passed as true.
                case (int)GameStateObs.Notify.rev_winning_info:
                    int winlevel = (int)args[0];
                    if (winlevel == 0)
                    {
                        bool isAuto = (bool)args[1];
                        if(isAuto)
                        {
                            int times = (int)args[2];
                            if (times < 0)
                            {
                                testcs52.AutoSpinSwitch = false;
                                testcs52.isAutoSpin = false;
                            }
                            if (times < 0)
                                times = 0;
                            setAutoSpinCount(true, times);
                            setAutoSpinCountIsWant(true, times);
                        }
                    }
                    break;
                case (int)GameStateObs.Notify.pre_rev_game_state:
                case (int)GameStateObs.Notify.rev_game_state:
                case (int)GameStateObs.Notify.rev_game_err_state:
                    // The three state notifications share this handling and act only when args[0]
                    // is 0. Auto play is ended if the switch is off or the count is used up. Start
                    // and PayTable are unmasked, and the gamble sprite is shown unless isJp is
                    // set.
                    int stateInt = (int)args[0];
                    if (stateInt == 0)
                    {
                        if (testcs52.AutoSpinSwitch == false || testcs52.autoSpinCount <= 0)
                        {
                            testcs52.AutoSpinSwitch = false;
                            testcs52.isAutoSpin = false;
                            _isAutoIsWant = false;
                            initAutoSpinCount(false);
                        }
                        btnStartMark.enabled = false;
                        btnStartColl.enabled = true;
                        btnPayTableMark.enabled = false;
                        btnPayTableColl.enabled = true;
                        if (!cs_main.getInstance.getCs5Poker.isJp)
                        {
                            showGambleBtn();
                        }
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Visibility is applied by activating or deactivating the whole panel root.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /***********************************************\
     * private function
    */

    private GameObject instantiateAnimGObj(GameObject prefab)
    {
        GameObject go;
        go = (GameObject)(GameObject.Instantiate(prefab));
        go.transform.parent = _panelGameObj.transform;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }

    /// <summary>
    /// Puts the panel in its opening look: the bet title is on, and Bet, Auto and AI are unmasked.
    /// Only the START sprite and the current AI mode sprite are enabled, and the stop-request
    /// button is hidden. Start, PayTable and the start effect are unmasked or off, and the AI
    /// button is left masked by setStartGambleBtnVis(false).
    /// </summary>
    private void Init()
    {
        BetorStartTitle.SetActive(true);

        setButtonEnable(true);

        for (int i=0;i < buttonStart.Length;i++)
        {
            if (i == actState)
            {
                buttonStart[i].enabled = true;
            }
            else
            {
                buttonStart[i].enabled = false;
            }
        }

        // IsAuto picks STOP or AUTO sprites on both auto buttons here; nothing in this class
        // changes it from false.
        if (IsAuto)
        {
            buttonAuto[(int)selfMode.STOP].enabled = true;
            buttonAuto[(int)selfMode.AUTO].enabled = false;

            buttonAutoIsWant[(int)selfMode.STOP].enabled = true;
            buttonAutoIsWant[(int)selfMode.AUTO].enabled = false;
        }
        else
        {
            buttonAuto[(int)selfMode.STOP].enabled = false;
            buttonAuto[(int)selfMode.AUTO].enabled = true;

            buttonAutoIsWant[(int)selfMode.STOP].enabled = false;
            buttonAutoIsWant[(int)selfMode.AUTO].enabled = true;
        }
        BtnAutoIsWant.SetActive(false);

        for (int i = 0; i < 4; i++)
        {
            if (i == SelectMode)
            {
                buttonAI[i].enabled = true;
            }
            else
            {
                buttonAI[i].enabled = false;
            }
        }

        btnStartMark.enabled = false;
        btnPayTableMark.enabled = false;
        buttonStartEx[0].enabled = false;
        setStartBtnAniEnable(false);
        setStartGambleBtnVis(false);
    }

    /// <summary>
    /// Swaps Button_Auto and Button_IsWantStop and syncs the switch between them. false copies
    /// AutoSpinSwitch into _isAutoIsWant and shows the stop-request button only if it is on. true
    /// writes _isAutoIsWant back to AutoSpinSwitch and shows Auto, so a false then true pair
    /// carries any change made in between.
    /// </summary>
    public void setBtnAutoEnable(bool _bShow)
    {
        if(_bShow)
        {
            cs_main.getInstance.getCs5Poker.AutoSpinSwitch = _isAutoIsWant;

            BtnAutoIsWant.SetActive(false);
            BtnAuto.SetActive(true);
        }
        else
        {
            _isAutoIsWant = cs_main.getInstance.getCs5Poker.AutoSpinSwitch;
            if (_isAutoIsWant)
            {
                BtnAutoIsWant.SetActive(true);
                BtnAuto.SetActive(false);
                
            }
            else
            {
                BtnAutoIsWant.SetActive(false);
                BtnAuto.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the drag hint: both arrow sprites get alpha 0, then the hint object is deactivated so
    /// the next press can show it again.
    /// </summary>
    public void hideBetArrow()
    {
        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintH.SetActive(false);
    }

    public void setBetNum(int num)
    {
        if(GameConfig.DEBUG)
        {
            Debug.Log ("=====設定下注=====: " + num);
        }
        // The amount is formatted by GMethod.conversionCashPoint with 3 and a comma as its extra
        // arguments before it is shown.
        TopCoin [0].text = GMethod.conversionCashPoint((double)num, 3, ",");
    }

    public void setWinNum(double num)
    {
        // Scrolls the win label to num, with 0.6f as the second argument of PlayScrollValue.
        TopCoin[1].gameObject.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
    }

    /// <summary>
    /// Looks up the allowance for the player's VIP level, writes it to autoSpinCount and redraws
    /// both counters with it. Starting or stopping auto play therefore always resets the count to
    /// the full allowance.
    /// </summary>
    public void initAutoSpinCount(bool start)
    {
        cs_vip_factor_data_xml vipData = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
        cs_main.getInstance.getCs5Poker.autoSpinCount = vipData.AutoSpinCount;
        setAutoSpinCount(start, vipData.AutoSpinCount);
        setAutoSpinCountIsWant(start, vipData.AutoSpinCount);
    }

    /// <summary>
    /// Counts outside 0 to 9999 return at once, leaving digits, sprites and SelectAuto as they
    /// were. The do-while extracts at least one digit, so 0 draws a single "0". For example, 125
    /// gives [5,2,1] and three digits at x 30, 1 and -28, so the ones digit sits at the right and
    /// the group is centred.
    /// </summary>
    public void setAutoSpinCount(bool start, int num)
    {
        if (num > 9999 || num < 0)
        {
            return;
        }

        System.Collections.Generic.List<int> theNumList = new System.Collections.Generic.List<int>();
        int theNum = num;
        int tempCount = 0;
        do
        {
            theNumList.Add(theNum % 10);
            theNum = theNum / 10;
            tempCount++;
        } while(theNum > 0);

        // All four digits are hidden first so a shorter count leaves no leftovers. For example,
        // going from 1000 to 100 hides the fourth digit.
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i].SetActive(false);
        }

        for (int i = 0; i < tempCount; i++)
        {
            _auto_number[i].GetComponent<UISprite>().spriteName = "vpk_auto_num_" + theNumList[i];
            _auto_number[i].SetActive(true);
        }

        switch(tempCount) {
            case 1:
                _auto_number[0].transform.localPosition = new Vector3(0, -16, 0);
                break;
            case 2:
                _auto_number[0].transform.localPosition = new Vector3(16, -16, 0);
                _auto_number[1].transform.localPosition = new Vector3(-15, -16, 0);
                break;
            case 3:
                _auto_number[0].transform.localPosition = new Vector3(30, -16, 0);
                _auto_number[1].transform.localPosition = new Vector3(1, -16, 0);
                _auto_number[2].transform.localPosition = new Vector3(-28, -16, 0);
                break;
            case 4:
                _auto_number[0].transform.localPosition = new Vector3(44, -16, 0);
                _auto_number[1].transform.localPosition = new Vector3(15, -16, 0);
                _auto_number[2].transform.localPosition = new Vector3(-14, -16, 0);
                _auto_number[3].transform.localPosition = new Vector3(-43, -16, 0);
                break;
        }

        // start selects the STOP sprite and SelectAuto 1; otherwise the AUTO sprite and SelectAuto
        // 0.
        if (start)
        {
            SelectAuto = 1;
            buttonAuto[(int)selfMode.AUTO].enabled = false;
            buttonAuto[(int)selfMode.STOP].enabled = true;
        }
        else
        {
            SelectAuto = 0;
            buttonAuto[(int)selfMode.AUTO].enabled = true;
            buttonAuto[(int)selfMode.STOP].enabled = false;
        }
    }

    /// <summary>
    /// Same digit layout as setAutoSpinCount, drawn on Button_IsWantStop. It switches only that
    /// button's AUTO/STOP sprites and leaves SelectAuto alone.
    /// </summary>
    public void setAutoSpinCountIsWant(bool start, int num)
    {
        if (num > 9999 || num < 0)
        {
            return;
        }

        System.Collections.Generic.List<int> theNumList = new System.Collections.Generic.List<int>();
        int theNum = num;
        int tempCount = 0;
        do
        {
            theNumList.Add(theNum % 10);
            theNum = theNum / 10;
            tempCount++;
        } while(theNum > 0);

        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number_IsWant[i].SetActive(false);
        }

        for (int i = 0; i < tempCount; i++)
        {
            _auto_number_IsWant[i].GetComponent<UISprite>().spriteName = "vpk_auto_num_" + theNumList[i];
            _auto_number_IsWant[i].SetActive(true);
        }

        switch(tempCount) {
            case 1:
                _auto_number_IsWant[0].transform.localPosition = new Vector3(0, -16, 0);
                break;
            case 2:
                _auto_number_IsWant[0].transform.localPosition = new Vector3(16, -16, 0);
                _auto_number_IsWant[1].transform.localPosition = new Vector3(-15, -16, 0);
                break;
            case 3:
                _auto_number_IsWant[0].transform.localPosition = new Vector3(30, -16, 0);
                _auto_number_IsWant[1].transform.localPosition = new Vector3(1, -16, 0);
                _auto_number_IsWant[2].transform.localPosition = new Vector3(-28, -16, 0);
                break;
            case 4:
                _auto_number_IsWant[0].transform.localPosition = new Vector3(44, -16, 0);
                _auto_number_IsWant[1].transform.localPosition = new Vector3(15, -16, 0);
                _auto_number_IsWant[2].transform.localPosition = new Vector3(-14, -16, 0);
                _auto_number_IsWant[3].transform.localPosition = new Vector3(-43, -16, 0);
                break;
        }

        if (start)
        {
            buttonAutoIsWant[(int)selfMode.AUTO].enabled = false;
            buttonAutoIsWant[(int)selfMode.STOP].enabled = true;
        }
        else
        {
            buttonAutoIsWant[(int)selfMode.AUTO].enabled = true;
            buttonAutoIsWant[(int)selfMode.STOP].enabled = false;
        }
    }

    public void resetSelfCoin(double money)
    {
        // Writes the raw value to the win label at once, without formatting or scrolling.
        TopCoin[1].text = string.Empty + money;
    }

    public void setWinCoin(double money)
    {
        // Scrolls the win label through the cached cs_scroll_value. The second overload passes its
        // delay as PlayScrollValue's second argument.
        TopCoinAni.PlayScrollValue(money);
    }

    public void setWinCoin(double money, float delay)
    {
        TopCoinAni.PlayScrollValue(money, delay);
    }

    /// <summary>
    /// Disables the bet title tween, then rewinds it to its start position, ready for playBetTitle.
    /// </summary>
    public void resetBetTitle()
    {
        if (BetorStartTween.enabled)
        {
            BetorStartTween.enabled = false;
        }
        BetorStartTween.ResetToBeginning();
    }

    public void playBetTitle()
    {
        // Plays the bet title tween forward after a 0.1 delay; finish events go to _InGame5Poker
        // as set in V_Create.
        BetorStartTween.delay = 0.1f;
        BetorStartTween.Play (true);
    }

    public void setAutoBtnColl(bool bShow)
    {
        // Toggles only the Auto collider, leaving its mark sprite as it is.
        btnColl[1].enabled = bShow;
    }

    public void setStateVisible(cs_5Poker_main.gameState _state)
    {
        // Bet state: all three buttons are unmasked, the mode sprite replaces the gamble sprite,
        // and the START sprite shows with no title. Start, PayTable, Bet and AI are masked while
        // _isAutoIsWant is true. A used-up count ends auto play completely. The final call masks
        // the AI button and disables its collider whichever branch ran.
        switch(_state) {
            case cs_5Poker_main.gameState.BETORSTART:
                setButtonEnable(true);
                buttonAI[SelectMode].enabled = true;
                changeGameWords((int)activeType.START, 0);
                buttonAI[(int)selectMode.GAMBLE].enabled = false;
                if (_isAutoIsWant)
                {
                    btnColl[0].enabled = false;
                    btnColl[2].enabled = false;
                    buttonMark[0].enabled = true;
                    buttonMark[2].enabled = true;
                    btnStartColl.enabled = false;
                    btnStartMark.enabled = true;
                    btnPayTableColl.enabled = false;
                    btnPayTableMark.enabled = true;
                }
                if (!_isAutoIsWant)
                {
                    btnColl[0].enabled = true;
                    btnColl[2].enabled = true;
                    buttonMark[0].enabled = false;
                    buttonMark[2].enabled = false;
                    btnStartColl.enabled = true;
                    btnStartMark.enabled = false;
                    btnPayTableColl.enabled = true;
                    btnPayTableMark.enabled = false;
                }
                if (cs_main.getInstance.getCs5Poker.autoSpinCount <= 0)
                {
                    cs_main.getInstance.getCs5Poker.AutoSpinSwitch = false;
                    cs_main.getInstance.getCs5Poker.isAutoSpin = false;
                    _isAutoIsWant = false;
                    btnColl[0].enabled = true;
                    btnColl[2].enabled = true;
                    buttonMark[0].enabled = false;
                    buttonMark[2].enabled = false;
                    btnStartColl.enabled = true;
                    btnStartMark.enabled = false;
                    btnPayTableColl.enabled = true;
                    btnPayTableMark.enabled = false;
                    initAutoSpinCount(false);
                }
                setStartGambleBtnVis(false);
                break;
            // The three deal-phase states mask Bet, Auto and AI and show the DEAL sprite with
            // titles 1, 2 and 3.
            case cs_5Poker_main.gameState.PEEPORDEAL:
                setButtonEnable(false);
                changeGameWords((int)activeType.DEAL, 1);

                break;
            case cs_5Poker_main.gameState.CHANGEORDEAL:
                setButtonEnable(false);
                changeGameWords((int)activeType.DEAL, 2);

                break;
            case cs_5Poker_main.gameState.HOLDORDEAL:
                setButtonEnable(false);
                changeGameWords((int)activeType.DEAL, 3);

                break;
            // GAMBLEORWIN shows COLLECT with title 4. When isJpBegin is set, Start and PayTable
            // are masked as well.
            case cs_5Poker_main.gameState.GAMBLEORWIN:
                setButtonEnable(false);
                changeGameWords((int)activeType.COLLECT, 4);
                if (cs_main.getInstance.getCs5Poker.isJpBegin)
                {
                    btnStartColl.enabled = false;
                    btnStartMark.enabled = true;
                    btnPayTableColl.enabled = false;
                    btnPayTableMark.enabled = true;
                }
                break;
            default:
                Debug.Log("error game state!!");
                break;
        }
    }

    /// <summary>
    /// Enables only the start sprite at buttonType and the title at titleType. Title 0 is skipped,
    /// so passing 0 hides every title. While auto play runs, Start and PayTable are masked here
    /// too.
    /// </summary>
    private void changeGameWords(int buttonType, int titleType)
    {
        for (int i=0;i < buttonStart.Length;i++)
        {
            if(i == buttonType)
            {
                buttonStart[i].enabled = true;
            }
            else
            {
                buttonStart[i].enabled = false;
            }
        }

        for (int i=0;i < TopTitle.Length;i++)
        {
            if(i == titleType)
            {
                if (i == 0)
                {
                    continue;
                }

                TopTitle[i].enabled = true;
            }
            else
            {
                TopTitle[i].enabled = false;
            }
        }

        if(cs_main.getInstance.getCs5Poker.AutoSpinSwitch)
        {
            btnStartMark.enabled = true;
            btnStartColl.enabled = false;
            btnPayTableMark.enabled = true;
            btnPayTableColl.enabled = false;
        }
    }

    public void changePeepCoin(int _peepCount)
    {
        // The sprite name is the prefix with the peep count appended, so 2 selects
        // "vpk_magnifier_mun2".
        PeepCount.spriteName = "vpk_magnifier_mun" + _peepCount;
    }

    /// <summary>
    /// Advances SelectMode one step and swaps the visible sprite. With auto play on, MAXNUM and
    /// ODDS alternate. With it off, the cycle is NONE, MAXNUM, ODDS and back to NONE. Any other
    /// value only logs.
    /// </summary>
    public void changeAIType()
    {
        cs_5Poker_control testcs52 = cs_main.getInstance.getCs5Poker;
        if(testcs52.AutoSpinSwitch)
        {
            switch(SelectMode) {
                case (int)selectMode.MAXNUM:
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[(int)selectMode.ODDS].enabled = true;
                    SelectMode = (int)selectMode.ODDS;
                    break;
                case (int)selectMode.ODDS:
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[(int)selectMode.MAXNUM].enabled = true;
                    SelectMode = (int)selectMode.MAXNUM;
                    break;
                default:
                    Debug.Log("error selectMode!!");
                    break;
            }
        }
        else
        {
            switch(SelectMode) { 
                case (int)selectMode.NONE:
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[(int)selectMode.MAXNUM].enabled = true;
                    SelectMode = (int)selectMode.MAXNUM;
                    break;
                case (int)selectMode.MAXNUM:
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[(int)selectMode.ODDS].enabled = true;
                    SelectMode = (int)selectMode.ODDS;
                    break;
                case (int)selectMode.ODDS:
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[(int)selectMode.NONE].enabled = true;
                    SelectMode = (int)selectMode.NONE;
                    break;
                default:
                    Debug.Log("error selectMode!!");
                    break;
            }
        }
    }

    /// <summary>
    /// Jumps straight to aiType; the same value returns at once. NONE during auto play becomes
    /// MAXNUM instead, and nothing changes if MAXNUM is already set. GAMBLE or unknown values only
    /// log.
    /// </summary>
    public void setAIType(int aiType)
    {
        cs_5Poker_control testcs52 = cs_main.getInstance.getCs5Poker;
        if(aiType == SelectMode)
        {
            return;
        }
        switch(aiType) {
            case (int)selectMode.NONE:
                if (testcs52.AutoSpinSwitch)
                {
                    if (SelectMode != (int)selectMode.MAXNUM)
                    {
                        buttonAI[SelectMode].enabled = false;
                        buttonAI[(int)selectMode.MAXNUM].enabled = true;
                        SelectMode = (int)selectMode.MAXNUM;
                    }
                }
                else
                {
                    buttonAI[SelectMode].enabled = false;
                    buttonAI[aiType].enabled = true;
                    SelectMode = aiType;
                }
                break;
            case (int)selectMode.MAXNUM:
            case (int)selectMode.ODDS:
                buttonAI[SelectMode].enabled = false;
                buttonAI[aiType].enabled = true;
                SelectMode = aiType;
                break;
            default:
                Debug.Log("error selectMode!!");
                break;
        }
    }

    public void createMagnifierAni(int _index)
    {
        // Effect methods look up the position by card index; the index must be 0 to 4 for the
        // position arrays.
        UnityEngine.Vector3 _pos = peepExPos[_index];
        _cardEx.showPeepEx (_pos);
    }

    public void creatCardLight(int _index)
    {
        UnityEngine.Vector3 _pos = cardExPos[_index];
        _cardEx.showPokerLightEx(_pos);
    }

    public void creatCardLight2(int _index)
    {
        UnityEngine.Vector3 _pos = cardExPos[_index];
        _cardEx.showPokerLightEx2(_index,_pos);
    }

    public void creatCardHold(int _index)
    {
        UnityEngine.Vector3 _pos = cardExPos[_index];
        _cardEx.showPokerHoldEx (_index, _pos);
    }

    public void creatCardChange(int _index)
    {
        UnityEngine.Vector3 _pos = cardExPos[_index];
        _cardEx.showPokerChangeEx (_index, _pos);
    }

    public void destoryTitleEx(int _index)
    {
        // Destroys the lingering effect stored for that card, whether it came from change, hold or
        // the second light.
        _cardEx.destoryGoAni(_index);
    }

    public void destoryAllTitleEx()
    {
        _cardEx.destoryAllGoAni ();
    }

    /// <summary>
    /// true enables every UIButton on Start and on Bet, Auto and AI, clears the three marks and
    /// enables the three colliders. false does the reverse. The Start collider and the Start and
    /// PayTable marks are left unchanged.
    /// </summary>
    public void setButtonEnable(bool _bShow)
    {
        if(_bShow)
        {
            UIButton[] uibtnArr = btnStartColl.gameObject.GetComponents<UIButton>();
            foreach(UIButton btn in uibtnArr)
            {
                btn.enabled = true;
            }
            for (int i=0;i < buttonMark.Length;i++)
            {
                buttonMark[i].enabled = false;
                btnColl[i].enabled = true;
                UIButton[] uibtnArr1 = btnColl[i].gameObject.GetComponents<UIButton>();
                foreach(UIButton btn1 in uibtnArr1)
                {
                    btn1.enabled = true;
                }
            }
        }
        else
        {
            UIButton[] uibtnArr = btnStartColl.gameObject.GetComponents<UIButton>();
            foreach(UIButton btn in uibtnArr)
            {
                btn.enabled = false;
            }
            for (int i=0;i < buttonMark.Length;i++)
            {
                buttonMark[i].enabled = true;
                btnColl[i].enabled = false;
                UIButton[] uibtnArr1 = btnColl[i].gameObject.GetComponents<UIButton>();
                foreach(UIButton btn1 in uibtnArr1)
                {
                    btn1.enabled = false;
                }
            }
        }
    }

    public void setStartBtnAniEnable(bool _bShow)
    {
        // Shows or hides the animated start effect sprite (buttonStartEx[1]).
        buttonStartEx[1].enabled = _bShow;
    }

    /// <summary>
    /// Shows only the gamble sprite. When auto play is off, the mark is removed at once and the
    /// collider is enabled after a one-second HOTween interval, so it stays as it was for that
    /// second. When auto play is on, the button is masked.
    /// </summary>
    public void showGambleBtn()
    {
        buttonAI[(int)selectMode.GAMBLE].enabled = true;
        buttonAI[(int)selectMode.MAXNUM].enabled = false;
        buttonAI[(int)selectMode.NONE].enabled = false;
        buttonAI[(int)selectMode.ODDS].enabled = false;
        if(!cs_main.getInstance.getCs5Poker.AutoSpinSwitch)
        {
            buttonMark[2].enabled = false;
            //設定GAMBLE delay時間
            Holoville.HOTween.Sequence mySeqA = null;
            mySeqA = new Sequence(new SequenceParms().AutoKill(true));
            mySeqA.AppendInterval(1);
            mySeqA.AppendCallback(setGambleVisible, new object[] {(bool)true});
            mySeqA.Play();
        }
        else
        {
            buttonMark[2].enabled = true;
            btnColl[2].enabled = false;
        }
    }

    private void setGambleVisible(TweenEvent data)
    {
        // Reads the bool packed as the first element of the callback parameters by showGambleBtn.
        bool _bShow = (bool)((object[])data.parms)[0];
        btnColl[2].enabled = _bShow;
    }

    /// <summary>
    /// Acts only while the gamble sprite is showing, so it cannot unmask the button in an AI-mode
    /// state.
    /// </summary>
    public void setGambleBtnVis(bool _bShow)
    {
        if(buttonAI[(int)selectMode.GAMBLE].enabled)
        {
            buttonMark[2].enabled = !_bShow;
            btnColl[2].enabled = _bShow;
        }
    }

    public void setStartGambleBtnVis(bool _bShow)
    {
        // Unlike setGambleBtnVis, this first forces the gamble sprite on and then masks or unmasks
        // the button.
        buttonAI[(int)selectMode.GAMBLE].enabled = true;
        buttonMark[2].enabled = !_bShow;
        btnColl[2].enabled = _bShow;
    }

    public void setStartBtnVis(bool _bShow)
    {
                // Both helpers keep mark and collider opposite: showing clears the mark and
                // enables the collider.
                btnStartMark.enabled = !_bShow;
                btnStartColl.enabled = _bShow;
    }

    public void setPayTableBtnVis(bool _bShow)
    {
        btnPayTableMark.enabled = !_bShow;
        btnPayTableColl.enabled = _bShow;
    }

    /// <summary>
    /// These toggle only the Start and PayTable colliders, leaving their mark sprites as they are.
    /// </summary>
    public void openControlBtn()
    {
        BtnStart.GetComponent<BoxCollider>().enabled = true;
        BtnPayTable.GetComponent<BoxCollider>().enabled = true;
    }

    public void closeControlBtn()
    {
        BtnStart.GetComponent<BoxCollider>().enabled = false;
        BtnPayTable.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Clones the peep template under the given card transform at the fixed offset (10, -35, -2),
    /// keeping the template's rotation and scale, and stores it in the card's slot.
    /// </summary>
    public void createPeepObj(int _index, UnityEngine.Transform _tran)
    {
        GameObject go;
        go = (GameObject)(GameObject.Instantiate(peepPrefab));
        go.transform.parent = _tran;
        go.transform.localPosition = new Vector3(10, -35, -2);
        go.transform.localRotation = peepPrefab.transform.localRotation;
        go.transform.localScale = peepPrefab.transform.localScale;
        peepListGo[_index] = go;
    }

    public void destoryAllPeep()
    {
        // Destroys whatever each of the five slots holds; the slots themselves are not cleared.
        for (int i=0;i< peepListGo.Length;i++)
        {
            GameObject.Destroy(peepListGo[i]);
        }
    }

    public void destoryPeep(int _index)
    {
        GameObject.Destroy(peepListGo[_index]);
    }

    /// <summary>
    /// The change overlay sits at (0, -50, 0) under the card with unit scale. Its rotation is taken
    /// from the peep template.
    /// </summary>
    public void createChangeObj(int _index, UnityEngine.Transform _tran)
    {
        GameObject go;
        go = (GameObject)(GameObject.Instantiate(changePrefab));
        go.transform.parent = _tran;
        go.transform.localPosition = new Vector3(0, -50, 0);
        go.transform.localRotation = peepPrefab.transform.localRotation;
        go.transform.localScale = Vector3.one;
        changeListGo[_index] = go;
    }

    public void destoryAllChange()
    {
        for (int i=0;i < peepListGo.Length;i++)
        {
            GameObject.Destroy(changeListGo[i]);
        }
    }

    public void destoryChange(int _index)
    {
        GameObject.Destroy(changeListGo[_index]);
    }

    /// <summary>
    /// Codes 7 to 12 and 30 each clone their banner prefab. 13 only masks the gamble button, and
    /// any other code logs an error. A banner is placed at (0, -450, 0) under the panel and
    /// destroyed after 2 seconds.
    /// </summary>
    public void showOtherAward(int _otherAwardType)
    {
        GameObject _otherAward = null;
        switch(_otherAwardType) {
        case 7: //FULLHOUSE
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_FullHouse));
            break;
        case 8:
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_FLUSH));
            break;
        case 9:
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_STRAIGHT));
            break;
        case 10:
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_3ofakind));
            break;
        case 11:
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_TwoPairs));
            break;
        case 12:
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_HighPair));
            break;
        case 30:
            _otherAward = (GameObject)(GameObject.Instantiate(_prefab_Award_BonusGame));
            break;
        case 13:
            //take gamble card
            setGambleBtnVis(false);
            break;
        default:
            Debug.LogError("error award: " + _otherAwardType);
            break;
        }

        if (_otherAward != null)
        {
            _otherAward.transform.parent = _panelGameObj.transform;
            _otherAward.transform.localPosition = new Vector3(0, -450, 0);
            _otherAward.transform.localEulerAngles = Vector3.zero;
            _otherAward.transform.localScale = Vector3.one;
            GameObject.Destroy(_otherAward, 2);
        }
    }

    public void changeMode(bool isFull)
    {
    }

    /// <summary>
    /// Runs its body only while the FIRST skip flag is false. The first call sets the flag, hides
    /// the hint and reports AUTO_SKIP_FLAG_FIRST with value 1; later calls do nothing.
    /// </summary>
    public void ShowFirstAutoSkipHinetComplete()
    {
        if(!_game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.FIRST])
        {
            _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.FIRST] = true;
            _object_first_auto_skip.SetActive(false);
            cs_net_sender.getInstance.sendClientAction(42, AUTO_SKIP_FLAG_FIRST, 1);
        }
    }

    /// <summary>
    /// Flips the flag for the given code and shows the tick for the new value. It sends the code
    /// with 1 for on and 0 for off; for example, big win going from false to true sends (42, 4, 1).
    /// The bonus toggle sets BONUS_GOD_FORTUNE and CHRISTMAS_GIFTS to the same new value. A code
    /// not in the switch changes no flag but still shows the tick and sends 1.
    /// </summary>
    private void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject tickObj = gObj.transform.Find("sprite_tick").gameObject;
        bool tickState = false;

        switch(defExFlag)
        {
            case AUTO_SKIP_FLAG_BIG_WIN:
                tickState = _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BIG_WIN];
                _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BIG_WIN] = (!tickState);
                break;
            case AUTO_SKIP_FLAG_BONUS:
                tickState = _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BONUS];
                _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BONUS] = (!tickState);
                _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.BONUS_GOD_FORTUNE] = (!tickState);
                _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.CHRISTMAS_GIFTS] = (!tickState);
                break;
            case AUTO_SKIP_FLAG_FREE_SPIN:
                tickState = _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.FREE_SPIN];
                _game_control.isAutoSpinSkip[(int)cs_game_control.AutoSpinType.FREE_SPIN] = (!tickState);
                break;
        }

        tickObj.SetActive(!tickState);
        // 傳送
        cs_net_sender.getInstance.sendClientAction(42, (int)defExFlag, (tickState ? 0 : 1));
    }

    /****************************************************\
     * sub class function
    */

    private class cardEffect
    {
        /// <summary>
        /// The templates are inactive scene objects. Each effect is a clone parented to the panel,
        /// so the templates themselves are never changed.
        /// </summary>
        private GameObject PeepEffect;
        private GameObject PokerChangeEffect;
        private GameObject PokerHoldEffect;
        private GameObject PokerLightEffect;
        private GameObject PokerLightEffect2;
        private Transform parent;

        /// <summary>
        /// Slots per card for the effects that stay until destroyed: change, hold and the second
        /// light. Peep and first-light effects destroy themselves after 2 and 0.7 seconds and are
        /// not stored.
        /// </summary>
        private GameObject[] goTitle = new GameObject[5];

        /// <summary>
        /// Reads the templates by position, so the array must be in V_Create's order: peep, change,
        /// hold, light, light2.
        /// </summary>
        public cardEffect(GameObject[] _go, Transform _parent)
        {
            PeepEffect = _go[0];
            PokerChangeEffect = _go[1];
            PokerHoldEffect = _go[2];
            PokerLightEffect = _go[3];
            PokerLightEffect2 = _go[4];
            parent = _parent;
        }

        public void showPeepEx(Vector3 _pos)
        {
            GameObject tempGo = bindEffect(PeepEffect, _pos);
            tempGo.SetActive(true);
            GameObject.Destroy(tempGo, 2);
        }

        public void showPokerChangeEx(int cardID, Vector3 _pos)
        {
            GameObject tempGo = bindEffect(PokerChangeEffect, _pos);
            tempGo.SetActive(true);
            goTitle [cardID] = tempGo;
        }

        public void showPokerHoldEx(int cardID, Vector3 _pos)
        {
            GameObject tempGo = bindEffect(PokerHoldEffect, _pos);
            tempGo.SetActive(true);
            goTitle [cardID] = tempGo;
        }

        public void showPokerLightEx(Vector3 _pos)
        {
            GameObject tempGo = bindEffect(PokerLightEffect, _pos);
            tempGo.SetActive(true);
            GameObject.Destroy(tempGo, 0.7f);
        }

        /// <summary>
        /// Unlike change and hold, this first destroys any effect already in the card's slot, so
        /// the new light replaces it instead of stacking.
        /// </summary>
        public void showPokerLightEx2(int cardID, Vector3 _pos)
        {
            if(goTitle[cardID] != null)
            {
                destoryGoAni(cardID);
            }
            GameObject tempGo = bindEffect(PokerLightEffect2, _pos);
            tempGo.SetActive(true);
            goTitle [cardID] = tempGo;
        }

        public void destoryGoAni(int _index)
        {
            GameObject.Destroy(goTitle[_index]);
        }

        public void destoryAllGoAni()
        {
            for (int i=0;i< goTitle.Length;i++)
            {
                GameObject.Destroy(goTitle[i]);
            }
        }

        /// <summary>
        /// Instantiating an inactive template gives an inactive clone, which is why every caller
        /// calls SetActive(true). The clone takes the given position and the template's rotation
        /// and scale.
        /// </summary>
        private GameObject bindEffect (GameObject _go, Vector3 _pos)
        {
            GameObject tempGo = (GameObject)(GameObject.Instantiate(_go));
            tempGo.transform.parent = parent;
            tempGo.transform.localPosition = _pos;
            tempGo.transform.localRotation = _go.transform.localRotation;
            tempGo.transform.localScale = _go.transform.localScale;
            return tempGo;
        }

    }
}
