/*
 * Drives a lobby friends panel with three tabs: searching for a player by ID, deleting friends
 * from a sortable list, and answering incoming friend requests that arrive as gifts. The
 * constructor subscribes to the SNS-info and gift observers. V_OnNguiBridge turns their
 * notifications into showing the panel, rebuilding the friend list, or adding and removing request
 * rows. V_OnNguiWndEvent first handles the close button and the three tabs, then routes other
 * clicks by _current_page. RefreshPage is the one path for changing tabs, and _current_page is the
 * state every tab helper shares. Closing runs a shrink tween whose completion resets every page
 * and returns to the search tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using Holoville.HOTween;

/// <summary>
/// The panel is built from the prefab named in the constructor. Every GameObject field below is
/// bound by path in V_Create, so the other methods assume V_Create has already run.
/// </summary>
public class cs_ngui_friends_menu : cs_ngui_base
{
    private GameObject _tween = null;
    private GameObject _btn_x = null;

    /// <summary>
    /// The tab buttons and the page roots share one index, the _PAGE_* constants. Tab i therefore
    /// always switches to page i.
    /// </summary>
    private GameObject[] _btn_main_tab = new GameObject[3];
    private GameObject[] _obj_page = new GameObject[3];

    private const int _PAGE_SEARCH_FRIEND = 0;
    private const int _PAGE_DELETE_FRIEND = 1;
    private const int _PAGE_FRIEND_REQUEST = 2;

    /// <summary>
    /// Stays -1 until V_Create sets the search page. FriendsMenuSwitchTab uses it as an index into
    /// _btn_main_tab, so it must hold a valid page before any tab refresh.
    /// </summary>
    private int _current_page = -1;

    private GameObject _obj_SF_input = null;
    private GameObject _btn_SF_ok = null;
    private UILabel _label_SF_search_id = null;
    private UILabel _label_SF_title = null;
    /// <summary>
    /// Read once in V_Create. Searchfriend compares it with the typed ID after dashes are removed,
    /// so the player cannot search for themselves.
    /// </summary>
    private string _my_GID = string.Empty;

    private GameObject _btn_DF_delete = null;
    private GameObject[] _btn_DF_sort = new GameObject[2];
    private GameObject _obj_DF_friend_info = null;
    private GameObject _obj_DF_friend_info_face = null;
    private GameObject _obj_DF_scroll_friend = null;
    private GameObject _obj_DF_scroll_friend_bar = null;
    private const int _SORT_TYPE_LEVEL = 0;
    private const int _SORT_TYPE_TIME = 1;
    /// <summary>
    /// -1 means no sort has been chosen yet. ShowFriendList then keeps roster order, and
    /// ShowFriendInfo leaves the info label unchanged.
    /// </summary>
    private int _current_sort_type = -1;
    /// <summary>
    /// Holds the GIDs of the rows ticked for deletion, in click order and capped at
    /// _SELECT_DEL_FRIENDS_MAX. InitFriendList clears it on every rebuild, so it never refers to
    /// rows that no longer exist.
    /// </summary>
    private List<string> _select_delete_friend_list = new List<string>();
    private List<uint> _allFriendRoster = null;
    /// <summary>
    /// Holds the rows in display order. The click loop and SelectFriend both rely on a buffer index
    /// matching the row's on-screen slot.
    /// </summary>
    private List<FriendItem> _friend_item_buffer = null;
    private const int _SELECT_DEL_FRIENDS_MAX = 20;
    /// <summary>
    /// Serves both as the cap on roster entries read and as the vertical spacing of rows in pixels.
    /// Row i sits at y = -50 - 100*i, and the content height is 100 per row.
    /// </summary>
    private const int _SHOW_FRIENDS_MAX_NUM = 100;


    private GameObject _obj_FR_no_friend_request = null;
    private GameObject _obj_FR_scroll_request = null;
    private GameObject _obj_FR_scroll_request_bar = null;
    private GameObject _obj_FR_scroll_request_content = null;
    private GameObject _obj_FR_scroll_request_content_bg = null;
    private UIWidget _obj_FR_scroll_request_content_widget = null;
    /// <summary>
    /// Once this many request rows are shown, AddReceiveFriendRequestToList ignores further
    /// requests until a row is removed.
    /// </summary>
    private readonly int _MAX_SHOW_GIFT = 10;
    /// <summary>
    /// Request row i sits at y = -60 - 120*i. For example, the third row (i = 2) is placed at -300,
    /// and each background stripe uses the same slot positions.
    /// </summary>
    private readonly float _obj_FR_request_init = -60.0f;
    private readonly float _obj_FR_request_space = 120.0f;
    /// <summary>
    /// Both lists are null until the first request row is created, and InitReceiveFriendRequestList
    /// sets them back to null. The background list holds one stripe object per shown row, ordered
    /// by slot rather than by request.
    /// </summary>
    private List<FriendRequestGift> _receive_friend_request_gift_buffer = null;
    private List<GameObject> _receive_friend_request_gift_buffer_bg = null;
    /// <summary>
    /// Records the number of request rows when the request page was last initialised.
    /// ShowFriendsMenu compares it with the current row count to decide whether to open straight on
    /// the request tab.
    /// </summary>
    private int _friend_request_gift_count= 0;


    /// <summary>
    /// Sets the prefab path and registers with both observers, so their notifications reach
    /// V_OnNguiBridge.
    /// </summary>
    public cs_ngui_friends_menu()
        : base(false, false)
    {
        _prefabName = "lobby/panel_friends_menu";
        _pixelPerfect = false;
        attachObesrvCb(SNSInfoObs.Instance);
        attachObesrvCb(GiftObs.Instance);
    }

	/// <summary>
	/// Returns the live selection list itself, not a copy, so callers see later selection changes.
	/// </summary>
	public List<string> GetSelectDeleteFriends {
		get {
            return _select_delete_friend_list;
		}
	}

    // Use this for initialization
    protected override void V_Create()
    {
        // Binds every child by hierarchy path. The labels that never change are filled in here
        // from the string table.
        _tween = bindGameObject("object_tween_friends_menu");
        _btn_x = bindGameObject("object_tween_friends_menu/button_x");

        _btn_main_tab[0] = bindGameObject("object_tween_friends_menu/button_add_friend");
        _btn_main_tab[1] = bindGameObject("object_tween_friends_menu/button_delete_friend");
        _btn_main_tab[2] = bindGameObject("object_tween_friends_menu/button_friend_request");

        _obj_page[0] = bindGameObject("object_tween_friends_menu/object_search_friend");
        _obj_page[1] = bindGameObject("object_tween_friends_menu/object_delete_friend");
        _obj_page[2] = bindGameObject("object_tween_friends_menu/object_friend_request");

        _btn_SF_ok = bindGameObject("object_tween_friends_menu/object_search_friend/button_ok");
        _label_SF_search_id = bindLabel("object_tween_friends_menu/object_search_friend/Input/label");

        _my_GID = cs_player_self_data.getInstance.GID;

        _label_SF_title = bindLabel("object_tween_friends_menu/object_search_friend/label_title");
        _label_SF_title.text = cs_xml_data.getInstance.getStr(7010);


        _btn_DF_delete = bindGameObject("object_tween_friends_menu/object_delete_friend/button_delete");
        _btn_DF_delete.transform.Find("label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(7018);

        _btn_DF_sort[(int)_SORT_TYPE_LEVEL] = bindGameObject("object_tween_friends_menu/object_delete_friend/button_lv_sort");
        _btn_DF_sort[(int)_SORT_TYPE_LEVEL].transform.Find("label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(1286);

        _btn_DF_sort[(int)_SORT_TYPE_TIME] = bindGameObject("object_tween_friends_menu/object_delete_friend/button_time_sort");
        _btn_DF_sort[(int)_SORT_TYPE_TIME].transform.Find("label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(1285);
        _obj_DF_friend_info = bindGameObject("object_tween_friends_menu/object_delete_friend/obj_friend_info");
        _obj_DF_friend_info_face = bindGameObject("object_tween_friends_menu/object_delete_friend/obj_friend_info/sprite_face");
        _obj_DF_scroll_friend = bindGameObject("object_tween_friends_menu/object_delete_friend/scroll_friend");
        _obj_DF_scroll_friend_bar = bindGameObject("object_tween_friends_menu/object_delete_friend/scroll_friend_bar");


        _obj_FR_no_friend_request = bindGameObject("object_tween_friends_menu/object_friend_request/obj_no_friend_request");
        _obj_FR_no_friend_request.transform.Find("label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(7028);
        _obj_FR_scroll_request = bindGameObject("object_tween_friends_menu/object_friend_request/scroll_view_request");
        _obj_FR_scroll_request_bar = bindGameObject("object_tween_friends_menu/object_friend_request/scroll_bar_request");
        _obj_FR_scroll_request_content = bindGameObject("object_tween_friends_menu/object_friend_request/scroll_view_request/content");
        _obj_FR_scroll_request_content_bg = bindGameObject("object_tween_friends_menu/object_friend_request/scroll_view_request/content/content_bg");
        _obj_FR_scroll_request_content_widget = _obj_FR_scroll_request_content.GetComponent<UIWidget>();

        // The panel starts on the search page but hidden. It is shown only when the SNS-info
        // notification reaches ShowFriendsMenu.
        setOrder(DefNguiOrder.FRIENDS_MENU);
        _current_page = _PAGE_SEARCH_FRIEND;
        RefreshPage(_current_page);
        visible = false;



    }

    /// <summary>
    /// Consumes every click by returning true, including clicks that match nothing. Any other event
    /// kind returns false and is passed on.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_x))
            {
                HideFriendsMenu();
            }
            else if (e.fromGameObj.Equals(_btn_main_tab[0]))
            {
                RefreshPage(_PAGE_SEARCH_FRIEND);
            }
            else if (e.fromGameObj.Equals(_btn_main_tab[1]))
            {
                // The current sort is passed along. Before any sort has been chosen it is -1, and
                // in that case SwitchFriendList ticks no sort button.
                RefreshPage(_PAGE_DELETE_FRIEND,_current_sort_type);
            }
            else if (e.fromGameObj.Equals(_btn_main_tab[2]))
            {
                // Sends a gift query, then switches the tab immediately. The page is built from
                // whatever request rows are already buffered.
                cs_net_sender_gift.getInstance.sendCmdQueryGift();
                RefreshPage(_PAGE_FRIEND_REQUEST);
            }
            else
            {
                // Clicks that are not on a tab or the close button are read against the current
                // page only. A button on a hidden page therefore has no effect.
                switch (_current_page)
                {
                    case _PAGE_SEARCH_FRIEND:
                        if (e.fromGameObj.Equals(_btn_SF_ok))
                        {
                            Searchfriend();
                        }
                        break;
                    case _PAGE_DELETE_FRIEND:
                        if (e.fromGameObj.Equals(_btn_DF_sort[_SORT_TYPE_LEVEL]))
                        {
                            SwitchFriendList(_SORT_TYPE_LEVEL);
                        }
                        else if(e.fromGameObj.Equals(_btn_DF_sort[_SORT_TYPE_TIME]))
                        {
                            SwitchFriendList(_SORT_TYPE_TIME);
                        }
                        else if(e.fromGameObj.Equals(_btn_DF_delete))
                        {
                            // With nothing selected, the delete button does nothing. Otherwise it
                            // only raises a confirmation notice, and the selected GIDs stay in the
                            // list.
                            if (_select_delete_friend_list.Count > 0)
                            {
                                IsDeleteFriends();
                            }
                        }
                        else
                        {
                            // Each row's root object is compared with the click source, and the
                            // matching index is toggled.
                            for (int i = 0; i < _friend_item_buffer.Count; i++)
                            {
                                if (e.fromGameObj.Equals(_friend_item_buffer[i].GetObj))
                                {
                                    SelectFriend(i);
                                }
                            }
                        }

                        break;
                    case _PAGE_FRIEND_REQUEST:
                        // Accept and decline return right away. A removal triggered by them can
                        // change the list while this loop is running. The list is null until a
                        // request has been listed.
                        for (int i = 0; _receive_friend_request_gift_buffer != null && i < _receive_friend_request_gift_buffer.Count; i++)
                        {
                            if (e.fromGameObj.Equals(_receive_friend_request_gift_buffer[i].BtnYes))
                            {
                                cs_gift_recv_data GRData = _receive_friend_request_gift_buffer[i].GetGiftRecvData;
                                AgreeReceiveFriendRequestGift(GRData);
                                return true;
                            }
                            else if (e.fromGameObj.Equals(_receive_friend_request_gift_buffer[i].BtnNo))
                            {
                                cs_gift_recv_data GRData = _receive_friend_request_gift_buffer[i].GetGiftRecvData;
                                DisagreeReceiveFriendRequestGift(GRData);
                                return true;
                            }
                        }
                        break;
                }
            }
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.SNS_INFO)
        {
            switch (notify_kind)
            {
                // The panel becomes visible only through this notification, which lets
                // ShowFriendsMenu choose the opening tab.
                case SNSInfoObs._DONE_SNS_INFO:
                    ShowFriendsMenu();
                    break;
                // After a deletion, the info label is cleared and the list is rebuilt with the
                // remembered sort. The sort ticks are not touched and still show that sort.
                case SNSInfoObs._DONE_SNS_DEL_FRIEND:
                    initDeleteFriend();
                    ShowFriendList(_current_sort_type);
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.GIFT)
        {
            switch (notify_kind)
            {
                // Removes every request row and stripe and sets both lists back to null. The
                // empty-list placeholder and the count snapshot are left unchanged.
                case GiftObs._NTF_DONE_GIFT:
                    InitReceiveFriendRequestList();
                    break;
                case GiftObs._NTF_RECEVIE_GIFT:
                    // A request arriving hides the placeholder before the row is appended. args[0]
                    // must be a cs_gift_recv_data.
                    _obj_FR_no_friend_request.SetActive(false);
                    AddReceiveFriendRequestToList((cs_gift_recv_data)args[0]);
                    break;
                case GiftObs._NTF_REMOVE_RECEIVE_GIFT:
                    // args[0] must be a boxed double gift ID. It selects the double overload of
                    // the removal method, not the index one.
                    removeReceiveFriendRequestGiftToList((double)args[0]);
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Visibility is applied by toggling the whole panel object.
        _panelGameObj.SetActive(isVisible);

    }

    protected override void V_Destroy()
    {

    }


    /// <summary>
    /// Hides every page and moves it far above the view. ShowPage later brings back only the chosen
    /// one.
    /// </summary>
    private void InitPage()
    {
        for (int i = 0; i < _obj_page.Length; ++i)
        {
            _obj_page[i].SetActive(false);
            _obj_page[i].transform.localPosition = new Vector3(0.0f, 5000.0f, 0.0f);
        }
    }

    /// <summary>
    /// The order matters here. ShowPage sets _current_page, and FriendsMenuSwitchTab reads it
    /// afterwards to light the right tab. When sortType keeps its default of -1, the delete page
    /// opens unsorted with no tick.
    /// </summary>
    private void RefreshPage(int nextPage, int sortType=-1)
    {
        InitPage();
        ShowPage(nextPage,sortType);
        FriendsMenuSwitchTab();
    }

    /// <summary>
    /// Opens on the request tab when more rows are buffered than at the last initFriendRequest. For
    /// example, with a snapshot of 2 and 3 buffered rows, the request tab is chosen; otherwise the
    /// last page is reopened.
    /// </summary>
    private void ShowFriendsMenu()
    {
        visible = true;
        if (_receive_friend_request_gift_buffer!=null && 
            _receive_friend_request_gift_buffer.Count > _friend_request_gift_count)
        {
            _current_page = _PAGE_FRIEND_REQUEST;
        }
        RefreshPage(_current_page);
        FriendsMenuShowEffect();
    }

    private void HideFriendsMenu()
    {
        FriendsMenuHideEffect();
    }

    private void FriendsMenuShowEffect()
    {
        // The menu grows from zero scale at the origin to full size at (570, 60) over 0.3 seconds.
        _tween.transform.localScale = Vector3.zero;
        _tween.transform.localPosition = Vector3.zero;

        HOTween.To(_tween.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(570.0f, 60.0f, 0.0f)).Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)));
    }

    private void FriendsMenuHideEffect()
    {
        // Shrinks back to the origin over 0.2 seconds. The panel is hidden only in CompleteHide,
        // after the tween ends.
        HOTween.To(_tween.transform, 0.2f, new TweenParms().Prop("localPosition", Vector3.zero).Prop("localScale", Vector3.zero).OnComplete(CompleteHide));
    }

    private void CompleteHide()
    {
        // Resets the pages before hiding, so the next opening starts from a clean search tab.
        leaveFriendMenu();
        visible = false;
    }

    /// <summary>
    /// Every tab is first greyed out at depth -1. The active tab then gets the "tab_on" sprite at
    /// depth 1, so it draws above its neighbours.
    /// </summary>
    private void FriendsMenuSwitchTab()
    {
        FriendsMenuTabAllPressGray();
		_btn_main_tab[_current_page].transform.Find("background").GetComponent<UISprite>().spriteName = "tab_on";
		_btn_main_tab[_current_page].transform.Find("background").GetComponent<UISprite>().depth = 1;
    }

    private void FriendsMenuTabAllPressGray()
    {
        for (int i = 0; i < _btn_main_tab.Length; ++i)
        {
            _btn_main_tab[i].transform.Find("background").GetComponent<UISprite>().spriteName = "tab_off";
			_btn_main_tab[i].transform.Find("background").GetComponent<UISprite>().depth = -1;
        }
    }

    /// <summary>
    /// Activates the chosen page at z = -5 and runs that page's init, which rebuilds the list on
    /// the delete page. _current_page is assigned last, so the inits still see the previous page.
    /// </summary>
    private void ShowPage(int nextPage, int sortType)
    {
        _obj_page[nextPage].SetActive(true);
        _obj_page[nextPage].transform.localPosition = new Vector3(0f, 0, -5);

        switch (nextPage)
        {
            case _PAGE_SEARCH_FRIEND:
                initSearchfriend();
                break;
            case _PAGE_DELETE_FRIEND:
                initDeleteFriend();
                SwitchFriendList(sortType);
                break;
            case _PAGE_FRIEND_REQUEST:
                initFriendRequest();
                break;
        }
        _current_page = nextPage;
    }

    private void leaveFriendMenu()
    {
        // Clears the search input and friend info, then snapshots the request count. Requests
        // already shown therefore do not force the request tab on the next opening.
        initSearchfriend();
        initDeleteFriend();
        initFriendRequest();
        RefreshPage(_PAGE_SEARCH_FRIEND);

    }

    #region _
    public bool IsVisiable()
    {
        return visible;
    }
    #endregion

    #region Friend_Search
    /// <summary>
    /// Input still equal to the initial label text (string 7012) counts as empty, and the method
    /// returns without a notice or reset.
    /// </summary>
    private void Searchfriend()
    {
        if (_label_SF_search_id.text == cs_xml_data.getInstance.getStr(7012))
            return;

        // Dashes are removed before checking, so "123-456-789" becomes "123456789".
        string reverse = _label_SF_search_id.text.Replace("-", string.Empty);
        if (_my_GID == reverse)
        {
            System.Collections.ArrayList noticeExtraArgs = new System.Collections.ArrayList();
            noticeExtraArgs.Add(1);
            noticeExtraArgs.Add(7024);
            noticeExtraArgs.Add(false);
            cs_main.getInstance.getCsMM.addMessage(MessageMgr.MSG_TYPE_NOTICE_0x01, noticeExtraArgs);
        }
        else if (reverse != string.Empty &&
            reverse.Length > 8 &&
            !Regex.IsMatch(reverse, @"[^0-9]"))
        {
            cs_net_sender.getInstance.sendSearchPlayer(reverse);
        }
        else
        {
            System.Collections.ArrayList noticeExtraArgs = new System.Collections.ArrayList();
            noticeExtraArgs.Add(1);
            noticeExtraArgs.Add(7014);
            noticeExtraArgs.Add(false);
            cs_main.getInstance.getCsMM.addMessage(MessageMgr.MSG_TYPE_NOTICE_0x01, noticeExtraArgs);
        }
        // The input is reset after each checked attempt, whether it was sent or rejected.
        initSearchfriend();

    }

    private void initSearchfriend()
    {
        // The search flow treats this string as the sign that nothing has been typed.
        _label_SF_search_id.text = cs_xml_data.getInstance.getStr(7012);
    }
    #endregion

   

    #region Friend_Delete
    /// <summary>
    /// Rebuilds the list in the requested order before updating the ticks. Rebuilding also clears
    /// any current selection.
    /// </summary>
    private void SwitchFriendList(int sortType)
    {
        ShowFriendList(sortType);
        for (int i = 0; i < _btn_DF_sort.Length; ++i)
        {
            _btn_DF_sort[i].transform.Find("sprite_tick").gameObject.SetActive(false);
        }
        // Only the active sort shows a tick (none before a sort is chosen). The choice is
        // remembered so it is used the next time the page is opened or refreshed.
        if (sortType >= 0) _btn_DF_sort[sortType].transform.Find("sprite_tick").gameObject.SetActive(true);
        _current_sort_type = sortType;
    }

    private void ShowFriendList(int sortType)
    {
        // Old rows are destroyed and the selection is cleared first. If the social object is null,
        // the list is simply left empty.
        InitFriendList();
        cs_game_social gs = cs_main.getInstance.getCsGs;

        if (gs != null)
        {
            GameObject content = _obj_DF_scroll_friend.transform.Find("content").gameObject;
            UIWidget content_widget = content.GetComponent<UIWidget>();
            string fileName = "_prefab/ngui/list_friend";
            GameObject FriendPrefab = ResourcesBundleLoader.Load(fileName, typeof(GameObject)) as GameObject;
            if (FriendPrefab == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", fileName));
                return;
            }

            int index = 0;
            _friend_item_buffer = new List<FriendItem>();
            _allFriendRoster = gs.getFriendRoster();
            
            // At most the first 100 roster IDs are read. IDs with no user data are skipped, so
            // fewer rows than that may appear.
            int allFriendNum=_SHOW_FRIENDS_MAX_NUM;

            if (_allFriendRoster.Count < allFriendNum) allFriendNum = _allFriendRoster.Count;
            List<cs_game_social_user_data> cmpObj = new List<cs_game_social_user_data>();

            for (int i = 0; i < allFriendNum; ++i)
            {
                cs_game_social_user_data gSUData=gs.getGameSocialUserDataByAccID(_allFriendRoster[i]);
                if (gSUData!=null) cmpObj.Add(gSUData);
            }
            switch (sortType)
            {
                case _SORT_TYPE_LEVEL:
                    // Compares with the result negated, so the highest main experience comes
                    // first.
                    cmpObj.Sort((cs_game_social_user_data x, cs_game_social_user_data y) => ( - GetFriendCompareItem(x, sortType).CompareTo(GetFriendCompareItem(y, sortType))));
                    break; 
                case _SORT_TYPE_TIME:
                    // Sorts by time since logout in ascending order, so the most recently active
                    // friends come first. A negative stored logout time is returned unchanged and
                    // sorts ahead of them. With any other sort value, roster order is kept.
                    cmpObj.Sort((cs_game_social_user_data x, cs_game_social_user_data y) => (GetFriendCompareItem(x, sortType).CompareTo(GetFriendCompareItem(y, sortType))));
                    break;
            }
            for (int i = 0; i < cmpObj.Count; ++i)
            {
                // Row spacing is 100 pixels. For example, row 0 sits at y = -50 and row 3 at y =
                // -350.
                AddFriendItemToList(content, FriendPrefab, cmpObj[i], index, new Vector3(0.0f, -50.0f - (float)(_SHOW_FRIENDS_MAX_NUM * index), 0.0f));
                index++;
            }


            content_widget.height = _SHOW_FRIENDS_MAX_NUM * index;
            // Up to four rows fit without scrolling. With five or more, the scroll view and its
            // bar are turned on.
            if (_friend_item_buffer.Count > 4)
            {
                _obj_DF_scroll_friend.GetComponent<UIScrollView>().enabled = true;
                _obj_DF_scroll_friend_bar.SetActive(true);
            }
            else
            {
                _obj_DF_scroll_friend.GetComponent<UIScrollView>().enabled = false;
                _obj_DF_scroll_friend_bar.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Produces the sort key: 0 for null or an unknown sort, main experience for the level sort,
    /// and elapsed time since logout for the time sort. For example, now = 1000 and logout = 400
    /// gives 600. A logout time later than now gives 1.
    /// </summary>
    private double GetFriendCompareItem(cs_game_social_user_data gameSocialUserData, int sortType)
    {
        if (gameSocialUserData == null) return 0L;
        switch (sortType)
        {
            case _SORT_TYPE_LEVEL:
                return gameSocialUserData.getMainExp();
            case _SORT_TYPE_TIME:
                double now = GMethod.getNowUTCTime();
                double lastLoginTime = gameSocialUserData.getLogoutTime();
                if (lastLoginTime < 0) return lastLoginTime;
                else if (lastLoginTime > now) return 1;
                return now - lastLoginTime;
            default:
                return 0L;
        }
    }

    private void InitFriendList()
    {
        if (_friend_item_buffer != null)
        {
            for (int i = 0; i < _friend_item_buffer.Count; ++i)
            {
                // Row objects are destroyed before the buffer is set to null. A list that is never
                // rebuilt therefore has a null buffer.
                UnityEngine.Object.Destroy(_friend_item_buffer[i].GetObj);
            }

            _friend_item_buffer.Clear();
            _friend_item_buffer = null;

        }
        // The scroll position is reset and the selection cleared, because the selected GIDs
        // belonged to the rows just removed.
        _obj_DF_scroll_friend.GetComponent<UIScrollView>().ResetPosition();
        _select_delete_friend_list.Clear();
    }

    private void AddFriendItemToList(GameObject parent, GameObject FriendPrefab, cs_game_social_user_data gameSocialUserData, int index, Vector3 pos)
    {
        // After parenting to the content, the row's local scale and rotation are copied from the
        // prefab so it keeps the prefab's own transform.
        GameObject obj = UnityEngine.Object.Instantiate(FriendPrefab) as GameObject;
        obj.transform.parent = parent.transform;
        obj.transform.localScale = FriendPrefab.transform.localScale;
        obj.transform.localPosition = pos;
        obj.transform.localRotation = FriendPrefab.transform.localRotation;
        FriendItem FI = new FriendItem(obj, gameSocialUserData);
        _friend_item_buffer.Add(FI);
    }

    private void SelectFriend(int index)
    {
        // The GID is built the same way for selecting and for unselecting, so Remove finds the
        // exact string that Add stored.
        string GID = GMethod.generateGID(DefPlatform.GAME_ID[0], 1, (int)_friend_item_buffer[index].GetAccID, 24942);
        if (_friend_item_buffer[index].SelectEffect == false)
        {
            // At the cap of 20, clicking another unselected row does nothing: it gets no tick and
            // no info update.
            if (_select_delete_friend_list.Count < _SELECT_DEL_FRIENDS_MAX)
            {
                _friend_item_buffer[index].SelectEffect = true;
                _select_delete_friend_list.Add(GID);
                ShowFriendInfo(index);
            }
        }
        else if (_friend_item_buffer[index].SelectEffect == true)
        {
            _friend_item_buffer[index].SelectEffect = false;
            _select_delete_friend_list.Remove(GID);
            ShowFriendInfo(index);
        }
    }

    /// <summary>
    /// Fetches the friend's data again by account ID and fills the shared info box. The label shows
    /// the level or the logout text depending on the remembered sort, and stays unchanged when no
    /// sort is set.
    /// </summary>
    private void ShowFriendInfo(int index)
    {
        cs_game_social gs=cs_main.getInstance.getCsGs;
        cs_game_social_user_data gameSocialUserData = gs.getGameSocialUserDataByAccID(_friend_item_buffer[index].GetAccID);
        switch (_current_sort_type)
        {
            case _SORT_TYPE_LEVEL:
                int nowLevel = cs_xml_data.getInstance.getLevelByExp(gameSocialUserData.getMainExp());
                _obj_DF_friend_info.transform.Find("label_info").GetComponent<UILabel>().text = "LV." + nowLevel;
                break;
            case _SORT_TYPE_TIME:
                string lastLoginTime=GMethod.setLogOutInfo(gameSocialUserData.getLogoutTime());
                _obj_DF_friend_info.transform.Find("label_info").GetComponent<UILabel>().text = lastLoginTime;
                break;
        }
        // Picks the face with the same three-way rule as FriendItem and FriendRequestGift. A web
        // account loads by UID via the object name; otherwise the stored profile image is used, or
        // fixed image 98 for the name "Guest" after trailing NULs are trimmed.
        if (gameSocialUserData.getLoginWebType() == (int)UID_TYPE.WEB_NONE)
        {
            _obj_DF_friend_info_face.name = gameSocialUserData.getUid();
            cs_main.getInstance.getCsWS.showProfileImage(_obj_DF_friend_info_face, (int)AvatarImageJob.TYPE_FRIEND);
        }
        else if (gameSocialUserData.getName().Trim('\0').CompareTo("Guest") != 0)
        {
            GMethod.showLocalProfileImage(_obj_DF_friend_info_face, gameSocialUserData.getProfileImage(), (int)AvatarImageJob.TYPE_FRIEND);
        }
        else
        {
            GMethod.showLocalProfileImage(_obj_DF_friend_info_face, 98 /*PIC_TYPE.USER*/, (int)AvatarImageJob.TYPE_FRIEND);
        }
    }

    /// <summary>
    /// Only posts the confirmation notice, using message type 0x02 rather than the 0x01 used by the
    /// search notices.
    /// </summary>
    private void IsDeleteFriends()
    {
        System.Collections.ArrayList noticeExtraArgs = new System.Collections.ArrayList();
        noticeExtraArgs.Add(1);
        noticeExtraArgs.Add(7015);
        noticeExtraArgs.Add(false);
        cs_main.getInstance.getCsMM.addMessage(MessageMgr.MSG_TYPE_NOTICE_0x02, noticeExtraArgs);
    }

    private void initDeleteFriend()
    {
        // Drops the roster reference and blanks the info label. The rows themselves are left to
        // InitFriendList.
        _allFriendRoster = null;
        _obj_DF_friend_info.transform.Find("label_info").GetComponent<UILabel>().text = string.Empty;

    }
    #endregion

    #region Friend_Request


    /// <summary>
    /// Destroys every request row and every background stripe, and sets both lists to null. Callers
    /// must null-check the lists afterwards.
    /// </summary>
    private void InitReceiveFriendRequestList()
    {
        if (_receive_friend_request_gift_buffer != null)
        {
            for (int i = 0; i < _receive_friend_request_gift_buffer.Count; ++i)
            {
                UnityEngine.Object.Destroy(_receive_friend_request_gift_buffer[i].Root);
            }

            _receive_friend_request_gift_buffer.Clear();
            _receive_friend_request_gift_buffer = null;

        }
        if (_receive_friend_request_gift_buffer_bg != null)
        {
            for (int i = 0; i < _receive_friend_request_gift_buffer_bg.Count; ++i)
            {
                UnityEngine.Object.Destroy(_receive_friend_request_gift_buffer_bg[i]);
            }

            _receive_friend_request_gift_buffer_bg.Clear();
            _receive_friend_request_gift_buffer_bg = null;

        }
    }

    private void AddReceiveFriendRequestToList(cs_gift_recv_data gift)
    {
        // The request is ignored once 10 rows are shown.
        if (_receive_friend_request_gift_buffer != null && _receive_friend_request_gift_buffer.Count >= _MAX_SHOW_GIFT) return;
        string path = "_prefab/ngui/list_receive_friend_request_gift";
        string path1="_prefab/ngui/list_receive_friend_request_gift_bg";
        GameObject FriendRequestGiftPrefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
        GameObject FriendRequestGiftBGPrefab = ResourcesBundleLoader.Load(path1, typeof(GameObject)) as GameObject;
        // If either prefab fails to load, an error is logged and no row is created. The method
        // still goes on to resize the content.
        if (FriendRequestGiftPrefab == null || FriendRequestGiftBGPrefab==null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
        }
        if (FriendRequestGiftPrefab != null && FriendRequestGiftBGPrefab != null)
        {
            if (_receive_friend_request_gift_buffer == null)
            {
                _receive_friend_request_gift_buffer = new List<FriendRequestGift>();
                _receive_friend_request_gift_buffer_bg= new List<GameObject>();
            }
            GameObject obj = UnityEngine.Object.Instantiate(FriendRequestGiftPrefab) as GameObject;
            obj.transform.parent = _obj_FR_scroll_request_content.transform;
            obj.transform.localScale = FriendRequestGiftPrefab.transform.localScale;
            // The new row takes the next free slot at y = -60 - 120*Count. With two rows already
            // shown, it lands at -300.
            obj.transform.localPosition = new Vector3(0.0f, _obj_FR_request_init - _obj_FR_request_space * _receive_friend_request_gift_buffer.Count, 0.0f);
            obj.transform.localRotation = FriendRequestGiftPrefab.transform.localRotation;

            GameObject objbg=UnityEngine.Object.Instantiate(FriendRequestGiftBGPrefab) as GameObject;
            objbg.transform.parent = _obj_FR_scroll_request_content_bg.transform;
            objbg.transform.localScale = FriendRequestGiftBGPrefab.transform.localScale;
            objbg.transform.localPosition = new Vector3(0.0f, _obj_FR_request_init - _obj_FR_request_space * _receive_friend_request_gift_buffer.Count, 0.0f);
            objbg.transform.localRotation = FriendRequestGiftBGPrefab.transform.localRotation;
            int index = _receive_friend_request_gift_buffer.Count;
            // Rows at even slots hide their stripe sprite, so the visible stripes alternate
            // starting from the second row.
            if (index % 2 == 0)
            {
                objbg.transform.Find("sprite_bg").gameObject.SetActive(false);
            }
            FriendRequestGift FRGift = new FriendRequestGift(obj, gift);
            // A request whose name label is empty is destroyed together with its stripe and never
            // enters either list.
            if (string.IsNullOrEmpty(FRGift.Name.text))
            {
                UnityEngine.Object.Destroy(obj);
                UnityEngine.Object.Destroy(objbg);
                return;
            }
            _receive_friend_request_gift_buffer.Add(FRGift);
            _receive_friend_request_gift_buffer_bg.Add(objbg);
        }
       

        // Content height is 120 per row. For example, three rows give 360.
        _obj_FR_scroll_request_content_widget.height = (int)(_obj_FR_request_space * _receive_friend_request_gift_buffer.Count);

        ResetScrollView(_receive_friend_request_gift_buffer.Count);

    }

    private void AgreeReceiveFriendRequestGift(cs_gift_recv_data GRData)
    {
        // Sends only an accept. The row stays until a remove notification arrives for its gift ID.
        cs_net_sender_gift.getInstance.sendCmdGiftHandle(GRData.giftID, (int)cs_net_sender_gift.GIFT_HANDLE_YES, (int)GRData.reason);
    }

    private void DisagreeReceiveFriendRequestGift(cs_gift_recv_data GRData)
    {
        // Drops the request from the shared store, then sends the decline.
        cs_main.getInstance.getCsGy.removeFriendRequestGiftAndDestory(GRData.giftID);
        cs_net_sender_gift.getInstance.sendCmdGiftHandle(GRData.giftID, (int)cs_net_sender_gift.GIFT_HANDLE_NO, (int)GRData.reason);
    }

    /// <summary>
    /// Removes the first row whose gift ID matches. An ID with no matching row changes nothing.
    /// </summary>
    private void removeReceiveFriendRequestGiftToList(double nGiftID)
    {
        for (int i = 0; i < _receive_friend_request_gift_buffer.Count; ++i)
        {
            if (_receive_friend_request_gift_buffer[i].GetGiftRecvData.giftID == nGiftID)
            {
                removeReceiveFriendRequestGiftToList(i);
                return;
            }
        }
    }

    private void removeReceiveFriendRequestGiftToList(int index)
    {
        // The row at this index is destroyed.
        UnityEngine.Object.Destroy(_receive_friend_request_gift_buffer[index].Root);
        _receive_friend_request_gift_buffer.RemoveAt(index);

        int bg_count=_receive_friend_request_gift_buffer_bg.Count;
        if (bg_count > 0)
        {
            // The stripe removed is always the last one. Stripes belong to slots, not requests, so
            // the remaining stripes still line up with slots 0 to n-1.
            UnityEngine.Object.Destroy(_receive_friend_request_gift_buffer_bg[_receive_friend_request_gift_buffer_bg.Count - 1]);
            _receive_friend_request_gift_buffer_bg.RemoveAt(_receive_friend_request_gift_buffer_bg.Count - 1);
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log("朋友邀請禮物剩下" + _receive_friend_request_gift_buffer.Count);
        }
        // The remaining rows slide to their slots over 0.15 seconds. For example, after removing
        // index 1 of three rows, the old index 2 moves from -300 to -180.
        for (int i = 0; i < _receive_friend_request_gift_buffer.Count; ++i)
        {
            TweenPosition tp = TweenPosition.Begin(_receive_friend_request_gift_buffer[i].Root,
                0.15f,
                new Vector3(0.0f, _obj_FR_request_init - _obj_FR_request_space * i, 0.0f)
                );
            tp.method = UITweener.Method.Linear;
        }
        
        Dictionary<double, cs_gift_recv_data> mapRecvFriendRequestGiftData =cs_main.getInstance.getCsGy.getMapRecvFriendRequestGiftData;
        if (GameConfig.DEBUG)
        {
            Debug.Log("mapRecvFriendRequestGiftData " + mapRecvFriendRequestGiftData.Count);
        }
        // When the store holds more requests than are shown, because of the cap or dropped
        // nameless rows, one that is not shown is found to fill the gap.
        if (mapRecvFriendRequestGiftData.Count > _receive_friend_request_gift_buffer.Count)
        {
            
            List<cs_gift_recv_data> GRDatas = new List<cs_gift_recv_data>( mapRecvFriendRequestGiftData.Values);
            for (int i = 0; i < GRDatas.Count; ++i)
            {
                int noItem = 0;
                for (int j = 0; j < _receive_friend_request_gift_buffer.Count; j++)
                {
                    if (_receive_friend_request_gift_buffer[j].GetGiftRecvData.giftID != GRDatas[i].giftID)
                    {
                        noItem ++;
                    }
               }
                // noItem counts the rows whose ID differs. It equals the row count only when the
                // stored request is absent from the list.
                if (noItem == _receive_friend_request_gift_buffer.Count)
                {
                    AddReceiveFriendRequestToList(GRDatas[i]);
                    // A nameless request is discarded by the add; the next hidden one is tried.
                    if (noItem == _receive_friend_request_gift_buffer.Count) continue;

                    // AddReceiveFriendRequestToList placed the new row at index noItem. Here it is
                    // moved one slot lower and then tweened up into its slot, so it slides in.
                    _receive_friend_request_gift_buffer[noItem].Root.transform.localPosition = new Vector3(0.0f, _obj_FR_request_init - _obj_FR_request_space * (noItem+1), 0.0f);
                    TweenPosition tp = TweenPosition.Begin(_receive_friend_request_gift_buffer[noItem].Root,
                        0.15f,
                        new Vector3(0.0f, _obj_FR_request_init - _obj_FR_request_space * (noItem), 0.0f)
                        );
                    tp.method = UITweener.Method.Linear;
                    
                    
                    // Returns after one refill, skipping the later checks.
                    // AddReceiveFriendRequestToList has already resized the scroll view.
                    return;
                }
            }
            
        }
        // When no rows are left, the placeholder is shown and the count snapshot is reset to 0.
        if (_receive_friend_request_gift_buffer.Count <= 0)
        {
            initFriendRequest();
            return;
        }
        ResetScrollView(_receive_friend_request_gift_buffer.Count);

    }

    /// <summary>
    /// Always snaps the scroll back to the top. Scrolling, the bar and the resized collider are
    /// turned on only for more than four rows.
    /// </summary>
    private void ResetScrollView(int gift_num)
    {
        _obj_FR_scroll_request.GetComponent<UIScrollView>().ResetPosition();

        if (gift_num > 4)
        {
            _obj_FR_scroll_request.GetComponent<UIScrollView>().enabled = true;
            _obj_FR_scroll_request_bar.SetActive(true);
            _obj_FR_scroll_request_content_widget.height = (int)(_obj_FR_request_space * _receive_friend_request_gift_buffer.Count);
            _obj_FR_scroll_request_content_widget.ResizeCollider();
        }
        else
        {
            _obj_FR_scroll_request.GetComponent<UIScrollView>().enabled = false;
            _obj_FR_scroll_request_bar.SetActive(false);
        }
    }

    private void initFriendRequest()
    {
        // An empty or null list shows the placeholder. Otherwise the current row count becomes the
        // snapshot ShowFriendsMenu compares against. This method never hides the placeholder.
        if (_receive_friend_request_gift_buffer == null || _receive_friend_request_gift_buffer.Count <= 0)
        {
            _obj_FR_no_friend_request.SetActive(true);
            ResetScrollView(0);
            _friend_request_gift_count = 0;
        }
        else
        {
            _friend_request_gift_count= _receive_friend_request_gift_buffer.Count;
            ResetScrollView(_friend_request_gift_count);
        }
    }
    #endregion

    #region Class
    /// <summary>
    /// Wraps one friend row. It keeps the account ID for lookups and fills the name label and face
    /// when created.
    /// </summary>
    class FriendItem
    {
        private GameObject _obj = null;
        private cs_web_UID_info _web_UID_info = null;
        private uint _accID = 0;
        private GameObject _selectEffect = null;

        public FriendItem(GameObject obj, cs_game_social_user_data GSUData)
        {
            _obj = obj;
            _accID = GSUData.getAccID();
            _web_UID_info = new cs_web_UID_info();
            _web_UID_info.login_web_type = GSUData.getLoginWebType();
            _web_UID_info.login_web_UID = GSUData.getUid();
            // The selection state is the active flag of this child object, so the SelectEffect
            // property reads and writes the scene directly.
            _selectEffect = _obj.transform.Find("sprite_select_effect").gameObject;
            string friendName = GSUData.getName();
            UILabel name = _obj.transform.Find("label").GetComponent<UILabel>();
            name.text = friendName;
            GameObject face = _obj.transform.Find("sprite_face").gameObject;
            if (_web_UID_info.login_web_type == (int)UID_TYPE.WEB_NONE)
            {
                face.name = _web_UID_info.login_web_UID;
                cs_main.getInstance.getCsWS.showProfileImage(face, (int)AvatarImageJob.TYPE_FRIEND);
            }
            else if (friendName.Trim('\0').CompareTo("Guest") != 0)
            {
                GMethod.showLocalProfileImage(face, GSUData.getProfileImage(), (int)AvatarImageJob.TYPE_FRIEND);
            }
            else
            {
                GMethod.showLocalProfileImage(face, 98 /*PIC_TYPE.USER*/, (int)AvatarImageJob.TYPE_FRIEND);
            }
            // Every new row starts unselected, which matches the selection list being cleared
            // before a rebuild.
            SelectEffect = false;

        }

		public GameObject GetObj {
			get {
                return _obj;
			}
		}

		public cs_web_UID_info GetWebUIDInfo {
			get{
                return _web_UID_info;
			}
		}

        public uint GetAccID {
            get {
                return _accID;
            }
        }

        /// <summary>
        /// Reading this property returns the effect object's own active flag. A row whose parent is
        /// inactive can still read as selected.
        /// </summary>
        public bool SelectEffect
        {
            get
            {
                return _selectEffect.activeSelf;
            }
            set
            {
                _selectEffect.SetActive(value);
            }
        }


    }

    /// <summary>
    /// Wraps one request row and finds its yes and no buttons, face and labels by child name. The
    /// click handler matches these buttons against clicks.
    /// </summary>
    class FriendRequestGift
    {
        private cs_gift_recv_data _gift_recv_data = null;
        private GameObject _root = null;
        private GameObject _btn_yes = null;
        private GameObject _btn_no = null;

        private GameObject _face = null;
        private UILabel _name = null;
        private UILabel _content = null;

        public FriendRequestGift(GameObject obj, cs_gift_recv_data gift_recv_data)
        {
            _root = obj;
            _btn_yes = _root.transform.Find("button_yes").gameObject;
            _btn_no = _root.transform.Find("button_no").gameObject;
            _face = _root.transform.Find("sprite_face").gameObject;
            _name = _root.transform.Find("label_name").GetComponent<UILabel>();
            _content = _root.transform.Find("label_content").GetComponent<UILabel>();

            _gift_recv_data = gift_recv_data;
            // Init must run after the children are found, because it writes to the name and
            // content labels.
            Init();
        }

        public cs_gift_recv_data GetGiftRecvData
        {
            get
            {
                return _gift_recv_data;
            }
        }
        public GameObject Root
        {
            get
            {
                return _root;
            }
        }
        public GameObject BtnYes
        {
            get
            {
                return _btn_yes;
            }
        }
        public GameObject BtnNo
        {
            get
            {
                return _btn_no;
            }
        }
        public GameObject Face
        {
            get
            {
                return _face;
            }
            set
            {
                _face = value;
            }
        }

        public UILabel Name
        {
            get
            {
                return _name;
            }

        }
        /// <summary>
        /// Fills the name and the fixed request text. For the face, it uses the same three-way
        /// choice as the friend rows, except that a non-Guest sender's image comes from shopID.
        /// </summary>
        private void Init()
        {
            _name.text = _gift_recv_data.name;
            _content.text = cs_xml_data.getInstance.getStr(7021);

            if (_gift_recv_data.loginWebType == (int)UID_TYPE.WEB_NONE)
            {
                _face.name = _gift_recv_data.loginWebUID;
                cs_main.getInstance.getCsWS.showProfileImage(_face, (int)AvatarImageJob.TYPE_FRIEND);
            }
            else if (_gift_recv_data.name.Trim('\0').CompareTo("Guest") != 0)
            {
                GMethod.showLocalProfileImage(_face, (int)_gift_recv_data.shopID, (int)AvatarImageJob.TYPE_FRIEND);
            }
            else
            {
                GMethod.showLocalProfileImage(_face, 98/*PIC_TYPE.USER*/, (int)AvatarImageJob.TYPE_FRIEND);
            }
        }
    }
    #endregion
}
