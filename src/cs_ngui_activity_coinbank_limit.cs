/*
 * Runs the limited-time coin bank activity panel: it listens to activity and lobby-table
 * notifications, builds its first page from a prefab on first open, and counts down the remaining
 * time. On the first OPEN notification, openActivity builds page_1, starts a page download and
 * binds the coin bank labels through setupCoinbankIconsUI. Later opens reuse the same page.
 * Lobby-table PROGRESS and DOWNLOAD_FAILED notifications are acted on only while isGoActivity is
 * set by a go click. activity_kind is overwritten by every activity notification and picks the
 * branch for clicks, countdown ticks and close handling.
 */
using UnityEngine;
using System.Collections;
using System;

public sealed class cs_ngui_activity_coinbank_limit : cs_ngui_base
{
    /// <summary>
    /// Registers the panel as an observer of both ActivityObs and LobbyTableObs, so V_OnNguiBridge
    /// receives both kinds of notification. showGoBtn is applied only later, when setupPage1
    /// rebinds the go button.
    /// </summary>
    public cs_ngui_activity_coinbank_limit(cs_activity_manager mag, bool showGoBtn = true) : base(false, false)
    {
        this._prefabName = "activity/panel_activity_coinbank_limit";
        this._pixelPerfect = false;

        this._activity_mag = mag;
        this._showGoBtn = showGoBtn;

        this.attachObesrvCb(ActivityObs.Instance);
        this.attachObesrvCb(LobbyTableObs.Instance);
    }

    // variables
    private bool _setup_complete = false;
    /// <summary>
    /// Seconds left in the coin bank period. It is loaded from LimitTime on open, counted down by
    /// DecRemainTime and never goes below 0.
    /// </summary>
    private int _remainSecond = 0;
    /// <summary>
    /// Adds up frame time until a full second has passed.
    /// </summary>
    private float _tempTime = 0.0f;
    private GameObject _activity_date;
    private GameObject _remain_time;
    private cs_activity_manager _activity_mag;
    private GameObject _page_1;
    private GameObject _page_2;
    private GameObject _page_3;

    private GameObject _content_panel;
    private GameObject _btn_cancel;
    private GameObject _btn_go;

    private GameObject _object_load_page;
    private UILabel _progress_label;

    /// <summary>
    /// Set after the first successful openActivity, so later opens reuse the built page instead of
    /// loading prefabs and downloading again.
    /// </summary>
    private bool _isDowload = false;
    /// <summary>
    /// Gates lobby-table notifications. It is set by clickQuickPlay and cleared by cancel, download
    /// failure or a completed progress report.
    /// </summary>
    private bool isGoActivity = false;
    /// <summary>
    /// -1 until the first activity notification or addActivityPage call.
    /// </summary>
    private int activity_kind = -1;

    private bool _showGoBtn = true;

    protected override void V_Create()
    {
        this._content_panel = this.bindGameObject("content_panel");
        this._btn_cancel = this.bindGameObject("content_panel/button_cancal");
        // This binding is replaced in setupPage1, because that method destroys the original page_1
        // and instantiates a new one.
        this._btn_go = this.bindGameObject("content_panel/page_1/button_go");
        //--
        this._object_load_page = this.bindGameObject("load_page");
        this._progress_label = this._object_load_page.transform.Find("Label").GetComponent<UILabel>();
        // Puts a loading animation on the load page, which stays shown while the activity pages
        // download.
        this.createBunnyGirlInCircle(this._object_load_page, 30);

        this.setOrder(DefNguiOrder.ACTIVITY);
        this.visible = false;
    }

