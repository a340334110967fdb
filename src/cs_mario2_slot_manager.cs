/// <summary>
/// Reel manager of a Little Mary 2 seat; the Mario scene keeps one slot per seat.
/// </summary>
public class cs_mario2_slot_manager
{
}
