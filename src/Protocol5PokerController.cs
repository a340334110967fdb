/*
 * Defines the integer command codes for the five-card poker game: Protocol5PokerSend holds the
 * codes the client sends and Protocol5PokerRecv holds the codes it receives, and each class
 * numbers from zero. The two sets overlap in value, so a number only means something together with
 * its direction; sit-down, for example, goes out as 2 and comes back as 5.
 */
using UnityEngine;

public class Protocol5PokerSend
{
	// send command
    public const int GAMECMD_NONE = 0;
    public const int GAMECMD_REQ_INIT_INFO = 1;
    public const int GAMECMD_REQ_SIT_DOWN = 2;
    public const int GAMECMD_REQ_STAND_UP = 3;
    public const int GAMECMD_REQ_BEGIN = 4;
    public const int GAMECMD_REQ_PEEK = 5;
    public const int GAMECMD_REQ_CHANGE = 6;
    public const int GAMECMD_REQ_DEAL = 7;
    public const int GAMECMD_REQ_BONUS_OPEN = 8;
    public const int GAMECMD_IND_BONUS_COLLECT = 9;
    public const int GAMECMD_REQ_GAMBLE_OPEN = 10;
    public const int GAMECMD_IND_GAMBLE_SELECT = 11;
    public const int GAMECMD_IND_GAMBLE_GET = 12;
    public const int GAMECMD_IND_DISPLAY_END = 13;
    public const int GAMECMD_REQ_BUY_BET = 14;
    /// <summary>
    /// This is the highest send code, and the count constant after it is 16, one more than this
    /// value, so valid send codes span 0 to 15.
    /// </summary>
    public const int GAMECMD_IND_GMCMD = 15;
    // -------------------------
    public const int MAX_GAMECMD_NUM = 16;
}

public class Protocol5PokerRecv
{
	// receive command
    public const int GAMEPRT_NONE = 0;
    public const int GAMEPRT_RES_INIT_INFO = 1;
    public const int GAMEPRT_UPD_JP_POINT = 2;
    public const int GAMEPRT_UPD_PEEK_POINT = 3;
    public const int GAMEPRT_IND_STATE_WAIT = 4;
    public const int GAMEPRT_RES_SIT_DOWN = 5;
    public const int GAMEPRT_RES_STAND_UP = 6;
    public const int GAMEPRT_RES_BEGIN = 7;
    public const int GAMEPRT_RES_PEEK = 8;
    public const int GAMEPRT_RES_CHANGE = 9;
    public const int GAMEPRT_RES_DEAL = 10;
    public const int GAMEPRT_RES_BONUS_OPEN = 11;
    public const int GAMEPRT_RES_GAMBLE_OPEN = 12;
    public const int GAMEPRT_IND_GAMBLE_RESULT = 13;
    public const int GAMEPRT_IND_DISPLAY_BEGIN = 14;
    public const int GAMEPRT_IND_DISPLAY_END = 15;
    public const int GAMEPRT_RES_BUY_BET = 16;
    /// <summary>
    /// This is the highest receive code; the count below is 18, so receive codes span 0 to 17 and a
    /// table indexed by code needs 18 slots.
    /// </summary>
    public const int GAMEPRT_IND_BONUS_RESUME = 17;
    // -------------------------
    public const int MAX_GAMEPRT_NUM = 18;
}
