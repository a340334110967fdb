/// <summary>
/// Table info of a five-card poker table, made when the control is created.
/// </summary>
public class cs_5Poker_gameInfo
{
}
