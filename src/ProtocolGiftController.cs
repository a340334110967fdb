/*
 * Holds the codes for the gift messages in two classes, one per direction. Each class has a zero
 * none entry and a trailing count constant.
 */
using UnityEngine;

public class ProtocolGiftSend
{
	// send command
	public const int GIFTCMD_NONE = 0;
    public const int GIFTCMD_QUERY_GIFT = 1;
    public const int GIFTCMD_HANDLE_GIFT = 2;
    /// <summary>
    /// This is the highest send code, so the count of 4 below covers 0 to 3.
    /// </summary>
    public const int GIFTCMD_GIFT_SEND = 3;
    // -------------------------
    public const int MAX_GIFTCMD_NUM    = 4; 
}

public class ProtocolGiftRecv
{
	public const  int GIFTPRT_NONE = 0;
    public const  int GIFTPRT_QUERY_GIFT = 1;
    public const  int GIFTPRT_HANDLE_GIFT = 2;
    public const  int GIFTPRT_ACCEPT_GIFT_INFO = 3;
    public const  int GIFTPRT_GIFT_SEND = 4;
    public const  int GIFTPRT_DAILY_SEND = 5;
    /// <summary>
    /// This is the highest receive code, and MAX_GIFTPRT_NUM is 7, one more than this value.
    /// </summary>
    public const  int GIFTPRT_DAILY_ASK = 6;

    public const  int MAX_GIFTPRT_NUM = 7;
	
}
