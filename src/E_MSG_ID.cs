/// <summary>
/// 競賽的訊息視窗 (cs_g_message_manager.addMessage id), after MessageEnum's tournament windows.
/// </summary>
public enum E_MSG_ID
{
	TOURNAMENT_RANK = 106,		// 競賽名次 (種類, 名次, 獎金)
}
