/*
 * Lists the integer codes for blackjack messages in two classes, one per direction, and each class
 * starts with a zero none entry. Send and receive values are separate ranges, so 3 is a rebet when
 * sent but a deal-card notice when received.
 */
using UnityEngine;

public class ProtocolBlackjackSend
{
	// send command
    public const int GAMECMD_BLACKJACK_NONE = 0;
    public const int GAMECMD_BLACKJACK_ACTION = 1;
    /// <summary>
    /// The rebet is 3 when sent, while the received rebet notice is 6, so the two cannot be matched
    /// by value.
    /// </summary>
    public const int GAMECMD_BLACKJACK_REBET = 3;
    public const int GAMECMD_BLACKJACK_GM_CARD = 4;
}

public class ProtocolBlackjackRecv
{
	// receive command
	public const int GAMEPRT_BLACKJACK_NONE = 0;
    public const int GAMEPRT_BLACKJACK_UPDATE = 1;     // 同步更新玩家遊戲資料
    public const int GAMEPRT_BLACKJACK_UPDATE_DF = 2;  // 同步更新桌人遊戲資料
    public const int GAMEPRT_BLACKJACK_DEAL_CARD = 3;  // 發牌通知
    public const int GAMEPRT_BLACKJACK_SEAT_INFO = 4;  // 入座與離座通知
    public const int GAMEPRT_BLACKJACK_SEAT_BET = 5;   // 桌人下注通知
    public const int GAMEPRT_BLACKJACK_REBET = 6;      // 續押訊息
    public const int GAMEPRT_BLACKJACK_BANKER_INFO = 7;  //莊家遊戲資料(洗牌用)
    public const int GAMEPRT_BLACKJACK_BUY_INSURANCE = 8;// 通知購買保險的訊息
    public const int GAMEPRT_BLACKJACK_UPDATE_START_PLAY = 9;//同步桌面狀態與判斷開始otherplayer是否能開始進行動作
    public const int GAMEPRT_BLACKJACK_BET_TIME = 10; //告知client超過一個遊戲的下注時間，或開始下注時間的倒數
}
