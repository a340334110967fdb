/// <summary>
/// 社交視窗送出的 CommonSubject 通知代碼.
/// </summary>
public static class cs_ngui_social
{
	public const int MsgkindClickFace = CommonNotify.COME_INTO_PLAYER_INFO;	// 點擊頭像 (acc id)
}
