/// <summary>
/// Game-state notice of a seat's win (seat, money).
/// </summary>
public enum EnumSendType
{
	OTHER_WIN = DefGameStateNotice.GSN_SET_USER_WIN_COIN,
}
