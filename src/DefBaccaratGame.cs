/// <summary>
/// 百家樂的下注 id.
/// </summary>
public static class DefBaccaratGame
{
	public const int One_Bet_Id_Represent = 1;
}
