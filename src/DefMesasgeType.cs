/// <summary>
/// 訊息視窗 id.
/// </summary>
public static class DefMesasgeType
{
	public const int MSG_TYPE_ALERT = MessageEnum.TOTO1_OK;
}
