/*
 * Drives one player's pachislot machine scene and mirrors the up to four neighbouring seats. Awake
 * builds the UI panels, five seat slots, five plate managers and the reward table. Start picks an
 * opening bet, tells other objects about seated players, restores reconnect state and sends action
 * 9 to the server. A spin runs as a chain of calls. getServerStateMessage stores the server result
 * and enters ChangeStep(Idle), which goes on to Spin and then one hold state per reel stop.
 * nextPrepareBoxColliderState evaluates each stop through plateToMovie and chooses the next step
 * by button or auto-spin timer. After the third stop, getServerToContinue resets the per-spin
 * state. The methods share m_state, plate_step, list_palte_step, list_bingo_data, isBingo and
 * _specialState.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 主玩法控制
/// </summary>
public class cs_pachiSlot_main : cs_proc_base
{

    #region global value

    /// <summary>
    /// Set at the end of Awake and cleared in OnDestroy. getInstance returns null outside that
    /// window and logs an error only in debug builds.
    /// </summary>
    private static cs_pachiSlot_main _instance = null;

    // constant for this script
    private const int MainOpen = 0;
    /// <summary>
    /// Sentinel value of server_state. While it is current, the reels stop through the max button
    /// or on short auto timers instead of the three per-reel buttons.
    /// </summary>
    private const int BonusCheck = -2;

    private cs_player_self_data _playerSelfData;
    private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;

    public GameObject[] _pachislot_game;
    private cs_pachiSlot_manager[] _cs_pachiSlot_manager;

    /// <summary>
    /// Bet configuration taken from the pachislot controller in Start. It is null during Awake, so
    /// bet helpers must not run before Start.
    /// </summary>
    private cs_mario_bet_data config;

    //這是is_step全螢幕表
    private bool _full;
    private bool _isTournament;

    // class --> ngui
    private cs_ngui_tournament_inGame _cs_ngui_tournament_inGame;
    private cs_ngui_news _cs_ngui_news;
    private cs_ngui_hint _cs_ngui_hint;
    private cs_ngui_top_bar _cs_ngui_top_bar;
    private cs_ngui_player_info _cs_ngui_player_info;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_activity_money_rebound _cs_ngui_activity_money_rebound;
    private cs_ngui_activity_luckybox _cs_ngui_activity_luckybox;
    private cs_ngui_pachislot_description _cs_ngui_paytable;
    private cs_ngui_pachislot_meau _pachislot_meau;
    private cs_ngui_pachiSlot_other_menu _pachiSlotOtherMeau;
    private cs_ngui_chat _cs_ngui_chat;

    private cs_pachi_plate_check _pachi_palte_check;
    /// <summary>
    /// Index 0 is the player's own reels and indexes 1 to 4 are the neighbouring seats, addressed
    /// by UI id. Awake fills all five entries from fixed scene paths.
    /// </summary>
    private cs_pachi_plate_manager[] _pachi_plate_manager = new cs_pachi_plate_manager[5];
    public cs_pachi_moviemode_manager _pachi_movie_manager;

    private GameObject main_target;
    /// <summary>
    /// Number of reels already stopped in the current spin, from 0 to 3. Each hold state increments
    /// it, and getServerStateMessage and getServerToContinue reset it to 0.
    /// </summary>
    private int plate_step;

    /// <summary>
    /// Maps a reward number to an int array of at least three icon ids. getServerStateMessage reads
    /// entries 0 to 2, and the big-spin code reads entry 0.
    /// </summary>
    private Dictionary<int, int[]> dict_rewardData;
    private bool isContinueAutoFlag;
    private bool isBigSpinBingo;
    private int bigSpinNo;
    /// <summary>
    /// Server bingo flag for the spin. After the first stop, plateToMovie rewrites a 1 to 2 when a
    /// candidate icon landed and to 0 otherwise. Later stops therefore only test 0 and 2.
    /// </summary>
    private int isBingo;
    /// <summary>
    /// Row of the matched candidate plus one. whichBingoIdex turns it into the board type used for
    /// later smooth stops.
    /// </summary>
    private int isBingoIndex;
    /// <summary>
    /// Special mode of the spin as delivered by specialEvenCallBack. Value 2 forces a random reel
    /// order with the AT icon, 3 shows the S icon, and 1 makes the next continue step run billing.
    /// </summary>
    private int _specialState;
    private int cbb_reward;
    /// <summary>
    /// Stored by saveUINum type 5. The Spin step displays one less than this value, and setUINum
    /// clamps the result at zero.
    /// </summary>
    private int _sBonusCount;
    /// <summary>
    /// Stored by saveUINum type 1. It is shown after a winning third stop and paid as a big win
    /// when the special index is reached with icon 10.
    /// </summary>
    private double _win_money;
    private int _billingIcon;
    private bool IsTest;
    private cs_audio_manager _audio;
    private Action m_state = Action.Non;
    /// <summary>
    /// Reel numbers 1 to 3 that have not been stopped yet this spin. Hold states remove their own
    /// number, and nextStateToDo reads the first remaining entry as the next reel for auto spin.
    /// </summary>
    private List<int> list_palte_step = new List<int>();
    /// <summary>
    /// Random stop order of reels 1 to 3 used in special state 2. It is built once in the Spin step
    /// and consumed from the front by each hold state.
    /// </summary>
    private List<int> list_strongSence_step = new List<int>();
    /// <summary>
    /// Candidate icon ids for the current result, from entries 0 to 2 of the reward row.
    /// plateToMovie removes each one as it is found on a stopped reel.
    /// </summary>
    private List<int> list_bingo_data = new List<int>();
    /// <summary>
    /// True until the first Idle step or first continue message. Either of these plays the opening
    /// movie instead of starting a spin.
    /// </summary>
    private bool isFirst = true;

    /// <summary>
    /// Holds the bonus, super bonus and total amounts between SaveOnBilling and OnBilling, which
    /// runs later when a continue arrives in special state 1.
    /// </summary>
    private struct BillingData
    {
        private double _bonus;
        private double _sbonus;
        private double _totalmoney;

        public double BONUS
        {
            get { return _bonus; }
            set { _bonus = value; }
        }

        public double SBONUS
        {
            get { return _sbonus; }
            set { _sbonus = value; }
        }

        public double TOTALMONEY
        {
            get { return _totalmoney; }
            set { _totalmoney = value; }
        }
    }

    /// <summary>
    /// States of the spin flow run by ChangeStep. Non matches no case there, so a transition to it
    /// only cancels pending coroutines and records the state.
    /// </summary>
    private enum Action
    {
        Idle = 0,
        Spin,
        One_Hold,
        Two_Hold,
        Three_Hold,
        contiune,
        Non = 99
    }

    private BillingData _billing;

    /// <summary>
    /// Set as the last step of Awake. setOtherPlayerState ignores neighbour updates that arrive
    /// before the plate managers exist.
    /// </summary>
    private bool _isPrepare;

    public int Current_bet_level
    {
        get
        {
            return config.BetLevel;
        }
    }

    public bool FULL
    {
        get { return _full; }
    }

    public cs_ngui_tournament_inGame getNguiTournamentInGame
    {
        get { return _cs_ngui_tournament_inGame; }
    }

    public cs_ngui_news getNguiNews
    {
        get { return _cs_ngui_news; }
    }

    public cs_ngui_hint getNguiHint
    {
        get { return _cs_ngui_hint; }
    }

    public cs_ngui_top_bar getNguiTopBar
    {
        get { return _cs_ngui_top_bar; }
    }

    public cs_ngui_player_info getNguiPlayerInfo
    {
        get { return _cs_ngui_player_info; }
    }

    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }

    public cs_ngui_activity_money_rebound getNguiActivityMoneyRebound
    {
        get { return _cs_ngui_activity_money_rebound; }
    }

    public cs_ngui_activity_luckybox getNguiActivityLuckyBox
    {
        get { return _cs_ngui_activity_luckybox; }
    }

    public cs_ngui_pachislot_description getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }

    public cs_ngui_pachislot_meau getPachiSlotMeau
    {
        get { return _pachislot_meau; }
    }

    public cs_ngui_pachiSlot_other_menu getPachiSlotOtherMeau
    {
        get { return _pachiSlotOtherMeau; }
    }

    public cs_ngui_chat getNguiChat
    {
        get { return _cs_ngui_chat; }
    }

    /// <summary>
    /// Static accessor for other components. It logs in debug builds when it is read before Awake
    /// or after OnDestroy.
    /// </summary>
    public static cs_pachiSlot_main getInstance
    {
        get
        {
            if (_instance == null && GameConfig.DEBUG)
            {
                UnityEngine.Debug.LogError("pachislot main instance == null");
            }
            return _instance;
        }
    }

    public int SERVERKEY
    {
        get { return _serverkey; }
        set { _serverkey = value; }
    }

    public int SERVERSTATE
    {
        get { return server_state; }
        set { server_state = value; }
    }

    public bool IsContinueAutoFlag
    {
        get { return isContinueAutoFlag; }
        set { isContinueAutoFlag = value; }
    }
    #endregion

    #region unity function
    /// <summary>
    /// Builds every panel and seat object before any Start runs. It ends by registering this object
    /// as the current proc, setting the instance and raising both prepare flags, so other code sees
    /// a fully wired scene.
    /// </summary>
    private void Awake()
    {
        if (IsTest)
        {
            cs_main.Create();

        }

        // The machine counts as a tournament machine only when its config flag is 1 and tournament
        // play is open in the XML data. Both conditions must hold.
        int _tournament = cs_main.getInstance.getCsPachiSlot.getMachineConfig.isTournament;

        if (_tournament == 1 && cs_xml_data.getInstance.isTournamentOpen())
        {
            _isTournament = true;
        } 

        // Initialises the HOTween engine used below for every delayed callback Sequence. OnDestroy
        // pauses and kills all tweens again.
        HOTween.Init(true, true, true);

        _playerSelfData = cs_player_self_data.getInstance;
        _betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(_playerSelfData.table_Info.game_id, _playerSelfData.TableSlotID);

        // 跑馬燈
        _cs_ngui_news = new cs_ngui_news("slot_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS, true);
        _cs_ngui_news.InGmaeTo("pachislot");


        // 提示文字
        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT, true);


        // 上方功能列
        if (!IsTest)
        {
            _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        }

        if (!IsTest)
        {
            _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);
        }


        // 玩家資訊視窗
        if (!IsTest)
        {
            _cs_ngui_player_info = new cs_ngui_player_info();
        }
        

        if (!IsTest)
        {
            _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);
        }

        

        if (!IsTest)
        {
            _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        }

        if (!IsTest)
        {
            _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);
        }

        // The money rebound and lucky box panels exist only when their activity buttons report
        // state 1. Every later use of them is guarded by a null check.
        if (cs_xml_data.getInstance.getActBtnData(6).getState == 1)
        {
            _cs_ngui_activity_money_rebound = new cs_ngui_activity_money_rebound();
            _cs_ngui_activity_money_rebound.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);
        }

        if (cs_xml_data.getInstance.getActBtnData(8).getState == 1)
        {
            _cs_ngui_activity_luckybox = new cs_ngui_activity_luckybox();
            _cs_ngui_activity_luckybox.create(DefNguiNameID.ACTIVITY_LUCKYBOX, true);
            cs_net_sender.getInstance.sendClientAction(66, 0, 0);
        }

        // 機台操作介面
        _pachislot_meau = new cs_ngui_pachislot_meau();
        _pachislot_meau.create(DefNguiNameID.PACHISLOT_MENU, true);


        // 多人桌
        _pachiSlotOtherMeau = new cs_ngui_pachiSlot_other_menu();
        _pachiSlotOtherMeau.create(DefNguiNameID.PACHISLOT_OTHER_MENU, true);
        _pachiSlotOtherMeau.setOrder(-2f);

        // Creates five slot prefabs. Slot 0 goes under the player's game object, and slots 1 to 4
        // go under consecutive game objects starting at index 1.
        _cs_pachiSlot_manager = new cs_pachiSlot_manager[5];

        //創建出預設SlotGUI  
        string path = "_prefab/sm2/inGame/panel_pachiSlot_kind";
        GameObject _pachiSlot = (GameObject)ResourcesBundleLoader.Load(path);

        // Counts neighbour slots from 1. For each neighbour it chooses the parent object and the
        // info_ panel index, which is one less, so seat 1 maps to info_0 and seat 4 to info_3.
        var otherPlayerCount = 1;
        for (var i = 0; i < 5; ++i)
        {
            var slot = Instantiate(_pachiSlot);
            _cs_pachiSlot_manager[i] = slot.GetComponent<cs_pachiSlot_manager>();
            if (i == 0)
            {
                slot.transform.parent = _pachislot_game[i].transform;
            }
            else
            {
                slot.transform.parent = _pachislot_game[otherPlayerCount].transform;

                // Binding to the neighbour menu happens only when the tournament in-game panel is
                // not used. Tournament machines with the lobby enabled leave
                // otherPlayTargetForNgui unset.
                if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
                {
                    //  當機台為一般社群時 使用 各位置的座位編號 對應至 此PREFAB的ui [ panel_pachiSlot_other_menu ]
                    _pachiSlotOtherMeau.bindFromSeatID(i, otherPlayerCount - 1);    //prefab id 0 - 3

                    var newTarget = "UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_pachiSlot_other_menu(Clone)/info_" + (otherPlayerCount - 1);
                    var xxx = GameObject.Find(newTarget);
                    _cs_pachiSlot_manager[i].otherPlayTargetForNgui = xxx;               //每個[  _cs_pachiSlot_manager  ]對應到該位置的 ngui
                }
                ++otherPlayerCount;
            }
            // Copies the prefab's local scale and position after reparenting. Reparenting alone
            // would keep the world transform and shift the slot.
            slot.transform.localScale = _pachiSlot.transform.localScale;
            slot.transform.localPosition = _pachiSlot.transform.localPosition;
            _cs_pachiSlot_manager[i].bindPachiSlotPrizeManager();
            _cs_pachiSlot_manager[i].seatID = i;
            _cs_pachiSlot_manager[i].uiID = i;
        }

        // The tournament panel is created only when the lobby flag and the tournament machine flag
        // are both set. OnDestroy and changeSize use the same pair of conditions.
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            var tournamentType = cs_main.getInstance.getCsPachiSlot.getMachineConfig.tournamentType;
            _cs_ngui_tournament_inGame = new cs_ngui_tournament_inGame(tournamentType, _playerSelfData.table_Info.game_id);
            _cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
        }

        //賠率顯示
        var getBetID = (int)_playerSelfData.table_Info.getBetID();
        var getSlotID = cs_xml_data.getInstance.getSlotID(getBetID);

        // Chooses the pay-table panel prefab by slot id. Only ids 64 and 73 assign a panel, and
        // the next line calls create on it unconditionally.
        if (getSlotID == 64)
        {
            _cs_ngui_paytable = new cs_ngui_pachislot_description("panel_pachislot_xiyu_description");
        }
        else if (getSlotID == 73)
        {
            _cs_ngui_paytable = new cs_ngui_pachislot_description("panel_pachislot_pili_description");
        }

        _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        _cs_ngui_paytable.createPachiSlotContent();

        // 聊天室
        _cs_ngui_chat = new cs_ngui_chat(true);
        _cs_ngui_chat.create(DefNguiNameID.CHAT, true);

        //下載遊戲的影音檔
        loadPatchData();

        // main_target is the container moved and scaled by mainChangeSize when the screen mode
        // toggles.
        main_target = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)");
        var wheel_pack_seat0 = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/main_target");
        _pachi_plate_manager[0] = new cs_pachi_plate_manager(wheel_pack_seat0);
        _pachi_plate_manager[0].m_seatID = 0;

        // Neighbour reels sit under other_target_1 to other_target_4. Each is shifted right by 300
        // units on tournament machines.
        for (var i = 1; i < 5; ++i)
        {
            var plate_temp = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_target_" + i);
            _pachi_plate_manager[i] = new cs_pachi_plate_manager(plate_temp);
            _pachi_plate_manager[i].m_seatID = i;
            setOtherPlayerPlatePos(_isTournament, plate_temp);
        }

        // Starts the list of unstopped reels as 1, 2, 3 for the first spin. getServerToContinue
        // refills it for later spins.
        list_palte_step.Add(1);
        list_palte_step.Add(2);
        list_palte_step.Add(3);

        // In test mode the reward table is a fixed set of ten rows. Otherwise the slot id derived
        // from the table's bet id selects the reward setting in the XML data before all rows are
        // read.
        dict_rewardData = new Dictionary<int, int[]>();
        if (IsTest)
        {
            var iconA = new[] { 1, 1, 1 };
            var iconB = new[] { 2, 2, 2 };
            var iconC = new[] { 3, 3, 3 };
            var iconD = new[] { 4, 4, 4 };
            var iconE = new[] { 8, 7, 7 };
            var iconF = new[] { 6, 6, 6 };
            var iconG = new[] { 7, 7, 7 };
            var iconH = new[] { 8, 8, 8 };
            var iconI = new[] { 9, 9, 9 };
            var iconJ = new[] { 10, 10, 10 };
            dict_rewardData.Add(1, iconA);
            dict_rewardData.Add(2, iconB);
            dict_rewardData.Add(3, iconC);
            dict_rewardData.Add(4, iconD);
            dict_rewardData.Add(5, iconE);
            dict_rewardData.Add(6, iconF);
            dict_rewardData.Add(7, iconG);
            dict_rewardData.Add(8, iconH);
            dict_rewardData.Add(9, iconI);
            dict_rewardData.Add(10, iconJ);
        }
        else
        {
            var rewardBetID = (int)_playerSelfData.table_Info.getBetID();
            var rewardSlotID = cs_xml_data.getInstance.getSlotID(rewardBetID);
            cs_xml_data.getInstance.setPachiSlotRewardSetting(rewardSlotID);

            dict_rewardData = cs_xml_data.getInstance.getAllPachiSlotRewardData();
        }
        
        // The plate checker receives the same reward table that this class reads, so icon ids from
        // the table and the checker agree.
        _pachi_palte_check = new cs_pachi_plate_check(dict_rewardData);
        _pachi_palte_check.init();

        _billing = new BillingData();

        cs_main.getInstance.getPM.objProcNow = this;
        if (_isTournament)
        {
            // The neighbour menu was created above because seat binding needs it. Tournament
            // machines have no neighbours, so it is destroyed here.
            _pachiSlotOtherMeau.destroy();
        }

        _instance = base.gameObject.GetComponent<cs_pachiSlot_main>();
        cs_main.getInstance.getCsPachiSlot.isPrepare = true;

        _isPrepare = true;
    }

    /// <summary>
    /// Runs after Awake, once the bet data and movie manager can be used.
    /// </summary>
    private void Start()
    {
        _playerSelfData.canGetDayReward = false;

        var mm = cs_main.getInstance;
        mm.getCsHm.start(true);

        // config is assigned before ChangeBestBet. ChangeBestBet returns early and logs if config
        // is still null, so the following null check only adds a second log.
        config = cs_main.getInstance.getCsPachiSlot.BetData;

        if (IsTest)
        {
            uint[] betBaseList = new uint[5] { 5000, 10000, 15000, 20000, 25000 };
            config.SetBetBase(betBaseList);
            config.SetBetLimit((int)100000);
            _playerSelfData.SeatID = 0;
            _playerSelfData.full_show_info.money = 888888;
            _playerSelfData.full_show_info.main_level = 100;
        }
        ChangeBestBet();

        if (config == null)
        {
            UnityEngine.Debug.LogError("cs_pachislot_bet_data is null");
        }

        // Every scene entry starts with auto spin off, whatever state the controller held before.
        cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = false;
        cs_main.getInstance.getCsPachiSlot.isAutoSpin = false;
        _pachislot_meau.initAutoSpinCount(false);

        _pachi_movie_manager.init();

        // Each of the five plate managers shows its initial icons before neighbour records are
        // applied to it.
        for (var i = 0; i < 5; ++i)
        {
            _pachi_plate_manager[i].initIcon();
        }

        //通知所有物件, 包含自己與隔壁桌;
        for (var i = 0; i < 5; ++i)
        {
            // PLAYER NET ID
            var _id = mm.getCsPachiSlot.getNetIdFromSeatId[i];

            // [若收到的ID等於自己的ID]
            if (_id == _playerSelfData.net_id)
            {
                // For the player's own seat it publishes net id, level and 0 under code 1000, then
                // net id and money under code 1001, on the player info subject.
                var listId = new ArrayList();
                listId.Add(_playerSelfData.net_id);
                listId.Add(_playerSelfData.full_show_info.main_level);
                listId.Add(0);
                PlayInfoSubject.Instance.SubjectNotify(1000, listId);

                var list_money = new ArrayList();
                list_money.Add(_playerSelfData.net_id);
                list_money.Add(_playerSelfData.full_show_info.money);
                PlayInfoSubject.Instance.SubjectNotify(1001, list_money);
            }
                // [若收到他人的id不等於0]
            else if (_id != 0)
            {
                // For another seated player, the seat is found again from the net id. The table
                // subject is notified only when the lookup succeeds.
                var seatId = mm.getCsPachiSlot.getSeatIdFromNetId(_id);
                // [若有於seat陣列找到uD等於請求的guest]
                if (seatId != -1)
                {
                    var list_netId = new ArrayList();
                    list_netId.Add(_id);
                    list_netId.Add(seatId);
                    InGameTableSubject.Instance.SubjectNotify(1000, list_netId);
                }

                // The UI id can still be -1. In that case no special-event notice is sent and the
                // seat's reels keep their initial icons.
                var uiId = mm.getCsPachiSlot.getUIIdFromSeatID(seatId);
                if (uiId != -1)
                {
                    // Replays the neighbour's last special event so its panel matches. Status 3, 2
                    // and 1 send codes 1008, 1009 and 1005 with the UI id.
                    var status = mm.getCsPachiSlot.OtherPlayerData[uiId].SPEvent;
                    if (status == 3)
                    {
                        var list_spEven3 = new ArrayList();
                        list_spEven3.Add(uiId);
                        GameStateSubject.Instance.SubjectNotify(1008, list_spEven3);

                    }

                    if (status == 2)
                    {
                        var list_bingo = new ArrayList();
                        list_bingo.Add(uiId);
                        GameStateSubject.Instance.SubjectNotify(1009, list_bingo);
                    }

                    if (status == 1)
                    {
                        var list_fail = new ArrayList();
                        list_fail.Add(uiId);
                        GameStateSubject.Instance.SubjectNotify(1005, list_fail);
                    }

                    // The stored record is decoded into three reel values. It is applied only when
                    // the first value is non-zero.
                    var _key = mm.getCsPachiSlot.OtherPlayerData[uiId].Record;
                    var key = _pachi_plate_manager[uiId].reCodeKey(_key);
                    if (key[0] != 0)
                    {
                        _pachi_plate_manager[uiId].setOtherPlayerPlate(key[0], key[1], key[2]);
                    }
                }
            }
        }


        // A reconnect is resumed only when it was saved for game 12 on the same bet id. Any other
        // saved reconnect is discarded.
        cs_reconnect_data _reconnect_data = cs_main.getInstance.getReConnectData;
        if (_reconnect_data != null && _reconnect_data.isEnableReConnect)
        {
            if (_reconnect_data.lastGameID == 12 &&
                _reconnect_data.lastBetID == _playerSelfData.table_Info.getBetID())
            {
                StartCoroutine(tryBackToReConnectData(_reconnect_data));
            }
            else
            {
                _reconnect_data.DisableReConnect();
            }
        }

        // Sends action 9 to the server. The same action is sent again after each spin from the
        // continue step or resetAT.
        cs_net_sender_pachiSlot.getInstance.sendAction(9, 0,0);

        if (IsTest)
        {
            cs_main.getInstance.getCsPachiSlot.serverToContinue();
        }

        // Light data is initialised only when the XML load has finished. Otherwise an error is
        // logged and the light data stays uninitialised.
        if (cs_xml_data.getInstance.isXMLReadFinish)
        {
            cs_pachi_light_data.instance.Init();
        }
        else
        {
            UnityEngine.Debug.LogError("pachi light xml not ready!");
        }
    }

    /// <summary>
    /// Undoes Awake: it stands the player up and destroys every panel that was created under the
    /// same conditions as in Awake.
    /// </summary>
    private void OnDestroy()
    {
        cs_main.getInstance.getCsPachiSlot.selfStandUp();

        if (!IsTest)
        {
            _cs_ngui_top_bar.destroy();
        }

        if (!IsTest)
        {
            _cs_ngui_player_info.destroy();
        }

        if (!IsTest)
        {
            _cs_ngui_InAppPurchase.destroy();
        }

        _cs_ngui_news.destroy();
        _cs_ngui_hint.destroy();

        _cs_ngui_paytable.destroy();

        _pachislot_meau.destroy();

        // The activity panels may not exist, so they are destroyed only when Awake created them.
        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.destroy();
        }

        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.destroy();
        }

        _cs_ngui_chat.destroy();


        // Uses the same conditions as Awake so that only the neighbour menu or only the tournament
        // panel is destroyed. On tournament machines without the lobby flag, the menu was already
        // destroyed in Awake.
        if(!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
        {
            _pachiSlotOtherMeau.destroy();
        }

        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.destroy();
        }

        cs_main.getInstance.getCsHm.cleatAchClientControlList();
        cs_main.getInstance.getCsMM.checkClearMessage();

        cs_main.getInstance.getCsAudioM.unloadPatchData_pachislot();

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");

        // Clearing the instance before killing tweens makes getInstance return null to any code
        // that runs during teardown.
        _instance = null;

        // Stops every HOTween sequence, including pending delayed callbacks on this object that
        // would otherwise run after it is gone.
        HOTween.Pause();
        HOTween.Kill();

        if (GameConfig.DEBUG) Debug.Log("in game was destroyed");
        
    }

    /// <summary>
    /// Forwards per-frame updates to the tournament timer, player info and chat panels, with null
    /// or config guards matching how they were created.
    /// </summary>
    private void Update()
    {
        if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
        {
            _cs_ngui_tournament_inGame.timeUpdate();
        }

        if (_cs_ngui_player_info != null)
        {
            _cs_ngui_player_info.Update();
        }

        if (_cs_ngui_chat != null)
            _cs_ngui_chat.Update();
    }

    /// <summary>
    /// Runs the marquee timing in fixed steps. In state 1 a message shows for 2000 steps and then
    /// FrameOut is called. In state 2 the gap lasts 250 steps and then the next message is shown.
    /// </summary>
    private void FixedUpdate()
    {
        if (!IsTest)
        {
            _cs_ngui_player_info.FixedUpdate();
        }

        if (!IsTest)
        {
            _cs_ngui_hint.FixedUpdate();
        }

        if (_cs_ngui_activity_money_rebound != null)
        {
            _cs_ngui_activity_money_rebound.FixedUpdate();
        }

        if (_cs_ngui_activity_luckybox != null)
        {
            _cs_ngui_activity_luckybox.FixedUpdate();
        }

        switch (_cs_ngui_news.State)
        {
            case 0:
                break;
            case 1:
                // The check before incrementing stops the counter at the limit, so FrameOut runs
                // once even if the state stays 1.
                if (_cs_ngui_news.ShowFrame >= 2000)
                    break;

                _cs_ngui_news.ShowFrame++;

                if (_cs_ngui_news.ShowFrame >= 2000)
                    _cs_ngui_news.FrameOut();
                break;
            case 2:
                // Same guard for the gap: ShowNextNews fires once, when the counter reaches 250.
                if (_cs_ngui_news.ShowFrame >= 250)
                    break;

                _cs_ngui_news.ShowFrame++;

                if (_cs_ngui_news.ShowFrame >= 250)
                    _cs_ngui_news.ShowNextNews();
                break;
        }

        if (_cs_ngui_chat != null)
        {
            _cs_ngui_chat.FixedUpdate();

            // Consumes the chat manager's shine flag so the chat button animation starts once per
            // new message.
            if (cs_main.getInstance.getChatMgr.IsIconShine)
            {
                _cs_ngui_chat.callChatBtnShine();
                cs_main.getInstance.getChatMgr.IsIconShine = false;
            }
        }
    }
    #endregion

    #region global function
    /// <summary>
    /// 遊戲流程主軸
    /// </summary>
    /// <param name="step">玩法的那個 狀態</param>
    /// <returns></returns>
    private IEnumerator ChangeStep(Action step)
    {
        // Cancels pending coroutines such as delayTime, so a manual press and an auto-spin timer
        // cannot both advance the flow.
        StopAllCoroutines();
        m_state = step;

        switch (m_state)
        {
            case Action.Idle:
                // The first Idle only plays the opening movie. Every later Idle lets the movie
                // manager update the flow key from the winning icon and reward, then starts the
                // spin at once.
                if (isFirst)
                {
                    _pachi_movie_manager.MainOpen();
                    isFirst = false;
                }
                else
                {
                    var successIcon = this.successIcon;
                    _serverkey = _pachi_movie_manager.checkSpecialEven(_serverkey, successIcon, cbb_reward);
                    m_state = Action.Spin;

                    base.StartCoroutine(ChangeStep(Action.Spin));
                }
                break;
            case Action.Spin:
                // Starts the spin movie and the player's reels, shows the bonus game count, and
                // loops the spin sound until the third stop in plateToMovie stops it.
                _pachi_movie_manager.playMovie(0);
                _pachi_plate_manager[0].Spin();
                setUINum(5, _sBonusCount - 1);

                playSound("au_sl_02", true);

                if (_specialState == 2)
                {
                    // Builds a random order of reels 1 to 3 once per spin. The loop draws two
                    // times from the shrinking list, and the last entry is appended. For example,
                    // j=1 takes 2 from [1,2,3], then j=0 takes 1 from [1,3], giving 2, 1, 3.
                    if (list_strongSence_step.Count == 0)
                    {
                        int count = 0;
                        List<int> indexList = new List<int> { 1, 2, 3 };
                        for (int i = 0, _count = indexList.Count - 1; i < _count; i++)
                        {
                            int j = UnityEngine.Random.Range(0, 3 - count);
                            list_strongSence_step.Add(indexList[j]);
                            indexList.Remove(indexList[j]);
                            count++;
                        }
                        list_strongSence_step.Add(indexList[0]);
                    }

                    // Places the alpha movie over the first forced reel, using a zero-based reel
                    // position.
                    var startIndex = list_strongSence_step[0];
                    _pachi_movie_manager.setAlphaMoviePosition(startIndex - 1, plate_step);
                }

                // With movie type 0 the buttons are prepared immediately. For other types this
                // step does not call nextPrepareBoxColliderState.
                if (_pachi_movie_manager.Type == 0)
                {
                    nextPrepareBoxColliderState();
                }
               
                break;
            case Action.One_Hold:
                // Reel 1 leaves the unstopped list, and plate_step records how many reels are now
                // stopped. The branches below depend on that count, not on which reel this is.
                list_palte_step.Remove(1);

                plate_step++;

                // In special state 2 the front forced reel is consumed, and the AT effects play on
                // reel 0.
                if (_specialState == 2)
                {
                    var endIndex = list_strongSence_step[0];
                    list_strongSence_step.Remove(endIndex);

                    _pachi_movie_manager.playAlphaMovie(1, 0, plate_step);
                    _pachislot_meau.playATIcon(0, 0.4f);
                    _pachislot_meau.showATEffect(0, 0.4f);
                }

                if (plate_step == 1)
                {
                    // First stop: with isBingo 0 or 1 the reel just stops. With 2 it decelerates
                    // onto the first candidate icon with board type 2.
                    if (isBingo == 0)
                    {
                        _pachi_plate_manager[0].Stop(0);
                    }
                    else if (isBingo == 1)
                    {
                        _pachi_plate_manager[0].Stop(0);
                    }
                    else if (isBingo == 2)
                    {
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(0, temp, 2);
                        _pachi_plate_manager[0].smoothStop(0, temp, 2, false);
                    }
                }

                if (plate_step == 2)
                {
                    if (isBingo == 0)
                    {
                        _pachi_plate_manager[0].Stop(0);
                    }
                    else if (isBingo == 2)
                    {
                        // Second stop with a matched candidate: the board type comes from the row
                        // matched on the first stop, so row 0 gives type 3.
                        var _bingoDataIndex = whichBingoIdex();
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(0, temp, _bingoDataIndex);
                        _pachi_plate_manager[0].smoothStop(0, temp, _bingoDataIndex, false);
                    }
                }

                if (plate_step == 3)
                {
                    // Last stop with no server bingo: the checker looks at the other two reels for
                    // a possible line. If it finds none, the reel stops plainly. If it finds one,
                    // the candidates go to setCheatIndexL and the reel decelerates onto
                    // successIcon.
                    if (isBingo == 0)
                    {
                        var _list = _pachi_plate_manager[0].getAllPlate();
                        var _listNow = _pachi_palte_check.getPlateIconIsBingo(_list, 1, 2);
                        if (_listNow.Count == 0)
                            _pachi_plate_manager[0].Stop(0);
                        else
                        {
                            _pachi_plate_manager[0].setCheatIndexL(_listNow);
                            _pachi_plate_manager[0].smoothStop(0, string.Empty + successIcon, 1, true);
                        }
                    }
                    else if (isBingo == 2)
                    {
                        var _bingoDataIndex = whichBingoIdex();
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(0, temp, _bingoDataIndex);
                        _pachi_plate_manager[0].smoothStop(0, temp, _bingoDataIndex, false);
                    }
                }

                break;
            case Action.Two_Hold:
                list_palte_step.Remove(2);
                plate_step++;

                if (_specialState == 2)
                {
                    var endIndex = list_strongSence_step[0];
                    list_strongSence_step.Remove(endIndex);

                    _pachi_movie_manager.playAlphaMovie(1, 1, plate_step);
                    _pachislot_meau.playATIcon(1, 0.4f);
                    _pachislot_meau.showATEffect(1, 0.4f);
                }

                if (plate_step == 1)
                {
                    if (isBingo == 0)
                    {
                        _pachi_plate_manager[0].Stop(1);
                    }
                    else if (isBingo == 1)
                    {
                        _pachi_plate_manager[0].Stop(1);
                    }
                    else if (isBingo == 2)
                    {
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(1, temp, 2);
                        _pachi_plate_manager[0].smoothStop(1, temp, 2, false);
                    }
                }

                if (plate_step == 2)
                {
                    if (isBingo == 0)
                    {
                        _pachi_plate_manager[0].Stop(1);
                    }
                    else if (isBingo == 2)
                    {
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(1, temp, 2);
                        _pachi_plate_manager[0].smoothStop(1, temp, 2, false);
                    }
                }

                if (plate_step == 3)
                {
                    if (isBingo == 0)
                    {
                        var _list = _pachi_plate_manager[0].getAllPlate();
                        // For this reel the checker tests the middle row and the upper and lower
                        // rows on reels 0 and 2. Three -1 values mean no middle candidate.
                        var getBingoforMiddle = _pachi_palte_check.getPlateIconIsBingoForMiddle(_list, 0, 2);
                        var getBingoforUpOrDown = _pachi_palte_check.getPlateUpDownIconIsBingo(_list, 0, 2);
                        if (getBingoforMiddle[0] == -1 &&
                            getBingoforMiddle[1] == -1 &&
                            getBingoforMiddle[2] == -1)
                        {
                            if (getBingoforUpOrDown.Count == 0)
                                _pachi_plate_manager[0].Stop(1);
                            else
                            {
                                // The first up or down entry gives the icon at index 0 and the
                                // board type at index 1 for the smooth stop.
                                var boardType = getBingoforUpOrDown[0][1];
                                var temp = string.Empty + getBingoforUpOrDown[0][0];
                                _pachi_plate_manager[0].setCheatIndex(temp);
                                _pachi_plate_manager[0].smoothStop(1, temp, boardType, true);
                            }
                        }
                        else
                        {
                            var tttStatus = string.Empty + getBingoforMiddle[0];
                            _pachi_plate_manager[0].setCheatIndexForMiddle(getBingoforMiddle, getBingoforUpOrDown);
                            _pachi_plate_manager[0].smoothStop(1, tttStatus, 2, true);
                        }
                    }
                    else if (isBingo == 2)
                    {
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(1, temp, 2);
                        _pachi_plate_manager[0].smoothStop(1, temp, 2, false);
                    }
                }

                break;
            case Action.Three_Hold:
                // Mirrors the reel 1 logic for reel index 2, using reels 0 and 1 for the last-stop
                // check and setCheatIndexR.
                list_palte_step.Remove(3);
                plate_step++;

                if (_specialState == 2)
                {
                    var endIndex = list_strongSence_step[0];
                    list_strongSence_step.Remove(endIndex);

                    _pachi_movie_manager.playAlphaMovie(1, 2, plate_step);
                    _pachislot_meau.playATIcon(2, 0.4f);
                    _pachislot_meau.showATEffect(2, 0.4f);
                }

                if (plate_step == 1)
                {
                    if (isBingo == 0)
                    {
                        _pachi_plate_manager[0].Stop(2);
                    }
                    else if (isBingo == 1)
                    {
                        _pachi_plate_manager[0].Stop(2);
                    }
                    else if (isBingo == 2)
                    {
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(2, temp, 2);
                        _pachi_plate_manager[0].smoothStop(2, temp, 2, false);
                    }
                }

                if (plate_step == 2)
                {
                    if (isBingo == 0)
                    {
                        _pachi_plate_manager[0].Stop(2);
                    }
                    else if (isBingo == 2)
                    {
                        var _bingoDataIndex = whichBingoIdex();
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(2, temp, _bingoDataIndex);
                        _pachi_plate_manager[0].smoothStop(2, temp, _bingoDataIndex, false);

                    }
                }

                if (plate_step == 3)
                {
                    if (isBingo == 0)
                    {
                        var _list = _pachi_plate_manager[0].getAllPlate();
                        var _listNow = _pachi_palte_check.getPlateIconIsBingo(_list, 0, 1);
                        if (_listNow.Count == 0)
                            _pachi_plate_manager[0].Stop(2);
                        else
                        {
                            _pachi_plate_manager[0].setCheatIndexR(_listNow);
                            _pachi_plate_manager[0].smoothStop(2, string.Empty + successIcon, 1, true);
                        }
                    }
                    else if (isBingo == 2)
                    {
                        var _bingoDataIndex = whichBingoIdex();
                        var temp = string.Empty + list_bingo_data[0];
                        _pachi_plate_manager[0].checkSpeed(2, temp, _bingoDataIndex);
                        _pachi_plate_manager[0].smoothStop(2, temp, _bingoDataIndex, false);
                    }
                }

                break;
            // End of spin. The delayed resets are timed to match the delays used in
            // getServerToContinue, and only non-special-2 spins send action 9 here because resetAT
            // sends it for special state 2.
            case Action.contiune:
                if (_specialState == 2)
                {
                    delayResetAT(0.5f);
                }
                else if (_specialState == 3)
                {
                    delayResetSIcon(0.7f);
                }

                _pachislot_meau.checkBonusLight();

                _pachislot_meau.showReplay(false);
                _pachislot_meau.showStart(false);

                if (_specialState != 2)
                {
                    cs_net_sender_pachiSlot.getInstance.sendAction(9, 0, 0);
                }

                if (IsTest)
                {
                    getServerToContinue(_serverkey, 4);
                }
                break;
        }
        yield break;
    }

    /// <summary>
    /// 競賽機台時 將他人盤面往右移
    /// </summary>
    /// <param name="_isOpen"></param>
    /// <param name="_go"></param>
    private void setOtherPlayerPlatePos(bool _isOpen, GameObject _go)
    {
        // Keeps the current x and adds 300 only when _isOpen is true, leaving y and z unchanged.
        var x = _go.transform.localPosition.x;
        if (_isOpen)    x = _go.transform.localPosition.x + 300.0f;
        _go.transform.localPosition = new Vector3(x, _go.transform.localPosition.y, _go.transform.localPosition.z);
    }
    
    /// <summary>
    /// 下載遊戲的影音檔
    /// </summary>
    private void loadPatchData()
    {
        // Audio is loaded only outside test mode. _audio is assigned only here, so every sound
        // helper stays silent when it is null.
        cs_g_assetbundle_manager _am = cs_main.getInstance.getCsAM;
        if (_am != null)
        {
            if (!IsTest)
            {
                int getBetID = (int)_playerSelfData.table_Info.getBetID();
                int getSlotID = cs_xml_data.getInstance.getSlotID(getBetID);
                // The movie name list for the slot id decides which clips are loaded from the
                // music patch, and the theme name selects the sound setting.
                cs_pachislot_moviename _data = new cs_pachislot_moviename(getSlotID);
                List<string> _musicList = _data.MOVIENAME;
                string _dataName = cs_xml_data.getInstance.getSlotData(getSlotID).getThemeName;
                cs_xml_data.getInstance.setPachiSlotSoundSetting(_dataName);
                cs_main.getInstance.getCsAudioM.loadPatchData_pachislot(_am.data_buffer.getMusicPatch, _musicList);
                _audio = cs_main.getInstance.getCsAudioM;
            }

            // The asset bundle buffer is cleared in both modes once its data has been handed over.
            _am.clearBuffer();
        }
    }
    #endregion

    #region button function
    // 最下方的功能表 來自於 cs_ngui_pachislot_meau
    public void specialEvenCallBack(int _special_state, int _specialchangeIdex)
    {
        // Called from the menu. _specialIndex is the plate_step at which
        // nextPrepareBoxColliderState closes the AT icon and may pay out.
        _specialState = _special_state;
        _specialIndex = _specialchangeIdex;

        if (_specialState == 2)
        {
            //開啟AT橘色按鈕
            _pachislot_meau.showATIcon();
        }
        else if (_specialState == 3)
        {
            // The big-spin number comes from the movie manager for the current flow key. Entry 0
            // of its reward row is the icon shown and later checked on the reels.
            bigSpinNo = _pachi_movie_manager.getBigSpinIcon(_serverkey);
            int bigSpinIcon = dict_rewardData[bigSpinNo][0];
            _pachislot_meau.showSIcon(bigSpinIcon);
        }

    }
    #region Bonuns battun

    /// <summary>
    /// Bonus button entry point that jumps straight to the continue step.
    /// </summary>
    public void nextAction()
    {
        StartCoroutine(ChangeStep(Action.contiune));
    }

    #endregion

    #region Spin battun
    /// <summary>
    /// 下個階段的按鈕模式
    /// </summary>
    public void nextPrepareBoxColliderState()
    {
        //特殊事件 重置AT icon
        if (plate_step == _specialIndex)
        {
            _pachislot_meau.closeATIcon();
            _pachi_movie_manager.stopAlphaMovie();
            delayResetSIcon(0.5f);
            if (successIcon == 10)
            {
                OnGetMoney(_win_money, 4, 3);
                cs_main.getInstance.getCsPachiSlot.isAutoSpin = false;
                cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = false;
                _pachislot_meau.initAutoSpinCount(false);
            }
        }

        // Prepares the buttons for the state that ChangeStep just entered. In auto spin it also
        // schedules the next state.
        switch (m_state)
        {
            case Action.Idle:
                if (cs_main.getInstance.getCsPachiSlot.isAutoSpin)
                {
                    _pachislot_meau.continueBtnState();
                }
                break;
            case Action.Spin:
                _pachislot_meau.setBtnAutoCollider(true);
                _pachislot_meau.setBetBtnColor();
                
                var serverState = 0;
                // Manual play in special state 2 marks all three reel buttons.
                if (_specialState == 2 && !cs_main.getInstance.getCsPachiSlot.isAutoSpin)
                {
                    _pachislot_meau.setBtnBoxMarkColor(1, true);
                    _pachislot_meau.setBtnBoxMarkColor(2, true);
                    _pachislot_meau.setBtnBoxMarkColor(3, true);
                }

                if (cs_main.getInstance.getCsPachiSlot.isAutoSpin)
                {
                    // Auto spin picks the next stop. It uses reel 1 after 0.5 seconds in the check
                    // state, the front forced reel in special state 2, or reel 1 otherwise.
                    // AutoSpinDelayFrame is passed to WaitForSeconds as the delay.
                    if (server_state == BonusCheck)
                    {
                        _pachislot_meau.setMaxBtnVisible(true);
                        StartCoroutine(delayTime(Action.One_Hold, 0.5f));
                    }
                    else if (_specialState == 2)
                    {
                        serverState = list_strongSence_step[0];

                        var nextAction = Action.Non;
                        if (serverState == 1)
                        {
                            nextAction = Action.One_Hold;
                        }
                        else if (serverState == 2)
                        {
                            nextAction = Action.Two_Hold;
                        }
                        else if (serverState == 3)
                        {
                            nextAction = Action.Three_Hold;
                        }
                        float autoDelay = cs_main.getInstance.getCsPachiSlot.AutoSpinDelayFrame;
                        StartCoroutine(delayTime(nextAction, autoDelay));

                    }
                    else
                    {
                        float autoDelay = cs_main.getInstance.getCsPachiSlot.AutoSpinDelayFrame;
                        StartCoroutine(delayTime(Action.One_Hold, autoDelay));
                        _pachislot_meau.setBtnBoxColor(1);
                        _pachislot_meau.setBtnBoxColor(2);
                        _pachislot_meau.setBtnBoxColor(3);
                    }

                    // Outside special state 2, the three button colours are refreshed 0.2 seconds
                    // later through delayBtnColor.
                    if (_specialState != 2)
                    {
                        delayBtnColor(1);
                        delayBtnColor(2);
                        delayBtnColor(3);
                    }
                }
                else
                {
                    _pachislot_meau.closeAutoBtn();

                    // Manual special state 2 enables only the forced reel's button plus the
                    // run-all button. It returns early and skips the colour refresh at the end of
                    // this method.
                    if (_specialState == 2)
                    {
                        serverState = list_strongSence_step[0];
                        _pachislot_meau.setBtnBoxCollider(serverState, true);
                        _pachislot_meau.setBtnAllRunCollider(true);

                        return;
                    }


                    // Without the check state all three reel buttons and run-all are enabled. In
                    // the check state only the max button is shown.
                    if (server_state != BonusCheck)
                    {
                        _pachislot_meau.setBtnBoxCollider(1, true);
                        _pachislot_meau.setBtnBoxCollider(2, true);
                        _pachislot_meau.setBtnBoxCollider(3, true);
                        _pachislot_meau.setBtnAllRunCollider(true);
                    }

                    if (server_state == BonusCheck)
                        _pachislot_meau.setMaxBtnVisible(true);

                }

                if (!cs_main.getInstance.getCsPachiSlot.isAutoSpin)
                {
                    _pachislot_meau.setBtnBoxColor(1);
                    _pachislot_meau.setBtnBoxColor(2);
                    _pachislot_meau.setBtnBoxColor(3);
                }
                break;
            // After a stop plateToMovie evaluates the reels using the stop count. In special state
            // 3 the S icon animates on the matching reel index.
            case Action.One_Hold:
                plateToMovie(plate_step);

                if (_specialState == 3)
                {
                    var bigSpinIcon = dict_rewardData[bigSpinNo][0];
                    _pachislot_meau.playSIcon(0, bigSpinIcon, isBigSpinBingo);
                }

                // Movie type 0 moves on immediately. Other types do not call setAllStateBtnEnable
                // from here.
                if (_pachi_movie_manager.Type == 0)
                {
                    setAllStateBtnEnable();
                }
                break;
            case Action.Two_Hold:
                plateToMovie(plate_step);
                if (_specialState == 3)
                {
                    var bigSpinIcon = dict_rewardData[bigSpinNo][0];
                    _pachislot_meau.playSIcon(1, bigSpinIcon, isBigSpinBingo);
                }

                if (_pachi_movie_manager.Type == 0)
                {
                    setAllStateBtnEnable();
                }
                break;
            case Action.Three_Hold:
                plateToMovie(plate_step);

                if (_specialState == 3)
                {
                    var bigSpinIcon = dict_rewardData[bigSpinNo][0];
                    _pachislot_meau.playSIcon(2, bigSpinIcon, isBigSpinBingo);
                }

                if (_pachi_movie_manager.Type == 0)
                {
                    setAllStateBtnEnable();
                }

                // After the third stop in the check state, the max button is hidden again.
                if (server_state == BonusCheck)
                {
                    _pachislot_meau.setMaxBtnVisible(false);
                }

                break;
            case Action.contiune:
                _pachislot_meau.continueBtnState();
                cs_main.getInstance.getCsHm.showDelayHint();
                break;
        }
    }

    /// <summary>
    /// 檢查現場 點的狀態 並決定哪些button要啟動
    /// </summary>
    public void setAllStateBtnEnable()
    {
        // Only manual, non-check, non-special-2 play re-enables the buttons of the reels still
        // listed in list_palte_step.
        if (server_state != BonusCheck && !cs_main.getInstance.getCsPachiSlot.isAutoSpin && _specialState != 2)
        {
            for (var i = 0; i < list_palte_step.Count; ++i)
            {
                var _btn_step = list_palte_step[i];
                _pachislot_meau.setBtnBoxCollider(_btn_step, true);
            }
        }

        if (server_state == BonusCheck && !cs_main.getInstance.getCsPachiSlot.isAutoSpin)
        {
            _pachislot_meau.setMaxBtnVisible(true);
        }

        if (server_state != BonusCheck && !cs_main.getInstance.getCsPachiSlot.isAutoSpin)
        {
            _pachislot_meau.setBtnAllRunCollider(true);
        }

        // With reels still spinning, nextStateToDo picks or schedules the next stop. After the
        // third stop, the flow moves to continue, and icon 10 turns auto spin off first.
        if (plate_step < 3)
        {
            nextStateToDo();
        }


        if (!cs_main.getInstance.getCsPachiSlot.isAutoSpin && _specialState != 2)
        {
            _pachislot_meau.setBtnBoxColor(1);
            _pachislot_meau.setBtnBoxColor(2);
            _pachislot_meau.setBtnBoxColor(3);

        }
        if (plate_step == 3)
        {
            if (successIcon == 10)
            {
                cs_main.getInstance.getCsPachiSlot.isAutoSpin = false;
            }

            StartCoroutine(ChangeStep(Action.contiune));
        }

    }

    /// <summary>
    /// Picks the lowest unstopped reel, for example [1,3] gives One_Hold, or continue when none are
    /// left. In auto spin it schedules that state, or the front forced reel in special state 2.
    /// </summary>
    private void nextStateToDo()
    {
        Action nextAction = Action.Non;
        var nextState = 0;
        if (list_palte_step.Count > 0)
        {
            nextState = list_palte_step[0];
            if (nextState == 1)
            {
                nextAction = Action.One_Hold;
            }
            else if (nextState == 2)
            {
                nextAction = Action.Two_Hold;
            }
            else if (nextState == 3)
            {
                nextAction = Action.Three_Hold;
            }
        }
        else
        {
            nextAction = Action.contiune;
        }

        // For special state 2, with a reel left, the alpha movie restarts and moves to the next
        // forced reel.
        if (_specialState == 2 && nextState > 0)
        {
            var posIdex = list_strongSence_step[0] - 1;
            _pachi_movie_manager.playAlphaMovie(0, 0, 0);
            _pachi_movie_manager.setAlphaMoviePosition(posIdex, plate_step);
        }

        if (cs_main.getInstance.getCsPachiSlot.isAutoSpin)
        {
            if (server_state == BonusCheck)
            {
                StartCoroutine(delayTime(nextAction, 0.5f));
            }
            else if (_specialState == 2)
            {
                var serverState = list_strongSence_step[0];

                var nextAction2 = Action.Non;
                if (serverState == 1)
                {
                    nextAction2 = Action.One_Hold;
                }
                else if (serverState == 2)
                {
                    nextAction2 = Action.Two_Hold;
                }
                else if (serverState == 3)
                {
                    nextAction2 = Action.Three_Hold;
                }
                float autoDelay = cs_main.getInstance.getCsPachiSlot.AutoSpinDelayFrame;
                StartCoroutine(delayTime(nextAction2, autoDelay));
            }
            else
            {
                float autoDelay = cs_main.getInstance.getCsPachiSlot.AutoSpinDelayFrame;
                StartCoroutine(delayTime(nextAction, autoDelay));
            }
        }
        else
        {
            // Manual play only re-enables the next forced reel here. The other buttons were set in
            // setAllStateBtnEnable.
            if (server_state != BonusCheck)
            {
                if (_specialState == 2)
                {
                    var serverState = list_strongSence_step[0];
                    _pachislot_meau.setBtnBoxCollider(serverState, true);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 當轉輪有版子到運動媒體時會被執行,主要檢查有無可中獎圖方
    /// </summary>
    /// <param name="_plateArrow">目前運動方向 (左右中方向(1 2 3))</param>
    private void plateToMovie(int _plateArrow)
    {
        // _plateArrow is the number of reels stopped so far, not a reel index. The reel index for
        // the first two stops comes from m_state instead.
        var _status = -1;
        
        // After the third stop the spin sound stops and the whole plate is checked for a line of
        // successIcon. A line lights the icon, colours the winning cells and shows _win_money.
        if (_plateArrow == 3)
        {
            if (_audio != null)
            {
                _audio.stopPachiSlotEffectSound("au_sl_02");
            }

            var _list = _pachi_plate_manager[0].getAllPlate();
            
            var result = _pachi_palte_check.checkPlateIsBingo(_list, successIcon);
            if (result)
            {
                // Big-spin success is re-decided here by comparing the big-spin number with the
                // winning icon.
                if (bigSpinNo == successIcon)
                {
                    isBigSpinBingo = true;
                }
                else
                {
                    isBigSpinBingo = false;
                }
                int[] _icons = _pachi_palte_check.bingo_line;
                _pachi_plate_manager[0].bingoTweenColor(_icons);
                int icon = successIcon;
                _pachislot_meau.showIconLight(icon);
                _status = 0;
                setUINum(1, 0, _win_money);

            }
            else
            {
                isBigSpinBingo = false;
                _status = -1;
            }

            // A line when the server sent isBingo 0 logs a warning and switches auto spin off.
            if (isBingo == 0 && result)
            {
                UnityEngine.Debug.LogWarning("盤列組合顯示有問題... ");
                cs_main.getInstance.getCsPachiSlot.isAutoSpin = false;
                cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = false;
            }

            _pachislot_meau.showBetLightAni();

            // Reports the final plate key to the server as action 4.
            var _key = _pachi_plate_manager[0].getAllPlateKey();
            cs_net_sender_pachiSlot.getInstance.sendAction(4, _key, 0);
        }
        else
        {
            var _pla = 0;
            if (m_state == Action.One_Hold)
            {
                _pla = 0;
            }
            else if (m_state == Action.Two_Hold)
            {
                _pla = 1;
            }
            else if (m_state == Action.Three_Hold)
            {
                _pla = 2;
            }

            // Takes the first candidate icon found on the stopped reel. Its row is saved in the
            // checker, and the candidate is removed so later stops test the remaining ones.
            for (int i = 0; i < list_bingo_data.Count; i++)
            {
                var _id = string.Empty + list_bingo_data[i];
                _status = _pachi_plate_manager[0].checkBingoPlate(_pla, _id);
                if (_status > -1)
                {
                    _pachi_palte_check.setPlateData(_pla, _status, _id);
                    list_bingo_data.RemoveAt(i);
                    break;
                }
            }


            if (_plateArrow == 1)
            {
                if (_status > -1)
                {
                    // On the first stop a found candidate turns isBingo 1 or 2 into 2 and stores
                    // row + 1. A miss drops the front candidate and sets isBingo to 0.
                    if (isBingo == 1 || isBingo == 2)
                    {
                        isBingo = 2;
                        isBingoIndex = _status + 1;
                    }
                    else
                    {
                        isBingo = 0;
                    }
                }
                else
                {
                    //移除資料往的下一個資訊用..
                    if (list_bingo_data.Count > 0)
                        list_bingo_data.RemoveAt(0);
                    else
                        UnityEngine.Debug.LogWarning("list_bingo_data count is zero!!!");
                    isBingo = 0;
                }

                // In special state 3 the big-spin icon on the first reel marks a possible big-spin
                // win.
                if (_specialState == 3)
                {
                    var bigSpinIcon = string.Empty + dict_rewardData[bigSpinNo][0];
                    var _bigSpinStatus = _pachi_plate_manager[0].checkBingoPlate(_pla, bigSpinIcon);
                    if (_bigSpinStatus > -1)
                    {
                        isBigSpinBingo = true;
                    }
                }
            }
            else if (_plateArrow == 2)
            {
                // On the second stop the big-spin flag is kept only if its icon is also on this
                // reel.
                if (isBigSpinBingo)
                {
                    var bigSpinIcon = string.Empty + dict_rewardData[bigSpinNo][0];
                    var _bigSpinStatus = _pachi_plate_manager[0].checkBingoPlate(_pla, bigSpinIcon);
                    if (_bigSpinStatus == -1)
                    {
                        isBigSpinBingo = false;
                    }
                }
            }

            // When every candidate is used up, entry 2 of the winning reward row is added back.
            // The method returns without playing a stop movie.
            if (list_bingo_data.Count == 0)
            {
                list_bingo_data.Add(dict_rewardData[successIcon][2]);
                return;
            }
        }

        //如果連線失敗
        if (isBingo == 0)
        {
            // On a non-bingo spin the movie manager first replaces the flow key. In both cases the
            // movie for the current stop count plays.
            _serverkey = _pachi_movie_manager.getPahciSlotOneHoldNotBingoKey(_serverkey);
            var type = _plateArrow;
            _pachi_movie_manager.playMovie(type);
        }
        else
        {
            var type = _plateArrow;
            _pachi_movie_manager.playMovie(type);
        }
    }

    /// <summary>
    /// Maps isBingoIndex to a board type in reverse: 1 gives 3, 2 gives 2, 3 gives 1, and anything
    /// else gives 0.
    /// </summary>
    private int whichBingoIdex()
    {
        var temp = 0;
        if (isBingoIndex == 1)
        {
            temp = 3;
        }
        else if (isBingoIndex == 2)
        {
            temp = 2;
        }
        else if (isBingoIndex == 3)
        {
            temp = 1;
        }
        return temp;
    }

    /// <summary>
    /// 檢查icon運動媒體是否存在
    /// </summary>
    /// <param name="_data">icon運動媒體相關資訊</param>
    /// <returns></returns>
    private string checkShowIconMovie(string[] _data){
		// Returns the first entry equal to "1" to "4", or "-1" when none matches or the array is
		// empty.
		string _result = "-1";
		for(int i = 0;i<_data.Length;++i){
			if(_data[i].Equals("1")||_data[i].Equals("2")||_data[i].Equals("3")||_data[i].Equals("4")){
				_result = _data[i];
				return _result;
			}
		}
		return _result;
	}

    /// <summary>
    /// 延遲播放下一個動作
    /// </summary>
    /// <param name="_action">下一個動作</param>
    /// <param name="_delay">延遲時間</param>
    /// <returns></returns>
    private IEnumerator delayTime(Action _action, float _delay)
    {
        // The target state runs only after the delay, and ChangeStep cancels any other pending
        // transitions when it starts.
        yield return new WaitForSeconds(_delay);

        StartCoroutine(ChangeStep(_action));
    }
    #endregion

    #region void function

    /// <summary>
    /// Current flow key from the server. It is passed to and updated by the movie manager during
    /// the spin.
    /// </summary>
    private int _serverkey = 1;
    /// <summary>
    /// -1 means no special stop index. It is reset to -1 on every continue.
    /// </summary>
    private int _specialIndex = -1;
    int successIcon;
    /// <summary>
    /// Last server state. It selects the music, the check-state button handling and the clearUINum
    /// skip.
    /// </summary>
    int server_state;
    /// <summary>
    /// 從cs_net_reciver_pachiSlot 接收來自server的訊息 繼續按下按鈕
    /// </summary>
    /// <param name="_icon">目前獲得的赤圖案,作為result判斷 </param>
    /// <param name="_server_state">server 目前的狀態</param>
    public void getServerStateMessage(int _icon, int _server_state, int _bingo, int _flow, int _cbb_reward = 0)
    {
        // Each spin result reloads three candidate icons from the winning row and resets the stop
        // count before ChangeStep(Idle) starts the spin.
        successIcon = _icon;
        list_bingo_data.Clear();
        list_bingo_data.Add(dict_rewardData[successIcon][0]);
        list_bingo_data.Add(dict_rewardData[successIcon][1]);
        list_bingo_data.Add(dict_rewardData[successIcon][2]);
        server_state = _server_state;
        isBingo = _bingo;
        _serverkey = _flow;                                         // _serverkey 表示目前flow
        cbb_reward = _cbb_reward;
        
        plate_step = 0;

        if (GameConfig.DEBUG) Debug.Log("server回傳目前的flow: " + _flow);
        
        _pachislot_meau.checkSpinEnable();
        _pachi_plate_manager[0].resetTweenColor();
        _pachislot_meau.resetIconLight();

        _pachislot_meau.checkBonusLight();
        _pachislot_meau.checkReplayLight();

        _pachislot_meau.showStart(true);

        // Music is re-chosen from the new server state. playMusic does not restart the track when
        // it is unchanged.
        playMusic();

        StartCoroutine(ChangeStep(Action.Idle));
    }

    // 服務器返回 SERVER STATE 時呼叫
    public void getServerToContinue(int _key, int _s_state)
    {
        // The first message plays the opening movie and resets the spin lists. Later messages act
        // only while the flow waits in continue.
        server_state = _s_state;

        _pachislot_meau.setBetBoxCollider(true);
        _pachislot_meau.setBetBtnColor();

        if (isFirst)
        {
            _pachislot_meau.setBtnAutoCollider(true);
            if (GameConfig.DEBUG) Debug.Log("播放STANDBY動畫...");
            m_state = Action.Idle;
            _serverkey = _key;
            _pachi_movie_manager.MainOpen();

            //clear state
            list_palte_step.Clear();
            list_palte_step.Add(1);
            list_palte_step.Add(2);
            list_palte_step.Add(3);
            isBigSpinBingo = false;
            bigSpinNo = 0;
            _pachi_palte_check.clearBigSpinPlateData();

            isFirst = false;
            playMusic();
        }
        else if (m_state == Action.contiune)
        {
            // Special state 1 runs billing with the amounts stored earlier by SaveOnBilling.
            if (_specialState == 1)
            {
                OnBilling();
            }

            if (GameConfig.DEBUG) Debug.Log("播放contiune動畫...");
            int _movie_contiune = 4;

            _pachi_movie_manager.playMovie(_movie_contiune);

            // For icon 5 the G count tweens to cbb_reward over the continue movie's duration minus
            // 0.1 seconds.
            if (successIcon == 5)
            {
                float time = _pachi_movie_manager.Type_Duartion - 0.1f;
                var nowValue = (double)cbb_reward;
                _pachislot_meau.tweenGcount(nowValue, time);
            }

            // The button delay matches the reset delay used in the continue step: 0.5 seconds for
            // special state 2 and 0.7 for state 3. The AT or S icon reset therefore runs before
            // the buttons come back.
            float _time = 0.3f;
            if (_specialState == 2)
            {
                _time = 0.5f;
            }
            else if (_specialState == 3)
            {
                _time = 0.7f;
            }

            //init 1st need checked
            list_palte_step.Clear();
            list_palte_step.Add(1);
            list_palte_step.Add(2);
            list_palte_step.Add(3);

            list_strongSence_step.Clear();

            plate_step = 0;
            _specialState = 0;
            _specialIndex = -1;
            isBigSpinBingo = false;
            bigSpinNo = 0;
            _pachi_palte_check.clearBigSpinPlateData();

            

            // With movie type 0 the buttons return after the delay. Because m_state is still
            // continue, nextPrepareBoxColliderState shows the continue button state.
            if (_pachi_movie_manager.Type == 0)
            {
                delayAutoCollider(_time);
            }
        }
    }

    public void getServerStateMessage(int _seatID)
    {
        // A neighbour's reels start spinning 0.6 seconds after its spin message.
        delayObjectFun _delayG = new delayObjectFun(delayOtherSpin);
        _delayG(_seatID, 0.6f);
    }

    private delegate void delayObjectFun(int _uiID, float _delay);
    private void delayOtherSpin(int _seaID, float _delay)
    {
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill(true));
        _seq.AppendInterval(_delay);
        _seq.AppendCallback(otherSpin, _seaID);
        _seq.Play();
    }
    private void otherSpin(TweenEvent data)
    {
        // The seat id comes back through the tween event's parameter array.
        int _seatID = (int)((object[])data.parms)[0];
        _pachi_plate_manager[_seatID].Spin();

    }


    //_reward 0=清除 1=失敗 2=中獎 3=贏得金幣
    public void setOtherPlayerState(int _uiId, int _reward, int _key)
    {
        // Neighbour updates are ignored until Awake finishes and on tournament machines.
        if (!_isPrepare)
        {
            if (GameConfig.DEBUG) Debug.Log("物件尚未準備好!!");
            return;
        }

        if (_isTournament)
        {
            if (GameConfig.DEBUG) Debug.Log("競賽機台無鄰桌!!");
            return;
        }

        int _status = _reward;
        int _getID = _uiId;
        // Spins the neighbour's reels and sets the decoded three-value key as the target plate.
        _pachi_plate_manager[_getID].Spin();

        var _key_temp = _key;
        var _readyKey = _pachi_plate_manager[_getID].reCodeKey(_key_temp);
        _pachi_plate_manager[_getID].setOtherPlayerPlateForSpin(_readyKey[0], _readyKey[1], _readyKey[2]);

        // Status 0 and 3 send code 1001. Status 3 first plays the big-win effect for the seat.
        // Status 2 sends 1009 and status 1 sends 1005.
        if (_status == 0)
        {
            var list_Money = new ArrayList();
            list_Money.Add(_getID);
            GameStateSubject.Instance.SubjectNotify(1001, list_Money);
        }
        else if (_status == 3)
        {
            var _reward_money = cs_main.getInstance.getCsPachiSlot.OtherPlayerData[_getID].llWinMoney;		// 本次贏得的分數

            OnOtherGetMoney(_reward_money, 4, 3, _uiId);
            var list_Money = new ArrayList();
            list_Money.Add(_getID);
            GameStateSubject.Instance.SubjectNotify(1001, list_Money);

        }
        else if (_status == 2)
        {
            var list_Bingo = new ArrayList();
            list_Bingo.Add(_getID);
            GameStateSubject.Instance.SubjectNotify(1009, list_Bingo);
        }
        else if (_status == 1)
        {
            var list_Fail = new ArrayList();
            list_Fail.Add(_getID);
            GameStateSubject.Instance.SubjectNotify(1005, list_Fail);
        }
        // Every status schedules the win-money notice, and it is sent only when the seat's win
        // money is above zero.
        delayOtherPlayerGetMoney(1f, _getID);
    }

    private void delayOtherPlayerGetMoney(float _delay, int _uiId)
    {
        // The amount is read when scheduling, so the notice carries the value at that moment.
        var _reward_money = cs_main.getInstance.getCsPachiSlot.OtherPlayerData[_uiId].llWinMoney;
        if (_reward_money > 0)
        {
            Sequence _seq = null;
            _seq = new Sequence(new SequenceParms().AutoKill(true));
            _seq.AppendInterval(_delay);
            _seq.AppendCallback(sendOtherPlayerMoney, _uiId, _reward_money);
            _seq.Play();
        }
    }

    private void sendOtherPlayerMoney(TweenEvent data)
    {
        // Sends code 999 with the UI id and the win amount after the delay.
        int _getID = (int)((object[])data.parms)[0];
        double _reward_money = (double)((object[])data.parms)[1];
        var list2 = new ArrayList();
        list2.Add(_getID);
        list2.Add(_reward_money);
        GameStateSubject.Instance.SubjectNotify(999, list2);
    }


    /// <summary>
    /// Track currently playing, or "null" when none plays.
    /// </summary>
    private string musicName = "null";
    public void playMusic()
    {
        if (_audio == null)
        {
            return;
        }

        string music = "null";
        // Server states 5 and 6, 8, 1 to 3, and 0 each choose a track. Any other state stops the
        // current track.
        if (server_state == 5 || server_state == 6)
        {
            music = "music_bonus";
        }
        else if (server_state == 8)
        {
            music = "music_sbonus";
        }
        else if (server_state == 1 || server_state == 2 || server_state == 3)
        {
            music = "music_st_1";
        }
        else if (server_state == 0)
        {
            music = "music_opening";
        }
        else
        {
            _audio.stopPachiSlotEffectSound(musicName);
            musicName = "null";
            return;
        }

        // An unchanged track is left running, so looping music does not restart on every spin.
        if (music.Equals("null") || music.Equals(musicName))
            return;

        _audio.stopPachiSlotEffectSound(musicName);
        musicName = music;
        _audio.playPachiSlotSound(musicName, true, false);
    }

    public void playSound(string _audio_name, bool _is_loop)
    {
        if (_audio == null)
        {
            return;
        }

        _audio.playPachiSlotSound(_audio_name, _is_loop, false);
    }

    public void playSound2(string _audio_name, bool _is_loop)
    {
        if (_audio == null)
        {
            return;
        }

        _audio.playPachiSlotSoundChannel(_audio_name, _is_loop, false);
    }

    public void playPressErrorSound(string _audio_name, bool _is_loop)
    {
        if (_audio == null)
        {
            return;
        }

        // The press-error sound plays only in special state 2.
        if (_specialState == 2)
        {
            _audio.playPachiSlotSound(_audio_name, _is_loop, false);
        }
    }
    public void setSoundAttributesAndPlay(string _movieName, bool _isLoop)
    {
        // Sound entries 1 and 2 name the attributes for channel 0 and channel 1. Unknown movie
        // names are skipped.
        if (!cs_xml_data.getInstance.checkPachiSlotSoundData(_movieName)) {
            return;
        }
        var _soundData = cs_xml_data.getInstance.getPachiSlotSoundData(_movieName);

        var _channelData = cs_xml_data.getInstance.getPachiSlotSoundAttributes(_soundData[1]);
        // Attribute "r" does nothing, "p" pauses and "s" stops. Any other value plays the sound,
        // looping only when looping is requested and attribute 1 is "true".
        if (_channelData[0].Equals("r"))
        {
            //音效不做任何動作
        }else if (_channelData[0].Equals("p"))
        {
            _audio.pausePachiSlotSoundChannel(0, _movieName);
        }else if (_channelData[0].Equals("s"))
        {
            _audio.stopPachiSlotEffectSound(_movieName);
        }else{
            bool _isChange = false;
            bool _canChange = _channelData[1].Equals("true") ? true : false;
            if (_isLoop && _canChange)
            {
                _isChange = true;
            }
            playSound(_movieName, _isChange);
        }

        // Channel 1 uses the same rules on the movie name with "_1" appended.
        var _secondChannelData = cs_xml_data.getInstance.getPachiSlotSoundAttributes(_soundData[2]);
        var _secondMovieName = _movieName + "_1";
        if (_secondChannelData[0].Equals("r"))
        {
            //音效不做任何動作
        }
        else if (_secondChannelData[0].Equals("p"))
        {
            _audio.pausePachiSlotSoundChannel(1, _secondMovieName);
        }
        else if (_secondChannelData[0].Equals("s"))
        {
            _audio.stopPachiSlotEffectSoundChannel(_secondMovieName);
        }
        else
        {
            bool _isChange = false;
            bool _canChange = _secondChannelData[1].Equals("true") ? true : false;
            if (_isLoop && _canChange)
            {
                _isChange = true;
            }
            playSound2(_secondMovieName, _isChange);
        }
    }
    #region 連線
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG) Debug.Log("從遊戲聽切換server : LOGIN OK");
        cs_net_sender.getInstance.sendLogin();

        // After the login is sent, a pending move to the lobby goes through the load scene.
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }

    public override void onSvrConnectClose(bool is_client_drive)
    {
        // Saves what Start needs to resume: game 12, bet id and seat if reconnect was enabled,
        // plus auto spin, count, bet level and server state.
        cs_reconnect_data _data = cs_main.getInstance.getReConnectData;
        if (_data == null) return;

        if (_data.isEnableReConnect)
        {
            _data.EnableReConnect(
                12,
                _playerSelfData.table_Info.getBetID(),
                _playerSelfData.SeatID
            );
        }

        _data.saveReConnectAutoSpin(
            cs_main.getInstance.getCsPachiSlot.isAutoSpin,
            cs_main.getInstance.getCsPachiSlot.autoSpinCount
        );

        _data.savePachiSlotData(
            cs_main.getInstance.getCsPachiSlot.BetData.BetLevel,
            server_state
              );
    }
    #endregion

    #region update ngui

    //For Bonus coin callback effect
    public void OnGetMoney(double fGetMoney, int cBigWinType, int cBigWinPrefab)
    {
        // Negative amounts are ignored. Slot 0 plays the big-win effect for the player.
        if (fGetMoney < 0) return;

        cs_pachiSlot_manager _pachiSlot = _cs_pachiSlot_manager[0];   //0 is player self
        _pachiSlot.OnGetBigWin(fGetMoney, cBigWinType, cBigWinPrefab);
    }
    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int cBigWinPrefab, int uiId)
    {
        if (fGetMoney < 0) return;

        
        if (_isTournament)
        {
            if (GameConfig.DEBUG) Debug.Log("競賽機台無鄰桌!!");
            return;
        }

        // Uses the neighbour's slot by UI id. Tournament machines have none.
        cs_pachiSlot_manager _pachiSlot = _cs_pachiSlot_manager[uiId];
        _pachiSlot.OnGetBigWin(fGetMoney, cBigWinType, cBigWinPrefab);
    }

    public void SaveOnBilling(double fbonus, double fsbonus, double ftotalmoney)
    {
        _billing.BONUS = fbonus;
        _billing.SBONUS = fsbonus;
        _billing.TOTALMONEY = ftotalmoney;

        // The billing icon is derived from the current flow key when the amounts are saved.
        _billingIcon = _pachi_movie_manager.getBillingIcon(_serverkey);
    }

    public int BillingIcon { get { return _billingIcon; } set { _billingIcon = value; } }

    /// <summary>
    /// Plays the settlement through slot 0 and then forces auto spin off, with its switch and
    /// counter reset.
    /// </summary>
    public void OnBilling()
    {
        _cs_pachiSlot_manager[0].OnBilling(
            _billing.BONUS, _billing.SBONUS, _billing.TOTALMONEY, 1
        );
        //因為結算動畫關係..強制將auto關閉
        cs_main.getInstance.getCsPachiSlot.isAutoSpin = false;
        cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = false;
        _pachislot_meau.initAutoSpinCount(false);
        playSound("au_sl_xy_s03", false);
    }
    #endregion



    public void saveUINum(int _type, int _num = 0, double _money = 0)
    {
        // Types 1 and 5 store values for later display. Types 2 to 4 are accepted without effect,
        // and other types log an error.
        switch (_type)
        {
            case 1:
                _win_money = _money;
                setUINum(1);
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                _sBonusCount = _num;
                break;
            default:
                UnityEngine.Debug.LogError("can not find type: " + _type);
                break;
        }
    }

    public void setUINum(int _type, int _num = 0, double _money = 0)
    {
        // Negative inputs are clamped to 0, so the Spin step's count minus one never shows below
        // zero.
        if (_num < 0)
        {
            _num = 0;
        }

        if (_money < 0)
        {
            _money = 0;
        }

        switch (_type)
        {
            case 1:
                _pachislot_meau.setGameMoney(_money);
                break;
            case 2:
                _pachislot_meau.setGameCount(_num);
                break;
            case 3:
                _pachislot_meau.setSBonusCount(_num);
                break;
            case 4:
                _pachislot_meau.setBonusCount(_num);
                break;
            case 5:
                _pachislot_meau.setBonusGCount(_num);
                break;
            default:
                Debug.LogError("can not find type: " + _type);
                break;
        }
    }

    public void clearUINum()
    {
        // Counters are kept when server state is 7.
        if (server_state == 7)
        {
            return;
        }
        _pachislot_meau.setGameMoney(0);
        _pachislot_meau.setGameCount(0);
        _pachislot_meau.setSBonusCount(0);
        _pachislot_meau.setBonusCount(0);
    }

    public void setBetOpen()
    {
        _pachislot_meau.setBetOpen();
    }

    public void upBetNumber()
    {
        int _seat_id = _playerSelfData.SeatID;
        // Bet changes apply only when the player has a seat from 0 to 4.
        if (_seat_id < 0 || _seat_id >= 5) return;

        config.BetLevelUp(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level);

        if (GameConfig.DEBUG) Debug.Log("BetLevel : " + config.BetLevel + " BetNow : " + config.BetNow);

        _pachislot_meau.setBetNum(config.BetNow);
    }

    public void goBetNumber(int targetBet)
    {
        int _seat_id = _playerSelfData.SeatID;
        if (_seat_id < 0 || _seat_id >= 5) return;

        config.BetLevelTarget(_playerSelfData.full_show_info.money, _playerSelfData.full_show_info.main_level, _playerSelfData.vip_level, targetBet);
        _pachislot_meau.setBetNum(config.BetNow);
    }

    public void ChangeBestBet()
    {
        // Chooses the opening bet. It divides money by 300, caps the result at BetLimit, and takes
        // the last base at or below that value that the player may use.
        double moneyToBetRatio = 1.0;
        int maxBetBaseIndex = 0;

        if (config == null)
        {
            UnityEngine.Debug.LogError("cs_pachiSlot_bet_data is null");
            return;
        }

        if (_playerSelfData != null)
        {
            // For example, 3,000,000 money gives 10,000. With bases 5000, 10000 and 15000 index 1
            // wins, and when none fit, index 0 is used.
            moneyToBetRatio = _playerSelfData.full_show_info.money / 300.0f;
            if (moneyToBetRatio > config.BetLimit)
            {
                moneyToBetRatio = config.BetLimit;
            }

            for (int i = 0; i < config.BetBaseList.Length; i++)
            {
                if (config.BetBaseList[i] <= moneyToBetRatio &&
                    isBetUsable((uint)config.BetBaseList[i], (int)_playerSelfData.full_show_info.main_level, _playerSelfData.vip_level, isSafeBettingCheck: false))
                {
                    maxBetBaseIndex = i;
                }
            }
        }

        // The chosen base also becomes the new bet limit.
        double finalBetBaseValue = config.BetBaseList[maxBetBaseIndex];
        config.ChangeBetBaseTo(finalBetBaseValue);
        config.SetBetLimit((int)finalBetBaseValue);

        _pachislot_meau.setBetNum(config.BetNow);
    }

    private bool isBetUsable(uint bet_value, int main_level, int vip_lv, bool isSafeBettingCheck = true)
    {
        // A bet missing from the settings is unusable. Bets at or below the buy-play value are
        // always usable.
        var data = getBetsData(bet_value);

        if (data == null)
        {
            return false;
        }

        if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)
        {
            return true;
        }

        // Condition 1 needs the level or the VIP level. Condition 2 needs both. Other conditions
        // log and refuse.
        switch (data.condition)
        {
            case 1:
                if (main_level >= (int)data.lv || vip_lv >= (int)data.vip_lv)
                {
                    // Bets of 200,000 and above must pass the balance test when the safety check
                    // is on. ChangeBestBet turns it off.
                    if (isSafeBettingCheck && bet_value >= 200000)
                    {
                        return checkSafeBettingStandard(bet_value);
                    }

                    return true;
                }
                return false;
            case 2:
                if (main_level >= (int)data.lv && vip_lv >= (int)data.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= 200000)
                    {
                        return checkSafeBettingStandard(bet_value);
                    }

                    return true;
                }
                return false;
            default:
                UnityEngine.Debug.LogError("BetSettingDatas there is no such open condition");
                return false;
        }
    }

    private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
    {
        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }
        UnityEngine.Debug.LogError("_betSettingDatas do not have this bet");
        return null;
    }

    private bool checkSafeBettingStandard(uint bet_value)
    {
        int _mbet = (int)bet_value;
        // Integer count of bets the balance covers. For example, 3,900,000 at 200,000 gives 19,
        // which is under 20, so message 2031 is queued with 20 and the bet.
        int _count = (int)(_playerSelfData.full_show_info.money / (int)_mbet);
        if (_count < 20)
        {
            var list = new ArrayList();
            list.Add(0);
            list.Add(2031);
            list.Add(true);
            list.Add(new object[] { 20, bet_value });
            cs_main.getInstance.getCsMM.addMessage(1, list, MsgUniqueType.TOURNAMENT);
            return false;
        }

        return true;
    }

    public override void changeSize()
    {
        // Toggles the full-screen flag, then moves the main reels, the neighbour or tournament
        // panel, the marquee mode and the clock.
        _full = (_full) ? false : true;

        if (_full)
        {
            mainChangeSize(_full);
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _pachiSlotOtherMeau.changeMode(_full);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(_full);
            }

            _cs_ngui_news.InGmaeTo("fullPachislot");
            _cs_ngui_top_bar.setClockPosition(new Vector3(490.0f, 280.0f, 0.0f));
        }
        else
        {
            mainChangeSize(_full);
            if (!_isTournament || !GameConfig.TOURNAMENT_LOBBY)
            {
                _pachiSlotOtherMeau.changeMode(_full);
            }

            if (GameConfig.TOURNAMENT_LOBBY && _isTournament)
            {
                _cs_ngui_tournament_inGame.changeMode(_full);
            }
            _cs_ngui_news.InGmaeTo("pachislot");
            _cs_ngui_top_bar.setClockPosition(new Vector3(285.0f, 285.0f, 0.0f));
        }

        _cs_ngui_top_bar.changeFullBtnUIDisplaysInfo(_full);
    }

    public void showPaytable()
    {
        // The pay-table numbers are filled 0.035 seconds after the panel is shown.
        _cs_ngui_paytable.visible = true;
        delaySetPayTableNumber(0.035f);
    }

    public void delaySetPayTableNumber(float _delay)
    {
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill(true));
        _seq.AppendInterval(_delay);
        _seq.AppendCallback(setPayTableNumber);
        _seq.Play();
    }

    private void setPayTableNumber()
    {
        _cs_ngui_paytable.setPayTableNumber();
    }

    private void mainChangeSize(bool _isFull)
    {
        // Full screen moves the main target 200 units right and stretches x by 1.22. Normal size
        // restores origin and scale 1.
        if (_isFull)
        {
            main_target.transform.localPosition = new Vector3(200.0f, 0, 0);
            main_target.transform.localScale = new Vector3(1.22f, 1, 1);
        }
        else
        {
            main_target.transform.localPosition = new Vector3(0, 0, 0);
            main_target.transform.localScale = new Vector3(1.00f, 1, 1);
        }

        _pachi_movie_manager.changeSize(_isFull);
    }

    private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data)
    {
        // Waits one frame before restoring the saved server state and auto-spin count, then
        // disables the reconnect data.
        yield return 1;
        if (reconnect_data != null && reconnect_data.isEnableReConnect)
        {
            if (server_state != reconnect_data.pachiSlot_state)
            {
                server_state = reconnect_data.pachiSlot_state;
            }

            if (reconnect_data.autospin_switch)
            {
                cs_pachiSlot_control _pachiSlot_data = cs_main.getInstance.getCsPachiSlot;
                if (_pachiSlot_data != null)
                    _pachiSlot_data.autoSpinCount = reconnect_data.auto_spin_count;
            }


            reconnect_data.DisableReConnect();
        }
    }

    /// <summary>
    /// 當有客戶端連接時,重置該座位的盤面
    /// </summary>
    /// <param name="_seatID">改變的座位</param>
    public override void initDisplayInfo(int _seatID)
    {
        if (_isTournament)
        {
            if (GameConfig.DEBUG) Debug.Log("競賽機台無鄰桌!!");
            return;
        }

        //改變的UI顯示
        int uiID = cs_main.getInstance.getCsPachiSlot.getUIIdFromSeatID(_seatID);
        // A seat without a UI id is ignored. Otherwise its open sequence is halted, all three
        // reels stop, and data and icons are reset.
        if (uiID < 0) return;
        _pachi_plate_manager[uiID].stopOpenSeq();
        _pachi_plate_manager[uiID].Stop(0);
        _pachi_plate_manager[uiID].Stop(1);
        _pachi_plate_manager[uiID].Stop(2);
        _pachi_plate_manager[uiID].sortData();
        _pachi_plate_manager[uiID].initIcon();
    }

    public override void isGoOutsideScene(bool display)
    {
    }

    public void touchMaxBet()
    {
        // Stops the next reel in fixed order from the stop count: 0 gives reel 1, 1 gives reel 2,
        // 2 gives reel 3. At 3 or more m_state keeps its value.
        if (plate_step == 0)
        {
            m_state = Action.One_Hold;
        }
        else if (plate_step == 1)
        {
            m_state = Action.Two_Hold;
        }
        else if (plate_step == 2)
        {
            m_state = Action.Three_Hold;
        }
        
        StartCoroutine(ChangeStep(m_state));
    }

    public void touchSpin()
    {
        delayBtnColor(0);
    }

    public void touchOneHold()
    {
        // The button colour refreshes 0.2 seconds later, and the hold state runs at once.
        delayBtnColor(1);
        m_state = Action.One_Hold;

        StartCoroutine(ChangeStep(Action.One_Hold));
    }

    public void touchTwoHold()
    {
        delayBtnColor(2);
        m_state = Action.Two_Hold;

        StartCoroutine(ChangeStep(Action.Two_Hold));
    }

    public void touchThreeHold()
    {
        delayBtnColor(3);
        m_state = Action.Three_Hold;

        StartCoroutine(ChangeStep(Action.Three_Hold));
    }

    public void touchAutoSpin()
    {
        _pachislot_meau.setBtnAutoCollider(true);

        // From Idle, auto spin takes the switch value and then prepares buttons. From continue it
        // works only after checkAutoSwitch has raised the flag.
        if (m_state == Action.Idle)
        {
            StopAllCoroutines();
            delayBtnColor(0);
            _pachislot_meau.checkAutoEnable();

            cs_main.getInstance.getCsPachiSlot.isAutoSpin
                = cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch;

            nextPrepareBoxColliderState();
        }
        else if (m_state == Action.contiune && isContinueAutoFlag)
        {
            isContinueAutoFlag = false;
            StopAllCoroutines();
            delayBtnColor(0);
            _pachislot_meau.checkAutoEnable();

            nextPrepareBoxColliderState();
        }
    }

    /// <summary>
    /// All delayed helpers below use auto-killing HOTween sequences, so OnDestroy's HOTween.Kill
    /// cancels any still pending.
    /// </summary>
    public void delayBtnColor(int btnIdex)
    {
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill(true));
        _seq.AppendInterval(0.2f);
        _seq.AppendCallback(delayChangeBtnColor, btnIdex);
        _seq.Play();
    }

    private void delayChangeBtnColor(TweenEvent data)
    {
        int _btnIndex = (int)((object[])data.parms)[0];
        _pachislot_meau.setBtnBoxColor(_btnIndex);
    }

    private void delayAutoCollider(float _delay)
    {
        // The flag is checked first, then buttons are prepared, so continue-state auto spin sees
        // the updated flag.
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill(true));
        _seq.AppendInterval(_delay);
        _seq.AppendCallback(checkAutoSwitch);
        _seq.AppendCallback(nextPrepareBoxColliderState);
        _seq.Play();
    }

    /// <summary>
    /// Raises the flag only when auto spin is off, allowing one manual auto-spin start from
    /// continue.
    /// </summary>
    private void checkAutoSwitch()
    {
        if (!cs_main.getInstance.getCsPachiSlot.isAutoSpin)
        {
            isContinueAutoFlag = true;
        }
    }

    private void delayResetSIcon(float _delay)
    {
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill(true));
        _seq.AppendInterval(_delay);
        _seq.AppendCallback(resetSIcon);
        _seq.Play();
    }

    private void resetSIcon()
    {
        // Passes isBingo as it is when the callback fires, not when it was scheduled.
        _pachislot_meau.resetSIcon(isBingo);
    }

    private void delayResetAT(float _delay)
    {
        Sequence _seq = null;
        _seq = new Sequence(new SequenceParms().AutoKill(true));
        _seq.AppendInterval(_delay);
        _seq.AppendCallback(resetAT);
        _seq.Play();
    }

    private void resetAT()
    {
        // Stops the AT effects and sends action 9 for special-state-2 spins, which the continue
        // step skips sending.
        _pachi_movie_manager.stopAlphaMovie();
        _pachislot_meau.closeATIcon();
        cs_net_sender_pachiSlot.getInstance.sendAction(9, 0, 0);
    }
    #endregion
}
