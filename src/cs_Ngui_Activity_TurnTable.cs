/*
 * Runs a turntable activity panel that is created hidden and driven by activity and lobby-table
 * notifications routed through V_OnNguiBridge. On the first open it builds pages from prefabs in
 * the activity's folder. It also asks getCsWS to download two named pages while a load overlay
 * shows the percentage reported by lobby-table progress notifications. A go notification fills the
 * wheel's score labels, binds the collect button, adds effects and flips from page 1 to page 2.
 * Clicking collect reports the button index to the manager, and a collect notification spins the
 * wheel to the won slot. Complete or fail notifications then hide the panel and queue a message.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using GameStructure;

sealed public class cs_ngui_activity_turntable : cs_ngui_base
{
    /// <summary>
    /// Collect buttons bound by createTurntableGame or timeoutTurntable; while null,
    /// turntableOnClick ignores every click that reaches it.
    /// </summary>
    GameObject[] _btn_collect = null;

    /// <summary>
    /// Decides whether page 1's go button is shown after setupPage1 rebuilds the page; it is fixed
    /// by the constructor.
    /// </summary>
    private bool _showGoBtn = true;

    cs_activity_manager _activity_mag = null;
    GameObject _page_1;
    GameObject _page_2;
    GameObject _page_3;
    GameObject _content_panel;
    GameObject _btn_cancel;
    GameObject _btn_go;

    /// <summary>
    /// Loading overlay with the percentage label and a spinner, shown while the activity pages
    /// download.
    /// </summary>
    GameObject _object_load_page;
    UILabel _progress_label;
    /// <summary>
    /// Set once the first openActivity has built the pages and started the download, so later opens
    /// only reshow page 1 instead of building again.
    /// </summary>
    bool _isDowload = false;

    /// <summary>
    /// While false, LOBBY_TABLE progress and download-failure notifications are dropped;
    /// clickCancel, a completed progress notification and a download failure all reset it to false.
    /// </summary>
    bool isGoActivity = false;

    /// <summary>
    /// Kind of the current activity, stays -1 until set; each ACTIVITY notification overwrites it
    /// from args[0], and so does addActivityPage. A value of 5 suppresses the cancel button and
    /// message on collect complete.
    /// </summary>
    int activity_kind = -1;


    /// <summary>
    /// Stores the manager and registers this panel with both observer subjects so their
    /// notifications reach V_OnNguiBridge.
    /// </summary>
    public cs_ngui_activity_turntable(cs_activity_manager mag,bool showGoBtn = true)
      : base(false, false, null)
    {
        _prefabName = "activity/panel_activity_turntable";
        _pixelPerfect = false;
        _activity_mag = mag;

        _showGoBtn = showGoBtn;

        attachObesrvCb(ActivityObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
    }

    override protected void V_Create()
    {
        // The go button bound here is replaced in setupPage1 whenever page 1 is rebuilt.
        _content_panel = bindGameObject("content_panel");
        _btn_cancel = bindGameObject("content_panel/button_cancal");
        _btn_go = bindGameObject("content_panel/page_1/button_go");

        _object_load_page = bindGameObject("load_page");
        _progress_label = _object_load_page.transform.Find("Label").GetComponent<UILabel>();
        createBunnyGirlInCircle(_object_load_page, 30);

        setOrder(DefNguiOrder.ACTIVITY);

        // Starts hidden; openActivity makes it visible when a TIME_UP notification arrives.
        this.visible = false;
    }

    /// <summary>
    /// Every click is consumed by returning true: cancel closes, go asks the manager to start the
    /// activity, and any other object is matched against the collect buttons. Non-click events
    /// return false.
    /// </summary>
    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_cancel) == true)
            {
                clickCancel(activity_kind);
            }
            else if (e.fromGameObj.Equals(_btn_go) == true)
            {
                _activity_mag.goActivityTurntable(null);
            }
            else
            {
                turntableOnClick(e);
            }

            return true;
        }

        return false;
    }

    override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.ACTIVITY)
        {
            // Every ACTIVITY notification carries the activity kind in args[0], stored before
            // dispatch; the meaning of later elements depends on the notification kind.
            activity_kind = (int)args[0];
            switch (notify_kind)
            {
                case ActivityObs.TIME_UP: notifyEventOpen(args); break;
                case ActivityObs.TABLE_TIMEOUT: notifyEventTimeOut(args); break;
                case ActivityObs.TABLE_GO: notifyEventGo(args); break;
                case ActivityObs.TABLE_COLLECT: notifyEventCollect(args); break;
                case ActivityObs.TABLE_COLLECT_COMPLETE: notifyEventCollectComplete(args); break;
                case ActivityObs.TABLE_COLLECT_FAIL: notifyEventCollectFail(args); break;
                case ActivityObs.CLOSE: notifyEventLeave(args); break;
                default:
                    break;
            }
        }
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            // Progress and failure reports are ignored unless a go-to-activity download is
            // tracked.
            if (isGoActivity == false)
            {
                return;
            }
            switch (notify_kind)
            {
                case LobbyTableObs.GO_ACTIVITY: notifyEventProgress(args); break;
                case LobbyTableObs.ACTIVITY_DOWNLOAD_FAILED: notifyEventDownloadFailed(args); break;
            }
        }
    }

    override protected void V_postVisible(bool isVisible)
    {
        // Visibility changes only toggle the panel root object.
        _panelGameObj.SetActive(isVisible);
    }

    override protected void V_Destroy()
    {
    }

    private void clickCancel(int kind)
    {
        // Cleared first so download progress arriving during the hide animation is ignored; the
        // manager is asked to close only after the animation ends.
        isGoActivity = false;

        GMethod.hideMsg(this._panelGameObj, delegate(HOTweenAnimEvent e2)
        {
            _activity_mag.closeActivityTurntable(null);
        }, null);
    }

    private void notifyEventOpen(ArrayList args)
    {
        // args[1] and args[2] are page names passed straight through to the two-page download.
        openActivity(activity_kind, (string)args[1], (string)args[2]);
    }

    private void notifyEventGo(ArrayList args)
    {
        // args[1] is the award list and args[2] the per-slot amounts written onto the wheel
        // labels.
        createTurntableGame((int[])args[1], (int[])args[2]);

        goActivity();
    }

    private void notifyEventTimeOut(ArrayList args)
    {
        // Disables the go button and swaps its sprite; closeActivity undoes both changes.
        _btn_go.GetComponent<BoxCollider>().enabled = false;

        if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go")
        {
            _btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go2";
        }
    }

    private void notifyEventCollect(ArrayList args)
    {
        // args[1] is the winning slot index, used to look up the slot's bonus angle.
        playTurntable((int)args[1]);
    }

    private void notifyEventCollectComplete(ArrayList args)
    {
        int award_index = 0;

        // The hide animation starts before the award is read; the manager closes the turntable
        // only when the animation finishes.
        GMethod.hideMsg(this._panelGameObj, delegate(HOTweenAnimEvent e)
        {
            _activity_mag.closeActivityTurntable(null);
        }, null);

        award_index = (int)args[1];

        // For activity kind 5 neither the cancel button nor the award message (id 2200, carrying
        // award_index) is produced.
        if (activity_kind != 5)
        {
            _btn_cancel.SetActive(true);
            cs_main.getInstance.getCsMM.addMessage(1, new ArrayList() { 0, 2200, true, new object[] { award_index } }, MsgUniqueType.NORMAL);//新增可以看訊息
        }
    }

    private void notifyEventCollectFail(ArrayList args)
    {
        GMethod.hideMsg(this._panelGameObj, delegate(HOTweenAnimEvent e)
        {
            _activity_mag.closeActivityTurntable(null);
        }, null);

        // Unlike the complete case, the cancel button and message 2201 are shown for every
        // activity kind.
        _btn_cancel.SetActive(true);
        cs_main.getInstance.getCsMM.addMessage(1, new ArrayList() { 0, 2201, false }, MsgUniqueType.NORMAL);//新增可以看訊息
    }

    private void notifyEventLeave(ArrayList args)
    {
        // Effects are destroyed before hiding so a later go notification can instance them afresh
        // under the same names.
        clearTurntable();
        closeActivity();
    }

    private void notifyEventProgress(ArrayList args)
    {
        // Content is hidden and the overlay shown while the panel root is forced active, so only
        // the progress is visible during the download.
        _content_panel.SetActive(false);
        _panelGameObj.SetActive(true);

        _object_load_page.SetActive(true);

        _activity_mag.Progress(args);

        // args[1] is an integer percentage and args[2] a completion flag; both are read after the
        // args are forwarded to the manager.
        int progress = (int)args[1];
        bool isCompleted = (bool)args[2];

        // For example, a progress of 42 displays "42%".
        _progress_label.text = string.Format("{0}%", progress);

        // On completion the overlay and the whole panel are hidden and tracking stops, so later
        // progress notifications are dropped.
        if (isCompleted == true)
        {
            _object_load_page.SetActive(false);
            _panelGameObj.SetActive(false);

            isGoActivity = false;
        }
    }

    private void notifyEventDownloadFailed(ArrayList args)
    {
        _activity_mag.DownloadFailed();
        isGoActivity = false;
    }


    //-----local
    private bool addActivityPage(int kind)
    {
        // Only kind 0 maps to a prefab folder; any other kind returns false before a page is
        // built, and openActivity then stops.
        this.activity_kind = kind;

        string filn_name = string.Empty;

        switch (kind)
        {
            case 0:
                filn_name = "turntable";
                break;
            default:
                return false;
        }

        bool isInitSucceed = true;

        // Fixed choices: page 2 is built, page 1 is kept as-is because setupPage1 returns true
        // without changes, and page 3 is skipped.
        bool usePage2 = true;
        bool setupPage3 = false;


        bool page2setup = setupPage2(usePage2, filn_name);
        isInitSucceed &= page2setup;

        bool bRet = setupPage1(setupPage3, filn_name);
        isInitSucceed &= bRet;

        bool page3setup = this.setupPage3(false, filn_name);
        isInitSucceed &= page3setup;

        // True only when every page step succeeded, since each result is ANDed in.
        return isInitSucceed;
    }

    /// <summary>
    /// When change is true, page 1 is swapped for a fresh prefab instance. Its background and
    /// reserve_background children are first lifted to the parent and then moved under the new
    /// page, so they survive the swap. The old page's active state is copied. On load failure the
    /// lifted backgrounds are destroyed and false is returned.
    /// </summary>
    private bool setupPage1(bool change, string prefab_file)
    {
        if (change == false)
        {
            return true;
        }

        Transform old_trans = this._content_panel.transform.Find("page_1");
        GameObject old_page1 = null;
        GameObject old_background = null;
        GameObject old_reserve_background = null;

        bool old_activeSet = true;

        if (old_trans != null)
        {
            old_page1 = old_trans.gameObject;
            old_activeSet = old_page1.activeSelf;
            old_background = old_page1.transform.Find("background").gameObject;
            if (old_background != null)
            {
                old_background.transform.parent = old_background.transform.parent.parent;
            }

            old_reserve_background = old_page1.transform.Find("reserve_background").gameObject;
            if (old_reserve_background != null)
            {
                old_reserve_background.transform.parent = old_reserve_background.transform.parent.parent;
            }

            // Detached before Destroy because Unity destroys objects at the end of the frame, and
            // the old page must not be found by the name reused below.
            old_page1.transform.parent = null;
            UnityEngine.Object.Destroy(old_page1);
        }

        GameObject page1_prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_1");

        if (null != page1_prefab)
        {
            GameObject page_1 = (GameObject)UnityEngine.Object.Instantiate(page1_prefab);

            page_1.transform.parent = _content_panel.transform;
            page_1.transform.localScale = Vector3.one;
            page_1.transform.localPosition = new Vector3(0, 0, -55f);

            page_1.transform.name = "page_1";
            page_1.SetActive(old_activeSet);

            if (old_background != null)
            {
                old_background.transform.parent = page_1.transform;
            }

            if (old_reserve_background != null)
            {
                old_reserve_background.transform.parent = page_1.transform;
            }

            // Rebound because the button bound in V_Create belonged to the page just destroyed.
            _btn_go = page_1.transform.Find("button_go").gameObject;
            _btn_go.SetActive(_showGoBtn);

            return true;
        }
        else
        {
            if (old_background != null)
            {
                UnityEngine.Object.Destroy(old_background);
            }

            if (old_reserve_background != null)
            {
                UnityEngine.Object.Destroy(old_reserve_background);
            }

            Debug.LogWarning("loadPrefab page1 Error");
        }

        return false;
    }

    /// <summary>
    /// Builds page_2 under the content panel at its origin; returns true without doing anything
    /// when use is false.
    /// </summary>
    private bool setupPage2(bool use, string prefab_file)
    {
        if (use == false)
        {
            return true;
        }

        GameObject page2_prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_2");

        if (null != page2_prefab)
        {
            GameObject page_2 = (GameObject)UnityEngine.Object.Instantiate(page2_prefab);
            page_2.transform.parent = _content_panel.transform;
            page_2.transform.localScale = Vector3.one;
            page_2.transform.localPosition = Vector3.zero;

            page_2.transform.name = "page_2";

            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page2 Error");
        }

        return false;
    }

    /// <summary>
    /// Same pattern as setupPage2 for page_3; addActivityPage passes false, so it returns true at
    /// once.
    /// </summary>
    private bool setupPage3(bool download, string prefab_file)
    {
        if (download == false)
        {
            return true;
        }

        GameObject page3_prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_3");

        if (null != page3_prefab)
        {
            GameObject page_3 = (GameObject)UnityEngine.Object.Instantiate(page3_prefab);
            page_3.transform.parent = _content_panel.transform;
            page_3.transform.localScale = Vector3.one;
            page_3.transform.localPosition = Vector3.zero;

            page_3.transform.name = "page_3";

            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page3 Error");
        }

        return false;
    }

    private void openActivity(int kind, string page1_name, string page2_name)
    {
        // Set before building, so the panel stays visible even if addActivityPage fails and
        // returns early.
        visible = true;

        if (_isDowload == true)
        {
            // Later opens only reset to page 1 and play the show animation, since the pages and
            // download already exist.
            if (_page_1 != null && _page_2 != null)
            {
                _page_1.SetActive(true);
                _page_2.SetActive(false);

                GMethod.showMsg(this._panelGameObj, delegate(HOTweenAnimEvent e) { }, null);
            }
        }
        else
        {
            if (addActivityPage(kind) == false)
            {
                return;
            }

            _page_1 = bindGameObject("content_panel/page_1");
            _page_2 = bindGameObject("content_panel/page_2");

            _page_1.SetActive(true);
            _page_2.SetActive(false);

            // Content stays hidden behind the load overlay until the lobby-table progress
            // notifications report completion.
            _content_panel.SetActive(false);

            _object_load_page.SetActive(true);


            cs_main.getInstance.getCsWS.downloadActivityTwoPage(_panelGameObj,
                page1_name,
                page2_name);

            _isDowload = true;
        }

    }

    /// <summary>
    /// Relies on openActivity having bound _page_2; only _page_1 is rebound here if missing.
    /// </summary>
    private void goActivity()
    {
        if (_page_1 == null)
        {
            _page_1 = bindGameObject("content_panel/page_1");
        }


        _page_1.SetActive(false);
        _page_2.SetActive(true);
    }

    private void closeActivity()
    {

        // Restores the go button that notifyEventTimeOut disabled, so the next open starts
        // clickable.
        _btn_go.GetComponent<BoxCollider>().enabled = true;

        if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go2")
        {
            _btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go";
        }

        visible = false;
    }

    /// <summary>
    /// The clicked button's array index is sent; with one button it is always 0. Returns true even
    /// when no button matched.
    /// </summary>
    private bool turntableOnClick(aNguiEvent e)
    {
        if (_btn_collect == null)
        {
            return false;
        }

        for (int i = 0; i < _btn_collect.Length; i++)
        {
            if (e.fromGameObj.Equals(_btn_collect[i]) == true)
            {
                _activity_mag.collectActivityTurntable(new object[] { i });
            }
        }

        return true;
    }

    private void createTurntableGame(int[] award_list, int[] tableturn_list)
    {
        // Writes the wheel amounts first, then binds the single collect button button_collect_0
        // and shows it.
        setTurntableAward(award_list, tableturn_list);

        //----button list
        _btn_collect = new GameObject[1];

        for (int i = 0; i < 1; i++)
        {
            string node_path = string.Format("content_panel/page_2/button_collect_{0}", i);
            _btn_collect[i] = bindGameObject(node_path);
            _btn_collect[i].SetActive(true);
        }

        //----create special effect
        string[] turn_circle_effect_name = new string[2] { "finger_effect", "light_effect" };
        for (int i = 0; i < turn_circle_effect_name.Length; i++)
        {
            GameObject ef_prefab = GMethod.loadPrefab("_prefab/ngui/activity/turntable/" + turn_circle_effect_name[i]);
            if (null != ef_prefab)
            {
                GameObject ef_instant = (GameObject)UnityEngine.Object.Instantiate(ef_prefab);
                ef_instant.transform.parent = bindGameObject("content_panel/page_2/panel_circle").transform;
                ef_instant.transform.localScale = Vector3.one;
                ef_instant.transform.localPosition = Vector3.zero;
                // Each effect instance is named after its prefab so playTurntable, turnFinish and
                // clearTurntable can find it by path.
                ef_instant.transform.name = turn_circle_effect_name[i];
            }
        }
    }

    /// <summary>
    /// Same labels and button binding as createTurntableGame, but the collect button is hidden and
    /// no effects are created.
    /// </summary>
    private void timeoutTurntable(int[] award_list, int[] tableturn_list)
    {
        setTurntableAward(award_list, tableturn_list);

        //----button list
        _btn_collect = new GameObject[1];

        for (int i = 0; i < 1; i++)
        {
            string node_path = string.Format("content_panel/page_2/button_collect_{0}", i);
            _btn_collect[i] = bindGameObject(node_path);
            _btn_collect[i].SetActive(false);
        }
    }

    private void setTurntableAward(int[] award_list, int[] tableturn_list)
    {
        // tableturn_list must hold at least AWARD_NUMBER entries, and there must be a
        // label_score_N node for every N up to that count, or this throws.
        for (int i = 0; i < cs_activity_turntable_event.AWARD_NUMBER; i++)
        {
            string path = string.Format("content_panel/page_2/panel_circle/turn_circle_obj/label_score_{0}", i);
            GameObject panel_score = bindGameObject(path);
            UILabel _label = panel_score.GetComponent<UILabel>();

            _label.text = GMethod.conversionCash(tableturn_list[i], 0);
        }
    }

    private void playTurntable(int win_index)
    {
        // Collect, cancel and the finger hint are hidden so the player cannot spin again or leave
        // while the wheel turns.
        _btn_collect[0].SetActive(false);
        _btn_cancel.SetActive(false);
        bindGameObject("content_panel/page_2/panel_circle/finger_effect").SetActive(false);

        int _max_circle = 7;
        GameObject prize_circle = bindGameObject("content_panel/page_2/panel_circle/turn_circle_obj");
        // About one second per turn: seven full turns plus the slot's bonus angle. For a bonus
        // angle of 90, duration is 7 + 90/360 = 7.25 s and the final z angle is 2520 + 90 = 2610
        // degrees.
        float duringTime = 1f * _max_circle + 1f * ((float)cs_activity_turntable_event.AWARD_BONUS_ANGLE[win_index] / 360f);
        float finalAngle = 360f * _max_circle + cs_activity_turntable_event.AWARD_BONUS_ANGLE[win_index];

        Sequence sequence = new Sequence(new SequenceParms());
        // EaseOutQuad makes the wheel decelerate into the winning slot.
        sequence.Append(HOTween.To(prize_circle.transform,
            duringTime,
            new TweenParms()
                .Prop("eulerAngles",
                    new Vector3(0, 0, finalAngle))
                .Ease(EaseType.EaseOutQuad)));
        // Tweening localPosition to its current value is a one-second pause; its OnStepComplete
        // calls turnFinish only after the wheel has rested.
        sequence.Append(HOTween.To(prize_circle.transform,
            1f,
            new TweenParms()
                .Prop("localPosition",
                    prize_circle.transform.localPosition)
                .OnStepComplete(turnFinish)));
        sequence.Play();

    }

    private void turnFinish()
    {
        // Hides the light effect and reports the finished spin with the ACTION code and values 1
        // and 0.
        bindGameObject("content_panel/page_2/panel_circle/light_effect").SetActive(false);
        cs_net_sender.getInstance.sendClientAction(CS_OPERATION_CODE.ACTION, 1, 0);
    }

    private void clearTurntable()
    {
        Debug.Log("clearTurntable");

        string[] turn_circle_effect_name = new string[2] { "finger_effect", "light_effect" };
        for (int i = 0; i < turn_circle_effect_name.Length; i++)
        {
            // Each effect is looked up by the path createTurntableGame gave it; any that cannot be
            // bound is skipped.
            GameObject ef_instant = bindGameObject("content_panel/page_2/panel_circle/" + turn_circle_effect_name[i]);
            if (ef_instant != null)
            {
                GameObject.Destroy(ef_instant);
            }
        }
    }
}
