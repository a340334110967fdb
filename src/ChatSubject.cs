/// <summary>
/// Chat notification hub, including club join and leave events passed on to the chat window.
/// </summary>
public class ChatSubject : Subject
{
    static public ChatSubject Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly ChatSubject instance = new ChatSubject();
    }
	
    //Notify kind
    public const int NotifyKind_ChatClose = 1000;
    /// <summary>
    /// The kinds run on from 1000 without gaps, and a listener branches on the number, so a value
    /// must never be reused for a different meaning.
    /// </summary>
    public const int NotifyKind_Say = 1001;
    public const int NotifyKind_ChgChannel = 1002;
    public const int NotifyKind_ChannelState = 1003;
    public const int NotifyKind_SilentTime = 1004;
    public const int NotifyKind_RecvClubID = 1005;
    public const int NotifyKind_LeaveClub = 1006;
    public const int NotifyKind_ShowChatWnd = 1007;

    /// <summary>
    /// The kinds the chat window handles, by name; where a kind is one of the above it has its number.
    /// </summary>
    public enum eNotifyCode
    {
        NEW_CHAT_MSG = NotifyKind_Say,              // 新訊息
        ON_CLUB_CHANGE_MSG = NotifyKind_ChgChannel, // 換房成功
        ON_ASK_CHANNEL_STATE = NotifyKind_ChannelState,
        ON_SILENT_TIME = NotifyKind_SilentTime,
        ON_CLUB_LEAVE_MSG = NotifyKind_LeaveClub,
        ON_CHATSTOP_STATE = NotifyKind_ShowChatWnd, // 開關聊天窗 (bool)
        ON_LV_NOTISENOUGH_MSG = 1008,
        ON_CLUB_JOIN_MSG = 1009,
    }

    /// <summary>
    /// The kinds cs_main sends for the chat packets.
    /// </summary>
    public static class CHAT_NOTIFY_TYPE
    {
        public const int SAY_ANS_CHAT = NotifyKind_Say;                 // 收到訊息
        public const int SAY_ANS_SUCCESS = NotifyKind_ChgChannel;       // 進入頻道成功
        public const int LANGUATE_AND_ROOM_STATE = NotifyKind_ChannelState;
        public const int SILENT_TIME = NotifyKind_SilentTime;
        public const int SAY_ANS_CLUB_SUCCESS = NotifyKind_RecvClubID;  // 進入俱樂部頻道
        public const int CLUB_CHAT_Off = NotifyKind_LeaveClub;          // 離開俱樂部頻道
    }

	public ChatSubject() : base("ChatSubject")
	{}
	
	public override SubjectKind getSubjectKind()
    {
        return SubjectKind.CHAT;
    }
}
