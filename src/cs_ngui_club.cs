/*
 * Drives the club window: finding, creating and joining clubs, designing a flag, viewing a club's
 * info, members, leaderboard, invitations and join requests, donating, configuring the club and
 * running its shared table. V_Create binds every widget once, and afterwards ShowPanel keeps one
 * sub-panel active at a time while ShowInfoTab and ShowFindTab switch tabs inside it. Clicks reach
 * V_OnNguiWndEvent, which mostly sends requests through cs_net_sender. Replies return as
 * notifications to V_OnNguiBridge, which fills the lists and labels. Fields such as
 * _waitSelfClubInfo, _waitAddMember, _isSearchBar, _isClickFlag and _funcID record which request
 * is pending, so a reply kind shared by several requests gets the right follow-up.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All window state lives in the fields below. Most methods use the GameObject fields bound in
/// V_Create without null checks, so V_Create must have run before any handler, refresh or Update
/// call reaches them.
/// </summary>
public class cs_ngui_club : cs_ngui_base
{
    /// <summary>
    /// Upper bounds passed to UnityEngine.Random.Range(int, int) in ShowRandomClubFlag. That
    /// overload excludes its maximum, so a random style falls in 1..4 and a random pattern in
    /// 1..24, while the arrow buttons and grid clicks are bounded by the option grids instead.
    /// </summary>
    private static readonly int totalStyle = 5;
    private static readonly int totalPattern = 25;
    /// <summary>
    /// Resource paths loaded through LoadAndCachePrefab. Each list row prefab has a matching _bg
    /// prefab, which is instantiated into a parallel background grid so the rows get alternating
    /// stripes without the row prefab carrying its own background.
    /// </summary>
    private static readonly string path_list_club_info = @"_prefab/ngui/club/list_club_info";
    private static readonly string path_list_club_info_bg = @"_prefab/ngui/club/list_club_info_bg";
    private static readonly string path_list_invitation = @"_prefab/ngui/club/list_club_invitation";
    private static readonly string path_list_invitation_bg = @"_prefab/ngui/club/list_club_invitation_bg";
    private static readonly string path_list_club_member = @"_prefab/ngui/club/list_club_member";
    private static readonly string path_list_club_member_bg = @"_prefab/ngui/club/list_club_member_bg";
    /// <summary>
    /// Help-table cell prefabs. The class-privilege cells are listed in _listClassCellPath by
    /// privilege index and the three find cells in _listFindCellPath, so adding a cell here also
    /// means adding it to the right list in V_Create.
    /// </summary>
    private static readonly string path_cell_announcement = @"_prefab/ngui/club/cell_club_announcement";
    private static readonly string path_cell_dismiss = @"_prefab/ngui/club/cell_club_dismiss";
    private static readonly string path_cell_donate = @"_prefab/ngui/club/cell_club_donate";
    private static readonly string path_cell_leave = @"_prefab/ngui/club/cell_club_leave";
    private static readonly string path_cell_promote = @"_prefab/ngui/club/cell_club_promote";
    private static readonly string path_cell_upgrade = @"_prefab/ngui/club/cell_club_upgrade";
    private static readonly string path_cell_kick = @"_prefab/ngui/club/cell_club_kick";
    private static readonly string path_cell_config = @"_prefab/ngui/club/cell_club_config";
    private static readonly string path_cell_review = @"_prefab/ngui/club/cell_club_review";
    private static readonly string path_cell_auto = @"_prefab/ngui/club/cell_club_auto";
    private static readonly string path_cell_create = @"_prefab/ngui/club/cell_club_create";
    private static readonly string path_cell_find = @"_prefab/ngui/club/cell_club_find";
    /// <summary>
    /// Separator bar placed after every help cell; both help builders stretch it to 14 times its
    /// width on x and later destroy the trailing one.
    /// </summary>
    private static readonly string path_bar = @"_prefab/ngui/club/bar_club";

    /// <summary>
    /// Localization keys indexed by a club's apply mode. An apply value of 0, 1 or 2 reads its own
    /// key, and any larger value reads the last key through _applyErrorIndex. For example apply 1
    /// reads index 1, while apply 7 reads index 3.
    /// </summary>
    private static readonly string[] _applyToIndex = new string[] { "24044", "24042", "24040", "3034" };
    /// <summary>
    /// Localization keys for member roles, indexed by ClubMember._class; FillClubMember sends
    /// classes outside 0..4 to index 0, while OnModifyClass checks against ClubClass.ClassCnt
    /// before indexing.
    /// </summary>
    private static readonly string[] _classToIndex = new string[] { "24051", "24048", "24049", "24050", "24052" };

    /// <summary>
    /// Index of the fallback apply key, which is 3 for the four-entry array above.
    /// </summary>
    private static readonly int _applyErrorIndex = _applyToIndex.Length - 1;
    /// <summary>
    /// Flag colors as packed values handed to GMethod.showClubFlag and GMethod.hexToRGB. A color's
    /// position here is _active_color_idx, and its option in the color grid is found as obj_ plus
    /// that position in two digits, so the grid's children must follow this array's order.
    /// </summary>
    private static readonly uint[] _flagColor = new uint[] { 15542826, 16744995, 15458604, 4575559, 4250074, 5930221, 12147185, 11382189, 16777215, 16734114, 921102 };
    /// <summary>
    /// _donateMoney and _donateTierString are parallel arrays indexed by _donateTier; both must
    /// keep the same length and order, because the donate buttons read one for the label and the
    /// other for the request.
    /// </summary>
    private static readonly double[] _donateMoney = new double[] { 10000, 100000, 200000, 300000 };
    private static readonly string[] _donateTierString = new string[] { "$ 10,000", "$ 100,000", "$ 200,000","$300,000" };

    // Room
    public static int ClubTable_Select_SlotID = 7;

    //Dialog
    GameObject _obj_find_main;
    GameObject _obj_fm_back;
    GameObject _obj_fm_create;
    GameObject _obj_fm_find;
    GameObject _obj_fm_auto;
    GameObject _obj_fm_help;
    GameObject _obj_fm_invit_num;
    UILabel _label_fm_invit_num;
    List<GameObject> _list_fm_randoms;

    GameObject _obj_create;
    GameObject _obj_cr_ok;
    GameObject _obj_cr_no;
    GameObject _obj_cr_change;
    GameObject _obj_cr_input_name;
    GameObject _obj_cr_input_desc;
    GameObject _obj_cr_club_flag;
    UILabel _label_cr_name;
    UILabel _label_cr_desc;
    /// <summary>
    /// Localized placeholder name; CheckCreateClubName rejects a club title equal to it, so an
    /// untouched name field cannot be submitted.
    /// </summary>
    string _defaultClubName;

    GameObject _obj_flag;
    GameObject _obj_fl_accept;
    GameObject _obj_fl_style;
    GameObject _obj_fl_style_L;
    GameObject _obj_fl_style_R;
    GameObject _obj_fl_style_sv;
    /// <summary>
    /// Flag style options keyed by their GameObject name inside the grid. OptionSpringScale and the
    /// click scan expect names of the form obj_NN, where NN is the option's zero-based position in
    /// two digits; the color and pattern dictionaries follow the same rule.
    /// </summary>
    Dictionary<string, Transform> _dic_fl_styles;
    GameObject _obj_fl_color;
    GameObject _obj_fl_color_L;
    GameObject _obj_fl_color_R;
    GameObject _obj_fl_color_sv;
    Dictionary<string, Transform> _dic_fl_colors;
    GameObject _obj_fl_pattern;
    GameObject _obj_fl_pattern_L;
    GameObject _obj_fl_pattern_R;
    GameObject _obj_fl_pattern_sv;
    Dictionary<string, Transform> _dic_fl_patterns;
    GameObject _obj_fl_club_flag;
    UITexture _texture_fl_style;
    UITexture _texture_fl_pattern;

    /// <summary>
    /// The option currently enlarged to scale 1.2 in each grid; OptionSpringScale scales it back to
    /// 1 before picking the next one, so at most one option per grid is enlarged.
    /// </summary>
    Transform _tf_active_style;
    Transform _tf_active_color;
    Transform _tf_active_pattern;
    /// <summary>
    /// _active_style and _active_pattern are 1-based flag values, while _active_color_idx is a
    /// 0-based index into _flagColor. That is why colors are passed to OptionSpringScale as index +
    /// 1 and styles and patterns unchanged.
    /// </summary>
    int _active_style;
    int _active_color_idx;
    int _active_pattern;

    GameObject _obj_find;
    GameObject _obj_fi_close;
    GameObject _obj_fi_tab_clist_off;
    GameObject _obj_fi_tab_clist_on;
    GameObject _obj_fi_tab_invit_off;
    GameObject _obj_fi_tab_invit_on;
    GameObject _obj_fi_invit_num;
    GameObject _obj_fi_club_list;
    GameObject _obj_fi_club_list_grid;
    GameObject _obj_fi_search_btn;
    GameObject _obj_fi_clear_btn;
    GameObject _obj_fi_club_list_grid_bg;
    GameObject _obj_fi_search_rslt;
    GameObject _obj_fi_search_info;
    GameObject _obj_fi_search_info_join;
    GameObject _obj_fi_search_info_flag;
    GameObject _obj_fi_invitation;
    GameObject _obj_fi_invitation_grid;
    GameObject _obj_fi_invitation_grid_bg;
    UIInput _input_fi_club_search_id;
    UILabel _label_fi_invit_num;
    /// <summary>
    /// Club rows in the random or search list and invitation rows, each keyed by club ID.
    /// doListClubs uses the keys to skip clubs already shown, and the fallback scan in
    /// V_OnNguiWndEvent walks both to find whose button was pressed.
    /// </summary>
    Dictionary<uint, GameObject> _dic_fi_club;
    Dictionary<uint, GameObject> _dic_fi_invitation;
    /// <summary>
    /// Invitation count last reported by NotifyUpdateClubInvitationListFromCC; the find button
    /// opens the invitation tab when it is above 0 and the club list otherwise.
    /// </summary>
    int _invitesCount;

    GameObject _obj_donate;
    GameObject _obj_do_close;
    GameObject _obj_do_donate;
    GameObject _obj_do_minus;
    GameObject _obj_do_plus;
    UILabel _label_do_money;
    /// <summary>
    /// Index into _donateMoney; V_Create replaces this starting value with the cap returned by
    /// GetMaxDonateTierByVIP.
    /// </summary>
    uint _donateTier = 3;

    GameObject _obj_info_main;
    GameObject _obj_im_back_to_game;
    GameObject _obj_im_back;
    GameObject _obj_im_tab_info_off;
    GameObject _obj_im_tab_info_on;
    GameObject _obj_im_tab_members_off;
    GameObject _obj_im_tab_members_on;
    GameObject _obj_im_tab_lboard_off;
    GameObject _obj_im_tab_lboard_on;
    GameObject _obj_im_tab_invite_off;
    GameObject _obj_im_tab_invite_on;

    GameObject _obj_im_tab_req_red;   // tab紅點
    GameObject _obj_im_tab_req_number;  // tab紅點上的數字

    GameObject _obj_im_info;
    GameObject _obj_im_upgrade;
    GameObject _obj_im_config;
    GameObject _obj_im_donate;
    GameObject _obj_im_announce;
    GameObject _obj_im_edit;
    GameObject _obj_im_help;
    GameObject _obj_im_club_flag;
    UILabel _label_im_name;
    UILabel _label_im_id;
    UILabel _label_im_leader;
    UILabel _label_im_level;
    UILabel _label_im_apply;
    UILabel _label_im_rank;
    UILabel _label_im_members;
    UILabel _label_im_money;
    WebGLNativeInputField          _input_im_announce;

    GameObject _obj_im_members;
    GameObject _obj_im_members_grid;
    GameObject _obj_im_members_grid_bg;
    /// <summary>
    /// Member rows keyed by account ID. The background grid holds the same number of rows, but its
    /// rows are not tied to particular members, which is why removals take its last row.
    /// </summary>
    Dictionary<uint, GameObject> _dic_im_members;
    GameObject _obj_im_current_member;
    GameObject _obj_im_current_bg;
    GameObject _obj_im_current_info;
    GameObject _obj_im_current_options;
    GameObject _obj_im_current_prom_sub;
    GameObject _obj_im_current_promote;
    GameObject _obj_im_current_friend;
    GameObject _obj_im_current_join;
    GameObject _obj_im_current_kick;
    GameObject _obj_im_current_prom00;
    GameObject _obj_im_current_prom01;
    GameObject _obj_im_current_prom02;
    GameObject _obj_im_current_face;
    /// <summary>
    /// Position tweens of the selected row's option buttons; played forward they reveal the promote
    /// sub-menu, played in reverse they hide it.
    /// </summary>
    UITweener _tw_im_current_prom_sub;
    UITweener _tw_im_current_friend;
    UITweener _tw_im_current_join;
    UITweener _tw_im_current_kick;
    /// <summary>
    /// Data of the selected member. The _obj_im_current_* fields above are child widgets of the
    /// selected row cached by ApplyMemberSelect; they are meaningful only while
    /// _obj_im_current_member is non-null.
    /// </summary>
    ClubMember _current_member;
    /// <summary>
    /// True while the promote sub-menu is shown; FillClubMember replays the menu when a refresh
    /// arrives for the selected member so it stays open across updates.
    /// </summary>
    bool _im_current_promote;

    GameObject _obj_im_lboard;
    GameObject _obj_im_le_level;
    GameObject _obj_im_le_this_week;
    GameObject _obj_im_le_last_week;
    GameObject _obj_im_le_reward;
    GameObject _obj_im_le_clock;
    GameObject _obj_im_le_have_rank;
    GameObject _obj_im_le_no_rank;
    GameObject _obj_im_le_upper;
    GameObject _obj_im_le_middle;
    GameObject _obj_im_le_bottom;
    UILabel _label_im_le_time;
    List<UISprite> _sprite_im_le_catagory_bg;
    List<GameObject> _obj_im_le_info;
    List<GameObject> _obj_im_le_infom;
    List<GameObject> _obj_im_le_infol;
    List<GameObject> _obj_im_le_flag;
    List<GameObject> _obj_im_le_up;
    List<GameObject> _obj_im_le_down;
    List<UILabel> _label_im_le_name;
    List<UILabel> _label_im_le_level;
    List<UILabel> _label_im_le_rank;
    List<UILabel> _label_im_le_score;
    /// <summary>
    /// One slot map per rank type: 0 this week, 1 last week, 2 level, matching the category
    /// buttons. Slots 0-2 hold ranks 1-3, slot 3 the player's own club, slot 4 the club drawn above
    /// it and slot 5 the club drawn below it.
    /// </summary>
    Dictionary<int, ClubInfoRank>[] _dic_im_le_club_info;
    /// <summary>
    /// Rank record kept from the reward-info notification and handed, with _reward_id, to the
    /// reward dialog when the reward button is clicked.
    /// </summary>
    ClubInfoRank _clubInfoRank;
    int _current_rank_type;
    int _last_rank_type;

    /// <summary>
    /// Reward state code from the server; setAwardBtn turns it into a label and only the value 2
    /// opens the receive dialog.
    /// </summary>
    int _have_rank_reward;
    int _reward_id;

    GameObject _obj_im_invitation;
    GameObject _obj_im_in_ok;

    GameObject _obj_im_in_request;
    GameObject _obj_im_in_req_review;
    GameObject _obj_im_in_req_red;    // tab紅點
    GameObject _obj_im_in_req_number; // tab紅點上的數字

    UIInput _input_im_in_id;

    GameObject _obj_config;
    GameObject _obj_co_close;
    GameObject _obj_co_ok;
    GameObject _obj_co_leave;
    GameObject _obj_co_dismiss;
    GameObject _obj_co_mask;
    UIToggle _toggle_co_closed;
    UIToggle _toggle_co_manual;
    UIToggle _toggle_co_auto;
    UILabel _label_co_tip1;


    GameObject _obj_invite;
    GameObject _obj_in_ok;
    GameObject _obj_in_no;
    GameObject _obj_in_face;
    UILabel _label_in_gid;
    UILabel _label_in_name;
    UILabel _label_in_online;

    GameObject _obj_requests;
    GameObject _obj_re_close;
    /// <summary>
    /// Recycled scroll view for join requests; it asks UpdateRequest to fill each visible row
    /// instead of holding one row per applicant.
    /// </summary>
    UjScrollView _ujsv_re_grid;
    /// <summary>
    /// Pending applicant accounts exactly as the server sent them; the two collections below hold
    /// only applicants whose profile has arrived.
    /// </summary>
    List<UInt32> _list_re_requests_accids;
    /// <summary>
    /// Applicants whose profile has arrived, in arrival order; UpdateRequest maps row n of the
    /// request list to entry n here.
    /// </summary>
    List<UInt32> _list_re_requests_info_idx;
    Dictionary<UInt32, cs_player_full_show_info> _dic_re_requests_info;

    GameObject _obj_message;
    GameObject _obj_me_ok;
    GameObject _obj_me_no;
    UILabel _label_me_msg;
    /// <summary>
    /// Callback of the confirmation dialog currently open; the OK button invokes it with true and
    /// the No button with false.
    /// </summary>
    MsgDelegate _msgDlgt;

    GameObject _obj_help;
    GameObject _obj_he_back_to_game;
    GameObject _obj_he_table;
    GameObject _obj_he_title;
    UIScrollView _sv_he_scroll_view;
    UISprite _sprite_he_table_bg;
    UITable _table_he_table;
    UILabel _label_he_title;

    GameObject _obj_im_tab_room_off;
    GameObject _obj_im_tab_room_on;
    GameObject _label_im_room_none;
    UISprite _sp_im_room_icon;
    GameObject _obj_im_room_close;
    GameObject _obj_im_room_create;
    GameObject _obj_im_room_enter;
    GameObject _obj_im_room_full;
    GameObject _obj_im_room;

    GameObject _btn_room_change;
    GameObject _btn_room_join;
    GameObject _btn_room_create;
    GameObject _btn_room_leave;

    UISprite _btn_slot_icon;
    UILabel  _slot_name;

    UILabel _lbNoClubTable;

    UILabel _lbClubTableCount;

    cs_ngui_club_change _cs_ngui_club_change;

    /// <summary>
    /// Minimum seconds between member-list requests that SendGetClubMembers makes on its own,
    /// without the immediate flag.
    /// </summary>
    readonly double _getClubMemberCD = 10d;
    /// <summary>
    /// Starts at construction time, so the first unforced member request can go out only after 10
    /// seconds have passed.
    /// </summary>
    DateTime _lastMemberListUpdate = DateTime.UtcNow;

    /// <summary>
    /// Five club-table seat rows; FillClubRoom packs occupied seats into them from the top.
    /// </summary>
    GameObject[] _obj_member = new GameObject[5];
    UILabel[] _member_name = new UILabel[5];

    GameObject[] _obj_member_face = new GameObject[5];
    GameObject[] _obj_member_kick = new GameObject[5];

    GameObject _obj_loading;

    GameObject _prefab_list_club_info;
    GameObject _prefab_list_club_info_bg;
    GameObject _prefab_list_club_member;
    GameObject _prefab_list_club_member_bg;
    /// <summary>
    /// Prefab cache keyed by resource path. A failed load is stored as null too, so later calls for
    /// that path log the warning again without retrying the load.
    /// </summary>
    Dictionary<string, GameObject> _cached_prefabs;
    /// <summary>
    /// Flag textures keyed by file name; emptied when the player accepts a flag so the next visit
    /// to the flag panel reloads them.
    /// </summary>
    Dictionary<string, Texture> _cached_flag_textures;

    /// <summary>
    /// _listClassCellPath is indexed by privilege index; _listFindCellPath and _listFindCellStrKey
    /// are parallel lists read with the same index.
    /// </summary>
    List<string> _listClassCellPath;
    List<string> _listFindCellPath;
    List<int> _listFindCellStrKey;


    /// <summary>
    /// Every top-level sub-panel. HideAllPanel deactivates all of them before ShowPanel activates
    /// one, so a new panel must be added here to be hidden with the rest.
    /// </summary>
    List<GameObject> _sub_panels;

    /// <summary>
    /// Player found by the invite ID lookup; cleared once the invite is sent, so further clicks on
    /// the invite OK button do nothing.
    /// </summary>
    cs_friend_share_data _inviteInfo;
    /// <summary>
    /// Club being built by the create and flag panels; created when the create button passes
    /// CheckCreateRequirement and sent when the confirmation is accepted.
    /// </summary>
    ClubInfo _createClubInfo;
    /// <summary>
    /// Result of the ID search; the join and flag buttons of the search row act on it and do
    /// nothing while it is null.
    /// </summary>
    ClubInfo _searchClubInfo;
    /// <summary>
    /// Club whose info is on screen. FillLeaderName compares with it before FillInfoMain replaces
    /// it, and the announcement and level notifications redraw only when it is the player's own
    /// club.
    /// </summary>
    ClubInfo _currentClubInfo;
    /// <summary>
    /// Own club's rank from getCC.GetMyRank; null means unranked, and it is cleared when the player
    /// leaves or dismisses the club.
    /// </summary>
    ClubInfoRank _myRank;

    /// <summary>
    /// Tell the search-club reply which request it answers: the search bar shows the result in the
    /// list, while a flag click opens that club's info panel.
    /// </summary>
    bool _isSearchBar = false;
    bool _isClickFlag = false;

    /// <summary>
    /// Pending-reply tags checked when add-member and self-club-info results arrive; each is reset
    /// to nil once its reply has been handled.
    /// </summary>
    WaitAddMember _waitAddMember = WaitAddMember.nil;
    WaitSelfClubInfo _waitSelfClubInfo = WaitSelfClubInfo.nil;

    /// <summary>
    /// Current panel and tab state. The _myLastOpen* copies below are what ReopenLastPanel restores
    /// when returning from the help panel or from another club's info.
    /// </summary>
    ClubPanel _currentPanel = ClubPanel.nil;
    ClubInfoTab _currentInfoTab = ClubInfoTab.nil;
    ClubFindTab _currentFindTab = ClubFindTab.nil;
    ClubListContent _currentClubList = ClubListContent.RandomList;
    ClubPanel _myLastOpenPanel = ClubPanel.nil;
    ClubInfoTab _myLastOpenInfoTab = ClubInfoTab.nil;
    ClubFindTab _myLastOpenFindTab = ClubFindTab.nil;
    ClubListContent _myLastOpenClubList = ClubListContent.nil;

    /// <summary>
    /// Club the player is applying to or accepting an invitation from; reset to 0 when the result
    /// arrives or the confirmation is declined.
    /// </summary>
    uint _tryJoinClubID = 0;
    /// <summary>
    /// Random tag of the last single-club rank request; a rank reply with a different tag is
    /// ignored.
    /// </summary>
    uint _funcID = 0;

    #region flag enums

    /// <summary>
    /// Top-level sub-panels ShowPanel can activate; nil means none has been shown yet.
    /// </summary>
    private enum ClubPanel :byte
    {
        nil = 0,
        FindMain,
        Create,
        Flag,
        Find,
        Donate,
        InfoMain,
        Config,
        Invite,
        Request,
        ClubHelp          
    };

    /// <summary>
    /// Tabs of the info panel; ShowInfoTab handles every value except nil, which only logs a
    /// warning.
    /// </summary>
    private enum ClubInfoTab : byte
    {
        nil = 0,
        Info,
        Members,
        Leaderboard,
        Invitation,
        ClubTable
    };

    /// <summary>
    /// Tabs of the find panel; ShowFindTab toggles the tab highlight and content for ClubList and
    /// Invitation.
    /// </summary>
    private enum ClubFindTab :byte
    {
        nil = 0,
        ClubList,
        Invitation
    };

    /// <summary>
    /// Which content the find list shows: the random club rows or the single search result row.
    /// </summary>
    private enum ClubListContent : byte
    {
        nil = 0,
        RandomList,
        SearchResult
    };

    /// <summary>
    /// Confirmation dialog callback; true means OK was pressed and false means No.
    /// </summary>
    public delegate void MsgDelegate(bool confirm);

    /// <summary>
    /// Why an add-member result is awaited: Join for the player's own application, fast join or
    /// invitation acceptance, Request for approving an applicant.
    /// </summary>
    private enum WaitAddMember : byte
    {
        nil = 0,
        Join,
        Request
    }

    /// <summary>
    /// Why a self-club-info reply is awaited; the OnGetSelfClubInfo case chooses its follow-up from
    /// this value and then resets it.
    /// </summary>
    private enum WaitSelfClubInfo : byte
    {
        nil = 0,
        Update,
        Create,
        Join,
        FastJoin,
        Class
    }

    private enum WaitThisWeekLadder : byte
    {
        nil = 0,
        Login,
    }

    #endregion flag enums

    /// <summary>
    /// Sets the prefab name and registers the window with ClubObs.Instance as an observer; no
    /// widget is bound until V_Create runs.
    /// </summary>
    public cs_ngui_club() : base(false, false)
    {
        _prefabName = "club/panel_club";
        _pixelPerfect = false;
        attachObesrvCb(ClubObs.Instance);
    }

    /// <summary>
    /// Table-change window created in create_room; onChangeTable shows it in place of this window.
    /// </summary>
    public cs_ngui_club_change getNguiSelectTable {
        get { return _cs_ngui_club_change; }
    }

    #region Create

    /// <summary>
    /// Binds every widget by its path under the panel prefab, fills the flag option dictionaries,
    /// builds the help-cell lists, caches and sub-panel list, then sets the draw order and hides
    /// the window. The other methods rely on these bindings, so a renamed node in the prefab must
    /// be renamed here too.
    /// </summary>
    protected override void V_Create()
    {
        _obj_find_main = bindGameObject(@"panel_club_find_main");
        _obj_fm_back = bindGameObject(@"panel_club_find_main/button_back_to_game");
        _obj_fm_create = bindGameObject(@"panel_club_find_main/button_create");
        _obj_fm_find = bindGameObject(@"panel_club_find_main/button_find");
        _obj_fm_auto = bindGameObject(@"panel_club_find_main/button_auto_join");
        _obj_fm_help = bindGameObject(@"panel_club_find_main/button_help");
        _obj_fm_invit_num = bindGameObject(@"panel_club_find_main/button_find/obj_num");
        _label_fm_invit_num = bindLabel(@"panel_club_find_main/button_find/obj_num/label_num_text");
        // The find-main invitation badge starts hidden and is shown only when
        // NotifyUpdateClubInvitationListFromCC reports a positive count.
        _obj_fm_invit_num.SetActive(false);

        _obj_create = bindGameObject(@"panel_club_create");
        _obj_cr_ok = bindGameObject(@"panel_club_create/button_ok");
        _obj_cr_no = bindGameObject(@"panel_club_create/button_no");
        _obj_cr_change = bindGameObject(@"panel_club_create/obj_flag/button_change");
        _obj_cr_input_name = bindGameObject("panel_club_create/obj_name/input_name");
        _obj_cr_input_desc = bindGameObject("panel_club_create/obj_desc/input_desc");
        _obj_cr_club_flag = bindGameObject("panel_club_create/obj_flag/obj_club_flag");
        _label_cr_name = bindLabel(@"panel_club_create/obj_name/input_name/label_name");
        _label_cr_desc = bindLabel(@"panel_club_create/obj_desc/input_desc/label_desc");
        _defaultClubName = GMethod.getLocalizeString("24008");

        // Name and description input lengths come from the club settings table; the info panel's
        // announcement input gets the same announcement limit further down.
        _obj_cr_input_name.GetComponent<WebGLNativeInputField>().characterLimit = (int)cs_xml_data.getInstance.getClubSetting(ClubSetting.NAME_LENGTH);
        _obj_cr_input_desc.GetComponent<WebGLNativeInputField>().characterLimit = (int)cs_xml_data.getInstance.getClubSetting(ClubSetting.ANNOUNCE_LENGTH);


        // select flag panel
        _obj_flag = bindGameObject(@"panel_club_flag");
        _obj_fl_accept = bindGameObject(@"panel_club_flag/button_accept");
        _obj_fl_style = bindGameObject(@"panel_club_flag/obj_style");
        _obj_fl_style_L = bindGameObject(@"panel_club_flag/obj_style/button_Left");
        _obj_fl_style_R = bindGameObject(@"panel_club_flag/obj_style/button_Right");
        _obj_fl_style_sv = bindGameObject(@"panel_club_flag/obj_style/obj_scroll_view");
        _obj_fl_color = bindGameObject(@"panel_club_flag/obj_color");
        _obj_fl_color_L = bindGameObject(@"panel_club_flag/obj_color/button_Left");
        _obj_fl_color_R = bindGameObject(@"panel_club_flag/obj_color/button_Right");
        _obj_fl_color_sv = bindGameObject(@"panel_club_flag/obj_color/obj_scroll_view");
        _obj_fl_pattern = bindGameObject(@"panel_club_flag/obj_pattern");
        _obj_fl_pattern_L = bindGameObject(@"panel_club_flag/obj_pattern/button_Left");
        _obj_fl_pattern_R = bindGameObject(@"panel_club_flag/obj_pattern/button_Right");
        _obj_fl_pattern_sv = bindGameObject(@"panel_club_flag/obj_pattern/obj_scroll_view");
        _obj_fl_club_flag = bindGameObject(@"panel_club_flag/obj_preview/obj_club_flag");
        _texture_fl_style = bindTexture(@"panel_club_flag/obj_preview/obj_club_flag/style");
        _texture_fl_pattern = bindTexture(@"panel_club_flag/obj_preview/obj_club_flag/pattern");

        // Children of each option grid are stored by GameObject name; two children with the same
        // name would make Dictionary.Add throw during creation.
        _dic_fl_styles = new Dictionary<string, Transform>();
        GameObject style_grid = bindGameObject(@"panel_club_flag/obj_style/obj_scroll_view/grid");
        for (int i = 0; i < style_grid.transform.childCount; ++i)
        {
            Transform child = style_grid.transform.GetChild(i);
            _dic_fl_styles.Add(child.gameObject.name, child);
        }

        _dic_fl_colors = new Dictionary<string, Transform>();
        GameObject color_grid = bindGameObject(@"panel_club_flag/obj_color/obj_scroll_view/grid");
        for (int i = 0; i < color_grid.transform.childCount; ++i)
        {
            Transform child = color_grid.transform.GetChild(i);
            _dic_fl_colors.Add(child.gameObject.name, child);
        }

        _dic_fl_patterns = new Dictionary<string, Transform>();
        GameObject pattern_grid = bindGameObject(@"panel_club_flag/obj_pattern/obj_scroll_view/grid");
        for (int i = 0; i < pattern_grid.transform.childCount; ++i)
        {
            Transform child = pattern_grid.transform.GetChild(i);
            _dic_fl_patterns.Add(child.gameObject.name, child);
        }

        _obj_find = bindGameObject(@"panel_club_find");
        _obj_fi_close = bindGameObject(@"panel_club_find/button_x");
        _obj_fi_tab_clist_off = bindGameObject(@"panel_club_find/tabs/tab_club_list_off");
        _obj_fi_tab_clist_on = bindGameObject(@"panel_club_find/tabs/tab_club_list_on");
        _obj_fi_tab_invit_off = bindGameObject(@"panel_club_find/tabs/tab_invitation_off");
        _obj_fi_tab_invit_on = bindGameObject(@"panel_club_find/tabs/tab_invitation_on");
        _obj_fi_invit_num = bindGameObject(@"panel_club_find/tabs/obj_num");
        _obj_fi_club_list = bindGameObject(@"panel_club_find/obj_club_list");
        _obj_fi_club_list_grid = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid");
        _obj_fi_search_btn = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/button_search");
        _obj_fi_clear_btn = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/button_clear");
        _obj_fi_club_list_grid_bg = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid_bg");
        _obj_fi_search_rslt = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/obj_search_result");
        _obj_fi_search_info = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/obj_search_result/obj_club_info");
        _obj_fi_search_info_join = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/obj_search_result/obj_club_info/button_join");
        _obj_fi_search_info_flag = bindGameObject(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/obj_search_result/obj_club_info/obj_club_flag");
        _obj_fi_invitation = bindGameObject(@"panel_club_find/obj_invitation");
        _obj_fi_invitation_grid = bindGameObject(@"panel_club_find/obj_invitation/obj_scroll_view/grid");
        _obj_fi_invitation_grid_bg = bindGameObject(@"panel_club_find/obj_invitation/obj_scroll_view/grid_bg");
        _input_fi_club_search_id = bindInput(@"panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/input_club_id");
        _label_fi_invit_num = bindLabel(@"panel_club_find/tabs/obj_num/label_num_text");
        // The find list starts in random mode, so the first club-list tab switch requests random
        // clubs.
        _currentClubList = ClubListContent.RandomList;
        _dic_fi_club = new Dictionary<uint, GameObject>();
        _dic_fi_invitation = new Dictionary<uint, GameObject>();
        _obj_fi_invit_num.SetActive(false);

        _obj_donate = bindGameObject(@"panel_club_donate");
        _obj_do_close = bindGameObject(@"panel_club_donate/button_x");
        _obj_do_donate = bindGameObject(@"panel_club_donate/button_donate");
        _obj_do_minus = bindGameObject(@"panel_club_donate/button_minus");
        _obj_do_plus = bindGameObject(@"panel_club_donate/button_plus");
        _label_do_money = bindLabel(@"panel_club_donate/obj_num/label_num");
        // The donate tier starts at the highest tier allowed for the VIP level read at creation
        // time.
        _donateTier = GetMaxDonateTierByVIP();

        _obj_info_main = bindGameObject(@"panel_club_info_main");
        _obj_im_back_to_game = bindGameObject(@"panel_club_info_main/button_back_to_game");
        _obj_im_back = bindGameObject(@"panel_club_info_main/button_back");
        _obj_im_tab_info_off = bindGameObject(@"panel_club_info_main/tabs/tab_info_off");
        _obj_im_tab_info_on = bindGameObject(@"panel_club_info_main/tabs/tab_info_on");
        _obj_im_tab_members_off = bindGameObject(@"panel_club_info_main/tabs/tab_member_off");
        _obj_im_tab_members_on = bindGameObject(@"panel_club_info_main/tabs/tab_member_on");
        _obj_im_tab_lboard_off = bindGameObject(@"panel_club_info_main/tabs/tab_leader_off");
        _obj_im_tab_lboard_on = bindGameObject(@"panel_club_info_main/tabs/tab_leader_on");
        _obj_im_tab_invite_off = bindGameObject(@"panel_club_info_main/tabs/tab_invitation_off");
        _obj_im_tab_invite_on = bindGameObject(@"panel_club_info_main/tabs/tab_invitation_on");

        _obj_im_tab_req_red = bindGameObject("panel_club_info_main/tabs/tab_invitation_off/sprite_notification");
        _obj_im_tab_req_number = bindGameObject("panel_club_info_main/tabs/tab_invitation_off/label_notification_num");
        _obj_im_tab_req_red.SetActive(false);   // tab紅點
        _obj_im_tab_req_number.SetActive(false);  // tab紅點上的數字

        _obj_im_info = bindGameObject(@"panel_club_info_main/obj_info");
        _obj_im_upgrade = bindGameObject(@"panel_club_info_main/obj_info/button_upgrade");
        _obj_im_config = bindGameObject(@"panel_club_info_main/obj_info/button_config");
        _obj_im_donate = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_money/button_donate");
        _obj_im_announce = bindGameObject(@"panel_club_info_main/obj_info/obj_announce/input_announce");
        _obj_im_edit = bindGameObject(@"panel_club_info_main/obj_info/obj_announce/input_announce/button_edit");
        _obj_im_help = bindGameObject(@"panel_club_info_main/obj_info/button_help");
        _obj_im_club_flag = bindGameObject("panel_club_info_main/obj_info/obj_club_flag");
        _label_im_name = bindLabel(@"panel_club_info_main/obj_info/obj_name/label_name");
        _label_im_id = bindLabel(@"panel_club_info_main/obj_info/obj_name/label_id");
        _label_im_leader = bindLabel(@"panel_club_info_main/obj_info/obj_table/obj_leader/label_leader_name");
        _label_im_level = bindLabel(@"panel_club_info_main/obj_info/obj_table/obj_level/label_level_num");
        _label_im_apply = bindLabel(@"panel_club_info_main/obj_info/obj_table/obj_apply/label_apply_text");
        _label_im_rank = bindLabel(@"panel_club_info_main/obj_info/obj_table/obj_rank/label_rank_text");
        _label_im_members = bindLabel(@"panel_club_info_main/obj_info/obj_table/obj_members/label_members_text");
        _label_im_money = bindLabel(@"panel_club_info_main/obj_info/obj_table/obj_money/label_money_num");
        _input_im_announce = bindWebGlInput(@"panel_club_info_main/obj_info/obj_announce/input_announce");

        _input_im_announce.characterLimit = (int)cs_xml_data.getInstance.getClubSetting(ClubSetting.ANNOUNCE_LENGTH);

        _obj_im_members = bindGameObject(@"panel_club_info_main/obj_members");
        _obj_im_members_grid = bindGameObject(@"panel_club_info_main/obj_members/obj_content/obj_scroll_view/grid");
        _obj_im_members_grid_bg = bindGameObject(@"panel_club_info_main/obj_members/obj_content/obj_scroll_view/grid_bg");
        _dic_im_members = new Dictionary<uint, GameObject>();

        _obj_im_lboard = bindGameObject(@"panel_club_info_main/obj_leaderboard");
        _obj_im_le_level = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_rank_level");
        _obj_im_le_this_week = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_this_week");
        _obj_im_le_last_week = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_last_week");
        _obj_im_le_reward = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_get_reward");
        _obj_im_le_clock = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_clock");
        _obj_im_le_have_rank = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank");
        _obj_im_le_upper = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper");
        _obj_im_le_middle = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle");
        _obj_im_le_bottom = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom");
        _obj_im_le_no_rank = bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/no_rank");
        _label_im_le_time = bindLabel(@"panel_club_info_main/obj_leaderboard/obj_clock/label_timer");

        // Category button backgrounds in rank-type order: index 0 this week, 1 last week, 2 level;
        // SwitchRankType indexes this list directly by type.
        _sprite_im_le_catagory_bg = new List<UISprite>();
        _sprite_im_le_catagory_bg.Add(bindSprite(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_this_week/background"));
        _sprite_im_le_catagory_bg.Add(bindSprite(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_last_week/background"));
        _sprite_im_le_catagory_bg.Add(bindSprite(@"panel_club_info_main/obj_leaderboard/obj_catagory/button_rank_level/background"));

        // Own-range widgets are listed middle, upper, bottom, so index 0 is the player's own club,
        // 1 the club above and 2 the club below; FillLeaderboardInfo reaches them as slot key
        // minus 3.
        _obj_im_le_info = new List<GameObject>(3);
        _obj_im_le_info.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info"));
        _obj_im_le_info.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info"));
        _obj_im_le_info.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info"));

        _obj_im_le_infom = new List<GameObject>(3);
        _obj_im_le_infom.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/obj_money"));
        _obj_im_le_infom.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/obj_money"));
        _obj_im_le_infom.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/obj_money"));

        _obj_im_le_infol = new List<GameObject>(3);
        _obj_im_le_infol.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/obj_level"));
        _obj_im_le_infol.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/obj_level"));
        _obj_im_le_infol.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/obj_level"));

        // Six flags in slot order: the three top-rank orbs, then the middle, upper and bottom rows
        // of the own range, so the list index equals the slot key.
        _obj_im_le_flag = new List<GameObject>(6);
        _obj_im_le_flag.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_1)/obj_club_flag_orb"));
        _obj_im_le_flag.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_2)/obj_club_flag_orb"));
        _obj_im_le_flag.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_3)/obj_club_flag_orb"));
        _obj_im_le_flag.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/obj_club_flag"));
        _obj_im_le_flag.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/obj_club_flag"));
        _obj_im_le_flag.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/obj_club_flag"));

        _obj_im_le_up = new List<GameObject>(3);
        _obj_im_le_up.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/sprite_arrow_up"));
        _obj_im_le_up.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/sprite_arrow_up"));
        _obj_im_le_up.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/sprite_arrow_up"));

        _obj_im_le_down = new List<GameObject>(3);
        _obj_im_le_down.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/sprite_arrow_down"));
        _obj_im_le_down.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/sprite_arrow_down"));
        _obj_im_le_down.Add(bindGameObject(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/sprite_arrow_down"));

        // Name labels, also in slot order 0-5, used for both the top three and the own range.
        _label_im_le_name = new List<UILabel>(6);
        _label_im_le_name.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_1)/label_id"));
        _label_im_le_name.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_2)/label_id"));
        _label_im_le_name.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_3)/label_id"));
        _label_im_le_name.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/label_id"));
        _label_im_le_name.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/label_id"));
        _label_im_le_name.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/label_id"));

        // Level labels exist only for the top three, so slots 0-2 use them and the own-range slots
        // show level through the score labels.
        _label_im_le_level = new List<UILabel>(3);
        _label_im_le_level.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_1)/label_level"));
        _label_im_le_level.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_2)/label_level"));
        _label_im_le_level.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_top3/anchor(rank_3)/label_level"));

        _label_im_le_rank = new List<UILabel>(3);
        _label_im_le_rank.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/label_order"));
        _label_im_le_rank.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/label_order"));
        _label_im_le_rank.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/label_order"));

        // Entries 0-2 are the money scores of middle, upper and bottom, entries 3-5 their level
        // scores. FillLeaderboardInfo reads index key for the level ranking and key minus 3
        // otherwise, so both map to the right row.
        _label_im_le_score = new List<UILabel>(6);
        _label_im_le_score.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/obj_money/label_score"));
        _label_im_le_score.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/obj_money/label_score"));
        _label_im_le_score.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/obj_money/label_score"));
        _label_im_le_score.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_middle/obj_info/obj_level/label_score"));
        _label_im_le_score.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_upper/obj_info/obj_level/label_score"));
        _label_im_le_score.Add(bindLabel(@"panel_club_info_main/obj_leaderboard/obj_my_range/have_rank/obj_bottom/obj_info/obj_level/label_score"));

        // Slot maps for the three rank types, filled by the ladder notifications and redrawn by
        // ShowLeaderboard.
        _dic_im_le_club_info = new Dictionary<int, ClubInfoRank>[3];
        _dic_im_le_club_info[0] = new Dictionary<int, ClubInfoRank>();
        _dic_im_le_club_info[1] = new Dictionary<int, ClubInfoRank>();
        _dic_im_le_club_info[2] = new Dictionary<int, ClubInfoRank>();
   
        _obj_im_invitation = bindGameObject(@"panel_club_info_main/obj_invitation");
        _obj_im_in_ok = bindGameObject(@"panel_club_info_main/obj_invitation/obj_send/obj_enter_id/button_ok");

        //審核申請
        _obj_im_in_request = bindGameObject(@"panel_club_info_main/obj_invitation/obj_review_requests");
        _obj_im_in_req_review = bindGameObject(@"panel_club_info_main/obj_invitation/obj_review_requests/button_review");
        _obj_im_in_req_red = bindGameObject(@"panel_club_info_main/obj_invitation/obj_review_requests/sprite_notification");
        _obj_im_in_req_number = bindGameObject(@"panel_club_info_main/obj_invitation/obj_review_requests/label_notification_num");

        _input_im_in_id = bindInput(@"panel_club_info_main/obj_invitation/obj_send/obj_enter_id/input_id");

        _obj_config = bindGameObject(@"panel_club_config");
        _obj_co_close = bindGameObject(@"panel_club_config/button_close");
        _obj_co_ok = bindGameObject(@"panel_club_config/button_ok");
        _obj_co_leave = bindGameObject(@"panel_club_config/button_leave_club");
        _obj_co_dismiss = bindGameObject(@"panel_club_config/button_dismiss_club");
        _obj_co_mask = bindGameObject(@"panel_club_config/obj_options/sprite_mask");
        _toggle_co_closed = bindToggle(@"panel_club_config/obj_options/checkbox_closed");
        _toggle_co_manual = bindToggle(@"panel_club_config/obj_options/checkbox_review");
        _toggle_co_auto = bindToggle(@"panel_club_config/obj_options/checkbox_auto");
        _label_co_tip1 = bindLabel(@"panel_club_config/label_tip_1");

        _obj_invite = bindGameObject(@"panel_club_invite");
        _obj_in_ok = bindGameObject(@"panel_club_invite/button_ok");
        _obj_in_no = bindGameObject(@"panel_club_invite/button_no");
        _obj_in_face = bindGameObject(@"panel_club_invite/obj_content/texture_face");
        _label_in_gid = bindLabel(@"panel_club_invite/obj_content/obj_gid/label_gid");
        _label_in_name = bindLabel(@"panel_club_invite/obj_content/label_name");
        _label_in_online = bindLabel(@"panel_club_invite/obj_content/label_online_info");

        _obj_requests = bindGameObject(@"panel_club_requests");
        _obj_re_close = bindGameObject(@"panel_club_requests/button_x");
        // The scroll view's content is supplied later with SetContent and the UpdateRequest
        // callback; Reposition here runs once with no callback.
        _ujsv_re_grid = bindGameObject(@"panel_club_requests/obj_content/obj_scroll_view").GetComponent<UjScrollView>();
        _ujsv_re_grid.Reposition(null);

        _obj_message = bindGameObject(@"panel_club_message");
        _obj_me_ok = bindGameObject(@"panel_club_message/button_ok");
        _obj_me_no = bindGameObject(@"panel_club_message/button_no");
        _label_me_msg = bindLabel(@"panel_club_message/label");

        _obj_help = bindGameObject("panel_club_help");
        _obj_he_back_to_game = bindGameObject("panel_club_help/button_back_to_game");
        _obj_he_table = bindGameObject("panel_club_help/obj_scroll_view/obj_table");
        _obj_he_title = bindGameObject("panel_club_help/obj_scroll_view/obj_table/cell_title");
        _sv_he_scroll_view = bindScrollView("panel_club_help/obj_scroll_view");
        _sprite_he_table_bg = bindSprite("panel_club_help/obj_scroll_view/sprite_table_bg");
        _table_he_table = bindTable("panel_club_help/obj_scroll_view/obj_table");
        _label_he_title = bindLabel("panel_club_help/obj_scroll_view/obj_table/cell_title/label_title");

        _obj_loading = bindGameObject("panel_club_loading");

        // Binds the club-table widgets and creates the table-change window before the lists below
        // are built.
        create_room();

        // Cells for class privileges, in privilege index order as CreateClassHelpContent reads
        // them with ClubClass.hasPrivilege.
        _listClassCellPath = new List<string>();
        _listClassCellPath.Add(path_cell_donate);
        _listClassCellPath.Add(path_cell_upgrade);
        _listClassCellPath.Add(path_cell_announcement);
        _listClassCellPath.Add(path_cell_leave);
        _listClassCellPath.Add(path_cell_dismiss);
        _listClassCellPath.Add(path_cell_promote);
        _listClassCellPath.Add(path_cell_kick);
        _listClassCellPath.Add(path_cell_config);
        _listClassCellPath.Add(path_cell_review);

        _listFindCellPath = new List<string>();
        _listFindCellPath.Add(path_cell_auto);
        _listFindCellPath.Add(path_cell_create);
        _listFindCellPath.Add(path_cell_find);

        // Text keys for the three find-help cells, in the same order as _listFindCellPath.
        _listFindCellStrKey = new List<int>();
        _listFindCellStrKey.Add(7303);
        _listFindCellStrKey.Add(7305);
        _listFindCellStrKey.Add(7304);

        _cached_prefabs = new Dictionary<string, GameObject>();

        _sub_panels = new List<GameObject>();
        _sub_panels.Add(_obj_requests);
        _sub_panels.Add(_obj_invite);
        _sub_panels.Add(_obj_config);
        _sub_panels.Add(_obj_info_main);
        _sub_panels.Add(_obj_donate);
        _sub_panels.Add(_obj_find);
        _sub_panels.Add(_obj_flag);
        _sub_panels.Add(_obj_create);
        _sub_panels.Add(_obj_find_main);
        _sub_panels.Add(_obj_help);
        _sub_panels.Add(_obj_message);
        _sub_panels.Add(_obj_loading);

        _cached_flag_textures = new Dictionary<string, Texture>();

        // The window starts hidden; NotifyKind_OpenMyClub or NotifyKind_OpenOthersClub makes it
        // visible.
        setOrder(DefNguiOrder.CLUB);
        visible = false;
    }

    /// <summary>
    /// Detaches the observer registration and destroys the table-change window created in
    /// create_room.
    /// </summary>
    protected override void V_Destroy()
    {
        destroyObserver();
        _cs_ngui_club_change.destroy();
    }

    #endregion Create

    #region Window visible

    /// <summary>
    /// Showing puts the panel at local position (1, 1, 1). Hiding moves it 5000 units down and
    /// clears the club, invitation and member lists, the temporary search flags and the member
    /// selection, so the next opening starts from freshly requested data.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == true)
        {
            _panelGameObj.transform.localPosition = new Vector3(1f, 1f, 1f);
        }
        else
        {
            _panelGameObj.transform.localPosition = new Vector3(0f, -5000f, 0f);
            RemoveAllFromClubList();
            RemoveAllFromInvitation();
            RemoveAllFromMembersList();
            ResetTempFlags();
            UnselectMember();
        }

        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// Hides every sub-panel and activates the requested one, then records it in _currentPanel. A
    /// nil or unknown panel only logs a warning, leaves the panels as they were and is still
    /// recorded.
    /// </summary>
    private void ShowPanel(ClubPanel panel)
    {
        switch (panel)
        {
            case ClubPanel.FindMain:
                HideAllPanel();
                _obj_find_main.SetActive(true);
                break;
            case ClubPanel.Create:
                HideAllPanel();
                _obj_create.SetActive(true);
                break;
            case ClubPanel.Flag:
                HideAllPanel();
                _obj_flag.SetActive(true);
                break;
            case ClubPanel.Find:
                HideAllPanel();
                _obj_find.SetActive(true);
                break;
            case ClubPanel.Donate:
                HideAllPanel();
                _obj_donate.SetActive(true);
                break;
            case ClubPanel.InfoMain:
                HideAllPanel();
                _obj_info_main.SetActive(true);
                break;
            case ClubPanel.Config:
                HideAllPanel();
                _obj_config.SetActive(true);
                break;
            case ClubPanel.Invite:
                HideAllPanel();
                _obj_invite.SetActive(true);
                break;
            case ClubPanel.Request:
                HideAllPanel();
                _obj_requests.SetActive(true);
                break;
            case ClubPanel.ClubHelp:
                // Saved before HideAllPanel and before _currentPanel changes, so the saved values
                // describe the panel being left; the help panel's back button restores them
                // through ReopenLastPanel.
                _myLastOpenPanel = _currentPanel;
                _myLastOpenInfoTab = _currentInfoTab;
                HideAllPanel();
                _obj_help.SetActive(true);
                break;
            default:
                Debug.LogWarning("ShowPanel falied: " + panel);
                break;
        }

        _currentPanel = panel;
    }

    /// <summary>
    /// Highlights the chosen tab and shows its content while hiding the other four. Only the table
    /// tab hides both back buttons and refreshes the room view through FillClubRoom.
    /// </summary>
    private void ShowInfoTab(ClubInfoTab tab)
    {
        switch (tab)
        {
            case ClubInfoTab.Info:
                _obj_im_tab_info_on.SetActive(true);
                _obj_im_tab_members_on.SetActive(false);
                _obj_im_tab_lboard_on.SetActive(false);
                _obj_im_tab_invite_on.SetActive(false);
                _obj_im_tab_room_on.SetActive(false);
                _obj_im_info.SetActive(true);
                _obj_im_members.SetActive(false);
                _obj_im_lboard.SetActive(false);
                _obj_im_invitation.SetActive(false);
                _obj_im_room.SetActive(false);
                _obj_im_back_to_game.SetActive(true);
                _obj_im_back.SetActive(false);
                break;
            case ClubInfoTab.Members:
                _obj_im_tab_info_on.SetActive(false);
                _obj_im_tab_members_on.SetActive(true);
                _obj_im_tab_lboard_on.SetActive(false);
                _obj_im_tab_invite_on.SetActive(false);
                _obj_im_tab_room_on.SetActive(false);
                _obj_im_info.SetActive(false);
                _obj_im_members.SetActive(true);
                _obj_im_lboard.SetActive(false);
                _obj_im_invitation.SetActive(false);
                _obj_im_room.SetActive(false);
                _obj_im_back_to_game.SetActive(true);
                _obj_im_back.SetActive(false);
                break;
            case ClubInfoTab.Leaderboard:
                _obj_im_tab_info_on.SetActive(false);
                _obj_im_tab_members_on.SetActive(false);
                _obj_im_tab_lboard_on.SetActive(true);
                _obj_im_tab_invite_on.SetActive(false);
                _obj_im_tab_room_on.SetActive(false);
                _obj_im_info.SetActive(false);
                _obj_im_members.SetActive(false);
                _obj_im_lboard.SetActive(true);
                _obj_im_invitation.SetActive(false);
                _obj_im_room.SetActive(false);
                _obj_im_back_to_game.SetActive(true);
                _obj_im_back.SetActive(false);
                break;
            case ClubInfoTab.Invitation:
                _obj_im_tab_info_on.SetActive(false);
                _obj_im_tab_members_on.SetActive(false);
                _obj_im_tab_lboard_on.SetActive(false);
                _obj_im_tab_invite_on.SetActive(true);
                _obj_im_tab_room_on.SetActive(false);
                _obj_im_info.SetActive(false);
                _obj_im_members.SetActive(false);
                _obj_im_lboard.SetActive(false);
                _obj_im_invitation.SetActive(true);
                _obj_im_room.SetActive(false);
                _obj_im_back_to_game.SetActive(true);
                _obj_im_back.SetActive(false);
                break;
            case ClubInfoTab.ClubTable:
                _obj_im_tab_info_on.SetActive(false);
                _obj_im_tab_members_on.SetActive(false);
                _obj_im_tab_lboard_on.SetActive(false);
                _obj_im_tab_invite_on.SetActive(false);
                _obj_im_tab_room_on.SetActive(true);
                _obj_im_info.SetActive(false);
                _obj_im_members.SetActive(false);
                _obj_im_lboard.SetActive(false);
                _obj_im_invitation.SetActive(false);
                _obj_im_room.SetActive(true);
                _obj_im_back_to_game.SetActive(false);
                _obj_im_back.SetActive(false);
                FillClubRoom();
                break;
            default:
                Debug.LogWarning("ShowInfoTab falied: " + tab);
                break;
        }

        _currentInfoTab = tab;

        // Leaving the members tab drops the selected member, so no option widgets stay cached for
        // a row that is no longer visible.
        if (tab != ClubInfoTab.Members)
        {
            UnselectMember();
        }
    }

    /// <summary>
    /// Records the tab before switching, so a nil or unknown tab is recorded even though it only
    /// logs a warning.
    /// </summary>
    private void ShowFindTab(ClubFindTab tab)
    {
        _currentFindTab = tab;

        switch (tab)
        {
            case ClubFindTab.ClubList:
                _obj_fi_tab_clist_on.SetActive(true);
                _obj_fi_tab_invit_on.SetActive(false);
                _obj_fi_club_list.SetActive(true);
                _obj_fi_invitation.SetActive(false);
                break;
            case ClubFindTab.Invitation:
                _obj_fi_tab_clist_on.SetActive(false);
                _obj_fi_tab_invit_on.SetActive(true);
                _obj_fi_club_list.SetActive(false);
                _obj_fi_invitation.SetActive(true);
                break;
            default:
                Debug.LogWarning("ShowInvitationTab falied: " + tab);
                break;
        }
    }

    /// <summary>
    /// Appends a cell and a separator bar to the help table for each find tip, sizing each cell to
    /// its text height plus 60 and adding every cell and bar height to the background sprite
    /// height. The title cell is child 0, so after n rows the children run title, cell, bar, ...,
    /// and the last bar sits at index 2n; with three tips children 0..6 exist and child 6 is
    /// destroyed.
    /// </summary>
    private void CreateFindHelpContent()
    {
        float contentSizeY = NGUIMath.CalculateRelativeWidgetBounds(_obj_he_title.transform).size.y;
        int removableColumn = 0;
        int bottomPadding = 60;
        _label_he_title.text = cs_xml_data.getInstance.getStr(7302);

        for (int i = 0, nRows = _listFindCellPath.Count; i < nRows; ++i)
        {
            // Insert Row
            GameObject cell = LoadAndCachePrefab(_listFindCellPath[i]);
            GameObject newCell = NGUITools.AddChild(_obj_he_table, cell);
            GameObject obj_bar = LoadAndCachePrefab(path_bar);
            GameObject newBar = NGUITools.AddChild(_obj_he_table, obj_bar);
            newBar.transform.localScale = new Vector3(14f, 1f, 1f);

            UILabel label_text = newCell.transform.Find("label_text").GetComponent<UILabel>();
            label_text.text = cs_xml_data.getInstance.getStr(_listFindCellStrKey[i]);

            Bounds newCellBound = NGUIMath.CalculateRelativeWidgetBounds(newCell.transform);
            newCell.GetComponent<UIWidget>().height = (int)(newCellBound.size.y) + bottomPadding;
            contentSizeY += newCellBound.size.y + bottomPadding;
            contentSizeY += NGUIMath.CalculateRelativeWidgetBounds(newBar.transform).size.y;

            removableColumn += 2;
        }

        NGUITools.Destroy(_obj_he_table.transform.GetChild(removableColumn));
        _sprite_he_table_bg.height = (int)contentSizeY;
        // The scroll view is reset around Reposition so the view starts at the top of the rebuilt
        // table.
        _sv_he_scroll_view.ResetPosition();
        _table_he_table.Reposition();
        _sv_he_scroll_view.ResetPosition();
    }

    /// <summary>
    /// Same layout as CreateFindHelpContent, but rows come only from the privileges the player's
    /// class has. Index i selects both the cell prefab and the text key, so _listClassCellPath must
    /// stay in privilege order; removableColumn counts only the rows actually added.
    /// </summary>
    private void CreateClassHelpContent()
    {
        int _class = cs_main.getInstance.getCC.myClub._class;
        float contentSizeY = NGUIMath.CalculateRelativeWidgetBounds(_obj_he_title.transform).size.y;
        int removableColumn = 0;
        int bottomPadding = 60;
        _label_he_title.text = cs_xml_data.getInstance.getStr(ClubClass.getHelpTitleKey(_class));

        for (int i = 0; i < ClubClass.PrivilegeCnt; ++i)
        {
            if(ClubClass.hasPrivilege(_class,i))
            {
                // Insert Row
                GameObject cell = LoadAndCachePrefab(_listClassCellPath[i]);
                GameObject newCell = NGUITools.AddChild(_obj_he_table, cell);
                GameObject obj_bar = LoadAndCachePrefab(path_bar);
                GameObject newBar = NGUITools.AddChild(_obj_he_table, obj_bar);
                newBar.transform.localScale = new Vector3(14f,1f,1f);

                UILabel label_text = newCell.transform.Find("label_text").GetComponent<UILabel>();
                label_text.text = cs_xml_data.getInstance.getStr(ClubClass.getPrivilegeStrKey(_class, i));

                Bounds newCellBound = NGUIMath.CalculateRelativeWidgetBounds(newCell.transform);
                newCell.GetComponent<UIWidget>().height = (int)(newCellBound.size.y)+ bottomPadding;
                contentSizeY += newCellBound.size.y + bottomPadding;
                contentSizeY += NGUIMath.CalculateRelativeWidgetBounds(newBar.transform).size.y;

                removableColumn += 2;
            }
        }

        NGUITools.Destroy(_obj_he_table.transform.GetChild(removableColumn));
        _sprite_he_table_bg.height = (int)contentSizeY;
        _sv_he_scroll_view.ResetPosition();
        _table_he_table.Reposition();
        _sv_he_scroll_view.ResetPosition();
    }

    /// <summary>
    /// Destroys every help-table child above index 0, leaving only the title, so either help
    /// builder can run again; the help back button calls it after both kinds of help.
    /// </summary>
    private void RemoveClassHelpContent()
    {
        int i = _obj_he_table.transform.childCount;
        Transform trans = _obj_he_table.transform;
        for(int j = i-1; j > 0; --j)
        {
            NGUITools.Destroy(trans.GetChild(j));
        }
        _table_he_table.Reposition();
    }

    /// <summary>
    /// Moves the highlight from the previous type to the new one, shows the countdown clock only
    /// for this week (type 0) and redraws from the cached slots of that type. Calling it with the
    /// current type marks the same button unselected and then selected again.
    /// </summary>
    private void SwitchRankType(int type)
    {
        _last_rank_type = _current_rank_type;
        _current_rank_type = type;

        _sprite_im_le_catagory_bg[_last_rank_type].spriteName = "button_profile_unselected";
        _sprite_im_le_catagory_bg[_current_rank_type].spriteName = "button_profile_selected";

        if (type == 0)
        {
            _obj_im_le_clock.SetActive(true);
        }
        else
        {
            _obj_im_le_clock.SetActive(false);
        }

        ShowLeaderboard(_dic_im_le_club_info[type]);
    }

    /// <summary>
    /// Shows either the random rows or the search result row. Random rows stay in _dic_fi_club
    /// while hidden, so switching back needs no new request.
    /// </summary>
    private void SwitchRandomAndSearch(ClubListContent content)
    {
        _currentClubList = content;

        switch (content)
        {
            case ClubListContent.RandomList:
                foreach (GameObject club in _dic_fi_club.Values)
                {
                    club.SetActive(true);
                }
                _obj_fi_club_list_grid_bg.SetActive(true);
                _obj_fi_search_rslt.SetActive(false);
                break;
            case ClubListContent.SearchResult:
                foreach (GameObject club in _dic_fi_club.Values)
                {
                    club.SetActive(false);
                }
                _obj_fi_club_list_grid_bg.SetActive(false);
                _obj_fi_search_rslt.SetActive(true);
                break;
            default:
                Debug.LogWarning("SwitchSearchAndRandom falied: " + content);
                break;
        }
    }
    /// <summary>
    /// Deactivates every registered sub-panel, including the message and loading overlays.
    /// </summary>
    private void HideAllPanel()
    {
        for (int i = _sub_panels.Count - 1; i >= 0; --i)
        {
            _sub_panels[i].SetActive(false);
        }
    }

    #endregion Window visible

    #region Common Functions

    /// <summary>
    /// cached prefab. other function do not need call bundle loader
    /// </summary>
    private GameObject LoadAndCachePrefab(string path)
    {
        GameObject prefab;

        // The first request for a path loads it through ResourcesBundleLoader and caches the
        // result, null included; later calls reuse the cached entry.
        if (!_cached_prefabs.ContainsKey(path))
        {
            prefab = ResourcesBundleLoader.Load<GameObject>(path);
            _cached_prefabs.Add(path, prefab);
        }
        else
        {
            prefab = _cached_prefabs[path];
        }

        if (prefab == null)
        {
            Debug.LogWarning("cant load: " + path);
            return null;
        }

        return prefab;
    }

    /// <summary>
    /// Clears the search result, the search-bar flag and the rank request tag; called when the
    /// window hides and by the search clear button.
    /// </summary>
    private void ResetTempFlags()
    {
        _searchClubInfo = null;
        _isSearchBar = false;
        _funcID = 0;
    }

    /// <summary>
    /// Clears every saved panel, tab and list value, so ReopenLastPanel has nothing to restore.
    /// </summary>
    private void ResetLastOpenPanel()
    {
        _myLastOpenPanel = ClubPanel.nil;
        _myLastOpenFindTab = ClubFindTab.nil;
        _myLastOpenClubList = ClubListContent.nil;
        _myLastOpenInfoTab = ClubInfoTab.nil;
    }

    /// <summary>
    /// Restores the panel saved before the help panel or another club's info was opened and reports
    /// whether it did. A saved find or info panel also needs a saved tab, otherwise nothing is
    /// restored and false is returned. A restored info panel is refilled from the player's own club
    /// data. The back button passes the result to ApplyVisible, so the window closes when nothing
    /// was restored.
    /// </summary>
    private bool ReopenLastPanel()
    {
        if (_myLastOpenPanel == ClubPanel.nil)
        {
            ResetLastOpenPanel();
            return false;
        }

        if (_myLastOpenPanel == ClubPanel.FindMain)
        {
            ShowPanel(ClubPanel.FindMain);
            ResetLastOpenPanel();
            return true;
        }
        
        if(_myLastOpenPanel == ClubPanel.Find)
        {
            if (_myLastOpenFindTab == ClubFindTab.nil)
            {
                ResetLastOpenPanel();
                return false;
            }

            ShowPanel(ClubPanel.Find);
            ShowFindTab(_myLastOpenFindTab);

            // Only a saved random list is re-applied; for a saved search view the list is left as
            // it currently is.
            if (_myLastOpenClubList == ClubListContent.RandomList)
            {
                SwitchRandomAndSearch(_myLastOpenClubList);
            }

            ResetLastOpenPanel();
            return true;
        }

        if (_myLastOpenPanel == ClubPanel.InfoMain)
        {
            if (_myLastOpenInfoTab == ClubInfoTab.nil)
            {
                ResetLastOpenPanel();
                return false;
            }

            ShowPanel(ClubPanel.InfoMain);
            ShowInfoTab(_myLastOpenInfoTab);
            FillInfoMain(cs_main.getInstance.getCC.myClub);    
            ResetLastOpenPanel();
            return true;
        }

        // A saved panel other than find-main, find or info is not restored, and its saved state is
        // kept.
        return false;
    }

    #endregion Common Functions

    #region Find Panel Functions

    // check level achievement and cost
    private List<string> CheckCreateRequirement()
    {
        // Collects one localized tip per unmet create requirement (level, achievement points,
        // money), each with %s replaced by the required value; an empty list means the player may
        // create a club.
        List<string> tips = new List<string>();
        cs_player_full_show_info pfs = cs_player_self_data.getInstance.full_show_info;

        long levelmin = cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_LEVEL_MIN);

        if (cs_xml_data.getInstance.getLevelByExp(pfs.main_exp) < levelmin)
        {
            tips.Add(cs_xml_data.getInstance.getStr(7308).Replace("%s", levelmin.ToString()));
        }

        long achiv = cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_ACHIV);
        if (pfs.ach_points < achiv)
        {
            tips.Add(cs_xml_data.getInstance.getStr(7309).Replace("%s", achiv.ToString()));
        }

        double cost = cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_COST);
        if (pfs.money < cost)
        {
            tips.Add(cs_xml_data.getInstance.getStr(7310).Replace("%s", GMethod.conversionCash(cost)));
        }

        return tips;
    }

    /// <summary>
    /// Routes a club list to the grid, prefabs, store and fill method of the chosen tab; nil adds
    /// nothing.
    /// </summary>
    private void ListClubs(ClubFindTab tab, List<ClubInfo> list)
    {
        switch (tab)
        {
            case ClubFindTab.ClubList:
                doListClubs(list, _obj_fi_club_list_grid, _obj_fi_club_list_grid_bg, path_list_club_info, path_list_club_info_bg, _dic_fi_club, new FillClubInfoDelegate(FillClubInfo));
                break;
            case ClubFindTab.Invitation:
                doListClubs(list, _obj_fi_invitation_grid, _obj_fi_invitation_grid_bg, path_list_invitation, path_list_invitation_bg, _dic_fi_invitation, new FillClubInfoDelegate(FillInvitation));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills one row and its background row; i is the club's position in the incoming list and
    /// decides the stripe.
    /// </summary>
    private delegate void FillClubInfoDelegate(GameObject listClubInfo, GameObject listClubInfoBg, ClubInfo clubInfo, int i);

    /// <summary>
    /// Adds a row and a background row for each club not already in store, fills them through del
    /// and records them by club ID, then repositions both grids without animation. An empty list
    /// returns before any prefab load or reposition. A skipped duplicate still uses up its index i,
    /// so stripes follow list position rather than the number of rows added.
    /// </summary>
    private void doListClubs(List<ClubInfo> list, GameObject grid, GameObject gridBG, string pathList, string PathBG, Dictionary<uint, GameObject> store, FillClubInfoDelegate del)
    {
        int count = list.Count;
        if (count <= 0)
        {
            return; //no others to show
        }

        var item = LoadAndCachePrefab(pathList);
        var itembg = LoadAndCachePrefab(PathBG);

        for (int i = 0; i < count; ++i)
        {
            ClubInfo clubInfo = list[i];

            if (store.ContainsKey(clubInfo.club_id))
            {
                continue;
            }

            GameObject newClubInfo = NGUITools.AddChild(grid, item);
            GameObject newClubInfoBg = NGUITools.AddChild(gridBG, itembg);

            del.Invoke(newClubInfo, newClubInfoBg, clubInfo, i);

            store.Add(clubInfo.club_id, newClubInfo);
        }

        //  Resort  //
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.animateSmoothly = false;
        uiGrid.Reposition();

        UIGrid uigridBg = gridBG.GetComponent<UIGrid>();
        uigridBg.animateSmoothly = false;
        uigridBg.Reposition();
    }

    /// <summary>
    /// Writes a club's name, ID, level, size, apply mode and flag into a row, skipping any child
    /// the row lacks. The search result row is passed with a null background, which the stripe
    /// block skips.
    /// </summary>
    private void FillClubInfo(GameObject listClubInfo, GameObject listClubInfoBg, ClubInfo clubInfo, int i)
    {
        if (listClubInfo == null)
        {
            return;
        }

        Transform obj_info = listClubInfo.transform.Find("obj_info");
        if (obj_info == null)
        {
            return;
        }

        Transform label_name = obj_info.Find("label_name");
        if (label_name != null)
        {
            label_name.GetComponent<UILabel>().text = clubInfo.title;
        }

        Transform label_id_num = obj_info.Find("label_id_num");
        if (label_id_num != null)
        {
            label_id_num.GetComponent<UILabel>().text = clubInfo.club_id.ToString();
        }

        Transform label_level = obj_info.Find("label_level");
        if (label_level != null)
        {
            label_level.GetComponent<UILabel>().text = clubInfo.level.ToString();
        }

        Transform label_members = obj_info.Find("label_members");
        if (label_members != null)
        {
            // club_size_view is shown inside square brackets with a leading space.
            label_members.GetComponent<UILabel>().text = "[ " + clubInfo.club_size_view + "]";
        }

        Transform label_type = obj_info.Find("label_type");
        if (label_type != null)
        {
            label_type.GetComponent<UILabel>().text = Localization.Get(_applyToIndex[(int)clubInfo.apply < _applyToIndex.Length - 1 ? (int)clubInfo.apply : _applyErrorIndex], true);
        }

        Transform obj_club_flag = listClubInfo.transform.Find("obj_club_flag");
        if (obj_club_flag != null)
        {
            GMethod.showClubFlag(obj_club_flag.gameObject, clubInfo.flag_style, clubInfo.flag_pattern, clubInfo.flag_color);
        }
        
        if(listClubInfoBg != null)
        {
            Transform bg = listClubInfoBg.transform.Find("sprite_bg");

            // Even list positions show the stripe and odd positions hide it.
            if (i % 2 == 0 && bg != null) 
            {
                bg.gameObject.SetActive(true);
            }
            else
            {
                bg.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Same fill as FillClubInfo without the apply-mode label; here the background row is required.
    /// </summary>
    private void FillInvitation(GameObject listClubInfo, GameObject listClubInfoBg, ClubInfo clubInfo, int i)
    {
        if (listClubInfo == null)
        {
            return;
        }

        Transform obj_info = listClubInfo.transform.Find("obj_info");
        if (obj_info == null)
        {
            return;
        }

        Transform label_name = obj_info.Find("label_name");
        if (label_name != null)
        {
            label_name.GetComponent<UILabel>().text = clubInfo.title;
        }

        Transform label_id_num = obj_info.Find("label_id_num");
        if (label_id_num != null)
        {
            label_id_num.GetComponent<UILabel>().text = clubInfo.club_id.ToString();
        }

        Transform label_level = obj_info.Find("label_level");
        if (label_level != null)
        {
            label_level.GetComponent<UILabel>().text = clubInfo.level.ToString();
        }

        Transform label_members = obj_info.Find("label_members");
        if (label_members != null)
        {
            label_members.GetComponent<UILabel>().text = "[ " + clubInfo.club_size_view + "]";
        }

        Transform obj_club_flag = listClubInfo.transform.Find("obj_club_flag");
        if (obj_club_flag != null)
        {
            GMethod.showClubFlag(obj_club_flag.gameObject, clubInfo.flag_style, clubInfo.flag_pattern, clubInfo.flag_color);
        }

        Transform bg = listClubInfoBg.transform.Find("sprite_bg");

        if (i % 2 == 0 && bg != null)
        {
            bg.gameObject.SetActive(true);
        }
        else
        {
            bg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes a club's row and destroys the last background row, not one belonging to that club,
    /// which keeps the number of background rows equal to the number of rows; both grids then
    /// reposition with animation. An ID not in store is ignored.
    /// </summary>
    private void RemoveFromClubList(uint clubID, GameObject grid, GameObject gridBG, Dictionary<uint, GameObject> store)
    {
        if (!store.ContainsKey(clubID))
        {
            return;
        }

        Transform lastBG = gridBG.transform.GetChild(gridBG.transform.childCount - 1);
        NGUITools.Destroy(lastBG.gameObject);

        GameObject gameObeject = store[clubID];
        NGUITools.Destroy(gameObeject);
        store.Remove(clubID);

        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        uiGrid.animateSmoothly = true;
        uiGrid.Reposition();

        UIGrid uigridBg = gridBG.GetComponent<UIGrid>();
        uigridBg.animateSmoothly = true;
        uigridBg.Reposition();
    }

    /// <summary>
    /// Clears the dictionary and destroys children from the end down to index 1, so the first child
    /// of each grid survives every clear.
    /// </summary>
    private void RemoveAllFromClubList()
    {
        _dic_fi_club.Clear();
        if(_obj_fi_club_list_grid.transform.childCount > 1)
        {
            for (int i = _obj_fi_club_list_grid.transform.childCount - 1; i > 0; --i)
            {
                GameObject go = _obj_fi_club_list_grid.transform.GetChild(i).gameObject;
                NGUITools.Destroy(go);
            }
        }

        if (_obj_fi_club_list_grid_bg.transform.childCount > 1)
        {
            for (int i = _obj_fi_club_list_grid_bg.transform.childCount - 1; i > 0; --i)
            {
                GameObject go = _obj_fi_club_list_grid_bg.transform.GetChild(i).gameObject;
                NGUITools.Destroy(go);
            }
        }
    }

    /// <summary>
    /// Unlike the club list, both invitation grids are emptied down to and including child 0.
    /// </summary>
    private void RemoveAllFromInvitation()
    {
        _dic_fi_invitation.Clear();

        if (_obj_fi_invitation_grid.transform.childCount > 0)
        {
            for (int i = _obj_fi_invitation_grid.transform.childCount - 1; i >= 0; --i)
            {
                GameObject go = _obj_fi_invitation_grid.transform.GetChild(i).gameObject;
                NGUITools.Destroy(go);
            }
        }

        if (_obj_fi_invitation_grid_bg.transform.childCount > 0)
        {
            for (int i = _obj_fi_invitation_grid_bg.transform.childCount - 1; i >= 0; --i)
            {
                GameObject go = _obj_fi_invitation_grid_bg.transform.GetChild(i).gameObject;
                NGUITools.Destroy(go);
            }
        }
    }

    #endregion Find Panel Functions

    #region Create Panel Functions

    /// <summary>
    /// Accepts the title only if it is non-empty, differs from the placeholder name, is unchanged
    /// by GMethod.FilterEmoji and gets an empty error string from cs_rename_data.Validate.
    /// </summary>
    private bool CheckCreateClubName()
    {
        if (_createClubInfo == null)
        {
            Debug.LogWarning("_createClubInfo is null");
            return false;
        }

        if (string.IsNullOrEmpty(_createClubInfo.title))
        {
            Debug.LogWarning("name is null or empty");
            return false;
        }

        if(_createClubInfo.title == _defaultClubName)
        {
            Debug.LogWarning("name is default value");
            return false;
        }

        string filteredEmoji = _createClubInfo.title;
        if(filteredEmoji != GMethod.FilterEmoji(filteredEmoji))
        {
            Debug.LogWarning("filter use cindy + utf8 4byte");
            return false;
        }

        string errMsg = cs_rename_data.Validate(filteredEmoji, true);
        if(errMsg != string.Empty)
        {
            Debug.LogWarning("filter use rename rules");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike the name check, emoji are stripped instead of rejected and a validator result of
    /// "empty" is accepted, so a blank announcement passes; the filtered text is written back to
    /// _createClubInfo.
    /// </summary>
    private bool CheckCreateClubAnnounce()
    {
        if (_createClubInfo == null)
        {
            Debug.LogWarning("_createClubInfo is null");
            return false;
        }

        if (_createClubInfo.announcement == null)
        {
            Debug.LogWarning("announcement is null");
            return false;
        }

        string filteredEmoji = _createClubInfo.announcement;
        filteredEmoji = GMethod.FilterEmoji(filteredEmoji);

        string errMsg = cs_rename_data.Validate(filteredEmoji, true);
        if(errMsg != string.Empty && errMsg != "empty")
        {
            Debug.LogWarning("filter use rename rules");
            return false;
        }            

        _createClubInfo.announcement = filteredEmoji;

        return true;
    }

    #endregion Create Panel Functions

    #region Information Panel Functions

    /// <summary>
    /// Fills the info panel from a club's data, switches the layout to own-club or read-only, and
    /// handles rank and room. A null club leaves the panel untouched.
    /// </summary>
    private void FillInfoMain(ClubInfo clubInfo)
    {
        if (clubInfo == null)
        {
            return;
        }

        _label_im_name.text = clubInfo.title;
        _label_im_id.text = "ID: " + clubInfo.club_id.ToString();
        _label_im_level.text = clubInfo.level.ToString();
        _label_im_apply.text = Localization.Get(_applyToIndex[(int)clubInfo.apply < _applyToIndex.Length - 1 ? (int)clubInfo.apply : _applyErrorIndex], true);
        _label_im_members.text = cs_main.getInstance.getCC.clubSizeToString(clubInfo);

        // Below the maximum level the money label shows funds over the next upgrade cost, read
        // from setting UPGRADE_COST2 + level - 1: level 1 reads UPGRADE_COST2 itself and level 2
        // the setting after it. At the maximum level the target is shown as a dash.
        if (clubInfo.level < cs_xml_data.getInstance.getClubSetting(ClubSetting.LEVEL_MAX))
        {
            _label_im_money.text = GMethod.conversionCash(clubInfo.property_money) + " / " + GMethod.conversionCash(cs_xml_data.getInstance.getClubSetting(ClubSetting.UPGRADE_COST2 + clubInfo.level - 1));
           
        }
        else
        {
            _label_im_money.text = GMethod.conversionCash(clubInfo.property_money) + " / -";
        }

        _input_im_announce.value = clubInfo.announcement;
        GMethod.showClubFlag(_obj_im_club_flag, clubInfo.flag_style, clubInfo.flag_pattern, clubInfo.flag_color);

        if (clubInfo.club_id == cs_main.getInstance.getCC.myClub.club_id)
        {
            InfoMainModForMyClub(cs_main.getInstance.getCC.myClub._class);
        }
        else
        {
            InfoMainModForOthers();
        }

        // Another club's rank is requested with a fresh random _funcID, and only a reply carrying
        // that ID updates the rank label, so a late reply for a club viewed earlier is ignored.
        if (clubInfo.club_id != cs_main.getInstance.getCC.myClub.club_id)
        {
            _funcID = (uint)(UnityEngine.Random.value * (float)UInt32.MaxValue);
            cs_net_sender.getInstance.sendGetOneClubRank(_funcID, clubInfo.club_id);
        }
        else
        {
            // The own club's rank comes from _myRank, which the ladder-ranking notification keeps
            // current; null shows the unranked text.
            if (_myRank == null)
            {
                FillClubRank(0);
            }
            else
            {
                FillClubRank(_myRank.rank_number);
            }

            // The own-club path casts clubInfo to SelfClubInfo for the room summary, then redraws
            // the table tab as well.
            FillInfoMain_Room((SelfClubInfo)clubInfo);
            FillClubRoom();
        }

        // _currentClubInfo is updated last so FillLeaderName can still compare with the club shown
        // before.
        FillLeaderName(clubInfo);
        _currentClubInfo = clubInfo;
    }

    /// <summary>
    /// When the incoming club is the one already shown, its stored leader name, or "-" if not
    /// loaded, is written first. Leader data carried by the incoming info then overrides it.
    /// NotifyKind_OnGetPresidentInfo calls this again when leader data arrives.
    /// </summary>
    private void FillLeaderName(ClubInfo clubInfo)
    {
        if (_currentClubInfo != null && _currentClubInfo.club_id == clubInfo.club_id)
        {
            _label_im_leader.text = _currentClubInfo.president_data_ready ? _currentClubInfo.club_president_data.nickname : "-";
        }

        if (clubInfo.president_data_ready)
        {
            _label_im_leader.text = clubInfo.club_president_data.nickname;
        }
    }

    /// <summary>
    /// Rank 0 means unranked and fills text key 261 with "100"; any other rank fills key 262 with
    /// the rank number.
    /// </summary>
    private void FillClubRank(uint rank)
    {
        if (rank == 0)
        {
            _label_im_rank.text = string.Format(GMethod.getLocalizeString("261"), "100");
        }
        else
        {
            _label_im_rank.text = string.Format(GMethod.getLocalizeString("262"), rank.ToString());
        }
    }

    /// <summary>
    /// Rejects classes outside MEMBER..VISITOR and leaves the layout alone while the table tab is
    /// shown; otherwise shows the own-club buttons and tabs, with donate, upgrade and announcement
    /// editing each gated by a ClubClass permission check.
    /// </summary>
    private void InfoMainModForMyClub(int _class)
    {
        if (_class < ClubClass.MEMBER || _class > ClubClass.VISITOR)
        {
            Debug.LogWarning("[InfoMainModByClass] invalid class");
            return;
        }

        if (_currentInfoTab == ClubInfoTab.ClubTable)
        {
            return;
        }

        _obj_im_back_to_game.SetActive(true);
        _obj_im_back.SetActive(false);
        _obj_im_config.SetActive(true);

        _obj_im_donate.SetActive(ClubClass.canDonate(_class));
        _obj_im_upgrade.SetActive(ClubClass.canUpgrade(_class));
        // Turning off the collider stops the announcement input from taking focus for classes that
        // may not edit it.
        _obj_im_announce.GetComponent<BoxCollider>().enabled = ClubClass.canAnnounce(_class);
        _obj_im_edit.SetActive(ClubClass.canAnnounce(_class));
        _obj_im_tab_members_off.SetActive(true);
        _obj_im_tab_lboard_off.SetActive(true);
        _obj_im_tab_invite_off.SetActive(true);
        _obj_im_tab_room_off.SetActive(true);
        _obj_im_help.SetActive(true);
    }

    /// <summary>
    /// Read-only view of another club: the back button replaces back-to-game, management buttons
    /// and the member, leaderboard and invitation tabs are hidden, and close_club_table hides the
    /// table tab and shows a closed room summary.
    /// </summary>
    private void InfoMainModForOthers()
    {
        _obj_im_back_to_game.SetActive(false);
        _obj_im_back.SetActive(true);
        _obj_im_config.SetActive(false);
        _obj_im_donate.SetActive(false);
        _obj_im_upgrade.SetActive(false);
        _obj_im_announce.GetComponent<BoxCollider>().enabled = false;
        _obj_im_edit.SetActive(false);
        _obj_im_tab_members_off.SetActive(false);
        _obj_im_tab_members_on.SetActive(false);
        _obj_im_tab_lboard_off.SetActive(false);
        _obj_im_tab_lboard_on.SetActive(false);
        _obj_im_tab_invite_off.SetActive(false);
        _obj_im_tab_invite_on.SetActive(false);
        _obj_im_help.SetActive(false);
        close_club_table();
    }

    /// <summary>
    /// Sends a member-list request only when more than _getClubMemberCD seconds have passed or
    /// immediately is true. Update calls this every frame while the members tab is open, so this
    /// check is what limits that polling. A call 4 seconds after the last request sends nothing,
    /// one at 11 seconds sends.
    /// </summary>
    private void SendGetClubMembers(bool immediately = false)
    {
        TimeSpan diff = DateTime.UtcNow.Subtract(_lastMemberListUpdate);
        if (diff.TotalSeconds > _getClubMemberCD || immediately)
        {
            _lastMemberListUpdate = DateTime.UtcNow;
            cs_net_sender.getInstance.sendGetClubMembers();
        }
    }

    /// <summary>
    /// Adds a row for a new member or refreshes an existing row, then repositions both grids
    /// without animation. For the selected member, _current_member is replaced first so its option
    /// buttons are checked against the new data.
    /// </summary>
    private void OnGetMemberInfo(ClubMember member)
    {
        if (!_dic_im_members.ContainsKey(member.acc_id))
        {
            GameObject item = LoadAndCachePrefab(path_list_club_member);
            GameObject itembg = LoadAndCachePrefab(path_list_club_member_bg);
            GameObject newClubMember = NGUITools.AddChild(_obj_im_members_grid, item);
            FillClubMember(newClubMember, member);
            _dic_im_members.Add(member.acc_id, newClubMember);

            // instantiate bg
            GameObject newMemberBg = NGUITools.AddChild(_obj_im_members_grid_bg, itembg);
            Transform bg = newMemberBg.transform.GetChild(0);
            // childCount includes the background just added: the first background (count 1) hides
            // its stripe, the second (count 2) shows it, and so on.
            int count = _obj_im_members_grid_bg.transform.childCount;
            if (count % 2 == 0)
            {
                bg.gameObject.SetActive(true);
            }
            else
            {
                bg.gameObject.SetActive(false);
            }
        }
        else
        {
            if (_current_member != null && _current_member.acc_id == member.acc_id)
            {
                _current_member = member;
            }
            GameObject newClubMember = _dic_im_members[member.acc_id];
            FillClubMember(newClubMember, member);
        }

        UIGrid uiGrid = _obj_im_members_grid.GetComponent<UIGrid>();
        uiGrid.animateSmoothly = false;
        uiGrid.Reposition();

        UIGrid uigridBg = _obj_im_members_grid_bg.GetComponent<UIGrid>();
        uigridBg.animateSmoothly = false;
        uigridBg.Reposition();
    }

    /// <summary>
    /// Writes the name into both the info and options views, then role, reputation, online icon and
    /// face; a missing info or options node stops the fill early.
    /// </summary>
    private void FillClubMember(GameObject listClubMember, ClubMember clubMember)
    {
        if (listClubMember == null)
        {
            return;
        }

        Transform obj_info = listClubMember.transform.Find("obj_info");
        if (obj_info == null)
        {
            return;
        }

        Transform obj_options = listClubMember.transform.Find("obj_options");
        if (obj_options == null)
        {
            return;
        }

        Transform label_name = obj_info.Find("label_name");
        if (label_name != null)
        {
            label_name.GetComponent<UILabel>().text = clubMember.nick_name;
        }
        label_name = obj_options.Find("label_name");
        if (label_name != null)
        {
            label_name.GetComponent<UILabel>().text = clubMember.nick_name;
        }

        Transform label_role = obj_info.Find("label_role");
        // Classes outside the role key table fall back to index 0 for the label.
        int _class = (clubMember._class >= 0 && clubMember._class < _classToIndex.Length) ? clubMember._class : 0;
        if (label_role != null)
        {
            label_role.GetComponent<UILabel>().text = Localization.Get(_classToIndex[_class], true);
        }

        Transform label_point = obj_info.Find("label_point");
        if (label_point != null)
        {
            label_point.GetComponent<UILabel>().text = clubMember.reputation.ToString();
        }

        Transform sprite_online = obj_info.Find("sprite_online");
        if (sprite_online != null)
        {
            UISprite spriteOnline = sprite_online.GetComponent<UISprite>();
            // game_table_id equal to uint.MaxValue is shown as offline; any other value shows the
            // online icon.
            if (clubMember.onlineInfo.game_table_id == uint.MaxValue)
            {
                spriteOnline.spriteName = "icon_offline";
            }
            else
            {
                spriteOnline.spriteName = "icon_online";
            }
        }

        // The face image is the first child of obj_face.
        Transform obj_face = listClubMember.transform.Find("obj_face").GetChild(0);
        if (obj_face != null)
        {
            showFace(obj_face.gameObject, clubMember.web_type, clubMember.web_uid, clubMember.profile_image, clubMember.nick_name);
        }

        // For the selected member the option buttons are checked again and the promote menu is
        // replayed if it was open, since the refresh may change what the player may do.
        if (_current_member != null && _current_member.acc_id == clubMember.acc_id)
        {
            UpdateMemberOptions(_current_member.acc_id);

            if (_im_current_promote == true)
            {
                ShowPromoteOptions();
            }
        }
    }

    /// <summary>
    /// Removes a member row together with the last background row, repositions both grids with
    /// animation and clears _current_member when it was this member; an unknown account ID is
    /// ignored.
    /// </summary>
    private void RemoveFromMembersList(uint accID)
    {
        if (!_dic_im_members.ContainsKey(accID))
        {
            return;
        }

        Transform lastBG = _obj_im_members_grid_bg.transform.GetChild(_obj_im_members_grid_bg.transform.childCount - 1);
        NGUITools.Destroy(lastBG.gameObject);

        GameObject go = _dic_im_members[accID];
        NGUITools.Destroy(go);
        _dic_im_members.Remove(accID);

        UIGrid uiGrid = _obj_im_members_grid.GetComponent<UIGrid>();
        uiGrid.animateSmoothly = true;
        uiGrid.Reposition();

        UIGrid uigridBg = _obj_im_members_grid_bg.GetComponent<UIGrid>();
        uigridBg.animateSmoothly = true;
        uigridBg.Reposition();

        if (_current_member != null && _current_member.acc_id == accID)
        {
            _current_member = null;
        }
    }

    /// <summary>
    /// Empties both member grids completely and forgets the selected member's data.
    /// </summary>
    private void RemoveAllFromMembersList()
    {
        _dic_im_members.Clear();
        if (_obj_im_members_grid.transform.childCount > 0)
        {
            for (int i = _obj_im_members_grid.transform.childCount - 1; i >= 0; --i)
            {
                GameObject go = _obj_im_members_grid.transform.GetChild(i).gameObject;
                NGUITools.Destroy(go);
            }
        }

        if (_obj_im_members_grid_bg.transform.childCount > 0)
        {
            for (int i = _obj_im_members_grid_bg.transform.childCount - 1; i >= 0; --i)
            {
                GameObject go = _obj_im_members_grid_bg.transform.GetChild(i).gameObject;
                NGUITools.Destroy(go);
            }
        }

        _current_member = null;
    }

    /// <summary>
    /// Loads the member's data and caches the selected row's option widgets and tweens by path,
    /// then swaps the row from its info view to its options view. The Find calls use .gameObject
    /// directly, so the member row prefab must contain every one of these children.
    /// </summary>
    private void ApplyMemberSelect(uint accID, GameObject current)
    {
        _current_member = cs_main.getInstance.getCC.getClubMemberData(accID);
        _obj_im_current_member = current;
        _obj_im_current_bg = _obj_im_current_member.transform.Find("obj_options/sprite_selected_bg").gameObject;
        _obj_im_current_info = _obj_im_current_member.transform.Find("obj_info").gameObject;
        _obj_im_current_options = _obj_im_current_member.transform.Find("obj_options").gameObject;
        _obj_im_current_prom_sub = _obj_im_current_member.transform.Find("obj_options/obj_promote_sub").gameObject;
        _obj_im_current_promote = _obj_im_current_member.transform.Find("obj_options/obj_common_opt/button_promote").gameObject;
        _obj_im_current_friend = _obj_im_current_member.transform.Find("obj_options/obj_common_opt/button_friend").gameObject;
        _obj_im_current_join = _obj_im_current_member.transform.Find("obj_options/obj_common_opt/button_join").gameObject;
        _obj_im_current_kick = _obj_im_current_member.transform.Find("obj_options/obj_common_opt/button_kick").gameObject;
        _obj_im_current_prom00 = _obj_im_current_member.transform.Find("obj_options/obj_promote_sub/button_vice").gameObject;
        _obj_im_current_prom01 = _obj_im_current_member.transform.Find("obj_options/obj_promote_sub/button_director").gameObject;
        _obj_im_current_prom02 = _obj_im_current_member.transform.Find("obj_options/obj_promote_sub/button_member").gameObject;
        _obj_im_current_face = _obj_im_current_member.transform.Find("obj_face").gameObject;
        _tw_im_current_prom_sub = _obj_im_current_prom_sub.GetComponent<TweenPosition>();
        _tw_im_current_friend = _obj_im_current_friend.GetComponent<TweenPosition>();
        _tw_im_current_join = _obj_im_current_join.GetComponent<TweenPosition>();
        _tw_im_current_kick = _obj_im_current_kick.GetComponent<TweenPosition>();

        _obj_im_current_info.SetActive(false);
        _obj_im_current_options.SetActive(true);
        _obj_im_current_bg.SetActive(true);

        UpdateMemberOptions(accID);
    }

    /// <summary>
    /// Friend is enabled only when the social roster has been received and does not list the
    /// member; join when GMethod.CanJoin accepts the member's current game and bet; promote by the
    /// player's own class; kick when the player's class may kick the member's class.
    /// </summary>
    private void UpdateMemberOptions(uint accID)
    {
        cs_game_social gs = cs_main.getInstance.getCsGs;

        if (gs.isRecvSnSelf())
        {
            _obj_im_current_friend.GetComponent<UIButton>().isEnabled = !gs.getFriendRoster().Contains(accID);
        }
        else
        {
            _obj_im_current_friend.GetComponent<UIButton>().isEnabled = false;
        }

        if (GMethod.CanJoin(_current_member.onlineInfo.game_id, _current_member.onlineInfo.bet))
        {
            _obj_im_current_join.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            _obj_im_current_join.GetComponent<UIButton>().isEnabled = false;
        }

        int _class = cs_main.getInstance.getCC.myClub._class;
        if (_class >= 0 || _class < ClubClass.VISITOR)
        {
            _obj_im_current_promote.GetComponent<UIButton>().isEnabled = ClubClass.canPromote(_class);
        }
        _obj_im_current_kick.GetComponent<UIButton>().isEnabled = ClubClass.canKickClass(_class, _current_member._class);
    }

    /// <summary>
    /// Puts the selected row back to its info view and clears the selection; without a selected row
    /// it returns at once.
    /// </summary>
    private void UnselectMember()
    {
        if (_obj_im_current_member == null)
        {
            return;
        }

        if (_obj_im_current_info != null)
        {
            _obj_im_current_info.SetActive(true);
        }
        if (_obj_im_current_options != null)
        {
            _obj_im_current_options.SetActive(false);
        }
        if (_obj_im_current_bg != null)
        {
            _obj_im_current_bg.SetActive(false);
        }

        if (_obj_im_current_member != null)
        {
            _obj_im_current_member = null;
        }

        _current_member = null;
    }

    /// <summary>
    /// Plays the four option tweens forward to reveal the promote sub-menu and labels its three
    /// buttons for the member's class. Positions 0, 1 and 2 here are the same positions the prom00,
    /// prom01 and prom02 clicks send.
    /// </summary>
    private void ShowPromoteOptions()
    {
        _tw_im_current_prom_sub.PlayForward();
        _tw_im_current_friend.PlayForward();
        _tw_im_current_join.PlayForward();
        _tw_im_current_kick.PlayForward();

        _obj_im_current_prom00.GetComponentInChildren<UILabel>().text = ClubClass.getPromoteStrByClass(_current_member._class, 0);
        _obj_im_current_prom01.GetComponentInChildren<UILabel>().text = ClubClass.getPromoteStrByClass(_current_member._class, 1);
        _obj_im_current_prom02.GetComponentInChildren<UILabel>().text = ClubClass.getPromoteStrByClass(_current_member._class, 2);

        _im_current_promote = true;
    }

    /// <summary>
    /// Plays the tweens back so the common option buttons return and the sub-menu hides.
    /// </summary>
    private void HidePromoteOptions()
    {
        _tw_im_current_prom_sub.PlayReverse();
        _tw_im_current_friend.PlayReverse();
        _tw_im_current_join.PlayReverse();
        _tw_im_current_kick.PlayReverse();
      
        _im_current_promote = false;
    }

    /// <summary>
    /// Rejects classes outside 0..ClassCnt-1, asks for the player's own club info, and relabels the
    /// changed member's role. A change to LEADER sets the Class tag, whose reply also refreshes the
    /// player's own member row.
    /// </summary>
    private void OnModifyClass(uint accID, int _class)
    {
        if (_class < 0 || _class >= ClubClass.ClassCnt)
        {
            Debug.LogWarning("invalid class");
            return;
        }

        // request update for apply perimission
        cs_net_sender.getInstance.sendGetSelfClubInfo();
        if (_class == ClubClass.LEADER)
        {
            _waitSelfClubInfo = WaitSelfClubInfo.Class;
        }
        else
        {
            _waitSelfClubInfo = WaitSelfClubInfo.Update;
        }

        if (_dic_im_members.ContainsKey(accID))
        {
            GameObject go = _dic_im_members[accID];
            if (go == null)
            {
                Debug.LogWarning("can't find member gameobject to modify class");
                return;
            }
            Transform label_role = go.transform.Find("obj_info/label_role");
            if (label_role != null)
            {
                label_role.GetComponent<UILabel>().text = Localization.Get(_classToIndex[_class], true);
            }
            else
            {
                Debug.LogWarning("can't find label game object to modify class");
            }
        }
        else
        {
            Debug.LogWarning("can't find member to modify class");
        }
    }

    /// <summary>
    /// The review-requests area on the invitation tab is shown only to classes ClubClass allows to
    /// review.
    /// </summary>
    private void InfoInviteMod()
    {
        int _class = cs_main.getInstance.getCC.myClub._class;
        if (ClubClass.canReview(_class))
        {
            _obj_im_in_request.SetActive(true);
        }
        else
        {
            _obj_im_in_request.SetActive(false);
        }
    }

    /// <summary>
    /// Replays cached rank data for all three types before the server replies arrive, so the
    /// leaderboard is drawn while waiting; level (type 2) goes first and last week (type 1) last.
    /// </summary>
    private void LoadAllLocalRankInfo()
    {
        SimulateOnGetLadder(2);
        SimulateOnGetLadder(0);
        SimulateOnGetLadder(1);
    }

    /// <summary>
    /// Publishes cached data through ClubSubject: type, time left and top-three map in one
    /// notification, type and around-rank map in the other; the same order the ladder timing and
    /// ranking cases of V_OnNguiBridge read.
    /// </summary>
    private void SimulateOnGetLadder(int type)
    {
        Dictionary<int, ClubInfoRank> top3 = cs_main.getInstance.getCC.GetRankTop3(type);
        ArrayList args1 = new ArrayList();
        args1.Add(type);
        args1.Add(cs_main.getInstance.getCC.GetTimeLeft(type));
        args1.Add(top3);
        ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_OnClubRankLadder, args1);

        Dictionary<int, ClubInfoRank> around = cs_main.getInstance.getCC.GetRankAround(type);
        ArrayList args2 = new ArrayList();
        args2.Add(type);
        args2.Add(around);
        ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_OnClubRankAround, args2);
    }

    /// <summary>
    /// Redraws slots 0-5: keys present in the map are filled, missing keys are blanked, and any
    /// other keys in the map are ignored.
    /// </summary>
    private void ShowLeaderboard(Dictionary<int, ClubInfoRank> infos)
    {
        ClubInfoRank info;
        for (int key = 0; key < 6; ++key)
        {
            if (infos.ContainsKey(key))
            {
                info = infos[key];
                FillLeaderboardInfo(_current_rank_type, key, info);
            }
            else
            {
                RemoveLeaderboardInfo(key);
            }
        }
    }

    /// <summary>
    /// Draws one slot. Slots 0-2 get flag, name and level in the top three; slots 3-5 also switch
    /// on the own-range row and show rank number and score. The flag's collider is turned on so the
    /// slot can be clicked.
    /// </summary>
    private void FillLeaderboardInfo(int type, int key, ClubInfoRank info)
    {
        if (key < 0 || key > 5)
        {
            Debug.LogError("FillLeaderboardInfo key out of range");
            return;
        }
        GMethod.showClubFlag(_obj_im_le_flag[key], info.club_avatar_baner, info.club_avatar_pattern, info.club_avatar_color);
        _obj_im_le_flag[key].GetComponent<BoxCollider>().enabled = true;
        _label_im_le_name[key].text = info.club_name;

        if (key < 3)
        {
            _label_im_le_level[key].text = info.club_level.ToString();
        }
        else
        {
            if (key == 3)
            {
                _obj_im_le_have_rank.SetActive(true);
                _obj_im_le_no_rank.SetActive(false);
            }
            // Key minus 3 selects the own-range row: key 3 the middle row, key 4 upper, key 5
            // bottom.
            _label_im_le_rank[key - 3].text = "No. " + info.rank_number.ToString();
            _obj_im_le_info[key - 3].SetActive(true);
            _obj_im_le_up[key - 3].SetActive(false);
            _obj_im_le_down[key - 3].SetActive(false);
            // The level ranking shows an integer score in the level label (index key, 3-5); the
            // weekly rankings show cash in the money label (index key minus 3, 0-2).
            if (type == 2)
            {
                _obj_im_le_infol[key - 3].SetActive(true);
                _obj_im_le_infom[key - 3].SetActive(false);
                _label_im_le_score[key].text = ((int)info.score1).ToString();
            }
            else
            {
                _obj_im_le_infol[key - 3].SetActive(false);
                _obj_im_le_infom[key - 3].SetActive(true);
                _label_im_le_score[key - 3].text = GMethod.conversionCash(info.score1);
            }
            ClubInfo clubInfo = cs_main.getInstance.getCC.myClub;
            // When this slot is the player's club, the own-range rows are reordered by y. At rank
            // 1, middle (own) goes to the top, bottom (rank 2) to the middle and upper, which then
            // holds rank 3, to the bottom, so ranks read 1, 2, 3 downward. Otherwise upper (rank -
            // 1), middle and bottom (rank + 1) keep their natural order.
            if (clubInfo.club_id == info.club_id)
            {
                if (info.rank_number == 1)
                {
                    _obj_im_le_middle.transform.localPosition = new Vector3(0, 156, 0);
                    _obj_im_le_bottom.transform.localPosition = new Vector3(0, 0, 0);
                    _obj_im_le_upper.transform.localPosition = new Vector3(0, -156, 0);
                }
                else
                {
                    _obj_im_le_upper.transform.localPosition = new Vector3(0, 156, 0);
                    _obj_im_le_middle.transform.localPosition = new Vector3(0, 0, 0);
                    _obj_im_le_bottom.transform.localPosition = new Vector3(0, -156, 0);
                }
            }
        }
    }

    /// <summary>
    /// Blanks one slot: default flag (style 1, pattern 0, color 0), collider off so the empty flag
    /// cannot be clicked, empty name. Clearing slot 3 for a weekly ranking also swaps the own-range
    /// area for a no-rank message with its own text key per week; for the level ranking that area
    /// is left as it is.
    /// </summary>
    private void RemoveLeaderboardInfo(int key)
    {
        if (key < 0 || key > 5)
        {
            Debug.LogError("RemoveLeaderboardInfo key out of range");
            return;
        }

        GMethod.showClubFlag(_obj_im_le_flag[key], 1, 0, 0);
        _obj_im_le_flag[key].GetComponent<BoxCollider>().enabled = false;
        _label_im_le_name[key].text = string.Empty;

        if (key < 3)
        {
            _label_im_le_level[key].text = string.Empty;
        }
        else
        {
            _obj_im_le_info[key - 3].SetActive(false);
            if (key == 3)
            {
                //no rank, no data
                if (_current_rank_type == 0 || _current_rank_type == 1)
                {
                    _obj_im_le_have_rank.SetActive(false);
                    _obj_im_le_no_rank.SetActive(true);
                    Transform trans = _obj_im_le_no_rank.transform.Find("label");
                    UILabel label = trans.GetComponent<UILabel>();
                    if (_current_rank_type == 0)
                    {
                        label.text = GMethod.getLocalizeString("778");
                    }
                    else if (_current_rank_type == 1)
                    {
                        label.text = GMethod.getLocalizeString("779");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Blanks all six slots and empties the cached maps of all three types.
    /// </summary>
    private void RemoveAllLeaderboardInfo()
    {
        for (int i = 0; i < 6; ++i)
        {
            RemoveLeaderboardInfo(i);
        }
        _dic_im_le_club_info[0].Clear();
        _dic_im_le_club_info[1].Clear();
        _dic_im_le_club_info[2].Clear();
    }

    /// <summary>
    /// Maps the reward state to the reward button's label: 2 and 3 have their own keys, every other
    /// value uses key 1105.
    /// </summary>
    private void setAwardBtn(int result)
    {
        UILabel RewardLab = _obj_im_le_reward.transform.Find("label").GetComponent<UILabel>();
        string localKey = "1105";

        switch (result)
        {
            case 0:
            case 1:
                localKey = "1105";
                break;
            case 2:
                localKey = "1103";
                break;
            case 3:
                localKey = "1104";
                break;
            default:
                localKey = "1105";
                break;
        }
        RewardLab.text = GMethod.getLocalizeString(localKey);
    }

    #endregion Information Panel Functions

    #region Create & Flag Panel Functions

    /// <summary>
    /// Reseeds Unity's generator from a new Guid's hash, then picks style 1..4, color index 0..9
    /// (Length - 1 is excluded, so the last of the eleven colors is never picked) and pattern
    /// 1..24. The flag is drawn and the choice stored both in _createClubInfo and in the _active_*
    /// fields the flag panel starts from.
    /// </summary>
    private void ShowRandomClubFlag(GameObject obj_club_flag)
    {
        UnityEngine.Random.InitState(Guid.NewGuid().GetHashCode());
        int rand_style = UnityEngine.Random.Range(1, totalStyle);
        int rand_color = UnityEngine.Random.Range(0, _flagColor.Length - 1);
        int rand_pattern = UnityEngine.Random.Range(1, totalPattern);

        GMethod.showClubFlag(obj_club_flag, rand_style, rand_pattern, _flagColor[rand_color]);

        _createClubInfo.flag_style = rand_style;
        _createClubInfo.flag_color = _flagColor[rand_color];
        _createClubInfo.flag_pattern = rand_pattern;

        _active_style = rand_style;
        _active_color_idx = rand_color;
        _active_pattern = rand_pattern;
    }

    /// <summary>
    /// Draws the preview flag, then scrolls and highlights each option grid at the club's current
    /// choice.
    /// </summary>
    private void SetFlagCreateInfo(int style, int pattern, uint hexColor)
    {
        GMethod.showClubFlag(_obj_fl_club_flag, style, pattern, hexColor);

        //setup flag selection
        InitCreatFlagStyle();
        InitCreatFlagPattern();
        InitCreatFlagColor();
    }

    /// <summary>
    /// Loads the style texture named clubflag plus the two-digit style, so style 3 reads
    /// clubflag03, caches it and puts it on the preview's style layer. A missing texture is cached
    /// as null and only logs a warning.
    /// </summary>
    private void SetCreateFlagStyle(int style)
    {
        string nameKey = "clubflag" + style.ToString("00");

        if (!_cached_flag_textures.ContainsKey(nameKey))
        {
            _cached_flag_textures.Add(nameKey, (ResourcesBundleLoader.Load("_icon/clubFlags/" + nameKey)) as Texture);
        }

        Texture tex = _cached_flag_textures[nameKey];
        if (tex == null)
        {
            Debug.LogWarning("[SetFlagCreateStyle]: cant find texture: " + nameKey);
            return;
        }

        if (_texture_fl_style != null)
        {
            _texture_fl_style.mainTexture = tex;
        }
    }

    /// <summary>
    /// Same as SetCreateFlagStyle for the pattern layer, with names like clubflag_icon_07 for
    /// pattern 7.
    /// </summary>
    private void SetCreateFlagPattern(int pattern)
    {
        string nameKey = "clubflag_icon_" + pattern.ToString("00");

        if (!_cached_flag_textures.ContainsKey(nameKey))
        {
            _cached_flag_textures.Add(nameKey, (ResourcesBundleLoader.Load("_icon/clubFlags/" + nameKey)) as Texture);
        }

        Texture tex = _cached_flag_textures[nameKey];
        if (tex == null)
        {
            Debug.LogWarning("[SetFlagCreatePattern]: cant find texture: " + nameKey);
            return;
        }

        if (_texture_fl_pattern != null)
        {
            _texture_fl_pattern.mainTexture = tex;
        }
    }

    /// <summary>
    /// Only the style layer is tinted; the pattern texture is left as it is.
    /// </summary>
    private void SetCreateFlagColor(uint hexColor)
    {
        if (_texture_fl_style != null)
        {
            _texture_fl_style.color = GMethod.hexToRGB(hexColor);
        }
    }

    /// <summary>
    /// Springs the style grid to the style stored in _createClubInfo.
    /// </summary>
    private void InitCreatFlagStyle()
    {
        int _style = _createClubInfo.flag_style;

        OptionSpringScale(_obj_fl_style_sv, ref _tf_active_style, ref _dic_fl_styles, _style);
    }

    private void InitCreatFlagPattern()
    {
        int _pattern = _createClubInfo.flag_pattern;

        OptionSpringScale(_obj_fl_pattern_sv, ref _tf_active_pattern, ref _dic_fl_patterns, _pattern);
    }

    /// <summary>
    /// Finds the color's index by scanning from the end down, so with duplicates the lowest index
    /// wins and an unknown color leaves index 0. The grid expects a 1-based value, hence index + 1.
    /// </summary>
    private void InitCreatFlagColor()
    {
        uint _color = _createClubInfo.flag_color;
        int index = 0;

        for (int i = _flagColor.Length - 1; i >= 0; --i)
        {
            if (_color == _flagColor[i])
            {
                index = i;
            }
        }

        OptionSpringScale(_obj_fl_color_sv, ref _tf_active_color, ref _dic_fl_colors, index + 1);
    }

    /// <summary>
    /// Springs an option grid toward option index (1-based) and enlarges it. The target x is -65 -
    /// cellWidth * (index - 3), clamped to [-(gridWidth - panelWidth), 0]: with cellWidth 100,
    /// index 5 gives -265 and index 1 gives 135, which clamps to 0. The old option returns to scale
    /// 1, and the option named obj_ plus (index - 1) in two digits becomes active at 1.2.
    /// </summary>
    private void OptionSpringScale(GameObject objScrollView, ref Transform activeOption, ref Dictionary<string, Transform> options, int index)
    {
        if (objScrollView == null)
        {
            Debug.LogWarning("[SelectOption] gameobject objScrollView is null");
            return;
        }

        if (objScrollView == null)
        {
            Debug.LogWarning("[SelectOption] dictionary options is null");
            return;
        }

        SpringPanel spr = objScrollView.GetComponent<SpringPanel>();
        UIPanel panel = objScrollView.GetComponent<UIPanel>();
        Transform gridObj = objScrollView.transform.Find("grid");
        UIGrid grid = gridObj.GetComponent<UIGrid>();
        float optionWidth = grid.cellWidth;
        UIWidget gridWidget = gridObj.GetComponent<UIWidget>();
        int gridW = gridWidget.width;
        float panelW = panel.baseClipRegion.z;
        float limitX = (-1 * (gridW - panelW));
        float posX = -65 - (optionWidth) * (index - 3);
        if (posX < limitX) posX = limitX;
        else if (posX > 0) posX = 0;

        spr.enabled = true;
        spr.target = new Vector3(posX, 0, 0);

        string keyPre = "obj_";

        if (activeOption != null)
        {
            activeOption.localScale = new Vector3(1, 1, 1);
        }

        string selectKey = keyPre + (index - 1).ToString("00");
        // When no option has that name, activeOption keeps the previous option, which is now at
        // scale 1.
        if (options.ContainsKey(selectKey))
        {
            activeOption = options[selectKey];
            activeOption.localScale = new Vector3(1.2f, 1.2f, 1);
        }
    }

    #endregion Create & Flag Panel Functions

    #region Invite and Review Requests Panel Functions

    /// <summary>
    /// Fills the invite panel with the looked-up player's face, a generated game ID, name and
    /// logout info.
    /// </summary>
    private void FillInvite(cs_friend_share_data data)
    {
        showFace(_obj_in_face, data.login_web_type, data.login_web_UID, data.profileImage, data.nickname);
        _label_in_gid.text = "ID: " + GMethod.generateGID(DefPlatform.GAME_ID[0], DefLogin.LOGIN_WEB_ID, (int)data.acc_ID, 24942);
        _label_in_name.text = data.nickname;
        _label_in_online.text = GMethod.setLogOutInfo(data.logout_time);
    }

    /// <summary>
    /// Keeps a profile only for an account in the current applicant list and only once; duplicates
    /// and unknown accounts are dropped, the latter with an error log.
    /// </summary>
    private void OnGetRequestInfo(cs_player_full_show_info pfs)
    {
        if (!_list_re_requests_accids.Contains(pfs.accID))
        {
            Debug.LogError("Request Info not in list! accid: " + pfs.accID);
            return;
        }

        if (_dic_re_requests_info.ContainsKey(pfs.accID) || _list_re_requests_info_idx.Contains(pfs.accID))
        {
            return;
        }

        // Arrival order decides row order in the request list.
        _list_re_requests_info_idx.Add(pfs.accID);
        _dic_re_requests_info.Add(pfs.accID, pfs);
    }

    /// <summary>
    /// Scroll-view callback for row index: fills it from the index-th received profile and leaves
    /// rows with no profile untouched. Odd rows show the background stripe.
    /// </summary>
    private void UpdateRequest(Transform t, int index)
    {
        if (index >= _list_re_requests_info_idx.Count)
        {
            return;
        }

        UInt32 accid = _list_re_requests_info_idx[index];

        if (!_dic_re_requests_info.ContainsKey(accid))
        {
            return;
        }

        cs_player_full_show_info pfs = _dic_re_requests_info[accid];
        FillRequestInfo(t.gameObject, pfs, index % 2 == 0 ? false : true);
    }

    /// <summary>
    /// Fills a request row with name, money, level, face and stripe. The accept and reject handlers
    /// are tagged with the applicant's account and option 1 or 2, which return through
    /// NotifyRequestFromClubList.
    /// </summary>
    private void FillRequestInfo(GameObject listClubRequest, cs_player_full_show_info pfs, bool showBG)
    {
        if (listClubRequest == null)
        {
            return;
        }

        Transform obj_info = listClubRequest.transform.Find("obj_info");
        if (obj_info == null)
        {
            return;
        }

        Transform label_name = obj_info.Find("label_name");
        if (label_name != null)
        {
            label_name.GetComponent<UILabel>().text = pfs.nickname;
        }

        Transform label_money = obj_info.Find("obj_stat/label_money");
        label_money.GetComponent<UILabel>().text = GMethod.conversionCash(pfs.money, 1);

        Transform label_level = obj_info.Find("obj_stat/label_level");
        int level = cs_xml_data.getInstance.getLevelByExp(pfs.main_exp);
        if (label_level != null)
        {
            label_level.GetComponent<UILabel>().text = level.ToString();
        }

        // The face widget is found by the ClubRequestFace tag on direct children rather than by
        // path.
        foreach (Transform item in listClubRequest.transform)
        {
            if (item.CompareTag("ClubRequestFace"))
            {
                showFace(item.gameObject, pfs.login_web_type, pfs.login_web_UID, pfs.profileImage, pfs.nickname);
            }
        }

        Transform bg = listClubRequest.transform.Find("sprite_bg");
        if (bg != null)
        {
            bg.gameObject.SetActive(showBG);
        }

        List_club_request_handler acceptBtn = listClubRequest.transform.Find("button_accept").GetComponent<List_club_request_handler>();
        if (acceptBtn != null)
        {
            acceptBtn.accID = pfs.accID;
            acceptBtn.option = 1;
        }

        List_club_request_handler rejectBtn = listClubRequest.transform.Find("button_reject").GetComponent<List_club_request_handler>();
        if (rejectBtn != null)
        {
            rejectBtn.accID = pfs.accID;
            rejectBtn.option = 2;
        }
    }

    /// <summary>
    /// Drops the applicant from all three request collections and resets the scroll view to the
    /// number of applicants left.
    /// </summary>
    private void RemoveFromRequests(UInt32 accID)
    {
        if (_list_re_requests_accids.Contains(accID))
        {
            _list_re_requests_accids.Remove(accID);
        }

        if (_list_re_requests_info_idx.Contains(accID))
        {
            _list_re_requests_info_idx.Remove(accID);
        }

        if (_dic_re_requests_info.ContainsKey(accID))
        {
            _dic_re_requests_info.Remove(accID);
        }

        _ujsv_re_grid.SetContent(_list_re_requests_accids.Count, UpdateRequest);
    }



    #endregion Invite and Review Requests Panel Functions

    #region Clubs Functions

    /// <summary>
    /// Shows the message overlay after turning the text's markup into NGUI form, filling %s
    /// placeholders from args and arranging the buttons by type; dlgt is stored for the OK and No
    /// buttons.
    /// </summary>
    private void ShowClubMessage(string msg, ArrayList args, MsgDelegate dlgt, int type = 0)
    {
        _obj_message.SetActive(true);

        // If "#n" appears after the first character, it is the line-break marker and literal \n
        // pairs are dropped; otherwise literal \n pairs become line breaks.
        if (msg.IndexOf("#n") > 0)
        {
            msg = msg.Replace("\\n", string.Empty);
            msg = msg.Replace("#n", "\r\n");
        }
        else
        {
            msg = msg.Replace("\\n", "\r\n");
        }

        // Inline color codes /c$0 to /c$b become NGUI color tags and /c* closes the color.
        msg = msg.Replace("/c$0", "[FFFFFF]");
        msg = msg.Replace("/c$1", "[000000]");
        msg = msg.Replace("/c$2", "[FF0000]");
        msg = msg.Replace("/c$3", "[FF4500]");
        msg = msg.Replace("/c$4", "[0000FF]");
        msg = msg.Replace("/c$5", "[FF69B4]");
        msg = msg.Replace("/c$6", "[008000]");
        msg = msg.Replace("/c$7", "[808080]");
        msg = msg.Replace("/c$8", "[FFFF00]");
        msg = msg.Replace("/c$9", "[800080]");
        msg = msg.Replace("/c$a", "[87CEEB]");
        msg = msg.Replace("/c$b", "[006400]");
        msg = msg.Replace("/c*", "[-]");

        // Placeholders are filled only when args has exactly as many entries as there are %s. Each
        // pass turns the first %s into {0} and formats with the next argument: "A %s B %s" with x
        // and y becomes "A x B %s", then "A x B y". On a count mismatch every %s stays in the
        // text.
        int numOfVar = msg.Split(new string[] { "%s" }, StringSplitOptions.None).Length - 1;
        if (args != null && args.Count == numOfVar)
        {

            int index;
            for (var i = 0; i < numOfVar; ++i)
            {
                index = msg.IndexOf("%s");
                msg = msg.Remove(index, 2);
                msg = msg.Insert(index, "{0}");
                msg = string.Format(msg, args[i]);
            }
        }

        _label_me_msg.text = msg;
        _msgDlgt = dlgt;

        // Type 0 is a two-button confirmation with OK at x 190; any other type hides No and
        // centers OK at x 0.
        if (type == 0)
        {
            Vector3 local = _obj_me_ok.transform.localPosition;
            _obj_me_ok.transform.localPosition = new Vector3(190f, local.y, local.z);
            _obj_me_no.SetActive(true);
        }
        else
        {
            Vector3 local = _obj_me_ok.transform.localPosition;
            _obj_me_ok.transform.localPosition = new Vector3(0, local.y, local.z);
            _obj_me_no.SetActive(false);
        }
    }

    /// <summary>
    /// Facebook logins rename the face GameObject to the web UID and load the picture through
    /// getCsWS. Other players get their local profile image, except a name equal to "Guest" after
    /// trimming NUL characters, which gets local image 98.
    /// </summary>
    private void showFace(GameObject face, int webType, string webUID, int profileImage, string name)
    {
        if (face == null)
        {
            return;
        }

        if (webType == DefLogin.LOGIN_FB_ID)
        {
            face.name = webUID;
            cs_main.getInstance.getCsWS.showProfileImage(face, 1);
        }
        else if (name.Trim('\0').CompareTo("Guest") != 0)
        {
            GMethod.showLocalProfileImage(face, profileImage, 1);
        }
        else
        {
            GMethod.showLocalProfileImage(face, 98, 1);
        }
    }

    #endregion Clubs Functions

    #region Get gid callback

    /// <summary>
    /// Receives the selected member's game ID requested by the friend button and turns it into a
    /// player search.
    /// </summary>
    public void CallbackGID(uint accID, string gID)
    {
        cs_net_sender.getInstance.sendSearchPlayer(gID);
    }

    #endregion Get gid callback

    #region Message Dialog Delegate

    /// <summary>
    /// Sends the create request when confirmed; success returns as NotifyKind_OnCreateClubSuccess.
    /// </summary>
    void MsgDlgtCreate(bool confirm)
    {
        if (confirm)
        {
            cs_net_sender.getInstance.sendCreateClub(_createClubInfo);
        }
    }

    /// <summary>
    /// Sends the quit request for the player's own account and closes the window without waiting
    /// for the reply.
    /// </summary>
    void MsgDlgtLeave(bool confirm)
    {
        if (confirm)
        {
            cs_net_sender.getInstance.sendQuitClub(cs_player_self_data.getInstance.full_show_info.accID);
            ApplyVisible(false);
        }
    }
    /// <summary>
    /// Sends the dismiss request and closes the window without waiting for the reply.
    /// </summary>
    void MsgDlgtDismiss(bool confirm)
    {
        if (confirm)
        {
            cs_net_sender.getInstance.sendDismissClub();
            ApplyVisible(false);
        }
    }

    /// <summary>
    /// OK applies to _tryJoinClubID and marks the add-member wait as Join; No forgets the target.
    /// </summary>
    void MsgDlgtTryJoinClub(bool confirm)
    {
        if (confirm)
        {
            _waitAddMember = WaitAddMember.Join;
            cs_net_sender.getInstance.sendApplyClubForClubJoin(_tryJoinClubID);
        }
        else
        {
            _tryJoinClubID = 0;
        }
    }

    /// <summary>
    /// Kicking reuses the quit request, with the selected member's account instead of the player's.
    /// </summary>
    void MsgDlgtKick(bool confirm)
    {
        if (confirm)
        {
            cs_net_sender.getInstance.sendQuitClub(_current_member.acc_id);
        }
    }

    #endregion  Message Dialog Delegate

    #region Check Input

    /// <summary>
    /// Strips dashes from the typed ID and rejects an empty or non-digit result with message key
    /// 7014; otherwise asks for the player's info. "123-456" is sent as "123456", while "12a" shows
    /// the message.
    /// </summary>
    private void TryGetInvitePlayerInfo(string str)
    {
        string filteredStr = str.Replace("-", string.Empty);
        if (filteredStr == string.Empty || System.Text.RegularExpressions.Regex.IsMatch(filteredStr, @"[^0-9]"))
        {
            ArrayList args = new ArrayList();
            args.Add((int)1);
            args.Add((int)7014);
            args.Add((bool)false);
            cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
            return;
        }
        cs_net_sender.getInstance.sendGetPlayerInfoForClubInvite(filteredStr);
    }

    #endregion Check Input

    /// <summary>
    /// Sets a slot whether or not it already exists.
    /// </summary>
    void AddOrReplaceValue(Dictionary<int, ClubInfoRank> dic, int key, ClubInfoRank value)
    {
        if (dic.ContainsKey(key))
        {
            dic[key] = value;
        }
        else
        {
            dic.Add(key, value);
        }
    }

    /// <summary>
    /// Removes a slot when present; an absent key is ignored.
    /// </summary>
    void TryRemoveKey(Dictionary<int, ClubInfoRank> dic, int key)
    {
        if (dic.ContainsKey(key))
        {
            dic.Remove(key);
        }
    }

    /// <summary>
    /// Turning the loading panel off and on again re-runs its enable handling even if it was
    /// already visible.
    /// </summary>
    void ShowLoading(bool show)
    {
        if(show == true)
        {
            _obj_loading.SetActive(false);
            _obj_loading.SetActive(true);
        }
        else
        {
            _obj_loading.SetActive(false);
        }
    }

    #region Donate Panel

    /// <summary>
    /// VIP 11 and above may donate up to tier 3, VIP 5 and below up to tier 1, VIP 6 to 10 up to
    /// tier 2; tier 0 is open to everyone.
    /// </summary>
    private uint GetMaxDonateTierByVIP()
    {
        uint tierMax = 0;
        int level = cs_player_self_data.getInstance.vip_level;
        if (level >= 11)
        {
            tierMax = 3;
        }
        else if (level <= 5)
        {
            tierMax = 1;
        }
        else
        {
            tierMax = 2;
        }

        return tierMax;
    }

    #endregion

    #region Observer

    /// <summary>
    /// Handles club notifications and the CC, club-week and connection messages relayed on the same
    /// subject. Each case reads its payload from args by position, so the casts must match what the
    /// sender puts there. Several cases depend on tags set when the request went out:
    /// _waitSelfClubInfo, _waitAddMember, _isSearchBar, _isClickFlag and _funcID.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.CLUB)
        {
            switch (notify_kind)
            {
                case ClubSubject.NotifyKind_OpenMyClub:
                    // Nothing opens while the club system is closed.
                    if(cs_main.getInstance.getCC.isSystemOpen == false)
                    {
                        return;
                    }
                    ApplyVisible(true);
                    if (cs_main.getInstance.getCC.hasClub)
                    {
                        _waitSelfClubInfo = WaitSelfClubInfo.Update;
                        cs_net_sender.getInstance.sendGetSelfClubInfo();
                        FillInfoMain(cs_main.getInstance.getCC.myClub);

                        // A first argument of 1 opens straight on the table tab, no arguments open
                        // the info tab, and any other argument changes neither panel nor tab.
                        if(args != null)
                        {
                            if((int)args[0] == 1)
                            {
                                ShowPanel(ClubPanel.InfoMain);
                                ShowInfoTab(ClubInfoTab.ClubTable);
                            }
                        }
                        else
                        {
                            ShowPanel(ClubPanel.InfoMain);
                            ShowInfoTab(ClubInfoTab.Info);
                        }
                    }
                    else
                    {
                        // Players without a club land on the find-main panel, and the invitation
                        // list is requested.
                        ShowPanel(ClubPanel.FindMain);
                        cs_net_sender.getInstance.sendGetClubInvitation();
                    }
                    break;
                case ClubSubject.NotifyKind_CloseClub:
                    ApplyVisible(false);
                    break;
                case ClubSubject.NotifyKind_ShowRandomClub:
                    SwitchRandomAndSearch(ClubListContent.RandomList);
                    ListClubs(ClubFindTab.ClubList, (List<ClubInfo>)args[0]);
                    break;
                case ClubSubject.NotifyKind_OnApplyForClubResult:
                    int reason = (int)args[0];
                    // A non-zero reason removes the club just tried from the random list and shows
                    // message key 7617; the join state is reset in every case.
                    if (reason != 0)
                    {
                        RemoveFromClubList(_tryJoinClubID, _obj_fi_club_list_grid, _obj_fi_club_list_grid_bg, _dic_fi_club);
                        ArrayList showArgs1 = new ArrayList();
                        showArgs1.Add((int)1);
                        showArgs1.Add((int)7617);
                        showArgs1.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, showArgs1, MsgUniqueType.NORMAL);
                    }
                    _waitAddMember = WaitAddMember.nil;
                    _tryJoinClubID = 0;
                    break;
                case ClubSubject.NotifyKind_OnGetSelfClubInfo:
                    // Create, Join and FastJoin switch to the info tab afterwards, and the joins
                    // also show message key 7329 with the club title. Class redraws the player's
                    // own member row; every other tag, nil included, requests this week's ladder.
                    bool fillAndShow = false;
                    if (_waitSelfClubInfo == WaitSelfClubInfo.Create)
                    {
                        fillAndShow = true;
                        cs_net_sender.getInstance.sendGetClubLadder(0);
                    }
                    else if (_waitSelfClubInfo == WaitSelfClubInfo.Join || _waitSelfClubInfo == WaitSelfClubInfo.FastJoin)
                    {
                        ArrayList showArgs1 = new ArrayList();
                        showArgs1.Add((int)1);
                        showArgs1.Add((int)7329);
                        showArgs1.Add((bool)true);
                        showArgs1.Add(new object[] { cs_main.getInstance.getCC.myClub.title });
                        cs_main.getInstance.getCsMM.addMessage(1, showArgs1, MsgUniqueType.NORMAL);
                        fillAndShow = true;
                        cs_net_sender.getInstance.sendGetClubLadder(0);
                    }
                    else if (_waitSelfClubInfo == WaitSelfClubInfo.Class)
                    {
                        OnGetMemberInfo(cs_main.getInstance.getCC.myClub.me);
                    }
                    else if (_waitSelfClubInfo == WaitSelfClubInfo.Update)
                    {
                        cs_net_sender.getInstance.sendGetClubLadder(0);
                    }
                    else
                    {
                        cs_net_sender.getInstance.sendGetClubLadder(0);
                    }
                    // The tag is cleared and the info panel redrawn for every tag, then a FORWARD
                    // invitation notification is published.
                    _waitSelfClubInfo = WaitSelfClubInfo.nil;
                    FillInfoMain(cs_main.getInstance.getCC.myClub);

                    if (fillAndShow)
                    {
                        ShowPanel(ClubPanel.InfoMain);
                        ShowInfoTab(ClubInfoTab.Info);
                    }

                    ArrayList args1 = new ArrayList();
                    args1.Add((int)InviteMsgType.FORWARD);
                    ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_ShowClubInvitations, args1);
                    break;
                case ClubSubject.NotifyKind_ShowCreateFailed:
                    ShowPanel(ClubPanel.Create);
                    break;
                case ClubSubject.NotifyKind_OnGetMembersAccIDs:
                    List<uint> gotIDList = (List<uint>)args[0];
                    // Account IDs missing from the server's list are collected first and removed
                    // afterwards, because removing inside the foreach would change _dic_im_members
                    // while it is being enumerated.
                    List<uint> removeIDList = new List<uint>();
                    foreach (uint memberID in _dic_im_members.Keys)
                    {
                        if (!gotIDList.Contains(memberID))
                        {
                            removeIDList.Add(memberID);
                        }
                    }
                    for (int i = 0; i < removeIDList.Count; ++i)
                    {
                        RemoveFromMembersList(removeIDList[i]);
                    }
                    break;
                case ClubSubject.NotifyKind_OnGetMembersInfo:
                    OnGetMemberInfo((ClubMember)args[0]);
                    break;
                case ClubSubject.NotifyKind_OnGetPlayerInfoForClubInvite:
                    _inviteInfo = (cs_friend_share_data)args[0];
                    // Account ID 0 means no player was found, so message key 7014 is shown instead
                    // of the invite panel.
                    if (_inviteInfo.acc_ID != 0)
                    {
                        FillInvite(_inviteInfo);
                        ShowPanel(ClubPanel.Invite);
                    }
                    else
                    {
                        ArrayList args2 = new ArrayList();
                        args2.Add((int)1);
                        args2.Add((int)7014);
                        args2.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, args2, MsgUniqueType.NORMAL);
                    }
                    break;
                case ClubSubject.NotifyKind_InviteSuccess:
                    ArrayList args3 = new ArrayList();
                    args3.Add((int)1);
                    args3.Add((int)7616);
                    args3.Add((bool)false);
                    cs_main.getInstance.getCsMM.addMessage(1, args3, MsgUniqueType.NORMAL);
                    ShowPanel(ClubPanel.InfoMain);
                    ShowInfoTab(ClubInfoTab.Invitation);
                    break;
                case ClubSubject.NotifyKind_OnGetInvitationUpdate:
                    break;
                case ClubSubject.NotifyKind_RemoveMember:
                    ClubMember changed = (ClubMember)args[0];
                    RemoveFromMembersList(changed.acc_id);
                    ArrayList args4 = new ArrayList();
                    args4.Add((int)1);
                    args4.Add((int)7351);
                    args4.Add((bool)true);
                    args4.Add(new object[] { changed.nick_name });
                    cs_main.getInstance.getCsMM.addMessage(1, args4, MsgUniqueType.NORMAL);
                    break;
                case ClubSubject.NotifyKind_ShowInvitation:
                    ListClubs(ClubFindTab.Invitation, (List<ClubInfo>)args[0]);
                    break;
                case ClubSubject.NotifyKind_ModifyClass:
                    OnModifyClass((uint)args[0], (int)args[1]);
                    break;
                case ClubSubject.NotifyKind_OnGetSearchClub:
                    // A search from the search bar shows the result row. One started from
                    // OpenOthersClub opens that club's info and clears the click flag; the
                    // search-bar flag stays set until ResetTempFlags or a click on the result's
                    // flag.
                    if (_isSearchBar == true)
                    {
                        SwitchRandomAndSearch(ClubListContent.SearchResult);
                        _searchClubInfo = (ClubInfo)args[0];
                        FillClubInfo(_obj_fi_search_info, null, _searchClubInfo, 0);
                    }
                    else if (_isClickFlag == true)
                    {
                        if (cs_main.getInstance.getCC.isSystemOpen == false)
                        {
                            return;
                        }
                        ApplyVisible(true);
                        ShowPanel(ClubPanel.InfoMain);
                        ShowInfoTab(ClubInfoTab.Info);
                        FillInfoMain((ClubInfo)args[0]);
                        _isClickFlag = false;
                    }
                    else
                    {
                        Debug.LogWarning("[ClubSubject.NotifyKind_OnGetSearchClub from unknown source]");
                    }
                    break;
                // Opens a club's info by ID. When the window is already visible, its panel, tabs
                // and list mode are saved for the back button; otherwise any saved state is
                // cleared.
                case ClubSubject.NotifyKind_OpenOthersClub:
                    if (cs_main.getInstance.getCC.isSystemOpen == false)
                    {
                        return;
                    }
                    if (args == null)
                    {
                        return;
                    }
                    if (args.Count < 1)
                    {
                        return;
                    }
                    UInt32 id = (UInt32)args[0];
                    _isClickFlag = true;
                    if (visible)
                    {
                        _myLastOpenPanel = _currentPanel;
                        _myLastOpenInfoTab = _currentInfoTab;
                        _myLastOpenFindTab = _currentFindTab;
                        _myLastOpenClubList = _currentClubList;
                    }
                    else
                    {
                        ResetLastOpenPanel();
                    }

                    // The player's own club opens directly, with pending applications requested
                    // for classes that may review. Another club is looked up by ID and shown when
                    // the search reply arrives with _isClickFlag set.
                    if (id == cs_main.getInstance.getCC.myClub.club_id)
                    {
                        ApplyVisible(true);
                        ShowPanel(ClubPanel.InfoMain);
                        FillInfoMain(cs_main.getInstance.getCC.myClub);
                        ShowInfoTab(ClubInfoTab.Info);
                        if (ClubClass.canReview(cs_main.getInstance.getCC.myClub.me._class))
                        {
                            cs_net_sender.getInstance.sendGetClubApplication(cs_main.getInstance.getCC.myClub.club_id);
                        }
                    }
                    else
                    {
                        cs_net_sender.getInstance.sendSearchClubByID(id);
                    }
                    break;
                case ClubSubject.NotifyKind_OnGetPresidentInfo:
                    ClubInfo info = (ClubInfo)args[0];
                    FillLeaderName(info);
                    break;
                case ClubSubject.NotifyKind_OnGetRequestInfo:
                    cs_player_full_show_info pfs = (cs_player_full_show_info)args[0];
                    OnGetRequestInfo(pfs);
                    break;
                case ClubSubject.NotifyKind_OnGetRequests:
                    // A new applicant list resets the received-profile collections, so
                    // UpdateRequest has no rows until profiles arrive again.
                    _list_re_requests_accids = (List<UInt32>)args[0];
                    int cnt = _list_re_requests_accids.Count;
                    _list_re_requests_info_idx = new List<UInt32>();
                    _dic_re_requests_info = new Dictionary<UInt32, cs_player_full_show_info>();

                    // Badges and the review button follow the applicant count, which shows as
                    // "99+" above 99. The tab badge appears only for classes that may review.
                    if (cnt <= 0)
                    {
                        _obj_im_in_req_red.SetActive(false);
                        _obj_im_in_req_number.SetActive(false);
                        _obj_im_tab_req_red.SetActive(false);
                        _obj_im_tab_req_number.SetActive(false);
                        _obj_im_in_req_review.GetComponent<UIButton>().isEnabled = false;
                    }
                    else
                    {
                        _obj_im_in_req_red.SetActive(true);
                        _obj_im_in_req_number.SetActive(true);
                        if (ClubClass.canReview(cs_main.getInstance.getCC.myClub.me._class))
                        {
                            _obj_im_tab_req_red.SetActive(true);
                            _obj_im_tab_req_number.SetActive(true);
                        }
                        _obj_im_in_req_number.GetComponent<UILabel>().text = (cnt > 99) ? "99+" : cnt.ToString();
                        _obj_im_tab_req_number.GetComponent<UILabel>().text = (cnt > 99) ? "99+" : cnt.ToString();
                        _obj_im_in_req_review.GetComponent<UIButton>().isEnabled = true;
                        if (_list_re_requests_accids.Count != 0)
                        {
                            // Profiles are requested only while the invitation tab is open;
                            // clicking that tab requests the list again.
                            if (_currentPanel == ClubPanel.InfoMain && _currentInfoTab == ClubInfoTab.Invitation)
                            {
                                cs_net_sender.getInstance.sendGetApplyPlayerData(_list_re_requests_accids);
                            }
                        }
                    }
                    break;
                case ClubSubject.NotifyKind_OnAddMemberResult:
                    // args[2] equal to 0 is treated as success. Approving an applicant returns to
                    // the invitation tab once no requests remain; any other success requests
                    // self-club info with the Join tag so the join follow-up runs.
                    int type = (int)args[2];
                    if (type == 0)
                    {
                        if (_waitAddMember == WaitAddMember.Request)
                        {
                            if (_list_re_requests_accids.Count == 0)
                            {
                                ShowPanel(ClubPanel.InfoMain);
                                ShowInfoTab(ClubInfoTab.Invitation);
                            }
                        }
                        else if (_waitAddMember == WaitAddMember.Join)
                        {
                            cs_net_sender.getInstance.sendGetSelfClubInfo();
                            _waitSelfClubInfo = WaitSelfClubInfo.Join;
                        }
                        else
                        {
                            _waitSelfClubInfo = WaitSelfClubInfo.Join;
                            cs_net_sender.getInstance.sendGetSelfClubInfo();
                        }
                    }
                    // The join target and wait tag are reset whatever the result.
                    _tryJoinClubID = 0;
                    _waitAddMember = WaitAddMember.nil;
                    break;
                case ClubSubject.NotifyKind_OnCreateClubSuccess:
                    // The new club's info is fetched with the Create tag, whose reply opens the
                    // info tab.
                    cs_net_sender.getInstance.sendGetSelfClubInfo();
                    _waitSelfClubInfo = WaitSelfClubInfo.Create;
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyEditAnnoucementFromCC:
                    // Announcement and level changes redraw only while the player's own club is on
                    // screen.
                    if (_currentClubInfo != null && _currentClubInfo.club_id == cs_main.getInstance.getCC.myClub.club_id)
                    {
                        _input_im_announce.value = cs_main.getInstance.getCC.myClub.announcement;
                    }
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyUpgradeClubLevelFromCC:
                    if (_currentClubInfo != null && _currentClubInfo.club_id == cs_main.getInstance.getCC.myClub.club_id)
                    {
                        FillInfoMain(cs_main.getInstance.getCC.myClub);
                    }
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyLadderTimingFromClubWeek:
                    // Timing and top three for one rank type. For this week (type 0) the countdown
                    // label gets the seconds left. top3 is keyed by rank 1-3 and copied into slots
                    // 0-2, with missing ranks removed; the leaderboard redraws only if this type
                    // is selected.
                    int ladderType = (int)args[0];
                    long rest = (long)args[1];
                    if(ladderType == 0)
                    {
                        FenmeRel_Timer timer = _label_im_le_time.GetComponent<FenmeRel_Timer>();
                        timer.Sec = rest;             
                    }
                    Dictionary<int, ClubInfoRank> clubInfoRank = _dic_im_le_club_info[ladderType];
                    Dictionary<int, ClubInfoRank> top3 = (Dictionary<int, ClubInfoRank>)args[2];
                    if (top3.ContainsKey(1))
                    {
                        AddOrReplaceValue(clubInfoRank, 0, top3[1]);
                    }
                    else
                    {
                        TryRemoveKey(clubInfoRank, 0);
                    }

                    if (top3.ContainsKey(2))
                    {
                        AddOrReplaceValue(clubInfoRank, 1, top3[2]);
                    }
                    else
                    {
                        TryRemoveKey(clubInfoRank, 1);
                    }

                    if (top3.ContainsKey(3))
                    {
                        AddOrReplaceValue(clubInfoRank, 2, top3[3]);
                    }
                    else
                    {
                        TryRemoveKey(clubInfoRank, 2);
                    }

                    if (_current_rank_type == ladderType)
                    {
                        ShowLeaderboard(clubInfoRank);
                    }

                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyLadderRankingFromClubWeek:
                    // Around-rank data for one type, keyed by rank number. The player's club goes
                    // into slot 3; for this week it also updates the info panel's rank line while
                    // the own club is shown, using text 261 with the RANK_REWARDED_MAX setting
                    // when _myRank is null.
                    int LadderType = (int)args[0];
                    Dictionary<int, ClubInfoRank> clubInfoRankMap = _dic_im_le_club_info[LadderType];
                    Dictionary<int, ClubInfoRank> aroundMap = (Dictionary<int, ClubInfoRank>)args[1];
                    _myRank = cs_main.getInstance.getCC.GetMyRank();

                    foreach (KeyValuePair<int, ClubInfoRank> k in aroundMap)
                    {
                        ClubInfoRank info2 = k.Value;
                        ClubInfo myClub = cs_main.getInstance.getCC.myClub;
                        if (info2.club_id == myClub.club_id)
                        {
                            AddOrReplaceValue(clubInfoRankMap, 3, info2);

                            if (LadderType == 0 &&_currentClubInfo.club_id == myClub.club_id)
                            {
                                // update sub number of info
                                if (_myRank == null)
                                {
                                    _label_im_rank.text = string.Format(GMethod.getLocalizeString("261"), cs_xml_data.getInstance.getClubSetting(ClubSetting.RANK_REWARDED_MAX));
                                }
                                else
                                {
                                    _label_im_rank.text = string.Format(GMethod.getLocalizeString("262"), _myRank.rank_number.ToString());
                                }
                            }
                        }
                    }

                    // Slot 4 gets rank - 1 and slot 5 rank + 1; at rank 1 there is no club above,
                    // so slot 4 takes rank 3. Own rank 7 fills slots 4 and 5 with ranks 6 and 8;
                    // own rank 1 fills them with ranks 3 and 2. A neighbor missing from the map
                    // leaves its slot as it was.
                    if (clubInfoRankMap.ContainsKey(3))
                    {
                        ClubInfoRank info2 = clubInfoRankMap[3];
                        int upperNo = (int)(info2.rank_number) - 1;
                        if (upperNo > 0)
                        {
                            if (aroundMap.ContainsKey(upperNo))
                            {
                                AddOrReplaceValue(clubInfoRankMap, 4, aroundMap[upperNo]);
                            }
                        }
                        else
                        {
                            if (aroundMap.ContainsKey(3))
                            {
                                AddOrReplaceValue(clubInfoRankMap, 4, aroundMap[3]);
                            }
                        }

                        int bottomNo = (int)(info2.rank_number) + 1;
                        if (aroundMap.ContainsKey(bottomNo))
                        {
                            AddOrReplaceValue(clubInfoRankMap, 5, aroundMap[bottomNo]);
                        }
                    }
                    else
                    {
                        // Without an own-club entry all three own-range slots are cleared.
                        TryRemoveKey(clubInfoRankMap, 3);
                        TryRemoveKey(clubInfoRankMap, 4);
                        TryRemoveKey(clubInfoRankMap, 5);
                    }

                    if (_current_rank_type == LadderType)
                    {
                        ShowLeaderboard(clubInfoRankMap);
                    }
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyClubWeekRewardInfoFromClubWeek:
                    // The state code drives the button label, and it is kept with the reward ID
                    // and rank for the reward dialog.
                    _have_rank_reward = (int)args[0];
                    _reward_id = (int)args[1];
                    _clubInfoRank = (ClubInfoRank)args[2];
                    setAwardBtn(_have_rank_reward);
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyGetClubWeekRewardSucceedFromConnection:
                    // After a successful claim the button shows state 3 and the reward state is
                    // requested again.
                    setAwardBtn(3);
                    cs_net_sender.getInstance.sendHaveClubLadderReward();
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyLeaveClubFromCC:
                    // Leaving shows message key 7334, forgets the cached rank and closes the
                    // window.
                    ArrayList argsj = new ArrayList();
                    argsj.Add((int)1);
                    argsj.Add((int)7334);
                    argsj.Add((bool)false);
                    cs_main.getInstance.getCsMM.addMessage(1, argsj, MsgUniqueType.NORMAL);
                    _myRank = null;
                    ApplyVisible(false);
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyDismissClubFromCC:
                    // Dismissing shows message key 7601, forgets the cached rank and closes the
                    // window.
                    ArrayList argsk = new ArrayList();
                    argsk.Add((int)1);
                    argsk.Add((int)7601);
                    argsk.Add((bool)false);
                    cs_main.getInstance.getCsMM.addMessage(1, argsk, MsgUniqueType.NORMAL);
                    _myRank = null;
                    ApplyVisible(false);
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifySelfClubDonateSucceedFromCC:
                    // The donated amount is rounded to int by Convert.ToInt32 and paired with
                    // amount / 10000 using integer division; both fill the %s markers of text
                    // 7327, so 100000 gives 100000 and 10. The message is OK-only (type 1) with no
                    // callback, and the info panel is redrawn.
                    int donationMoney = Convert.ToInt32((double)args[0]);
                    int needAdded = (donationMoney / 10000);
                    String sendMsg = string.Format(cs_xml_data.getInstance.getStr(7327), new object[] { });
                    ArrayList sendVar = new ArrayList();
                    sendVar.Add(donationMoney);
                    sendVar.Add(needAdded);
                    ShowClubMessage(sendMsg, sendVar, null, 1);
                    FillInfoMain(cs_main.getInstance.getCC.myClub);
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyUpdateClubInvitationListFromCC:
                    // Both invitation badges follow the count and hide at 0.
                    _invitesCount = (int)args[0];
                    if (_invitesCount > 0)
                    {
                        _obj_fm_invit_num.SetActive(true);
                        _label_fm_invit_num.text = _invitesCount.ToString();
                        _obj_fi_invit_num.SetActive(true);
                        _label_fi_invit_num.text = _invitesCount.ToString();
                    }
                    else
                    {
                        _obj_fm_invit_num.SetActive(false);
                        _obj_fi_invit_num.SetActive(false);
                    }

                    // While the invitation tab is open, the details are fetched again so the list
                    // matches the new count.
                    if (_currentPanel == ClubPanel.Find && _currentFindTab == ClubFindTab.Invitation)
                    {
                        cs_main.getInstance.getCC.GetClubInvitationDetail();
                    }
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyGetOneClubRankSucceedFromConnection:
                    uint _id = (uint)args[0];
                    uint rank = (uint)args[1];
                    // Only the reply matching the last _funcID updates the rank label.
                    if (_funcID == _id)
                    {
                        FillClubRank(rank);
                    }
                    break;
                case cs_ngui_csc_pubMsgHandler.NotifyRequestFromClubList:
                    // Accept (option 1) and reject (option 2) from a request row. Accept marks the
                    // add-member wait as Request so its result can lead back to the invitation
                    // tab. Either way the row is removed locally without waiting for the reply.
                    uint request_acc_id = (uint)args[0];
                    int option = (int)args[1];
                    if (request_acc_id >= 0)
                    {
                        switch (option)
                        {
                            case 1:
                                _waitAddMember = WaitAddMember.Request;
                                cs_net_sender.getInstance.sendModifyApplyPlayer(request_acc_id, 1);
                                RemoveFromRequests(request_acc_id);
                                break;
                            case 2:
                                cs_net_sender.getInstance.sendModifyApplyPlayer(request_acc_id, 2);
                                RemoveFromRequests(request_acc_id);
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }

        }

    }

    #endregion Observer

    #region Input Control

    /// <summary>
    /// Routes NGUI events. Clicks go through an if-else chain over the bound buttons and return
    /// true; clicks on rows built at runtime fall through to scans of club, invitation, flag
    /// option, member and leaderboard widgets. Submit on the announcement input validates and sends
    /// it, and a select from the timer label refreshes the ladders. Other events return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_obj_fm_back))
            {
                ApplyVisible(false);
            }
            else if (e.fromGameObj.Equals(_obj_fm_create))
            {
                // Creation starts only when every requirement is met: a fresh ClubInfo with auto
                // apply is prepared and given a random flag.
                List<string> tips = CheckCreateRequirement();
                if (tips.Count == 0)
                {
                    _createClubInfo = new ClubInfo();
                    _createClubInfo.apply = (int)ApplyToClub.AUTO;
                    _createClubInfo.purpose = "Purpose.";
                    // show create panel
                    ShowPanel(ClubPanel.Create);
                    ShowRandomClubFlag(_obj_cr_club_flag);
                }
                else
                {
                    // The unmet tips, in reverse order, follow header text 7311, one per line, in
                    // a single message.
                    string totalMsg = cs_xml_data.getInstance.getStr(7311);

                    for (int i = tips.Count - 1; i >= 0; --i)
                    {
                        totalMsg = totalMsg + "\n" + tips[i];
                    }

                    ArrayList args = new ArrayList();
                    args.Add((int)2);
                    args.Add(totalMsg);
                    cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                }
            }
            else if (e.fromGameObj.Equals(_obj_fm_find))
            {
                // With pending invitations the find button opens the invitation tab; otherwise it
                // asks for random clubs for the list tab.
                if (_invitesCount <= 0)
                {
                    cs_net_sender.getInstance.sendGetRandomClubForJoin();
                    ShowFindTab(ClubFindTab.ClubList);
                }
                else
                {
                    cs_net_sender.getInstance.sendGetClubInvitation();
                    ShowFindTab(ClubFindTab.Invitation);
                }

                ShowPanel(ClubPanel.Find);

            }
            else if (e.fromGameObj.Equals(_obj_fm_auto))
            {
                // Fast join is awaited like a normal join, with every sub-panel hidden until the
                // result arrives.
                _waitAddMember = WaitAddMember.Join;
                cs_net_sender.getInstance.sendClubFastJoin();
                HideAllPanel();
            }
            else if (e.fromGameObj.Equals(_obj_fm_help))
            {
                ShowPanel(ClubPanel.ClubHelp);
                CreateFindHelpContent();
            }

            else if (e.fromGameObj.Equals(_obj_cr_ok))
            {
                // The name is taken as typed, while the description is emoji-filtered before the
                // checks. A bad name shows message 7386, a bad description 7387, and a valid pair
                // opens a confirmation showing the create cost.
                _createClubInfo.title = _label_cr_name.text;
                _createClubInfo.announcement = GMethod.FilterEmoji(_label_cr_desc.text);

                if (CheckCreateClubName())
                {
                    if (CheckCreateClubAnnounce())
                    {
                        //create
                        ArrayList args = new ArrayList();
                        args.Add(GMethod.conversionCashPoint(cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_COST), 3));
                        ShowClubMessage(cs_xml_data.getInstance.getStr(7319),
                            args,
                            new MsgDelegate(MsgDlgtCreate));
                    }
                    else
                    {
                        ArrayList args = new ArrayList();
                        args.Add((int)1);
                        args.Add((int)7387);
                        args.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                    }
                }
                else
                {
                    ArrayList args = new ArrayList();
                    args.Add((int)1);
                    args.Add((int)7386);
                    args.Add((bool)false);
                    cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                }

            }
            else if (e.fromGameObj.Equals(_obj_cr_no))
            {
                ShowPanel(ClubPanel.FindMain);
            }
            else if (e.fromGameObj.Equals(_obj_cr_change))
            {
                ShowPanel(ClubPanel.Flag);
                // The flag panel opens on the choice currently stored in _createClubInfo.
                SetFlagCreateInfo(_createClubInfo.flag_style, _createClubInfo.flag_pattern, _createClubInfo.flag_color);
            }

            else if (e.fromGameObj.Equals(_obj_fl_accept))
            {
                // Accepting copies the flag panel's choice into _createClubInfo, redraws the
                // create panel's flag and empties the flag texture cache.
                _createClubInfo.flag_style = _active_style;
                _createClubInfo.flag_color = _flagColor[_active_color_idx];
                _createClubInfo.flag_pattern = _active_pattern;
                ShowPanel(ClubPanel.Create);
                GMethod.showClubFlag(_obj_cr_club_flag, _active_style, _active_pattern, _flagColor[_active_color_idx]);
                _cached_flag_textures.Clear();
            }
            else if (e.fromGameObj.Equals(_obj_fl_style_L))
            {
                // Arrow buttons move one step and clamp: style and pattern to 1..option count,
                // color index to 0..option count - 1. The grid is resprung and the preview
                // updated.
                _active_style -= 1;
                if (_active_style < 1) _active_style = 1;
                OptionSpringScale(_obj_fl_style_sv, ref _tf_active_style, ref _dic_fl_styles, _active_style);
                SetCreateFlagStyle(_active_style);
            }
            else if (e.fromGameObj.Equals(_obj_fl_style_R))
            {
                _active_style += 1;
                if (_active_style > _dic_fl_styles.Count) _active_style = _dic_fl_styles.Count;
                OptionSpringScale(_obj_fl_style_sv, ref _tf_active_style, ref _dic_fl_styles, _active_style);
                SetCreateFlagStyle(_active_style);
            }
            else if (e.fromGameObj.Equals(_obj_fl_color_L))
            {
                _active_color_idx -= 1;
                if (_active_color_idx < 0) _active_color_idx = 0;
                OptionSpringScale(_obj_fl_color_sv, ref _tf_active_color, ref _dic_fl_colors, _active_color_idx + 1);
                SetCreateFlagColor(_flagColor[_active_color_idx]);
            }
            else if (e.fromGameObj.Equals(_obj_fl_color_R))
            {
                _active_color_idx += 1;
                if (_active_color_idx > _dic_fl_colors.Count - 1) _active_color_idx = _dic_fl_colors.Count - 1;
                OptionSpringScale(_obj_fl_color_sv, ref _tf_active_color, ref _dic_fl_colors, _active_color_idx + 1);
                SetCreateFlagColor(_flagColor[_active_color_idx]);
            }
            else if (e.fromGameObj.Equals(_obj_fl_pattern_L))
            {
                _active_pattern -= 1;
                if (_active_pattern < 1) _active_pattern = 1;
                OptionSpringScale(_obj_fl_pattern_sv, ref _tf_active_pattern, ref _dic_fl_patterns, _active_pattern);
                SetCreateFlagPattern(_active_pattern);
            }
            else if (e.fromGameObj.Equals(_obj_fl_pattern_R))
            {
                _active_pattern += 1;
                if (_active_pattern > _dic_fl_patterns.Count) _active_pattern = _dic_fl_patterns.Count;
                OptionSpringScale(_obj_fl_pattern_sv, ref _tf_active_pattern, ref _dic_fl_patterns, _active_pattern);
                SetCreateFlagPattern(_active_pattern);
            }

            else if (e.fromGameObj.Equals(_obj_fi_close))
            {
                // Closing the find panel empties both lists, so reopening rebuilds them from new
                // requests.
                ShowPanel(ClubPanel.FindMain);
                RemoveAllFromClubList();
                RemoveAllFromInvitation();
            }
            else if (e.fromGameObj.Equals(_obj_fi_tab_clist_off))
            {
                // Switching tabs clears the other tab's rows; the random list is asked for again
                // only when the list is in random mode.
                RemoveAllFromInvitation();
                ShowFindTab(ClubFindTab.ClubList);

                if (_currentClubList == ClubListContent.RandomList)
                {
                    cs_net_sender.getInstance.sendGetRandomClubForJoin();
                }
            }
            else if (e.fromGameObj.Equals(_obj_fi_tab_invit_off))
            {
                RemoveAllFromClubList();
                ShowFindTab(ClubFindTab.Invitation);
                cs_net_sender.getInstance.sendGetClubInvitation();
            }
            else if (e.fromGameObj.Equals(_obj_fi_search_btn))
            {
                // An empty field returns to the random list. A value that parses as uint starts an
                // ID search flagged as coming from the search bar, and anything else shows message
                // 7618.
                string idStr = _input_fi_club_search_id.value;
                if (idStr == string.Empty)
                {
                    SwitchRandomAndSearch(ClubListContent.RandomList);
                }
                else
                {
                    uint id;
                    if (uint.TryParse(idStr, out id))
                    {
                        _isSearchBar = true;
                        cs_net_sender.getInstance.sendSearchClubByID(id);
                    }
                    else
                    {
                        ArrayList args = new ArrayList();
                        args.Add((int)1);
                        args.Add((int)7618);
                        args.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                    }
                }

                // The button stays disabled until FenmeRel_DelayEnableButton re-enables it, which
                // limits repeated searches.
                _obj_fi_search_btn.GetComponent<UIButton>().isEnabled = false;
                _obj_fi_search_btn.GetComponent<FenmeRel_DelayEnableButton>().FireDelayEnable();
            }
            else if (e.fromGameObj.Equals(_obj_fi_clear_btn))
            {
                _input_fi_club_search_id.value = string.Empty;
                ResetTempFlags();
                SwitchRandomAndSearch(ClubListContent.RandomList);
            }
            else if (e.fromGameObj.Equals(_obj_fi_search_info_join))
            {
                if (_searchClubInfo != null)
                {
                    // A closed club cannot be applied to and shows message 7602; any other mode
                    // opens the join confirmation for it.
                    if (_searchClubInfo.apply == (int)ApplyToClub.CLOSE)
                    {
                        //info block
                        ArrayList args = new ArrayList();
                        args.Add((int)1);
                        args.Add((int)7602);
                        args.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                    }
                    else
                    {
                        _tryJoinClubID = _searchClubInfo.club_id;
                        String msg = cs_xml_data.getInstance.getStr(7322);
                        ShowClubMessage(msg, null, new MsgDelegate(MsgDlgtTryJoinClub));
                    }

                }
            }
            else if (e.fromGameObj.Equals(_obj_fi_search_info_flag))
            {
                if (_searchClubInfo != null)
                {
                    // Opening the searched club's info clears the search-bar flag, so the search
                    // reply is treated as a flag click.
                    _isSearchBar = false;
                    ArrayList args = new ArrayList();
                    args.Add(_searchClubInfo.club_id);
                    ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_OpenOthersClub, args);
                }
            }

            else if (e.fromGameObj.Equals(_obj_do_close))
            {
                ShowPanel(ClubPanel.InfoMain);
            }
            else if (e.fromGameObj.Equals(_obj_do_donate))
            {
                // Sends the amount of the current tier and returns to the info tab; the funds are
                // redrawn when the donate-success notification arrives.
                cs_net_sender.getInstance.sendClubDonate(_donateMoney[_donateTier]);
                ShowPanel(ClubPanel.InfoMain);
                ShowInfoTab(ClubInfoTab.Info);
            }
            else if (e.fromGameObj.Equals(_obj_do_minus))
            {
                // Minus stops at tier 0.
                _donateTier = _donateTier == 0 ? (uint)0 : (_donateTier - 1);
                _label_do_money.text = _donateTierString[_donateTier];
            }
            else if (e.fromGameObj.Equals(_obj_do_plus))
            {
                // Plus stops at the last tier and at the VIP cap: at VIP 7 (cap 2), plus on tier 2
                // tries 3 and is pulled back to 2.
                _donateTier = (_donateTier == _donateMoney.LongLength - 1) ? _donateTier : _donateTier + 1;
                if (_donateTier > GetMaxDonateTierByVIP())
                {
                    _donateTier = GetMaxDonateTierByVIP();
                }
                _label_do_money.text = _donateTierString[_donateTier];
            }

            else if (e.fromGameObj.Equals(_obj_im_back_to_game))
            {
                ResetLastOpenPanel();
                ApplyVisible(false);
            }
            else if (e.fromGameObj.Equals(_obj_im_back))
            {
                // The back button restores the saved panel; when nothing is restored,
                // ReopenLastPanel returns false and the window closes.
                ApplyVisible(ReopenLastPanel());
            }
            else if (e.fromGameObj.Equals(_obj_im_tab_info_off))
            {
                ShowInfoTab(ClubInfoTab.Info);
            }
            else if (e.fromGameObj.Equals(_obj_im_tab_members_off))
            {
                // Opening the members tab forces a request; Update then refreshes at most every 10
                // seconds.
                SendGetClubMembers(true);
                ShowInfoTab(ClubInfoTab.Members);
            }
            else if (e.fromGameObj.Equals(_obj_im_tab_lboard_off))
            {
                // Cached ranks are drawn first when any were received before, then fresh ladders
                // for all three types and the reward state are requested, and the tab opens on
                // this week.
                if (cs_main.getInstance.getCC.ReceivedRankOnce())
                {
                    LoadAllLocalRankInfo();
                }
                cs_net_sender.getInstance.sendGetClubLadder(0);
                cs_net_sender.getInstance.sendGetClubLadder(1);
                cs_net_sender.getInstance.sendGetClubLadder(2);
                cs_net_sender.getInstance.sendHaveClubLadderReward();
                ShowInfoTab(ClubInfoTab.Leaderboard);
                SwitchRankType(0);
            }
            else if (e.fromGameObj.Equals(_obj_im_tab_invite_off))
            {
                ShowInfoTab(ClubInfoTab.Invitation);
                // The invitation tab hides the request badge and disables review until the
                // application list arrives.
                InfoInviteMod();
                _obj_im_in_req_red.SetActive(false);
                _obj_im_in_req_number.SetActive(false);
                _obj_im_in_req_review.GetComponent<UIButton>().isEnabled = false;
                cs_net_sender.getInstance.sendGetClubApplication(cs_main.getInstance.getCC.myClub.club_id);
            }
            else if (e.fromGameObj.Equals(_obj_im_tab_room_off))
            {
                ShowInfoTab(ClubInfoTab.ClubTable);
            }
            else if (e.fromGameObj.Equals(_obj_im_upgrade))
            {
                cs_net_sender.getInstance.sendClubLevelUp();
            }
            else if (e.fromGameObj.Equals(_obj_im_config))
            {
                ShowPanel(ClubPanel.Config);

                // The config panel sets the toggle for the current apply mode. Without config
                // permission the toggles lose their colliders and a mask covers them. The leave
                // and dismiss buttons follow the class, and the tip is text 7347 for classes that
                // may dismiss, 7346 otherwise.
                SelfClubInfo myClub = cs_main.getInstance.getCC.myClub;
                bool canConfig = ClubClass.canConfig(myClub.me._class);
                bool canDismiss = ClubClass.canDismiss(myClub.me._class);
                bool canLeave = ClubClass.canLeave(myClub.me._class);
                if (myClub.apply == (int)ApplyToClub.AUTO)
                {
                    _toggle_co_auto.value = true;
                }
                else if (myClub.apply == (int)ApplyToClub.MANUAL)
                {
                    _toggle_co_manual.value = true;
                }
                else if (myClub.apply == (int)ApplyToClub.CLOSE)
                {
                    _toggle_co_closed.value = true;
                }

                _toggle_co_auto.GetComponent<Collider>().enabled = canConfig;
                _toggle_co_manual.GetComponent<Collider>().enabled = canConfig;
                _toggle_co_closed.GetComponent<Collider>().enabled = canConfig;

                _obj_co_mask.SetActive(!canConfig);

                _obj_co_dismiss.SetActive(canDismiss);
                _obj_co_leave.SetActive(canLeave);
                _label_co_tip1.text = cs_xml_data.getInstance.getStr(canDismiss ? 7347 : 7346);

            }
            else if (e.fromGameObj.Equals(_obj_im_donate))
            {
                ShowPanel(ClubPanel.Donate);
                // The donate label shows the tier kept from the last visit.
                _label_do_money.text = _donateTierString[_donateTier];
            }
            else if (e.fromGameObj.Equals(_obj_im_help))
            {
                ShowPanel(ClubPanel.ClubHelp);
                // Class help is built from the player's class each time it opens.
                CreateClassHelpContent();
            }
            else if (e.fromGameObj.Equals(_obj_he_back_to_game))
            {
                // Help's back button restores the saved panel first, then strips the help rows
                // down to the title.
                ReopenLastPanel();
                RemoveClassHelpContent();
            }
            else if (e.fromGameObj.Equals(_obj_im_le_level))
            {
                SwitchRankType(2);
            }
            else if (e.fromGameObj.Equals(_obj_im_le_this_week))
            {
                SwitchRankType(0);
            }
            else if (e.fromGameObj.Equals(_obj_im_le_last_week))
            {
                SwitchRankType(1);
            }
            else if (e.fromGameObj.Equals(_obj_im_le_reward))
            {
                // Only reward state 2 opens the receive dialog with the saved rank and reward ID;
                // every other state opens the no-reward message.
                if (_have_rank_reward == 2)
                {
                    ArrayList myData = new ArrayList();
                    myData.Add((ClubInfoRank)_clubInfoRank);
                    myData.Add((int)_reward_id);
                    cs_main.getInstance.getCsMM.addMessage((int)DefMessage.eKind.CLUB_WEEK_REWARD_REEIVE, myData, MsgUniqueType.NORMAL);
                }
                else
                {
                    cs_main.getInstance.getCsMM.addMessage((int)DefMessage.eKind.CLUB_WEEK_NO_REWARD_REEIVE,null, MsgUniqueType.NORMAL);
                }
            }


            else if (e.fromGameObj.Equals(_obj_im_in_ok))
            {
                string str = _input_im_in_id.value;
                TryGetInvitePlayerInfo(str);
            }
            else if (e.fromGameObj.Equals(_obj_im_in_req_review))
            {
                // The review list holds only applicants whose profile has arrived.
                _ujsv_re_grid.SetContent(_list_re_requests_info_idx.Count, UpdateRequest);
                ShowPanel(ClubPanel.Request);
            }

            else if (e.fromGameObj.Equals(_obj_co_close))
            {
                ShowPanel(ClubPanel.InfoMain);
                ShowInfoTab(ClubInfoTab.Info);
            }
            else if (e.fromGameObj.Equals(_obj_co_ok))
            {
                // Every toggle that is on sends its own apply setting, and the window closes
                // without waiting for a reply.
                if (_toggle_co_closed.value)
                {
                    cs_net_sender.getInstance.sendClubApplySetting(ClubApplySetting.Closed);
                }
                if (_toggle_co_manual.value)
                {
                    cs_net_sender.getInstance.sendClubApplySetting(ClubApplySetting.Manual);
                }
                if (_toggle_co_auto.value)
                {
                    cs_net_sender.getInstance.sendClubApplySetting(ClubApplySetting.Auto);
                }

                ApplyVisible(false);
            }
            else if (e.fromGameObj.Equals(_obj_co_leave))
            {
                // Leave and dismiss open a confirmation with the club title filling the text's
                // placeholder.
                ArrayList args = new ArrayList();
                args.Add(cs_main.getInstance.getCC.myClub.title);
                ShowClubMessage(cs_xml_data.getInstance.getStr(7622), args, new MsgDelegate(MsgDlgtLeave));
            }
            else if (e.fromGameObj.Equals(_obj_co_dismiss))
            {
                ArrayList args = new ArrayList();
                args.Add(cs_main.getInstance.getCC.myClub.title);
                ShowClubMessage(cs_xml_data.getInstance.getStr(7621), args, new MsgDelegate(MsgDlgtDismiss));
            }

            else if (e.fromGameObj.Equals(_obj_in_ok))
            {
                if (_inviteInfo != null)
                {
                    // Players below level 15 by experience cannot be invited and trigger message
                    // 7619. Otherwise one invite is sent and the looked-up player is forgotten, so
                    // repeated clicks send nothing.
                    if (cs_xml_data.getInstance.getLevelByExp(_inviteInfo.main_exp) < 15)
                    {
                        ArrayList args = new ArrayList();
                        args.Add((int)1);
                        args.Add((int)7619);
                        args.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                    }
                    else
                    {
                        List<uint> temp = new List<uint>();
                        temp.Add(_inviteInfo.acc_ID);
                        cs_net_sender.getInstance.sendClubInvite(temp);
                        _inviteInfo = null;
                    }
                }
            }
            else if (e.fromGameObj.Equals(_obj_in_no))
            {
                // Declining the invite returns to the invitation tab without sending anything.
                ShowPanel(ClubPanel.InfoMain);
                ShowInfoTab(ClubInfoTab.Invitation);
            }


            else if (e.fromGameObj.Equals(_obj_re_close))
            {
                ShowPanel(ClubPanel.InfoMain);
                ShowInfoTab(ClubInfoTab.Invitation);
                // Closing the request review asks for the application list again, refreshing the
                // badge.
                cs_net_sender.getInstance.sendGetClubApplication(cs_main.getInstance.getCC.myClub.club_id);
            }

            else if (e.fromGameObj.Equals(_obj_me_ok))
            {
                // OK and No run the stored callback with true or false before the overlay hides;
                // an OK-only message has no callback.
                if (_msgDlgt != null)
                {
                    _msgDlgt.Invoke(true);
                }
                _obj_message.SetActive(false);
            }
            else if (e.fromGameObj.Equals(_obj_me_no))
            {
                if (_msgDlgt != null)
                {
                    _msgDlgt.Invoke(false);
                }
                _obj_message.SetActive(false);
            }

            else
            {
                //Find... cell buttons...scan dic_clubs
                foreach (KeyValuePair<uint, GameObject> k in _dic_fi_club)
                {
                    // Each club row must have button_join and obj_club_flag children. A join click
                    // opens the confirmation for that club and a flag click opens its info.
                    Transform join = k.Value.transform.Find("button_join");
                    Transform flag = k.Value.transform.Find("obj_club_flag");
                    if (e.fromGameObj.Equals(join.gameObject))
                    {
                        _tryJoinClubID = k.Key;
                        String msg = cs_xml_data.getInstance.getStr(7322);
                        ShowClubMessage(msg, null, new MsgDelegate(MsgDlgtTryJoinClub));
                        return true;
                    }
                    else if (e.fromGameObj.Equals(flag.gameObject))
                    {
                        ArrayList args = new ArrayList();
                        args.Add(k.Key);
                        ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_OpenOthersClub, args);
                        return true;
                    }
                }

                foreach (KeyValuePair<uint, GameObject> k in _dic_fi_invitation)
                {
                    Transform accept = k.Value.transform.Find("button_join");
                    Transform reject = k.Value.transform.Find("button_reject");
                    Transform flag = k.Value.transform.Find("obj_club_flag");
                    if (e.fromGameObj.Equals(accept.gameObject))
                    {
                        _tryJoinClubID = k.Key;
                        _waitAddMember = WaitAddMember.Join;
                        // 1:同意;2:拒絕
                        cs_net_sender.getInstance.sendModifyInvitation((uint)_tryJoinClubID, (int)1);
                        // Accepting answers with 1 and waits as a join, leaving the row in place.
                        // The count is parsed from the find-panel badge label, decremented, hides
                        // both badges at 0, otherwise updates the find-panel label, and is
                        // published.
                        int num = int.Parse(_label_fi_invit_num.text) - 1;
                        if (num == 0)
                        {
                            _obj_fm_invit_num.SetActive(false);
                            _obj_fi_invit_num.SetActive(false);
                        }
                        else
                        {
                            _label_fi_invit_num.text = num.ToString();
                        }
                        ArrayList args = new ArrayList();
                        args.Add((int)num);
                        ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_InviteClubNum, args);
                        return true;
                    }
                    else if (e.fromGameObj.Equals(reject.gameObject))
                    {
                        // 1:同意;2:拒絕
                        cs_net_sender.getInstance.sendModifyInvitation((uint)k.Key, (int)2);
                        // Rejecting answers with 2, removes the row and decrements the count; at 0
                        // both badges hide, otherwise both labels show the new value.
                        RemoveFromClubList(k.Key, _obj_fi_invitation_grid, _obj_fi_invitation_grid_bg, _dic_fi_invitation);
                        int num = int.Parse(_label_fi_invit_num.text) - 1;
                        if (num == 0)
                        {
                            _obj_fm_invit_num.SetActive(false);
                            _obj_fi_invit_num.SetActive(false);
                        }
                        else
                        {
                            _label_fm_invit_num.text = num.ToString();
                            _label_fi_invit_num.text = num.ToString();
                        }
                        ArrayList args = new ArrayList();
                        args.Add((int)num);
                        ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_InviteClubNum, args);
                        return true;
                    }
                    else if (e.fromGameObj.Equals(flag.gameObject))
                    {
                        ArrayList args = new ArrayList();
                        args.Add(k.Key);
                        ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_OpenOthersClub, args);
                        return true;
                    }
                }

                //scan style option
                foreach (KeyValuePair<string, Transform> t in _dic_fl_styles)
                {
                    if (e.fromGameObj.Equals(t.Value.gameObject))
                    {
                        // Option names end in a two-digit zero-based position: obj_03 selects
                        // style 4 or pattern 4, but color index 3, because colors are kept
                        // 0-based.
                        _active_style = int.Parse(t.Key.Substring(t.Key.Length - 2)) + 1;
                        OptionSpringScale(_obj_fl_style_sv, ref _tf_active_style, ref _dic_fl_styles, _active_style);
                        SetCreateFlagStyle(_active_style);
                        return true;
                    }
                }

                //scan color option
                foreach (KeyValuePair<string, Transform> t in _dic_fl_colors)
                {
                    if (e.fromGameObj.Equals(t.Value.gameObject))
                    {
                        _active_color_idx = int.Parse(t.Key.Substring(t.Key.Length - 2));
                        OptionSpringScale(_obj_fl_color_sv, ref _tf_active_color, ref _dic_fl_colors, _active_color_idx + 1);
                        SetCreateFlagColor(_flagColor[_active_color_idx]);
                        return true;
                    }
                }

                //scan pattern option
                foreach (KeyValuePair<string, Transform> t in _dic_fl_patterns)
                {
                    if (e.fromGameObj.Equals(t.Value.gameObject))
                    {
                        _active_pattern = int.Parse(t.Key.Substring(t.Key.Length - 2)) + 1;
                        OptionSpringScale(_obj_fl_pattern_sv, ref _tf_active_pattern, ref _dic_fl_patterns, _active_pattern);
                        SetCreateFlagPattern(_active_pattern);
                        return true;
                    }
                }

                // With no member selected, a face click opens the social card and a row click
                // selects the row unless it is the player's own.
                if (_obj_im_current_member == null)
                {
                    //clubMember scanning
                    foreach (KeyValuePair<uint, GameObject> member in _dic_im_members)
                    {
                        GameObject face = member.Value.transform.Find("obj_face").gameObject;
                        if (e.fromGameObj.Equals(face))
                        {
                            ArrayList args = new ArrayList();
                            args.Add((int)member.Key);
                            CommonSubject.Instance.SubjectNotify(cs_ngui_social.MsgkindClickFace, args);
                            return true;
                        }

                        if (e.fromGameObj.Equals(member.Value))
                        {
                            if (member.Key != cs_player_self_data.getInstance.full_show_info.accID)
                            {
                                ApplyMemberSelect(member.Key, member.Value);
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    // With a member selected, the option buttons act on that member. A click on
                    // the same row closes the promote menu or unselects, and a click on another
                    // row moves the selection. This branch returns true even when nothing matched.
                    if (e.fromGameObj.Equals(_obj_im_current_promote))
                    {
                        if (_im_current_promote == false)
                        {
                            ShowPromoteOptions();
                        }
                        else
                        {
                            HidePromoteOptions();
                        }
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_friend))
                    {
                        // Friend first fetches the member's game ID; CallbackGID then searches for
                        // that player.
                        cs_net_sender.getInstance.sendGetGID(_current_member.acc_id, CallbackGID);
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_join))
                    {
                        cs_main.getInstance.sendRequestForVisitFriendsGame(_current_member.acc_id, _current_member.onlineInfo.game_id, _current_member.onlineInfo.bet);
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_kick))
                    {
                        String msg = cs_xml_data.getInstance.getStr(7623);
                        ArrayList args = new ArrayList();
                        args.Add(_current_member.nick_name);
                        ShowClubMessage(msg, args, new MsgDelegate(MsgDlgtKick));
                    }

                    if (e.fromGameObj.Equals(_obj_im_current_prom00))
                    {
                        // The promote position (0-2) is converted by ClubClass for the member's
                        // current class before sending, and the sub-menu closes.
                        cs_net_sender.getInstance.sendModifyClubClass(_current_member.acc_id, ClubClass.getPromoteIntByClass(_current_member._class, 0));
                        HidePromoteOptions();
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_prom01))
                    {
                        cs_net_sender.getInstance.sendModifyClubClass(_current_member.acc_id, ClubClass.getPromoteIntByClass(_current_member._class, 1));
                        HidePromoteOptions();
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_prom02))
                    {
                        cs_net_sender.getInstance.sendModifyClubClass(_current_member.acc_id, ClubClass.getPromoteIntByClass(_current_member._class, 2));
                        HidePromoteOptions();
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_face))
                    {
                        ArrayList args = new ArrayList();
                        args.Add((int)_current_member.acc_id);
                        CommonSubject.Instance.SubjectNotify(cs_ngui_social.MsgkindClickFace, args);
                    }
                    else if (e.fromGameObj.Equals(_obj_im_current_member))
                    {
                        if (_im_current_promote == true)
                        {
                            HidePromoteOptions();
                        }
                        else
                        {
                            UnselectMember();
                        }
                    }
                    else
                    {
                        //clubMember scanning
                        foreach (KeyValuePair<uint, GameObject> member in _dic_im_members)
                        {
                            if (e.fromGameObj.Equals(member.Value))
                            {
                                UnselectMember();
                                if (member.Key != cs_player_self_data.getInstance.full_show_info.accID)
                                {
                                    ApplyMemberSelect(member.Key, member.Value);
                                }
                                return true;
                            }
                        }
                    }

                    return true;
                }

                //scan boards
                for (int i = _obj_im_le_flag.Count - 1; i >= 0; --i)
                {
                    if (e.fromGameObj.Equals(_obj_im_le_flag[i]))
                    {
                        ClubInfoRank info = _dic_im_le_club_info[_current_rank_type][i];
                        if (info.club_id != 0 && info.club_id != cs_main.getInstance.getCC.myClub.club_id)
                        {
                            ArrayList args = new ArrayList();
                            args.Add(info.club_id);
                            ClubSubject.Instance.SubjectNotify(ClubSubject.NotifyKind_OpenOthersClub, args);
                        }
                    }
                }
            }

            return true;
        }

        if (e.evnetType == NguiEventType.onInput)
        {
            Debug.LogWarning("onInput: " + e.fromGameObj.name);
        }
        else
        {
            if (e.evnetType == NguiEventType.onSubmit)
            {
                if (e.fromGameObj.Equals(_input_im_announce.gameObject))
                {
                    // The submitted announcement is rejected if the validator reports anything
                    // other than empty or "empty", or if emoji filtering would change it.
                    // Rejection shows message 7387 and closes the window; otherwise the text is
                    // sent unchanged.
                    string filteredEmoji = GMethod.FilterEmoji(_input_im_announce.value);
                    string errMsg = cs_rename_data.Validate(_input_im_announce.value, true);
                    if ((errMsg != string.Empty && errMsg != "empty") || filteredEmoji != _input_im_announce.value)
                    {
                        ArrayList args = new ArrayList();
                        args.Add((int)1);
                        args.Add((int)7387);
                        args.Add((bool)false);
                        cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
                        ApplyVisible(false);
                    }
                    else
                    {
                        cs_net_sender.getInstance.sendModifyAnnouncement(_input_im_announce.value);
                    }
                }

                return true;
            }

            // A select event from the timer label refreshes all three ladders and the reward state
            // and switches to last week (type 1).
            if (e.evnetType == NguiEventType.onSelect && e.fromGameObj.Equals(_label_im_le_time.gameObject))
            {
                Debug.LogWarning("onSelect from onTimeIsUp");
                cs_net_sender.getInstance.sendGetClubLadder(0);
                cs_net_sender.getInstance.sendGetClubLadder(1);
                cs_net_sender.getInstance.sendGetClubLadder(2);
                cs_net_sender.getInstance.sendHaveClubLadderReward();
                ShowInfoTab(ClubInfoTab.Leaderboard);
                SwitchRankType(1);
            }
        }

        return false;
    }

    #endregion Input Control

    #region Update
    /// <summary>
    /// Polls while visible; its only work is the member refresh on the members tab, rate-limited by
    /// SendGetClubMembers.
    /// </summary>
    public void Update()
    {
        if (!visible)
        {
            return;
        }

        if (_currentPanel == ClubPanel.InfoMain && _currentInfoTab == ClubInfoTab.Members)
        {
            SendGetClubMembers();
        }

    }
    #endregion

    /// <summary>
    /// Binds the room summary on the info tab and the table tab with its buttons and five seats.
    /// These buttons use UIEvent callbacks rather than the V_OnNguiWndEvent chain. Each seat's kick
    /// button starts with its row index, which FillClubRoom replaces with the seat index the row
    /// shows.
    /// </summary>
    private void create_room()
    {
        _obj_im_tab_room_off = bindGameObject(@"panel_club_info_main/tabs/tab_room_off");
        _obj_im_tab_room_on = bindGameObject(@"panel_club_info_main/tabs/tab_room_on");
        SetLabel(_obj_im_tab_room_off, 10751);
        SetLabel(_obj_im_tab_room_on, 10751);

        _sp_im_room_icon = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_room/sprite_slot").transform.GetComponent<UISprite>();
        _obj_im_room_close = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_room/button_room_close");
        _obj_im_room_create = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_room/button_room_create");
        UIEvent(_obj_im_room_create).onClick = onShowRoom;
        _obj_im_room_enter = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_room/button_room_enter");
        UIEvent(_obj_im_room_enter).onClick = onJoinClubTable;
        _obj_im_room_full = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_room/button_room_full");

        SetLabel(@"panel_club_info_main/obj_info/obj_table/obj_room/label_room", 10777);
        _label_im_room_none = bindGameObject(@"panel_club_info_main/obj_info/obj_table/obj_room/label_room_text");


        _obj_im_room = bindGameObject(@"panel_club_info_main/obj_room");
        SetLabel(@"panel_club_info_main/obj_room/title/label", 10759);
        _btn_room_change = bindGameObject(@"panel_club_info_main/obj_room/button_room_change");
        UIEvent(_btn_room_change).onClick = onChangeTable;
        _btn_room_join = bindGameObject(@"panel_club_info_main/obj_room/button_room_join");
        SetLabel(_btn_room_join, 10752);
        UIEvent(_btn_room_join).onClick = onJoinClubTable;
        _btn_room_create = bindGameObject(@"panel_club_info_main/obj_room/button_room_create");
        SetLabel(_btn_room_create, 10755);
        UIEvent(_btn_room_create).onClick = onCreateTable;
        _btn_room_leave = bindGameObject(@"panel_club_info_main/obj_room/button_room_leave");
        SetLabel(_btn_room_leave, 10756);
        UIEvent(_btn_room_leave).onClick = onLeaveTable;
        _btn_slot_icon = bindGameObject(@"panel_club_info_main/obj_room/sprite_slot").transform.GetComponent<UISprite>();
        _slot_name = bindGameObject(@"panel_club_info_main/obj_room/slot_title/label_text").transform.GetComponent<UILabel>();

        _lbNoClubTable = bindGameObject(@"panel_club_info_main/obj_room/label_no_club_table").transform.GetComponent<UILabel>();
        _lbNoClubTable.text = cs_xml_data.getInstance.getStr(10760);

        _lbClubTableCount = bindGameObject(@"panel_club_info_main/obj_room/label_count").transform.GetComponent<UILabel>();

        for (int i = 0; i < 5; i++)
        {
            _obj_member[i] = bindGameObject(@"panel_club_info_main/obj_room/room_member/list_club_member_" + i);

            _member_name[i] = bindGameObject(@"panel_club_info_main/obj_room/room_member/list_club_member_" + i + "/obj_info/label_name").
                transform.GetComponent<UILabel>();

            _obj_member_face[i] = bindGameObject(@"panel_club_info_main/obj_room/room_member/list_club_member_" + i + "/obj_face");
            _obj_member_kick[i] = bindGameObject(@"panel_club_info_main/obj_room/room_member/list_club_member_" + i + "/obj_options/button_delete");

            UIEvent(_obj_member_kick[i]).parameter = i;
            UIEvent(_obj_member_kick[i]).onClick = onKick;
        }

        // The table-change window is created here and destroyed in V_Destroy.
        _cs_ngui_club_change = new cs_ngui_club_change();
        _cs_ngui_club_change.create(DefNguiNameID.CLUB_TABLE);
    }

    /// <summary>
    /// Draws the table tab from getCC.myClub. Without a table (club_table 0) the selected slot is
    /// shown and every seat hidden; the leader gets change and create, others a disabled join. With
    /// a table the slot follows the table's bet, the leader also gets leave, and join stays enabled
    /// while fewer than 5 seats are taken.
    /// </summary>
    private void FillClubRoom()
    {
        SelfClubInfo myClub = cs_main.getInstance.getCC.myClub;
        int _class = cs_main.getInstance.getCC.myClub._class;
        bool isPresident = _class == ClubClass.LEADER;

        if (myClub.club_table == 0)
        {
            _lbClubTableCount.text = cs_xml_data.getInstance.getStr(10775);
            _lbNoClubTable.gameObject.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                _obj_member[i].SetActive(false);
            }

            cs_slots_data_xml item = cs_xml_data.getInstance.getSlotData(ClubTable_Select_SlotID);
            cs_ngui_table_handler.setBackgroundSprite(_btn_slot_icon, item);

            _slot_name.text = cs_xml_data.getInstance.getSlotsShortGameNameBySlotsDataID(ClubTable_Select_SlotID);

            if (isPresident == true)
            {
                _btn_room_change.SetActive(true);
                _btn_room_create.SetActive(true);
                _btn_room_leave.SetActive(false);
                _btn_room_join.SetActive(false);
            }
            else
            {
                _btn_room_change.SetActive(false);
                _btn_room_create.SetActive(false);
                _btn_room_leave.SetActive(false);
                _btn_room_join.SetActive(true);
                _btn_room_join.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else
        {
            _lbClubTableCount.text = cs_xml_data.getInstance.getStr(10758) + " " + myClub.club_table_count + "/5";
            _lbNoClubTable.gameObject.SetActive(false);

            // The selected slot follows the existing table's bet, so a later create or join uses
            // that slot.
            ClubTable_Select_SlotID = cs_xml_data.getInstance.getSlotID(myClub.club_betID);

            cs_slots_data_xml item = cs_xml_data.getInstance.getSlotData(ClubTable_Select_SlotID);
            cs_ngui_table_handler.setBackgroundSprite(_btn_slot_icon, item);
            _slot_name.text = cs_xml_data.getInstance.getSlotsShortGameNameBySlotsDataID(ClubTable_Select_SlotID);

            _btn_room_change.SetActive(false);
            if (isPresident == true)
            {
                _btn_room_leave.SetActive(true);
            }
            else
            {
                _btn_room_leave.SetActive(false);
            }

            if (myClub.club_table_count < 5)
            {
                _btn_room_change.SetActive(false);
                _btn_room_create.SetActive(false);
                _btn_room_join.SetActive(true);
                _btn_room_join.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                _btn_room_change.SetActive(false);
                _btn_room_create.SetActive(false);
                _btn_room_join.SetActive(true);
                _btn_room_join.GetComponent<UIButton>().isEnabled = false;
            }



            // Occupied seats (acc_ID not 0) are packed into rows from the top while each kick
            // button keeps the real seat index. Seats [A, empty, B, empty, empty] show A in row 0
            // with parameter 0 and B in row 1 with parameter 2, and rows 2-4 are hidden.
            int init_num = 0;
            for (int i = 0; i < 5; i++)
            {
                int temp_num = -1;
                for (int j = init_num; j < 5; j++)
                {
                    if (myClub.club_table_member[j].acc_ID != 0)
                    {
                        temp_num = j;
                        init_num = j + 1;
                        break;
                    }
                }

                if (temp_num != -1)
                {
                    _obj_member[i].SetActive(true);
                    cs_friend_share_data member = myClub.club_table_member[temp_num];
                    _member_name[i].text = member.nickname;

                    Transform img = _obj_member_face[i].transform.GetChild(0);
                    if (img != null)
                    {
                        showFace(img.gameObject, member.login_web_type, member.login_web_UID, member.profileImage, member.nickname);
                    }

                    UIEvent(_obj_member_kick[i]).parameter = temp_num;
                    if(isPresident == true)
                    {
                        _obj_member_kick[i].SetActive(true);
                    }
                    else
                    {
                        _obj_member_kick[i].SetActive(false);
                    }
                   
                }
                else
                {
                    _obj_member[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Read-only state for another club: the table tab is hidden and the room summary shows only
    /// the closed marker.
    /// </summary>
    private void close_club_table()
    {
        _obj_im_back_to_game.SetActive(true);
        _obj_im_back.SetActive(false);
        _obj_im_tab_room_off.SetActive(false);
        _obj_im_tab_room_on.SetActive(false);

        _label_im_room_none.SetActive(true);
        _sp_im_room_icon.gameObject.SetActive(false);
        _obj_im_room_enter.SetActive(false);
        _obj_im_room_full.SetActive(false);
        _obj_im_room_close.SetActive(true);
        _obj_im_room_create.SetActive(false);
    }

    /// <summary>
    /// Without a table the leader sees the create button and others the closed marker. With a table
    /// the slot icon is shown, and enter or full depends on whether fewer than 5 seats are taken.
    /// </summary>
    private void FillInfoMain_Room(SelfClubInfo clubInfo)
    {
        int _class = cs_main.getInstance.getCC.myClub._class;
        bool isPresident = _class == ClubClass.LEADER;
        if (clubInfo.club_table == 0)
        {

            _label_im_room_none.SetActive(true);
            _sp_im_room_icon.gameObject.SetActive(false);
            _obj_im_room_enter.SetActive(false);
            _obj_im_room_full.SetActive(false);

            if (isPresident == true)
            {
                _obj_im_room_close.SetActive(false);
                _obj_im_room_create.SetActive(true);
            }
            else
            {
                _obj_im_room_close.SetActive(true);
                _obj_im_room_create.SetActive(false);
            }
        }
        else
        {
            _label_im_room_none.SetActive(false);
            _sp_im_room_icon.gameObject.SetActive(true);

            int slotID = cs_xml_data.getInstance.getSlotID(clubInfo.club_betID);
            cs_slots_data_xml data = cs_xml_data.getInstance.getSlotData(slotID);
            cs_ngui_table_handler.setBackgroundSprite(_sp_im_room_icon, data);

            _obj_im_room_close.SetActive(false);
            _obj_im_room_create.SetActive(false);

            if (clubInfo.club_table_count < 5)
            {
                _obj_im_room_enter.SetActive(true);
                _obj_im_room_full.SetActive(false);
            }
            else
            {
                _obj_im_room_enter.SetActive(false);
                _obj_im_room_full.SetActive(true);
            }
        }
    }

    void onShowRoom(GameObject btn)
    {
        ShowInfoTab(ClubInfoTab.ClubTable);
    }

    /// <summary>
    /// With a table, records its slot and sends DO_CLUB_TABLE_JOIN with the bet's area group and
    /// the table ID. It then queues a web download keyed by the slot ID for game IDs 3, 10, 13, 14
    /// and 17, or by a fixed value per game for 4, 5, 9 and 16; other games queue nothing, and
    /// without a table nothing happens.
    /// </summary>
    void onJoinClubTable(GameObject btn)
    {
        SelfClubInfo myClub = cs_main.getInstance.getCC.myClub;
        if (myClub.club_table != 0)
        {
            ClubTable_Select_SlotID = cs_xml_data.getInstance.getSlotID(myClub.club_betID);

            int groupID = cs_main.getInstance.GetAreaGroup(myClub.club_betID);
            int gameid = DefGameID.GetGameID(myClub.club_betID);

            cs_net_sender.getInstance.sendClientAction(DefClientAction.DO_CLUB_TABLE_JOIN, groupID, (int)myClub.club_table);

            if (gameid == 3 ||
                gameid == 10 ||
                gameid == 14 ||
                gameid == 13 ||
                gameid == 17
                )
            {
                cs_main.getInstance.getCsAM.addDownloadFromWeb(ClubTable_Select_SlotID);
            }
            else if (gameid == 4)
            {
                cs_main.getInstance.getCsAM.addDownloadFromWeb(20000);
            }
            else if (gameid == 5)
            {
                cs_main.getInstance.getCsAM.addDownloadFromWeb(10000);
            }
            else if (gameid == 9)
            {
                cs_main.getInstance.getCsAM.addDownloadFromWeb(30000);
            }
            else if (gameid == 16)
            {
                cs_main.getInstance.getCsAM.addDownloadFromWeb(80000);
            }
        }
    }

    /// <summary>
    /// Hides this window and shows the table-change window.
    /// </summary>
    void onChangeTable(GameObject btn)
    {
        visible = false;
        _cs_ngui_club_change.visible = true;
    }

    /// <summary>
    /// Creates a table by sending the same join action with table ID 0, using the bet of the
    /// currently selected slot.
    /// </summary>
    void onCreateTable(GameObject btn)
    {
        int betID = cs_xml_data.getInstance.getBetID(ClubTable_Select_SlotID);

        int groupID = cs_main.getInstance.GetAreaGroup(betID);
        cs_net_sender.getInstance.sendClientAction(DefClientAction.DO_CLUB_TABLE_JOIN, groupID, 0);
    }

    /// <summary>
    /// Leader only. The button parameter is the seat index set by FillClubRoom, which picks the
    /// target account; both are sent with DO_CLUB_TABLE_KICK.
    /// </summary>
    void onKick(GameObject btn)
    {
        int _class = cs_main.getInstance.getCC.myClub._class;

        if (_class != ClubClass.LEADER)
        {
            return;
        }

        int num = (int) UIEvent(btn).parameter;

        uint targetID = cs_main.getInstance.getCC.myClub.club_table_member[num].acc_ID;

        string info = "onKick:" + num;
        Debug.LogWarning(info);

        cs_net_sender.getInstance.sendClientAction(DefClientAction.DO_CLUB_TABLE_KICK, (int)targetID, num);
    }

    /// <summary>
    /// Queues message kind 2 built from text key 10771; this handler sends no leave request itself.
    /// </summary>
    void onLeaveTable(GameObject btn)
    {
        ArrayList args = new ArrayList();
        args.Add((int)1);
        args.Add((int)10771);
        args.Add((bool)false);
        cs_main.getInstance.getCsMM.addMessage(2, args, MsgUniqueType.NORMAL);
    }
}
