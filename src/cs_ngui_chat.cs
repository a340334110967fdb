/*
 * Runs a chat window built on NGUI with three tabs (lobby channel, club and table) that all share
 * the chat state held by cs_chat_manager. V_Create binds the widgets and builds one ChatView per
 * tab, each reading its own receive buffer from the manager. V_OnNguiWndEvent handles clicks,
 * V_OnNguiBridge reacts to chat notifications such as channel-state replies, silence time and club
 * join or leave, and FixedUpdate drives the loading timeout, the silence countdown and each view's
 * Update. ChatView shows a long message buffer through a small pool of recycled ChatRow objects,
 * and ChatChannel builds and highlights the language and room buttons. Every handler uses fields
 * that V_Create fills, so V_Create has to run before any event or update reaches the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 聊天窗
/// </summary>
public class cs_ngui_chat : cs_ngui_base
{
    #region [常數定義]
    
    /// <summary>
    /// Compared in buttonEnter against the gap between two GMethod.getNowUTCTime readings, so it
    /// shares that clock's unit; a send that comes sooner is dropped, not queued.
    /// </summary>
    private const int CHAT_CDTIME = 1;              //聊天冷卻時間 單位:秒
    
    /// <summary>
    /// FixedUpdate uses this limit once the load panel is shown; when the manager's IsIgnoreWait
    /// flag is set, the limit is skipped and the panel stays up until IsLoading is cleared.
    /// </summary>
    private const int LOAD_WAIT_TIME = 10;          //載入等待時間 單位:秒

    /// <summary>
    /// The three MAX_SHOW values set how many ChatRow objects each ChatView creates, not how many
    /// messages are kept; messages beyond the pool are reached by recycling rows while scrolling.
    /// </summary>
    private const int MAX_SHOW_CHAT_LOBBY = 10;     //大廳顯示聊天窗數量

    private const int MAX_SHOW_CHAT_CLUB = 10;      //俱樂部顯示聊天窗數量

    private const int MAX_SHOW_CHAT_TABLE = 10;     //牌桌顯示聊天窗數量

    /// <summary>
    /// Page indexes for gotoPage, which rejects anything outside 0..2, so adding a page means
    /// widening that range check too.
    /// </summary>
    private const int PAGE_LOBBY = 0;            //分頁大廳

    private const int PAGE_CLUB = 1;             //分頁俱樂部
    
    private const int PAGE_TABLE = 2;            //分頁本桌聊天

    /// <summary>
    /// Channel type codes sent with sendChannelSay and stored in system messages; _curType holds
    /// one of these, which is a different value from the page index.
    /// </summary>
    private const int CHAT_TYPE_LOBBY = 9;               //大廳聊天 
    private const int CHAT_TYPE_CLUB = 5;                 //俱樂部聊天 
    #endregion

    #region [成員變數]

    private GameObject _btn_chat;

    /// <summary>
    /// Hidden at creation and switched on by callChatBtnShine when a new message arrives while the
    /// window is closed.
    /// </summary>
    private UISprite _sprite_chatBtnShine;

    private GameObject _panel_chat_wnd;

    private GameObject _btn_inputEnter;

    private GameObject _btn_changeRoom;

    private GameObject _btn_goChatLobby;

    private GameObject _btn_goChatClub;

    private GameObject _btn_goChatTable;

    private GameObject _btn_close;

    private GameObject _btn_joinClub;



    private GameObject _panel_mainChat;

    private GameObject _panel_joinClub;

    private GameObject _panel_loadPage;

    /// <summary>
    /// Shown only in the full-size lobby layout; showChatWnd hides it in the smaller table layout.
    /// </summary>
    private UISprite _sprite_collider;
    private UISprite _sprite_BG;
    private UISprite _sprite_LobbyBG;
    private UISprite _sprite_ClubBG;
    private UISprite _sprite_TableBG;
    /////////聊天管理////////////////////////
    private cs_chat_manager _cs_chat_manager;
    /// <summary>
    /// Holds CHAT_TYPE_LOBBY or CHAT_TYPE_CLUB once a page has been shown; the table page does not
    /// change it, so it keeps its last value there.
    /// </summary>
    private int _curType = -1;
    /// <summary>
    /// Updated only after gotoPage succeeds, so a rejected page request leaves the previous page
    /// recorded.
    /// </summary>
    private int _curPage = -1;
    /// <summary>
    /// Copy of the manager's RoomID; -1 means no lobby room has been assigned yet, which keeps the
    /// window in a loading state.
    /// </summary>
    private int _roomNum = -1;
    //頻道介面
    private ChatChannel _chatChannel;
    //聊天介面 
    private ChatView _chatView_Lobby;
    private ChatView _chatView_Club;   
    private ChatView _chatView_Table;
    ////////////////////////////////////
    private UIInput _lab_input;

    /// <summary>
    /// Shows either the formatted lobby room name or the club title, depending on the page.
    /// </summary>
    private UILabel _lab_roomNum;
    
    //表情
    private cs_emotion_data _cs_emotion_data;
    private GameObject _btn_emotion;
    private GameObject _list_emotion;



    //聊天冷卻時間
    private double _chatCDTime = 0f;
    //載入等待時間
    private double _loadingTime = 0f;
    //是否被禁言
    private bool _isSilent = false;
    //被禁言剩餘時間
    private int _silentTime = 0;
    //被禁言暫存時間
    private double _silentTempTime = 0f;
    //離開俱樂部時機
    private bool _isLeaveClub = false;

    /// <summary>
    /// Read from the club system's open flag in V_Create and again in firstInChatRoom; gotoPage
    /// refuses the club page while it is false.
    /// </summary>
    private bool _isClubOpen = false;

    /// <summary>
    /// Fixed by the constructor; it picks the small table layout, makes the table tab available and
    /// decides whether the chat button may be shown after closing.
    /// </summary>
    private bool _isInTable = false;

    //聊天測試
    private bool run;
    /// <summary>
    /// Timer and counter for the test feed in FixedUpdate, which is active only while run is true.
    /// </summary>
    private float tempTimer;
    private int testI;

    #endregion [成員變數]

    #region [聊天窗架構函式]

    /// <summary>
    /// 聊天窗有兩種大小
    /// true: 桌內小聊天窗
    /// false: 大廳大聊天窗
    /// </summary>
    public cs_ngui_chat(bool isInTable = true)
        : base(false, false, null)
    {
        // Resource name the base class uses to build the panel; every bind path in V_Create is
        // relative to that prefab.
        _prefabName = "lobby/panel_chat";
        _pixelPerfect = false;
        _isInTable = isInTable;
        // Registers with ChatObs so chat notifications reach V_OnNguiBridge.
        attachObesrvCb(ChatObs.Instance);
    }

    #region NGUI

    /// <summary>
    /// The order matters: all three ChatViews must exist before firstInChatRoom and gotoPage run,
    /// because both call clear and getRoot on them.
    /// </summary>
    protected override void V_Create()
    {
        ////聊天按鈕
        _btn_chat = bindGameObject("button_chat");
        _sprite_chatBtnShine = bindSprite("button_chat/BackgroundShine");
        // The shine marks unread messages; it stays off until a NEW_CHAT_MSG notification arrives
        // while the window is closed.
        _sprite_chatBtnShine.gameObject.SetActive(false);

        //聊天窗
        _panel_chat_wnd = bindGameObject("panel_chat_main");

        //聊天室/離開房/進入房/俱樂部/本桌聊天
        _btn_inputEnter = bindGameObject("panel_chat_main/chat_main/panel_input/button_enter");
        _btn_changeRoom = bindGameObject("panel_chat_main/button_changeRoom"); 
        _btn_goChatLobby = bindGameObject("panel_chat_main/button_goChatLobby");
        _btn_goChatClub = bindGameObject("panel_chat_main/button_goChatClub");
        _btn_goChatTable = bindGameObject("panel_chat_main/button_goChatTable");
        _btn_close = bindGameObject("panel_chat_main/button_close");
        _btn_joinClub = bindGameObject("panel_chat_main/panel_joinClub/button_joinClub");

        //主頁面
        _panel_mainChat = bindGameObject("panel_chat_main/chat_main");

        //加入俱樂部
        _panel_joinClub = bindGameObject("panel_chat_main/panel_joinClub");

        //Load page
        _panel_loadPage = bindGameObject("panel_chat_main/load_page");


        //全屏幕碰撞框
        _sprite_collider = bindSprite("panel_chat_main/SlicedSprite (white)");
        _sprite_BG = bindSprite("panel_chat_main/background");

        //chatMgr
        _cs_chat_manager = cs_main.getInstance.getChatMgr;

        //emotionData
        _cs_emotion_data = new cs_emotion_data();

        //Channel
        _chatChannel = new ChatChannel(bindGameObject("panel_chat_main/panel_channel"));

        //ChatView
        string path = "_prefab/ngui/lobby/panel_chatView";
        // The same view prefab is instantiated three times below, once per tab.
        GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", path));
            // If the prefab is missing, the rest of the setup is skipped, including input binding,
            // button states, the first page and the draw order.
            return;
        }

        GameObject go_chatAnchor = bindGameObject("panel_chat_main/chat_main/chatViewAnchor");

        // All three views sit at the same anchor position on top of each other; hideAllPage and
        // gotoPage make sure only one is active at a time.
        GameObject goChatView_Lobby = GameObject.Instantiate(prefab) as GameObject;
        goChatView_Lobby.transform.parent = go_chatAnchor.transform;
        goChatView_Lobby.transform.localScale = Vector3.one;
        goChatView_Lobby.transform.localPosition = Vector3.zero;
        goChatView_Lobby.name = "chatView_Lobby";
        // The lobby view reads RecvDate_N, the club view RecvDate_C and the table view RecvDate_T;
        // each view polls its buffer's IsUpdate flag every FixedUpdate.
        _chatView_Lobby = new ChatView(goChatView_Lobby, MAX_SHOW_CHAT_LOBBY, _cs_chat_manager.RecvDate_N);

        GameObject goChatView_Club = GameObject.Instantiate(prefab) as GameObject;
        goChatView_Club.transform.parent = go_chatAnchor.transform;
        goChatView_Club.transform.localScale = Vector3.one;
        goChatView_Club.transform.localPosition = Vector3.zero;
        goChatView_Club.name = "chatView_Club";
        _chatView_Club = new ChatView(goChatView_Club, MAX_SHOW_CHAT_CLUB, _cs_chat_manager.RecvDate_C);

        GameObject goChatView_Table = GameObject.Instantiate(prefab) as GameObject;
        goChatView_Table.transform.parent = go_chatAnchor.transform;
        goChatView_Table.transform.localScale = Vector3.one;
        goChatView_Table.transform.localPosition = Vector3.zero;
        goChatView_Table.name = "chatView_Table";
        _chatView_Table = new ChatView(goChatView_Table, MAX_SHOW_CHAT_TABLE, _cs_chat_manager.RecvDate_T);

        //輸入/房號/表情
        _lab_roomNum = bindLabel("panel_chat_main/button_changeRoom/Label");
        _lab_input = bindInput("panel_chat_main/chat_main/panel_input/Input");
        // buttonEnter compares the input against the same localized string, so an untouched box
        // showing only this placeholder counts as empty.
        _lab_input.defaultText = string.Format(GMethod.getLocalizeString("4108"));
        _btn_emotion = bindGameObject("panel_chat_main/chat_main/panel_input/button_emotion");
        _list_emotion = bindGameObject("panel_chat_main/chat_main/panel_input/tween");
        _list_emotion.SetActive(false);

        // These background paths depend on the instance names given above; renaming
        // chatView_Lobby, chatView_Club or chatView_Table breaks these lookups.
        _sprite_LobbyBG = bindSprite("panel_chat_main/chat_main/chatViewAnchor/chatView_Lobby/background");
        _sprite_ClubBG = bindSprite("panel_chat_main/chat_main/chatViewAnchor/chatView_Club/background");
        _sprite_TableBG = bindSprite("panel_chat_main/chat_main/chatViewAnchor/chatView_Table/background");

        //設定禁言時間
        setSilentStatus(_silentTime);
        //詢問發言時間
        cs_net_sender.getInstance.sendAskChannelSilentTime();

        //俱樂部開啟狀態
        _isClubOpen = cs_main.getInstance.getCC.isSystemOpen;
        // Only hides the club tab; firstInChatRoom shows or hides it again each time it runs.
        if (!_isClubOpen)
        {
            _btn_goChatClub.SetActive(false);
        }

        //設置初始按鈕狀態
        _btn_goChatClub.transform.Find("Background").GetComponent<UISprite>().color = Color.gray;
        _btn_goChatClub.GetComponent<BoxCollider>().enabled = false;
        _btn_goChatTable.transform.Find("Background").GetComponent<UISprite>().color = Color.gray;
        _btn_goChatTable.GetComponent<BoxCollider>().enabled = false;

        // Resets the views and room state, selects the lobby page, then closes the window, so the
        // player first sees only the chat button or nothing.
        firstInChatRoom();
        gotoPage(PAGE_LOBBY);
        showChatWnd(false);

        //置頂 Order
        setOrder(DefNguiOrder.CHATROOM);
    }


    /// <summary>
    /// Any click is consumed and returns true, even one that matches no button; other event types
    /// return false for the base class to handle.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Emotion buttons are found by name: a name such as "btn_emotion_3" splits into btn,
            // emotion and 3, and the 3 indexes ItemID to get the id that is sent.
            string[] sArray = e.fromGameObj.name.Split(new char[1] { '_' });

            if(sArray[0].Equals("btn") && sArray[1].Equals("emotion"))
            {
                //表情 聊天呼叫
                int emotion_index = int.Parse(sArray[2]);
                int emotion_id = _cs_emotion_data.ItemID[emotion_index];
                buttonEnter(emotion_id);
            }
            else if (e.fromGameObj.Equals(_btn_chat))
            {
                showChatWnd(true);
                setChatBtnShine(false);

            }
            else if (e.fromGameObj.Equals(_btn_inputEnter))
            {
                buttonEnter();
            }
            else if (e.fromGameObj.Equals(_btn_changeRoom))
            {
                // Room changing is only offered on the lobby page; on other pages the click is
                // consumed and ignored.
                if ((int)PAGE_LOBBY != _curPage)
                    return true;

                // Acts as a toggle: an open channel panel closes and the chat view comes back,
                // otherwise a state request is sent and Status is set to OpenChannel so the
                // ON_ASK_CHANNEL_STATE reply opens the panel.
                if (_chatChannel != null && cs_net_sender.getInstance.isNetConnected())
                {
                    //頻道開啟
                    if (_chatChannel.Root.activeSelf)
                    {
                        _chatChannel.onHideChannel();
                        _panel_mainChat.SetActive(true);
                    }
                    else
                    {                       
                        cs_net_sender.getInstance.sendAskChannelState(_cs_chat_manager.Language);
                        // Setting IsLoading makes FixedUpdate show the load panel until the reply
                        // clears it or the wait limit runs out.
                        _cs_chat_manager.IsLoading = true;
                        _cs_chat_manager.Status = cs_chat_manager.ChatStatus.OpenChannel;
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_goChatLobby))
            {
                gotoPage(PAGE_LOBBY);
            }
            else if (e.fromGameObj.Equals(_btn_goChatClub))
            {
                // Leaving for the club or table page closes the channel panel first; the lobby tab
                // does not need this because the panel belongs to the lobby page.
                _chatChannel.onHideChannel();
                gotoPage(PAGE_CLUB);
            }
            else if (e.fromGameObj.Equals(_btn_goChatTable))
            {
                _chatChannel.onHideChannel();
                gotoPage(PAGE_TABLE);
            }
            else if (e.fromGameObj.Equals(_btn_joinClub))
            {
                // The button only sends LEAVE_BUTTON_PRESSED_MSG to ClubSubject and closes the
                // window; whatever happens next is up to that subject's listeners.
                ClubSubject.Instance.SubjectNotify((int)ClubSubject.eNotifyCode.LEAVE_BUTTON_PRESSED_MSG, null);
                showChatWnd(false);
                _chatChannel.onHideChannel();
            }
            else if (e.fromGameObj.Equals(_btn_close))
            {
                showChatWnd(false);
                _chatChannel.onHideChannel();
            }
            else if (e.fromGameObj.Equals(_btn_emotion))
            {
                // Toggles the emotion list, which hides with a scale tween and is deactivated only
                // when the tween completes.
                if (_list_emotion.activeSelf)
                    hideEmotionList();
                else
                    showEmotionList();
            }
            else 
            {

                //檢查是否點到頭像
                touchFaceOpenProfile(e, _chatView_Lobby);
                touchFaceOpenProfile(e, _chatView_Club);
                touchFaceOpenProfile(e, _chatView_Table);

                //頻道功能
                if (_chatChannel.Root.activeSelf)
                {
                    // Channel buttons are only checked while the channel panel is active, so
                    // clicks on hidden buttons never get here.
                    if (e.fromGameObj.Equals(_chatChannel.ChangeLangBtn))
                    {
                        _chatChannel.showLangList();
                    }
                    else
                    {
                        //選擇語言
                        for (int i = 0; i < _chatChannel.AryBtnLang.Length; i++)
                        {
                            GameObject langBtn = _chatChannel.AryBtnLang[i];
                            if (e.fromGameObj.Equals(langBtn))
                            {
                                // The language button's index is used as the language id;
                                // ChooseLang makes the reply refresh the room list for that
                                // language instead of reopening the panel.
                                cs_net_sender.getInstance.sendAskChannelState(i);
                                _cs_chat_manager.IsLoading = true;
                                _cs_chat_manager.Status = cs_chat_manager.ChatStatus.ChooseLang;
                                return true;
                            }
                        }

                        //選擇房間
                        for (int i = 0; i < _chatChannel.AryBtnRoom.Length; i++)
                        {
                            // Room buttons are 1-based: the button at index 2 stands for room 3.
                            GameObject roomBtn = _chatChannel.AryBtnRoom[i];
                            if (e.fromGameObj.Equals(roomBtn))
                            {
                                //如果選到的房間跟目前的房間相同 直接return 不需要更新
                                if (_chatChannel.chkIsInRoom(i + 1))
                                    return true;

                                //檢查人數是否已滿                          
                                GameObject btn_greenLight = roomBtn.transform.Find("Sprite_redLight").gameObject;
                                // showRoomBtn turns on the Sprite_redLight child for rooms
                                // reported as full; such a click asks for fresh state and shows a
                                // dialog instead of changing room.
                                if (btn_greenLight.activeSelf)
                                {
                                    //重新取得房間狀態
                                    cs_net_sender.getInstance.sendAskChannelState(_chatChannel.getSelLanguage);
                                    //沒位置了!請重新選擇。
                                    callDialog("4105"); 
                                    return true;
                                }
                                // Highlights the chosen room first and then asks the server to
                                // change channel; onChangeRoom sends nothing when the connection
                                // is down.
                                _chatChannel.choosedRoom((i + 1));
                                _chatChannel.onChangeRoom();
                                return true;
                            }
                        }
                    }
                }
            }
            return true;
        }

        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Only CHAT notifications are handled; every other subject kind falls through and is
        // ignored.
        int subject_kind = (int)suject.getSubjectKind();
        if (suject.getSubjectKind() == SubjectKind.CHAT)
        {
            switch (notify_kind)
            {
                case (int)ChatSubject.eNotifyCode.ON_CLUB_JOIN_MSG:
                    // args[0] is the server action; joining clears the club view and re-runs the
                    // first-entry setup, and any other action closes the window.
                    bool is_joined = (int)args[0] == (int)cs_enum.ACTION_SERVER.ASJOIN;

                    if (is_joined)
                    {
                        _chatView_Club.clear();
                        firstInChatRoom();
                        //更新聊天按鈕
                        _btn_chat.SetActive(_isInTable && !cs_main.getInstance.getChatMgr.IsStopChat);
                        setChatBtnShine(false);
                    }
                    else
                    {
                        showChatWnd(false);
                    }                   
                    break;

                case (int)ChatSubject.eNotifyCode.ON_CLUB_CHANGE_MSG:
                    // Re-runs the first-entry setup; if the lobby page is showing, gotoPage runs
                    // again so the room label and views reflect the new room.
                    firstInChatRoom();
                    if (PAGE_LOBBY == _curPage)
                        gotoPage(PAGE_LOBBY);
                    break;

                case (int)ChatSubject.eNotifyCode.NEW_CHAT_MSG:
                    // callChatBtnShine lights the button only when chat is not stopped and the
                    // window is closed.
                    callChatBtnShine();
                    break;

                case (int)ChatSubject.eNotifyCode.ON_ASK_CHANNEL_STATE:
                    // The reply carries the language, the number of rooms and one state byte per
                    // room; that count, named roomID here, is passed as onChannel's roomNum, while
                    // the current room comes from the manager's RoomID.
                    _cs_chat_manager.IsLoading = false;
                    int langID = (int)args[0];
                    int roomID = (int)args[1];
                    byte[] roomState = (byte[])(args[2]);
                    if (_cs_chat_manager.Status == cs_chat_manager.ChatStatus.OpenChannel)
                    {
                        _chatChannel.onChannel(langID, _cs_chat_manager.RoomID, roomID, roomState);
                        _panel_mainChat.SetActive(false);
                    }
                    else if (_cs_chat_manager.Status == cs_chat_manager.ChatStatus.ChooseLang)
                    {
                        _chatChannel.showRoomBtn(roomID, roomState);
                        _chatChannel.choosedLanguage(langID);
                    }
                    // Status goes back to RoomNormal after either branch, so a second reply
                    // without a new request changes nothing on screen.
                    _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomNormal;
                    break;

                case (int)ChatSubject.eNotifyCode.ON_SILENT_TIME:
                    int time = (int)args[0];
                    setSilentStatus(time);
                    break;

                case (int)ChatSubject.eNotifyCode.ON_LV_NOTISENOUGH_MSG:
                    // checkClubLv uses a fixed threshold of 15; reaching it enables the club tab
                    // and the send button and redraws the club page if it is showing.
                    if (checkClubLv())
                    {
                        _btn_goChatClub.transform.Find("Background").GetComponent<UISprite>().color = Color.white;
                        _btn_goChatClub.GetComponent<BoxCollider>().enabled = true;
                        _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
                        if (PAGE_CLUB == _curPage)
                            gotoPage(PAGE_CLUB);
                    }
                    else
                    {
                        _btn_goChatClub.transform.Find("Background").GetComponent<UISprite>().color = Color.gray;
                        _btn_goChatClub.GetComponent<BoxCollider>().enabled = false;
                    }
                    break;

                case (int)ChatSubject.eNotifyCode.ON_CLUB_LEAVE_MSG:
                    // ClubID 0 makes gotoPage show the join panel and makes showChatWnd stop
                    // returning to the club page.
                    _cs_chat_manager.ClubID = 0;
                    if (_panelGameObj.activeInHierarchy)
                    {
                        // While the window is visible the leave is deferred: a system message goes
                        // into the club view, and showChatWnd, V_postVisible or
                        // gotoPage(PAGE_CLUB) finishes the job later by checking _isLeaveClub.
                        _isLeaveClub = true;
                        addSystemChat(CHAT_TYPE_CLUB, GMethod.getLocalizeString("4107"));
                        if (PAGE_CLUB == _curPage)
                            _btn_inputEnter.GetComponent<UIButton>().isEnabled = false;
                    }
                    else
                    {
                        // With the window hidden, the manager leaves the club at once and the club
                        // view is emptied.
                        _cs_chat_manager.leaveClub();
                        _chatView_Club.clear();
                    }
                    break;

                case (int)ChatSubject.eNotifyCode.ON_CHATSTOP_STATE:
                    bool showBtn = (bool)args[0];
                    // args[0] opens or closes the window; when opening while the manager is still
                    // in RoomFirst, the first-entry setup runs before the window is shown.
                    if (showBtn && cs_main.getInstance.getChatMgr.Status == cs_chat_manager.ChatStatus.RoomFirst)
                    {
                        firstInChatRoom();
                    }
                    showChatWnd(showBtn);
                    break;
            }
        }
    }

    /// <summary>
    /// On show, pages that may no longer be valid are checked again: the club page falls back to
    /// the lobby without a club, the table page falls back when not at a table, and the lobby page
    /// is left as it was.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            if (_curPage == PAGE_CLUB)
            {
                int clubID = _cs_chat_manager.ClubID;
                if (clubID <= 0)
                {
                    gotoPage(PAGE_LOBBY);
                }
                else
                {
                    gotoPage(PAGE_CLUB);
                }
            }
            else if (_curPage == PAGE_TABLE)
            {
                if (_isInTable)
                {
                    gotoPage(PAGE_TABLE);
                }
                else
                {
                    gotoPage(PAGE_LOBBY);
                }
            }

            // A RoomID of -1 leaves the main chat panel as it is, since the lobby still waits for
            // a room.
            if (_cs_chat_manager.RoomID != -1)
            {
                _panel_mainChat.SetActive(true);
            }
        }
        else
        {
            // Hiding finishes a club leave that was deferred while the window was visible.
            if (_isLeaveClub)
            {
                _cs_chat_manager.leaveClub();
                _chatView_Club.clear();
                _isLeaveClub = false;
            }
        }
        _panelGameObj.SetActive(isVisible);

    }

    protected override void V_Destroy()
    {
        // Leaving the table is tied to destroying the window, so each table session that creates a
        // window also ends by leaving.
        _cs_chat_manager.leaveTable();
    }
    #endregion [NGUI]

    #region MonoBehaviour
    /// <summary>
    /// Enter is read every frame without checking whether the window or input has focus;
    /// buttonEnter's own empty-input, silence, level and cooldown checks decide whether anything is
    /// sent.
    /// </summary>
    public void Update()
    {
        // 按下 Enter 觸發
        if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)))
        {
            buttonEnter();
        }
    }

    public void FixedUpdate()
    {
        #region LoadPage
        // On the first tick with IsLoading set, the panel is shown and the start time stored;
        // later ticks measure from that time, e.g. started at 100 with a limit of 10, the timeout
        // fires on the first tick at 110 or later.
        if (_cs_chat_manager.IsLoading)
        {
            if (!_panel_loadPage.activeSelf)
            {
                _panel_loadPage.SetActive(true);
                _loadingTime = GMethod.getNowUTCTime();
            }
            else
            {
                if(!_cs_chat_manager.IsIgnoreWait && GMethod.getNowUTCTime() - _loadingTime >= LOAD_WAIT_TIME)
                {
                    // Clearing IsLoading hides the panel on the next tick through the else branch.
                    _loadingTime = 0f;
                    _cs_chat_manager.IsLoading = false;
                    //連線逾時，請重新嘗試連線!
                    callDialog("4103");
                }
            }
        }
        else
        {
            if (_panel_loadPage.activeSelf)
                _panel_loadPage.SetActive(false);
        }
        #endregion

        #region Silent
        // The countdown drops one unit each time at least 1 has passed since the last stamp, then
        // stamps again; starting from 3, three such steps bring it to 0.
        if (_silentTime > 0)
        {
            if (_silentTempTime > 0f && GMethod.getNowUTCTime() - _silentTempTime >= 1f)
            {
                _silentTempTime = GMethod.getNowUTCTime();
                _silentTime--;
                Debug.Log("---- 禁言剩餘時間: " + _silentTime + " ----");
            }
        }
        else
        {
            // A nonzero stamp with no time left means silence just ended; setSilentStatus(0)
            // clears the flag, the icon and the stamp, so this runs only once.
            if (_silentTempTime != 0f)
            {
                setSilentStatus(0);
                Debug.LogWarning("---- 解除禁言嚕 ----");
            }
        }
        #endregion

        #region ChatView
        // Every view updates even while hidden, so hidden tabs keep consuming their buffers and
        // stay current.
        if (_chatView_Lobby != null)
            _chatView_Lobby.Update();
        if (_chatView_Club != null)
            _chatView_Club.Update();
        if (_chatView_Table != null)
            _chatView_Table.Update();
        #endregion

        #region ChatTest
        // While run is true, a numbered system message is added to the lobby about every 0.1
        // seconds of game time.
        if (run && (Time.time - tempTimer) >= 0.1f)
        {
            tempTimer = Time.time;
            addSystemChat(CHAT_TYPE_LOBBY, "test_" + testI);
            testI++;          
        }
        #endregion
    }
    #endregion [MonoBehaviour]
    #endregion [聊天窗架構函式]

    #region [聊天功能]

    /// <summary>
    /// An itemID above 0 sends an emotion, which skips the empty-input check; text sends need real
    /// input that differs from the placeholder.
    /// </summary>
    private void buttonEnter(int itemID = 0)
    {
        if (!_isSilent)
        {
            string placeholder = string.Format(GMethod.getLocalizeString("4108"));
            //use itemId check input value
            if ( itemID <= 0 )
            {
                if (_lab_input.value == string.Empty || _lab_input.value.Equals(null) || _lab_input.value.Equals(placeholder))
                {
                    return;
                }
            }
            //等級小於等於X 不給發言
            if ((int)cs_player_self_data.getInstance.full_show_info.main_level < _cs_chat_manager.MinChatLv && CHAT_TYPE_LOBBY == _curType)
            {
                callLvNotEnoughDialog();
                return;
            }
            //1秒限制送一次
            if(GMethod.getNowUTCTime() - _chatCDTime >= CHAT_CDTIME)
            {
                // The stamp is taken before sending, so the cooldown counts from each accepted
                // attempt.
                _chatCDTime = GMethod.getNowUTCTime();

                string textMsg = filterContent(_lab_input.value);

                if (itemID > 0)
                {
                    // The table page always goes through sendClientSay without a type; other pages
                    // send on the channel type in _curType.
                    if(_curPage == PAGE_TABLE)
                        cs_net_sender.getInstance.sendClientSay(string.Empty, itemID);
                    else
                        cs_net_sender.getInstance.sendChannelSay(_curType, string.Empty, itemID);
                    hideEmotionList();
                }
                else
                { 
                    if(_curPage == PAGE_TABLE)
                        cs_net_sender.getInstance.sendClientSay(textMsg, 0);
                    else
                        cs_net_sender.getInstance.sendChannelSay(_curType, textMsg, 0);

                    // Only text sends clear the input, so text rejected by the cooldown stays in
                    // the box for another try.
                    _lab_input.value = string.Empty;
                }
            }
            else
            {
                if (GameConfig.DEBUG)
                {
                    Debug.LogWarning("1秒內禁止洗頻~");
                }
            }
        }
        else
        {
            //被禁言!~
            callStopChatDialog(); 
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("禁言ing");
            }
        }

    }

    /// <summary>
    /// 第一次進入聊天室執行的函式
    /// </summary>
    public void firstInChatRoom()
    {
        // Resets only the lobby and table views; the club view is cleared by the club join and
        // leave paths instead.
        _panel_loadPage.SetActive(false);

        _chatView_Lobby.clear();
        _chatView_Table.clear();

        _panel_mainChat.SetActive(true);

        _chatChannel.onHideChannel();

        _roomNum = _cs_chat_manager.RoomID;

        _isClubOpen = cs_main.getInstance.getCC.isSystemOpen;

        if (!_isClubOpen)
        {
            _btn_goChatClub.SetActive(false);
        }
        else
        {
            _btn_goChatClub.SetActive(true);
        }

        // Brightens the club tab only when the level reaches 15 and ClubID is not negative; this
        // method never turns it gray again.
        if (checkClubLv() && (_cs_chat_manager.ClubID >= 0))
        {
            _btn_goChatClub.transform.Find("Background").GetComponent<UISprite>().color = Color.white;
            _btn_goChatClub.GetComponent<BoxCollider>().enabled = true;
        }

        if (_isInTable)
        {
            _btn_goChatTable.transform.Find("Background").GetComponent<UISprite>().color = Color.white;
            _btn_goChatTable.GetComponent<BoxCollider>().enabled = true;
        }

        // With no room yet, loading is turned on with IsIgnoreWait, so FixedUpdate keeps the load
        // panel up without a timeout, and room changes are blocked.
        if (-1 == _roomNum)
        {
            _cs_chat_manager.IsLoading = true;
            _cs_chat_manager.IsIgnoreWait = true;
            _btn_changeRoom.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _cs_chat_manager.IsIgnoreWait = false;
            _btn_changeRoom.GetComponent<BoxCollider>().enabled = true;

            if((int)PAGE_LOBBY == _curPage)
                _lab_roomNum.text = setRoomName(_roomNum, true);

            // The room rules go into the lobby only when its buffer is empty and the room number
            // is positive, so entering a room that already has messages does not repeat them.
            if (_roomNum > 0 && _cs_chat_manager.RecvDate_N.GetChatBuf.Count == 0)
            {
                string room = setRoomName(_roomNum);
                // String 7421 gets the room name in place of %s; for room 7, setRoomName gives the
                // 4110 format filled with "07".
                string rule = cs_xml_data.getInstance.getStr(7421).Replace("%s", room);
                //防止別人在字串裡放文字
                rule = rule.Replace("[官方公告]", string.Empty);
                rule = rule.Replace("[Chat Room Rules]", string.Empty);
                // The two-character sequence backslash-n becomes a real newline; the version
                // followed by a space is handled first so that space is dropped, e.g. "a\n b"
                // turns into "a", a newline and "b".
                rule = rule.Replace(@"\n ", "\n");
                rule = rule.Replace(@"\n", "\n");
                addSystemChat(CHAT_TYPE_LOBBY, rule);
            }
    
            // Reaching RoomNormal leaves RoomFirst, which ON_CHATSTOP_STATE checks before running
            // this setup again.
            _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomNormal;
        }
    }
    private void addSystemChat(int chat_type, string str)
    {
        // The list layout is speaker 2, channel type, then text, and the manager adds it to the
        // buffer that matches the type.
        ArrayList arr = new ArrayList();
        arr.Add(2);//系統訊息
        arr.Add(chat_type);
        arr.Add(str);
        _cs_chat_manager.addNewChat(arr, true);
    }

    private string setRoomName(int roomNum, bool needLang = false)
    {
        string roomName = string.Empty;
        string roomChinese = string.Empty;

        // Pads to two digits: 7 becomes "07" and 12 stays "12".
        if (roomNum < 10)
        {
            roomChinese = "0" + roomNum.ToString();
        }
        else
        {
            roomChinese = string.Empty + roomNum.ToString();
        }

            if (needLang)
            {
                // With needLang, the format 4109 receives the manager's language name and the
                // padded number; getLanguageName returns an empty string for an id outside the
                // table.
                roomName = string.Format(GMethod.getLocalizeString("4109"), _chatChannel.getLanguageName(_cs_chat_manager.Language), roomChinese);
            }
            else
            {
                roomName = string.Format(GMethod.getLocalizeString("4110"), roomChinese);
            }

        return roomName;
    }

    /// <summary>
    /// Checks whether the click hit a face button in this view and, if so, asks CommonSubject to
    /// show that account's profile.
    /// </summary>
    private void touchFaceOpenProfile(aNguiEvent e, ChatView view)
    {
        foreach (ChatRow row in view._chatRow_buf)
        {
            if (e.fromGameObj.Equals(row.btn_face))
            {
                Debug.LogWarning("touch face_btn!!");
                // System rows store -1 as the account id, so clicking their face opens nothing.
                if (-1 != row.nAccID)
                {
                    //pressAvatar
                    ArrayList buf = new ArrayList();
                    buf.Add(row.nAccID);
                    CommonSubject.Instance.SubjectNotify((int)CommonSubject.eNotifyCode.SHOW_PROFILE_PAGE, buf);
                    break;
                }
            }
        }
    }
    #endregion [聊天功能]

    #region [介面功能]
    /// <summary>
    /// 切換分頁
    /// 0 -> 公共頻道
    /// 1 -> 俱樂部頻道
    /// 2 -> 本桌聊天
    /// </summary>
    private void gotoPage(int page)
    {
        //檢查page範圍
        if (page < 0 || page > 2)
        {
            // Out-of-range pages return before anything changes, so tabs, views and _curPage stay
            // as they were.
            return;
        }

        //沒開放俱樂部
        if (!_isClubOpen && page == PAGE_CLUB)
        {
            // A closed club system turns the club page request into a no-op, leaving whatever page
            // was showing.
            return;
        }

        //隱藏所有分頁
        hideAllPage();

        _panel_mainChat.SetActive(true);

        switch (page)
        {
            case PAGE_LOBBY:
                // Entering the lobby page refreshes _roomNum from the manager, so a room change
                // made on another page shows up here.
                _curType = CHAT_TYPE_LOBBY;
                _roomNum = _cs_chat_manager.RoomID;

                //更換按鈕狀態
                bindGameObject("panel_chat_main/button_goChatLobby/Background").GetComponent<UISprite>().spriteName = "tab_on";
                bindGameObject("panel_chat_main/button_goChatLobby/Background").GetComponent<UIWidget>().depth = 1;

                // Without a room the lobby view and input stay hidden and loading starts without a
                // timeout until the first-entry setup runs with a room.
                if (-1 == _roomNum)
                {
                    _cs_chat_manager.IsLoading = true;
                    _cs_chat_manager.IsIgnoreWait = true;
                }
                else
                {
                    _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
                    _chatView_Lobby.getRoot.SetActive(true);
                    _lab_roomNum.gameObject.SetActive(true);
                    _lab_roomNum.gameObject.transform.parent.gameObject.SetActive(true);
                    _lab_roomNum.text = setRoomName(_roomNum);                    
                    _btn_changeRoom.SetActive(true);           
                    _btn_changeRoom.GetComponent<BoxCollider>().enabled = true;
                    bindGameObject("panel_chat_main/chat_main/panel_input").gameObject.SetActive(true);
                    bindGameObject("panel_chat_main/button_changeRoom/Icon").gameObject.SetActive(true);
                }
                break;

            case PAGE_CLUB:
                // Club and table pages clear the loading flag so a load panel started for the
                // lobby does not stay over them.
                _cs_chat_manager.IsLoading = false;

                //更換按鈕狀態
                bindGameObject("panel_chat_main/button_goChatClub/Background").GetComponent<UISprite>().spriteName = "tab_on";
                bindGameObject("panel_chat_main/button_goChatClub/Background").GetComponent<UIWidget>().depth = 1;


                // Entering the club page after a deferred leave empties the club view and clears
                // the flag, so the manager's leaveClub call in showChatWnd and V_postVisible no
                // longer runs for that leave.
                if (_isLeaveClub) 
                {
                    _chatView_Club.clear();
                    _isLeaveClub = false;
                }


                int clubID = _cs_chat_manager.ClubID;
                // A positive ClubID shows the club chat; zero or less shows the join panel
                // instead.
                if (clubID > 0)
                {
                    showClubChat();
                    _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
                }
                else
                {
                    _panel_joinClub.SetActive(true);
                }
                break;

            case PAGE_TABLE:
                // The table page never changes _curType, since table messages go through
                // sendClientSay.
                _cs_chat_manager.IsLoading = false;

                bindGameObject("panel_chat_main/button_goChatTable/Background").GetComponent<UISprite>().spriteName = "tab_on";
                bindGameObject("panel_chat_main/button_goChatTable/Background").GetComponent<UIWidget>().depth = 1;

                _btn_inputEnter.GetComponent<UIButton>().isEnabled = true;
                _chatView_Table.getRoot.SetActive(true);
                bindGameObject("panel_chat_main/chat_main/panel_input").gameObject.SetActive(true);
                bindGameObject("panel_chat_main/button_changeRoom/Icon").gameObject.SetActive(true);
                break;
            default:
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("例外頁數: " + page);
                }
                return;
        }

        // Reached only after a valid case, so _curPage always names a page that was actually
        // built.
        _curPage = page;
    }

    private void hideAllPage()
    {
        //更換按鈕狀態
        bindGameObject("panel_chat_main/button_goChatLobby/Background").GetComponent<UISprite>().spriteName = "tab_off";
        // A depth of -1 draws inactive tabs behind the active one, which gotoPage raises to depth
        // 1.
        bindGameObject("panel_chat_main/button_goChatLobby/Background").GetComponent<UIWidget>().depth = -1;

        bindGameObject("panel_chat_main/button_goChatClub/Background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("panel_chat_main/button_goChatClub/Background").GetComponent<UIWidget>().depth = -1;

        bindGameObject("panel_chat_main/button_goChatTable/Background").GetComponent<UISprite>().spriteName = "tab_off";
        bindGameObject("panel_chat_main/button_goChatTable/Background").GetComponent<UIWidget>().depth = -1;

        _chatView_Lobby.getRoot.SetActive(false);
        _chatView_Club.getRoot.SetActive(false);
        _chatView_Table.getRoot.SetActive(false);

        _btn_changeRoom.GetComponent<BoxCollider>().enabled = false;
        _btn_changeRoom.SetActive(false);

        _lab_roomNum.gameObject.transform.parent.gameObject.SetActive(false);

        bindGameObject("panel_chat_main/chat_main/panel_input").gameObject.SetActive(false);

        bindGameObject("panel_chat_main/button_changeRoom/Icon").gameObject.SetActive(false);

        _panel_joinClub.SetActive(false);

        // Send stays disabled until the chosen page enables it; a lobby page still waiting for a
        // room leaves it off.
        _btn_inputEnter.GetComponent<UIButton>().isEnabled = false;
    }

    // 顯示 - 俱樂部聊天
    private void showClubChat()
    {
        // Sets the club type even if the club info turns out to be missing, so _curType can change
        // before the join panel is shown.
        _curType = CHAT_TYPE_CLUB;

        _chatView_Club.getRoot.SetActive(true);
        _lab_roomNum.gameObject.transform.parent.gameObject.SetActive(true);

        SelfClubInfo info = cs_main.getInstance.getCC.myClub;
        // With ClubID positive but no club info, everything is hidden again and the join panel
        // shown, while gotoPage still records the club page.
        if (null != info)
        {
            _lab_roomNum.text = info.title;
            bindGameObject("panel_chat_main/chat_main/panel_input").gameObject.SetActive(true);
        }
        else
        {
            hideAllPage();
            _panel_joinClub.SetActive(true);
        }
    }

    /// <summary>
    /// 檢查等級是否足夠
    /// ═註═
    /// 15級開啟俱樂部
    /// </summary>
    private bool checkClubLv()
    {
        // Level 14 returns false and 15 returns true; the same threshold gates both the club tab
        // and club-page redraws.
        int level = (int)(cs_player_self_data.getInstance.full_show_info.main_level);
        if(level < 15)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 設定禁言時間
    /// </summary>
    public void setSilentStatus(int time)
    {
        // Any nonzero time, negative included, marks the player silent; a negative value is
        // cleared on the next FixedUpdate because the countdown only runs above 0.
        _silentTime = time;

        if (GameConfig.DEBUG)
        {
            Debug.Log("chat..剩餘禁言時間 = " + time);
        }

        //解除禁言
        if (0 == time)
        {
            _isSilent = false;
            _btn_inputEnter.transform.Find("SlientIcon").gameObject.SetActive(false);
            _silentTempTime = 0f;
        }
        //有被禁言
        else
        {
            _isSilent = true;
            _btn_inputEnter.transform.Find("SlientIcon").gameObject.SetActive(true);
            // The stamp starts the one-unit countdown steps in FixedUpdate from this moment.
            _silentTempTime = GMethod.getNowUTCTime();
        }
    }


    /// <summary>
    /// 禁言時間提示
    /// </summary>
    private void callStopChatDialog()
    {
        // Remaining seconds are formatted by getTimeFromSecWithDay and put into string 4102, then
        // queued as a yes-only dialog.
        string content = string.Format(GMethod.getLocalizeString("4102"), GMethod.getTimeFromSecWithDay(_silentTime, 0));
        ArrayList arr = new ArrayList();
        arr.Add(2);//系統訊息
        arr.Add(content);
        cs_main.getInstance.getCsMM.addMessage((int)DialogManager.DIALOG_KIND.MSG_YES_ONLY, arr, MsgUniqueType.NORMAL);
    }

    /// <summary>
    /// 彈跳視窗
    /// </summary>
    /// <param name="stringID"></param>
    private void callDialog(string stringID)
    {
        // callStopChatDialog, callDialog and callLvNotEnoughDialog build the same two-item list, 2
        // then the text, and queue a yes-only dialog through getCsMM.
        string content = string.Format(GMethod.getLocalizeString(stringID));
        ArrayList arr = new ArrayList();
        arr.Add(2);//系統訊息
        arr.Add(content);
        cs_main.getInstance.getCsMM.addMessage((int)DialogManager.DIALOG_KIND.MSG_YES_ONLY, arr, MsgUniqueType.NORMAL);
    }

    /// <summary>
    /// 等級不足發言提示
    /// </summary>
    private void callLvNotEnoughDialog()
    {
        // %s in string 7429 is replaced by the minimum level, e.g. a MinChatLv of 5 inserts "5".
        string content = cs_xml_data.getInstance.getStr(7429).Replace("%s", (string.Empty + _cs_chat_manager.MinChatLv));
        ArrayList arr = new ArrayList();
        arr.Add(2);//系統訊息
        arr.Add(content);
        cs_main.getInstance.getCsMM.addMessage((int)DialogManager.DIALOG_KIND.MSG_YES_ONLY, arr, MsgUniqueType.NORMAL);
    }

    /// <summary>
    /// 過濾聊天室字串
    /// </summary>
    /// <param name="checkStr"></param>
    /// <returns></returns>
    private string filterContent(string checkStr)
    {
        // Emoji are removed first, then each non-empty filter word is replaced with "*" through
        // ReplaceEx; a null word list leaves only the emoji filtering.
        checkStr = GMethod.FilterEmoji(checkStr);
        string[] wordFilter = cs_xml_data.getInstance.getChatFilterWords();
        if (wordFilter != null)
        {
            for (int i = 0; i < wordFilter.Length; i++)
            {
                if (wordFilter[i] != string.Empty)
                {
                    checkStr = GMethod.ReplaceEx(checkStr, wordFilter[i], "*");
                }
                else
                {
                    // Empty filter entries are logged and skipped instead of being passed to the
                    // replacement.
                    Debug.LogError("i = " + i + " = null~~~~");
                }
           
            }
        }

        return checkStr;
    }


    /// <summary>
    /// 改變聊天窗開關+隱藏礙眼按鈕
    /// </summary>
    /// <param name="isOpen"></param>
    private void showChatWnd(bool isOpen)
    {
        //開啟聊天窗
        if (isOpen)
        {
            // Opening keeps the club page only while the player is still in a club; otherwise it
            // goes to the table page at a table and to the lobby elsewhere, so the lobby page is
            // not kept when at a table.
            if (PAGE_CLUB == _curPage && _cs_chat_manager.ClubID > 0)
            {
                gotoPage(PAGE_CLUB);
            }
            else if (_isInTable)
            {
                gotoPage(PAGE_TABLE);
            }
            else
            {
                gotoPage(PAGE_LOBBY);
            }

            if (_cs_chat_manager.RoomID != -1)
            {
                _panel_mainChat.SetActive(true);
            }
        }
        //關閉聊天窗
        else
        {
            // Closing finishes a club leave deferred by ON_CLUB_LEAVE_MSG, the same as
            // V_postVisible does on hide.
            if (_isLeaveClub)
            {
                _cs_chat_manager.leaveClub();
                _chatView_Club.clear();
                _isLeaveClub = false;
            }
        }


        if (isOpen)
        {
            _panel_chat_wnd.SetActive(true);

            //開啟聊天窗的時候隱藏左下角打開聊天窗之按鈕
            _btn_chat.SetActive(false);
            // callChatBtnShine reads this flag to decide whether a new message lights the chat
            // button.
            cs_main.getInstance.getChatMgr.IsChatWndOpen = true;
        }
        else
        {
            _panel_chat_wnd.SetActive(false);

            //開啟新訊息提示
            _btn_chat.SetActive(_isInTable && !cs_main.getInstance.getChatMgr.IsStopChat);
            cs_main.getInstance.getChatMgr.IsChatWndOpen = false;
        }

        //聊天室大小
        if (_isInTable)
        {
            // The table layout is scaled to 0.8, moved left, drawn without the full-screen sprite
            // and given 0.8 alpha on every background; the lobby layout restores full size,
            // position, the sprite and full alpha.
            _panel_chat_wnd.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            _panel_chat_wnd.transform.localPosition = new Vector3(-155f, 20.0f, 0.0f);
            _sprite_collider.gameObject.SetActive(false);
            _sprite_BG.alpha = 0.8f;
            _sprite_LobbyBG.alpha = 0.8f;
            _sprite_ClubBG.alpha = 0.8f;
            _sprite_TableBG.alpha = 0.8f;
        }
        else
        {
            _panel_chat_wnd.transform.localScale = Vector3.one;
            _panel_chat_wnd.transform.localPosition = Vector3.zero;
            _sprite_collider.gameObject.SetActive(true);
            _sprite_BG.alpha = 1f;
            _sprite_LobbyBG.alpha = 1f;
            _sprite_ClubBG.alpha = 1f;
            _sprite_TableBG.alpha = 1f;
        }

    }
    #endregion

    #region 表情相關

    public void hideEmotionList()
    {
        // The list shrinks to zero over 0.3 seconds and is only deactivated in onComplete, so it
        // stays active while the tween runs.
        HOTween.To(_list_emotion.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).OnComplete(onComplete));
    }

    private void onComplete()
    {
        _list_emotion.SetActive(false);
    }

    public void showEmotionList()
    {
        // The list is activated before its scale-up tween so the tween has something visible to
        // grow.
        _list_emotion.SetActive(true);
        HOTween.To(_list_emotion.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)));
    }
    #endregion
    #region 聊天泡泡
    public void callChatBtnShine()
    {
        // While chat is stopped the shine is left as it is; otherwise it follows the window state,
        // lit only when closed.
        if (!cs_main.getInstance.getChatMgr.IsStopChat)
        {
            if (!(cs_main.getInstance.getChatMgr.IsChatWndOpen))
            {
                setChatBtnShine(true);
            }
            else
            {
                setChatBtnShine(false);
            }
        }
    }

    public void setChatBtnShine(bool shine)
    {
        _sprite_chatBtnShine.gameObject.SetActive(shine);
    }
#endregion
    

    #region 聊天元件

    /// <summary>
    /// ChatRow
    /// </summary>
    public class ChatRow
    {
        #region 小遊戲
        /// <summary>
        /// Picks the row layout: Content rows grow with their text, Emotion rows use a fixed height
        /// and an animation.
        /// </summary>
        public enum ChatSendType
        {
            Content = 0,
            Emotion
        }
        public ChatSendType curType;
        #endregion 小遊戲

        public GameObject root;
        public GameObject btn_face;
        public GameObject obj_face;
        private GameObject face_bg;
        public GameObject obj_faceFrame;
        public UILabel labName;
        public UILabel labContent;
        /// <summary>
        /// Fixed at 8 animations; an emotion id n shows aniEmotion[n - 1], e.g. id 3 uses the
        /// motion3_1 child.
        /// </summary>
        public GameObject[] aniEmotion = new GameObject[8];
        public GameObject obj_emotion;
        private GameObject obj_bg;

        private Vector3 v3FacePos = Vector3.zero;
        private Vector3 v3NamePos = Vector3.zero;
        private Vector3 v3ContentPos = Vector3.zero;
        private Vector3 v3BgPos = Vector3.zero;

        #region 小遊戲

        private Vector3 v3EmotionPos = Vector3.zero;

        private string szBgName = string.Empty;
        private string szFaceFrameName = string.Empty;

        private Color cWord = Color.white;
        #endregion 小遊戲

        public int nLoginType;
        public int nAccID;
        public string szWebUID;
        public int nFaceIndex;

        //0:自己., 1:一般玩家., 2:系統訊息.
        public int nSpeaker;

        /// <summary>
        /// Set by updateContent and read by ChatView to stack rows, place recycled rows and size
        /// the scroll area.
        /// </summary>
        public int nBgHeight;

        public int nEmotionID;

        public int nSeatID;

        /// <summary>
        /// 建構子
        /// 等於init
        /// </summary>
        /// <param name="obj"></param>
        public ChatRow(GameObject obj)
        {
            // Every child path must exist in the row prefab; Find returns null for a missing child
            // and the following .gameObject access throws.
            root = obj;
            btn_face = root.transform.Find("button_face").gameObject;
            obj_face = root.transform.Find("button_face/face").gameObject;
            face_bg = root.transform.Find("button_face/background").gameObject;
            obj_bg = root.transform.Find("Sprite(barBg)").gameObject;
            labName = root.transform.Find("Label_name").GetComponent<UILabel>();
            labContent = root.transform.Find("Label_content").GetComponent<UILabel>();
            obj_faceFrame = root.transform.Find("button_face/Sprite_faceFrame").gameObject;
            obj_emotion = root.transform.Find("Group_emotion").gameObject;
            for (int i = 0; i < 8; i++)
            {
                // Loads the children named motion1_1 through motion8_1 in order, so array index i
                // holds motion(i+1)_1.
                aniEmotion[i] = root.transform.Find("Group_emotion/motion" + (i + 1) + "_1").gameObject;
            }
        }

        public void updateFaceImg()
        {
            setFaceImg();
            setFaceFrame();
        }

        public void updateContent()
        {
            // Positions and colors are set before the height is read, and labContent.height
            // reflects the text that updateRowData has just assigned.
            setFormat();

            // A text row's height is 66 plus the label height, e.g. a 40-high label gives 106;
            // emotion rows are always 245 and hide the text background.
            if (curType == ChatSendType.Content)
                nBgHeight = 66 + labContent.height;
            else //if (curType == ChatSendType.Emotion)
                nBgHeight = 245;

            obj_bg.GetComponent<UIWidget>().height = nBgHeight;
            obj_bg.SetActive(curType == ChatSendType.Content);

            // Both the background and the row root get the same height, which ChatView uses for
            // spacing.
            root.GetComponent<UIWidget>().height = nBgHeight;
        }

        private void setFormat()
        {
            // The player's own rows place the face on the right with chat_02 and a dark word
            // color; other players use chat_01 and system rows chat_03, both with the face on the
            // left and white text.
            if (0 == nSpeaker)//自己
            {
                v3FacePos.x = 428f;
                v3FacePos.y = -65f;
                v3FacePos.z = 0f;
                v3BgPos.x = -4f;
                v3BgPos.y = 0f;
                v3BgPos.z = 0f;
                szBgName = "chat_02";

                cWord = new Color32(0x46, 0x13, 0x65, 0xFF);
            }
            else if (1 == nSpeaker)//其他玩家
            {
                v3FacePos.x = -481f;
                v3FacePos.y = -65f;
                v3FacePos.z = 0f;
                v3BgPos.x = -19f;
                v3BgPos.y = 0f;
                v3BgPos.z = 0f;
                szBgName = "chat_01";

                cWord = Color.white;
            }
            else//系統訊息
            {
                v3FacePos.x = -481f;
                v3FacePos.y = -65f;
                v3FacePos.z = 0f;
                v3BgPos.x = -19f;
                v3BgPos.y = 0f;
                v3BgPos.z = 0f;

                szBgName = "chat_03";

                cWord = Color.white;
            }

            #region 小遊戲 (大頭象、背景、文字改變)

            // All animations are turned off first, so a recycled row never keeps the animation of
            // a message it showed before.
            for (int i = 0; i < 8; i++)
            {
                aniEmotion[i].SetActive(false);
            }

            // In the emotion layout only the name and animation are moved; v3ContentPos keeps
            // whatever value this row used last.
            if (ChatSendType.Emotion == curType && nEmotionID > 0)
            {
                if (0 == nSpeaker)//自己
                {
                    v3NamePos.x = 195f;
                    v3NamePos.y = -33f;
                    v3NamePos.z = 0f;

                    v3EmotionPos.x = 265f;
                    v3EmotionPos.y = -125f;
                    v3EmotionPos.z = 0f;
                }
                else
                {
                    v3NamePos.x = -375f;
                    v3NamePos.y = -33f;
                    v3NamePos.z = 0f;

                    v3EmotionPos.x = -305f;
                    v3EmotionPos.y = -125f;
                    v3EmotionPos.z = 0f;
                }

                cWord = Color.white;

                aniEmotion[nEmotionID - 1].SetActive(true);
            }
            else
            {
                v3NamePos.x = -375f;
                v3NamePos.y = -33f;
                v3NamePos.z = 0f;
                v3ContentPos.x = -375f;
                v3ContentPos.y = -61f;
                v3ContentPos.z = 0f;
            }

            #endregion 小遊戲

            // The computed positions, colors and sprite are applied only after every branch has
            // set its values.
            btn_face.transform.localPosition = v3FacePos;
            labName.transform.localPosition = v3NamePos;
            labName.color = cWord;
            labContent.transform.localPosition = v3ContentPos;
            labContent.color = cWord;

            obj_bg.transform.localPosition = v3BgPos;
            obj_bg.GetComponent<UISprite>().spriteName = szBgName;

            #region 小遊戲

            obj_emotion.transform.localPosition = v3EmotionPos;
            #endregion 小遊戲
        }

        //頭像
        private void setFaceImg()
        {
            // The own face uses a web profile image keyed by the login UID when WebType is 0,
            // otherwise a local image, with fixed index 98 for a Guest nickname; system rows use
            // fixed index 99.
            face_bg.SetActive(false);
            switch (nSpeaker)
            {
                case 0:
                    cs_player_self_data cpSelfData = cs_player_self_data.getInstance;
                    if (0 == cpSelfData.WebType)
                    {
                        obj_face.name = cpSelfData.full_show_info.login_web_UID;
                        cs_main.getInstance.getCsWS.showProfileImage(obj_face, 1);
                    }
                    else if (cpSelfData.full_show_info.nickname.Trim('\0').CompareTo("Guest") != 0)
                    {
                        GMethod.showLocalProfileImage(obj_face, cpSelfData.full_show_info.profileImage, 1);
                    }
                    else
                    {
                        GMethod.showLocalProfileImage(obj_face, 98, 1);
                    }
                    break;
                case 1:
                    if (0 == nLoginType)
                    {
                        // For web logins the face object is renamed to the UID before
                        // showProfileImage is called on it, so the object's name carries the key.
                        obj_face.name = szWebUID;
                        cs_main.getInstance.getCsWS.showProfileImage(obj_face, 1);
                    }
                    else if (labName.text.Trim('\0').CompareTo("Guest") != 0)
                    {
                        GMethod.showLocalProfileImage(obj_face, nFaceIndex, 1);
                    }
                    else
                    {
                        GMethod.showLocalProfileImage(obj_face, 98, 1);
                    }
                    break;
                case 2:
                    GMethod.showLocalProfileImage(obj_face, 99, 1);
                    break;
                default:
                    break;
            }
        }

        //頭像框
        private void setFaceFrame()
        {
            // Seats 1 to 5 each get a colored frame; any other seat returns with the frame hidden.
            obj_faceFrame.SetActive(false);
            switch (nSeatID)
            {
                case 1:
                    szFaceFrameName = "frame_yallow";
                    break;
                case 2:
                    szFaceFrameName = "frame_red";
                    break;
                case 3:
                    szFaceFrameName = "frame_blue";
                    break;
                case 4:
                    szFaceFrameName = "frame_green";
                    break;
                case 5:
                    szFaceFrameName = "frame_purple";
                    break;
                default:
                    return;
            }
            obj_faceFrame.GetComponent<UISprite>().spriteName = szFaceFrameName;
            obj_faceFrame.SetActive(true);
        }
    }

    /// <summary>
    /// 聊天室面板
    /// </summary>
    public class ChatView
    {
        #region Enum
        /// <summary>
        /// Reset waits for the panel to return to its start position, Recving is the normal state
        /// that reads data and scrolls, and Refresh blocks both during the spring started by
        /// onDragFinished.
        /// </summary>
        private enum Status
        {
            None = 0,
            Refresh,
            Reset,
            Recving,
        }
        #endregion Enum

        private int _updateCountOneTim = 5;
        private float _rowHight = 140f;
        private int _refreshCount = 100;
        private int _spaceY = 15;
        private UIScrollView _dragPanel;
        public UIScrollBar _scroll_bar;
        private GameObject _scroll_content;
        private Vector3 _v3Pos = Vector3.zero;
        private Vector3 _panelPos = Vector3.zero;
        private Vector3 _panelInitPos = Vector3.zero;
        private Vector3 _panelLastPos = Vector3.zero;
        /// <summary>
        /// World Y of the worldLine child; updateShowScrollBar counts pool rows above it to
        /// estimate how far the view is scrolled.
        /// </summary>
        private float _worldLineY;
        private GameObject _root;
        private int _maxChatCount;
        private bool _scrollEnd;
        private BoxCollider _scrollBox;
        private bool _hadScroll;

        private Status _status;
        /// <summary>
        /// Buffer indexes of the messages shown in the first and last pooled rows; they move
        /// together by one each time a row is recycled.
        /// </summary>
        private int _startPos, _endPos;
        private int _totalDataCount;

        private cs_chat_manager.ChatRecvData _recvData;

        private float _startPosY, _endPosY;

        /// <summary>
        /// Kept in screen order from top to bottom; recycling moves rows between the ends of the
        /// list so that index i always shows buffer entry _startPos + i.
        /// </summary>
        public List<ChatRow> _chatRow_buf = new List<ChatRow>();

        /// <summary>
        /// init runs first and zeroes _maxChatCount, so max must be assigned after it and before
        /// initChatRowList creates the pool; clear then needs the scroll bar found above.
        /// </summary>
        public ChatView(GameObject root, int max, cs_chat_manager.ChatRecvData recvData)
        {
            init();
            _root = root;
            _recvData = recvData;

            _maxChatCount = max;
            _worldLineY = _root.transform.Find("worldLine").gameObject.transform.position.y;
            _dragPanel = _root.transform.Find("scroll_content").gameObject.GetComponent<UIScrollView>();
            _scroll_content = _root.transform.Find("scroll_content/anchor").gameObject;
            _scroll_bar = _root.transform.Find("scroll_bar_show").gameObject.GetComponent<UIScrollBar>();
            _scrollBox = _scroll_content.GetComponent<BoxCollider>();
            _panelInitPos = _dragPanel.transform.localPosition;

            initChatRowList();
            clear();

            _scroll_bar.gameObject.SetActive(false);

            // Dragging is disabled while the content fits, and the drag callbacks record the first
            // user scroll and fire the refresh check.
            _dragPanel.disableDragIfFits = true;
            _dragPanel.onDragFinished = new UIScrollView.OnDragNotification(onDragFinished);
            _dragPanel.onDragStarted = new UIScrollView.OnDragNotification(onDragStarted);
        }

        public GameObject getRoot { get { return _root; } }

        private void onDragStarted()
        {
            // Once set, _hadScroll is never cleared, so after the first drag addChat stops
            // auto-scrolling on height alone and follows only the scroll bar positions.
            if (!_hadScroll)
            {
                _hadScroll = true;
            }
        }

        private void onDragFinished()
        {
            // Runs only in Recving; it is also the onFinished of the auto-scroll spring in
            // addChat.
            if (_status != Status.Recving)
                return;

            // A first row at or below -10000 is moved up by 10000, e.g. -10020 becomes -20, and
            // the panel springs 10000 down at strength 10000, after which onRefreshFinished
            // redraws.
            if (_chatRow_buf[0].root.transform.localPosition.y <= -10000f)
            {
                _status = Status.Refresh;

                float poor = _chatRow_buf[0].root.transform.localPosition.y + 10000f;
                _chatRow_buf[0].root.transform.localPosition = new Vector3(0f, poor, 0f);

                float target = _dragPanel.panel.transform.localPosition.y - 10000f;
                SpringPanel.Begin(_dragPanel.panel.gameObject, new Vector3(0f, target, 0f), 10000f).onFinished = onRefreshFinished;
            }
            else if (_chatRow_buf[0].root.transform.localPosition.y >= 10000f)
            {
                // The opposite case moves the first row down by 10000 and springs the panel up by
                // 300, ending the same way in onRefreshFinished.
                _status = Status.Refresh;

                float poor = _chatRow_buf[0].root.transform.localPosition.y - 10000f;
                _chatRow_buf[0].root.transform.localPosition = new Vector3(0f, poor, 0f);

                float target = _dragPanel.panel.transform.localPosition.y + 300f;
                SpringPanel.Begin(_dragPanel.panel.gameObject, new Vector3(0f, target, 0f), 10000f).onFinished = onRefreshFinished;
            }
        }

        private void onRefreshFinished()
        {
            updateView();
            updateTouchScrollBox();

            // Going back to Recving lets Update resume reading data and scrolling after the
            // refresh spring.
            _status = Status.Recving;
        }

        private void init()
        {
            _maxChatCount = 0;
            _totalDataCount = 0;
            _v3Pos = Vector3.zero;
            _scrollEnd = false;
            _hadScroll = false;
        }

        private void initChatRowList()
        {
            string path = "_prefab/ngui/chatRoom/list_chat";
            GameObject prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", path));
                return;
            }

            // Every pooled row starts at local y -10 and hidden; updateView stacks the rows in use
            // below the first one.
            _v3Pos.y = -10;
            for (int i = 0; i < _maxChatCount; i++)
            {
                GameObject go_chat = GameObject.Instantiate(prefab) as GameObject;
                go_chat.transform.parent = _scroll_content.transform;
                go_chat.transform.localPosition = _v3Pos;
                go_chat.transform.localRotation = prefab.transform.localRotation;
                go_chat.transform.localScale = prefab.transform.localScale;
                ChatRow chatRow = new ChatRow(go_chat);
                chatRow.root.SetActive(false);
                _chatRow_buf.Add(chatRow);
            }
        }

        public void Update()
        {
            // Recving reads new data and scrolls; Reset snaps the panel to (0, -55) with no clip
            // offset each tick until its local y equals the value recorded at construction.
            if (_status == Status.Recving)
            {
                addChat();
                checkScrollView();
                updateShowScrollBar();
            }
            else if (_status == Status.Reset)
            {
                if (_dragPanel.transform.localPosition.y != _panelInitPos.y)
                {
                    _dragPanel.panel.transform.localPosition = new Vector3(0, -55, 0);
                    _dragPanel.panel.clipOffset = new Vector2(0, 0);
                }
                else
                {
                    _status = Status.Recving;
                }
            }
        }

        public void addChat()
        {
            if (_recvData.IsUpdate)
            {
                // The flag is consumed once per tick, and the window moves at most one row per
                // consumed flag, whatever the count grew by.
                _recvData.IsUpdate = false;
                _totalDataCount = _recvData.GetChatBuf.Count;

                // The first message snaps the panel back to its start position so it shows at the
                // top.
                if (_totalDataCount == 1)
                {
                    _dragPanel.panel.transform.localPosition = new Vector3(0, -55, 0);
                    _dragPanel.panel.clipOffset = new Vector2(0, 0);
                }
                else if ((_totalDataCount) > _maxChatCount)
                {
                    // Once the buffer holds more than the pool, the top row goes under the bottom
                    // row, e.g. pool 10 and 11 messages give _startPos 1 and _endPos 10.
                    _v3Pos.y = (_chatRow_buf[_chatRow_buf.Count - 1].root.transform.localPosition.y - _chatRow_buf[_chatRow_buf.Count - 1].nBgHeight - _spaceY);

                    ChatRow tempRow = null;
                    tempRow = _chatRow_buf[0];
                    _chatRow_buf.RemoveAt(0);
                    _chatRow_buf.Add(tempRow);
                    tempRow.root.transform.localPosition = _v3Pos;

                    _startPos++;
                    _endPos = _startPos + _maxChatCount - 1;

                }

                updateView();

                updateTouchScrollBox();

                UIWidget scrollContentWidget = _dragPanel.transform.Find("anchor").GetComponent<UIWidget>();

                // Auto-scroll runs before any user drag once the content is at least 340 high, or
                // whenever either scroll bar is at or near its end.
                if ((!_hadScroll && (scrollContentWidget.height >= 340)) || (_dragPanel.verticalScrollBar.value == 1.0f || _scroll_bar.value >= 0.98f))
                {
                    _scrollEnd = true;
                    int nowIndex = _totalDataCount < _maxChatCount ? _totalDataCount - 1 : _maxChatCount - 1;
                    // The target moves up by the newest visible row's height plus spacing, e.g.
                    // 106 + 15 = 121; with a full buffer the target stays put.
                    float target = _dragPanel.panel.transform.localPosition.y + _chatRow_buf[nowIndex].nBgHeight + _spaceY;

                    if (_totalDataCount >= _recvData.MaxCount)
                    {
                        target = _dragPanel.panel.transform.localPosition.y;
                    }

                    // The spring ends in onDragFinished, so the 10000 offset check also runs after
                    // automatic scrolls.
                    SpringPanel.Begin(_dragPanel.panel.gameObject, new Vector3(0f, target, 0f), 50f).onFinished = onDragFinished;
                }

                // Called a second time after the spring starts, so the scroll box matches the rows
                // as they are now.
                updateTouchScrollBox();
            }
        }

        private void checkScrollView()
        {
            #region 判斷是否有超過最大顯示量
            // Recycling starts only once the buffer fills the pool; with fewer messages all of
            // them are already on screen.
            if (_totalDataCount >= _maxChatCount)
            {
                _startPosY = _chatRow_buf[0].root.transform.position.y;
                _endPosY = _chatRow_buf[_chatRow_buf.Count - 1].root.transform.position.y;

                ChatRow tempRow = null;

                // The borders are world Y values that scale with pool size: for 10 rows the top is
                // 0.25 + 0.35 * 5 = 2.0 and the bottom -0.35 - 1.75 = -2.1.
                float _TOP_BORDERLINE = 0.25f + 0.35f * (_maxChatCount * 0.5f);
                float _BOTTOM_BORDERLINE = -0.35f - 0.35f * (_maxChatCount * 0.5f);

                int nowIndex = 0;
                if (_startPosY >= _TOP_BORDERLINE) //是否有向上滾超過10個
                {
                    nowIndex = _startPos + 1;
                    _endPos = nowIndex + _maxChatCount - 1;
                    // Scrolling up recycles the top row only while later messages exist;
                    // updateView then reloads every row from the new _startPos.
                    if (_endPos < _recvData.GetChatBuf.Count)//為了可以往兩邊拉依序更新
                    {
                        _v3Pos.y = (_chatRow_buf[_chatRow_buf.Count - 1].root.transform.localPosition.y - _chatRow_buf[_chatRow_buf.Count - 1].nBgHeight - _spaceY);

                        tempRow = _chatRow_buf[0];
                        _chatRow_buf.RemoveAt(0);
                        _chatRow_buf.Add(tempRow);
                        tempRow.root.transform.localPosition = _v3Pos;

                        _startPos++;
                        _endPos = _startPos + _maxChatCount - 1;

                        updateView();
                        updateTouchScrollBox();
                    }
                }
                if (_endPosY < _BOTTOM_BORDERLINE) //是否有向下滾超過10個
                {
                    nowIndex = _startPos - 1;
                    if (nowIndex >= 0)//為了可以往兩邊拉依序更新
                    {
                        tempRow = _chatRow_buf[_chatRow_buf.Count - 1];
                        // Scrolling down reloads the bottom row with the earlier message first,
                        // without its face, so its height is known before it is placed above the
                        // current first row.
                        updateRowData(tempRow, _recvData.GetChatBuf[nowIndex], false);

                        _v3Pos.y = (_chatRow_buf[0].root.transform.localPosition.y + tempRow.nBgHeight + _spaceY);
                        _chatRow_buf.RemoveAt(_chatRow_buf.Count - 1);
                        _chatRow_buf.Insert(0, tempRow);
                        tempRow.root.transform.localPosition = _v3Pos;

                        _startPos--;
                        _endPos = nowIndex + _maxChatCount - 1;

                        updateView();
                        updateTouchScrollBox();
                    }

                }
            }
            #endregion 判斷是否有超過最大顯示量
        }

        private void updateView(bool needFace = true)
        {
            // Row 0 keeps its position and each later row goes just under the one above, e.g. row
            // 0 at -10 with height 106 puts row 1 at -131.
            for (int i = 0; i < _chatRow_buf.Count; i++)
            {
                int nowIndex = _startPos + i;
                // Rows past the end of the buffer are left as they are, neither filled nor moved.
                if (nowIndex < _recvData.GetChatBuf.Count)
                {
                    ChatRow row = _chatRow_buf[i];
                    row.root.SetActive(true);

                    updateRowData(row, _recvData.GetChatBuf[nowIndex], needFace);

                    if (i > 0)
                    {
                        _v3Pos.y = (_chatRow_buf[i - 1].root.transform.localPosition.y - _chatRow_buf[i - 1].nBgHeight - _spaceY);
                        row.root.transform.localPosition = _v3Pos;
                    }
                }
            }
        }



        private ChatRow updateRowData(ChatRow row, cs_chat_data data, bool bNeedFace = true)
        {
            #region 小遊戲
            bool bSystem = data.IsSystem;
            bool bEmotion = data.IsEmotion;
            #endregion 小遊戲

            // System messages get -1 for face, login type and account and an empty web UID, which
            // updateRowData uses to tell them apart.
            int faceIndex = (bSystem) ? -1 : data.FaceIndex;
            int nLoginType = (bSystem) ? -1 : data.LoginType;
            int accID = (bSystem) ? -1 : data.AccID;
            string name = data.Name;
            string content = data.Content;

            #region 小遊戲
            int emotionID = data.EmotionID;
            #endregion 小遊戲

            string web_uid = (bSystem) ? string.Empty : data.WebUID;
            int seat_id = data.SeatID;

            // Speaker 2 is a system row, 0 a row whose account matches the player's own, and 1
            // anyone else; setFormat and setFaceImg branch on it.
            int speaker = (bSystem) ? 2 : ((accID == (int)cs_player_self_data.getInstance.full_show_info.accID) ? 0 : 1);

            row.nSpeaker = speaker;
            row.labName.text = name;
            row.labContent.text = content;
            row.nAccID = accID;
            row.szWebUID = web_uid;
            row.nFaceIndex = faceIndex;
            row.nLoginType = nLoginType;

            #region 小遊戲
            row.nEmotionID = emotionID;
            row.nSeatID = seat_id;

            // The send type is set before updateContent because it picks both the height and the
            // layout.
            row.curType = bEmotion == true ? cs_ngui_chat.ChatRow.ChatSendType.Emotion : cs_ngui_chat.ChatRow.ChatSendType.Content;
            row.updateContent();

            if(bNeedFace)
                row.updateFaceImg();
            #endregion 小遊戲
            return row;
        }

        private void updateShowScrollBar()
        {
            // With no messages the bar keeps the values clear set.
            if (_totalDataCount == 0)
            {
                return;
            }

            int i;
            int count = 0;

            for (i = 0; i < _maxChatCount; i++)
            {
                // Counts pool rows whose world Y is above the world line; the loop assumes the
                // pool holds _maxChatCount rows.
                if (_chatRow_buf[i].root.transform.position.y > _worldLineY)
                {
                    count++;
                }
            }


            UIWidget scrollContentWidget = _dragPanel.transform.Find("anchor").GetComponent<UIWidget>();

            // The bar is shown once the content reaches 340 high and is only hidden again by
            // clear.
            if (scrollContentWidget.height >= 340)
            {
                _scroll_bar.gameObject.SetActive(true);
            }

            count--;
            if (count < 0)
            {
                count = 0;
            }
            float value;

            if (_totalDataCount < _maxChatCount || (_endPos < _maxChatCount && _dragPanel.verticalScrollBar.value <= _scroll_bar.value))
            {
                value = _dragPanel.verticalScrollBar.value;
            }
            else
            {
                // Past the first page the value is estimated from the window, e.g. _startPos 5, 2
                // rows above the line after the decrement and 24 messages give 7 / 20 = 0.35.
                value = (_startPos + count) / (float)(_totalDataCount - 4);
            }

            // An auto-scroll in addChat forces the bar to the end once, then the flag clears.
            if (_scrollEnd)
            {
                _scrollEnd = false;
                value = 1.0f;
            }

            // The bar shrinks as the buffer fills, e.g. MaxCount 100 and 30 messages give (100 -
            // 30 + 1) / 100 = 0.71.
            float barSize = ((float)_recvData.MaxCount - (float)_totalDataCount + 1) / (float)_recvData.MaxCount;

            _scroll_bar.barSize = barSize;
            _scroll_bar.value = value;
        }

        private void updateTouchScrollBox()
        {
            UIWidget scrollContentWidget = _dragPanel.transform.Find("anchor").GetComponent<UIWidget>();

            int count = _chatRow_buf.Count;
            int sumHeight = 0;

            // Before the pool is full the height is the sum of the active rows' heights, spacing
            // not included.
            for (int i = 0; i < count; i++)
            {
                if (_chatRow_buf[i].root.activeInHierarchy)
                {
                    sumHeight += _chatRow_buf[i].nBgHeight;
                }
            }

            // With more messages than rows, the height reaches from the anchor to the bottom of
            // the last row, e.g. last row at -1200 with height 106 gives 1306.
            if (_totalDataCount > _maxChatCount)
            {
                float posY = _chatRow_buf[_chatRow_buf.Count - 1].root.transform.localPosition.y;
                int chatHeight = _chatRow_buf[_chatRow_buf.Count - 1].nBgHeight;
                sumHeight = (int)Mathf.Abs(posY) + chatHeight;
            }

            scrollContentWidget.height = sumHeight;
            scrollContentWidget.CalculateBounds();
        }

        public void clear()
        {
            // Reset makes Update snap the panel back before any data is read again.
            _status = Status.Reset;

            _totalDataCount = 0;

            _scrollEnd = false;
            _panelLastPos.y = 0f;

            _startPos = 0;
            _endPos = 0;

            _v3Pos.y = -10;

            _scroll_bar.barSize = 1f;
            _scroll_bar.value = 0f;

            _scroll_bar.gameObject.SetActive(false);
            for (int i = 0; i < _chatRow_buf.Count; i++)
            {
                // Heights go to 0 so a later updateTouchScrollBox or placement does not use sizes
                // from old messages.
                _chatRow_buf[i].nBgHeight = 0;
                GameObject go_chat = _chatRow_buf[i].root;
                go_chat.transform.localPosition = _v3Pos;
                go_chat.SetActive(false);
            }

            _dragPanel.ResetPosition();
            updateTouchScrollBox();

            // The panel is snapped to (0, -55) with no clip offset, the same start position that
            // Update and addChat restore.
            _dragPanel.panel.transform.localPosition = new Vector3(0, -55, 0);
            _dragPanel.panel.clipOffset = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// 包含頻道背景按鈕
    /// </summary>
    public class ChatChannel
    {
        #region [Const]
        /// <summary>
        /// Keys must run 0 to 13 with no gaps: createLangBtn and getLanguageName index by position,
        /// and the language button at index i sends id i; the order written here does not matter.
        /// </summary>
        public static readonly Dictionary<int, string> LANG_NAME = new Dictionary<int, string>()
        {
            {1,  "繁體中文"},
            {0,  "ENGLISH"},
            {10, "日本語"},
            {9,  "Indonesia"},
            {4,  "Français"},
            {8,  "简体中文"},
            {2,  "Deutsch"},
            {5,  "Italiano"},
            {6,  "Português"},
            {3,  "Esperanto"},
            {7,  "Türkçe"},
            {13, "Русский"},
            {12, "Polski"},
            {11, "Nederlands"},
        };
        /// <summary>
        /// Must match the 50-slot _ary_btnRoom; showRoomBtn limits the server's room count to the
        /// array length.
        /// </summary>
        private const int MAX_ROOM = 50;
        #endregion

        #region [架構函式]
        /**
         *  頻道架構函式
         */
        public ChatChannel(GameObject root)
        {
            // Every child lookup must succeed before the buttons are built, and the panel is
            // hidden at the end so it first appears through onChannel.
            _root = root;
            _mask = _root.transform.Find("panel_mask").gameObject;
            _labChangeLangTitle = _root.transform.Find("Label_chooseLang").transform.GetComponent<UILabel>();
            _maskBG = _root.transform.Find("panel_mask/mask_background").gameObject;
            _changeLangBtn = _root.transform.Find("panel_mask/button_changeLang").gameObject;
            _labChangeLangBtn = _root.transform.Find("panel_mask/button_changeLang/Label").transform.GetComponent<UILabel>();
            _dragPanel = _root.transform.Find("scroll_content").GetComponent<UIScrollView>();
            _scroll_content = _root.transform.Find("scroll_content").gameObject;
            _scroll_content_Lang = _root.transform.Find("List_language/scroll_language").gameObject;
            _panel_LangList = _root.transform.Find("List_language").gameObject;

            createLangBtn();
            createRoomBtn();

            resetRoomScrollContent();

            onHideChannel();
            _mask.SetActive(false);
            _labChangeLangTitle.gameObject.SetActive(false);
        }
        #endregion

        #region [Property]
        /// <summary>
        /// 取得Root物件
        /// </summary>
        public GameObject Root
        {
            get
            {
                return _root;
            }
        }

        public GameObject ChangeLangBtn
        {
            get
            {
                return _changeLangBtn;
            }
        }

        public GameObject[] AryBtnRoom
        {
            get
            {
                return _ary_btnRoom;
            }
        }

        public GameObject[] AryBtnLang
        {
            get
            {
                return _ary_btnLang;
            }
        }

        public int getSelLanguage
        {
            get
            {
                return _language;
            }
        }

        public string getLanguageName(int lang)
        {
            // The bounds check uses the entry count, which works because the keys run 0 to Count -
            // 1.
            if (lang < 0 || lang >= LANG_NAME.Count)
                return string.Empty;

            return LANG_NAME[lang];
        }
        #endregion

        #region [public]
        private void createLangBtn()
        {
            string path = "_prefab/ngui/chatRoom/button_Lang_kind";
            GameObject prefab = ResourcesBundleLoader.Load(path) as GameObject;
            if (prefab != null)
            {
                for (int i = 0; i < LANG_NAME.Count; i++)
                {
                    GameObject langButton = GameObject.Instantiate(prefab) as GameObject;
                    langButton.transform.parent = _scroll_content_Lang.transform.Find("content").transform;
                    langButton.transform.localScale = Vector3.one;
                    // Language buttons go down in steps of 80 from 107: index 0 at 107, 1 at 27, 2
                    // at -53.
                    float posY = 107 - (i * 80);
                    langButton.transform.localPosition = new Vector3(0f, posY, 0f);
                    langButton.transform.Find("Label").GetComponent<UILabel>().text = LANG_NAME[i];

                    // If the prefab fails to load, the array stays empty and later loops over it
                    // will hit null entries.
                    _ary_btnLang[i] = langButton;
                }
            }
        }

        private void createRoomBtn()
        {
            #region 創建房間按鈕
            string path = "_prefab/ngui/chatRoom/button_kind";
            GameObject prefab = ResourcesBundleLoader.Load(path) as GameObject;
            if (prefab != null)
            {
                for (int i = 0; i < MAX_ROOM; i++)
                {
                    GameObject roomButton = GameObject.Instantiate(prefab) as GameObject;
                    roomButton.transform.parent = _scroll_content.transform.Find("content").transform;
                    roomButton.transform.localScale = Vector3.one;
                    // Rooms fill two columns; index 3 goes to x 268 and y -53 - 1 * 105 = -158,
                    // labelled with the 4110 format and "04".
                    float posX = (0 == i % 2) ? -268 : 268;
                    float posY = -53 - ((i / 2) * 105);
                    int roomNum = i + 1;
                    string roomText = string.Empty;
                    if (roomNum < 10)
                        roomText = "0" + roomNum.ToString();
                    else
                        roomText = string.Empty + roomNum.ToString();
                    roomButton.transform.localPosition = new Vector3(posX, posY, 0f);
                    roomButton.transform.Find("Label").GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("4110"), roomText);
                    // All room buttons start hidden; showRoomBtn turns on as many as the server
                    // reports.
                    roomButton.SetActive(false);

                    _ary_btnRoom[i] = roomButton;
                }
            }
            #endregion 創建房間按鈕
        }

        public void showLangList()
        {
            // The mask background follows the list, so the list and mask open and close together.
            _panel_LangList.SetActive(!_panel_LangList.activeSelf);
            if (_panel_LangList.activeInHierarchy)
                _maskBG.SetActive(true);
            else
                _maskBG.SetActive(false);

            UIScrollView view = _panel_LangList.transform.Find("scroll_language").GetComponent<UIScrollView>();
            view.ResetPosition();
        }

        //關閉Channel可選
        public void onHideChannel()
        {
            // Hides the panel, mask and language list but keeps the selection and room states for
            // the next onChannel.
            _root.SetActive(false);
            _maskBG.SetActive(false);
            _panel_LangList.SetActive(false);
        }
        //開啟Channel
        public void onChannel(int langID, int roomID, int roomNum, byte[] roomState)
        {
            // The server values become both the current and the selected language and room, so
            // chkIsInRoom is true until the player picks something else.
            _root.SetActive(true);
            _panel_LangList.SetActive(false);

            _curLanguage = langID;
            _language = langID;
            _curRoomID = roomID;
            _roomID = roomID;

            // Room buttons are drawn before the highlights, because showRoomBtn resets every room
            // highlight.
            showRoomBtn(roomNum, roomState);
            choosedLanguage(_curLanguage);
            choosedRoom(_curRoomID);

            _dragPanel.ResetPosition();
        }
        //選擇語言
        public void choosedLanguage(int langID)
        {
            _panel_LangList.SetActive(false);

            _language = langID;


            // The dictionary lookup throws for a language id outside 0 to 13.
            string langString = LANG_NAME[_language];

            _labChangeLangBtn.text = langString;

            if (GameConfig.DEBUG)
            {
                Debug.LogWarning(langString);
            }

            resetLangButton();

            onButtonPressed(_ary_btnLang[_language]);

            // The current room is highlighted again only when going back to the current language;
            // another language leaves every room button unselected.
            if (_curLanguage == _language)
            {
                choosedRoom(_curRoomID);
            }
        }

        //選擇房間
        public void choosedRoom(int roomID)
        {
            _roomID = roomID;

            // Rooms are 1-based; room 0 or -1 clamps to the first button, e.g. an unset _curRoomID
            // of -1 highlights index 0.
            int arrayPos = _roomID - 1;
            if (arrayPos <= 0)
                arrayPos = 0;


            resetRoomButton();


            onButtonPressed(_ary_btnRoom[arrayPos], true);

            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("點選房間 NO." + roomID.ToString());
            }
        }

        //換房
        public void onChangeRoom()
        {
            // Sends the selected language and room; the panel state is not changed here.
            if (cs_net_sender.getInstance.isNetConnected())
                cs_net_sender.getInstance.sendChangeChannel(_language, _roomID);
        }

        //檢查是否在那房
        public bool chkIsInRoom(int roomID)
        {
            // True only when both the selected language and the room match the ones the client is
            // in.
            if (_language == _curLanguage && roomID == _curRoomID)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.LogWarning("不用更換房間");
                }
                return true;
            }

            return false;
        }

        //顯示房間按鈕
        public void showRoomBtn(int roomNum, byte[] allState)
        {
            // A reported count above 50 is cut to the array length; allState needs at least that
            // many bytes.
            if (roomNum > _ary_btnRoom.Length)
            {
                roomNum = _ary_btnRoom.Length;
            }

            resetRoomScrollContent();

            resetRoomButton(true);
            _maskBG.SetActive(false);

            UIWidget scrollContentWidget = _dragPanel.transform.Find("content").gameObject.GetComponent<UIWidget>();
            // Two buttons per row of 99, rounded up: 7 rooms give (8 / 2) * 99 = 396.
            scrollContentWidget.height = ((roomNum + 1) / 2) * 99;
           
            for (int i = 0; i < MAX_ROOM; i++)
            {
                if (i < roomNum)
                {
                    _ary_btnRoom[i].SetActive(true);
                    byte state = allState[i];
                    // Per room, 'F' lights the full marker, 'T' leaves the button as it is, 0
                    // hides it, and any other byte leaves it visible without the marker.
                    if ((int)'F' == state) //滿房
                        _ary_btnRoom[i].transform.Find("Sprite_redLight").gameObject.SetActive(true);
                    else if ((int)'T' == state)//空房
                        continue;
                    else if (0 == state)
                        _ary_btnRoom[i].SetActive(false);
                }
                else
                {
                    _ary_btnRoom[i].SetActive(false);
                }

            }



        }

        private void onButtonPressed(GameObject btn, bool isRoomBtn = false)
        {
            // Language buttons only show their background; a room button is also rotated,
            // recolored and has its collider disabled so the selected room cannot be clicked
            // again.
            btn.transform.Find("background").gameObject.SetActive(true);
            if (isRoomBtn)
            {
                btn.transform.Find("background").gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
                btn.transform.GetComponent<UIButtonColor>().defaultColor = new Color32(0x5B, 0xE2, 0xFD, 0xFF);
                btn.transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
        private void resetLangButton()
        {
            for (int i = 0; i < _ary_btnLang.Length; i++)
            {
                GameObject btn = _ary_btnLang[i];
                btn.transform.Find("background").gameObject.SetActive(false);
            }
        }
        private void resetRoomButton(bool resetState = false)
        {
            for (int i = 0; i < MAX_ROOM; i++)
            {
                GameObject btn = _ary_btnRoom[i];
                // Undoes the room highlight on all 50 buttons; resetState also clears the full
                // markers before showRoomBtn sets them again.
                btn.transform.Find("background").gameObject.transform.localEulerAngles = Vector3.zero;
                btn.transform.GetComponent<UIButtonColor>().defaultColor = Color.white;
                btn.transform.GetComponent<BoxCollider>().enabled = true;

                if (resetState)
                {
                    btn.transform.Find("Sprite_redLight").gameObject.SetActive(false);
                }
            }

        }

        private void resetRoomScrollContent()
        {
            // Puts the room list back at its start and updates the scroll view after the content
            // size changes.
            _dragPanel.ResetPosition();
            _dragPanel.UpdatePosition();
        }
        #endregion
        
        #region [Member Variables]

        /*
       *   控制元件
       */
        //根節點
        private GameObject _root;
        //遮罩
        private GameObject _mask;
        //遮罩按鈕
        private UILabel _labChangeLangTitle;
        private UILabel _labChangeLangBtn;
        //其他語系選擇按鈕
        private GameObject _changeLangBtn;
        //遮罩背景
        private GameObject _maskBG;


        //其他功能參考
        ///聊天室功能       
        private UIScrollView _dragPanel;
        private GameObject _scroll_content;

        private GameObject _panel_LangList;
        private GameObject _scroll_content_Lang;
        //房間List
        private GameObject[] _ary_btnRoom = new GameObject[50];
        /// <summary>
        /// _roomID and _language hold the player's selection, while _curRoomID and _curLanguage
        /// hold what the server reported in onChannel; all four are -1 until then.
        /// </summary>
        private int _roomID = -1;
        private int _curRoomID = -1;
        /// <summary>
        /// Sized to match the 14 entries of LANG_NAME so each language button has a slot at its id.
        /// </summary>
        private GameObject[] _ary_btnLang = new GameObject[14];
        private int _curLanguage = -1;
        private int _language = -1;
        #endregion
    }
    #endregion 聊天元件
}
