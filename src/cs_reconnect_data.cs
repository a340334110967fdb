/*
 * Keeps the reconnect state: whether automatic reconnect is on, the retry budget and period, and a
 * snapshot of the last game to rejoin. The snapshot covers game, bet, table and seat, plus
 * per-game bet settings. EnableReConnect arms it with 20 retries at 3 seconds. Callers ask
 * IsNeedReConnect, count attempts down with descReConnectTimes, and rejoin through
 * tryEnterLastGame, which calls cs_main. When the count reaches zero, IsNeedReConnect switches
 * reconnect off and has cs_main reset game data. dealWithReConnectFail classifies server ack
 * codes. Each save method overwrites only the fields it takes.
 */
using UnityEngine;

public class cs_reconnect_data{
    /// <summary>
    /// EnableReConnect applies these defaults. The field initializers below (10 tries, 5 seconds)
    /// hold only until the first EnableReConnect call.
    /// </summary>
    public const float DEFAULT_RECONNECT_PERIOD = 3;
    public const int DEFAULT_RECONNECT_TIMES    = 20;

    //預設最多重連20次
    //每3秒連線一次
    private bool _isEnableReConnect;
    private bool _isReConnecting;
    private int _retryReConnectTimes = 10;
    private float _retryReConnectSec = 5;
    /// <summary>
    /// Starts true. Only dealWithReConnectFail clears it, and EnableReConnect sets it back.
    /// </summary>
    private bool _retryReConnectQuickly = true; //是否立即重連

    ///for _login
    private int _lastLoginMode       = -1;

    ///for _inGame
    private int _lastGameID;
    private int _lastBetID;
    private int _lastGameTableID;
    private int _lastSeatID;
    private int _current_line_num;
    private int _current_bet_index;
    private int _current_coin_num;
    private int _lastItemCardID;
    private bool _isFastSpin;
    /// <summary>
    /// Owned by this object at a fixed length of 9; saveMarioData copies into it instead of keeping
    /// the caller's array.
    /// </summary>
    private int[] _mario_bet_value = new int[9];
    private int _five_poker_AI;
    private int _pachiSlot_state;
    private bool _autospin_switch;
    private int _auto_spin_count;

    public bool isEnableReConnect{
        get { return _isEnableReConnect; }
    }

    public bool isReConnecting{
        get { return _isReConnecting; }
        set { _isReConnecting = value; }
    }

    public int retryReConnectTimes{
        get { return _retryReConnectTimes; }
        set {_retryReConnectTimes = value; }
    }

    public float retryReConnectSec{
        get { return _retryReConnectSec; }
        set {_retryReConnectSec = value; }
    }

    public bool retryReConnectQuickly{
        get { return _retryReConnectQuickly; }
    }

    public int lastLoginMode{
        get { return _lastLoginMode; }
        set {_lastLoginMode = value; }
    }

    public int lastGameID{
        get { return _lastGameID; }
    }

    public int lastBetID{
        get { return _lastBetID; }
    }

    public int lastGameTableID{
        get { return _lastGameTableID; }
        set {_lastGameTableID = value; }
    }

    public int lastSeatID{
        get { return _lastSeatID; }
    }
    public int current_line_num{
        get { return _current_line_num; }
    }

    public int current_bet_index{
        get { return _current_bet_index; }
    }

    public int current_coin_num{
        get { return _current_coin_num; }
    }

    public int lastItemCardID{
        get { return _lastItemCardID; }
        set { _lastItemCardID = value; }
    }

    public bool isFastSpin{
        get { return _isFastSpin; }
    }

    /// <summary>
    /// Returns the internal array, so a caller that writes to it changes the saved bets.
    /// </summary>
    public int[] mario_bet_value{
        get { return _mario_bet_value; }
    }

    public int five_poker_AI{
        get { return _five_poker_AI; }
    }

    public int pachiSlot_state{
        get { return _pachiSlot_state; }
    }

    public bool autospin_switch{
        get { return _autospin_switch; }
    }

    public int auto_spin_count{
        get { return _auto_spin_count; }
    }
    /// <summary>
    /// 儲存重連後要恢復的自動轉狀態
    /// autospin_switch
    /// auto_spin_count
    /// </summary>
    public void saveReConnectAutoSpin(bool autospin_switch, int auto_spin_count){
        this._autospin_switch   = autospin_switch;
        this._auto_spin_count   = auto_spin_count;
    }

    /// <summary>
    /// 儲存機器之後重連會用到的資料
    /// isEnableReConnect = false & lashGameID = 0 會回到大廳
    /// lashGameID
    /// current_line_num
    /// current_bet_index
    /// isFastSpin
    /// </summary>
    public void saveSlotData(int current_line_num, int current_bet_index, int current_coin_num, bool isFastSpin){
        this._current_line_num  = current_line_num;
        this._current_bet_index = current_bet_index;
        this._current_coin_num  = current_coin_num;
        this._isFastSpin        = isFastSpin;
    }

