/// <summary>
/// GameStateSubject notify kinds sent by the classic reels; the same kinds the video slot reels
/// send at the same points.
/// </summary>
public enum STATE_EVENT_TYPE
{
	REGISTED_TABLE_INFO_UPDATE = GameStateSubject.NotifyKind_SpinFinish,
	REGISTED_BIG_WIN_RUN_FINISHED = GameStateSubject.NotifyKind_BigWin,
	REGISTED_JACKPOT_RUN_FINISHED = GameStateSubject.NotifyKind_Jackpot,
	REGISTED_MEGA_WIN_RUN_FINISHED = GameStateSubject.NotifyKind_MegaWin,
	REGISTED_SLOT_STOP_SOUND = GameStateSubject.NotifyKind_VipSubAnimationFinish,
}
