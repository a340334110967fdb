/// <summary>
/// Auto-spin-skip ids and the message ids they close; GAME_TYPE.NONE means no skip is pending.
/// </summary>
public class cs_msg_system
{
	public enum GAME_TYPE
	{
		NONE = 0,
	}

	/// <summary>
	/// Message ids of the pop-ups an auto spin may close, by auto-spin-skip id: 1 big win (61),
	/// 2 mega win (65), 3 jackpot (62), 4 free-spin end (60), 9 level up (50), as cs_slot_main checks them.
	/// </summary>
	public enum array_id
	{
		SM_C_5POKER_RESULT_TITLE = 50,
		SM_C_OTHER_PLAYER_ACTION_HOLD = 60,
		SM_C_OTHER_PLAYER_BET = 61,
		SM_C_OTHER_PLAYER_ACTION_DREW = 62,
		SM_C_OTHER_PLAYER_ACTION_DEAL = 65,
	}
}
