/// <summary>
/// Slots actions: join the game while loading, the spin finished showing, stop the spin.
/// </summary>
public class SLOTS_ACTION
{
	public const int SLOTS_REQ_SIT_DOWN = DefSlot.SLOTS_ACT_TYPE_JOIN_GAME;
	public const int SPIN_END = DefSlot.SLOTS_ACT_TYPE_FINISH_SPIN;
	public const int SEND_STOP_AUTO_SPIN = DefSlot.SLOTS_ACT_TYPE_STOP_SPIN;
}
