/// <summary>
/// Pachislot action sent while loading the table: join the game (the sit-down follows its answer).
/// </summary>
public class PACHISLOT_ACTION
{
	public const int PACHISLOT_REQ_SIT_DOWN = DefPachiSlot.PACHISLOT_ACT_TYPE_JOIN_GAME;
}
