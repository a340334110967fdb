// Stand-in for the game server: lobby and social replies.
using System.Text;
using System.Xml;

namespace GameServer
{
	/// <summary>
	/// The lobby's social requests: chat (say, channel say, change channel, channel state, silent
	/// time), friends and gifts (FriendReplies), the club (ClubReplies), and the client actions of the
	/// news, timed bonus, daily quests and the daily login wheel.
	/// </summary>
	public static class Social
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_SAY = 7;
		public const int CMD_CHANNEL_SAY = 100;
		public const int CMD_CHANNEL_CHANGE = 101;
		public const int CMD_CHANNEL_LANGALLOWSTATE = 102;
		public const int CMD_CHANNEL_SILENTTIME = 103;

		// Replies (ProtocolRecv)
		public const int PRT_ANSWER = 19;
		public const int PRT_TIME_REWARD_REMAIN_TIME = 47;
		public const int PRT_GET_TIME_REWARD = 48;
		public const int PRT_UPDATE_NEWS = 56;
		public const int PRT_CHANNEL_CHAT = 200;
		public const int PRT_CHANNEL_ENTERCHL = 201;
		public const int PRT_CHANNEL_LANGALLOWSTATE = 202;
		public const int PRT_CHANNEL_SILENTTIME = 204;
		public const int PRT_DAY_LOGIN_INFO = 239;
		public const int PRT_DAY_QUIZ_INFO = 241;
		public const int PRT_DAY_QUIZ_UPDATE_PTR = 242;

		// Client action types (src/NetAction.cs, src/DefFncCtrl.cs, src/cs_user/PROTOCOL.cs)
		public const int ACT_GET_NEWS_LIST = 4;
		public const int ACT_DAILY_QUEST_DATA = 81;
		public const int ACT_DAILY_QUEST_AWARD = 51;    // cs_ngui_dailyquest's Award: a = 1, b = the save id
		public const int ACT_PLAY_BONUS_GET = 83;
		public const int ACT_DAILY_LOGIN = 98;
		// DAILYLOGIN_ACTION: ask the info, spin the wheel
		public const int DAILYLOGIN_INFO = 0;
		public const int DAILYLOGIN_SPIN = 1;
		public const int DAILYLOGIN_SPIN_END = 2;
		public const int DAILYLOGIN_PAY_PRICE = 4;
		// DAILYLOGIN_STATUS_TYPE: the free wheel not spun yet, the pay wheel not paid
		public const int DAILYLOGIN_NOT_SPUN = 0;
		public const int DAILYLOGIN_NOT_PAID = 2;
		/// <summary>REQUIRE code of the reward taken (DefReqType.REQ_TYPE_DAY_LOGIN_REWARD).</summary>
		public const int REQ_DAY_LOGIN_REWARD = 33;
		/// <summary>REQUIRE code telling whether the daily login is on (DefReqType.REQ_TYPE_DAY_LOGIN_ENABLE).</summary>
		public const int REQ_DAY_LOGIN_ENABLE = 41;
		/// <summary>REWARD_GOODS_TYPE.ADD_MONEY; the seven days' coins, a wheel slot's coins (times its number).</summary>
		public const int REWARD_COINS = 1;
		public static readonly int[] DAILY_FIXED_REWARD = { 1000, 2000, 3000, 4000, 5000, 6000, 10000 };
		public const int WHEEL_COINS = 1000;
		public const int PAY_WHEEL_COINS = 10000;
		public const int DAY_SEC = 24 * 60 * 60;
		/// <summary>REQUIRE code of the wheel's stop (DefReqType.REQ_TYPE_DAY_LOGIN_WHEEL_RESULT).</summary>
		public const int REQ_DAY_LOGIN_WHEEL_RESULT = 29;
		public const int WHEEL_SLOTS = 8;
		/// <summary>The quests of the day (dayquizsetting.xml ids).</summary>
		public static readonly int[] DAILY_QUESTS = { 1, 2 };
		/// <summary>A quest's status: to do, done (its Award shows), awarded.</summary>
		public const int QUEST_TO_DO = 0, QUEST_DONE = 1, QUEST_AWARDED = 2;
		/// <summary>dayquizsetting.xml arg1 of a quest that counts spins (arg2 of them), of one that counts the coins won (arg2 of them).</summary>
		public const int QUEST_SPINS = 1, QUEST_WINS = 2;
		/// <summary>REQUIRE code of an award taken (DefReqType.REQ_TYPE_DAY_QUIZ: the save id, the multiplier).</summary>
		public const int REQ_DAY_QUIZ = 30;

