/// <summary>
/// Game state notifications the bingo information window follows.
/// </summary>
public class DefGameStateObsSenderNotifyKind
{
	public const int VIP_LEVEL_UP = 1095;
}