    // observe function
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Any click is reported as handled, whichever branch runs. Other event types return false.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(this._btn_cancel))
            {
                this.clickCancel(this.activity_kind);
            }
            else if (e.fromGameObj.Equals(this._btn_go))
            {
                // In the coin bank kind, go is passed on to the manager. In other kinds,
                // clickQuickPlay closes the panel and arms isGoActivity.
                switch (activity_kind)
                {
                    case Def.ACTIVITY_COINBANK:
                        this._activity_mag.goActivity();
                        break;
                    default:
                        this.clickQuickPlay(this.activity_kind);
                        break;
                }
            }
            else
            {
                // Clicks on anything other than cancel and go reach the coin bank handler only in
                // the limited kind. Unmatched clicks are still reported as handled.
                switch (activity_kind)
                {
                    case Def.ACTIVITY_COINBANK_LIMIT:
                        this.coinbankLimitOnClick(e);
                        break;
                }
            }
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.ACTIVITY)
        {
            // args[0] always carries the activity kind, and it replaces activity_kind before
            // dispatch. This means every later click and tick follows the most recent
            // notification.
            this.activity_kind = (int)args[0];

            switch (notify_kind)
            {
                case ActivityObs.notify_kind.OPEN:
                    this.notifyEventOpen(args);
                    break;
                case ActivityObs.notify_kind.COLLECT_COMPLETE:
                    this.notifyEventCollectComplete(args);
                    break;
                case ActivityObs.notify_kind.LEAVE:
                    this.notifyEventLeave(args);
                    break;
            }
        }
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            // Download progress and failure reports are dropped unless the player pressed go.
            if (isGoActivity == false)
            {
                return;
            }
            switch (notify_kind)
            {
                case LobbyTableObs.notify_kind.PROGRESS:
                    this.notifyEventProgress(args);
                    break;
                case LobbyTableObs.notify_kind.DOWNLOAD_FAILED:
                    this.notifyEventDownloadFailed(args);
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        // The panel root's active state follows the visibility flag.
        this._panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    /// <summary>
    /// Each call while visible advances the countdown in the limited kind. DecRemainTime uses
    /// Time.deltaTime, so the countdown tracks real seconds only if this is called once per frame.
    /// </summary>
    public void UpdateTime()
    {
        if (this.visible == false)
        {
            return;
        }

        switch (activity_kind)
        {
            case Def.ACTIVITY_COINBANK_LIMIT:
                this.DecRemainTime();
                break;
        }
    }

    // action function

    private void clickQuickPlay(int kind)
    {
        // In kinds 2, 3, 4 and the coin bank kind, the panel is hidden and the activity closed
        // once the hide finishes. isGoActivity is then set so download progress is shown. Any
        // other kind returns before that flag is touched.
        switch (kind)
        {
            case 2:
            case 3:
                GMethod.hideMsg(this._panelGameObj, (ob) =>
                {
                    this._activity_mag.closeActivity();
                });
                break;
            case Def.ACTIVITY_COINBANK:
                GMethod.hideMsg(this._panelGameObj, (ob) =>
                {
                    this._activity_mag.closeActivity();
                });
                break;
            case 4:
                GMethod.hideMsg(this._panelGameObj, (ob) =>
                {
                    this._activity_mag.closeActivity();
                });
                break;
            default:
                return;
        }

        this.isGoActivity = true;
    }

    private void clickCancel(int kind)
    {
        // Cleared first so that lobby-table progress arriving after the cancel is ignored.
        this.isGoActivity = false;
        GMethod.hideMsg(this._panelGameObj, (ob) =>
        {
            this._activity_mag.closeActivityCoinBankLim();
        });
    }

    // events function
    private void notifyEventOpen(ArrayList args)
    {
        switch (activity_kind)
        {
            case Def.ACTIVITY_COINBANK_LIMIT:
                // Defaults to "0" when the coin bank data has no entry at index 1, so the
                // countdown starts already ended.
                string time = string.Empty + 0;
                if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count>1)
                {
                    time = cs_main.getInstance.getCsCBManager.getCoinBankData[1].LimitTime;
                }
                this._remainSecond = Int32.Parse(time);
                // On reopen the enter button is already bound, so its state is refreshed before
                // showing. On the first open it is not bound yet, and setupCoinbankIconsUI sets
                // the state instead.
                if (this._isDowload == true)
                {
                    this.setBtnState();
                }
                // args[1] is the name of the page to download.
                this.openActivity(activity_kind, (string)args[1]);
                break;
        }
    }

    private void notifyEventGo(ArrayList args)
    {
        this.goActivity();
    }

    private void notifyEventTimeOut(ArrayList args)
    {
        // Disables the go button and swaps its sprite to the alternate one. closeActivity reverses
        // both steps.
        this._btn_go.GetComponent<BoxCollider>().enabled = false;
        if (this._btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go")
        {
            this._btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go2";
        }
    }

    private void notifyEventCollect(ArrayList args)
    {
    }

    private void notifyEventCollectComplete(ArrayList args)
    {
        // Stays 0, so the message queued below always shows an amount of zero.
        int add_money = 0;
        switch (activity_kind)
        {
            case Def.ACTIVITY_COINBANK_LIMIT:
                GMethod.hideMsg(this._panelGameObj, (ob) =>
                {
                    this._activity_mag.closeActivityCoinBankLim();
                });

                // Runs right away, not inside the hide callback, so the enter button reflects the
                // current purchase flag and remaining time.
                this.setBtnState();
                break;
        }

        // Other kinds bring back the cancel button and queue a result message.
        if (activity_kind != Def.ACTIVITY_COINBANK_LIMIT)
        {
            this._btn_cancel.SetActive(true);
            cs_main.getInstance.getCsMM.addMessage(1,
                new ArrayList() { 0, (int)e_message_kind.MSG_2200, true, new object[] { add_money }
                }, MsgUniqueType.NORMAL);
        }
    }

    private void notifyEventCollectFail(ArrayList args)
    {
        // Brings back the cancel button and queues the failure message, with false in place of the
        // success flag used in notifyEventCollectComplete.
        this._btn_cancel.SetActive(true);
        cs_main.getInstance.getCsMM.addMessage(1,
            new ArrayList() { 0, (int)e_message_kind.MSG_2201, false
            }, MsgUniqueType.NORMAL);
    }

    private void notifyEventLeave(ArrayList args)
    {
        switch (this.activity_kind)
        {
            case Def.ACTIVITY_COINBANK_LIMIT:
                // Clears the manager's UI-open flag before the panel is hidden.
                this.clearCoinBankIcons();
                break;
        }
        this.closeActivity();
    }

    private void notifyEventProgress(ArrayList args)
    {
        // Hides the page content and shows the loading page with its percent label while a
        // download runs.
        this._content_panel.SetActive(false);
        this._panelGameObj.SetActive(true);
        this._object_load_page.SetActive(true);

        // The same args are forwarded to the manager. args[1] is read here as a percent and
        // args[2] as the completion flag.
        this._activity_mag.Progress(args);

        int progress = (int)args[1];
        bool isComplete = (bool)args[2];
        this._progress_label.text = string.Format("{0}%", progress);
        // On completion the loading page and the panel are both hidden, and further progress
        // reports are ignored.
        if (isComplete)
        {
            this._object_load_page.SetActive(false);
            this._panelGameObj.SetActive(false);
            this.isGoActivity = false;
        }
    }

    private void notifyEventDownloadFailed(ArrayList args)
    {
        this._activity_mag.DownloadFailed();
        this.isGoActivity = false;
    }
    
    //-----------------------------------------
    private bool addActivityPage(int kind)
    {
        // Sets activity_kind, which is also set by notifications. Only the limited coin bank kind
        // has prefab pages. Any other kind returns false, and openActivity then stops without
        // showing anything.
        this.activity_kind = kind;
        string pre_file = string.Empty;
        bool setup_page_1 = false;
        bool page_2        = true;
        bool page_3 = false;
        switch (kind)
        {
            case Def.ACTIVITY_COINBANK_LIMIT:
                pre_file = "coinbank_limit";
                page_2 = false;
                setup_page_1 = true;
                break;
            default:
                return false;
        }

        bool isPrefabSetupSuccess = true;

        // The &= operator evaluates every setup call, so one page failing does not skip the
        // others. The result is true only if all the used pages were set up. In the limited kind
        // only page_1 is rebuilt.
        isPrefabSetupSuccess &= this.setupPage2(page_2, pre_file);

        isPrefabSetupSuccess &= this.setupPage1(setup_page_1, pre_file);

        isPrefabSetupSuccess &= this.setupPage3(page_3, pre_file);

        return isPrefabSetupSuccess;
    }

    private bool setupPage1(bool change, string prefab_file)
    {
        // Returns true when nothing is requested, so an unused page never counts as a failure.
        if (!change) return true;

        GameObject origin_page_go = this._content_panel.transform.Find("page_1").gameObject;
        GameObject save_background = null;
        GameObject save_reserve_background = null;
        bool origin_active = true;

        // The background and reserve_background children are moved up to content_panel before the
        // old page is destroyed, so they survive and can be moved onto the new page.
        if (origin_page_go != null)
        {
            origin_active = origin_page_go.activeSelf;

            save_background = origin_page_go.transform.Find("background").gameObject;
            if (save_background != null)
            { // 배경 Panel 저장
                save_background.transform.parent = save_background.transform.parent.parent;
            }
            save_reserve_background = origin_page_go.transform.Find("reserve_background").gameObject;
            if (save_reserve_background != null)
            { // fadeout때 흰줄 방지를 위한 배경 Panel 저장
                save_reserve_background.transform.parent = save_reserve_background.transform.parent.parent;
            }
            // Unity's Destroy takes effect at the end of the frame. Renaming first keeps later
            // "content_panel/page_1" lookups from finding the old page, which still exists until
            // then.
            origin_page_go.name = "page_1_old";
            MonoBehaviour.Destroy(origin_page_go);
        }
        
        GameObject prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_1");
        if (prefab != null)
        {
            origin_page_go = MonoBehaviour.Instantiate(prefab) as GameObject;
            origin_page_go.transform.parent = this._content_panel.transform;
            origin_page_go.transform.localScale = Vector3.one;
            // The z offset of -55 places the page in front of siblings at z 0, such as page_2 and
            // page_3.
            origin_page_go.transform.localPosition = new Vector3(0, 0, -55);
            origin_page_go.transform.name = "page_1";
            // The new page keeps the active state the old page had.
            origin_page_go.SetActive(origin_active);
            if (save_background != null)
            {
                save_background.transform.parent = origin_page_go.transform;
            }
            if (save_reserve_background != null)
            {
                save_reserve_background.transform.parent = origin_page_go.transform;
            }

            // The go button on the destroyed page is gone, so it is bound again from the new page.
            // Its visibility comes from the constructor argument.
            this._btn_go = origin_page_go.transform.Find("button_go").gameObject;
            this._btn_go.SetActive(_showGoBtn);
            return true;
        }
        else
        {
            if (save_background != null)
            {
                // If the prefab fails to load, the saved backgrounds are destroyed rather than
                // left orphaned under content_panel.
                MonoBehaviour.Destroy(save_background);
            }
            if (save_reserve_background != null)
            {
                MonoBehaviour.Destroy(save_reserve_background);
            }

            Debug.LogWarning("loadPrefab page1 Error");
        }
        return false;
    }

    private bool setupPage2(bool use, string prefab_file)
    {
        if (!use) return true;

        // Loads the page_2 prefab from the same activity folder and adds it under content_panel at
        // the origin.
        GameObject prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_2");
        if (prefab != null)
        {
            GameObject create_page_go = MonoBehaviour.Instantiate(prefab) as GameObject;
            create_page_go.transform.parent = this._content_panel.transform;
            create_page_go.transform.localScale = Vector3.one;
            create_page_go.transform.localPosition = Vector3.zero;
            create_page_go.transform.name = "page_2";

            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page2 Error");
        }
        return false;
    }

    private bool setupPage3(bool download, string prefab_file)
    {
        if (!download) return true;

        // Loads the page_3 prefab from the same activity folder and adds it under content_panel at
        // the origin.
        GameObject prefab = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_3");
        if (prefab != null)
        {
            GameObject create_page_go = MonoBehaviour.Instantiate(prefab) as GameObject;
            create_page_go.transform.parent = this._content_panel.transform;
            create_page_go.transform.localScale = Vector3.one;
            create_page_go.transform.localPosition = Vector3.zero;
            create_page_go.transform.name = "page_3";

            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page3 Error");
        }
        return false;
    }

    private void openActivity(int kind, string page1_name)
    {
        this.visible = true;

        // On a repeat open, page_1 is reused and shown with the panel's show transition. Nothing
        // is rebuilt or downloaded.
        if (this._isDowload == true)
        {
            if (this._page_1 == null)
            {
                this._page_1 = this.bindGameObject("content_panel/page_1");
            }
            if (this._page_1!=null)
            {
                this._page_1.SetActive(true);
                GMethod.showMsg(this._panelGameObj, (ob) =>
                {
                });
            }
        }
        else
        {
            // On the first open, a failed page build leaves visible true but returns before any
            // content, download or setup.
            if (this.addActivityPage(kind) == false)
            {
                return;
            }
            this._page_1 = this.bindGameObject("content_panel/page_1");
            this._page_1.SetActive(true);
            // Content stays hidden behind the loading page while downloadActivityOnePage fetches
            // page1_name for the panel. Progress comes back through LobbyTableObs.
            this._content_panel.SetActive(false);
            this._object_load_page.SetActive(true);
            cs_main.getInstance.getCsWS.downloadActivityOnePage(this._panelGameObj, page1_name);
            this._isDowload = true;

            // Binds and fills the coin bank labels right after the download starts. It runs only
            // on the first open.
            this.SetupActivity(kind);
        }
    }

    private void openActivity(int kind, string page1_name, string page2_name)
    {
        this.visible = true;

        if (this._isDowload == true)
        {
            // In the two-page variant, the cached pages are shown only if both are already bound.
            // The first page is shown and the second hidden.
            if (this._page_1 != null && this._page_2 != null)
            {
                this._page_1.SetActive(true);
                this._page_2.SetActive(false);
                GMethod.showMsg(this._panelGameObj, (ob) =>
                {
                });
            }
        }
        else
        {
            if (addActivityPage(kind) == false)
            {
                return;
            }
            this._page_1 = this.bindGameObject("content_panel/page_1");
            this._page_2 = this.bindGameObject("content_panel/page_2");
            this._page_1.SetActive(true);
            this._page_2.SetActive(false);
            this._content_panel.SetActive(false);
            this._object_load_page.SetActive(true);
            // Starts a download of both named pages. Page 1 starts visible and page 2 hidden.
            cs_main.getInstance.getCsWS.downloadActivityTwoPage(this._panelGameObj, page1_name, page2_name);
            this._isDowload = true;

            this.SetupActivity(kind);
        }
    }

    private void openActivity(int kind, string page1_name, string page2_name, string page3_name)
    {
        this.visible = true;

        if (this._isDowload == true)
        {
            if (this._page_1 == null)
            {   
                this._page_1 = this.bindGameObject("content_panel/page_1");
            }
            // The pages are shown only when all three are bound. Only page_1 is rebound here if it
            // is missing.
            if (this._page_1 != null && this._page_2 != null && this._page_3 != null)
            {
                this._page_1.SetActive(true);
                this._page_2.SetActive(false);
                this._page_3.SetActive(false);
                GMethod.showMsg(this._panelGameObj, (ob) =>
                {
                });
            }
        }
        else
        {
            if (this.addActivityPage(kind) == false)
            {
                return;
            }
            // Pages that are already bound are kept. Only missing ones are looked up and given
            // their starting visibility.
            if (this._page_1 == null)
            {
                this._page_1 = this.bindGameObject("content_panel/page_1");
                this._page_1.SetActive(true);
            }
            if (this._page_2 == null)
            {
                this._page_2 = this.bindGameObject("content_panel/page_2");
                this._page_2.SetActive(false);
            }
            if (this._page_3 == null)
            {
                this._page_3 = this.bindGameObject("content_panel/page_3");
                this._page_3.SetActive(false);
            }
            this._content_panel.SetActive(false);
            this._object_load_page.SetActive(true);
            // Starts a download of all three named pages.
            cs_main.getInstance.getCsWS.downloadActivityThreePage(this._panelGameObj, page1_name, page2_name, page3_name);
            this._isDowload = true;

            this.SetupActivity(kind);
        }
    }

    private void SetupActivity(int kind)
    {
        // Only the limited coin bank kind has setup work.
        switch (kind)
        {
            case Def.ACTIVITY_COINBANK_LIMIT:
                this.setupCoinbankIconsUI();
                break;
        }
    }

    private void goActivity()
    {
        if (this._page_1 == null)
        {
            this._page_1 = this.bindGameObject("content_panel/page_1");
        }
        // Switches from the first page to the second.
        this._page_1.SetActive(false);
        this._page_2.SetActive(true);
    }

    private void closeActivity()
    {
        // Restores the go button's collider and sprite changed by notifyEventTimeOut, so the next
        // open starts with an active button.
        this._btn_go.GetComponent<BoxCollider>().enabled = true;
        if (this._btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go2")
        {
            this._btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go";
        }
        visible = false;
    }
    
    /// <summary>
    /// 코인뱅크 이벤트 시작일과 끝나는일을 machine에 널어달라
    /// </summary>
    private void calculateDate()
    {
        // The end date is now plus the remaining seconds. The start date is placed so the whole
        // period spans 604800 seconds (seven days). For example, with 86400 seconds left, start is
        // now minus 518400 and end is now plus 86400.
        uint now = cs_main.getInstance.ServerTime;
        uint start = (now - (uint)(604800 - this._remainSecond));
        uint end   = (now + (uint)this._remainSecond);
        // Ticks at the Unix epoch. Adding whole seconds converted to ticks turns the server's
        // second count into a DateTime.
        long TELEGRAM_Z = new DateTime(1970, 1, 1, 0, 0, 0).Ticks;

        DateTime StartTime = new DateTime((start * TimeSpan.TicksPerSecond) + TELEGRAM_Z);
        DateTime EndTime   = new DateTime((end * TimeSpan.TicksPerSecond) + TELEGRAM_Z);
        // Shows the start and end dates as year/month/day joined by "~". The time of day is left
        // out.
        string date = string.Format("{0}/{1}/{2}~{3}/{4}/{5}"
            , StartTime.Year
            , StartTime.Month
            , StartTime.Day
            , EndTime.Year
            , EndTime.Month
            , EndTime.Day);

        this._activity_date.GetComponent<UILabel>().text = date;
    }

    private void DecRemainTime()
    {
        if (this._remainSecond <= 0)
        {
            return;
        }

        // Builds up frame time and removes one second once a full second has passed. Any fraction
        // above 1.0 is dropped, so with a frame time of 0.6, the ticks fall on the second and
        // fourth frames.
        this._tempTime = this._tempTime + Time.deltaTime;

        if (this._tempTime >= 1.0f)
        {
            this._tempTime = 0.0f;

            this.SetRemainTime(this._remainSecond - 1);
        }
    }

    void SetRemainTime(int newRemainTime)
    {
        // Negative or zero values are clamped to 0, so the countdown stops there and DecRemainTime
        // returns early from then on.
        if (newRemainTime > 0)
        {
            this._remainSecond = newRemainTime;
        }
        else
        {
            this._remainSecond = 0;
        }

        this.UpdateRemainTime();

    }

    void UpdateRemainTime()
    {

        if (this._remainSecond > 0)
        {
            // Shows the remaining time as formatted by GMethod.getTimeFromSec, or the ended text
            // once it reaches 0.
            this._remain_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(this._remainSecond);
        }
        else
        {
            this._remain_time.GetComponent<UILabel>().text = "QUEST ENDED";
        }

        // Refreshes the enter button when the countdown reaches 0 and the manager's current
        // activity is the limited coin bank. setBtnState then disables and greys it.
        if (cs_main.getInstance.getCsActivityManager.GetActiviteID == Def.ACTIVITY_COINBANK_LIMIT && _remainSecond == 0)
        {
            setBtnState();
        }
    }

    //coinbank
    GameObject _button_enter;
    UILabel _lbl_name;
    UILabel _lbl_max;
    UILabel _lbl_youhave;
    UILabel _lbl_coin;
    UILabel _lbl_coinText;
    UILabel _lbl_info;
    UILabel _lbl_slot;
    UILabel _lbl_remainText;

    private void setupCoinbankIconsUI()
    {
        // The coin amount, like the limit time, comes only from the entry at index 1. It stays 0
        // when there is none.
        double _payMoney = 0;
        if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count>1)
        {
            _payMoney = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
        }

		this._button_enter = this.bindGameObject(string.Format("content_panel/page_1/button_enter"));
        this._remain_time = this.bindGameObject(string.Format("content_panel/page_1/SpriteInfoBg/remain_time"));
        this._activity_date = this.bindGameObject(string.Format("content_panel/page_1/SpriteInfoBg/date_text"));

        this._lbl_name = this.bindLabel("content_panel/page_1/SpriteInfoBg/name_text");
        this._lbl_max = this.bindLabel("content_panel/page_1/SpriteInfoBg/max_text");
        this._lbl_youhave = this.bindLabel("content_panel/page_1/SpriteInfoBg/youhave");
        this._lbl_coin = this.bindLabel("content_panel/page_1/SpriteInfoBg/coin");
        this._lbl_coinText = this.bindLabel("content_panel/page_1/SpriteInfoBg/coin_text");
        this._lbl_info = this.bindLabel("content_panel/page_1/SpriteInfoBg/info_text");
        this._lbl_remainText = this.bindLabel("content_panel/page_1/SpriteInfoBg/remain_text");
        this._lbl_slot = this.bindLabel("content_panel/page_1/SpriteInfoBg/slot_text");

        // Set before the calls below, because showCoinbankIconsUI does nothing until setup is
        // complete.
        this._setup_complete = true;

        this.setLanguage();
        this.setBtnState();
        this.setCoin(_payMoney);
        // Both calculateDate and UpdateRemainTime use _remainSecond, which notifyEventOpen sets
        // before openActivity runs.
        this.calculateDate();
        this.showCoinbankIconsUI();
    }

    private void setLanguage()
    {
        // Each label gets its text from the localized string table by numeric id.
        string word = cs_xml_data.getInstance.getStr(7257);
        this._lbl_name.text = word;
        word = cs_xml_data.getInstance.getStr(7258);
        this._lbl_max.text = word;
        word = cs_xml_data.getInstance.getStr(7259);
        this._lbl_youhave.text = word;
        word = cs_xml_data.getInstance.getStr(7260);
        this._lbl_coinText.text = word;
        word = cs_xml_data.getInstance.getStr(7261);
        this._lbl_info.text = word;
        word = cs_xml_data.getInstance.getStr(7262);
        this._lbl_slot.text = word;
        word = cs_xml_data.getInstance.getStr(7263);
        this._lbl_remainText.text = word;
    }

    private void setBtnState()
    {
        // The purchase is treated as open only when IsEnable is exactly 1.
        bool isPurchaseOpen = (cs_main.getInstance.getCsCBManager.IsEnable == 1) ? true : false;
        // A closed purchase or an ended countdown disables the enter button's collider and tints
        // its background and label to half grey. This method never restores the collider or the
        // colour.
        if (isPurchaseOpen == false || this._remainSecond <= 0)
        {
            this._button_enter.GetComponent<BoxCollider>().enabled = false;
            this._button_enter.transform.Find("Background").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            this._button_enter.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }

        // The button text depends only on the purchase flag, not on the remaining time.
        if (isPurchaseOpen == false)
        {
            string word = cs_xml_data.getInstance.getStr(142);
            this._button_enter.transform.Find("Label").GetComponent<UILabel>().text = word;
        }
        else
        {
            string word = cs_xml_data.getInstance.getStr(7252);
            this._button_enter.transform.Find("Label").GetComponent<UILabel>().text = word;
        }
    }

    private void showCoinbankIconsUI()
    {
        if (this._setup_complete == false)
        {
            return;
        }
        
        this.UpdateRemainTime();
    }

    private void setCoin(double _payMoney)
    {
        if (this._lbl_coin == null)
        {
            return;
        }
        string prefix = string.Empty + _payMoney;
        int len = prefix.Length;
        int idx = 0;
        // Walks the digits from right to left and inserts a comma after every third one. It stops
        // before the first character, so no leading comma is added. For 1234567: a comma goes in
        // at index 4 to give "1234,567", then at index 1 to give "1,234,567".
        for (int i = len - 1; i > 0; --i)
        {
            ++idx;
            if (idx == 3)
            {
                prefix = prefix.Insert(i, ",");
                idx = 0;
            }
        }
        this._lbl_coin.text = prefix;
    }

    private void clearCoinBankIcons()
    {
        // Only the manager's flag is cleared here. Labels and bindings are kept for the next open.
        cs_main.getInstance.getCsCBManager.IsOpenActivityUI = false;
    }

    private bool coinbankLimitOnClick(aNguiEvent e)
    {
        // A click on the enter button queues a message carrying the current coin amount, read from
        // the entry at index 1 or 0 when it is missing. Other clicks return false.
        if (e.fromGameObj.Equals(this._button_enter))
        {
            double _payMoney = 0;
            if (cs_main.getInstance.getCsCBManager.getCoinBankData.Count>1)
            {
                _payMoney = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
            }
            cs_main.getInstance.getCsMM.addMessage(0,
                new ArrayList() { 1, (int)e_message_kind.MSG_7265, true, new object[] { _payMoney }, 1 }, MsgUniqueType.NORMAL);
            return true;
        }
        return false;
    }
}