		/// <summary>Chat: the lobby and club channel types, a success ack (cs_chat_manager).</summary>
		public const int CHAT_TYPE_LOBBY = 9;
		public const int CHAT_TYPE_CLUB = 5;
		public const int CHAT_LANGUAGE = 0;
		public const int CHAT_FIRST_ROOM = 1;
		public const int ACK_SUCCESS = 0;
		public const int TIME_REWARD_COINS = 1000;
		public const int TIME_REWARD_SEC = 4 * 60 * 60;

		public static void Register(Server server)
		{
			server.Commands[CMD_SAY] = OnSay;
			server.Commands[CMD_CHANNEL_SAY] = OnChannelSay;
			server.Commands[CMD_CHANNEL_CHANGE] = OnChangeChannel;
			server.Commands[CMD_CHANNEL_LANGALLOWSTATE] = (s, r) =>
				s.Send(new Reply(PRT_CHANNEL_LANGALLOWSTATE).Short(r.ReadShort()).Int(0).Short(0));
			server.Commands[CMD_CHANNEL_SILENTTIME] = (s, r) => s.Send(new Reply(PRT_CHANNEL_SILENTTIME).UInt(0));
			server.Closed += s => SocialData.Of(s.Server).Leave(s);
			// After the login data the player is put into the lobby chat's first room, and a club's member into its club's channel.
			Handler login = server.Commands[Cmd.StartPlaying];
			server.Commands[Cmd.StartPlaying] = (s, r) =>
			{
				login(s, r);
				if (!s.LoggedIn)
					return;
				s.Send(new Reply(PRT_CHANNEL_ENTERCHL).Short(ACK_SUCCESS).Byte(CHAT_TYPE_LOBBY).Int(CHAT_LANGUAGE).Int(CHAT_FIRST_ROOM));
				ClubReplies.SendChannel(s.Server, s.AccId);
			};

			FriendReplies.Register(server);
			ClubReplies.Register(server);
			TableSocial.Register(server);

			// Client actions net's handlers don't already answer.
			AddAction(server, ACT_GET_NEWS_LIST, News.OnGetList);
			AddAction(server, ACT_DAILY_QUEST_DATA, OnDailyQuests);
			AddAction(server, ACT_DAILY_QUEST_AWARD, OnQuestAward);
			AddAction(server, ACT_PLAY_BONUS_GET, (s, a, b) =>
			{
				// u32 timed coins, u32 VIP coins, u32 bonus part; the coins paid; then the wait until the next one
				s.Send(new Reply(PRT_GET_TIME_REWARD).UInt(TIME_REWARD_COINS).UInt(0).UInt(0));
				Coins.Pay(s, TIME_REWARD_COINS);
				s.Send(new Reply(PRT_TIME_REWARD_REMAIN_TIME).Int(TIME_REWARD_SEC));
			});
			AddAction(server, ACT_DAILY_LOGIN, OnDailyLogin);
		}

		private static void AddAction(Server server, int type, ActionHandler handler)
		{
			if (!server.ClientActions.ContainsKey(type))
				server.ClientActions[type] = handler;
		}

		// str content, i32 item → ANSWER to the table: u32 net id, i32 seat (the speaker's at its table), u16 length, i32 emotion, the text
		private static void OnSay(Session s, Request r)
		{
			r.ReadString();
			int item = r.ReadInt();
			string[] strings = r.Strings();
			byte[] text = Encoding.UTF8.GetBytes(strings.Length > 0 ? strings[0] : string.Empty);
			Tables.Send(s, new Reply(PRT_ANSWER).UInt(s.NetId).Int(Tables.SeatOf(s)).Short(text.Length).Int(item).Bytes(text));
		}

