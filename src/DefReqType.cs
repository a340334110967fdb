/// <summary>
/// Defines the numeric request-type codes as uint constants, from 0 for none up to 48, so code can
/// compare and switch on a code by name rather than by a bare number.
/// </summary>
internal class DefReqType
{
	/// <summary>
	/// Zero is the no-request code, and every named request below has a nonzero value.
	/// </summary>
	public const uint REQ_TYPE_NONE = 0u;

	public const uint REQ_TYPE_OPEN_HITPARADE = 1u;

	public const uint REQ_TYPE_EMOTION = 2u;

	public const uint REQ_TYPE_NEED_NICKNAME = 3u;

	public const uint REQ_TYPE_FITTING_ROOM = 4u;

	public const uint REQ_TYPE_ENTER_PROC = 5u;

	public const uint REQ_TYPE_IS_SOCIAL_READY = 6u;

	public const uint REQ_TYPE_LEVEL_UP = 7u;

	public const uint REQ_TYPE_LEAVE_GAME_RESPONSE = 8u;

	public const uint REQ_TYPE_OPEN_GIFT_CENTER = 9u;

	public const uint REQ_TYPE_OPEN_GM_CONTROLLER = 10u;

	public const uint REQ_TYPE_GET_HOME = 11u;

	public const uint REQ_TYPE_FURNITURE_UID = 12u;

	public const uint REQ_TYPE_LOGIN_ACK = 13u;

	public const uint REQ_TYPE_PAYEVENT_FIRST_PAY = 14u;

	public const uint REQ_TYPE_PAYEVENT_ACCUMULATE = 15u;

	public const uint REQ_TYPE_PAYEVENT_BONUS = 16u;

	public const uint REQ_TYPE_PAYEVENT_LUCKY_PAY = 17u;

	public const uint REQ_TYPE_STARTUP_PAYEVENT = 18u;

	public const uint REQ_TYPE_UPDATE_PLAYER_RANK = 19u;

	public const uint REQ_TYPE_PROMOEVENT_ACCU = 20u;

	public const uint REQ_TYPE_PING_CLIENT = 21u;

	public const uint REQ_TYPE_ST_EVENT_RESULT = 22u;

	public const uint REQ_TYPE_GIVE_MONEY_BANK = 23u;

	public const uint REQ_TYPE_RENAME = 24u;

	public const uint REQ_TYPE_ADD_MONEY_EFFECT = 25u;

	public const uint REQ_TYPE_RESPONSE_SERVER_TIME = 26u;

	public const uint REQ_TYPE_AD_REWARD_VALUES = 27u;

	public const uint REQ_TYPE_CHANNEL_SAY_LEVEL = 28u;

	public const uint REQ_TYPE_DAY_LOGIN_WHEEL_RESULT = 29u;

	public const uint REQ_TYPE_DAY_QUIZ = 30u;

	public const uint REQ_TYPE_INVESTMENT_STATE = 31u;

	public const uint REQ_TYPE_QUESTIONNAIRE = 32u;

	public const uint REQ_TYPE_DAY_LOGIN_REWARD = 33u;

	public const uint REQ_TYPE_PLAYER_STATE = 34u;

	public const uint REQ_TYPE_RACING_REMAIN = 35u;

	public const uint REQ_TYPE_BET_STATE = 36u;

	public const uint REQ_TYPE_AUTO_BET_ENABLE_STATE = 37u;

	public const uint REQ_TYPE_WHR_IS_ENABLE = 38u;

	public const uint REQ_TYPE_CLIENT_SYS_MSG = 39u;

	public const uint REQ_TYPE_SERVER_WILL_CLOSE_CAN_NOT_BET = 40u;

	public const uint REQ_TYPE_DAY_LOGIN_ENABLE = 41u;

	public const uint REQ_TYPE_TLUCKYSTAR_NOTIFY = 42u;

	public const uint REQ_TYPE_DAILY_BOARD_PRIZE = 43u;

	public const uint REQ_TYPE_DAILY_BOARD_ENABLE = 44u;

	/// <summary>
	/// The numbering jumps from 44 to 46 here, and 45 has no name in this class, so a code of 45
	/// matches none of these constants.
	/// </summary>
	public const uint REQ_TYPE_ITEMCARD = 46u;

	public const uint REQ_TYPE_MONEYREBOUND_ENABLE = 47u;

	public const uint REQ_TYPE_LUCKY_BOX_STATUS = 48u;

	/// <summary>
	/// Equals the highest code, REQ_TYPE_LUCKY_BOX_STATUS at 48, rather than the count of names.
	/// Adding a code above 48 means raising this too if it is to stay an upper bound, and an array
	/// indexed by every code from 0 through 48 needs 49 slots.
	/// </summary>
	public const uint MAX_REQUIRE_NUM = 48u;
}
