/// <summary>
/// 訊息視窗定義
/// </summary>
public class DefMessage
{
	/// <summary>
	/// 俱樂部週賽獎勵的訊息視窗 (cs_g_message_manager.addMessage ids).
	/// </summary>
	public enum eKind
	{
		CLUB_WEEK_REWARD_REEIVE = MessageEnum.CLUB_RANK_BONUS_OK_MSG,		// 領取獎勵 (名次, 獎勵 id)
		CLUB_WEEK_NO_REWARD_REEIVE = MessageEnum.CLUB_RANK_BONUS_INFO_MSG,	// 獎勵說明
	}
}
