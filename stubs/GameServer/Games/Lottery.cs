// Stand-in for the game server: lottery replies.
namespace GameServer
{
	/// <summary>
	/// Lottery (cs_lottery_main, raw commands 50/51/52/54/57 → cs_main lottery handlers): a ticket
	/// or an automatic ticket accepted, and empty history, past results and frequency chart.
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
		public const int PRT_LOTTERY_BETTING_RESULT = 89;
		public const int PRT_LOTTERY_AUTO_BETTING_RESULT = 92;
		public const int PRT_LOTTERY_PAST_RESULTS = 95;
		public const int PRT_LOTTERY_BETTING_HISTORY = 96;
		public const int PRT_LOTTERY_FREQUENCY_CHART = 99;

		/// <summary>Betting result 0: no error (cs_ngui_lottery_menu).</summary>
		public const int RESULT_OK = 0;
		/// <summary>The numbers of the draw (the chart has one count per number).</summary>
		public const int NUMBERS = 80;

		public static void Register(Server server)
		{
			// u32 time stamp, u8 count, the numbers → u32 time stamp, u8 result
			server.Commands[CMD_REQUEST_LOTTERY_BETTING] = (s, r) =>
				s.Send(new Reply(PRT_LOTTERY_BETTING_RESULT).UInt(r.ReadUInt()).Byte(RESULT_OK));
			// u32 time stamp, i32 tickets → u32 time stamp, u8 result
			server.Commands[CMD_REQUEST_AUTO_LOTTERY_BETTING] = (s, r) =>
				s.Send(new Reply(PRT_LOTTERY_AUTO_BETTING_RESULT).UInt(r.ReadUInt()).Byte(RESULT_OK));
			server.Commands[CMD_GET_LOTTERY_BETTING_HISTORY] = OnHistory;
			server.Commands[CMD_GET_LOTTERY_PAST_RESULTS] = OnPastResults;
			server.Commands[CMD_GET_LOTTERY_FREQUENCY_CHART] = OnFrequencyChart;
		}

		// i32 page, u8 items → i32 lottery id, i32 betting id, u8 bonus count 0, u8 n 0
		private static void OnHistory(Session s, Request r)
		{
			int page = r.ReadInt();
			s.Send(new Reply(PRT_LOTTERY_BETTING_HISTORY).Int(page).Int(0).Byte(0).Byte(0));
		}

		// i32 year, u8 month, u8 page, u8 items → i32 record id, u8 level, u8 account, u8 length, u8 winning length 0, u8 count 0
		private static void OnPastResults(Session s, Request r)
		{
			int year = r.ReadInt();
			s.Send(new Reply(PRT_LOTTERY_PAST_RESULTS).Int(year).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0));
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
