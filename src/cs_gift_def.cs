/*
 * Holds the integer codes the gift system uses (send reasons, handling actions, result codes for
 * send and handle requests, system gift kinds, item protos, recipient caps) plus three static
 * helpers. getGiftRequestMessage picks a localized template from cs_xml_data by reason. For
 * send-backs it hands off to getGiftSendBackMessage, which branches on the originating reason
 * instead. It then fills "%gift" with the item name found by proto. getGiftRequestMaxRecipients
 * maps a reason to its recipient cap. The class derives from MonoBehaviour, but every shown member
 * is a constant or static method, so none needs an instance.
 */
using UnityEngine;
using System;

/// <summary>
/// Result codes are compared by value, so each constant below must keep the number the other side
/// of the protocol uses for it.
/// </summary>
public class cs_gift_def : MonoBehaviour
{
    //---------------------------------------------------
    //   禮物ID - (gift_topic.id)
    //---------------------------------------------------
    public const int GIFT_TOPICTYPE_FROM_SERVER = -99999;


    //---------------------------------------------------
    //   禮物 REASON
    //---------------------------------------------------
    public const int GIFTSEND_REASON_NONE = 0;
    public const int GIFTSEND_REASON_DAILYGIFT = 1;
    public const int GIFTSEND_REASON_SENDBACK = 2;
    public const int GIFTSEND_REASON_BUY_AND_SEND = 3;
    public const int GIFTSEND_REASON_ASK = 4;
    public const int GIFTSEND_REASON_SYSTEM_ASK = 5;
    public const int GIFTSEND_REASON_SYSTEMMAIL = 6;
    public const int GIFTSEND_REASON_INVITE = 7;
    /// <summary>
    /// Count of send reasons, one past the highest, so valid reasons run 0 to 7.
    /// </summary>
    public const int GIFTSEND_REASON_NUM = 8;
    public const int MAX_SINGLE_DAY_FREE_GIFT_NUM = 100;

    public const int GIFTHANDLE_NONE = 0;
    public const int GIFTHANDLE_ACCEPT = 1;
    public const int GIFTHANDLE_REJECT = 2;
    public const int GIFTHANDLE_SENDBACK = 3;
    /// <summary>
    /// Count of handling actions; valid values run 0 to 3.
    /// </summary>
    public const int GIFTHANDLE_NUM = 4;

    public const int MAX_SYSTEM_ASK_GIFT_NUM = 5;
    public const int MAX_SHOW_FRIEND_NUM = 20;
    
    //---------------------------------------------------
    //  (C2S) GIFTHANDLE_SEND_REQ
    //---------------------------------------------------
    public const int GIFTHANDLE_ACK_NONE = 0;
    /// <summary>
    /// Values 1 to 16 are the results for a handle request; 0 means no result.
    /// </summary>
    public const int GIFTHANDLE_ACK_OK = 1; // 成功
    public const int GIFTHANDLE_ACK_GIFT_NOT_FOUND = 2; // 找不到禮物 GIFTHANDLE_ERR_GIFT_SN_NOT_FOUND
    public const int GIFTHANDLE_ACK_RECEIVER_NOT_CORRECT = 3; // 收禮物人物 = 雙點人, 檢查一下是不是有人幫妳收禮 GIFTHANDLE_ERR_RECEVIEVER_IS_NOT_CORRECT
    public const int GIFTHANDLE_ACK_GIFT_DELETE_FAILED = 4; // 禮物記錄刪除失敗 GIFTHANDLE_ERR_GIFT_SN_DELETE_FAILED
    public const int GIFTHANDLE_ACK_ACTION_NOT_DEFINED = 5; // GIFTHANDLE_ERR_ACTION_NOT_DEFINED

    public const int GIFTHANDLE_ACK_SENDBACK_RECIPIENT_IS_WRONG = 6; // GIFTHANDLE_ERR_SENDBACK_RECEIVER_IS_MISSING
    public const int GIFTHANDLE_ACK_SENDBACK_DATA_IS_NOT_EXISTS = 7; // GIFTHANDLE_ERR_SENDBACK_DATA_IS_MISSING
    public const int GIFTHANDLE_ACK_SENDBACK_SEND_FAILED = 8; // GIFTHANDLE_ERR_SENDBACK_FAILED
    public const int GIFTHANDLE_ACK_SENDBACK_SN_REQ_IS_OCCUPIED = 9;// GIFTHANDLE_ERR_SENDBACK_GIFT_SN_REQ_IS_OCCUPIED
    public const int GIFTHANDLE_ACK_SENDBACK_NOT_AVALIABLE = 10;// 贈送的禮物目前無法回贈 GIFTHANDLE_ERR_SENDBACK_IS_NOT_AVAILABLE
    public const int GIFTHANDLE_ACK_SENDBACK_RECIPIENT_SEND_LIMIT = 11; // GIFTHANDLE_ERR_SENDBACK_RECIPIENT_SEND_LIMIT

