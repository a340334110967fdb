/// <summary>
/// Line counts of the classic slot's bet lights.
/// </summary>
public enum SLOT_BET
{
	LINE_1_BET = 1,
}
