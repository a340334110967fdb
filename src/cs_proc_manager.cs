using UnityEngine;
using TcpNet;
using System;

/// <summary>
/// Forwards every network and UI event to objProcNow, which must be set before any event arrives or
/// the call throws a NullReferenceException.
/// </summary>
public class cs_proc_manager : INetReceiver {
    /// <summary>
    /// 尚未使用到此項 LOADING_THEN_DO_X
    /// </summary>
    public static uint LOADING_THEN_DO_NONE = 0U;
    public static uint LOADING_THEN_DO_SEND_LOGIN = 1U;
    public static uint LOADING_THEN_DO_SEND_RELOGIN = 2U;

    cs_proc_base _obj_proc_now;
    System.Collections.Generic.Dictionary<string, cs_proc_base> _procs = new System.Collections.Generic.Dictionary<string, cs_proc_base>();
    string _next_scene;
    string _action_type;
    /// <summary>
    /// The starting scene is _Login, so a request to load _Login first counts as the same scene and
    /// is skipped.
    /// </summary>
    string _scene_name = "_Login";

    /// <summary>
    /// 目前負責處理連線事件的 proc
    /// </summary>
    public  cs_proc_base objProcNow {
        get { return _obj_proc_now;        }
        set { _obj_proc_now    = value;     }
    }

    /// <summary>
    /// 登記常駐的 proc (例如 "main")
    /// </summary>
    public void addProc(string name, cs_proc_base proc) {
        _procs[name] = proc;
    }

    /// <summary>
    /// 取得以 name 登記的 proc, 沒有則為 null
    /// </summary>
    public cs_proc_base getCurProc(string name) {
        cs_proc_base proc;
        _procs.TryGetValue(name, out proc);
        return proc;
    }

    /// <summary>
    /// next_scene
    /// </summary>
    public  string next_scene {
        get { return _next_scene;        }
        set { _next_scene    = value;     }
    }

    /// <summary>
    /// 現在scene name
    /// </summary>
    public  string scene_name {
        get { return _scene_name;        }
        set { _scene_name    = value;     }
    }

    public string action_type {
        get { return _action_type; }
    }

    /// <summary>
    /// Response socket is opened, if is tcp, is started to connect.
    /// </summary>
    public void onSvrConnectSuccess() {
        _obj_proc_now.onSvrConnectSuccess();
    }

    /// <summary>
    /// Response socket is closed, if is tcp, is started to close.
    /// </summary>
    public void onSvrConnectClose(bool is_client_drive) {
        _obj_proc_now.onSvrConnectClose(is_client_drive);
    }

    /// <summary>
    /// Response occurs when error is push.
    /// </summary>
    public void onSvrConnectError(string error_msg) {
        _obj_proc_now.onSvrConnectError(error_msg);
    }

    /// <summary>
    /// 處理送來的訊息
    /// </summary>
    /// <param name='recv_type'>
    /// Response Type
    /// </param>
    /// <param name='prt'>
    /// 收到的物件封包
    /// </param>
    public void onSvrNetEvent(uint recv_type, FlashResponseBase prt) {
        _obj_proc_now.onSvrNetEvent(recv_type, prt);
    }

    /// <summary>
    /// Message顯示在搖桿右下
    /// </summary>
    public void ShowMessage(string sAddMessage) {
    }

    /// <summary>
    /// 初始化EIE數值, 遊戲拉霸Bet1的顯示
    /// </summary>
    public void initDisplayInfo(int seat_id) { 
        _obj_proc_now.initDisplayInfo(seat_id);
    }

    /// <summary>
    /// 拉完slotsMachine之後的結果
    /// </summary>
    public void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin) {
        _obj_proc_now.setSpinInfo(seat_id, slots_result_data, free_spin);
    }

    public void setSpinInfo(int seat_id, cs_mario_result_data mario_result_data, long getMoney = -1) {
        _obj_proc_now.setSpinInfo(seat_id, mario_result_data, getMoney);
    }

    /// <summary>
    /// 取得桌子從server端的訊息
    /// </summary>
    public void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin) {
        _obj_proc_now.setSpinInfo(seat_id, slots_result_data, free_spin, bonus_spin);
    }

    /// <summary>
    /// 所有Socket的狀況都 end執行緒, 區域之外的UI不該出現
    /// , 先將自己appear, 讓main去關掉網印
    /// </summary>
    public void isGoOutsideScene(bool display){
        _obj_proc_now.isGoOutsideScene(display);
    }

    public void changeSize(){
        _obj_proc_now.changeSize();
    }

    public void setBonusGameInfo(int level, int play_bet, int[] rewardParams) { 
        _obj_proc_now.setBonusGameInfo(level, play_bet, rewardParams);
    }

    public void StartFreeSpinGame(){ 
        _obj_proc_now.StartFreeSpinGame();
    }

    /// <summary>
    /// next_scene must be set beforehand. It is consumed (nulled) only when a switch actually
    /// happens.
    /// </summary>
    public void runScene(string action = ""){
        if(string.IsNullOrEmpty(_next_scene)){
            Debug.LogError("未知的scene");
            return;
        }

        // A request for the current scene is ignored, except for Blackjack and Scratch, which may
        // reload themselves.
        if(_next_scene.Equals(_scene_name) && !_next_scene.Equals("_InGameBlackjack") && !_next_scene.Equals("_InGameScratch")){
             if (GameConfig.DEBUG) {
                Debug.LogWarning("前往同樣的scene : " + _next_scene);
             }
            return;
        }

        // State is committed before the action check, so a rejected empty action below still
        // leaves scene_name changed and next_scene cleared.
        _scene_name        = _next_scene;
        _action_type       = action;

        if (GameConfig.DEBUG) {
            Debug.Log(_scene_name);
        }
        _next_scene     = null;

         // Only _Login loads directly; every other scene goes through _Loading, which needs a
         // non-empty action to know what to load.
         if(_scene_name.Equals("_Login")){
            ResourcesBundleLoader.LoadScene(_scene_name);
         }
         else{
            // The default action "" equals string.Empty, so calling runScene() without an action
            // fails here for any non-login scene.
            if(_action_type == string.Empty){
                Debug.LogError("_action_type is empty");
                return;
            }
            ResourcesBundleLoader.LoadScene("_Loading");
         }
    }
}
