// Stand-in for the game server: lobby and social replies.
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The lobby's social requests: friends (GID, search, delete), gifts (command 26: query,
	/// handle, send), chat (say, channel say, change channel, channel state, silent time), the
	/// club (no club yet: empty lists, a club created as asked), and the client actions of the
	/// daily reward, news, timed bonus, daily quests and the daily login wheel.
	/// </summary>
	public static class Social
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_SAY = 7;
		public const int CMD_GIFT_HEAD = 26;
		public const int CMD_FRIENDS_DEL = 46;
		public const int CMD_GET_GID = 47;
		public const int CMD_SEARCH_PLAYER = 48;
		public const int CMD_CHANNEL_SAY = 100;
		public const int CMD_CHANNEL_CHANGE = 101;
		public const int CMD_CHANNEL_LANGALLOWSTATE = 102;
		public const int CMD_CHANNEL_SILENTTIME = 103;
		public const int CMD_GET_CLUB_MEMBERS = 104;
		public const int CMD_GET_SELF_CLUB_INFO = 106;
		public const int CMD_CREATE_CLUB = 107;
		public const int CMD_APPLY_FOR_CLUB_JOIN = 108;
		public const int CMD_GET_CLUB_APPLICATION = 109;
		public const int CMD_CLUB_FAST_JOIN = 112;
		public const int CMD_QUIT_CLUB = 113;
		public const int CMD_GET_RANDOM_CLUB_FOR_JOIN = 119;
		public const int CMD_GET_CLUB_INVITATIONS = 122;
		public const int CMD_SEARCH_CLUB_BY_ID = 126;
		public const int CMD_GET_CLUB_LADDER = 128;
		public const int CMD_GET_CLUB_LADDER_REWARD = 130;
		public const int CMD_GET_ONE_CLUB_RANK = 131;

		// Replies (ProtocolRecv)
		public const int PRT_ANSWER = 19;
		public const int PRT_GIFT_HEAD = 34;
		public const int PRT_GET_DAY_REWARD = 46;
		public const int PRT_TIME_REWARD_REMAIN_TIME = 47;
		public const int PRT_GET_TIME_REWARD = 48;
		public const int PRT_UPDATE_NEWS = 56;
		public const int PRT_GID = 75;
		public const int PRT_FRIEND_MODIFY_RESPONSE = 85;
		public const int PRT_SEARCH_PLAYER = 86;
		public const int PRT_CHANNEL_CHAT = 200;
		public const int PRT_CHANNEL_ENTERCHL = 201;
		public const int PRT_CHANNEL_LANGALLOWSTATE = 202;
		public const int PRT_CHANNEL_SILENTTIME = 204;
		public const int PRT_GET_CLUB_MEMBERS = 205;
		public const int PRT_GET_SELF_CLUB_INFO = 207;
		public const int PRT_CREATE_CLUB_SUCCESS = 209;
		public const int PRT_APPLY_FOR_CLUB_RESULT = 211;
		public const int PRT_GET_CLUB_APPLICATION = 212;
		public const int PRT_QUIT_CLUB = 214;
		public const int PRT_GET_RANDOM_CLUB_FOR_JOIN = 220;
		public const int PRT_GET_CLUB_INVITATIONS = 225;
		public const int PRT_SEARCH_CLUB_BY_ID = 228;
		public const int PRT_CLUB_RANK_LADDER = 231;
		public const int PRT_GET_CLUB_LADDER_REWARD = 235;
		public const int PRT_GET_ONE_CLUB_RANK = 237;
		public const int PRT_DAY_LOGIN_INFO = 239;
		public const int PRT_DAY_QUIZ_INFO = 241;

		// Gift sub commands and replies (src/ProtocolGiftController.cs)
		public const int GIFTCMD_QUERY_GIFT = 1;
		public const int GIFTCMD_HANDLE_GIFT = 2;
		public const int GIFTCMD_GIFT_SEND = 3;
		public const int GIFTPRT_QUERY_GIFT = 1;
		public const int GIFTPRT_HANDLE_GIFT = 2;
		public const int GIFTPRT_GIFT_SEND = 4;
		public const int GIFT_RESULT_OK = 1;

		// Client action types (src/NetAction.cs, src/DefFncCtrl.cs, src/cs_user/PROTOCOL.cs)
		public const int ACT_COLLECT_DAY_REWARD = 2;
		public const int ACT_GET_NEWS_LIST = 4;
		public const int ACT_DAILY_QUEST_DATA = 81;
		public const int ACT_PLAY_BONUS_GET = 83;
		public const int ACT_DAILY_LOGIN = 98;
		// DAILYLOGIN_ACTION: ask the info, spin the wheel
		public const int DAILYLOGIN_INFO = 0;
		public const int DAILYLOGIN_SPIN = 1;
		/// <summary>REQUIRE code of the wheel's stop (DefReqType.REQ_TYPE_DAY_LOGIN_WHEEL_RESULT).</summary>
		public const int REQ_DAY_LOGIN_WHEEL_RESULT = 29;
		public const int WHEEL_SLOTS = 8;

		/// <summary>Chat: the lobby channel type, a success ack (cs_chat_manager).</summary>
		public const int CHAT_TYPE_LOBBY = 9;
		public const int ACK_SUCCESS = 0;
		public const int TIME_REWARD_COINS = 1000;
		public const int TIME_REWARD_SEC = 4 * 60 * 60;
		public const int CLUB_SIZE = 20;
		/// <summary>FRIEND_MODIFY_RESPONSE header of a friend deleted by the player.</summary>
		public const int FRIEND_MODIFY_DELETE = 2;

		public static void Register(Server server)
		{
			server.Commands[CMD_GIFT_HEAD] = OnGift;
			server.Commands[CMD_SAY] = OnSay;
			server.Commands[CMD_CHANNEL_SAY] = OnChannelSay;
			server.Commands[CMD_CHANNEL_CHANGE] = OnChangeChannel;
			server.Commands[CMD_CHANNEL_LANGALLOWSTATE] = (s, r) =>
				s.Send(new Reply(PRT_CHANNEL_LANGALLOWSTATE).Short(r.ReadShort()).Int(0).Short(0));
			server.Commands[CMD_CHANNEL_SILENTTIME] = (s, r) => s.Send(new Reply(PRT_CHANNEL_SILENTTIME).UInt(0));

			// Friends: a player's GID is its account id.
			server.Commands[CMD_GET_GID] = (s, r) =>
			{
				uint acc = r.ReadUInt();
				uint callback = r.ReadUInt();
				byte[] gid = Encoding.UTF8.GetBytes(acc.ToString());
				s.Send(new Reply(PRT_GID).UInt(acc).UInt(callback).Short(gid.Length).Bytes(gid));
			};
			server.Commands[CMD_SEARCH_PLAYER] = OnSearchPlayer;
			server.Commands[CMD_FRIENDS_DEL] = OnDelFriend;

			// The club: the player has none, so lists come back empty.
			server.Commands[CMD_GET_CLUB_MEMBERS] = (s, r) => s.Send(new Reply(PRT_GET_CLUB_MEMBERS).Int(0));
			server.Commands[CMD_GET_SELF_CLUB_INFO] = (s, r) => s.Send(new Reply(PRT_GET_SELF_CLUB_INFO).Int(0));
			server.Commands[CMD_CREATE_CLUB] = OnCreateClub;
			server.Commands[CMD_APPLY_FOR_CLUB_JOIN] = (s, r) => s.Send(new Reply(PRT_APPLY_FOR_CLUB_RESULT).Byte(1));
			server.Commands[CMD_GET_CLUB_APPLICATION] = (s, r) => s.Send(new Reply(PRT_GET_CLUB_APPLICATION).Int(0));
			server.Commands[CMD_CLUB_FAST_JOIN] = (s, r) => s.Send(new Reply(PRT_GET_RANDOM_CLUB_FOR_JOIN).Int(0));
			server.Commands[CMD_QUIT_CLUB] = (s, r) =>
				s.Send(new Reply(PRT_QUIT_CLUB).UInt(0).UInt(r.ReadUInt()).Int(0).Byte(1).Byte(0));
			server.Commands[CMD_GET_RANDOM_CLUB_FOR_JOIN] = (s, r) => s.Send(new Reply(PRT_GET_RANDOM_CLUB_FOR_JOIN).Int(0));
			server.Commands[CMD_GET_CLUB_INVITATIONS] = (s, r) => s.Send(new Reply(PRT_GET_CLUB_INVITATIONS).Byte(1).Int(0));
			server.Commands[CMD_SEARCH_CLUB_BY_ID] = (s, r) => s.Send(new Reply(PRT_SEARCH_CLUB_BY_ID).Int(0));
			// i16 type → u16 type, u16 entries 0, i64 time
			server.Commands[CMD_GET_CLUB_LADDER] = (s, r) =>
				s.Send(new Reply(PRT_CLUB_RANK_LADDER).Short(r.ReadShort()).Short(0).Bytes(new byte[8]));
			server.Commands[CMD_GET_CLUB_LADDER_REWARD] = (s, r) => s.Send(new Reply(PRT_GET_CLUB_LADDER_REWARD).Double(0));
			// u32 type, u32 club → u32 type, rank, -, -, u32 club, level, -, -
			server.Commands[CMD_GET_ONE_CLUB_RANK] = (s, r) =>
			{
				uint type = r.ReadUInt();
				uint club = r.ReadUInt();
				s.Send(new Reply(PRT_GET_ONE_CLUB_RANK).UInt(type).UInt(0).UInt(0).UInt(0).UInt(club).UInt(0).UInt(0).UInt(0));
			};

			// Client actions net's handlers don't already answer.
			AddAction(server, ACT_COLLECT_DAY_REWARD, (s, a, b) => s.Send(new Reply(PRT_GET_DAY_REWARD)));
			AddAction(server, ACT_GET_NEWS_LIST, (s, a, b) => s.Send(new Reply(PRT_UPDATE_NEWS).Short(0)));
			AddAction(server, ACT_DAILY_QUEST_DATA, (s, a, b) => s.Send(new Reply(PRT_DAY_QUIZ_INFO).UInt(0).Byte(0)));
			AddAction(server, ACT_PLAY_BONUS_GET, (s, a, b) =>
			{
				// u32 timed coins, u32 VIP coins, u32 bonus part; then the wait until the next one
				s.Send(new Reply(PRT_GET_TIME_REWARD).UInt(TIME_REWARD_COINS).UInt(0).UInt(0));
				s.Send(new Reply(PRT_TIME_REWARD_REMAIN_TIME).Int(TIME_REWARD_SEC));
			});
			AddAction(server, ACT_DAILY_LOGIN, OnDailyLogin);
		}

		private static void AddAction(Server server, int type, ActionHandler handler)
		{
			if (!server.ClientActions.ContainsKey(type))
				server.ClientActions[type] = handler;
		}

		private static Reply Gift(int sub)
		{
			return new Reply(PRT_GIFT_HEAD).Short(sub);
		}

		/// <summary>
		/// i16 sub: 1 query → u8 first page, u16 gifts 0; 2 handle (f64 gift, i16 handle, i16
		/// reason) → u16 result 0 (no such gift), u16 handle, f64 gift; 3 send (i16 reason, shop,
		/// proto, count, ...) → u16 result, u16 reason, shop, proto, count.
		/// </summary>
		private static void OnGift(Session s, Request r)
		{
			int sub = r.ReadShort();
			switch (sub)
			{
				case GIFTCMD_QUERY_GIFT:
					s.Send(Gift(GIFTPRT_QUERY_GIFT).Byte(1).Short(0));
					break;
				case GIFTCMD_HANDLE_GIFT:
				{
					double gift = r.ReadDouble();
					int handle = r.ReadShort();
					s.Send(Gift(GIFTPRT_HANDLE_GIFT).Short(0).Short(handle).Double(gift));
					break;
				}
				case GIFTCMD_GIFT_SEND:
				{
					int reason = r.ReadShort();
					int shop = r.ReadShort();
					int proto = r.ReadShort();
					int count = r.ReadShort();
					s.Send(Gift(GIFTPRT_GIFT_SEND).Short(GIFT_RESULT_OK).Short(reason).Short(shop).Short(proto).Short(count));
					break;
				}
			}
		}

		// str content, i32 item → ANSWER: u32 net id, i32 seat, u16 length, i32 emotion, the text
		private static void OnSay(Session s, Request r)
		{
			r.ReadString();
			int item = r.ReadInt();
			string[] strings = r.Strings();
			byte[] text = Encoding.UTF8.GetBytes(strings.Length > 0 ? strings[0] : string.Empty);
			s.Send(new Reply(PRT_ANSWER).UInt(s.NetId).Int(-1).Short(text.Length).Int(item).Bytes(text));
		}

		/// <summary>
		/// u8 type, str content, i32 item → CHAT: u8 type, u8 face, u16 login type, u32 account,
		/// i16 name, content and web UID lengths, i32 emotion, the three texts.
		/// </summary>
		private static void OnChannelSay(Session s, Request r)
		{
			int type = r.ReadByte();
			r.ReadString();
			int item = r.ReadInt();
			string[] strings = r.Strings();
			byte[] name = Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			byte[] text = Encoding.UTF8.GetBytes(strings.Length > 0 ? strings[0] : string.Empty);
			s.Send(new Reply(PRT_CHANNEL_CHAT).Byte(type).Byte(0).Short(s.WebType).UInt(s.AccId)
				.Short(name.Length).Short(text.Length).Short(name.Length).Int(item)
				.Bytes(name).Bytes(text).Bytes(name));
		}

		// i16 language, i16 room → i16 ack, u8 lobby type, i32 language, i32 room
		private static void OnChangeChannel(Session s, Request r)
		{
			int language = r.ReadShort();
			int room = r.ReadShort();
			s.Send(new Reply(PRT_CHANNEL_ENTERCHL).Short(ACK_SUCCESS).Byte(CHAT_TYPE_LOBBY).Int(language).Int(room));
		}

		/// <summary>
		/// str GID → the player found (the asker's own GID finds the asker, any other none): u16
		/// login type, i16 web UID length, u32 account, i16 nickname length, f64 experience,
		/// f64 money, u32 achievement points, f64 logout time, f64, u8 profile image, 20 × u16,
		/// u8, 10 × (u16, u8, u16, f64), the web UID, the nickname.
		/// </summary>
		private static void OnSearchPlayer(Session s, Request r)
		{
			r.ReadString();
			string[] strings = r.Strings();
			bool self = strings.Length > 0 && strings[0] == s.AccId.ToString();
			byte[] name = Encoding.UTF8.GetBytes(self ? s.Account ?? string.Empty : string.Empty);
			Reply m = new Reply(PRT_SEARCH_PLAYER).Short(self ? s.WebType : 0).Short(name.Length).UInt(self ? s.AccId : 0)
				.Short(name.Length).Double(0).Double(self ? LoginHandlers.START_MONEY : 0).UInt(0).Double(0).Double(0).Byte(0);
			for (int i = 0; i < 20; i++)
				m.Short(0);
			m.Byte(0);
			for (int i = 0; i < 10; i++)
				m.Short(0).Byte(0).Short(0).Double(0);
			s.Send(m.Bytes(name).Bytes(name));
		}

		// i16 count, str GIDs → u8 header, u8 result, u16 done, u16 not done, the account ids done
		private static void OnDelFriend(Session s, Request r)
		{
			int n = r.ReadShort();
			for (int i = 0; i < n; i++)
				r.ReadString();
			string[] gids = r.Strings();
			Reply m = new Reply(PRT_FRIEND_MODIFY_RESPONSE).Byte(FRIEND_MODIFY_DELETE).Byte(0).Short(gids.Length).Short(0);
			foreach (string gid in gids)
			{
				uint acc;
				uint.TryParse(gid, out acc);
				m.UInt(acc);
			}
			s.Send(m);
		}

		/// <summary>
		/// Title, purpose, notice (u16 length + bytes each), i16 style, i16 pattern, u32 colour,
		/// u8 apply → u32 club id, u16 length + title, u8 apply, u16 size, u16 banner, u32
		/// president, i32 level, u8 success.
		/// </summary>
		private static void OnCreateClub(Session s, Request r)
		{
			int len = r.ReadShort();
			byte[] title = new byte[System.Math.Max(0, System.Math.Min(len, r.Remaining))];
			for (int i = 0; i < title.Length; i++)
				title[i] = (byte)r.ReadByte();
			for (int field = 0; field < 2; field++)
			{
				int n = r.ReadShort();
				for (int i = 0; i < n && r.Remaining > 0; i++)
					r.ReadByte();
			}
			int style = r.ReadShort();
			r.ReadShort();
			r.ReadUInt();
			int apply = r.ReadByte();
			s.Send(new Reply(PRT_CREATE_CLUB_SUCCESS).UInt(s.AccId).Short(title.Length).Bytes(title)
				.Byte(apply).Short(CLUB_SIZE).Short(style).UInt(s.AccId).Int(1).Byte(1));
		}

		// a = DAILYLOGIN_ACTION: 0 → the calendar (nothing collected); 1 → the wheel stops (REQUIRE 29)
		private static void OnDailyLogin(Session s, int a, int b)
		{
			if (a == DAILYLOGIN_SPIN)
			{
				s.SendRequire(REQ_DAY_LOGIN_WHEEL_RESULT, GameHandlers.Next(s, 0, WHEEL_SLOTS), 0);
				return;
			}
			// u8 ack, u32 total reward, u8 days, u8 friends, u8 friend status, u8 verify count,
			// u8 extra count, u8 paging count, u32 collected bits
			s.Send(new Reply(PRT_DAY_LOGIN_INFO).Byte(0).UInt(0).Byte(1).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).UInt(0));
		}
	}
}
