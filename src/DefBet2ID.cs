/// <summary>
/// The lobby page a player starts on.
/// </summary>
class DefBet2ID
{
	public const int PLAYAREA_INIT_PAGE = 0;
}
