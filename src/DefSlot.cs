/// <summary>
/// Holds the constants for the slot machines: seat limits, bet ratios, frame and timing counts,
/// game states, player action and request codes, table labels, VIP-show slot ids and reward plate
/// codes. The class keeps no state, so callers read the constants through the type name. Several
/// groups end in a count constant one past their highest code, which suits arrays or loops sized by
/// group.
/// </summary>
internal class DefSlot
{
	public const int SLOTS_MAX_SEAT_NUM = 5;

	public const int SLOTS_SEATID_NO_SEAT = -1;

	public const int SLOTS_LINE_NUM_TO_PLAY_SPECIAL_SOUND = 5;

	public const int SLOTS_MAX_PAY_LINE_NUM = 50;

	public const int SLOTS_PLAY_TIME_FOR_DEFAULT_BET = 300;

	public const int SLOTS_BET_MIN_CHECK_MONEY_TOTALBET_RATIO = 200000;

	public const int SLOTS_SAFE_MONEY_TOTALBET_RATIO = 20;

	public const int SLOTS_BET_EVENT_PLAYBET = 300000;

	public const int SLOTS_BET_EVENT_LIMIT_LEVEL = 70;

	public const int SLOTS_BET_EVENT_SAFE_MONEY_TOTALBET_RATIO = 20;

	public const int SLOTS_JACKPOT_UPDATE_TIME = 250;

	/// <summary>
	/// Special event codes run 0 to 4 with no count constant of their own, and 0 marks no event.
	/// </summary>
	public const int SLOTS_SPECIAL_EVENT_NONE = 0;

	public const int SLOTS_SPECIAL_EVENT_JACKPOT = 1;

	public const int SLOTS_SPECIAL_EVENT_MEGA_WIN = 2;

	public const int SLOTS_SPECIAL_EVENT_BIGWIN_SILVER = 3;

	public const int SLOTS_SPECIAL_EVENT_BIGWIN_COPPER = 4;

	public const int FRAME_DO_AUTO_SPIN_AFTER_WIN = 5;

	public const int FRAME_DO_AUTO_SPIN_AFTER_BONUS = 15;

	public const int FRAME_DO_AUTO_SPIN_AFTER_NO_WIN = 20;

	public const int COIN_SCROLL_SILVER_TIME = 15;

	public const int COIN_SCROLL_COPPER_TIME = 7;

	public const int FRAME_BIG_WIN_CONG_DELAY = 100;

	public const int FRAME_JACKPOT_CONG_DELAY = 15;

	/// <summary>
	/// States run 0 to 5, and MAX_STATE_NUM is their count, one past STATE_MEGA_WIN, so an array of
	/// that length has one entry per state.
	/// </summary>
	public const int STATE_NONE = 0;

	public const int STATE_STOP = 1;

	public const int STATE_BIG_WIN = 2;

	public const int STATE_JACKPOT = 3;

	public const int STATE_WIN = 4;

	public const int STATE_MEGA_WIN = 5;

	public const int MAX_STATE_NUM = 6;

	/// <summary>
	/// Action codes run 0 to 13 without gaps, and SLOTS_MAX_ACTION_NUM (14) is their count.
	/// </summary>
	public const int SLOTS_ACT_TYPE_NONE = 0;

	public const int SLOTS_ACT_TYPE_BUYIN_AND_SITDOWN = 1;

	public const int SLOTS_ACT_TYPE_JOIN_GAME = 2;

	public const int SLOTS_ACT_TYPE_STAND_UP = 3;

	public const int SLOTS_ACT_TYPE_FINISH_SPIN = 4;

	public const int SLOTS_ACT_TYPE_FINISH_FREE_SPIN = 5;

	public const int SLOTS_ACT_TYPE_ENTER_GAMBLE = 6;

	public const int SLOTS_ACT_TYPE_GAMBLE = 7;

	public const int SLOTS_ACT_TYPE_COLLECT_GAMBLE_BANK = 8;

