/// <summary>
/// Player-info notice carrying the jackpot value the server pushes.
/// </summary>
public class GameSceneEvent
{
	public const int UpdateJackpotDataAndIdle = PlayInfoSubject.NotifyKind_SetJackpot;
}
