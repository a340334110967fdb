/// <summary>
/// Player-info notices sent by the five-card poker table.
/// </summary>
public enum DefInGameSubjectID
{
	SUB_IN_GAME_SELF_PLAYER_INFO_SET_MONEY = PlayInfoSubject.NotifyKind_SetMoney,
}