    public const int GIFTHANDLE_ACK_UNDEFINED_GIFT_REASON = 12; // 未定義的禮物 REASON
    public const int GIFTHANDLE_ACK_UNEXPECTED_GIFT_ID = 13; // 和原本領取的禮物 gift / wshpID 不一致
    public const int GIFTHANDLE_ACK_GIFT_MARK_FAILED = 14; // 修改為已收取失敗 GIFTHANDLE_ERR_GIFT_MARK_FAILED
    public const int GIFTHANDLE_ACK_ITEMCARD_FULL = 15;// 道具卡包額滿 
    public const int GIFTHANDLE_ACK_IN_QUIT_SAVE = 16;
    
    // Icon 的值做為系統送值用
    /// <summary>
    /// 非金錢, 無贈送 Icon
    /// </summary>
    public const int GIFT_MONEY_NOT_DEFINE = 0;
    /// <summary>
    /// 系統金錢, 
    /// </summary>
    public const int GIFT_MONEY_SYSTEM = 1;
    /// <summary>
    /// 付費金&鑽, 
    /// </summary>
    public const int GIFT_MONEY_PAY = 2;
    /// <summary>
    /// 免費金&鑽, 
    /// </summary>
    public const int GIFT_MONEY_FREECOIN = 3;
    /// <summary>
    /// 禮物數量
    /// </summary>
    public const int GIFT_MONEY_NUM = 4;
    /// <summary>
    /// 無體驗金
    /// </summary>
    public const int GIFT_MONEY_NO_BOUNS = 5;
    /// <summary>
    /// 刮刮樂離線禮物
    /// </summary>
    public const int GIFT_SCRATCH_OFFLINE = 6;
    /// <summary>
    /// 刮刮樂退款
    /// </summary>
    public const int GIFT_SCRATCH_REFUND = 7;

    public const int GIFT_SCRATCH_GIFT = 8;  //刮刮樂

    public const int GIFT_DAILY_WHEEL = 9; // 轉大轉盤免費贈送

    public const int GIFT_HORSERACING_MONEY = 10; // 老馬遊戲獲取的實體幣

    public const int GIFT_MONEY_REBOUND = 11; // 興奮發金退水

    public const int GIFT_ITEM_GIFT = 12; // 道具贈送

    public const int GIFT_SYSTEM_BACKSTAGE = 15; // 後台贈送

    // 系統禮物 (item param2) without a value above
    public const int GIFT_VIP = 13;               // VIP 禮物
    public const int GIFT_MAIL = 14;              // 系統信件
    public const int GIFT_CARD_DUMMY_MJ = 16;     // 道具卡
    public const int GIFT_AFTB_JP_LOTTERY = 17;   // ATM 彩金
    public const int GIFT_MARQUEE = 18;           // 跑馬燈賽事

    // 系統禮物 REASON, after the player reasons
    public const int GIFT_TOURNAMENT = 9;         // 競賽獎勵
    public const int GIFT_ACTIVE_FRIEND = 10;     // 主動索取

    // 處理禮物: 收下
    public const int GIFT_ACTION_ACCEPT = GIFTHANDLE_ACCEPT;

    // 系統禮物的道具 (item proto), after the friend request gift 598
    public const int GIFT_ID_TOURNAMENT = 599;
    /// <summary>
    /// Item protos 599 to 609 run in one consecutive block.
    /// </summary>
    public const int GIFT_ID_TOURNAMENT_PLOT = 600;
    public const int GIFT_ID_TOURNAMENT_BINGO = 601;
    public const int GIFT_ID_TOURNAMENT_ATM = 602;
    public const int GIFT_ID_TOURNAMENT_RACCING = 603;
    public const int GIFT_ID_SCRATCH = 604;
    public const int GIFT_ID_SCRATCH_TOURNAMENT_BINGO = 605;
    public const int GIFT_ID_SCRATCH_TOURNAMENT = 606;
    public const int GIFT_ID_DEAILY_WHEEL = 607;
    public const int GIFT_ID_CARD_DUMMY_MJ = 608;
    public const int GIFT_ID_AFTB_JP_LOTTERY = 609;

