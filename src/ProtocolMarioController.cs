/*
 * Defines the codes for the Mario slot game, with outgoing codes in ProtocolMarioSend and incoming
 * codes in ProtocolMarioRecv. The receive class is split into codes about the local player, 1 to
 * 15, and codes about other players at the table, 16 to 26. The buy-bet result and the slot-type
 * spin results come after those two groups.
 */
using UnityEngine;

public class ProtocolMarioSend
{
	public const int GAMECMD_MARIO_NONE        = 0;
    public const int GAMECMD_MARIO_REQ_INIT_INFO     = 1;
	public const int GAMECMD_MARIO_TRY_SIT_DOWN      = 2;
	public const int GAMECMD_MARIO_TRY_STAND_UP      = 3;
	// -------------------------
	public const int GAMECMD_MARIO_ON_SPIN		 = 4;
	public const int GAMECMD_MARIO_ON_SPIN_END   = 5;
	// -------------------------
	public const int GAMECMD_MARIO_ON_GAMBLE_OPEN    = 6;
	public const int GAMECMD_MARIO_ON_GAMBLE_SELECT = 7;
    public const int GAMECMD_MARIO_ON_GAMBLE_GET     = 8;
    public const int GAMECMD_MARIO_ON_GAMBLE_END = 9;
    public const int GAMECMD_MARIO_ON_BIG_WIN_END = 10;

    /// <summary>
    /// This is the highest send code; the count below is 12, one more than this value, so send
    /// codes span 0 to 11.
    /// </summary>
    public const int GAMECMD_MARIO_BUY_BET = 11;


    // -------------------------
    public const int MAX_GAMECMD_NUM_SMALLMARIO     = 12; 
}

public class ProtocolMarioRecv
{
    public const int GAMEPRT_MARIO_NONE = 0;
    // 自己
    public const int GAMEPRT_MARIO_INFO_INIT = 1;
    public const int GAMEPRT_MARIO_INFO_JP = 2;
    
    public const int GAMEPRT_MARIO_STATE_WAIT = 3;
    public const int GAMEPRT_MARIO_SIT_DOWN = 4;
    public const int GAMEPRT_MARIO_STAND_UP = 5;
    public const int GAMEPRT_MARIO_SPIN = 6;
    public const int GAMEPRT_MARIO_SPIN_NOTHING = 7;
    public const int GAMEPRT_MARIO_SPIN_SCATTER = 8;
    public const int GAMEPRT_MARIO_SPIN_TRAIN = 9;
    public const int GAMEPRT_MARIO_SPIN_JP = 10;
    public const int GAMEPRT_MARIO_SPIN_END = 11;
    public const int GAMEPRT_MARIO_GAMBLE_OPEN = 12;
    public const int GAMEPRT_MARIO_GAMBLE_RESULT = 13;
    public const int GAMEPRT_MARIO_GAMBLE_END = 14; 
    public const int GAMEPRT_MARIO_GET_MONEY = 15;

    // 別人
    public const int GAMEPRT_MARIO_OTHER_PLAYER_SIT_DOWN       = 16;
    public const int GAMEPRT_MARIO_OTHER_PLAYER_STAND_UP       = 17;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_SPIN            = 18;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_SPIN_NOTHING    = 19;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_SPIN_SCATTER    = 20;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_SPIN_TRAIN      = 21;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_SPIN_JP         = 22;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_GAMBLE_START    = 23;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_GAMBLE_END      = 24;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_GET_MONEY       = 25;
    public const int GAMEPRT_MARIO_OTHER_PLAYE_BIG_WIN_END     = 26;

    public const int GAMEPRT_MARIO_BUY_BET_RESULT = 27;

    /// <summary>
    /// The slot-type spin results have their own codes at the end, 28 for the local player and 29
    /// for others, instead of reusing 6 and 18.
    /// </summary>
    public const int GAMEPRT_MARIO_SPIN_SLOT       = 28;//spin結果產生，為slot類別
    public const int GAMEPRT_MARIO_OTHER_PLAYE_SPIN_SLOT        = 29;//spin結果產生(別人)，為slot類別
}
