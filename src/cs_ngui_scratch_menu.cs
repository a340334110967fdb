/*
 * Controls the in-game scratch menu, which has a normal layout and a tournament layout; the
 * tournament layout adds bet up and down buttons. Clicks on enabled buttons are forwarded to
 * cs_scratch_main. Auto play is toggled through _game_control's current switch. Auto-skip is kept
 * in the shared setting at index 11 and reported to the server each time it changes.
 * changeBtnState maps each ActState of a round to which buttons are enabled. The loading and
 * stop-event overlays are hidden by moving them 1000 units down rather than deactivating them.
 * V_Create must run first, because every other method uses the objects it binds.
 */
using UnityEngine;
using System;
using System.Collections;

public class cs_ngui_scratch_menu : cs_ngui_base
{
    private GameObject _panelNormal;
    private GameObject _btn_claim;
    private GameObject _btn_auto;
    private GameObject _btn_info;
    private GameObject _btn_skip;

    private UILabel _lab_ownNum;

    private GameObject _panelTournament;
    private GameObject _btn_tClaim;
    private GameObject _btn_tAuto;
    private GameObject _btn_tInfo;
    private GameObject _btn_tSkip;

    private UILabel _lab_tOwnNum;
    private GameObject _btn_tBetUp;
    private GameObject _btn_tBetDown;
    private UILabel _lab_tBetPrice;

    private cs_scratch_control _game_control;

    private GameObject _loading_page;
    private GameObject _stop_event_panel;

    private bool _isBetLayout;
    private bool _isAuto;
    private cs_scratch_main.ActState _state;
    private bool _isAutoSkip;

