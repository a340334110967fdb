/// <summary>
/// 俱樂部邀請訊息的處理方式
/// </summary>
public enum InviteMsgType
{
	FORWARD = 0,	// 轉送
}
