/*
 * Runs the bottom menu of a slot machine screen built on NGUI. V_Create binds the buttons, labels
 * and combo sprites and loads the auto-skip panel prefabs. V_OnNguiWndEvent sends clicks, presses
 * and bet drags to the cs_slot_main and cs_game_control singletons, and V_OnNguiBridge reacts to
 * game-state notifications, most of them only for the local player's seat. A combo moves through
 * three notifications: STATE_ADD_COMBO_BAR stores the count, STATE_ADD_COMBO_COUNT draws the power
 * bar and label, and STATE_GET_WIN flies the star. When the flight completes, setComboWinNum sends
 * any free-spin-over message that was held back. The _isShowComboStar flag is read by both
 * resetMatch4Win and a one-shot timer, so whichever runs first sends action 9 and clears it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;//啟用串列
using System.Timers;
using Holoville.HOTween;

/// <summary>
/// Builds on cs_ngui_nineSquare_menu by overriding its V_ hooks and its button, bet and auto-spin
/// helpers. All child lookups use paths fixed in V_Create and changeMode, so renaming prefab
/// children breaks the bindings.
/// </summary>
public class cs_ngui_diamondstardust_menu : cs_ngui_nineSquare_menu
{
    // 是否顯示除以星的combo獎金
    private bool _isShowComboStar = false;
    #region 宣告
    GameObject _btn_spin;//旋轉
    GameObject _btn_spinStop;//停掉
    GameObject _btn_fastSpin;//快速旋轉
    GameObject _btn_auto;//自動
    /// <summary>
    /// Four digit sprites for the auto-spin count. Index 0 holds the ones digit, because
    /// setAutoSpinCount fills digits from the least significant end. This is why counts above 9999
    /// are rejected.
    /// </summary>
    GameObject[] _auto_number = null;//自動次數
    GameObject _btn_gamble;//堵大小
    GameObject _btn_bet;//線豪注 
    GameObject _btn_paytable;//賠率表

    /// <summary>
    /// Null until the first free-spin count arrives. setFreeSpinNum destroys it and builds a new
    /// one on every call.
    /// </summary>
    GameObject _label_free_spin = null;      //剩下幾次dispose 次數秀出來
    GameObject _object_free_spin;   //包含次數的整個背景

    UISprite _sprite_light_1;       //模糊背景
    UISprite _sprite_light_2;
    private GameObject _obj_auto_skip;
    /// <summary>
    /// Long-press controller on the auto-skip panel. A press on the auto button starts its count
    /// and the release stops it, but only while auto mode is off. Its show-complete callback marks
    /// the first-time hint as seen.
    /// </summary>
    private FenmeRel_LongPressController _LPC;
    private GameObject _btn_skip_big_win;
    private GameObject _btn_skip_free_spin;
    private GameObject _btn_skip_bonus_game;
    private GameObject _obj_first_auto_skip;

    cs_game_control _game_control;
    GameObject _dragHintH;
    GameObject _dragHintHArr0;
    GameObject _dragHintHArr1;
    /// <summary>
    /// World-space x of the touch when the bet button was pressed. Each drag frame measures against
    /// this value, not against the previous frame.
    /// </summary>
    float _dragStartX;
    float _dragStartY;
    /// <summary>
    /// Bet index at the moment of the press. The drag adds whole steps to it.
    /// </summary>
    int _dragStartVal;

    GameObject _btn_hold1;
    GameObject _btn_hold2;
    GameObject _btn_hold3;


    //符合4個線贏分
    private UILabel _label_win_match4;
    /// <summary>
    /// Resting local position of the floating win label, captured once in V_Create. resetMatch4Win
    /// restores it, so every relative 50-unit rise starts from the same spot.
    /// </summary>
    private Vector3 _pos_match4_win;
    
    //顯示數值
    private UILabel _label_bet;
    private UILabel _label_line;
    private UILabel _label_total;
    private UILabel _label_win;

    /// <summary>
    /// Toggled by SetFastSpin and passed to onSpin on every spin click.
    /// </summary>
    bool _isFastSpin = false;
    //是否轉全滿版
    private bool _isFull = false;

    #endregion
    #region Combo
    private UISprite _spPowerBar;
    private GameObject _comboLabel, _comboNumber, _combolNumberTens, _combolNumberOnes, _comboBg;

    private UISprite _spComboText;//Combo文字 (ex. xCOMBO)

    private GameObject _power_bar;//替換正常bar超級bar
    private GameObject _powerStarBg, _powerStarFrame, _power_star_background;//星星背景物件
    private GameObject _powerStar, _powerStarIcon, _comboMul;

    private UISpriteAnimation _spPowerStarAnimation;//獎金倍數的星星
    private UISprite _spComboMul;
    /// <summary>
    /// False while a combo star is in flight. During that time STATE_SHOW_COMBO_FINISH stores the
    /// free-spin-over arguments instead of posting message 60. setComboWinNum sets the flag back to
    /// true and posts the stored message.
    /// </summary>
    private bool _isShowComboFinish = true;

    private GameObject _star_bg_full;
    // 連續拿獎時，在星星旁顯示的combo數字
    private GameObject _powerStarComboMul;
    private UISprite _spStarComboMul;
    //Combo專用 對應星星的高度用

    private int match4LineNum = 10;

    /// <summary>
    /// Only the length of this array (6) is read, as the upper bound in setPowerBarThumb.
    /// </summary>
    private int[] _thumbPosY = new int[] { -180, -104, -28, 48, 124, 200 };
    /// <summary>
    /// Power bar height for each combo count from 0 to 5, rising 98 px per step. For example, a
    /// combo count of 3 gives 294 px, and any count of 6 or more is held at 490.
    /// </summary>
    private int[] _powerBarHeight = new int[] { 0, 98, 196, 294, 392, 490 };
    //紀錄拿到湊框次
    private int _combo_num = 0;
    /// <summary>
    /// Free spin totals held back while a combo animation runs. A value of 0 means no message is
    /// waiting.
    /// </summary>
    private int _FreeSpinEndSpinTimes = 0;
    private double _FreeSpinEndSpinInCome = 0;
    #endregion

    #region 外框

    /// <summary>
    /// Moved and resized by changeMode when the layout switches between full and normal.
    /// </summary>
    private GameObject _power_bar_outside;

    #endregion
    /// <summary>
    /// Attaching to GameStateObs here routes game-state notifications into V_OnNguiBridge for the
    /// whole life of the menu.
    /// </summary>
    public cs_ngui_diamondstardust_menu()
    {
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);//設定觀察
    }
    /// <summary>
    /// The order of steps matters. _game_control must be set before isAutoSpinSkip is read, every
    /// combo object must be bound before inItComboSetting runs, and the draw order is set last.
    /// </summary>
    protected override void V_Create()
    {
        _game_control = cs_main.getInstance.getCsGc;
        _btn_spin = bindGameObject("menu_button_4/button_spin");
        _btn_spinStop = bindGameObject("menu_button_4/button_spinStop");
        _btn_auto = bindGameObject("menu_button_2/button_auto");

        // Setting transform.parent keeps the world position, so the prefab's local position, scale
        // and rotation are copied back afterwards to restore its layout under the new parent.
        GameObject obj_auto_skip = GMethod.loadPrefab("_prefab/ngui/autoSkip/object_auto_skip");
        _obj_auto_skip = (GameObject)GameObject.Instantiate(obj_auto_skip);
        _obj_auto_skip.transform.parent = _btn_auto.transform.parent.transform;
        _obj_auto_skip.transform.localPosition = obj_auto_skip.transform.localPosition;
        _obj_auto_skip.transform.localScale = obj_auto_skip.transform.localScale;
        _obj_auto_skip.transform.localRotation = obj_auto_skip.transform.localRotation;

        _btn_skip_big_win = _obj_auto_skip.transform.Find("button_skip_big_win").gameObject;
        // The tick on each skip button mirrors isAutoSpinSkip entries 1, 4 and 6. SetAutoSkipFlag
        // toggles the same entries for the big-win, free-spin and bonus-game buttons.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[1]);
        _btn_skip_free_spin = _obj_auto_skip.transform.Find("button_skip_free_spin").gameObject;
        _btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[4]);
        _btn_skip_bonus_game = _obj_auto_skip.transform.Find("button_skip_bonus_game").gameObject;
        _btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[6]);
        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        _LPC.SetShowCompleteCallBack(ShowFirstAutoSkipHinetComplete);
        // Sets the two positions the long-press panel moves between. changeMode later resets them,
        // using a second y of -154 in full mode and -85 in normal mode.
        _LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -85, 0));

        GameObject first_auto_skip = GMethod.loadPrefab("_prefab/ngui/autoSkip/anchor_first_auto_skip_hint");
        _obj_first_auto_skip = (GameObject)GameObject.Instantiate(first_auto_skip);
        _obj_first_auto_skip.transform.parent = _btn_auto.transform;
        _obj_first_auto_skip.transform.localPosition = first_auto_skip.transform.localPosition;
        _obj_first_auto_skip.transform.localScale = first_auto_skip.transform.localScale;
        _obj_first_auto_skip.transform.localRotation = first_auto_skip.transform.localRotation;
        // The first-time hint shows only while isAutoSpinSkip[8] is unset. It is also hidden at a
        // tournament machine whose FirstTournamentSpin preference has never been stored, where
        // GetInt returns the -1 default.
        if (_game_control.isAutoSpinSkip[8])
        {
            _obj_first_auto_skip.SetActive(false);
        }
        else
        {
            _obj_first_auto_skip.SetActive(true);
            int isTournament = _game_control.getMachineConfig.isTournament;
            if (isTournament == 1 && PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
            {
                _obj_first_auto_skip.SetActive(false);
            }
        }

        _btn_fastSpin = bindGameObject("menu_button_1/button_fastspin");
        _btn_gamble = bindGameObject("menu_button_1/button_gamble");
        _btn_bet = bindGameObject("menu_button_1/button_bet");
        _btn_paytable = bindGameObject("menu_button_1/button_paytable");

        _btn_hold1 = bindGameObject("menu_button_3/button_hold_1");
        _btn_hold2 = bindGameObject("menu_button_3/button_hold_2");
        _btn_hold3 = bindGameObject("menu_button_3/button_hold_3");

        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");

        // With four digit objects, setAutoSpinCount can show at most 9999.
        _auto_number = new GameObject[4];
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);
        }

        _label_bet = bindLabel("menu_info/label_bet_num");

        _label_line = bindLabel("menu_info/label_line_num");
        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");
        _label_win_match4 = bindLabel("menu_info/winMatch4/label_win_match4");
        // Hidden until setWinNum or setComboWinNum shows a positive amount.
        _label_win_match4.gameObject.SetActive(false);
        _pos_match4_win = _label_win_match4.transform.localPosition;
        _spPowerBar = bindSprite("panel_ui/power_bar/power_bar_inside");
        
        // The line count label is fixed at match4LineNum and is not updated anywhere else in this
        // class.
        _label_line.text = match4LineNum.ToString();

        _comboLabel = bindGameObject("panel_ui/combo_label");
        _comboNumber = bindGameObject("panel_ui/combo_label/number");
        _combolNumberTens = bindGameObject("panel_ui/combo_label/number/tens");
        _combolNumberOnes = bindGameObject("panel_ui/combo_label/number/ones");
        _comboBg = bindGameObject("panel_ui/combo_label/background/bg");
        _spComboText = bindSprite("panel_ui/combo_label/label");

        _power_bar = bindGameObject("panel_ui/power_bar");
        _powerStarBg = bindGameObject("panel_ui/power_bar/power_star_bg");
        _powerStarFrame = bindGameObject("panel_ui/power_bar/power_star_bg");
        _power_star_background = bindGameObject("panel_ui/power_bar/power_star_background");
        _powerStar = bindGameObject("panel_ui/power_star/power_star");
        _powerStarIcon = bindGameObject("panel_ui/power_star/power_star_icon");
        _star_bg_full = bindGameObject("panel_ui/power_bar/power_star_bg_full");
        _power_bar_outside = bindGameObject("panel_ui/power_bar/power_bar_outside");
        _spPowerStarAnimation = _powerStar.GetComponent<UISpriteAnimation>();
        _comboMul = bindGameObject("panel_ui/power_star/comboMul");
        _spComboMul = bindSprite("panel_ui/power_star/comboMul");

        //星星combo顯示
        _powerStarComboMul = bindGameObject("panel_ui/power_star_comboMul");
        _spStarComboMul = bindSprite("panel_ui/power_star_comboMul/comboMul");

        // Runs while _isFull is still false, so the star's parent starts at the normal position of
        // x -665.
        inItComboSetting();
        _object_free_spin = bindGameObject("free_spin_info");
        _object_free_spin.SetActive(false);

        _sprite_light_1 = bindSprite("free_spin_info/Sprite(light)_1");
        _sprite_light_2 = bindSprite("free_spin_info/Sprite(light)_2");

        _sprite_light_1.alpha = 1;
        _sprite_light_2.alpha = 0;
        // Every language setting other than "tw" shifts the combo word, the number and the
        // background to fit a different word sprite.
        if (GMethod.getLanguageFileNameWithSpecialCase() != "tw")
        {
            _spComboText.gameObject.transform.localPosition = new Vector3(175,0,0);
            _comboNumber.transform.localPosition = new Vector3(-15, 0, 0);
            _comboBg.transform.parent.localPosition = new Vector3(15,0,0);
        }

        base.setOrder(DefNguiOrder.NINESQUARE_MENU);//設定層級
    }
    #region V_OnNguiWndEvent 按鈕事件
    /// <summary>
    /// The return value differs by event. A press returns e.value, so true on press and false on
    /// release, and it returns false early while the drag hint is showing. Clicks and drags return
    /// true.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if(e.evnetType == NguiEventType.onClick)//如果是點擊
        {
            // Any click closes the top-bar menu and dismisses the first-time auto-skip hint before
            // the click is handled.
            cs_slot_main.getInstance.getNguiTopBar.setMenuActive(false);
            if (_obj_first_auto_skip.activeSelf)
            {
                _obj_first_auto_skip.SetActive(false);
            }
            if (e.fromGameObj.Equals(_btn_spin))//如果來自按鈕 spin
            {
                if (_btn_spin.GetComponent<UIButton>().isEnabled)
                    cs_slot_main.getInstance.onSpin(false, _isFastSpin);//按下旋轉按鈕
            }
            else if (e.fromGameObj.Equals(_btn_spinStop))//如果來自按鈕 spinStop
            {
                if (_btn_spinStop.GetComponent<UIButton>().isEnabled)
                    ;//按下停止按鈕
            }
            else if (e.fromGameObj.Equals(_btn_auto))//如果來自按鈕 autoSpin
            {
                // The auto button toggles. It turns auto on only when auto is off and the VIP auto
                // count is positive, and every other case turns auto off. For example, a tap with
                // autoSpinCount at 0 and auto off goes to the else branch and resets the digit
                // display.
                if (_btn_auto.GetComponent<UIButton>().isEnabled)
                    if (_game_control != null)
                    {
                        // 還沒開啟自動模式的情況下，才到自動次數選擇
                        if (!_game_control.AutoSpinSwitch && _game_control.autoSpinCount > 0)
                        {
                            //按下自動按鈕(做事前要換的遊戲內狀態)
                            initAutoSpinCount(true);
                            // The switch is set before the spin state is checked, so a second
                            // quick tap sees AutoSpinSwitch as true and takes the off branch.
                            _game_control.AutoSpinSwitch = true; //修正狂按自動的時候
                            _game_control.AutoSpinTimer = 0;
                            //避免進療癒先點到自動
                            if (!_game_control.isSpin)
                            {
                                // isAutoSpin is raised only when no spin is running, which leaves
                                // a spin already in progress alone.
                                _game_control.isAutoSpin = true;//讓他下一次跑一次動畫
                            }
                        }
                        else
                        {
                            _game_control.AutoSpinSwitch = false;
                            initAutoSpinCount(false);
                        }
                    }
            }
            else if (e.fromGameObj.Equals(_btn_fastSpin))//如果來自按鈕 fast
            {
                if (_btn_fastSpin.GetComponent<UIButton>().isEnabled)
                    SetFastSpin(!_isFastSpin);//按下快速
            }
            else if (e.fromGameObj.Equals(_btn_gamble))//如果來自按鈕 Gamble
            {
                // A gamble request is sent only while the network reports a connection. Otherwise
                // the click does nothing.
                if (_btn_gamble.GetComponent<UIButton>().isEnabled)
                    if (cs_net_sender.getInstance.isNetConnected())
                    {
                        cs_net_sender_slots.getInstance.sendAction(6, 0, 0);
                    }
            }
            else if (e.fromGameObj.Equals(_btn_bet))//如果來自按鈕 Bet
            {
                if(_btn_bet.GetComponent<UIButton>().isEnabled)
                    cs_slot_main.getInstance.upBetNumber();
            }
            else if (e.fromGameObj.Equals(_btn_paytable))//如果來自按鈕 Paytable
            {
                if (_btn_paytable.GetComponent<UIButton>().isEnabled)
                    cs_slot_main.getInstance.showPaytable();
            }
            else if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                // The flag code and the state entry differ. Code 4 toggles isAutoSpinSkip[1].
                // Returning here skips the HidePanel call below, so the skip panel stays open
                // while its options are ticked.
                SetAutoSkipFlag(4, _btn_skip_big_win);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_skip_bonus_game))
            {
                SetAutoSkipFlag(6, _btn_skip_bonus_game);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_skip_free_spin))
            {
                SetAutoSkipFlag(5, _btn_skip_free_spin);
                return true;
            }

            // Any click that reaches this point, including clicks on the buttons above, closes the
            // long-press panel if it is showing.
            if (_LPC.IsShowPanel)
            {
                _LPC.HidePanel();
            }
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            if ((bool)e.value == true)
            {
                // While a bet drag is in progress, presses on any button are ignored.
                if (_dragHintH.activeSelf)
                {
                    return false;
                }
                if (e.fromGameObj.Equals(_btn_auto))//如果來自按鈕 autoSpin
                {
                    if (_btn_auto.GetComponent<UIButton>().isEnabled)
                    {
                        SetPress(_btn_auto, true);
                        if (_game_control != null)
                        {
                            // 還沒開啟自動模式的情況下，長按自動才有動作
                            if (!_game_control.AutoSpinSwitch)
                            {
                                _LPC.StartLongPressCount();
                            }
                        }
                    }
                        

                }
                else if (e.fromGameObj.Equals(_btn_fastSpin))//如果來自按鈕 fast
                {
                    if (_btn_fastSpin.GetComponent<UIButton>().isEnabled)
                    {
                    }
                }
                else if (e.fromGameObj.Equals(_btn_gamble))//如果來自按鈕 gamble
                {
                    if (_btn_gamble.GetComponent<UIButton>().isEnabled)
                        SetPress(_btn_gamble, true);
                }
                else if (e.fromGameObj.Equals(_btn_bet))//如果來自按鈕 Bet
                {
                    if (_btn_bet.GetComponent<UIButton>().isEnabled)
                    {
                        SetPress(_btn_bet, true);

                        // A bet press starts drag mode. It records the touch x in world space and
                        // the current bet index, then shows the hint over the button. onDrag reads
                        // both values later.
                        _dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
                        _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                        _dragStartVal = cs_slot_main.getInstance.Current_bet_index;

                        _dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
                        _dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;

                        // e.value is true in this branch, so this shows the hint.
                        _dragHintH.SetActive((bool)e.value);
                    }
                }
                else if (e.fromGameObj.Equals(_btn_paytable))//如果來自按鈕 Paytable
                {
                    if (_btn_paytable.GetComponent<UIButton>().isEnabled)
                        SetPress(_btn_paytable, true);
                }
            }
            else// 如果是放開
            {
                if (e.fromGameObj.Equals(_btn_auto))//如果來自按鈕 autoSpin
                {
                    if (_btn_auto.GetComponent<UIButton>().isEnabled)
                    {
                        SetPress(_btn_auto, false);
                        if (_game_control != null)
                        {
                            // 還沒開啟自動模式的情況下，隨手長按自動後要放開
                            if (!_game_control.AutoSpinSwitch)
                            {
                                _LPC.StopLongPressCount();
                            }
                        }
                    }
                           
                }
                else if (e.fromGameObj.Equals(_btn_fastSpin))//如果來自按鈕 fast
                {
                    if (_btn_fastSpin.GetComponent<UIButton>().isEnabled)
                    {
                    }

                }
                else if (e.fromGameObj.Equals(_btn_gamble))//如果來自按鈕 gamble
                {
                    if (_btn_gamble.GetComponent<UIButton>().isEnabled)
                        SetPress(_btn_gamble, false);
                }
                else if (e.fromGameObj.Equals(_btn_bet))//如果來自按鈕 Bet
                {
                    if (_btn_bet.GetComponent<UIButton>().isEnabled)
                    {
                        SetPress(_btn_bet, false);
                        // Setting alpha to 0 hides the arrows while keeping their colour, and the
                        // next press turns their TweenAlpha back on.
                        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);

                        // e.value is false in this branch, so the hint is hidden and drag mode
                        // ends. Later onDrag events on the bet button then do nothing.
                        _dragHintH.SetActive((bool)e.value);
                    }
                }
                else if (e.fromGameObj.Equals(_btn_paytable))//如果來自按鈕 paytable
                {
                    if (_btn_paytable.GetComponent<UIButton>().isEnabled)
                        SetPress(_btn_paytable, false);
                }
            }
            return (bool)e.value;
        }
        else if (e.evnetType == NguiEventType.onDrag)
        {
            // bet
            if (e.fromGameObj.Equals(_btn_bet))//如果來自按鈕 Bet
            {
                if (_btn_bet.GetComponent<UIButton>().isEnabled)
                {
                    // Drags count only while the hint set by the press is active.
                    if (_dragHintH.activeSelf)
                    {
                        float xDiff = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX;
                        // FloorToInt turns the distance into whole bet steps. A move of 0.30 units
                        // to the right gives floor(2.48) = 2 steps up. A move of 0.05 units to the
                        // left gives floor(-0.41) = -1 step, so any move to the left drops at
                        // least one step.
                        int diffBetVal = Mathf.FloorToInt(xDiff / 0.121012f);
                        int betVal = _dragStartVal + diffBetVal;
                        // Only the lower bound is clamped here. The bet index cannot go below 0.
                        if (betVal < 0)
                        {
                            betVal = 0;
                        }
                        // goBetNumber runs only when the index actually changes, not on every drag
                        // frame.
                        if (betVal != cs_slot_main.getInstance.Current_bet_index)
                        {
                            cs_slot_main.getInstance.goBetNumber(betVal);
                        }
                    }
                }
            }
        }

        return true;
    }
    #endregion

    #region V_OnNguiBridge 跨系統
    /// <summary>
    /// Handles only GAME_STATE notifications. Most branches check args[0] against the local seat,
    /// so other players' events leave this menu unchanged.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            if (notify_kind == (int)gameStateKind.GAMMIC_TYPE_ND)
            {

            }
            else if (notify_kind == (int)gameStateKind.GAMMIC_TYPE_GAMBLE_HISTORY)
            {

            }
            else if (notify_kind == (int)gameStateKind.STATE_GET_WIN)
            {
                if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                {
                    // The argument layout is seat, line win, combo count, combo win and reward.
                    double wintamt = (double)(args[1]);//lSTWtAmt
                    int combo_num = (int)args[2];
                    double combo_wintamt = (double)args[3];
                    double reward = (double)args[4];
                    setWinNum(wintamt);
                    // 顯示Combo連線數
                    if (combo_num != 0)
                    {
                        // A nonzero combo marks the combo as unfinished and the star as pending.
                        // It then starts the 2-second fallback timer and sets off the star flight.
                        _isShowComboFinish = false;
                        _isShowComboStar = true;

                        StartDoubleCheckTimer();
                        ShowComboMul(combo_num, combo_wintamt);
                    }
                    // 顯示連線獎金
                    if (reward > 0)
                    {
                        // This runs after setWinNum, so the reward scroll is the last request sent
                        // to the win label.
                        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(reward, 0.1);
                    }
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_RETURN_OK_SPIN)
            {
                // After an ordinary spin is accepted, every button is disabled and then spin, bet,
                // paytable and fast spin are enabled again. Auto mode is switched off.
                hideAllButton();
                openSelectButton(true, new GameObject[] { _btn_bet, _btn_paytable, _btn_fastSpin });

                _game_control.AutoSpinSwitch = false;
                this.initAutoSpinCount(false);
            }
            else if (notify_kind == (int)gameStateKind.STATE_RETURN_AUTO_SPIN)
            {
                int seatId = (int)args[0];
                if (seatId == cs_player_self_data.getInstance.SeatID)
                {
                    hideAllButton();
                    // The argument layout is seat, start flag and remaining spin count.
                    bool start = (bool)args[1];
                    if (start)
                    {
                        int times = (int)args[2];
                        // A count of 0 or less turns auto off but is still passed on.
                        // setAutoSpinCount shows 0, and a negative count returns there without
                        // changing the digits.
                        if (times <= 0)
                        {
                            _game_control.AutoSpinSwitch = false;
                        }
                        this.setAutoSpinCount(true, times);
                    }
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_RETURN_OK_GAMBLE)
            {
                hideAllButton();
                // After a gamble, gamble replaces fast spin among the enabled buttons.
                openSelectButton(true, new GameObject[] { _btn_bet, _btn_paytable, _btn_gamble });
                this.initAutoSpinCount(false);
            }
            else if (notify_kind == (int)gameStateKind.STATE_FREESPIN_COUNT)
            {
                int seatId = (int)args[0];
                if (seatId == cs_player_self_data.getInstance.SeatID)
                {
                    // The remaining free spin count is args[1]. The panel is shown after its
                    // digits are rebuilt.
                    setFreeSpinNum((int)args[1]);
                    _object_free_spin.SetActive(true);
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_SHOW_RESULT_START_ANIME)
            {
                int seatId = (int)args[0];
                if (seatId == cs_player_self_data.getInstance.SeatID)
                {
                    _object_free_spin.SetActive(false);
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_IS_SHOWED_WIN || notify_kind == (int)gameStateKind.STATE_FREESPIN_OVER || notify_kind == (int)gameStateKind.STATE_BIG_WIN_FINISH)
            {
                int seatId = (int)args[0];
                if (seatId == cs_player_self_data.getInstance.SeatID)
                {
                    // Auto mode ends once it is switched off or its count is used up. Otherwise it
                    // keeps running after a win, free spin or big win.
                    if (!_game_control.AutoSpinSwitch || _game_control.autoSpinCount <= 0)
                    {
                        _game_control.AutoSpinSwitch = false;
                        this.initAutoSpinCount(false);
                    }
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_ADD_COMBO_BAR)
            {
                int seatId = (int)args[0];
                int currt_combo_num = (int)args[1];
                if (seatId == cs_player_self_data.getInstance.SeatID)
                {
                    // Only stores the count. The bar and label are drawn when
                    // STATE_ADD_COMBO_COUNT arrives.
                    _combo_num = currt_combo_num;
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_SHOW_COMBO_ICON)
            {
                int seatId = (int)args[0];
                if (seatId == cs_player_self_data.getInstance.SeatID)
                {
                    int previours_combo_num = (int)args[1];
                    int currt_combo_num = (int)args[2];
                    // All combo visuals are reset first. A current count of -1 also refreshes the
                    // win label without a floating amount and clears the stored count.
                    inItComboSetting();
                    if (currt_combo_num == -1)
                    {
                        setWinNum(0,false);
                        _combo_num = 0;
                    }

                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_ADD_COMBO_COUNT)
            {
                // Not filtered by seat. It draws whatever _combo_num was last stored for the local
                // seat.
                addComboCount();
            }
            else if (notify_kind == (int)gameStateKind.STATE_SHOW_COMBO_FINISH)
            {
                // Message 60 is posted at once only when no combo star is pending. Otherwise the
                // arguments are held until setComboWinNum posts them.
                if (_isShowComboFinish)
                {
                    cs_main.getInstance.getCsMM.addMessage(60, args, MsgUniqueType.NORMAL);//FreeSpinOverMessage
                }
                else
                {
                    int freeSpinTimes = (int)args[0];
                    double freeSpinInCome = (double)args[1];
                    _FreeSpinEndSpinTimes = freeSpinTimes;
                    _FreeSpinEndSpinInCome = freeSpinInCome;
                }
            }
            else if (notify_kind == (int)gameStateKind.STATE_SERVER_COMBO_BUNUS_END)
            {
                // Clearing the flag here means neither resetMatch4Win nor the timer sends action 9
                // for this combo.
                _isShowComboStar = false;
            }
        }
    }
    #endregion
    /// <summary>
    ///  設定freespin 剩餘幾次 
    /// </summary>
    /// <param name="num"></param>
    public override void setFreeSpinNum(int num)
    {
        // The previous number object is destroyed before the new one is built, so only one count
        // is ever shown.
        if(_label_free_spin != null)
        { 
            GameObject.Destroy(_label_free_spin); //刪除前一次的次數
            _label_free_spin = null;
        }
        if (_label_free_spin != null)
        {
            GameObject.Destroy(_label_free_spin);//刪除前一次的次數
            _label_free_spin = null;
        }
        // The new object is parented under the free spin panel with unit scale at a fixed offset,
        // and createNumber fills it with digit sprites.
        _label_free_spin = new GameObject();
        _label_free_spin.transform.parent = _object_free_spin.transform;
        _label_free_spin.transform.localScale = Vector3.one;
        _label_free_spin.transform.localPosition = new Vector3(-30f, 290f, 0f);
        createNumber("freespin", num, 5, _label_free_spin, 2);
    }
    #region V_postVisible
    protected override void V_postVisible(bool isVisible)
    {
        // Visibility is applied to the whole panel object, not to each widget.
        _panelGameObj.SetActive(isVisible);
    }
    #endregion
    #region V_Destroy:結束
    protected override void V_Destroy()
    {

    }
    #endregion
    #region openSelectButton  mode變0可開啟spin與指定按鈕
    /// <summary>
    /// Counterpart of hideAllButton. Each listed button has its first UIButton enabled. A listed
    /// object with no UIButton is activated instead. The spin button is shown or hidden by
    /// spin_btn.
    /// </summary>
    public override void openSelectButton(bool spin_btn, GameObject[] btn_buf)
    {
        _btn_spin.SetActive(spin_btn);
        for (int i = 0; i < btn_buf.Length; i++)
        {
            UIButton[] btns = btn_buf[i].GetComponents<UIButton>();
            if (btns.Length > 0)
                btns[0].isEnabled = true;
            else
                btn_buf[i].SetActive(true);
        }
    }
    #endregion
    #region hideAllButton 刪除全部按鈕
    /// <summary>
    /// Spin and stop are deactivated. Bet, gamble, paytable and the hold buttons stay visible but
    /// are disabled. Drag mode is also ended, so a bet drag cannot continue.
    /// </summary>
    public override void hideAllButton()
    {
        if (GameConfig.DEBUG)
            Debug.Log("hideAllButton.........................................");
        _btn_spin.SetActive(false);
        _btn_spinStop.SetActive(false);

        GameObject[] hideObjs = null;
        hideObjs = new GameObject[]{ _btn_bet, _btn_gamble, _btn_paytable,
                                         _btn_hold1, _btn_hold2, _btn_hold3};
        for (int i = 0; i < hideObjs.Length; i++)
        {
            UIButton[] btns = hideObjs[i].GetComponents<UIButton>();
            if (btns.Length > 0)
                btns[0].isEnabled = false;
            else
                hideObjs[i].SetActive(false);
        }
        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintH.SetActive(false);
    }
    #endregion

    #region initAutoSpinCount
    public override void initAutoSpinCount(bool start)
    {
        // The starting auto count comes from the VIP table for the player's current VIP level.
        cs_vip_factor_data_xml vipData = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
        this.setAutoSpinCount(start, vipData.AutoSpinCount);
    }
    #endregion

    #region setAutoSpinCount 指定自動次數
    public override void setAutoSpinCount(bool start, int num)
    {
        // Only 0 to 9999 fit the four digit objects. Values outside that range leave the display
        // unchanged.
        if (num > 9999 || num < 0)
            return;
        List<int> numBuf = new List<int>();
        int temp = num;
        int showNum = 0;
        // The loop checks after dividing, so 0 still yields one digit. For example, 305 gives
        // numBuf [5, 0, 3] and showNum 3.
        while (true)
        {
            numBuf.Add(temp % 10);
            temp /= 10;
            ++showNum;
            if (temp == 0)
                break;
        }

        // All digits are hidden first, so a shorter count does not leave old high digits visible.
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i].SetActive(false);
        }
        for (int i = 0; i < showNum; i++)
        {
            _auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + numBuf[i];
            _auto_number[i].SetActive(true);
        }

        // The word sprite switches between the started and stopped art. MakePixelPerfect then
        // sizes the widget to the new sprite.
        UISprite sprBtn = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
        if (start)
            sprBtn.spriteName = "word_btn_6_2";
        else
            sprBtn.spriteName = "word_btn_6_1";
        sprBtn.MakePixelPerfect();

        // allChange false -> 原本縮字
        if (!GameConfig.AUTO_STYLE_ALL_CHANGE)
        {
            // In this layout, one to three digits are shown at full scale and placed right to
            // left, with index 0 (the ones digit) on the right. Four digits are squeezed to 0.88
            // width and the label is narrowed to 70.
            for (int i = 0; i < _auto_number.Length; i++)
            {
                _auto_number[i].transform.localScale = Vector3.one;
            }
            float posY = 15f;
            switch (showNum)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(40f, posY, 0f);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(55f, posY, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(25f, posY, 0f);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(65f, posY, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(40f, posY, 0f);
                    _auto_number[2].transform.localPosition = new Vector3(15f, posY, 0f);
                    break;
                case 4:

                    for (int i = 0; i < _auto_number.Length; i++)
                    {
                        _auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);
                    }
                    _auto_number[0].transform.localPosition = new Vector3(68f, posY, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(46.5f, posY, 0f);
                    _auto_number[2].transform.localPosition = new Vector3(25f, posY, 0f);
                    _auto_number[3].transform.localPosition = new Vector3(3.5f, posY, 0f);
                    UIWidget lblWidget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
                    // Only the four-digit case narrows the label in this layout.
                    lblWidget.SetDimensions(70, lblWidget.height);
                    break;
            }
        }
        else
        {
         

            // 一律用高縮，但需調整寬度
            for (int i = 0; i < _auto_number.Length; i++)
            {
                // This layout always squeezes the digits and sets the label width to 70. Digits
                // sit 21.5 apart and are centred by count. For example, three digits go at x 57,
                // 35.5 and 14.
                _auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);
            }
            // ninesquare_auto_0~9 -> 36*47
            UIWidget lblWidget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
            lblWidget.SetDimensions(70, lblWidget.height);
            float posY = 15f;
            switch (showNum)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(35.5f, posY, 0f);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(46.5f, posY, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(25f, posY, 0f);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(57f, posY, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(35.5f, posY, 0f);
                    _auto_number[2].transform.localPosition = new Vector3(14f, posY, 0f);
                    break;
                case 4:
                    _auto_number[0].transform.localPosition = new Vector3(68f, posY, 0f);
                    _auto_number[1].transform.localPosition = new Vector3(46.5f, posY, 0f);
                    _auto_number[2].transform.localPosition = new Vector3(25f, posY, 0f);
                    _auto_number[3].transform.localPosition = new Vector3(3.5f, posY, 0f);
                    break;
            }
        }
    }
    #endregion
    #region setWinNum 設定贏分
    /// <summary>
    /// A positive amount that is not from a gamble floats a "+ amount" label 50 units up over 0.75
    /// s. In every case the win label then scrolls to the seat's total win from cs_game_control,
    /// not to num. A call with 0 only refreshes the total.
    /// </summary>
    public void setWinNum(double num, bool callByGamble = false)
    {
        if (num > 0 && callByGamble == false)
        {
            // A float still running is reset first, so the new rise starts from the resting
            // position. The reset can also send action 9 if a combo star is pending.
            if (HOTween.IsTweening(_label_win_match4.transform))
            {
                resetMatch4Win();
            }
            
            _label_win_match4.gameObject.SetActive(true);
            _label_win_match4.text = "+ " + num;
            var parms = new TweenParms();
            // The true argument makes the move relative, which is why the position must be back at
            // rest before each tween.
            parms.Prop("localPosition", new Vector3(0, 50, 0), true);
            parms.Ease(EaseType.EaseOutCirc);
            // On completion the label is hidden and reset, which also covers a pending combo star.
            parms.OnComplete(resetMatch4Win);
            HOTween.To(_label_win_match4.transform, 0.75f, parms);
        }
        int seatId = cs_player_self_data.getInstance.SeatID;
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(_game_control.getResultTotalWin[seatId], 0.6);
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("設定贏得金額 + " + num + " = " + _game_control.getResultTotalWin[seatId]);
        }
    }

    /// <summary>
    /// Shows the combo amount like setWinNum, but scrolls to the seat's total plus num. It then
    /// returns the star to its corner, marks the combo finished and posts any free-spin-over
    /// message that was held back.
    /// </summary>
    public void setComboWinNum(double num)
    {
        if (num > 0)
        {
            if (HOTween.IsTweening(_label_win_match4.transform))
            {
                resetMatch4Win();
            }
            _label_win_match4.gameObject.SetActive(true);
            _label_win_match4.text = "+ " + num;
            var parms = new TweenParms();
            parms.Prop("localPosition", new Vector3(0, 50, 0), true);
            parms.Ease(EaseType.EaseOutCirc);
            parms.OnComplete(resetMatch4Win);
            HOTween.To(_label_win_match4.transform, 0.75f, parms);
        }
        int seatId = cs_player_self_data.getInstance.SeatID;
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(_game_control.getResultTotalWin[seatId] + num, 0.6);
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("總Combo贏得金額 + " + num + " = " + _game_control.getResultTotalWin[seatId] + "" + num);
        }

        // The star's home x depends on the layout set by changeMode, using the same values as
        // inItComboSetting.
        if (_isFull)
        {
            _powerStar.transform.parent.localPosition = new Vector3(-675, 300, 0);
        }
        else
        {
            _powerStar.transform.parent.localPosition = new Vector3(-665, 300, 0);
        }
        _powerStar.transform.parent.localScale = Vector3.one;
        _powerStarComboMul.SetActive(false);

        // Later STATE_SHOW_COMBO_FINISH notifications now post message 60 directly.
        _isShowComboFinish = true;

        // A nonzero count means a message was held. Both values are zeroed after posting, so it is
        // sent only once.
        if (_FreeSpinEndSpinTimes != 0)
        {
            ArrayList msgArgs = new ArrayList();
            msgArgs.Add(_FreeSpinEndSpinTimes);
            msgArgs.Add(_FreeSpinEndSpinInCome);
            cs_main.getInstance.getCsMM.addMessage(60, msgArgs, MsgUniqueType.NORMAL);//FreeSpinOverMessage

            _FreeSpinEndSpinTimes = 0;
            _FreeSpinEndSpinInCome = 0;
        }
    }
    #endregion

    #region SlotCombo
    /// <summary>
    /// Resets every combo visual. The label is parked at x -980, not -250, so the next
    /// setComboLabel slides it in instead of making the number hop.
    /// </summary>
    public void inItComboSetting()
    {
        _comboLabel.SetActive(false);//隱藏CombolLabel
        _comboLabel.transform.localPosition = new Vector3(-980f, 50f, 0f);
        InitPowerBarThumb();

        _powerStar.SetActive(false);
        _comboMul.SetActive(false);
        _powerStarIcon.SetActive(false);

        if (_isFull)
        {
            _powerStar.transform.parent.localPosition = new Vector3(-675,300,0);
        }
        else
        {
            _powerStar.transform.parent.localPosition = new Vector3(-665, 300, 0);
        }
        _powerStar.transform.parent.localScale = Vector3.one;
        _powerStarComboMul.SetActive(false);
    }
    public void addComboCount()
    {
        // Both views read the stored _combo_num, so STATE_ADD_COMBO_BAR must arrive before this.
        setPowerBarThumb(_combo_num);//設定星星數量
        setComboLabel(_combo_num);//設定combo字
    }
    // 設定power Bar上的thumb初始狀態
    public void InitPowerBarThumb()
    {
        // Height 0 empties the bar, and the full-bar background is hidden until a count of 5.
        _spPowerBar.height = _powerBarHeight[0];
        _star_bg_full.SetActive(false);
    }
    public void setPowerBarThumb(int index)
    {
        // Counts 0 to 5 tween the height over 0.3 s. Any count of 6 or more snaps to the top
        // height of 490 with no tween.
        if (index < _thumbPosY.Length)
        {
            TweenParms tweenParms = new TweenParms();
            tweenParms.Prop("height", _powerBarHeight[index]);
            HOTween.To(_spPowerBar, 0.3f, tweenParms);
        }
        else
        {
            _spPowerBar.height = _powerBarHeight[_powerBarHeight.Length - 1];
        }

        // Called for every count, but setPowerStar acts only at exactly 5.
        setPowerStar(index);
    }

    public void setPowerStar(int index)
    {
        // Only a count of exactly 5 shows the full background and star and plays the sound. Counts
        // above 5 skip this, so the star appears only once, when the bar first fills.
        if (index == 5)
        {
            _star_bg_full.SetActive(true);
            _powerStar.SetActive(true);
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_star_double", false);
        }
    }
    public void setComboLabel(int index)
    {
        _combolNumberTens.SetActive(false);
        _combolNumberOnes.SetActive(false);
        _comboBg.SetActive(false);
        // Counts below 5 use one purple digit. Counts 5 to 9 use one orange digit with a different
        // word sprite. Counts of 10 or more use orange tens and ones digits over a background. For
        // example, 23 shows tens 2 and ones 3.
        if (index < 5) //從1~4
        {
            _combolNumberOnes.GetComponent<UISprite>().spriteName = string.Format("word_combo_purple_{0}", index.ToString());
            _spComboText.spriteName = "word_combo_purple";
            _combolNumberOnes.SetActive(true);
            
        }
        else if (index >= 5 && index < 10)
        {
            //獨立
            _combolNumberOnes.GetComponent<UISprite>().spriteName = string.Format("word_combo_orange_{0}", index.ToString());
            _spComboText.spriteName = "word_combo_1";
            _combolNumberOnes.SetActive(true);
        }
        else
        {
            _combolNumberOnes.GetComponent<UISprite>().spriteName = string.Format("word_combo_orange_{0}", (index % 10).ToString());
            _combolNumberTens.GetComponent<UISprite>().spriteName = string.Format("word_combo_orange_{0}", (index / 10).ToString());
            _combolNumberTens.SetActive(true);
            _combolNumberOnes.SetActive(true);
            _comboBg.SetActive(true);
        }
        _comboLabel.SetActive(true);
        // If the label is not resting at x -250, it slides in over 0.2 s with an overshoot. If it
        // is already there, the number hops up and back, since a two-loop yoyo goes up once and
        // returns once.
        if (_comboLabel.transform.localPosition.x != -250)//有到達攝影機範圍內
        {
            TweenParms tweenParms = new TweenParms();
            tweenParms.Prop("localPosition", new Vector3(-250f, 50f, 0));
            tweenParms.Ease(EaseType.EaseOutBack);
            HOTween.To(_comboLabel.transform, 0.2f, tweenParms);
        }
        else
        {
            TweenParms tweenParms = new TweenParms();
            tweenParms.Prop("localPosition", new Vector3(_comboNumber.transform.localPosition.x, 35, 0));//往上跳
            tweenParms.Loops(2, LoopType.Yoyo);//跳兩下
            HOTween.To(_comboNumber.transform, 0.1f, tweenParms);
        }
    }

    /// <summary>
    /// The same hop as in setComboLabel, but delayed by 0.3 s.
    /// </summary>
    void ComboNumberJumping()
    {   
        TweenParms tweenParms = new TweenParms();
        tweenParms.Prop("localPosition", new Vector3(_comboNumber.transform.localPosition.x, 35, 0));//往上跳
        tweenParms.Delay(0.3f);
        tweenParms.Loops(2, LoopType.Yoyo);//跳兩下
        HOTween.To(_comboNumber.transform, 0.1f, tweenParms);
    }

    void hideComboLabel()
    {
        _comboLabel.SetActive(false);
    }
    #endregion

    #region setBetNum 設定注
    public override void setBetNum(int num)
    {
        _label_bet.text = GMethod.conversionCashPoint(num, 3, ",");
    }
    #endregion
    #region setTotalNum 設定總注
    public override void setTotalNum(int num)
    {
        _label_total.text = GMethod.conversionCashPoint(num, 3, ",");
    }
    #endregion

    #region SetPress 按下與放開按鈕時調整顏色
    /// <summary>
    /// For each UIButton, the tween target is restyled. A target named Background has its last two
    /// characters swapped, so "bg_1" becomes "bg_2" on press and "_1" is restored on release. Label
    /// and digit targets move 13 units down on press and back up on release, so presses and
    /// releases must pair or the offset drifts. A sprite name shorter than two characters makes
    /// Substring throw, and the first null button or target ends the loop.
    /// </summary>
    public override void SetPress(GameObject btn, bool isPress)//設定按下與否的圖片
    {
        UIButton[] btn_list = btn.GetComponents<UIButton>();
        if ((int)btn_list.Length <= 0)
            return;

        for (int j = 0; j < (int)btn_list.Length; j++)
        {
            UIButton b = btn_list[j];
            if (b == null)
            {
                return;
            }

            GameObject buttonBackground = b.tweenTarget;
            if (buttonBackground == null)
            {
                return;
            }

            if (buttonBackground.name.Equals("Background"))
            {
                UISprite btnBg = buttonBackground.GetComponent<UISprite>();
                string val = btnBg.spriteName;
                string nn = val.Substring(0, val.Length - 2);//去除色彩
                if (isPress)
                    nn = nn + "_2";//寫入色彩
                else
                    nn = nn + "_1";//寫入色彩

                if (GameConfig.DEBUG)
                {
                    Debug.Log(val + " / " + nn);
                }
                btnBg.spriteName = nn;
            }
            else if (buttonBackground.name.Equals("Label")||
                buttonBackground.name.Equals("Number_0")||
                buttonBackground.name.Equals("Number_1")||
                buttonBackground.name.Equals("Number_2")||
                buttonBackground.name.Equals("Number_3"))//一般按鈕
            {
                if (isPress)
                    buttonBackground.transform.localPosition -= new Vector3(0, 13, 0);
                else
                    buttonBackground.transform.localPosition += new Vector3(0, 13, 0);
            }
        }
    }
    #endregion

    #region SetFastSpin 快速Spin
    /// <summary>
    /// The label object is looked up by path on every call. The pressed look, the word sprite and
    /// cs_game_control.isFastSpin are all kept in step with _isFastSpin.
    /// </summary>
    public override void SetFastSpin(bool isFastSpin)//快速Spin
    {
        _isFastSpin = isFastSpin;
        GameObject slabel = bindGameObject("menu_button_1/button_fastspin/Label");
        UISprite btnLabel = slabel.GetComponent<UISprite>();

        if (_isFastSpin)
        {
            SetPress(_btn_fastSpin, true);
            btnLabel.spriteName = "word_btn_5";
            cs_main.getInstance.getCsGc.isFastSpin = true;
        }
        else if (!_isFastSpin)
        {
            SetPress(_btn_fastSpin, false);
            btnLabel.spriteName = "word_btn_4";
            cs_main.getInstance.getCsGc.isFastSpin = false;
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log("_btn_fastSpin = " + _isFastSpin);
        }
    }
    #endregion
    public void ShowComboMul(int comboMulIndex, double winMoney)
    {
        // The same multiplier sprite name is used on both the flying star and the star-side combo
        // label, for example "sta_number_3" for a count of 3.
        string getSta = string.Format("sta_number_{0}", comboMulIndex);
        _spComboMul.spriteName = getSta;
        _spStarComboMul.spriteName = getSta;
        _comboMul.SetActive(true);
        _powerStarIcon.SetActive(true);
        _powerStar.SetActive(false);
        _powerStarComboMul.SetActive(true);//飛向右上角的星星
        TweenParms flyToPos = new TweenParms();
        flyToPos.Prop("localPosition", new Vector3(310, -200, 0));
        flyToPos.Ease(EaseType.EaseOutSine);
        // The combo win, zero too, is handed on when the flight completes: setComboWinNum resets
        // the star, finishes the combo and sends any held free spin message.
        flyToPos.OnComplete(ShowComboWinMoney, winMoney);
        // The flight (0.8 s) and the 1.2 scale-up (0.4 s) run at the same time on the star's
        // parent. setComboWinNum later restores both position and scale.
        HOTween.To(_powerStar.transform.parent, 0.8f, flyToPos);

        TweenParms scaleUp = new TweenParms();
        scaleUp.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f));
        // The scale-up is a separate tween, so it finishes halfway through the flight.
        HOTween.To(_powerStar.transform.parent, 0.4f, scaleUp);
    }

    public void ShowComboWinMoney(TweenEvent data)
    {
        // The amount arrives as the first element of the tween's parameters, matching the single
        // value passed to OnComplete in ShowComboMul.
        double winMoney = (double)((object[])data.parms)[0];
        setComboWinNum(winMoney);
        _comboMul.SetActive(false);
        _powerStarIcon.SetActive(false);
    }

    /// <summary>
    /// Kills any running float, hides it, and restores its resting position and empty text. While a
    /// combo star is pending, it also sends action 9 once and clears the flag, so the timer will
    /// not send it again.
    /// </summary>
    void resetMatch4Win()
    {
        HOTween.Kill(_label_win_match4.transform);
        _label_win_match4.gameObject.SetActive(false);
        _label_win_match4.transform.localPosition = _pos_match4_win;
        _label_win_match4.text = string.Empty;

        if (_isShowComboStar)//動畫不會因為event時間被消掉
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            _isShowComboStar = false;
        }
    }

    private void spinFinishComboBackGroundSetting()
    {
        // Hides only the background behind two-digit combo numbers.
        _comboBg.SetActive(false);
    }

    /// <summary>
    /// Runs when the long-press panel finishes showing. The guard means the hint is dismissed and
    /// client action 42 is reported only the first time.
    /// </summary>
    public override void ShowFirstAutoSkipHinetComplete()
    {
        if (!_game_control.isAutoSpinSkip[8])
        {
            _game_control.isAutoSpinSkip[8] = true;
            _obj_first_auto_skip.SetActive(false);
            cs_net_sender.getInstance.sendClientAction(42u, 7, 1);
        }
    }

    /// <summary>
    /// Each flag code toggles a different set of entries. Code 4 toggles entry 1 and code 5 toggles
    /// entry 4. Code 6 sets entries 5, 6 and 7 to the negation of entry 6's old value, so they move
    /// together even if they differed before. The tick and client action 42 then report the new
    /// value.
    /// </summary>
    void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject gObjTick = gObj.transform.Find("sprite_tick").gameObject;
        bool flag = false;
        switch (defExFlag)
        {
            case 4:
                flag = _game_control.isAutoSpinSkip[1];
                _game_control.isAutoSpinSkip[1] = (!flag);
                break;
            case 6:
                flag = _game_control.isAutoSpinSkip[6];
                _game_control.isAutoSpinSkip[6] = (!flag);
                _game_control.isAutoSpinSkip[7] = (!flag);
                _game_control.isAutoSpinSkip[5] = (!flag);
                break;
            case 5:
                flag = _game_control.isAutoSpinSkip[4];
                _game_control.isAutoSpinSkip[4] = (!flag);
                break;
        }
        
        // flag holds the old value, so !flag is the state just stored.
        gObjTick.SetActive(!flag);
        cs_net_sender.getInstance.sendClientAction(42u, (int)defExFlag, !flag ? 1 : 0);
    }

    public override void changeMode(bool isFull)
    {
        // _isFull is stored so that later star resets in inItComboSetting and setComboWinNum use
        // the matching home position.
        _isFull = isFull;

        GameObject menu_info = bindGameObject("menu_info");
        GameObject sprite_infoBg = menu_info.transform.Find("sprite_infoBg").gameObject;
        GameObject menu1 = bindGameObject("menu_button_1");
        GameObject menu2 = bindGameObject("menu_button_2");
        GameObject menu3 = bindGameObject("menu_button_3");
        GameObject menu4 = bindGameObject("menu_button_4");
        GameObject panel_ui = bindGameObject("panel_ui");
        GameObject bigBg = bindGameObject("big_background");
        // The stop button's collider is resized with the layout: 1280 by 700 in full mode and 976
        // by 480 in normal mode.
        BoxCollider menu4Col = menu4.transform.Find("button_spinStop").GetComponent<BoxCollider>();
        // 滿版模式
        if (isFull)
        {
            menu_info.transform.localPosition = new Vector3(62, -87, 0);
            sprite_infoBg.transform.GetComponent<UISprite>().spriteName = "ninesquare_Bbg1";
            sprite_infoBg.transform.localPosition = new Vector3(-53.5f, -274.5f, 10);
            sprite_infoBg.transform.GetComponent<UIWidget>().SetDimensions(1160, 130);
            // Full mode parks menu_button_1 at y -1000, while normal mode parks big_background
            // there instead.
            menu1.transform.localPosition = new Vector3(0, -1000, 0);
            menu2.transform.localPosition = new Vector3(236, -3, -5);
            menu3.transform.localPosition = new Vector3(172, -38, -5);
            menu3.transform.localScale = new Vector3(0.98f, 1f, 1f);
            menu4.transform.localPosition = new Vector3(165, -40, 0);
            menu4Col.center = new Vector3(-40, -50, -1.75f);
            menu4Col.size = new Vector3(1280, 700, 0);
            _power_bar.transform.localPosition = new Vector3(-687, 1.5f, 0);
            _powerStarComboMul.transform.localPosition = new Vector3(-675, 280, 0);
            _powerStar.transform.parent.localPosition = new Vector3(-675, 300, 0);
            _power_bar_outside.transform.localPosition = new Vector3(28, -18f, 0);
            _power_bar_outside.GetComponent<UISprite>().width = 120;
            _spPowerBar.transform.localPosition = new Vector3(10, -288f, 0);
            _powerStarBg.transform.localPosition = new Vector3(18.5f, 276f, 0);
            _powerStarFrame.transform.localPosition = new Vector3(18.5f, 270f, 0);
            _star_bg_full.transform.localPosition = new Vector3(24f, 275f, 0);
            _power_star_background.transform.localPosition = new Vector3(27.5f, 270f, 0);
            panel_ui.transform.localPosition = new Vector3(177, -42, 0);
            panel_ui.transform.localScale = new Vector3(1f, 1f, 1f);
            _object_free_spin.transform.localPosition = new Vector3(175, -35, 0);

            bigBg.transform.localPosition = new Vector3(0, 0, 0);
            // The long-press panel's end position follows the layout: y -154 in full mode and -85
            // in normal mode.
            _LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -154, 0));
        }
        else// 普通模式
        {
            menu_info.transform.localPosition = new Vector3(0, 0, 0);
            sprite_infoBg.transform.GetComponent<UISprite>().spriteName = "ninesquare_Abg";
            sprite_infoBg.transform.localPosition = new Vector3(-154, -308, 10);
            sprite_infoBg.transform.GetComponent<UIWidget>().SetDimensions(970, 192);
            menu1.transform.localPosition = new Vector3(0, 0, 0);
            menu2.transform.localPosition = new Vector3(0, 0, 0);
            menu3.transform.localPosition = new Vector3(0, 0, 0);
            menu3.transform.localScale = new Vector3(0.89f, 0.89f, 0.89f);
            menu4.transform.localPosition = new Vector3(0, 0, 0);
            menu4Col.center = new Vector3(-30, 0, -1.75f);
            menu4Col.size = new Vector3(976, 480, 0);
            _power_bar.transform.localPosition = new Vector3(-668, 1.5f, 0);
            _powerStarComboMul.transform.localPosition = new Vector3(-655, 300, 0);
            _powerStar.transform.parent.localPosition = new Vector3(-655, 300, 0);
            _power_bar_outside.transform.localPosition = new Vector3(38.2f, -9f, 0);
            _power_bar_outside.GetComponent<UISprite>().width = 135;
            _spPowerBar.transform.localPosition = new Vector3(14, -288f, 0);
            _powerStarBg.transform.localPosition = new Vector3(24, 276f, 0);
            _powerStarFrame.transform.localPosition = new Vector3(31, 270f, 0);
            _power_star_background.transform.localPosition = new Vector3(31, 270f, 0);
            panel_ui.transform.localPosition = new Vector3(0, 0, 0);
            panel_ui.transform.localScale = new Vector3(0.89f, 0.89f, 0.89f);
            _object_free_spin.transform.localPosition = new Vector3(0, -70, 0);

            bigBg.transform.localPosition = new Vector3(0, -1000, 0);
            _LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -85, 0));
        }
    }

    /// <summary>
    /// Each combo creates a new one-shot timer set to 2000 with AutoReset off. It is the fallback
    /// that sends action 9 if resetMatch4Win has not done so by then.
    /// </summary>
    private void StartDoubleCheckTimer()
    {
        PELMEVOTimer checkServerComboDone = new PELMEVOTimer();
        checkServerComboDone.Interval = 2000;
        checkServerComboDone.Elapsed += OnCheckTimeEvent;
        checkServerComboDone.AutoReset = false;
        checkServerComboDone.Enabled = true;
    }

    /// <summary>
    /// Shares the _isShowComboStar check with resetMatch4Win. Whichever runs first while the flag
    /// is set sends action 9 and clears it, and STATE_SERVER_COMBO_BUNUS_END clearing the flag
    /// stops both.
    /// </summary>
    private void OnCheckTimeEvent(System.Object source, ElapsedEventArgs e)
    {
        if (_isShowComboStar)//動畫不會因為event時間被消掉
        {
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            _isShowComboStar = false;
        }
    }
}
