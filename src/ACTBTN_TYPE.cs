/// <summary>
/// Activity button ids of the activity list (the ids the other game scenes check).
/// </summary>
public enum ACTBTN_TYPE
{
	MONEY_REBOUND = 6,
	LUCKY_BOX = 8,
}
