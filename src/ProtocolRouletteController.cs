/*
 * Gives the roulette message codes in both directions, and each class starts at a zero none entry.
 * A bet goes out as 3 and its confirmation comes back as 4, so request and reply numbers differ.
 */
using UnityEngine;

public class ProtocolRouletteSend
{
	// send command
	public const int GAMECMD_ROULETTE_NONE = 0;
    public const int GAMECMD_ROULETTE_SEND_TEST = 1;
    public const int GAMECMD_ROULETTE_ACTION = 2;
    public const int GAMECMD_ROULETTE_BET = 3;
    public const int GAMECMD_ROULETTE_CHIP_EXCHANGE = 4;
}

public class ProtocolRouletteRecv
{
	// receive command
	public const int GAMEPRT_ROULETTE_NONE = 0;
    public const int GAMEPRT_ROULETTE_RECV_TEST = 1;
    public const int GAMEPRT_ROULETTE_REQ = 2;//連結請求
    public const int GAMEPRT_ROULETTE_JOIN_GAME = 3;//入座
    public const int GAMEPRT_ROULETTE_CONFIRM_BET = 4;//賭注是否通過
    public const int GAMEPRT_ROULETTE_WIN_AREA = 5;//開獎
    public const int GAMEPRT_ROULETTE_RESULT = 6;//結算金額
    public const int GAMEPRT_ROULETTE_NEW_ROUND = 7;//進入下一局
    /// <summary>
    /// Receive code 8, the rebet, has no matching value among the send codes, which stop at 4.
    /// </summary>
    public const int GAMEPRT_ROULETTE_REBET = 8;//重複投注
    public const int GAMEPRT_ROULETTE_UPDATE_BET_CLOCK = 9;//更新下注時間
}
