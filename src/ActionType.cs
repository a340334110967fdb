/// <summary>
/// Nine-square actions sent with the slots action packet: sit on a seat, fever over, stop the reels, and
/// ask for the fever symbol counts (the next code after the slots actions).
/// </summary>
public enum ActionType
{
	PLAYER_JOIN = DefSlot.SLOTS_ACT_TYPE_BUYIN_AND_SITDOWN,
	FEVER_CLOSE = DefSlot.SLOTS_ACT_TYPE_FINISH_FREE_SPIN,
	STOP_SPIN = DefSlot.SLOTS_ACT_TYPE_STOP_SPIN,
	UPDATE_TRIGGER_SYMBOL_COUNT = DefSlot.SLOTS_MAX_ACTION_NUM,
}
