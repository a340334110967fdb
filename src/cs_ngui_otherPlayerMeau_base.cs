/// <summary>
/// Seat count of the five-card poker table.
/// </summary>
public enum cs_ngui_otherPlayerMeau_base
{
	MAX_SEAT_NUM = DefFivePoker.MAXSEATNUM,
}
