/// <summary>
/// 送給伺服器的動作.
/// </summary>
public static class ServerAction
{
	public const int FREE_GAME_SLOTS = 1;
}
