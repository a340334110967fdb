// Stand-in for the game server: lottery replies.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// Lottery (cs_lottery_main, raw commands 50/51/52/54/57 → cs_main lottery handlers): a ticket
	/// or automatic tickets accepted and kept, the betting history of the tickets kept (not drawn
	/// yet), the past results of a month (no draw is held) and the frequency chart (no draw yet); with the
	/// lobby's first table list (the slots', game 3) the lottery's info (open, the next draw a week away),
	/// which opens the lobby's lottery tile.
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
		public const int PRT_LOTTERY_AUTO_BETTING_RESULT = 92;
		public const int PRT_LOTTERY_PAST_RESULTS = 95;
		public const int PRT_LOTTERY_BETTING_HISTORY = 96;
		public const int PRT_LOTTERY_FREQUENCY_CHART = 99;

		/// <summary>Betting result 0: no error (cs_ngui_lottery_menu).</summary>
		public const int RESULT_OK = 0;
		/// <summary>The numbers of the draw (1..49, cs_ngui_lottery_menu ALL_NUM) and a ticket's six.</summary>
		public const int NUMBERS = 49;
		public const int TICKET_NUMBERS = 6;
		/// <summary>The numbers a draw opens (the history's open numbers; 0 = not drawn yet).</summary>
		public const int OPEN_NUMBERS = 6;
		/// <summary>LOTTERY_INFO: the lottery open (DefServerOpen.SERVER_OPEN_OPEN), the seconds to the next draw.</summary>
		public const int OPEN = 1;
		public const int DRAW_SEC = 7 * 24 * 60 * 60;

		private sealed class Ticket
		{
			public uint Bought;
			public uint Draw;
			public int[] Numbers;
		}

		private sealed class State
		{
			public List<Ticket> Tickets = new List<Ticket>();
		}

		public static void Register(Server server)
		{
			server.Commands[CMD_REQUEST_LOTTERY_BETTING] = OnBet;
			server.Commands[CMD_REQUEST_AUTO_LOTTERY_BETTING] = OnAutoBet;
			server.Commands[CMD_GET_LOTTERY_BETTING_HISTORY] = OnHistory;
			server.Commands[CMD_GET_LOTTERY_PAST_RESULTS] = OnPastResults;
			server.Commands[CMD_GET_LOTTERY_FREQUENCY_CHART] = OnFrequencyChart;
			// u8 state, i32 seconds to the draw, u64 jackpot, u64 donated
			Handler tableList = server.Commands[Cmd.GotoLobby];
			server.Commands[Cmd.GotoLobby] = (s, r) =>
			{
				Request copy = new Request(r.Payload);
				tableList(s, r);
				if (copy.ReadByte() == 1 && copy.ReadByte() == LobbyHandlers.GAME_SLOT)
					s.Send(new Reply(PRT_LOTTERY_INFO).Byte(OPEN).Int(DRAW_SEC).Bytes(new byte[8]).Bytes(new byte[8]));
			};
		}

		private static uint Now()
		{
			return (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		// u32 time stamp, u8 count, the numbers → u32 time stamp, u8 result
		private static void OnBet(Session s, Request r)
		{
			uint draw = r.ReadUInt();
			int count = r.ReadByte();
			int[] numbers = new int[count];
			for (int i = 0; i < count; i++)
				numbers[i] = r.ReadByte();
			State st = GameHandlers.State<State>(s);
			lock (st) st.Tickets.Add(new Ticket { Bought = Now(), Draw = draw, Numbers = numbers });
			s.Send(new Reply(PRT_LOTTERY_BETTING_RESULT).UInt(draw).Byte(RESULT_OK));
		}

		// u32 time stamp, i32 tickets → u32 time stamp, u8 result; each ticket's six numbers drawn by the seeded random
		private static void OnAutoBet(Session s, Request r)
		{
			uint draw = r.ReadUInt();
			int tickets = r.ReadInt();
			State st = GameHandlers.State<State>(s);
			for (int t = 0; t < tickets; t++)
			{
				List<int> deck = GameHandlers.Shuffled(s, NUMBERS).GetRange(0, TICKET_NUMBERS);
				deck.Sort();
				lock (st) st.Tickets.Add(new Ticket { Bought = Now(), Draw = draw, Numbers = deck.ConvertAll(n => n + 1).ToArray() });
			}
			s.Send(new Reply(PRT_LOTTERY_AUTO_BETTING_RESULT).UInt(draw).Byte(RESULT_OK));
		}

		/// <summary>
		/// i32 page, u8 items → i32 total pages, i32 page, u8 rows, u8 open numbers, per row (u32 bought,
		/// u32 draw, u64 prize, u8 count, the numbers, the open numbers), the newest ticket first.
		/// </summary>
		private static void OnHistory(Session s, Request r)
		{
			int page = r.ReadInt();
			int items = r.ReadByte();
			State st = GameHandlers.State<State>(s);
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
				m.UInt(t.Bought).UInt(t.Draw).Bytes(new byte[8]).Byte(t.Numbers.Length);
				foreach (int n in t.Numbers)
					m.Byte(n);
				m.Bytes(new byte[OPEN_NUMBERS]);
			}
			s.Send(m);
		}

		/// <summary>
		/// i32 year, u8 month, u8 page, u8 items → i32 year, u8 month, u8 total pages, u8 page, u8 numbers
		/// a draw opens, u8 draws (none: the stand-in holds no draw).
		/// </summary>
		private static void OnPastResults(Session s, Request r)
		{
			int year = r.ReadInt();
			int month = r.ReadByte();
			int page = r.ReadByte();
			s.Send(new Reply(PRT_LOTTERY_PAST_RESULTS).Int(year).Byte(month).Byte(1).Byte(page).Byte(OPEN_NUMBERS).Byte(0));
		}

		// u32 time stamp → u32 lottery id, i32 draws 0, u8 numbers, i32 count each
		private static void OnFrequencyChart(Session s, Request r)
		{
			uint lottery = r.ReadUInt();
			Reply m = new Reply(PRT_LOTTERY_FREQUENCY_CHART).UInt(lottery).Int(0).Byte(NUMBERS);
			for (int i = 0; i < NUMBERS; i++)
				m.Int(0);
			s.Send(m);
		}
	}
}
