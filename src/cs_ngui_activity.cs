/*
 * Runs one lobby activity window that hosts either a scratch-card activity or a week-icon
 * collection activity, chosen by activity_kind. Notifications from the activity subject carry the
 * kind in args[0] and go to handlers for open, go, collect, time-out and leave. Lobby-table
 * download notifications are handled only while isGoActivity is set. Opening builds per-kind pages
 * under content_panel from prefabs, binds their widgets, requests a download of the page art, and
 * shows a load page until a progress notification reports it finished. Scratch counters arrive
 * with the open notification and are drawn by setDate. Week-icon counters are kept in a dictionary
 * keyed by group and item id, and UpdateTime counts their remaining seconds down.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Holoville.HOTween;


/// <summary>
/// 抽抽樂 掛在活動大廳table下
/// </summary>
public sealed class cs_ngui_activity : cs_ngui_base
{
	#region 抽抽樂
	// widget
	GameObject[] _btn_date_tab;
	/// <summary>
	/// One light per date tab, parallel to _btn_date_tab (seven entries). setDate turns a light on
	/// when either counter of that day is full and still unclaimed.
	/// </summary>
	GameObject[] _date_light;
	GameObject _btn_left_scratch;
	GameObject _btn_right_scratch;
	GameObject[] _date_text;
	GameObject _left_light;
	GameObject _right_light;
	GameObject _left_V;
	GameObject _right_V;
	GameObject _left_pic;
	GameObject _right_pic;
	GameObject _left_text;
	GameObject _right_text;
	GameObject _left_time;
	GameObject _left_time_text;
	GameObject[] _btn_scratch;
	GameObject[] _award;
	/// <summary>
	/// Six trace sprites for each of the 16 scratch cells. createScratchGame sets their fillAmount
	/// to 0, and scratch enables their TweenFilled when the cell is revealed.
	/// </summary>
	GameObject[,] _trace;
	/// <summary>
	/// Three markers. Each is moved over a revealed cell whose value equals the last value in
	/// fScratchData, and all are shown once every value is revealed.
	/// </summary>
	GameObject[] _box;
	GameObject _award_text;
	GameObject _btn_share;
	
	// data
	int dwRemainSecn;
	/// <summary>
	/// Per-counter arrays sent with the open notification. setDate reads index d for the right
	/// counter of day d and index d+7 for the left counter, so each array needs at least 14
	/// entries.
	/// </summary>
	int[] wAccuCount;
	int[] wMaxAccuCount;
	int[] cIsGotReward;
	/// <summary>
	/// Values revealed one per click, in click order. The final element also decides which cells
	/// get a box marker.
	/// </summary>
	double[] fScratchData;
	/// <summary>
	/// Reward amount from the collect notification. goReward writes it to page 3 through
	/// GMethod.conversionCashPoint.
	/// </summary>
	int llRewardMoney;
	
	/// <summary>
	/// Start hour and minute of the activity. setDate uses them to shift the UTC clock when it
	/// builds each tab's month/day label.
	/// </summary>
	int _activity_start_hour;
	int _activity_start_minute;
	/// <summary>
	/// Starts as the selected day index. A left scratch click adds 8 to it and a right click adds 1
	/// before it is sent. It keeps that value until setDate runs again, and endScratch sends the
	/// current value.
	/// </summary>
	int chooseAccu;
	/// <summary>
	/// Number of values revealed so far. It indexes fScratchData, and reaching its length ends the
	/// board.
	/// </summary>
	int scratchCount;
	/// <summary>
	/// Number of distinct values seen so far. It is the next free index into AWARD_COLOR and
	/// fTempAward.
	/// </summary>
	int colorCount;
	/// <summary>
	/// Distinct revealed values, in first-seen order. A value's position here is its colour index
	/// in AWARD_COLOR.
	/// </summary>
	double[] fTempAward;
	/// <summary>
	/// Next _box slot to place. It is incremented each time a revealed value equals the last
	/// element.
	/// </summary>
	int boxCount;
	
	/// <summary>
	/// 封包來的剩餘時間, 時間跑完就不會跑了, 求一個每小秒就地減的剩餘時間.
	/// </summary>
	bool isSetRemainSec;
	
	#endregion
	
	#region 活動
	
	/// <summary>
	/// Set at the end of setupWeekIconsUI. ShowWeekIconsUI does nothing before then, because its
	/// widgets are still unbound.
	/// </summary>
	bool _setup_complete = false;
	
	//data
	int _remainSecond = 0;
	/// <summary>
	/// Accumulates Time.deltaTime so that DecRemainTime removes one second only after a full second
	/// has passed.
	/// </summary>
	float _tempTime;
	/// <summary>
	/// Colour per distinct scratch value, eight in all. Each has alpha 0, so a label starts
	/// transparent until its TweenAlpha is enabled. A board may therefore hold at most eight
	/// distinct values.
	/// </summary>
	Color[] AWARD_COLOR = new Color[]{
		new Color(0.33f, 0f, 0.49f, 0f),
		new Color(1f, 0f, 0f, 0f),
		new Color(1f, 0.61f, 0f, 0f),
		new Color(0.48f, 0.45f, 0f, 0f),
		new Color(0f, 0.62f, 0.67f, 0f),
		new Color(0.83f, 0f, 0.8f, 0f),
		new Color(0f, 0.49f, 0.05f, 0f),
		new Color(0.16f, 0f, 1f, 0f)
	};

	/// <summary>
	/// Week-icon tab buttons. Clicking _tab1 switches to GroupNo.SmallBet and clicking _tab2
	/// switches to GroupNo.BigBet.
	/// </summary>
	GameObject _tab1;
	GameObject _tab2;
	GameObject _tab1_title;
	GameObject _tab2_title;
	GameObject _tab1_bg;
	GameObject _tab2_bg;
	GameObject _collection_title;
	GameObject _remain_time_title;
	GameObject _block1_text;
	GameObject _block2_text;
	GameObject _block3_text;
	GameObject _block4_text;
	GameObject _activity_date;
	GameObject _remain_time;
	
	
	/// <summary>
	/// Manager that receives close, progress, download-failure and goActivity calls from this
	/// window.
	/// </summary>
	cs_activity_manager _activity_mag = null;

    // ngui_widget
    GameObject _page_1 = null;
	/// <summary>
	/// Activity pages under content_panel. They are bound only after addActivityPage builds them.
	/// goActivity and goReward need _page_2 and _page_3, and only the multi-page openActivity
	/// overloads bind those.
	/// </summary>
	GameObject _page_2 = null;
	GameObject _page_3 = null;
    GameObject _content_panel = null;
    GameObject _btn_cancel = null;
	GameObject _btn_go = null;
    /// <summary>
    /// Load page shown while page art downloads. Its child "Label" shows the percentage.
    /// </summary>
    GameObject _object_load_page = null;
    UILabel _progress_label;
	/// <summary>
	/// Set as soon as the first open requests the download, not when it finishes. Later opens only
	/// reactivate the existing pages, with no rebuild and no new download.
	/// </summary>
	bool _isDowload = false;
    /// <summary>
    /// Set by clickQuickPlay. Cleared by cancel, by a finished progress report and by a download
    /// failure. While it is false, lobby-table notifications are ignored, and clearScratch and
    /// clearWeekIcons do nothing.
    /// </summary>
    bool isGoActivity = false;
	bool _showGoBtn = true; // 新增控制活動內GoBtn開關

	//==多語修改==
	int activity_kind = -1;

    /// <summary>
    /// HOTween calls animate this field by the string "tweenTime" with zero duration and a delay,
    /// which makes them work as timers. Renaming the field breaks those calls.
    /// </summary>
    public int tweenTime = 0; //this value is a dump tool, it's may not show any meaning.

    /**
     * 活動遊戲共同父視窗 
     * @异常  :
     * @param :
     * @return 
     */
    public cs_ngui_activity(cs_activity_manager mag, bool showGoBtn = true)
        : base(false, false, null)
    {
        // Prefab path and pixel-perfect flag consumed by the base window.
        _prefabName = "activity/panel_activity";
        _pixelPerfect = false;
        _activity_mag = mag;
		_showGoBtn = showGoBtn;
        // ==== Add attachObserverCallBack ==========================================
        attachObesrvCb(ActivityObs.Instance);
        // Subscribes to both subjects, so V_OnNguiBridge receives ACTIVITY and LOBBY_TABLE
        // notifications.
        attachObesrvCb(LobbyTableObs.Instance);
        //==========================================================================
    }


    /// <summary>
    /// Binds only the widgets that exist in the shared prefab. Per-activity widgets are bound
    /// later, after addActivityPage has built the pages. The window starts hidden until
    /// openActivity sets visible.
    /// </summary>
    protected override void V_Create()
    {
       // 左下按鈕
        _content_panel = bindGameObject("content_panel");
        _btn_cancel = bindGameObject("content_panel/button_cancal");
		_btn_go = bindGameObject("content_panel/page_1/button_go");
        _object_load_page = bindGameObject("load_page");
        // Requires load_page to have a child named "Label" with a UILabel.
        _progress_label = _object_load_page.transform.Find("Label").GetComponent<UILabel>();
        createBunnyGirlInCircle(_object_load_page, 30);
        setOrder(DefNguiOrder.ACTIVITY);
        visible = false;
    }

    /// <summary>
    /// Routes clicks. Cancel always closes, Go acts only for the two known kinds, and every other
    /// click goes to the handler of the current kind. Any click returns true.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // _btn_go may have been re-bound by setupPage1, so this comparison uses the button on
            // the current page_1.
            if (e.fromGameObj.Equals(_btn_cancel))
                clickCancel(activity_kind);
			else if(e.fromGameObj.Equals(_btn_go))
			{
				switch(activity_kind)
				{
				case ActivityDef.ACT_KIND_770SCRATCH:
				case ActivityDef.ACT_KIND_SEVEN_DAYS:
					clickQuickPlay(activity_kind);
					break;
				}
			}
            else
			{
				// Date tabs, scratch cells and share go to scratchOnClick. Group tabs and reward
				// buttons go to weekIconsOnClick.
				switch(activity_kind)
				{
				case ActivityDef.ACT_KIND_770SCRATCH:
					scratchOnClick(e);
					break;

				case ActivityDef.ACT_KIND_SEVEN_DAYS:
					weekIconsOnClick(e);
					break;
				}
			}
            return true;
        }
        return false;
    }

	/// <summary>
	/// Dispatches observer notifications. For the activity subject, args[0] is stored as
	/// activity_kind before the handler runs, so every handler sees the kind of the latest
	/// notification.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
		if (suject.getSubjectKind() == SubjectKind.ACTIVITY) ////訊息需求端
        {
            //args[0] => 活動種類
			activity_kind = (int)args[0];
			switch (notify_kind)
			{
				case cs_observer_base.NotifyID.AC_OPEN_ACTIVITY:
					notifyEventOpen(args);
					break;
				case cs_observer_base.NotifyID.AC_TIME_OUT:
					notifyEventTimeOut(args);
					break;
				case cs_observer_base.NotifyID.AC_GO_ACTIVITY:
					notifyEventGo(args);
					break;
				case cs_observer_base.NotifyID.AC_COLLECT:
					notifyEventCollect(args);
					break;
				case cs_observer_base.NotifyID.AC_COLLECT_COMPLETE_MSG_OK:
					notifyEventCollectComplete(args);
					break;
				case cs_observer_base.NotifyID.AC_COLLECT_FAIL_MSG_OK:
					notifyEventCollectFail(args);
					break;
				case cs_observer_base.NotifyID.AC_LEAVE_LOBBY:
					notifyEventLeave(args);
					break;
			}
        }
		else if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) ////下載完成
		{
			// Download progress and failure matter only after the player pressed Go. Otherwise
			// they are dropped.
			if(!isGoActivity)
				return;
			switch (notify_kind)
			{
			case cs_observer_base.NotifyID.LT_DOWNLOAD_PROGRESS:
				notifyEventProgress(args);
				break;
			case cs_observer_base.NotifyID.LT_DOWNLOAD_FAILED:
				notifyEventDownloadFailed(args);
				break;
			}
		}
    }

    /// <summary>
    /// On show, the week-icon kind resets to the SmallBet group and redraws its timer. The panel
    /// object is then toggled to match visibility.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == true)
        {
			//==多語修改==
			switch (activity_kind)
			{
				case ActivityDef.ACT_KIND_SEVEN_DAYS:
					ShowWeekIconsUI();
					break;
			}
        }

        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Uses Time.deltaTime, so it must be called once per frame for the week-icon countdown to run
    /// in real seconds. While the window is hidden the countdown pauses.
    /// </summary>
    public void UpdateTime()
    {
        if (visible==false)
            return;

		//==多語修改==
		switch (activity_kind)
		{
			case ActivityDef.ACT_KIND_SEVEN_DAYS:
				DecRemainTime();
				break;
		}
    }

    /**
     * 開始玩遊戲
     * @异常  :
     * @param :
     * @return 
     */
    private void clickQuickPlay(int kind)
    {
		// Both known kinds hide the panel and ask the manager to close. An unknown kind returns
		// before isGoActivity is set, so its download notifications stay ignored.
		switch (kind) 
		{
		case ActivityDef.ACT_KIND_770SCRATCH:
            //開始玩g
		    GMethod.hideMsg(_panelGameObj, (e2) =>
            {
                _activity_mag.closeActivity();
            });
			break;
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
            // 直接離開遊戲，不丟封包
            GMethod.hideMsg(_panelGameObj, (e2) =>
            {
                _activity_mag.closeActivity();
            });
			break;
		default:
			return;
		}
		// Lets the LOBBY_TABLE progress and failure notifications through from now on.
		isGoActivity = true;
    }

    /**
     * 取消 btn 
     * @异常  :
     * @param :
     * @return 
     */
    private void clickCancel(int kind)
    {
		// Cleared first so that download notifications arriving after cancel are ignored.
		isGoActivity = false;
        GMethod.hideMsg(_panelGameObj, (e2) =>
        {
            _activity_mag.closeActivity();
        });
    }

    /**
     * 打開活動頁面
     * @异常  :
     * @param :
     * @return 
     */
	private void notifyEventOpen(ArrayList args)
	{
		// Stores the open data, then builds or re-shows the pages. The scratch kind reads
		// args[1..3] as the three page names, [4] as remaining seconds, [5..7] as the count, max
		// and reward arrays, and [8],[9] as the start hour and minute. The week kind reads [4] as
		// remaining seconds and [5] as a record count, followed by that many groups of four ints.
		switch (activity_kind) 
		{

		case ActivityDef.ACT_KIND_770SCRATCH:
			openActivity(activity_kind, (string)args[1], (string)args[2], (string)args[3]);
			dwRemainSecn = (int)args[4];
			wAccuCount = (int[])args[5];
			wMaxAccuCount = (int[])args[6];
			cIsGotReward = (int[])args[7];
			_activity_start_hour = (int)args[8];
			_activity_start_minute = (int)args[9];
			initPage1();
			break;
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
			// Set before openActivity because the first build runs calculateDate and the
			// remaining-time label, which both read _remainSecond.
			_remainSecond = (int)args[4];
			int count = (int)args[5];
			for (int i = 0; i < count; i++)
			{
				// Each record is id, current count, max count and reward flag. Example: with count
				// 2, records are args[6..9] and args[10..13].
				UpdateAccuData((int)args[6 + i*4], (int)args[6 + i*4+1], (int)args[6 + i*4+2], (int)args[6 + i*4+3]);
			}

			// Called after the records are stored, so the first RefreshBtn pass already shows the
			// received counters.
			openActivity(activity_kind, (string)args[1]);
			break;
		}

	}

	/**
	 * 隱藏活動
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventGo(ArrayList args)
	{
		// For the scratch kind, args[2] is the array of values and the board is reset with it.
		// Every kind then switches from page 1 to page 2.
		switch (activity_kind) 
		{

		case ActivityDef.ACT_KIND_770SCRATCH:
			createScratchGame((int)args[1], (double[])args[2]);
			break;
		
		}
		goActivity();
	}

	/// <summary>
	/// Disables the Go button and swaps in the "ad_btn_go2" sprite. closeActivity reverses both.
	/// </summary>
	private void notifyEventTimeOut(ArrayList args)
	{
		_btn_go.GetComponent<BoxCollider>().enabled = false;
		if(_btn_go.GetComponent<UISprite>().spriteName=="ad_btn_go")
		{
			_btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go2";
		}
	}

	/**
	 * 收集
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventCollect(ArrayList args)
	{
		// For the scratch kind, args[2] is the reward amount, which goReward shows on page 3.
		switch (activity_kind) 
		{

		case ActivityDef.ACT_KIND_770SCRATCH:
			llRewardMoney = (int)args[2];
			goReward();
			break;
		}
	}

	/**
	 * 收集成功
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventCollectComplete(ArrayList args)
	{
        // The week kind closes the window and takes the reward from args[2]. The confirm dialog
        // (text id 2200) then gets reward_money as its parameter whenever activity_kind is not 5.
        // For any kind other than the week kind, reward_money stays 0.
        int reward_money = 0;
		switch (activity_kind) 
		{
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
			GMethod.hideMsg(_panelGameObj, (e) =>
            {
                _activity_mag.closeActivity();
            });

            reward_money = (int)args[2];
            break;
		}

		if(activity_kind != 5)
		{
			_btn_cancel.SetActive(true);
			cs_main.getInstance.getCsMM.addMessage(cs_g_message_manager.MSG_KIND.SYSTEM_DIALOG, new ArrayList() {  cs_g_message_manager.BUTTON_TYPE.ONLY_CONFIRM,
				2200 /*提示*/, true, new object[1]{reward_money} }, MsgUniqueType.NORMAL);
		}

	}

	/**
	 * 收集失敗
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventCollectFail(ArrayList args)
	{
		// Re-enables the cancel button and shows dialog text id 2201 with false as its third
		// entry, for any kind.
		_btn_cancel.SetActive(true);
		cs_main.getInstance.getCsMM.addMessage(cs_g_message_manager.MSG_KIND.SYSTEM_DIALOG, new ArrayList() {  cs_g_message_manager.BUTTON_TYPE.ONLY_CONFIRM, 2201 /*提示*/, false }, MsgUniqueType.NORMAL);
	}

	/**
	 * 隱藏活動
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventLeave(ArrayList args)
	{
		// Lets the kind release its game through the manager, then restores the Go button and
		// hides the window.
		switch (activity_kind) 
		{
		case ActivityDef.ACT_KIND_770SCRATCH:
			clearScratch();
			break;
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
			clearWeekIcons();
			break;
		}
		closeActivity();
	}

	/**
	 * 下載進度
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventProgress(ArrayList args)
	{
		// Hides the content, shows the load page and forwards the args to the manager. args[1] is
		// the percentage and args[2] the finished flag. Example: 45 shows "45%". When finished,
		// the whole panel is hidden and isGoActivity is cleared, so later progress reports are
		// ignored.
		_content_panel.SetActive(false);
		_panelGameObj.SetActive(true);
		_object_load_page.SetActive(true);

		_activity_mag.Progress(args);
		int progress = (int)args[1];
		bool finishProgress = (bool)args[2];
        
        _progress_label.text = string.Format("{0}%", progress);
		if (finishProgress)
		{
			_object_load_page.SetActive(false);
			_panelGameObj.SetActive(false);
			isGoActivity = false;
		}
	}

	/**
	 * 下載活動失敗
	 * @异常  :
	 * @param :
	 * @return 
	 */
	private void notifyEventDownloadFailed(ArrayList args)
	{
		// Hands the failure to the manager and stops listening for download notifications.
		_activity_mag.DownloadFailed();
		isGoActivity = false;
	}

	//==多語修改==
	bool addActivityPage(int kind)
	{
		// Chooses the prefab folder and the pages to build for a kind. Scratch builds page_1,
		// page_2 and page_3. The week kind replaces page_1 only. An unknown kind returns false
		// before anything is built.
		activity_kind = kind;
		string prefab_file = string.Empty;
		bool page1_on = false;
		bool page2_change = true;
		bool page3_download = false;
		switch (kind)
		{
		case ActivityDef.ACT_KIND_770SCRATCH:
			prefab_file = "scratch";
			page1_on = true;
			page3_download = true;
			break;
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
			prefab_file = "weekly_icon";
			page2_change = false;
			page1_on = true;
			break;
		default:
			return false;
		}
		// Failures are combined rather than returned early, so every page is still attempted. The
		// result is false if any page prefab failed to load.
		bool ret = true;
		// page_2 is built before page_1 is replaced. page_2 and page_3 are appended as new
		// children, while page_1 swaps out the one from the shared prefab.
		bool p2 = this.setupPage2(page2_change, prefab_file);
		ret &= p2;
		bool p1 = this.setupPage1(page1_on, prefab_file);
		ret &= p1;
		bool p3 = this.setupPage3(page3_download, prefab_file);
		ret &= p3;

		// Scratch widgets are bound here, right after the pages exist. Week-icon widgets are bound
		// later, in SetupActivity.
		switch (kind)
		{
		case ActivityDef.ACT_KIND_770SCRATCH:
			setupScratchUI();
			break;
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
			break;
		default:
			return false;
		}
		return ret;
	}

	/// <summary>
	/// Replaces page_1 with the per-kind prefab. The "background" and "reserve_background" children
	/// are kept by parking them under content_panel and moving them into the new page. The new page
	/// keeps the old page's active state, and _btn_go is re-bound to its button_go. When change is
	/// false it does nothing and returns true.
	/// </summary>
	bool setupPage1(bool change, string prefab_file)
	{
		if (change == false)
			return true;

		GameObject page1_origin = _content_panel.transform.Find("page_1").gameObject;
		GameObject reserve_background = null;
		GameObject background = null;
		bool show1 = true;
		if (page1_origin != null)
		{
			show1 = page1_origin.activeSelf;
			background = page1_origin.transform.Find("background").gameObject;
			if (background != null)
			{
				// Moves the child up one level, so that destroying the old page does not destroy
				// it.
				background.transform.parent = background.transform.parent.parent;
			}
			reserve_background = page1_origin.transform.Find("reserve_background").gameObject;
			if (reserve_background != null)
			{
				reserve_background.transform.parent = reserve_background.transform.parent.parent;
			}
			// Unity's Object.Destroy takes effect at the end of the frame. Detaching first makes
			// the "content_panel/page_1" lookups later in this frame find the new page instead of
			// the old one.
			page1_origin.transform.parent = null;
			UnityEngine.Object.Destroy(page1_origin);
		}

		// The prefab path is built from the kind's folder name. Example: the week kind loads
		// "_prefab/ngui/activity/weekly_icon/page_1".
		GameObject tempObject = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_1");
		if (tempObject != null)
		{
			page1_origin = UnityEngine.Object.Instantiate(tempObject) as GameObject;
			page1_origin.transform.parent = _content_panel.transform;
			page1_origin.transform.localScale = Vector3.one;
			page1_origin.transform.localPosition = new Vector3(0f, 0f, -55f);
			page1_origin.transform.name = "page_1";
			// Renamed to "page_1" and given the old active state, so lookups and visibility match
			// the page it replaces.
			page1_origin.SetActive(show1);
			if (background != null)
			{
				background.transform.parent = page1_origin.transform;
			}
			if (reserve_background != null)
			{
				reserve_background.transform.parent = page1_origin.transform;
			}
			// Re-bound because the old button was destroyed with the old page. _showGoBtn from the
			// constructor decides whether it is shown.
			_btn_go = page1_origin.transform.Find("button_go").gameObject;
			_btn_go.SetActive(_showGoBtn);
			return true;
		}
		else
		{
			// When loading fails, the parked backgrounds have no page to return to and are
			// destroyed.
			if (background != null)
			{
				UnityEngine.Object.Destroy(background);
			}
			if (reserve_background != null)
			{
				UnityEngine.Object.Destroy(reserve_background);
			}
			Debug.LogWarning("loadPrefab page1 Error");
			return false;
		}
	}

	/// <summary>
	/// Adds a named page_2 under content_panel when use is true, so later "content_panel/page_2"
	/// lookups resolve. It returns false only when the prefab fails to load.
	/// </summary>
	bool setupPage2(bool use, string prefab_file)
	{
		if (use == false)
			return true;

		GameObject page2_origin = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_2");
		if (page2_origin != null)
		{
			GameObject newpage2 = UnityEngine.Object.Instantiate(page2_origin) as GameObject;
			newpage2.transform.parent = _content_panel.transform;
			newpage2.transform.localScale = Vector3.one;
			newpage2.transform.localPosition = Vector3.zero;
			newpage2.transform.name = "page_2";
			return true;
		}
		else
		{
			Debug.LogWarning("loadPrefab page2 Error");
			return false;
		}
	}

	/// <summary>
	/// Same as setupPage2 for page_3, used by the scratch reward page.
	/// </summary>
	bool setupPage3(bool download, string prefab_file)
	{
		if (download == false)
			return true;

		GameObject page3_origin = GMethod.loadPrefab("_prefab/ngui/activity/" + prefab_file + "/page_3");
		if (page3_origin != null)
		{
			GameObject newpage3 = UnityEngine.Object.Instantiate(page3_origin) as GameObject;
			newpage3.transform.parent = _content_panel.transform;
			newpage3.transform.localScale = Vector3.one;
			newpage3.transform.localPosition = Vector3.zero;
			newpage3.transform.name = "page_3";
			return true;
		}
		else
		{
			Debug.LogWarning("loadPrefab page3 Error");
			return false;
		}
	}

	/// <summary>
	/// Single-name open, used for the week kind. The first call builds the pages, hides the content
	/// behind the load page, requests the download and runs SetupActivity. Later calls only
	/// reactivate page_1 and play the show animation.
	/// </summary>
	private void openActivity(int kind, string page1_name)
	{
		visible = true;
		// Once a download has been requested, the built pages are reused and the
		// build-and-download branch never runs again for this window.
		if (_isDowload)
		{
			if (_page_1 == null)
			{
				_page_1 = bindGameObject("content_panel/page_1");
			}
			if (_page_1 != null)
			{
				_page_1.SetActive(true);
                GMethod.showMsg(_panelGameObj, (e) => // create话活动UI 出现动画
                {
                    return;
                });
			}
		}
		else
		{
			// If the build fails, _isDowload stays false, so the next open tries to build again.
			if(!addActivityPage(kind))
				return;

			_page_1 = bindGameObject("content_panel/page_1");
			_page_1.SetActive(true);
			// The content stays hidden until notifyEventProgress reports completion.
			_content_panel.SetActive(false);
			_object_load_page.SetActive(true);
			// 启动下载
			cs_main.getInstance.getCsWS.downloadActivityOnePage(_panelGameObj, page1_name);
			// Set before SetupActivity, so later opens take the reuse branch even though the
			// download is still running.
			_isDowload = true;

			// Binds week-icon widgets after the pages exist. Scratch widgets were already bound
			// inside addActivityPage.
			SetupActivity(kind);
		}
	}

	// scratch
	private void openActivity(int kind, string page1_name, string page2_name)
	{
		// Two-page variant. It binds page_1 and page_2 and shows page_1. Re-opening re-shows the
		// pages only when both are bound.
		visible = true;
		if (_isDowload)
		{
			if (_page_1 != null && _page_2 != null)
			{
				_page_1.SetActive(true);
				_page_2.SetActive(false);
                GMethod.showMsg(_panelGameObj, (e) => // create话活动UI 出现动画
                {
                    return;
                });
			}
		}
		else
		{
			if (!addActivityPage(kind))
				return;

			_page_1 = bindGameObject("content_panel/page_1");
			_page_2 = bindGameObject("content_panel/page_2");
			_page_1.SetActive(true);
			_page_2.SetActive(false);
			_content_panel.SetActive(false);
			_object_load_page.SetActive(true);
			// 启动下载
			cs_main.getInstance.getCsWS.downloadActivityTwoPage(_panelGameObj, page1_name, page2_name);
			_isDowload = true;

			SetupActivity(kind);
		}
	}

	// week icons
    private void openActivity(int kind, string page1_name, string page2_name, string page3_name)
    {
        // Three-name open, which notifyEventOpen uses for the scratch kind. It binds any page
        // still unbound, leaving page_2 and page_3 hidden behind page_1. Re-opening re-shows
        // page_1 only when all three pages are bound.
        visible = true;
        if (this._isDowload)
        {
			if (_page_1 == null)
			{
				_page_1 = bindGameObject("content_panel/page_1");
			}
			if (_page_1 != null && this._page_2 != null && this._page_3 != null)
            {
				this._page_1.SetActive(true);
                this._page_2.SetActive(false);
				this._page_3.SetActive(false);
                GMethod.showMsg(this._panelGameObj, (e) => // create话活动UI 出现动画
                {
                    return;
                });
            }
        }
        else
        {
			if(!this.addActivityPage(kind))
                return;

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
            _content_panel.SetActive(false);
            _object_load_page.SetActive(true);
            // 启动下载
            cs_main.getInstance.getCsWS.downloadActivityThreePage(this._panelGameObj, page1_name, page2_name, page3_name);
            this._isDowload = true;

			SetupActivity(kind);
        }
    }

	/// <summary>
	/// Post-build setup per kind. Only the week kind needs it.
	/// </summary>
	void SetupActivity(int kind)
	{
		switch (kind)
		{
		case ActivityDef.ACT_KIND_SEVEN_DAYS:
			setupWeekIconsUI();
			break;
		}
	}

	/// <summary>
	/// Switches from the info page to page_2. _page_2 must already be bound.
	/// </summary>
	void goActivity()
	{
		if (_page_1 == null)
		{
			_page_1 = bindGameObject("content_panel/page_1");
		}
		_page_1.SetActive(false);
		_page_2.SetActive(true);
	}

	/// <summary>
	/// Switches page_2 to page_3 and writes the reward with conversionCashPoint(llRewardMoney, 3,
	/// ",").
	/// </summary>
	void goReward()
	{
		_page_2.SetActive(false);
		_page_3.SetActive(true);
		_award_text.GetComponent<UILabel>().text = GMethod.conversionCashPoint(llRewardMoney, 3, ",");
		cs_main.getInstance.getCsGs.screenPostImage(0.3f);
	}

    /**
     * 關閉 msg
     * @异常  :
     * @param :
     * @return 
     */
    void closeActivity()
    {
        // Undoes notifyEventTimeOut by re-enabling the Go collider and restoring the "ad_btn_go"
        // sprite, then hides the window.
        _btn_go.GetComponent<BoxCollider>().enabled = true;
        if (_btn_go.GetComponent<UISprite>().spriteName == "ad_btn_go2")
        {
            _btn_go.GetComponent<UISprite>().spriteName = "ad_btn_go";
        }
        visible = false;
    }

    /// <summary>
    /// Scratch click handling. The left button adds 8 to chooseAccu and the right button adds 1
    /// before sending SCRATCH_GET. Example: with day index 2 selected, the left button sends 10 and
    /// the right sends 3. Share, date tabs and scratch cells are handled below, and any click
    /// returns true.
    /// </summary>
    bool scratchOnClick(aNguiEvent e)
    {
        if (e.fromGameObj.Equals(_btn_left_scratch))
        {
            chooseAccu += 8;
            cs_net_sender.getInstance.sendClientAction((uint)ActivityDef.CLIENT_ACTION_KIND.SCRATCH,
                (int)ActivityDef.CLIENT_ACTION_CONTENT_KIND.SCRATCH_GET, chooseAccu);
        }
        else if (e.fromGameObj.Equals(_btn_right_scratch))
        {
            chooseAccu++;
            cs_net_sender.getInstance.sendClientAction((uint)ActivityDef.CLIENT_ACTION_KIND.SCRATCH,
                (int)ActivityDef.CLIENT_ACTION_CONTENT_KIND.SCRATCH_GET, chooseAccu);
        }
        else if (e.fromGameObj.Equals(_btn_share))
        {
            // Share flow. Without a login it just closes. With publish permission it posts and
            // closes. Otherwise it asks for permission and stays open.
            cs_game_social gs = cs_main.getInstance.getCsGs;

            if (!gs.isFacebookLogin())
            {
                GMethod.hideMsg(_panelGameObj, (e2) =>
                {
                    _activity_mag.closeActivity();
                    return;
                });
                return true;
            }
            if (gs.checkPublishPermissions())
            {
                gs.postImageToSN();
                GMethod.hideMsg(_panelGameObj, (e2) =>
                {
                    _activity_mag.closeActivity();
                    return;
                });
            }
            else
            {
                gs.LogInWithPublishPermissions();
            }
        }
        else
        {
            // A date tab selects that day's counters. The tab array is null until setupScratchUI
            // has run.
            if (_btn_date_tab != null)
            {
                for (int i = 0; i < _btn_date_tab.Length; i++)
                {
                    if (e.fromGameObj.Equals(_btn_date_tab[i]))
                    {
                        setDate(i);
                    }
                }
            }
            // A cell click reveals the next value into that cell.
            if (_btn_scratch != null)
            {
                for (int i = 0; i < _btn_scratch.Length; i++)
                {
                    if (e.fromGameObj.Equals(_btn_scratch[i]))
                    {
                        scratch(i);
                    }
                }
            }
        }
        return true;
    }

    #region ===================== 老瓶裝抽抽樂 ========================

    /// <summary>
    /// Binds the scratch widgets: seven date tabs with lights and labels, two counter sides, 16
    /// cells with six traces each, three boxes and the reward page. It then applies the atlas and
    /// language sprites. Any language other than "Chinese" or "Simplified" gets the "_us" sprites
    /// and English labels. The sign of dwRemainSecn decides between the countdown caption and the
    /// ended caption.
    /// </summary>
    private void setupScratchUI()
    {
        _btn_date_tab = new GameObject[7];
        _date_light = new GameObject[7];
        for (int i = 0; i < _btn_date_tab.Length; i++)
        {
            _btn_date_tab[i] = bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/tab_{0}", i + 1));
            _date_light[i] = bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/tab_{0}_light", i + 1));
        }
        _btn_left_scratch = bindGameObject("content_panel/page_1/obj_dl_atlas/button_left");
        _btn_right_scratch = bindGameObject("content_panel/page_1/obj_dl_atlas/button_right");
        _date_text = new GameObject[7];
        for (int i = 0; i < _date_text.Length; i++)
        {
            _date_text[i] = bindGameObject(string.Format("content_panel/page_1/tab_{0}_text", i + 1));
        }

        _left_light = bindGameObject("content_panel/page_1/obj_dl_atlas/button_left_light");
        _right_light = bindGameObject("content_panel/page_1/obj_dl_atlas/button_right_light");
        _left_V = bindGameObject("content_panel/page_1/obj_dl_atlas/button_left_V");
        _right_V = bindGameObject("content_panel/page_1/obj_dl_atlas/button_right_V");
        _left_pic = bindGameObject("content_panel/page_1/obj_dl_atlas/pic_left");
        _right_pic = bindGameObject("content_panel/page_1/obj_dl_atlas/pic_right");
        _left_text = bindGameObject("content_panel/page_1/label_left");
        _right_text = bindGameObject("content_panel/page_1/label_right");
        _left_time = bindGameObject("content_panel/page_1/left_time");
        _left_time_text = bindGameObject("content_panel/page_1/left_time_text");


        // Swaps every page_1 sprite to the downloaded atlas before the sprite names below are set.
        SetupAtlas("_scratch_");

        _btn_scratch = new GameObject[16];
        _award = new GameObject[16];
        _trace = new GameObject[16, 6];
        for (int i = 0; i < _btn_scratch.Length; i++)
        {
            _btn_scratch[i] = bindGameObject(string.Format("content_panel/page_2/award_obj/button_collect_{0}", i));
            _award[i] = bindGameObject(string.Format("content_panel/page_2/award_obj/button_collect_{0}/award", i));
            for (int j = 0; j < 6; j++)
            {
                _trace[i, j] = bindGameObject(string.Format("content_panel/page_2/award_obj/button_collect_{0}/trace{1}", i, j));
            }
        }
        _box = new GameObject[3];
        for (int i = 0; i < _box.Length; i++)
        {
            _box[i] = bindGameObject(string.Format("content_panel/page_2/box_{0}", i));
        }
        _award_text = bindGameObject("content_panel/page_3/award");
        _btn_share = bindGameObject("content_panel/page_3/button_share");
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            _btn_left_scratch.GetComponent<UISprite>().spriteName = "beer_03_us";
            _left_light.GetComponent<UISprite>().spriteName = "beer_04_us";
            _btn_right_scratch.GetComponent<UISprite>().spriteName = "beer_03_us";
            _right_light.GetComponent<UISprite>().spriteName = "beer_04_us";
            _left_pic.GetComponent<UISprite>().spriteName = "beer_01_us";
            _right_pic.GetComponent<UISprite>().spriteName = "beer_02_us";
            if (dwRemainSecn >= 0)
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.2745f, 0.1019f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 0.9607f, 0f);
                _left_time_text.GetComponent<UILabel>().text = "QUEST END IN:";
            }
            else
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.2745f, 0.1019f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 0.9607f, 0f);
                _left_time_text.GetComponent<UILabel>().text = "QUEST ENDED";
            }
        }
        else
        {
            _btn_left_scratch.GetComponent<UISprite>().spriteName = "beer_03_tw";
            _left_light.GetComponent<UISprite>().spriteName = "beer_04_tw";
            _btn_right_scratch.GetComponent<UISprite>().spriteName = "beer_03_tw";
            _right_light.GetComponent<UISprite>().spriteName = "beer_04_tw";
            _left_pic.GetComponent<UISprite>().spriteName = "beer_01_tw";
            _right_pic.GetComponent<UISprite>().spriteName = "beer_02_tw";
            if (dwRemainSecn >= 0)
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.2745f, 0.1019f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 0.9607f, 0f);
                _left_time_text.GetComponent<UILabel>().text = "剩餘收集時間:";
            }
            else
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.7647f, 0f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                _left_time_text.GetComponent<UILabel>().text = "活動已結束";
            }
        }
    }

    /// <summary>
    /// Starts the once-only per-second countdown, then selects the current day. Example:
    /// dwRemainSecn = 200000 gives 200000/86400 = 2, so day 6-2 = 4. A negative value truncates to
    /// 0 and gives day 6. 700000 gives 8, which clamps to 0.
    /// </summary>
    void initPage1()
    {
        if (isSetRemainSec == false)
        {
            setRemainSec();
        }
        // 第幾天
        int chooseDate = Mathf.Clamp(6 - (dwRemainSecn / (24 * 60 * 60)), 0, 6);//用UTC計算倒退回第幾天
        setDate(chooseDate);
        chooseAccu = chooseDate;
    }

    /// <summary>
    /// Updates the countdown and reschedules itself every second through a zero-length HOTween
    /// tween with a one-second delay. The label shows only the part within the current day.
    /// Example: 200000 % 86400 = 27200 seconds.
    /// </summary>
    public void setRemainSec()
    {
        isSetRemainSec = true;
        // If the labels are not bound yet, the flag is cleared so the next initPage1 tries again.
        if (_left_time == null)
        {
            isSetRemainSec = false;
            return;
        }
        // Once the value goes negative, the timer hides and the ended caption appears. The
        // one-second loop keeps running.
        if (dwRemainSecn >= 0)
        {
            _left_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(dwRemainSecn % 86400);
        }
        else
        {
            _left_time.GetComponent<UILabel>().text = string.Empty;
            _left_time.SetActive(false);
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _left_time_text.GetComponent<UILabel>().text = "QUEST ENDED";
            }
            else
            {
                _left_time_text.GetComponent<UILabel>().text = "活動已結束";
            }
        }
        // Scheduled before the decrement, so the next call shows the value one lower.
        HOTween.To(this, 0.0f, new TweenParms().Prop("tweenTime", 0).Delay(1.0f).OnComplete(setRemainSec));
        dwRemainSecn--;
    }

    /// <summary>
    /// Draws one day. Each side has three states: reward taken (check mark, button visible but not
    /// clickable), full and unclaimed (light on, button clickable), or otherwise (button hidden).
    /// Tabs up to the current day are clickable, and the selected tab is drawn larger and above the
    /// others. Later tabs are greyed and disabled.
    /// </summary>
    void setDate(int chooseDate)
    {
        chooseAccu = chooseDate;
        int day = Mathf.Clamp(6 - (dwRemainSecn / (24 * 60 * 60)), 0, 6);
        // The left counter uses index chooseDate+7 and the right uses chooseDate. Labels read
        // "current/max".
        _left_text.GetComponent<UILabel>().text = wAccuCount[chooseDate + 7].ToString() + "/" + wMaxAccuCount[chooseDate + 7].ToString();
        _right_text.GetComponent<UILabel>().text = wAccuCount[chooseDate].ToString() + "/" + wMaxAccuCount[chooseDate].ToString();
        _left_pic.GetComponent<UISprite>().fillAmount = (float)wAccuCount[chooseDate + 7] / (float)wMaxAccuCount[chooseDate + 7];
        _right_pic.GetComponent<UISprite>().fillAmount = (float)wAccuCount[chooseDate] / (float)wMaxAccuCount[chooseDate];
        if (cIsGotReward[chooseDate + 7] == (int)ActivityDef.ACT_ACCU_REWARD.GETTEN)
        {
            _left_V.SetActive(true);
            _left_light.SetActive(false);
            _btn_left_scratch.SetActive(true);
            _btn_left_scratch.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _left_V.SetActive(false);
            // "Full" means exactly equal. A count above the max does not light the button.
            if (wAccuCount[chooseDate + 7] == wMaxAccuCount[chooseDate + 7])
            {
                _left_light.SetActive(true);
                _btn_left_scratch.SetActive(true);
                _btn_left_scratch.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                _left_light.SetActive(false);
                _btn_left_scratch.SetActive(false);
                _btn_left_scratch.GetComponent<BoxCollider>().enabled = false;
            }
        }
        if (cIsGotReward[chooseDate] == (int)ActivityDef.ACT_ACCU_REWARD.GETTEN)
        {
            _right_V.SetActive(true);
            _right_light.SetActive(false);
            _btn_right_scratch.SetActive(true);
            _btn_right_scratch.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _right_V.SetActive(false);
            if (wAccuCount[chooseDate] == wMaxAccuCount[chooseDate])
            {
                _right_light.SetActive(true);
                _btn_right_scratch.SetActive(true);
                _btn_right_scratch.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                _right_light.SetActive(false);
                _btn_right_scratch.SetActive(false);
                _btn_right_scratch.GetComponent<BoxCollider>().enabled = false;
            }
        }
        for (int i = 0; i < _btn_date_tab.Length; i++)
        {
            // day is recomputed from dwRemainSecn on every call, so tabs unlock as the countdown
            // crosses day boundaries.
            if (i <= day)
            {
                if (i != chooseDate)
                {
                    // Unselected tabs get depth 2i+1. The selected tab's depth of 15 is above all
                    // seven (the highest is 13).
                    _btn_date_tab[i].GetComponent<UISprite>().depth = i * 2 + 1;
                    _btn_date_tab[i].GetComponent<BoxCollider>().enabled = true;
                    _btn_date_tab[i].transform.localPosition = new Vector3(_btn_date_tab[i].transform.localPosition.x, 193.2999f, _btn_date_tab[i].transform.localPosition.z);
                    _btn_date_tab[i].GetComponent<UISprite>().SetDimensions(213, 72);
                    _btn_date_tab[i].GetComponent<UISprite>().color = Color.white;
                    // The tab is highlighted when either of that day's counters is full and its
                    // reward is not yet taken.
                    if ((wAccuCount[i] == wMaxAccuCount[i] && cIsGotReward[i] != (int)ActivityDef.ACT_ACCU_REWARD.GETTEN)
                        || (wAccuCount[i + 7] == wMaxAccuCount[i + 7] && cIsGotReward[i + 7] != (int)ActivityDef.ACT_ACCU_REWARD.GETTEN))
                    {
                        _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_3";
                        _date_light[i].SetActive(true);
                    }
                    else
                    {
                        _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_2";
                        _date_light[i].SetActive(false);
                    }
                    _date_text[i].GetComponent<UILabel>().color = new Color(0.52f, 0.26f, 0f);
                    _date_text[i].GetComponent<UILabel>().fontSize = 45;
                }
                else
                {
                    _btn_date_tab[i].GetComponent<UISprite>().depth = 15;
                    _btn_date_tab[i].GetComponent<BoxCollider>().enabled = true;
                    _btn_date_tab[i].transform.localPosition = new Vector3(_btn_date_tab[i].transform.localPosition.x, 198.52f, _btn_date_tab[i].transform.localPosition.z);
                    _btn_date_tab[i].GetComponent<UISprite>().SetDimensions(221, 88);
                    _btn_date_tab[i].GetComponent<UISprite>().color = Color.white;
                    _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_1";
                    _date_light[i].SetActive(false);
                    _date_text[i].GetComponent<UILabel>().color = new Color(1f, 0f, 0f);
                    _date_text[i].GetComponent<UILabel>().fontSize = 55;
                }
            }
            else if (i > day)
            {
                _btn_date_tab[i].GetComponent<UISprite>().depth = i * 2 + 1;
                _btn_date_tab[i].GetComponent<BoxCollider>().enabled = false;
                _btn_date_tab[i].transform.localPosition = new Vector3(_btn_date_tab[i].transform.localPosition.x, 193.2999f, _btn_date_tab[i].transform.localPosition.z);
                _btn_date_tab[i].GetComponent<UISprite>().SetDimensions(213, 72);
                _btn_date_tab[i].GetComponent<UISprite>().color = new Color(0.78f, 0.78f, 0.78f);
                _btn_date_tab[i].GetComponent<UISprite>().spriteName = "beer_page_2";
                _date_light[i].SetActive(false);
                _date_text[i].GetComponent<UILabel>().color = new Color(0.39f, 0.39f, 0.39f);
                _date_text[i].GetComponent<UILabel>().fontSize = 45;
            }
			// Example: with start time 0:00 and day 4, tab 0 shows the date four days before the
			// current UTC+8 date.
			DateTime dt = DateTime.UtcNow.AddMinutes(-_activity_start_minute).AddHours(8 - _activity_start_hour).AddDays(i - day);//修改為用UTC換算日期
            _date_text[i].GetComponent<UILabel>().text = string.Format("{0}/{1}",dt.Month,dt.Day);
        }

        // The countdown is shown only while the current day is selected and time remains.
        // Otherwise the ended caption appears.
        if (chooseDate == day && dwRemainSecn >= 0)
        {
            _left_time.SetActive(true);
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.2745f, 0.1019f, 0f);
				_left_time_text.GetComponent<UILabel>().color = new Color(1f, 0.9607f, 0f);
                _left_time_text.GetComponent<UILabel>().text = "QUEST END IN:";
            }
            else
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -241f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.2745f, 0.1019f, 0f);
				_left_time_text.GetComponent<UILabel>().color = new Color(1f, 0.9607f, 0f);
                _left_time_text.GetComponent<UILabel>().text = "剩餘收集時間:";
            }
        }
        else
        {
            _left_time.GetComponent<UILabel>().text = string.Empty;
            _left_time.SetActive(false);
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.7647f, 0f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                _left_time_text.GetComponent<UILabel>().text = "QUEST ENDED";
            }
            else
            {
                _left_time_text.transform.localPosition = new Vector3(381f, -282f, -39f);
                _left_time_text.GetComponent<UILabel>().effectColor = new Color(0.7647f, 0f, 0f);
                _left_time_text.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                _left_time_text.GetComponent<UILabel>().text = "活動已結束";
            }
        }
    }

    /// <summary>
    /// Resets the board for a new set of values. All 16 cells become clickable, labels transparent,
    /// traces empty and boxes hidden, and the reveal, colour and box counters return to zero.
    /// cAccuID is not stored.
    /// </summary>
    void createScratchGame(int cAccuID,double[] fData)
    {
        fScratchData = fData;
        for (int i = 0; i < _btn_scratch.Length; i++)
        {
            _btn_scratch[i].GetComponent<BoxCollider>().enabled = true;
            _award[i].GetComponent<UILabel>().color = new Color(0f, 0f, 0f, 0f);
            for (int j = 0; j < 6; j++)
            {
                _trace[i, j].GetComponent<UISprite>().fillAmount = 0.0f;
            }
        }
        for (int i = 0; i < _box.Length; i++)
        {
            _box[i].SetActive(false);
        }
        // Sized to the palette, so each distinct value has a slot for its colour.
        fTempAward = new double[AWARD_COLOR.Length];
        scratchCount = 0;
        colorCount = 0;
        boxCount = 0;
    }
    /// <summary>
    /// Reveals the next value into clicked cell i. Values follow click order, not cell index.
    /// Clicks after the last value are ignored.
    /// </summary>
    void scratch(int i)
    {
        if (scratchCount >= fScratchData.Length)
        {
            return;
        }
        _btn_scratch[i].GetComponent<BoxCollider>().enabled = false;
        _award[i].GetComponent<UILabel>().text = GMethod.conversionCash(fScratchData[scratchCount], 0);
        bool _colorSame = true;
        // A value seen before reuses its colour. Example: values [100, 50, 100] get colour indexes
        // 0, 1 and 0.
        for (int j = 0; j < colorCount; j++)
        {
            if (fScratchData[scratchCount] == fTempAward[j])
            {
                _colorSame = false;
                _award[i].GetComponent<UILabel>().color = AWARD_COLOR[j];
                break;
            }
        }
        if (_colorSame)
        {
            _award[i].GetComponent<UILabel>().color = AWARD_COLOR[colorCount];
            fTempAward[colorCount] = fScratchData[scratchCount];
            colorCount++;
        }
        _award[i].GetComponent<TweenAlpha>().enabled = true;
        for (int j = 0; j < 6; j++)
        {
            _trace[i, j].GetComponent<TweenFilled>().enabled = true;
        }
        // Exact double comparison with the last element. The final reveal always matches itself,
        // so at least one box is placed.
        if (fScratchData[scratchCount] == fScratchData[fScratchData.Length - 1])
        {
            _box[boxCount].transform.localPosition = new Vector3(_btn_scratch[i].transform.localPosition.x, _btn_scratch[i].transform.localPosition.y, -15f);
            boxCount++;
        }
        scratchCount++;
        // After the last reveal all boxes appear, and endScratch runs three seconds later through
        // a zero-length HOTween delay.
        if (scratchCount == fScratchData.Length)
        {
            for (int j = 0; j < _box.Length; j++)
            {
                _box[j].SetActive(true);
            }
            HOTween.To(this, 0.0f, new TweenParms().Prop("tweenTime", 0).Delay(3f).OnComplete(endScratch));
        }
    }
    /// <summary>
    /// Sends SCRATCH_SUPPLY with the current chooseAccu, the same value SCRATCH_GET last sent.
    /// </summary>
    void endScratch()
    {
        Debug.Log("endScratch : " + chooseAccu);
        cs_net_sender.getInstance.sendClientAction((uint)ActivityDef.CLIENT_ACTION_KIND.SCRATCH,
            (int)ActivityDef.CLIENT_ACTION_CONTENT_KIND.SCRATCH_SUPPLY, chooseAccu);
    }
	/// <summary>
	/// Releases the running game through the manager, but only if Go was pressed.
	/// </summary>
	void clearScratch()
	{
		if(isGoActivity)
		{
			_activity_mag.goActivity(null);
		}
	}
    #endregion


    #region ===================== 瓶身抽抽樂 ========================


    /// <summary>
    /// Week-icon clicks. A tab switches group only when the other group is active, so clicking the
    /// active tab returns false. A reward button sends its combined id. Example: in BigBet (1),
    /// button index 0 gives 1*8 + 2 = 10.
    /// </summary>
    bool weekIconsOnClick(aNguiEvent e)
    {
        // tab按鈕
        if (e.fromGameObj.Equals(_tab1))
        {
            if (_now_group == GroupNo.BigBet)
            {
                ChangeGroup(GroupNo.SmallBet);
                return true;
            }
        }
        else if (e.fromGameObj.Equals(_tab2))
        {
            if (_now_group == GroupNo.SmallBet)
            {
                ChangeGroup(GroupNo.BigBet);
                return true;
            }
        }
        else // 獎項按鈕
        {
            for (int i = 0; i < _buttonList.Count; ++i)
            {
                if (e.fromGameObj.Equals(_buttonList[i]))
                {
                    int compressID = (int)_now_group * GetAllAccuItemNumber() + GetAccuIDByIndex(i);
                    sendGetRewardPackage(compressID);
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// Same as clearScratch, for the week kind.
	/// </summary>
	void clearWeekIcons()
	{
		if(isGoActivity)
		{
			_activity_mag.goActivity(null);
		}
	}

    /// <summary>
    /// Group index used in combined ids: SmallBet is 0 and BigBet is 1. None (-1) is the state
    /// before the first ChangeGroup.
    /// </summary>
    public enum GroupNo
    {
        None = -1,
        SmallBet,
        BigBet,

    }


    /// <summary>
    /// Combined ids use this count as the group stride, so the two groups map to separate id
    /// ranges.
    /// </summary>
    public int GetAllAccuItemNumber() { return _accu_id_map.Length; }
    /// <summary>
    /// Maps button index to item id. Example: button index 0 is item 2, and index 7 is item 1.
    /// </summary>
    private int[] _accu_id_map = new int[] { 2, 6, 7, 8, 5, 4, 3, 1 };
    /// <summary>
    /// Indexes outside 0..WEEKIICON_TOTAL-1 return the DEFAULT id. Indexes inside that range must
    /// also fit the eight-entry map.
    /// </summary>
    private int GetAccuIDByIndex(int index)
    {
        if (index < 0 || index >= (int)ActivityDef.ACT_ACCU_ID.WEEKIICON_TOTAL)
        {
            return (int)ActivityDef.ACT_ACCU_ID.DEFAULT;
        }

        return _accu_id_map[index];
    }

    /// <summary>
    /// One counter's state. It starts at count 0, max 999 and no reward, until Update overwrites
    /// all three.
    /// </summary>
    class AccuData
    {
        private int _curCount = 0;
        private int _maxCount = 999;
        private int _getReward = 0;

        public AccuData()
        {

        }

        public void Update(int cur, int max, int getReward)
        {
            _curCount = cur;
            _maxCount = max;
            _getReward = getReward;
        }


        /// <summary>
        /// True only when the reward has not been taken and the count has reached or passed the
        /// max.
        /// </summary>
        public bool CheckGetReward()
        {
            if (IsGotReward())
            {
                return false;
            }

            return (_curCount >= _maxCount) ? true : false;
        }

        /// <summary>
        /// Any positive flag counts as taken.
        /// </summary>
        public bool IsGotReward()
        {
            return (_getReward > 0) ? true : false;
        }


        // =================================


        public int GetCurCount()
        {
            return _curCount;
        }
        public int GetMaxCount()
        {
            return _maxCount;
        }
    }

    /// <summary>
    /// Counters keyed by combined id (group*8 + item id).
    /// </summary>
    private Dictionary<int, AccuData> _accuDataDict = new Dictionary<int, AccuData>();
    /// <summary>
    /// A missing id is created with the ActivityDef default counts and stored. Reading an id
    /// therefore also adds it.
    /// </summary>
    AccuData GetAccuData(int id)
    {
        if (_accuDataDict.ContainsKey(id))
        {
            return _accuDataDict[id];
        }

        AccuData newData = new AccuData();
        newData.Update((int)ActivityDef.ACT_ACCU_DEFAULT_COUNT.CUR, (int)ActivityDef.ACT_ACCU_DEFAULT_COUNT.MAX, (int)ActivityDef.ACT_ACCU_REWARD.NOTGET);
        _accuDataDict[id] = newData;

        return newData;
    }

    /// <summary>
    /// Creates the entry if needed, then overwrites its count, max and flag.
    /// </summary>
    void UpdateAccuData(int id, int curCount, int maxCount, int getReward)
    {
        AccuData data = GetAccuData(id);
        data.Update(curCount, maxCount, getReward);
    }

    /// <summary>
    /// Checks locally that the reward can be claimed, then sends SCRATCH_SUPPLY with the combined
    /// id.
    /// </summary>
    void sendGetRewardPackage(int id)
    {
        AccuData data = GetAccuData(id);
        if (!data.CheckGetReward())
        {
            return;
        }

        cs_net_sender.getInstance.sendClientAction((uint)ActivityDef.CLIENT_ACTION_KIND.SCRATCH, (int)ActivityDef.CLIENT_ACTION_CONTENT_KIND.SCRATCH_SUPPLY, id);
    }

    /// <summary>
    /// Binds buttons button1..button8 and check marks complete1..complete8, skipping any that are
    /// missing. The lists are only appended to, which works because SetupActivity calls this once
    /// per build. Index i of both lists must match index i of _accu_id_map.
    /// </summary>
    void setupWeekIconsUI()
    {
        for (int i = 0; i < GetAllAccuItemNumber(); i++)
        {
            GameObject btn = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/button{0}", i + 1));
            if (btn)
            {
                _buttonList.Add(btn);
            }

            GameObject completePanel = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/CompletePanel/complete{0}", i + 1));
            if (completePanel)
            {
                _completeList.Add(completePanel);
            }
        }

        _tab1 = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/middleLayer/tab1"));
        _tab2 = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/middleLayer/tab2"));
        _remain_time = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/bottomLayer/remain_time"));
        _activity_date = this.bindGameObject(string.Format("content_panel/page_1/date_text"));
        _tab1_title = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/middleLayer/tab1_title"));
        _tab2_title = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/middleLayer/tab2_title"));
        _tab1_bg = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/middleLayer/tab1/Background"));
        _tab2_bg = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/middleLayer/tab2/Background"));
        _collection_title = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/blockList/title"));
        _remain_time_title = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/bottomLayer/remain_time_title"));
        _block1_text = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/blockList/block1_text"));
        _block2_text = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/blockList/block2_text"));
        _block3_text = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/blockList/block3_text"));
        _block4_text = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/blockList/block4_text"));

        // Atlas first, then language sprites and pixel-perfect sizing, so sizes come from the new
        // atlas.
        this.SetupAtlas("_weekicon_");

        this.SetupLanguage();
        // Needs _activity_date bound and _remainSecond already set by notifyEventOpen.
        calculateDate();
        _setup_complete = true;

        ShowWeekIconsUI();	// 剛打開UI會有亂浮的 Button

		UIPanel contentPanel = bindGameObject("content_panel").gameObject.GetComponent<UIPanel>();
		UIPanel completePanelPanel = bindGameObject( string.Format("content_panel/page_1/obj_dl_atlas/buttonList/CompletePanel")).gameObject.GetComponent<UIPanel>();
		// Offsets the CompletePanel's UIPanel depth by content_panel's depth, keeping the check
		// marks above the content panel.
		completePanelPanel.depth += contentPanel.depth;
    }

    /// <summary>
    /// Loads the atlas bundle named by the key plus rule parameter 1 (for example "_scratch_" + 3
    /// gives "_scratch_3"). It assigns that atlas to every UISprite under obj_dl_atlas, including
    /// inactive ones.
    /// </summary>
    void SetupAtlas(string nameKey)
    {
        GameObject atlasRootObj = this.bindGameObject("content_panel/page_1/obj_dl_atlas");
        UISprite[] spriteList = atlasRootObj.GetComponentsInChildren<UISprite>(true);
        int atlasYear = cs_main.getInstance.getCsActivityManager.GetActiviteData.getRuleParam(1);
        UIAtlas atlas = cs_main.getInstance.getCsAM.getUIAssetbundle(nameKey + atlasYear).GetComponent<UIAtlas>();
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("atlas = " + atlas.name);
        }
        for (int i = 0; i < spriteList.Length; i++)
        {
            spriteList[i].atlas = atlas;
        }
    }

    /// <summary>
    /// Skipped until setup completes. Otherwise it always resets to the SmallBet group and redraws
    /// the timer.
    /// </summary>
    void ShowWeekIconsUI()
    {
        if (!_setup_complete)
        {
            return;
        }

        ChangeGroup(GroupNo.SmallBet);
        UpdateRemainTime();
    }

    /// <summary>
    /// Selects "_us" or "_tw" title sprites by language. MakePixelPerfect then resizes every sprite
    /// under obj_dl_atlas to its atlas size after the names have changed.
    /// </summary>
    void SetupLanguage()
    {
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            _tab1_title.GetComponent<UISprite>().spriteName = "c1_title_us";
            _tab2_title.GetComponent<UISprite>().spriteName = "c2_title_us";
            _remain_time_title.GetComponent<UISprite>().spriteName = "time_us";
            _collection_title.GetComponent<UISprite>().spriteName = "c_text_us";
            _collection_title.transform.localPosition = new Vector3(110f, 168f, 0f);
        }
        else
        {
            _tab1_title.GetComponent<UISprite>().spriteName = "c1_title_tw";
            _tab2_title.GetComponent<UISprite>().spriteName = "c2_title_tw";
            _remain_time_title.GetComponent<UISprite>().spriteName = "time_tw";
        }

        GameObject atlasRootObj = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas"));
        UISprite[] spriteList = atlasRootObj.GetComponentsInChildren<UISprite>(true);

        foreach (UISprite sprite in spriteList)
        {
            sprite.MakePixelPerfect();
        }
    }

    // 變換group
    private GroupNo _now_group = GroupNo.None;
    /// <summary>
    /// Stores the group, redraws the background, tabs and titles for it, then refreshes every
    /// button. Tab layering comes from depth (3 above 1), and tab2 is mirrored by a -1 x-scale in
    /// BigBet. The None group changes no sprites but still refreshes the buttons.
    /// </summary>
    void ChangeGroup(GroupNo newGroup)
    {
        _now_group = newGroup;

        GameObject bg = this.bindGameObject(string.Format("content_panel/page_1/obj_dl_atlas/buttonList/bg"));
        if ((int)_now_group == (int)ActivityDef.ACT_ACCU_GROUP.ACCUGROUP_0)
        {
            bg.GetComponent<UISprite>().spriteName = "c1_back_1";
            _tab1_bg.GetComponent<UISprite>().spriteName = "c_back_b1";
            _tab2_bg.GetComponent<UISprite>().spriteName = "c_back_b2";

            _tab1_bg.GetComponent<UISprite>().depth = 3;
            _tab2_bg.GetComponent<UISprite>().depth = 1;

            _tab2.transform.localPosition = new Vector3(275f, 105f, -20f);
            _tab2.transform.localScale = new Vector3(1, 1, 1);
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _block1_text.GetComponent<UISprite>().spriteName = "c1_number_us_1";
                _block2_text.GetComponent<UISprite>().spriteName = "c1_number_us_2";
                _block3_text.GetComponent<UISprite>().spriteName = "c1_number_us_3";
                _block4_text.GetComponent<UISprite>().spriteName = "c1_number_us_4";
                _collection_title.GetComponent<UISprite>().spriteName = "c_text_us";
                _collection_title.GetComponent<UISprite>().SetDimensions(700, 45);
                _collection_title.transform.localPosition = new Vector3(110f, 173f, 0f);
            }
            else
            {
                _block1_text.GetComponent<UISprite>().spriteName = "c1_number_tw_1";
                _block2_text.GetComponent<UISprite>().spriteName = "c1_number_tw_2";
                _block3_text.GetComponent<UISprite>().spriteName = "c1_number_tw_3";
                _block4_text.GetComponent<UISprite>().spriteName = "c1_number_tw_4";
                _collection_title.GetComponent<UISprite>().spriteName = "c_text_tw";
                _collection_title.GetComponent<UISprite>().SetDimensions(387, 37);
                _collection_title.transform.localPosition = new Vector3(256f, 168f, 0f);
            }
        }
        else if (_now_group == GroupNo.BigBet)
        {
            bg.GetComponent<UISprite>().spriteName = "c2_back";
            _tab1_bg.GetComponent<UISprite>().spriteName = "c_back_b2";
            _tab2_bg.GetComponent<UISprite>().spriteName = "c_back_b1";

            _tab1_bg.GetComponent<UISprite>().depth = 1;
            _tab2_bg.GetComponent<UISprite>().depth = 3;

            _tab2.transform.localPosition = new Vector3(269f, 113f, -20f);
            _tab2.transform.localScale = new Vector3(-1, 1, 1);
            if (Localization.language != "Chinese" && Localization.language != "Simplified")
            {
                _block1_text.GetComponent<UISprite>().spriteName = "c2_number_us_1";
                _block2_text.GetComponent<UISprite>().spriteName = "c2_number_us_2";
                _block3_text.GetComponent<UISprite>().spriteName = "c2_number_us_3";
                _block4_text.GetComponent<UISprite>().spriteName = "c2_number_us_4";
                _collection_title.GetComponent<UISprite>().spriteName = "c_text_us_r235_g213_b172";
                _collection_title.GetComponent<UISprite>().SetDimensions(700, 45);
                _collection_title.transform.localPosition = new Vector3(110f, 173f, 0f);
            }
            else
            {
                _block1_text.GetComponent<UISprite>().spriteName = "c2_number_tw_1";
                _block2_text.GetComponent<UISprite>().spriteName = "c2_number_tw_2";
                _block3_text.GetComponent<UISprite>().spriteName = "c2_number_tw_3";
                _block4_text.GetComponent<UISprite>().spriteName = "c2_number_tw_4";
                _collection_title.GetComponent<UISprite>().spriteName = "c_text_tw_r235_g213_b172";
                _collection_title.GetComponent<UISprite>().SetDimensions(387, 37);
                _collection_title.transform.localPosition = new Vector3(256f, 168f, 0f);
            }
        }

        for (int i = 0; i < _buttonList.Count; ++i)
        {
            RefreshBtn(i);
        }

    }

    /// <summary>
    /// Shows the seven-day window in UTC. It starts at the server time minus the elapsed part of
    /// the week and ends at the server time plus the remaining seconds. Example: with 86400
    /// remaining, it starts 518400 seconds ago and ends one day ahead. Ticks are seconds times 10^7
    /// added to the 1970 epoch.
    /// </summary>
    private void calculateDate()
    {
        const uint seconds_of_week = 7 * 24 * 60 * 60;

        uint firstDay = cs_main.getInstance.ServerTime - (seconds_of_week - (uint)_remainSecond);
        uint lastDay = cs_main.getInstance.ServerTime + (uint)_remainSecond;

        const long UNIX_EPOCH_TICKS = 621355968000000000L; //new DateTime(1970, 1, 1, 0, 0, 0).Ticks
        DateTime firstDT = new DateTime((long)(firstDay) * 10000000L + UNIX_EPOCH_TICKS);
        DateTime lastDT = new DateTime((long)(lastDay) * 10000000L + UNIX_EPOCH_TICKS);
        string dateStr = string.Format("{0}/{1}/{2}~{3}/{4}/{5}", firstDT.Year, firstDT.Month, firstDT.Day, lastDT.Year, lastDT.Month, lastDT.Day);

        _activity_date.GetComponent<UILabel>().text = dateStr;
    }

    /// <summary>
    /// Removes at most one second per call. The accumulator is reset to 0 rather than reduced, so
    /// any fraction beyond one second is dropped. The countdown stops at zero.
    /// </summary>
    private void DecRemainTime()
    {
        if (_remainSecond <= 0)
        {
            return;
        }

        _tempTime += Time.deltaTime;
        if (_tempTime >= 1.0f)
        {
            _tempTime = 0f;

            SetRemainTime(_remainSecond - 1);
        }
    }

    /// <summary>
    /// Clamps to zero so the label switches to the ended text instead of showing a negative time.
    /// </summary>
    void SetRemainTime(int newRemainTime)
    {
        if (newRemainTime > 0)
        {
            _remainSecond = newRemainTime;
        }
        else
        {
            _remainSecond = 0;
        }
        UpdateRemainTime();

    }

    /// <summary>
    /// Shows the formatted time while seconds remain. Otherwise it shows the fixed English "QUEST
    /// ENDED" in every language.
    /// </summary>
    void UpdateRemainTime()
    {
        if (_remainSecond > 0)
        {
            _remain_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(_remainSecond);
        }
        else
        {
            _remain_time.GetComponent<UILabel>().text = "QUEST ENDED";
        }
    }


    /// <summary>
    /// Draws one reward button from the counter of the current group and item. Below the max it
    /// shows "current/max", with the button disabled and no check mark. At or above the max and
    /// unclaimed, the button is enabled. Once claimed, the check mark shows, the button is disabled
    /// and the c3_btn background is used.
    /// </summary>
    void RefreshBtn(int index)
    {
        int compressID = (int)_now_group * GetAllAccuItemNumber() + GetAccuIDByIndex(index);
        AccuData data = GetAccuData(compressID);
        int curCount = data.GetCurCount();
        int maxCount = data.GetMaxCount();
        bool getReward = data.IsGotReward();

        bool isSpanish = false;
        if (Localization.language != "Chinese" && Localization.language != "Simplified")
        {
            isSpanish = true;
        }

        GameObject textObj = _buttonList[index].transform.Find("Label").gameObject;
        UILabel textLabel = textObj.GetComponent<UILabel>();
        GameObject btnBgObj = _buttonList[index].transform.Find("Background").gameObject;
        UISprite btnBgSprite = btnBgObj.GetComponent<UISprite>();
        GameObject completeObj = _completeList[index];
        bool isReceiveEnable = false;
        bool isCompleteEnable = false;
        if (curCount < maxCount)
        {
            textLabel.text = string.Format("{0}/{1}", curCount, maxCount);
            textLabel.color = new Color(255f, 255f, 0f, 255f);
        }
        else // curCount ==maxCount
        {
            if (isSpanish)
            {
                textLabel.text = cs_xml_data.getInstance.getStr(141);
            }
            else
            {
                textLabel.text = cs_xml_data.getInstance.getStr(141);
            }
            textLabel.color = new Color(255f, 255f, 255f, 255f);

            // 沒領過要可按
            if (!getReward)
            {
                isReceiveEnable = true;
            }
            // 算領或沒領，再判斷要不要秀 打勾的
            isCompleteEnable = !isReceiveEnable;
        }

        // 秀打勾
        completeObj.SetActive(isCompleteEnable);

        // 按鍵是否可按（領過/沒領過）
        _buttonList[index].GetComponent<UIButton>().isEnabled = isReceiveEnable;

        // 背景
        if (isCompleteEnable)
        {
            btnBgSprite.spriteName = "c3_btn";
        }
        else
        {
            if (_now_group == GroupNo.BigBet)
            {
                btnBgSprite.spriteName = "c2_btn";
            }
            else if ((int)_now_group == (int)ActivityDef.ACT_ACCU_GROUP.ACCUGROUP_0)
            {
                btnBgSprite.spriteName = "c1_btn";
            }
        }

    }

    // ngui_widget
    List<GameObject> _buttonList = new List<GameObject>();
    /// <summary>
    /// Parallel to _buttonList and indexed the same way. RefreshBtn reads both at the same index.
    /// </summary>
    List<GameObject> _completeList = new List<GameObject>();

    
    #endregion
	#endregion
}
