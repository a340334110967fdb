/// <summary>
/// 訊息視窗的種類 (cs_g_message_manager.addMessage 的 id), 以及訊息內容第一格的字串來源.
/// </summary>
public static class MessageEnum
{
	/// <summary>
	/// TOTO1_OK_CANCEL is 0, so an int field left at its default value reads as the OK/cancel
	/// dialog.
	/// </summary>
	public const int TOTO1_OK_CANCEL = 0;
	public const int TOTO1_OK = 1;
	public const int TOTO1 = 2;
	public const int LEVELUP = 50;
	public const int UNLOCK_GAME = 51;
	public const int VIP_UP = 52;
	public const int GET_REWARD = 53;
	public const int VIP_UNLOCK_GAME = 54;
	public const int LAST_SPIN = 60;
	public const int SMALL_WIN = 61;
	public const int BIG_WIN = 62;
	public const int FEVER_END = 63;
	public const int MEGA_WIN = 65;
	public const int SCRATCH_REWARD_MSG = 67;
	/// <summary>
	/// This is an alias, not a new id: it equals SCRATCH_REWARD_MSG (67), so both names open the
	/// same window kind.
	/// </summary>
	public const int MAIN_SCRATCH_REWARD_MSG = SCRATCH_REWARD_MSG;
	public const int ACTIVITIE_BRIDGE_MSG = 79;
	public const int ACTIVITIE_MSG = 80;
	public const int LUCKYPAY_MSG = 81;
	public const int FIRSTPAY_MSG = 82;
	public const int FIRST_PAY_BILLING = 83;
	public const int ID_MSG = 84;
	public const int RANK_BONUS_INFO_MSG = 85;
	public const int GET_RANK_BONUS_OK_MSG = 86;
	public const int FRIEND_REQUEST_MSG = 87;
	public const int CHECK_MSG = 88;
	public const int COINSTOWINBACK_MSG = 89;
	public const int REPORT_BUG_MSG = 90;
	public const int CLUB_RANK_BONUS_OK_MSG = 91;
	public const int CLUB_RANK_BONUS_INFO_MSG = 92;
	public const int CLUB_UNLOCK_MSG = 93;
	public const int MAIN_TOURNAMENT_END_MSG = 101;
	public const int MAIN_TOURNAMENT_LUCKY = 102;
	public const int MAIN_ITEMCARD_ALERT_MSG = 103;
	public const int MAIN_TOURNAMENT_GET_ITEM = 104;
	public const int MAIN_TOURNAMENT_GET_ITEM_INFO = 105;
	public const int MAIN_INVITE_KING_KICK_OUT_MSG = 107;
	public const int MAIN_INVITE_KING_BACK_MSG = 108;
	/// <summary>
	/// These two are not window ids but say where the first content item comes from. They reuse 1
	/// and 2, the values of TOTO1_OK and TOTO1, so one switch cannot have a case for NORMAL beside
	/// TOTO1_OK, or for SYSTEM_DEFAUIT beside TOTO1.
	/// </summary>
	public const int NORMAL = 1;	// 內容來源: 伺服器字串表
	public const int SYSTEM_DEFAUIT = 2;	// 內容來源: 直接文字
	/// <summary>
	/// Ids in the 2000s are local string ids, the same range as GStringTable.ECID (2012, 2013) and
	/// MsgBoxList (2040).
	/// </summary>
	public const int CONN_AMF_MAX_RETRY_NETWORK = 2007;	// 本地字串: 重新連線 (剩餘次數)
	public const int FACEBOOK_LOGIN_ERROR = 2009;	// 本地字串: Facebook 登入錯誤
}
