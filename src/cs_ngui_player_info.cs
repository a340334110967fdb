/*
 * Drives the player-information window: a four-tab NGUI panel that shows a player's profile,
 * achievement grid, weekly and level rankings, and the local player's item-card bag. Clicks come
 * in through V_OnNguiWndEvent, and notifications from the common, rank and rename subjects come in
 * through V_OnNguiBridge. Most requests go to the server through cs_net_sender, and the replies
 * arrive as notifications that fill the widgets. Opening the profile or achievements tab first
 * shows a loading overlay and records the wanted tab in _ready_page; once the data arrives,
 * FixedUpdate counts fixed steps before gotoPage reveals that tab. The rank tab uses its own step
 * counters and the shared rank manager, while Update and FixedUpdate count down an item card's
 * remaining time and the weekly rank clock. Leaving the window resets the profile and achievement
 * state and closes any open rank type with the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Besides the UI references, the class holds the state that ties the tabs together: the account
/// being shown, which data has been refreshed, the pending and current tab, the selected
/// achievement kind and rank type, the selected bag slot, and the step counters that pace the
/// loading overlays. PROFILE to BAG are the tab indices that gotoPage accepts.
/// </summary>
public sealed class cs_ngui_player_info : cs_ngui_base
{
    /////////============ 常數區域 ============///////////
    public const int PROFILE = 0;       //介面樣式 profile
    public const int ACHIEVEMENTS = 1;  //介面樣式 achievements
    public const int RANK = 2;          //介面樣式 rank
    public const int BAG = 3;           //介面樣式 bag

    /// <summary>
    /// Both delays are counted in FixedUpdate calls, not seconds. Once start_loading_delay is set,
    /// the overlay stays for 25 steps before setLoading(false) shows _ready_page. The rank page
    /// waits 25 more steps after the ladder and personal waits below have passed.
    /// </summary>
    public const int DELAY_TO_LOAD_PAGE = 25;
    public const int DELAY_TO_LOAD_RANK_PAGE = 25;

    /// <summary>
    /// Extra waits used only by rank loading in FixedUpdate. Each one applies when _rankMag reports
    /// that its list is not loading for the current type, and it holds the rank page back until its
    /// counter reaches 50.
    /// </summary>
    public const int DELAY_TO_LOAD_LADDER_INFO = 50;
    public const int DELAY_TO_LOAD_PERSONAL_INFO = 50;


    /// <summary>
    /// Selects how setAchBtnStyle dresses an achievement button. Only ACH writes the achievement
    /// name into the label; PROFILE (the three recent slots) and ACH_INFO (the detail panel icon)
    /// leave it empty.
    /// </summary>
    private enum ACH_STYLE //成就按鈕樣式
    {
        PROFILE = 0,
        ACH = 1,        //achievement
        ACH_INFO = 2,   //achievement info
    };

    /// <summary>
    /// 載入頁面延遲
    /// </summary>
    private int _load_frame;
    /// <summary>
    /// 載入排行頁面延遲
    /// </summary>
    private int _load_rank_frame;
    /// <summary>
    /// Step counters for the rank loading wait in FixedUpdate. setRankLoading(true) zeroes all
    /// three along with _load_rank_frame, while _load_frame is zeroed only by setLoading(true).
    /// </summary>
    private int _load_ladder_info_frame;
    private int _load_personal_info_frame;
    /// <summary>
    /// 是否開始載入頁面
    /// </summary>
    public bool start_loading_delay = false;
    /// <summary>
    /// 開始載入排行頁面
    /// </summary>
    public bool start_loading_rank_delay = false;


    ////// ---- 全部介面 ---
    private GameObject _btn_back;               //返回
    private GameObject _btn_profile;            //個人資料頁數
    private GameObject _btn_achievements;       //成就頁數
    private GameObject _btn_rank;               //gm資訊
    private GameObject _btn_bag;                //道具欄
    /// <summary>
    /// Loading overlay; it is never deactivated, and setLoadPageActive shows or hides it by moving
    /// it between y 0 and y 1000.
    /// </summary>
    private GameObject _object_load_page;

    ///// ---- 個人資料介面 ----
    private GameObject _object_profile;
    private GameObject _btn_face;                       //個人頭像按鈕
    private GameObject _face;                           //個人頭像
    private GameObject _btn_rename;
    private GameObject _btn_add_friend;
    private GameObject _object_profile_no_special_ach;  //特殊成就(無)
    private GameObject _object_profile_no_recent_ach;   //近期成就(無)
    /// <summary>
    /// Three display-only achievement buttons built from the achievement prefab in V_Create, with
    /// their colliders off so clicks never reach them; setPlayerInfo packs the valid recent
    /// achievements into them from the left.
    /// </summary>
    private GameObject[] _btn_profile_recent_achs;      //近期成就按鈕陣列
    private GameObject _sprite_arrow_up;
    private GameObject _sprite_arrow_down;
    private GameObject _btn_club;
    private GameObject _btn_GM;
    /// <summary>
    /// Three rows by two columns: column 0 shows the main type name of a special achievement and
    /// column 1 shows its name.
    /// </summary>
    private UILabel[,] _label_profile_special_events;   //特殊事件標籤陣列
    private UILabel _label_profile_name;                //Profile介面 名子
    private UILabel _label_profile_coin;                //Profile介面 角色擁有的現金
    private UILabel _label_profile_achievement;         //Profile介面 成就點數
    private UILabel _label_profile_highest_coins;       //Profile介面 最高持有現金
    private UILabel _label_profile_highest_winning;     //Profile介面 單次中獎最大
    private UILabel _label_profile_rank_this_week;      //Profile介面 特殊事件
    private UILabel _label_profile_club_name;           //Profile介面 特殊事件
    /// <summary>
    /// Club shown on the profile. setClubInfo sets it, resetProPage zeroes it, and it is passed to
    /// the club subject when the club sprite is clicked.
    /// </summary>
    private uint _clubID;

    /// <summary>
    /// An index into _btn_ach_kind_Container, not a main type id. -1 means no kind is built, which
    /// makes the next selectAchKind rebuild even for index 0.
    /// </summary>
    private int _current_ach_kind = -1;
    private List<GameObject> _btn_ach_kind_Container = new List<GameObject>();              //成就類別按鈕容器
    /// <summary>
    /// Keyed by achievement id. It holds only the buttons of the kind currently shown and is
    /// cleared whenever that kind's grid is destroyed.
    /// </summary>
    private Dictionary<int, GameObject> _btn_ach_Container = new Dictionary<int, GameObject>(); //成就按鈕容器

    ////// ---- 成就介面 ----
    private GameObject _object_achievements;
    private GameObject _sub_sort_bar_prefab;
    private GameObject _btn_ach_prefab;
    private GameObject _kind_prefab;
    private GameObject _kind;
    /// <summary>
    /// Finished-achievement data for the viewed player. Each achievements DATA_SHOW replaces it,
    /// and setSubAchievementInfo reads it to grey out or hide buttons.
    /// </summary>
    private cs_achievement_info _ach_info;

    ////// ---- 成就資訊介面 ----
    private GameObject _panel_achievements_info;
    private GameObject _btn_achInfo_x;
    private GameObject _btn_achInfo_icon;
    private UILabel _label_achInfo_coin_num;
    private UILabel _label_achInfo_exp_num;
    private UILabel _label_achInfo_achievements_num;
    private UILabel _label_achInfo_info;
    private UILabel _label_achInfo_title;
    /// <summary>
    /// setAchBtnStyle picks one of these three atlases by icon id range, so the array order must
    /// match the loading order in V_Create.
    /// </summary>
    private UIAtlas[] atlasAch = new UIAtlas[3];        //成就 icon 《目前圖示 共有三個路徑》

    ////// ---- 排行介面 ----
    private cs_rank_manager _rankMag;                       //排行管理器
    private GameObject _object_rank;                        //Rank介面
    private GameObject _object_rank_list;                   //Rank介面 排行列表
    private GameObject _object_personal_have_rank;          //有自己的排行
    private GameObject _object_personal_no_rank;            //沒有自己的排行
    /// <summary>
    /// Maps a rank-type id to its tab button. The same three ids key _LadderRankInfo and
    /// _PersonalRankInfo, and switchBtnEffect indexes this map with _nRankType, so _nRankType must
    /// be one of them when it is used.
    /// </summary>
    private Dictionary<int, GameObject> _btn_rank_type;     //排行類型按鈕
    private GameObject _btn_get_award;                      //領取獎勵按鈕
    /// <summary>
    /// Each rank type owns its own three row objects, created once in V_Create. Only the rows of
    /// _nRankType are filled, cleared or hit-tested.
    /// </summary>
    private Dictionary<int, LadderRankInfo[]> _LadderRankInfo = new Dictionary<int, LadderRankInfo[]>();        //forAll用
    private Dictionary<int, PersonalRankInfo[]> _PersonalRankInfo = new Dictionary<int, PersonalRankInfo[]>();  //forAll用

    /// <summary>
    /// Backgrounds of the three personal rows. setupPersonal gives the row holding the local player
    /// a different sprite and bar color.
    /// </summary>
    private UISprite[] _personal_sprite;                    //有自己的排行 前三分別設置背景
    private UISprite[] _personal_sprite_top_bar;
    /// <summary>
    /// Created lazily in FixedUpdate and polled there while the rank view clock is running.
    /// </summary>
    private GameTimerSimple _update_timer;                        //時間計時器
    private bool _isOpenView = false;                       //查看中(計時中)
    /// <summary>
    /// Seconds left on the weekly rank clock. startTimer sets it from the OPENED notification, and
    /// onDecSec lowers it.
    /// </summary>
    private int _remainSec = 0;                             //剩餘秒數
    private GameObject _object_rank_clock;                  //rank排行 時鐘物件
    private UILabel _label_rank_time;                       //rank排行時鐘 label
    private GameObject _object_rank_bar;                    //rank排行版 combine物件
    /// <summary>
    /// Current rank type id, or -1 when no rank type is open with the server. requestOpenRank picks
    /// a default only while it is -1, and closeRank returns it to -1.
    /// </summary>
    private int _nRankType = -1;                            //目前排行類型

    ////// ---- 背包 ----
    private GameObject _object_bag; //ItemCardBag
    private List<GameObject> _btn_card_bag = new List<GameObject>();
    private UILabel _card_info_label;
    private UILabel _card_info_content;
    private UISprite _card_info_front;
    private GameObject _btn_use_itemcard;
    private GameObject _btn_cancel_card;
    private GameObject _btn_destory_card;
    private GameObject _btn_show_item_bag_info;
    private GameObject _sprite_frame;
    private UILabel _label_note;
    private UILabel _label_clock;
    private GameObject _sprite_exclamationmark;
    /// <summary>
    /// Index into cs_main itemCardListData of the card whose details are shown. The use, destroy,
    /// cancel and show-info handlers all read that list at this index.
    /// </summary>
    private int _selectCardIndex;
    /// <summary>
    /// Seconds left on the shown card. The card info notification seeds it, and Update counts it
    /// down once per second.
    /// </summary>
    private int _leftTime;
    /// <summary>
    /// Accumulates Time.deltaTime so that Update can run its countdown about once per second.
    /// </summary>
    private float _bagtimer = 0;
    /////////////////////////////////////////////////////

    private uint _now_info_account_id;  //現在的玩家ID 為0即沒資料
    private TweenPosition[] _tps;
    /// <summary>
    /// Indexed by PROFILE, ACHIEVEMENTS and RANK. A false entry makes the matching tab click ask
    /// the server again instead of switching straight to the tab. initPlayerInfo clears all three.
    /// </summary>
    private bool[] _is_updata = new bool[3]; //資料是否在本地端已刷新 {個人資料,成就,排行資料}
    /// <summary>
    /// Tab that setLoading(false) opens once the loading delay ends; -1 leaves every page hidden
    /// because gotoPage ignores it.
    /// </summary>
    private int _ready_page = -1;       //已經更新好資料 準備切換的介面
    /// <summary>
    /// -1 while loading or closed. gotoPage refuses to reopen the page already shown, and the click
    /// handler uses this value to route clicks to the visible tab.
    /// </summary>
    private int _current_page = -1;     //目前的介面

    /// <summary>
    /// Registers with the common, rank and rename subjects so their notifications reach
    /// V_OnNguiBridge. The panel itself is built later, in V_Create, from the named prefab.
    /// </summary>
    public cs_ngui_player_info() : base(false, false, null)
    {
        _prefabName = "share/panel_player_info";
        _pixelPerfect = false;
        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(RankObs.Instance);
        attachObesrvCb(RenameObs.Instance);
    }


    public uint getNowInfoAccount
    {
        get { return _now_info_account_id; }
    }

    /// <summary>
    /// Binds every widget and builds the generated ones, and the order matters. The achievement
    /// button prefab must be loaded before the recent-achievement slots and the info icon are
    /// instantiated from it. The profile widgets must be bound before resetProPage, and the award
    /// button before setAwardBtn. The method ends with the panel hidden.
    /// </summary>
    protected override void V_Create()
    {
        //==== 預製檔 ====//

        //---- 背景部分

        _btn_back = bindGameObject("button_back");

        _btn_profile = bindGameObject("button_profile");
        _btn_achievements = bindGameObject("button_achievements");
        _btn_rank = bindGameObject("button_rank");
        _btn_bag = bindGameObject("button_bag");
        _object_load_page = bindGameObject("load_page");
        createBunnyGirlInCircle(_object_load_page, 30);
        // Moves the overlay out of view so the window starts without it.
        setLoadPageActive(false);

        //---- 成就資料

        _object_achievements = _panelGameObj.transform.Find("object_achievements").gameObject;

        // ----- 成就類別按鈕

        //預製設定
        string btn_kind_prefab_path = "_prefab/ngui/achievements/button_kind";
        GameObject btn_kind_prefab = ResourcesBundleLoader.Load(btn_kind_prefab_path, typeof(GameObject)) as GameObject;

        // A missing prefab is only logged, and construction carries on.
        if (btn_kind_prefab == null)
            Debug.LogError( string.Format("missing prefab: {0}", btn_kind_prefab_path) );

        GameObject kind_grid_obj = _object_achievements.transform.Find("scroll_view_kind_btn/UIGrid").gameObject;
        //----
        //加載圖集
        for (int i = 0; i < atlasAch.Length; i++)
        {
            // Loads the atlases numbered 1 to 3 into slots 0 to 2.
            string path = "_atlas/_achievements" + (i + 1) + "_2dui";
            atlasAch[i] = ResourcesBundleLoader.Load(path, typeof(UIAtlas)) as UIAtlas;
        }

        string kind_prefab_path = "_prefab/ngui/achievements/kind";
        _kind_prefab = ResourcesBundleLoader.Load(kind_prefab_path, typeof(GameObject)) as GameObject;

        string sub_sort_bar_path = "_prefab/ngui/achievements/sub_sort_bar";
        _sub_sort_bar_prefab = ResourcesBundleLoader.Load(sub_sort_bar_path, typeof(GameObject)) as GameObject;

        if (_sub_sort_bar_prefab == null)
            Debug.LogError( string.Format("missing prefab: {0}", sub_sort_bar_path) );

        string btn_ach_path = "_prefab/ngui/achievements/button_ach";
        _btn_ach_prefab = ResourcesBundleLoader.Load(btn_ach_path, typeof(GameObject)) as GameObject;

        if (_btn_ach_prefab == null)
            Debug.LogError( string.Format("missing prefab: {0}", btn_ach_path) );

        //取得數量
        int main_type = 0; //要放入Button 中

        // Only as many kind buttons are made as both the XML main type list and
        // ACHI_UI_DISPLAY_ORDER allow. For example, 8 main types with a display order of 6 give 6
        // buttons. Button index i is later used by selectAchKind and showSubKind to read
        // ACHI_UI_DISPLAY_ORDER[i].
        int aaso_counter = cs_xml_data.getInstance.getAchMainTypeIDList().Count;

        if (aaso_counter > cs_achievement_def.ACHI_UI_DISPLAY_ORDER.Count)
            aaso_counter = cs_achievement_def.ACHI_UI_DISPLAY_ORDER.Count;


        for (int i = 0; i < aaso_counter; i++)
        {
            main_type = cs_achievement_def.ACHI_UI_DISPLAY_ORDER[i];
            //實體化按鈕
            GameObject kind_btn = GameObject.Instantiate(btn_kind_prefab) as GameObject;
            // Setting the parent keeps the world transform and changes the local values, so scale,
            // position and rotation are copied back from the prefab afterwards.
            kind_btn.transform.parent = kind_grid_obj.transform;
            kind_btn.transform.localScale = btn_kind_prefab.transform.localScale;
            kind_btn.transform.localPosition = btn_kind_prefab.transform.localPosition;
            kind_btn.transform.localRotation = btn_kind_prefab.transform.localRotation;
            //Text
            string btn_text = cs_achievement_def.getMainTypeName(main_type);
            kind_btn.transform.Find("label").GetComponent<UILabel>().text = btn_text;
            //EventTrigger
            kind_btn.GetComponent<FenmeRel_ForwardEvents>().panelGameobj = _panelGameObj;

            _btn_ach_kind_Container.Add(kind_btn);
        }


        //---- 個人資料介面
        _object_profile = bindGameObject("object_profile");
        _btn_face = bindGameObject("object_profile/button_face");
        _face = bindGameObject("object_profile/button_face/sprite_face");
        _btn_rename = bindGameObject("object_profile/button_rename");
        _btn_add_friend = bindGameObject("object_profile/button_add_friend");
        _object_profile_no_special_ach = bindGameObject("object_profile/label_no_special_ach");
        _object_profile_no_recent_ach = bindGameObject("object_profile/label_no_recent_ach");
        _sprite_arrow_up = bindGameObject("object_profile/sprite_arrow_up");
        _sprite_arrow_down = bindGameObject("object_profile/sprite_arrow_down");
        _btn_club = bindGameObject("object_profile/sprite_club");
        // Hidden until setClubInfo receives a club id of 1 or more.
        _btn_club.SetActive(false);
        _btn_GM = bindGameObject("object_profile/button_GM");

        _label_profile_name = bindLabel("object_profile/label_name");
        _label_profile_coin = bindLabel("object_profile/label_coin");
        _label_profile_achievement = bindLabel("object_profile/label_achievement");
        _label_profile_highest_coins = bindLabel("object_profile/label_highest_coins_num");
        _label_profile_highest_winning = bindLabel("object_profile/label_highest_winning_num");
        _label_profile_rank_this_week = bindLabel("object_profile/label_rank_this_week");
        _label_profile_club_name = bindLabel("object_profile/label_club");
        _label_profile_club_name.text = string.Empty;

        // "Null" marks a face with no web UID; the face click handler checks for it before opening
        // a profile page.
        _face.name = "Null";

        _label_profile_special_events = new UILabel[3, 2];
        for (int i = 0; i < _label_profile_special_events.GetLength(0); i++)
        {
            // Expects children named label_ach_main_0 to 2 and label_ach_info_0 to 2 under the
            // profile object.
            _label_profile_special_events[i, 0] = _object_profile.transform.Find("label_ach_main_" + i).GetComponent<UILabel>();
            _label_profile_special_events[i, 1] = _object_profile.transform.Find("label_ach_info_" + i).GetComponent<UILabel>();
        }

        _btn_profile_recent_achs = new GameObject[3];
        for (int i = 0; i < _btn_profile_recent_achs.Length; i++)
        {
            _btn_profile_recent_achs[i] = GameObject.Instantiate(_btn_ach_prefab) as GameObject;
            _btn_profile_recent_achs[i].transform.parent = _object_profile.transform;
            (_btn_profile_recent_achs[i].GetComponent<BoxCollider>() as Collider).enabled = false;
            // The slots sit in one row at x 192, 334 and 476.
            _btn_profile_recent_achs[i].transform.localPosition = new Vector3(192 + (i * 142), -153, 0);
            _btn_profile_recent_achs[i].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        }

        // Needs every profile widget above to be bound, because it writes to all of them.
        resetProPage();

        //---- 成就資訊介面
        _panel_achievements_info = _panelGameObj.transform.Find("panel_achievements_info").gameObject;

        _btn_achInfo_x = _panel_achievements_info.transform.Find("button_x").gameObject;
        _label_achInfo_coin_num = _panel_achievements_info.transform.Find("label_coin_num").GetComponent<UILabel>();
        _label_achInfo_exp_num = _panel_achievements_info.transform.Find("label_exp_num").GetComponent<UILabel>();
        _label_achInfo_achievements_num = _panel_achievements_info.transform.Find("label_achievements_num").GetComponent<UILabel>();
        _label_achInfo_title = _panel_achievements_info.transform.Find("obj_title/label_title").GetComponent<UILabel>();
        _label_achInfo_info = _panel_achievements_info.transform.Find("label_info").GetComponent<UILabel>();
        //成就按鈕
        _btn_achInfo_icon = GameObject.Instantiate(_btn_ach_prefab) as GameObject;
        _btn_achInfo_icon.transform.parent = _panel_achievements_info.transform;
        _btn_achInfo_icon.transform.localPosition = new Vector3(10, 134, 0);
        _btn_achInfo_icon.transform.localScale = Vector3.one;
        (_btn_achInfo_icon.GetComponent<BoxCollider>() as Collider).enabled = false;
        // The detail panel is opened only by showAchievementInfo and closed by its x button.
        _panel_achievements_info.SetActive(false);

        //---- 排行介面

        //排行管理器
        _rankMag = cs_main.getInstance.getCsRM;
        if (_rankMag == null)
            Debug.LogError("_rankMag is null");

        _object_rank = bindGameObject("object_rank");
        _object_rank_list = bindGameObject("object_rank/rank_list");

        // These three ids key the rank tab buttons and both row dictionaries.
        int[] rank_type = new int[3] { cs_rank_def.kind_ladder_level, cs_rank_def.kind_personal_this, cs_rank_def.kind_personal_last };

        _btn_rank_type = new Dictionary<int, GameObject>() {
            {rank_type[0], bindGameObject("object_rank/button_rank_level") },
            {rank_type[1], bindGameObject("object_rank/button_this_week") },
            {rank_type[2], bindGameObject("object_rank/button_last_week") }
        };
        // Rows are created for every type up front and stay hidden until they are filled.
        createLadderRankObj(rank_type);
        createPersonalRankObj(rank_type);
        _btn_get_award = bindGameObject("object_rank/button_get_award");
        // Sets the initial award label; RankNotify.UPDATE_AWARD refreshes it later.
        setAwardBtn(_rankMag.CanAward, _rankMag.RankLastWeek);

        //personal rank 預購物件
        _object_personal_have_rank = bindGameObject("object_rank/rank_list/personal_have_rank");
        _object_personal_no_rank = bindGameObject("object_rank/rank_list/personal_no_rank");

        _personal_sprite = new UISprite[] {
            bindSprite("object_rank/rank_list/personal_have_rank/sprite_top"),
            bindSprite("object_rank/rank_list/personal_have_rank/sprite_center"),
            bindSprite("object_rank/rank_list/personal_have_rank/sprite_down")
        };
        _personal_sprite_top_bar = new UISprite[] {
            bindSprite("object_rank/rank_list/personal_have_rank/sprite_top/sprite_top_bar"),
            bindSprite("object_rank/rank_list/personal_have_rank/sprite_center/sprite_top_bar"),
            bindSprite("object_rank/rank_list/personal_have_rank/sprite_down/sprite_top_bar")
        };

        _object_rank_clock = bindGameObject("object_rank/rank_list/clock_obj");
        _object_rank_clock.SetActive(false);
        _label_rank_time = bindLabel("object_rank/rank_list/clock_obj/label_timer");
        _object_rank_bar = bindGameObject("object_rank/rank_list/rank_bar_obj");
        // The clock and the bar stay hidden until setRankLoading(false) shows a loaded rank.
        _object_rank_bar.SetActive(false);



        _object_bag = bindGameObject("object_bag");
        // Twelve bag slots named button_bag_1 to button_bag_12. Their list order is the index used
        // both for the frame position and for itemCardListData.
        for (int i = 0; i < 12; i++)
        {
            GameObject o = bindGameObject(string.Format("object_bag/bag_list/button_bag_{0}", i + 1));
            _btn_card_bag.Add(o);
        }

        _btn_use_itemcard = bindGameObject("object_bag/button_use_card");
        _btn_cancel_card = bindGameObject("object_bag/button_cancel_card");
        _btn_destory_card = bindGameObject("object_bag/button_destory_card");
        _btn_show_item_bag_info = bindGameObject("object_bag/button_show_item_bag_info");
        _card_info_label = bindLabel("object_bag/card_info/label");
        _card_info_content = bindLabel("object_bag/card_info/label_content");
        _card_info_front = bindSprite("object_bag/card_info/front");
        _sprite_frame = bindGameObject("object_bag/sprite_frame");
        _label_note = bindLabel("object_bag/card_info/label_note");
        _label_clock = bindLabel("object_bag/card_info/label_clock");
        _sprite_exclamationmark = bindGameObject("object_bag/card_info/sprite_exclamationmark");

        //宣告ItemCard指示文字
        _label_note.text = "[FFFF00]" + cs_xml_data.getInstance.getStr(9532) + "[-]\n"
                           + cs_xml_data.getInstance.getStr(9528) + "\n"
                           + cs_xml_data.getInstance.getStr(9529) + "\n"
                           + cs_xml_data.getInstance.getStr(9530);
        // Starts the bag with the guidance note showing and no card details.
        InitCardInfo(false);

        resetBagPage();

        //---- 最後 ----

        //設定層級
        setOrder(DefNguiOrder.PLAYER_INFO);

        //刷新狀態初始
        initUpdataState();

        //關閉介面
        visible = false;
    }

    /// <summary>
    /// Handles clicks only and returns false for every other event type; every click returns true
    /// whether or not a widget matched. Shared buttons (tabs, close, rename, club and the bag card
    /// actions) are tested first on any page, and the remaining checks depend on _current_page.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            //關閉
            if (e.fromGameObj.Equals(_btn_back))
            {
                leavePlayerInfo();
                return true;
            }
            //個人資料
            else if (e.fromGameObj.Equals(_btn_profile))
            {
                // If the profile data is not loaded for this view, it is requested again, which
                // goes through the loading overlay; otherwise the tab switches without a request.
                if (_is_updata[0] == false)
                {
                    requestOpenPlayerInfo((int)_now_info_account_id);
                }
                else // 如果可以 切換過去
                {
                    gotoPage(0);
                }
                return true;
            }
            //成就
            else if (e.fromGameObj.Equals(_btn_achievements))
            {
                if (_is_updata[1] == false)
                {
                    // Asks for the viewed player's achievements with third argument 2, where the
                    // profile request uses 1. The reply arrives as a DATA_SHOW of type 1.
                    cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_OTHER_INFO, (int)_now_info_account_id, 2);
                    _ready_page = 1;
                    setLoading(true);
                }
                else // 如果可以 切換過去
                {
                    gotoPage(1);
                }

                return true;
            }
            //排行
            else if (e.fromGameObj.Equals(_btn_rank))
            {
                // Ignored while the rank tab is already shown. Otherwise all tabs are hidden and
                // requestOpenRank reopens the rank view.
                if (_current_page != 2)
                {
                    hideAllPage();
                    requestOpenRank();
                }
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_bag))
            {
                if (_current_page != 3)
                {
                    hideAllPage();
                    // Requests the card list with sub-action 0 and shows the bag tab at once; the
                    // slots fill when NOTICE_UPDATE_ITEMCARD arrives.
                    cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 0, 0);
                    gotoPage(3);
                }
                return true;
            }
            //關閉成就資訊
            else if (e.fromGameObj.Equals(_btn_achInfo_x))
            {
                _panel_achievements_info.SetActive(false);
            }
            //修改玩家姓名
            else if (e.fromGameObj.Equals(_btn_rename))
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("_btn_rename");
                }
                ArrayList args = new ArrayList();
                // Opens rename for the local player's account, not for the viewed one.
                args.Add((int)cs_player_self_data.getInstance.full_show_info.accID);
                RenameSubject.Instance.SubjectNotify((int)RenameNotify.PAGE_OPENED, args);
                return true;
            }
            else if (e.fromGameObj.Equals(_btn_club))
            {
                ArrayList args = new ArrayList();
                args.Add(_clubID);
                ClubSubject.Instance.SubjectNotify((int)Club_Notify.GO_CLUBINFO_PAGE, args);
                // After the club page is requested, this window closes itself.
                leavePlayerInfo();
                return true;
            }
            //替換itemcard
            else if (e.fromGameObj.Equals(_btn_use_itemcard))
            {
                // The item card XML table is indexed one below the card's xmlID, so xmlID 1 reads
                // entry 0.
                cs_item_card_data cardData = cs_main.getInstance.itemCardListData[_selectCardIndex];
                cs_item_card_data_xml itemcardxml = cs_xml_data.getInstance.getItemCardData(cardData.xmlID - 1);

                // Cards whose XML game_id is 0 are used at once. With more than one copy, the
                // shared selection stays on this slot; with a single copy it is cleared to index
                // -1 and ID 0.
                if (itemcardxml.game_id == 0)
                {
                    cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 2, (int)cardData.ID);
                    if (cs_main.getInstance.itemCardListData[_selectCardIndex].count > 1)
                    {
                        cs_main.getInstance.selectCardIndex = _selectCardIndex;
                        cs_main.getInstance.selectCardID = cs_main.getInstance.itemCardListData[_selectCardIndex].ID;
                    }
                    else
                    {
                        cs_main.getInstance.selectCardIndex = -1;
                        cs_main.getInstance.selectCardID = 0;
                    }
                }
                else if (cs_main.getInstance.getPM.scene_name == "_InGameLottery" ||
                         cs_main.getInstance.getPM.scene_name == "_InGameHorseBet" ||
                         cs_main.getInstance.getPM.scene_name == "_InGameHorseRacing" ||
                         cs_main.getInstance.getPM.scene_name == "_InGameRoulette" ||
                         cs_main.getInstance.getPM.scene_name == "_InGameBlackjack" ||
                         cs_main.getInstance.getPM.scene_name == "_InGameBingo" ||
                         cs_main.getInstance.getPM.scene_name == "_InGameScratch" ||
                         (cs_lobby_main.getInstance != null && cs_lobby_main.getInstance.getNguiSelectTable2.panelGameObj.activeSelf) ||
                         (cs_lobby_main.getInstance != null && cs_lobby_main.getInstance.getNguiBingoLobby.panelGameObj.activeSelf))
                {
                    // Game-bound cards are not used while in one of the listed game scenes or
                    // while the lobby table panel or bingo lobby panel is open; message 106 is
                    // shown with the card's theme id instead.
                    ArrayList anLink = new ArrayList();
                    anLink.Add(itemcardxml.theme_id);
                    cs_main.getInstance.getCsMM.addMessage(106, anLink);
                }
                else
                {
                    // Outside those scenes a game-bound card is used and stays selected.
                    cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 2, (int)cardData.ID);
                    cs_main.getInstance.selectCardIndex = _selectCardIndex;
                    cs_main.getInstance.selectCardID = cs_main.getInstance.itemCardListData[_selectCardIndex].ID;
                }

            }
            //刪除itemcard
            else if (e.fromGameObj.Equals(_btn_destory_card))
            {
                // Destroy (sub-action 3) and cancel (sub-action 4) both clear the shared
                // selection, so the next bag refresh frames no slot unless a card is in use.
                cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 3, (int)cs_main.getInstance.itemCardListData[_selectCardIndex].ID);
                cs_main.getInstance.selectCardIndex = -1;
                cs_main.getInstance.selectCardID = 0;
            }
            //取消itemcard作用
            else if (e.fromGameObj.Equals(_btn_cancel_card))
            {
                cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 4, (int)cs_main.getInstance.itemCardListData[_selectCardIndex].ID);
                cs_main.getInstance.selectCardIndex = -1;
                cs_main.getInstance.selectCardID = 0;
            }
            //itemcard切換個人資料
            else if (e.fromGameObj.Equals(_btn_show_item_bag_info))
            {
                // Unlike the other card actions, this one sends the card's xmlID rather than its
                // ID.
                cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 5, cs_main.getInstance.itemCardListData[_selectCardIndex].xmlID);
            }
            //=============== 個人資料頁面 ================//
            else if (_current_page == 0)
            {
                //開啟Face Book
                if (e.fromGameObj.Equals(_btn_face))
                {
                    // Only faces loaded from a web UID have a name other than "Null", so clicks on
                    // guest and local pictures do nothing.
                    if (!_face.name.Equals("Null"))
                    {
                        string str = string.Format("https://m.facebook.com/profile.php?id={0}", _face.name);
                        GMethod.OpenUrl(str);
                    }
                    return true;
                }
                //加入好友
                else if (e.fromGameObj.Equals(_btn_add_friend))
                {
                    // Looks up the viewed account's GID; CallbackGID then sends a player search
                    // with it.
                    cs_net_sender.getInstance.sendGetGID(_now_info_account_id, CallbackGID);
                }
                else if (e.fromGameObj.Equals(_btn_GM))
                {
                    //顯示GM線上資訊
                    cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_ASK_GM_ON_INFO, 0, 0);
                    return true;
                }
            }
            //=============== 成就頁面 ===================//
            else if (_current_page == 1)
            {
                //遍歷成就按鈕容器，進行按下的確認
                for (int i = 0; i < _btn_ach_kind_Container.Count; i++)
                {
                    // Kind buttons are matched by list position, which is also their
                    // ACHI_UI_DISPLAY_ORDER index.
                    if (e.fromGameObj.Equals(_btn_ach_kind_Container[i]))
                    {
                        selectAchKind(i); //選擇種類按鈕
                        // Runs even when selectAchKind returns early for the current kind, so the
                        // finished and hidden states are applied again.
                        setSubAchievementInfo(); //依選擇種類讀取資料
                        return true;
                    }

                }

                //遍歷細類成就按鈕容器，進行按下的確認
                foreach (KeyValuePair<int, GameObject> obj in _btn_ach_Container)
                {
                    // Hidden unfinished achievements had their colliders turned off in
                    // setSubAchievementInfo, so only the others can reach this check.
                    if (e.fromGameObj.Equals(obj.Value))
                    {
                        showAchievementInfo(obj.Key); //顯示細項成就資訊
                    }
                }
            }
            //=============== 排行頁面 ===================//
            else if (_current_page == 2)
            {
                //領取排行獎勵
                if (e.fromGameObj.Equals(_btn_get_award))
                {
                    // The label set by setAwardBtn does not block clicks. This check against the
                    // rank manager decides between opening the award and showing message 85.
                    if (cs_main.getInstance.getCsRM.CanAward)
                    {
                        requestOpenAward();
                    }
                    else
                    {
                        cs_main.getInstance.getCsMM.addMessage(85);
                    }
                } //排行類型按鈕
                else
                {
                    foreach (KeyValuePair<int, GameObject> obj in _btn_rank_type)
                    {
                        if (e.fromGameObj.Equals(obj.Value))
                        {
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log("經驗值排名 : " + obj.Key);
                            }
                            // Clicking the current type does nothing. Another type clears the old
                            // rows, tells the server and starts the rank loading wait.
                            if (_nRankType != obj.Key)
                            {
                                switchRank(obj.Key);
                                setRankLoading(true);
                            }

                            return true;
                        }
                    }

                    // Compares the click with the face buttons of the current type's ladder and
                    // personal rows. The first match with a positive stored acc_id reloads the
                    // window with that player's profile.
                    int acc_id = 0;

                    for (int i = 0; i < 3; i++)
                    {
                        if (e.fromGameObj.Equals(_LadderRankInfo[_nRankType][i].btn))
                            acc_id = _LadderRankInfo[_nRankType][i].acc_id;
                        if (e.fromGameObj.Equals(_PersonalRankInfo[_nRankType][i].btn))
                            acc_id = _PersonalRankInfo[_nRankType][i].acc_id;

                        if (acc_id > 0)
                        {
                            // Clears the old view first so that the previous player's profile and
                            // achievements are not shown.
                            initPlayerInfo();
                            requestOpenPlayerInfo(acc_id);
                            break;
                        }
                    }
                }
            }
            //=============== bag道具欄頁面 ================//
            else if (_current_page == 3)
            {
                for (int i = 0; i < _btn_card_bag.Count; i++)
                {
                    if (e.fromGameObj.Equals(_btn_card_bag[i]))
                    {
                        Vector3 framevector = Vector3.one;
                        // Slots 0 to 5 form the top row. For example, slot 8 gets y -170 and x
                        // -475 + 190 * 2 = -95.
                        if (i < 6) // 第一排的Frame
                        {
                            framevector.y = -10.4f;
                        }
                        else
                        {
                            framevector.y = -170;
                        }

                        framevector.x = -475 + 190 * (i % 6);
                        _sprite_frame.transform.localPosition = framevector;

                        // Records the slot and asks the server for that card's details; a slot
                        // past the end of the card list moves the frame out of view instead.
                        ShowCardInfo(i);

                        return true;
                    }
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies notifications from the three subjects registered in the constructor. Each args list
    /// is read by position with casts, so its layout must match the sender exactly.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case CommonNotify.COME_INTO_PLAYER_INFO://進入會員資料
                    // In baccarat the shared label font is enlarged to 42 here, and
                    // leavePlayerInfo puts it back to 32.
                    if (cs_player_self_data.getInstance.table_Info.game_id == (uint)GameType.GAME_TYPE.BACCARAT)
                    {
                        UIFont font = ResourcesBundleLoader.Load("_font/DSF_B_label", (typeof(UIFont))) as UIFont;
                        font.defaultSize = 42;
                    }
                    int acc_id = (int)args[0];
                    requestOpenPlayerInfo(acc_id);
                    break;
                case RankNotify.OPEN_RANK:  //選擇"使用者排行"
                    // The rank view keeps the account that opened it, so NOTICE_UPDATE_RANK can be
                    // matched against that account.
                    _now_info_account_id = (uint)args[0];
                    requestOpenRank();
                    break;
                case CommonNotify.DATA_SHOW:
                    int ach_type = (int)args[0];
                    // Type 0 is profile data: a three-item args list carries a club id and title,
                    // and any other list carries the full show info. Either way the page delay
                    // starts, and FixedUpdate later reveals _ready_page.
                    if (ach_type == 0)
                    {
                        if ((args != null) && (args.Count == 3))
                        {
                            uint clubid = (uint)args[1];
                            string title = (string)args[2];
                            setClubInfo(clubid, title);
                        }
                        else
                        {
                            cs_player_full_show_info full_show_info = (cs_player_full_show_info)args[1];
                            setPlayerInfo(full_show_info);
                        }
                        start_loading_delay = true;
                    }
                    else if (ach_type == 1)
                    {
                        // Achievement data that arrives while no player is loaded, such as after
                        // leavePlayerInfo zeroed the id, is dropped.
                        if (_now_info_account_id == 0)
                        {
                            return;
                        }
                        if (_ach_info != null)
                        {
                            _ach_info = null;
                        }
                        _ach_info = (cs_achievement_info)args[1];
                        // Builds the first kind's grid, then tints it from the new data.
                        selectAchKind(0);
                        setSubAchievementInfo();
                        start_loading_delay = true;
                    }
                    break;
                case CommonNotify.NOTICE_UPDATE_RANK:
                    // Rank figures are applied only when they belong to the shown account.
                    if (_now_info_account_id == (int)args[0])
                    {
                        setRankShow((int)args[1], (int)args[2], (int)args[3]);
                    }
                    break;
                case CommonNotify.NOTICE_UPDATE_ITEMCARD:
                    {
                        int length = (int)args[0];
                        // Rebuilds all twelve slots from the current list, then chooses which slot
                        // to frame: the card in use first, then the previous selection if it is
                        // still in range, and otherwise none.
                        resetBagPage();
                        InitCardInfo(false);
                        SettingItemCardBag(cs_main.getInstance.itemCardListData);
                        Vector3 framevector = Vector3.one;

                        if (isItemCardExist(cs_player_self_data.getInstance.itemCardID)) //使用中道具卡
                        {
                            List<cs_item_card_data> temp = cs_main.getInstance.itemCardListData;
                            // If the in-use ID appears more than once, the last matching index
                            // wins.
                            for (int i = 0; i < temp.Count; i++)
                            {
                                if (temp[i].ID == cs_player_self_data.getInstance.itemCardID)
                                {
                                    cs_main.getInstance.selectCardIndex = i;
                                }
                            }
                            ShowCardInfo(cs_main.getInstance.selectCardIndex);
                            if (cs_main.getInstance.selectCardIndex < 6) // 第一排的Frame
                            {
                                framevector.y = -10.4f;
                            }
                            else
                            {
                                framevector.y = -170;
                            }

                            framevector.x = -475 + 190 * (cs_main.getInstance.selectCardIndex % 6);

                            _sprite_frame.transform.localPosition = framevector;
                        }
                        else if (cs_main.getInstance.selectCardIndex > -1 && cs_main.getInstance.selectCardIndex < cs_main.getInstance.itemCardListData.Count)
                        {
                            ShowCardInfo(cs_main.getInstance.selectCardIndex);

                            if (cs_main.getInstance.selectCardIndex < 6) // 第一排的Frame
                            {
                                framevector.y = -10.4f;
                            }
                            else
                            {
                                framevector.y = -170;
                            }

                            framevector.x = -475 + 190 * (cs_main.getInstance.selectCardIndex % 6);
                            _sprite_frame.transform.localPosition = framevector;
                        }
                        else
                        {
                            // x -800 parks the frame outside the visible grid.
                            _sprite_frame.transform.localPosition = new Vector3(-800, -10.4f, 0);
                        }
                        break;
                    }
                case CommonNotify.NOTICE_UPDATE_ITEMCARD_INFO:
                    {
                        uint ID = (uint)args[0];
                        int xmlID = (int)args[1];
                        int money = (int)args[2];
                        bool bUsed = (bool)args[3];
                        uint TimeRemain = (uint)args[4];
                        int cardNum = (int)args[5];
                        cs_reward_info_data[] tempCardReward = (cs_reward_info_data[])args[6];
                        // The content is built from an optional VIP part and an optional bet limit
                        // part on one line, a line break only if either was added, and then the
                        // string for title_id.
                        cs_item_card_data_xml itemcardxml = cs_xml_data.getInstance.getItemCardData(xmlID - 1);
                        _card_info_label.text = cs_xml_data.getInstance.getStr(itemcardxml.name_id);
                        _card_info_content.text = string.Empty;
                        if (itemcardxml.vip_min != 0)
                        {
                            _card_info_content.text += "[FFFF00]" + cs_xml_data.getInstance.getStr(9535) + " [-]" +
                            cs_xml_data.getInstance.getStr(5140 + itemcardxml.vip_min) + "  ";
                        }
                        if (itemcardxml.bet_max != 0)
                        {
                            _card_info_content.text += "[FFFF00]" + cs_xml_data.getInstance.getStr(9534) + " [-]" +
                            itemcardxml.bet_max;
                        }
                        if (_card_info_content.text != string.Empty)
                        {
                            _card_info_content.text += "\n";
                        }
                        _card_info_content.text += cs_xml_data.getInstance.getStr(itemcardxml.title_id);
                        _card_info_front.spriteName = itemcardxml.icon_id;
                        // Shows the details and the clock and hides all four action buttons, so
                        // only the buttons chosen below end up visible.
                        InitCardInfo(true);
                        // Cards without a life limit hide the clock again. This also stops the
                        // countdown in Update, which checks whether the clock is active.
                        if (itemcardxml.life_limited == 0)
                        {
                            _label_clock.gameObject.SetActive(false);
                        }
                        // Seeds the once-per-second countdown in Update.
                        _leftTime = (int)TimeRemain;
                        if (TimeRemain > 0)
                        {
                            _label_clock.text = cs_xml_data.getInstance.getStr(9703) + "\n" + GMethod.getTimeFromSec(TimeRemain);
                        }
                        else
                        {
                            _label_clock.text = cs_xml_data.getInstance.getStr(9703) + "\n" + cs_xml_data.getInstance.getStr(9536);
                        }
                        //可選、可用、可丟
                        if (cs_player_self_data.getInstance.itemCardID == ID)
                        {
                            // The card in use can only be cancelled. An expired life-limited card
                            // can only be destroyed. Any other card can be used, and cards with
                            // XML game_id 0 also get the show-info button.
                            _btn_cancel_card.SetActive(true);
                        }
                        else if (itemcardxml.life_limited > 0 && TimeRemain == 0)
                        {
                            _btn_destory_card.SetActive(true);
                        }
                        else
                        {
                            _btn_use_itemcard.SetActive(true);
                            if (itemcardxml.game_id == 0)
                            {
                                _btn_show_item_bag_info.SetActive(true);
                            }
                        }
                        break;
                    }
                case CommonNotify.LEAVE_PLAYER_INFO://離開會員資料
                    leavePlayerInfo();
                    break;
                case CommonNotify.GET_ITEM_CARD://道具卡(直接用於使用中)
                    _now_info_account_id = (uint)args[0];
                    cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 0, 0);
                    // Opens straight on the bag. setLoading(true) hides the tabs and shows the
                    // overlay, then gotoPage and setLoadPageActive(false) show the bag at once
                    // without waiting for the delay.
                    _ready_page = BAG;
                    setLoading(true);
                    gotoPage(3);
                    setLoadPageActive(false);
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.RANK)
        {
            switch (notify_kind)
            {
                case RankNotify.OPENED:
                    onOpenRank((int)args[0]);
                    break;
                case RankNotify.UPDATE_LADDER:
                    // Live rank updates are ignored while the window is hidden or during the
                    // loading wait; at the end of the wait, setRankLoading(false) reads the same
                    // data from _rankMag directly.
                    if (visible && (start_loading_rank_delay == false))
                    {
                        setupLadder((cs_rank_data_list)args[0]);
                    }
                    break;
                case RankNotify.UPDATE_PERSONAL:
                    if (visible && (start_loading_rank_delay == false))
                    {
                        setupPersonal((cs_rank_data_list)args[0]);
                    }
                    break;
                case RankNotify.UPDATE_AWARD:
                    setAwardBtn(_rankMag.CanAward, _rankMag.RankLastWeek);
                    break;
            }
        }

        else if (suject.getSubjectKind() == SubjectKind.RENAME)
        {
            switch (notify_kind)
            {
                case RenameNotify.RENAMED: //改名成功
                    {
                        // Takes the new name from the local player's data.
                        _label_profile_name.text = cs_player_self_data.getInstance.full_show_info.nickname;
                        break;
                    }
            }

        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Visibility is applied by activating or deactivating the whole panel.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    /// <summary>
    /// Runs the item-card countdown about once a second. Subtracting 1 instead of zeroing keeps the
    /// leftover fraction, so an accumulated 1.3 becomes 0.3 and the next tick comes sooner.
    /// Counting happens only while the clock label is active, which is while a life-limited card's
    /// details are shown. At zero the expired text appears and only the destroy button is shown.
    /// </summary>
    public void Update()
    {
        _bagtimer += Time.deltaTime;
        if (_bagtimer > 1)
        {
            _bagtimer--;
            if (_label_clock.gameObject.activeSelf)
            {
                _leftTime--;
                if (_leftTime > 0)
                {
                    _label_clock.text = cs_xml_data.getInstance.getStr(9703) + "\n" + GMethod.getTimeFromSec(_leftTime);
                }
                else
                {
                    _label_clock.text = cs_xml_data.getInstance.getStr(9703) + "\n" + cs_xml_data.getInstance.getStr(9536);
                    ShowBtnDestoryItemCard();
                }
            }
        }
    }

    /// <summary>
    /// Paces both loading overlays by counting fixed steps and runs the weekly rank clock. With
    /// start_loading_delay set, setLoading(false) fires on the 25th step after setLoading(true)
    /// zeroed _load_frame.
    /// </summary>
    public void FixedUpdate()
    {
        if (start_loading_delay == true)
        {
            if (_load_frame < DELAY_TO_LOAD_PAGE)
            {
                _load_frame++;

                if (_load_frame >= DELAY_TO_LOAD_PAGE)
                {
                    setLoading(false);
                }
            }
        }

        // Rank wait: while _rankMag reports that the ladder for _nRankType is not loading, the
        // method returns until 50 steps are counted. The personal list then gets the same 50-step
        // check, and the page waits 25 more. If both report not loading, that totals 50 + 49 + 24
        // = 123 steps; if both report loading, it is 25. The early returns also skip the rank
        // clock below for those steps.
        if (start_loading_rank_delay == true)
        {
            if (_rankMag.isLoadingLadder(_nRankType) == false)
            {
                _load_ladder_info_frame++;
                if (_load_ladder_info_frame < DELAY_TO_LOAD_LADDER_INFO)
                {
                    return;
                }
            }
            if (_rankMag.isLoadingPersonal(_nRankType) == false)
            {
                _load_personal_info_frame++;
                if (_load_personal_info_frame < DELAY_TO_LOAD_PERSONAL_INFO)
                {
                    return;
                }
            }
            if (_load_rank_frame < DELAY_TO_LOAD_RANK_PAGE)
            {
                _load_rank_frame++;

                if (_load_rank_frame >= DELAY_TO_LOAD_RANK_PAGE)
                {
                    setRankLoading(false);
                }
            }
        }

        // The one-second timer is created on first use and polled only while the rank clock is
        // counting.
        if (_update_timer == null)
        {
            _update_timer = new GameTimerSimple();
            _update_timer.Init(1.0f, true);
        }
        if (_isOpenView == true)
        {
            if (_update_timer.IsTimeOut())
            {
                onDecSec();
            }
        }
    }

    /// <summary>
    /// Forgets the viewed player: the account id is zeroed, the refresh flags are cleared, the
    /// profile is blanked and the achievement scrolls are reset. Setting _current_ach_kind and
    /// _current_page to -1 makes the next selectAchKind rebuild and the next gotoPage switch, even
    /// to the same index.
    /// </summary>
    private void initPlayerInfo()
    {
        _now_info_account_id = 0;
        initUpdataState();
        resetProPage();
        resetAchPage();

        _current_ach_kind = -1;
        _current_page = -1;
    }

    private void requestOpenPlayerInfo(int acc_id)
    {
        // Sub-action 1 asks for the profile; the reply is a DATA_SHOW of type 0.
        cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_OTHER_INFO, acc_id, 1);
        _ready_page = PROFILE;
        setLoading(true);
        // The rank and bag tabs are shown only when the requested account is the local player.
        _btn_rank.SetActive(acc_id == cs_player_self_data.getInstance.full_show_info.accID);
        _btn_bag.SetActive(acc_id == cs_player_self_data.getInstance.full_show_info.accID);
    }

    /// <summary>
    /// Shows the window on the rank tab and asks the rank manager to open; its OPENED reply leads
    /// to onOpenRank. If no type is chosen yet, last week's ranking is preselected when an award
    /// can be claimed, and this week's otherwise.
    /// </summary>
    private void requestOpenRank()
    {
        visible = true;
        gotoPage(RANK);
        if (_nRankType < 0)
        {
            if (cs_main.getInstance.getCsRM.CanAward)
            {
                _nRankType = cs_rank_def.kind_personal_last;
            }
            else
            {
                _nRankType = cs_rank_def.kind_personal_this;
            }
        }
        cs_main.getInstance.getCsRM.ReqOpen();
        setRankLoading(true);
        _btn_rank.SetActive(true);
    }

    private void requestOpenAward()
    {
        cs_main.getInstance.getCsRM.ReqOpenAward();
    }

    /// <summary>
    /// true hides every tab and turns off the tab colliders, so tabs cannot be clicked while
    /// loading; it also marks no page current, shows the window and the overlay, and restarts
    /// _load_frame. false acts only while the window is visible: it opens _ready_page, stops the
    /// delay and hides the overlay.
    /// </summary>
    public void setLoading(bool visible)
    {
        if (visible == true) //開啟載入
        {
            hideAllPage();
            _current_page = -1;

            this.visible = true;
            _load_frame = 0;
            setLoadPageActive(true);

        }
        else if (this.visible == true) //關閉載入
        {
            gotoPage(_ready_page);
            start_loading_delay = false;
            setLoadPageActive(false);
        }
    }

    /// <summary>
    /// true blanks the rank view and shows the shared load page. false, once visible, labels the
    /// empty personal state by type: no text for the level ladder, string 778 plus the clock for
    /// this week, and 779 for last week. It then fills both row sets from _rankMag and hides the
    /// load page.
    /// </summary>
    public void setRankLoading(bool visible)
    {
        if (visible == true)
        {
            // Called with no text, so the no-rank label is blank while loading.
            isHavePersonalInfo();
            _object_rank_clock.SetActive(false);
            _object_rank_bar.SetActive(false);
            _load_rank_frame = 0;
            _load_ladder_info_frame = 0;
            _load_personal_info_frame = 0;
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        }
        else if (this.visible == true)
        {
            string str = string.Empty;
            if (_nRankType == cs_rank_def.kind_ladder_level)
            {
            }
            else if (_nRankType == cs_rank_def.kind_personal_this)
            {
                str = GMethod.getLocalizeString("778");
                _object_rank_clock.SetActive(true);
            }
            else if (_nRankType == cs_rank_def.kind_personal_last)
            {
                str = GMethod.getLocalizeString("779");
            }
            isHavePersonalInfo(str);
            _object_rank_bar.SetActive(true);
            setupLadder(_rankMag.getDataLadder(_nRankType));
            setupPersonal(_rankMag.getDataPersonal(_nRankType));
            start_loading_rank_delay = false;
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        }
    }

    private void setLoadPageActive(bool visible)
    {
        // y 0 shows the overlay in place, and y 1000 moves it out of view.
        _object_load_page.transform.localPosition = new Vector3(0, visible ? 0 : 1000, 0);
    }

    private void setClubInfo(uint clubID, string title)
    {
        // Ids below 1 mean no club, so the club widgets keep the hidden state that resetProPage
        // gave them.
        if (clubID < 1)
        {
            return;
        }
        _btn_club.SetActive(true);
        _label_profile_club_name.gameObject.SetActive(true);
        _label_profile_club_name.text = title;
        _clubID = clubID;
    }

    /// <summary>
    /// Fills the profile tab from the server's full show info and marks it refreshed. The
    /// add-friend button appears only for another player who is not already in the friend roster.
    /// The rename prompt, the rename button and the grey name appear only for the local player,
    /// when renaming is allowed and the table game id is 0.
    /// </summary>
    private void setPlayerInfo(cs_player_full_show_info full_info)
    {
        if (full_info == null)
        {
            Debug.LogError("full_info is null");
            return;
        }
        _now_info_account_id = full_info.accID;
        _label_profile_name.text = full_info.nickname;
        _label_profile_coin.text = GMethod.conversionCashPoint(full_info.money, 3, ",");
        _label_profile_achievement.text = GMethod.conversionCashPoint(full_info.ach_points, 3, ",");
        _label_profile_highest_coins.text = GMethod.conversionCashPoint(full_info.max_have_money, 3, ",");
        _label_profile_highest_winning.text = GMethod.conversionCashPoint(full_info.once_win_money, 3, ",");
        cs_achievement_data_xml achData = null;

        if (_now_info_account_id != cs_player_self_data.getInstance.full_show_info.accID)
        {
            //在朋友關係中沒有找到->顯示add f
            if (!cs_main.getInstance.getCsGs.getFriendRoster().Contains(_now_info_account_id))
            {
                _btn_add_friend.SetActive(true);
            }
        }

        //AVATAR IMG
        updateProfileImage(full_info);

        //--- ACH SPECIAL

        int loop = 0;
        int special_events_counter = 0;
        // Every special achievement id is looked up, but only the first three that resolve to XML
        // data are shown; ids without data are skipped without using up a row.
        for (loop = 0; loop < full_info.ach_special.Length; loop++)
        {
            achData = cs_xml_data.getInstance.getAchData((int)full_info.ach_special[loop]);
            if (achData != null)
            {
                if (special_events_counter < 3)
                {
                    _label_profile_special_events[special_events_counter, 0].text = cs_achievement_def.getMainTypeName(achData.getMainType);
                    _label_profile_special_events[special_events_counter, 1].text = achData.getName;
                    special_events_counter++;
                }
            }
        }

        //有無 特殊成就
        if (special_events_counter != 0)
        {
            _object_profile_no_special_ach.SetActive(false);
        }
        else
        {
            _object_profile_no_special_ach.SetActive(true);
            for (loop = 0; loop < _label_profile_special_events.GetLength(0); loop++)
            {
                _label_profile_special_events[loop, 0].text = string.Empty;
                _label_profile_special_events[loop, 1].text = string.Empty;
            }
        }

        //--- ACH REC

        int recent_events_counter = 0;
        // Reads exactly three recent ids, so ach_recent must hold at least three. Resolved ids
        // fill the slots from the left: recent ids [valid, no data, valid] fill slots 0 and 1 and
        // leave slot 2 as it was.
        for (loop = 0; loop < _btn_profile_recent_achs.Length; loop++)
        {
            achData = cs_xml_data.getInstance.getAchData((int)full_info.ach_recent[loop]);
            if (achData != null)
            {
                _btn_profile_recent_achs[recent_events_counter].SetActive(true);
                setAchBtnStyle(_btn_profile_recent_achs[recent_events_counter], achData, ACH_STYLE.PROFILE);
                setAchButtonColor(_btn_profile_recent_achs[recent_events_counter], Color.white);
                recent_events_counter++;
            }
        }
        //有無 近期成就
        if (recent_events_counter == 0)
        {
            _object_profile_no_recent_ach.SetActive(true);
            for (loop = 0; loop < _btn_profile_recent_achs.Length; loop++)
            {
                _btn_profile_recent_achs[loop].SetActive(false);
            }
        }
        else
        {
            _object_profile_no_recent_ach.SetActive(false);
        }

        // After this, a profile tab click switches to the tab without a new request.
        _is_updata[PROFILE] = true;
        if (cs_player_self_data.getInstance.CanRename && (full_info.accID == cs_player_self_data.getInstance.full_show_info.accID) && (cs_player_self_data.getInstance.table_Info.game_id == 0))
        {
            // The rename system message is shown only once per device, which is remembered in
            // PlayerPrefs under RenameMsgShown.
            if (PlayerPrefs.GetString("RenameMsgShown").Equals("yes") == false)
            {
                ArrayList args = new ArrayList();
                args.Add(com.class_ChatMessageType.SYSTEM_MESSAGE); //前置系統標簽類型
                args.Add(2013); //訊息XML代號
                args.Add(false); //訊息是否需要倒數(Ex:將訊息中 斷線->1秒 變為 斷線->5秒->斷線->4.....)
                cs_main.getInstance.getCsMM.addMessage(1, args);
                PlayerPrefs.SetString("RenameMsgShown", "yes");
            }


            //需要改名的話 顯示按鍵且改變字體顏色
            _btn_rename.SetActive(true);
            _label_profile_name.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else
        {
            //字體顏色恢復
            _btn_rename.SetActive(false);
            _label_profile_name.color = new Color(0.396f, 0.149f, 0f, 1f);
        }
    }


    /// <summary>
    /// login_web_type 0 loads a remote picture by web UID and keeps that UID as the face's name for
    /// the face click. Other logins use a local picture by index, with index 98 when the nickname,
    /// trimmed of NUL characters at both ends, is Guest.
    /// </summary>
    public void updateProfileImage(cs_player_full_show_info full_info)
    {
        //--- AVATAR
        if (full_info.login_web_type == 0)
        {
            _face.name = full_info.login_web_UID;
            cs_main.getInstance.getCsWS.showProfileImage(_face, 1);
        }
        else
        {
            if (full_info.nickname.Trim('\0') != "Guest")
            {
                GMethod.showLocalProfileImage(_face, full_info.profileImage, 1);
            }
            else
            {
                GMethod.showLocalProfileImage(_face, 98, 1);
            }
        }
    }

    /// <summary>
    /// Applies the same button visibility and name colors as the end of setPlayerInfo.
    /// </summary>
    public void updateRenameButton(bool show)
    {
        if (show)
        {
            //需要改名的話 顯示按鍵且改變字體顏色
            _btn_rename.SetActive(true);
            _label_profile_name.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else
        {
            //字體顏色恢復
            _btn_rename.SetActive(false);
            _label_profile_name.color = new Color(0.396f, 0.149f, 0f, 1f);
        }
    }


    /// <summary>
    /// A rank of 0 or less shows string 262 formatted with "?". The arrows are only switched on
    /// here, up for a positive compare_result and down for a negative one; resetProPage is what
    /// hides them.
    /// </summary>
    public void setRankShow(int rank_this_week, int rank_exp, int compare_result)
    {
        //名次
        if (rank_this_week > 0)
        {
            _label_profile_rank_this_week.text = cs_rank_def.GetRankStr(rank_this_week);
        }
        else
        {
            _label_profile_rank_this_week.text = string.Format(GMethod.getLocalizeString("262"), "?");
        }

        //排行趨勢箭頭
        if (compare_result > 0)
        {
            _sprite_arrow_up.SetActive(true);
        }
        else if (compare_result < 0)
        {
            _sprite_arrow_down.SetActive(true);
        }
    }

    /// <summary>
    /// Tints the current kind's buttons from _ach_info. Unfinished buttons turn gray, and
    /// unfinished hidden ones also lose their collider, their label and their real icon. Finished
    /// buttons keep the look setAchBtnStyle gave them. Also marks the achievements tab refreshed.
    /// </summary>
    private void setSubAchievementInfo()
    {
        if (_ach_info == null)
        {
            Debug.LogError("ach_info is null");
            return;
        }

        cs_achievement_data_xml achData = null;
        _is_updata[ACHIEVEMENTS] = true;

        foreach (int key in _btn_ach_Container.Keys)
        {
            achData = cs_xml_data.getInstance.getAchData(key);
            if (_ach_info.isFinishAchievement((uint)key) == false)
            {
                setAchButtonColor(_btn_ach_Container[key], Color.gray);
                if (achData.getIsHide == true) //沒達成，如果是要隱藏資訊
                {
                    (_btn_ach_Container[key].GetComponent<BoxCollider>() as Collider).enabled = false;
                    _btn_ach_Container[key].transform.Find("icon").GetComponent<UISprite>().spriteName = "itemicon_997125";
                    _btn_ach_Container[key].transform.Find("label").GetComponent<UILabel>().text = string.Empty;

                }
            }
        }
    }

    private void initUpdataState()
    {
        for (int i = 0; i < _is_updata.Length; i++)
            _is_updata[i] = false;
    }

    /// <summary>
    /// Ignores out-of-range pages and the page already shown. The chosen tab gets the on sprite at
    /// depth 1 and its content is shown, then all four tab colliders are turned back on, undoing
    /// hideAllPage.
    /// </summary>
    private void gotoPage(int page)
    {
        if ((page < 0) || (page > 3))
            return;
        if (page == _current_page)
            return;

        hideAllPage();

        switch (page)
        {
            case 0:
                _btn_profile.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_on";
                _btn_profile.transform.Find("background").GetComponent<UISprite>().depth = 1;
                _object_profile.SetActive(true);
                break;
            case 1:
                _btn_achievements.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_on";
                _btn_achievements.transform.Find("background").GetComponent<UISprite>().depth = 1;
                _object_achievements.SetActive(true);
                break;
            case 2:
                _btn_rank.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_on";
                _btn_rank.transform.Find("background").GetComponent<UISprite>().depth = 1;
                _object_rank.SetActive(true);
                break;
            case 3:
                _btn_bag.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_on";
                _btn_bag.transform.Find("background").GetComponent<UISprite>().depth = 1;
                _object_bag.SetActive(true);
                break;
            default:
                Debug.LogError("例外頁數: " + page);
                return;
        }
        _btn_profile.GetComponent<BoxCollider>().enabled = true;
        _btn_achievements.GetComponent<BoxCollider>().enabled = true;
        _btn_rank.GetComponent<BoxCollider>().enabled = true;
        _btn_bag.GetComponent<BoxCollider>().enabled = true;
        _current_page = page;
    }

    /// <summary>
    /// Turns every tab off, moves its background to depth -1, disables its collider and hides all
    /// four contents. The tabs stay unclickable until the next gotoPage that actually switches.
    /// </summary>
    private void hideAllPage()
    {
        _btn_profile.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_off";
        _btn_profile.transform.Find("background").GetComponent<UISprite>().depth = -1;
        _btn_profile.GetComponent<BoxCollider>().enabled = false;

        _btn_achievements.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_off";
        _btn_achievements.transform.Find("background").GetComponent<UISprite>().depth = -1;
        _btn_achievements.GetComponent<BoxCollider>().enabled = false;

        _btn_rank.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_off";
        _btn_rank.transform.Find("background").GetComponent<UISprite>().depth = -1;
        _btn_rank.GetComponent<BoxCollider>().enabled = false;

        _btn_bag.transform.Find("background").GetComponent<UISprite>().spriteName = "tab_off";
        _btn_bag.transform.Find("background").GetComponent<UISprite>().depth = -1;
        _btn_bag.GetComponent<BoxCollider>().enabled = false;

        _object_profile.SetActive(false);
        _object_achievements.SetActive(false);
        _object_rank.SetActive(false);
        _object_bag.SetActive(false);
    }

    /// <summary>
    /// Ignores out-of-range and repeated indices. Otherwise the old grid is destroyed before the
    /// new kind is recorded, highlighted and built.
    /// </summary>
    private void selectAchKind(int kind)
    {
        //kind參數為按鈕陣列索引
        if ((kind < 0) || (kind >= _btn_ach_kind_Container.Count))
        {
            return;
        }

        if (kind == _current_ach_kind)
        {
            return;
        }

        //刪除細項成就按鈕
        removeKindAllAch();

        //記錄所選類別
        _current_ach_kind = kind;
        //設定類別按鈕樣式
        setMainAchBtnTargetEffect(_btn_ach_kind_Container[_current_ach_kind]);
        //顯示細項成就按鈕
        showSubKind(_current_ach_kind);

    }

    /// <summary>
    /// Builds the grid for one main type under a single _kind container: each sub type gets a title
    /// bar, then its achievements four to a row. Bars take 295 and each extra row 215, so positions
    /// follow from the counts so far: a bar goes at y -34 - 295*bars - 215*extraRows, and buttons
    /// go at x -285 + 190*column.
    /// </summary>
    private void showSubKind(int mainKind)
    {
        if (_kind == null)
        {
            _kind = GameObject.Instantiate(_kind_prefab) as GameObject;
            _kind.transform.parent = _object_achievements.transform.Find("scroll_view_achievements");
            _kind.transform.localPosition = _kind_prefab.transform.localPosition;
            _kind.transform.localRotation = _kind_prefab.transform.localRotation;
            _kind.transform.localScale = _kind_prefab.transform.localScale;
        }

        //取得主類別s
        int main_type = cs_achievement_def.ACHI_UI_DISPLAY_ORDER[mainKind];

        //取得尺寸s
        cs_achi_main_type_container container = cs_xml_data.getInstance.getAchiMainTypeContainer(main_type);
        List<List<int>> sub_types = container.getSubTypeAchievements();
        int size = sub_types.Count;
        int counter1 = 0;
        int counter2 = 0;
        int number_of_lines = 0;
        int number_of_size = 0;
        int number_of_bar = 0;
        int title_count = 0;

        //遍歷次類別取得目前類別
        for (counter1 = 0; counter1 < size; counter1++)
        {
            //取得準備實體化按鈕總數s
            number_of_size = sub_types[counter1].Count;
            //若不存在按鈕成就，略過
            if (number_of_size == 0)
                continue;

            //計算出總列數
            number_of_lines = (int)(number_of_size / 4);
            if (number_of_lines < 1)
                number_of_lines = 1;

            //遍歷次類別取得按鈕成就細項，依順序按4個換段繪製prefab
            int counter3 = 0;
            // Trace for a first sub type of 6: its bar goes at y -34, and items 0 to 3 go at y
            // -164 with x -285, -95, 95 and 285. Item 4 raises title_count to 1 and restarts the
            // column, so items 4 and 5 sit at y -379. A second sub type's bar then goes at -34 -
            // 295 - 215 = -544.
            for (counter2 = 0; counter2 < number_of_size; counter2++)
            {
                //每4個前先創造sub_sort_bar，非第一個時換行
                if (counter3 % 4 == 0)
                {
                    if (counter3 == 0)
                    {
                        GameObject obj = GameObject.Instantiate(_sub_sort_bar_prefab) as GameObject;
                        obj.transform.parent = _kind.transform;
                        obj.transform.localScale = _sub_sort_bar_prefab.transform.localScale;
                        obj.transform.localPosition = new Vector3(0, -34 - (number_of_bar * 295) - (title_count * 215), 0);
                        obj.transform.localRotation = _sub_sort_bar_prefab.transform.localRotation;
                        string title = container.getSubTypeTitle(counter1);
                        obj.transform.Find("label").GetComponent<UILabel>().text = title;
                        number_of_bar++;
                    }
                    else
                    {
                        title_count++;
                        counter3 = 0;
                    }
                }

                //遍歷四個按鈕成就細項
                cs_achievement_data_xml data = cs_xml_data.getInstance.getAchData(sub_types[counter1][counter2]);

                //依細項成就個數 繪製按鈕成就上去，四個后換行
                if (data != null)
                {
                    GameObject achievements_btn = GameObject.Instantiate(_btn_ach_prefab) as GameObject;
                    achievements_btn.transform.parent = _kind.transform;
                    achievements_btn.transform.localScale = _btn_ach_prefab.transform.localScale;
                    achievements_btn.transform.localPosition = new Vector3(-285 + (counter3 * 190), -164 - (title_count * 215) - ((number_of_bar - 1) * 295), 0);
                    achievements_btn.transform.localRotation = _btn_ach_prefab.transform.localRotation;
                    // Achievement ids must differ within a main type, since Dictionary.Add throws
                    // on a repeated key.
                    setAchBtnStyle(achievements_btn, data, ACH_STYLE.ACH);
                    //成就id，成就按鈕物件
                    _btn_ach_Container.Add(data.getID, achievements_btn);
                }
                // Advances even when the id had no XML data, so that cell stays empty.
                counter3++;
            }
        }
        //縮放col
        _kind.GetComponent<UIWidget>().height = title_count * 215 + number_of_bar * 295;
        // The container's height and collider span every bar and extra row. For example, 2 bars
        // and 1 extra row give 805, and the collider is centered at -402.5 so it reaches down from
        // the top.
        _kind.GetComponent<BoxCollider>().size = new Vector3(755, title_count * 215 + number_of_bar * 295);
        _kind.GetComponent<BoxCollider>().center = new Vector3(0, -(float)((title_count * 215 + number_of_bar * 295) * 0.5));
    }

    /// <summary>
    /// Icon ids below 997813 use the first atlas, ids below 998644 the second, and the rest the
    /// third; the sprite name is itemicon_ followed by the id. Levels 1, 2 and 3 pick the frame
    /// sprite, and any other level leaves the frame as it was.
    /// </summary>
    private void setAchBtnStyle(GameObject achButton, cs_achievement_data_xml achiData, ACH_STYLE achStyle)
    {
        if (achStyle == ACH_STYLE.ACH)
        {
            achButton.transform.Find("label").GetComponent<UILabel>().text = achiData.getName;
        }
        else
        {
            achButton.transform.Find("label").GetComponent<UILabel>().text = string.Empty;
        }

        UISprite iconSprite = achButton.transform.Find("icon").GetComponent<UISprite>();
        if (achiData.getIcon < 997813)
        {
            iconSprite.atlas = atlasAch[0];
        }
        else if (achiData.getIcon < 998644)
        {
            iconSprite.atlas = atlasAch[1];
        }
        else
        {
            iconSprite.atlas = atlasAch[2];
        }
        iconSprite.spriteName = "itemicon_" + achiData.getIcon;
        switch (achiData.getAchLevel)
        {
            case 1:
                achButton.transform.Find("bg_frame").GetComponent<UISprite>().spriteName = "section09_achievement_bg_3rd";
                break;
            case 2:
                achButton.transform.Find("bg_frame").GetComponent<UISprite>().spriteName = "section09_achievement_bg_2nd";
                break;
            case 3:
                achButton.transform.Find("bg_frame").GetComponent<UISprite>().spriteName = "section09_achievement_bg";
                break;
        }
    }

    /// <summary>
    /// Destroying the container removes every achievement button with it, so the dictionary is
    /// cleared to drop the references to them.
    /// </summary>
    private void removeKindAllAch()
    {
        if (_kind != null)
        {
            GameObject.Destroy(_kind);
            _kind = null;
        }
        _btn_ach_Container.Clear();
        _object_achievements.transform.Find("scroll_view_achievements").GetComponent<UIScrollView>().ResetPosition();

    }

    /// <summary>
    /// Returns the profile tab to blank: the face is hidden and marked "Null"; the optional
    /// buttons, arrows and no-data labels are hidden; the club is cleared; the numbers are set to
    /// 0; and the recent slots are hidden.
    /// </summary>
    private void resetProPage()
    {
        _face.name = "Null";
        _face.SetActive(false);
        _btn_add_friend.SetActive(false);
        _object_profile_no_special_ach.SetActive(false);
        _object_profile_no_recent_ach.SetActive(false);
        _sprite_arrow_up.SetActive(false);
        _sprite_arrow_down.SetActive(false);
        _btn_club.SetActive(false);
        _label_profile_club_name.text = string.Empty;
        _clubID = 0;

        _label_profile_name.text = string.Empty;
        _label_profile_coin.text = "0";
        _label_profile_achievement.text = "0";
        _label_profile_highest_coins.text = "0";
        _label_profile_highest_winning.text = "0";
        _label_profile_rank_this_week.text = string.Empty;
        for (int i = 0; i < _label_profile_special_events.GetLength(0); i++)
        {
            _label_profile_special_events[i, 0].text = string.Empty;
            _label_profile_special_events[i, 1].text = string.Empty;
        }
        for (int i = 0; i < _btn_profile_recent_achs.Length; i++)
        {
            _btn_profile_recent_achs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Activates the achievements object and returns both scroll views to their start; it does not
    /// destroy the current grid.
    /// </summary>
    private void resetAchPage()
    {
        _object_achievements.SetActive(true);
        _object_achievements.transform.Find("scroll_view_kind_btn").GetComponent<UIScrollView>().ResetPosition();
        _object_achievements.transform.Find("scroll_view_achievements").GetComponent<UIScrollView>().ResetPosition();

        _object_achievements.SetActive(true);
    }

    private void setMainAchBtnTargetEffect(GameObject mainBtn)
    {
        //遍歷取消所有按鈕按下效果
        for (int i = 0; i < _btn_ach_kind_Container.Count; i++)
        {
            _btn_ach_kind_Container[i].transform.Find("background").GetComponent<UISprite>().spriteName = "button_profile_unselected";
        }

        //將選中按鈕設為被按下狀態
        mainBtn.transform.Find("background").GetComponent<UISprite>().spriteName = "button_profile_selected";
    }

    /// <summary>
    /// Compares only r, g and b with white, so alpha does not matter. White gives the dark label
    /// color and any other color the light one. The icon and frame are tinted with the color
    /// itself, which is how Color.gray marks an unfinished achievement.
    /// </summary>
    private void setAchButtonColor(GameObject btn, Color color)
    {
        if ((color.r == Color.white.r) && (color.g == Color.white.g) && (color.b == Color.white.b))
        {
            btn.transform.Find("label").GetComponent<UILabel>().color = new Color(0.3254f, 0.047f, 0.3372f);
        }
        else
        {
            btn.transform.Find("label").GetComponent<UILabel>().color = new Color(0.6666f, 0.3529f, 0.6117f);
        }
        btn.transform.Find("icon").GetComponent<UISprite>().color = color;
        btn.transform.Find("bg_frame").GetComponent<UISprite>().color = color;
    }

    /// <summary>
    /// Fills the detail panel for one achievement id. Rewards get a leading plus, so 500 shows as
    /// +500, and the icon copy is styled without a label and in full color.
    /// </summary>
    private void showAchievementInfo(int key)
    {
        cs_achievement_data_xml data = cs_xml_data.getInstance.getAchData(key);

        _label_achInfo_coin_num.text = "+" + data.getRewardMoney;
        _label_achInfo_exp_num.text = "+" + data.getRewardExp;
        _label_achInfo_achievements_num.text = "+" + data.getAchPoints;
        _label_achInfo_title.text = data.getName;
        _label_achInfo_info.text = data.getDescription;
        setAchBtnStyle(_btn_achInfo_icon, data, ACH_STYLE.ACH_INFO);
        setAchButtonColor(_btn_achInfo_icon, Color.white);
        _panel_achievements_info.SetActive(true);
    }

    // 呼叫openPage接收到的值(剩餘秒數)
    public void onOpenRank(int time)
    {
        // Handles the reply to the rank manager's open request: sends the open for _nRankType and
        // starts the weekly clock with the given seconds.
        openedRank();
        startTimer(time);
    }

    public void openedRank()
    {
        // Highlights the current type's button, sends rank action 2 for it, and starts the rank
        // loading wait in FixedUpdate.
        switchBtnEffect();
        cs_net_sender.getInstance.sendRankActType(2, _nRankType);
        start_loading_rank_delay = true;
    }

    // 更換 before type, target type 送封包
    private void switchRank(int RankType)
    {
        // Clears the old type's rows while _nRankType still names that type, then sends action 3
        // for the new type.
        clearRankInfo();
        _nRankType = RankType;
        switchBtnEffect();
        cs_net_sender.getInstance.sendRankActType(3, _nRankType);
        start_loading_rank_delay = true;
    }

    // 關閉 before type 送封包
    private void closeRank()
    {
        // Acts only when a type is open: clears its rows, stops the clock, sends action 0, and
        // marks no type open.
        if (_nRankType != -1)
        {
            clearRankInfo();
            stopTimer();
            cs_net_sender.getInstance.sendRankActType(0, _nRankType);
            _nRankType = -1;
            // a rank still loading stops loading with it
            start_loading_rank_delay = false;
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        }
    }

    /// <summary>
    /// 依傳入的參數來建立物件
    /// </summary>
    /// <param name="rank_type"></param>
    private void createLadderRankObj(int[] rank_type)
    {

        // Three ladder rows per type, each made from its own numbered prefab at that prefab's
        // position.
        int number_of_rank = 3;
        for (int i = 0; i < rank_type.Length; i++)
        {
            LadderRankInfo[] arr = new LadderRankInfo[number_of_rank];
            for (int j = 0; j < number_of_rank; j++)
            {
                GameObject prefab = GMethod.loadPrefab(string.Concat("_prefab/ngui/rank/info_top_rank_", j + 1));
                GameObject o = GameObject.Instantiate(prefab) as GameObject;
                o.transform.parent = _object_rank_list.transform;
                o.transform.localScale = prefab.transform.localScale;
                o.transform.localPosition = prefab.transform.localPosition;
                o.transform.localRotation = prefab.transform.localRotation;

                arr[j] = new LadderRankInfo(o);
            }
            _LadderRankInfo.Add(rank_type[i], arr);
        }
    }

    /// <summary>
    /// 依傳入的參數來建立物件
    /// </summary>
    /// <param name="rank_type"></param>
    private void createPersonalRankObj(int[] rank_type)
    {
        GameObject _info_prefab = GMethod.loadPrefab("_prefab/ngui/rank/info_my_rank");
        // If the prefab fails to load, no personal rows are made and _PersonalRankInfo stays
        // empty.
        if (_info_prefab != null)
        {
            // One prefab placed at three fixed heights, 157 apart.
            Vector3[] v = new Vector3[3] {
                new Vector3(420, 125, 0),
                new Vector3(420,-32, 0),
                new Vector3(420,-189, 0)
            };
            for (int i = 0; i < rank_type.Length; i++)
            {
                PersonalRankInfo[] arr = new PersonalRankInfo[v.Length];
                for (int j = 0; j < v.Length; j++)
                {
                    GameObject o = GameObject.Instantiate(_info_prefab) as GameObject;
                    o.transform.parent = _object_rank_list.transform;
                    o.transform.localScale = _info_prefab.transform.localScale;
                    o.transform.localPosition = v[j];
                    o.transform.localRotation = _info_prefab.transform.localRotation;

                    arr[j] = new PersonalRankInfo(rank_type[i], o);
                }
                _PersonalRankInfo.Add(rank_type[i], arr);
            }
        }
    }

    /// <summary>
    /// 依傳來的資料更細UI排行榜訊息
    /// </summary>
    /// <param name="dataRankLadder"></param>
    private void setupLadder(cs_rank_data_list dataRankLadder)
    {
        // Fills rows only while _rankMag.isLoadingLadder reports true for the current type, and
        // stops at the first entry whose rank is 0. Only three rows exist per type.
        if (_rankMag.isLoadingLadder(_nRankType))
        {
            int size = dataRankLadder.Size;

            for (int i = 0; i < size; i++)
            {
                if (dataRankLadder._info[i]._nRank == 0)
                {
                    //比即回傳0代表之後為空值
                    return;
                }
                _LadderRankInfo[_nRankType][i].setListInfo(dataRankLadder._info[i]);
            }
        }
    }

    private void setupPersonal(cs_rank_data_list dataRankPersonal)
    {
        // Uses the same kind of check through isLoadingPersonal, then always reads three entries.
        // The entry for the local player gets the section12 background and the first bar color;
        // the others get section01 and the second bar color.
        if (_rankMag.isLoadingPersonal(_nRankType))
        {
            for (int i = 0; i < 3; i++)
            {
                if (dataRankPersonal._info[i]._nAccID == cs_player_self_data.getInstance.full_show_info.accID)
                {
                    _personal_sprite[i].spriteName = "section12";
                    _personal_sprite_top_bar[i].color = new Color(0.847f, 0.4823f, 0.0862f, 1);
                }
                else
                {
                    _personal_sprite[i].spriteName = "section01";
                    _personal_sprite_top_bar[i].color = new Color(0.3568f, 0.0941f, 0.3647f, 1);
                }
                _PersonalRankInfo[_nRankType][i].setListInfo(_nRankType, dataRankPersonal._info[i]);
            }
        }
    }

    private void isHavePersonalInfo(string text = "")
    {
        // Chooses between the personal rows and the no-rank label through
        // _rankMag.isLoadingPersonal; the given text goes into that label only when it is shown.
        if (_rankMag.isLoadingPersonal(_nRankType))
        {
            _object_personal_have_rank.SetActive(true);
            _object_personal_no_rank.SetActive(false);
        }
        else
        {
            _object_personal_have_rank.SetActive(false);
            _object_personal_no_rank.SetActive(true);
            _object_personal_no_rank.transform.Find("label").GetComponent<UILabel>().text = text;
        }
    }

    private void switchBtnEffect()
    {
        // Every type button is set to unselected, then the one for _nRankType is selected.
        foreach (KeyValuePair<int, GameObject> obj in _btn_rank_type)
        {
            obj.Value.transform.Find("background").GetComponent<UISprite>().spriteName = "button_profile_unselected";
        }

        _btn_rank_type[_nRankType].transform.Find("background").GetComponent<UISprite>().spriteName = "button_profile_selected";
    }

    /// <summary>
    /// Chooses only the label text. Claimable with a rank from 1 to 10000 gives 1103. A rank of 0
    /// or above 10000 gives 1105 whatever bEnable is. Anything else gives 1104: for example, not
    /// claimable at rank 5, or a negative rank.
    /// </summary>
    private void setAwardBtn(bool bEnable, int nRankLastWeek)
    {
        bool bCanClick = bEnable;
        bool bOverRank = false;
        UILabel _tLabel = _btn_get_award.transform.Find("label").GetComponent<UILabel>();

        if (nRankLastWeek <= 0) { bCanClick = false; }
        if (nRankLastWeek > 10000 || nRankLastWeek == 0) { bCanClick = false; bOverRank = true; }
        if (bCanClick)
        {
            _tLabel.text = GMethod.getLocalizeString("1103");
        }
        else if (bOverRank)
        {
            _tLabel.text = GMethod.getLocalizeString("1105");
        }
        else
        {
            _tLabel.text = GMethod.getLocalizeString("1104");
        }
    }

    //開啟計時器
    private void startTimer(int time)
    {
        _remainSec = time;
        _isOpenView = true;
    }

    //關閉計時器
    private void stopTimer()
    {
        _remainSec = 0;
        _isOpenView = false;
    }

    //瀏覽時間中的處理
    private void onDecSec()
    {
        // Subtracts the elapsed time the timer reports and shows what is left. Once _remainSec is
        // no longer positive, the next call stops the countdown and the last label stays shown.
        if (_remainSec > 0)
        {
            _remainSec -= _update_timer.getTimeOffset();
            _label_rank_time.text = GMethod.getTimeFromSec(_remainSec);
        }
        else
        {
            _isOpenView = false;
        }
    }

    private void clearRankInfo()
    {
        // Clears only the rows of _nRankType, so it must run before _nRankType changes and never
        // while it is -1.
        for (int i = 0; i < 3; i++)
        {
            _LadderRankInfo[_nRankType][i].clear();
            _PersonalRankInfo[_nRankType][i].clear();
        }
    }


    // 離開「玩家資訊」
    public void leavePlayerInfo()
    {
        // Does nothing if the window is already hidden. Resets the viewed player, then closes the
        // rank type so the next open starts fresh, hides the window and restores the baccarat font
        // size.
        if (visible == true)
        {
            initPlayerInfo();
            closeRank();

            visible = false;
            if (cs_player_self_data.getInstance.table_Info.game_id == (uint)GameType.GAME_TYPE.BACCARAT)
            {
                UIFont font = ResourcesBundleLoader.Load("_font/DSF_B_label", (typeof(UIFont))) as UIFont;
                font.defaultSize = 32;
            }
        }
    }

    public void CallbackGID(uint accID, string gID)
    {
        // Second step of adding a friend: the GID found for the viewed account is sent as a player
        // search.
        cs_net_sender.getInstance.sendSearchPlayer(gID);
    }

    private void ShowCardInfo(int cardIndex)
    {
        // For a slot within the card list, the slot becomes the selection and its details are
        // requested with sub-action 1.
        if (cardIndex < cs_main.getInstance.itemCardListData.Count)
        {
            _selectCardIndex = cardIndex;
            cs_net_sender.getInstance.sendClientAction((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, 1, (int)cs_main.getInstance.itemCardListData[cardIndex].ID);
        }
        else
        {
            _sprite_frame.transform.localPosition = new Vector3(-800, -10.4f, 0);
        }
    }

    private void resetBagPage()
    {
        // Empties every slot and moves the frame out of view.
        for (int i = 0; i < _btn_card_bag.Count; i++)
        {
            ResetItemCardBtn(_btn_card_bag[i]);
        }

    }

    private void SettingItemCardBag(List<cs_item_card_data> itemcardlist)
    {
        resetBagPage();
        // Slot i shows card i, so the list must not be longer than the twelve slots.
        for (int i = 0; i < itemcardlist.Count; i++)
        {
            SettingItemCardBagBtn(_btn_card_bag[i], itemcardlist[i]);
        }
    }

    /// <summary>
    /// An empty slot gets its collider turned off so it cannot be clicked, its card layers hidden
    /// and their tint reset to white.
    /// </summary>
    private void ResetItemCardBtn(GameObject obj)
    {
        (obj.GetComponent<BoxCollider>() as Collider).enabled = false;
        obj.transform.Find("front").gameObject.SetActive(false);
        obj.transform.Find("front").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        obj.transform.Find("spriteclock").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        obj.transform.Find("countlabel").gameObject.SetActive(false);
        obj.transform.Find("countbackground").gameObject.SetActive(false);
        obj.transform.Find("spriteclock").gameObject.SetActive(false);
        _sprite_frame.transform.localPosition = new Vector3(-800, -10.4f, 0);
    }

    /// <summary>
    /// Shows the count badge only for two or more copies and the clock only for life-limited cards,
    /// and dims timed-out cards to 0.6 gray.
    /// </summary>
    private void SettingItemCardBagBtn(GameObject obj, cs_item_card_data data)
    {
        (obj.GetComponent<BoxCollider>() as Collider).enabled = true;
        cs_item_card_data_xml itemcardxml = cs_xml_data.getInstance.getItemCardData(data.xmlID - 1);
        obj.transform.Find("front").gameObject.SetActive(true);
        obj.transform.Find("front").GetComponent<UISprite>().spriteName = itemcardxml.icon_id;

        if (data.count > 1)
        {
            obj.transform.Find("countlabel").GetComponent<UILabel>().text = data.count.ToString();
            obj.transform.Find("countlabel").gameObject.SetActive(true);
            obj.transform.Find("countbackground").gameObject.SetActive(true);
        }

        if (itemcardxml.life_limited != 0)
        {
            obj.transform.Find("spriteclock").gameObject.SetActive(true);
        }

        if (data.isTimeOut)
        {
            obj.transform.Find("front").gameObject.GetComponent<UISprite>().color = new Color(0.6f, 0.6f, 0.6f, 1);
            obj.transform.Find("spriteclock").gameObject.GetComponent<UISprite>().color = new Color(0.6f, 0.6f, 0.6f, 1);
        }
    }

    private void ResetBagIcon()
    {
        // Restores the white tint on every slot's card and clock sprites without changing what
        // they show.
        for (int i = 0; i < _btn_card_bag.Count; i++)
        {
            _btn_card_bag[i].transform.Find("front").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            _btn_card_bag[i].transform.Find("spriteclock").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
    }

    //Item Card 介紹訊息呈現選擇
    private void InitCardInfo(bool showType)
    {
        // true shows the card's name, text, picture and clock and hides the note and the
        // exclamation mark; false does the opposite. All four action buttons are hidden either
        // way.
        _card_info_front.gameObject.SetActive(showType);
        _card_info_label.gameObject.SetActive(showType);
        _card_info_content.gameObject.SetActive(showType);
        _btn_use_itemcard.SetActive(false);
        _btn_cancel_card.SetActive(false);
        _btn_destory_card.SetActive(false);
        _btn_show_item_bag_info.SetActive(false);
        _label_note.gameObject.SetActive(!showType);
        _sprite_exclamationmark.SetActive(!showType);
        _label_clock.gameObject.SetActive(showType);
    }

    //Item Card 取消使用
    private void ShowBtnCancelItemCard()
    {
        _btn_use_itemcard.SetActive(false);
        _btn_cancel_card.SetActive(true);
        _btn_destory_card.SetActive(false);
        _btn_show_item_bag_info.SetActive(false);
    }

    //Item Card 測試展示選擇
    private void ShowBtnDestoryItemCard()
    {
        // Leaves the destroy button as the only card action.
        _btn_use_itemcard.SetActive(false);
        _btn_cancel_card.SetActive(false);
        _btn_destory_card.SetActive(true);
        _btn_show_item_bag_info.SetActive(false);
    }

    //確認ItemCard是否存在
    private bool isItemCardExist(int cardID)
    {
        // Searches the shared card list in order for the card ID; a null list counts as not found.
        List<cs_item_card_data> temp = cs_main.getInstance.itemCardListData;
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; i++)
            {
                if (temp[i].ID == cardID) { return true; }
            }
            return false;
        }
        return false;
    }


    /// <summary>
    /// Wraps one ladder row prefab: binds its face button, face, name label and level label, and
    /// keeps the shown account id so a face click can open that player. Rows start hidden.
    /// </summary>
    public class LadderRankInfo
    {
        public GameObject root;
        public GameObject btn;
        public GameObject face;
        public UILabel id;
        public UILabel level;
        public int acc_id;

        public LadderRankInfo(GameObject obj)
        {
            root = obj;
            btn = root.transform.Find("button_face").gameObject;
            face = btn.transform.Find("face").gameObject;
            id = root.transform.Find("label_id").GetComponent<UILabel>();
            level = root.transform.Find("label_level").GetComponent<UILabel>();

            this.root.SetActive(false);
        }

        public void setListInfo(cs_rank_payer_info info)
        {
            root.SetActive(true);
            // A web UID whose first character is not NUL loads a remote picture with size argument
            // 2. Otherwise a local picture is shown by index, with 98 for the Guest nickname.
            if (info._sWebUID.Length > 0 && info._sWebUID[0] != 0)
            {
                face.name = info._sWebUID;
                cs_main.getInstance.getCsWS.showProfileImage(face, 2);

            }
            else
            {
                if (info._sNickName.Trim('\0') != "Guest")
                {
                    GMethod.showLocalProfileImage(face, info._profileImage, 2);
                }
                else
                {
                    GMethod.showLocalProfileImage(face, 98, 2);
                }
            }
            id.text = info._sNickName;
            level.text = string.Concat(info._nLevel, string.Empty);

            // Kept for V_OnNguiWndEvent, which opens this account when the row's face button is
            // clicked.
            acc_id = info._nAccID;
        }

        public void clear()
        {
            root.SetActive(false);
            face.SetActive(false);
            id.text = string.Empty;
            level.text = string.Empty;
        }

    }

    /// <summary>
    /// Wraps one personal row. For the level ladder type, the constructor swaps its score icon to
    /// the star sprite.
    /// </summary>
    public class PersonalRankInfo
    {
        public GameObject root;
        public GameObject btn;
        public GameObject face;
        public UILabel id;
        public UILabel level;
        public UILabel order;
        public UILabel score;
        private GameObject arrow_up;
        private GameObject arrow_down;
        public int acc_id;

        public PersonalRankInfo(int rank_type, GameObject obj)
        {
            root = obj;
            btn = root.transform.Find("button_face").gameObject;
            face = btn.transform.Find("face").gameObject;
            id = root.transform.Find("label_id").GetComponent<UILabel>();
            level = root.transform.Find("label_level").GetComponent<UILabel>();
            order = root.transform.Find("label_order").GetComponent<UILabel>();
            score = root.transform.Find("label_score").GetComponent<UILabel>();
            arrow_up = root.transform.Find("sprite_arrow_up").gameObject;
            arrow_down = root.transform.Find("sprite_arrow_down").gameObject;

            if (rank_type == cs_rank_def.kind_ladder_level)
            {
                root.transform.Find("sprite_score").GetComponent<UISprite>().spriteName = "share_icon_star";
            }

            this.root.SetActive(false);
        }

        public void setListInfo(int rank_type, cs_rank_payer_info info)
        {
            // The face and arrows are hidden at the start of every fill, so a previous entry's
            // arrows do not carry over.
            root.SetActive(true);
            face.SetActive(false);
            arrow_up.SetActive(false);
            arrow_down.SetActive(false);

            if (info._sWebUID.Length > 0 && info._sWebUID[0] != 0)
            {
                face.name = info._sWebUID;
                cs_main.getInstance.getCsWS.showProfileImage(face, 1);

            }
            else
            {
                if (info._sNickName.Trim('\0') != "Guest")
                {
                    GMethod.showLocalProfileImage(face, info._profileImage, 1);
                }
                else
                {
                    GMethod.showLocalProfileImage(face, 98, 1);
                }
            }
            id.text = info._sNickName;
            level.text = string.Concat(info._nLevel, string.Empty);
            // The local player's own row gets the highlighted order and score color.
            if (info._nAccID == cs_player_self_data.getInstance.full_show_info.accID)
            {
                order.color = new Color(0.847f, 0.4823f, 0.0862f, 1);
                score.color = new Color(0.847f, 0.4823f, 0.0862f, 1);
            }
            order.text = cs_rank_def.GetRankStr(info._nRank);
            score.text = GMethod.conversionCash(info._fScore, 0);

            // Arrows appear only for this week's ranking when the relative rank is nonzero. Rank 3
            // against relative 5 shows the up arrow, rank 7 against 5 the down arrow, and equal
            // values show neither.
            if (rank_type == cs_rank_def.kind_personal_this)
            {

                if (info._nRelative != 0)
                {
                    if (info._nRank < info._nRelative)
                    {
                        arrow_up.SetActive(true);
                    }
                    else if (info._nRank > info._nRelative)
                    {
                        arrow_down.SetActive(true);
                    }
                }
            }

            acc_id = info._nAccID;
        }

        public void clear()
        {
            // Hides the row and empties its text.
            root.SetActive(false);
            face.SetActive(false);
            id.text = string.Empty;
            level.text = string.Empty;
            order.text = string.Empty;
            score.text = string.Empty;
        }
    }
}
