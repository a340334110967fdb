/// <summary>
/// Declares the lobby notification channel. LobbyTableSubject lists kinds for download progress,
/// table visibility, lobby navigation, lottery, bingo, slot and package icon updates, and
/// LobbyTableObs attaches itself to that subject's singleton when first built. The nested
/// SUBJECT_TYPE, notify_kind and list classes, plus LobbyTableObs's own constants, mostly alias
/// those numbers, with two literals in list. Both are lazily created singletons reached through
/// Instance.
/// </summary>
public class LobbyTableSubject : Subject
{
	public const int NotifyKind_Progress = 1000;
	public const int NotifyKind_DownloadFailed = 1001;

	public const int NotifyKind_SetLuck = 1002;
	public const int NotifyKind_SetTableVisible = 1003;
	public const int NotifyKind_SetTableComingSoon = 1004;
	public const int NotifyKind_SetSTActive = 1005;
	public const int NotifyKind_GoLobby2 = 1006;
	public const int NotifyKind_BackLobby1 = 1007;
	public const int NotifyKind_GoVipLobby = 1008;
	public const int NotifyKind_LotteryInfo = 1009;
	public const int NotifyKind_BingoInfo = 1010;
	public const int NotifyKind_BingoLobbyInfo = 1011;
	public const int NotifyKind_GoTournamentLobby = 1012;
	public const int NotifyKind_Slot = 1013;
	public const int NotifyKind_Mario = 1014;
	/// <summary>
	/// UPDATE_PACKAGE_ICON jumps to 1042. This subject declares nothing in 1015-1041, though
	/// LobbyTableObs.list uses 1039 and 1040.
	/// </summary>
	public const int UPDATE_PACKAGE_ICON = 1042;		// 限時禮包圖示更新

	/// <summary>
	/// Kinds by the names cs_main sends them with.
	/// </summary>
	public static class SUBJECT_TYPE
	{
		public const int BINGO_LOBBYINFO_UPDATE = NotifyKind_BingoLobbyInfo;
	}

	public LobbyTableSubject() : base("LobbyTableSubject")
	{
	}
	
	//SINGLETONE
	public static LobbyTableSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	public override SubjectKind getSubjectKind() { return SubjectKind.LOBBY_TABLE; }
	

	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly LobbyTableSubject instance = new LobbyTableSubject(); 
	}
}

public class LobbyTableObs : Observer{
	// Kinds as the lobby and activity windows read them.
	public const int GO_ACTIVITY = LobbyTableSubject.NotifyKind_Progress;
	/// <summary>
	/// GO_ACTIVITY above and notify_kind.PROGRESS are both 1000. This name and
	/// notify_kind.DOWNLOAD_FAILED are both 1001.
	/// </summary>
	public const int ACTIVITY_DOWNLOAD_FAILED = LobbyTableSubject.NotifyKind_DownloadFailed;
	public const int GAMEICON_TABLE_CHANGE = LobbyTableSubject.NotifyKind_SetTableVisible;
	public const int GAMEICON_ACTIVE_CHANGE = LobbyTableSubject.NotifyKind_SetSTActive;
	/// <summary>
	/// HIDE_NGUI_PANEL and list.SELECT_LOBBY_POPUP_HIDE are both 1007, the BackLobby1 kind.
	/// </summary>
	public const int HIDE_NGUI_PANEL = LobbyTableSubject.NotifyKind_BackLobby1;

	public static class notify_kind
	{
		public const int PROGRESS = LobbyTableSubject.NotifyKind_Progress;
		public const int DOWNLOAD_FAILED = LobbyTableSubject.NotifyKind_DownloadFailed;
	}

	public static class list
	{
		public const int LEVEL_LIST_POPUP = DefLobbyEvt.OpenRoom;
		public const int SELECT_LOBBY_POPUP_HIDE = LobbyTableSubject.NotifyKind_BackLobby1;
		/// <summary>
		/// These two are literals with no LobbyTableSubject constant. Both sit below
		/// UPDATE_PACKAGE_ICON's 1042.
		/// </summary>
		public const int LOBBY_ALL_CLEAR = 1039;
		public const int LOBBY_SCROLLVIEW_CLEAR = 1040;
	}

	public LobbyTableObs(){
		// The observer is attached on the first read of LobbyTableObs.Instance.
		LobbyTableSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static LobbyTableObs Instance {
		get{
			return Soloist.instance;
		}
	}

	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly LobbyTableObs instance = new LobbyTableObs(); 
	}
}
