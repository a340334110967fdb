/*
 * Keeps horse-racing session state as plain properties, a table of response handlers keyed by
 * control packet type, and a map of other players keyed by net id. init resets the session flags
 * but leaves the table type, the racing flag and the loop flag as they are.
 * initNetHorseRacingCallbackFunctions registers handlers for types 98 and 99, which decode
 * per-horse difference bytes into the RacingData container. Incoming control packets reach
 * onSvrHorseRacingCtrlResponse, which looks up the handler for the packet type and invokes it.
 */
using UnityEngine;
using System.Collections.Generic;
using TcpNet;
using Game.Core.Data;
using Game.Core.Common;
using Game.Racing;

public class cs_horseracing_control
{
    public const int GAME_ID = DefGameID.HORSERACING;
    private bool _is_sitdown;
    private bool _change_room;
    private bool _joinOtherTable;
    private int _table_type;
    private bool _is_to_racing;
    private bool _isLoop;
    private bool _is_tournament;
    /// <summary>
    /// -1 means no tournament id is set; init restores this value.
    /// </summary>
    private int _tournamentID = -1;
    private bool _isFromLobby = true;
    private bool _isForeground = true;
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so handler registration must run only once per
    /// instance.
    /// </summary>
    private Dictionary<int, ResponseFun> _horseracing_ctrl_response_func = new Dictionary<int, ResponseFun>();
    /// <summary>
    /// Holds other players only; getPlayerData answers the local player from cs_player_self_data.
    /// </summary>
    private Dictionary<uint, cs_player_data> _horseracing_player_data = new Dictionary<uint,cs_player_data>();

    public cs_horseracing_control()
    {

    }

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
        get { return _joinOtherTable; }
        set { _joinOtherTable = value; }
    }

    public int tableType
    {
        get { return _table_type; }
        set { _table_type = value; }
    }

    public bool IsToRacing
    {
        get { return _is_to_racing; }
        set { _is_to_racing = value; }
    }

    public bool IsLoop
    {
        get { return _isLoop; }
        set { _isLoop = value; }
    }

    public int TournamentID
    {
        get { return _tournamentID; }
        set { _tournamentID = value; }
    }

    public bool IsTournament
    {
        get { return _is_tournament; }
        set { _is_tournament = value; }
    }

    public bool IsFromLobby
    {
        get { return _isFromLobby; }
        set { _isFromLobby = value; }
    }

    public bool IsForeground
    {
        get { return _isForeground; }
        set { _isForeground = value; }
    }
    
    public void init()
    {
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _tournamentID = -1;
        _is_tournament = false;
        _isFromLobby = true;
        _isForeground = true;
    }

    public void initNetHorseRacingCallbackFunctions()
    {
        setNetHorseRacingCtrlCallbackFunc(98, new ResponseFun(onSetRacingData));
        setNetHorseRacingCtrlCallbackFunc(99, new ResponseFun(onSetRacingFinalData));
    }

    public void setNetHorseRacingCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
    {
        _horseracing_ctrl_response_func.Add(recv_type, pCallbackFunc);
    }

    // 設定差異值資料
    private void onSetRacingData(FlashResponseBase prt)
    {
        // The first byte selects the batch; format 1 clears all stored diff data first, so later
        // batches add to what it wrote.
        int _format = prt.readByte();
        if (_format == 1)
        {
            SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().InitDiffDatas();
        }
        // one time pass 10 round's differ data
        for (int loopCount = 1; loopCount <= 10; ++loopCount)
        {
            Dictionary<int, int> serverData = new Dictionary<int, int>();
            for (int loopHorse = 1; loopHorse <= 6; ++loopHorse)
            {
                // One byte per horse, so a packet carries 60 value bytes after the format byte.
                int diff = prt.readByte();
                serverData.Add(loopHorse, diff);    // 馬匹號碼, 差異值(被除數)
            }
            // Maps the batch to round numbers: format 1 gives rounds 1 to 10 and format 2 gives 11
            // to 20, e.g. loopCount 3 with format 2 is 3 + 10 = 13.
            int playbillID = loopCount+((_format-1)*10);
            SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().SetDiffZData(playbillID, serverData);    // 場次, 差異值(被除數)
        }
    }

    // 設定第11局差異值資料
    // 收到時是 12 局資料，但沒有12場，是Server簡易處理
    private void onSetRacingFinalData(FlashResponseBase prt)
    {
        // Reads exactly six bytes, horses 1 to 6, and stores them as the final set rather than
        // under a round number.
        Dictionary<int, int> serverData = new Dictionary<int, int>();
        for (int loopHorse = 1; loopHorse <= 6; ++loopHorse)
        {
            int diff = prt.readByte();
            serverData.Add(loopHorse, diff);    // 馬匹號碼, 差異值(被除數)
        }
        SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().SetFinalDiffZData(serverData); // 場次, 差異值(被除數)
    }

    public void addPlayerData(uint net_id, cs_player_data player_data)
    {
        // An entry already stored for the same id is replaced, with a warning only in debug
        // builds.
        if (_horseracing_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("其他玩家資訊尚未被清除");
            _horseracing_player_data.Remove(net_id);
        }

        _horseracing_player_data.Add(net_id, player_data);
    }

    public cs_player_data getPlayerData(uint net_id)
    {
        cs_player_self_data _self = cs_player_self_data.getInstance;

        // The local player is matched first, so it never needs to be in the map.
        if (_self.net_id == net_id)
        {
            return _self;
        }

        if (_horseracing_player_data == null)
        {
            Debug.LogError("_horseracing_player_data is null");
            return null;
        }

        // Unknown ids log an error and return null, so callers must handle null.
        if (!_horseracing_player_data.ContainsKey(net_id))
        {
            Debug.LogError(string.Format("_horseracing_player_data unknow key {0}", net_id));
            return null;
        }

        return _horseracing_player_data[net_id];
    }

    public void onSvrHorseRacingCtrlResponse(int fPk_ctrl_prtType, FlashResponseBase prt)
    {
        // Packet types with no registered handler are logged and dropped without throwing.
        if (_horseracing_ctrl_response_func.ContainsKey(fPk_ctrl_prtType))
        {
            _horseracing_ctrl_response_func[fPk_ctrl_prtType].Invoke(prt);
        }
        else
        {
            Debug.LogError(string.Format("onSvrHorseRacingCtrlResponse 尚未註冊[{0}]", fPk_ctrl_prtType));
        }
    }
}
