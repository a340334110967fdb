using UnityEngine;
using System.Collections.Generic;
using System;
using TcpNet;


/// <summary>
/// Each screen subclasses this and registers handlers by response type; a message type with no
/// registered handler is dropped silently.
/// </summary>
public class cs_proc_base : MonoBehaviour, INetReceiver {

    /// <summary>
    /// 進入的 proc: 美容院 (新角色)
    /// </summary>
    public const int PROC_BEATY_SALON = 1;

    //儲存 key 和函式 key 是response type value 是要呼叫的函式
    private Dictionary<int, ResponseFun> _response_func = new Dictionary<int, ResponseFun>();

    /// <summary>
    /// socket 成功連接後的處理
    /// </summary>
    virtual public void onSvrConnectSuccess() { }

    /// <summary>
    /// socket 結束後的處理
    /// </summary>
    /// <param name='is_client_drive'>
    /// true: A. switch scene 或  B. senedLogout(即時)
    /// false: 斷線(延遲 3 秒)
    ///      
    /// </param>
    virtual public void onSvrConnectClose(bool is_client_drive) { }

    /// <summary>
    /// Errors the svr connect.
    /// </summary>
    /// <param name='error_msg'>
    /// 0 : OK
    /// </param>
    virtual public void onSvrConnectError(string error_msg) { }

    /// <summary>
    /// 處理送來的訊息
    /// </summary>
    /// <param name='recv_type'>
    /// Response Type
    /// </param>
    /// <param name='prt'>
    /// 收到的物件封包
    /// </param>
    virtual public void onSvrNetEvent(uint recv_type, FlashResponseBase prt) {
        // The response type is narrowed to int; values above int.MaxValue wrap negative and will
        // not match a registered key.
        int type    = (int)recv_type;

        //從 _response_func 透過 key 找到對應的函式
        if(_response_func.ContainsKey(type)) {
            _response_func[type].Invoke(prt);
        }
    }

    /// <summary>
    /// Message 顯示在遊戲右下
    /// </summary>
    virtual public void ShowMessage(string sAddMessage) { }

    /// <summary>
    /// 初始化EIE數值, 遊戲拉霸Bet1的顯示
    /// </summary>
    virtual public void initDisplayInfo(int seat_id) { }

    /// <summary>
    /// 拉完slotsMachine之後的結果, 顯示EIE數值
    /// </summary>
    public virtual void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin) { }
    /// <summary>
    /// These virtual hooks do nothing by default, so a screen only handles the calls it overrides.
    /// </summary>
    public virtual void setSpinInfo(int seat_id, cs_mario_result_data mario_result_data, long getMoney = -1) { }

    /// <summary>
    /// Games the EIE data.
    /// </summary>
    /// <returns>
    /// The EIE data.
    /// </returns>
    /// <param name='seat_id'>
    /// Seat_id.
    /// </param>
    /// <param name='slots_result_data'>
    /// Slots_result_data.
    /// </param>
    /// <param name='free_spin'>
    /// Free_spin.
    /// </param>
    /// <param name='bonus_spin'>
    /// Bonus_spin.
    /// </param>
    public virtual void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin) { }

    public virtual void setSpinInfo(int seat_id, cs_roulette_income roulette_income, long getMoney = -1) { }

    /// <summary>
    /// 所有Socket的狀況都 end執行緒, 區域之外的UI不該出現
    /// , 先將自己appear, 讓main去關掉網印
    /// </summary>
    /// <param name="display">Display.</param>
    public virtual void isGoOutsideScene(bool display){ }

    public virtual void changeSize(){ }

    /// <summary>
    /// Sets the bonus game info.
    /// </summary>
    /// <returns>
    /// The bonus game info.
    /// </returns>
    /// <param name='level'>
    /// 是哪一種bonusGame
    /// </param>
    /// <param name='play_bet'>
    /// 是否完成bonusGame
    /// , 沒完成的話還會進行bonusGame
    /// </param>
    /// <param name='rewardParams'>
    /// 存放所有bonusGame中的所有會用到的數值
    /// , 例如治療 種子 大絕招 等
    /// </param>
    public virtual void setBonusGameInfo(int level, int play_bet, int[] rewardParams) { }

    /// <summary>
    /// 控制free Spin是否要出現
    /// </summary>
    public virtual void StartFreeSpinGame(){ }

    /// <summary>
    /// 設定 Recv Type 對應的回呼函式
    /// </summary>
    public void setNetCallbackFunc(int recv_type, ResponseFun pCallbackFunc) {
        // Dictionary.Add throws if the same response type is registered twice on one proc
        // instance.
        _response_func.Add(recv_type, pCallbackFunc.Invoke);
    }
}
