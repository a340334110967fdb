/// <summary>
/// PlayInfoSubject 的通知代碼.
/// </summary>
public enum PlayInfoMsgCode
{
	REFRESH_CURRENT_PLAY_GAME_INFO = PlayInfoSubject.NotifyKind_SetLotJackpot,
}
