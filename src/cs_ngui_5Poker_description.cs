/*
 * Runs the paytable description panel for five-card poker, which shows one of five content pages
 * along with a matching title and a marked tab. V_Create binds the tab buttons, the close button,
 * the scroll list and its five content and title children. It then calls Init to select the first
 * page and hides the panel. A click on the second object of a tab pair calls an open…Common
 * method, which activates one shared index across the tab markers, pages and titles and resets the
 * scroll view. open and close tween the panel's scale and position over 0.3 seconds.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
public class cs_ngui_5Poker_description : cs_ngui_base
{
    #region param
    GameObject _btn_close;
    /// <summary>
    /// Each tab is a pair: index 0 is only shown or hidden to mark the selected tab, while index 1
    /// is the object whose click switches pages.
    /// </summary>
    GameObject[] _btn_cardCombo = new GameObject[2];
    GameObject[] _btn_jackPot = new GameObject[2];
    GameObject[] _btn_bonusGame = new GameObject[2];
    GameObject[] _btn_inspection = new GameObject[2];
    GameObject[] _btn_holdAI = new GameObject[2];

    GameObject _List_description;
    UIScrollView _list_Draggable;
    /// <summary>
    /// Pages and titles share indexes 0 to 4 in the order card combo, jackpot, bonus game,
    /// inspection, hold AI, which is the index each open…Common method activates.
    /// </summary>
    GameObject[] _listCommon = new GameObject[5];
    GameObject[] _Title = new GameObject[5];
    #endregion
    #region base override


    public cs_ngui_5Poker_description() : base(false, false)
    {
        _prefabName = "inGame/paytable/panel_5Poker_description";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }
    protected override void V_Create()
    {
        // Names are built from i + 1, so i = 0 binds the "_type1" objects into slot 0 and i = 1
        // binds the "_type2" objects into slot 1.
        for (int i = 0; i < 2; i++)
        {
            _btn_cardCombo[i] = bindGameObject("btn_CardCombo_type" + (i + 1));
            _btn_jackPot[i] = bindGameObject("btn_JackPot_type" + (i + 1));
            _btn_bonusGame[i] = bindGameObject("btn_BonusGame_type" + (i + 1));
            _btn_inspection[i] = bindGameObject("btn_Inspection_type" + (i + 1));
            _btn_holdAI[i] = bindGameObject("btn_HoldAI_type" + (i + 1));
        }
        _btn_close = bindGameObject("Btn_close");
        _List_description = bindGameObject("List_description");
        _list_Draggable = _List_description.GetComponent<UIScrollView>();
        for (int j = 0; j < _listCommon.Length; j++)
        {
            // Pages are looked up under the scroll list's "content" child, for example j = 2 gives
            // "content/Content_3". If a child is absent, Find yields null and the .gameObject
            // access throws.
            _listCommon[j] = _List_description.transform.Find("content/Content_" + (j + 1)).gameObject;
            _Title[j] = bindGameObject("Title/Title_" + (j + 1));
        }
        // Init indexes every array, so it has to run after both binding loops have filled them.
        Init();
        visible = false;
    }
    #endregion
    #region operator
    protected override bool V_OnNguiWndEvent(aNguiEvent e) 
    {
        // The checks are separate ifs rather than else-ifs, so every pair is compared, but a
        // single clicked object matches at most one of them.
        if (e.evnetType.Equals(NguiEventType.onClick)) 
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                visible = false;
            }
            if (e.fromGameObj.Equals(_btn_cardCombo[1]))
            {
                openCardComboCommon();
            }
            if (e.fromGameObj.Equals(_btn_jackPot[1]))
            {
                openJackPotCommon();
            }
            if (e.fromGameObj.Equals(_btn_bonusGame[1]))
            {
                openBonusGameCommon();
            }
            if (e.fromGameObj.Equals(_btn_inspection[1]))
            {
                openInspectionCommon();
            }
            if (e.fromGameObj.Equals(_btn_holdAI[1]))
            {
                openHoldAICommon();
            }
        }
        // Returns true for every event, including those that are not clicks.
        return true; 
    }
    /// <summary>
    /// Notifications from the subject registered in the constructor are ignored.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) { }

    protected override void V_postVisible(bool isVisible)
    {
        // The whole panel object is activated or deactivated to follow visibility.
        _panelGameObj.SetActive(isVisible);
    }
    protected override void V_Destroy()
    {

    }
    #endregion


    private void Init()
    {
        // Sets the same state as openCardComboCommon, except that it does not reset the scroll
        // view, which is not needed at creation.
        _btn_cardCombo[0].SetActive(true);
        _btn_jackPot[0].SetActive(false);
        _btn_bonusGame[0].SetActive(false);
        _btn_inspection[0].SetActive(false);
        _btn_holdAI[0].SetActive(false);
        _listCommon[0].SetActive(true);
        _listCommon[1].SetActive(false);
        _listCommon[2].SetActive(false);
        _listCommon[3].SetActive(false);
        _listCommon[4].SetActive(false);

        _Title[0].SetActive(true);
        _Title[1].SetActive(false);
        _Title[2].SetActive(false);
        _Title[3].SetActive(false);
        _Title[4].SetActive(false);
    }

    public void open()
    {
        // The two tweens run in parallel over 0.3 seconds. Scale grows to 1 while position moves
        // to (0, 0, -510), so the panel expands into place at a fixed depth.
        HOTween.To(this._panelGameObj.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)));
        HOTween.To(this._panelGameObj.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -510)));
    }

    private void close()
    {
        HOTween.To(this._panelGameObj.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)));
        // The panel shrinks to scale 0 while moving to (-581, -223, -510). OnStart resets the
        // scroll list as soon as this tween begins, so the next opening starts from the reset
        // position.
        HOTween.To(this._panelGameObj.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(-581, -223, -510)).OnStart(resetListDescription));
    }

    private void openCardComboCommon()
    {
        _btn_cardCombo[0].SetActive(true);
        _btn_jackPot[0].SetActive(false);
        _btn_bonusGame[0].SetActive(false);
        _btn_inspection[0].SetActive(false);
        _btn_holdAI[0].SetActive(false);
        _listCommon[0].SetActive(true);
        _listCommon[1].SetActive(false);
        _listCommon[2].SetActive(false);
        _listCommon[3].SetActive(false);
        _listCommon[4].SetActive(false);

        // Resetting after the page swap makes the newly shown page start from the scroll view's
        // reset position instead of the previous page's scroll offset.
        resetListDescription();

        _Title[0].SetActive(true);
        _Title[1].SetActive(false);
        _Title[2].SetActive(false);
        _Title[3].SetActive(false);
        _Title[4].SetActive(false);
    }

    private void openJackPotCommon()
    {
        _btn_cardCombo[0].SetActive(false);
        _btn_jackPot[0].SetActive(true);
        _btn_bonusGame[0].SetActive(false);
        _btn_inspection[0].SetActive(false);
        _btn_holdAI[0].SetActive(false);
        _listCommon[0].SetActive(false);
        _listCommon[1].SetActive(true);
        _listCommon[2].SetActive(false);
        _listCommon[3].SetActive(false);
        _listCommon[4].SetActive(false);

        // The same order applies here: deactivate the other pages, activate page 1, then reset the
        // scroll.
        resetListDescription();

        _Title[0].SetActive(false);
        _Title[1].SetActive(true);
        _Title[2].SetActive(false);
        _Title[3].SetActive(false);
        _Title[4].SetActive(false);
    }

    private void openBonusGameCommon()
    {
        _btn_cardCombo[0].SetActive(false);
        _btn_jackPot[0].SetActive(false);
        _btn_bonusGame[0].SetActive(true);
        _btn_inspection[0].SetActive(false);
        _btn_holdAI[0].SetActive(false);
        _listCommon[0].SetActive(false);
        _listCommon[1].SetActive(false);
        _listCommon[2].SetActive(true);
        _listCommon[3].SetActive(false);
        _listCommon[4].SetActive(false);

        // The reset happens after page 2 becomes the only active page.
        resetListDescription();

        _Title[0].SetActive(false);
        _Title[1].SetActive(false);
        _Title[2].SetActive(true);
        _Title[3].SetActive(false);
        _Title[4].SetActive(false);
    }

    private void openInspectionCommon()
    {
        _btn_cardCombo[0].SetActive(false);
        _btn_jackPot[0].SetActive(false);
        _btn_bonusGame[0].SetActive(false);
        _btn_inspection[0].SetActive(true);
        _btn_holdAI[0].SetActive(false);
        _listCommon[0].SetActive(false);
        _listCommon[1].SetActive(false);
        _listCommon[2].SetActive(false);
        _listCommon[3].SetActive(true);
        _listCommon[4].SetActive(false);

        // The reset happens after page 3 becomes the only active page.
        resetListDescription();

        _Title[0].SetActive(false);
        _Title[1].SetActive(false);
        _Title[2].SetActive(false);
        _Title[3].SetActive(true);
        _Title[4].SetActive(false);
    }

    private void openHoldAICommon()
    {
        _btn_cardCombo[0].SetActive(false);
        _btn_jackPot[0].SetActive(false);
        _btn_bonusGame[0].SetActive(false);
        _btn_inspection[0].SetActive(false);
        _btn_holdAI[0].SetActive(true);
        _listCommon[0].SetActive(false);
        _listCommon[1].SetActive(false);
        _listCommon[2].SetActive(false);
        _listCommon[3].SetActive(false);
        _listCommon[4].SetActive(true);

        // The reset happens after page 4 becomes the only active page.
        resetListDescription();

        _Title[0].SetActive(false);
        _Title[1].SetActive(false);
        _Title[2].SetActive(false);
        _Title[3].SetActive(false);
        _Title[4].SetActive(true);
    }

    private void resetListDescription()
    {
        // NGUI's ResetPosition moves the scroll view's content back to its starting offset. It is
        // called on every page switch and when close begins.
        _list_Draggable.ResetPosition();
    }
}
