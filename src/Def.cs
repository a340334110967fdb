/// <summary>
/// 共用定義: the activity kinds of the coin bank activity window, the charge action and the
/// notices the little-Mary seat menu handles.
/// </summary>
public class Def
{
	// 活動種類 (cs_activity_manager interfaces)
	public const int ACTIVITY_COINBANK_LIMIT = cs_activity_manager.INTERFACE_COINBANK_LIM;	// 限時儲蓄罐
	public const int ACTIVITY_COINBANK = 6;												// 儲蓄罐 (after the interfaces)

	/// <summary>
	/// 送給伺服器的 client action 種類.
	/// </summary>
	public enum ClientAction : uint
	{
		CHARGE = 99,		// 補幣
	}

	/// <summary>
	/// 補幣種類 (ClientAction.CHARGE 的參數)
	/// </summary>
	public enum ChargeType
	{
		SLOTGAME_RESTORE_COIN = 0,	// 贏回金幣
	}

	/// <summary>
	/// 小瑪莉座位選單收到與送出的通知代碼 (PlayInfoSubject, InGameTableSubject, GameStateSubject,
	/// ChatSubject, CommonSubject).
	/// </summary>
	public enum Notify
	{
		// PlayInfoSubject
		SLOT_SHOW_PLAY_LEVEL = 1000,				// (net id, 等級, 0)
		SLOT_SHOW_PLAY_GOLD = 1001,					// (net id, 金幣)

		// InGameTableSubject
		MARIO_SHOW_OTHER_INFO = 1000,				// 入座 (net id, 座位)
		MARIO_HIDE_OTHER_INFO = 1001,				// 離座 (座位)

		// GameStateSubject
		MARIO_OTHER_HIDE_WIN_EFFECT = GameStateSubject.NotifyKind_Spin,
		MARIO_GAME_WIN_GOLD = EnumSendType.OTHER_WIN,
		MARIO_SHOW_BIGWIN_EFFECT = GameStateSubject.NotifyKind_BigWin,
		MARIO_SHOW_JACKPOT_EFFECT = GameStateSubject.NotifyKind_Jackpot,
		MARIO_SHOW_MEGAWIN_EFFECT = GameStateSubject.NotifyKind_MegaWin,
		MARIO_SHOW_WINEXTRA_EFFECT = GameStateSubject.NotifyKind_MarioScater,
		MARIO_SHOW_TRAINEFFECT = GameStateSubject.NotifyKind_MarioTrain,
		SLOT_DOUBLE = GameStateSubject.NotifyKind_Mario2SlotDouble,

		// ChatSubject
		SLOT_SHOW_CHAT_EMOTICON = ChatSubject.NotifyKind_Say,

		// CommonSubject
		SLOT_SHOW_OTHER_INFO_POPUP = CommonNotify.COME_INTO_PLAYER_INFO,	// (acc id)
	}
}