    /// <summary>
    /// Saves only the bet index and fast-spin flag; the line and coin counts keep their earlier
    /// values.
    /// </summary>
    public void saveNineSquareData(int current_bet_index, bool isFastSpin){
        this._current_bet_index = current_bet_index;
        this._isFastSpin        = isFastSpin;
    }

    public void saveMarioData(int current_bet_index, int[] mario_bet_value){
        this._current_bet_index = current_bet_index;
        // Copies exactly 9 elements. A shorter source array throws IndexOutOfRangeException, and
        // entries past index 8 are ignored.
        for(int s=0;s<9;s++){
            this._mario_bet_value[s] = mario_bet_value[s];
        }
    }

    public void saveFivePokerData(int current_bet_index, int five_poker_AI){
        this._current_bet_index = current_bet_index;
        this._five_poker_AI     = five_poker_AI;
    }

    public void savePachiSlotData(int current_bet_index, int pachislot_state){
        this._current_bet_index = current_bet_index;
        this._pachiSlot_state = pachislot_state;
    }

    /// <summary>
    /// 登入到遊戲中並紀錄當時是為那款遊戲與在哪個位置 以及要立刻重連
    /// </summary>
    public void EnableReConnect(int lastGameID, uint lastBetID = 0, int lastSeatID = 0){
        // Re-arming also restores quick retry and the full default budget, undoing any earlier
        // failure handling.
        this._isEnableReConnect      = true;
        this._retryReConnectQuickly  = true;   
        this._retryReConnectTimes    = DEFAULT_RECONNECT_TIMES;
        this._retryReConnectSec      = DEFAULT_RECONNECT_PERIOD;
        this._lastGameID             = lastGameID;
        this._lastBetID              = (int)lastBetID;
        // A negative seat keeps the previously saved seat; the default 0 overwrites it.
        if(lastSeatID >= 0){
            this._lastSeatID         = lastSeatID;
        }
    }

    /// <summary>
    /// Clears only the enable flag and the game and bet ids. The table, seat, retry settings and
    /// saved bets are left as they are.
    /// </summary>
    public void DisableReConnect(){
        this._isEnableReConnect      = false;
        this._lastGameID             = 0;
        this._lastBetID              = 0;
    }

    /// <summary>
    /// Checks run in order. Disabled gives false. A retry count of exactly 0 switches reconnect
    /// off, calls initGameData(true) and gives false. An attempt already in progress gives false.
    /// Only otherwise does it give true.
    /// </summary>
    public bool IsNeedReConnect(){
        if(!this._isEnableReConnect){
            return false;
        }

        if(_retryReConnectTimes == 0){
            _isEnableReConnect   = false;
            cs_main.getInstance.initGameData(true);
            return false;
        }

        if(_isReConnecting){
            return false;
        }

        return true;
    }

    public void descReConnectTimes(){
        _retryReConnectTimes--;
    }

    public void tryEnterLastGame(){
        if(!this._isEnableReConnect){
            return;
        }

        // Both a game id and a bet id are needed; a missing one switches reconnect off without
        // trying.
        if(_lastGameID == 0 || _lastBetID == 0){
            this._isEnableReConnect  = false;
            return;
        }

        cs_main.getInstance.getCsAudioM.playBGMusic(0);

        // For game 7, bet ids above 200 lose 200, so 203 becomes 3. The reduced value is stored
        // back, so a second call leaves 3 unchanged.
        if(_lastGameID == 7){
            if (_lastBetID > 200) {
                _lastBetID -= 200;
            }
        }

        // The table id comes from the lastGameTableID setter; nothing in this class resets it.
        cs_main.getInstance.tryJoinGameArea(_lastGameID, _lastBetID, _lastGameTableID);
    }

    /// <summary>
    /// Returns true for acks 1, 2, 3 and 5. For 2 and 5 it also turns off quick retry and logs out
    /// of the social network. Any other ack switches reconnect off and returns false.
    /// </summary>
    public bool dealWithReConnectFail(int ack){
        switch(ack){
            case 1:     //同時登入的termial超過 max_connection
            case 3:       //當人正登入中 又從其他地方登入
                return true;

            case 2:      //錯誤的 token 的情況有兩種都會使其失敗 
            case 5:  //本人logout  後 因為server的隔離導致wmtp 先到影響此情況 
                _retryReConnectQuickly = false;  //免得statue = 4 loginAndShowMessage 會狂現show_wmtp
                cs_main.getInstance.getCsGs.logoutFromSocialNetwork();
                return true;

            default:
                _isEnableReConnect   = false;
                return false;
        }
    }

    /// <summary>
    /// for _login
    /// </summary>
    public void recordLoginBySelf(int mode, bool disableReConnect){
        // Always records the mode. It can switch reconnect off but never switches it on.
        _lastLoginMode = mode;
        if(disableReConnect){
            _isEnableReConnect = false;
        }
    }
}
