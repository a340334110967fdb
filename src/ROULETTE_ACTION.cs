/// <summary>
/// Roulette action sent while loading the table: sit down.
/// </summary>
public class ROULETTE_ACTION
{
	public const int ROULETTE_REQ_SIT_DOWN = DefRoulette.RT_ACT_TYPE_SIT_DOWN;
}
