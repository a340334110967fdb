/// <summary>
/// 每日獎勵視窗用的訊息視窗種類.
/// </summary>
public enum MessageListType
{
	SYSTEM_FBLIKE = MessageEnum.TOTO1_OK,	// 粉絲團按讚提示
}