		/// <summary>
		/// u8 type, str content, i32 item → CHAT: u8 type, u8 face, u16 login type, u32 account,
		/// i16 name, content and web UID lengths, i32 emotion, the three texts; a club line (type 5)
		/// to the club's members online, a lobby line to those in the sender's channel.
		/// </summary>
		private static void OnChannelSay(Session s, Request r)
		{
			int type = r.ReadByte();
			r.ReadString();
			int item = r.ReadInt();
			string[] strings = r.Strings();
			byte[] name = Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			byte[] text = Encoding.UTF8.GetBytes(strings.Length > 0 ? strings[0] : string.Empty);
			Reply m = new Reply(PRT_CHANNEL_CHAT).Byte(type).Byte(0).Short(s.WebType).UInt(s.AccId)
				.Short(name.Length).Short(text.Length).Short(name.Length).Int(item)
				.Bytes(name).Bytes(text).Bytes(name);
			Club club = SocialData.Of(s.Server).ClubOf(s.AccId);
			Channel ch = GameHandlers.State<Channel>(s);
			foreach (Session to in s.Server.LoggedIn())
				if (to == s || (type == CHAT_TYPE_CLUB ? club != null && club.Members.ContainsKey(to.AccId) : GameHandlers.State<Channel>(to).Same(ch)))
					to.Send(m);
		}

		/// <summary>A connection's lobby chat channel: the first room until it changes.</summary>
		private sealed class Channel
		{
			public int Language = CHAT_LANGUAGE, Room = CHAT_FIRST_ROOM;
			public bool Same(Channel o) { return o.Language == Language && o.Room == Room; }
		}

		// i16 language, i16 room → i16 ack, u8 lobby type, i32 language, i32 room
		private static void OnChangeChannel(Session s, Request r)
		{
			int language = r.ReadShort();
			int room = r.ReadShort();
			Channel ch = GameHandlers.State<Channel>(s);
			ch.Language = language;
			ch.Room = room;
			s.Send(new Reply(PRT_CHANNEL_ENTERCHL).Short(ACK_SUCCESS).Byte(CHAT_TYPE_LOBBY).Int(language).Int(room));
		}

		/// <summary>
		/// The day's quests (dayquizsetting.xml ids) as the player's play has done them: u32 seconds
		/// left (the window counts them down and closes at 0), u8 count,
		/// each u8 save id (1..count), u16 quest id, u8 status, u8 theme, u16 value.
		/// </summary>
		private static void OnDailyQuests(Session s, int a, int b)
		{
			QuestState st = GameHandlers.State<QuestState>(s);
			Reply m = new Reply(PRT_DAY_QUIZ_INFO).UInt(DAY_SEC).Byte(DAILY_QUESTS.Length);
			for (int i = 0; i < DAILY_QUESTS.Length; i++)
				lock (st) m.Byte(i + 1).Short(DAILY_QUESTS[i]).Byte(st.Status[i]).Byte(0).Short(0);
			s.Send(m);
		}

		/// <summary>A slot spin played: it counts for the quests counting spins.</summary>
		public static void OnQuestSpin(Session s) { OnQuestCount(s, QUEST_SPINS, 1); }

		/// <summary>Coins won at a slot machine: they count for the quests counting wins.</summary>
		public static void OnQuestWin(Session s, double won)
		{
			if (won > 0)
				OnQuestCount(s, QUEST_WINS, won);
		}

		/// <summary>
		/// A quest counting what the player does (dayquizsetting.xml arg1: QUEST_SPINS, QUEST_WINS)
		/// is done once its count reaches arg2, told by DAY_QUIZ_UPDATE_PTR (u8 save id, u16 quest id, u8 status).
		/// </summary>
		private static void OnQuestCount(Session s, int kind, double amount)
		{
			QuestState st = GameHandlers.State<QuestState>(s);
			double count;
			lock (st)
			{
				st.Counts.TryGetValue(kind, out count);
				st.Counts[kind] = count += amount;
			}
			foreach (XmlElement q in PlayerReplies.Rows(s.Server, "common/setting/dayquizsetting.xml", "quest"))
			{
				int i = System.Array.IndexOf(DAILY_QUESTS, int.Parse(q.GetAttribute("id")));
				if (i < 0 || q.GetAttribute("arg1") != kind.ToString() || count < double.Parse(q.GetAttribute("arg2")))
					continue;
				lock (st)
				{
					if (st.Status[i] != QUEST_TO_DO)
						continue;
					st.Status[i] = QUEST_DONE;
				}
				s.Send(new Reply(PRT_DAY_QUIZ_UPDATE_PTR).Byte(i + 1).Short(DAILY_QUESTS[i]).Byte(QUEST_DONE));
			}
		}

