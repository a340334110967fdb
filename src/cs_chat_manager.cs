using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 聊天管理: the chat state shared by the chat windows of every scene (channel language and room,
/// club channel, loading and stop flags, the speaking level) and the received lines of the
/// lobby, club and table channels.
/// </summary>
public class cs_chat_manager
{
	/// <summary>
	/// 聊天室狀態: what the next channel-state reply is for.
	/// </summary>
	public enum ChatStatus
	{
		Nothing = 0,		// 尚未進入聊天室
		RoomFirst,			// 第一次進入房間
		RoomNormal,			// 房間內
		ChooseLang,			// 選擇語言中
		OpenChannel,		// 開啟頻道列表中
		Stop,				// 停止
	}

	/// <summary>
	/// The first item of a line handed to addNewChat / addNewChatWithNetID: a channel line, a line
	/// said at the table, or a system line (2).
	/// </summary>
	public enum ChatServerType
	{
		Chat = 0,
		PrtSay = 1,
		System = 2,
	}

	/// <summary>
	/// 收到的訊息: the lines of one channel, oldest first, at most MaxCount; IsUpdate tells the view
	/// that a line was added.
	/// </summary>
	public class ChatRecvData
	{
		private List<cs_chat_data> _chat_buf = new List<cs_chat_data>();
		private int _max_count;
		private bool _is_update = false;

		public ChatRecvData(int max_count)
		{
			_max_count = max_count;
		}

		public List<cs_chat_data> GetChatBuf { get { return _chat_buf; } }
		public int MaxCount { get { return _max_count; } }
		public bool IsUpdate { get { return _is_update; } set { _is_update = value; } }

		public void add(cs_chat_data data)
		{
			if (_chat_buf.Count >= _max_count)
			{
				_chat_buf.RemoveAt(0);
			}
			_chat_buf.Add(data);
			_is_update = true;
		}

		public void clear()
		{
			_chat_buf.Clear();
			_is_update = false;
		}
	}

	private const int MAX_RECV_COUNT = 100;		// 每個頻道保留的訊息數

	private const int CHAT_TYPE_CLUB = 5;		// 俱樂部頻道
	private const int CHAT_TYPE_LOBBY = 9;		// 大廳頻道

	private const int ACK_SUCCESS = 0;			// 進入/離開頻道成功

	private ChatRecvData _recv_data_N = new ChatRecvData(MAX_RECV_COUNT);	// 大廳
	private ChatRecvData _recv_data_C = new ChatRecvData(MAX_RECV_COUNT);	// 俱樂部
	private ChatRecvData _recv_data_T = new ChatRecvData(MAX_RECV_COUNT);	// 本桌

	private ChatStatus _status = ChatStatus.Nothing;
	private int _language = 0;
	private int _room_id = -1;
	private int _club_id = 0;
	private int _min_chat_lv = 0;
	private bool _is_loading = false;
	private bool _is_ignore_wait = false;
	private bool _is_stop_chat = false;
	private bool _is_icon_shine = false;
	private bool _is_chat_wnd_open = false;

	public ChatRecvData RecvDate_N { get { return _recv_data_N; } }
	public ChatRecvData RecvDate_C { get { return _recv_data_C; } }
	public ChatRecvData RecvDate_T { get { return _recv_data_T; } }

	public ChatStatus Status { get { return _status; } set { _status = value; } }
	public int Language { get { return _language; } }
	/// <summary>
	/// 大廳頻道房號, -1 until the server puts the player in a room.
	/// </summary>
	public int RoomID { get { return _room_id; } }
	/// <summary>
	/// 俱樂部 id of the club channel, 0 without a club.
	/// </summary>
	public int ClubID { get { return _club_id; } set { _club_id = value; } }
	/// <summary>
	/// 可發言等級 in the lobby channel.
	/// </summary>
	public int MinChatLv { get { return _min_chat_lv; } set { _min_chat_lv = value; } }
	public bool IsLoading { get { return _is_loading; } set { _is_loading = value; } }
	/// <summary>
	/// Loading without the time-out, while the room is not yet known.
	/// </summary>
	public bool IsIgnoreWait { get { return _is_ignore_wait; } set { _is_ignore_wait = value; } }
	/// <summary>
	/// 關閉聊天接收 (the player's chat-stop flag).
	/// </summary>
	public bool IsStopChat { get { return _is_stop_chat; } set { _is_stop_chat = value; } }
	/// <summary>
	/// Another player said something; the scene makes the chat button shine once and clears it.
	/// </summary>
	public bool IsIconShine { get { return _is_icon_shine; } set { _is_icon_shine = value; } }
	public bool IsChatWndOpen { get { return _is_chat_wnd_open; } set { _is_chat_wnd_open = value; } }

	/// <summary>
	/// 進入頻道結果
	/// </summary>
	public bool checkEnterRoomResult(int ack_type)
	{
		return ack_type == ACK_SUCCESS;
	}

	/// <summary>
	/// 進入大廳頻道: a new language or room starts with an empty lobby channel.
	/// </summary>
	public void onSetChennel(int type, int language, int room_id)
	{
		if (type != CHAT_TYPE_LOBBY)
			return;

		if (language != _language || room_id != _room_id)
		{
			_recv_data_N.clear();
		}
		_language = language;
		_room_id = room_id;
	}

	/// <summary>
	/// 進入俱樂部頻道: another club starts with an empty club channel.
	/// </summary>
	public void onClubChennel(int club_id)
	{
		if (club_id != _club_id)
		{
			_recv_data_C.clear();
		}
		_club_id = club_id;
	}

	/// <summary>
	/// 離開俱樂部: drops the club channel.
	/// </summary>
	public void leaveClub()
	{
		_club_id = 0;
		_recv_data_C.clear();
	}

	/// <summary>
	/// 離開牌桌: drops the table lines.
	/// </summary>
	public void leaveTable()
	{
		_recv_data_T.clear();
	}

	/// <summary>
	/// 清除全部訊息
	/// </summary>
	public void clearChatBuf()
	{
		_recv_data_N.clear();
		_recv_data_C.clear();
		_recv_data_T.clear();
	}

	/// <summary>
	/// Adds a channel line or a system line.
	/// Channel line: ChatServerType.Chat, channel type, face index, login type, acc id, name, content,
	/// web UID, emotion id. System line: 2, channel type, content.
	/// isLocal marks a line made by the client itself, which doesn't make the chat button shine.
	/// </summary>
	public void addNewChat(ArrayList args, bool isLocal)
	{
		cs_chat_data data = new cs_chat_data();
		int chat_type;
		if ((int)args[0] == (int)ChatServerType.System)
		{
			chat_type = (int)args[1];
			data.IsSystem = true;
			data.Content = (string)args[2];
		}
		else
		{
			chat_type = (int)args[1];
			data.FaceIndex = (int)args[2];
			data.LoginType = (int)args[3];
			data.AccID = (int)args[4];
			data.Name = (string)args[5];
			data.Content = (string)args[6];
			data.WebUID = (string)args[7];
			data.EmotionID = (int)args[8];
		}

		if (chat_type == CHAT_TYPE_CLUB)
		{
			_recv_data_C.add(data);
		}
		else
		{
			_recv_data_N.add(data);
		}

		if (!isLocal && data.AccID != (int)cs_player_self_data.getInstance.full_show_info.accID)
		{
			_is_icon_shine = true;
		}
	}

	/// <summary>
	/// Adds a line said at the table: ChatServerType.PrtSay, net id, seat id, content, emotion id.
	/// The speaker is looked up by net id among the players of the current table.
	/// </summary>
	public void addNewChatWithNetID(ArrayList args)
	{
		uint net_id = (uint)args[1];
		cs_chat_data data = new cs_chat_data();
		data.SeatID = (int)args[2];
		data.Content = (string)args[3];
		data.EmotionID = (int)args[4];

		cs_player_data player = getTablePlayer(net_id);
		if (player != null)
		{
			data.AccID = (int)player.full_show_info.accID;
			data.LoginType = player.full_show_info.login_web_type;
			data.WebUID = player.full_show_info.login_web_UID;
			data.Name = player.full_show_info.nickname;
			data.FaceIndex = player.full_show_info.profileImage;
		}
		_recv_data_T.add(data);

		if (net_id != cs_player_self_data.getInstance.net_id)
		{
			_is_icon_shine = true;
		}
	}

	private cs_player_data getTablePlayer(uint net_id)
	{
		cs_player_self_data self = cs_player_self_data.getInstance;
		if (self.net_id == net_id)
			return self;

		cs_main main = cs_main.getInstance;
		switch (self.table_Info.game_id)
		{
			case GameConfig.GID_FLASH_SLOTS:
			case GameConfig.GID_Match3:
			case GameConfig.GID_PaylineM:
			case GameConfig.GID_DiamondStardust:
				return main.getCsGc.getSlotsPlayerData(net_id);
			case GameConfig.GID_MARIO: return main.getCsMc.getMarioPlayerData(net_id);
			case GameConfig.GID_NINJA_SQUARE:
			case GameConfig.GID_FORMAL:
				return main.getCsNSc.getSlotsPlayerData(net_id);
			case GameConfig.GID_BLACKJACK: return main.getCsBjc.getPlayerData(net_id);
			case GameConfig.GID_ROULETTE: return main.getCsRc.getRoulettePlayerData(net_id);
			case GameConfig.GID_FIVE_POKER: return main.getCs5Poker.getPlayerData(net_id);
			case GameConfig.GID_STEEL_BALL: return main.getCsPachiSlot.getPlayerData(net_id);
			case GameConfig.GID_CLASSIC_SLOTS: return main.getCsClassic.getSlotsPlayerData(net_id);
			case GameConfig.GID_HorseBet: return main.getCsHorseRacing.getPlayerData(net_id);
		}
		return null;
	}
}
