/*
 * Runs the in-game slot scene for a five-seat table. Awake reads the player's bet and the machine
 * config, then builds the NGUI menus, the seat reel panels and the bundle assets. Start picks an
 * opening line count and bet, asks the server for the current board and republishes seat state.
 * Player input goes through the line and bet methods, which keep _current_line_num and
 * _current_bet_index in range and refresh the shown total; onSpin sends those values, and server
 * results come back through setSpinInfo, setBonusGameInfo and StartFreeSpinGame, which drive the
 * per-seat cs_slot_manager objects. Update and FixedUpdate advance the gamble, news, auto-spin and
 * chat timers, while game id 17 sends bet and total display to the diamondstardust menu instead of
 * the slot menu.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// cs_slot_main
/// </summary>
public class cs_slot_main : cs_proc_base
{
    //Public variable
    /// <summary>
    /// 玩家用遊戲池物件
    /// </summary>
    public GameObject[] _slot_game;

    //Private variable
    private cs_slot_manager[] _cs_slot_manager;             //每個座位的遊戲操作用Manager

    /// <summary>
    /// Read once in Awake from the game control. max_bet_line, bet_buffer and the tournament and
    /// display settings all come from here, and _current_bet_index is an index into its bet_buffer.
    /// </summary>
    private cs_slots_machine_config _machineConfig;
    private cs_player_self_data _playerSelfData;
    /// <summary>
    /// Keyed by bet value, not by index, and filled in Awake for the current game id and slot id.
    /// getBetsData looks up every candidate bet here, so a bet_buffer value with no entry is never
    /// usable.
    /// </summary>
    private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;     //獲取適合的下注值
    /// <summary>
    /// Set to max_bet_line in Start. upLineNumber and maxLineNumber keep it within 1..max_bet_line,
    /// and it is replaced by play_line when the player's own spin result arrives.
    /// </summary>
    private int _current_line_num;                                          //目前線數
    /// <summary>
    /// Index into _machineConfig.bet_buffer, never the bet value itself; display and spin code
    /// always read bet_buffer[_current_bet_index].
    /// </summary>
    private int _current_bet_index;                                         //目前下注index
    private int _current_bonus_reward_no;                                   //Bonus獎勵編號
    /// <summary>
    /// Stays -1 until Awake reads it from table_Info. Many branches below test it against 10, 13
    /// and 17 to pick prefabs, menus and reconnect ids.
    /// </summary>
    private int _game_id = -1;                                        //遊戲Game id
    /// <summary>
    /// Third factor of every total shown (bet value × lines × this). This class never changes it
    /// from 1, and onSpin and onSvrConnectClose pass it on unchanged.
    /// </summary>
    private int _current_coin_num = 1;                                      //目前倍數
    /// <summary>
    /// Holds play_bet from setBonusGameInfo. ShowSlot and PlayBonusAnimation play the slot
    /// animation with it once when it is above 0, then reset it to -1 so it is not replayed.
    /// </summary>
    private int _current_bonus_story = -1;                                  //Bonus劇情
    /// <summary>
    /// 0 means no timeout is pending; any other value is the skip type whose
    /// callbackAutoSpinSkipMsg coroutine is waiting.
    /// </summary>
    private int _autoSpinSkipID;                                            //自動連轉略過提示編號
    private bool testOtherFlag;                                             //其他人轉測試

    /// <summary>
    /// Toggled only by changeSize. ShowSlot, ShowBonusGame, isGoOutsideScene and Start read it to
    /// choose between full-screen and small-screen layouts.
    /// </summary>
    private bool _full = false;                                             //是否全螢幕顯示
    /// <summary>
    /// True only when the machine config flag equals 1 and the xml reports tournaments open. Most
    /// layout branches combine it with GameConfig.TOURNAMENT_LOBBY, and only both together switch
    /// to the single-seat view.
    /// </summary>
    private bool _isTournament = false;                                     //是否為錦標賽

    private bool _isVipSlot = false;                                        //是否為VIP機台
    private bool _isChangeShowSlot = false;                                 //是否為機台轉向
    private bool _isAnimationSlot = false;                                  //是否為動畫機台
    private bool _isSimplifyBonusSlot = false;                              //是否為簡易Bonus
    /// <summary>
    /// The initial value is overwritten in Awake from the xml for the current slot. It picks the
    /// free-spin paytable layouts, the free-spin music in ShowSlot and the free-spin window
    /// placement in changeSize.
    /// </summary>
    private bool _isFreeSpinGameSlot = true;                                //是否特殊免費/旋轉尺寸插值調整
    /// <summary>
    /// Read from the xml in Awake and passed to the cs_ngui_slot_menu constructor.
    /// </summary>
    private bool _isChangeSpriteSlot = true;                                  //轉換Slot介面

    //NGUI
    private cs_ngui_slot_menu _cs_ngui_slot_menu;
    /// <summary>
    /// Not created when the table is both a tournament and in tournament-lobby mode. Its uses sit
    /// behind that same condition or behind a null check.
    /// </summary>
    private cs_ngui_slot_other_menu _cs_ngui_slot_other_menu;
    private cs_ngui_top_bar _cs_ngui_top_bar;
    private cs_ngui_player_info _cs_ngui_player_info;
    private cs_ngui_rename _cs_ngui_rename;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;
    private cs_ngui_activity_luckybox _cs_ngui_activity_luckybox;
    private cs_ngui_gamble _cs_ngui_gamble;
    private cs_ngui_paytable _cs_ngui_paytable;
    private cs_ngui_news _cs_ngui_news;
    private cs_ngui_hint _cs_ngui_hint;
    private cs_ngui_activity _cs_ngui_activity;
    /// <summary>
    /// Created only when GameConfig.TOURNAMENT_LOBBY and _isTournament both hold, and every use is
    /// wrapped in that condition.
    /// </summary>
    private cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;
    private cs_ngui_club _cs_ngui_club;
    /// <summary>
    /// Created only when the config's amountPay1ShowNum is above 0, which is why OnDestroy checks
    /// it for null.
    /// </summary>
    private cs_ngui_slot_overall _cs_ngui_slot_overall;
    private cs_ngui_chat _cs_ngui_chat;

    //SM2
    private static cs_slot_main _instance = null;
    /// <summary>
    /// Instantiated inactive in loadPatchData and parented beside _main. ShowBonusGame activates
    /// it, ShowSlot deactivates it, and setBonusGameInfo calls Init on its cs_BonusGameBase.
    /// </summary>
    private GameObject _bonusGame;
    /// <summary>
    /// Stays null when the bundle has no free-spin prefab; ShowSlot null-checks it before
    /// deactivating.
    /// </summary>
    private GameObject _freeSpinGame;
    /// <summary>
    /// Set at the end of loadPatchData to the bundle's fever asset reference itself, not to an
    /// instantiated copy.
    /// </summary>
    private GameObject _feverObject;            //狂暴表演
    /// <summary>
    /// Not created for game 17. SetLightNum calls are skipped for that game.
    /// </summary>
    private cs_slot_light _light;
    /// <summary>
    /// The "slot_main_game" scene object. Its "main_object" child is the parent for the mask,
    /// background, side bar and slot animation, and layout code moves _main itself between screen
    /// positions.
    /// </summary>
    private GameObject _main;
    /// <summary>
    /// The "slot_other_game" object. It is hidden by moving it to y -1000 rather than by
    /// deactivating it, and returns to the origin in small-screen mode.
    /// </summary>
    private GameObject _other_game;
    /// <summary>
    /// Four plate copies are made in loadPatchData and reparented in Awake under the "ani" child of
    /// prize3 to prize6. loadPatchData must fill the array before that reparenting loop runs.
    /// </summary>
    private GameObject[] _plat_for_prize;       //用來簡化一個Object不能同時兩個節點掛的分行顯示
    /// <summary>
    /// Created only for animation slots outside tournaments. Layout code tests it with a (bool)
    /// cast because it can be null.
    /// </summary>
    private GameObject _slot_anim;
    /// <summary>
    /// Created only for game 17, which also hides the regular slot menu.
    /// </summary>
    private cs_ngui_diamondstardust_menu _cs_ngui_diamondstardust_menu;

    /// <summary>
    /// 線數 : current_line_num
    /// </summary>
    public int Current_line_num
    {
        get
        {
            return _current_line_num;
        }
    }

    /// <summary>
    /// 下注 : Current_bet_index
    /// </summary>
    public int Current_bet_index
    {
        get
        {
            return _current_bet_index;
        }
    }

    /// <summary>
    /// 是否為全螢幕模式中
    /// </summary>
    public bool isFullScreen
    {
        get
        {
            return _full;
        }
    }

    /// <summary>
    /// cs_ngui_slot_menu
    /// </summary>
    public cs_ngui_slot_menu getNguiSlotMenu
    {
        get
        {
            return _cs_ngui_slot_menu;
        }
    }

    /// <summary>
    /// cs_ngui_slot_other_menu
    /// </summary>
    public cs_ngui_slot_other_menu getNguiSlotOtherMenu
    {
        get
        {
            return _cs_ngui_slot_other_menu;
        }
    }

    /// <summary>
    /// cs_ngui_top_bar
    /// </summary>
    public cs_ngui_top_bar getNguiTopBar
    {
        get
        {
            return _cs_ngui_top_bar;
        }
    }

    /// <summary>
    /// cs_ngui_player_info
    /// </summary>
    public cs_ngui_player_info getNguiPlayerInfo
    {
        get
        {
            return _cs_ngui_player_info;
        }
    }

    /// <summary>
    /// cs_ngui_rename
    /// </summary>
    public cs_ngui_rename getNguiRename
    {
        get
        {
            return _cs_ngui_rename;
        }
    }

    /// <summary>
    /// cs_ngui_InApPurchase
    /// </summary>
    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get
        {
            return _cs_ngui_InAppPurchase;
        }
    }

    /// <summary>
    /// cs_ngui_activity_money_rebound
    /// </summary>
    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound
    {
        get
        {
            return _cs_ngui_activity_money_rebound;
        }
    }

    /// <summary>
    /// cs_ngui_activity_luckybox
    /// </summary>
    public cs_ngui_activity_luckybox getNguiActivityLuckyBox
    {
        get
        {
            return _cs_ngui_activity_luckybox;
        }
    }

    /// <summary>
    /// cs_ngui_gamble
    /// </summary>
    public cs_ngui_gamble getNguiGambel
    {
        get
        {
            return _cs_ngui_gamble;
        }
    }

    /// <summary>
    /// cs_ngui_paytable
    /// </summary>
    public cs_ngui_paytable getNguiPayTable
    {
        get
        {
            return _cs_ngui_paytable;
        }
    }

    /// <summary>
    /// cs_ngui_news
    /// </summary>
    public cs_ngui_news getNguiNews
    {
        get
        {
            return _cs_ngui_news;
        }
    }

    /// <summary>
    /// cs_ngui_hint
    /// </summary>
    public cs_ngui_hint getNguiHint
    {
        get
        {
            return _cs_ngui_hint;
        }
    }

    /// <summary>
    /// cs_ngui_activity
    /// </summary>
    public cs_ngui_activity getNguiActivity
    {
        get
        {
            return _cs_ngui_activity;
        }
    }

    public cs_ngui_tournament_inGame getNguiTournamentInGame
    {
        get
        {
            return _cs_ngui_tournament_inGame;
        }
    }

    /// <summary>
    /// cs_ngui_club
    /// </summary>
    public cs_ngui_club getNguiClub
    {
        get
        {
            return _cs_ngui_club;
        }
    }

    /// <summary>
    /// cs_ngui_slot_overall
    /// </summary>
    public cs_ngui_slot_overall getNguiSlotOverall
    {
        get
        {
            return _cs_ngui_slot_overall;
        }
    }

    /// <summary>
    /// cs_ngui_chat
    /// </summary>
    public cs_ngui_chat getNguiChat
    {
        get
        {
            return _cs_ngui_chat;
        }
    }

    /// <summary>
    /// fever object
    /// </summary>
    public GameObject feverObject
    {
        get
        {
            return _feverObject;
        }
    }

    /// <summary>
    /// cs_ngui_diamondstardust_menu
    /// </summary>
    public cs_ngui_diamondstardust_menu getNguiDiamondstardustMenu
    {
        get
        {
            return _cs_ngui_diamondstardust_menu;
        }
    }

    /// <summary>
    /// 自己的實體
    /// </summary>
    public static cs_slot_main getInstance
    {
        get
        {
            // Set at the end of Awake and cleared in OnDestroy. It is null before Awake finishes,
            // after destroy, or when Awake returned early on a wrong seat count; the error is
            // logged only in debug builds.
            if ((_instance == null) && GameConfig.DEBUG)
            {
                Debug.LogError("slot main instance == null");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Enable HOTween class options whichever you need (these examples show all options)
        HOTween.Init(true, true, true);

        //玩家資料
        _playerSelfData = cs_player_self_data.getInstance;

        //機台資料
        _machineConfig = cs_main.getInstance.getCsGc.getMachineConfig;

        //獲取自己下注對應的機台
        int last_bet = (int)_playerSelfData.table_Info.getBetID();       //獲取自己下注
        // The bet id maps to a slot id, and that slot id then picks prefabs, flags and paytable
        // layouts throughout Awake and loadPatchData. loadPatchData and changeSize recompute it
        // the same way.
        int target_slot_id = cs_xml_data.getInstance.getSlotID(last_bet);   //確認機台
        _game_id = _playerSelfData.table_Info.game_id;
        //取得該遊戲可下注值的xml資料
        _betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(_game_id, target_slot_id);

        //錦標賽
        int target_tournament_id = _machineConfig.isTournament;
        // Both conditions must hold, so a tournament machine with tournaments closed runs as a
        // normal table.
        if ((target_tournament_id == 1) && cs_xml_data.getInstance.isTournamentOpen())
        {
            //開啟錦標賽
            _isTournament = true;
        }

        // 確認線圖數
        int _target_line_num = _machineConfig.max_bet_line;
        // A value of -1 is only logged; it is still used below to build the line prefab path.
        if (_target_line_num == -1)
        {
            Debug.LogError("light num error : " + _target_line_num);
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("light num error : " + _target_line_num);
        }

        // The xml returns a number here, and any value above 0 marks a VIP slot.
        _isVipSlot = cs_xml_data.getInstance.isVipSlot(target_slot_id) > 0 ? true : false;
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(target_slot_id);
        _isAnimationSlot = cs_xml_data.getInstance.IsAnimationSlot(target_slot_id);
        _isSimplifyBonusSlot = cs_xml_data.getInstance.CheckSimplifyBonusSlot(target_slot_id);
        _isFreeSpinGameSlot = cs_xml_data.getInstance.CheckFreeSpinGameSlot(target_slot_id);
        _isChangeSpriteSlot = cs_xml_data.getInstance.isCSPRITEMachine(target_slot_id);

        // Both objects are found by exact name, so the scene must contain them or the transform
        // lookups below fail.
        _main = GameObject.Find("slot_main_game");
        _other_game = GameObject.Find("slot_other_game");

        //生成畫面
        _cs_ngui_slot_menu = new cs_ngui_slot_menu(target_slot_id, _isChangeSpriteSlot);        //0
        // The slot menu is always created, and later code calls it without null checks, even for
        // game 17 where it is hidden.
        _cs_ngui_slot_menu.create(DefNguiNameID.SLOT_MENU, true);    //1 .

        // 非錦標賽或非錦標賽大廳
        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            // The other-seats menu exists unless the table is both a tournament and in
            // tournament-lobby mode. The same condition guards its binding in the seat loop, its
            // destroy and its layout calls.
            _cs_ngui_slot_other_menu = new cs_ngui_slot_other_menu();
            _cs_ngui_slot_other_menu.create(DefNguiNameID.SLOT_OTHER_MENU, true);    //2 .
        }

        if (_machineConfig.amountPay1ShowNum > 0)
        {
            _cs_ngui_slot_overall = new cs_ngui_slot_overall();
            _cs_ngui_slot_overall.create(DefNguiNameID.SLOT_OVERALL, true);
        }

        _cs_ngui_news = new cs_ngui_news("slot_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS, true);   //3 .
        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT, true);  //4 .

        // The in-game tournament panel takes the tournament type from the machine config and the
        // player's own game id.
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            int _target_tournament_type_id = _machineConfig.tournamentType;
            _cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame(_target_tournament_type_id, _playerSelfData.game_id);
            //錦標賽專屬
            _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
        }

        //--------------------------------------SM2
        GameObject _main_object_node = _main.transform.Find("main_object").gameObject;      //main 軸心
        //Version_2.4 balance修改貼圖後需求修改

        string _bg_patch = "_prefab/sm2/inGame/main_game_mask";
        // Animation slots use mask2. Slot ids 82 and 84 then override that with mask3, because
        // their check runs afterwards.
        if (_isAnimationSlot)
        {
            _bg_patch = "_prefab/sm2/inGame/main_game_mask2";
        }

        //pandora,poseidon
        if ((target_slot_id == 82) || (target_slot_id == 84))
        {
            _bg_patch = "_prefab/sm2/inGame/main_game_mask3";
        }

        GameObject _main_game_mask = ResourcesBundleLoader.Load(_bg_patch) as GameObject;

        // Setting transform.parent keeps the world position, so the prefab's local position and
        // scale are copied afterwards to restore its own layout under main_object. The same
        // pattern repeats for later instances.
        GameObject _bg = Instantiate(_main_game_mask) as GameObject;   //中間區塊
        _bg.transform.parent = _main_object_node.transform;
        _bg.transform.localPosition = _main_game_mask.transform.localPosition;
        _bg.transform.localScale = _main_game_mask.transform.localScale;

        // Game 13 hides the left and right labels of the mask, and game 17 below also hides top
        // and below. Find returns null for a missing child, so the mask prefab must contain these
        // names.
        if (_game_id == 13)
        {
            //hide same game label, version 2.4
            Transform _left_label = _bg.transform.Find("left");
            _left_label.gameObject.SetActive(false);
            Transform _right_label = _bg.transform.Find("right");
            _right_label.gameObject.SetActive(false);
        }

        if (_game_id == 17)
        {
            Transform _left_label = _bg.transform.Find("left");
            _left_label.gameObject.SetActive(false);
            Transform _right_label = _bg.transform.Find("right");
            _right_label.gameObject.SetActive(false);
            Transform _top_label = _bg.transform.Find("top");
            _top_label.gameObject.SetActive(false);
            Transform _below_label = _bg.transform.Find("below");
            _below_label.gameObject.SetActive(false);
        }

        // 非錦標賽或非錦標賽大廳
        if (!GameConfig.TOURNAMENT_LOBBY || !_isTournament)
        {
            // The other-seats mask is built under the same condition as the other-seats menu.
            string _other_bg_patch = "_prefab/sm2/inGame/other_game_mask";
            GameObject _other_game_mask = ResourcesBundleLoader.Load(_other_bg_patch) as GameObject;
            GameObject _bg_other = Instantiate(_other_game_mask) as GameObject;   //中間區塊
            _bg_other.transform.parent = _other_game.transform;
            _bg_other.transform.localPosition = _other_game_mask.transform.localPosition;
            _bg_other.transform.localScale = _other_game_mask.transform.localScale;
        }

        if (_game_id != 17)
        {
            _light = new cs_slot_light(_main_object_node, _game_id);
        }

        // Slot ids 82, 84 and 71 hide the light box created above.
        if ((target_slot_id == 82) || (target_slot_id == 84) || (target_slot_id == 71))
        {
            _light.hidebox();
        }

        // Exactly five seat objects are required. With any other count Awake stops here, so no
        // seat managers, later menus, bundle assets or instance registration are created.
        if (_slot_game.Length != 5)
        {
            Debug.LogError("座位與物件數量不符合");
            return;
        }

        // Indexed by server seat id 0..4, not by _slot_game index. The player's own manager is at
        // SeatID even though its panel sits under _slot_game[0].
        _cs_slot_manager = new cs_slot_manager[5];

        string _panel_slot_path;
        // The panel prefab is chosen first by game id (10, 13, 17), then by slot id; any other
        // combination uses panel_slot_kind_0.
        if (_game_id == 10)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_2";
        }
        else if (_game_id == 13)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_paylinemag";
        }
        else if (_game_id == 17)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_diamondstardust";
        }
        //medusa
        else if (target_slot_id == 79)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_medusa";
        }
        //poseidon
        else if (target_slot_id == 82)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_poseidon";
        }
        else if (target_slot_id == 84)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_fortune";
        }
        else if (target_slot_id == 71)
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_italian";
        }
        else
        {
            _panel_slot_path = "_prefab/sm2/inGame/panel_slot_kind_0";
        }

        // Slot 71 has its own line prefab and game 17 always uses the 10-line one. All others
        // append the max line count, so 25 lines loads "panel_slot_line_25".
        string _panel_line_patch = string.Empty;
        if (target_slot_id == 71)
        {
            _panel_line_patch = "_prefab/sm2/inGame/panel_slot_line_italian";
        }
        else if (_game_id != 17)
        {
            _panel_line_patch = "_prefab/sm2/inGame/panel_slot_line_" + _target_line_num;
        }
        else
        {
            _panel_line_patch = "_prefab/sm2/inGame/panel_slot_line_10";
        }

        GameObject _panel_slot_kind = (GameObject)ResourcesBundleLoader.Load(_panel_slot_path);
        // _index hands out _slot_game[1..4] to the other seats in seat order, while _slot_game[0]
        // is kept for the player. With SeatID 2, seats 0, 1, 3 and 4 go to _slot_game[1] to [4]
        // and bind to other-menu slots 0 to 3.
        int _index = 1;
        for (int i = 0; i < 5; i++)
        {
            GameObject _panel_node = Instantiate(_panel_slot_kind) as GameObject;
            if (i == _playerSelfData.SeatID)
            {
                _panel_node.transform.parent = _slot_game[0].transform;

                if (GameConfig.DEBUG)
                {
                    Debug.Log("Seat id/Mang id : " + i + "/" + 0);
                }
            }
            else
            {
                // In tournament-lobby mode the other seats' panels are still instantiated and get
                // managers below, but they get no seat parent and no other-menu binding.
                if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
                {//非錦標賽或非錦標賽大廳
                    //Medusa其他玩家target為-90。且大小須變更。
                    if (target_slot_id == 79)
                    {
                        // For slots 79 and 71 the other seats' containers are set to fixed scales
                        // before the panel is attached.
                        _slot_game[_index].transform.localScale = new Vector3(0.18f, 0.165f, 0.175f);
                    }
                    else if (target_slot_id == 71)
                    {
                        _slot_game[_index].transform.localScale = new Vector3(0.165f, 0.14f, 0.165f);
                    }

                    _panel_node.transform.parent = _slot_game[_index].transform;

                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("Seat id/Mang id : " + i + "/" + _index);
                    }
                    _cs_ngui_slot_other_menu.bindFromSeatID(i, (_index - 1));
                    _index++;
                }
            }

            // For slot 71, each other seat's panel is pushed back on z by 5 per seat id, so seat 3
            // gets z 15. All other panels take the prefab's local position, and both branches take
            // the prefab's scale.
            if (target_slot_id == 71 && i != _playerSelfData.SeatID)
            {
                _panel_node.transform.localScale = _panel_slot_kind.transform.localScale;
                _panel_node.transform.localPosition = new Vector3(0f, 0f, i * 5);
            }
            else
            {
                _panel_node.transform.localScale = _panel_slot_kind.transform.localScale;
                _panel_node.transform.localPosition = _panel_slot_kind.transform.localPosition;
            }

            // Every seat's manager gets the same line prefab path and its own prize manager.
            // seatID records the server seat, which equals the array index.
            _cs_slot_manager[i] = _panel_node.GetComponent<cs_slot_manager>();
            _cs_slot_manager[i].bindLineLayer(_panel_line_patch);
            _cs_slot_manager[i].bindSlotPrizeManager();
            _cs_slot_manager[i].seatID = i;
        }
        //------------渲染掛勾------------
        _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);        //5 .
        _cs_ngui_player_info = new cs_ngui_player_info();
        _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);     //6 .

        _cs_ngui_rename = new cs_ngui_rename();
        // The rename panel is the only one here created with false as the second argument.
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);      //7 .

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);       //8 .

        //活動贈送
        var data = cs_xml_data.getInstance.getActBtnData(6);
        // The money-rebound and lucky-box panels are created only when their activity button state
        // is 1. OnDestroy and FixedUpdate null-check both.
        if (data.getState == 1)
        {
            _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
            _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);    //10
        }
        var lboxdata = cs_xml_data.getInstance.getActBtnData(8);
        if (lboxdata.getState == 1)
        {
            _cs_ngui_activity_luckybox = new cs_ngui_activity_luckybox();
            _cs_ngui_activity_luckybox.create(DefNguiNameID.ACTIVITY_LUCKYBOX, true);     //11
            // Client action 66 is sent only when the lucky-box panel is created.
            cs_net_sender.getInstance.sendClientAction(66, 0, 0);  //活动领取 动态取api资讯
        }

        _cs_ngui_gamble = new cs_ngui_gamble();
        _cs_ngui_gamble.create(DefNguiNameID.GAMBLE, true);       //12 .

        // The activity panel exists only when the activity manager reports activity time;
        // OnDestroy null-checks it.
        if (cs_main.getInstance.getCsActivityManager.isActivityTime())
        {
            _cs_ngui_activity = new cs_ngui_activity(cs_main.getInstance.getCsActivityManager, false);
            _cs_ngui_activity.create(DefNguiNameID.ACTIVITY, true);  //13 .
        }

        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);       //16 .

        // For game 17 the diamondstardust menu takes over bet, total and win display. The regular
        // slot menu is hidden but still receives line count and fast-spin calls elsewhere.
        if (_game_id == 17)
        {
            _cs_ngui_diamondstardust_menu = new cs_ngui_diamondstardust_menu();
            _cs_ngui_diamondstardust_menu.create(DefNguiNameID.NINESQUARE_MENU, true);
            _cs_ngui_slot_menu.visible = false;
        }

        _cs_ngui_chat = new cs_ngui_chat(true);
        _cs_ngui_chat.create(DefNguiNameID.CHAT, true);   //19 .

        //----------------建立Fever備用物件-------------
        _plat_for_prize = new GameObject[4];
        // The _plat_for_prize array allocated just above is filled inside this call. It must
        // therefore run before the prize loop below reparents the entries.
        loadPatchData();       //SM2 可更換的部份 ----

        //----------------強化禮獎勵物件---專門提供給外部物件掛上使用。可獨立顯示。-------------
        string _prize_field_restore = "_prefab/prize_generic";
        // A second prize prefab, separate from the bundle prize built in loadPatchData, is
        // instantiated at the root, named "prize_generic_object" and given unit scale.
        GameObject _prize_generic = ResourcesBundleLoader.Load(_prize_field_restore) as GameObject;
        GameObject _handle_obj = Instantiate(_prize_generic) as GameObject;
        _handle_obj.transform.localScale = new Vector3(1f, 1f, 1f);
        _handle_obj.transform.localPosition = new Vector3(0, 0, 0);
        _handle_obj.transform.name = "prize_generic_object";

        // i runs from 3 to 6, so prize3 to prize6 each get one plate copy, _plat_for_prize[0] to
        // [3]. The prefab must have these children, each with an "ani" child.
        for (int i = 3; i < 7; i++)
        {
            GameObject _prize_xx_j = _handle_obj.transform.Find("prize" + i).gameObject;
            GameObject _ani = _prize_xx_j.transform.Find("ani").gameObject;
            //prize3與prize4共用
            _plat_for_prize[i - 3].transform.parent = _ani.transform;
            _plat_for_prize[i - 3].transform.localPosition = Vector3.zero;
            _plat_for_prize[i - 3].transform.localEulerAngles = Vector3.zero;
            _plat_for_prize[i - 3].transform.localScale = Vector3.one;
        }


        //-----------代理主程式------------
        cs_main.getInstance.getPM.objProcNow = this;

        //-------------自己的實體-------------
        cs_slot_main._instance = this.gameObject.GetComponent<cs_slot_main>();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // On entering the table, the day reward flag is cleared and the hint manager is started
        // before any display is set.
        _playerSelfData.canGetDayReward = false;
        cs_main _main_doc = cs_main.getInstance;
        _main_doc.getCsHm.start(true);

        // Music 3 is the table background music; ShowSlot and the gamble exit also return to it.
        _main_doc.getCsAudioM.playBGMusic(3);
        _main_doc.getCsAudioM.closeBGMusicVol(false);

        //初始線數與線數显示
        _current_line_num = _machineConfig.max_bet_line;

        // The opening line count is always the machine maximum, and the menu and line lights
        // follow it.
        _cs_ngui_slot_menu.setLineNum(_current_line_num);
        if (_game_id != 17)
        {
            _light.SetLightNum(_current_line_num);
        }

        // The suggested bet depends on the player's money and level, so full_show_info must
        // already be loaded; see getSuggestBet.
        _current_bet_index = getSuggestBet();

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        }

        if (_game_id != 17)
        {
            // Total = bet value × lines × coin multiplier. For example, a bet of 100 on 25 lines
            // at multiplier 1 shows 2500.
            _cs_ngui_slot_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }

        // Auto spin is cleared on entry so FixedUpdate cannot fire a spin before the player or a
        // reconnect turns it back on.
        _main_doc.getCsGc.isAutoSpin = false;
        _main_doc.getCsGc.AutoSpinSwitch = false;

        _cs_ngui_slot_menu.initAutoSpinCount(false);
        // Fast spin is turned on at the end of the current frame rather than at once.
        StartCoroutine(FastSpinOn());

        //要求最新盤面
        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);

        // Walks all five seats through the control's seat-to-net-id table. The player's seat
        // publishes level and money on PlayInfoSubject ids 1000 and 1001. Each other seat with a
        // non-zero net id and a resolvable seat id is published to InGameTableSubject with its net
        // id and seat.
        for (int idx = 0; idx < 5; idx++)
        {
            uint _target_net_id = _main_doc.getCsGc.getNetIdFromSeatId[idx];
            if (_target_net_id == _playerSelfData.net_id)
            {
                //main level
                ArrayList _msg_main_level = new ArrayList();
                _msg_main_level.Add(_playerSelfData.net_id);
                _msg_main_level.Add(_playerSelfData.full_show_info.main_level);
                _msg_main_level.Add(0);     //var
                PlayInfoSubject.Instance.SubjectNotify(1000, _msg_main_level);

                //money
                ArrayList _msg_money = new ArrayList();
                _msg_money.Add(_playerSelfData.net_id);
                _msg_money.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify(1001, _msg_money);

                // For game 17, the own seat's prize lines are shown at once, using the seat id
                // looked up from the net id.
                if (_game_id == 17)
                {
                    int _target_seat_id = _main_doc.getCsGc.getSeatIdFromNetId(_target_net_id);
                    showAllPrizelLine(_target_seat_id);
                }
            }
            else if (_target_net_id != 0)
            {
                int _target_seat_id = _main_doc.getCsGc.getSeatIdFromNetId(_target_net_id);
                if (_target_seat_id != -1)
                {
                    ArrayList _msg_logout = new ArrayList();
                    _msg_logout.Add(_target_net_id);
                    _msg_logout.Add(_target_seat_id);
                    InGameTableSubject.Instance.SubjectNotify(1000, _msg_logout);
                }
            }
        }

        //HelpInfo
        if (!_full && _game_id == 13)
        {
            // Only in small-screen mode does game 13 move the news to its "paylineMag" spot.
            _cs_ngui_news.InGmaeTo("paylineMag");
        }

        //斷線續玩
        cs_reconnect_data _reConnectData = cs_main.getInstance.getReConnectData;
        // Resuming requires enabled reconnect data, a last game id of 3 or 13, and a bet id equal
        // to the current table's; otherwise the saved state is discarded. onSvrConnectClose stores
        // 10 or 17 for those games and 3 for all others.
        if (_reConnectData != null && _reConnectData.isEnableReConnect)
        {
            //遊戲配置
            int _target_game_id = _reConnectData.lastGameID;
            long _target_bet_id = _reConnectData.lastBetID;
            if ((_target_game_id == 3 || _target_game_id == 13) && (_target_bet_id == _playerSelfData.table_Info.getBetID()))
            {
                int last_bet = (int)_playerSelfData.table_Info.getBetID();       //獲取自己下注
                int target_slot_id = cs_xml_data.getInstance.getSlotID(last_bet);   //確認機台
                // The restore runs in a coroutine a frame later, after Start has set the default
                // line count and bet.
                StartCoroutine(tryBackToReConnectData(_reConnectData, target_slot_id));
            }
            else
            {
                _reConnectData.DisableReConnect();
            }
        }
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    private void OnDestroy()
    {
        // The seat is released first, before any menu is torn down.
        cs_main.getInstance.getCsGc.selfStandUp();

        if (_cs_ngui_slot_overall != null)
        {
            _cs_ngui_slot_overall.destroy();
        }

        // Menus created only under conditions are destroyed under the same conditions or after
        // null checks. The activity menu is destroyed only when it exists.
        _cs_ngui_slot_menu.destroy();

        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            _cs_ngui_slot_other_menu.destroy();
        }

        _cs_ngui_top_bar.destroy();

        _cs_ngui_player_info.destroy();

        _cs_ngui_rename.destroy();

        _cs_ngui_InAppPurchase.destroy();

        _cs_ngui_gamble.destroy();

        _cs_ngui_paytable.destroy();

        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }

        _cs_ngui_news.destroy();

        _cs_ngui_hint.destroy();

        if (_cs_ngui_activity != null)
        {
            _cs_ngui_activity.destroy();
        }

        _cs_ngui_club.destroy();

        //活動贈送
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.destroy();
        }
        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.destroy();
        }

        if (_cs_ngui_diamondstardust_menu != null)
        {
            _cs_ngui_diamondstardust_menu.destroy();
        }

        _cs_ngui_chat.destroy();

        // Queued messages are cleared before leaving.
        cs_main.getInstance.getCsMM.checkClearMessage();    //防止遊戲進行到一半的訊息

        // The audio patch loaded by loadPatchData is unloaded here.
        cs_main.getInstance.getCsAudioM.unloadPatchData();

        //防止大獎中跳巨獎
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        // Each big-win and jackpot sound is stopped by name so it cannot keep playing into the
        // next scene.
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");

        // Before going to another scene you should pause or completely kill HOTween
        HOTween.Pause();
        // Pause then Kill stop every tween that HOTween, initialised in Awake, is running.
        HOTween.Kill();

        //----------重制死亡時記憶
        cs_slot_main._instance = null;

        if (GameConfig.DEBUG)
        {
            Debug.Log("in game was destroyed");
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        //檢查開啟分數資訊
        if (testOtherFlag && !_full)
        {
            StartCoroutine("testOther");
        }

        // Gamble state 1 waits. State 2 re-enables the buttons, and state 3 also disables select;
        // both go back to 1 on the same frame. States 4 and 5 share one exit path.
        switch (_cs_ngui_gamble.state)
        {
            //等待
            case 1:
                break;

            case 2:
                _cs_ngui_gamble.setButtonState(true);
                _cs_ngui_gamble.state = 1;
                break;

            case 3:
                _cs_ngui_gamble.setButtonState(true);
                _cs_ngui_gamble.setSelectButton(false);
                _cs_ngui_gamble.state = 1;
                break;

            //贏
            case 4:
            case 5:
                if (GameConfig.DEBUG)
                {
                    Debug.Log("過場動畫離開進度 : " + _cs_ngui_gamble.GetTweenFactor());
                }
                //閃到他看不見
                if (_cs_ngui_gamble.GetTweenFactor() == 0)
                {
                    // The exit finishes only when the tween factor is exactly 0: the gamble resets
                    // and hides, the table music resumes, and the banked amount becomes the win
                    // shown. A factor of exactly 1 starts the reverse "Out" transition, and any
                    // value in between waits for the tween.
                    _cs_ngui_gamble.Reset();
                    _cs_ngui_gamble.state = 1;
                    _cs_ngui_gamble.visible = false;
                    cs_main.getInstance.getCsAudioM.playBGMusic(3);
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

                    // Games 10 and 17 also write the bank into the control's per-seat total win
                    // for the player's seat.
                    if (_game_id == 10)
                    {
                        cs_game_control _gc = cs_main.getInstance.getCsGc;
                        if (_gc != null)
                        {
                            _gc.getResultTotalWin[_playerSelfData.SeatID] = _cs_ngui_gamble.Bank;
                        }
                    }

                    if (_game_id == 17)
                    {
                        cs_game_control _gc = cs_main.getInstance.getCsGc;
                        if (_gc != null)
                        {
                            _gc.getResultTotalWin[_playerSelfData.SeatID] = _cs_ngui_gamble.Bank;
                        }
                    }

                    if (_game_id != 17)
                    {
                        _cs_ngui_slot_menu.setWinNum(_cs_ngui_gamble.Bank, true);
                    }
                    else
                    {
                        _cs_ngui_diamondstardust_menu.setWinNum(_cs_ngui_gamble.Bank, true);
                    }

                    // Game state observers are notified with id 1000 and no payload once the
                    // gamble exit is done.
                    GameStateSubject.Instance.SubjectNotify(1000, null);
                }
                //開始倒退走
                else if (_cs_ngui_gamble.GetTweenFactor() == 1)
                {
                    _cs_ngui_gamble.Transitions("Out");
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("過場動畫離開 : 啟動");
                    }
                }
                break;
        }

        // Escape sends client action 9, 3, 0 only when no message box is active and the network is
        // connected.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!cs_main.getInstance.getCsMM.isWorkMsg() && (cs_net_sender.getInstance.isNetConnected()))
            {
                cs_net_sender.getInstance.sendClientAction(9, 3, 0);    //強制登出
            }
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {
            _cs_ngui_top_bar.setMenuActive();
        }

        // The tournament timer updates each frame under the same condition that created the panel.
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.timeUpdate();
        }

        if (_cs_ngui_club != null)
        {
            _cs_ngui_club.Update();
        }

        if (_cs_ngui_player_info != null)
        {
            _cs_ngui_player_info.Update();
        }

        if (_cs_ngui_chat != null)
        {
            _cs_ngui_chat.Update();
        }
    }

    /// <summary>
    /// Fixeds the update.
    /// </summary>
    private void FixedUpdate()
    {
        //自動點擊開始--需要顯示Fever在打開
        cs_game_control _gc = cs_main.getInstance.getCsGc;
        // Auto spin fires once AutoSpinTimer reaches AutoSpinDelayFrame fixed steps. isAutoSpin is
        // cleared before onSpin, so one wait triggers one spin; the timer is not reset in this
        // method.
        if (_gc.isAutoSpin)
        {
            _gc.AutoSpinTimer++;
            if (_gc.AutoSpinTimer >= _gc.AutoSpinDelayFrame)
            {
                _gc.isAutoSpin = false;
                onSpin(true, _gc.isFastSpin);
            }
        }

        // Each gamble phase counts fixed steps in frame; at its limit it calls the next phase
        // action and resets frame to 0. States 1, 2 and 6 wait 25 steps, states 3, 4, 5 and 8 wait
        // 40, and state 7 waits 80. At Unity's default 0.02 s fixed step, 25 steps is 0.5 s and 80
        // steps is 1.6 s. State 0 and unlisted states do nothing.
        switch (_cs_ngui_gamble.anim_state)
        {
            //不動作
            case 0:
                break;

            case 1:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.actionProcessTwo();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case 2:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.actionProcessThree();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case 3:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFour();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case 4:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFive();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            //成功
            case 5:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessSuccess();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            //失敗
            case 8:
                if (_cs_ngui_gamble.frame < 40)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 40)
                    {
                        _cs_ngui_gamble.actionProcessFailuer();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            // States 7 and 6 both end in setState rather than in a numbered phase action.
            case 7:
                if (_cs_ngui_gamble.frame < 80)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 80)
                    {
                        _cs_ngui_gamble.setState();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;

            case 6:
                if (_cs_ngui_gamble.frame < 25)
                {
                    _cs_ngui_gamble.frame++;
                    if (_cs_ngui_gamble.frame >= 25)
                    {
                        _cs_ngui_gamble.setState();
                        _cs_ngui_gamble.frame = 0;
                    }
                }
                break;
        }    //switch End.

        //計算其他玩家分數累積動畫
        _cs_ngui_player_info.FixedUpdate();
        //上下下
        _cs_ngui_hint.FixedUpdate();

        //活動贈送
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }
        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.FixedUpdate();
        }

        // News state 1 shows an item for 2000 fixed steps, then calls FrameOut. State 2 counts 250
        // steps, then calls ShowNextNews. ShowFrame is not reset in this method.
        switch (_cs_ngui_news.State)
        {
            //等待
            case 0:
                break;

            //淡入
            case 1:
                if (_cs_ngui_news.ShowFrame < 2000)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 2000)
                    {
                        _cs_ngui_news.FrameOut();
                    }
                }
                break;

            //淡出
            case 2:
                if (_cs_ngui_news.ShowFrame < 250)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 250)
                    {
                        _cs_ngui_news.ShowNextNews();
                    }
                }
                break;
        }

        if (_cs_ngui_chat != null)
        {
            _cs_ngui_chat.FixedUpdate();
            // The chat icon flash is a one-shot flag, cleared right after triggering, so the
            // button flashes once per request.
            if (cs_main.getInstance.getChatMgr.IsIconShine)
            {
                _cs_ngui_chat.callChatBtnShine();
                cs_main.getInstance.getChatMgr.IsIconShine = false;
            }
        }
    }

    /// <summary>
    /// On the spin.
    /// </summary>
    /// <param name="auto">If set to <c>true</c> auto.</param>
    public void onSpin(bool auto)
    {
        // This overload spins with fast spin off.
        onSpin(auto, false);
    }

    /// <summary>
    /// On the spin.
    /// </summary>
    /// <param name="auto">If set to <c>true</c> auto.</param>
    /// <param name="fastspin">If set to <c>true</c> fastspin.</param>
    public void onSpin(bool auto, bool fastspin)
    {
        // Sends the line count, the bet value looked up from bet_buffer (not the index), the coin
        // multiplier and the two flags.
        cs_net_sender_slots.getInstance.sendSpin(_current_line_num, (int)_machineConfig.bet_buffer[_current_bet_index], _current_coin_num, auto, fastspin);
    }

    /// <summary>
    /// 提升線數
    /// </summary>
    public void upLineNumber()
    {
        // A seat id outside 0..4, such as -1, returns before any manager or UI is touched. The
        // same guard opens each line and bet method.
        int _seat_id = _playerSelfData.SeatID;              //歸在自己Seat上的物件ManagerScript
        if ((_seat_id < 0) || (_seat_id >= 5))
        {
            return;
        }

        // The seat's slot state is reset before the line count changes.
        _cs_slot_manager[_seat_id].initSlotState();

        // Cycles through 1..max_bet_line, so with 25 max lines, 25 steps to 1 and never to 0.
        _current_line_num++; //演算提升線數
        if (_current_line_num > _machineConfig.max_bet_line)
        {
            _current_line_num = 1;
        }

        // The seat's bet lights follow the new count, with false as the second argument.
        _cs_slot_manager[_seat_id].setBetLight(_current_line_num, false);

        _cs_ngui_slot_menu.setLineNum(_current_line_num);
        if (_game_id != 17)
        {
            _light.SetLightNum(_current_line_num);
        }

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
    }

    /// <summary>
    /// 設定線數
    /// </summary>
    public void goLineNumber(int targetLine)
    {
        int _seat_id = _playerSelfData.SeatID;              //歸在自己Seat上的物件ManagerScript
        if ((_seat_id < 0) || (_seat_id >= 5))
        {
            return;
        }

        _cs_slot_manager[_seat_id].initSlotState();

        // A target above the max is clamped and setBetLight gets false; a target in range passes
        // true. For example, 30 with a max of 25 becomes 25.
        _current_line_num = targetLine; //演算線數
        if (_current_line_num > _machineConfig.max_bet_line)
        {
            _current_line_num = _machineConfig.max_bet_line;
            _cs_slot_manager[_seat_id].setBetLight(_current_line_num, false);
        }
        else
        {
            _cs_slot_manager[_seat_id].setBetLight(_current_line_num, true);
        }

        // For game 17 only the total is refreshed; the line menu and lights are left unchanged.
        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setLineNum(_current_line_num);
            _light.SetLightNum(_current_line_num);
            _cs_ngui_slot_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
    }

    /// <summary>
    /// 最大線數
    /// </summary>
    public void maxLineNumber()
    {
        int _seat_id = _playerSelfData.SeatID;              //歸在自己Seat上的物件ManagerScript
        if ((_seat_id < 0) || (_seat_id >= 5))
        {
            return;
        }

        _cs_slot_manager[_seat_id].initSlotState();

        // Jumps straight to the machine maximum regardless of the current count.
        _current_line_num = _machineConfig.max_bet_line; //演算最大線數
        _cs_slot_manager[_seat_id].setBetLight(_current_line_num, false);

        _cs_ngui_slot_menu.setLineNum(_current_line_num);
        if (_game_id != 17)
        {
            _light.SetLightNum(_current_line_num);
        }

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
    }

    /// <summary>
    /// 提升下注
    /// </summary>
    public void upBetNumber()
    {
        int _seat_id = _playerSelfData.SeatID;              //歸在自己Seat上的物件ManagerScript
        if ((_seat_id < 0) || (_seat_id >= 5))
        {
            return;
        }

        _cs_slot_manager[_seat_id].initSlotState();

        // Moves to the next index and wraps to 0 when it runs past the buffer or the next bet is
        // not usable. With five bets at index 4 it goes to 0, and from index 2 with index 3
        // unusable it also goes to 0 rather than skipping ahead.
        _current_bet_index++;       //演算提升下注
        if (GameConfig.DEBUG) Debug.Log(_current_bet_index);
        if (_current_bet_index >= _machineConfig.bet_buffer.Length || !isBetUsable(_machineConfig.bet_buffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, _playerSelfData.vip_level))
        {
            _current_bet_index = 0;
        }

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        }

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
    }

    /// <summary>
    /// 設定下注數
    /// </summary>
    public void goBetNumber(int targetBet)
    {
        int _seat_id = _playerSelfData.SeatID;              //歸在自己Seat上的物件ManagerScript
        if ((_seat_id < 0) || (_seat_id >= 5))
        {
            return;
        }

        _cs_slot_manager[_seat_id].initSlotState();

        //已經超過時
        if (targetBet < _current_bet_index)
        {
            // A target below the current index is taken directly, without a usability check; for
            // example, index 4 to target 1 sets 1.
            _current_bet_index = targetBet;
        }
        else
        {
            bool _next = false;
            // Climbs one step at a time toward the target. Past the end it clamps to the last
            // index and stops. An unusable step is walked back until a usable one is found, and
            // then it stops. From 1 toward 4 with index 3 unusable: 2 is accepted, 3 fails and
            // falls back to 2, and the loop ends at 2.
            while (_current_bet_index < targetBet)
            {
                _current_bet_index++;
                //如果已經達最高防呆
                if (_current_bet_index >= _machineConfig.bet_buffer.Length)
                {
                    _current_bet_index = _machineConfig.bet_buffer.Length - 1;
                    _next = true;
                }

                while (!isBetUsable(_machineConfig.bet_buffer[_current_bet_index], (int)_playerSelfData.full_show_info.main_level, _playerSelfData.vip_level))
                {
                    _current_bet_index--;   //超過時退回
                    _next = true;
                }

                if (_next)
                {
                    break;
                }
            }
        }

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setBetNum((int)_machineConfig.bet_buffer[_current_bet_index]);
        }

        if (_game_id != 17)
        {
            _cs_ngui_slot_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
        else
        {
            _cs_ngui_diamondstardust_menu.setTotalNum((int)_machineConfig.bet_buffer[_current_bet_index] * _current_line_num * _current_coin_num);
        }
    }

    /// <summary>
    /// 是否可以使用該下注
    /// </summary>
    /// <param name="bet_value"></param>
    /// <param name="main_level"></param>
    /// <param name="vip_lv"></param>
    /// <param name="isSafeBettingCheck"></param>
    /// <returns></returns>
    private bool isBetUsable(uint bet_value, int main_level, int vip_lv, bool isSafeBettingCheck = true)
    {
        // Bets with no entry in _betSettingDatas are never usable.
        cs_bet_setting_data_xml _betSettingData = getBetsData(bet_value);
        if (_betSettingData == null)
        {
            return false;
        }

        // Any bet at or below getBuyPlayBet is allowed regardless of level, VIP level or money.
        if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)     //道具下注值必須要可下
        {
            return true;
        }

        // LV_OPEN needs the main level or the VIP level to meet the setting; LV_AND_VIP_OPEN needs
        // both. An unknown condition logs an error and returns false.
        switch (_betSettingData.condition)
        {
            case (int)DefBetOpenCondition.LV_OPEN:
                if ((main_level >= _betSettingData.lv)
                    || (vip_lv >= _betSettingData.vip_lv))
                {
                    // Bets of 200000 or more also need the money check in
                    // checkSafeBettingStandard, which queues a message when it fails. Callers that
                    // test several bets in turn, such as getSuggestBet and goBetNumber, can
                    // therefore queue that message.
                    if (isSafeBettingCheck && bet_value >= 200000)
                    {
                        return checkSafeBettingStandard(bet_value);
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            case (int)DefBetOpenCondition.LV_AND_VIP_OPEN:
                if ((main_level >= _betSettingData.lv)
                    && (vip_lv >= _betSettingData.vip_lv))
                {
                    if (isSafeBettingCheck && bet_value >= 200000)
                    {
                        return checkSafeBettingStandard(bet_value);
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            default:
                Debug.LogError("BetSettingDatas there is no such open condition");
                return false;
        }

        return false;
    }

    /// <summary>
    /// 取得資料
    /// </summary>
    /// <param name="targetBetValue"></param>
    /// <returns></returns>
    private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
    {
        // A missing bet logs an error on every lookup and returns null, which isBetUsable treats
        // as unusable.
        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }
        else
        {
            Debug.LogError("_betSettingDatas do not have this bet: " + targetBetValue);
            return null;
        }
    }

    /// <summary>
    /// 行為規範分
    /// </summary>
    /// <param name="bet_value"></param>
    /// <returns></returns>
    private bool checkSafeBettingStandard(uint bet_value)
    {
        // Money must cover at least 20 full-line spins: the minimum is max lines × bet. With 25
        // lines and a bet of 200000 that is 5,000,000, so money of 90,000,000 gives 18 and fails,
        // while 100,000,000 gives 20 and passes.
        int _min_amount = _machineConfig.max_bet_line * (int)bet_value;
        int _target_amount = (int)(this._playerSelfData.full_show_info.money / _min_amount);
        if (_target_amount < 20)
        {
            // 該位置底注不符合行為規範 最低需20積分
            ArrayList param0 = new ArrayList();
            // The queued message has id 2031 and carries 20 and the bet value as arguments, under
            // the TOURNAMENT unique type.
            param0.Add(0);
            param0.Add(2031);
            param0.Add(true);
            param0.Add(new object[] { 20, bet_value });
            cs_main.getInstance.getCsMM.addMessage(1, param0, MsgUniqueType.TOURNAMENT);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 其他人轉
    /// </summary>
    /// <returns></returns>
    private IEnumerator testOther()
    {
        testOtherFlag = false;
        yield return new WaitForSeconds(1f);
        testOtherRun(_cs_slot_manager[1]);      //Seat : 1
        yield return new WaitForSeconds(0.8f);
        testOtherRun(_cs_slot_manager[2]);      //Seat : 2
        yield return new WaitForSeconds(1f);
        testOtherRun(_cs_slot_manager[3]);      //Seat : 3
        yield return new WaitForSeconds(1.2f);
        testOtherRun(_cs_slot_manager[4]);      //Seat : 4
        yield return new WaitForSeconds(6f);
        testOtherFlag = true;
    }

    /// <summary>
    /// Tests the other run.
    /// </summary>
    /// <param name="script">Script.</param>
    private void testOtherRun(cs_slot_manager script)
    {
        switch (Random.Range(0, 3))
        {
            case 0:
                script.runSlot(new int[] { 9, 1, 2, 3, 10, 5, 6, 7, 11, 10, 12, 11, 9, 1, 2 }, new int[] { 2, 3 }, new int[][] { new int[] { 2, 5 }, new int[] { 0, 4, 8, 10, 12 } });
                break;
            case 1:
                script.runSlot(new int[] { 1, 2, 11, 3, 11, 4, 11, 5, 6, 7, 11, 8, 10, 9, 11 }, new int[] { 4 }, new int[][] { new int[] { 2, 4, 6, 10, 14 } });
                break;
            case 2:
                script.runSlot(new int[] { 1, 12, 2, 12, 10, 12, 12, 7, 12, 12, 12, 12, 9, 12, 2 }, new int[] { 5, 6 }, new int[][] { new int[] { 1, 3, 6, 9, 13 }, new int[] { 1, 5, 8, 11, 13 } });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 敲碎就 load-----
    /// </summary>
    private void loadPatchData()
    {
        // Everything here runs only when the asset bundle manager exists. Without it, no
        // background, plates, paytable, bonus game, free-spin game or fever object is built.
        cs_g_assetbundle_manager _cs_am = cs_main.getInstance.getCsAM;
        if (_cs_am != null)
        {
            //-----------初始化---------
            int last_bet = (int)_playerSelfData.table_Info.getBetID();       //獲取自己下注
            // The slot id is recomputed from the bet id exactly as in Awake.
            int target_slot_id = cs_xml_data.getInstance.getSlotID(last_bet);   //確認機台

            GameObject _main_object_node = _main.transform.Find("main_object").gameObject;      //main 軸心
            //-----------背景---------
            GameObject _assets = _cs_am.data_buffer.getBackground;
            // The background goes under main_object, with the asset's local scale and position
            // copied after parenting.
            GameObject _background = Instantiate(_assets) as GameObject;
            _background.transform.parent = _main_object_node.transform;
            _background.transform.localScale = _assets.transform.localScale;
            _background.transform.localPosition = _assets.transform.localPosition;

            //-----------側邊Title-------------
            if (_cs_am.data_buffer.getSlotPanalSideBar != null)
            {
                // The side bar is optional and is added only when the bundle has one.
                GameObject _titleAssets = _cs_am.data_buffer.getSlotPanalSideBar;
                GameObject _title = Instantiate(_titleAssets) as GameObject;
                _title.transform.parent = _main_object_node.transform;
                _title.transform.localScale = _titleAssets.transform.localScale;
                _title.transform.localPosition = _titleAssets.transform.localPosition;
            }

            //-----------Slot 拉 Slot Reel--------------
            GameObject _plate = _cs_am.data_buffer.getPlate;
            cs_game_control _gc = cs_main.getInstance.getCsGc;

            // 非錦標賽或非錦標賽大廳
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                // Every seat gets the shared plate and its start layout from the game control, and
                // slot 82 also gets its fever background. In tournament-lobby mode only the
                // player's seat does. The loop bound is _slot_game.Length, which Awake required to
                // be 5, the manager array size.
                for (int i = 0; i < _slot_game.Length; i++)
                {
                    _cs_slot_manager[i].initPlate(_plate, _gc.getStartLayout[i]);
                    if (target_slot_id == 82)
                    {
                        _cs_slot_manager[i].setBackground(_cs_am.data_buffer.getFever);
                    }
                }
            }
            else
            {
                int _seatID = _playerSelfData.SeatID;
                _cs_slot_manager[_seatID].initPlate(_plate, _gc.getStartLayout[_seatID]);
                if (target_slot_id == 82)
                {
                    _cs_slot_manager[_seatID].setBackground(_cs_am.data_buffer.getFever);
                }
            }
            //複製一份物件給強化買禮獎勵使用---prize3與prize4共用
            for (int i = 0; i < _plat_for_prize.Length; i++)
            {
                // Four separate plate copies are made for the prize objects that Awake reparents
                // after this method returns.
                _plat_for_prize[i] = Instantiate(_plate) as GameObject;
            }

            //------------強化獎勵------------
            GameObject _prize_field = _cs_am.data_buffer.getPrize;
            // The bundle prize object is instantiated at the root with unit scale and zero
            // position, and named "prize_object".
            GameObject _prize_generic = Instantiate(_prize_field) as GameObject;
            _prize_generic.transform.localScale = new Vector3(1f, 1f, 1f);
            _prize_generic.transform.localPosition = new Vector3(0, 0, 0);
            _prize_generic.transform.name = "prize_object";

            //-------------paytable---------------
            GameObject _paytable = _cs_am.data_buffer.getPaytable;
            // The paytable instance is kept inactive beside _main. It also serves as the UIAtlas
            // source for the SetSprite calls and the other seats' free-spin sprites below. When it
            // is null those SetSprite calls return early.
            if (_paytable != null)
            {
                _paytable = Instantiate(_paytable) as GameObject;
                _paytable.transform.parent = _main.transform.parent.transform;   //放到裡面去
                _paytable.SetActive(false);

                //medusa不便區分加上提示
                if (target_slot_id == 79)
                {
                    // For slot 79, the multiplier node is handed to the slot menu, its title
                    // sprite is set from the paytable atlas, and the win_score sprite and score
                    // label are enabled. This requires the children medusa_x2, win_score and
                    // score.
                    Transform _winMulti = _paytable.transform.Find("winScoreMultiplier");
                    if (_winMulti != null)
                    {
                        _cs_ngui_slot_menu.addMedusaScoreMulti(_winMulti.gameObject, _paytable);
                        GameObject _target_title = _winMulti.Find("medusa_x2").gameObject;
                        SetSprite(_target_title, _paytable, "medusa_win", UIBasicSprite.Type.Simple, true);
                        _target_title.SetActive(true);
                        _winMulti.Find("win_score").GetComponent<UISprite>().enabled = true;
                        _winMulti.Find("score").GetComponent<UILabel>().enabled = true;
                    }
                }

                if (_isFreeSpinGameSlot)
                {
                    // Each other seat gets its free-spin sprite named "game" from the paytable
                    // atlas, skipped when the other-seats menu does not exist.
                    UIAtlas _cp_uiAtlas = _paytable.GetComponent<UIAtlas>();
                    for (int i = 0; i < _slot_game.Length; i++)
                    {
                        if ((i != _playerSelfData.SeatID) && _cs_ngui_slot_other_menu != null)
                        {
                            _cs_ngui_slot_other_menu.setFreeSpinGameSprite(i, _cp_uiAtlas, "game");
                        }
                    }
                }
            }

            //------------BonusGame---------------
            _bonusGame = Instantiate(_cs_am.data_buffer.getBonusGame) as GameObject;
            // The bonus game is always instantiated when the bundle manager exists, and is kept
            // inactive until ShowBonusGame.
            _bonusGame.transform.parent = _main.transform.parent.transform;  //放到裡面去
            _bonusGame.SetActive(false);

            //------------FreeSpinGame---------------
            GameObject _cp_freeSpin = _cs_am.data_buffer.getFreeSpinGame;
            if (_cp_freeSpin != null)
            {
                _freeSpinGame = Instantiate(_cp_freeSpin) as GameObject;
                _freeSpinGame.transform.parent = _main.transform.parent.transform;    //放到裡面去
                _freeSpinGame.SetActive(false);

                //設置角落圖片
                Transform _freeSpinMultiAll = _freeSpinGame.transform.Find("freeSpinMultiplier");
                if (_freeSpinMultiAll != null)
                {
                    // Each child of freeSpinMultiplier gets a sprite named after itself; a child
                    // "3" gets "free_rotation_3" plus the language suffix from SetSprite.
                    for (int j = 0; j < _freeSpinMultiAll.childCount; j++)
                    {
                        GameObject _freeSpinMulti = _freeSpinMultiAll.GetChild(j).gameObject;
                        SetSprite(_freeSpinMulti, _paytable, string.Format("free_rotation_{0}", _freeSpinMulti.name), UIBasicSprite.Type.Simple, true);
                    }
                    _cs_ngui_slot_menu.addFreeSpinMulti(_freeSpinMultiAll.gameObject);
                }

                //設置Multi更大顯示
                Transform _winMultiAll = _freeSpinGame.transform.Find("winScoreMultiplier");
                if (_winMultiAll != null)
                {
                    _cs_ngui_slot_menu.addTotalScoreMulti(_winMultiAll.gameObject);
                    GameObject _target_title = _winMultiAll.Find("text").gameObject;
                    // The title sprite name is built from the game theme, as theme + "_win_text",
                    // plus the language suffix.
                    SetSprite(_target_title, _paytable, _machineConfig.str_game_theme + "_win_text", UIBasicSprite.Type.Simple, true);
                    _target_title.SetActive(true);
                    _winMultiAll.Find("win_score").GetComponent<UISprite>().enabled = true;
                    _winMultiAll.Find("score").GetComponent<UILabel>().enabled = true;
                    Transform _target_bg = _winMultiAll.Find("win_score_bg");
                    if (_target_bg != null)
                    {
                        _target_bg.GetComponent<UISprite>().enabled = true;
                    }
                    // The whole multiplier subtree moves to layer 30 through setSM2ToNguiLayer.
                    setSM2ToNguiLayer(_winMultiAll.gameObject);
                }
            }

            //------------vipAnim--------------
            if (_isChangeShowSlot)
            {
                // A VIP animation manager is bound for the player's seat, and one vipAnim object
                // is created. Each other seat's binding receives the same
                // "BaseGameObject/animation_other" node from that single object.
                int _seatID = _playerSelfData.SeatID;
                _cs_slot_manager[_seatID].bindSlotVipAnimManager();
                //-----------vipAnim-------------
                GameObject _vipAnim_assets = _cs_am.data_buffer.getVipAnim;
                GameObject _vipAnim_object = Instantiate(_vipAnim_assets) as GameObject;
                _vipAnim_object.transform.localScale = new Vector3(1f, 1f, 1f);
                _vipAnim_object.transform.localPosition = new Vector3(0, 0, 0);
                _vipAnim_object.transform.name = "vipAnim_object";

                for (int i = 0; i < _slot_game.Length; i++)
                {
                    if (i != _playerSelfData.SeatID)
                    {
                        GameObject _otherNode = null;
                        _otherNode = (_vipAnim_object.transform.Find("BaseGameObject/animation_other")).gameObject;

                        if (_cs_ngui_slot_other_menu != null)
                        {
                            _cs_ngui_slot_other_menu.bindVipAnimObj(i, _otherNode, target_slot_id);
                        }
                    }
                }
            }
            else
            {
                //直式筒機台一定有訊息要顯示
                if (_game_id == 13)
                {
                    // Game 13 gets the VIP animation manager and object even when it is not a
                    // change-show slot, but without other-seat bindings.
                    int _seatID = _playerSelfData.SeatID;
                    _cs_slot_manager[_seatID].bindSlotVipAnimManager();
                    //-----------vipAnim-------------
                    GameObject _vipAnim_assets = _cs_am.data_buffer.getVipAnim;
                    GameObject _vipAnim_object = Instantiate(_vipAnim_assets) as GameObject;
                    _vipAnim_object.transform.localScale = new Vector3(1f, 1f, 1f);
                    _vipAnim_object.transform.localPosition = new Vector3(0, 0, 0);
                    _vipAnim_object.transform.name = "vipAnim_object";
                }
            }

            //---------------動畫機台-------------
            //此物件將會被其他分離出的SM2 拖到Main對應位置
            if (!_isTournament)
            {
                if (_isAnimationSlot)
                {
                    // The animation is taken from the bundle, bound to the player's seat manager
                    // and placed at the origin of main_object.
                    _slot_anim = Instantiate(cs_main.getInstance.getCsAM.data_buffer.getSlotAnim) as GameObject;

                    int _seatID = _playerSelfData.SeatID;
                    _cs_slot_manager[_seatID].bindSlotAnimationManager(_slot_anim);
                    _slot_anim.transform.parent = _main_object_node.transform;
                    _slot_anim.transform.localScale = Vector3.one;
                    _slot_anim.transform.localPosition = Vector3.zero;
                    _slot_anim.transform.name = "slotAnim_object";

                    // With an animation slot, the other-seats area moves out of view and the
                    // other-seats menu switches mode.
                    _other_game.transform.localPosition = new Vector3(0, -1000, 0);

                    _cs_ngui_slot_other_menu.changeMode(true);
                }
            }

            //---------------Audio-----------------
            cs_main.getInstance.getCsAudioM.loadPatchData((_cs_am.data_buffer).getMusicPatch);

            //-------------paytable NGUI---------------
            if (target_slot_id == 80)
            {
                // The paytable layout is chosen in this order: slot 80, slot 84, any free-spin
                // slot, slot 79, slot 82, slot 71, then the plain one. Because of this order, a
                // free-spin slot with id 79 or 82 gets the free-spin layout.
                _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_ScatterRule3");
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                _cs_ngui_paytable.creatSlotScatterContent2(target_slot_id, _plate, _paytable);
            }
            else if (target_slot_id == 84)
            {
                _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_ScatterRule4");
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                _cs_ngui_paytable.creatSlotScatterContent3(target_slot_id, _plate, _paytable);
            }
            else if (_isFreeSpinGameSlot)
            {
                // Among free-spin slots, game 17 uses the match4 layout without the paytable
                // atlas; all others use ScatterRule2.
                if (_game_id == 17)
                {
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_match4");
                    _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                    _cs_ngui_paytable.creatContent(target_slot_id, _plate);
                }
                else
                {
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_ScatterRule2");
                    _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                    _cs_ngui_paytable.creatSlotScatterContent(target_slot_id, _plate, _paytable);
                }
            }
            else if (target_slot_id == 79)
            {
                _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_medusa");
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                _cs_ngui_paytable.creatContentMedusa(target_slot_id, _plate, _paytable);
            }
            else if (target_slot_id == 82)
            {
                _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_medusa");
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                _cs_ngui_paytable.creatContentMedusa(target_slot_id, _plate, null);
            }
            else if (target_slot_id == 71)
            {
                _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_italian");
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                _cs_ngui_paytable.creatItalianContent(target_slot_id, _plate, _paytable);
            }
            else
            {
                // In the plain case, game 13 uses the no-bonus layout.
                if (_game_id == 13)
                {
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_no_bonus");
                }
                else
                {
                    _cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable");
                }
                _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
                _cs_ngui_paytable.creatContent(target_slot_id, _plate);
            }

            // Read before clearBuffer below, which is kept after every data_buffer read in this
            // method.
            _feverObject = _cs_am.data_buffer.getFever;

            //最後收尾
            _cs_am.clearBuffer();
        }
    }

    /// <summary>
    /// Points target's UISprite at an entry of atlasObj's UIAtlas and resizes it to that entry. It
    /// returns without changes when atlasObj is null, has no UIAtlas, or the name is not found.
    /// </summary>
    public void SetSprite(GameObject target, GameObject atlasObj, string spriteName, UIBasicSprite.Type spriteType, bool localized)
    {
        if (atlasObj == null)
        {
            return;
        }

        UIAtlas _cp_uiAtlas = atlasObj.GetComponent<UIAtlas>();
        if (_cp_uiAtlas == null)
        {
            return;
        }

        UISpriteData sprite;
        if (localized)
        {
            // The localized name is spriteName + "_" + the file-name entry for the current
            // language. If the atlas lacks it, "Simplified" and "Chinese" fall back to the Chinese
            // entry and every other language to English.
            var localizedSpriteName = spriteName + "_" + DefMultiLang.FILE_NAME[Localization.language];
            sprite = _cp_uiAtlas.spriteList.Find(d => d.name == localizedSpriteName);
            if (sprite == null)
            {
                if (Localization.language == "Simplified" || Localization.language == "Chinese")
                {
                    localizedSpriteName = spriteName + "_" + DefMultiLang.FILE_NAME["Chinese"];
                }
                else
                {
                    localizedSpriteName = spriteName + "_" + DefMultiLang.FILE_NAME["English"];
                }
                sprite = _cp_uiAtlas.spriteList.Find(d => d.name == localizedSpriteName);
            }
            // spriteName becomes the last localized name tried, so the UISprite gets the exact
            // atlas key.
            spriteName = localizedSpriteName;
        }
        else
        {
            sprite = _cp_uiAtlas.spriteList.Find(d => d.name == spriteName);
        }

        if (sprite == null)
        {
            return;
        }

        // The target must carry a UISprite component.
        UISprite _n_sprite = target.GetComponent<UISprite>();
        if (!string.IsNullOrEmpty(spriteName))
        {
            _n_sprite.spriteName = spriteName;
        }
        _n_sprite.atlas = _cp_uiAtlas;
        _n_sprite.type = spriteType;
        _n_sprite.centerType = UIBasicSprite.AdvancedType.Sliced;
        _n_sprite.fillAmount = 1;
        _n_sprite.fillDirection = UIBasicSprite.FillDirection.Radial360;
        _n_sprite.invert = false;
        // Width and height come from the atlas entry, so any size set on the target before is
        // replaced.
        _n_sprite.width = sprite.width;
        _n_sprite.height = sprite.height;

        // Any UISprite_MultiLang component on the target is destroyed after the sprite is set.
        Destroy(target.GetComponent<UISprite_MultiLang>());
    }

    /// <summary>
    /// 設置物件下的所有節點為sm2層次.
    /// </summary>
    /// <param name="_obj_root">Object root.</param>
    protected void setSM2ToNguiLayer(GameObject _obj_root)
    {
        // GetComponentsInChildren includes the root but returns only active objects, so inactive
        // children keep their layer.
        Transform[] _objs = _obj_root.GetComponentsInChildren<Transform>();
        for (int i = 0; i < _objs.Length; i++)
        {
            // Layer 30 is applied as a fixed number.
            _objs[i].gameObject.layer = 30;
        }
    }

    /// <summary>
    /// Changes the size.
    /// </summary>
    public override void changeSize()
    {
        // Each call flips the mode, so two calls restore the original layout.
        _full = !_full;

        GameObject _game_0 = _main.transform.Find("slot_game_0").gameObject;
        GameObject _main_object_node = _main.transform.Find("main_object").gameObject;      //main 軸心

        int last_bet = (int)_playerSelfData.table_Info.getBetID();       //獲取自己下注
        int target_slot_id = cs_xml_data.getInstance.getSlotID(last_bet);   //確認機台

        // Full mode: seat 0 at scale 1, main_object at 1.2 and _main at (0, -65). The other-seats
        // area is always hidden at y -1000 in this mode.
        if (_full)
        {
            //------------------大螢幕模式-------------
            _game_0.transform.localScale = new Vector3(1f, 1f, 1f);
            _main_object_node.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            _main.transform.localPosition = new Vector3(0, -65, 0);

            if (_game_id == 13)
            {
                //直式筒機台需要下移一點
                _game_0.transform.localPosition = new Vector3(0f, 60f, 0f);
            }

            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
            if (!GameConfig.TOURNAMENT_LOBBY || !_isTournament)
            {
                //非錦標賽或錦標賽大廳
                _cs_ngui_slot_other_menu.changeMode(_full);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(_full);
            }

            // A slot animation is shrunk to zero scale in full mode rather than deactivated.
            if (_isAnimationSlot && (bool)_slot_anim)
            {
                _slot_anim.transform.localScale = Vector3.zero;
            }

            if (_game_id != 17)
            {
                _cs_ngui_slot_menu.changeMode(_full);
            }
            else
            {
                _cs_ngui_diamondstardust_menu.changeMode(_full);
            }

            if (_game_id == 13)
            {
                _cs_ngui_news.InGmaeTo("fullPaylineMag");
            }
            else
            {
                _cs_ngui_news.InGmaeTo("fullSlot");
            }

            // The clock moves to a fixed position for each mode: (490, 280) here and (285, 285) in
            // small mode.
            _cs_ngui_top_bar.setClockPosition(new Vector3(490.0f, 280.0f, 0.0f));

            // Simplified-bonus and free-spin windows get matching full-screen positions and a 1.2
            // scale; game 17 leaves its free-spin window untouched.
            if (_isSimplifyBonusSlot)
            {
                _bonusGame.transform.localPosition = new Vector3(-2f, -9f, -100f);
                _bonusGame.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }

            if (_isFreeSpinGameSlot && _game_id != 17)
            {
                _freeSpinGame.transform.localPosition = new Vector3(-2f, -9f, -100f);
                _freeSpinGame.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }
        }
        else
        {
            //------------------小版模式--------------
            _game_0.transform.localScale = new Vector3(0.83f, 0.83f, 0.83f);
            // Small mode: seat 0 at 0.83, main_object at 1 and _main at (-162, 0). Games 13 and 17
            // lift seat 0 to y 50, and game 17 also shifts _main to (-132.41, -10).
            _main_object_node.transform.localScale = new Vector3(1f, 1f, 1f);
            _main.transform.localPosition = new Vector3(-162f, 0f, 0f);

            if (_game_id == 13)
            {
                _game_0.transform.localPosition = new Vector3(0f, 50f, 0f);
            }

            if (_game_id == 17)
            {
                _game_0.transform.localPosition = new Vector3(0f, 50f, 0f);
                _main.transform.localPosition = new Vector3(-132.41f, -10f, 0);
            }

            if (!GameConfig.TOURNAMENT_LOBBY || !_isTournament)
            {
                _other_game.transform.localPosition = new Vector3(0f, 0f, 0f);

                _cs_ngui_slot_other_menu.changeMode(_full);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(_full);
            }
            else
            {
                // Animation slots keep the other-seats area hidden in small mode too, and restore
                // the animation to full scale.
                if (_isAnimationSlot && (bool)_slot_anim)
                {
                    _other_game.transform.localPosition = new Vector3(0, -1000, 0);
                    _cs_ngui_slot_other_menu.changeMode(true);
                    _slot_anim.transform.localScale = Vector3.one;
                }
            }

            if (_game_id != 17)
            {
                _cs_ngui_slot_menu.changeMode(_full);
            }
            else
            {
                _cs_ngui_diamondstardust_menu.changeMode(_full);
            }

            if (_game_id == 13)
            {
                _cs_ngui_news.InGmaeTo("paylineMag");
            }
            else
            {
                _cs_ngui_news.InGmaeTo("slot");
            }
            _cs_ngui_top_bar.setClockPosition(new Vector3(285.0f, 285.0f, 0.0f));

            if (_isSimplifyBonusSlot)
            {
                _bonusGame.transform.localPosition = new Vector3(-165f, 49f, -100f);
                _bonusGame.transform.localScale = Vector3.one;
            }

            if (_isFreeSpinGameSlot && _game_id != 17)
            {
                _freeSpinGame.transform.localPosition = new Vector3(-165f, 49f, -100f);
                _freeSpinGame.transform.localScale = Vector3.one;
            }
        }

        // The top bar's full-screen button is updated last, after the layout has switched.
        _cs_ngui_top_bar.changeFullBtnUIDisplaysInfo(_full);
    }

    /// <summary>
    /// 顯示 Paytable.
    /// </summary>
    public void showPaytable()
    {
        _cs_ngui_paytable.visible = true;
    }

    /// <summary>
    /// SM2 前往 Bonus Game
    /// </summary>
    public void ShowBonusGame()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("ShowBonusGame");
        }

        //非簡易機台類型
        if (!_isSimplifyBonusSlot)
        {
            // A full bonus hides the main game, paytable, player info, slot menu, hint, lucky box
            // and top bar. A simplified bonus skips this and only overlays the bonus game.
            _main.SetActive(false);
            _cs_ngui_paytable.visible = false;

            _cs_ngui_player_info.leavePlayerInfo();
            _cs_ngui_slot_menu.visible = false;
            _cs_ngui_hint.visible = false;

            //活動贈送
            if (_cs_ngui_activity_luckybox != null)
            {
                _cs_ngui_activity_luckybox.close();
            }

            _cs_ngui_news.InGmaeTo("bonusGame");

            _other_game.transform.localPosition = new Vector3(0, -1000, 0);

            _cs_ngui_top_bar.visible = false;
        }

        //非錦標賽或非錦標賽大廳
        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            // The other-seats menu is switched the same way in both bonus types.
            _cs_ngui_slot_other_menu.changeMode(true);
        }

        //錦標賽或錦標賽大廳即隱藏
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.changeMode(true);
        }
        else
        {
            // The slot animation is hidden only in full-screen mode.
            if (_isAnimationSlot && (bool)_slot_anim)
            {
                if (_full) _slot_anim.transform.localScale = Vector3.zero;
            }
        }
        _bonusGame.gameObject.SetActive(true);
    }

    /// <summary>
    /// SM2 回到 Slot
    /// </summary>
    public void ShowSlot()
    {
        // Bonus and free-spin views are closed and the main game, hint and slot menu are shown
        // again.
        _bonusGame.SetActive(false);
        if (_freeSpinGame != null)
        {
            _freeSpinGame.SetActive(false);
        }
        _main.SetActive(true);
        _cs_ngui_paytable.visible = false;

        _cs_ngui_hint.visible = true;
        _cs_ngui_slot_menu.visible = true;

        // Small-screen only: restores the news spot, the other-seats area and the slot animation;
        // in full screen these stay as changeSize left them.
        if (!_full)
        {
            _cs_ngui_news.InGmaeTo("slot");

            //非錦標賽或非錦標賽大廳
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
                _cs_ngui_slot_other_menu.changeMode(false);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(false);
            }
            else
            {
                if (_isAnimationSlot && (bool)_slot_anim)
                {
                    _cs_ngui_slot_other_menu.changeMode(true);
                    _other_game.transform.localPosition = new Vector3(0, -1000, 0);
                    _slot_anim.transform.localScale = Vector3.one;
                    //補動畫 ---用與不用飛鏢藍不同時間。簡化播放說明速度上的處理。
                    if (_current_bonus_story > 0)
                    {
                        // Plays the pending bonus story on the player's seat once, then clears it.
                        int _seatID = _playerSelfData.SeatID;
                        _cs_slot_manager[_seatID].playSlotAnimation(900, new object[] { _current_bonus_story });
                        _current_bonus_story = -1;
                    }
                }
            }
        }
        _cs_ngui_top_bar.visible = true;

        //是否需要播放FreeSpin音樂
        if (_isFreeSpinGameSlot)
        {
            // Free-spin slots return to music 11, all others to music 3.
            cs_main.getInstance.getCsAudioM.playBGMusic(11);
        }
        else
        {
            cs_main.getInstance.getCsAudioM.playBGMusic(3);
        }

        // The background volume is reopened in either case.
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
    }

    /// <summary>
    /// 播放Bonus動畫
    /// </summary>
    public void PlayBonusAnimation()
    {
        //補動畫 ---用與不用飛鏢藍不同時間。簡化播放說明速度上的處理。
        if (_current_bonus_story > 0)
        {
            // Same one-shot replay as in ShowSlot, for callers that do not return through
            // ShowSlot.
            int _seatID = _playerSelfData.SeatID;
            _cs_slot_manager[_seatID].playSlotAnimation(900, new object[] { _current_bonus_story });
            _current_bonus_story = -1;
        }
    }

    /// <summary>
    /// 取得當下最合適的下注
    /// </summary>
    /// <returns></returns>
    private int getSuggestBet()
    {
        // With no full_show_info the result stays index 0.
        double _f_tmp = 1;
        int _tmp = 0;
        cs_player_full_show_info _p_fsd = this._playerSelfData.full_show_info;
        if (_p_fsd != null)
        {
            // The affordable bet is money / max lines / 300, floored at 1. For example, money
            // 300000 at 25 lines gives 12000 / 300 = 40.
            _f_tmp = _p_fsd.money / _machineConfig.max_bet_line / 300d;        //算出至少可以玩的下注值
            if (_f_tmp <= 1)
            {
                _f_tmp = 1;
            }

            // Keeps the last index, in buffer order, whose value is at or below the affordable bet
            // and is usable. With bets {10, 20, 50, 100} and 40 affordable, this gives index 1; if
            // none qualifies it stays 0.
            for (int i = 0; i < _machineConfig.bet_buffer.Length; i++)
            {
                if (_machineConfig.bet_buffer[i] <= _f_tmp && isBetUsable(_machineConfig.bet_buffer[i], (int)_p_fsd.main_level, _playerSelfData.vip_level))
                {
                    _tmp = i;
                }
            }
        }

        if (GameConfig.DEBUG) Debug.Log("至少可以讓玩家玩: " + _f_tmp + " / " + _tmp);
        return _tmp;
    }

    /// <summary>
    /// 伺服器連接成功
    /// </summary>
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
            Debug.Log("從遊戲聽切換server : LOGIN OK");
        // Login is sent on every successful connect.
        cs_net_sender.getInstance.sendLogin();

        // The scene changes only when the pending next scene is "_Lobby", and then the load scene
        // runs first.
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }

    /// <summary>
    /// 伺服器關閉
    /// </summary>
    /// <param name="is_client_drive">If set to <c>true</c> is client drive.</param>
    public override void onSvrConnectClose(bool is_client_drive)
    {
        //*準備斷線續玩
        cs_reconnect_data _reConnectData = cs_main.getInstance.getReConnectData;
        if (_reConnectData != null && _reConnectData.isEnableReConnect)
        {
            //遊戲配置
            if (_game_id == 17 || _game_id == 10)
            {
                // Games 17 and 10 are saved under their own id and all others under 3, together
                // with the bet id and seat.
                _reConnectData.EnableReConnect(_game_id, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
            }
            else
            {
                _reConnectData.EnableReConnect(3, _playerSelfData.table_Info.getBetID(), _playerSelfData.SeatID);
            }
        }
        if (_reConnectData != null)
        {
            // Auto-spin state and line, bet index, coin and fast-spin state are saved whenever
            // reconnect data exists, even when reconnect is not enabled.
            _reConnectData.saveReConnectAutoSpin(cs_main.getInstance.getCsGc.AutoSpinSwitch, cs_main.getInstance.getCsGc.autoSpinCount);
            _reConnectData.saveSlotData(_current_line_num, _current_bet_index, _current_coin_num, cs_main.getInstance.getCsGc.isFastSpin);
        }
    }

    /// <summary>
    /// 初始盤面顯示
    /// </summary>
    /// <param name="seat_id">Seat_id.</param>
    public override void initDisplayInfo(int seat_id)
    {
        //非錦標賽或非錦標賽大廳
        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            // In tournament-lobby mode only the player's seat is reset, matching loadPatchData,
            // which gives a plate only to that seat.
            _cs_slot_manager[seat_id].initSlotState();
        }
        else
        {
            if (seat_id == _playerSelfData.SeatID)
            {
                _cs_slot_manager[seat_id].initSlotState();
            }
        }
    }

    /// <summary>
    /// 下注後設定界面訊息
    /// </summary>
    /// <param name="seat_id">Seat_id.</param>
    /// <param name="slots_result_data">Slots_result_data.</param>
    public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin)
    {
        // Forwards with combo_spin false.
        setSpinInfo(seat_id, slots_result_data, free_spin, false);
    }

    /// <summary>
    /// 下注後設定界面訊息
    /// </summary>
    /// <param name="seat_id">Seat_id.</param>
    /// <param name="slots_result_data">Slots_result_data.</param>
    public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin = false)
    {
        //非錦標賽或非錦標賽大廳
        if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            // Games 10 and 17 use the runSlot overload that takes combo_spin.
            if (_game_id != 10 && _game_id != 17)
            {
                _cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin);
            }
            else
            {
                _cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin, combo_spin);
            }
        }
        else
        {
            //只有自己的時候顯示
            if (seat_id == _playerSelfData.SeatID)
            {
                if (_game_id != 10 && _game_id != 17)
                {
                    _cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin);
                }
                else
                {
                    _cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin, combo_spin);
                }
            }
        }

        // Only the player's own result updates the bet, line and total display.
        if (seat_id == _playerSelfData.SeatID)
        {
            //---更新當前線注等**自己才有的狀態****
            //得到自己當前下注 idx
            for (int i = 0; i < _machineConfig.bet_buffer.Length; i++)
            {
                // The index becomes the last one whose value equals play_bet; if none matches, the
                // old index stays.
                if (_machineConfig.bet_buffer[i] == slots_result_data.play_bet)
                {
                    _current_bet_index = i;
                }
            }

            if (_game_id != 17)
            {
                _cs_ngui_slot_menu.setBetNum((int)slots_result_data.play_bet);
            }
            else
            {
                _cs_ngui_diamondstardust_menu.setBetNum((int)slots_result_data.play_bet);
            }

            // The line count follows the server result, overriding the local value.
            _current_line_num = slots_result_data.play_line;
            _cs_ngui_slot_menu.setLineNum(_current_line_num);

            if (_game_id != 17)
            {
                // The total uses the result's play_mul, not _current_coin_num; a bet of 50 on 20
                // lines with multiplier 2 shows 2000.
                _cs_ngui_slot_menu.setTotalNum((int)(slots_result_data.play_bet * _current_line_num * slots_result_data.play_mul));
            }
            else
            {
                _cs_ngui_diamondstardust_menu.setTotalNum((int)(slots_result_data.play_bet * _current_line_num * slots_result_data.play_mul));
            }
            // The shown win is reset to 0 on the regular slot menu for each own spin.
            _cs_ngui_slot_menu.setWinNum(0, false);
        }
    }

    /// <summary>
    /// 聽離開外部場景
    /// </summary>
    /// <param name="display">If set to <c>true</c> display.</param>
    public override void isGoOutsideScene(bool display)
    {
        // When showing, positions are restored for the current mode. When hiding, both menus and
        // both game areas move to y -1000.
        if (display)
        {
            if (_full)
            {
                //大螢幕
                _cs_ngui_top_bar.setPosition(0, 0);
                _cs_ngui_slot_menu.setPosition(0, 0);

                //非錦標賽或非錦標賽大廳
                if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
                {
                    _cs_ngui_slot_other_menu.setPosition(0, -1000);
                }

                if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
                {
                    _cs_ngui_tournament_inGame.setPosition(0, -1000);
                }

                _main.transform.localPosition = new Vector3(0, -65, 0);
                _other_game.transform.localPosition = new Vector3(0, -1000, 0);
            }
            else
            {
                //小螢幕
                _cs_ngui_top_bar.setPosition(0, 0);
                _cs_ngui_slot_menu.setPosition(0, 0);

                if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
                {
                    _cs_ngui_tournament_inGame.setPosition(0, 0);
                }

                _main.transform.localPosition = new Vector3(-162, 0, 0);

                //非錦標賽或非錦標賽大廳
                if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
                {
                    _other_game.transform.localPosition = new Vector3(0, 0, 0);
                    _cs_ngui_slot_other_menu.setPosition(0, 0);
                }
            }
        }
        else
        {
            _cs_ngui_top_bar.setPosition(0, -1000);
            _cs_ngui_slot_menu.setPosition(0, -1000);
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _cs_ngui_slot_other_menu.setPosition(0, -1000);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.setPosition(0, -1000);
            }
            _main.transform.localPosition = new Vector3(-162, -1000, 0);
            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }

    /// <summary>
    /// 設定 bonus game 訊息
    /// 
    /// level                底注倍數
    /// bonus_story_series   bonus 劇情
    /// </summary>
    /// <param name="level"></param>
    /// <param name="play_bet"></param>
    /// <param name="rewardParams"></param>
    public override void setBonusGameInfo(int level, int play_bet, int[] rewardParams)
    {
        // ShowBonusGame activates the bonus object before Init runs on its cs_BonusGameBase.
        ShowBonusGame();
        // Init gets the level, play_bet, reward parameters and 100 as its fourth argument.
        _bonusGame.GetComponent<cs_BonusGameBase>().Init(level, play_bet, rewardParams, 100);
        // play_bet is kept as the bonus story, replayed on the seat once the slot view returns.
        _current_bonus_story = play_bet;
    }

    public override void StartFreeSpinGame()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("ShowFreeSpinGame");
        }

        _freeSpinGame.gameObject.SetActive(true);
        // The object is activated first, then Init is called on its cs_ScatterGameBase.
        _freeSpinGame.GetComponent<cs_ScatterGameBase>().Init();
    }

    /// <summary>
    /// 测试是否能够继续断线重玩
    /// </summary>
    /// <returns></returns>
    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data, int slot_id)
    {
        // Yielding a plain value waits one frame.
        yield return 1;
        // The data is rechecked after the wait.
        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            // The line count is restored first. goBetNumber then climbs from the current index
            // with usability checks, so the restored bet can end lower than the one saved.
            goLineNumber(reconnect_data.current_line_num);
            goBetNumber(reconnect_data.current_bet_index);
            // Fast spin is restored on both the menu and the game control.
            if (reconnect_data.isFastSpin)
            {
                _cs_ngui_slot_menu.SetFastSpin(true);
                cs_main.getInstance.getCsGc.isFastSpin = true;
            }
            if (reconnect_data.autospin_switch)
            {
                cs_game_control _gc = cs_main.getInstance.getCsGc;
                if (_gc != null)
                {
                    _gc.autoSpinCount = reconnect_data.auto_spin_count;
                    _cs_ngui_slot_menu.setAutoSpinCount(true, _gc.autoSpinCount);
                    _gc.AutoSpinSwitch = true;
                    _gc.AutoSpinTimer = 0;
                    // The auto-spin trigger is raised only when no spin is running. With the timer
                    // zeroed, FixedUpdate fires after AutoSpinDelayFrame steps.
                    if (!_gc.isSpin)
                    {
                        _gc.isAutoSpin = true;
                    }
                }
            }
            // Reconnect data is disabled after one restore, so a later Start does not repeat it.
            reconnect_data.DisableReConnect();
        }
    }

    /// <summary>
    /// 檢查自動連轉略過提示
    /// </summary>
    public void checkAutoSpinSkipMsg(int _ID, bool enable)
    {
        // Disabling stops the pending wait only when it belongs to the same id.
        if (!enable)
        {
            if (_autoSpinSkipID == _ID)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
                _autoSpinSkipID = 0;
            }
        }
        else
        {
            // Enabling always stops any pending wait before a new one may start.
            if (_autoSpinSkipID != 0)
            {
                StopCoroutine("callbackAutoSpinSkipMsg");
            }

            // A new wait starts only when auto spin is on, skip messages are enabled and the skip
            // time is above 0; otherwise the id keeps its old value.
            if (cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.autoSpinSkipTime > 0)
            {
                _autoSpinSkipID = _ID;
                StartCoroutine("callbackAutoSpinSkipMsg");
            }
        }
    }

    /// <summary>
    /// 確認提示類型
    /// </summary>
    private bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
    {
        // Acts only when all hold: the id matches the pending one, that type's skip flag is on,
        // the open message type equals MsgTypeID, and a message object exists. It returns true
        // only when checkAutoSpinSkip was called.
        if (_autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID &&
            cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
        {
            // The message object must implement cs_ngui_message_autospinskip_interface, or nothing
            // happens.
            cs_ngui_message_autospinskip_interface _ngui_messageobj_base = null;
            _ngui_messageobj_base = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface;
            if (_ngui_messageobj_base != null)
            {
                _ngui_messageobj_base.checkAutoSpinSkip();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 自動連轉略過提示Client計時關閉
    /// </summary>
    private IEnumerator callbackAutoSpinSkipMsg()
    {
        // A skip time of 0 or less clears the id and ends without waiting.
        if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0f)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        // The time is read again here and used as a real-time wait in seconds.
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);

        // Turning auto spin or skip messages off during the wait cancels the action.
        if (!cs_main.getInstance.getCsGc.AutoSpinSwitch || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
        {
            _autoSpinSkipID = 0;
            yield break;
        }

        // Skip type ids map to message types: 1→61, 2→65, 3→62, 4→60, 9→50. Other ids do nothing.
        switch (_autoSpinSkipID)
        {
            case 1:
                //初次提示
                checkAutoSpinSkipMessage(_autoSpinSkipID, 61);
                break;
            case 2:
                //連轉提示
                checkAutoSpinSkipMessage(_autoSpinSkipID, 65);
                break;
            case 3:
                //奖金提示
                checkAutoSpinSkipMessage(_autoSpinSkipID, 62);
                break;
            case 4:
                //钻石小玩法
                checkAutoSpinSkipMessage(_autoSpinSkipID, 60);
                break;
            case 9:
                //活动提示
                checkAutoSpinSkipMessage(_autoSpinSkipID, 50);
                break;
        }

        // The id is cleared whether or not a message was acted on.
        _autoSpinSkipID = 0;
        yield break;
    }

    /// <summary>
    /// 顯示Prize All Line Item
    /// </summary>
    /// <param name="index">Index.</param>
    public void showAllPrizelLine(int index)
    {
        // index is a seat id, used directly as the manager array index.
        _cs_slot_manager[index].showAllPrizelLine();
    }

    private IEnumerator FastSpinOn()
    {
        // Waits for the end of the current frame, then turns fast spin on for the slot menu and,
        // when it exists, the diamondstardust menu.
        yield return new WaitForEndOfFrame();
        _cs_ngui_slot_menu.SetFastSpin(true);
        if (_cs_ngui_diamondstardust_menu != null)
        {
            _cs_ngui_diamondstardust_menu.SetFastSpin(true);
        }
    }
}
