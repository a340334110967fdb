/// <summary>
/// 訊息視窗 id.
/// </summary>
public enum EnumStringTableType
{
	STR_TYPE_WIN_BACK_COINS_PROMPT = MessageEnum.COINSTOWINBACK_MSG,
}