    public const int MAX_GIFT_MESSAGE_LENGTH = 400; // 禮物訊息最長字元數

    /// <summary>
    /// Per-reason caps returned by getGiftRequestMaxRecipients; changing one changes what that
    /// method reports for its reason.
    /// </summary>
    public const int MAX_RECIPIENT_DAILYGIFT = 50;// 免費禮物一般是一次送50
    /// <summary>
    /// Zero here makes getGiftRequestMaxRecipients return the same value for SENDBACK as for an
    /// undefined reason, so that result alone does not tell the two apart.
    /// </summary>
    public const int MAX_RECIPIENT_SENDBACK	= 0;// 目前都是回一個人
    public const int MAX_RECIPIENT_BUY_AND_SEND = 1;// 代購代送目前只送一個人, VIP玩家送一個
    /// <summary>
    /// Also used as the cap for GIFTSEND_REASON_SYSTEM_ASK.
    /// </summary>
    public const int MAX_RECIPIENT_ASK = 50;// 好友索取
    
    //---------------------------------------------------
    //  (C2S) GIFTSEND_SEND_REQ
    //---------------------------------------------------
    public const int GIFTSEND_ACK_NONE = 0;
    public const int GIFTSEND_ACK_OK = 1;                           // 成功
    public const int GIFTSEND_ACK_NO_RECIPIENT = 2;                 // 沒有收禮人 GIFTSEND_ERR_RECEIVER_IS_NOT_EXISTS
    public const int GIFTSEND_ACK_GIFT_SYS_IS_NOT_READY = 3;        // 禮物系統未啟動
    public const int GIFTSEND_ACK_REASON_NOT_DEFINED = 4;           // 禮物REASON 沒被定義
    public const int GIFTSEND_ACK_PROTO_AND_SHOPID_NOT_MATCH = 5;   // 禮物內容和商城ID中的 proto 不相符
    public const int GIFTSEND_ACK_DATA_INCORRECT = 6;               // 禮物內容不被允許 GIFTSEND_ERR_DATA_IS_INCORRECT
    public const int GIFTSEND_ACK_SHOP_DATA_IS_WRONG = 7;           // 禮物ID 與商店購買ID 不相符 GIFTSEND_ERR_SHOP_DATA_IS_WRONG
    public const int GIFTSEND_ACK_MONEY_IS_NOT_ENOUGH = 8;          // 贈送禮物, 付費幣不夠 GIFTSEND_ERR_MONEY_IS_NOT_ENOUGH
    public const int GIFTSEND_ACK_ASSIGNED_WEB_UID_NOT_CORRECT = 9; // 指派的 webuid 有誤 GIFTSEND_ERR_ASSIGNED_WEB_UID_IS_NOT_CORRECT
    public const int GIFTSEND_ACK_WEB_UID_ALREADY_SENT_OFF = 10;    // 玩家已取消, 該筆禮物不送出 GIFTSEND_ERR_ASSIGNED_WEB_UID_ALREADY_SENT_OFF
    public const int GIFTSEND_ACK_TOO_MANY_RECIPIENTS = 11;         // 收禮者過多 GIFTSEND_ERR_RECIPIENTS_NUMBER_IS_LARGER_THAN_DEFINED
    public const int GIFTSEND_ACK_REACH_DAILY_LIMIT = 12;           // 達到每日可獲得禮物上限 
    public const int GIFTSEND_ACK_MAIN_LEVEL_NOT_ENOUGH = 13;       //  主線等級不夠 
    public const int GIFTSEND_ACK_VERIFY_REASON_FAILED = 14;        // REASON 內容不正確 
    public const int GIFTSEND_ACK_COSTPRICE_WAIT_ADDPOINT_RESPONSE = 15; //  等待經銷商成本回覆超時
    public const int GIFTSEND_ACK_COSTPRICE_INSUFFICIENT_MONEY = 16; //  代銷幣不足
    public const int GIFTSEND_ACK_COSTPRICE_INSUFFICIENT_POINTS = 17; //  成本幣不足
    public const int GIFTSEND_ACK_LOGIN_WEB_TYPE_CANT_SEND_GIFT = 18; //  該會員註冊方式不能發禮物 
    public const int GIFTSEND_ACK_HAS_INVITED_RECOMMENDATION = 19;
    public const int GIFTSEND_ACK_IS_FRIEND = 20; // 已經交好機器人了 index 0 剛剛說了, 後面會一直換 index (21個)

