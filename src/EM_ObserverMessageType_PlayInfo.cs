/// <summary>
/// PlayInfoSubject notify kinds sent by the classic slot control.
/// </summary>
public enum EM_ObserverMessageType_PlayInfo
{
	PIU_JackpotCoins = PlayInfoSubject.NotifyKind_SetJackpot,
}
