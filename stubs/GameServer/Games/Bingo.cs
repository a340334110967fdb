// Stand-in for the game server: bingo replies.
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Bingo (cs_net_sender_bingo, raw commands 58-66 → cs_main bingo handlers): the lobby's
	/// rooms, a room's info, cards bought (the room's bet a card, from bingo_info.xml) and cancelled
	/// (paid back and taken out of the room's tournament round), the numbers called from a seeded
	/// shuffled 1..75 every few seconds, a daubed
	/// number answered, a bingo ranked first and paid the room's prize (slot_money), the auto rounds
	/// (vipfactor.xml bingo_auto_times of the VIP level, one taken by a round bought with auto on,
	/// all given again the room's cool_down_sec after the last was taken), the item lists,
	/// buy (the package's price, bingo_item_pack.xml) and use, and the exit.
	/// </summary>
	public static class Bingo
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_GET_BINGO_INFO = 58;
		public const int CMD_BINGO_BUY_CARD = 59;
		public const int CMD_BINGO_CANCEL_CARD = 60;
		public const int CMD_BINGO_HIT_NUMBER = 61;
		public const int CMD_BINGO_HIT_BINGO = 62;
		public const int CMD_GET_BINGO_ITEM_INFO = 63;
		public const int CMD_BUY_BINGO_ITEM = 64;
		public const int CMD_USE_BINGO_ITEM = 65;
		public const int CMD_BINGO_INGAME_EXIT = 66;

		// Replies (ProtocolRecv)
		public const int PRT_BINGO_INFO = 108;
		public const int PRT_BINGO_BUY_CARD = 109;
		public const int PRT_BINGO_CANCEL_CARD = 110;
		public const int PRT_BINGO_CARD_INFO = 111;
		public const int PRT_BINGO_NUMBER = 112;
		public const int PRT_BINGO_HIT_BINGO = 113;
		public const int PRT_BINGO_PLAYER_RANK = 114;
		public const int PRT_BINGO_CARD_RESULT = 115;
		public const int PRT_BINGO_ALL_ITEM = 117;
		public const int PRT_BUY_BINGO_ITEM = 118;
		public const int PRT_NEXT_BINGO_ITEM = 119;
		public const int PRT_USE_BINGO_ITEM = 120;
		public const int PRT_BINGO_LOBBY_INFO = 121;

		/// <summary>SendBingoRequest types: 0 a room's info (value = room), 1 the lobby's rooms.</summary>
		public const int REQ_ROOM_INFO = 0;
		public const int REQ_LOBBY_INFO = 1;
		/// <summary>SendBingoUseItem item 0 asks for the next item's index.</summary>
		public const int ITEM_INDEX_REQUEST = 0;

		/// <summary>The rooms of data/patch bingo_info.xml (the bingo lobby's two bet buttons).</summary>
		public const int ROOMS = 2;
		public const int CELLS = 25;            // cs_bingo_card_data.bingoCard
		public const int FREE_CELL = 12;
		public const int BALLS = 75;
		public const int CALL_MS = 250;
		/// <summary>The next round's calls (the balls 0..74 in their order) in place of the seeded shuffle, once.</summary>
		public static int[] Next;
		/// <summary>The rank of a bingo called (the stand-in's room holds the one player).</summary>
		public const int RANK = 1;
		public const int BUY_ITEMS = 10;        // the item list of a bought package
		public const int ITEM_KINDS = 9;        // cs_ngui_bingo_shop's item slots
		public const int PACKAGES = 4;          // cs_ngui_bingo_shop's packages (data/patch bingo_item_pack.xml)
		public static readonly int[] PACKAGE_ITEMS = { 5, 20, 50, 100 };
		public const int NICKNAME_BYTES = 33, WEB_UID_BYTES = 129;
		/// <summary>Room states: waiting for cards, playing.</summary>
		public const int STATE_WAIT = 0, STATE_PLAY = 1;
		/// <summary>A room's state in the lobby's list: open to join (eceBingoState.START, shown without the closed overlay).</summary>
		public const int ROOM_OPEN = 1;

		private sealed class State
		{
			public int Room = 1;
			public List<long> Cards = new List<long>();
			public Dictionary<long, int[]> Numbers = new Dictionary<long, int[]>();
			public HashSet<int> Called = new HashSet<int>();
			public int[] Items = new int[ITEM_KINDS];
			public List<int> Balls = new List<int>();
			public Timer Caller;
			public long NextCardId = 1;
			public double Staked;
			public int AutoUsed;
			public System.DateTime AutoBack;
		}

		public static void Register(Server server)
		{
			server.Commands[CMD_GET_BINGO_INFO] = OnRequest;
			server.Commands[CMD_BINGO_BUY_CARD] = OnBuy;
			server.Commands[CMD_BINGO_CANCEL_CARD] = (s, r) =>
			{
				State st = GameHandlers.State<State>(s);
				StopCalls(st);
				s.Send(new Reply(PRT_BINGO_CANCEL_CARD).Byte(0));
				Coins.Pay(s, st.Staked);
				Tournament.Count(s, (int)Setting(s.Server, "common/setting/bingo_info.xml", st.Room, "tournament_id"), -st.Staked, 0);
				st.Staked = 0;
			};
			server.Commands[CMD_BINGO_HIT_NUMBER] = OnHitNumber;
			server.Commands[CMD_BINGO_HIT_BINGO] = OnHitBingo;
			server.Commands[CMD_GET_BINGO_ITEM_INFO] = OnItemInfo;
			server.Commands[CMD_BUY_BINGO_ITEM] = OnBuyItem;
			server.Commands[CMD_USE_BINGO_ITEM] = OnUseItem;
			server.Commands[CMD_BINGO_INGAME_EXIT] = (s, r) => StopCalls(GameHandlers.State<State>(s));
		}

		// u8 type, u8 value
		private static void OnRequest(Session s, Request r)
		{
			int type = r.ReadByte();
			int value = r.ReadByte();
			State st = GameHandlers.State<State>(s);
			if (type == REQ_LOBBY_INFO)
			{
				// u8 rooms, per room (u8 id, i32 players, u8 state, u32 timer)
				Reply m = new Reply(PRT_BINGO_LOBBY_INFO).Byte(ROOMS);
				for (int i = 1; i <= ROOMS; i++)
					m.Byte(i).Int(1).Byte(ROOM_OPEN).UInt(0);
				s.Send(m);
			}
			else
			{
				st.Room = value;
				int auto = AutoLeft(s, st);
				// u8 room, i32 players, u8 state, i32 state param, i32 auto times, i32 auto cool down; the room waits
				// for cards at any time (its one player's round ends with a bingo or the 75th number), as the
				// client, in the bingo scene, takes a change from playing to waiting for a cancelled round (7977)
				s.Send(new Reply(PRT_BINGO_INFO).Byte(value).Int(1).Byte(STATE_WAIT).Int(0).Int(auto)
					.Int(auto == 0 ? (int)System.Math.Ceiling((st.AutoBack - System.DateTime.UtcNow).TotalSeconds) : 0));
			}
		}

		/// <summary>
		/// u8 tempo, u8 room, u8 cards, u8 auto → BUY (u8 error 0), CARD_INFO (i32 result, i64
		/// gallery, i32 room, u8 state, u8 cards, u8 drawn, i64 prize, per card i64 id + 25 ×
		/// (u8 number, u8 item)), then the number calls begin.
		/// </summary>
		private static void OnBuy(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadByte();
			st.Room = r.ReadByte();
			int count = r.ReadByte();
			bool auto = r.ReadByte() == 1;
			double stake = Setting(s.Server, "common/setting/bingo_info.xml", st.Room, "bet") * count;
			if (!Coins.Take(s, stake))
			{
				Coins.Send(s);
				return;
			}
			st.Staked = stake;
			if (auto && AutoLeft(s, st) > 0)
			{
				st.AutoUsed++;
				st.AutoBack = System.DateTime.UtcNow.AddSeconds(Setting(s.Server, "common/setting/bingo_info.xml", st.Room, "cool_down_sec"));
			}
			Tournament.Count(s, (int)Setting(s.Server, "common/setting/bingo_info.xml", st.Room, "tournament_id"), stake);
			s.Send(new Reply(PRT_BINGO_BUY_CARD).Byte(0));
			Coins.Send(s);

			StopCalls(st);
			st.Cards.Clear();
			lock (st)
			{
				st.Numbers.Clear();
				st.Called.Clear();
			}
			Reply m = new Reply(PRT_BINGO_CARD_INFO).Int(0).Bytes(System.BitConverter.GetBytes((long)st.Room))
				.Int(st.Room).Byte(STATE_PLAY).Byte(count).Byte(0).Bytes(new byte[8]);
			for (int c = 0; c < count; c++)
			{
				long id = st.NextCardId++;
				st.Cards.Add(id);
				m.Bytes(System.BitConverter.GetBytes(id));
				// column j holds 15j+1 .. 15j+15, five of them drawn; the middle cell is free
				List<int>[] columns = new List<int>[5];
				for (int j = 0; j < 5; j++)
					columns[j] = GameHandlers.Shuffled(s, 15);
				int[] numbers = new int[CELLS];
				for (int i = 0; i < CELLS; i++)
				{
					int column = i / 5;
					numbers[i] = i == FREE_CELL ? 0 : column * 15 + columns[column][i % 5] + 1;
					m.Byte(numbers[i]).Byte(0);
				}
				lock (st) st.Numbers[id] = numbers;
			}
			s.Send(m);

			st.Balls = Next != null ? new List<int>(Next) : GameHandlers.Shuffled(s, BALLS);
			Next = null;
			Session session = s;
			lock (st)
				st.Caller = new Timer(_ => CallNumber(session, st), null, CALL_MS, CALL_MS);
		}

		// u8 numbers called so far (the menu's result page at the 75th), u8 number
		private static void CallNumber(Session s, State st)
		{
			int ball, count;
			lock (st)
			{
				if (st.Balls.Count == 0)
				{
					StopCalls(st);
					return;
				}
				ball = st.Balls[0] + 1;
				st.Balls.RemoveAt(0);
				st.Called.Add(ball);
				count = st.Called.Count;
			}
			s.Send(new Reply(PRT_BINGO_NUMBER).Byte(count).Byte(ball));
		}

		private static void StopCalls(State st)
		{
			lock (st)
			{
				if (st.Caller != null)
					st.Caller.Dispose();
				st.Caller = null;
			}
		}

		/// <summary>
		/// u8 room, f64 card id, u8 cell, u8 state (0 marks, 1 unmarks) → i64 card id, u8 freeze: 1 when
		/// a number not called yet is marked (cs_ngui_bingo_inGame freezes the card), else 0.
		/// </summary>
		private static void OnHitNumber(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadByte();
			double card = r.ReadDouble();
			int cell = r.ReadByte();
			int state = r.ReadByte();
			int freeze = 0;
			lock (st)
			{
				int[] numbers;
				if (state == 0 && st.Numbers.TryGetValue((long)card, out numbers) && cell < CELLS && numbers[cell] != 0 && !st.Called.Contains(numbers[cell]))
					freeze = 1;
			}
			s.Send(new Reply(PRT_BINGO_HIT_BINGO).Bytes(System.BitConverter.GetBytes((long)card)).Byte(freeze));
		}

		/// <summary>
		/// u8 room, f64 card id, u8 line. Line 0 (no line on the card) is a bad bingo: answered as a daub
		/// that freezes the card. Else PLAYER_RANK in cs_main.onBingoPlayerRank's order, holding what
		/// cs_ngui_bingo_inGame reads from it (i32 rank 1, i32 places left 0, u64 prize, u64 next rank's
		/// prize, u32 account, nickname[33], u8 face, web UID[129]) and CARD_RESULT (u64 card id, u64 prize,
		/// i32 rank 1: cs_ngui_bingo_inGame shows it on the card); the prize is paid and the round ends.
		/// </summary>
		private static void OnHitBingo(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadByte();
			double card = r.ReadDouble();
			int line = r.ReadByte();
			if (line == 0)
			{
				s.Send(new Reply(PRT_BINGO_HIT_BINGO).Bytes(System.BitConverter.GetBytes((long)card)).Byte(1));
				return;
			}
			StopCalls(st);
			st.Staked = 0;
			double prize = Setting(s.Server, "common/setting/bingo_info.xml", st.Room, "slot_money");
			byte[] nick = new byte[NICKNAME_BYTES];
			byte[] uid = new byte[WEB_UID_BYTES];
			byte[] name = System.Text.Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			System.Array.Copy(name, nick, System.Math.Min(name.Length, NICKNAME_BYTES - 1));
			System.Array.Copy(name, uid, System.Math.Min(name.Length, WEB_UID_BYTES - 1));
			s.Send(new Reply(PRT_BINGO_PLAYER_RANK).Int(RANK).Int(0).Bytes(System.BitConverter.GetBytes((long)prize)).Bytes(new byte[8])
				.UInt((uint)s.AccId).Bytes(nick).Byte(0).Bytes(uid));
			s.Send(new Reply(PRT_BINGO_CARD_RESULT).Bytes(System.BitConverter.GetBytes((long)card)).Bytes(System.BitConverter.GetBytes((long)prize)).Int(RANK));
			Coins.Pay(s, prize);
		}

		// → u8 item kinds, u8 packages, the kinds' counts held, the packages' cool-down seconds (none)
		private static void OnItemInfo(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			Reply m = new Reply(PRT_BINGO_ALL_ITEM).Byte(ITEM_KINDS).Byte(PACKAGES);
			lock (st)
				foreach (int count in st.Items)
					m.Int(count);
			for (int i = 0; i < PACKAGES; i++)
				m.Int(0);
			s.Send(m);
		}

		/// <summary>
		/// u8 package, u8 count → u8 package, u8 error 0, 10 × i32 items got: the package's PACKAGE_ITEMS
		/// items (data/patch bingo_item_pack.xml item_number) drawn among the item kinds by the seeded random.
		/// </summary>
		private static void OnBuyItem(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			int package = r.ReadByte();
			int count = System.Math.Max(1, (int)r.ReadByte());
			if (!Coins.Take(s, Setting(s.Server, "common/setting/bingo_item_pack.xml", package, "price") * count))
			{
				Coins.Send(s);
				return;
			}
			Coins.Send(s);
			int[] got = new int[BUY_ITEMS];
			int items = package >= 1 && package <= PACKAGES ? PACKAGE_ITEMS[package - 1] : 0;
			for (int i = 0; i < items; i++)
				got[GameHandlers.Next(s, 0, ITEM_KINDS)]++;
			Reply m = new Reply(PRT_BUY_BINGO_ITEM).Byte(package).Byte(0);
			lock (st)
				for (int i = 0; i < BUY_ITEMS; i++)
				{
					if (i < ITEM_KINDS)
						st.Items[i] += got[i];
					m.Int(got[i]);
				}
			s.Send(m);
		}

		/// <summary>
		/// The auto rounds left: the VIP level's (vipfactor.xml bingo_auto_times) less those taken, all given
		/// again once the cool-down after the last taken has passed.
		/// </summary>
		private static int AutoLeft(Session s, State st)
		{
			int full = int.Parse(PlayerReplies.VipRow(s).GetAttribute("bingo_auto_times"));
			if (st.AutoUsed >= full && System.DateTime.UtcNow >= st.AutoBack)
				st.AutoUsed = 0;
			return System.Math.Max(0, full - st.AutoUsed);
		}

		/// <summary>A number of a bingo data file's row (by id), 0 when none.</summary>
		private static double Setting(Server server, string path, int id, string attribute)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument { XmlResolver = null };
			doc.Load(System.IO.Path.Combine(server.DataDir, "patch", "casino", path));
			foreach (System.Xml.XmlElement row in doc.SelectNodes("/data/row"))
				if (row.GetAttribute("id") == id.ToString())
					return double.Parse(row.GetAttribute(attribute));
			return 0;
		}

		// u8 room, u8 item: 0 → NEXT_ITEM (u8 index); else USE_ITEM (u8 rounds 0)
		private static void OnUseItem(Session s, Request r)
		{
			r.ReadByte();
			int item = r.ReadByte();
			if (item == ITEM_INDEX_REQUEST)
				s.Send(new Reply(PRT_NEXT_BINGO_ITEM).Byte(0));
			else
				s.Send(new Reply(PRT_USE_BINGO_ITEM).Byte(0));
		}
	}
}
