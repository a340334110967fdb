/*
 * Keeps the client-side state of one roulette table: the six seats, the local player's place and
 * bet value, the result history, and which client game state is current. Server packets arrive
 * through onSvrRouletteCtrlResponse, which picks a handler by packet type. The handlers read
 * fields in the order the server wrote them, update the seat buffer and the two state fields, and
 * pass results to the UI as ArrayList payloads through GameStateSubject and InGameTableSubject.
 * onSvr_JoinGame has to run before any action packet or state change, because it fills the action
 * table and the state-init table that onSvr_Require and changeState look up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

public class cs_roulette_control {
    public const int GAME_ID = DefGameID.ROULETTE;
    public const uint GAME_STATE_NONE = 0;
    public const uint GAME_STATE_JOIN_GAME = 1;
    public const uint GAME_STATE_NO_BET = 2;
    public const uint GAME_STATE_CONFIRM_BET = 3;
    public const uint GAME_STATE_FINISH_BET = 4;
    public const uint GAME_STATE_BUY_IN = 5;
    public const uint GAME_STATE_VIEWING = 6;
    public const uint GAME_STATE_NUM = 7;

    public const int GMAE_HIT_TEST_FRAME = 2;

    public const uint BET_TYPE_BASE = 0;
    public const uint BET_TYPE_UNIFORM = 1;

    // 當前位置狀態
    bool _is_sitdown;
    bool _change_room;
    bool _joinOtherTable;
    bool _is_spin;
    /// <summary>
    /// Server round phase, 0 to 5. It is loaded from the join packet and then overwritten by the
    /// spin (3), result (4), cleanup (5) and new-round (2) handlers; onSvr_RequireUpdatePlace uses
    /// it to pick the local state after sitting down.
    /// </summary>
    uint _nGameServerState;
    /// <summary>
    /// Client state, one of the GAME_STATE_* values. It is written only by changeState.
    /// </summary>
    uint _nGameState;
    uint _nGameStateBeforeBuyIn;
    int _nHitTestUpdateCnt;

    bool _bMouseWork;

    ArrayList[] InitArgs;
    Dictionary<int, ResponseFun> _roulette_ctrl_response_func = new Dictionary<int, ResponseFun>();
    Dictionary<uint, SvrRequireFun> _vSvrRequireFunc = new Dictionary<uint, SvrRequireFun>();
    Dictionary<uint, InitStateFunc> _vInitStateFunc = new Dictionary<uint, InitStateFunc>();
    public cs_roulette_game_info[] _roulette_game_info = new cs_roulette_game_info[4];

    /// <summary>
    /// Net id sitting in each of the six seats, indexed by seat; 0 marks an empty seat, and
    /// checkSitDown looks for such zeros.
    /// </summary>
    uint[] _roulette_seat_buf = new uint[6];
    public List<int> History = new List<int>();
    //----------------------玩家資訊------------------------
    Dictionary<uint, cs_player_data> _slots_player_data = new Dictionary<uint, cs_player_data>();

    cs_slots_result_data[] _slots_result_data = new cs_slots_result_data[5];

    /// <summary>
    /// Fills all four slots of _roulette_game_info so that the public array holds no null entries.
    /// </summary>
    public cs_roulette_control() {
        for(int i = 0 ; i < 4 ; ++i) {
            _roulette_game_info[i]= new cs_roulette_game_info();
        }
    }
    /**
     * 所有座位上 user 的 net id
     */ 
    public uint[] getNetIdFromSeatId
    {
        get{
            return _roulette_seat_buf;
        }
    }
    /**
     * 由netid 取得在桌子的哪一個位置
     */
    public int getSeatIdFromNetId(uint net_id)
    {
        // Linear search over the six seats, so the first match wins. For example, a buffer of {0,
        // 55, 0, 0, 0, 0} returns 1 for net id 55 and -1 for net id 56. Passing 0 returns the
        // first empty seat.
        for(int i = 0 ; i < 6; ++i)
        {
            if( _roulette_seat_buf[i] == net_id)
            {
                return i;
            }            
        }
        return -1;
    }
    /**
     * 取得自己的座位號碼
     */
    public int getSelfSeatId()
    {
        // Reads the place held in _selfInfo, which the server sets. That is separate from
        // cs_player_self_data.SeatID, which selfSitDown and selfStandUp change.
        return _selfInfo.getPlace();
    }

    /// <summary>
    /// 加入玩家資訊
    /// </summary>
    /// <param name="net_id">Net_id.</param>
    /// <param name="player_data">Player_data.</param>
    public void addRoulettePlayerData( uint net_id , cs_player_data player_data )
    {
        // A duplicate net id replaces the earlier entry, so Add below never throws. The warning is
        // logged only in debug builds.
        if( _slots_player_data.ContainsKey(net_id) == true )
        {
            if(GameConfig.DEBUG)
            {
                Debug.LogWarning("其他玩家資訊尚未被清除");
            }
            _slots_player_data.Remove(net_id);
        }
        _slots_player_data.Add( net_id , player_data );
    }

    /// <summary>
    /// 取得某netid 的玩家資訊
    /// </summary>
    /// <returns>The slots player data.</returns>
    /// <param name="net_id">Net identifier.</param>
    public cs_player_data getRoulettePlayerData( uint net_id )
    {
        // The local player is returned from the singleton before the dictionary is checked, so the
        // local player never needs to be added. An unknown net id logs an error and returns null.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if( self_data.net_id == net_id)
        {
            return self_data;
        }
        if( _slots_player_data == null)
        {
            Debug.LogError("_slots_player_data is null");
            return null;
        }
        if( _slots_player_data.ContainsKey(net_id) == false)
        {
            Debug.LogError(string.Format("_slots_player_data unknow key {0}" , net_id));
            return null;
        }
        return _slots_player_data[net_id];
    }


    /// <summary>
    /// 取得滾輪結果
    /// </summary>
    /// <returns>The result data.</returns>
    public cs_slots_result_data[] getResultData
    {
        get { return _slots_result_data; }
    }

    /// <summary>
    /// 是否已經坐下.
    /// </summary>
    public bool isSitDown
    {
        get { return _is_sitdown; }
    }

    public bool isChangeRoom
	{
		get { return _change_room; }
		set { _change_room = value; }
	}
		
    public bool isJoinOtherTable
    {
        get { return _joinOtherTable;}
        set { _joinOtherTable = value; }
    }

    public bool isSpin
    {
        get { return _is_spin; }
    }

    public uint nGameServerState
    {
        get { return _nGameServerState; }
    }

	public class RouletteSelfInfo
    {
        int _nPlace;
        double _nBetValue;
        bool _bRebetExisted;
        public RouletteSelfInfo()
        {
            // A place of 6 means "not seated". The handlers treat it as the deny or viewing case,
            // and onSvr_JoinGame tries to sit down when the place is 6 or more.
            _nPlace           = 6; // null
            _bRebetExisted    = false;
            _nBetValue        = 0;
        }
        public void setPlace(int nPlace)
        {
            _nPlace = nPlace;
        }
        public int getPlace()
        {
            return _nPlace;
        }
        public void setBetValue(double nValue)
        {
            _nBetValue = nValue;
        }
        public double getBetValue()
        {
            return _nBetValue;
        }
        public void setRebetExistence(bool bRebetExisted)
        {
            _bRebetExisted = bRebetExisted;
        }
        public bool getRebetExistence()
        {
            return _bRebetExisted;
        }
    }

    public delegate void InitStateFunc();
    public delegate void SvrRequireFun(int nValueA, int nValueB);

    /// <summary>
    /// 初始化
    /// </summary>
    public void init() {
        // Resets seat occupancy, the other players' data and the flags. It leaves the game states
        // and the three dispatch tables as they are, so callbacks registered earlier stay
        // registered.
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _roulette_seat_buf = new uint[6];
        _slots_player_data = new Dictionary<uint, cs_player_data>();
        _is_spin = false;
    }

    /// <summary>
    /// 設定 Response Function
    /// </summary>
    /// <param name="recv_type">Receive type.</param>
    /// <param name="pCallbackFunc">P callback func.</param>
    public void setNetRouletteCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{
        // Dictionary.Add throws if the packet type is already registered, which is why
        // initNetRouletteCallbackFunctions returns early once any entry exists.
        _roulette_ctrl_response_func.Add(recv_type, new ResponseFun(pCallbackFunc));
	}

    public void onSvrRouletteCtrlResponse(int game_ctrl_prtType, FlashResponseBase prt)
    {
        // A packet type with no registered handler is dropped without a message.
        if (_roulette_ctrl_response_func.ContainsKey(game_ctrl_prtType))
        {
            _roulette_ctrl_response_func[game_ctrl_prtType](prt);
        }
    }

    public void initNetRouletteCallbackFunctions()
    {
        // Registration happens only once; later calls return here and do not try to re-add the
        // same keys.
        if (_roulette_ctrl_response_func.Count > 0)
        {
            return;
        }
        // Game State Related Response
        setNetRouletteCtrlCallbackFunc(2, onSvr_Require);
        setNetRouletteCtrlCallbackFunc(3, onSvr_JoinGame);
        setNetRouletteCtrlCallbackFunc(4, onSvr_ConfirmBet);
        setNetRouletteCtrlCallbackFunc(6, onSvr_Result);
        setNetRouletteCtrlCallbackFunc(7, onSvr_NewRound);
        setNetRouletteCtrlCallbackFunc(8, onSvr_Rebet);
        setNetRouletteCtrlCallbackFunc(9, onSvr_UpdateBetClock);
    }

    void initSvrRequire()
    {
        if (_vSvrRequireFunc.Count > 0)
        {
            return;
        }
        _vSvrRequireFunc.Add(0, onSvr_RequireNone);
        _vSvrRequireFunc.Add(1, onSvr_RequireUpdatePlace);
        _vSvrRequireFunc.Add(2, onSvr_RequireUpdateSeatInfo);
        _vSvrRequireFunc.Add(3, onSvr_RequireFinishBet);
        _vSvrRequireFunc.Add(4, onSvr_RequireSpin);
        _vSvrRequireFunc.Add(5, onSvr_RequireCleanup);
        _vSvrRequireFunc.Add(6, onSvr_RequireClearBet);
        _vSvrRequireFunc.Add(7, onSvr_RequireUserLeave);
        _vSvrRequireFunc.Add(8, onSvr_RequireUpdateBetClock);
        _vSvrRequireFunc.Add(9, onSvr_RequireEnableBetClock);
        _vSvrRequireFunc.Add(10, onSvr_RequireResetBetClock);
        _vSvrRequireFunc.Add(11, onSvr_RequireResetOneBetClock);
    }

    void initStateFunc()
    {
        if (_vInitStateFunc.Count > 0)
        {
            return;
        }
        _vInitStateFunc.Add(GAME_STATE_NONE, initGameStateNone);
        _vInitStateFunc.Add(GAME_STATE_JOIN_GAME, initGameStateJoinGame);
        _vInitStateFunc.Add(GAME_STATE_NO_BET, initGameStateNoBet);
        _vInitStateFunc.Add(GAME_STATE_CONFIRM_BET, initGameStateConfirmBet);
        _vInitStateFunc.Add(GAME_STATE_FINISH_BET, initGameStateFinishBet);
        _vInitStateFunc.Add(GAME_STATE_BUY_IN, initGameStateBuyIn);
        _vInitStateFunc.Add(GAME_STATE_VIEWING, initGameStateViewing);
    }
    // 摩除控制用請求 - sequence 0
    public void onSvr_Require(FlashResponseBase prt)
    {
        // Layout of an action packet: an unsigned short action code followed by two ints whose
        // meaning depends on the action. Both ints are read before the range check, so the whole
        // packet is consumed even when the action is ignored.
        int nAction = prt.readUnsignedShort();

        int nValueA = prt.readInt();
        int nValueB = prt.readInt();

        // Actions 0 to 11 match the keys that initSvrRequire adds. The lookup below needs
        // onSvr_JoinGame to have filled the table first.
        if (nAction < 0 || nAction >= 12)
        {
            return;
        }
        _vSvrRequireFunc[(uint)nAction](nValueA, nValueB);
    }

    protected void onSvr_RequireNone(int nValueA, int nValueB)
    {

    }
    protected void onSvr_RequireUpdatePlace(int nNewPlace, int nNone)
    {
        // The rebet flag is cleared on every place update, including a denied one. Only
        // onSvr_NewRound sets it again.
        _selfInfo.setRebetExistence(false);
        _selfInfo.setPlace(nNewPlace);
        // Place 6 is the server refusing a seat, and nothing else changes. A negative place, or
        // one above 6, is stored but triggers no state change.
        if (nNewPlace == 6)
        {
            // deny
        }
        else if (nNewPlace >= 0 && nNewPlace < 6)
        {
            // Server phases 0 to 2 still accept bets, so the player enters NO_BET. Phase 3 or
            // later, or an unknown value, means betting is over, so the player waits in
            // FINISH_BET.
            switch (_nGameServerState)
            {
                case 0:
                    changeState(GAME_STATE_NO_BET);
                    break;
                case 1:
                    changeState(GAME_STATE_NO_BET);
                    break;
                case 2:
                    changeState(GAME_STATE_NO_BET);
                    break;
                case 3:
                    changeState(GAME_STATE_FINISH_BET);
                    break;
                case 4:
                    changeState(GAME_STATE_FINISH_BET);
                    break;
                case 5:
                    changeState(GAME_STATE_FINISH_BET);
                    break;
                default:
                    changeState(GAME_STATE_FINISH_BET);
                    break;
            }
            // The bet value is reset to the table minimum, and the pending seat request is cleared
            // because the server has now assigned a seat.
            resetAdjustingBet();
            cs_player_self_data player_data = cs_player_self_data.getInstance;
            player_data.ReadySeatID = -1;
            player_data.SeatID = nNewPlace;

            _is_sitdown = true;
            resetTryJoinOtherCounter();
        }
    }
    protected void onSvr_RequireUpdateSeatInfo(int nSeatID, int nNetID)
    {
        cs_player_self_data player = cs_player_self_data.getInstance;
        // Computed before the buffer is updated. It is true when a different player took the seat
        // that checkSitDown last asked for. For example, ReadySeatID 2 with an update (2, 77) from
        // another player counts as taken.
        bool bSeatTaken = (player.net_id != (uint) nNetID) && (player.ReadySeatID == nSeatID);
        {
            // An out-of-range seat returns before any UI notice or buffer write.
            if (nSeatID < 0 || nSeatID >= _roulette_seat_buf.Length)
            {
                return;
            }
            ArrayList args = new ArrayList();
            args.Add((uint)nNetID);
            args.Add(nSeatID);
            // Notice 1000 carries (net id, seat) for every valid update. Notice 1001 follows only
            // when the seat became empty (net id 0).
            InGameTableSubject.Instance.SubjectNotify(1000, args);
            _roulette_seat_buf[nSeatID] = (uint)nNetID;
            if (nNetID == 0)
            {
                args = new ArrayList();
                args.Add(nSeatID);
                InGameTableSubject.Instance.SubjectNotify(1001, args);
            }
            // checkSitDown(true) skips the free-seat search and goes straight to the change-room
            // path.
            if (bSeatTaken)
            {
                checkSitDown(true);
            }
        }
    }
    protected void onSvr_RequireFinishBet(int nNoneA, int nNoneB)
    {
        if (_nGameState != GAME_STATE_FINISH_BET) 
        {
            changeState(GAME_STATE_FINISH_BET);
        }
        GameStateSubject.Instance.SubjectNotify(1044, null);
    }
    protected void onSvr_RequireSpin(int nResult, int nNone)
    {
        if (_nGameState != GAME_STATE_FINISH_BET)   
        {
            changeState(GAME_STATE_FINISH_BET);
        }
        // Forces the server phase to 3 (spinning) whatever it was. Notice 1042 carries the result
        // and the second value.
        _nGameServerState = 3;
        ArrayList arg = new ArrayList();
        arg.Add(nResult);
        arg.Add(nNone);
        GameStateSubject.Instance.SubjectNotify(1042, arg);
    }
    protected void onSvr_RequireCleanup(int nNoneA, int nNoneB)
    {
        // Phase 5 marks the end of the round; _gameInfo clears its per-round data.
        _nGameServerState = 5;
        _gameInfo.roundEndCleanup();
    }
    protected void onSvr_RequireClearBet(int nPlace, int nNoneB)
    {
        // Notice 1043 is sent for any place. Only the local player's own place drops back to
        // NO_BET, so that player can bet again.
        int nMyPlace = _selfInfo.getPlace();
        ArrayList arg = new ArrayList();
        arg.Add(nPlace);
        arg.Add(nNoneB);
        GameStateSubject.Instance.SubjectNotify(1043, arg);
        if (nMyPlace == nPlace)
        {
            changeState(GAME_STATE_NO_BET);
        }
    }
    protected void onSvr_RequireUserLeave(int nPlace, int nNone)
    {
        Debug.Log("onSvr_RequireUserLeave");
        // An out-of-range place is ignored. A valid one clears bets (1043), clears the seat view
        // (1001), resets that seat's display info, and marks the seat empty in the buffer.
        if (nPlace < 0 || nPlace >= 6)
        {

        }
        else
        {
            ArrayList arg = new ArrayList();
            arg.Add(nPlace);
            arg.Add(nNone);
            GameStateSubject.Instance.SubjectNotify(1043, arg);

            ArrayList args = new ArrayList();
            args.Add(nPlace);
            InGameTableSubject.Instance.SubjectNotify(1001, args);

            cs_main.getInstance.getPM.initDisplayInfo(nPlace);
            _roulette_seat_buf[nPlace] = 0;
        }
    }
    protected void onSvr_RequireUpdateBetClock(int nRestSec, int nNone)
    {
        // Spinning starts once 10 or fewer seconds remain, and only if no spin is already marked.
        if (nRestSec <= 10 && !isSpin)
        {
            startSpin();
        }
    }
    protected void onSvr_RequireEnableBetClock(int nRestSec, int nNone2)
    {
        ArrayList arg = new ArrayList();
        // Notice 1041 is sent with the fixed value 40, and the received seconds are not used. The
        // reset action below sends the same notice with 999.
        arg.Add(40);
        GameStateSubject.Instance.SubjectNotify(1041, arg);
    }
    protected void onSvr_RequireResetBetClock(int nNone1, int nNone2)
    {
        ArrayList arg = new ArrayList();
        arg.Add(999);
        GameStateSubject.Instance.SubjectNotify(1041, arg);
    }
    protected void onSvr_RequireResetOneBetClock(int nSeatID, int nNone)
    {

    }
    protected void onSvr_JoinGame(FlashResponseBase prt)
    {
        initSvrRequire();
        initStateFunc();
        // Join packet layout: place byte, phase int, game type byte, banker uint, tempo byte, then
        // five doubles (max bet, min bet, max buy-in, min buy-in, base chip) truncated to int. The
        // two init calls above have to come first because changeState and onSvr_Require index
        // their tables.
        _selfInfo.setPlace(prt.readUnsignedByte());
        _nGameServerState = (uint)prt.readInt();
        _gameInfo.nGameType = prt.readUnsignedByte();
        _gameInfo.dwBankerNetID = (int)prt.readUint();
        _gameInfo.nTempo = prt.readUnsignedByte();
        _gameInfo.dwMaxBet = (int)prt.readDouble();
        _gameInfo.dwMinBet = (int)prt.readDouble();
        _gameInfo.dwMaxBuyIn = (int)prt.readDouble();
        _gameInfo.dwMinBuyIn = (int)prt.readDouble();
        _gameInfo.dwBaseChipValue = (int)prt.readDouble();
        // 就是指向觀眾席
        changeState(GAME_STATE_VIEWING);
        
        // The state is set to VIEWING before the seats are read on purpose. If the local net id is
        // found in a seat, onSvr_RequireUpdatePlace overrides VIEWING with NO_BET or FINISH_BET.
        packetHandle_showEntireSeatStatus(prt);
        packetHandle_showEntireResultRecord(prt);
        int nLastestResult = 0;
        immedidateShowResult(nLastestResult);
        // What follows in the packet depends on the phase: bets for phases 2 and 3 (plus the spin
        // result for 3), income and win areas for phase 4, and nothing for 0, 1 and 5, where the
        // bet grid is reset to zero.
        switch(_nGameServerState)
        {
            case 0:
                {
                    ClearInitArgs();
                } break;
            case 1:
                {
                    ClearInitArgs();
                } break;
            case 2:
                {
                    readPacket_FullTableBet(prt);
                } break;
            case 3:
                {
                    readPacket_FullTableBet(prt);
                    immedidateShowResult(prt.readInt());
                } break;
            case 4:
                {
                    ClearInitArgs();
                    packetHandle_readIncome(prt);
                    packetHandle_readWinArea(prt);
                }break;
            case 5:
                {
                    ClearInitArgs();
                }break;
            default:
                break;
        }
        resetAdjustingBet();
        // set flashCallback

        initNetRouletteCallbackFunctions();
        // The player is still unseated after the seat scan, so a free seat is requested.
        if (_selfInfo.getPlace() >= 6)
        {
            checkSitDown();
        }
    }
    protected void onSvr_ConfirmBet(FlashResponseBase prt)
    {
        int nPlace = (int)prt.readUnsignedByte();
        int nChipIndex = (int)prt.readUnsignedByte();
        uint dwNum = prt.readUint();
        // Only a byte of exactly 1 counts as confirmed.
        bool bIsConfirmed = prt.readByte() == 1 ? true : false;
        ArrayList arg = new ArrayList();
        arg.Add(nPlace);
        arg.Add(nChipIndex);
        arg.Add(dwNum);
        arg.Add(bIsConfirmed);
        // Notice 1040 carries (place, chip index, count, confirmed) for every seat. Only a
        // confirmed bet at the local place changes the local state.
        GameStateSubject.Instance.SubjectNotify(1040, arg);

        int nMyPlace = _selfInfo.getPlace();
        if (nMyPlace == nPlace)
        {
            if (bIsConfirmed)
            {
                // 提示已確認下注
                if (_nGameState != GAME_STATE_CONFIRM_BET)
                {
                    changeState(GAME_STATE_CONFIRM_BET);
                }
            }
        }
    }
    protected void onSvr_Rebet(FlashResponseBase prt)
    {
        int place = (int)prt.readUnsignedByte();
        bool isConfirmed = prt.readUnsignedByte() == 1 ? true : false;
        // The rebet list must be read before the place check so that the whole packet is consumed.
        // A confirmed rebet at the local place goes to FINISH_BET; otherwise the player waits in
        // CONFIRM_BET.
        readPacket_RebetData(prt, place);
        
        if (place == _selfInfo.getPlace())
        {
            if (isConfirmed)
            {
                changeState(GAME_STATE_FINISH_BET);
            }
            else
            {
                if (_nGameState != GAME_STATE_CONFIRM_BET)
                {
                    changeState(GAME_STATE_CONFIRM_BET);
                }
            }
        }
    }
    protected void onSvr_UpdateBetClock(FlashResponseBase prt)
    {
        int nRestSec = prt.readInt();
        ArrayList arg = new ArrayList();
        arg.Add(nRestSec);
        GameStateSubject.Instance.SubjectNotify(1041, arg);
    }
    protected void onSvr_Result(FlashResponseBase prt)
    {
        // Packet layout: a result int, then six pairs of place byte and income double, then the
        // win areas.
        _nGameServerState = 4;
        int lastestResult = prt.readInt();
        immedidateShowResult();
        ArrayList arg = new ArrayList();
        for (int i = 0; i < 6 ; ++i)
        {
            // The place byte is read and then discarded, so the incomes keep packet order. The
            // payload ends up as six incomes followed by the result at index 6.
            int place = prt.readByte();
            double incomeValue = prt.readDouble();
            arg.Add(incomeValue);
        }
        arg.Add(lastestResult);
        GameStateSubject.Instance.SubjectNotify(1047, arg);
        packetHandle_readWinArea(prt);
    }
    protected void onSvr_NewRound(FlashResponseBase prt)
    {
        _nGameServerState = 2;
        for(int i = 0 ; i < 6 ; ++i)
        {
            // The six uints are read only to advance the packet to the rebet flag.
            prt.readUint();
        }
        bool isRebetExisted = prt.readByte() == 1 ? true : false;

        int nPlace = _selfInfo.getPlace();
        // A seated player returns to NO_BET and keeps the rebet flag. Place 6 goes to VIEWING. Any
        // other place changes no state, but notice 1046 is still sent.
        if (nPlace >= 0 && nPlace < 6)
        {
            // 呈現座位
            _selfInfo.setRebetExistence(isRebetExisted);
            changeState(GAME_STATE_NO_BET);
        }
        else if (nPlace == 6)
        {
            // deny
            _selfInfo.setRebetExistence(false);
            changeState(GAME_STATE_VIEWING);
        }
        ArrayList arg = new ArrayList();
        arg.Add(isRebetExisted);
        GameStateSubject.Instance.SubjectNotify(1046, arg);
    }
