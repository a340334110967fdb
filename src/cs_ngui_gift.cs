/*
 * Drives the gift window, which has a grid of shop gift items, send, request and receive tabs, a
 * friend picker for sending or requesting the chosen item, and a list of received gifts. Clicks
 * arrive through V_OnNguiWndEvent and notifications from the gift subject arrive through
 * V_OnNguiBridge. Both lead into refreshPage or the list helpers, and refreshPage first hides
 * every panel through initPage before showing one. Choosing an item opens the friend picker, and
 * ticked friends collect in _select_friend_list until sendGift hands them, with _current_gift, to
 * the gift manager. Closing runs hideGiftInfo, whose shrink tween ends in leaveGift; leaveGift
 * drops cached friend lists, rebuilds the received list from the manager's map and sends pending
 * SN invites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public sealed class cs_ngui_gift : cs_ngui_base
{
    public const int DELAY_TO_SEND_QUERY_GIFT = 1500;
    public int query_frame;

    /// <summary>
    /// Page IDs are stored in _current_page and compared in the click handler and refreshPage.
    /// refreshPage acts only on SEND, REQUEST and RECEIVE; any other value just hides every panel.
    /// </summary>
    public const int PAGE_MAIN = 0;
    public const int PAGE_SEND = 1;
    public const int PAGE_REQUEST = 2;
    public const int PAGE_RECEIVE = 3;
    public const int PAGE_NUM = 4;

    /// <summary>
    /// Friend list types are passed to switchFriendList and to the gift manager's friend query.
    /// SEND_LV_FRIEND fills and reuses the _appFri cache, and SEND_ALL_FRIEND fills and reuses
    /// _allFri.
    /// </summary>
    public const int SEND_LV_FRIEND = 0;
    public const int SEND_ALL_FRIEND = 1;

    /// <summary>
    /// This prefix is joined to an item's icon name to form its atlas sprite name. Grid buttons,
    /// the picker's item sprite and received gift rows all use it.
    /// </summary>
    public const string ITEM_NAME = "itemicon_";

    private GameObject _button_x;
    private GameObject _tween;
    // main
    private GameObject _obj_main;
    private UIScrollView _obj_scroll_main;
    private GameObject _btn_receive;
    private GameObject _btn_request;
    private GameObject _btn_send;
    private GameObject _obj_select;
    private GameObject _obj_notify;
    private GameObject _obj_friend_bar;
    /// <summary>
    /// Holds one grid button per gift item, parallel to _shop_id and _proto_id by index. It stays
    /// null when V_Create built no grid.
    /// </summary>
    private GameObject[] _btn_item;

    private GameObject _obj_SR;             // obj_send_request
    private GameObject _button_SR_x;
    private GameObject _btn_enter;
    private GameObject _btn_LVF;
    private GameObject _btn_AF;
    private GameObject _obj_SR_item;
    private UILabel _obj_SR_item_name;
    private UILabel _label_title;

    /// <summary>
    /// Stays -1 until a tab is opened. refreshPage sets it, and the click handler uses it to decide
    /// whether a click belongs to the friend picker or to the receive list.
    /// </summary>
    private int _current_page = -1;

    /// <summary>
    /// Index into _shop_id and _proto_id of the selected grid item. While it is -1, showSend and
    /// showRequest return without opening the picker.
    /// </summary>
    private int _current_gift_index = -1;
    /// <summary>
    /// Friend list type currently built in the picker. switchFriendList skips rebuilding when asked
    /// for the same type, and only leaveGift resets it to -1.
    /// </summary>
    private int _current_friend_type = -1;

    /// <summary>
    /// Filled in the constructor from sub-page 0 of the shop page container with ID 2, after
    /// sorting that page. _proto_id[i] is the item proto of _shop_id[i].
    /// </summary>
    private int[] _shop_id;
    private int[] _proto_id;
    /// <summary>
    /// Picker rows in the order they were added. The index selectFriend receives is a position in
    /// this list.
    /// </summary>
    private List<GiftFriend> _gift_friend_buffer;
    /// <summary>
    /// Built by showFriendName for the selected item and reason, and later handed to the gift
    /// manager by sendGift.
    /// </summary>
    private cs_gift_data _current_gift;
    // receive
    private GameObject _obj_receive;
    private GameObject _obj_scroll_gift;
    private GameObject _obj_scroll_gift_bar;
    private GameObject _obj_no_gift;
    private GameObject _button_RECV_x;
    /// <summary>
    /// Received gift rows and their background stripes. The two lists are created together on the
    /// first add and nulled together in initReceiveList, so one is non-null exactly when the other
    /// is.
    /// </summary>
    private List<ReceiveGift> _receive_gift_buffer;
    private List<GameObject> _receive_gift_buffer_bg;
    /// <summary>
    /// Caps how many rows are shown at once. Further gifts stay in the manager's map and are pulled
    /// in by removeReceiveGiftToList as shown rows go away.
    /// </summary>
    private int MAX_SHOW_GIFT = 6;

    public bool openAppFriend = false;
    public bool openAllFriend = false;

    /// <summary>
    /// These friend lists are fetched from the gift manager on first use and kept until leaveGift
    /// clears them, so rebuilding the picker reuses them.
    /// </summary>
    private List<cs_web_UID_info> _appFri;
    private List<cs_web_UID_info> _allFri;

    /// <summary>
    /// Web UID infos of the friends ticked in the picker. initFriendList clears it whenever the
    /// picker list is rebuilt.
    /// </summary>
    private List<cs_web_UID_info> _select_friend_list = new List<cs_web_UID_info>();
    /// <summary>
    /// Auto-scroll state read by Update: a step added to the friend scroll bar each call, for up to
    /// five steps.
    /// </summary>
    private bool _auto_scroll = false;
    private float _auto_scroll_pre_offset = 0;
    private float _auto_scroll_count = 0;

    /// <summary>
    /// Recipients and the gift of active-friend gifts answered from the receive list. They are held
    /// until checkActiveSNInvite sends one SN request for them on close.
    /// </summary>
    private List<cs_web_UID_info> _sn_buffer_for_active = new List<cs_web_UID_info>();
    private cs_gift_data _sn_active_gift = null;

    /// <summary>
    /// Reads the gift items while the window is constructed, before V_Create, because V_Create
    /// sizes the grid from _shop_id. If the shop page is missing, both arrays stay null and
    /// checkItem reports no items.
    /// </summary>
    public cs_ngui_gift() :
        base(false, false)
    {
        _prefabName = "lobby/panel_gift";
        _pixelPerfect = false;

        // Gifts
        cs_shop_item_container sc = cs_main.getInstance.getSIC;
        cs_shop_page_container page = sc.getShopPageContainer(2);
        if (page != null)
        {
            page.sortItem();
            // Only sub-page 0 is read. Its item count sets the length of both ID arrays, and each
            // shop ID is resolved to its item proto.
            int amount = page.getPageItemNum(0);
            _shop_id = new int[amount];
            _proto_id = new int[amount];
            for (int i = 0; i < _shop_id.Length; i++)
            {
                _shop_id[i] = page.getItemID(0, i);
                _proto_id[i] = sc.getShopItemInfo(_shop_id[i]).getItemProto;
            }
        }

        // Registers with the gift subject so that its notifications reach V_OnNguiBridge.
        attachObesrvCb(GiftObs.Instance);
    }

    /// <summary>
    /// Binds every widget path once and builds the item grid from the list_gift prefab. It then
    /// hides all panels through initPage, sets the draw order and makes the window invisible.
    /// </summary>
    protected override void V_Create()
    {
        _tween = bindGameObject("tween");

        _button_x = bindGameObject("tween/anchor/obj_main/button_x");
        _obj_main = bindGameObject("tween/anchor/obj_main");       
        _obj_scroll_main = bindGameObject("tween/anchor/obj_main/scroll_view_gift").GetComponent<UIScrollView>();
        _btn_receive = bindGameObject("tween/anchor/obj_main/button_receive");
        _btn_request = bindGameObject("tween/anchor/obj_main/button_request");
        _btn_send = bindGameObject("tween/anchor/obj_main/button_send");
        _obj_select = bindGameObject("tween/anchor/obj_main/scroll_view_gift/content/sprite_select");

        _obj_notify = bindGameObject("tween/anchor/obj_main/button_receive/obj_notify");

        GameObject root = bindGameObject("tween/anchor/obj_main/scroll_view_gift/content");
        string path = "_prefab/ngui/list_gift";
        GameObject obj = (GameObject)ResourcesBundleLoader.Load(path, typeof(GameObject));
        if (obj == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
        }

        // Without the prefab or without items no grid is built and _btn_item stays null; the item
        // loop in the click handler checks for that.
        if (obj != null && checkItem())
        {
            _obj_select.SetActive(false);
            _btn_item = new GameObject[_shop_id.Length];
            for (int i = 0; i < _shop_id.Length; i++)
            {
                // The first pass lays items out in item order: five columns 220 units apart
                // starting at x = -433, and rows 212 units apart starting at y = -76. Item 7 lands
                // in row 1, column 2, at (7, -288).
                int row = i / 5;
                int col = i % 5;
                GameObject temp = (GameObject)(GameObject.Instantiate(obj));
                temp.transform.parent = root.transform;
                temp.transform.localScale = obj.transform.localScale;
                temp.transform.localPosition = new Vector3(-433 + 220 * col, -76 - 212 * row, 0f);
                temp.transform.localRotation = obj.transform.localRotation;
                _btn_item[i] = temp;

                cs_item_data_xml item_data = cs_xml_data.getInstance.getItemData(_proto_id[i]);
                temp.transform.Find("sprite_item").GetComponent<UISprite>().spriteName = ITEM_NAME + item_data.getIcon;
                temp.transform.Find("obj_level/label").GetComponent<UILabel>().text = "LV " + item_data.getUnlockLevel;
            }

            // The second pass moves the highest unlocked item for the player's current level to
            // slot 0 and shifts the others into slots 1, 2 and so on, in their original order.
            // With seven items and maxItemIndex 3, items 0 to 2 take slots 1 to 3 and items 4 to 6
            // take slots 4 to 6; slot 5 is row 1, column 0.
            int maxItemIndex = selectMaxItem();
            _btn_item[maxItemIndex].transform.localPosition = new Vector3(-433, -76, 0f);
            int count = 1;
            for (int i = 0; i < _shop_id.Length; i++) 
            {
                if (i != maxItemIndex) {
                    int row = count / 5;
                    int col = count % 5;
                    _btn_item[i].transform.localPosition = new Vector3(-433 + 220 * col, -76 - 212 * row, 0f);
                    count++;                    
                }
            }
        }
        // The receive tab's badge starts hidden until NOTIFY_SYS_GIFT_NOTIFY_NUM reports a count
        // other than "0".
        _obj_notify.SetActive(false);

        // send request
        _obj_SR = bindGameObject("tween/anchor/obj_send_request");
        _button_SR_x = bindGameObject("tween/anchor/obj_send_request/button_x");
        _btn_enter = bindGameObject("tween/anchor/obj_send_request/button_ok");
        _btn_LVF = bindGameObject("tween/anchor/obj_send_request/button_LVF");
        _btn_AF = bindGameObject("tween/anchor/obj_send_request/button_AF");
        _obj_SR_item = bindGameObject("tween/anchor/obj_send_request/obj_item/sprite_item");
        _obj_SR_item_name = bindLabel("tween/anchor/obj_send_request/obj_item/label");
        _label_title = bindGameObject("tween/anchor/obj_send_request/obj_title/label_title").GetComponent<UILabel>();
        // The all-friends button is hidden here. switchFriendList still sets its check mark when
        // it is asked for SEND_ALL_FRIEND.
        _btn_AF.SetActive(false);
        _obj_friend_bar = bindGameObject("tween/anchor/obj_send_request/scroll_bar_friend");


        // receive
        _obj_receive = bindGameObject("tween/anchor/obj_receive");
        _button_RECV_x = bindGameObject("tween/anchor/obj_receive/button_x");
        _obj_scroll_gift = bindGameObject("tween/anchor/obj_receive/scroll_view_gift");
        _obj_scroll_gift_bar = bindGameObject("tween/anchor/obj_receive/scroll_bar_gift");
        _obj_no_gift = bindGameObject("tween/anchor/obj_receive/obj_no_gift");

        // The receive list starts empty, with no scroll bar and the "no gift" placeholder shown.
        _obj_scroll_gift_bar.SetActive(false);
        _obj_no_gift.SetActive(true);

        // Every panel starts hidden and parked off-screen, and the window itself is made invisible
        // after its draw order is set.
        initPage();

        setOrder(DefNguiOrder.GIFT);
        visible = false;
    }

    /// <summary>
    /// Handles clicks only: any click returns true and any other event returns false. The close
    /// buttons of all three panels share hideGiftInfo. A tab click refreshes the page and then
    /// still passes through the page switch below.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_button_x) || e.fromGameObj.Equals(_button_SR_x) || e.fromGameObj.Equals(_button_RECV_x))
            {
                hideGiftInfo();
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_receive)) 
            {
                // Opening the receive tab also sends a gift query through the gift net sender.
                refreshPage(PAGE_RECEIVE);
                cs_net_sender_gift.getInstance.sendCmdQueryGift();
            }
            else if (e.fromGameObj.Equals(_btn_request)) 
            {
                refreshPage(PAGE_REQUEST);
            }
            else if (e.fromGameObj.Equals(_btn_send))
            {
                refreshPage(PAGE_SEND);
            }
            else 
            {
                // No item buttons exist when the shop sent no gift items.
                for (int i = 0; _btn_item != null && i < _btn_item.Length; i++)
                {
                    // An item click selects the item if its button is enabled, then opens the
                    // picker for the tab already shown. It returns before the page switch so that
                    // the same click is not also treated as a picker click.
                    if (e.fromGameObj.Equals(_btn_item[i]))
                    {
                        selectItem(i);
                        selGiftThenShowPage(_current_page);
                        return true;
                    }
                }
            }

            switch (_current_page)
            {
                case PAGE_SEND:
                case PAGE_REQUEST:
                    // Picker clicks are handled only while the main grid is inactive, that is,
                    // after selGiftThenShowPage has replaced the grid with the send/request panel.
                    if (!_obj_main.activeInHierarchy)
                    {
                        if (e.fromGameObj.Equals(_btn_enter))
                        {
                            sendGift();
                        }
                        else if (e.fromGameObj.Equals(_btn_LVF))
                        {
                            // Passing _current_page lets the rebuilt list use the send reason or
                            // the request reason.
                            switchFriendList(SEND_LV_FRIEND, _current_page);
                        }
                        else if (e.fromGameObj.Equals(_btn_AF))
                        {
                            switchFriendList(SEND_ALL_FRIEND, _current_page);
                        }
                        else
                        {
                            // Friend rows are matched by their root object. The index passed on is
                            // the row's position in _gift_friend_buffer.
                            for (int i = 0; i < _gift_friend_buffer.Count; i++)
                            {
                                if (e.fromGameObj.Equals(_gift_friend_buffer[i].btn))
                                {
                                    selectFriend(i);
                                    return true;
                                }
                            }
                        }
                    }
                    break;
                case PAGE_RECEIVE:
                    if (_receive_gift_buffer != null) 
                    {
                        for (int i= 0; i < _receive_gift_buffer.Count; i++) 
                        {
                            if (e.fromGameObj.Equals(_receive_gift_buffer[i].btn))
                            {
                                cs_gift_recv_data gift_recv_data = _receive_gift_buffer[i].getGiftRecvData;
                                // An active-friend gift is answered by sending a gift back to that
                                // friend. Any other gift is accepted through the server with its
                                // reason.
                                if (gift_recv_data.reason == (uint)cs_gift_def.GIFT_ACTIVE_FRIEND)
                                {
                                    sendActiveGift(gift_recv_data.getGiftData(), gift_recv_data.giftID);
                                }
                                else
                                {
                                    // recv gift
                                    receiveGift(gift_recv_data.giftID, (int)gift_recv_data.reason);
                                }

                                return true;
                            }
                            else if (e.fromGameObj.Equals(_receive_gift_buffer[i].btn_x)) 
                            {
                                // The X button is shown by receiveGiftFinish once a gift is
                                // handled. Clicking it removes the row by its list index.
                                removeReceiveGiftToList(i);
                                return true;
                            }
                        }
                    }
                    break;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Reacts only to notifications from the gift subject, and the layout of args depends on the
    /// kind. ADD carries a cs_gift_recv_data; REMOVE, UPDATE_TEXT and FINISH_BUTTON carry a double
    /// gift ID first, and UPDATE_TEXT also carries the text.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GIFT)
        {
            switch (notify_kind) 
            {
                // This kind is accepted but changes nothing.
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_SELECT_CLOSE:
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_BACK_SHOP:
                    refreshPage(PAGE_SEND);
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_CLOSE_INFO:
                    hideGiftInfo();
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_RECEIVE_UPDATE:
                    // Reopens the receive tab, which scrolls the list back to its start and makes
                    // the window visible.
                    refreshPage(PAGE_RECEIVE);
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_RECEIVE_RESET:
                    // Destroys every shown row, so a following series of ADD notifications
                    // rebuilds the list from scratch.
                    initReceiveList();
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_RECEIVE_ADD:
                    // The placeholder is hidden before the row is added, even if the row is then
                    // refused by the six-row cap or dropped for an empty name.
                    _obj_no_gift.SetActive(false);
                    addReceiveGiftToList((cs_gift_recv_data)args[0]);
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_RECEIVE_REMOVE:
                    removeReceiveGiftToList((double)args[0]);
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_NOTIFY_NUM:
                    // The count arrives boxed; ToString lets setNotifyNum compare it with "0".
                    setNotifyNum((string)args[0].ToString());
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_RECEIVE_UPDATE_TEXT:
                    displayHandleGiftResultText((double)args[0], args[1].ToString());
                    break;
                case cs_obs_notify_def.NOTIFY_SYS_GIFT_RECEIVE_FINISH_BUTTON:
                    receiveGiftFinish((double)args[0]);
                    break;
            }
        }
    }


    protected override void V_postVisible(bool isVisible)
    {
        // Visibility is applied by activating or deactivating the whole panel root.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Steps the friend scroll bar by _auto_scroll_pre_offset on each call while _auto_scroll is
    /// set. It stops after five steps or once the bar reaches 1, then resets the state. With six
    /// friends each step is 0.08, which moves the bar 0.4 in total.
    /// </summary>
    public void Update()
    {
        if (_auto_scroll)
        {
            float countBarValue = _obj_friend_bar.GetComponent<UIScrollBar>().value;

            if (_auto_scroll_count == 5 || countBarValue >= 1)
            {
                _auto_scroll = false;
                _auto_scroll_pre_offset = 0;
                _auto_scroll_count = 0;
            }
            else
            {
                // The compound assignment inside the expression adds the step once, and the outer
                // assignment stores that same sum again.
                _obj_friend_bar.GetComponent<UIScrollBar>().value = (_obj_friend_bar.GetComponent<UIScrollBar>().value += _auto_scroll_pre_offset);
                _auto_scroll_count++;
            }
        }
    }

    /**
     *  Page
     **/
    private void initPage() 
    {
        // Each of the three panels is deactivated and parked at y = 5000, off-screen. Because
        // every page change starts here, only one panel ends up shown.
        _obj_main.SetActive(false);
        _obj_main.transform.localPosition = new Vector3(0, 5000, 0);
        _obj_SR.SetActive(false);
        _obj_SR.transform.localPosition = new Vector3(0, 5000, 0);
        _obj_receive.SetActive(false);
        _obj_receive.transform.localPosition = new Vector3(0, 5000, 0);

        // All three tabs get the off sprite at depth -1, behind other widgets. refreshPage then
        // raises the chosen tab to depth 1.
        bindGameObject("tween/anchor/obj_main/button_request/background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("tween/anchor/obj_main/button_request/background").GetComponent<UIWidget>().depth = -1;
        bindGameObject("tween/anchor/obj_main/button_send/background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("tween/anchor/obj_main/button_send/background").GetComponent<UIWidget>().depth = -1;
        bindGameObject("tween/anchor/obj_main/button_receive/background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("tween/anchor/obj_main/button_receive/background").GetComponent<UIWidget>().depth = -1;
    }

    /// <summary>
    /// Switches tabs. The send and request tabs both show the item grid through showMain and differ
    /// only in _current_page, which later picks the picker title and reason. The receive tab shows
    /// its list and sets visible directly, without the scale-in animation.
    /// </summary>
    private void refreshPage(int next_page)
    {
        initPage();

        switch (next_page)
        {
            case PAGE_SEND:
                bindGameObject("tween/anchor/obj_main/button_send/background").GetComponent<UISprite>().spriteName = "tab_on";
                bindGameObject("tween/anchor/obj_main/button_send/background").GetComponent<UIWidget>().depth = 1;
                showMain();
                _current_page = PAGE_SEND;
                break;
            case PAGE_REQUEST:
                bindGameObject("tween/anchor/obj_main/button_request/background").GetComponent<UISprite>().spriteName = "tab_on";
                bindGameObject("tween/anchor/obj_main/button_request/background").GetComponent<UIWidget>().depth = 1;
                showMain();
                _current_page = PAGE_REQUEST;
                break;
            case PAGE_RECEIVE:
                bindGameObject("tween/anchor/obj_main/button_receive/background").GetComponent<UISprite>().spriteName = "tab_on";
                bindGameObject("tween/anchor/obj_main/button_receive/background").GetComponent<UIWidget>().depth = 1;
                _current_page = PAGE_RECEIVE;
                showReceive();
                break;
        }
    }

    /// <summary>
    /// The parameter shadows the field of the same name, and the click handler passes the field.
    /// After every panel is hidden, the friend picker opens for the item chosen in the grid.
    /// </summary>
    private void selGiftThenShowPage(int _current_page) 
    {
        initPage(); 

        if (_current_page == PAGE_SEND) showSend();
        else if (_current_page == PAGE_REQUEST) showRequest();
    }

    private void showMain()
    {
        // Runs only when gift items exist. It enables just the buttons the player's level has
        // unlocked, preselects the highest unlocked item, shows the grid scrolled to its top and
        // plays the opening animation if the window is still hidden.
        if (checkItem()) 
        {
            checkItemLuck();
            selectItem(selectMaxItem());

            _obj_main.SetActive(true);
            _obj_main.transform.localPosition = Vector3.zero;
            _obj_scroll_main.ResetPosition();

            // 第一次開禮物時 動畫
            showGiftInfo();
        }
    }

    private void showSend()
    {
        // Needs a selected item. It fills the picker with the item's icon and name, sets the send
        // title, shows the panel and builds the LV friend list with the send reason.
        if (_current_gift_index == -1)
        {
            return;
        }

        cs_item_data_xml item_data = cs_xml_data.getInstance.getItemData(_proto_id[_current_gift_index]);
        if(item_data != null)
        {
            showCrrrentItem(item_data);
            _label_title.text = GMethod.getLocalizeString("712");
            _obj_SR.SetActive(true);
            _obj_SR.transform.localPosition = Vector3.zero;
            switchFriendList(0, PAGE_SEND);
        }
    }

    private void showRequest()
    {
        // Works like showSend except for the title string and PAGE_REQUEST, which makes
        // switchFriendList use the request reason.
        if (_current_gift_index == -1)
        {
            return;
        }

        cs_item_data_xml item_data = cs_xml_data.getInstance.getItemData(_proto_id[_current_gift_index]);
        if(item_data != null)
        {
            showCrrrentItem(item_data);
            _label_title.text = GMethod.getLocalizeString("713");
            _obj_SR.SetActive(true);
            _obj_SR.transform.localPosition = Vector3.zero;
            switchFriendList(0, PAGE_REQUEST);
        }
    }

    private void showReceive()
    {
        // Shows the received list scrolled to its start. The rows themselves are kept current by
        // bridge notifications and by leaveGift.
        _obj_receive.SetActive(true);
        _obj_receive.transform.localPosition = Vector3.zero;
        _obj_scroll_gift.GetComponent<UIScrollView>().ResetPosition();

        visible = true;
    }

    private void showCrrrentItem(cs_item_data_xml item_data)
    {
        _obj_SR_item.GetComponent<UISprite>().spriteName = ITEM_NAME + item_data.getIcon;
        _obj_SR_item_name.text = item_data.getName;
    }

    private void showFriendName(int type, int reason)
    {
        // Rebuilds the picker rows. It clears the old rows and selections and creates a new
        // _current_gift for the selected item with the given reason and a count of 1. It then adds
        // one row per listed friend that has social data.
        initFriendList();

        cs_game_social game_Social = cs_main.getInstance.getCsGs;
        if (game_Social != null)
        {
            GameObject root = bindGameObject("tween/anchor/obj_send_request/scroll_view_friend/content");
            UIWidget root_widget = root.GetComponent<UIWidget>();
            string path = "_prefab/ngui/list_gift_friend";
            GameObject prefab_obj = (GameObject)ResourcesBundleLoader.Load(path, typeof(GameObject));
            if (prefab_obj == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", path));
                return;
            }

            // Every rebuild replaces _current_gift, so sendGift uses the reason and item of the
            // latest build.
            _current_gift = new cs_gift_data();
            _current_gift.reasonParam = (uint)reason;
            _current_gift.shopID = (uint)_shop_id[_current_gift_index];
            _current_gift.proto = (uint)_proto_id[_current_gift_index];
            _current_gift.count = 1;

            int index = 0;
            int friendNum = 0;
            switch (type)
            {
                // 可送禮物的好友
                case cs_ngui_gift.SEND_LV_FRIEND:
                    // The LV list is fetched only on first use and cached in _appFri. A null
                    // answer returns with the picker left empty and the row list null.
                    if (_appFri == null)
                    {
                        _appFri = cs_main.getInstance.getCsGy.getSendGiftFriendList(_current_gift, type);
                        if (_appFri == null) 
                        {
                            return;
                        }
                    }

                    _gift_friend_buffer = new List<GiftFriend>();
                    for (int i = 0; i < _appFri.Count; i++)
                    {
                        cs_game_social_user_data _gc_data = game_Social.getGameSocialUserDataByAccID(_appFri[i].acc_id);
                        if (_gc_data != null)
                        {
                            // Rows sit 100 units apart starting at y = -38. In this branch index
                            // advances for every list entry, so a friend without social data
                            // leaves an empty slot: entries 0 and 2 found put rows at -38 and
                            // -238.
                            addGiftFriendToList(root, prefab_obj, _gc_data, index, new Vector3(-15f, -38 - 100 * index, 0f));

                            friendNum++;
                        }
                        index++;
                    }
                    break;
                // 可要禮物的好友
                case cs_ngui_gift.SEND_ALL_FRIEND:
                    // The all-friends list is cached in _allFri in the same way.
                    if (_allFri == null)
                    {
                        _allFri = cs_main.getInstance.getCsGy.getSendGiftFriendList(_current_gift, type);
                        if (_allFri == null) 
                        {
                            return;
                        }
                    }

                    _gift_friend_buffer = new List<GiftFriend>();
                    for (int i = 0; i < _allFri.Count; i++)
                    {
                        cs_game_social_user_data _gc_data = game_Social.getGameSocialUserDataByAccID(_allFri[i].acc_id);
                        if (_gc_data != null)
                        {
                            // In this branch index advances only for friends that were found, so
                            // the rows stay packed.
                            addGiftFriendToList(root, prefab_obj, _gc_data, index, new Vector3(-15f, -38 - 100 * index, 0f));
                            index++;
                            friendNum++;
                        }
                    }
                    break;
            }

            // The content height covers every slot counted by index, and the friend scroll bar is
            // shown only beyond three slots.
            root_widget.height = 100 * index;
            if (index > 3)
            {
                _obj_SR.transform.Find("scroll_bar_friend").gameObject.SetActive(true);
            }
        }
    }

    private void addGiftFriendToList(GameObject parent, GameObject obj_prefab, cs_game_social_user_data data, int index, Vector3 pos)
    {
        // Instantiates one picker row under parent at pos and shows the friend's name and picture.
        // The row starts unselected and is recorded with the friend's login type, UID and account
        // ID.
        GameObject temp = (GameObject)(GameObject.Instantiate(obj_prefab));
        temp.transform.parent = parent.transform;
        temp.transform.localScale = obj_prefab.transform.localScale;
        temp.transform.localPosition = pos;
        temp.transform.localRotation = obj_prefab.transform.localRotation;

        temp.transform.Find("label").GetComponent<UILabel>().text = data.getName();
        GameObject face = temp.transform.Find("sprite_face").gameObject;
        // sdk
        if (data.getLoginWebType() == 0)
        {
            // For login type 0 the face object is renamed to the UID before showProfileImage
            // receives it; that object is all the call is given. Other login types use a local
            // profile image, and the name Guest gets a fixed image index instead.
            face.name = data.getUid();
            cs_main.getInstance.getCsWS.showProfileImage(face);
        }
        else
        {
            if (data.getName().Trim().CompareTo("Guest") != 0)
            {
                GMethod.showLocalProfileImage(face, data.getProfileImage());
            }
            else
            {
                GMethod.showLocalProfileImage(face, 98);
            }

        }

        // The row starts with the unselected background and no check mark, the state selectFriend
        // reads to decide a toggle.
        temp.transform.Find("background").GetComponent<UISprite>().spriteName = "button_gift_unselected";
        temp.transform.Find("sprite_v").gameObject.SetActive(false);


        _gift_friend_buffer.Add(new GiftFriend(temp, data.getLoginWebType(), data.getUid(), data.getAccID()));
    }

    private void addReceiveGiftToList(cs_gift_recv_data gift) 
    {
        // Appends a row for one received gift unless six rows are already shown. Tournament gifts
        // use their own row prefab. Every row also gets a background, and rows sit 195 units apart
        // starting at y = -56, with the background 96 units above its row.
        if (_receive_gift_buffer != null && _receive_gift_buffer.Count >= MAX_SHOW_GIFT) 
        {
            return;
        }

        GameObject root = bindGameObject("tween/anchor/obj_receive/scroll_view_gift/content");
        GameObject bg_root = bindGameObject("tween/anchor/obj_receive/scroll_view_gift/content/content_bg");

        string path = null;
        string pathBG = "_prefab/ngui/list_gift_recv_bg";

        if (gift.reason != (uint)cs_gift_def.GIFT_TOURNAMENT)
        {
            path = "_prefab/ngui/list_receive_gift";
        }
        else
        {
            path = "_prefab/ngui/list_receive_tournament_gift";
        }

        GameObject obj = (GameObject)ResourcesBundleLoader.Load(path, typeof(GameObject));
        GameObject objBG = (GameObject)ResourcesBundleLoader.Load(pathBG, typeof(GameObject));
        if (obj == null || objBG == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
        }

        if (obj != null && objBG != null)
        {
            // Both lists are created together, so _receive_gift_buffer_bg exists whenever
            // _receive_gift_buffer does.
            if (_receive_gift_buffer == null)
            {
                _receive_gift_buffer = new List<ReceiveGift>();
                _receive_gift_buffer_bg = new List<GameObject>();
            }
            int num = _receive_gift_buffer.Count;
            GameObject temp = (GameObject)(GameObject.Instantiate(obj));

            temp.transform.parent = root.transform;
            temp.transform.localScale = obj.transform.localScale;
            temp.transform.localPosition = new Vector3(0f, -56 - 195 * num, 0f);
            temp.transform.localRotation = obj.transform.localRotation;

            GameObject temp1 = (GameObject)(GameObject.Instantiate(objBG));

            temp1.transform.parent = bg_root.transform;
            temp1.transform.localScale = objBG.transform.localScale;
            temp1.transform.localPosition = new Vector3(0f, 40 - 195 * num, 0f);
            temp1.transform.localRotation = objBG.transform.localRotation;
            int t = _receive_gift_buffer.Count;
            // Even-indexed backgrounds hide their stripe sprite, so the rows alternate: rows 0, 2
            // and 4 are plain and rows 1, 3 and 5 are striped.
            if (t % 2 == 0)
                temp1.transform.Find("sprite_bg").gameObject.SetActive(false);

            // The ReceiveGift constructor fills the row's labels, so an empty name here means the
            // constructor found nothing to show.
            ReceiveGift _reciveGift = new ReceiveGift(temp, gift);

            // 有bug的禮物剔除掉
            if (string.IsNullOrEmpty(_reciveGift.name.text))
            {
                GameObject.Destroy(temp);
                GameObject.Destroy(temp1);
                return;
            }

            _receive_gift_buffer.Add(_reciveGift);
            _receive_gift_buffer_bg.Add(temp1);

            UIWidget root_widget = _obj_scroll_gift.transform.Find("content").GetComponent<UIWidget>();
            // The content height grows by 195 per row so the scroll view's bounds match the list;
            // six rows give 1170.
            root_widget.height = 195 * _receive_gift_buffer.Count;
        }

        // The scroll bar and the content's collider follow the new row count.
        resetScrollBar(_receive_gift_buffer.Count);
    }

    private void removeReceiveGiftToList(double nGiftID)
    {
        // Handles a removal by gift ID. A tournament gift other than the plot gift keeps its row
        // and is switched to its finished state; any other matching row is removed. An unknown ID
        // is ignored.
        for (int i = 0; i < _receive_gift_buffer.Count; i++)
        {
            if (_receive_gift_buffer[i].getGiftRecvData.giftID == nGiftID)
            {
                if (_receive_gift_buffer[i].getGiftRecvData.reason == (uint)cs_gift_def.GIFT_TOURNAMENT
                    && _receive_gift_buffer[i].getGiftRecvData.proto != cs_gift_def.GIFT_ID_TOURNAMENT_PLOT)
                {
                    receiveGiftFinish(nGiftID);
                }
                else
                {
                    removeReceiveGiftToList(i);
                }

                return;
            }
        }
    }

    private void removeReceiveGiftToList(int index) 
    {
        // Destroys the row at index but the last background. Backgrounds depend only on position,
        // and their count must stay equal to the row count.
        GameObject.Destroy(_receive_gift_buffer[index].root);
        GameObject.Destroy(_receive_gift_buffer_bg[_receive_gift_buffer_bg.Count - 1]);

        _receive_gift_buffer.RemoveAt(index);
        _receive_gift_buffer_bg.RemoveAt(_receive_gift_buffer_bg.Count - 1);
        UIWidget root_widget = _obj_scroll_gift.transform.Find("content").GetComponent<UIWidget>();
        root_widget.height = 195 * _receive_gift_buffer.Count;

        if (GameConfig.DEBUG) Debug.LogWarning("_receive_gift_buffer " + _receive_gift_buffer.Count);
        for (int i = 0; i < _receive_gift_buffer.Count; i++)
        {
            // The remaining rows slide to their new slots over 0.15 seconds.
            TweenPosition.Begin(_receive_gift_buffer[i].root, 0.15f, new Vector3(0f, -56 - 195 * i, 0f)).method = UITweener.Method.Linear;
        }

        Dictionary<double, cs_gift_recv_data> map_gift = cs_main.getInstance.getCsGy.getMapRecvGiftData;
        if (GameConfig.DEBUG) Debug.LogWarning("mapRecvGiftData " + map_gift.Count);
        // If the manager holds more gifts than are shown, the first gift not yet in the list is
        // appended. count equals the list length only when no shown row has that gift's ID.
        if (map_gift.Count > _receive_gift_buffer.Count)
        {
            foreach (cs_gift_recv_data data in map_gift.Values)
            {
                int count = 0;
                for (int i = 0; i < _receive_gift_buffer.Count; i++)
                {
                    if (_receive_gift_buffer[i].getGiftRecvData.giftID != data.giftID)
                    {
                        count++;
                    }
                }
                if (count == _receive_gift_buffer.Count)
                {
                    addReceiveGiftToList(data);
                    // When the append succeeded, the new row starts one slot lower and slides up
                    // into its place, and the method returns before the empty check. A gift that
                    // was refused lets the loop try the next one.
                    if (_receive_gift_buffer.Count > count)
                    {
                        // add last item
                        _receive_gift_buffer[count].root.transform.localPosition = new Vector3(0f, -56 - 195 * (count + 1), 0f);
                        TweenPosition.Begin(_receive_gift_buffer[count].root, 0.15f, new Vector3(0f, -56 - 195 * count, 0f)).method = UITweener.Method.Linear;
                        return;
                    }
                }
            }
        }

        // With no rows left, a function-refresh message with three parameters is queued for the
        // message manager and the placeholder is shown.
        if (_receive_gift_buffer.Count <= 0)
        {
            ArrayList param = new ArrayList();
            param.Add(0);
            param.Add(2022);
            param.Add(false);
            cs_main.getInstance.getCsMM.addMessage(cs_msg_mgr.TYPE_FUNCTION_REFRESH, param, MsgUniqueType.NORMAL);
            _obj_no_gift.SetActive(true);
        }
    }

    private void resetScrollBar(int gift_num)
    {
        // More than three rows turn on the scroll bar and the content's BoxCollider, and three or
        // fewer turn both off.
        if (gift_num > 3)
        {
           _obj_scroll_gift_bar.SetActive(true);
            BoxCollider bc = _obj_scroll_gift.transform.Find("content").GetComponent<BoxCollider>();
            bc.enabled = true;
        }
        else
        {
            _obj_scroll_gift_bar.SetActive(false);
            BoxCollider bc = _obj_scroll_gift.transform.Find("content").GetComponent<BoxCollider>();
            bc.enabled = false;
        }
    }

    private void displayHandleGiftResultText(double nGiftID, string strInfo) 
    {
        // Replaces the content text of the row with this gift ID. An unknown ID is logged as an
        // error.
        for (int i = 0; i < _receive_gift_buffer.Count; i++) 
        {
            if (nGiftID == _receive_gift_buffer[i].getGiftRecvData.giftID) 
            {
                _receive_gift_buffer[i].content.text = strInfo;
                return;
            }
        }
        Debug.LogError("錯誤!!找不到對應的禮物1 " + nGiftID + "/" + strInfo);
    }

    // 顯示禮物領困內 Button
    private void receiveGiftFinish(double nGiftID)
    {
        // Swaps the row's action button for its X button once a gift is handled. Tournament rows
        // also rewrite their text through ShowReceivedGiftInfo.
        for (int i = 0; i < _receive_gift_buffer.Count; i++)
        {
            if (nGiftID == _receive_gift_buffer[i].getGiftRecvData.giftID)
            {
                _receive_gift_buffer[i].btn.SetActive(false);
                _receive_gift_buffer[i].btn_x.SetActive(true);

                // 顯示競賽獎金
                if (_receive_gift_buffer[i].getGiftRecvData.reason == (uint)cs_gift_def.GIFT_TOURNAMENT)
                {
                    _receive_gift_buffer[i].ShowReceivedGiftInfo();
                }
                return;
            }
        }
        Debug.LogError("錯誤!!找不到對應的禮物2 " + nGiftID);
    }

    private void initFriendList()
    {
        // Destroys the picker rows, hides the friend scroll bar, scrolls back to the top and
        // forgets the selections. showFriendName calls it before building new rows.
        if (_gift_friend_buffer != null)
        {
            for (int i = 0; i < _gift_friend_buffer.Count; i++)
            {
                GameObject.Destroy(_gift_friend_buffer[i].btn);
            }
            _gift_friend_buffer.Clear();
            _gift_friend_buffer = null;
        }
        _obj_SR.transform.Find("scroll_bar_friend").gameObject.SetActive(false);
        _obj_SR.transform.Find("scroll_view_friend").GetComponent<UIScrollView>().ResetPosition();

        _select_friend_list.Clear();
    }

    private void initReceiveList()
    {
        // Destroys all received rows and backgrounds and nulls both lists, so the next add
        // recreates them; it also hides the grid's selection marker.
        if (_receive_gift_buffer != null)
        {
            for (int i = 0; i < _receive_gift_buffer.Count; i++)
            {
                GameObject.Destroy(_receive_gift_buffer[i].root);
            }
            for (int i = 0; i < _receive_gift_buffer_bg.Count; i++)
            {
                GameObject.Destroy(_receive_gift_buffer_bg[i]);
            }
            _receive_gift_buffer.Clear();
            _receive_gift_buffer = null;
            _receive_gift_buffer_bg.Clear();
            _receive_gift_buffer_bg = null;
        }

        _obj_select.SetActive(false);
    }

    private void reloadReceiveList()
    {
        // Rebuilds the received list from the manager's gift map. addReceiveGiftToList caps it at
        // six rows, and the rest wait for removals.
        initReceiveList();

        Dictionary<double, cs_gift_recv_data> map_gift = cs_main.getInstance.getCsGy.getMapRecvGiftData;
        if (map_gift == null)
            return;
        if (map_gift.Count <= 0)
            return;
        foreach (cs_gift_recv_data data in map_gift.Values)
        {
            addReceiveGiftToList(data);
        }
    }

    private void switchFriendList(int type, int page)
    {
        // The check compares only the type, not the page. The list stays as built until the type
        // changes or leaveGift resets _current_friend_type.
        if (_current_friend_type == type)
        {
            return;
        }

        // Page 1 (send) passes reason 1 and page 2 (request) passes reason 4; showFriendName
        // stores the reason in the gift's reasonParam.
        if(page == 1)
            showFriendName(type, 1);
        else if(page == 2)
            showFriendName(type, 4);

        // Only the filter button matching the built type keeps its check mark.
        _btn_AF.transform.Find("sprite_v").gameObject.SetActive(false);
        _btn_LVF.transform.Find("sprite_v").gameObject.SetActive(false);
        switch (type)
        {
            case SEND_LV_FRIEND:
                _btn_LVF.transform.Find("sprite_v").gameObject.SetActive(true);
                break;
            case SEND_ALL_FRIEND:
                _btn_AF.transform.Find("sprite_v").gameObject.SetActive(true);
                break;
        }

        _current_friend_type = type;
    }

    private bool checkItem()
    {
        // True only when both ID arrays exist and are non-empty.
        if (_shop_id != null && _shop_id.Length > 0 && _proto_id != null && _proto_id.Length > 0)
            return true;
        else
            return false;
    }

    private int selectMaxItem() 
    {
        // Returns the last index whose unlock level the player's main level reaches, or 0 when
        // none does. With unlock levels 1, 5 and 10 and player level 7, it returns index 1.
        int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
        
        int item = 0;
        
        for (int i = 0; i < _btn_item.Length; i++)
        {
            cs_item_data_xml item_data = cs_xml_data.getInstance.getItemData(_proto_id[i]);
            if (level >= item_data.getUnlockLevel)
            {
                item = i;
            }
        }

        return item;
    }

    private void checkItemLuck()
    {
        // Enables each grid button whose unlock level is at or below the player's level and
        // disables the rest. It covers every UIButton on the item.
        int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
        for (int i = 0; i < _btn_item.Length; i++)
        {
            cs_item_data_xml item_data = cs_xml_data.getInstance.getItemData(_proto_id[i]);
            bool isDisable = true;     
            if (level >= item_data.getUnlockLevel)
            {
                isDisable = false;
            }

            // disable button
            UIButton[] btn = _btn_item[i].GetComponents<UIButton>();
            for (int j = 0; j < btn.Length; j++)
            {
                btn[j].isEnabled = !isDisable;
            }
        }
    }

    private void selectItem(int index)
    {
        // A disabled (locked) item is ignored. An enabled one becomes _current_gift_index and gets
        // the highlight, placed 1 unit left of and 2 units below the button at z = -5.
        if (_btn_item[index].transform.GetComponent<UIButton>().isEnabled)
        {
            _current_gift_index = index;
            if (!_obj_select.activeInHierarchy)
            {
                _obj_select.SetActive(true);
            }
            _obj_select.transform.localPosition = new Vector3(_btn_item[index].transform.localPosition.x - 1, _btn_item[index].transform.localPosition.y - 2, -5f);
        }
    }

    private void selectFriend(int index)
    {
        // Toggles one friend. The check mark's state decides between select and deselect, and the
        // background sprite and _select_friend_list are updated to match.
        UISprite select = _gift_friend_buffer[index].btn.transform.Find("background").GetComponent<UISprite>();
        if (select == null)
        {
            return;
        }

        // if selected
        bool flag = _gift_friend_buffer[index].btn.transform.Find("sprite_v").gameObject.activeInHierarchy;
        if (!flag)
        {
            _gift_friend_buffer[index].btn.transform.Find("sprite_v").gameObject.SetActive(true);
            select.spriteName = "button_gift_profile";
            _select_friend_list.Add(_gift_friend_buffer[index].getWebUIDInfo);
        }
        // This tests the saved flag, not the check mark, so the branch above does not undo itself.
        if (flag)
        {
            _gift_friend_buffer[index].btn.transform.Find("sprite_v").gameObject.SetActive(false);
            select.spriteName = "button_gift_unselected";
            _select_friend_list.Remove(_gift_friend_buffer[index].getWebUIDInfo);
        }

        int num = _gift_friend_buffer.Count;
        // With more than four rows, auto-scroll starts with a total step of 1 / (num - 3.5), split
        // over five calls of Update. Ten rows give about 0.154, roughly 0.031 per call.
        if (num > 4)
        {
            float this_bar_value = 1f / (num - 3.5f);
            _auto_scroll = true;
            _auto_scroll_pre_offset = this_bar_value / 5;
        }
    }

    private void receiveGift(double nGiftID, int wReason)
    {
        // Asks the server to accept the gift, passing the accept action as a byte and the gift's
        // reason.
        cs_net_sender_gift.getInstance.sendCmdGiftHandle(nGiftID, (byte)(cs_gift_def.GIFT_ACTION_ACCEPT), wReason);
    }

    private void sendGift()
    {
        // Hands the current gift and the ticked friends to the gift manager, then closes the
        // window with the shrink animation.
        if(GameConfig.DEBUG)
            Debug.Log(_select_friend_list.Count);

        cs_main.getInstance.getCsGy.sendGift(_current_gift, _select_friend_list);
        hideGiftInfo();
    }

    // active
    private void sendActiveGift(cs_gift_data gift, double gift_id)
    {
        // Needs both the gift and an active-list entry for this gift ID. The gift is then sent
        // back to that friend and the received gift is removed. Recipient and gift are kept for
        // the SN request on close: recipients accumulate, but only the last gift is kept.
        cs_web_UID_info uid_info = cs_main.getInstance.getCsGy.getUIDFromActiveList((int)gift_id);
        if (gift == null || uid_info == null)
        {
            return;
        }

        // 喚回
        cs_main.getInstance.getCsGy.sendActiveGift(gift, uid_info);
        // 刪除
        cs_main.getInstance.getCsGy.removeGiftAndDestory(gift_id);
        // 存起來 給 SN 用
        _sn_buffer_for_active.Add(uid_info);
        _sn_active_gift = gift;
    }

    private void setNotifyNum(string num)
    {
        // The text "0" hides the badge, and any other text is shown as the count.
        if (!num.Equals("0"))
        {
            _obj_notify.transform.Find("label_notify").GetComponent<UILabel>().text = num;
            _obj_notify.SetActive(true);
        }
        else
        {
            _obj_notify.SetActive(false);
        }
    }

    // close window
    private void leaveGift() 
    {
        
        // This close path runs after the shrink tween. It drops the cached friend lists so the
        // next visit fetches fresh ones, clears active gifts, rebuilds the received list and sends
        // pending SN invites. It then resets the picker type and auto-scroll before hiding the
        // window.
        if(_appFri != null)
        {
            _appFri.Clear();
            _appFri = null;
        }

        if(_allFri != null)
        {
            _allFri.Clear();
            _allFri = null;
        }
        cs_main.getInstance.getCsGy.clearActiveGift();
        reloadReceiveList();
        checkActiveSNInvite();
        _current_friend_type = -1;
        _auto_scroll = false;
        visible = false;
    }

    // SN
    private void checkActiveSNInvite() 
    {
        // Sends one SN request when an active gift was answered during this visit, then clears
        // both buffers.
        if (_sn_buffer_for_active.Count >= 0 && _sn_active_gift != null) 
        {
            cs_main.getInstance.getCsGy.sendSnRequestOfSendGift(_sn_active_gift, _sn_buffer_for_active);
        }
        _sn_active_gift = null;
        _sn_buffer_for_active.Clear();
    }

    /* UI ANI */
    public bool isGiftVisiable()
    {
        return visible;
    }

    private void showGiftInfo()
    {
        // Runs only while the window is hidden. The tween root starts at scale zero, the window
        // becomes visible and the root grows to full size over 0.3 seconds.
        if (!isGiftVisiable())
        {
            _tween.transform.localScale = Vector3.zero;
            visible = true;
            HOTween.To(_tween.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
        }
    }

    private void hideGiftInfo()
    {
        // Shrinks the window over 0.2 seconds. leaveGift runs from the completion callback, so the
        // window is hidden only after the animation ends.
        HOTween.To(_tween.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)).OnComplete(new TweenDelegate.TweenCallback(onComplete)));
    }

    private void onComplete()
    {
        leaveGift();
    }

    /*  Gift Fam data  */
    public class GiftFriend
    {
        /// <summary>
        /// A picker row paired with the identity used as a gift recipient. The info object is
        /// created once per row, so selectFriend adds and removes that same instance.
        /// </summary>
        private cs_web_UID_info _web_UID_info;
        public GameObject btn;

        public GiftFriend(GameObject obj, int login_web_type, string login_web_UID, uint acc_id)
        {
            btn = obj;
            _web_UID_info = new cs_web_UID_info();
            _web_UID_info.login_web_type = login_web_type;
            _web_UID_info.login_web_UID = login_web_UID;
            _web_UID_info.acc_id = acc_id;
        }

        public cs_web_UID_info getWebUIDInfo
        {
            get { return _web_UID_info; }
        }
    }

    /// <summary>
    /// One received gift row. The constructor finds its child widgets and fills its name, content
    /// and icon from the gift record.
    /// </summary>
    public class ReceiveGift
    {
        private cs_gift_recv_data _gift_recv_data;
        public GameObject root;
        public GameObject btn;
        public GameObject btn_x;
        public GameObject item;
        private GameObject _face;
        public UILabel name;
        public UILabel content;

        /// <summary>
        /// Topic taken from the first message field of tournament gifts. -99999 marks marquee gifts
        /// whose name is already set, and 100 selects the a99 icon and the common title.
        /// </summary>
        private int topicType;

        public ReceiveGift(GameObject obj, cs_gift_recv_data gift_recv_data)
        {
            root = obj;
            btn = root.transform.Find("button").gameObject;
            btn_x = root.transform.Find("button_x").gameObject;
            item = root.transform.Find("sprite_item").gameObject;
            _face = root.transform.Find("sprite_face").gameObject;
            name = root.transform.Find("label_name").GetComponent<UILabel>();
            content = root.transform.Find("label_content").GetComponent<UILabel>();

            _gift_recv_data = gift_recv_data;
            float bonusRate = 0;
            // Tournament gifts take their text and icon from the kind in the item's param2. Other
            // gifts show the request message, the item icon and the sender.
            if (_gift_recv_data.reason == (uint)cs_gift_def.GIFT_TOURNAMENT)
            {
                cs_item_data_xml _itemXML = cs_xml_data.getInstance.getItemData((int)_gift_recv_data.proto);
                // Without item data the constructor stops, leaving the row's labels and item
                // sprite untouched.
                if(_itemXML == null)
                {
                    return;
                }

                int strID = 0;
                // Param2 selects the gift kind, and 1, 5 and 10 share the tournament text path.
                switch (_itemXML.getParam2)
                {
                    case 1:
                    case 5:
                    case 10:
                        // Here count also serves as a string ID: above 1 it selects a localized
                        // template, and the message supplies its arguments.
                        strID = (int)_gift_recv_data.count;
                        if (strID > 1 && _gift_recv_data.message != string.Empty)
                        {
                            string tran = formatString(strID);
                            if (strID > 1 && _gift_recv_data.message != string.Empty)
                            {
                                // Message fields are comma-separated: field 0 is topicType, field
                                // 1 the bonus in percent, and fields 2 onward fill %s1, %s2 and so
                                // on. A field starting with %s is looked up as a string ID. For
                                // "3,150,%s200,Bob", topicType is 3, %s1 becomes string 200 and
                                // %s2 becomes Bob.
                                string[] args = _gift_recv_data.message.Split(',');
                                topicType = int.Parse(args[0]);

                                for (int i = 2; i < args.Length; i++)
                                {
                                    string arg_name = "%s" + (i - 1).ToString();
                                    string arg_value = string.Empty;
                                    if (args[i].StartsWith("%s"))
                                    {
                                        arg_value = cs_xml_data.getInstance.getStr(int.Parse(args[i].Substring(2)));
                                    }
                                    else
                                    {
                                        arg_value = args[i];
                                    }

                                    arg_value = arg_value.Trim();
                                    tran = tran.Replace(arg_name, arg_value);
                                }

                                // %gift becomes the money amount.
                                tran = tran.Replace("%gift", _gift_recv_data.addMoney.ToString());

                                content.text = tran;
                                
                                
                            }

                            if (GameConfig.DEBUG)
                                Debug.LogWarning("_gift_recv_data.proto : " + _gift_recv_data.proto);
                            // Specific tournament protos get fixed icons. Otherwise a topicType
                            // below 100 shows a bonus icon whose rates come from the message.
                            if(_gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT ||
                                _gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT_PLOT)
                            {
                                setContentObject("itemicon_110045", new Vector2(120, 142), new Vector3(0, 10f, 0), 0, 0);
                            }
                            else if(_gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT_BINGO)
                            {
                                setContentObject("itemicon_bingo", new Vector2(120, 112), new Vector3(0, 10f, 0), 0, 0);
                            }
                            else if(_gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT_ATM)
                            {
                                setContentObject("a99", new Vector2(120, 122), new Vector3(0, 10f, 0), 0, 0);
                            }
                            else if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT_RACCING)
                            {
                                setContentObject("itemicon_racing", new Vector2(120, 122), new Vector3(0, 10f, 0), 0, 0);
                            }
                            else if(topicType < 100)
                            {
                                // Field 1 over 100 is the bonus multiplier, and field 8 over 100,
                                // when present, is the star multiplier: 150 and 200 give 1.5 and
                                // 2. A star rate above 1 picks the star icon; otherwise the plain
                                // icon keeps its prefab size.
                                string[] args = _gift_recv_data.message.Split(',');
                                bonusRate = float.Parse(args[1]) / 100;
                                float starRate = 1;
                                if (args.Length >= 9)
                                {
                                    starRate = float.Parse(args[8]) / 100;
                                }

                                if(starRate > 1)
                                {
                                setContentObject("gift_icon_star", new Vector2(122, 122), Vector3.zero, bonusRate, starRate);
                                }else
                                {
                                setContentObject("gift_icon2", Vector2.zero, Vector3.zero, bonusRate, starRate);
                                }
                                

                            }
                            else if(topicType == 100)
                            {
                                setContentObject("a99", new Vector2(122, 122), Vector3.zero, 0, 0);
                            }
                        }
                        break;
                    case cs_gift_def.GIFT_VIP:
                        break;
                    case cs_gift_def.GIFT_MAIL:
                        break;

                    // Kinds 6 to 8 render only scratch gifts; any other proto leaves the row text
                    // as the prefab has it.
                    case 6:
                    case 7:
                    case 8:
                        if ((_gift_recv_data.proto == cs_gift_def.GIFT_ID_SCRATCH) ||
                            (_gift_recv_data.proto == cs_gift_def.GIFT_ID_SCRATCH_TOURNAMENT_BINGO) ||
                            (_gift_recv_data.proto == cs_gift_def.GIFT_ID_SCRATCH_TOURNAMENT))
                        {
                            string strName = string.Empty;
                            int id = (int)_gift_recv_data.shopID;
                            double bet = 0;

                            // For tournament scratch gifts shopID encodes both the scratch ID and
                            // a bet index. The bet is read from that scratch's bet settings when
                            // the index exists and otherwise stays 0.
                            if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_SCRATCH_TOURNAMENT) 
                            {
                                id = GMethod.getScratchIDFromHandleID((int)_gift_recv_data.shopID);
                                int betIndex = GMethod.getScratchBetIDFromHandleID((int)_gift_recv_data.shopID);
                                Dictionary<int, cs_bet_setting_data_xml> data_bet_list = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID((int)CataUseType.SCRATCH, id);
                                if (data_bet_list.ContainsKey(betIndex))
                                {
                                    cs_bet_setting_data_xml bet_data = data_bet_list[betIndex];
                                    bet = bet_data.bet;
                                }
                            }

                            cs_scratch_data_xml scratchInfo = cs_xml_data.getInstance.getScratchData(id);
                            if (scratchInfo != null)
                            {
                                strName = cs_xml_data.getInstance.getStr(scratchInfo.getNameId);
                            }

                            // The template comes from the item's param1: %S1 is the scratch name,
                            // %S2 the money and %S3 the formatted bet.
                            strID = _itemXML.getParam1;
                            string tran = formatString(strID);

                            tran = tran.Trim();
                            tran = tran.Replace("%S1", strName);
                            tran = tran.Replace("%S2", _gift_recv_data.addMoney.ToString());
                            tran = tran.Replace("%S3", GMethod.conversionCash(bet));

                            content.text = tran;
                            setContentObject("itemicon_scratch", new Vector2(122, 122), new Vector3(0, 10f, 0), 0, 0);
                        }
                        break;
                    case cs_gift_def.GIFT_DAILY_WHEEL:
                        // Daily wheel gifts need a count above 1 and a message, and the message
                        // holds the prize name for %S1.
                        if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_DEAILY_WHEEL)
                        {
                            strID = (int)_gift_recv_data.count;
                            if (strID > 1 && _gift_recv_data.message != string.Empty)
                            {
                                strID = _itemXML.getParam1;
                                string tran = cs_xml_data.getInstance.getStr(strID);

                                // 取得獎項名稱
                                string strName = _gift_recv_data.message;
                                strName = strName.Trim();
                                tran = tran.Replace("%S1", strName);
                                tran = tran.Replace("%S2", _gift_recv_data.addMoney.ToString());
                                content.text = tran;
                                setContentObject("itemicon_dailywheel", new Vector2(180, 180), new Vector3(0, 10f, 0), 0, 0);
                            }
                        }
                        break;
                    case cs_gift_def.GIFT_CARD_DUMMY_MJ:
                        if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_CARD_DUMMY_MJ)
                        {
                            strID = (int)_gift_recv_data.count;
                            if (_gift_recv_data.message != string.Empty)
                            {
                                strID = _itemXML.getParam1;
                                string tran = cs_xml_data.getInstance.getStr(9544);
                                // Card gifts read their card data at shopID - 1. The trimmed
                                // message goes into %s1 and the card's name into %gift.
                                cs_item_card_data_xml cards_data = cs_xml_data.getInstance.getItemCardData((int)_gift_recv_data.shopID - 1);
                                string cards = cs_xml_data.getInstance.getStr(cards_data.name_id);

                                // 取得獎項名稱
                                string strName = _gift_recv_data.message;
                                strName = strName.Trim();
                                tran = tran.Replace("%s1", strName);
                                tran = tran.Replace("%gift", cards);

                                content.text = tran;
                                setContentObject("card_icon2", new Vector2(180, 180), new Vector3(0, 10f, 0), 0, 0);
                            }
                        }
                        break;
                    case cs_gift_def.GIFT_AFTB_JP_LOTTERY:
                        // Here count is used directly as the template's string ID, and %s is
                        // replaced by the money amount.
                        strID = (int)_gift_recv_data.count;
                        if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_AFTB_JP_LOTTERY)
                        {
                            string tran = cs_xml_data.getInstance.getStr(strID);

                            // 取得獎項名稱
                            string ATMcash = _gift_recv_data.addMoney.ToString();
                            tran = tran.Replace("%s", ATMcash);
                            content.text = tran;
                            setContentObject("a99", new Vector2(120, 122), new Vector3(0, 10f, 0), 0, 0);
                        }
                        break;
                    case cs_gift_def.GIFT_MARQUEE:
                        // Marquee message fields are separated by ';'. Field 0 is the title string
                        // ID, field 1 the body string ID, and the rest fill %s1, %s2 and so on.
                        // For "10;20;A;B" the body gets A for %s1 and B for %s2, and an empty
                        // title or body shows as NULL.
                        string[] marquee_infos = _gift_recv_data.message.Split(';');
                        // 日盃賽名稱取得
                        name.text = cs_xml_data.getInstance.getStr(int.Parse(marquee_infos[0]));
                        if (name.text == string.Empty)
                        {
                            name.text = "NULL";
                        }

                        strID = int.Parse(marquee_infos[1]);
                        string msg = cs_xml_data.getInstance.getStr(strID);
                        if (msg == string.Empty)
                        {
                            msg = "NULL";
                        }
                        // Setting -99999 keeps the title set here from being overwritten below.
                        topicType = -99999;
                        for (int i = 1; i < marquee_infos.Length - 1; i++)
                        {
                            string arg_name = "%s" + (i).ToString();
                            msg = msg.Replace(arg_name, marquee_infos[i + 1].Trim());
                        }
                        // Escaped and real line breaks are removed first. Then #n becomes the only
                        // line break and #c becomes the money amount.
                        msg = msg.Replace("\\n", string.Empty);
                        msg = msg.Replace("\n", string.Empty);
                        msg = msg.Replace("#n", "\n");

                        msg = msg.Replace("#c", _gift_recv_data.addMoney.ToString());

                        content.text = msg;

                        setContentObject("a99", new Vector2(120, 122), new Vector3(0, 10f, 0), 0, 0);
                        break;

                    default:
                        Debug.LogError("GIFT_MONEY_DEF Not Defined !! item_data Param2 =  " + _itemXML.getParam2);
                        break;
                }

                // Tournament rows hide the item sprite and show the icon set by setContentObject
                // instead.
                item.SetActive(false);
                if (topicType != -99999)
                {
                    // topicType 0 or below, which is also its value when no message was parsed,
                    // and topicType 100 use one common title. Other topics read their title at
                    // 5300 + topicType, with a suffix string added only for the Simplified and
                    // Chinese languages.
                    if (topicType <= 0)
                    {
                        name.text = cs_xml_data.getInstance.getStr(5283);
                    }
                    else if (topicType == 100)
                    {
                        name.text = cs_xml_data.getInstance.getStr(5283);
                    }
                    else
                    {
                        string title = cs_xml_data.getInstance.getStr(5300 + topicType);
                        string str = cs_xml_data.getInstance.getStr(5288);
                        if (Localization.language == "Simplified" || Localization.language == "Chinese")
                        {
                            name.text = title + str;
                        }
                        else
                        {
                            name.text = title;
                        }
                    }
                }
            }
            else
            {
                // For non-tournament gifts the text comes from the gift definitions by reason,
                // proto and param, and the item icon comes from the proto.
                content.text = cs_gift_def.getGiftRequestMessage((int)_gift_recv_data.reason, (int)_gift_recv_data.proto, (int)_gift_recv_data.param);
                cs_item_data_xml item_data = cs_xml_data.getInstance.getItemData((int)_gift_recv_data.proto);
                item.GetComponent<UISprite>().spriteName = ITEM_NAME + item_data.getIcon;
                cs_game_social_user_data social_user_data = null;
                name.text = string.Empty;
                // Active-friend gifts find the sender through the active list by gift ID and then
                // by UID; other gifts find the sender by account ID. Without social data the name
                // stays empty, which makes addReceiveGiftToList drop the row.
                if (_gift_recv_data.getGiftData().reasonParam == cs_gift_def.GIFT_ACTIVE_FRIEND)
                {
                    cs_web_UID_info uid_info = cs_main.getInstance.getCsGy.getUIDFromActiveList((int)_gift_recv_data.giftID);
                    if (uid_info != null)
                    {
                        social_user_data = cs_main.getInstance.getCsGs.getGameSocialUserDataByUID(uid_info.login_web_UID);
                    }
                }
                else
                {
                    social_user_data = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(_gift_recv_data.senderAccID);
                }

                if (social_user_data != null)
                {
                    // The face naming and image choice follow the same rules as
                    // addGiftFriendToList.
                    _face.name = social_user_data.getUid();

                    if (social_user_data.getLoginWebType() == 0)
                    {
                        cs_main.getInstance.getCsWS.showProfileImage(_face);
                    }
                    else
                    {
                        if (social_user_data.getName().Trim().CompareTo("Guest") != 0)
                        {
                            GMethod.showLocalProfileImage(_face, social_user_data.getProfileImage());
                        }
                        else
                        {
                            GMethod.showLocalProfileImage(_face, 98);
                        }
                    }
                    name.text = social_user_data.getName() + " :";
                }
            }
        }

        public cs_gift_recv_data getGiftRecvData
        {
            get { return _gift_recv_data; }
        }

        private string formatString(int strID)
        {
            // Above string ID 1 the template comes from the string table, otherwise the raw
            // message is used. Escaped and real line breaks are then stripped, and #n turns into a
            // line break.
            string tran = null;

            if (strID > 1)
            {
                tran = cs_xml_data.getInstance.getStr(strID);
            }
            else
            {
                tran = _gift_recv_data.message;
            }
            tran = tran.Replace("\\n", string.Empty);
            tran = tran.Replace("\n", string.Empty);
            tran = tran.Replace("#n", "\n");

            return tran;
        }

        private void setContentObject(string iconName, Vector2 dimensions, Vector3 pos, float bonusRate = 0, float starRate = 0)
        {
            // Sets the icon's sprite, its size unless dimensions is zero, and its position. The
            // bonus overlay is hidden unless bonusRate exceeds 1. With a star rate above 1 the
            // overlay shows the product, so 1.5 and 2 show $x3; otherwise it shows the bonus
            // alone, such as $x1.5.
            GameObject iconGB = null;
            GameObject iconSubGB = null;
            GameObject bonusRateGB = null;

            iconGB = root.transform.Find("icon").gameObject;
            if (iconGB != null)
            {
                iconSubGB = iconGB.transform.Find("sprite_face").gameObject;

                if (iconSubGB != null)
                {
                    iconSubGB.GetComponent<UISprite>().spriteName = iconName;
                    if (dimensions != Vector2.zero)
                        iconSubGB.GetComponent<UIWidget>().SetDimensions((int)dimensions.x, (int)dimensions.y);

                    iconSubGB.transform.localPosition = pos; 

                }

                bonusRateGB = iconGB.transform.Find("obj_bonusRate").gameObject;
                if (bonusRateGB != null)
                {
                    bonusRateGB.SetActive(false);
                }
                if(bonusRateGB != null && bonusRate > 1)
                {
                    if(starRate > 1)
                    {
                        float finalRate = bonusRate * starRate;
                        if (GameConfig.DEBUG)
                            Debug.LogWarning("競賽幸運星信件 = " + starRate + ",  starRate =" + starRate + ",  finalRate = " + finalRate);
                        bonusRateGB.SetActive(true);
                        bonusRateGB.transform.Find("label_bonusRate").gameObject.SetActive(false);
                        bonusRateGB.transform.Find("label_starRate").gameObject.GetComponent<UILabel>().text = string.Format("$x{0}", finalRate);
                        bonusRateGB.transform.Find("sprite_title").gameObject.SetActive(false);
                        // MakePixelPerfect resizes the star icon from its sprite, replacing the
                        // dimensions set above.
                        iconSubGB.GetComponent<UISprite>().MakePixelPerfect();
                    }else
                    {
                    bonusRateGB.SetActive(true);
                        bonusRateGB.transform.Find("label_starRate").gameObject.SetActive(false);
                        bonusRateGB.transform.Find("label_bonusRate").gameObject.GetComponent<UILabel>().text = string.Format("$x{0}", bonusRate);
                        bonusRateGB.transform.Find("sprite_title").gameObject.GetComponent<UISprite>().spriteName = "gift_icon2_n";
                    }
                }

            }

        }

        public void ShowReceivedGiftInfo()
        {
            // Rewrites the row text after a tournament gift is received. A tournament scratch
            // names its scratch; topics below 100 pick a message by proto.
            if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_SCRATCH_TOURNAMENT)
            {
                string strName = string.Empty;
                cs_scratch_data_xml scratchInfo = cs_xml_data.getInstance.getScratchData((int)_gift_recv_data.shopID);
                if (scratchInfo != null)
                {
                    strName = cs_xml_data.getInstance.getStr(scratchInfo.getNameId);
                }

                string tran = cs_xml_data.getInstance.getStr(5291);
                tran = tran.Replace("%S1", strName);
                content.text = tran;
            }
            else if (topicType < 100)
            {
                string tran;
                if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT)
                {
                    tran = cs_xml_data.getInstance.getStr(5289);
                }
                else if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_TOURNAMENT_BINGO)
                {
                    tran = cs_xml_data.getInstance.getStr(5290);
                }
                else if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_DEAILY_WHEEL)
                {
                    tran = cs_xml_data.getInstance.getStr(5287);
                    // The daily wheel adds a VIP bonus of point percent per whole hundred of
                    // money. 1000 money with 20 points gives 1000 + 10 × 20 = 1200, and 150 gives
                    // 170 because 150 / 100 is 1.
                    int level = cs_player_self_data.getInstance.vip_level;
                    cs_vip_factor_data_xml vip_info = cs_xml_data.getInstance.getVipData(level);
                    int point = vip_info.getFromType((uint)1);
                    long gift = _gift_recv_data.addMoney + (_gift_recv_data.addMoney / 100) * point;
                    tran = tran.Replace("%gift", gift.ToString());
                }
                else if (_gift_recv_data.proto == cs_gift_def.GIFT_ID_CARD_DUMMY_MJ)
                {
                    tran = cs_xml_data.getInstance.getStr(5284);
                }
                else
                {
                    tran = cs_xml_data.getInstance.getStr(5287);
                }
                // For the other protos %gift is the plain money amount; the daily wheel text was
                // already replaced above.
                tran = tran.Replace("%gift", _gift_recv_data.addMoney.ToString());
                content.text = tran;
            }
        }
    }
}