    public cs_ngui_scratch_menu()
        : base(false, false, null)
    {
        _prefabName = "inGameScratch/panel_scratch_menu";
        _pixelPerfect = false;

        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        // The scratch controller is read once here, and the auto button checks its AutoSpinSwitch.
        _game_control = cs_main.getInstance.getCsScratch;

        // Both layouts use the same child paths under different roots, so the bindings differ only
        // in the prefix.
        string csName = "type_normal/";
        _panelNormal = bindGameObject(csName);
        _btn_claim = bindGameObject(csName + "menu_button/button_claim");
        _btn_auto = bindGameObject(csName + "menu_button/button_auto");
        _btn_info = bindGameObject(csName + "button_info");
        _btn_skip = bindGameObject(csName + "menu_button/button_skip");
        _lab_ownNum = bindLabel(csName + "haveNum/Label");

        csName = "type_tournament/";
        _panelTournament = bindGameObject(csName);
        _btn_tClaim = bindGameObject(csName + "menu_button/button_claim");
        _btn_tAuto = bindGameObject(csName + "menu_button/button_auto");
        _btn_tInfo = bindGameObject(csName + "button_info");
        _btn_tSkip = bindGameObject(csName + "menu_button/button_skip");
        _lab_tOwnNum = bindLabel(csName + "haveNum/Label");
        _btn_tBetUp = bindGameObject(csName + "price/button_up");
        _btn_tBetDown = bindGameObject(csName + "price/button_down");
        _lab_tBetPrice = bindLabel(csName + "price/Label");

        _loading_page = bindGameObject("load_page");
        showLoadPage(false);

        _stop_event_panel = bindGameObject("panel_stop_event");
        showStopEventPanel(false);

        // 設定標頭
        string sprName = "Scratch_interface_word_01";
        // The normal auto label uses the plain language name. The tournament label sits under
        // "scale/" and uses the special-case language name, and the same split appears in
        // setMenuAuto and setAutoSkip.
        _btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileName());
        _btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileNameWithSpecialCase());
        _btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();


        // 取得自動點擊設定並設置按鈕
        _isAutoSkip = cs_main.getInstance.getCsGc.isAutoSpinSkip[11];
        setAutoSkip(_isAutoSkip);
        // The menu starts hidden until showMenu or V_postVisible makes it visible.
        _panelGameObj.SetActive(false);
    }

    /// <summary>
    /// true shows only the tournament layout and false shows only the normal one; the two are never
    /// shown together.
    /// </summary>
    public void switchMenu(bool isBetLayout)
    {
        _isBetLayout = isBetLayout;

        _panelNormal.SetActive(!_isBetLayout);
        _panelTournament.SetActive(_isBetLayout);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Each check also requires the button's UIButtonColor to be enabled, so clicks on
            // buttons disabled by changeBtnState are ignored. Each pair covers the normal button
            // and its tournament twin.
            if ((e.fromGameObj.Equals(_btn_claim) && _btn_claim.GetComponent<UIButtonColor>().isEnabled) ||
                (e.fromGameObj.Equals(_btn_tClaim) && _btn_tClaim.GetComponent<UIButtonColor>().isEnabled))
            {
                cs_scratch_main.getInstance.btn_prize_claim();
            }
            else if ((e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled) ||
                     (e.fromGameObj.Equals(_btn_tAuto) && _btn_tAuto.GetComponent<UIButtonColor>().isEnabled))
            {
                if (_game_control != null)
                {
                    // The toggle reads the controller's switch rather than _isAuto. A null
                    // controller makes the auto button do nothing.
                    if (!_game_control.AutoSpinSwitch)
                    {
                        setMenuAuto(true);
                    }
                    else
                    {
                        setMenuAuto(false);
                    }
                }
            }
            else if ((e.fromGameObj.Equals(_btn_skip) && _btn_skip.GetComponent<UIButtonColor>().isEnabled) ||
                     (e.fromGameObj.Equals(_btn_tSkip) && _btn_tSkip.GetComponent<UIButtonColor>().isEnabled))
            {
                // 反轉資料後設置按鈕
                setAutoSkip(!_isAutoSkip);
            }
            else if ((e.fromGameObj.Equals(_btn_info) && _btn_info.GetComponent<UIButtonColor>().isEnabled) ||
                     (e.fromGameObj.Equals(_btn_tInfo) && _btn_tInfo.GetComponent<UIButtonColor>().isEnabled))
            {
                cs_scratch_main.getInstance.btn_show_paytable();
            }
            else if (e.fromGameObj.Equals(_btn_tBetUp) && _btn_tBetUp.GetComponent<UIButtonColor>().isEnabled)
            {
                cs_scratch_main.getInstance.btn_bet_up();
            }
            else if (e.fromGameObj.Equals(_btn_tBetDown) && _btn_tBetDown.GetComponent<UIButtonColor>().isEnabled)
            {
                cs_scratch_main.getInstance.btn_bet_down();
            }
        }

        // Returns true for every event, including drags and clicks that match no button.
        return true;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    public void setBetNum(uint num)
    {
        _lab_tBetPrice.text = GMethod.conversionCashPoint(num, 3, ",");
    }

    /// <summary>
    /// With isBlack the overlay is fully opaque and shows its label. Otherwise it is alpha 0.01
    /// with the label hidden, so it is nearly invisible but still in place.
    /// </summary>
    public void showLoadPage(bool isShow, bool isBlack = false)
    {
        if (isShow)
        {
            _loading_page.transform.localPosition = Vector3.zero;

            Color newColor = new Color(0f, 0f, 0f, 0.01f);

            if (!isBlack)
            {
                newColor.a = 0.01f;

                _loading_page.transform.Find("Label").gameObject.SetActive(false);
                _loading_page.transform.Find("SlicedSprite_black").gameObject.GetComponent<UISlicedSprite>().color = newColor;
            }
            else
            {
                newColor.a = 1.0f;

                _loading_page.transform.Find("Label").gameObject.SetActive(true);
                _loading_page.transform.Find("SlicedSprite_black").gameObject.GetComponent<UISlicedSprite>().color = newColor;
            }
        }
        else
        {
            // Hidden by moving 1000 units down; the object stays active.
            _loading_page.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }

    /// <summary>
    /// Uses the same show and hide by position as the loading page. While auto play is on,
    /// setMenuAuto keeps this panel shown.
    /// </summary>
    public void showStopEventPanel(bool isShow)
    {
        if (isShow)
        {
            _stop_event_panel.transform.localPosition = Vector3.zero;
        }
        else
        {
            _stop_event_panel.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }

    public void showMenu(bool isShow)
    {
        _panelGameObj.SetActive(isShow);
    }

    /// <summary>
    /// Updates _isAuto, which changeBtnState uses to decide which buttons to reopen. Then it tells
    /// cs_scratch_main and swaps both auto labels: word_02 while auto is on, word_01 while it is
    /// off.
    /// </summary>
    public void setMenuAuto(bool isAuto)
    {
        _isAuto = isAuto;
        if (isAuto)
        {
            showStopEventPanel(true);
            cs_scratch_main.getInstance.btn_set_autospin(true);

            string sprName = "Scratch_interface_word_02";
            _btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileName());
            _btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

            _btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileNameWithSpecialCase());
            _btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            showStopEventPanel(false);
            cs_scratch_main.getInstance.btn_set_autospin(false);

            string sprName = "Scratch_interface_word_01";
            _btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileName());
            _btn_auto.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

            _btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileNameWithSpecialCase());
            _btn_tAuto.transform.Find("scale/Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    public void setAutoSkip(bool isAutoSkip)
    {
        _isAutoSkip = isAutoSkip;
        // Writes to the same shared setting V_Create read, so the choice is kept across menu
        // instances.
        cs_main.getInstance.getCsGc.isAutoSpinSkip[11] = isAutoSkip;
        // Reports the new skip state to the server as 1 or 0.
        cs_net_sender.getInstance.sendClientAction(42u, 9, _isAutoSkip ? 1 : 0);

        if (isAutoSkip)
        {
            // Label word_09_t is shown while skip is on and word_08_t while it is off, on both
            // layouts.
            string sprName = "Scratch_interface_word_09_t";
            _btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileName());
            _btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

            _btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileNameWithSpecialCase());
            _btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            string sprName = "Scratch_interface_word_08_t";
            _btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileName());
            _btn_skip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();

            _btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", sprName, GMethod.getLanguageFileNameWithSpecialCase());
            _btn_tSkip.transform.Find("Label").gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    /// <summary>
    /// The layout comes from the caller rather than from _isBetLayout, so the other layout's label
    /// is not updated.
    /// </summary>
    public void setOwnScratchNum(bool isBetLayout, int amount)
    {
        if (isBetLayout)
        {
            _lab_tOwnNum.text = amount.ToString();
        }
        else
        {
            _lab_ownNum.text = amount.ToString();
        }
    }

    /// <summary>
    /// Stores the state and sets the buttons for that phase of the round. States not listed here
    /// leave the buttons unchanged.
    /// </summary>
    public void changeBtnState(cs_scratch_main.ActState state)
    {
        _state = state;

        switch (_state)
        {
            case cs_scratch_main.ActState.idle:
                setEnableAllButton(true);
                break;
            case cs_scratch_main.ActState.askResult:
                hideAllButton();
                break;
            // After a result, the auto buttons are reopened so auto can be stopped. The claim
            // buttons are reopened only when auto is off.
            case cs_scratch_main.ActState.setResult:
                hideAllButton();

                if (_isAuto)
                {
                    openSelectButton(new GameObject[] { _btn_auto, _btn_tAuto });
                }
                else
                {
                    openSelectButton(new GameObject[] { _btn_claim,
                                                        _btn_auto,
                                                        _btn_tClaim,
                                                        _btn_tAuto });
                }
                break;
            case cs_scratch_main.ActState.claimResult:
                hideAllButton();
                break;
            // During the page-scroll animation only the auto buttons are reopened, and only while
            // auto is on.
            case cs_scratch_main.ActState.showScrollPageAnim:
                hideAllButton();

                if (_isAuto)
                {
                    openSelectButton(new GameObject[] { _btn_auto, _btn_tAuto });
                }
                break;
            case cs_scratch_main.ActState.scrollPageAnimFin:
                setEnableAllButton(true);
                break;
        }
    }

    /// <summary>
    /// Only enables buttons and never disables them. An object with a UIButton has its first one
    /// enabled; any other object is activated instead.
    /// </summary>
    public void openSelectButton(GameObject[] btn_buf)
    {
        for (int i = 0; i < btn_buf.Length; ++i)
        {
            UIButton[] buttons = btn_buf[i].GetComponents<UIButton>();

            if (buttons.Length > 0)
            {
                buttons[0].isEnabled = true;
            }
            else
            {
                btn_buf[i].SetActive(true);
            }
        }
    }

    public void hideAllButton()
    {
        setEnableAllButton(false);
    }

    public void setEnableAllButton(bool enable)
    {
        GameObject[] btn_buf = null;

        // Auto buttons are in this list too, so they are disabled here with the rest; skip
        // buttons are not, so skip can be toggled during a round.
        btn_buf = new GameObject[] { _btn_claim,
                                     _btn_auto,
                                     _btn_info,
                                     _btn_tClaim,
                                     _btn_tAuto,
                                     _btn_tInfo,
                                     _btn_tBetUp,
                                     _btn_tBetDown };

        for (int i = 0; i < btn_buf.Length; ++i)
        {
            UIButton[] buttons = btn_buf[i].GetComponents<UIButton>();

            if (buttons.Length > 0)
            {
                buttons[0].isEnabled = enable;
            }
            else
            {
                btn_buf[i].SetActive(enable);
            }
        }
    }
}
