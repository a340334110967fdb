/// <summary>
/// 限時儲蓄罐的訊息字串 (string.xml ids).
/// </summary>
public enum e_message_kind
{
	MSG_2200 = 2200,	// 領取成功
	MSG_2201 = 2201,	// 領取失敗
	MSG_7265 = 7265,	// 打破儲蓄罐
}
