/*
 * Lists the pachislot message codes for each direction. The send side puts sit-down and stand-up
 * at 3 and 4, where the poker and Mario classes use 2 and 3, so codes cannot be carried from one
 * game class to another.
 */
using UnityEngine;

public class ProtocolPachislotSend
{
	// send command
	public const int GAMECMD_NONE = 0;
    public const int GAMECMD_PACHISLOT_ACTION = 1;
    public const int GAMECMD_PACHISLOT_SPIN = 2;
	public const int GAMECMD_REQ_SIT_DOWN = 3;
	public const int GAMECMD_REQ_STAND_UP = 4;

}

public class ProtocolPachislotRecv
{
	public const int GAMEPRT_NONE = 0;
	public const int GAMEPRT_PACHISLOT_JOIN_GAME_RESPONSE = 1;
    public const int GAMEPRT_PACHISLOT_REQUIRE = 2;
    public const int GAMEPRT_PACHISLOT_SPIN = 3;
    public const int GAMEPRT_PACHISLOT_FINISH_SPIN = 4;
    public const int GAMEPRT_PACHISLOT_ROOMMATE_SPIN = 5;
    public const int GAMEPRT_PACHISLOT_IDLE = 7;
    public const int GAMEPRT_PACHISLOT_UPDATE_JACKPOT_COINS = 12;
}
