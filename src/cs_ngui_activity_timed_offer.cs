/*
 * Drives a timed VIP-offer panel built from three page prefabs. Activity notifications 1015 and
 * 1016 open and close it. The first open instantiates the pages and asks for three named page
 * assets to be downloaded; later opens reuse the cached pages. initTimedOfferPage picks one page
 * from the player's VIP level and vipRank, then fills its icons, label, reward sprite and fill bar
 * from VIP threshold data and total_pay. initOfferSec works out the seconds left and starts a
 * chain of one-second HOTween delays that counts down and hides the panel at zero. Lobby-table
 * progress and failure events only matter after the go button sets isGoActivity.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public sealed class cs_ngui_activity_timed_offer : cs_ngui_base
{
    /// <summary>
    /// Index of the page initTimedOfferPage shows: 1 below maxVip, 2 at maxVip with vipRank
    /// strictly between 0 and maxVip, and 3 otherwise.
    /// </summary>
    int nowPage = 1;
    /// <summary>
    /// Applied to button_go each time setupPage1 builds a new page_1.
    /// </summary>
    bool _showGoBtn = true;
    
    GameObject _offer_text;
    GameObject _vip_info;
    GameObject _left_vip;
    GameObject _left_vip_text;
    GameObject _right_vip;
    GameObject _right_vip_text;
    GameObject _vip_bar;
    GameObject _vip_time;
    /// <summary>
    /// Seconds left on the offer; set by initOfferSec and lowered by one on each setOfferSec tick.
    /// </summary>
    int dwOfferSecn;
    /// <summary>
    /// The pending one-second delay tween; each tick replaces it with a new one, and
    /// clearTimedOffer kills whichever is pending.
    /// </summary>
    Tweener offerSecTween;
    
    /// <summary>
    /// Overwritten from args[0] of every activity notification, then passed to the click handlers.
    /// </summary>
    int activity_kind = -1;

    cs_activity_manager _activity_mag;
    GameObject _page_1;
    GameObject _page_2;
    GameObject _page_3;

    GameObject _content_panel;
    GameObject _btn_cancel;
    GameObject _btn_go;

    GameObject _object_load_page;
    UILabel _progress_label;
	/// <summary>
	/// Set once the first download request is made, so later opens skip page building and
	/// downloading.
	/// </summary>
	bool _isDowload = false;
	/// <summary>
	/// Set by the go click and cleared by cancel, finish, failure or countdown expiry. It gates
	/// lobby-table events and decides whether clearTimedOffer requests payment.
	/// </summary>
	bool isGoActivity = false;
    /// <summary>
    /// Public so HOTween can address it by the name "tweenTime"; the tweens move it to 0 over zero
    /// seconds, so only their delay and OnComplete have any effect.
    /// </summary>
    public int tweenTime;

    public cs_ngui_activity_timed_offer(cs_activity_manager mag, bool showGoBtn = true):
        base(false, false, null)
    {
        _prefabName = "activity/panel_activity_timed_offer";
        _pixelPerfect = false;
        _activity_mag = mag;
        _showGoBtn = showGoBtn;
        
        // Registers for both subjects so that V_OnNguiBridge receives activity and lobby-table
        // notifications.
        attachObesrvCb(ActivityObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
    }

    protected override void V_Create()
    {
        _content_panel = bindGameObject("content_panel");
        _btn_cancel = bindGameObject("content_panel/button_cancal");
        _btn_go = bindGameObject("content_panel/page_1/button_go");

        _object_load_page = bindGameObject("load_page");
        // The "Label" child of load_page shows the download percentage written by
        // notifyEventProgress.
        _progress_label = _object_load_page.transform.Find("Label").GetComponent<UILabel>();
		createBunnyGirlInCircle(_object_load_page, 30);

        setOrder(DefNguiOrder.ACTIVITY);
        // Kept hidden until an activity open notification arrives.
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick) {
            if (e.fromGameObj.Equals(_btn_cancel)) {
                clickCancel(activity_kind);
            }
            else if (e.fromGameObj.Equals(_btn_go)) {
                clickQuickPlay(activity_kind);
            }
            // Any click reaches this line and is reported as handled, even when it came from
            // neither button.
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.ACTIVITY) {
            // Cast before the switch, so every activity notification must carry an int at index 0,
            // whatever its kind.
            activity_kind = (int)args[0];
            switch(notify_kind) {
            case 1015:
                notifyEventOpen(args);
                break;
            case 1016:
                notifyEventLeave(args);
                break;
            }
        }

        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
			// While isGoActivity is false, progress and failure events are dropped. That includes
			// events from the download openActivity starts before any go click.
			if( !isGoActivity) return;
			switch (notify_kind)
            {
                case 1000:
                    notifyEventProgress(args);
                    break;

                case 1001:
                    notifyEventDownloadFailed(args);
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Panel visibility is mirrored straight onto the panel GameObject's active state.
        _panelGameObj.SetActive (isVisible);
    }

    protected override void V_Destroy()
    {

    }

    public void UpdateTime()
    {
        if (visible == false) return;
    }

    private void clickQuickPlay(int kind)
    {
		// The manager closes the offer only after the hide animation completes, inside this
		// callback.
		HOTweenCallbackFun cb = (HOTweenAnimEvent e2)=>{
			_activity_mag.closeActivityTimedOffer(null);
		};

		GMethod.hideMsg(_panelGameObj, cb);
		// Once set, later lobby-table progress events are handled, and a leave notification goes
		// on to request payment in clearTimedOffer.
		isGoActivity=true;
    }

    private void clickCancel(int kind)
    {
		// Cleared first, so a following leave notification does not request payment.
		isGoActivity = false;

		HOTweenCallbackFun cb = (HOTweenAnimEvent e2)=>{
			_activity_mag.closeActivityTimedOffer(null);
		};

		GMethod.hideMsg(_panelGameObj, cb);
    }

    private void notifyEventOpen(ArrayList args)
    {
        // args[1..3] are the asset names of the three pages; openActivity hands them to the
        // download only on the first open.
        openActivity(activity_kind, (string)args[1], (string)args[2], (string)args[3]);
        // Runs again here after openActivity. On a first open addActivityPage has already run it
        // once, and here it refreshes the page choice before the countdown reads _vip_time.
        initTimedOfferPage();
        initOfferSec();
    }

    private void notifyEventLeave(ArrayList args)
    {
        // The countdown is stopped, and a payment request made if needed, before the panel is
        // hidden.
        clearTimedOffer();
        closeActivity();
    }

    private void notifyEventProgress(ArrayList args)
    {
        // Swaps the content panel for the loading page and forces the panel on, even if it was
        // hidden by the go click.
        _content_panel.SetActive(false);
		_panelGameObj.SetActive(true);
        _object_load_page.SetActive(true);

        // The full args go to the manager before args[1] (an int percentage) and args[2] (a
        // finished flag) are read here; for example {kind, 40, false} shows "40%".
        _activity_mag.Progress(args);
        int size = (int)args[1];
        bool finish = (bool)args[2];

        _progress_label.text = string.Format("{0}%", size);

        // On finish the whole panel is hidden and isGoActivity cleared, so later lobby-table
        // events are ignored.
        if (finish)
        {
            _object_load_page.SetActive(false);
			_panelGameObj.SetActive(false);
			isGoActivity = false;
        }
    }

    private void notifyEventDownloadFailed(ArrayList args)
    {
        _activity_mag.DownloadFailed();
		isGoActivity=false;
    }

    /// <summary>
    /// Builds page_2, then page_1, then page_3 from the "timedOffer" prefab folder. All three are
    /// tried even if one fails; the result is true only if every load succeeded.
    /// </summary>
    bool addActivityPage(int kind)
    {
        activity_kind = kind;
        string prefab_file = string.Empty;
        bool change_p1 = false;
        bool down_p2 = true;
        bool change_p3 = false;

        prefab_file = "timedOffer";
        change_p1 = true;
        change_p3 = true;

        bool finially_success = true;
        // &= keeps a single failure in the combined result without skipping the later setup calls.
        bool isTrue = setupPage2(down_p2, prefab_file); finially_success &= isTrue;
        
        bool isTrue1 = setupPage1(change_p1, prefab_file); finially_success &= isTrue1;
        
        bool isTrue3 = setupPage3(change_p3, prefab_file); finially_success &= isTrue3;

        initTimedOfferPage();
        return finially_success;
    }

    /// <summary>
    /// Replaces page_1 with the prefab's version while keeping its background and
    /// reserve_background children. It returns false, and destroys the kept backgrounds, when the
    /// prefab does not load.
    /// </summary>
    bool setupPage1(bool change, string prefab_file)
    {
        if (change == false)return true;

        GameObject content_page1 = _content_panel.transform.Find("page_1").gameObject;
        GameObject background = null;
        GameObject reserve_background = null;
        bool isActive = true;
        if (content_page1 != null)
        {
            isActive = content_page1.activeSelf;
            background = content_page1.transform.Find("background").gameObject;
            if (background != null)
            {
                // Moving the backgrounds up to the content panel keeps them out of the Destroy of
                // the old page below.
                background.transform.parent = background.transform.parent.parent;
            }
            reserve_background = content_page1.transform.Find("reserve_background").gameObject;
            if (reserve_background != null)
            {
                reserve_background.transform.parent = reserve_background.transform.parent.parent;
            }
            // Object.Destroy is deferred to the end of the frame, so detaching first stops later
            // lookups of "content_panel/page_1" from finding the old page.
            content_page1.transform.parent = null;
            Object.Destroy(content_page1);
        }

        GameObject prefab_page1 = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_1");
        if (prefab_page1 != null)
        {
            content_page1 = (GameObject)Object.Instantiate(prefab_page1);
            content_page1.transform.parent = _content_panel.transform;
            content_page1.transform.localScale = Vector3.one;
            // Placed at z -55, while page_2 and page_3 sit at z 0.
            content_page1.transform.localPosition = new Vector3(0, 0, -55);
            content_page1.name = "page_1";
            // The new page keeps the active state the old one had, defaulting to active if none
            // existed.
            content_page1.SetActive(isActive);

            if (background != null)
                background.transform.parent = content_page1.transform;
            if (reserve_background != null)
                reserve_background.transform.parent = content_page1.transform;
            // _btn_go is rebound because the old button was destroyed along with the old page_1.
            _btn_go = content_page1.transform.Find("button_go").gameObject;
            _btn_go.SetActive(_showGoBtn);
            return true;
        }
        else
        {
            if (background != null)
                Object.Destroy(background);
            if (reserve_background != null)
                Object.Destroy(reserve_background);
            Debug.LogWarning("loadPrefab page1 Error");
            return false;
        }
    }
    
    /// <summary>
    /// Adds page_2 as a new child of the content panel, named so that the "content_panel/page_2"
    /// path finds it. No existing page_2 is removed first.
    /// </summary>
    bool setupPage2(bool use, string prefab_file)
    {
        if (use == false) return true;

        GameObject prefab_page2 = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_2");
        if (prefab_page2 != null)
        {
            GameObject iap = (GameObject)Object.Instantiate(prefab_page2);
            iap.transform.parent = _content_panel.transform;
            iap.transform.localScale = Vector3.one;
            iap.transform.localPosition = new Vector3(0, 0, 0);
            iap.name = "page_2";
            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page2 Error");
            return false;
        }
    }
    
    /// <summary>
    /// Same as setupPage2, but for page_3.
    /// </summary>
    bool setupPage3(bool download, string prefab_file)
    {
        if (download == false) return true;
        GameObject prefab_page3 = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_3");
        if (prefab_page3 != null)
        {
            GameObject iap = (GameObject)Object.Instantiate(prefab_page3);
            iap.transform.parent = _content_panel.transform;
            iap.transform.localScale = Vector3.one;
            iap.transform.localPosition = new Vector3(0, 0, 0);
            iap.name = "page_3";
            return true;
        }
        else
        {
            Debug.LogWarning("loadPrefab page3 Error");
            return false;
        }
    }

    void openActivity(int kind, string page1_name, string page2_name, string page3_name)
    {
        visible = true;
        
        // Later opens only reset to page_1 and play the show animation. Even that is skipped
        // unless all three pages are already cached.
        if (_isDowload)
        {
            if (_page_1 == null) _page_1 = bindGameObject("content_panel/page_1");

            if (_page_1 != null && _page_2 != null && _page_3 != null)
            {
                _page_1.SetActive(true);
                _page_2.SetActive(false);
                _page_3.SetActive(false);

                GMethod.showMsg(_panelGameObj, (HOTweenAnimEvent e)=>
                                {
                                });

            }
        }
        else
        {
            // If any page failed to load, the panel stays visible with no download started.
            if (!addActivityPage(kind)) return;

           
            // Each page's active state is set only when it is first bound and cached.
            if (_page_1 == null)
            {
                _page_1 = bindGameObject("content_panel/page_1");
                _page_1.SetActive(true);
            }

            if (_page_2 == null) 
            { 
                _page_2 = bindGameObject("content_panel/page_2");
                _page_2.SetActive(false);
            }

            if (_page_3 == null)
            { 
                _page_3 = bindGameObject("content_panel/page_3");
                _page_3.SetActive(false);
            }
            
		    // The content is hidden behind the loading page while the three page assets download.
		    _content_panel.SetActive(false);

            _object_load_page.SetActive(true);

            cs_main.getInstance.getCsWS.downloadActivityThreePage(_panelGameObj, page1_name, page2_name, page3_name);
            _isDowload = true;
        }
    }

    void goActivity()
    {   
        if (_page_1 == null) _page_1 = bindGameObject("content_panel/page_1");
        _page_1.SetActive(false);
        _page_2.SetActive(true);
    }

    void closeActivity()
    {
        // Re-enables the go button's collider and swaps the "ad_btn_go2" sprite back to
        // "ad_btn_go". _btn_go may be page_2's button if initTimedOfferPage last chose page 2.
        _btn_go.GetComponent<BoxCollider>().enabled = true;
        if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go2")
        {
            _btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go";
        }
        visible = false;
    }


    public void initTimedOfferPage()
    {
        int basicNum = 15; //vip 15 vip order start.
        int upNum = 5;
        int nowVip = cs_player_self_data.getInstance.vip_level;
        int maxVip = cs_main.getInstance.getVipMaxLv; //欲顯示之最高VIP等級
        // maxVip is never below 10.
        if (maxVip <= 10) maxVip = 10;
        
        if(_page_1 == null) _page_1 = bindGameObject("content_panel/page_1");
        if(_page_2 == null) _page_2 = bindGameObject("content_panel/page_2");
        if(_page_3 == null) _page_3 = bindGameObject("content_panel/page_3");

        if (nowVip < maxVip)
        {
            nowPage = 1;
            _page_1.SetActive(true);
            _page_2.SetActive(false);
            _page_3.SetActive(false);

            _offer_text = bindGameObject("content_panel/page_1/reward");
            _vip_info = bindGameObject("content_panel/page_1/top_bar_not_to_max/label_up_lv_info");
            _left_vip = bindGameObject("content_panel/page_1/top_bar_not_to_max/now_lv");
            _left_vip_text = bindGameObject("content_panel/page_1/top_bar_not_to_max/now_lv_lable");
            _right_vip = bindGameObject("content_panel/page_1/top_bar_not_to_max/next_lv");
            _right_vip_text = bindGameObject("content_panel/page_1/top_bar_not_to_max/next_lv_lable");
            _vip_bar = bindGameObject("content_panel/page_1/top_bar_not_to_max/top_arrow");
            _vip_time = bindGameObject("content_panel/page_1/left_time");
        }
        else
        {
            // At or above maxVip, the left icon and text show maxVip itself.
            nowVip = maxVip;
            if (cs_player_self_data.getInstance.vipRank < maxVip && cs_player_self_data.getInstance.vipRank > 0)
            {
                nowPage = 2;
                _page_2.SetActive(true);
                _page_1.SetActive(false);
                _page_3.SetActive(false);

                _offer_text = bindGameObject("content_panel/page_2/reward");
                _vip_info = bindGameObject("content_panel/page_2/top_bar_not_to_max/label_up_lv_info");
                _left_vip = bindGameObject("content_panel/page_2/top_bar_not_to_max/now_lv");
                _left_vip_text = bindGameObject("content_panel/page_2/top_bar_not_to_max/now_lv_lable");
                _vip_bar = bindGameObject("content_panel/page_2/top_bar_not_to_max/top_arrow");
                _vip_time = bindGameObject("content_panel/page_2/left_time");
                _btn_go = bindGameObject("content_panel/page_2/button_go");
            }
            else
            {
                nowPage = 3;
                _page_3.SetActive(true);
                _page_1.SetActive(false);
                _page_2.SetActive(false);

                // Page 3 rebinds only the left icon and text; the other fields keep the objects
                // bound by an earlier call.
                _left_vip = bindGameObject("content_panel/page_3/top_bar_not_to_max/now_lv");
                _left_vip_text = bindGameObject("content_panel/page_3/top_bar_not_to_max/now_lv_lable");
            }
        }

        double total_pay = cs_player_self_data.getInstance.total_pay;

        // Sprite indices shift once the level passes 10. For level 3: vip_icon_18 and vip_word_13.
        // For level 11: vip_icon_31 and vip_word_23.
        int up_basicNum = (nowVip <= 10) ? (basicNum) : (basicNum + upNum);
        int nl_txt = (nowVip <= 10) ? 10 : 12;

        _left_vip.GetComponent<UISprite>().spriteName = "vip_icon_" + (nowVip + up_basicNum).ToString();
        _left_vip_text.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", nowVip + nl_txt);
        int nv_viditem = 0;
        int vid_item = 0;

        if (nowPage == 1)
        {
            int rightVip = nowVip + 1;
            // Page 1 measures progress from the current level's threshold to the next. With
            // thresholds 1000 and 3000 and total_pay 1800, the label shows 1200 and the fill is 1
            // - 1200/2000 = 0.4.
            nv_viditem = cs_xml_data.getInstance.getVipData(nowVip).Threshold;
            vid_item = cs_xml_data.getInstance.getVipData(rightVip).Threshold;
            int up_right_basicNum = (rightVip <= 10) ? (basicNum) : (basicNum + upNum);
            int nr_txt = (rightVip <= 10) ? 10 : 12;

            _right_vip.GetComponent<UISprite>().spriteName = "vip_icon_" + (rightVip + up_right_basicNum).ToString();
            _right_vip_text.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", rightVip + nr_txt);

            // The reward sprite is placed differently for the "Chinese" and "Simplified" languages
            // than for all others; page 2 below does the same.
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _offer_text.transform.localPosition = new Vector3(428, -80, -20);
            }
            else
            {
                _offer_text.transform.localPosition = new Vector3(447.5f, -125, -20);
            }
        }
        else if (nowPage == 2)
        {
            // Ranks below 5 use the span from level 1 to level 5; higher ranks use their own level
            // and the next one.
            if (cs_player_self_data.getInstance.vipRank < 5)
            {
                nv_viditem = cs_xml_data.getInstance.getVipData(1).Threshold;
                vid_item = cs_xml_data.getInstance.getVipData(5).Threshold;
            }
            else
            {
                nv_viditem = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vipRank).Threshold;
                vid_item = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vipRank + 1).Threshold;
            }

            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _offer_text.transform.localPosition = new Vector3(392, 110, -20);
            }
            else
            {
                _offer_text.transform.localPosition = new Vector3(413, 66, -20);
            }
        }

        if (nowPage == 1 || nowPage == 2)
        {
            if (nowPage == 1)
            {
                _vip_info.GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("9021"), (vid_item - total_pay));
                _offer_text.GetComponent<UISprite>().spriteName = string.Format("percentage_num{0}", nowVip);
                _vip_bar.GetComponent<UISprite>().fillAmount = 1f - (float)(vid_item - total_pay) / (vid_item - nv_viditem);
                if (_vip_bar.GetComponent<UISprite_MultiLang>() != null)
                {
                    _vip_bar.GetComponent<UISprite_MultiLang>().fill_amount = 1f - (float)(vid_item - total_pay) / (vid_item - nv_viditem);
                }
            }
            else if (nowPage == 2)
            {
                int MaxLvVid = cs_xml_data.getInstance.getVipData(maxVip).Threshold;

                // The remaining amount is cut to an int and raised by the max-level threshold
                // until it is not negative. With vid_item 500, total_pay 1700 and MaxLvVid 1000:
                // -1200, then -200, then 800.
                int vid_item_copy = (int)(vid_item - total_pay);

                while (vid_item_copy < 0)
                {
                    vid_item_copy += MaxLvVid;
                }

                _vip_info.GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("9021"), vid_item_copy);
                if (cs_player_self_data.getInstance.vipRank < 5)
                {
                    // Ranks below 5 all show reward sprite percentage_num4.
                    _offer_text.GetComponent<UISprite>().spriteName = string.Format("percentage_num{0}", 4);
                }
                else
                {
                    _offer_text.GetComponent<UISprite>().spriteName = string.Format("percentage_num{0}", cs_player_self_data.getInstance.vipRank);
                }
                _vip_bar.GetComponent<UISprite>().fillAmount = 1f - (float)vid_item_copy / (float)(vid_item - nv_viditem);
                if (_vip_bar.GetComponent<UISprite_MultiLang>() != null)
                {
                    _vip_bar.GetComponent<UISprite_MultiLang>().fill_amount = 1f - (float)vid_item_copy / (float)(vid_item - nv_viditem);
                }
            }


            // The go button sprite depends on language for pages 1 and 2; page 3 leaves it
            // unchanged.
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _btn_go.GetComponent<UISprite>().spriteName = "buy_vip_btn_us";
            }
            else
            {
                _btn_go.GetComponent<UISprite>().spriteName = "buy_vip_btn_tw";
            }
        }
        else
        {

        }
    }
    
    public void initOfferSec()
    {
        // With no timing entries, the label shows zero seconds and no countdown starts.
        if (cs_player_self_data.getInstance.count <= 0)
        {
            if (_vip_time != null)
            {
                _vip_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(0);
            }
            return;
        }

        // leftTime holds consecutive durations counted from updateTime. Each one is added until
        // the end time passes now or the entries run out. With updateTime 10:00, leftTime {600,
        // 300} and now 10:12, the first end 10:10 has passed, so 10:15 is used, leaving 180
        // seconds.
        System.DateTime _endtime = cs_player_self_data.getInstance.updateTime.AddSeconds(cs_player_self_data.getInstance.leftTime[0]);
        bool nowActive = cs_player_self_data.getInstance.eventActive;
        int nowIndex = 1;

        while (_endtime < System.DateTime.UtcNow)
        {
            if (nowIndex >= cs_player_self_data.getInstance.count)
                break;

            nowActive = !nowActive;
            _endtime = _endtime.AddSeconds(cs_player_self_data.getInstance.leftTime[nowIndex]);
            nowIndex++;
        }

        // The difference is taken in whole seconds. It is negative if every duration has already
        // passed, and then the first tick closes the panel.
        dwOfferSecn = (int)(_endtime.Ticks / System.TimeSpan.TicksPerSecond - System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerSecond);
        if (_vip_time != null)
        {
            _vip_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(dwOfferSecn);
        }

        // A zero-length tween with a one-second delay acts as a timer that calls setOfferSec.
        offerSecTween = HOTween.To(this, 0.0f, new TweenParms().Prop("tweenTime", 0).Delay(1.0f).OnComplete(setOfferSec));
        offerSecTween.autoKillOnComplete = true;
        offerSecTween.Play();
    }

    /// <summary>
    /// Stops without closing when the label is missing. At zero or below it closes the panel the
    /// same way cancel does. Otherwise it schedules the next tick before lowering the count, so a
    /// start of 3 shows 2, 1 and 0, and the tick after that closes.
    /// </summary>
    public void setOfferSec()
    {
        if (_vip_time == null)
        {
            offerSecTween.Pause();
            offerSecTween.Kill();
        }
        else if (dwOfferSecn <= 0)
        {
            offerSecTween.Pause();
            offerSecTween.Kill();
            isGoActivity = false;
            HOTweenCallbackFun cb = (HOTweenAnimEvent e2) =>
            {
                _activity_mag.closeActivityTimedOffer(null);
            };

            GMethod.hideMsg(_panelGameObj, cb);
        }
        else
        {
            offerSecTween = HOTween.To(this, 0.0f, new TweenParms().Prop("tweenTime", 0).Delay(1.0f).OnComplete(setOfferSec));
            offerSecTween.autoKillOnComplete = true;
            offerSecTween.Play();
            dwOfferSecn--;
            _vip_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(dwOfferSecn);
        }
    }

    void clearTimedOffer()
    {
        if (offerSecTween != null)
        {
            offerSecTween.Pause();
            offerSecTween.Kill();
        }
		
		// A go click that was not later cleared by cancel, finish, failure or expiry triggers a
		// payment request when the offer is left.
		if(isGoActivity)
		{
			cs_main.getInstance.getCsIAP.requestPayment();
		}
    }
}
