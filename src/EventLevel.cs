/// <summary>
/// Message box kind of the locked-game notice (text message with OK).
/// </summary>
public enum EventLevel
{
	LV_4_GAME_AREA = 1,
}
