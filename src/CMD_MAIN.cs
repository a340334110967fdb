/// <summary>
/// Request codes of the REQUIRE packet, as cs_main.onRequire names them. They are the DefReqType
/// codes; the numbers in onRequire's case comments match.
/// </summary>
public class CMD_MAIN
{
	/// <summary>
	/// Each code takes its value from DefReqType instead of a written number, so onRequire's cases
	/// follow DefReqType when it changes. A const uint needs that value to be a compile-time
	/// constant that fits in uint.
	/// </summary>
	public const uint CMD_RANK_OPEN = DefReqType.REQ_TYPE_OPEN_HITPARADE;
	public const uint CMD_EMOTION = DefReqType.REQ_TYPE_EMOTION;
	public const uint CMD_NICKNAME = DefReqType.REQ_TYPE_NEED_NICKNAME;
	/// <summary>
	/// CMD_UPDATE carries REQ_TYPE_FITTING_ROOM, so look for that DefReqType name when tracing
	/// where the server sends this request.
	/// </summary>
	public const uint CMD_UPDATE = DefReqType.REQ_TYPE_FITTING_ROOM;
	public const uint CMD_FIRST = DefReqType.REQ_TYPE_ENTER_PROC;
	public const uint CMD_ASK_READY = DefReqType.REQ_TYPE_IS_SOCIAL_READY;
	public const uint CMD_LEVEL_UP = DefReqType.REQ_TYPE_LEVEL_UP;
	public const uint CMD_RELEASE = DefReqType.REQ_TYPE_LEAVE_GAME_RESPONSE;
	public const uint CMD_GIFT = DefReqType.REQ_TYPE_OPEN_GIFT_CENTER;
	public const uint CMD_LOG_CONTROL = DefReqType.REQ_TYPE_OPEN_GM_CONTROLLER;
	public const uint CMD_FITTING = DefReqType.REQ_TYPE_GET_HOME;
	public const uint CMD_REPLACE_UID = DefReqType.REQ_TYPE_FURNITURE_UID;
	/// <summary>
	/// CMD_LOGIN_FAIL is the login acknowledgement code, the same code the login answer arrives on.
	/// </summary>
	public const uint CMD_LOGIN_FAIL = DefReqType.REQ_TYPE_LOGIN_ACK;
	/// <summary>
	/// These four codes follow DefReqType's pay events in order: first pay, accumulated pay, pay
	/// bonus and lucky pay.
	/// </summary>
	public const uint CMD_PAY_TOTAL = DefReqType.REQ_TYPE_PAYEVENT_FIRST_PAY;
	public const uint CMD_PAY_SELF = DefReqType.REQ_TYPE_PAYEVENT_ACCUMULATE;
	public const uint CMD_PAY_FEE = DefReqType.REQ_TYPE_PAYEVENT_BONUS;
	public const uint CMD_PAY_RUN = DefReqType.REQ_TYPE_PAYEVENT_LUCKY_PAY;
	public const uint CMD_RANK_GET = DefReqType.REQ_TYPE_UPDATE_PLAYER_RANK;
	public const uint CMD_LOGIN_CHECK_PROMO = DefReqType.REQ_TYPE_PROMOEVENT_ACCU;
	/// <summary>
	/// If two of these constants ever shared a DefReqType value, a switch using both as case labels
	/// would not compile.
	/// </summary>
	public const uint CMD_PING = DefReqType.REQ_TYPE_PING_CLIENT;
	public const uint CMD_FREE_MONEY = DefReqType.REQ_TYPE_ST_EVENT_RESULT;
	public const uint CMD_REVISE_NICKNAME = DefReqType.REQ_TYPE_RENAME;
	public const uint CMD_REVISE_AD_REWARD = DefReqType.REQ_TYPE_ADD_MONEY_EFFECT;
	public const uint CMD_X_AD_REVIEWS_AVAILABLE = DefReqType.REQ_TYPE_AD_REWARD_VALUES;
	public const uint CMD_SYNC_CHAT_LEVEL = DefReqType.REQ_TYPE_CHANNEL_SAY_LEVEL;
	public const uint CMD_PROMOTION_REC_REWARD = DefReqType.REQ_TYPE_DAY_LOGIN_WHEEL_RESULT;
	public const uint CMD_PROMOTION_CHECK = DefReqType.REQ_TYPE_DAY_QUIZ;
	public const uint CMD_IS_DOOR_OPEN = DefReqType.REQ_TYPE_INVESTMENT_STATE;
	public const uint CMD_CLOSE_GATHERINFOTMATION = DefReqType.REQ_TYPE_QUESTIONNAIRE;
	public const uint CMD_PROMOTION_PROCESS_NOTIFY = DefReqType.REQ_TYPE_DAY_LOGIN_REWARD;
	public const uint CMD_NOW_PLAYER_STATE = DefReqType.REQ_TYPE_PLAYER_STATE;
	/// <summary>
	/// CMD_SYNC_BET is the racing-remain code and CMD_NOW_MONEY the bet-state code.
	/// </summary>
	public const uint CMD_SYNC_BET = DefReqType.REQ_TYPE_RACING_REMAIN;
	public const uint CMD_NOW_MONEY = DefReqType.REQ_TYPE_BET_STATE;
	public const uint CMD_UPDATE_AUTO = DefReqType.REQ_TYPE_AUTO_BET_ENABLE_STATE;
	public const uint CMD_IS_OPEN_HORSE_BET = DefReqType.REQ_TYPE_WHR_IS_ENABLE;
	public const uint CMD_WHEEL_IS_OPEN = DefReqType.REQ_TYPE_DAY_LOGIN_ENABLE;
	public const uint CMD_TOURNAMENT_STATE = DefReqType.REQ_TYPE_TLUCKYSTAR_NOTIFY;
	/// <summary>
	/// The daily board has two codes: the prize result here and whether the board is enabled on the
	/// next line.
	/// </summary>
	public const uint CMD_DAILY_RANK_GET_PRIZE = DefReqType.REQ_TYPE_DAILY_BOARD_PRIZE;
	public const uint CMD_DAILY_RANK_IS_OPEN = DefReqType.REQ_TYPE_DAILY_BOARD_ENABLE;
	public const uint CMD_USE_ITEMCARD = DefReqType.REQ_TYPE_ITEMCARD;
	/// <summary>
	/// This is the money-rebound enable request, the feature CommonEvent.LOBBY_MAXBET_OPEN_STATE
	/// reports as open or closed.
	/// </summary>
	public const uint CMD_SYNC_MAXBET = DefReqType.REQ_TYPE_MONEYREBOUND_ENABLE;
	/// <summary>
	/// The lucky-box status request, the lucky box that CommonEvent.LOBBY_BOX_OPEN_STATE reports
	/// on.
	/// </summary>
	public const uint CMD_IS_BOX_OPEN = DefReqType.REQ_TYPE_LUCKY_BOX_STATUS;
}
