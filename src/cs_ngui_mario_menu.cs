/*
 * Runs the bottom menu panel of the Little Mary slot screen: once the prefab loads, V_Create binds
 * the spin, bet, max-stake, gamble, paytable, auto and auto-skip buttons, plus nine stake buttons
 * and nine bet lamps. NGUI click, press and drag events reach V_OnNguiWndEvent and are forwarded
 * to cs_mario_main or written into cs_mario_control's auto-spin fields. Game-state notices reach
 * V_OnNguiBridge and switch between a before-spin layout (stakes and buttons enabled) and an
 * after-spin layout (everything disabled), resetting or refreshing the auto-spin counter. Pressing
 * a stake or the bet button and dragging sideways changes its value by one step per fixed
 * world-space distance. Three index tables translate between stake-table types, UI slots and stake
 * ids, and the odds properties dim side lamps in groups of three.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Every bound field below stays null until V_Create runs, so the event handlers and public setters
/// need the prefab to be loaded first.
/// </summary>
public class cs_ngui_mario_menu : cs_ngui_base
{
    // Board kinds of a stake unit's Mario_type: 1 Little Mary, 2 Little Mary 2.
    public static class MarioType
    {
        /// <summary>
        /// Matches the Mario_type == 2 branch in STAKE_UNIT.SetPress; type 1 is the default value
        /// of Mario_type.
        /// </summary>
        public const int Mario2 = 2;
    }

    // ==========
    // 邏輯
    // ==========
    public class STAKE_UNIT
    {
        public GameObject _btn;                         // panel
        private UIButtonColor[] _btn_scripts;                 // panel
        public UISprite _bg;                            // spin button bg
        public UISprite _icon;                          // spin button number
        public UILabel _num;                            // spin button number
        /// <summary>
        /// Backing value for NumAlpha; only the label alpha derived from it is visible.
        /// </summary>
        private float _numAlpha = 0;           // spin button number
        /// <summary>
        /// SetPress compares against this flag, so a repeated press or release does not shift the
        /// sprites a second time.
        /// </summary>
        private bool _isPress;                          // flag

        /// <summary>
        /// Starts false, so a first SetEnable(false) returns at the equality check without touching
        /// the button.
        /// </summary>
        private bool _isEnable;                         // flag
        /// <summary>
        /// While true, SetEnable called without enforce turns any enable request into a disable.
        /// </summary>
        private bool _isGray;

        /// <summary>
        /// Chooses the sprite suffixes and offsets in SetPress: 1 uses "01"/"02", 2 uses "_1"/"_2";
        /// any other value only changes colours.
        /// </summary>
        public int Mario_type = 1;
        /// <summary>
        /// Background sprite name without its last two characters; it stays empty when there is no
        /// background or the name is shorter than two characters.
        /// </summary>
        private string _colorType = string.Empty;

        // ==========
        // 繼承
        // ==========
        public STAKE_UNIT()
        {
        }

        /// <summary>
        /// HOTween tweens this property by name from setStakeUnitNumShine, so it needs both a
        /// getter and a setter.
        /// </summary>
        public float NumAlpha
        {
            get {
                return _numAlpha;
            }
            set { 
                _numAlpha = value; 
                // The alpha is PingPong(value, 1), so it bounces between 0 and 1: 1.0 gives 1, 1.5
                // gives 0.5, 2.0 gives 0, 3.0 gives 1 again.
                _num.color = new Color(0.9882f, 0f, 1f, Mathf.PingPong(_numAlpha, 1));
            }
        }

        // ==========
        // 基本功能
        // ==========
        // object
        public void Init(GameObject btn, UISprite icon, UILabel num, UISprite bg = null)
        {
            _btn = btn;
            // Cached once here; SetEnable looks up UIButton again on every call instead of using
            // this cache.
            _btn_scripts = _btn.GetComponents<UIButtonColor>();
            _bg = bg;
            _icon = icon;
            _num = num;

            // Removing two characters lets SetPress append its own suffix; a background named with
            // a trailing "01" gives a prefix that later receives "01" or "02". The tooltip unit
            // has no background, so it keeps an empty prefix.
            if(_bg != null && _bg.spriteName.Length >= 2){
                _colorType = _bg.spriteName.Substring(0, _bg.spriteName.Length - 2);
            }
            _isPress = false;
        }
        // active
        public void SetActive(bool active)
        {
            _btn.SetActive(active);
        }
        // enable
        public void SetEnable(bool enable, bool enforce)
        {
            // The tooltip is built without a background, so it can never be enabled or disabled
            // through this method.
            if (_bg == null)
            {
                return;
            }
            // This test runs before the grey override, so it compares against the requested value,
            // not the value that is finally stored.
            if (_isEnable == enable)
            {
                return;
            }
            if (_isGray == true && enforce == false)
            {
                enable = false;
            }

            _isEnable = enable;
            // Only the first UIButton is switched; a button object with no UIButton is hidden
            // instead.
            UIButton[] scripts = _btn.GetComponents<UIButton>();
            if (scripts.Length > 0)
            {
                scripts[0].isEnabled = _isEnable;
            }
            else
            {
                _btn.SetActive(false);
            }
        }
        // is gray
        public void SetGray(bool isGray)
        {
            // Greying only recolours the label; SetEnable reads _isGray afterwards, which is why
            // SetSideStakeGray runs before SetAllStakeEnable in the press and spin-end handlers.
            if (_isGray == isGray)
            {
                return;
            }

            _isGray = isGray;

            if (isGray)
            {
                // The same darker colour that SetPress uses for a pressed label.
                _num.color = new Color(0.4941f, 0, 0.5f, 1);
            }
            else
            {
                _num.color = new Color(0.9882f, 0f, 1f, 1);
            }
        }
        // enable
        public bool GetEnable()
        {
            return _isEnable;
        }

        // press pan animator
        public void SetPress(bool isPress)
        {
            // No background means nothing to swap, which again covers the tooltip unit.
            if (_bg == null)
            {
                return;
            }
            if (_isPress == isPress)
            {
                return;
            }

            _isPress = isPress;

            // Pressed: icon tinted to half brightness, label darkened, background sprite swapped,
            // children moved.
            if (_isPress)
            {
                _icon.color = new Color(0.5f, 0.5f, 0.5f, 1);
                _num.color = new Color(0.4941f, 0, 0.5f, 1);

                if (Mario_type == 1)
                {
                    // Type 1 sinks the background 9 units and moves the icon from 22.23 to 9.42
                    // and the label from -12.14 to -24.95, both about 12.8 units down.
                    _bg.spriteName = _colorType + "02";
                    _bg.gameObject.transform.localPosition = new Vector3(0, -9, 0);
                    _icon.gameObject.transform.localPosition = new Vector3(0, 9.416473f, 0);
                    _num.gameObject.transform.localPosition = new Vector3(0, -24.95329f, 0);
                }
                else if (Mario_type == 2)
                {
                    // Type 2 keeps the background and label at their resting positions and moves
                    // only the icon, from -20 to -23.
                    _bg.spriteName = _colorType + "_2";
                    _bg.gameObject.transform.localPosition = new Vector3(0, -20f, 0);
                    _icon.gameObject.transform.localPosition = new Vector3(0, -23f, 0);
                    _num.gameObject.transform.localPosition = new Vector3(0, 30.5f, 0);
                }
               
            }
            else
            {
                // Released: full-brightness icon and the normal label colour that NumAlpha and
                // SetGray(false) also use.
                _icon.color = new Color(1f, 1f, 1f, 1);
                _num.color = new Color(0.9882f, 0f, 1f, 1);

                if (Mario_type == 1)
                {
                    _bg.spriteName = _colorType + "01";
                    _bg.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    _icon.gameObject.transform.localPosition = new Vector3(0, 22.22636f, 0);
                    _num.gameObject.transform.localPosition = new Vector3(0, -12.14357f, 0);
                }
                else if (Mario_type == 2)
                {
                    _bg.spriteName = _colorType + "_1";
                    _bg.gameObject.transform.localPosition = new Vector3(0, -20f, 0);
                    _icon.gameObject.transform.localPosition = new Vector3(0, -20f, 0);
                    _num.gameObject.transform.localPosition = new Vector3(0, 30.5f, 0);
                }
               
            }
        }
        //
        public void setSound(AudioClip clip)
        {
            // Needs a UIPlaySound component on the button object; the audio clip is replaced on
            // each call.
            _btn.GetComponent<UIPlaySound>().audioClip = clip;
        }
        //
        public void setTooltip(STAKE_UNIT obj)
        {
            // Copies the icon sprite and the number text so the floating tooltip matches the stake
            // button being pressed or dragged.
            _icon.spriteName = obj._icon.spriteName;
            _num.text = obj._num.text;
        }
    }
    /// <summary>
    /// One bet lamp: a background, a number sprite and a separate light child that is switched on
    /// for winning positions.
    /// </summary>
    public class BET_UNIT
    {
        public GameObject _obj;             // panel
        public UISprite _bg;                // panel
        
        
        public GameObject _light;           // panel
        public UISprite _num;               // panel

        /// <summary>
        /// Set by SetActive; SetLight does not consult it, so a dimmed lamp can still be lit.
        /// </summary>
        public bool _active = true;         // flag

        // ==========
        // 繼承
        // ==========
        public BET_UNIT()
        {
        }

        // ==========
        // 基本功能
        // ==========
        // object
        public void Init(GameObject obj, UISprite bg, GameObject light, UISprite num)
        {
            _obj    = obj;
            _bg     = bg;
            _light  = light;
            _num    = num;

            // Every lamp starts with its light off.
            _light.SetActive(false);
        }
        // active
        public void SetActive(bool active)
        {
            // Deactivating also turns the light off, but reactivating only restores colours and
            // leaves the light off.
            _active = active;
            if (_active == false)
            {
              _light.SetActive(false);
              _bg.color = new Color(0.5f, 0.5f,0.5f,1);
              _num.color = new Color(0.5f, 0.5f, 0.5f, 1); 
                
            }
            else
            {
                _bg.color = new Color(1f, 1f, 1f, 1);
                _num.color = new Color(1f, 1f, 1f,1);
            }
        }
      
        // light
        public void SetLight(bool isLight)
        {
            // Skips the call when the light child is already in the requested state.
            if (_light.activeSelf == isLight)
            {
                return;
            }
            _light.SetActive(isLight);
        }
    }

    // ==========
    // 資料
    // ==========
    static readonly bool LEFT = true;
    /// <summary>
    /// Readable values for the isLeft arguments of GetFloorOdd and setOdds.
    /// </summary>
    static readonly bool RIGHT = false;

    /// <summary>
    /// setOdds walks three lamps: the left group starts at lamp 1 and counts up (1, 2, 3), the
    /// right group starts at lamp 7 and counts down (7, 6, 5).
    /// </summary>
    private const int MASK_LEFT_START = 1;
    private const int MASK_LEFT_ADD = 1;

    private const int MASK_RIGHT_START = 7;
    private const int MASK_RIGHT_ADD = -1;

    // stake table type to stake num UI
    public int[] TYPE_TO_BET =
    { 
        8,
        0, 7, 6, 
        5, 1, 2, 
        3, 4, 4,
        4, -1, -1,
        -1
    };

    /// <summary>
    /// UI slot index to stake id, as passed to upStakeNum and setStakeNum: slot 0 is stake 1 and
    /// slot 8 is stake 0. STAKE_TO_UI below is its exact inverse, for example STAKE_TO_UI[5] is 1
    /// and UI_TO_STAKE[1] is 5. The first nine entries of TYPE_TO_BET are the same as STAKE_TO_UI.
    /// </summary>
    public int[] UI_TO_STAKE =
    { 
        1, 5, 6,
        7, 8, 4, 
        3, 2, 0 
    };

    public int[] STAKE_TO_UI =
    { 
        8,
        0, 7, 6,
        5, 1, 2,
        3, 4
    };

    // ==========
    // 名稱
    // ==========
    // spin
    GameObject _btn_spin;   public GameObject Btn_spin { get { return _btn_spin; } }
    // bet
    GameObject _btn_bet;
    // maxstake
    GameObject _btn_stakemax;
    // gamble
    GameObject _btn_gamble;
    // dragHintH
    GameObject _dragHintH;
    /// <summary>
    /// The two arrows of the bet drag hint; they fade in on press and are set to alpha 0 on release
    /// and in hideAllButton.
    /// </summary>
    GameObject _dragHintHArr0;
    GameObject _dragHintHArr1;
    // dragHintFinger
    GameObject _dragHintFinger;
    /// <summary>
    /// Finger sprite of the stake drag hint; its TweenAlpha is enabled on press and its alpha
    /// zeroed on release.
    /// </summary>
    GameObject _Finger;
    // dragStartPos
    float _dragStartX;
    float _dragStartY;
    /// <summary>
    /// Stake or bet value at the moment of the press; each drag frame adds whole steps to it and
    /// does not accumulate from the previous frame.
    /// </summary>
    int _dragStartVal;
    // auto
    protected GameObject _btn_auto;
    GameObject _obj_auto_skip;      //buttom1, buttom2, buttom3
    /// <summary>
    /// Slides the auto-skip panel between the hidden and shown positions set in V_Create and
    /// changeMode, and decides whether the auto button may act on a click.
    /// </summary>
    protected FenmeRel_LongPressController _LPC;         //AUTO UI上面的「點久一點試試」動畫
    GameObject _btn_skip_big_win;
    GameObject _btn_skip_free_spin;
    GameObject _btn_skip_bonus_game;
    /// <summary>
    /// Four digit sprites Number_0 to Number_3 with the ones digit in slot 0, which limits the
    /// shown count to 9999.
    /// </summary>
    protected GameObject[] _auto_number;
    GameObject _btn_dance;
    GameObject _btn_paytable;
    // bet
    UILabel _label_bet;
    // stake
    protected STAKE_UNIT[] _stake_unit;     public STAKE_UNIT[] getStakeUnit { get { return _stake_unit; } }
    /// <summary>
    /// A stake unit with no background, so its SetEnable and SetPress do nothing; it only mirrors
    /// the pressed stake's icon and number.
    /// </summary>
    STAKE_UNIT tooltip;
    // bet
    BET_UNIT[] _bet_unit;
    //
    GameObject _object_first_play;
    GameObject _object_first_auto_skip;
    // total
    UILabel _label_total;
    // win
    UILabel _label_win;
    // Tween Position
    TweenPosition[] _tps;
    // game control
    cs_game_control _game_control;
    cs_mario_control _mario_control;

    /// <summary>
    /// Backing fields of leftOdd and rightOdd; -1 means no odds are chosen yet.
    /// </summary>
    int _leftOdd;
    int _rightOdd;

    // ==========
    // 繼承
    // ==========
    public cs_ngui_mario_menu(bool msg = false, bool bundle = false)
		:base(msg, bundle)
	{
        // Resource path of the panel prefab loaded by the base class before V_Create is called.
        _prefabName = "inGameMario/panel_mario_menu";
        _pixelPerfect = false;

        attachObesrvCb(GameStateObs.Instance);

	}
    // 資源載入完成. 做事情
    protected override void V_Create()
    {
        // Both controllers must be fetched first, since the auto-skip ticks below read
        // _game_control.
        _game_control = cs_main.getInstance.getCsGc;
        _mario_control = cs_main.getInstance.getCsMc;

        // bind game object
        _btn_bet = bindGameObject("menu_button_1/button_bet");
        _btn_stakemax = bindGameObject("menu_button_1/button_stake");
        _btn_gamble = bindGameObject("menu_button_1/button_gamble");
        _btn_dance = bindGameObject("menu_info/MarioDance");
        _dragHintH = bindGameObject("menu_button_1/dragHintH");
        _dragHintHArr0 = bindGameObject("menu_button_1/dragHintH/dragHintHArr0");
        _dragHintHArr1 = bindGameObject("menu_button_1/dragHintH/dragHintHArr1");
        _dragHintFinger = bindGameObject("mario_info/tooltip/_dragHintFinger");
        _Finger = bindGameObject("mario_info/tooltip/_dragHintFinger/Finger");
        _dragHintFinger.SetActive(false);
        _btn_paytable = bindGameObject("menu_button_1/button_paytable");
        _btn_auto = bindGameObject("menu_button_2/button_auto");
        _btn_skip_big_win   = bindGameObject("menu_button_2/object_auto_skip/button_skip_big_win");
        // Each skip button's tick shows the flag currently stored in the game control, so the
        // panel opens in sync with earlier settings.
        _btn_skip_big_win.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.BigWin]);
        _btn_skip_free_spin = bindGameObject("menu_button_2/object_auto_skip/button_skip_free_spin");
        _btn_skip_free_spin.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.FreeGame]);
        _btn_skip_bonus_game = bindGameObject("menu_button_2/object_auto_skip/button_skip_bonus_game");
        _btn_skip_bonus_game.transform.Find("sprite_tick").gameObject.SetActive(_game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.MarioSpecialGame]);
        _obj_auto_skip = bindGameObject("menu_button_2/object_auto_skip");
        _LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController>();
        // Called by the long-press controller when its show finishes; it marks the auto-skip hint
        // as seen.
        _LPC.SetShowCompleteCallBack(ShowFirstAutoSkipHinetComplete);
        _LPC.SetMovePosition(new Vector3(193f, -565, 0f), new Vector3(193f, 10, 0f));
        // Starts at the same hidden position just given to SetMovePosition as its first point.
        _obj_auto_skip.transform.localPosition = new Vector3(193f, -565, 0f);
        _auto_number = new GameObject[4];
        for (int i = 0; i < _auto_number.Length; i++)
        {
            _auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);
        }
        _btn_spin = bindGameObject("menu_button_3/button_spin");
        _label_bet = bindLabel("menu_info/label_bet_num");

        // bind stake
        _stake_unit = new STAKE_UNIT[9];
        for (int i = 0; i < _stake_unit.Length; i++)
        {
            _stake_unit[i] = new STAKE_UNIT();
            _stake_unit[i].Init(bindGameObject("mario_info/button_" + i), bindSprite("mario_info/button_" + i + "/Icon"), bindLabel("mario_info/button_" + i + "/Label"), bindSprite("mario_info/button_" + i + "/Background"));
        }
        // The tooltip is initialised without a background, which makes its SetEnable and SetPress
        // return immediately.
        tooltip = new STAKE_UNIT();
        tooltip.Init(bindGameObject("mario_info/tooltip"), bindSprite("mario_info/tooltip/Icon"), bindLabel("mario_info/tooltip/Label"));
        tooltip.SetActive(false);
        // bind bet
        _bet_unit = new BET_UNIT[9];
        for (int i = 0; i < _bet_unit.Length; i++)
        {
            _bet_unit[i] = new BET_UNIT();
            _bet_unit[i].Init(bindGameObject("mario_info/label_" + i), bindSprite("mario_info/label_" + i+"/bg"), bindGameObject("mario_info/label_" + i + "/light"), bindSprite("mario_info/label_" + i + "/num"));
        }

        _object_first_play = bindGameObject("menu_button_2/button_auto/FirstPlayHintAnchor");
        _object_first_auto_skip = bindGameObject("menu_button_2/button_auto/anchor_first_auto_skip_hint");
        // Bet id of the current table, then its slot id, then that slot's XML record, only to
        // learn whether this is a tournament table.
        var cBID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        var cTID = cs_xml_data.getInstance.getSlotID(cBID);
        var cXml = cs_xml_data.getInstance.getSlotData(cTID);
        var cIsTournament = cXml.getIsTournament;
        // When this check returns true the auto-skip hint is hidden, and on a tournament table
        // whose FirstTournamentSpin key is unset the first-play hint is hidden too. Otherwise the
        // auto-skip hint shows only while the FirstMario skip flag is still false.
        if (GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstMario", _object_first_play))
        {
            _object_first_auto_skip.SetActive(false);

            if (cIsTournament == 1)
            {
                //如果不是第一次進入鬥蛇，但還沒玩過鬥蛇遊戲，就不要顯示第一筆遊戲提示
                if (PlayerPrefs.GetInt("FirstTournamentSpin", -1) == -1)
                {
                    _object_first_play.SetActive(false);
                }
            }
        }
        else if (_game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.FirstMario])
        {
            _object_first_auto_skip.SetActive(false);
        }
        else
        {
            _object_first_auto_skip.SetActive(true);
        }

        _label_total = bindLabel("menu_info/label_total_num");
        _label_win = bindLabel("menu_info/label_win_num");
        // Starts with everything disabled, all stake labels showing the current bet value and the
        // win label at 0.
        hideAllButton();
        setStakeNum(_mario_control.BetData.BetValue);
        setWinNum(0);

        // A GSN_GAME_SPIN_START with null args is treated as this player's seat in V_OnNguiBridge,
        // where it opens the before-spin buttons.
        GameStateSubject.Instance.SubjectNotify((int)DefGameStateNotice.GSN_GAME_SPIN_START, null);

        setOrder(DefNguiOrder.MARIO_MENU);
	}
    /// <summary>
    /// Returns true when an event was consumed; a click refused for zero balance returns false, and
    /// releases return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // unity api event
        if (e.evnetType == NguiEventType.onClick)
        {
            // 取消頂層
            cs_mario_main.getInstance.getNguiTopBar.setMenuActive(false, false);

            //因為修改與斷線重連。在 cs_ngui_mario_menu 裡面的_object_first_auto_skip可能會被提前叫掉而看不到。
            if (_object_first_auto_skip.activeSelf)
            {
                // Any click dismisses the first auto-skip hint, so it cannot stay on screen after
                // the player has used the panel.
                _object_first_auto_skip.SetActive(false);
            }
            // spin btn
            if (e.fromGameObj.Equals(_btn_spin) && _btn_spin.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // A zero balance is detected from the label text set by setTotalNum; message 472
                // is queued and no spin starts.
                if (_label_total.text == "0")
                {
                    ArrayList alMsg = new ArrayList();
                    alMsg.Add(0);
                    alMsg.Add(472); //金幣不足！
                    alMsg.Add(false);
                    cs_main.getInstance.getCsMM.addMessage((int)DefMsgUnitType.MSG_SINGLE_OR_MULTI, alMsg, MsgUniqueType.NORMAL);
                    return false;
                }
                
                cs_mario_main.getInstance.onSpin(false);
                GMethod.CompleteFirstUse("FirstMario", _object_first_play);
            }
            // bet btn
            else if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_mario_main.getInstance.upBetNumber();
            }
            // stake max btn
            else if (e.fromGameObj.Equals(_btn_stakemax) && _btn_stakemax.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // Max stake starts a spin straight after raising the stakes.
                cs_mario_main.getInstance.goMaxStake();
                cs_mario_main.getInstance.onSpin(false);
            }
            // gamble btn
            else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled == true)
            {
                if (cs_net_sender.getInstance.isNetConnected() == true)
                {
                    // Gamble opens only through a server request, and only while the connection is
                    // up.
                    cs_net_sender_mario.getInstance.SendGambleOpen();
                }
            }
            // paytable
            else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled == true)
            {
                cs_mario_main.getInstance.showPaytable();
            }
            // auto
            else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled == true)
            {
                // The long-press controller can block the click, for example while its own panel
                // is handling the press.
                if (_LPC.CheckDependButtonCanClick())
                {
                    if (_label_total.text == "0")
                    {
                        ArrayList alMsg = new ArrayList();
                        alMsg.Add(0);
                        alMsg.Add(472); //金幣不足！
                        alMsg.Add(false);
                        cs_main.getInstance.getCsMM.addMessage((int)DefMsgUnitType.MSG_SINGLE_OR_MULTI, alMsg, MsgUniqueType.NORMAL);
                        return false;
                    }

                    if (_mario_control != null)
                    {
                        // Toggle: when auto is off and the counter is above zero it is reset to
                        // the VIP count and switched on, and if no spin is running isAutoSpin is
                        // also set. Otherwise auto is switched off and the counter reset.
                        if (_mario_control.AutoSpinSwitch == false && _mario_control.autoSpinCount > 0)
                        {
                            initAutoSpinCount(true);
                            _mario_control.AutoSpinSwitch = true;
                            _mario_control.AutoSpinTimer = 0;
                            _mario_control.AutoSpinDelayFrame = 0;
                            if (!_mario_control.isSpin)
                            {
                                _mario_control.isAutoSpin = true;
                            }

                            GMethod.CompleteFirstUse("FirstMario", _object_first_play);
                        }
                        else
                        {
                            _mario_control.AutoSpinSwitch = false;
                            _mario_control.AutoSpinTimer = 0;
                            initAutoSpinCount(false);
                        }
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_skip_big_win))
            {
                SetAutoSkipFlag((uint)cs_game_control.DefAutoSkipFlag.BigWin, _btn_skip_big_win);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_skip_bonus_game))
            {
                SetAutoSkipFlag((uint)cs_game_control.DefAutoSkipFlag.MarioSpecialGame, _btn_skip_bonus_game);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_skip_free_spin))
            {
                SetAutoSkipFlag((uint)cs_game_control.DefAutoSkipFlag.FreeGame, _btn_skip_free_spin);
                return true;
            }
            // dance
            else if (e.fromGameObj.Equals(_btn_dance) && !_mario_control.isSpin)
            {
                cs_mario_main.getInstance.danceMario();
            }

            // Any other click closes the auto-skip panel if it is showing.
            if (_LPC.IsShowPanel)
            {
                _LPC.HidePanel();
            }

            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
			// stake btn
			if((bool)e.value == true)
			{
                // drag none type
                if (_dragHintH.activeSelf == true || _dragHintFinger.activeSelf == true)
                {
                    return false;
                }
                // stake btn
                for(int i=0;i<_stake_unit.Length;i++)
                {
                    // Pressing a stake undoes the after-spin state first: sides ungreyed, stakes
                    // force-enabled, lamps cleared. Only then is the stake raised through the
                    // mapped stake id and the tooltip and drag start recorded.
                    if(e.fromGameObj.Equals(_stake_unit[i]._btn))
                    {
                        // set side color
                        SetSideStakeGray();

                        // unset stake gray
                        SetAllStakeEnable(true);

                        // unset all bet light
                        resetBetLight();

                        // up stake
                        cs_mario_main.getInstance.upStakeNum(UI_TO_STAKE[i]);

                        // set pressed
                        _stake_unit[i].SetPress(true);
                        
                        //toolTip
                        tooltip._btn.transform.localPosition = new Vector3(e.fromGameObj.transform.localPosition.x, tooltip._btn.transform.localPosition.y, tooltip._btn.transform.localPosition.z);
                        tooltip.setTooltip(_stake_unit[i]);
                        tooltip.SetActive(true);
                        // set drag pos data
                        _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                        // The stake label holds the number written by setStakeNum, and it becomes
                        // the starting value of the drag.
                        _dragStartVal = int.Parse(_stake_unit[i]._num.text);

                        // show drag stake button
                        _Finger.GetComponent<TweenAlpha>().enabled = true;
                        _dragHintFinger.SetActive((bool)e.value);
                        return true;
                    }
                }
                // bet btn
                if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set pressed
                    SetPress(_btn_bet, true);

                    // drag hint
                    _dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
                    // set drag pos data
                    _dragStartX = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x;
                    // The bet drag starts from the current bet level read from cs_mario_main, not
                    // from a label.
                    _dragStartVal = cs_mario_main.getInstance.Current_bet_level;

                    // show drag bet button
                    _dragHintHArr0.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintHArr1.GetComponent<TweenAlpha>().enabled = true;
                    _dragHintH.SetActive((bool)e.value);
                }
                // paytable btn 
                else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set pressed
                    SetPress(_btn_paytable, true);
                }
                // gamble btn
                else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set pressed
                    SetPress(_btn_gamble, true);
                }
                // auto btn
                else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set pressed
                    SetPress(_btn_auto, true);
                    // Long-press counting for the auto-skip panel only runs while auto-spin is
                    // off; the release handler stops it under the same condition.
                    if(_mario_control != null && !_mario_control.AutoSpinSwitch)
                    {
                        _LPC.StartLongPressCount();
                    }

                }
                // stake max btn
                else if (e.fromGameObj.Equals(_btn_stakemax) && _btn_stakemax.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set pressed
                    SetPress(_btn_stakemax, true);
                }
			}
            else
            {
                // stake btn
                for (int i = 0; i < _stake_unit.Length; i++)
                {
                    // On release e.value is false, so the SetActive calls below hide the finger
                    // hint and the tooltip.
                    if (e.fromGameObj.Equals(_stake_unit[i]._btn))
                    {
                        // set unpressed
                        _stake_unit[i].SetPress(false);

						// The finger's alpha is zeroed so it starts invisible when its TweenAlpha
						// is enabled on the next press.
						_Finger.GetComponent<UISprite>().color = new Color(_Finger.GetComponent<UISprite>().color.r, _Finger.GetComponent<UISprite>().color.g, _Finger.GetComponent<UISprite>().color.b, 0);

                        // hide drag stake button
                        _dragHintFinger.SetActive((bool)e.value);
                        //toolTipHide
                        tooltip.SetActive((bool)e.value);
						return true;
                    }
                }

                // bet btn
                if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set unpressed
                    SetPress(_btn_bet, false);

                    // hide drag bet button
                    _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                    _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
                    // Hides the bet drag hint, which also ends the bet drag, since the drag
                    // handler requires the hint to be active.
                    _dragHintH.SetActive((bool)e.value);
                }
                // paytable button
                else if (e.fromGameObj.Equals(_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set unpressed
                    SetPress(_btn_paytable, false);
                }
                // gamble button
                else if (e.fromGameObj.Equals(_btn_gamble) && _btn_gamble.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set unpressed
                    SetPress(_btn_gamble, false);
                }
                // auto button
                else if (e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set unpressed
                    SetPress(_btn_auto, false);

                    if (_mario_control != null && !_mario_control.AutoSpinSwitch)
                    {
                        _LPC.StopLongPressCount();
                    }
                }
                // stake max btn
                else if (e.fromGameObj.Equals(_btn_stakemax) && _btn_stakemax.GetComponent<UIButtonColor>().isEnabled == true)
                {
                    // set unpressed
                    SetPress(_btn_stakemax, false);
                }
            }
            // True for a handled or ignored press, false for every release.
            return (bool)e.value;
        }
        else if (e.evnetType == NguiEventType.onDrag)
        {
            // A bet drag counts only while its hint is showing, i.e. between a press on an enabled
            // bet button and its release.
            if (e.fromGameObj.Equals(_btn_bet) && _btn_bet.GetComponent<UIButtonColor>().isEnabled == true && _dragHintH.activeSelf == true)
            {
                // calculate pos offset
                float offset = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX;
                // One step per 0.121012 world units, rounded down: with a start of 3, an offset of
                // 0.30 gives floor(2.48) = 2 and level 5, and an offset of -0.05 gives
                // floor(-0.41) = -1 and level 2.
                int changeVal = _dragStartVal + Mathf.FloorToInt(offset / 0.121012f);

                // set stake
                if (changeVal  < 0)	{ changeVal = 0; }
                // zero stake
                if (changeVal != cs_mario_main.getInstance.Current_bet_level)
                {
                    cs_mario_main.getInstance.goBetNumber(changeVal);
                }
            }
            // drag stake btn
            else 
            {
                for (int i = 0; i < _stake_unit.Length; i++)
                {
                    if (e.fromGameObj.Equals(_stake_unit[i]._btn) && _dragHintFinger.activeSelf == true)
                    {
                        // calculate pos offset
                        float offset = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos).x - _dragStartX;
                        // Same step size as the bet drag; starting at 8, an offset of 0.5 gives
                        // floor(4.13) = 4, so 12, then clamped to 9.
                        int changeVal = _dragStartVal + Mathf.FloorToInt(offset / 0.121012f);

                        // set stake
                        if (changeVal < 1) { changeVal = 1; }
                        if (changeVal > 9) { changeVal = 9; }
                        // zero stake
                        if (changeVal.ToString() != _stake_unit[i]._num.text)
                        {
                            cs_mario_main.getInstance.setStakeNum(UI_TO_STAKE[i], changeVal);
                            tooltip.setTooltip(_stake_unit[i]);
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only game-state notices are handled; args are read by position and cast, so each notice must
    /// arrive with the layout used below.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // game state 
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch ((DefGameStateNotice)notify_kind)
            {
                // slot data
                case DefGameStateNotice.GSN_SET_USER_WIN_COIN:
                    // A win is shown only for this player's seat and only when positive, so a zero
                    // or negative amount leaves the label as it was.
                    if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
                    {
                        double winDouble = (double)args[1];
                        if (winDouble > 0)
                        {   
                            setWinNum(winDouble);
                        }
                    }
                    break;

                case DefGameStateNotice.GSN_GAME_SPIN_START:
                    int seatId = cs_player_self_data.getInstance.SeatID;
                    // Null args, as sent from V_Create, mean this player's own seat.
                    if(args != null)
                    {
                        seatId = (int)args[0];
                    }

                    if (seatId == cs_player_self_data.getInstance.SeatID)
                    {
                        // Before-spin layout: stakes enabled without enforce so greyed ones stay
                        // disabled, and spin, bet, max-stake and paytable reopened. Gamble is left
                        // disabled, auto is switched off and the counter reset.
                        hideAllButton();
                        SetAllStakeEnable(true, false);
                        openSelectButton(true, new GameObject[] { _btn_bet, _btn_stakemax, _btn_paytable});
                        _mario_control.AutoSpinSwitch = false;
                        initAutoSpinCount(false);
                    }
                    break;

                case DefGameStateNotice.GSN_GAME_SPIN_END:
                    int playerid = (int)args[0];
                    if (playerid == cs_player_self_data.getInstance.SeatID)
                    {
                        // After-spin layout: all buttons disabled and spin hidden, sides ungreyed,
                        // stakes force-disabled, lamps cleared.
                        hideAllButton();
                        SetSideStakeGray();
                        SetAllStakeEnable(false, true);
                        resetBetLight();

                        // args[1] says whether auto continues and args[2] gives the remaining
                        // count; a count of zero or less switches auto off but is still shown.
                        bool continueAuto = (bool)args[1];
                        if (continueAuto)
                        {
                            int count = (int)args[2];
                            if (count <= 0)
                            {
                                _mario_control.AutoSpinSwitch = false;
                            }
                            setAutoSpinCount(true, (int)args[2]);
                        }
                    }
                    break;
                // Same as the spin-start layout but without a seat check, and the gamble button is
                // also re-enabled through every UIButton on it.
                case DefGameStateNotice.GSN_GAME_BONUS_AUTO_SPIN_END:
                    hideAllButton();
                    SetAllStakeEnable(true, false);
                    openSelectButton(true, new GameObject[] { _btn_bet, _btn_stakemax, _btn_paytable });
                    _mario_control.AutoSpinSwitch = false;
                    initAutoSpinCount(false);

                    // gamble button
                    UIButton[] scripts1 = _btn_gamble.GetComponents<UIButton>();
                    for (int i = 0; i < scripts1.Length; i++)
                    {
                        scripts1[i].isEnabled = true;
                    }
                    break;

                case DefGameStateNotice.GSN_GAME_SPIN_DISCONNECT_HOLD_AUTO:
                case DefGameStateNotice.GSN_GAME_SPIN_DISCONNECT:
                case DefGameStateNotice.GSN_GAME_SPIN_RECONNECT:
                    // After a disconnect or reconnect the counter is reset only when auto is
                    // already off or used up, so a running auto-spin keeps its remaining count.
                    int seatId4DisconnectHoldAuto = (int)args[0];
                    if (seatId4DisconnectHoldAuto == cs_player_self_data.getInstance.SeatID)
                    {
                        if (_mario_control.AutoSpinSwitch == false || _mario_control.autoSpinCount <= 0)
                        {
                            _mario_control.AutoSpinSwitch = false;
                            initAutoSpinCount(false);
                        }
                    }
                    break;
            }
        }
    }

    // 可見狀態
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

	// 註銷
	protected override void V_Destroy()
	{

	}

    // ==========
    // 基本功能
    // ==========
    // reset
    public void InitSpin()
    {
        // Setting -1 through the properties calls setOdds(-1), which reactivates all six side
        // lamps before the lights are cleared.
        leftOdd = -1;
        rightOdd = -1;
        resetBetLight();
    }
    // index to store odd
    public int GetFloorOdd(bool isLeft)
    {
        int rate;
        if (isLeft == LEFT)  rate = leftOdd;
        else                 rate = rightOdd;

        // Maps the stored odds to 1 to 3: leftOdd 5 gives 5 % 3 + 1 = 3. After InitSpin the value
        // is -1, and because C# keeps the sign, -1 % 3 + 1 gives 0.
        return rate % 3 + 1;
    }

    // ==========
    // 接口
    // ==========
    // left odds
    public int leftOdd
    {
        get
        {
            return _leftOdd;
        }
        set
        {
            // The value is stored before the check, so values below -1 are kept but leave the
            // lamps unchanged.
            _leftOdd = value;
            if (_leftOdd < -1)
            {
                return;
            }
            setOdds(LEFT, _leftOdd);
        }
    }
    // right odds
    public int rightOdd
    {
        get
        {
            return _rightOdd;
        }
        set
        {
            _rightOdd = value;
            if (_rightOdd < -1)
            {
                return;
            }
            setOdds(RIGHT, _rightOdd);
        }
    }
    // 設定 odd
    public void setOdds(bool isLeft, int rate)
    {
        // parameters
        int mask, step;
        // Picks the first lamp and direction for the side: left 1, 2, 3 or right 7, 6, 5.
        if (isLeft)
        {
            mask = MASK_LEFT_START;
            step = MASK_LEFT_ADD;
        }
        else
        {
            mask = MASK_RIGHT_START;
            step = MASK_RIGHT_ADD;
        }

        // 封印
        int tmp = mask;
        // Visits exactly three lamps, at distance 0, 1 and 2 from the first.
        while (Mathf.Abs(tmp - mask) < 3)
        {
            // enable
            if (rate == -1)
            {
                _bet_unit[tmp].SetActive(true);
            }
            // disable
            else if (rate == 0)
            {
                _bet_unit[tmp].SetActive(false);
            }
            // single
            else if (Mathf.Abs(tmp - mask) != rate % 3)
            {
                _bet_unit[tmp].SetActive(false);
            }
            // enable
            else
            {
                _bet_unit[tmp].SetActive(true);
            }
            tmp += step;
        }
    }


    // 設定 stake
    public void setStakeNum(int id, int num)
    {
        // id indexes _stake_unit directly, so it is a UI slot, not a stake id.
        _stake_unit[id]._num.text = "" + num;
    }
    // 設定 stake
    public void setStakeNum(int[] num)
    {
        // Entry i goes to slot i; an array longer than nine throws, and a shorter one leaves the
        // remaining labels unchanged.
        for (int i = 0; i < num.Length; i++)
        {
            _stake_unit[i]._num.text = "" + num[i];
        }
    }
    // 設定 stake
    public void setStakeNum(int num = 1)
    {
        // Writes the same number into all nine stake labels; V_Create uses it with the current bet
        // value.
        for (int i = 0; i < _stake_unit.Length; i++)
        {
            _stake_unit[i]._num.text = "" + num;
        }
    }
    // 設定 bet
    public void setBetNum(int num)
    {
        _label_bet.text = GMethod.conversionCashPoint(num, 3);
    }
    // 設定 total
    public void setTotalNum(int num)
    {
        // The spin and auto clicks compare this label's text with "0" to detect an empty balance.
        _label_total.text = GMethod.conversionCashPoint(num, 3);
    }
    // 設定 win
    public void setWinNum(double num)
    {
        // Needs a cs_scroll_value on the win label, which scrolls to the new amount.
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(num);
    }
    // init auto spin count
    public void initAutoSpinCount(bool start)
    {
        // The auto-spin count comes from the VIP table entry for the player's VIP level and is
        // written to the controller and to the display.
        cs_vip_factor_data_xml mVipData = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);

        _mario_control.autoSpinCount = mVipData.AutoSpinCount;
        
        setAutoSpinCount(start, mVipData.AutoSpinCount);
    }

    // auto spin count
    public virtual void setAutoSpinCount(bool start, int num)
    {
        // Counts outside 0 to 9999 cannot fit the four digit sprites and are ignored, leaving the
        // display unchanged.
        if (num > 9999 || num < 0)
        {
            return;
        }

        List<int> numList = new List<int> { };
        int tmpNum = num;
        int Max = 0;
        // A do-while so that 0 still yields one digit. Digits come out ones first: 305 gives [5,
        // 0, 3] and Max 3, so slot 0 shows the 5.
        do
        {
            numList.Add(tmpNum % 10);
            tmpNum /= 10;
            Max += 1;
        } while (tmpNum != 0);

        for (int i = 0; i < _auto_number.Length; i++)
        {
            // Every slot is hidden first, so leftover digits from a longer previous count
            // disappear.
            _auto_number[i].SetActive(false);
        }

        for (int i = 0; i < Max; i++)
        {
            // Each sprite name is "mario_btn_" followed by the digit plus one.
            _auto_number[i].GetComponent<UISprite>().spriteName = "mario_btn_" + (numList[i] + 1);
            _auto_number[i].SetActive(true);
        }

            UISprite _Label = _btn_auto.transform.Find("Label").GetComponent<UISprite>();

        // The caption swaps between the STOP and AUTO sprites, and MakePixelPerfect resizes it to
        // the new sprite.
        if (start == true)
        {
                _Label.spriteName = "mario_btn_STOP";
        }
        else
        {
                _Label.spriteName = "mario_btn_AUTO";
        }
            _Label.MakePixelPerfect();
        
        if (GameConfig.AUTO_STYLE_ALL_CHANGE == false)
        {
            // Scale is reset on each call, because only the four-digit case squeezes the digits.
            for (int i = 0; i < _auto_number.Length; i++)
            {
                _auto_number[i].transform.localScale = Vector3.one;
            }
            switch (Max)
            {
                case 1:
                    // Digits are right-aligned with the ones digit at the largest x; for two or
                    // three digits each further digit sits 21.5 units to the left.
                    _auto_number[0].transform.localPosition = new Vector3(23.8f, 19.2f, 0);
                    break;
                case 2:
                    _auto_number[0].transform.localPosition = new Vector3(31.55f, 19.2f, 0);
                    _auto_number[1].transform.localPosition = new Vector3(10.05f, 19.2f, 0);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(45.3f, 19.2f, 0);
                    _auto_number[1].transform.localPosition = new Vector3(23.8f, 19.2f, 0);
                    _auto_number[2].transform.localPosition = new Vector3(2.3f, 19.2f, 0);
                    break;
                case 4:
                    for (int i = 0; i < _auto_number.Length; i++)
                    {
                        // Four digits are narrowed to 0.88 width and spaced 19 units apart, and
                        // the caption is set to width 83.
                        _auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);
                    }
                    _auto_number[0].transform.localPosition = new Vector3(50.7f, 19.2f, 0);
                    _auto_number[1].transform.localPosition = new Vector3(31.7f, 19.2f, 0);
                    _auto_number[2].transform.localPosition = new Vector3(12.7f, 19.2f, 0);
                    _auto_number[3].transform.localPosition = new Vector3(-6.3f, 19.2f, 0);

                    UIWidget _AutoLabel = _btn_auto.transform.Find("Label").GetComponent<UIWidget>();
                    _AutoLabel.SetDimensions(83, _AutoLabel.height);

                    break;
            }
        }
        else
        {
            // In this style every count uses the narrowed digits and the 83-wide caption, with 19
            // units between digits.
            for (int i = 0; i < _auto_number.Length; i++)
            {
                _auto_number[i].transform.localScale = new Vector3(0.88f, 1f, 1f);
                
                
            }
            
                UISprite _AutoLabel = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
                _AutoLabel.SetDimensions(83, _AutoLabel.height);

            switch (Max)
            {
                case 1:
                    _auto_number[0].transform.localPosition = new Vector3(23.2f, 19.2f, 0);
                        
                    break;
                case 2:
                        _auto_number[0].transform.localPosition = new Vector3(31.7f, 19.2f, 0);
                    _auto_number[1].transform.localPosition = new Vector3(12.7f, 19.2f, 0);
                    break;
                case 3:
                    _auto_number[0].transform.localPosition = new Vector3(42.2f, 19.2f, 0);
                    _auto_number[1].transform.localPosition = new Vector3(23.2f, 19.2f, 0);
                    _auto_number[2].transform.localPosition = new Vector3(4.2f, 19.2f, 0);
                    break;
                case 4:
                    _auto_number[0].transform.localPosition = new Vector3(50.7f, 19.2f, 0);
                    _auto_number[1].transform.localPosition = new Vector3(31.7f, 19.2f, 0);
                    _auto_number[2].transform.localPosition = new Vector3(12.7f, 19.2f, 0);
                    _auto_number[3].transform.localPosition = new Vector3(-6.3f, 19.2f, 0);
                    break;
            }
            for (int i = 0; i < _auto_number.Length; i++)
            {
                Debug.LogError("_auto_number[i].transform.localScale.x = " + _auto_number[i].transform.localScale.x);
            }
        }
        
        
	}
    
    // show some button
    public void openSelectButton(bool spin_btn, GameObject[] btn_buf)
    {
        // spin button
        _btn_spin.SetActive(spin_btn);

        // some button
        for (int i = 0; i < btn_buf.Length; i++)
        {
            UIButtonColor[] scripts = btn_buf[i].GetComponents<UIButtonColor>();
            if (scripts.Length > 0)
            {
                for (int j = 0; j < scripts.Length; j++)
                {
                    scripts[j].isEnabled = true;
                }
            }
            else
            {
                btn_buf[i].SetActive(true);
            }
        }
    }
    // hide all button
    public void hideAllButton()
    {
        // spin button
        _btn_spin.SetActive(false);

        // some button
        GameObject[] objs = null;

        // The auto button is not in this list, so it keeps its state; gamble is included, so only
        // the bonus-end notice or a later open reenables it.
        objs = new GameObject[] 
            {
            _btn_bet, _btn_stakemax, _btn_gamble, _btn_paytable
            };

        for (int i = 0; i < objs.Length; i++)
        {
            // Looks for UIButton here, while openSelectButton looks for UIButtonColor.
            UIButton[] scripts = objs[i].GetComponents<UIButton>();
            if (scripts.Length > 0)
            {
                for (int j = 0; j < scripts.Length; j++)
                {
                    scripts[j].isEnabled = false;
                }
            }
            else
            {
                objs[i].SetActive(false);
            }
        }

        // hide drag stake button
        _dragHintHArr0.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintHArr1.GetComponent<UISprite>().color = new Color(_dragHintHArr0.GetComponent<UISprite>().color.r, _dragHintHArr0.GetComponent<UISprite>().color.g, _dragHintHArr0.GetComponent<UISprite>().color.b, 0);
        _dragHintH.SetActive(false);
    }
    //
    public void SetAllStakeEnable(bool enable, bool enforce = true)
    {
        for (int i = 0; i < _stake_unit.Length; i++)
        {
            _stake_unit[i].SetEnable(enable, enforce);
        }
    }

    public void SetSideStakeGray(string side = "")
    {
        // Callers in this class use only the default. "left" greys stakes 0 to 3 and dims lamps 0
        // to 3 while keeping 4 and 8; "right" keeps 0 and 4 and greys 5 to 8. Neither touches the
        // other side.
        switch (side)
        {
            case "left":
                for (int i = 0; i < 4; i++)
                {
                    _stake_unit[i].SetGray(true);
                    _bet_unit[i].SetActive(false);
                }
                _stake_unit[4].SetGray(false);
                _bet_unit[4].SetActive(true);
                _stake_unit[8].SetGray(false);
                _bet_unit[8].SetActive(true);
                break;
            case "right":
                _stake_unit[0].SetGray(false);
                _bet_unit[0].SetActive(true);
                _stake_unit[4].SetGray(false);
                _bet_unit[4].SetActive(true);
                for (int i = 5; i < 9; i++)
                {
                    _stake_unit[i].SetGray(true);
                    _bet_unit[i].SetActive(false);
                }
                break;
            default:
                // The default ungreys every stake but reactivates only lamps 0, 4 and 8; lamps 1
                // to 3 and 5 to 7 are left to setOdds.
                for (int i = 0; i < 9; i++)
                {// all
                    _stake_unit[i].SetGray(false);
                }
                _bet_unit[0].SetActive(true);// left
                _bet_unit[4].SetActive(true);
                _bet_unit[8].SetActive(true);// right
                break;
        }
    }
    // set light
    public void setBetLight(int type)
    {
        // Types outside the 14-entry table are ignored.
        if (type < 0 || type >= TYPE_TO_BET.Length)
        {
            return;
        }

        // TYPE_TO_BET maps a stake-table type to a lamp: type 0 gives lamp 8, types 9 and 10 both
        // give lamp 4, and types 11 to 13 give -1, which lights nothing.
        int target = TYPE_TO_BET[type];
        if (target < 0)
        {
            return;
        }

        // Adds a light without clearing others; resetBetLight turns them all off.
        _bet_unit[target].SetLight(true);
    }
    // set light
    public void setBetLight(int[] types)
    {
        for (int i = 0; i < types.Length; i++)
        {
            setBetLight(types[i]);
        }
    }
    // reset all light
    public void resetBetLight()
    {
        for (int i = 0; i < _bet_unit.Length; i++)
        {
            _bet_unit[i].SetLight(false);
        }
    }
    // stake number shine
    public void setStakeUnitNumShine(int type)
    {
        if (type < 0 || type >= TYPE_TO_BET.Length)
        {
            return;
        }
        
        // The same table picks the stake button, so type 9 or 10 makes slot 4 shine.
        int target = TYPE_TO_BET[type];
        if (target < 0)
        {
            return;
        }
        
        // The tween goes from 1 to 9 over one second; through the PingPong in NumAlpha the number
        // fades out and back in four times and ends fully opaque.
        _stake_unit[target].NumAlpha = 1.0f;
        HOTween.To(_stake_unit[target], 1f, new TweenParms().Prop("NumAlpha", 9).Ease(EaseType.Linear));
    }
    //模式
    public virtual void changeMode(bool isFull)
    {
        // The groups are looked up by path on every call rather than cached.
        GameObject _menu_info = bindGameObject("menu_info");
        GameObject _bg = bindGameObject("bg");
        GameObject mario_info = bindGameObject("mario_info");
        GameObject _mario_button_1 = bindGameObject("menu_button_1");
        GameObject _mario_button_2 = bindGameObject("menu_button_2");
        GameObject _mario_button_3 = bindGameObject("menu_button_3");
        if (isFull)
        {
            _menu_info.transform.localPosition = new Vector3(205f, -74.4f, 0);
            _menu_info.transform.localScale = new Vector3(1.31f, 1.31f, 1f);
            _bg.transform.Find("bgright_inv").gameObject.SetActive(false);
            _bg.transform.Find("bgleft").gameObject.transform.localPosition = new Vector3(640f, -400f, 1f);
            _bg.transform.Find("bgleft").GetComponent<UISprite>().SetDimensions(1280, 154);
            mario_info.transform.localPosition = new Vector3(54.2f, -100.98f, 0);
            mario_info.transform.localScale = new Vector3(1.087f, 1f, 1f);
            // Full mode moves button group 1 far down, taking bet, max-stake, gamble and paytable
            // off screen, and uses a taller auto button and collider.
            _mario_button_1.transform.localPosition = new Vector3(0, -1000f, 0f);
            _mario_button_2.transform.localPosition = new Vector3(337.6522f, 31.33501f, 0f);
            _mario_button_3.transform.localPosition = new Vector3(163.6359f, -23.38525f, 0f);
            _mario_button_3.transform.localScale = new Vector3(1.3f, 1.3f, 0);

            BoxCollider AutoBoco = _btn_auto.GetComponent<BoxCollider>();
            AutoBoco.size = new Vector3(247,144,1);
            GameObject AutoBg = _btn_auto.transform.Find("Background").gameObject;
            AutoBg.GetComponentInChildren<UISprite>().SetDimensions(247, 144);
            AutoBg.transform.localPosition = new Vector3(-4.3f, -2.5f, 0);

            // The hidden and shown points of the skip panel differ by mode: -565 and -123 here,
            // -575 and 10 in the normal branch, while V_Create uses -565 and 10.
            _LPC.SetMovePosition(new Vector3(193f, -565, 0f), new Vector3(193f, -123f, 0f));

        }
        else
        {
            _menu_info.transform.localPosition = Vector3.zero;
            _menu_info.transform.localScale = Vector3.one;
            // Only the normal branch resets the background group's position; full mode does not
            // set it.
            _bg.transform.localPosition = Vector3.zero;
            _bg.transform.Find("bgright_inv").gameObject.SetActive(true);
            _bg.transform.Find("bgleft").gameObject.transform.localPosition = new Vector3(320f, -400f, 1f);
            _bg.transform.Find("bgleft").GetComponent<UISprite>().SetDimensions(490, 260);
            mario_info.transform.localPosition = Vector3.zero;
            mario_info.transform.localScale = Vector3.one;
            _mario_button_1.transform.localPosition = new Vector3(0, 0f, 0f);
            _mario_button_2.transform.localPosition = Vector3.zero;
            _mario_button_3.transform.localPosition = new Vector3(-30.15624f, 36.15049f, 0f);
            _mario_button_3.transform.localScale = Vector3.one;

            BoxCollider AutoBoco = _btn_auto.GetComponent<BoxCollider>();
            AutoBoco.size = new Vector3(247, 104, 1);
            GameObject AutoBg = _btn_auto.transform.Find("Background").gameObject;
            AutoBg.GetComponentInChildren<UISprite>().SetDimensions(247, 104);
            AutoBg.transform.localPosition = new Vector3(-4.3f, 4.5f, 0);

            _LPC.SetMovePosition(new Vector3(193f, -575, 0f), new Vector3(193f, 10f, 0f));
        }

    }
    // button animator
    public void SetPress(GameObject btn, bool isPress)
    {
        // Works through the tweenTarget of each UIButtonColor, changing sprites and positions by
        // the target's name.
        UIButtonColor[] scripts = btn.GetComponents<UIButtonColor>();
        if (scripts.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < scripts.Length; i++)
        {
            UIButtonColor set = scripts[i];
            // Returns at the first null component or target, so any later components on the same
            // button are skipped.
            if (set == null)
            {
                return;
            }

            GameObject target = set.tweenTarget;
            if (target == null)
            {
                return;
            }

            // Set background sprite name
            if (target.name.Equals("Background"))
            {
                UISprite back = target.GetComponent<UISprite>();

                string spriteName = back.spriteName;
                string setSpriteName;

                // Pressing appends "_2" and releasing removes the last two characters, so calls
                // must alternate press then release. A release without a press cuts two characters
                // off the real name.
                if (isPress)
                {
                    setSpriteName = spriteName + "_2";
                }
                else
                {
                    setSpriteName = spriteName.Substring(0, spriteName.Length - "_2".Length);
                }

                back.spriteName = setSpriteName;
            }
            // Set labels position
            if (target.name.Equals("Label"))
            {
                // Labels and digit sprites sink 13 units while pressed and rise 13 on release;
                // unpaired calls leave them shifted.
                if (isPress)
                    target.transform.localPosition -= new Vector3(0f, 13f, 0f);
                else
                    target.transform.localPosition += new Vector3(0f, 13f, 0f);
            }
            if (target.name.Equals("Number_0"))
            {
                if (isPress)
                    target.transform.localPosition -= new Vector3(0f, 13f, 0f);
                else
                    target.transform.localPosition += new Vector3(0f, 13f, 0f);
            }
            if (target.name.Equals("Number_1"))
            {
                if (isPress)
                    target.transform.localPosition -= new Vector3(0f, 13f, 0f);
                else
                    target.transform.localPosition += new Vector3(0f, 13f, 0f);
            }
            if (target.name.Equals("Number_2"))
            {
                if (isPress)
                    target.transform.localPosition -= new Vector3(0f, 13f, 0f);
                else
                    target.transform.localPosition += new Vector3(0f, 13f, 0f);
            }
            if (target.name.Equals("Number_3"))
            {
                if (isPress)
                    target.transform.localPosition -= new Vector3(0f, 13f, 0f);
                else
                    target.transform.localPosition += new Vector3(0f, 13f, 0f);
            }
        }
    }
    // set abutton sound
    public void setBtnSound()
    {
        // Slot i gets the effect clip numbered i + 1, so button_0 plays effect_slot_1.
        for (int i = 0; i < _stake_unit.Length; i++)
        {
            _stake_unit[i].setSound(cs_main.getInstance.getCsAudioM.getAudioClip("effect_slot_" + (i + 1)));
        }
    }
    //新手教學完畢，自動轉換動畫回呼
    public void ShowFirstAutoSkipHinetComplete()
    {
        // Runs only once per flag: it sets FirstMario, hides the hint and reports it to the server
        // with value 1; later calls find the flag set and do nothing.
        if (_game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.FirstMario] == false)
        {
            _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.FirstMario] = true;
            _object_first_auto_skip.SetActive(false);
            cs_net_sender.getInstance.sendClientAction((uint)DefPacketSendSelf.auto_skip_setting, (int)cs_game_control.DefAutoSkipFlag.FirstMario, 1);
        }
    }

    private void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        GameObject sprite_tick = gObj.transform.Find("sprite_tick").gameObject;
        // Val keeps the previous setting, and the tick and the packet both use its negation.
        bool Val = false;
        switch (defExFlag)
        {
            case (uint)cs_game_control.DefAutoSkipFlag.BigWin:
                Val = _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.BigWin];
                _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.BigWin] = !Val;
                break;
            case (uint)cs_game_control.DefAutoSkipFlag.MarioSpecialGame:
                Val = _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.MarioSpecialGame];
                _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.MarioSpecialGame] = !Val;
                // Toggling the special-game option also writes the same new value into the
                // stamp-mission and bonus-game flags instead of flipping them separately.
                _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.StampMission] = !Val;
                _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.BonusGame] = !Val;
                break;
            case (uint)cs_game_control.DefAutoSkipFlag.FreeGame:
                Val = _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.FreeGame];
                _game_control.isAutoSpinSkip[(int)cs_game_control.DefISAutoSpinSkip.FreeGame] = !Val;
                break;
            // An unknown flag changes nothing, but with Val still false the tick is shown and a 1
            // is sent.
            default:
                break;
        }
        sprite_tick.SetActive(!Val);
        // Sends the new state, 1 when skipping is now on and 0 when off, tagged with the flag
        // value passed in.
        cs_net_sender.getInstance.sendClientAction((uint)DefPacketSendSelf.auto_skip_setting, (int)defExFlag, Val == false ? 1 : 0);
    }
}
