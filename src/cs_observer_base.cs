/// <summary>
/// 觀察者共用定義
/// </summary>
public class cs_observer_base
{
	/// <summary>
	/// 活動視窗收到的通知代碼: ActivitySubject's activity kinds (AC_) and LobbyTableSubject's download kinds (LT_).
	/// </summary>
	public static class NotifyID
	{
		/// <summary>
		/// The AC_ codes are ActivitySubject kinds and the LT_ codes LobbyTableSubject kinds; since
		/// they come from two subjects their numbers can coincide, so a handler should tell the
		/// sender apart before comparing the kind.
		/// </summary>
		public const int AC_OPEN_ACTIVITY = ActivitySubject.NotifyKind_Open;
		public const int AC_TIME_OUT = ActivitySubject.NotifyKind_TimeOut;
		public const int AC_GO_ACTIVITY = ActivitySubject.NotifyKind_Go;
		public const int AC_COLLECT = ActivitySubject.NotifyKind_Collect;
		public const int AC_COLLECT_COMPLETE_MSG_OK = ActivitySubject.NotifyKind_CollectComplete;
		public const int AC_COLLECT_FAIL_MSG_OK = ActivitySubject.NotifyKind_CollectFail;
		public const int AC_LEAVE_LOBBY = ActivitySubject.NotifyKind_leave;

		/// <summary>
		/// Download notices of the lobby table, not of the activity.
		/// </summary>
		public const int LT_DOWNLOAD_PROGRESS = LobbyTableSubject.NotifyKind_Progress;
		public const int LT_DOWNLOAD_FAILED = LobbyTableSubject.NotifyKind_DownloadFailed;
	}
}