	public const int SLOTS_ACT_TYPE_REQUEST_NEXT_STATE = 9;

	public const int SLOTS_ACT_TYPE_BUY_PLAYBET = 10;

	public const int SLOTS_ACT_TYPE_STOP_SPIN = 11;

	public const int SLOTS_ACT_TYPE_FINISH_BONUS_GAME = 12;

	public const int SLOTS_ACT_TYPE_FINISH_FREE_BONUS_GAME = 13;

	public const int SLOTS_MAX_ACTION_NUM = 14;

	/// <summary>
	/// Request codes are unsigned, unlike the other groups; they run 0 to 6, and SLOTS_MAX_REQ_NUM
	/// (7) is their count.
	/// </summary>
	public const uint SLOTS_REQ_TYPE_NONE = 0u;

	public const uint SLOTS_REQ_TYPE_PLAYER_SIT_DOWN = 1u;

	public const uint SLOTS_REQ_TYPE_PLAYER_STAND_UP = 2u;

	public const uint SLOTS_REQ_TYPE_BONUS_END = 3u;

	public const uint SLOTS_REQ_TYPE_BUY_PLAYBET_RESPONSE = 4u;

	public const uint SLOTS_REQ_TYPE_UPDATE_BUY_PLAYBET = 5u;

	public const uint SLOTS_REQ_TYPE_STOP_SPIN = 6u;

	public const uint SLOTS_MAX_REQ_NUM = 7u;

	/// <summary>
	/// Only codes 0 and 3 are named here; 1 and 2 have no constant in this class.
	/// </summary>
	public const int SLOTS_EVENT_TYPE_NONE = 0;

	public const int SLOTS_EVENT_TYPE_LV_LIMIT = 3;

	public const int TABLE_TOP_DELETE = -1;

	public const int TABLE_TOP_LABLE_ACTIVITIES = 0;

	public const int TABLE_TOP_LABLE_NEW = 1;

	public const int TABLE_TOP_LABLE_COMINGSOON = 2;

	/// <summary>
	/// Slot ids of VIP-show machines the other players' panel lays out on its own. No table gives
	/// them; they take the ids after the highest slot id src names (97) and DefGame.SLOT_TYPE's.
	/// </summary>
	public const int SLOT_ID__MONKEY_TOURNAMENT = 102;

	/// <summary>
	/// The three VIP-show ids run in sequence, 102 to 104.
	/// </summary>
	public const int SLOT_ID__BIG_MONEY_WHEEL = 103;

	public const int SLOT_ID__DIAMOND_DROP = 104;

	public const int REWARD_PLATE_FULLLINES = 600;

	public const int REWARD_PLATE_WILD = 700;

	/// <summary>
	/// Each count variant is the base code plus the count in its name, e.g. 700 + 3 = 703 for three
	/// wilds.
	/// </summary>
	public const int REWARD_PLATE_WILD_3 = 703;

	public const int REWARD_PLATE_WILD_4 = 704;

	public const int REWARD_PLATE_WILD_5 = 705;

	public const int REWARD_PLATE_SCATTER = 800;

	/// <summary>
	/// Scatter variants follow the same rule, e.g. 800 + 4 = 804.
	/// </summary>
	public const int REWARD_PLATE_SCATTER_3 = 803;

	public const int REWARD_PLATE_SCATTER_4 = 804;

	public const int REWARD_PLATE_SCATTER_5 = 805;

	public const int REWARD_PLATE_BONUS = 900;

	/// <summary>
	/// Big-win tiers sit just above 1100, copper at 1101 and silver at 1102, while mega win and
	/// jackpot take their own hundreds, 1200 and 1300.
	/// </summary>
	public const int REWARD_BIGWIN = 1100;

	public const int REWARD_BIGWIN_COPPER = 1101;

	public const int REWARD_BIGWIN_SILVER = 1102;

	public const int REWARD_MEGAWIN = 1200;

	public const int REWARD_JACKPOT = 1300;

	public DefSlot()
	{
	}
}
