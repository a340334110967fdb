/*
 * Runs the lobby daily-login window, whose prefab holds two layouts: a free-then-pay wheel
 * (DailyLogin) and a returning-player wheel (OldPlayer). Server data arrives as V_OnNguiBridge
 * notifications. The DAILYLOGIN_INFO_FIX_TYPE_N_VALUE notification stores three reward tables and
 * the active type, and then the Set methods fill the seven day tiles and the wheel slots and
 * choose the buttons for the current stage. Clicks in V_OnNguiWndEvent send client actions to the
 * server, and its replies spin the wheel, show rewards or start a purchase. Chained HOTween
 * callbacks share _status, _reward, index and _spritename, so each step of a curtain or wheel
 * animation depends on the values the previous step left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;

using UnityEngine;
using cs_user;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// The V_ overrides are the hooks this class fills in on cs_ngui_base; all other methods are
/// private helpers called from those hooks or from tween completions.
/// </summary>
public class cs_ngui_dailylogin : cs_ngui_base
{
    #region field
    /// <summary>
    /// Index of the last day tile, since the days run 0 to 6. It picks that tile's own background
    /// shape, and in the free-to-pay flow _sumdays reaching it while the stage is finished brings
    /// up the end notice.
    /// </summary>
    private const int CYCLE = 6;

    /* xml */
    private int[,] cType;
    /// <summary>
    /// Reward tables received with the info notification; cType above, this one and nRec all share
    /// the same shape. Row 0 holds the seven fixed day rewards, row 1 the eight free-wheel slots
    /// and row 2 the eight pay-wheel slots, as the fill methods read them. nValue is the amount,
    /// and nRec is a handle that scratch-card and item-card rewards resolve into a card.
    /// </summary>
    private int[,] nValue;
    private int[,] nRec;

    /* bundle */
    private int _activeType;
    /// <summary>
    /// Wheel slot index that arrives with DAILYLOGIN_LIGHT_ON and serves as the column for the
    /// reward message. turnall also uses it as a cursor around the eight pay-wheel slots; after its
    /// eight increments it wraps back to its starting value.
    /// </summary>
    private int _reward;
    /// <summary>
    /// Counts the pay-wheel slots turnall has revealed in the current chain. endd resets it to 0 so
    /// the next reveal again shows eight slots.
    /// </summary>
    private int _num;
    private int _sumdays;
    private uint _checkcode;
    /// <summary>
    /// Table row that getReward reads for the wheel reward. In the free-to-pay flow it is the
    /// FreetoPay enum value; in the VIP flow it is _status, which is 1 for the free-wheel row and 2
    /// for the pay row.
    /// </summary>
    private int _rectype;
    /// <summary>
    /// Window stage: 0 while the free spin is pending, 1 for the pay or first-wheel stage, and 2
    /// once finished or on the second wheel. SetDailyLoginStatus, Setbackground and WaitScreenUp
    /// write it. The close button, Screendown and the frame-step callbacks branch on it.
    /// </summary>
    private int _status;
    /// <summary>
    /// Set by DAILYLOGIN_ISOPEN. While it is false, an open request is answered at once with
    /// DAILYLOGIN_10 and no status request is sent to the server.
    /// </summary>
    private bool _isOpen;
    /// <summary>
    /// Guards bindDailyLogin so the DailyLogin bindings and the saved pay-wheel positions are taken
    /// only once.
    /// </summary>
    private bool _bindObject;
    /// <summary>
    /// Decides what the next DAILYLOGIN_PURCHASE_COIN does: false writes the price on the pay
    /// button, true starts the purchase. The pay-spin button sets it, and the info handler clears
    /// it before sending C_STATUS_4.
    /// </summary>
    private bool _turnpaywheel;
    /// <summary>
    /// Stops the time-out notice from reappearing on every countdown tick. Every close path clears
    /// it, so the notice can show once per opening.
    /// </summary>
    private bool _openonce;
    /// <summary>
    /// Whether the last open request came from a click, taken from args[0] of DAILYLOGIN_OPEN. In
    /// the VIP flow, an open that was not a click closes the window in stage 2 or 6 instead of
    /// showing it.
    /// </summary>
    private bool _openbyclick;
    private int[] _fix_RewardValue = new int[7];
    private int[] _freespin_RewardValue = new int[8];
    /// <summary>
    /// Local copies of the reward rows, filled by the info handler. The pay-wheel values here are
    /// the base amount that getRewardVIP applies the VIP bonus to.
    /// </summary>
    private int[] _payspin_RewardValue = new int[8];
    private int[] _fix_RewardType = new int[7];
    private int[] _freespin_RewardType = new int[8];
    private int[] _payspin_RewardType = new int[8];
    private int[] _fix_RewardRec = new int[7];
    private int[] _freespin_RewardRec = new int[8];
    private int[] _payspin_RewardRec = new int[8];
    /// <summary>
    /// Lets the close button show the advert panel once before it closes the window. It is reset to
    /// true each time the info handler makes the window visible.
    /// </summary>
    private bool _openAD = true;

    private GameObject _dailylogin;
    private GameObject _oldPlayerReturn;
    private GameObject _btn_x;
    private GameObject _btn_spin;
    private GameObject _btn_spin_pay;
    private GameObject _obj_spin;
    private GameObject _turn_circle_obj;
    private GameObject _get_reward_light;
    private GameObject _left_light;
    private GameObject _spin_sprite;
    private GameObject _spined_sprite;
    private GameObject _date;
    private GameObject _vip_list;
    private GameObject _grid;
    private GameObject _star_effect;
    private GameObject _wheelLight;
    private GameObject _panel_ad;
    private GameObject _btn_x_ad;
    private GameObject _btn_x_message;
    private GameObject _btn_buy_ad;
    private GameObject _panel_paycheck;
    private GameObject _btn_paycheck_yes;
    private GameObject _btn_paycheck_no;
    private GameObject[] _pay_wheel = new GameObject[8];
    /// <summary>
    /// Pay-wheel slot positions as laid out in the prefab, saved by bindDailyLogin. The pay stages
    /// collapse every slot to the centre, and the stages that hide the pay wheel put each slot back
    /// from this copy.
    /// </summary>
    private Vector3[] _pay_wheel_position = new Vector3[8];

    private UILabel _time_text;
    private UILabel _pay_money;
    private UILabel _time;
    private UISprite _sprite_screen;
    private UISprite _sprite_screen_word_vip;
    private UISprite _sprite_screen_word_login;

    private List<GameObject> _VIPinfo = new List<GameObject>();
    /// <summary>
    /// Frame names the curtain steps through. bindDailyLogin loads the six VIP screen frames, and
    /// the VIP flow swaps in one of the curtain frame lists before each ChangeSprtie run.
    /// </summary>
    private List<string> _spritename = new List<string>();
    /// <summary>
    /// Chooses ChangeSprtieEnd's branch. false, used after the opening curtain, shows the advert
    /// and switches to the second wheel; true, used after the buy-advert curtain, only hides the
    /// screen.
    /// </summary>
    private bool _changeToOldPlayer;
    /// <summary>
    /// True while the message panel shows a time-out or end notice rather than a reward. In that
    /// case the message close button closes the whole window instead of starting the curtain
    /// animation.
    /// </summary>
    private bool _timeout;

    /* OldPlayer */
    private UISprite _window;
    private UISprite _bg1;
    private UISprite _bg2;
    private UISprite _sprite_screen1;
    private UISprite _sprite_screen2;
    private UILabel[] _label_fixreward = new UILabel[7];
    private UILabel[] _label_freespin_reward = new UILabel[8];
    private UILabel[] _label_payspin_reward = new UILabel[8];
    private UISprite[] _sprite_fixreward = new UISprite[7];
    private UISprite[] _sprite_freespin_reward = new UISprite[8];
    private UISprite[] _sprite_payspin_reward = new UISprite[8];

    private GameObject _effect1;
    private GameObject _effect2;
    private GameObject _effect3;
    private GameObject _title1;
    private GameObject _title2;
    private GameObject _message;
    private GameObject _message_reward;
    private GameObject _message_timeout;
    private GameObject _btn_close;


    private UISprite[] _sprite_date_bg1 = new UISprite[7];
    private UISprite[] _sprite_date_bg2 = new UISprite[7];
    private GameObject _screen;

    /// <summary>
    /// Ticks once a second to count _times down. V_Create creates it again and leaves it stopped
    /// until DAILYLOGIN_REMAIN starts it.
    /// </summary>
    private PELMEVOTimer daily_timer = new PELMEVOTimer();
    /// <summary>
    /// Seconds left in the event. onDecSec counts it down and the DAILYLOGIN_REMAIN_DEC_EVENT
    /// branch displays it.
    /// </summary>
    private int _times;
    /// <summary>
    /// Cursor into _spritename shared by the frame-step callbacks. ChangeSprtieDelay reads and then
    /// increments, and ChangeSprtieDelay2 decrements and then reads, so six frames down followed by
    /// six up bring it back to 0.
    /// </summary>
    int index;
    int index2;

    #endregion

    #region Constructor
    /// <summary>
    /// Sets the prefab path and subscribes to the four observers whose notifications arrive in
    /// V_OnNguiBridge. The panel widgets are bound later, in V_Create.
    /// </summary>
    public cs_ngui_dailylogin()
        : base(false, false, null)
    {
        _prefabName = "lobby/panel_dailylogin";
        _pixelPerfect = false;
        attachObesrvCb(PlayInfoObs.Instance);
        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(DailyLoginObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
    }
    #endregion

    public bool IsOpen
    {
        get
        {
            return _isOpen;
        }
    }

    /// <summary>
    /// Binds the widgets both layouts share and leaves the window hidden. Setting Enabled and then
    /// calling Stop leaves the timer configured but idle. OldPlayer is the default layout, and
    /// _panel_ad and _btn_buy_ad point at its advert until bindDailyLogin rebinds them, so the
    /// click handler compares against whichever layout was bound last.
    /// </summary>
    protected override void V_Create()
    {
        daily_timer = new PELMEVOTimer();
        daily_timer.Elapsed += new System.Timers.ElapsedEventHandler(onDecSec);
        daily_timer.Interval = 1000;
        daily_timer.Enabled = true;
        daily_timer.Stop();

        _window = bindSprite("background/window");
        _bg1 = bindSprite("background/right_bg1");
        _bg2 = bindSprite("background/right_bg2");
        _effect1 = bindGameObject("background/bg_effect1");
        _effect2 = bindGameObject("background/bg_effect2");
        _effect3 = bindGameObject("background/bg_effect3");
        _title1 = bindGameObject("OldPlayer/obj_title/title1");
        _title2 = bindGameObject("OldPlayer/obj_title/title2");

        // The prefab names the day tiles day1 to day7, while the arrays store them at indexes 0 to
        // 6.
        for (int i = 0; i < 7; i++)
        {
            string day = "day" + (i + 1).ToString();
            _sprite_fixreward[i] = bindSprite(string.Format("date/{0}/sprite_reward", day));
            _label_fixreward[i] = bindLabel(string.Format("date/{0}/label_reward", day));
            _sprite_date_bg1[i] = bindSprite(string.Format("date/{0}/bg_1", day));
            _sprite_date_bg2[i] = bindSprite(string.Format("date/{0}/bg_2", day));
        }

        // Only the free-wheel slots are bound here. The pay-wheel slots are bound in
        // bindDailyLogin, which only the free-to-pay path calls.
        for (int i = 0; i < 8; i++)
        {
            string type = "Free_Wheel_0" + (i + 1).ToString();
            _label_freespin_reward[i] = bindLabel(string.Format("panel_circle/turn_circle_obj/{0}/Number", type));
            _sprite_freespin_reward[i] = bindSprite(string.Format("panel_circle/turn_circle_obj/{0}/Sprite", type));
        }

        _turn_circle_obj = bindGameObject("panel_circle/turn_circle_obj");
        _wheelLight = bindGameObject("panel_circle/Wheel_Light");
        _date = bindGameObject("date");
        _star_effect = bindGameObject("panel_circle/Star_effect");
        _btn_spin = bindGameObject("panel_circle/button_spin");
        _obj_spin = bindGameObject("panel_circle/obj_spin");
        _get_reward_light = bindGameObject("panel_circle/GetRewardLight");
        _dailylogin = bindGameObject("DailyLogin");
        _oldPlayerReturn = bindGameObject("OldPlayer");
        _left_light = bindGameObject("left_background");
        _time = bindLabel("label_time");
        _time_text = bindLabel("label_timetext");
        _time_text.text = cs_xml_data.getInstance.getStr(9109);
        _btn_x = bindGameObject("button_x");
        _panel_ad = bindGameObject("OldPlayer/Panel_Screen/AD");
        _btn_buy_ad = bindGameObject("OldPlayer/Panel_Screen/AD/btn_buy");
        _message = bindGameObject("Panel_Message");
        _message_reward = bindGameObject("Panel_Message/Reward");
        _message_timeout = bindGameObject("Panel_Message/TimeOut");
        _btn_x_message = bindGameObject("Panel_Message/button_close");
        _screen = bindGameObject("OldPlayer/Panel_Screen");
        _spin_sprite = bindGameObject("panel_circle/button_spin/spin");
        _spined_sprite = bindGameObject("panel_circle/obj_spin/spin");
        _panel_paycheck = bindGameObject("Panel_PayCheck");
        _btn_paycheck_yes = bindGameObject("Panel_PayCheck/button_ok");
        _btn_paycheck_no = bindGameObject("Panel_PayCheck/button_no");

        _sprite_screen1 = bindSprite("OldPlayer/Panel_Screen/Sprite1");
        _sprite_screen2 = bindSprite("OldPlayer/Panel_Screen/Sprite2");

        // OldPlayer starts active and DailyLogin hidden; bindDailyLogin swaps them when the first
        // free-to-pay info message arrives.
        _oldPlayerReturn.SetActive(true);
        _dailylogin.SetActive(false);
        setOrder(DefNguiOrder.WHEEL);
        visible = false;
    }

    /// <summary>
    /// Switches to the DailyLogin layout and binds its pay-wheel slots, curtain sprites, pay button
    /// and VIP list. It has to run before SetDailyLoginStatus, SetDailyWheelInfo and the curtain
    /// animations, because they use _pay_wheel, _label_payspin_reward and _sprite_screen. The info
    /// handler calls it on the first free-to-pay message.
    /// </summary>
    protected void bindDailyLogin()
    {
        _bindObject = true;

        _oldPlayerReturn.SetActive(false);
        _dailylogin.SetActive(true);

        for (int i = 0; i < 8; i++)
        {
            string type = "Pay_Wheel_0" + (i + 1).ToString();
            _label_payspin_reward[i] = bindLabel(string.Format("panel_circle/turn_circle_obj/{0}/Number", type));
            _sprite_payspin_reward[i] = bindSprite(string.Format("panel_circle/turn_circle_obj/{0}/Sprite", type));
            _pay_wheel[i] = bindGameObject(string.Format("panel_circle/turn_circle_obj/{0}", type));
            // Each position is captured before any stage collapses the slot to the centre, and
            // SetDailyLoginStatus restores from this copy.
            _pay_wheel_position[i] = _pay_wheel[i].transform.localPosition;
        }

        _sprite_screen = bindSprite("DailyLogin/Panel_Screen/Screen");
        _sprite_screen_word_vip = bindSprite("DailyLogin/Panel_Screen/Screen/VIP_bouns");
        _sprite_screen_word_login = bindSprite("DailyLogin/Panel_Screen/Screen/Daily_Login");
        _btn_spin_pay = bindGameObject("panel_circle/button_spin_pay");
        _pay_money = bindLabel("panel_circle/button_spin_pay/money");
        _vip_list = bindGameObject("DailyLogin/obj_vip_list");
        _grid = bindGameObject("DailyLogin/obj_vip_list/obj_scroll_view/grid");
        _spritename = new List<string>() { "VipScreen01", "VipScreen02", "VipScreen03", "VipScreen04", "VipScreen05", "VipScreen06" };
        // Rebinding these replaces the OldPlayer advert references set in V_Create, so from this
        // point the advert buttons the click handler matches are the DailyLogin ones.
        _panel_ad = bindGameObject("DailyLogin/Panel_AD");
        _btn_x_ad = bindGameObject("DailyLogin/Panel_AD/btn_x");
        _btn_buy_ad = bindGameObject("DailyLogin/Panel_AD/btn_buy");
    }

    /// <summary>
    /// Handles clicks by comparing the sender with the bound buttons. It returns true when one of
    /// them matched and false for any other sender or event type. Closing the window always means
    /// hiding it, clearing _openonce and notifying DAILYLOGIN_10.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        /* onClick */
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                // In the pay stage of a free-to-pay event whose price code is
                // CASH_FEE_DAILYLOGIN_300, the first close shows the advert panel instead of
                // closing. _openAD turns false, so the second close goes through.
                if (_status == 1 && _openAD && _activeType == (int)ActiveType.FreetoPay && _checkcode == ((uint)SERVER_CASH_TYPE.CASH_FEE_DAILYLOGIN_300))
                {
                    _panel_ad.SetActive(true);
                    _openAD = false;
                }
                else
                {
                    // A normal close: hides the window, clears _openonce so the time-out notice
                    // can show on the next opening, and notifies DAILYLOGIN_10.
                    visible = false;
                    _openonce = false;
                    CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                }
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_x_ad))
            {
                // Closing the advert closes the whole window in the same way as the close button.
                visible = false;
                _openonce = false;
                CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_x_message))
            {
                // In the free-to-pay flow, the message panel closes the window only when the event
                // is finished (_status 2) or a time-out or end notice is showing. After a reward
                // message it instead plays the curtain animation that moves the window to its next
                // stage.
                if (_activeType == (int)ActiveType.FreetoPay)
                {
                    if (_status == 2)
                    {
                        visible = false;
                        _openonce = false;
                        CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                    }
                    else
                    {
                        if (_timeout)
                        {
                            visible = false;
                            _openonce = false;
                            CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                        }
                        else
                        {
                            FreetoPay();
                            _message.SetActive(false);
                        }
                    }
                }
                else
                {
                    visible = false;
                    _openonce = false;
                    CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                }
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_buy_ad))
            {
                if (_activeType == (int)ActiveType.FreetoPay)
                {
                    _panel_ad.SetActive(false);
                }
                else
                {
                    // VIP flow: plays the five closing curtain frames from the first one.
                    // _changeToOldPlayer is set so that ChangeSprtieEnd hides the screen, and
                    // C_STATUS_5 is reported to the server.
                    _panel_ad.SetActive(false);
                    index = 0;
                    _changeToOldPlayer = true;
                    _spritename = new List<string>() { "ani_curtains_10", "ani_curtains_11", "ani_curtains_12", "ani_curtains_13", "ani_curtains_14" };
                    ChangeSprtie();
                    cs_net_sender.getInstance.sendClientAction((ushort)PROTOCOL.C_DAILYLOGIN, (byte)DAILYLOGIN_ACTION.C_STATUS_5, 0);
                }
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_spin))
            {
                // The free spin only sends a request; the wheel turns when DAILYLOGIN_LIGHT_ON
                // returns the slot.
                cs_net_sender.getInstance.sendClientAction((ushort)PROTOCOL.C_DAILYLOGIN, (byte)DAILYLOGIN_ACTION.C_STATUS_1, 0);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_spin_pay))
            {
                // Sends the same request as the free spin, but first marks that the next
                // DAILYLOGIN_PURCHASE_COIN should start the purchase rather than update the price
                // label.
                _turnpaywheel = true;
                cs_net_sender.getInstance.sendClientAction((ushort)PROTOCOL.C_DAILYLOGIN, (byte)DAILYLOGIN_ACTION.C_STATUS_1, 0);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_paycheck_yes))
            {
                // Confirm panel shown by DAILYLOGIN_PAYCHECK: yes continues the pending purchase
                // and no cancels it. Either way the panel is hidden.
                cs_main.getInstance.getCsIAP.BuyingPurchase.onStart();
                _panel_paycheck.SetActive(false);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_paycheck_no))
            {
                cs_main.getInstance.getCsIAP.cancelPurchaseProduct();
                _panel_paycheck.SetActive(false);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Receives notifications from the common and daily-login subjects. The info notification has
    /// to arrive before LIGHT_ON, GET_REWARD or PURCHASE_COIN, because those read _activeType,
    /// _checkcode and the reward tables it stores.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_OPEN:
                    {
                        // Asks the server for status (C_STATUS_0) only while the event is open;
                        // the window is shown when the info reply arrives.
                        if (_isOpen)
                        {
                            cs_net_sender.getInstance.sendClientAction((ushort)PROTOCOL.C_DAILYLOGIN, (byte)DAILYLOGIN_ACTION.C_STATUS_0, 0);
                            // Stored now, before the reply arrives, because the VIP branch of the
                            // info handler reads it.
                            _openbyclick = (bool)args[0];
                        }
                        else
                        {
                            CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                        }
                    }
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.DAILYLOGIN)
        {
            switch (notify_kind)
            {
                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_ISOPEN:
                    _isOpen = (bool)args[0];
                    break;
                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_REMAIN:
                    // args[0] is the remaining seconds. The timer started here decrements the
                    // value once per second.
                    daily_timer.Start();
                    _times = (int)args[0];
                    break;

                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_REMAIN_DEC_EVENT:
                    // Runs on each countdown notification but only updates while the window is
                    // shown. Once 60 seconds or fewer remain, the time-out notice appears once per
                    // opening, and _timeout makes its close button close the window.
                    if (visible)
                    {
                        _time.text = GMethod.getTimeFromSec(_times);
                        if (_times <= 60 && !_openonce)
                        {
                            _openonce = true;
                            _message.SetActive(true);
                            _timeout = true;
                            _message_timeout.SetActive(true);
                            // The notice label is shared by the time-out and end texts, so its
                            // text is set each time it is shown.
                            bindLabel(@"Panel_Message/TimeOut/label").text = cs_xml_data.getInstance.getStr(9096);
                            _message_reward.SetActive(false);
                        }
                    }
                    break;

                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_INFO_FIX_TYPE_N_VALUE:
                    // args is read by position: 0 is the day index, 1 the active type, 2 the
                    // current stage, 6 the price code, and 7 to 9 the reward tables. Each element
                    // must be boxed as exactly the type it is cast to here, or the unboxing throws
                    // InvalidCastException.
                    _sumdays = (int)args[0];
                    _activeType = (int)args[1];
                    int _currentProcess = (int)args[2];
                    int _freeLoginStatus = (int)args[3];
                    int _payLoginStatus = (int)args[4];
                    int _hitDouble = (int)args[5];
                    _checkcode = (uint)args[6];
                    cType = (int[,])args[7];
                    nValue = (int[,])args[8];
                    nRec = (int[,])args[9];

                    // Becoming visible resets _openAD so that each opening can show the advert
                    // once.
                    if (!visible)
                    {
                        _openAD = true;
                        visible = true;
                    }

                    switch (_activeType)
                    {
                        case (int)ActiveType.FreetoPay:

                            if (!_bindObject)
                                bindDailyLogin();
                            // With payments available, clears _turnpaywheel and sends C_STATUS_4,
                            // so a DAILYLOGIN_PURCHASE_COIN arriving afterwards writes the price
                            // label instead of starting a purchase.
                            bool paymentEnabled = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
                            if (paymentEnabled)
                            {
                                _turnpaywheel = false;
                                cs_net_sender.getInstance.sendClientAction((ushort)PROTOCOL.C_DAILYLOGIN, (byte)DAILYLOGIN_ACTION.C_STATUS_4, 0);
                            }

                            // 固定獎勵
                            for (int i = 0; i < 7; i++)
                            {
                                // The free-to-pay flow copies only types and values. The message
                                // and fill methods read the handles from nRec directly.
                                _fix_RewardType[i] = cType[0, i];
                                _fix_RewardValue[i] = nValue[0, i];
                            }

                            // 輪盤獎勵
                            for (int i = 0; i < 8; i++)
                            {
                                _freespin_RewardType[i] = cType[1, i];
                                _freespin_RewardValue[i] = nValue[1, i];
                                _payspin_RewardType[i] = cType[2, i];
                                _payspin_RewardValue[i] = nValue[2, i];
                            }

                            // Last day with the free-to-pay flow finished: shows the end notice
                            // through the time-out panel and replaces the countdown with the end
                            // label. For example, _sumdays 6 with stage FREETOPAY_FINISH takes
                            // this branch, while _sumdays 5 with the same stage keeps the
                            // countdown visible.
                            if (_sumdays >= CYCLE
                                && _currentProcess == (int)DAILYLOGIN_STATUS_TYPE.FREETOPAY_FINISH)
                            {
                                _panel_paycheck.SetActive(false);
                                _message.SetActive(true);
                                _timeout = true;
                                _message_timeout.SetActive(true);
                                bindLabel(@"Panel_Message/TimeOut/label").text = cs_xml_data.getInstance.getStr(9095);
                                _message_reward.SetActive(false);
                                bindGameObject("label_time").SetActive(false);
                                bindGameObject("label_timetext").SetActive(false);
                                bindLabel(@"label_end").text = cs_xml_data.getInstance.getStr(9094);
                            }
                            else
                            {
                                bindGameObject("label_time").SetActive(true);
                                bindGameObject("label_timetext").SetActive(true);
                                bindLabel(@"label_end").text = " ";
                            }
                            // SetFixRewardInfo reads _activeType and _sumdays, which were set
                            // above. SetDailyLoginStatus then sets _status, which the close
                            // buttons and curtain animations read later.
                            SetFixRewardInfo(_currentProcess);
                            SetDailyWheelInfo();
                            SetDailyLoginStatus(_currentProcess);
                            initvip();
                            break;
                        case (int)ActiveType.VIP:
                            // When the open was not a click and the stage is 2 or 6 (the stages
                            // SetOldPlayerStatus shows as already spun), the window closes and the
                            // method returns before any table is copied.
                            if (!_openbyclick)
                            {
                                if (_currentProcess == 2
                                    || _currentProcess == 6)
                                {
                                    visible = false;
                                    CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                                    return;
                                }
                            }

                            // 固定獎勵
                            for (int i = 0; i < 7; i++)
                            {
                                _fix_RewardType[i] = cType[0, i];
                                _fix_RewardValue[i] = nValue[0, i];
                                // Scratch-card rewards also keep their handle from nRec. For other
                                // types the Rec copies keep whatever they held before.
                                if (cType[0, i] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
                                {
                                    _fix_RewardRec[i] = nRec[0, i];
                                }
                            }

                            // 輪盤獎勵
                            for (int i = 0; i < 8; i++)
                            {
                                _freespin_RewardType[i] = cType[1, i];
                                _freespin_RewardValue[i] = nValue[1, i];
                                if (cType[1, i] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
                                {
                                    _freespin_RewardRec[i] = nRec[1, i];
                                }

                                _payspin_RewardType[i] = cType[2, i];
                                _payspin_RewardValue[i] = nValue[2, i];
                                if (cType[2, i] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
                                {
                                    _payspin_RewardRec[i] = nRec[2, i];
                                }
                            }

                            SetFixRewardInfo(_currentProcess);
                            SetOldPlayerStatus(_currentProcess);
                            // Stage 3 gets the first-wheel look, then a one-second tween of the
                            // reward light to the origin; its completion starts the ten-frame
                            // opening curtain from index 0. ChangeSprtieEnd then shows the advert
                            // and switches to the second wheel. SetOldPlayerStatus has just hidden
                            // _screen, so it is turned back on here.
                            if (_currentProcess == 3)
                            {
                                Setbackground(false);
                                SetWheelInfo(false);
                                index = 0;
                                _changeToOldPlayer = false;
                                _screen.SetActive(true);
                                _spritename = new List<string>() { "ani_curtains_00", "ani_curtains_01", "ani_curtains_02", "ani_curtains_03", "ani_curtains_04", "ani_curtains_05", "ani_curtains_06", "ani_curtains_07", "ani_curtains_08", "ani_curtains_09" };
                                HOTween.To(_get_reward_light.transform, 1, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).OnComplete(ChangeSprtie));
                            }
                            break;
                        // Any other active type hides the window and notifies DAILYLOGIN_10, the
                        // same as a normal close.
                        default:
                            visible = false;
                            CommonSubject.Instance.SubjectNotify((int)NGUI_NOTIFY_KIND.DAILYLOGIN_10, null);
                            break;
                    }
                    break;

                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_LIGHT_ON:
                    // args[0] is the wheel slot that Spin turns to. The free-to-pay flow rebuilds
                    // the VIP list first.
                    if (_activeType == (int)ActiveType.FreetoPay)
                    {
                        initvip();

                    }
                    Spin((int)args[0]);
                    break;

                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_GET_REWARD:
                    switch (_activeType)
                    {
                        case (int)ActiveType.FreetoPay:
                            // When args[1] is 0, the message shows today's fixed reward plus the
                            // wheel reward, with the FreetoPay enum value as the table row.
                            // Otherwise getRewardVIP shows the pay-wheel reward with the VIP
                            // bonus. Both wait for a three-second tween of the reward light before
                            // the message appears.
                            if ((int)args[1] == 0)
                            {
                                HOTween.To(_get_reward_light.transform, 3, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).OnComplete(getReward));
                                _rectype = (int)ActiveType.FreetoPay;
                            }
                            else
                            {
                                HOTween.To(_get_reward_light.transform, 3, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).OnComplete(getRewardVIP));
                            }
                            break;
                        case (int)ActiveType.VIP:
                            HOTween.To(_get_reward_light.transform, 3, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).OnComplete(getReward));
                            // For the stages SetOldPlayerStatus handles, Setbackground has left
                            // _status at 1 or 2, which is also the table row of the wheel just
                            // spun: row 1 for the first wheel and row 2 for the second.
                            _rectype = _status;
                            break;
                    }
                    break;

                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_PURCHASE_COIN:
                    int appid = 0;
                    int now_aircash = 0;
                    // Maps the price code from the info notification to a position in args and to
                    // a store product. For example, CASH_FEE_DAILYLOGIN_400 labels the button with
                    // args[1] or buys DailyLogin_4. An unknown code leaves appid 0 and now_aircash
                    // 0, so the label shows args[0] and no purchase starts.
                    switch (_checkcode)
                    {
                        case ((uint)SERVER_CASH_TYPE.CASH_FEE_DAILYLOGIN_300):
                            appid = 0;
                            now_aircash = (int)cs_iap.PurchaseID_AirdropProduct.DailyLogin_300;
                            break;
                        case ((uint)SERVER_CASH_TYPE.CASH_FEE_DAILYLOGIN_400):
                            appid = 1;
                            now_aircash = (int)cs_iap.PurchaseID_AirdropProduct.DailyLogin_4;
                            break;
                        case ((uint)SERVER_CASH_TYPE.CASH_FEE_DAILYLOGIN_500):
                            appid = 2;
                            now_aircash = (int)cs_iap.PurchaseID_AirdropProduct.DailyLogin_5;
                            break;
                        default:
                            break;
                    }

                    if (!_turnpaywheel)
                    {
                        // args is indexed by appid, so the CASH_FEE_DAILYLOGIN_500 code needs at
                        // least three entries.
                        _pay_money.text = (string)args[appid];
                    }
                    else
                    {
                        if (now_aircash != 0)
                        {
                            cs_main.getInstance.getCsIAP.readyPurchaseProduct(cs_main.getInstance.getCsIAP.getPurchaseID(now_aircash), -1);
                        }
                    }
                    break;

                case (int)NGUI_NOTIFY_KIND.DAILYLOGIN_PAYCHECK:
                    // Shows the confirm panel; its buttons continue or cancel the purchase in
                    // V_OnNguiWndEvent.
                    _panel_paycheck.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Showing or hiding the window toggles _panelGameObj active.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Fills the reward message with two lines. The first is today's fixed reward from row 0,
    /// column _sumdays; the second is the wheel reward from row _rectype, column _reward. Both use
    /// the same formatting: name plus amount by default, template 9105 for a scratch card whose bet
    /// setting exists, or template 9110 for an item card. _sumdays must be within 0 to 6 and
    /// _reward within 0 to 7, the table widths.
    /// </summary>
    private void getReward()
    {
        _message.SetActive(true);
        _message_reward.SetActive(true);
        _message_timeout.SetActive(false);
        _timeout = false;
        UILabel temp = bindLabel("Panel_Message/Reward/label_top");
        temp.text = cs_xml_data.getInstance.getStr(9101);
        cs_wheelreward_xml data = cs_xml_data.getInstance.getWheelReward(cType[0, _sumdays]);
        string name = cs_xml_data.getInstance.getStr(data.name);
        string sprite_name = data.image_name;
        string showtext = name + GMethod.conversionCash(nValue[0, _sumdays], 2);


        if (cType[0, _sumdays] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
        {

            // The scratch handle splits into a card id and a bet id. If the card has no setting
            // for that bet id, the default name-plus-amount text stays.
            int scratch_id = GMethod.getScratchIDFromHandleID(nRec[0, _sumdays]);
            int scratch_bet_id = GMethod.getScratchBetIDFromHandleID(nRec[0, _sumdays]);
            Dictionary<int, cs_bet_setting_data_xml> dicBetSetting = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)TYPE_DEF.加刮卡, scratch_id);
            cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData(scratch_id);
            if (dicBetSetting.ContainsKey(scratch_bet_id))
            {
                cs_bet_setting_data_xml data2 = dicBetSetting[scratch_bet_id];
                showtext = cs_xml_data.getInstance.getStr(9105).Replace("%S1", cs_xml_data.getInstance.getStr(scratchData.getNameId)).Replace("%S2", GMethod.conversionCash(data2.bet, 2)).Replace("%S3", nValue[0, _sumdays].ToString());
            }
        }
        else if (cType[0, _sumdays] == (int)REWARD_GOODS_TYPE.ADD_ITEMCARD)
        {
            // The handle is reduced by 1 before the item-card lookup, so a handle of 1 reads entry
            // 0.
            string _itemname = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData(nRec[0, _sumdays] - 1).name_id);
            showtext = cs_xml_data.getInstance.getStr(9110).Replace("%S1", _itemname).Replace("%S2", nValue[0, _sumdays].ToString());
        }

        temp = bindLabel("Panel_Message/Reward/label1");
        temp.text = cs_xml_data.getInstance.getStr(9102);
        temp = bindLabel("Panel_Message/Reward/label1-1");
        temp.text = showtext;

        // Second line: the wheel reward, read from the row chosen when GET_REWARD arrived.
        data = cs_xml_data.getInstance.getWheelReward(cType[_rectype, _reward]);
        name = cs_xml_data.getInstance.getStr(data.name);
        sprite_name = data.image_name;
        showtext = name + GMethod.conversionCash(nValue[_rectype, _reward], 2);

        if (cType[_rectype, _reward] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
        {

            int scratch_id = GMethod.getScratchIDFromHandleID(nRec[_rectype, _reward]);
            int scratch_bet_id = GMethod.getScratchBetIDFromHandleID(nRec[_rectype, _reward]);
            Dictionary<int, cs_bet_setting_data_xml> dicBetSetting = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)TYPE_DEF.加刮卡, scratch_id);
            cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData(scratch_id);
            if (dicBetSetting.ContainsKey(scratch_bet_id))
            {
                cs_bet_setting_data_xml data2 = dicBetSetting[scratch_bet_id];
                showtext = cs_xml_data.getInstance.getStr(9105).Replace("%S1", cs_xml_data.getInstance.getStr(scratchData.getNameId)).Replace("%S2", GMethod.conversionCash(data2.bet, 2)).Replace("%S3", nValue[_rectype, _reward].ToString());
            }
        }
        else if (cType[_rectype, _reward] == (int)REWARD_GOODS_TYPE.ADD_ITEMCARD)
        {
            string _itemname = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData(nRec[_rectype, _reward] - 1).name_id);
            showtext = cs_xml_data.getInstance.getStr(9110).Replace("%S1", _itemname).Replace("%S2", nValue[_rectype, _reward].ToString());
        }
        temp = bindLabel("Panel_Message/Reward/label2");
        temp.text = cs_xml_data.getInstance.getStr(9103);
        temp = bindLabel("Panel_Message/Reward/label2-1");
        temp.text = showtext;
        // The message icon is the gift sprite whatever the reward type.
        bindSprite(@"Panel_Message/Reward/sprite").spriteName = "vw_gift";
    }

    /// <summary>
    /// Builds the message for a pay-wheel reward (row 2, column _reward). Money and bet-rate
    /// rewards get a bonus breakdown from template 9093, split on '%' into pieces whose S1, S2 and
    /// S3 take the base amount, the VIP bonus text and the total. The template therefore needs at
    /// least three '%' signs. Other reward types get the single line that getReward would build.
    /// </summary>
    private void getRewardVIP()
    {
        _message.SetActive(true);
        _message_reward.SetActive(true);
        _message_timeout.SetActive(false);
        _timeout = false;

        UILabel temp = bindLabel("Panel_Message/Reward/label_top");
        temp.text = cs_xml_data.getInstance.getStr(9103);
        cs_wheelreward_xml data = cs_xml_data.getInstance.getWheelReward(cType[2, _reward]);
        if (cType[2, _reward] == (int)REWARD_GOODS_TYPE.ADD_MONEY
            || cType[2, _reward] == (int)REWARD_GOODS_TYPE.ADD_BETRATE)
        {

            string name = cs_xml_data.getInstance.getStr(data.name);
            string sprite_name = data.image_name;
            string showtext = name + GMethod.conversionCash(nValue[2, _reward], 2);
            // The bonus comes from the player's current VIP level, so the total shown depends on
            // that level at the moment the message opens.
            int vip_level = cs_player_self_data.getInstance.vip_level;
            cs_vip_factor_data_xml vipdata = cs_xml_data.getInstance.getVipData(vip_level);
            string vipbonus_str = vipdata.getDisplayStringFromType((int)VIP_TYPE.加乘);
            int vipbonus = vipdata.getFromType((int)VIP_TYPE.加乘);
            // Integer division drops the remainder before the bonus is applied. For example, a
            // base of 250 with a bonus of 10 gives 250 + 2 * 10 = 270.
            int addbonus = _payspin_RewardValue[_reward] + _payspin_RewardValue[_reward] / 100 * vipbonus;
            string[] add_bonusstr = cs_xml_data.getInstance.getStr(9093).Split('%');

            if (cType[2, _reward] == (int)REWARD_GOODS_TYPE.ADD_BETRATE)
            {
                // Bet-rate values are displayed multiplied by 10000, the same scale
                // SetDailyWheelInfo uses for them. The bonus is taken on that scale, so a
                // bet-rate of 3 with a 10% bonus gives 30000 + 300*10 = 33000.
                long _xmas = _payspin_RewardValue[_reward] * 10000L;
                long _xmastotalbonus = _xmas + _xmas / 100 * vipbonus;
                temp = bindLabel("Panel_Message/Reward/label1");
                temp.text = add_bonusstr[0] + add_bonusstr[1].Replace("S1", _xmas.ToString());
                temp = bindLabel("Panel_Message/Reward/label1-1");
                temp.text = add_bonusstr[2].Replace("S2", vipbonus_str) + add_bonusstr[3].Replace("S3", _xmastotalbonus.ToString());
            }
            else
            {
                temp = bindLabel("Panel_Message/Reward/label1");
                temp.text = add_bonusstr[0] + add_bonusstr[1].Replace("S1", _payspin_RewardValue[_reward].ToString());
                temp = bindLabel("Panel_Message/Reward/label1-1");
                temp.text = add_bonusstr[2].Replace("S2", vipbonus_str) + add_bonusstr[3].Replace("S3", addbonus.ToString());
            }
        }
        else
        {
            string name = cs_xml_data.getInstance.getStr(data.name);
            string sprite_name = data.image_name;
            string showtext = name + GMethod.conversionCash(nValue[2, _reward], 2);

            if (cType[2, _reward] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
            {

                int scratch_id = GMethod.getScratchIDFromHandleID(nRec[2, _reward]);
                int scratch_bet_id = GMethod.getScratchBetIDFromHandleID(nRec[2, _reward]);
                Dictionary<int, cs_bet_setting_data_xml> dicBetSetting = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)TYPE_DEF.加刮卡, scratch_id);
                cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData(scratch_id);
                if (dicBetSetting.ContainsKey(scratch_bet_id))
                {
                    cs_bet_setting_data_xml data2 = dicBetSetting[scratch_bet_id];
                    showtext = cs_xml_data.getInstance.getStr(9105).Replace("%S1", cs_xml_data.getInstance.getStr(scratchData.getNameId)).Replace("%S2", GMethod.conversionCash(data2.bet, 2)).Replace("%S3", nValue[2, _reward].ToString());
                }
            }
            else if (cType[2, _reward] == (int)REWARD_GOODS_TYPE.ADD_ITEMCARD)
            {
                string _itemname = cs_xml_data.getInstance.getStr(cs_xml_data.getInstance.getItemCardData(nRec[2, _reward] - 1).name_id);
                showtext = cs_xml_data.getInstance.getStr(9110).Replace("%S1", _itemname).Replace("%S2", nValue[2, _reward].ToString());
            }
            temp = bindLabel("Panel_Message/Reward/label1");
            temp.text = cs_xml_data.getInstance.getStr(9103);
            temp = bindLabel("Panel_Message/Reward/label1-1");
            temp.text = showtext;
        }

        // The second reward lines are always blanked at the end; both branches above write only
        // the first lines.
        temp = bindLabel("Panel_Message/Reward/label2");
        temp.text = " ";
        temp = bindLabel("Panel_Message/Reward/label2-1");
        temp.text = " ";
    }

    /// <summary>
    /// Rebuilds the VIP list: destroys the rows from the previous build, resets the scroll view,
    /// then adds one row per level from the player's current VIP level up to the maximum,
    /// inclusive. For example, level 3 with a maximum of 5 builds rows for 3, 4 and 5 at offsets 0,
    /// 1 and 2.
    /// </summary>
    private void initvip()
    {
        for (int i = 0; i < _VIPinfo.Count; i++)
        {
            // Rows from earlier calls are destroyed first, so rebuilding on each info or LIGHT_ON
            // message does not stack duplicates.
            UnityEngine.GameObject.Destroy(_VIPinfo[i]);
        }
        _VIPinfo.Clear();
        GameObject objview = bindGameObject("DailyLogin/obj_vip_list/obj_scroll_view");
        // The position and clip offset are reset together to fixed values, so every rebuild starts
        // from the same scroll state.
        objview.transform.localPosition = new Vector3(-15, -5, 0);
        objview.GetComponent<UIPanel>().clipOffset = new Vector2(0, -10);

        int now_vip_level = cs_player_self_data.getInstance.vip_level;
        int MaxVIP = cs_main.getInstance.getVipMaxLv;
        for (int i = now_vip_level; i <= MaxVIP; i++)
        {
            int num = i - now_vip_level;
            Setvip(num, i);
        }
    }

    /// <summary>
    /// Creates one list row under the grid and records it in _VIPinfo so the next rebuild can
    /// destroy it. Rows sit 85 units apart starting at y = 30, so offset 2 lands at -140. The
    /// prefab's children are read by position: 0 is the level icon, 1 the bonus label, and 2 or 3
    /// is the marker shown on the first row or on the others.
    /// </summary>
    private void Setvip(int num, int now_vip_level)
    {
        GameObject obj;
        GameObject prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/list_dailylogin_vipinfo", typeof(GameObject)) as GameObject;
        obj = UnityEngine.GameObject.Instantiate(prefab) as GameObject;
        _VIPinfo.Add(obj);
        obj.transform.parent = _grid.transform;
        obj.transform.localPosition = new Vector3(0, 30 + num * -85, 0);
        obj.transform.localScale = Vector3.one;
        UISprite _viplevel = obj.transform.GetChild(0).GetComponent<UISprite>();
        UILabel _vipinfo = obj.transform.GetChild(1).GetComponent<UILabel>();
        if (num == 0)
        {
            obj.transform.GetChild(2).gameObject.SetActive(true);
            obj.transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            obj.transform.GetChild(2).gameObject.SetActive(false);
            obj.transform.GetChild(3).gameObject.SetActive(true);
        }

        int _a = 15;
        int _b = 5;
        // Icon numbers jump after level 10: level 10 uses vip_icon_25 and level 11 uses
        // vip_icon_31.
        int _c = now_vip_level <= 10 ? _a : _a + _b;
        _viplevel.spriteName = "vip_icon_" + (_c + now_vip_level).ToString();
        cs_vip_factor_data_xml vipdata = cs_xml_data.getInstance.getVipData(now_vip_level);
        _vipinfo.text = vipdata.getDisplayStringFromType((int)VIP_TYPE.加乘);
    }

    /// <summary>
    /// Lays out the free-to-pay window for a server stage and sets _status. The two not-spun stages
    /// give 0, with the date tiles and the free spin button. The two pay stages give 1, with the
    /// VIP list, the pay button and the pay-wheel slots collapsed to the centre and shown. The
    /// finished stage gives 2. The overlays are hidden first, and a stage outside these five leaves
    /// _status and the buttons unchanged.
    /// </summary>
    private void SetDailyLoginStatus(int LoginStatus)
    {
        _get_reward_light.SetActive(false);
        _panel_paycheck.SetActive(false);
        _panel_ad.SetActive(false);
        _message.SetActive(false);
        _sprite_screen.gameObject.SetActive(false);

        switch (LoginStatus)
        {
            case (int)DAILYLOGIN_STATUS_TYPE.FREETOPAY_NOT_SPIN:
                _status = 0;
                _date.SetActive(true);
                _vip_list.SetActive(false);
                _star_effect.SetActive(false);
                _btn_spin.SetActive(true);
                _btn_spin_pay.SetActive(false);
                _obj_spin.SetActive(false);
                _btn_x.SetActive(true);
                // Puts the 21 side-light scale tweens back at their start pose and disables them,
                // so the side light is still in this stage; the pay stages play them instead.
                // left_background needs at least 21 children, each with a TweenScale.
                for (int i = 0; i < 21; i++)
                {
                    _left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
                    _left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
                }
                // Pay-wheel slots return to their prefab positions and are hidden, undoing the
                // collapse done in the pay stages.
                for (int i = 0; i < 8; i++)
                {
                    _pay_wheel[i].transform.localPosition = _pay_wheel_position[i];
                    _pay_wheel[i].SetActive(false);
                }
                break;
            case (int)DAILYLOGIN_STATUS_TYPE.FREETOPAY_NOT_SPIN_ING:
                _status = 0;
                _date.SetActive(true);
                _vip_list.SetActive(false);
                _star_effect.SetActive(false);
                _btn_spin.SetActive(true);
                _btn_spin_pay.SetActive(false);
                _obj_spin.SetActive(false);
                _btn_x.SetActive(true);
                for (int i = 0; i < 21; i++)
                {
                    _left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
                    _left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    _pay_wheel[i].transform.localPosition = _pay_wheel_position[i];
                    _pay_wheel[i].SetActive(false);
                }
                break;
            case (int)DAILYLOGIN_STATUS_TYPE.FREETOPAY_NOT_PAID:
                _status = 1;
                _date.SetActive(false);
                _vip_list.SetActive(true);
                _star_effect.SetActive(true);
                _star_effect.GetComponent<UIPlayTween>().Play(true);
                _left_light.GetComponent<UIPlayTween>().Play(true);
                _btn_spin.SetActive(false);
                _btn_spin_pay.SetActive(true);
                _obj_spin.SetActive(false);
                _btn_x.SetActive(true);
                for (int i = 0; i < 8; i++)
                {
                    _pay_wheel[i].transform.localPosition = new Vector3(0, 0, 0);
                    _pay_wheel[i].SetActive(true);
                }
                break;
            case (int)DAILYLOGIN_STATUS_TYPE.FREETOPAY_PAID_ING:
                _status = 1;
                _date.SetActive(false);
                _vip_list.SetActive(true);
                _star_effect.SetActive(true);
                _star_effect.GetComponent<UIPlayTween>().Play(true);
                _left_light.GetComponent<UIPlayTween>().Play(true);
                _btn_spin.SetActive(false);
                _btn_spin_pay.SetActive(true);
                _obj_spin.SetActive(false);
                _btn_x.SetActive(true);
                for (int i = 0; i < 8; i++)
                {
                    _pay_wheel[i].transform.localPosition = new Vector3(0, 0, 0);
                    _pay_wheel[i].SetActive(true);
                }
                break;
            case (int)DAILYLOGIN_STATUS_TYPE.FREETOPAY_FINISH:
                _status = 2;
                _date.SetActive(true);
                _vip_list.SetActive(false);
                _star_effect.SetActive(false);
                _btn_spin.SetActive(false);
                _btn_spin_pay.SetActive(false);
                _obj_spin.SetActive(true);
                _btn_x.SetActive(true);
                for (int i = 0; i < 21; i++)
                {
                    _left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
                    _left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
                }
                for (int i = 0; i < 8; i++)
                {
                    _pay_wheel[i].transform.localPosition = _pay_wheel_position[i];
                    _pay_wheel[i].SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Switches the shared visuals between the two wheels. false sets _status 1, title1 and the
    /// bg_l_b window; true sets _status 2, title2 and the bg_l_y window. The localisation keys and
    /// the star animation prefixes change along with them. The spin label is hidden while its key
    /// changes and made active again at the end, so it is re-enabled with the new key.
    /// </summary>
    private void Setbackground(bool isoldplayer)
    {
        if (!isoldplayer)
        {
            _status = 1;
            _title1.SetActive(true);
            _title2.SetActive(false);
            _window.spriteName = "bg_l_b";
            _bg1.spriteName = "VW_ScreenBg1";
            _bg2.spriteName = "VW_ScreenBg1";
            _spin_sprite.GetComponent<UILocalize>().key = "43212";
            _spin_sprite.SetActive(false);
            _spined_sprite.GetComponent<UILocalize>().key = "43213";
            _effect1.GetComponent<UISpriteAnimation>().namePrefix = "star_0";
            _effect2.GetComponent<UISpriteAnimation>().namePrefix = "star_0";
            _effect3.GetComponent<UISpriteAnimation>().namePrefix = "star_0";
        }
        else
        {
            _status = 2;
            _title1.SetActive(false);
            _title2.SetActive(true);
            _window.spriteName = "bg_l_y";
            _bg1.spriteName = "VW_ScreenBg2";
            _bg2.spriteName = "VW_ScreenBg2";
            _spin_sprite.GetComponent<UILocalize>().key = "43214";
            _spin_sprite.SetActive(false);
            _spined_sprite.GetComponent<UILocalize>().key = "43215";
            _effect1.GetComponent<UISpriteAnimation>().namePrefix = "star_y0";
            _effect2.GetComponent<UISpriteAnimation>().namePrefix = "star_y0";
            _effect3.GetComponent<UISpriteAnimation>().namePrefix = "star_y0";
        }
        _spin_sprite.SetActive(true);
    }

    /// <summary>
    /// Lays out the returning-player window for a stage. Stages 0 and 1 show the first wheel ready
    /// to spin, 2 shows it already spun, 4 and 5 show the second wheel (row 2) ready, and 6 shows
    /// it spun. Each branch calls SetWheelInfo and Setbackground, which also sets _status. Stage 3
    /// matches no case and only gets the common reset; the info handler then plays the curtain for
    /// it.
    /// </summary>
    private void SetOldPlayerStatus(int LoginStatus)
    {
        _panel_paycheck.SetActive(false);
        _get_reward_light.SetActive(false);
        _message.SetActive(false);
        _panel_ad.SetActive(false);
        _screen.SetActive(false);

        _date.SetActive(true);
        _btn_x.SetActive(true);
        switch (LoginStatus)
        {
            case 0:
            case 1:
                SetWheelInfo(false);
                Setbackground(false);
                _star_effect.SetActive(true);
                _star_effect.GetComponent<UIPlayTween>().Play(true);
                _btn_spin.SetActive(true);
                _obj_spin.SetActive(false);
                break;
            case 2:
                SetWheelInfo(false);
                Setbackground(false);
                _star_effect.SetActive(false);
                _btn_spin.SetActive(false);
                _obj_spin.SetActive(true);
                break;
            case 4:
            case 5:
                SetWheelInfo(true);
                Setbackground(true);
                _star_effect.SetActive(true);
                _star_effect.GetComponent<UIPlayTween>().Play(true);
                _btn_spin.SetActive(true);
                _obj_spin.SetActive(false);
                break;
            case 6:
                SetWheelInfo(true);
                Setbackground(true);
                _star_effect.SetActive(false);
                _btn_spin.SetActive(false);
                _obj_spin.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Fills the seven day tiles from row 0 and marks progress by _sumdays. Earlier days get the _P
    /// background and a tick, and later days get the _B background with no tick. Today gets the _P
    /// background and the highlight, and a tick only once its stage counts as done: in the
    /// free-to-pay flow any stage of 2 or more, in the VIP flow only 2 or 6. For example, _sumdays
    /// 2 with free-to-pay stage 1 ticks days 0 and 1, highlights day 2 without a tick, and leaves
    /// days 3 to 6 on _B.
    /// </summary>
    private void SetFixRewardInfo(int Login)
    {
        for (int i = 0; i < 7; i++)
        {
            cs_wheelreward_xml data = cs_xml_data.getInstance.getWheelReward(cType[0, i]);
            string name = cs_xml_data.getInstance.getStr(data.name);
            string sprite_name = data.image_name;
            // The default text puts the name and the amount on two lines. Money shows the amount
            // alone, item cards fill %S1 in the name with the count, and scratch cards add a
            // second line with the bet from template 9107 when the bet setting exists.
            string showtext = name + "\n" + GMethod.conversionCash(nValue[0, i], 2);
            if (cType[0, i] == (int)REWARD_GOODS_TYPE.ADD_MONEY)
            {
                showtext = GMethod.conversionCash(nValue[0, i], 2);
            }
            else if (cType[0, i] == (int)REWARD_GOODS_TYPE.ADD_ITEMCARD)
            {
                showtext = name.Replace("%S1", nValue[0, i].ToString());
            }
            else if (cType[0, i] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
            {
                int scratch_id = GMethod.getScratchIDFromHandleID(nRec[0, i]);
                int scratch_bet_id = GMethod.getScratchBetIDFromHandleID(nRec[0, i]);
                Dictionary<int, cs_bet_setting_data_xml> dicBetSetting = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)TYPE_DEF.加刮卡, scratch_id);
                if (dicBetSetting.ContainsKey(scratch_bet_id))
                {
                    cs_bet_setting_data_xml data2 = dicBetSetting[scratch_bet_id];
                    showtext = name.Replace("%S1", nValue[0, i].ToString()) + "\n" + cs_xml_data.getInstance.getStr(9107).Replace("%S1", GMethod.conversionCash(data2.bet, 2));
                }
            }
            _label_fixreward[i].text = showtext;
            _sprite_fixreward[i].spriteName = sprite_name;

            string _day = "day" + (i + 1).ToString();
            // The highlight follows _sumdays alone and every other tile's highlight is switched
            // off, so at most one tile is highlighted.
            if (i == _sumdays)
            {
                bindGameObject(string.Format("date/{0}/bg_1_light", _day)).SetActive(true);
                bindGameObject(string.Format("date/{0}/bg_2_light", _day)).SetActive(true);
            }
            else
            {
                bindGameObject(string.Format("date/{0}/bg_1_light", _day)).SetActive(false);
                bindGameObject(string.Format("date/{0}/bg_2_light", _day)).SetActive(false);
            }

            if (i <= _sumdays)
            {
                // The background shape depends on position: day 0 uses Bg03, the last day (CYCLE)
                // uses Bg01 and the days between use Bg02, each in its _P or _B variant.
                if (i == 0)
                {
                    _sprite_date_bg1[i].spriteName = "DW_DayBg03_P";
                    _sprite_date_bg2[i].spriteName = "DW_DayBg03_P";
                }
                else if (i == (int)CYCLE)
                {
                    _sprite_date_bg1[i].spriteName = "DW_DayBg01_P";
                    _sprite_date_bg2[i].spriteName = "DW_DayBg01_P";
                }
                else
                {
                    _sprite_date_bg1[i].spriteName = "DW_DayBg02_P";
                    _sprite_date_bg2[i].spriteName = "DW_DayBg02_P";
                }

                if (i == _sumdays)
                {
                    switch (_activeType)
                    {
                        case (int)ActiveType.FreetoPay:
                            if (Login >= 2)
                            {
                                bindGameObject(string.Format("date/{0}/tick", _day)).SetActive(true);
                            }
                            else
                            {
                                bindGameObject(string.Format("date/{0}/tick", _day)).SetActive(false);
                            }
                            break;
                        case (int)ActiveType.VIP:
                            if (Login == 2 || Login == 6)
                            {
                                bindGameObject(string.Format("date/{0}/tick", _day)).SetActive(true);
                            }
                            else
                            {
                                bindGameObject(string.Format("date/{0}/tick", _day)).SetActive(false);
                            }
                            break;
                    }
                }
                else
                {
                    bindGameObject(string.Format("date/{0}/tick", _day)).SetActive(true);
                }
            }
            else
            {
                if (i == 0)
                {
                    _sprite_date_bg1[i].spriteName = "DW_DayBg03_B";
                    _sprite_date_bg2[i].spriteName = "DW_DayBg03_B";
                }
                else if (i == (int)CYCLE)
                {
                    _sprite_date_bg1[i].spriteName = "DW_DayBg01_B";
                    _sprite_date_bg2[i].spriteName = "DW_DayBg01_B";
                }
                else
                {
                    _sprite_date_bg1[i].spriteName = "DW_DayBg02_B";
                    _sprite_date_bg2[i].spriteName = "DW_DayBg02_B";
                }
                bindGameObject(string.Format("date/{0}/tick", _day)).SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the eight free-wheel slots, which are the ones the OldPlayer layout shows, from row 1
    /// (false) or row 2 (true), so the same slots display whichever wheel is current. Unlike
    /// SetDailyWheelInfo, the default text has no line break and bet-rate values go through the
    /// default formatting unscaled.
    /// </summary>
    private void SetWheelInfo(bool isoldplayer)
    {
        for (int i = 0; i < 8; i++)
        {
            string name = string.Empty;
            string sprite_name = string.Empty;
            string showtext = string.Empty;
            int count;
            if (!isoldplayer)
            {
                count = 1;
            }
            else
            {
                count = 2;
            }
            cs_wheelreward_xml data = cs_xml_data.getInstance.getWheelReward(cType[count, i]);
            name = cs_xml_data.getInstance.getStr(data.name);
            sprite_name = data.image_name;
            showtext = name + GMethod.conversionCash(nValue[count, i], 2);
            if (cType[count, i] == (int)REWARD_GOODS_TYPE.ADD_MONEY)
            {
                showtext = GMethod.conversionCash(nValue[count, i], 2);
            }
            else if (cType[count, i] == (int)REWARD_GOODS_TYPE.ADD_ITEMCARD)
            {
                showtext = name.Replace("%S1", nValue[count, i].ToString());
            }
            else if (cType[count, i] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
            {
                int scratch_id = GMethod.getScratchIDFromHandleID(nRec[count, i]);
                int scratch_bet_id = GMethod.getScratchBetIDFromHandleID(nRec[count, i]);
                Dictionary<int, cs_bet_setting_data_xml> dicBetSetting = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)TYPE_DEF.加刮卡, scratch_id);
                if (dicBetSetting.ContainsKey(scratch_bet_id))
                {
                    cs_bet_setting_data_xml data2 = dicBetSetting[scratch_bet_id];
                    showtext = name.Replace("%S1", nValue[count, i].ToString()) + "\n" + cs_xml_data.getInstance.getStr(9107).Replace("%S1", GMethod.conversionCash(data2.bet, 2));
                }
            }
            _label_freespin_reward[i].text = showtext;
            _sprite_freespin_reward[i].spriteName = sprite_name;
        }
    }

    /// <summary>
    /// Fills both wheels of the DailyLogin layout: row 1 goes to the free-wheel slots and row 2 to
    /// the pay-wheel slots, which bindDailyLogin must already have bound.
    /// </summary>
    private void SetDailyWheelInfo()
    {
        string name = string.Empty;
        string sprite_name = string.Empty;
        string showtext = string.Empty;

        for (int i = 1; i < 3; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                cs_wheelreward_xml data = cs_xml_data.getInstance.getWheelReward(cType[i, j]);
                name = cs_xml_data.getInstance.getStr(data.name);
                sprite_name = data.image_name;
                showtext = name + GMethod.conversionCash(nValue[i, j], 2);
                if (cType[i, j] == (int)REWARD_GOODS_TYPE.ADD_MONEY)
                {
                    showtext = GMethod.conversionCash(nValue[i, j], 2);
                }
                else if (cType[i, j] == (int)REWARD_GOODS_TYPE.ADD_ITEMCARD)
                {
                    showtext = name.Replace("%S1", nValue[i, j].ToString());
                }
                else if (cType[i, j] == (int)REWARD_GOODS_TYPE.ADD_SCRATCH)
                {
                    int scratch_id = GMethod.getScratchIDFromHandleID(nRec[i, j]);
                    int scratch_bet_id = GMethod.getScratchBetIDFromHandleID(nRec[i, j]);
                    Dictionary<int, cs_bet_setting_data_xml> dicBetSetting = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)TYPE_DEF.加刮卡, scratch_id);
                    if (dicBetSetting.ContainsKey(scratch_bet_id))
                    {
                        cs_bet_setting_data_xml data2 = dicBetSetting[scratch_bet_id];
                        showtext = name.Replace("%S1", nValue[i, j].ToString()) + "\n" + cs_xml_data.getInstance.getStr(9107).Replace("%S1", GMethod.conversionCash(data2.bet, 2));
                    }
                }
                else if (cType[i, j] == (int)REWARD_GOODS_TYPE.ADD_BETRATE)
                {
                    // Bet-rate values are shown multiplied by 10000; for example, a value of 3
                    // formats 30000 through conversionCash.
                    showtext = GMethod.conversionCash(nValue[i, j] * 10000d, 2);
                }

                switch (i)
                {
                    case 1:
                        _label_freespin_reward[j].text = showtext;
                        _sprite_freespin_reward[j].spriteName = sprite_name;
                        break;
                    case 2:
                        _label_payspin_reward[j].text = showtext;
                        _sprite_payspin_reward[j].spriteName = sprite_name;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the one-second timer and stores the new remaining seconds; each tick also
    /// reschedules itself through this method. The label is not updated here, because the
    /// DAILYLOGIN_REMAIN_DEC_EVENT branch displays _times. At 0 or below, the onDecSec call leaves
    /// _times as it is.
    /// </summary>
    public void setRemainSec(int sec)
    {
        daily_timer.Stop();
        daily_timer.Interval = 1000;
        daily_timer.Start();

        _times = sec;
        if (_times <= 0)
        {
            onDecSec(null, null);
        }
    }

    /// <summary>
    /// Timer callback: while the count is positive, decrements it by one and restarts the timer
    /// through setRemainSec. For example, 61 becomes 60 on the next tick, the first value at which
    /// the time-out notice can appear.
    /// </summary>
    public void onDecSec(object source, ElapsedEventArgs e)
    {
        if (_times > 0)
        {
            _times--;
            setRemainSec(_times);
        }
    }

    /// <summary>
    /// Turns the wheel to the slot the server chose. The target angle is six full turns plus the
    /// slot's angle. The duration is a random whole number of seconds from 1 to 7 plus the fraction
    /// of a turn that angle covers. For example, a slot angle of 90 with randNum 3 tweens to 2250
    /// degrees over 3.25 s. The close and spin buttons stay hidden until a later stage shows them
    /// again, and end runs when the tween completes.
    /// </summary>
    private void Spin(int reward_id)
    {
        _star_effect.SetActive(false);
        _wheelLight.GetComponent<UIPlayTween>().Play(true);
        _btn_x.SetActive(false);
        _btn_spin.SetActive(false);
        // The pay button is bound only by bindDailyLogin, so in the returning-player layout this
        // step is skipped.
        if (_btn_spin_pay != null)
        {
            _btn_spin_pay.SetActive(false);
        }
        _obj_spin.SetActive(true);
        _reward = reward_id;
        int randNum = UnityEngine.Random.Range(1, 8);
        float time1 = 1 * randNum + 1 * (cs_rank_def.RANK_BONUS_ANGLE[_reward] / 360f);
        float _targetAngle = 360 * 6 + cs_rank_def.RANK_BONUS_ANGLE[_reward];
        HOTween.To(_turn_circle_obj.transform, time1, new TweenParms().Prop("eulerAngles", new Vector3(0, 0, _targetAngle)).Ease(EaseType.EaseOutQuad).OnComplete(end));
    }

    /// <summary>
    /// Puts the fifteen wheel-light tweens back at their start pose and disables them, shows the
    /// reward light and sends C_STATUS_2 to report the finished spin.
    /// </summary>
    private void end()
    {
        for (int i = 0; i < 15; i++)
        {
            _wheelLight.transform.GetChild(i).GetComponent<TweenAlpha>().ResetToBeginning();
            _wheelLight.transform.GetChild(i).GetComponent<TweenAlpha>().enabled = false;
            _wheelLight.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
            _wheelLight.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
        }
        _get_reward_light.SetActive(true);
        cs_net_sender.getInstance.sendClientAction((ushort)PROTOCOL.C_DAILYLOGIN, (byte)DAILYLOGIN_ACTION.C_STATUS_2, 0);
    }

    /// <summary>
    /// Starts the stage-change animation after a reward message closes: hides the reward light and
    /// drops the curtain. With _status 0 the chain goes on to reveal the pay wheel; for any other
    /// stage it goes straight to the finished view.
    /// </summary>
    private void FreetoPay()
    {
        _get_reward_light.SetActive(false);
        Screendown();
    }

    /// <summary>
    /// Reveals the pay-wheel slots one every 0.15 s, starting at _reward and wrapping from 7 to 0,
    /// and plays each slot's tween. It chains itself while _num is below 7, so eight slots are
    /// shown, and the eighth hands over to WaitScreenUp. For example, starting at slot 5 the order
    /// is 5, 6, 7, 0, 1, 2, 3, 4, and _reward ends back at 5.
    /// </summary>
    private void turnall()
    {
        _pay_wheel[_reward].SetActive(true);
        _pay_wheel[_reward].GetComponent<UIPlayTween>().Play(true);
        if (_num < 7)
        {
            HOTween.To(_pay_wheel[_reward].transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(turnall));
        }
        else
        {
            HOTween.To(_pay_wheel[_reward].transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(WaitScreenUp));
        }
        _reward++;
        _num++;
        if (_reward > 7)
        {
            _reward = 0;
        }
    }

    /// <summary>
    /// Ends the curtain chain: shows the close button again, hides the curtain and resets _num for
    /// the next pay-wheel reveal.
    /// </summary>
    private void endd()
    {
        _btn_x.SetActive(true);
        _sprite_screen.gameObject.SetActive(false);
        _num = 0;
    }

    /// <summary>
    /// Drops the curtain in six 0.1 s steps. Each step tweens the curtain to its own current
    /// position, which serves only as a timed wait, and is followed by ChangeSprtieDelay showing
    /// the next frame. After a final 0.2 s step, _status 0 continues with turnall and any other
    /// stage with WaitScreenUp. index must be 0 on entry for the six frames to play in order.
    /// </summary>
    private void Screendown()
    {
        Holoville.HOTween.Sequence mySequence = new Holoville.HOTween.Sequence(new SequenceParms());
        _sprite_screen.gameObject.SetActive(true);
        for (int i = 1; i < 7; i++)
        {
            mySequence.Append(HOTween.To(_sprite_screen.transform, 0.1f, new TweenParms().Prop("localPosition", _sprite_screen.transform.localPosition).Ease(EaseType.Linear)));
            mySequence.AppendCallback(ChangeSprtieDelay);
        }

        if (_status == 0)
        {
            mySequence.Append(HOTween.To(_sprite_screen.transform, 0.2f, new TweenParms().Prop("localPosition", _sprite_screen.transform.localPosition)));
            mySequence.AppendCallback(turnall);
        }
        else
        {
            mySequence.Append(HOTween.To(_sprite_screen.transform, 0.2f, new TweenParms().Prop("localPosition", _sprite_screen.transform.localPosition)));
            mySequence.AppendCallback(WaitScreenUp);
        }
        mySequence.Play();
    }

    /// <summary>
    /// Changes the view behind the curtain. From stage 0 it moves to the pay stage: _status 1, the
    /// VIP list, the pay button, and the flash and side-light effects. From any other stage it
    /// moves to the finished stage: _status 2, with the side lights stopped. It then waits 1.5 s on
    /// a tween that does not move the curtain and raises it.
    /// </summary>
    private void WaitScreenUp()
    {
        if (_status == 0)
        {
            _date.SetActive(false);
            _vip_list.SetActive(true);
            _star_effect.SetActive(true);
            bindGameObject("panel_circle/White_exf").GetComponent<UIPlayTween>().Play(true);
            _star_effect.GetComponent<UIPlayTween>().Play(true);
            _left_light.GetComponent<UIPlayTween>().Play(true);
            _btn_spin.SetActive(false);
            _btn_spin_pay.SetActive(true);
            _obj_spin.SetActive(false);
            _status = 1;
        }
        else
        {
            _date.SetActive(true);
            _vip_list.SetActive(false);
            _star_effect.SetActive(false);
            _btn_spin.SetActive(false);
            _btn_spin_pay.SetActive(false);
            _obj_spin.SetActive(true);
            for (int i = 0; i < 21; i++)
            {
                _left_light.transform.GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
                _left_light.transform.GetChild(i).GetComponent<TweenScale>().enabled = false;
            }
            for (int i = 0; i < 8; i++)
            {
                // The finished view reuses the pay-wheel slots to show the free-wheel rewards.
                _label_payspin_reward[i].text = _label_freespin_reward[i].text;
                _sprite_payspin_reward[i].spriteName = _sprite_freespin_reward[i].spriteName;
            }
            _status = 2;
        }
        HOTween.To(_sprite_screen.transform, 1.5f, new TweenParms().Prop("localPosition", _sprite_screen.transform.localPosition).OnComplete(Screenup));
    }

    /// <summary>
    /// Raises the curtain in six 0.1 s steps, each followed by ChangeSprtieDelay2, which steps the
    /// frames back down to index 0. It finishes with endd after a final 0.2 s step.
    /// </summary>
    private void Screenup()
    {
        Holoville.HOTween.Sequence mySequence = new Holoville.HOTween.Sequence(new SequenceParms());
        _sprite_screen.gameObject.SetActive(true);
        for (int i = 1; i < 7; i++)
        {
            mySequence.Append(HOTween.To(_sprite_screen.transform, 0.1f, new TweenParms().Prop("localPosition", _sprite_screen.transform.localPosition).Ease(EaseType.Linear)));
            mySequence.AppendCallback(ChangeSprtieDelay2);
        }
        mySequence.Append(HOTween.To(_sprite_screen.transform, 0.2f, new TweenParms().Prop("localPosition", _sprite_screen.transform.localPosition)));
        mySequence.AppendCallback(endd);
        mySequence.Play();
    }

    /// <summary>
    /// Shows the current curtain frame and advances index. In stage 0 the VIP caption is shown,
    /// otherwise the login caption, and its fill grows over the last frames: index 4 gives 0.2, 5
    /// gives 0.8, 6 gives 1, and any earlier index gives 0. _spritename needs at least as many
    /// frames as the calls made in one run.
    /// </summary>
    private void ChangeSprtieDelay()
    {
        _sprite_screen.spriteName = _spritename[index++];
        if (_status == 0)
        {
            _sprite_screen_word_vip.gameObject.SetActive(true);
            _sprite_screen_word_login.gameObject.SetActive(false);
            switch (index)
            {
                case 4:
                    _sprite_screen_word_vip.fillAmount = 0.2f;
                    break;
                case 5:
                    _sprite_screen_word_vip.fillAmount = 0.8f;
                    break;
                case 6:
                    _sprite_screen_word_vip.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_vip.fillAmount = 0;
                    break;
            }
        }
        else
        {
            _sprite_screen_word_vip.gameObject.SetActive(false);
            _sprite_screen_word_login.gameObject.SetActive(true);
            switch (index)
            {
                case 4:
                    _sprite_screen_word_login.fillAmount = 0.2f;
                    break;
                case 5:
                    _sprite_screen_word_login.fillAmount = 0.8f;
                    break;
                case 6:
                    _sprite_screen_word_login.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_login.fillAmount = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Mirrors ChangeSprtieDelay: the caption's fill drops from 1 at index 5 to 0.8 at 4, 0.2 at 3,
    /// and 0 below that. It tests _status 1 because WaitScreenUp has already moved stage 0 to 1, so
    /// the VIP caption that filled on the way down empties on the way up.
    /// </summary>
    private void ChangeSprtieDelay2()
    {
        // The decrement happens before the read, so starting from index 6 the frames shown run
        // from 5 down to 0.
        _sprite_screen.spriteName = _spritename[index -= 1];
        if (_status == 1)
        {
            switch (index)
            {
                case 3:
                    _sprite_screen_word_vip.fillAmount = 0.2f;
                    break;
                case 4:
                    _sprite_screen_word_vip.fillAmount = 0.8f;
                    break;
                case 5:
                    _sprite_screen_word_vip.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_vip.fillAmount = 0;
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 3:
                    _sprite_screen_word_login.fillAmount = 0.2f;
                    break;
                case 4:
                    _sprite_screen_word_login.fillAmount = 0.8f;
                    break;
                case 5:
                    _sprite_screen_word_login.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_login.fillAmount = 0;
                    break;
            }
        }
    }

    private void ChangeSprtieDelay3()
    {
        _sprite_screen.spriteName = _spritename[index++];
        if (_status == 0)
        {
            _sprite_screen_word_vip.gameObject.SetActive(true);
            _sprite_screen_word_login.gameObject.SetActive(false);
            switch (index)
            {
                case 4:
                    _sprite_screen_word_vip.fillAmount = 0.2f;
                    break;
                case 5:
                    _sprite_screen_word_vip.fillAmount = 0.8f;
                    break;
                case 6:
                    _sprite_screen_word_vip.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_vip.fillAmount = 0;
                    break;
            }
        }
        else
        {
            _sprite_screen_word_vip.gameObject.SetActive(false);
            _sprite_screen_word_login.gameObject.SetActive(true);
            switch (index)
            {
                case 4:
                    _sprite_screen_word_login.fillAmount = 0.2f;
                    break;
                case 5:
                    _sprite_screen_word_login.fillAmount = 0.8f;
                    break;
                case 6:
                    _sprite_screen_word_login.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_login.fillAmount = 0;
                    break;
            }
        }
        if (index2++ < 5)
        {
            HOTween.To(_pay_wheel[_reward].transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(ChangeSprtieDelay3));
        }
        else
        {
            if (_status == 0)
            {
                HOTween.To(_pay_wheel[_reward].transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(turnall));
            }
            else
            {
                HOTween.To(_pay_wheel[_reward].transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(WaitScreenUp));
            }
        }
    }

    private void ChangeSprtieDelay4()
    {
        _sprite_screen.spriteName = _spritename[index -= 1];
        if (_status == 1)
        {
            switch (index)
            {
                case 3:
                    _sprite_screen_word_vip.fillAmount = 0.2f;
                    break;
                case 4:
                    _sprite_screen_word_vip.fillAmount = 0.8f;
                    break;
                case 5:
                    _sprite_screen_word_vip.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_vip.fillAmount = 0;
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 3:
                    _sprite_screen_word_login.fillAmount = 0.2f;
                    break;
                case 4:
                    _sprite_screen_word_login.fillAmount = 0.8f;
                    break;
                case 5:
                    _sprite_screen_word_login.fillAmount = 1;
                    break;
                default:
                    _sprite_screen_word_login.fillAmount = 0;
                    break;
            }
        }
        if (index2++ < 5)
        {
            HOTween.To(_pay_wheel[_reward].transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(ChangeSprtieDelay4));
        }
        else
        {
            HOTween.To(_pay_wheel[_reward].transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(endd));
        }
    }

    /// <summary>
    /// Plays the OldPlayer curtain. It writes the frame at index to both curtain sprites and
    /// advances one frame every 0.1 s until the last frame of _spritename, after which
    /// ChangeSprtieEnd runs. Callers set index to 0 and load a frame list first: ten frames for the
    /// opening curtain, five for the buy-advert curtain.
    /// </summary>
    private void ChangeSprtie()
    {
        _sprite_screen1.spriteName = _spritename[index];
        _sprite_screen2.spriteName = _spritename[index];
        // index stops at the last frame, so each new run depends on the caller resetting it, as
        // both callers do.
        if (index < _spritename.Count - 1)
        {
            index++;
            HOTween.To(_screen.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(ChangeSprtie));
        }
        else
        {
            HOTween.To(_screen.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(ChangeSprtieEnd));
        }
    }

    /// <summary>
    /// After the opening curtain, shows the advert with text from string 9100, removing literal
    /// backslash-n pairs and turning #n into line breaks, then switches the wheel and the look to
    /// the second wheel (row 2, _status 2). After the buy-advert curtain it only hides the curtain
    /// screen.
    /// </summary>
    private void ChangeSprtieEnd()
    {
        if (!_changeToOldPlayer)
        {
            _panel_ad.SetActive(true);
            bindLabel("OldPlayer/Panel_Screen/AD/Label").text = cs_xml_data.getInstance.getStr(9100).Replace("\\n", string.Empty).Replace("#n", "\n");
            SetWheelInfo(true);
            Setbackground(true);
        }
        else
        {
            _screen.SetActive(false);
        }
    }
}
