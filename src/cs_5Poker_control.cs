/*
 * Keeps the client-side state of one five-seat poker table and turns server packets into state
 * changes and UI calls. Packets enter through onSvr5PokerCtrlResponse, which looks up a handler by
 * type id in the table filled by initNet5PokerCallbackFunctions. Each handler reads its fields in
 * a fixed order, maps the net id to a server seat and then to a UI slot, updates the card, reward
 * and seat buffers, and drives the cs_5Poker_main singleton and the subject notifications. init
 * must run first so the card rows exist; onResInitInfo then loads the table and asks for a seat
 * through checkSitDown, and onResSitDown completes the sit-down. The parameterless and int
 * overloads near the end push fixed values through the same UI calls without a server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// idle: 5 Poker Game目前狀態
public class cs_5Poker_control {
    public const int GAME_ID = DefGameID.FIVEPOKER;
    bool _is_gamble = false;
    bool _is_spin = false;

    /// <summary>
    /// Autospin state: _autospin_switch is the on/off setting and _auto_spin_count is the number of
    /// rounds still allowed. The round handlers set _is_autospin, reset _autospin_timer to 0 and
    /// store a wait in _autospin_delay_frame. The timer and the delay are exposed through
    /// AutoSpinTimer and AutoSpinDelayFrame so code outside this class can read and write them.
    /// </summary>
    bool _autospin_switch = false;
    int _autospin_delay_frame = 0;
    int _autospin_timer = 0;
    bool _is_autospin = false;
    int _auto_spin_count = 0;

    /// <summary>
    /// Set to true only when onResSitDown sees the local net id. It goes back to false in
    /// onResStandUp for the local player, in selfStandUp and in init.
    /// </summary>
    bool _is_sitdown = false;

    //-------------------------------

    bool _change_room = false;
    /// <summary>
    /// Read by checkSitDown: when the table has no free seat, a message is queued only if this is
    /// set. It is cleared whenever the local player stands up.
    /// </summary>
    bool _joinOtherTable = false;
    /// <summary>
    /// Set by a bonus open, by bonus data, or by a JP win in display begin. It is cleared by
    /// display end type 1, by onDisplayEnd(1) and by selfStandUp.
    /// </summary>
    bool _is_inBonus = false;
    bool _isJp = false;
    bool _isJpBegin = false;
    /// <summary>
    /// Gates the animations for other players. While false, their cards are still stored but not
    /// drawn, and onUpDatePeek ignores the count.
    /// </summary>
    bool _isPrepare = false;

    /// <summary>
    /// Created fresh by every onResInitInfo using the table's game id. Before that, BetData logs an
    /// error and returns null.
    /// </summary>
    cs_mario_bet_data _cs_5Poker_bet_data;
    public cs_5Poker_gameInfo gameInfo;

    // 測試用變數
    public int[] bonusData = new int[6]; //開JP用的資料
    /// <summary>
    /// Index into the fixed-value switch tables of onResPeek(int) and onResChange(int). resetCard
    /// clears both counters.
    /// </summary>
    int testPeekTurn = 0; //偷牌測試  Index
    int testChangeTurn = 0; //補牌測試  Index
    /// <summary>
    /// Consumed by onDisplayEnd(int): if it is set when autospin would resume, that resume is
    /// skipped once and the flag goes back to false.
    /// </summary>
    public bool IsWantStop = false;

    public bool is_gamble {
        get { return _is_gamble; }
        set { _is_gamble = value; }
    }

    public bool isSpin {
        get { return _is_spin; }
    }

    public bool AutoSpinSwitch {
        get { return _autospin_switch; }
        set { _autospin_switch = value; }
    }
    
    public int AutoSpinDelayFrame {
        get { return _autospin_delay_frame; }
        set { _autospin_delay_frame = value; }
    }

    public int AutoSpinTimer {
        get { return _autospin_timer; }
        set { _autospin_timer = value; }
    }
    
    public bool isAutoSpin {
        get { return _is_autospin; }
        set { _is_autospin = value; }
    }

    public int autoSpinCount {
        get { return _auto_spin_count; }
        set { _auto_spin_count = value; }
    }

    public bool isSitDown {
        get { return _is_sitdown; }
    }

    public bool isChangeRoom {
        get { return _change_room; }
        set { _change_room = value; }
    }

    public bool isJoinOtherTable {
        get { return _joinOtherTable; }
        set { _joinOtherTable = value; }
    }

    public bool isInBonus {
        get { return _is_inBonus; }
        set { _is_inBonus = value; }
    }

    public bool isJp {
        get { return _isJp; }
        set { _isJp = value; }
    }

    public bool isJpBegin {
        get { return _isJpBegin; }
        set { _isJpBegin = value; }
    }

    public bool isPrepare {
        get { return _isPrepare; }
        set { _isPrepare = value; }
    }

    public int PlayerSeat {
        get { return _nSeat; }
    }

    public cs_mario_bet_data BetData {
        get {
            if(_cs_5Poker_bet_data == null) {
                Debug.LogError("_cs_mario_bet_data is null");
            }
            return _cs_5Poker_bet_data;
        }
    }

    /// <summary>
    /// Maps packet type ids to handlers. It is filled by initNet5PokerCallbackFunctions and read by
    /// onSvr5PokerCtrlResponse.
    /// </summary>
    Dictionary<int, ResponseFun> _5Pkoer_ctrl_response_func = new Dictionary<int, ResponseFun>();

    /// <summary>
    /// Starts at 1 and goes back to 1 after a successful local sit-down. tryJoinOtherRoom raises it
    /// by 50 per call.
    /// </summary>
    int _try_join_other_counter = 1;

    // 目前桌上x個人 東南西北中
    // 每次有人離開就會被清一次 userData
    int _nSeat = -1;

    /// <summary>
    /// Indexed by server seat 0-4. Each entry holds the net id seated there, or 0 for an empty
    /// seat. onResInitInfo replaces the whole array; sit-down and stand-up packets change single
    /// entries.
    /// </summary>
    uint[] _5Poker_seat_buf = new uint[5];
    /// <summary>
    /// Indexed by UI slot. Each entry holds the server seat shown in that slot, or -1 when the slot
    /// is free. Slot 0 takes the local player's seat on sit-down, and others fill slots 1-4 in
    /// arrival order. Example: others at seats 0 and 4 at init, then the local player sits at seat
    /// 2, giving [2, 0, 4, -1, -1].
    /// </summary>
    int[] _5Poker_UI_buf = {-1, -1, -1, -1, -1};
    /// <summary>
    /// Keyed by net id. getPlayerData answers the local net id from cs_player_self_data before it
    /// looks here.
    /// </summary>
    Dictionary<uint, cs_player_data> _5Poker_player_data = new Dictionary<uint, cs_player_data>();

    /// <summary>
    /// _5pokerCardBuff rows are indexed by server seat and only stage data during onResInitInfo.
    /// _5pokerCardData rows are indexed by UI slot and are what the handlers and the UI read.
    /// init() must allocate both before any packet arrives.
    /// </summary>
    int[][] _5pokerCardBuff = new int[5][];
    int[][] _5pokerCardData = new int[5][];

    /// <summary>
    /// Per UI slot, the reward and visible type copied from SeatData at init info. selfStandUp
    /// zeroes them.
    /// </summary>
    int[] _5pokerRewardType = new int[5];
    int[] _5pokerCardVisibleType = new int[5];

    /// <summary>
    /// Returns the array itself. onResInitInfo swaps in a new array, so a reference kept across
    /// that call stops tracking the table.
    /// </summary>
    public uint[] getNetIdFromSeatId {
        get {
            return _5Poker_seat_buf;
        }
    }

    /// <summary>
    /// Linear search over the five seats; returns -1 when the net id isn't seated. Empty seats hold
    /// 0, so looking up 0 returns the first empty seat.
    /// </summary>
    public int getSeatIdFromNetId(uint net_id) {
        for(int i = 0; i < 5; i++) {
            if(_5Poker_seat_buf[i] == net_id) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Seat-to-slot lookup; returns -1 when the seat isn't shown. Free slots hold -1, so passing -1
    /// returns the first free slot. That is why the handlers reject a -1 seat before they use the
    /// slot.
    /// </summary>
    public int getUIIdFromSeatID(int _seatID) {
        for(int i = 0; i < 5; i++) {
            if(_5Poker_UI_buf[i] == _seatID) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Plain array index: a slot outside 0-4 throws IndexOutOfRangeException, and a free slot
    /// returns -1.
    /// </summary>
    public int getSeatIDFromUiID(int _uiID) {
        return _5Poker_UI_buf[_uiID];
    }

    /// <summary>
    /// An entry already stored under the same net id is replaced, with a warning in debug builds.
    /// </summary>
    public void addPlayerData(uint net_id, cs_player_data player_data) {
        if(_5Poker_player_data.ContainsKey(net_id)) {
            if(GameConfig.DEBUG) {
                Debug.LogWarning("其他玩家資訊尚未被清除");
            }
            _5Poker_player_data.Remove(net_id);
        }
        _5Poker_player_data.Add(net_id, player_data);
    }

    /// <summary>
    /// Any net id other than the local one must have been added through addPlayerData first.
    /// Otherwise the call logs an error and returns null.
    /// </summary>
    public cs_player_data getPlayerData(uint net_id) {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if(self_data.net_id == net_id) {
            return self_data;
        } else {
            if(_5Poker_player_data == null) {
                Debug.LogError("_5Poker_player_data is null");
                return null;
            }
            if(_5Poker_player_data.ContainsKey(net_id) == false) {
                Debug.LogError(string.Format("_5Poker_player_data unknow key {0}", net_id));
                return null;
            }
            return _5Poker_player_data[net_id];
        }
    }

    public int[][] get5PokerCardData {
        get {
            return _5pokerCardData;
        }
    }

    public int[] get5pokerRewardType {
        get {
            return _5pokerRewardType;
        }
    }

    public int[] get5pokerCardVisibleType {
        get {
            return _5pokerCardVisibleType;
        }
    }

    /// 通常、局初始化
    public void init() {
        // Allocates the 5×5 card rows and resets the sit, room and autospin flags. It leaves the
        // seat and UI buffers untouched.
        gameInfo = new cs_5Poker_gameInfo();

        for(int i = 0; i < 5; i++) {
            _5pokerCardBuff[i] = new int[5];
            _5pokerCardData[i] = new int[5];
        }
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _autospin_switch = false;
        _autospin_timer = 0;
        _is_autospin = false;
        _auto_spin_count = 0;
    }

    #region call back func necessary
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a type id that is already registered, so
    /// registration can only run once per instance.
    /// </summary>
    public void setNet5PokerCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc) {
        _5Pkoer_ctrl_response_func.Add(recv_type, new ResponseFun(pCallbackFunc));
    }

    /// <summary>
    /// An unregistered type id is only logged, and the packet is left unread.
    /// </summary>
    public void onSvr5PokerCtrlResponse(int fPk_ctrl_prtType, TcpNet.FlashResponseBase prt) {
        if(_5Pkoer_ctrl_response_func.ContainsKey(fPk_ctrl_prtType) == true) {
            _5Pkoer_ctrl_response_func[fPk_ctrl_prtType](prt);
        }else {
            Debug.LogError(string.Format("onSvr5PokerCtrlResponse 尚未註冊[{0}]", fPk_ctrl_prtType));
        }
    }

    /// <summary>
    /// Type ids 0-17 each get one handler. Lookup is by key, so the order of these calls doesn't
    /// matter.
    /// </summary>
    public void initNet5PokerCallbackFunctions() {
        setNet5PokerCtrlCallbackFunc(0, onNone); //none 
        setNet5PokerCtrlCallbackFunc(1, onResInitInfo); //Init Room Info
        setNet5PokerCtrlCallbackFunc(2, onUpDateJPPoint); //Update Jp Point 
        setNet5PokerCtrlCallbackFunc(3, onUpDatePeek); //Update Peek 剩餘次數
        setNet5PokerCtrlCallbackFunc(8, onResPeek); //Update Self Peek 別人偷牌
        setNet5PokerCtrlCallbackFunc(9, onResChange); //Update Self Change 別人補牌
        setNet5PokerCtrlCallbackFunc(4, onInDateStateWait); //Another Player Wait
        setNet5PokerCtrlCallbackFunc(5, onResSitDown); //Another Player SitDown 坐下
        setNet5PokerCtrlCallbackFunc(6, onResStandUp); //Another Player StandUp 離桌
        setNet5PokerCtrlCallbackFunc(7, onResBegin); //Another Player OnBegin 開始遊戲
        setNet5PokerCtrlCallbackFunc(10, onResDeal); //Another Player Deal 發牌 & 結果
        setNet5PokerCtrlCallbackFunc(11, onResBonusOpen); //Bonus game Open 開大獎結果
        setNet5PokerCtrlCallbackFunc(12, onResGambleOpen); //Response Gamble Open 猜大小 點開資訊
        setNet5PokerCtrlCallbackFunc(13, onInDateGambleResult); //Response Gamble Result 猜大小 點選結果
        setNet5PokerCtrlCallbackFunc(14, onInDateDisplayBegin); //Response Display Begin 停止下注 開始顯示結果
        setNet5PokerCtrlCallbackFunc(15, onInDateDisplayEnd); //Response Display End 顯示結果結束
        setNet5PokerCtrlCallbackFunc(16, onResBuyBet); //Response BuyBet(New)
        setNet5PokerCtrlCallbackFunc(17, onInDateBonusRes); //Response Bonus Data(NewBonus)

    }
    #endregion

    #region recv
    protected void onNone(TcpNet.FlashResponseBase prt) { }

    /// <summary>
    /// Reads the full table snapshot in wire order: layout byte, five SeatData records, limit bet,
    /// bet-base count, and then the bet bases only when a seat is free. It finishes by asking for a
    /// seat through checkSitDown.
    /// </summary>
    protected void onResInitInfo(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("onResInitInfo: ");
        }

        _cs_5Poker_bet_data = new cs_mario_bet_data(cs_player_self_data.getInstance.table_Info.game_id, 0);

        int cLayoutType = prt.readByte();
        if(cLayoutType == 0 && GameConfig.DEBUG) {
            Debug.Log("cLayoutType: " + cLayoutType);
        }

        int i;
        // SeatData is a struct, so Init is called on the array element itself. Calling it on a
        // copy would leave the array entry with no data.
        SeatData[] seatData = new SeatData[5];

        for(i = 0; i < seatData.Length; i++) {
            seatData[i].Init(ref prt);
        }

        uint cLimitBet = prt.readUint();

        int cLen = prt.readByte();

        /// 初始化資料
        ///-----------------------
        //==============================================================

        // 桌上玩家資訊
        uint[] slot_seat_buf = new uint[5];
        bool is_reset = true;
        // is_reset stays true only when all five net ids are nonzero, that is, when the table is
        // full.
        for(i = 0; i < 5; i++) {
            slot_seat_buf[i] = seatData[i].dwNetID;

            for(int k = 0; k < 5; k++) {
                _5pokerCardBuff[i][k] = seatData[i].cCard[k];
            }

            if(slot_seat_buf[i] == 0) {
                is_reset = false;
            }
        }

        // The whole buffer is swapped, so seats from earlier packets are discarded.
        _5Poker_seat_buf = slot_seat_buf;

        // With at least one free seat, the occupied seats are laid out in UI slots from 1 upward,
        // leaving slot 0 for the local player. At most four seats are occupied here, so j never
        // passes 4. Example: seats 1 and 3 occupied gives UI[1]=1 and UI[2]=3, and their rewards,
        // types and cards go to rows 1 and 2.
        if(!is_reset) {
            int j = 1;
            for(i = 0; i < _5Poker_seat_buf.Length; i++) {
                if(_5Poker_seat_buf[i] != 0) {
                    _5Poker_UI_buf[j] = i;
                    _5pokerRewardType[j] = seatData[i].cReward;
                    _5pokerCardVisibleType[j] = seatData[i].cType;
                    for(int k = 0; k < 5; k++) {
                        _5pokerCardData[j][k] = _5pokerCardBuff[i][k];
                    }
                    j++;
                }
            }

            // The bet bases are read and applied only on this branch. On a full table, BetData
            // gets neither bases nor a limit.
            uint[] vnBetBase = new uint[cLen];
            for(i = 0; i < cLen; i++) {
                vnBetBase[i] = prt.readUint();
                if(GameConfig.DEBUG) {
                    Debug.Log("vnBetBase[" + i + "] : " + vnBetBase[i]);
                }
            }

            BetData.SetBetBase(vnBetBase);
            BetData.SetBetLimit((int)cLimitBet);
        }

        //此區段為 onResInitInfo後需要處理的流程
        ///---------------------
        checkSitDown();
    }

    /// <summary>
    /// Reads a 64-bit JP amount and forwards it as a double in a one-element list under
    /// notification id 1003.
    /// </summary>
    protected void onUpDateJPPoint(TcpNet.FlashResponseBase prt) {
        long jp_add = prt.readC_DWORDLONG();
        System.Collections.ArrayList _parm = new System.Collections.ArrayList();
        _parm.Add((double)jp_add);
        PlayInfoSubject.Instance.SubjectNotify(1003, _parm);
    }

    /// <summary>
    /// 更新次數 
    /// </summary>
    protected void onUpDatePeek(TcpNet.FlashResponseBase prt) {
        // The count is read before the _isPrepare check, so the packet is consumed either way.
        // When prepared, the same count becomes TotalTurn, IsCanTurn and the coin display.
        int peekNum = prt.readByte();

        if(GameConfig.DEBUG) {
            Debug.Log("onUpDatePeek: " + peekNum);
        }
        if(!_isPrepare) {
            return;
        }
        cs_5Poker_main.getInstance.TotalTurn = peekNum;
        cs_5Poker_main.getInstance.IsCanTurn = peekNum;
        cs_5Poker_main.getInstance.updatePeenCoin(peekNum);
    }

    protected void onInDateStateWait(TcpNet.FlashResponseBase prt) {
    }

    /// <summary>
    /// The net id decides the branch. For the local player, the seat goes into _nSeat and self data
    /// and UI slot 0 is bound to it. For another player, the first free UI slot 1-4 is bound.
    /// </summary>
    protected void onResSitDown(TcpNet.FlashResponseBase prt) {
        uint dwNetID = prt.readUint();
        int cSeatId = prt.readByte();
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetID) ? true : false;

        if(is_self) {
            if(GameConfig.DEBUG) {
                Debug.Log("自己坐下: ");
            }
            if(GameConfig.DEBUG) {
                Debug.Log("======dwNetID=======: " + dwNetID);
            }
            if(GameConfig.DEBUG) {
                Debug.Log("======seat_id=======: " + cSeatId);
            }
            _nSeat = cSeatId;
            self_data.ReadySeatID = -1; //preseat id 初始化為 -1 ，因為這時候才真正坐下。
            self_data.SeatID = cSeatId;
            _is_sitdown = true;
            // The join-other counter goes back to 1 once a seat is actually taken.
            resetTryJoinOtherCounter();

            _5Poker_seat_buf[cSeatId] = dwNetID;
            _5Poker_UI_buf[0] = cSeatId;

        } else { // 別人坐下
            if(GameConfig.DEBUG) {
                Debug.Log("某人坐下: ");
            }
            if(GameConfig.DEBUG) {
                Debug.Log("======dwNetID=======: " + dwNetID);
            }
            if(GameConfig.DEBUG) {
                Debug.Log("======seat_id=======: " + cSeatId);
            }
            _5Poker_seat_buf[cSeatId] = dwNetID;
            // If slots 1-4 are all taken, no slot is bound, but notification 1000 still goes out
            // with the net id and seat.
            for(int i = 1; i < _5Poker_UI_buf.Length; i++) {
                if(_5Poker_UI_buf[i] == -1) {
                    _5Poker_UI_buf[i] = cSeatId;
                    break;
                }
            }

            ArrayList _parm = new ArrayList();
            _parm.Add(dwNetID);
            _parm.Add(cSeatId);
            InGameTableSubject.Instance.SubjectNotify(1000, _parm);
        }
    }

    /// <summary>
    /// A stand-up whose net id is not in the seat buffer is dropped.
    /// </summary>
    protected void onResStandUp(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("別人離桌");
        }

        uint dwNetID = prt.readUint();

        int cSeatId = getSeatIdFromNetId(dwNetID);
        if(cSeatId < 0 || cSeatId >= 5) {
            return;
        }

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetID) ? true : false;
        // For the local player, only SeatID, the sit and join flags and the other-player
        // dictionary are cleared. The seat buffer, the UI buffer and _nSeat stay as they are.
        if(is_self) {
            self_data.SeatID = (-1);
            _is_sitdown = false;
            _joinOtherTable = false;
            _5Poker_player_data.Clear();
        } else { // 別人離開

            ArrayList _parm = new ArrayList();
            _parm.Add(cSeatId);

            // The notification goes out before the player data, seat and UI slot are cleared.
            InGameTableSubject.Instance.SubjectNotify(1001, _parm);

            _5Poker_player_data.Remove(dwNetID);

            _5Poker_seat_buf[cSeatId] = 0;
            int _uiID = getUIIdFromSeatID(cSeatId);
            if(_uiID == -1 || _uiID > 4) {
                if(GameConfig.DEBUG) {
                    Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
                }
                return;
            }
            _5Poker_UI_buf[_uiID] = -1;
            // The card row is zeroed after the fold animation is started, whether or not the
            // animation ran.
            if(_isPrepare) {
                cs_5Poker_main.getInstance.foldCardAnimation(_uiID);
            }
            resetCard(_uiID);
        }
    }

    /// <summary>
    /// 開始遊玩遊戲請求(請求Server開始處理以下流程) 
    /// </summary>
    protected void onResBegin(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("onResBegin: ");
        }
        uint dwNetId = prt.readUint();

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetId) ? true : false;
        // The byte after the net id is the JP flag for the local player (1 means true). For others
        // it is read and ignored so the stream stays aligned.
        if(is_self) {
            _isJp = ((prt.readByte() == 1) ? true : false);
        }else {
            int _prefType = prt.readByte();
        }

        int _seatID = getSeatIdFromNetId(dwNetId);
        int _uiID = getUIIdFromSeatID(_seatID);
        // The seat check comes first because a seat of -1 would match a free UI slot in
        // getUIIdFromSeatID.
        if(_seatID == -1 || _seatID > 4) {
            Debug.Log(" this is error seatID: " + _seatID);
            return;
        }
        if(_uiID == -1 || _uiID > 4) {
            if(GameConfig.DEBUG) {
                Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
            }
            return;
        }
        if(is_self) {
            if(GameConfig.DEBUG) {
                Debug.Log("開始遊戲(自己)");
            }
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.PEEPORDEAL;
            cs_5Poker_main.getInstance.onStateChange(_uiID);

            ArrayList _parm = new ArrayList();

            _parm.Add(_uiID);
            // Autospin uses up one round here. With the switch on and count 3, the payload becomes
            // [slot, true, 2] and count becomes 2. Otherwise the payload is [slot, false].
            if (_autospin_switch && _auto_spin_count >= 1) { //autospin
                _parm.Add(true);
                _auto_spin_count--;
                _parm.Add(_auto_spin_count);
                _is_autospin = true;
                _autospin_timer = 0;
            } else {    // no autospin
                _parm.Add(false);
            }
            // The 35-frame delay is set whether or not autospin is running.
            _autospin_delay_frame = 35;
            GameStateSubject.Instance.SubjectNotify(1001, _parm);

        } else {
            if(!_isPrepare) {
                return;
            }
            // For other players, begin only plays a deal animation, and only when prepared.
            cs_5Poker_main.getInstance.sendCardAnimation(_uiID);
        }
    }

    /// <summary>
    /// 領取換牌結果 所有人都會收到; 前端顯示於指定位置 
    /// </summary>
    protected void onResPeek(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("onResPeek: ");
        }
        uint dwNetId = prt.readUint();
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetId) ? true : false;
        int _seatID = getSeatIdFromNetId(dwNetId);
        int _uiID = getUIIdFromSeatID(_seatID);
        if(_seatID == -1 || _seatID > 4) {
            Debug.Log(" this is error seatID: " + _seatID);
            return;
        }
        if(_uiID == -1 || _uiID > 4) {
            if(GameConfig.DEBUG) {
                Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
            }
            return;
        }

        // Five card bytes follow the net id. For the local player, the row itself is handed to
        // cardData, not a copy, so later writes into that row show up there. Other players' cards
        // are always stored but only animated when prepared.
        if(is_self) {
            for(int i = 0; i < 5; i++) {
                _5pokerCardData[_uiID][i] = prt.readByte();
            }
            cs_5Poker_main.getInstance.cardData = _5pokerCardData[_uiID];
            cs_5Poker_main.getInstance.setCardAni();
        } else {
            for(int i = 0; i < 5; i++) {
                _5pokerCardData[_uiID][i] = prt.readByte();
                if(_isPrepare) {
                    cs_5Poker_main.getInstance.setOtherCardAni(_uiID, i, _5pokerCardData[_uiID][i]);
                }
            }
        }
    }

    /// <summary>
    /// 領取換牌結果 所有人都會收到; 前端顯示於指定位置 
    /// </summary>
    protected void onResChange(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("onResChange: ");
        }

        uint dwNetId = prt.readUint();

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetId) ? true : false;
        int _seatID = getSeatIdFromNetId(dwNetId);
        int _uiID = getUIIdFromSeatID(_seatID);
        if(_seatID == -1 || _seatID > 4) {
            Debug.Log(" this is error seatID: " + _seatID);
            return;
        }
        if(_uiID == -1 || _uiID > 4) {
            if(GameConfig.DEBUG) {
                Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
            }
            return;
        }

        // Same wire layout as onResPeek; only the local animation differs.
        if(is_self) {
            for(int i = 0; i < 5; i++) {
                _5pokerCardData[_uiID][i] = prt.readByte();
            }
            cs_5Poker_main.getInstance.cardData = _5pokerCardData[_uiID];
            cs_5Poker_main.getInstance.setChangeCardAni();
        } else {
            for(int i = 0; i < 5; i++) {
                _5pokerCardData[_uiID][i] = prt.readByte();
                if(_isPrepare) {
                    cs_5Poker_main.getInstance.setOtherCardAni(_uiID, i, _5pokerCardData[_uiID][i]);
                }
            }
        }
    }

    protected void onResDeal(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("======================onResDeal=====================: ");
        }
        uint dwNetid = prt.readUint();

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetid) ? true : false;
        int _seatID = getSeatIdFromNetId(dwNetid);
        int _uiID = getUIIdFromSeatID(_seatID);
        if(_seatID == -1 || _seatID > 4) {
            Debug.LogError(" this is error seatID: " + _seatID);
            return;
        }
        if(_uiID == -1 || _uiID > 4) {
            if(GameConfig.DEBUG) {
                Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
            }
            return;
        }
        // A local deal moves the game to HOLDORDEAL. Autospin re-arms when the switch is on and
        // count is at least 0, so also when no rounds remain.
        if(is_self) {
            for(int i = 0; i < 5; i++) {
                _5pokerCardData[_uiID][i] = prt.readByte();
            }
            cs_5Poker_main.getInstance.cardData = _5pokerCardData[_uiID];
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.HOLDORDEAL;
            cs_5Poker_main.getInstance.onStateChange(_uiID);
            if (_autospin_switch && _auto_spin_count >= 0) {
                // The wait after a JP begin is 175 frames; otherwise it is 50.
                if (_isJp) {
                    _autospin_delay_frame = 175;
                } else {
                    _autospin_delay_frame = 50;
                }
                _is_autospin = true;
                _autospin_timer = 0;
            }
        } else {
            for(int i = 0; i < 5; i++) {
                _5pokerCardData[_uiID][i] = prt.readByte();
                if(_isPrepare) {
                    cs_5Poker_main.getInstance.setOtherCardAni(_uiID, i, _5pokerCardData[_uiID][i]);
                }
            }
        }
    }

    /// <summary>
    /// Bonus game open  cType
    /// </summary>
    protected void onResBonusOpen(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("Bonusgame open");
        }
        // Play bet and multiplier are both read with readC_DWORD, and winning = bet × multiplier;
        // for example 200 × 15 = 3000. cVersion is fixed at 1 and is not read from the packet.
        double cPlayBet = prt.readC_DWORD();
        int cVersion = (int)1; // 如果後端給0  就是內含下注值 但不顯示  0是舊的JP  1是新的JP   內含下注值
        double cBonusWinning = cPlayBet * prt.readC_DWORD();
        int cStoryID = prt.readByte();
        int cParam_A = prt.readInt();
        int cParam_B = prt.readInt();
        if(GameConfig.DEBUG) {
            Debug.Log("play_bet: " + cPlayBet);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("bonus_winning: " + cBonusWinning);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("story_id: " + cStoryID);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("param_A: " + cParam_A);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("param_B: " + cParam_B);
        }

        _is_inBonus = true;

        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        // Values are truncated to int and passed in the order [winning, bet, A, B].
        int[] arr = {(int)cBonusWinning, (int)cPlayBet, (cParam_A), (cParam_B) };
        cs_main.getInstance.getPM.setBonusGameInfo(cVersion, cStoryID, arr);
    }

    protected void onInDateBonusRes(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("Bonusgame Res Open Data");
        }
        // Same wire layout as onResBonusOpen. It only sets bonus state and fills bonusData in the
        // order [bet, version, winning, story, A, B], without touching audio or calling
        // setBonusGameInfo.
        double cPlayBet = prt.readC_DWORD();
        int cVersion = (int)1; // 如果後端給0  就是內含下注值 但不顯示  0是舊的JP  1是新的JP   內含下注值
        double cBonusWinning = cPlayBet * prt.readC_DWORD();
        int cStoryID = prt.readByte();
        int cParam_A = prt.readInt();
        int cParam_B = prt.readInt();
        if(GameConfig.DEBUG) {
            Debug.Log("play_bet: " + cPlayBet);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("bonus_winning: " + cBonusWinning);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("story_id: " + cStoryID);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("param_A: " + cParam_A);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("param_B: " + cParam_B);
        }

        _is_inBonus = true;

        bonusData[0] = (int)cPlayBet;
        bonusData[1] = cVersion;
        bonusData[2] = (int)cBonusWinning;
        bonusData[3] = cStoryID;
        bonusData[4] = cParam_A;
        bonusData[5] = cParam_B;
    }

    protected void onResGambleOpen(TcpNet.FlashResponseBase prt) {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if(self_data == null) {
            return;
        }
        // Reads the largest amount the gamble can reach as a double and forwards it alone under
        // 1010. If the self-data singleton is null, it returns before reading.
        double _gambleCanGetMax = prt.readDouble();
        if(GameConfig.DEBUG) {
            Debug.Log("onResGambleOpen: " + _gambleCanGetMax);
        }

        ArrayList _parm = new ArrayList();

        _parm.Add(_gambleCanGetMax);
        GameStateSubject.Instance.SubjectNotify(1010, _parm);
    }

    protected void onInDateGambleResult(TcpNet.FlashResponseBase prt) {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if(self_data == null) {
            return;
        }
        // Layout: win type byte, finish flag byte (1 means finished), bank as a double. They are
        // forwarded in that order under 1011.
        int _winType = prt.readByte();
        bool isFinsh = ((prt.readByte() == 1) ? true : false);
        double gamble_bank = prt.readDouble();

        if(GameConfig.DEBUG) {
            Debug.Log("winType: " + _winType);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("isFinsh: " + isFinsh);
        }
        if(GameConfig.DEBUG) {
            Debug.Log("gamble_bank: " + gamble_bank);
        }

        ArrayList _parm = new ArrayList();

        _parm.Add(_winType);
        _parm.Add(isFinsh);
        _parm.Add(gamble_bank);
        GameStateSubject.Instance.SubjectNotify(1011, _parm);
    }

    protected void onInDateDisplayBegin(TcpNet.FlashResponseBase prt) {
        if(GameConfig.DEBUG) {
            Debug.Log("======================onInDateDisplayBegin=====================: ");
        }
        // Layout: net id, pref type byte, hand type byte, JP flag byte, amount as a double. All
        // are read before the seat checks.
        uint dwNetId = prt.readUint();
        int _prefType = prt.readByte();
        int cType = prt.readByte();

        bool isJpWin = ((prt.readByte() == 1) ? true : false);
        double _cCandy = prt.readDouble();

        int _seatID = getSeatIdFromNetId(dwNetId);
        int _uiID = getUIIdFromSeatID(_seatID);
        if(_seatID == -1 || _seatID > 4) {
            Debug.LogError(" this is error seatID: " + _seatID);
            return;
        }
        if(_uiID == -1 || _uiID > 4) {
            if(GameConfig.DEBUG) {
                Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
            }
            return;
        }

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetId) ? true : false;
        if(is_self) {
            if(GameConfig.DEBUG) {
                Debug.Log("onInDateDisplayBegin: " + cType);
            }

            // isReward is false for hand types 0, 3 and 13, and true for every other value,
            // including 1 and 2.
            if(cType == 13
                        || cType == 3
                        || cType == 0
            ) {
                cs_5Poker_main.getInstance.isReward = false;
            }else {
                cs_5Poker_main.getInstance.isReward = true;
            }
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.GAMBLEORWIN;
            cs_5Poker_main.getInstance.onStateChange(_uiID);
            // Only hand types 3 and up lead to a payout here. A JP win enters bonus state and
            // shows the bonus title with the amount.
            if(cType >= 3) { //  # 牌型(0:沒有牌型, 1:一對 2:兩對, 3:三條, 4:順子 5:同花 6:葫蘆 7:四條 8:同花順 9:皇家同花順, 10:FISH Calm 11:FISH Fireball)

                if(isJpWin) { //是否Jp 
                    _is_inBonus = true;

                    cs_5Poker_main.getInstance.gameEndType = 1;

                    cs_5Poker_main.getInstance.showBonusGameTitle(_cCandy);
                } else {
                    // Without a JP, the reward type comes from getRewardType; for example, type 5
                    // gives 2.
                    int _rewardType = getRewardType(cType);
                    cs_5Poker_main.getInstance.gameEndType = 0;
                    cs_5Poker_main.getInstance.OnGetMoney(_cCandy, _rewardType, cType);

                    // Autospin re-arms here only for types above 6. Type 7 (isReward true) waits
                    // 175 frames and type 13 (isReward false) waits 75. For lower types, re-arming
                    // is left to the display end packet.
                    if(cType > 6 && _autospin_switch) {
                        if(cs_5Poker_main.getInstance.isReward) {
                            _autospin_delay_frame = 175;
                        } else {
                            _autospin_delay_frame = 75;
                        }
                        _is_autospin = true;
                        _autospin_timer = 0;
                    }
                }
            }

        } else {
            ///同步玩家時
            if(isJpWin) { //是否Jp 
                // For other players: a JP sends 1005 with the slot, type 2 sends 1002, and types 3
                // and up with pref type below 13 play the money animation when prepared. Any other
                // type produces nothing.
                ArrayList _parm = new ArrayList();

                _parm.Add(_uiID);
                GameStateSubject.Instance.SubjectNotify(1005, _parm);
            } else {
                if(cType == 2) {
                    ArrayList _parm = new ArrayList();

                    _parm.Add(_uiID);
                    GameStateSubject.Instance.SubjectNotify(1002, _parm);
                } else if(cType >= 3 && _prefType < 13) {
                    int _rewardType = getRewardType(cType);
                    if(_isPrepare) {
                        cs_5Poker_main.getInstance.OnOtherGetMoney(_cCandy, _rewardType, _uiID, _prefType);
                    }
                }
            }
        }
    }

    protected void onInDateDisplayEnd(TcpNet.FlashResponseBase prt) {
        uint dwNetId = prt.readUint();
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        bool is_self = (self_data.net_id == dwNetId) ? true : false;
        int _seatID = getSeatIdFromNetId(dwNetId);
        int _uiID = getUIIdFromSeatID(_seatID);
        if(_seatID == -1 || _seatID > 4) {
            Debug.LogError(" this is error seatID: " + _seatID);
            return;
        }
        if(_uiID == -1 || _uiID > 4) {
            if(GameConfig.DEBUG) {
                Debug.LogError("同步玩家時, uiID尚未實作: " + _uiID);
            }
            return;
        }

        // The display type is read after the seat checks, so a packet for an unknown seat leaves
        // it unread.
        int cDisplayType = prt.readByte();
        // Local display type 0 returns to BETORSTART. Type 1 does the same, also tells the server
        // through sendDisplayEnd and clears bonus state. Type 2 does nothing.
        if(is_self) {
            if(cDisplayType == 0) {
                cs_5Poker_main.getInstance.foldCardAnimation(_uiID);
                cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.BETORSTART;
                cs_5Poker_main.getInstance.onStateChange(_uiID);
                cs_5Poker_main.getInstance.setBtnAutoEnable(true);
                // Autospin resumes after 40 frames when the switch is on and count is at least 0;
                // otherwise it stops.
                if (_autospin_switch && _auto_spin_count >= 0) {
                    _autospin_delay_frame = 40;
                    _is_autospin = true;
                    _autospin_timer = 0;
                } else {
                    _is_autospin = false;
                }
            } else if(cDisplayType == 2) {
            } else if(cDisplayType == 1) {
                if(GameConfig.DEBUG) {
                    Debug.Log("通知 client 完成 bonus, 可以切回到開始下注狀態");
                }
                cs_net_sender_5Poker.getInstance.sendDisplayEnd();

                cs_5Poker_main.getInstance.foldCardAnimation(_uiID);
                cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.BETORSTART;
                cs_5Poker_main.getInstance.onStateChange(_uiID);
                _is_inBonus = false;
                cs_5Poker_main.getInstance.setBtnAutoEnable(true);
                if (_autospin_switch && _auto_spin_count >= 0) {
                    _autospin_delay_frame = 40;
                    _is_autospin = true;
                    _autospin_timer = 0;
                } else {
                    _is_autospin = false;
                }
            }

        } else {
            // For other players with type 0 or 1: fold if prepared, zero their card row, then send
            // 1001 with their slot.
            if(cDisplayType == 0 || cDisplayType == 1) {
                if(_isPrepare) {
                    cs_5Poker_main.getInstance.foldCardAnimation(_uiID);
                }
                resetCard(_uiID);
                ArrayList _parm = new ArrayList();

                _parm.Add(_uiID);
                GameStateSubject.Instance.SubjectNotify(1001, _parm);
            }

        }
    }

    protected void onResBuyBet(TcpNet.FlashResponseBase prt) {
    }
    #endregion

    #region method
    /// <summary>
    /// Seat request order: first the reconnect seat, if reconnect is enabled, the seat is below 5
    /// and it is empty; otherwise the lowest empty seat 0-4. ReadySeatID records the request before
    /// it is sent.
    /// </summary>
    void checkSitDown(bool check_room = false) {
        if(!check_room) {
            if(cs_main.getInstance.getReConnectData.isEnableReConnect) {
                int reconnect_site_id = cs_main.getInstance.getReConnectData.lastSeatID;
                if(reconnect_site_id < 5 && _5Poker_seat_buf[reconnect_site_id] == 0) {
                    if(GameConfig.DEBUG) {
                        Debug.Log("Reconnect跟server請求坐下 seat id : " + reconnect_site_id);
                    }
                    cs_player_self_data.getInstance.ReadySeatID = reconnect_site_id;
                    cs_net_sender_5Poker.getInstance.SendTrySitDown(reconnect_site_id);
                    return;
                }
            }
            for(int i = 0; i < 5; i++) {
                if(_5Poker_seat_buf[i] == 0) {
                    if(GameConfig.DEBUG) {
                        Debug.Log("跟server請求坐下 seat id : " + i);
                    }
                    cs_player_self_data.getInstance.ReadySeatID = i;
                    cs_net_sender_5Poker.getInstance.SendTrySitDown(i);
                    return;
                }
            }
        }
        if(GameConfig.DEBUG) {
            Debug.LogWarning("沒空位了 ,換桌");
        }
        // Reached when no seat is empty or when check_room is true. A room change is flagged, and
        // a message is queued only if _joinOtherTable is set.
        _change_room = true;
        if(_joinOtherTable) {
            ArrayList pm_ary = new ArrayList();
            pm_ary.Add((int)0); // access gamehall
            pm_ary.Add((uint)2040); // game id
            pm_ary.Add(false);  // is in game
            cs_main.getInstance.getCsMM.addMessage(1, pm_ary, MsgUniqueType.NORMAL);
        }
    }

    public void resetTryJoinOtherCounter() {
        _try_join_other_counter = 1;
    }

    /// <summary>
    /// The counter grows 1 → 51 → 101 and so on. The check runs before the addition, so from 9951
    /// it reaches 10001 and then stays there. Each call sends the current value.
    /// </summary>
    public void tryJoinOtherRoom() {
        if(_try_join_other_counter < 10000) {
            _try_join_other_counter += 50;
        }
        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }

    /// <summary>
    /// Maps hand type to reward type: 3 → 4, 4 → 3, 5 and 6 → 2, 7 to 12 → 1. Anything else,
    /// including 0-2 and 13, gives -1.
    /// </summary>
    public int getRewardType(int _cType) {
        int _rewardType = -1;
        switch(_cType) {
        case 3:
            _rewardType = 4;
            break;
        case 4:
            _rewardType = 3;
            break;
        case 5:
            _rewardType = 2;
            break;
        case 6:
            _rewardType = 2;
            break;
        case 7:
        case 8:
        case 9:
        case 10:
        case 11:
        case 12:
            _rewardType = 1;
            break;
        }
        return _rewardType;
    }
    #endregion

    #region test method
    /// <summary>
    /// Zeroes one UI row; a slot outside 0-4 throws. It also resets both turn counters, whichever
    /// row is reset.
    /// </summary>
    public void resetCard(int _uiID) {
        for(int i = 0; i < _5pokerCardData[_uiID].Length; i++) {
            _5pokerCardData[_uiID][i] = 0;
        }

        testPeekTurn = 0;
        testChangeTurn = 0;
    }

    public void selfStandUp() {
        if(GameConfig.DEBUG) {
            Debug.Log("自己離桌");
        }
        // Clears cards, slot mapping, reward and visible type for all five UI slots. The seat
        // buffer is left for the next onResInitInfo to replace.
        for(int i = 0; i < 5; i++) {
            resetCard(i);
            _5Poker_UI_buf[i] = -1;
            _5pokerRewardType[i] = 0;
            _5pokerCardVisibleType[i] = 0;
        }

        cs_player_self_data self_data = cs_player_self_data.getInstance;
        self_data.SeatID = (-1);
        _is_inBonus = false;
        _is_sitdown = false;
        _isJp = false;
        _joinOtherTable = false;
        _isPrepare = false;
        _5Poker_player_data.Clear();
    }

    /// <summary>
    /// Runs the display-end flow locally for UI slot 0. Unlike the packet handler, it needs count
    /// of at least 1 to resume autospin, sets no delay, opens the pay table when autospin is off,
    /// and honours IsWantStop.
    /// </summary>
    public void onDisplayEnd(int _cType) {
        if(_cType == 0) {

            cs_5Poker_main.getInstance.foldCardAnimation(0);
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.BETORSTART;
            cs_5Poker_main.getInstance.onStateChange(0);
            cs_5Poker_main.getInstance.setBtnAutoEnable(true);
            if(!_autospin_switch) {
                cs_5Poker_main.getInstance.openPayTableBtn();
            }
            if (_autospin_switch && _auto_spin_count >= 1) {
                if (!IsWantStop) {
                    _is_autospin = true;
                    _autospin_timer = 0;
                } else {
                    IsWantStop = false;
                }

            } else {
                _is_autospin = false;
            }
        }else if(_cType == 2) {

        } else if(_cType == 1) {
            if(GameConfig.DEBUG) {
                Debug.Log("通知 client 完成 bonus, 可以切回到開始下注狀態");
            }
            cs_net_sender_5Poker.getInstance.sendDisplayEnd();

            cs_5Poker_main.getInstance.foldCardAnimation(0);
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.BETORSTART;
            cs_5Poker_main.getInstance.onStateChange(0);
            _is_inBonus = false;
            if(!_autospin_switch) {
                cs_5Poker_main.getInstance.openPayTableBtn();
            }
            cs_5Poker_main.getInstance.setBtnAutoEnable(true);
            if (_autospin_switch && _auto_spin_count >= 1) {
                if (!IsWantStop) {
                    _is_autospin = true;
                    _autospin_timer = 0;
                } else {
                    IsWantStop = false;
                }

            } else {
                _is_autospin = false;
            }
        }

    }

    /// <summary>
    /// 更新次數
    /// </summary>
    public void onUpdatePeek(int peekNum) {
        // Unlike the packet handler, this sets only IsCanTurn and the coin display. It leaves
        // TotalTurn unchanged and ignores _isPrepare.
        cs_5Poker_main.getInstance.IsCanTurn = peekNum;
        cs_5Poker_main.getInstance.updatePeenCoin(peekNum);
    }
    /// <summary>
    /// 開始遊戲
    /// </summary>
    public void onResBegin() {
        // Same flow as the packet onResBegin, fixed to UI slot 0, and it also moves slot 1 through
        // onOtherStateChange.
        cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.PEEPORDEAL;
        cs_5Poker_main.getInstance.onStateChange(0);
        cs_5Poker_main.getInstance.onOtherStateChange(1);

        ArrayList _parm = new ArrayList();

        _parm.Add(0);

        if (_autospin_switch && _auto_spin_count >= 1) { //autospin
            _parm.Add(true);
            _auto_spin_count--;
            _parm.Add(_auto_spin_count);
            _is_autospin = true;
            _autospin_timer = 0;
        } else {    // no autospin
            _parm.Add(false);
        }
        // The delay here is 40 frames, where the packet version uses 35.
        _autospin_delay_frame = 40;
        GameStateSubject.Instance.SubjectNotify(1001, _parm);

    }

    /// <summary>
    /// 領取換牌結果 所有人都會收到; 前端顯示於指定位置 
    /// </summary>
    public void onResPeek(int _index) {
        // Writes the value for the current turn into slot 0 at _index and mirrors it to UI slot 1.
        // Turns 0-4 each have a value; turn 5 matches no case and leaves the card unchanged. The
        // counter then passes 5 and wraps to 0, so six calls make one cycle.
        switch(testPeekTurn) {
        case 0:
            _5pokerCardData[0][_index] = 67;
            break;
        case 1:
            _5pokerCardData[0][_index] = 29;
            break;
        case 2:
            _5pokerCardData[0][_index] = 29;
            break;
        case 3:
            _5pokerCardData[0][_index] = 22;
            break;
        case 4:
            _5pokerCardData[0][_index] = 23;
            break;
        }
        cs_5Poker_main.getInstance.cardData = _5pokerCardData[0];
        cs_5Poker_main.getInstance.setCardAni();
        cs_5Poker_main.getInstance.setOtherCardAni(1, _index, _5pokerCardData[0][_index]);

        testPeekTurn++;

        if(testPeekTurn > 5) {
            testPeekTurn = 0;
        }
    }

    /// <summary>
    /// 領取換牌結果 所有人都會收到; 前端顯示於指定位置 
    /// </summary>
    public void onResChange(int _index) {
        // Same six-call cycle as onResPeek(int), with its own counter and the change animation.
        switch(testChangeTurn) {
        case 0:
            _5pokerCardData[0][_index] = 65;
            break;
        case 1:
            _5pokerCardData[0][_index] = 50;
            break;
        case 2:
            _5pokerCardData[0][_index] = 30;
            break;
        case 3:
            _5pokerCardData[0][_index] = 66;
            break;
        case 4:
            _5pokerCardData[0][_index] = 45;
            break;
        }
        cs_5Poker_main.getInstance.cardData = _5pokerCardData[0];
        cs_5Poker_main.getInstance.setChangeCardAni();

        cs_5Poker_main.getInstance.setOtherCardAni(1, _index, _5pokerCardData[0][_index]);

        testChangeTurn++;

        if(testChangeTurn > 5) {
            testChangeTurn = 0;
        }
    }

    public void onResDeal() {
        // The first call outside HOLDORDEAL shows the first fixed hand. Both branches set
        // HOLDORDEAL, so every later call takes the second branch and sends sendDisplayBegin until
        // the state changes elsewhere. Neither hand is written to _5pokerCardData.
        if(cs_5Poker_main.getInstance.m_GameState != cs_5Poker_main.gameState.HOLDORDEAL) {
            int[] _holdData = { 40, 29, 29, 65, 22 };
            cs_5Poker_main.getInstance.cardData = _holdData;
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.HOLDORDEAL;
            cs_5Poker_main.getInstance.onStateChange(0);

            for(int i = 0; i < _holdData.Length; i++) {
                cs_5Poker_main.getInstance.setOtherCardAni(1, i, _holdData[i]);
            }
        }else {
            int[] _finalData = { 33, 20, 5, 65, 47 };
            cs_5Poker_main.getInstance.cardData = _finalData;
            cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.HOLDORDEAL;
            cs_5Poker_main.getInstance.onStateChange(0);

            for(int i = 0; i < _finalData.Length; i++) {
                cs_5Poker_main.getInstance.setOtherCardAni(1, i, _finalData[i]);
            }

            cs_net_sender_5Poker.getInstance.sendDisplayBegin();
        }
        // Armed with a 150-frame delay when the switch is on and count is at least 0, after either
        // branch.
        if (_autospin_switch && _auto_spin_count >= 0) {
            _autospin_delay_frame = 150;
            _is_autospin = true;
            _autospin_timer = 0;
        }
    }

    /// <summary>
    /// 停止連打下注  開始顯示結果請求  cType
    /// </summary>
    public void onDisplayBegin() {
        // With _prefType fixed at 3, neither the JP branch (10) nor the autospin branch (above 6)
        // is taken. It always calls OnGetMoney with reward type 4.
        int _prefType = 3;
        double _cCandy = 100000;
        Debug.Log("prefType: " + _prefType);
        cs_5Poker_main.getInstance.m_GameState = cs_5Poker_main.gameState.GAMBLEORWIN;
        cs_5Poker_main.getInstance.onStateChange(0);
        if(_prefType >= 3) { //  # 牌型(0:沒有牌型, 1:一對 2:兩對, 3:三條, 4:順子 5:同花 6:葫蘆 7:四條 8:同花順 9:皇家同花順, 10:FISH Calm 11:FISH Fireball)
            if(_prefType == 10) { //是否Jp 
                cs_5Poker_main.getInstance.gameEndType = 1;

                cs_5Poker_main.getInstance.showBonusGameTitle(_cCandy);
            } else {
                cs_5Poker_main.getInstance.gameEndType = 0;
                int _rewardType = getRewardType(_prefType);
                cs_5Poker_main.getInstance.OnGetMoney(_cCandy, _rewardType, _prefType);

                if(_autospin_switch && _auto_spin_count >= 0 && _prefType > 6) {
                    _is_autospin = true;
                    _autospin_timer = 0;
                }
            }
        }
    }
    /// <summary>
    /// Bonus game open  cType
    /// </summary>
    public void onBonusOpen() {
        Debug.Log("Bonusgame Open");
        uint cPlayBet = 10000;
        int cVersion = (int)1; // 如果後端給0  就是內含下注值 但不顯示  0是舊的JP  1是新的JP   內含下注值
        // Winning is 90 × 10000 = 900000. It is passed with bet 10000, story 5 and params 2 and 0,
        // in the same array order as onResBonusOpen.
        double cBonusWinning = 90 * cPlayBet;
        int cStoryID = 5;
        int cParam_A = 2;
        int cParam_B = 0;

        _is_inBonus = true;

        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
        int[] arr = { (int)cBonusWinning, (int)cPlayBet, (cParam_A), (cParam_B) };
        cs_main.getInstance.getPM.setBonusGameInfo(cVersion, cStoryID, arr);
    }

    public void onGambleOpen() {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if(self_data == null) {
            return;
        }
        // The maximum is fixed at 300000 and sent under the same notification as onResGambleOpen.
        double _gambleCanGetMax = 300000.0F;

        ArrayList _parm = new ArrayList();

        _parm.Add(_gambleCanGetMax);
        GameStateSubject.Instance.SubjectNotify(1010, _parm);
    }

    public void onGambleResult() {
        // Random.Range with int bounds excludes the upper bound, so the win type is 0, 1 or 2.
        // Type 0 halves the bank to 150000, 1 keeps 300000, and 2 doubles it to 600000.
        int _winType = UnityEngine.Random.Range(0, 3);
        double gamble_bank = 300000.0F;
        if(_winType == 0) {
            gamble_bank = gamble_bank / 2;
        } else if(_winType == 1) {

        } else {
            gamble_bank = gamble_bank * 2;
        }

        // The payload is [winType, bank]; onInDateGambleResult sends three elements, with the
        // finish flag between these two.
        ArrayList _parm = new ArrayList();

        _parm.Add(_winType);
        _parm.Add(gamble_bank);
        GameStateSubject.Instance.SubjectNotify(1011, _parm);
    }
    #endregion

    /// <summary>
    /// One seat record of the init packet: net id, five card bytes, then the type byte and the
    /// reward byte.
    /// </summary>
    private struct SeatData { //__CG__PKP_SEAT_DATA
        private uint _dwNetID;


        private int[] _cCard;

        private int _cType;
        private int _cReward;

        public uint dwNetID {
            get { return _dwNetID; }
        }

        public int[] cCard {
            get { return _cCard; }
        }

        public int cType {
            get { return _cType; }
        }

        public int cReward {
            get { return _cReward; }
        }

        /// <summary>
        /// Until Init runs, a default SeatData has a null card array, so the properties must not be
        /// read before it.
        /// </summary>
        public void Init(ref TcpNet.FlashResponseBase prt) {
            _cCard = new int[5];
            _dwNetID = prt.readUint();
            for(int i = 0; i < cCard.Length; i++) {
                _cCard[i] = prt.readByte();
            }
            _cType = prt.readByte();    // 0:通常, 1:JP, 2:BB, 3:fish, 4:compare
            _cReward = prt.readByte();  // 0:不中, 1:2倍獎, 2:4倍獎, 3:6倍獎, 4:10倍獎
        }
    }
}