		/// <summary>
		/// The Award of a done quest (b = its save id): REQUIRE DAY_QUIZ (the save id, multiplier 1),
		/// the quest's value paid, and the quest awarded.
		/// </summary>
		private static void OnQuestAward(Session s, int a, int b)
		{
			QuestState st = GameHandlers.State<QuestState>(s);
			int i = b - 1;
			if (i < 0 || i >= DAILY_QUESTS.Length)
				return;
			lock (st)
			{
				if (st.Status[i] != QUEST_DONE)
					return;
				st.Status[i] = QUEST_AWARDED;
			}
			s.SendRequire(REQ_DAY_QUIZ, b, 1);
			Coins.Pay(s, double.Parse(Quest(s, DAILY_QUESTS[i]).GetAttribute("value")));
			s.Send(new Reply(PRT_DAY_QUIZ_UPDATE_PTR).Byte(b).Short(DAILY_QUESTS[i]).Byte(QUEST_AWARDED));
		}

		/// <summary>The quest's row of dayquizsetting.xml.</summary>
		private static XmlElement Quest(Session s, int id)
		{
			foreach (XmlElement q in PlayerReplies.Rows(s.Server, "common/setting/dayquizsetting.xml", "quest"))
				if (q.GetAttribute("id") == id.ToString())
					return q;
			return null;
		}

		/// <summary>The day's quests of a connection: the spins played and coins won (by arg1), each quest's status.</summary>
		private sealed class QuestState
		{
			public System.Collections.Generic.Dictionary<int, double> Counts = new System.Collections.Generic.Dictionary<int, double>();
			public int[] Status = new int[DAILY_QUESTS.Length];
		}

		/// <summary>
		/// a = DAILYLOGIN_ACTION: 0 → the calendar (DAY_LOGIN_INFO); 1 → the free wheel stops on a
		/// drawn slot (REQUIRE 29, the slot); 2 → the spin is over, its reward taken (REQUIRE 33,
		/// the slot, 0 = the free wheel); 4 → the pay wheel's prices (PAYMENT type 7).
		/// </summary>
		private static void OnDailyLogin(Session s, int a, int b)
		{
			DailyLoginState st = GameHandlers.State<DailyLoginState>(s);
			switch (a)
			{
				case DAILYLOGIN_SPIN:
					st.Slot = GameHandlers.Next(s, 0, WHEEL_SLOTS);
					s.SendRequire(REQ_DAY_LOGIN_WHEEL_RESULT, st.Slot, 0);
					return;
				case DAILYLOGIN_SPIN_END:
					// the day's fixed coins and the wheel slot's, paid once
					if (!st.Spun)
						Coins.Pay(s, DAILY_FIXED_REWARD[0] + (st.Slot + 1) * WHEEL_COINS);
					st.Spun = true;
					s.SendRequire(REQ_DAY_LOGIN_REWARD, st.Slot, 0);
					return;
				case DAILYLOGIN_PAY_PRICE:
					Rewards.SendPayment(s, Rewards.PAY_DAILYWHEEL, Rewards.GROUP_DAILYWHEEL, Rewards.DAILYWHEEL_PRICES);
					return;
				case DAILYLOGIN_INFO:
					break;
				default:
					return;
			}
			// u8 ack, u32 seconds left today, u8 day of the cycle (0 = the first), u8 kind (1 = free
			// then pay wheel), u8 progress (0 = not spun, 2 = pay wheel not paid), u8 fixed, free
			// wheel and pay wheel reward counts, u32 pay wheel price code; then each reward: u8
			// type (wheelreward.xml Type), u32 value, u32 record. Every reward is coins.
			Reply m = new Reply(PRT_DAY_LOGIN_INFO).Byte(0).UInt(DAY_SEC).Byte(0).Byte(1)
				.Byte(st.Spun ? DAILYLOGIN_NOT_PAID : DAILYLOGIN_NOT_SPUN)
				.Byte(DAILY_FIXED_REWARD.Length).Byte(WHEEL_SLOTS).Byte(WHEEL_SLOTS).UInt(0);
			foreach (int coins in DAILY_FIXED_REWARD)
				m.Byte(REWARD_COINS).UInt((uint)coins).UInt(0);
			for (int i = 0; i < WHEEL_SLOTS; i++)
				m.Byte(REWARD_COINS).UInt((uint)((i + 1) * WHEEL_COINS)).UInt(0);
			for (int i = 0; i < WHEEL_SLOTS; i++)
				m.Byte(REWARD_COINS).UInt((uint)((i + 1) * PAY_WHEEL_COINS)).UInt(0);
			s.Send(m);
		}

		private sealed class DailyLoginState
		{
			public int Slot;
			public bool Spun;
		}
	}
}
