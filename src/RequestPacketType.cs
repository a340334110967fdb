/// <summary>
/// Request types of the slots require packet (DefSlot's SLOTS_REQ_TYPE codes).
/// </summary>
public enum RequestPacketType
{
	R_MIN = (int)DefSlot.SLOTS_REQ_TYPE_PLAYER_SIT_DOWN,
	R_PlayerJoin = (int)DefSlot.SLOTS_REQ_TYPE_PLAYER_SIT_DOWN,
	R_PlayerLeave = (int)DefSlot.SLOTS_REQ_TYPE_PLAYER_STAND_UP,
	R_RequestBuyBetQualification = (int)DefSlot.SLOTS_REQ_TYPE_BUY_PLAYBET_RESPONSE,
	R_BroadcastQualificationChange = (int)DefSlot.SLOTS_REQ_TYPE_UPDATE_BUY_PLAYBET,
	R_UpdatetToken = (int)DefSlot.SLOTS_REQ_TYPE_STOP_SPIN,
	R_MAX = (int)DefSlot.SLOTS_MAX_REQ_NUM,
}
