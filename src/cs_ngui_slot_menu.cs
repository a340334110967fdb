/*
 * Builds and drives the in-game slot control bar: the spin, bet, line, gamble, fast-spin, paytable
 * and auto-spin controls, plus the win, total, free-spin, multiplier and combo displays. V_Create
 * binds every widget from the prefab and leaves the controls disabled. Player input arrives
 * through V_OnNguiWndEvent, which forwards clicks and drags to cs_slot_main or the shared
 * cs_game_control. Game-state notifications arrive through V_OnNguiBridge, which re-enables the
 * controls, updates the auto-spin digits and starts free-spin and combo displays. Auto-spin state,
 * fast-spin and skip flags live on cs_game_control, and this menu both reads and writes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Menu panel for one slot machine; cs_ngui_base loads the prefab named in the constructor and then
/// calls the V_ overrides.
/// </summary>
public sealed class cs_ngui_slot_menu : cs_ngui_base
{
    /// <summary>
    /// Stays -1 until the constructor stores the caller's slot id. Several layout branches below
    /// compare it with the SLOT_TYPE values.
    /// </summary>
    int _slot_id = -1;
    //-----控制鈕-----
    GameObject _btn_spin;
    GameObject _btn_bet;
    GameObject _btn_linemax;
    GameObject _btn_gamble;
    GameObject _btn_fastSpin;
    GameObject _dragHintH;
    GameObject _dragHintHArr0;
    GameObject _dragHintHArr1;
    GameObject _dragHintV;
    GameObject _left_button_line;
    GameObject _right_button_line;
    /// <summary>
    /// Drag state shared by the press and drag handlers. The press records the touch's world X or Y
    /// and the bet index or line count at that moment. The drag then measures from these values.
    /// </summary>
    float _dragStartX;
    float _dragStartY;
    int _dragStartVal;
    //-----INFO-----

    //-----按鍵-----
    GameObject _btn_auto;
    /// <summary>
    /// Auto-skip options panel; its show, hide and slide positions are driven by the long-press
    /// controller in _LPC.
    /// </summary>
    GameObject _obj_auto_skip;
    FenmeRel_LongPressController _LPC;
    GameObject _btn_skip_big_win;
    GameObject _btn_skip_free_spin;
    GameObject _btn_skip_bonus_game;
    /// <summary>
    /// Four digit sprites on the auto button. Index 0 holds the ones digit and higher indices hold
    /// higher digits.
    /// </summary>
    GameObject[] _auto_number;
    GameObject _btn_paytable;
    //-----資訊-----
    UILabel _label_bet;
    UILabel _label_line;
    //女神嘉年華 全民手機王
    GameObject _object_first_play;
    GameObject _object_first_auto_skip;
    
    UILabel _label_total;
    UILabel _label_win;
    GameObject _object_free_spin;
    /// <summary>
    /// Attached later by addFreeSpinMulti. While it is set, showFreeSpinTotalScoreMulti does
    /// nothing.
    /// </summary>
    GameObject _object_free_spin_multiplier;
    /// <summary>
    /// Shared by addTotalScoreMulti and addMedusaScoreMulti, so the one attached last is the one
    /// shown.
    /// </summary>
    GameObject _object_total_score_multiplier;
    
    /// <summary>
    /// Runtime container for the free-spin count digits. setFreeSpinNum destroys and recreates it
    /// on each call.
    /// </summary>
    GameObject _label_free_spin;
    UISprite _sprite_light_1;
    UISprite _sprite_light_2;
    //-----自動旋轉-----
	private int _count;             //自動旋轉剩餘次數

    //-------------------
    TweenPosition[] _tps;
    int _game_id;

	//--Match3--
	bool _isFastSpin;
	//Match3 combo
	GameObject _obj_combo_board, _obj_combo_word;
	/// <summary>
	/// Five combo sprites for 1x to 5x. They are bound only for the CATAPULT game.
	/// </summary>
	GameObject[] _obj_combo_numbers;
	UILabel _label_win_match3;
	/// <summary>
	/// Resting position of the flying match-3 win label. resetMatch3Win restores it after each
	/// tween.
	/// </summary>
	Vector3 _pos_match3_win;
	/// <summary>
	/// Last combo level shown, from 0 to 5. addComboNum increments it before setComboNum checks the
	/// range.
	/// </summary>
	int _combo_num = 0;
	bool _changeSprite;
	/// <summary>
	/// Reused position for the auto digits. Only its X is ever written, so Y and Z stay 0.
	/// </summary>
	Vector3 _tempPos = Vector3.zero;

    cs_game_control _game_control;

    /// <summary>
    /// Stores the prefab path and slot id, then subscribes to GameStateObs so the GAME_STATE
    /// notifications handled in V_OnNguiBridge reach this menu.
    /// </summary>
    public cs_ngui_slot_menu(int slot_id,bool changeSprite = false) : base(false, changeSprite)
    {
        _prefabName = "inGame/panel_slot_menu";
        _pixelPerfect = false;
        _slot_id = slot_id;
        _changeSprite = changeSprite;
        attachObesrvCb(GameStateObs.Instance);
    }

    /// <summary>
    /// Binds all widgets, sets the initial visibility and tick states, and applies per-game
    /// restrictions. Order matters: _game_control must be fetched first, because the skip ticks,
    /// the first-play logic and the long-press panel read it. It ends with hideAllButton, so no
    /// control is usable until a notification such as NOTIFY_CHANGE_CARD_COMPLETE re-enables it.
    /// </summary>
    protected override void V_Create()
    {
        _game_control = cs_main.getInstance.getCsGc;

        _game_id = cs_player_self_data.getInstance.table_Info.game_id;

        //-----button-----------------
        _btn_bet = bindGameObject("menu_button_1/button_bet");
        _btn_linemax = bindGameObject("menu_button_1/button_line");
        _btn_gamble = bindGameObject("menu_button_1/button_gamble");
        _btn_fastSpin = bindGameObject("menu_button_1/button_fastspin");
        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintV = bindGameObject("menu_button_1/dragHintV");
        _left_button_line = bindGameObject("menu_button_1/left_button_line");
        _right_button_line = bindGameObject("menu_button_1/right_button_line");

        cs_player_self_data player_self_data = cs_player_self_data.getInstance;
        // DDB is detected from the slot id mapped from the table's bet id, not from _slot_id or
        // _game_id.
        int bet_id = (int)player_self_data.table_Info.getBetID();
        int slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        //DDB 線數鍵隱藏
        if (slot_id == (int)DefGame.SLOT_TYPE.DDB)
        {
            // Disabling only the colliders keeps the line buttons visible but stops them from
            // receiving clicks, presses and drags, so the line count cannot change.
            _left_button_line.GetComponent<BoxCollider>().enabled = false;
            _right_button_line.GetComponent<BoxCollider>().enabled = false;    
        }
        _btn_paytable = bindGameObject("menu_button_1/button_paytable");

        _btn_auto = bindGameObject("menu_button_2/button_auto");

        _btn_skip_big_win = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
        // Each tick sprite starts from the stored skip flag for its option, read from slots 1, 4
        // and 6 of isAutoSpinSkip.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[1]);
        _btn_skip_free_spin = bindGameObject("menu_button_2/object_auto_skip/button_skip_free_spin");
        _btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[4]);
        _btn_skip_bonus_game = bindGameObject("menu_button_2/object_auto_skip/button_skip_bonus_game");
        _btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[6]);
        _obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");

        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();       
        // When the long-press reveal of the skip panel completes, ShowFirstAutoSkipHinetComplete
        // records that the auto-skip hint has been seen.
        _LPC.SetShowCompleteCallBack(ShowFirstAutoSkipHinetComplete);
        // Initial panel position; it matches the first point that changeMode passes to
        // SetMovePosition for both layouts.
        _obj_auto_skip.transform.localPosition = new Vector3(193, -565, 0);

        _auto_number = new GameObject[4];
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);
            // Sizes each digit sprite to its texture before setAutoSpinCount repositions it.
            _auto_number[i].GetComponent<UISprite>().MakePixelPerfect();
        }

        _btn_spin = bindGameObject("menu_button_3/button_spin");

        //-----information-----------------
        _label_bet = bindLabel("menu_info/label_bet_num");
        _label_line = bindLabel("menu_info/label_line_num");

        //FIRST PLAY
        //女神嘉年華  全民手機王
        _object_first_play = bindGameObject("menu_button_2/button_auto/FirstPlayHintAnchor");
        _object_first_auto_skip = bindGameObject("menu_button_2/button_auto/anchor_first_auto_skip_hint");

        int level = _game_control.getMachineConfig.isTournament;
        // When this check returns true, the first-play path is taken and the auto-skip hint is
        // hidden, so the two hints never show together. In a tournament with level 1, the
        // first-play hint is also hidden while the FirstTournamentSpin preference is unset and so
        // reads as the -1 default.
        if(GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstPlay", _object_first_play))
        {
            _object_first_auto_skip.SetActive(false);
            //判斷如果是錦標賽，import FirstTournamentSpin
            //判斷如果是錦標賽中m_nTournamentStatus = 1的話再讀進來
            //並且SHOW出FirstPlay提醒
            if (level == 1)
            {
                if(PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
                {
                    _object_first_play.SetActive(false);
                }
            }
        }else if(_game_control.isAutoSpinSkip[8])
        {
            _object_first_auto_skip.SetActive(false);
        }else
        {
            _object_first_auto_skip.SetActive(true);
        }

        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");

        //----free spin------
        _object_free_spin = bindGameObject("free_spin_info");
        _object_free_spin.SetActive(false);
        _sprite_light_1 = bindSprite("free_spin_info/Sprite(light)_1");
        _sprite_light_2 = bindSprite("free_spin_info/Sprite(light)_2");
        // The two free-spin light sprites start one fully visible and one transparent.
        _sprite_light_1.alpha = 1.0f;
        _sprite_light_2.alpha = 0.0f;
        //---DDB專用的最大線數鍵--
        _btn_linemax.SetActive(false);

		//--Match3--
		//combo board conal
		_obj_combo_board = bindGameObject("object_combo_board");

		_label_win_match3 = bindLabel("menu_info/label_win_match3");
		_label_win_match3.gameObject.SetActive(false);
		_obj_combo_board.SetActive(false);
        // LOBSTER and CATAPULT are tested against the table's game id, while the single-line check
        // below uses _slot_id.
        if (_game_id == (int)DefGame.SLOT_TYPE.LOBSTER)
        {
            //龍蝦機隱藏線數-
            _left_button_line.GetComponent<BoxCollider>().enabled = false;
            _right_button_line.GetComponent<BoxCollider>().enabled = false;
        }
        else if (_game_id == (int)DefGame.SLOT_TYPE.CATAPULT)
        {
            //是火神嗎?
            _obj_combo_board.SetActive(true);
            // The win label's prefab position is captured here, before any tween moves it, so
            // resetMatch3Win can restore it.
            _pos_match3_win = _label_win_match3.transform.localPosition;
            _left_button_line.GetComponent<BoxCollider>().enabled = false;
            _right_button_line.GetComponent<BoxCollider>().enabled = false;

            _obj_combo_numbers = new GameObject[5];
            for (int i = 0; i < _obj_combo_numbers.Length; i++)
            {
                // Names are built from 1 to 5. For example, i = 2 binds "sprite_3x".
                _obj_combo_numbers[i] = bindGameObject(string.Format("object_combo_board/object_num_group/sprite_{0}x", i + 1));
            }
            // Called before _obj_combo_word is bound. This works because setComboNum only touches
            // the word sprite when the level is above 1.
            setComboNum(1);
            _obj_combo_word = bindGameObject("object_combo_board/object_frame/sprite_word");
            // The combo word sprite is picked by the current language file name.
            _obj_combo_word.GetComponent<UISprite>().spriteName = string.Format("multipier_{0}", GMethod.getLanguageFileNameWithSpecialCase());

        }else if(_slot_id == (int)DefGame.SLOT_TYPE.MERMAID || _slot_id == (int)DefGame.SLOT_TYPE.ROMA
            || _slot_id == (int)DefGame.SLOT_TYPE.DA)
        {
            //單線機種隱藏線數-
            _left_button_line.GetComponent<BoxCollider>().enabled = false;
            _right_button_line.GetComponent<BoxCollider>().enabled = false;
        }

        hideAllButton();

        //set depth
        setOrder(DefNguiOrder.SLOT_MENU);
    }

    /// <summary>
    /// Handles clicks, presses and drags from the bound controls. Clicks always return true.
    /// Presses return the press state, or false when a drag hint is already showing. Drags and all
    /// other events return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        //----EVENT:ON_CLICK---------------------------------------
        if (e.evnetType == NguiEventType.onClick)
        {
            //----控制鈕-----
            cs_slot_main.getInstance.getNguiTopBar.setMenuActive(false);

            if (_object_first_auto_skip.activeSelf)
            {
                _object_first_auto_skip.SetActive(false);
            }

            //----開始搖獎-----
            if (e.fromGameObj.Equals(_btn_spin) && _btn_spin.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_slot_main.getInstance.onSpin(false, _isFastSpin);
                // Starting a spin counts as using the game, so the first-play hint is cleared and
                // not shown again.
                GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
            }
            //按鈕-下注加一
            else if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_slot_main.getInstance.upBetNumber();
            }
            //按鈕-線數加一
            else if (e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line))
            {
                cs_slot_main.getInstance.upLineNumber();
            }
            //按鈕-最大線數(DDB)
            else if (e.fromGameObj.Equals(_btn_linemax) && _btn_linemax.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // The max-line button raises lines to the maximum and spins at once.
                cs_slot_main.getInstance.maxLineNumber();
                cs_slot_main.getInstance.onSpin(false, _isFastSpin);
            }
            //按鈕-免費 更大獎
            else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // A gamble request is sent only while connected; otherwise the click does nothing.
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    cs_net_sender_slots.getInstance.sendAction((int)DefGame.SLOT_Sub_Action.SLOT_ACT_GAMBLE, 0, 0);
                }
            }
            //按鈕-快速
            else if (e.fromGameObj.Equals(_btn_fastSpin) && _btn_fastSpin.GetComponent<UIButtonColor>().isEnabled == true)
            {
                SetFastSpin(!_isFastSpin);
            }
            //按鈕-賠付表
            else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_slot_main.getInstance.showPaytable();
            }
            //----按鍵-----
            //按鈕-自動
            else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // The dependent-button check on the long-press controller can block the toggle.
                // Without _game_control, auto-spin cannot be started or stopped here.
                if (_LPC.CheckDependButtonCanClick() && _game_control != null)
                {
                    // Starts only when auto-spin is off and has spins left; every other case stops
                    // it. initAutoSpinCount refills the count from the VIP table in both branches.
                    // isAutoSpin is set directly only when no spin is running.
                    if (!_game_control.AutoSpinSwitch && _game_control.autoSpinCount > 0)
                    {
                        initAutoSpinCount(true);
                        _game_control.AutoSpinSwitch = true;
                        _game_control.AutoSpinTimer = 0;
                        if (!_game_control.isSpin)
                        {
                            _game_control.isAutoSpin = true;
                        }
                        GMethod.CompleteFirstUse("FirstPlay", _object_first_play);
                    }
                    else
                    {
                        _game_control.AutoSpinSwitch = false;
                        initAutoSpinCount(false);
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                SetAutoSkipFlag(4, _btn_skip_big_win);
                // Skip toggles return early so the long-press panel they sit on stays open;
                // clicking any other control falls through and closes it.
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

            if(_LPC.IsShowPanel)
            {
                _LPC.HidePanel();
            }

            return true;
        }
        //----EVENT:ON_PRESS---------------------------------------
        else if (e.evnetType == NguiEventType.onPress)
        {
            // A press begins a drag on the bet or line controls, or starts the long-press timer on
            // the auto button.
            if ((bool)e.value == true)
            {
                // While a drag hint is visible, a second press is ignored, so a second finger
                // cannot reset the drag start values.
                if (_dragHintH.activeSelf == true || _dragHintV.activeSelf == true)
                    return false;
                if (e.fromGameObj.Equals(_btn_bet))
                {
                    _dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;

                    // Start positions are world coordinates of the current touch under the UI
                    // camera. The drag handler converts them back the same way, so the units
                    // match.
                    _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                    _dragStartVal = cs_slot_main.getInstance.Current_bet_index;

                    _dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintH.SetActive((bool)e.value);
                }
                else if (e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line))
                {
                    _dragHintV.transform.localPosition = e.fromGameObj.transform.localPosition;

                    _dragStartY = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).y;
                    _dragStartVal = cs_slot_main.getInstance.Current_line_num;

                    _dragHintV.SetActive((bool)e.value);
                }
                else if (e.fromGameObj.Equals(_btn_auto) && null != _game_control && false == _game_control.AutoSpinSwitch)
                {
                    _LPC.StartLongPressCount();
                }
            }
            else
            {
                if (e.fromGameObj.Equals(_btn_bet))
                {
                    // On release, the arrow sprites are made fully transparent before the hint is
                    // hidden.
                    _dragHintHArr0.GetComponent<UISprite>().color =
                        new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                    _dragHintHArr1.GetComponent<UISprite>().color =
                        new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                    _dragHintH.SetActive((bool)e.value);
                }
                else if (e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line))
                    _dragHintV.SetActive((bool)e.value);
                else if (e.fromGameObj.Equals(_btn_auto) && null != _game_control && false == _game_control.AutoSpinSwitch)
                {
                    _LPC.StopLongPressCount();
                }
            }

            return (bool)e.value;
        }
        //-----------EVENT:ON_DRAG---------------------------------------
        else if (e.evnetType == NguiEventType.onDrag)
        {
            if (e.fromGameObj.Equals(_btn_bet) == true && _btn_bet.GetComponent<UIButtonColor>().isEnabled == true && _dragHintH.activeSelf == true)
            {
                // Each 0.121012 world units of horizontal movement is one bet step, and the result
                // is floored. From index 3, a drag of +0.25 gives floor(2.07) = 2, so the index
                // becomes 5. A drag of -0.05 gives floor(-0.41) = -1, so the index becomes 2. The
                // result is clamped at 0 from below.
                int _moveVal = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);
                if (_moveVal < 0)
                    _moveVal = 0;

                // goBetNumber is only called when the computed index differs from the current one,
                // so small moves inside one step send nothing.
                if (_moveVal != cs_slot_main.getInstance.Current_bet_index)
                    cs_slot_main.getInstance.goBetNumber(_moveVal);
            }
            else if ((e.fromGameObj.Equals(_left_button_line) || e.fromGameObj.Equals(_right_button_line)) && _dragHintV.activeSelf == true)
            {
                // Vertical drags use the same step size on Y. Moving up raises the line count,
                // which is clamped at 1 from below.
                int _moveVal = _dragStartVal + Mathf.FloorToInt((UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).y - _dragStartY) / 0.121012f);
                if (_moveVal < 1)
                    _moveVal = 1;
                if (_moveVal != cs_slot_main.getInstance.Current_line_num)
                    cs_slot_main.getInstance.goLineNumber(_moveVal);
            }
        }

        return false;
    }

    /// <summary>
    /// Reacts only to GAME_STATE subjects. Most cases compare args[0] with the player's own seat,
    /// so notifications for other seats are ignored. NOTIFY_ALL_COMBO_FINISH and the card-change
    /// cases apply without a seat check.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                //計分中
                case (int)DefObserver.NotifyID.NOTIFY_SHOW_TOTAL_SCORE:
                    if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                    {
                        double _num = (double)args[1];

                        setWinNum(_num);
                    }
                    break;

                //換牌
                case (int)DefObserver.NotifyID.NOTIFY_CHANGE_CARD:
                    hideAllButton();
                    // During the card change, gamble is left disabled; it is included again in
                    // NOTIFY_CHANGE_CARD_COMPLETE. Any running auto-spin is stopped here.
                    openSelectButton(true, new GameObject[] { _btn_bet, _btn_linemax, _btn_paytable, _left_button_line, _right_button_line, _btn_fastSpin });
                    _game_control.AutoSpinSwitch = false;
                    initAutoSpinCount(false);
                    break;

                //搖獎中,是否為自動轉輪
                case (int)DefObserver.NotifyID.NOTIFY_AUTO_SPINNING:
                    {
                        int _seatID = (int)args[0];
                        if (_seatID == cs_player_self_data.getInstance.SeatID)
                        {
                            // Controls are disabled for the whole spin. The remaining count
                            // args[2] is shown, and a count of 0 or less switches auto-spin off so
                            // no further spin starts.
                            hideAllButton();

                            bool _isAutoSpin = (bool)args[1];
                            if (_isAutoSpin == true)
                            {
                                int _count = (int)args[2];
                                
                                if (_count <= 0)
                                    _game_control.AutoSpinSwitch = false;

                                setAutoSpinCount(true, _count);
                            }
                        }
                    }
                    break;

                //換牌結束
                case (int)DefObserver.NotifyID.NOTIFY_CHANGE_CARD_COMPLETE:
                    hideAllButton();
                    openSelectButton(true, new GameObject[] { _btn_bet, _btn_linemax, _btn_gamble, _btn_paytable, _left_button_line, _right_button_line, _btn_fastSpin });
                    initAutoSpinCount(false);
                    break;

                //開始FreeSPIN
                case (int)DefObserver.NotifyID.NOTIFY_FREE_SPIN_START:
                    {
                        int _id = (int)args[0];
                        if (_id == cs_player_self_data.getInstance.SeatID)
                        {
                            int _freespin_num = (int)args[1];
                            // The count digits are rebuilt before the free-spin panel is shown.
                            setFreeSpinNum(_freespin_num);

                            _object_free_spin.SetActive(true);
                        }
                        break;
                    }

                //結束FreeSPIN
                case (int)DefObserver.NotifyID.NOTIFY_FREE_SPIN_END:
                    {
                        int _id = (int)args[0];
                        if (_id == cs_player_self_data.getInstance.SeatID)
                        {
                            _object_free_spin.SetActive(false);
                        }
                        break;
                    }

                //重置搖獎鈕
                case (int)DefObserver.NotifyID.NOTIFY_RESET_SPIN_BUTTON:
                case (int)DefObserver.NotifyID.NOTIFY_ALL_REWARD_FINISHED:
                case (int)DefObserver.NotifyID.NOTIFY_BONUS_GAME_END:
                    {
                        int _id = (int)args[0];
                        if (_id == cs_player_self_data.getInstance.SeatID)
                        {
                            // Only a stopped auto-spin, or one with no spins left, is reset to the
                            // VIP count. A running auto-spin keeps its count and continues.
                            if(_game_control.AutoSpinSwitch == false || _game_control.autoSpinCount <= 0)
                            {
                                _game_control.AutoSpinSwitch = false;
                                initAutoSpinCount(false);
                            }
                        }
                        break;
                    }

				//Combo number
				case (int)DefObserver.NotifyID.NOTIFY_COMBO_START:
					{
						int _id = (int)args[0];
						if(_id == cs_player_self_data.getInstance.SeatID)
						{
							int _firstCombo = (int)args[1];
							int _isFreeSpin = (int)args[2];
							setComboNum(_firstCombo);
							// An args[2] value of -1 clears the win display at the start of the
							// combo chain. Any other value keeps the win already shown.
							if(_isFreeSpin == -1)
							{
								setWinNum(0);
							}
						}
					}
					break;
				case (int)DefObserver.NotifyID.NOTIFY_COMBO_NEXT:
					{
						int _id = (int)args[0];
						if(_id == cs_player_self_data.getInstance.SeatID)
						{
							addComboNum();
						}
					}
					break;
				case (int)DefObserver.NotifyID.NOTIFY_COMBO_SHOW_TOTAL_SCORE:
					if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
					{
						double _num = (double)args[1];
						
						setWinNum(_num);
					}
					break;
				case (int)DefObserver.NotifyID.NOTIFY_ALL_COMBO_FINISH:
					//結束，停止自動啟動
					_game_control.AutoSpinSwitch = false;
					initAutoSpinCount(false);
					break;
            }
        }
    }

    /// <summary>
    /// Visibility toggles the whole panel root.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    public void setLineNum(int num)
    {
        // Shown as a plain integer, with no cash formatting.
        _label_line.text = string.Empty + num;
    }

    public void setBetNum(int num)
    {
        // Bet and total go through conversionCashPoint, while the line count does not.
        _label_bet.text = GMethod.conversionCashPoint((double)num);
    }

    public void setTotalNum(int num)
    {
        _label_total.text = GMethod.conversionCashPoint((double)num);
    }

    /// <summary>
    /// set Win Number
    /// </summary>
    /// <param name="num">Number.</param>
    /// <param name="callByGamble">If set to <c>true</c> call by gamble.</param>
    public void setWinNum(double num, bool callByGamble = false)
    {
        //for match 3
        if (_game_id == (int)DefGame.SLOT_TYPE.CATAPULT)
        {
            if (num > 0 && !callByGamble)
            {
                //吃金動畫
                if (HOTween.IsTweening(_label_win_match3.transform))
                {
                    resetMatch3Win();
                }
                
                _label_win_match3.gameObject.SetActive(true);
                _label_win_match3.text = "+ " + num;
                TweenParms parms = new TweenParms();
                // The third argument makes the target relative, so the label rises 50 units from
                // wherever it starts.
                parms.Prop("localPosition", new Vector3(0, 50, 0), true);
                parms.Ease(EaseType.EaseOutCirc);
                parms.OnComplete(resetMatch3Win);
                HOTween.To(_label_win_match3.transform, 0.75f, parms);
            }
            cs_player_self_data _player_self_data = cs_player_self_data.getInstance;
            int _seat_id = _player_self_data.SeatID;

            _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(_game_control.getResultTotalWin[_seat_id], 0.6f);
            if (GameConfig.DEBUG) Debug.LogWarning("設定贏得金額 + " + num + " = " + _game_control.getResultTotalWin[_seat_id]);
        }
        else
            _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num, 0.6f);
    }

    /// <summary>
    /// Restores the flying label to its hidden resting state. It is used both as the tween's
    /// completion callback and to cut short a running tween.
    /// </summary>
    void resetMatch3Win()
    {
        HOTween.Kill(_label_win_match3.transform);
        _label_win_match3.gameObject.SetActive(false);
        _label_win_match3.transform.localPosition = _pos_match3_win;
        _label_win_match3.text = string.Empty;
    }

    /// <summary>
    /// Refills the auto-spin count from the player's VIP level and writes it both to
    /// cs_game_control and to the button digits.
    /// </summary>
    public void initAutoSpinCount(bool start)
    {
        cs_vip_factor_data_xml vip_data = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
        _game_control.autoSpinCount = vip_data.AutoSpinCount;
        setAutoSpinCount(start, vip_data.AutoSpinCount);
    }

    /// <summary>
    /// Shows num, from 0 to 9999, as up to four digit sprites right-aligned on the auto button, and
    /// sets the button label to its start or stop sprite. Values outside that range return before
    /// anything changes.
    /// </summary>
    public void setAutoSpinCount(bool start, int num)
    {
        if (num > 9999 || num < 0)
            return;

        List<int> numList = new List<int>();
        int val = num;
        int i = 0;

        // The do-while emits at least one digit, so 0 shows a single "auto0". For 120 the list
        // becomes [0, 2, 1], with i = 3.
        do
        {
            numList.Add(val % 10);
            val /= 10;
            i++;
        } while (val != 0);

        // All four slots are hidden first, so a shorter number does not leave stale higher digits
        // visible.
        for (int j = 0; j < _auto_number.Length; j++)
            _auto_number[j].SetActive(false);

        for (int j = 0; j < i; j++)
        {
            _auto_number[j].GetComponent<UISprite>().spriteName = "auto" + numList[j];
            _auto_number[j].SetActive(true);
        }

        UISprite _text = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
        // With _changeSprite, the label is "auto" or "stop", plus "_us" for any language other
        // than Chinese or Simplified. Otherwise the label is "stop" or "auto100".
        if (_changeSprite)
        {
            string _textStr = "auto";
            if (start)
            {
                _textStr = "stop";
            }
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _textStr += "_us";
            }
            _text.spriteName = _textStr;
        }
        else if (start)
        {
            _text.spriteName = "stop";
        }
        else
        {
            _text.spriteName = "auto100";
        }

        _text.MakePixelPerfect();
        
        if (GameConfig.AUTO_STYLE_ALL_CHANGE)
        {
            for (int j = 0; j < _auto_number.Length; j++)
            {
                _auto_number[j].transform.localScale = new Vector3(0.88f, 1, 1);
            }

            UIWidget _widget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
            _widget.SetDimensions(100, _widget.height);

            // X positions depend on the digit count. Slot 0, the ones digit, always gets the
            // largest X, so digits read left to right. For 120, slot 0 goes to 80, slot 1 to 53.5
            // and slot 2 to 27.
            switch (i)
            {
                case 1:
                    setAutoNumPosition(0, 53.5f);
                        break;
                case 2:
                    setAutoNumPosition(0, 65.0f);
                    setAutoNumPosition(1, 38.5f);
                        break;
                case 3:
                    setAutoNumPosition(0, 80.0f);
                    setAutoNumPosition(1, 53.5f);
                    setAutoNumPosition(2, 27.0f);
                        break;
                case 4:
                    setAutoNumPosition(0, 91.5f);
                    setAutoNumPosition(1, 65.0f);
                    setAutoNumPosition(2, 38.5f);
                    setAutoNumPosition(3, 12.0f);
                        break;
            }
        }
        else
        {
            // Cases 1 to 3 keep the digits at full scale. Only four digits are narrowed to 0.88 to
            // fit.
            for (int j = 0; j < _auto_number.Length; j++)
            {
                _auto_number[j].transform.localScale = Vector3.one;
            }

            switch (i)
            {
                case 1:
                    setAutoNumPosition(0, 61.0f);
                    break;
                case 2:
                    setAutoNumPosition(0, 73.0f);
                    setAutoNumPosition(1, 43.0f);
                    break;
                case 3:
                    setAutoNumPosition(0, 91.0f);
                    setAutoNumPosition(1, 61.0f);
                    setAutoNumPosition(2, 31.0f);
                    break;
                case 4:
                    UIWidget _widget = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
                    int width = 100;

                    int count = _auto_number.Length;
                    float[] position = new float[count];

                    for (int j = 0; j < count; ++j)
                    {
                        // The default four-digit spacing is 26.5, giving 91.5, 65, 38.5 and 12.
                        position[j] = 91.5f - j * 26.5f;
                    }
                    
                    // ROMA and DA keep the label's current width instead of 100 and shift the
                    // label left. DA also tightens the spacing to 22, giving 92.5, 70.5, 48.5 and
                    // 26.5.
                    if (_slot_id == (int)DefGame.SLOT_TYPE.ROMA)
                    {
                        width = _widget.width;
                        _text.gameObject.transform.localPosition = new Vector3(-50, 0, 0);
                    }
                    else if (_slot_id == (int)DefGame.SLOT_TYPE.DA)
                    {
                        width = _widget.width;
                        _text.gameObject.transform.localPosition = new Vector3(-18, 0, 0);

                        for (int j = 0; j < count; ++j)
                        {
                            position[j] = 92.5f - j * 22.0f;
                        }
                    }

                    for (int j = 0; j < count; ++j)
                    {
                        _auto_number[j].transform.localScale = new Vector3(0.88f, 1, 1);
                        setAutoNumPosition(j, position[j]);
                    }

                    _widget.SetDimensions(width, _widget.height);
                    break;
            }
        }
    }

    /// <summary>
    /// Sets only the X of a digit; Y and Z come from _tempPos, which stays 0.
    /// </summary>
    void setAutoNumPosition(int index, float posX)
    {
        _tempPos.x = posX;
        _auto_number[index].transform.localPosition = _tempPos;
    }

    /// <summary>
    /// Replaces the free-spin count display with a new container holding the digits built by
    /// createNumber. The old container is destroyed first, so repeated calls do not stack digits.
    /// ROMA uses its own sprite prefix and position.
    /// </summary>
    public void setFreeSpinNum(int num)
    {
        if (_label_free_spin != null)
        {
            GameObject.Destroy(_label_free_spin);
            _label_free_spin = null;
        }

        //-----設定freespin數值-----

        _label_free_spin = new GameObject();
        Transform _trans_free_spin = _object_free_spin.transform;
        _label_free_spin.transform.parent = _trans_free_spin;
        _label_free_spin.transform.localScale = Vector3.one;

        if (_slot_id == (int)DefGame.SLOT_TYPE.ROMA)
        {
            _label_free_spin.transform.localPosition = new Vector3(75, -18, 0);
            createNumber("freespin_poseidon", num, 5.0f, _label_free_spin);
        }
        else
        {
            _label_free_spin.transform.localPosition = new Vector3(-30, 290, 0);
            createNumber("freespin", num, 5.0f, _label_free_spin);
        }
    }

    /// <summary>
    /// Takes the given object as the free-spin multiplier and reparents it under the free-spin
    /// panel, hidden until setFreeSpinMulti shows it.
    /// </summary>
    public void addFreeSpinMulti(GameObject go)
    {
        _object_free_spin_multiplier = go;

        Transform _trans_free_spin = _object_free_spin.transform;
        _object_free_spin_multiplier.transform.parent = _trans_free_spin;
        _object_free_spin_multiplier.transform.localScale = Vector3.one;
        _object_free_spin_multiplier.transform.localPosition = new Vector3(100, 290, 0);
        _object_free_spin_multiplier.SetActive(false);
    }
	
    /// <summary>
    /// Does nothing until addFreeSpinMulti has run. A multiplier of 1 or less hides the object.
    /// Otherwise it shows only the child named "x" plus the value, so 3 shows "x3". If no child has
    /// that name, the object is shown with every child hidden.
    /// </summary>
    public void setFreeSpinMulti(int multi)
    {
        if (_object_free_spin_multiplier == null)
            return;

        if (multi <= 1)
        {
            _object_free_spin_multiplier.SetActive(false);
            return;
        }

        _object_free_spin_multiplier.SetActive(true);
        Transform _trans = _object_free_spin_multiplier.transform;
        for(int i = 0; i < _trans.childCount; i++)
        {
            if (_trans.GetChild(i).name == string.Format("x{0}", multi))
            {
                _trans.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                _trans.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    //美杜莎比倍圖示
    public void addMedusaScoreMulti(GameObject go, GameObject paytable)
    {
        _object_total_score_multiplier = go;
        _object_total_score_multiplier.transform.parent = _panelGameObj.transform;
        _object_total_score_multiplier.transform.localScale = Vector3.one;
        _object_total_score_multiplier.transform.localPosition = new Vector3(170, -218, 0);
        _object_total_score_multiplier.SetActive(false);

        GameObject _obj_free_game_board_freespin = bindGameObject("free_spin_info/Sprite(title)");
        _obj_free_game_board_freespin.GetComponent<UISprite_MultiLang>().enabled = false;
        _obj_free_game_board_freespin.GetComponent<UISprite>().atlas = paytable.GetComponent<UIAtlas>();
        _obj_free_game_board_freespin.GetComponent<UISprite>().spriteName = "freespin_" + GMethod.getLanguageFileNameWithSpecialCase();
    
    }

    /// <summary>
    /// Reparents the object under the panel root and hides it. The position set here is the one
    /// changeMode restores for the normal layout.
    /// </summary>
    public void addTotalScoreMulti(GameObject go)
    {
        _object_total_score_multiplier = go;
        _object_total_score_multiplier.transform.parent = _panelGameObj.transform;
        _object_total_score_multiplier.transform.localScale = Vector3.one;
        _object_total_score_multiplier.transform.localPosition = new Vector3(132, -218, 0);
        _object_total_score_multiplier.SetActive(false);
    }

    /// <summary>
    /// Shows the multiplier badge and rolls the score from fromScore to toScore. When show is true
    /// and multi is not 1, the matching "x2" to "x4" child is shown, and a sequence sets the start
    /// value, waits 0.6 seconds, scrolls for 0.4 seconds, waits 1.5 seconds and hides the badge.
    /// With multi equal to 1, the badge is only shown or hidden, and a shown badge stays up until
    /// called with false.
    /// </summary>
    public void showTotalScoreMulti(bool show, double fromScore = 0, double toScore = 0, int multi = 1)
    {
        _object_total_score_multiplier.SetActive(show);

        if(show && multi != 1)
        {
            Transform _trans = _object_total_score_multiplier.transform;

            // Looks up children x2, x3 and x4 by name. Exactly one is shown when multi is between
            // 2 and 4, and none otherwise.
            for (int i = 2; i <= 4;i++ )
            {
                Transform _check = _trans.Find(string.Format("x{0}", i));
                _check.gameObject.SetActive(multi == i);
            }

            Transform _value = _trans.Find("score");

            cs_scroll_value scoreValue = _value.GetComponent<cs_scroll_value>();

            Sequence seq = new Sequence();

            seq.AppendCallback(() =>
            {
                scoreValue.InitDisplayValue((long)fromScore);
            });

            seq.AppendInterval(0.6f);

            seq.AppendCallback(() =>
            {
                scoreValue.PlayScrollValue(toScore, 0.4f);
            });
            seq.AppendInterval(1.5f);    //特效呼吸

            seq.AppendCallback(() =>
            {
                // The final callback re-enters this method with show false, which only hides the
                // badge.
                showTotalScoreMulti(false);
            });

            seq.Play();
        }
    }

    /// <summary>
    /// 顯示美杜莎金額
    /// </summary>
    /// <param name="show"></param>
    /// <param name="Score"></param>
    public void showMedusaScore(bool show, double Score = 0)
    {
        _object_total_score_multiplier.SetActive(show);

        if (show)
        {
            Transform _trans = _object_total_score_multiplier.transform;

            Transform _value = _trans.Find("score");

            cs_scroll_value scoreValue = _value.GetComponent<cs_scroll_value>();

            Sequence seq = new Sequence();

            seq.AppendCallback(() =>
            {
                // The cast applies before the division, so the halving is integer division on a
                // long: 1001 starts at 500.
                scoreValue.InitDisplayValue((long)Score/2);
            });

            seq.AppendInterval(0.5f);

            seq.AppendCallback(() =>
            {
                scoreValue.PlayScrollValue(Score, 0.6f);
            });
            seq.AppendInterval(1.6f);    //特效呼吸

            seq.AppendCallback(() =>
            {
                // Hiding reuses showTotalScoreMulti(false), which only deactivates the shared
                // badge object.
                showTotalScoreMulti(false);
            });

            seq.Play();
        }

    }

    /// <summary>
    /// Free-spin variant of the multiplier roll. It runs only when no free-spin multiplier object
    /// is attached and otherwise returns at once. It replays the win_score tween, shows the "x"
    /// child for multi and moves it to layer 30, then scrolls with cash formatting and hides after
    /// about 2 seconds.
    /// </summary>
    public void showFreeSpinTotalScoreMulti(bool show, double fromScore = 0, double toScore = 0, int multi = 1)
    {
        if (_object_free_spin_multiplier != null)
            return;
       
        _object_total_score_multiplier.SetActive(show);

        if (show && multi != 1)
        {
            Transform _trans = _object_total_score_multiplier.transform;

            Transform _win_score = _trans.Find("win_score");
            UITweener tween = _win_score.GetComponent<UITweener>();
            if (tween != null)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }
            Transform _check = _trans.Find(string.Format("x{0}", multi));

            if (_check != null)
            {
                _check.gameObject.SetActive(true);
                _check.gameObject.layer = 30;
            }

            Transform _value = _trans.Find("score");

            cs_scroll_value scoreValue = _value.GetComponent<cs_scroll_value>();

            Sequence seq = new Sequence();

            seq.AppendCallback(() =>
            {
                scoreValue.InitDisplayCashPointValue((long)fromScore);
            });
            
            seq.AppendInterval(0.6f);

            seq.AppendCallback(() =>
            {
                scoreValue.PlayScrollValue(toScore, 0.4f);
            });
            seq.AppendInterval(1f);    //特效呼吸

            seq.AppendCallback(() =>
            {
                // multi is passed back so the hide branch can find and hide the same "x" child
                // that was shown.
                showFreeSpinTotalScoreMulti(false, 0, 0, multi);
            });

            seq.Play();
        }
        else if (!show && multi != 1)
        {
            // Hiding with multi not equal to 1 also deactivates that multiplier's child, so the
            // next call starts clean.
            Transform _trans = _object_total_score_multiplier.transform;
            Transform _check = _trans.Find(string.Format("x{0}", multi));

            if (_check != null)
            {
                _check.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows or hides the spin button, then enables each listed control. Objects with a UIButton
    /// are enabled through the first UIButton found, and others are activated. This mirrors
    /// hideAllButton, so each control must be handled the same way by both methods.
    /// </summary>
    public void openSelectButton(bool spin_btn, GameObject[] btn_buf)
    {
        _btn_spin.SetActive(spin_btn);

        for (int i = 0; i < btn_buf.Length; i++)
        {
            UIButton[] _uiButtons = btn_buf[i].GetComponents<UIButton>();

            if (_uiButtons.Length > 0)
            {
                //使用UIButton控制
                _uiButtons[0].isEnabled = true;
            }
            else
            {
                //關閉物件控制
                btn_buf[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the spin button and disables every other control, using UIButton where one exists and
    /// deactivating the object otherwise. It also clears both drag hints, so a drag in progress
    /// ends with no visible arrows.
    /// </summary>
    public void hideAllButton()
    {
        _btn_spin.SetActive(false);
        GameObject[] _btn_buf = null;
        {
            _btn_buf = new GameObject[] { 
                _btn_bet, _btn_linemax, 
                _btn_gamble, _btn_paytable,
                _left_button_line, _right_button_line,
                _btn_fastSpin
            };
        }
        for (int i = 0; i < _btn_buf.Length; i++)
        {
            UIButton[] _uiButtons = _btn_buf[i].GetComponents<UIButton>();

            if (_uiButtons.Length > 0)
            {
                //使用UIButton控制
                _uiButtons[0].isEnabled = false;
            }
            else
            {
                //關閉物件控制
                _btn_buf[i].SetActive(false);
            }
        }
        _dragHintHArr0.GetComponent<UISprite>().color =
                        new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintHArr1.GetComponent<UISprite>().color =
            new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintH.SetActive(false);
        _dragHintV.SetActive(false);
    }

    /// <summary>
    /// Switches between the full and normal layouts by moving the menu groups, line buttons, auto
    /// button, skip panel path, free-spin panel, combo board and multiplier badge. The normal
    /// branch restores the values that the full branch changes, so both branches must be kept in
    /// step.
    /// </summary>
    public void changeMode(bool isFull)
    {
        GameObject _menu_info = bindGameObject("menu_info") as GameObject;
        GameObject _menu_button_1 = bindGameObject("menu_button_1") as GameObject;
        GameObject _menu_button_2 = bindGameObject("menu_button_2") as GameObject;
        GameObject _menu_button_3 = bindGameObject("menu_button_3") as GameObject;

        if (isFull)
        {
            _menu_info.transform.localPosition = new Vector3(10, -115, 0);
            // In the full layout, button group 1 is moved 1000 units down, while the line buttons
            // are moved separately.
            _menu_button_1.transform.localPosition = new Vector3(0, -1000, 0);
            _menu_button_2.transform.localPosition = new Vector3(295, -25, 0);
            _menu_button_3.transform.localPosition = new Vector3(150, -65, 0);
            _left_button_line.transform.localPosition = new Vector3(-532.3f, 1002.5f, _left_button_line.transform.localPosition.z);
            _left_button_line.transform.localScale = new Vector3(1.206f, 1.206f, 1f);
            _right_button_line.transform.localPosition = new Vector3(535.5f, 1002.5f, _left_button_line.transform.localPosition.z);
            _right_button_line.transform.localScale = new Vector3(1.206f, 1.206f, 1f);
            // The vertical drag hint is scaled with the line buttons, since it is placed at their
            // position on press.
            _dragHintV.transform.localScale = new Vector3(1.206f, 1.206f, 1f);

            // 改變自動連轉尺寸
            BoxCollider buttonCollider = _btn_auto.GetComponent<BoxCollider>();
            // Collider and background are resized together, so the touch area matches what is
            // drawn.
            buttonCollider.size = new Vector3(321, 71, 1);

            var autoBgWidget = _btn_auto.transform.Find("Background").gameObject;
            autoBgWidget.GetComponent<UIWidget>().SetDimensions(321, 71);
            // The skip panel keeps the same hidden start point; only its shown position changes
            // with the layout.
            _LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -155, 0));

            if (_slot_id == (int)DefGame.SLOT_TYPE.ROMA)
            {
                _object_free_spin.transform.localPosition = new Vector3(450, -270, 0);
            }
            else
            {
                _object_free_spin.transform.localPosition = new Vector3(170, 0, 0);
            }

            if (_game_id == (int)DefGame.SLOT_TYPE.CATAPULT)
            {
                _obj_combo_board.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                _obj_combo_board.transform.localPosition = new Vector3(190,-60,0);
            }

            if (_object_total_score_multiplier != null)
            {
                _object_total_score_multiplier.transform.localPosition = new Vector3(140, -325, 0);
            }
        }
        else
        {
            _menu_info.transform.localPosition = new Vector3(0, 0, 0);
            _menu_button_1.transform.localPosition = new Vector3(0, 0, 0);
            _menu_button_2.transform.localPosition = new Vector3(0, 0, 0);
            _menu_button_3.transform.localPosition = new Vector3(0, 0, 0);
            _left_button_line.transform.localPosition = new Vector3(-605.4f, 56.25f, _left_button_line.transform.localPosition.z);
            _left_button_line.transform.localScale = Vector3.one;
            _right_button_line.transform.localPosition = new Vector3(284.5f, 56.25f, _right_button_line.transform.localPosition.z);
            _right_button_line.transform.localScale = Vector3.one;
            _dragHintV.transform.localScale = Vector3.one;

            // 改變自動連轉尺寸
            BoxCollider buttonCollider = _btn_auto.GetComponent<BoxCollider>();
            buttonCollider.size = new Vector3(242, 112, 0);

            var autoBgWidget = _btn_auto.transform.Find("Background").gameObject;
            autoBgWidget.GetComponent<UIWidget>().SetDimensions(242, 112);
            _LPC.SetMovePosition(new Vector3(193, -565, 0), new Vector3(193, -65, 0));

            if (_slot_id == (int)DefGame.SLOT_TYPE.ROMA)
            {
                _object_free_spin.transform.localPosition = new Vector3(165, -165, 0);
            }
            else
            {
                _object_free_spin.transform.localPosition = new Vector3(0, 0, 0);
            }

            if (_game_id == (int)DefGame.SLOT_TYPE.CATAPULT)
            {
                _obj_combo_board.transform.localScale = Vector3.one;
                _obj_combo_board.transform.localPosition = Vector3.zero;
            }

            if (_object_total_score_multiplier != null)
            {
                _object_total_score_multiplier.transform.localPosition = new Vector3(132, -218, 0);
            }
        }

    }

    /// <summary>
    /// Stores the fast-spin state, nudges the button 5 units down when on or 5 up when off, and
    /// swaps its label sprite. The nudge is relative to the current position, so two calls with the
    /// same value move it 10 units. Clicks always toggle, which keeps it in place.
    /// </summary>
    public void SetFastSpin(bool isFastSpin)
    {
        _isFastSpin = isFastSpin;
        GameObject _btn_fastSpinObj = _btn_fastSpin;
        Vector3 _pos = _btn_fastSpinObj.transform.localPosition;
        TweenPosition.Begin(_btn_fastSpinObj.gameObject, 0.2f, isFastSpin ? new Vector3(_pos.x, _pos.y - 5, _pos.z) : new Vector3(_pos.x, _pos.y + 5, _pos.z));

        UISprite _sp_text = _btn_fastSpinObj.transform.Find("Label").GetComponent<UISprite>();
        if (_changeSprite)
        {
            // Sprite names carry "_us" for languages other than Chinese or Simplified, matching
            // the auto label rule.
            string _text = isFastSpin ? "fastspin_off" : "fastspin_on";
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _text += "_us";
            }
            _sp_text.spriteName = _text;
        }
        else
        {
            _sp_text.spriteName = isFastSpin ? "FASTSPIN_off" : "FASTSPIN_on";
        }
        
        if (GameConfig.DEBUG)
            Debug.Log("_btn_fastSpin = " + _isFastSpin);

        // Without a game control, the state is kept only in this menu and is still passed to spins
        // started here.
        if (_game_control != null)
            _game_control.isFastSpin = _isFastSpin;
    }

    /// <summary>
    /// Runs when the long-press reveal of the skip panel completes. Only the first time, it sets
    /// slot 8 of isAutoSpinSkip, hides the hint and saves the setting to the server with value 1;
    /// later calls do nothing.
    /// </summary>
    public void ShowFirstAutoSkipHinetComplete()
    {
        if (false == _game_control.isAutoSpinSkip[8])
        {
            _game_control.isAutoSpinSkip[8] = true;
            _object_first_auto_skip.SetActive(false);

            cs_net_sender.getInstance.sendClientAction((uint)ClientAction.ACTION_SAVE_PLAYER_SETTING, (int)DefSound.AutoSkipFlag, 1);
        }
    }


    /// <summary>
    /// Flips the skip flag for one option on cs_game_control, sets the tick to the new state and
    /// saves it, sending 1 when the option is now on and 0 when off. The sub-game option sets its
    /// three slots all to the inverse of the FreeGame slot. A flag that matches no case leaves the
    /// flags untouched but still shows the tick and sends 1.
    /// </summary>
    void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject _tickObj = gObj.transform.Find("sprite_tick").gameObject;

        bool _isSelected = false;
        switch (defExFlag)
        {
            //自動旋轉遠離大獎
            case (int)DefSkipBitIndex.BigWin:
                _isSelected = _game_control.isAutoSpinSkip[(int)DefSkipSlot.BigWin];
                _game_control.isAutoSpinSkip[(int)DefSkipSlot.BigWin] = !_isSelected;
                break;

            //自動旋轉跳過小玩法
            case (int)DefSkipBitIndex.SubGame:
                _isSelected = _game_control.isAutoSpinSkip[(int)DefSkipSlot.FreeGame];
                _game_control.isAutoSpinSkip[(int)DefSkipSlot.FreeGame] = !_isSelected;
                _game_control.isAutoSpinSkip[(int)DefSkipSlot.MapPickGame] = !_isSelected; 
                _game_control.isAutoSpinSkip[(int)DefSkipSlot.OtherGame] = !_isSelected; 
                break;

            //自動旋轉跳過免費遊戲
            case (int)DefSkipBitIndex.FreeGame:
                _isSelected = _game_control.isAutoSpinSkip[(int)DefSkipSlot.NextFreeGame];
                _game_control.isAutoSpinSkip[(int)DefSkipSlot.NextFreeGame] = !_isSelected;
                break;
        }
        _tickObj.SetActive(!_isSelected);
        cs_net_sender.getInstance.sendClientAction((uint)ClientAction.ACTION_SAVE_PLAYER_SETTING, (int)defExFlag, _isSelected ? 0 : 1);
    }


    /// <summary>
    /// Raises the combo level by one. From 5, the counter still increments but setComboNum rejects
    /// 6 and above, so the 5x sprite stays shown.
    /// </summary>
    void addComboNum()
    {
        _combo_num++;
        setComboNum(_combo_num);
    }
    /// <summary>
    /// Shows the sprite for combo level num, where 1 is 1x and 5 is 5x, and 0 hides them all.
    /// Values outside 0 to 5 return without changes. It relies on the combo sprites and word that
    /// V_Create binds only for CATAPULT.
    /// </summary>
    void setComboNum(int num)
    {
        if (num > 5 || num < 0)
            return;

        _combo_num = num;

        for (int i = 0; i < _obj_combo_numbers.Length; i++)
        {
            _obj_combo_numbers[i].SetActive(false);
            if (i > 0)
            {
                // Every hidden sprite is reset to an enlarged scale of 1 + 0.2i, so 1.2 for index
                // 1 and 1.8 for index 4. Index 0 keeps its own scale.
                float _scale_num = 1 + 0.2f * i;
                _obj_combo_numbers[i].transform.localScale = new Vector3(_scale_num, _scale_num, _scale_num);
            }
        }

        if (num > 0)
        {
            _obj_combo_numbers[num - 1].SetActive(true);
            // From level 2 up, the word's TweenScale is replayed and the shown sprite shrinks from
            // its enlarged scale back to 1 over 0.75 seconds. Level 1 appears without animation.
            if (num > 1)
            {
                _obj_combo_word.GetComponent<TweenScale>().ResetToBeginning();
                _obj_combo_word.GetComponent<TweenScale>().PlayForward();
                TweenParms parms = new TweenParms();
                parms.Prop("localScale", new Vector3(1, 1, 1));
                parms.Ease(EaseType.EaseInOutBack);
                HOTween.To(_obj_combo_numbers[num - 1].transform, 0.75f, parms);
            }
        }
    }

}
