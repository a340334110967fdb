// Stand-in for the game server: lottery replies.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Lottery (cs_lottery_main, raw commands 50/51/52/54/57 → cs_main lottery handlers): a ticket
	/// or automatic tickets accepted, their price (lotteryinfo.xml's ticket_pay a six-number combination)
	/// taken from the coins, and kept; the betting history of the tickets kept (the drawn numbers and the
	/// prize once drawn), the past results of a month (the connection's draws, their winners and prizes)
	/// and the frequency chart (the settled draws, each number's count); with it (each visit asks at its start)
	/// and with the lobby's first table list (the slots', game 3) the lottery's info (open, the seconds to the
	/// next draw), which opens the lobby's lottery tile. From the connection's first lottery request a draw
	/// every settings.json lottery_draw_sec: the info coming one BALL_MS ahead, the info drawing, the six
	/// numbers (seeded random, or NextNumbers) one by one, the final winning info, the tickets paid (PAYS),
	/// the reward and the info of the next draw.
	/// </summary>
	public static class Lottery
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_REQUEST_LOTTERY_BETTING = 50;
		public const int CMD_GET_LOTTERY_PAST_RESULTS = 51;
		public const int CMD_GET_LOTTERY_BETTING_HISTORY = 52;
		public const int CMD_GET_LOTTERY_FREQUENCY_CHART = 54;
		public const int CMD_REQUEST_AUTO_LOTTERY_BETTING = 57;

		// Replies (ProtocolRecv)
		public const int PRT_LOTTERY_INFO = 88;
		public const int PRT_LOTTERY_BETTING_RESULT = 89;
		public const int PRT_LOTTERY_WINNING_NUMBERS = 90;
		public const int PRT_LOTTERY_FINAL_WINNING_INFO = 91;
		public const int PRT_LOTTERY_AUTO_BETTING_RESULT = 92;
		public const int PRT_LOTTERY_PAST_RESULTS = 95;
		public const int PRT_LOTTERY_BETTING_HISTORY = 96;
		public const int PRT_LOTTERY_FREQUENCY_CHART = 99;
		public const int PRT_LOTTERY_REWARD = 102;

		/// <summary>Betting result 0: no error (cs_ngui_lottery_menu); else refused (the coins short of the price).</summary>
		public const int RESULT_OK = 0, RESULT_NO_MONEY = 1;
		/// <summary>The numbers of the draw (1..49, cs_ngui_lottery_menu ALL_NUM) and a ticket's six.</summary>
		public const int NUMBERS = 49;
		public const int TICKET_NUMBERS = 6;
		/// <summary>The numbers a draw opens (the history's open numbers; 0 = not drawn yet).</summary>
		public const int OPEN_NUMBERS = 6;
		/// <summary>LOTTERY_INFO: the lottery open (DefServerOpen.SERVER_OPEN_OPEN), the seconds to the next draw; 2 the draw coming (the menu clears the last draw's show), its seconds; 3 drawing (the menu's draw show).</summary>
		public const int OPEN = 1, COMING = 2, DRAWING = 3;
		/// <summary>The seconds between draws without a settings.json lottery_draw_sec.</summary>
		public const int DRAW_SEC = 7 * 24 * 60 * 60;
		/// <summary>A drawn number every BALL_MS; the draw is settled one BALL_MS after the last.</summary>
		public const int BALL_MS = 2500;
		/// <summary>A six-number combination's prize in ticket prices, by its matches (0..6).</summary>
		public static readonly int[] PAYS = { 0, 0, 1, 10, 100, 1000, 10000 };
		/// <summary>The next draw's numbers (1..49), when fixed; else drawn by the seeded random.</summary>
		public static int[] NextNumbers;

		private sealed class Ticket
		{
			public uint Bought;
			public uint Draw;
			public int[] Numbers;
			public long Prize;
			public int[] Open = new int[OPEN_NUMBERS];
		}

		private sealed class Draw
		{
			public uint Time;
			public int[] Numbers;
			/// <summary>Per prize (six matches first) the winning combinations; the prizes paid.</summary>
			public int[] Winners = new int[OPEN_NUMBERS];
			public long Gold;
		}

		private sealed class State
		{
			public List<Ticket> Tickets = new List<Ticket>();
			public List<Draw> Draws = new List<Draw>();
			public Timer Clock;
			/// <summary>The next (or running) draw's time and its numbers drawn so far.</summary>
			public uint Next;
			public int Ball;
			public bool Coming;
		}

		public static void Register(Server server)
		{
			server.Commands[CMD_REQUEST_LOTTERY_BETTING] = OnBet;
			server.Commands[CMD_REQUEST_AUTO_LOTTERY_BETTING] = OnAutoBet;
			server.Commands[CMD_GET_LOTTERY_BETTING_HISTORY] = OnHistory;
			server.Commands[CMD_GET_LOTTERY_PAST_RESULTS] = OnPastResults;
			server.Commands[CMD_GET_LOTTERY_FREQUENCY_CHART] = OnFrequencyChart;
			// u8 state, i32 seconds to the draw, u64 first prize, u64 second prize
			Handler tableList = server.Commands[Cmd.GotoLobby];
			server.Commands[Cmd.GotoLobby] = (s, r) =>
			{
				Request copy = new Request(r.Payload);
				tableList(s, r);
				if (copy.ReadByte() == 1 && copy.ReadByte() == LobbyHandlers.GAME_SLOT)
				{
					State st = GameHandlers.State<State>(s);
					lock (st) Info(s, st.Ball > 0 ? DRAWING : OPEN, st.Clock == null ? Interval(s.Server) : (int)(st.Next - Now()));
				}
			};
		}

		// u8 state, i32 seconds to the draw, u64 first prize (six matches), u64 second prize (five matches)
		private static void Info(Session s, int state, int seconds)
		{
			long pay = TicketPay(s.Server);
			s.Send(new Reply(PRT_LOTTERY_INFO).Byte(state).Int(System.Math.Max(0, seconds)).Bytes(System.BitConverter.GetBytes(PAYS[6] * pay)).Bytes(System.BitConverter.GetBytes(PAYS[5] * pay)));
		}

		private static int Interval(Server server)
		{
			System.Text.Json.JsonElement e = server.Setting("lottery_draw_sec");
			return e.ValueKind == System.Text.Json.JsonValueKind.Number ? e.GetInt32() : DRAW_SEC;
		}

		/// <summary>lotteryinfo.xml's ticket price (a six-number combination).</summary>
		private static long TicketPay(Server server)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument { XmlResolver = null };
			doc.Load(System.IO.Path.Combine(server.DataDir, "patch", "casino", "common", "setting", "lotteryinfo.xml"));
			return long.Parse(((System.Xml.XmlElement)doc.SelectSingleNode("/data/row[@id='1']")).GetAttribute("ticket_pay"));
		}

		private static long Choose(int n, int k)
		{
			if (k < 0 || k > n)
				return 0;
			long c = 1;
			for (int i = 1; i <= k; i++)
				c = c * (n - k + i) / i;
			return c;
		}

		/// <summary>The connection's lottery state; its draw clock starts with its first lottery request (the menu's).</summary>
		private static State Lot(Session s)
		{
			State st = GameHandlers.State<State>(s);
			lock (st)
				if (st.Clock == null)
				{
					int sec = Interval(s.Server);
					st.Next = Now() + (uint)sec;
					st.Clock = new Timer(_ => Tick(s, st), null, sec * 1000L - BALL_MS, Timeout.Infinite);
				}
			return st;
		}

		/// <summary>
		/// The draw clock: one BALL_MS before the draw's time the info coming, at it the info drawing and the
		/// first number, then one number each BALL_MS (u8 numbers drawn, the newest first), then the draw settled:
		/// the tickets of the draw paid, FINAL_WINNING_INFO (u8 best matches, u8 numbers, the numbers), when won the
		/// REWARD (the prize's cheque, cs_ngui_message_check: u32 the draw's time, u64 the prizes, u8 best matches)
		/// and the next draw's info.
		/// </summary>
		private static void Tick(Session s, State st)
		{
			lock (st)
			{
				if (!s.LoggedIn)
				{
					st.Clock.Dispose();
					return;
				}
				if (st.Ball == 0 && !st.Coming)
				{
					st.Coming = true;
					Info(s, COMING, (int)(st.Next - Now()));
					st.Clock.Change(System.Math.Max(0, (st.Next - (long)Now()) * 1000), Timeout.Infinite);
					return;
				}
				if (st.Ball == 0)
				{
					st.Coming = false;
					int[] fixedNumbers = NextNumbers;
					NextNumbers = null;
					st.Draws.Add(new Draw { Time = st.Next, Numbers = fixedNumbers ?? GameHandlers.Shuffled(s, NUMBERS).GetRange(0, OPEN_NUMBERS).ConvertAll(n => n + 1).ToArray() });
					Info(s, DRAWING, 0);
				}
				Draw d = st.Draws[st.Draws.Count - 1];
				if (++st.Ball <= OPEN_NUMBERS)
				{
					Reply m = new Reply(PRT_LOTTERY_WINNING_NUMBERS).Byte(st.Ball);
					for (int i = st.Ball - 1; i >= 0; i--)
						m.Byte(d.Numbers[i]);
					s.Send(m);
					st.Clock.Change(BALL_MS, Timeout.Infinite);
					return;
				}
				long pay = TicketPay(s.Server), prizes = 0;
				int best = 0;
				foreach (Ticket t in st.Tickets.FindAll(t => t.Draw == d.Time))
				{
					int hit = System.Array.FindAll(t.Numbers, n => System.Array.IndexOf(d.Numbers, n) >= 0).Length;
					// each six-number combination of the ticket with k of the hits
					for (int k = 1; k <= OPEN_NUMBERS; k++)
					{
						long combos = Choose(hit, k) * Choose(t.Numbers.Length - hit, TICKET_NUMBERS - k);
						d.Winners[OPEN_NUMBERS - k] += (int)combos;
						t.Prize += combos * PAYS[k] * pay;
					}
					d.Numbers.CopyTo(t.Open, 0);
					prizes += t.Prize;
					best = System.Math.Max(best, hit);
				}
				d.Gold = prizes;
				Reply fin = new Reply(PRT_LOTTERY_FINAL_WINNING_INFO).Byte(best).Byte(OPEN_NUMBERS);
				foreach (int n in d.Numbers)
					fin.Byte(n);
				s.Send(fin);
				if (prizes > 0)
				{
					Coins.Pay(s, prizes);
					s.Send(new Reply(PRT_LOTTERY_REWARD).UInt(d.Time).Bytes(System.BitConverter.GetBytes(prizes)).Byte(best));
				}
				st.Ball = 0;
				st.Next += (uint)Interval(s.Server);
				Info(s, OPEN, (int)(st.Next - Now()));
				st.Clock.Change(System.Math.Max(0, (st.Next - (long)Now()) * 1000 - BALL_MS), Timeout.Infinite);
			}
		}

		private static uint Now()
		{
			return (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Takes the price of the tickets (each numbers' six-number combinations) and keeps them for the next draw not begun; false when the coins are short.</summary>
		private static bool Buy(Session s, List<int[]> tickets)
		{
			State st = Lot(s);
			long pay = TicketPay(s.Server), price = 0;
			foreach (int[] t in tickets)
				price += Choose(t.Length, TICKET_NUMBERS) * pay;
			if (!Coins.Take(s, price))
				return false;
			Coins.Send(s);
			lock (st)
				foreach (int[] t in tickets)
					st.Tickets.Add(new Ticket { Bought = Now(), Draw = st.Ball == 0 ? st.Next : st.Next + (uint)Interval(s.Server), Numbers = t });
			return true;
		}

		// u32 time stamp, u8 count, the numbers → u32 time stamp, u8 result
		private static void OnBet(Session s, Request r)
		{
			uint draw = r.ReadUInt();
			int count = r.ReadByte();
			int[] numbers = new int[count];
			for (int i = 0; i < count; i++)
				numbers[i] = r.ReadByte();
			bool bought = Buy(s, new List<int[]> { numbers });
			s.Send(new Reply(PRT_LOTTERY_BETTING_RESULT).UInt(draw).Byte(bought ? RESULT_OK : RESULT_NO_MONEY));
		}

		// u32 time stamp, i32 tickets → u32 time stamp, u8 result; each ticket's six numbers drawn by the seeded random
		private static void OnAutoBet(Session s, Request r)
		{
			uint draw = r.ReadUInt();
			int tickets = r.ReadInt();
			List<int[]> bought = new List<int[]>();
			for (int t = 0; t < tickets; t++)
			{
				List<int> deck = GameHandlers.Shuffled(s, NUMBERS).GetRange(0, TICKET_NUMBERS);
				deck.Sort();
				bought.Add(deck.ConvertAll(n => n + 1).ToArray());
			}
			s.Send(new Reply(PRT_LOTTERY_AUTO_BETTING_RESULT).UInt(draw).Byte(Buy(s, bought) ? RESULT_OK : RESULT_NO_MONEY));
		}

		/// <summary>
		/// i32 page, u8 items → i32 total pages, i32 page, u8 rows, u8 open numbers, per row (u32 bought,
		/// u32 draw, u64 prize, u8 count, the numbers, the open numbers), the newest ticket first.
		/// </summary>
		private static void OnHistory(Session s, Request r)
		{
			int page = r.ReadInt();
			int items = r.ReadByte();
			State st = Lot(s);
			List<Ticket> tickets;
			lock (st) tickets = new List<Ticket>(st.Tickets);
			tickets.Reverse();
			int pages = System.Math.Max(1, (tickets.Count + items - 1) / System.Math.Max(1, items));
			int first = (page - 1) * items;
			int rows = System.Math.Max(0, System.Math.Min(items, tickets.Count - first));
			Reply m = new Reply(PRT_LOTTERY_BETTING_HISTORY).Int(pages).Int(page).Byte(rows).Byte(OPEN_NUMBERS);
			for (int i = first; i < first + rows; i++)
			{
				Ticket t = tickets[i];
				m.UInt(t.Bought).UInt(t.Draw).Bytes(System.BitConverter.GetBytes(t.Prize)).Byte(t.Numbers.Length);
				foreach (int n in t.Numbers.Concat(t.Open))
					m.Byte(n);
			}
			s.Send(m);
		}

		/// <summary>
		/// i32 year, u8 month, u8 page, u8 items → i32 year, u8 month, u8 total pages, u8 page, u8 numbers
		/// a draw opens, u8 draws, per draw of that month (UTC+8, as the menu shows it; the newest first)
		/// u32 time, u64 prizes, the numbers, per prize (six matches first) i32 winning combinations and u64 prize each.
		/// </summary>
		private static void OnPastResults(Session s, Request r)
		{
			int year = r.ReadInt();
			int month = r.ReadByte();
			int page = r.ReadByte();
			int items = System.Math.Max(1, (int)r.ReadByte());
			State st = Lot(s);
			long pay = TicketPay(s.Server);
			List<Draw> draws;
			// the settled draws
			lock (st) draws = st.Draws.Take(st.Draws.Count - (st.Ball > 0 ? 1 : 0)).Reverse()
				.Where(d => System.DateTimeOffset.FromUnixTimeSeconds(d.Time).AddHours(8) is var t && t.Year == year && t.Month == month).ToList();
			List<Draw> rows = draws.Skip((page - 1) * items).Take(items).ToList();
			Reply m = new Reply(PRT_LOTTERY_PAST_RESULTS).Int(year).Byte(month).Byte(System.Math.Max(1, (draws.Count + items - 1) / items)).Byte(page).Byte(OPEN_NUMBERS).Byte(rows.Count);
			foreach (Draw d in rows)
			{
				m.UInt(d.Time).Bytes(System.BitConverter.GetBytes(d.Gold));
				foreach (int n in d.Numbers)
					m.Byte(n);
				for (int i = 0; i < OPEN_NUMBERS; i++)
					m.Int(d.Winners[i]).Bytes(System.BitConverter.GetBytes(PAYS[OPEN_NUMBERS - i] * pay));
			}
			s.Send(m);
		}

		// u32 time stamp → the info, u32 lottery id, i32 draws, u8 numbers, i32 count each (the settled draws)
		private static void OnFrequencyChart(Session s, Request r)
		{
			State st = Lot(s);
			lock (st) Info(s, st.Ball > 0 ? DRAWING : OPEN, (int)(st.Next - Now()));
			uint lottery = r.ReadUInt();
			List<Draw> draws;
			lock (st) draws = st.Draws.Take(st.Draws.Count - (st.Ball > 0 ? 1 : 0)).ToList();
			Reply m = new Reply(PRT_LOTTERY_FREQUENCY_CHART).UInt(lottery).Int(draws.Count).Byte(NUMBERS);
			for (int i = 1; i <= NUMBERS; i++)
				m.Int(draws.Count(d => d.Numbers.Contains(i)));
			s.Send(m);
		}
	}
}