    /// <summary>
    /// Count of send result codes, one past the highest, so codes run 0 to 20.
    /// </summary>
    public const int GIFTSEND_ACK_NUM = 21;

    /// <summary>
    /// Builds the text for a gift by reason. param is read only for SENDBACK, where it is taken as
    /// the reason the gift was first sent for. Example: wReason 3 takes string 1412, then every
    /// "%gift" in it becomes the name of item wProto.
    /// </summary>
    public static string getGiftRequestMessage(int wReason, int wProto, int param)
	{
		string msg = string.Empty;
		switch (wReason) {
			case GIFTSEND_REASON_DAILYGIFT:
				// Each reason uses a fixed id in the string table; changing an id changes the text
				// shown for that reason.
				msg = cs_xml_data.getInstance.getStr(1408); //getGiftRequestMessage() GIFTSEND_REASON_DAILYGIFT
				break;
			case GIFTSEND_REASON_SENDBACK:
				// A send-back takes its text from the reason of the gift being answered, not from
				// the SENDBACK reason.
				msg = getGiftSendBackMessage(param);
				break;
			case GIFTSEND_REASON_BUY_AND_SEND:
				msg = cs_xml_data.getInstance.getStr(1412);//getGiftRequestMessage() GIFTSEND_REASON_BUY_AND_SEND
				break;
			case GIFTSEND_REASON_ASK:
				msg = cs_xml_data.getInstance.getStr(1410); // getGiftRequestMessage() GIFTSEND_REASON_ASK
				break;
			case GIFTSEND_REASON_SYSTEM_ASK:
				msg = cs_xml_data.getInstance.getStr(5161); // getGiftRequestMessage() GIFTSEND_REASON_SYSTEM_ASK
				break;
			default:
				// Unknown reasons get a fallback text that carries the reason number; it still
				// passes through the "%gift" replacement below.
				msg = "Message Not Defined !! Reason = " + wReason;
				break;
		} //end switch

		string sName = string.Empty;
		// When no item matches wProto, sName stays empty, and "%gift" is replaced with nothing
		// instead of being left in the text.
		cs_item_data_xml dataItem = cs_xml_data.getInstance.getItemData(wProto);
		if (dataItem != null)
			sName = dataItem.getName;
		
		// Replace swaps every "%gift"; other placeholders such as "%name" are left for the caller
		// to fill.
		msg = msg.Replace("%gift", sName);
		
		return msg;
	}

	/// <summary>
	/// wFromReason is the reason of the gift being returned: ASK gets its own text, and every other
	/// value shares one default.
	/// </summary>
	private static string getGiftSendBackMessage(int wFromReason)
	{
		string msg = string.Empty;
		
		switch (wFromReason) {
			case GIFTSEND_REASON_ASK:
				msg = cs_xml_data.getInstance.getStr(1411);//"%name 回贈給你 %gift"
				break;
            default:
				msg = cs_xml_data.getInstance.getStr(1409); //getGiftSendBackMessage()
				break;
		}

		return msg;
	}

	/// <summary>
	/// Gives the largest number of recipients one send may have for a reason; both SENDBACK and any
	/// undefined reason give 0.
	/// </summary>
	public static int getGiftRequestMaxRecipients(int wReason) 
	{
		switch (wReason) {
            case GIFTSEND_REASON_DAILYGIFT:
                return MAX_RECIPIENT_DAILYGIFT;
			case GIFTSEND_REASON_SENDBACK:
				return MAX_RECIPIENT_SENDBACK;
			case GIFTSEND_REASON_BUY_AND_SEND:
				return MAX_RECIPIENT_BUY_AND_SEND;
			case GIFTSEND_REASON_ASK:
				return MAX_RECIPIENT_ASK;
            // System ask shares the friend-ask cap, so both allow 50 recipients.
            case GIFTSEND_REASON_SYSTEM_ASK:
                return MAX_RECIPIENT_ASK;
            default:
				// An undefined reason is logged as an error and then treated as allowing no
				// recipients, instead of throwing.
				Debug.LogError("MAX RECIPIENT is not defined!!");
				return 0;
		} //switch
		
	}

}
