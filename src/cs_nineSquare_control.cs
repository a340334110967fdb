/*
 * Keeps the client-side state of one five-seat slot table and decodes the server's game-control
 * packets for it. initNetNineSquareCallbackFunctions maps each integer packet type to a handler,
 * and onSvrGameCtrlResponse looks up and runs the handler for each packet as it arrives. Handlers
 * read packet fields in a fixed order and update the shared seat table, the per-seat spin results
 * and the spin and auto-spin flags. They then pass the results on as ArrayList payloads to subject
 * notifiers, the audio manager and the message queue. setMachineConfig has to run before the join
 * response arrives, because onSvr_joinGameResponse fills in that config and returns early when it
 * is null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

public class cs_nineSquare_control {
    private cs_slots_machine_config _machine_config = null;
    /// <summary>
    /// Indexed by seat ID 0 to 4, each entry holds the net ID of the player in that seat. 0 marks
    /// an empty seat: a leave writes 0, and checkSitDown treats 0 as free.
    /// </summary>
    private uint[] _slots_seat_buf = new uint[5];
    // receive game controller packet
    private NineSquareLayout [] _nineSquare_layout =null;
    /// <summary>
    /// Filled only by the join response, and only when the machine ID resolves to 85; otherwise it
    /// keeps its previous value.
    /// </summary>
    private ExtraReelLayout[] _extraReel_layout = null;
    /// <summary>
    /// Holds other players only, keyed by net ID. getSlotsPlayerData answers for the local player
    /// from the self-data singleton before it looks here.
    /// </summary>
    private Dictionary<uint, cs_player_data> _slots_player_data = new Dictionary<uint, cs_player_data>();
    /// <summary>
    /// Holds the latest decoded result per seat. Each spin, bell-bonus or free-spin packet for a
    /// seat replaces that seat's entry.
    /// </summary>
    private cs_slots_result_data[] _slots_result_data = new cs_slots_result_data[5];

    private bool _is_sitdown;
    private bool _change_room;
    private bool _joinOtherTable;
    private bool _endFreeSpin;
    /// <summary>
    /// Set when a spin, bell-bonus or free-spin packet arrives for the local seat. Cleared by the
    /// idle and gamble-decision packets for that seat.
    /// </summary>
    private bool _is_spin;

    private bool _autospin_switch;
    /// <summary>
    /// Set by onSvr_doMachineSpin for the local seat: 5 after a spin whose line win is above zero,
    /// 20 otherwise.
    /// </summary>
    private int _autospin_delay_frame;
	private int _autospin_timer;
    private bool _is_autospin;
    /// <summary>
    /// Remaining auto spins. onSvr_doMachineSpin takes one off for each local spin that is sent as
    /// an auto spin.
    /// </summary>
    private int _auto_spin_count;

    private int _machine_id;

    // 延遲顯現的freespin次數(目前用於因第一轉造成想集滿wilds是看到的freespin次數)
    private int _delay_show_freespin_count;

    /// <summary>
    /// Keyed by packet type. Dictionary.Add throws on a repeated key, so each packet type can be
    /// registered only once per instance.
    /// </summary>
    private Dictionary<int, ResponseFun> _game_ctrl_response_func = new Dictionary<int, ResponseFun>();
    public cs_slots_machine_config getMachineConfig { get { return _machine_config; } }
    /// <summary>
    /// Returns the live array, so callers see later seat changes. init swaps in a new array, so a
    /// reference held from before init no longer tracks the table.
    /// </summary>
    public uint[] getNetIdFromSeatId { get { return _slots_seat_buf; } }

    /// <summary>
    /// Scans the five seats in order and returns the first seat holding the net ID, or -1. Empty
    /// seats hold 0, so passing 0 returns the lowest empty seat.
    /// </summary>
    public int getSeatIdFromNetId(uint net_id)
    {
        for (int i = 0; i < 5; i++)
        {
            if (_slots_seat_buf[i] == net_id) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Starts at 1 and is sent to the server by tryJoinOtherRoom. It grows by 50 per try and goes
    /// back to 1 when the local player sits down.
    /// </summary>
    private int _try_join_other_counter = 1;

    // 2017-10-05 Add for 玩家資訊的紀錄
    public void addSlotsPlayerData(UInt32 net_id, cs_player_data player_data)
    {
        // A leftover entry for the same net ID is replaced, not kept, so Add below cannot throw on
        // a duplicate key.
        if (_slots_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("其他玩家資訊尚未被清除");

            _slots_player_data.Remove(net_id);
        }
        _slots_player_data.Add(net_id, player_data);
    }

    // 2017-10-05 Add for 玩家資訊的取得
    public cs_player_data getSlotsPlayerData(uint net_id)
    {
        // The local player is matched first, so its own net ID never has to be stored in the
        // dictionary.
        cs_player_self_data _self_player_data = cs_player_self_data.getInstance;

        if (_self_player_data.net_id == net_id)
        {
            return _self_player_data;
        }

        if (_slots_player_data == null)
        {
            Debug.LogError("_slots_player_data is null");
            return null;
        }

        if (!_slots_player_data.ContainsKey(net_id))
        {
            // 理論上不應該有這個狀態發生,但有可能因client先離開的瞬間
            // server同時發出該client的狀態同步封包而造成client端沒有資料的迴圈現象
            // 因此略過, 不做任何處理
                Debug.LogError(string.Format("_slots_player_data unknow key {0}", net_id));
            return null;
        }

        return _slots_player_data[net_id];
    }

    public cs_slots_result_data[] getResultData { get { return _slots_result_data; } }

    public NineSquareLayout [] getStartLayout { get { return _nineSquare_layout; } }

    public ExtraReelLayout[] getExtraReelLayout { get { return _extraReel_layout; } }

    public bool isSitDown { get { return _is_sitdown; } }
    public bool isChangeRoom { get { return _change_room; } set { _change_room = value; } }
    public bool isJoinOtherTable { get { return _joinOtherTable; } set { _joinOtherTable = value; } }
    public bool isSpin { get { return _is_spin; } }

    // 2017-06-26 Add for Auto Spin
    public bool AutoSpinSwitch { get { return _autospin_switch; } set { _autospin_switch = value; } }
    public int AutoSpinDelayFrame { get { return _autospin_delay_frame; } set { _autospin_delay_frame=value; } }
	public int AutoSpinTimer { get { return _autospin_timer; } set { _autospin_timer=value; } }

    public bool isAutoSpin { get { return _is_autospin; } set { _is_autospin = value; } }
    public int autoSpinCount { get { return _auto_spin_count; } set { _auto_spin_count = value; } }

    public int MachineID { get { return _machine_id; } set { _machine_id = value; } }

    // 2017-11-23 Add for freespin張數延遲問題
    public int delayShowFreespincount { get { return _delay_show_freespin_count; } set { _delay_show_freespin_count = value; } }

    /// <summary>
    /// Resets the table state and allocates fresh seat, result and player containers. It leaves
    /// alone the registered handlers, the layouts, MachineID, the auto-spin delay and the delayed
    /// free-spin count.
    /// </summary>
    public void init() {
        _machine_config = null;
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _slots_result_data = new cs_slots_result_data[5];
        _slots_seat_buf = new uint[5];
        _slots_player_data = new Dictionary<uint, cs_player_data>();
        _is_spin = false;
		
		//2017-06-07 add-in
        _autospin_switch=false;
        _autospin_timer=0;
        _is_autospin = false;
        _auto_spin_count = 0;
    }

    /// <summary>
    /// Wraps the callback in a new delegate and stores it. Registering the same recv_type twice
    /// throws from Dictionary.Add.
    /// </summary>
    public void setNetGameCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc) {
        _game_ctrl_response_func.Add(recv_type, new ResponseFun(pCallbackFunc));
    }

    /// <summary>
    /// Debug logging skips type 12, the jackpot update registered below. Types with no registered
    /// handler are only logged in debug builds and are otherwise dropped.
    /// </summary>
    public void onSvrGameCtrlResponse(int game_ctrl_prtType, FlashResponseBase prt) {
        if(game_ctrl_prtType != 12)
        if(GameConfig.DEBUG)
            Debug.Log("onSvrGameCtrlResponse ...type = "+ game_ctrl_prtType);

        if (_game_ctrl_response_func.ContainsKey(game_ctrl_prtType))
            _game_ctrl_response_func[game_ctrl_prtType](prt);
        else {
            if(GameConfig.DEBUG)
                Debug.LogError(string.Format("onSvrGameCtrlResponse 尚未註冊[{0}]",game_ctrl_prtType));
        }
    }

    /// <summary>
    /// Must run once per instance, because a second call re-adds every key and throws. Types 11 and
    /// 13 both go to onSvr_doMachineFeverEnd.
    /// </summary>
    public void initNetNineSquareCallbackFunctions() {
        setNetGameCtrlCallbackFunc(2, onSvr_require);                            // 通知 client 有人跑來或離開
        setNetGameCtrlCallbackFunc(1, onSvr_joinGameResponse);                   // 通知 client 有玩家坐下
        setNetGameCtrlCallbackFunc(3, onSvr_doMachineSpin);                      // 通知 client 機台要 Spin
        setNetGameCtrlCallbackFunc(5, onSvr_doMachineBellBonus);                 // 通知 client 機台要開始 連線 小遊戲
        setNetGameCtrlCallbackFunc(4, onSvr_doMachineFreeSpin);                  // 通知 client 機台要 Free Spin
        setNetGameCtrlCallbackFunc(6, onSvr_doMachineIdle);                      // 通知 client 機台正在等待
        setNetGameCtrlCallbackFunc(7, onSvr_doMachineGambleDecision);            // 通知 client 機台等待決定是否要進行 Gamble
        setNetGameCtrlCallbackFunc(8, onSvr_doMachineEnterGamble);               // 通知 client 機台要進入 Gamble
        setNetGameCtrlCallbackFunc(9, onSvr_doMachineGamble);                    // 通知 client 可以開始 Gamble 遊戲
        setNetGameCtrlCallbackFunc(10, onSvr_doMachineCollectGambleBank);        // 通知 client Gamble 遊戲
        setNetGameCtrlCallbackFunc(11, onSvr_doMachineFeverEnd);                  // 通知 client Free Spin 遊戲

        setNetGameCtrlCallbackFunc(12, onSvr_updateJackpotCoins);             // 更新JACKPOT的值
        setNetGameCtrlCallbackFunc(13, onSvr_doMachineFeverEnd);                 // 通知 Client Fever結束(加分事件)

        setNetGameCtrlCallbackFunc(14, onSvr_doNineSquare_Stop_Column);          // 通知 Client 停止
        setNetGameCtrlCallbackFunc(15, onSvr_doNineSquare_Update_Fever);         // 通知 Client 更新Free Spin    
    }

    // 2016-08-10 Add for 網路封包處理用的function
    public void onSvr_require(FlashResponseBase prt)
    {
        // The three fields are read before the range check, so the whole packet is consumed even
        // when its type is ignored.
        uint request_type = prt.readUnsignedShort();
        int value = prt.readInt();
        int extra = prt.readInt();

        // Request types outside the R_MIN to R_MAX range are dropped without a log.
        if (request_type < (uint)RequestPacketType.R_MIN || request_type >= (uint)RequestPacketType.R_MAX)
            return;

        switch (request_type) {
            // For a join, value carries the net ID and extra the seat ID.
            case (uint)RequestPacketType.R_PlayerJoin:
                uint net_id = (uint)value;
                int seat_id = extra;

                if (GameConfig.DEBUG)
                    Debug.Log("server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id);

                cs_player_self_data player_data = cs_player_self_data.getInstance;
                // A join by the local player confirms its seat through selfSitDown. A join by
                // someone else onto the seat this client had just asked for (ReadySeatID) means
                // the request lost the seat, so checkSitDown(true) skips the seat search and goes
                // to the change-room path.
                if (player_data.net_id == net_id)
                {
                    // 是自己
                    selfSitDown(seat_id);
                }
                else {
                    // 對方
                    // 此時是跨桌兩人湊對
                    if(player_data.ReadySeatID == seat_id)
                        checkSitDown(true);

                    // 通知GUI有人進來
                    System.Collections.ArrayList array = new System.Collections.ArrayList();
                    array.Add(net_id);
                    array.Add(seat_id);
                    InGameTableSubject.Instance.SubjectNotify(InGameTableEvent.PlayerComes, array);
                }
                // The seat table records the new occupant in both branches, after any GUI
                // notification above.
                _slots_seat_buf[extra] = net_id;
                break;
            case (uint)RequestPacketType.R_PlayerLeave:
                uint leave_net_id = (uint)value;
                int leave_seat_id = extra;

                if (GameConfig.DEBUG)
                    Debug.Log("server 通知 client 有玩家離座 net id: " + leave_net_id + " seat id: " + leave_seat_id);

                cs_player_self_data my_player_data = cs_player_self_data.getInstance;
                // For the local player's own leave, no per-seat display reset or GUI event is
                // raised here, but the seat entry below is still cleared.
                if (my_player_data.net_id == leave_net_id)
                {
                    // 是自己離開, 等待掉線封包就好, 因此先不做任何處理
                }
                else {
                    // 對方
                    cs_main.getInstance.getPM.initDisplayInfo(leave_seat_id);

                    // 通知GUI有人離開
                    System.Collections.ArrayList array = new System.Collections.ArrayList();
                    array.Add(leave_seat_id);
                    InGameTableSubject.Instance.SubjectNotify(InGameTableEvent.PlayerLeave, array);
                }
                // Writing 0 frees the seat for later checkSitDown scans.
                _slots_seat_buf[extra] = 0;
                break;
            case (uint)RequestPacketType.R_RequestBuyBetQualification:
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client 購買下注金額資格的回應");
                break;
            case (uint)RequestPacketType.R_BroadcastQualificationChange:
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client 更新購買下注金額的資格");

                // The signed value field is reinterpreted as unsigned before it is stored as the
                // bet qualification.
                uint bet_qualification = (uint)value;
                cs_xml_data.getInstance.setBuyPlayBet(bet_qualification);
                break;
            case (uint)RequestPacketType.R_UpdatetToken:
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client 立即完成SPIN");
                // The value field is passed through unchanged as the single payload item of
                // UpdatingToken.
                int percent = value;
                System.Collections.ArrayList updateToken = new System.Collections.ArrayList();
                updateToken.Add(percent);
                GameStateSubject.Instance.SubjectNotify(GameEvent.UpdatingToken, updateToken);

                break;
            default:
                if (GameConfig.DEBUG)
                    Debug.LogError("onSvr_require : " + request_type);
                break;
        }
    }

    /// <summary>
    /// Decodes the table snapshot in this order: a skipped byte, a bet count byte, five seat net
    /// IDs, the bet values, a machine count and per-machine layouts. Then come per-machine star and
    /// bell bytes, except for machine 85, which has extra-reel layouts instead. It finishes by
    /// trying to take a seat.
    /// </summary>
    public void onSvr_joinGameResponse(FlashResponseBase prt)
    {
        //登入結果
        if (_machine_config == null)
        {
            Debug.LogError("_machine_config is null");
            return;
        }

        int i = 0;

        // This leading byte is consumed and discarded so the reads after it line up.
        prt.readByte();
        byte bet_size = (byte)prt.readByte();

        // Every seat entry is overwritten from the packet, including seats that now hold 0.
        for (i = 0; i < 5; i++)
        {
            uint net_id = prt.readUint();
            _slots_seat_buf[i] = net_id;

            if (GameConfig.DEBUG)
                Debug.Log(string.Format("座位狀態:{0}/{1}", i, net_id));
        }

        // The bet buffer is rebuilt to the size sent. For example, a bet count of 3 reads three
        // uints. A count of 0 leaves an empty array and only logs an error.
        _machine_config.bet_buffer = new uint[bet_size];

        for (i = 0; i < bet_size; ++i)
        {
            _machine_config.bet_buffer[i] = prt.readUint();

            if (GameConfig.DEBUG)
                Debug.Log(string.Format("押注{0}/{1}", i, _machine_config.bet_buffer[i]));
        }

        if (_machine_config.bet_buffer.Length <= 0)
            Debug.LogError("_machine_config.bet_buffer size null");

        int machine_count = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log(string.Format("機台數量:{0}", machine_count));

        // Each layout entry gets a start_frame of layout_size bytes. For example, a size of 9
        // reads nine bytes for that machine.
        _nineSquare_layout = new NineSquareLayout[machine_count];

        for (i = 0; i < machine_count; ++i)
        {
            int layout_size = prt.readByte();

            if (GameConfig.DEBUG)
                Debug.Log(string.Format("layout_size:{0}", layout_size));
            
            int[] layout = new int[layout_size];

            for (int j = 0; j < layout_size; ++j)
                layout[j] = prt.readByte();

            _nineSquare_layout[i].start_frame = layout;
        }

        // 設定Fever的值
        uint default_bet = cs_player_self_data.getInstance.table_Info.getBetID();
        // MachineID is recomputed from the local player's current bet ID through the XML slot
        // lookup, replacing any value set through the property.
        this._machine_id = cs_xml_data.getInstance.getSlotID((int)default_bet);
        // For slot ID 85, setting the count to 0 makes the star and bell loop read nothing, so
        // those fields keep their defaults and the extra-reel section is read instead.
        if (this._machine_id == 85)
            machine_count = 0;

        int startStarValue = 0;
        int startBellValue = 0;
        for (i = 0; i < machine_count; ++i)
        {
            startStarValue = (int)prt.readByte();
            startBellValue = (int)prt.readByte();

            if (GameConfig.DEBUG)
                Debug.Log(string.Format("機台:{0}==> fever__星星:{1},  鐘:{2}", i, startStarValue, startBellValue));

            _nineSquare_layout[i].starCount = startStarValue;
            _nineSquare_layout[i].bellCount = startBellValue;
        }

        // The extra-reel block uses the same format as the main layouts: a count byte, then per
        // entry a size byte followed by that many bytes.
        if(this._machine_id == 85)
        {
            int ExMachine_count = prt.readByte();
            if (GameConfig.DEBUG)
                Debug.Log(string.Format("機台數量:{0}", machine_count));
            _extraReel_layout = new ExtraReelLayout[ExMachine_count];
            for (i = 0; i < ExMachine_count; ++i)
            {
                int layout_size = prt.readByte();

                if (GameConfig.DEBUG)
                    Debug.Log(string.Format("layout_size:{0}", layout_size));

                int[] layout = new int[layout_size];

                for (int j = 0; j < layout_size; ++j)
                    layout[j] = prt.readByte();

                _extraReel_layout[i].start_frame = layout;
            }
        }

        // Runs only after the seat table is loaded, so the free-seat search sees the current
        // occupants.
        checkSitDown();
    }

    // 2016-08-10 Add for Server通知Client Spin
    public void onSvr_doMachineSpin(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("server 通知 client 機台 Spin");

        // The seat byte comes first. A seat outside 0 to 4 returns before the result is decoded or
        // stored.
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("Spin :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        // The stored result is handed to the player manager with both mode flags false. The
        // free-spin handler passes true for the first flag and the bell-bonus handler true for the
        // second.
        _slots_result_data[seatID] = readPacket_spinResult(prt);

        cs_main.getInstance.getPM.setSpinInfo(seatID, _slots_result_data[seatID], false, false);

        // For another seat the payload is just [seatID]. For the local seat a bool follows, plus
        // the remaining count when an auto spin was taken.
        ArrayList array = new ArrayList();
        array.Add(seatID);

        if (seatID == player_data.SeatID)
        {
            _is_spin = true;
            cs_main.getInstance.getCsAudioM.playBGMusic(3);

            // 2017-09-25 Add for auto spin           
            if (_autospin_switch && _auto_spin_count >= 1)
            {
                array.Add(true); // 進入自動轉
                _auto_spin_count--;
                // 執行後再減一
                array.Add(_auto_spin_count);

            }
            else
                array.Add(false);

            // The delay is set for every local spin, auto or not: 5 when the line win is positive,
            // 20 otherwise.
            if (_slots_result_data[seatID].win_line_value > 0)
            {
                _autospin_delay_frame = 5;
            }
            // 2017-10-06 Add for 沒有贏分調用速度
            else {
                _autospin_delay_frame = 20;
            }
        }

        GameStateSubject.Instance.SubjectNotify(GameEvent.PlayerSpin, array);
    }

    // 2016-12-21 Add for 遊戲結果
    public void onSvr_doNineSquare_Stop_Column(FlashResponseBase prt)
    {
        // The seat byte and an int position are forwarded as [seatID, currPosition] without
        // checking the seat range.
        int seatID = prt.readByte();
        int currPosition = prt.readInt();
        ArrayList array = new ArrayList();
        array.Add(seatID);
        array.Add(currPosition);
 
        GameStateSubject.Instance.SubjectNotify(GameEvent.NineSquareColumnStop, array);
    }

    public void onSvr_doNineSquare_Update_Fever(FlashResponseBase prt)
    {
        // In this packet bell comes before star. The local menu receives them as (star, bell).
        int seatID = prt.readByte();
        int bellValue = prt.readByte();
        int starValue = prt.readByte();

        // The local seat updates the local menu. Any other seat updates the other-players menu,
        // but only when that menu exists.
        if (seatID == cs_player_self_data.getInstance.SeatID && cs_nineSquare_main.getInstance != null)
            cs_nineSquare_main.getInstance.getNguiNineSquareMenu.setBellAndStarCount(starValue, bellValue);
        else if (cs_nineSquare_main.getInstance != null && cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu != null)
            cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu.setFeverCount(seatID, starValue, bellValue);
    }


    // 2016-08-10 Add for Server通知Client 機台進行 連線 小遊戲
    public void onSvr_doMachineBellBonus(FlashResponseBase prt)
    {
        int seatID = prt.readByte();
        // The spin count is read before the seat check, so it is consumed even when the packet is
        // dropped.
        int spinTimesForBell = prt.readInt();

        if (GameConfig.DEBUG)
            Debug.Log("_____________________BellBonusGame :" + seatID +", spin times : "+ spinTimesForBell);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        // This byte sits between the header and the spin result and must be consumed so the result
        // decodes from the right offset.
        int state = prt.readByte();

        _slots_result_data[seatID] = readPacket_spinResult(prt);

        cs_main.getInstance.getPM.setSpinInfo(seatID, _slots_result_data[seatID], false, true);

        if (seatID == player_data.SeatID)
        {
            _is_spin = true;
            cs_main.getInstance.getCsAudioM.playBGMusic(6);
        }

        // The payload is [seatID, spinTimesForBell, 0]. FreeSpinStart uses 1 in the same third
        // slot.
        ArrayList array = new ArrayList();
        array.Add(seatID);
        array.Add(spinTimesForBell);
        array.Add(0);
        GameStateSubject.Instance.SubjectNotify(GameEvent.BellFeverStart, array);
    }

    // 2016-08-10 Add for Server通知Client 機台進行 Free Spin
    public void onSvr_doMachineFreeSpin(FlashResponseBase prt)
    {
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("FreeSpin :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        // 遞減freespin次數
        int showFreespincount = prt.readInt() + 1;
        // The displayed count is the server's remaining count plus one, so a server value of 0
        // shows 1 and, for the local seat, marks the last free spin. The byte read here must be
        // consumed before the spin result.
        int spType = prt.readByte();

        // 判斷最後一轉(若是最後一轉則忽略freespin更新事件)
        if (seatID == player_data.SeatID && showFreespincount == 1)
            _endFreeSpin = true;

        // The result is decoded only after the count and type bytes and the seat checks.
        _slots_result_data[seatID] = readPacket_spinResult(prt);
        
        cs_main.getInstance.getPM.setSpinInfo(seatID,_slots_result_data[seatID], true, false);

        if (seatID == player_data.SeatID)
        {
            _is_spin = true;
            cs_main.getInstance.getCsAudioM.playBGMusic(7);
        }
        
        // 2017-11-24 Add for Freespin數不連續(因目前FreeSpin的張數是由client自行算而得，因此第一轉時，因第一轉有檢查會變成wilds，因此A==>B不會進入連續轉判斷，簡單來說就是第一轉後的狀態會變成B顯現)
        // ==> 因此當是第一轉時先紀錄次數，延後到最後一轉時再印出來
        if (_machine_id == 85 && seatID == player_data.SeatID && _slots_result_data[seatID].scatter)
        {
            // For machine 85, a local free spin whose result has a scatter only stores the count
            // for later display. No FreeSpinStart event is raised for that packet.
            _delay_show_freespin_count = showFreespincount;
        }else
        {
            // Otherwise FreeSpinStart carries [seatID, showFreespincount, 1].
            ArrayList array = new ArrayList();
            array.Add(seatID);
            array.Add(showFreespincount);
            array.Add(1);
            GameStateSubject.Instance.SubjectNotify(GameEvent.FreeSpinStart, array);
        }
    }

    // 2016-08-10 Add for Server通知Client 機台正在等待
    public void onSvr_doMachineIdle(FlashResponseBase prt)
    {
        // In this packet star comes before bell, the reverse of the update-fever packet.
        int seatID = prt.readByte();
        int starValue = prt.readByte();
        int bellValue = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("idle :" + seatID + ",  star :" + starValue + ",  bell : " + bellValue);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        // For the local seat, with auto spin off, the result-finished event fires with [bell,
        // star] and the music volume is closed. With auto spin on, no event fires; the auto-spin
        // flag is raised and its timer reset instead.
        if (seatID == player_data.SeatID)
        {
            _is_spin = false;
            ////自動轉
            if (_autospin_switch == false)
            {
                ArrayList array = new ArrayList();

                // 2017-11-03 Add for Fever數更新
                array.Add(bellValue);
                array.Add(starValue);

                GameStateSubject.Instance.SubjectNotify(GameEvent.ResultAnimationFinish, array);

                // 2017-08-15 Add for 停止一般轉軸動作結束
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
            }
            else
            {
                // 設定自動轉
                _is_autospin = true;
                _autospin_timer = 0;
            }
        }
        else
        {
            // 其他人
            // 2017-11-03 Add for 進行額外更新其他人的Fever數值
            if (cs_nineSquare_main.getInstance != null && cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu != null)
            {
                // Other seats update the other-players menu with bell passed before star.
                cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu.setFeverCount(seatID, bellValue, starValue);
            }
        }
    }

    // 2016-08-10 Add for Server通知Client 機台等待Gamble的確認封包
    public void onSvr_doMachineGambleDecision(FlashResponseBase prt)
    {
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("GambleDecision :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        // Same local-seat split as the idle packet: gamble decision event and music close when
        // auto spin is off, the auto-spin flag and a timer reset when it is on.
        if (seatID == player_data.SeatID)
        {
            _is_spin = false;
            ////自動轉
            if (_autospin_switch == false)
            {
                GameStateSubject.Instance.SubjectNotify(GameEvent.PlayerGambleDecision);

                // 2017-08-15 Add for 停止一般轉軸動作結束
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
            }
            else
            {
                // 設定自動轉
                _is_autospin = true;
                _autospin_timer = 0;
            }
        }
        else
        {
            // 其他人
        }
    }

    // 2016-08-10 Add for Server通知Client 機台進行Gamble
    public void onSvr_doMachineEnterGamble(FlashResponseBase prt)
    {
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("EnterGamble :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        if (seatID == player_data.SeatID)
        {
            // The win amount is read only for the local seat. Packets for other seats stop being
            // read after the seat byte.
            double winCoins = prt.readDouble();

            ArrayList array = new ArrayList();
            array.Add(winCoins);
            GameStateSubject.Instance.SubjectNotify(GameEvent.PlayerGamble,array);
        }
    }

    // 2016-08-10 Add for Server通知Client 機台要進行Gamble小遊戲
    public void onSvr_doMachineGamble(FlashResponseBase prt)
    {
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("Gamble :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        if (seatID == player_data.SeatID)
        {
            // Each flag byte counts as a win when it is nonzero.
            bool smallBetWon = (prt.readByte() == 0 ? false : true);
            bool bigBetWon = (prt.readByte() == 0 ? false : true);
            double winCoins = prt.readDouble();

            ArrayList array = new ArrayList();
            int rdStatus = 0;

            // With gamble type 1, the flags are folded into one status: small lost gives 1, small
            // won gives 3, and both won gives 4. Big won alone, with small lost, stays at 1.
            if (cs_nineSquare_main.getInstance._gambleType == 1)
            {
                if (smallBetWon)
                    rdStatus = 3;

                if (!smallBetWon)
                    rdStatus = 1;

                if (smallBetWon && bigBetWon)
                    rdStatus = 4;

                array.Add(rdStatus);
            }
            else
            {
                array.Add(smallBetWon);
            }

            // The payload ends up as [status or smallBetWon, bigBetWon, winCoins].
            array.Add(bigBetWon);
            array.Add(winCoins);
            GameStateSubject.Instance.SubjectNotify(GameEvent.PlayerGambleResult, array);
        }
    }

    // 2016-08-10 Add for Server通知Client 機台取得Gamble的結果
    public void onSvr_doMachineCollectGambleBank(FlashResponseBase prt)
    {
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("GambleBank :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        if (seatID == player_data.SeatID)
        {
            // Only the local seat reads the prize and raises the collect event.
            double prize = prt.readDouble();

            ArrayList array = new ArrayList();
            array.Add(prize);

            GameStateSubject.Instance.SubjectNotify(GameEvent.PlayerGambleCollect,array);
        }
    }

    // 2016-08-10 Add for Server通知Client 結束機台進行 Free Spin
    public void onSvr_doMachineFeverEnd(FlashResponseBase prt)
    {
        int seatID = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("FreeSpinEnd :" + seatID);

        if (seatID < 0 || seatID >= 5)
            return;

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        if (player_data == null)
            return;

        // 目前所贏的Dabo數
        int dabao = prt.readInt();
        // Both values are read before the seat comparison, so they are consumed for every seat
        // that passes the range check.
        double prize = prt.readDouble();

        if (seatID == player_data.SeatID)
        {
            // A positive prize queues the free-spin-end message with [prize, dabao]. A zero or
            // negative prize sends the fever-close action straight to the server instead. Both
            // paths then raise FreeSpinEnd.
            if (prize>0)
            {
                ArrayList array = new ArrayList();
                array.Add(prize);
                array.Add((int)dabao);
                
                cs_main.getInstance.getCsMM.addMessage((int)MessageID.FreeSpinEnd, array, MsgUniqueType.NORMAL);
            }
            else
            {
                cs_net_sender_slots.getInstance.sendAction((int)ActionType.FEVER_CLOSE,0,0);
            }

            ArrayList array2 = new ArrayList();
            array2.Add(seatID);
            GameStateSubject.Instance.SubjectNotify(GameEvent.FreeSpinEnd,array2);


            // 2017-08-15 Add for Freespin動作結束
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
        }
    }

    // 2017-08-23 Add for Senter Jackpot(Server推送目前Jackpot的值) 
    public void onSvr_updateJackpotCoins(FlashResponseBase prt)
    {
        // The packet holds only the jackpot amount, which is forwarded as a one-item payload and
        // is not tied to a seat.
        double jackpotValue = prt.readDouble();
       
        ArrayList array = new ArrayList();
        array.Add(jackpotValue);
        PlayInfoSubject.Instance.SubjectNotify(GameSceneEvent.UpdateJackpotDataAndIdle, array);
    }

    // 2017-04-26 Add for 自行被踢離座
    public void selfSitDown(int seat_id) {
        if(GameConfig.DEBUG)
            Debug.Log("自己坐下 : "+ seat_id);
        
        cs_player_self_data player_data = cs_player_self_data.getInstance;
        player_data.ReadySeatID = -1;
        player_data.SeatID = seat_id;
        
        _is_sitdown = true;
        
        resetTryJoinOtherCounter();
    }

    // 2017-08-08 補上自己離桌
    public void selfStandUp()
    {
        // Clears the local seat, the join-other flag and the stored data of other players. The
        // seat table is left as it is.
        if (GameConfig.DEBUG)
            Debug.Log("自己離桌");

        cs_player_self_data player_data = cs_player_self_data.getInstance;
        player_data.SeatID = -1;

        _is_sitdown = false;
        _joinOtherTable = false;

        _slots_player_data.Clear();
    }

    // 2016-07-17 Add for 檢查玩家是否已經坐下過了
    private void checkSitDown(bool check_room=false)
    {
        // Unless check_room is set, it first asks for the remembered reconnect seat when that seat
        // is below 5 and empty. Otherwise it asks for the lowest empty seat. Each request records
        // ReadySeatID so a competing join can be spotted. With no empty seat, or with check_room
        // set, it flags a room change.
        if (!check_room)
        {
            cs_reconnect_data reconnectData = cs_main.getInstance.getReConnectData;
            if (reconnectData.isEnableReConnect)
            {
                int seatID = reconnectData.lastSeatID;
                if (seatID < 5 && _slots_seat_buf[seatID] == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("Reconnect跟server請求坐下 seat id : " + seatID);

                    cs_player_self_data.getInstance.ReadySeatID = seatID;
                    cs_net_sender_slots.getInstance.sendAction((int)ActionType.PLAYER_JOIN, seatID,0);
                    return;
                }
            }

            // For example, seats [7, 0, 9, 0, 0] lead to a join request for seat 1.
            for (int i = 0; i < 5; i++)
            {
                if (_slots_seat_buf[i] == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("跟server請求坐下 seat id : " + i);

                    cs_player_self_data.getInstance.ReadySeatID = i;
                    cs_net_sender_slots.getInstance.sendAction((int)ActionType.PLAYER_JOIN, i, 0);
                    return;
                }
            }
        }
        
        if(GameConfig.DEBUG)
            Debug.LogWarning("沒空位了 ,換桌");

        // Reached only when no join request was sent.
        _change_room = true;

        // 2017-04-26 Add for 于與其它桌尚未坐下
        // 離開房間
        if (_joinOtherTable)
        {
            // When the table was reached by joining another table, a queued message with payload
            // [0, 2040, false] is added.
            ArrayList array = new ArrayList();
            array.Add(0);
            array.Add(2040);
            array.Add(false);
            cs_main.getInstance.getCsMM.addMessage(1,array, MsgUniqueType.NORMAL);
        }
    }
    public void resetTryJoinOtherCounter()
    {
        _try_join_other_counter = 1;
    }
    /// <summary>
    /// Each call adds 50 until the value reaches at least 10000, then sends it. Starting from 1 the
    /// values sent are 51, 101 and so on, and they stop growing at 10001.
    /// </summary>
    public void tryJoinOtherRoom()
    {
        if (_try_join_other_counter < 10000)
        {
            _try_join_other_counter += 50;
        }

        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }

    /// <summary>
    /// Decodes one spin result in strict wire order. Fixed fields come first, then optional
    /// sections decided by values already read: the bonus and scatter flags, the VIP setting and
    /// the pay and show-type counts. Any mismatch with the server layout shifts every later field.
    /// </summary>
    private cs_slots_result_data readPacket_spinResult(FlashResponseBase prt) {
        cs_slots_result_data slots_result_data = new cs_slots_result_data();
        
        slots_result_data.play_bet = prt.readUint();
        if(GameConfig.DEBUG)
            Debug.Log("單線下注金額 : "+slots_result_data.play_bet);
                        
        slots_result_data.play_line = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注線數 : " + slots_result_data.play_line);
        
        slots_result_data.play_mul = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注金額倍率 : " + slots_result_data.play_mul);
        
        int symbol_size = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("symbol_size : " + symbol_size);

        // The symbol grid is symbol_size bytes, one symbol type per cell.
        slots_result_data.source_symbol_types = new  int[symbol_size];
        string str = string.Empty;
        for (int i = 0; i < symbol_size; ++i)
        {
            slots_result_data.source_symbol_types[i] = prt.readByte();
            str += string.Format(" {0}", slots_result_data.source_symbol_types[i]);
        }
        if (GameConfig.DEBUG)
            Debug.Log(str);
        
        slots_result_data.win_line_value = prt.readDouble();
        if (GameConfig.DEBUG)
            Debug.Log("連線贏得金額 : " + slots_result_data.win_line_value);

        slots_result_data.special_event = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("特殊事件 : " + slots_result_data.special_event);

        slots_result_data.bonus = (prt.readByte() == 0 ? false : true);
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Bonus : " + slots_result_data.bonus);

        slots_result_data.scatter = (prt.readByte() == 0 ? false : true);
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Scatter : " + slots_result_data.scatter);
        
        slots_result_data.win_line_number = prt.readByte();
        int win_line_number = slots_result_data.win_line_number;
        if (GameConfig.DEBUG)
            Debug.Log("中獎線資訊,中了 : " + win_line_number);

        // Each winning line is a line-ID byte, a symbol byte, a count byte and then that many
        // location bytes. For example, a count of 3 reads three locations.
        slots_result_data.win_line_datas = new SlotsWinLineData[win_line_number];
        string str2 = string.Empty;
        for (int i = 0; i < win_line_number; i++)
        {
            SlotsWinLineData line_data = new SlotsWinLineData();
            line_data.win_line_id = prt.readByte();
            line_data.win_symbol = prt.readByte();
            str2 += string.Format("line {0} :", line_data.win_line_id);
            line_data.win_symbol_number = prt.readByte();
            line_data.win_locIDs = new int[line_data.win_symbol_number];
            for (int j = 0; j < line_data.win_symbol_number; j++)
            {
                line_data.win_locIDs[j] = prt.readByte();
                str2 += string.Format(" {0}", line_data.win_locIDs[j]);
            }
            slots_result_data.win_line_datas[i] = line_data;
            if (GameConfig.DEBUG)
                Debug.Log(str2);
            str2 = string.Empty;
        }

        // The bonus block is present only when the bonus flag byte was nonzero, and is read before
        // the scatter block.
        if (slots_result_data.bonus)
        {
            slots_result_data.win_bonus_data = new SlotsWinBonusData();
            slots_result_data.win_bonus_data.level = prt.readByte();
            int win_bonus_loc_size = prt.readByte();
            slots_result_data.win_bonus_data.loc = new int[win_bonus_loc_size];
            for (int i = 0; i < win_bonus_loc_size; i++)
            {
                slots_result_data.win_bonus_data.loc[i] = prt.readByte();
            }
        }

        // The scatter block has the same shape as the bonus block: a level byte, a count byte and
        // that many location bytes.
        if(slots_result_data.scatter)
        {
            slots_result_data.win_scatter_data = new SlotsWinScatterData();
            slots_result_data.win_scatter_data.level = prt.readByte();
            int win_scatter_loc_size = prt.readByte();
            slots_result_data.win_scatter_data.loc = new int[win_scatter_loc_size];
            for(int i=0 ; i<win_scatter_loc_size ; i++) {
                slots_result_data.win_scatter_data.loc[i] = prt.readByte();
            }
        }

        // With VIP slots enabled a DWORD is read. When it is positive, a second grid with the same
        // symbol_size as the first follows.
        if (GameConfig.VIPSLOTS_OPEN){
            slots_result_data.vipAnim = (int)prt.readC_DWORD();
            if (slots_result_data.vipAnim > 0)
            {
                slots_result_data.source_symbol_types_first = new int[symbol_size];
                for (int i = 0; i < symbol_size; ++i)
                {
                    slots_result_data.source_symbol_types_first[i] = prt.readByte();
                    // str still holds the first grid's text, so the debug line prints both grids
                    // one after the other.
                    str += string.Format(" {0}", slots_result_data.source_symbol_types_first[i]);
                }
                if (GameConfig.DEBUG)
                    Debug.Log(str);
            }
        }
        slots_result_data.AmounPayCount = prt.readByte();

        // The multiple is on the wire only when the pay count is positive. Otherwise the field
        // keeps its default.
        if (slots_result_data.AmounPayCount > 0)
        {
            slots_result_data.AmounPayMultiple = prt.readShort();
        }

        // Each show entry is a WORD type followed by two DWORDLONG values, stored in three
        // parallel arrays of ShowTypeSize length.
        slots_result_data.ShowTypeSize = prt.readByte();
        if (slots_result_data.ShowTypeSize > 0)
        {
            slots_result_data.ShowType = new int[slots_result_data.ShowTypeSize];
            slots_result_data.ShowDataA = new long[slots_result_data.ShowTypeSize];
            slots_result_data.ShowDataB = new long[slots_result_data.ShowTypeSize];

            for (int i = 0; i < slots_result_data.ShowTypeSize; ++i)
            {
                slots_result_data.ShowType[i] = prt.readC_WORD();
                slots_result_data.ShowDataA[i] = prt.readC_DWORDLONG();
                slots_result_data.ShowDataB[i] = prt.readC_DWORDLONG();
            }
        }

        slots_result_data.overallType = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("全盤類別 : " + slots_result_data.overallType);

       

        // This position is a char-sized field, unlike the neighbouring byte fields.
        slots_result_data.rabbitReelPos = prt.readC_char();
        if (GameConfig.DEBUG)
            Debug.Log("兔子位置 : " + slots_result_data.rabbitReelPos);
       
        slots_result_data.starCount = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("星星數量 : " + slots_result_data.starCount);
        
        slots_result_data.bellCount = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("銅鐘數量 : " + slots_result_data.bellCount);

        return slots_result_data;
    }

    // 2017-08-02 設定機台資訊
    public void setMachineConfig()
    {
        //添加目前的機台資訊
        _machine_config = null;

        uint bet_id = cs_player_self_data.getInstance.table_Info.getBetID();

        int slot_id = cs_xml_data.getInstance.getSlotID((int)bet_id);
        cs_slots_data_xml now_xml_data = cs_xml_data.getInstance.getSlotData(slot_id);

        _machine_config = new cs_slots_machine_config();
        _machine_config.str_game_theme = now_xml_data.getThemeName;
        _machine_config.machine_type = now_xml_data.getMachineType;
        _machine_config.symbol_type_num = now_xml_data.getSymbolTypeNum;
        _machine_config.reel_num = now_xml_data.getReelNum;
        _machine_config.row_num = now_xml_data.getRowNum;
        _machine_config.max_bet_line = now_xml_data.getMaxBetLine;
        _machine_config.copper_big_win_mul = now_xml_data.getCopperBigWinMul;
        _machine_config.silver_big_win_mul = now_xml_data.getSilverBigWinMul;
        _machine_config.tournamentType = now_xml_data.getTournamentType;
        _machine_config.isTournament = now_xml_data.getIsTournament;
    }
}
