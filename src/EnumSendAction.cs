/// <summary>
/// client action 種類.
/// </summary>
public enum EnumSendAction
{
	ACTION_CHANGE_MONEY_GET_CLAIM = 89,
}
