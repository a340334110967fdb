/// <summary>
/// 禮物封包 (CMD_GIFT_HEAD) definitions.
/// </summary>
public class gift_recv_msg
{
	/// <summary>
	/// 伺服器送來的禮物子封包: ProtocolGiftRecv's codes.
	/// </summary>
	public enum Svr2CltGift
	{
		GIFT_CMD_QUERY = ProtocolGiftRecv.GIFTPRT_QUERY_GIFT,
		GIFT_CMD_HANDLE = ProtocolGiftRecv.GIFTPRT_HANDLE_GIFT,
		GIFT_CMD_ACCEPT = ProtocolGiftRecv.GIFTPRT_ACCEPT_GIFT_INFO,
		GIFT_CMD_SEND = ProtocolGiftRecv.GIFTPRT_GIFT_SEND,
		GIFT_CMD_DAILY_SEND = ProtocolGiftRecv.GIFTPRT_DAILY_SEND,
		GIFT_CMD_DAILY_ASK = ProtocolGiftRecv.GIFTPRT_DAILY_ASK,
	}
}