//-------------------------------------------------------------------------
    public void initGameStateNone()
    {

    }
    public void initGameStateJoinGame()
    {

    }
    public void initGameStateNoBet()
    {

    }
    public void initGameStateConfirmBet()
    {
    }
    public void initGameStateFinishBet()
    {

    }
    public void initGameStateBuyIn()
    {

    }
    public void initGameStateViewing()
    {

    }
    public void changeState(uint state, bool bNeedInitState = true)
    {
        // The state is stored even when the init callback is skipped.
        _nGameState = state;

        if (bNeedInitState)
        {
            // Only states 0 to 6 have entries, so any other value makes this lookup throw.
            _vInitStateFunc[state]();
        }
    }
    private void showResultSystemMsg(int nResult)
    {

    }
    private void startSpin(int result = -1)
    {

    }
    private void resetAdjustingBet()
    {
        // dwMinBet already holds the int truncated from the server's double.
        _selfInfo.setBetValue(_gameInfo.dwMinBet);
    }

    private void immedidateShowResult(int lastestResult = -1)
    {

    }

    //==============================================
    // 處理Packet
    //==============================================
    private void packetHandle_showEntireSeatStatus(FlashResponseBase prt)
    {
        // Reads exactly six net ids in seat order. The local player's own seat triggers the same
        // path as a server place update.
        uint net_id = cs_player_self_data.getInstance.net_id;
        for (int i = 0; i < 6; ++i)
        {
            uint seatUserNetId = prt.readUint();
            _roulette_seat_buf[i] = seatUserNetId;
            if (seatUserNetId == net_id)
            {
                onSvr_RequireUpdatePlace(i, 0);
            }
        }
    }
    private void packetHandle_showEntireResultRecord(FlashResponseBase prt)
    {
        // History is replaced, not appended. A count of zero or less leaves it empty.
        if (History.Count > 0)
        {
            History.Clear();
        }
        int HistoryCnt = prt.readInt();
        for (int i = 0; i < HistoryCnt; ++i)
        {
            int Result = prt.readUnsignedByte();
            History.Add(Result);
        }
    }
    private void packetHandle_readIncome(FlashResponseBase prt)
    {
        
    }
    private void packetHandle_readWinArea(FlashResponseBase prt)
    {
        int nWinAreaCnt = prt.readInt();
        // A count of zero or less returns before reading any bytes, so nothing after it is
        // consumed.
        if (nWinAreaCnt <= 0)
        {
            return;
        }
        List<int> nWinArea = new List<int>();
        for (int i = 0; i < nWinAreaCnt; ++i)
        {
            nWinArea.Add(prt.readUnsignedByte());
            Debug.Log(i + " : " + nWinArea[i]);
        }
    }
    //==============================================
    public void readPacket_RebetData(FlashResponseBase prt, int nPlace)
    {
        // Payload layout: place, count, then chip index and bet count for each entry. For example,
        // a count of 2 gives six elements: [place, 2, chip0, num0, chip1, num1].
        ArrayList arg = new ArrayList();
        arg.Add(nPlace);
        int nRestoredDataCount = prt.readInt();
        arg.Add(nRestoredDataCount);
        for (int i = 0; i < nRestoredDataCount; ++i)
        {
            uint nChipIndex = (uint)prt.readUnsignedByte();
            arg.Add(nChipIndex);
            uint nBetNum = prt.readUint();
            arg.Add(nBetNum);
        }
        GameStateSubject.Instance.SubjectNotify(1045, arg);
    }
    public void readPacket_FullTableBet(FlashResponseBase prt)
    {
        int idx = 0;
        // One entry per bet area and seat, 158 times 6 = 948. The index is i*6+j, so area 2, seat
        // 3 lands at 15.
        InitArgs = new ArrayList[158 * 6];
        for (int i = 0; i < 158; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                // Each entry uses three uints from the packet, but only the mask is kept. The
                // entry is [seat, area, mask, false].
                uint mask = prt.readUint();
                uint remaining = prt.readUint();
                uint sgn = prt.readUint();
                InitArgs[idx] = new ArrayList();
                InitArgs[idx].Add(j);
                InitArgs[idx].Add(i);
                InitArgs[idx].Add(mask);
                InitArgs[idx].Add(false);
                idx++;
            }
        }
    }

    public void ClearInitArgs()
    {
        int idx = 0;
        InitArgs = new ArrayList[158 * 6];
        for (int i = 0; i < 158; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                InitArgs[idx] = new ArrayList();
                InitArgs[idx].Add(j);
                InitArgs[idx].Add(i);
                // Same layout as readPacket_FullTableBet, but the third slot holds a boxed int 0
                // here, whereas that method stores a uint mask.
                InitArgs[idx].Add(0);
                InitArgs[idx].Add(false);
                idx++;
            }
        }
    }

    /// <summary>
    /// 初始化桌面
    /// </summary>
    public void InitTable() {

    }

    /// <summary>
    /// 自己坐下
    /// </summary>
    /// <param name="seat_id">Seat identifier.</param>
    public void selfSitDown( int seat_id ) {
        if (GameConfig.DEBUG)
        {
            Debug.Log("自己坐下 : " + seat_id);
        }
        
        cs_player_self_data player_data = cs_player_self_data.getInstance;
        // Clears the pending seat request so that a later seat update is not taken as a lost seat.
        player_data.ReadySeatID = -1;
        player_data.SeatID = seat_id;
        _is_sitdown = true;
        resetTryJoinOtherCounter();
    }

    /// <summary>
    /// 自己離桌
    /// </summary>
    public void selfStandUp() {
        if (GameConfig.DEBUG)
        {
            Debug.Log("自己離桌");
        }
        cs_player_self_data player_data = cs_player_self_data.getInstance;
        // Also drops every other player's data, because those players belong to the table being
        // left.
        player_data.SeatID = -1;
        _is_sitdown = false;
        _joinOtherTable = false;
        _slots_player_data.Clear();
    }

    private void checkSitDown(bool check_room = false)
    {
        if (check_room == false)
        {
            // Requests the lowest empty seat with action 10 and records it in ReadySeatID, so
            // onSvr_RequireUpdateSeatInfo can notice if another player takes it first.
            for (int i = 0; i < 6; ++i)
            {
                if (_roulette_seat_buf[i] == 0)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.Log("跟server請求坐下 seat id : " + i);
                    }
                    cs_player_self_data.getInstance.ReadySeatID = i;
                    cs_net_sender_roulette.getInstance.SendAction(10, i, 0);
                    return;
                }
            }
        }
        // Reached when no seat is free or when check_room is true. The change-room flag is set in
        // both cases, and a message is queued only when joining another table is enabled.
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("沒空位了 ,換桌");
        }

        _change_room = true;
        //如果要另外加入
        if (_joinOtherTable)
        {
            ArrayList args = new ArrayList();
            args.Add(0);
            args.Add(2040);
            args.Add(false);
            cs_main.getInstance.getCsMM.addMessage(1, args, MsgUniqueType.NORMAL);
        }
    }

    /// <summary>
    /// Starts at 1, and resetTryJoinOtherCounter puts it back to 1 whenever the player sits down.
    /// </summary>
    private int _try_join_other_counter = 1;
    /// <summary>
    /// 重置嘗試加入其他桌機率
    /// </summary>
    public void resetTryJoinOtherCounter()
    {
        _try_join_other_counter = 1;
    }

    /// <summary>
    /// 嘗試加入其他桌
    /// </summary>
    public void tryJoinOtherRoom()
    {
        // Grows by 50 per attempt until it passes 10000: 1, 51, 101 and so on, until 9951 becomes
        // 10001, after which it stays at 10001.
        if (_try_join_other_counter < 10000)
        {
            _try_join_other_counter += 50;
        }
        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }

    //遊戲資訊
    cs_roulette_game_info _gameInfo = new cs_roulette_game_info();

    //自己資訊
    RouletteSelfInfo _selfInfo = new RouletteSelfInfo();
}
