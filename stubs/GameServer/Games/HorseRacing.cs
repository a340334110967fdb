// Stand-in for the game server: horse racing bet replies.
namespace GameServer
{
	/// <summary>
	/// Horse racing bets: the client's "ready" client action (CliProtocol.BC_HORSEACE_READY) is
	/// answered by START_HORSE_RACING (betting open), the race's six horses and their odds (seeded
	/// random); a bet slip (GambleBase.SendBetData, raw command 74) is accepted and sent back as
	/// BET_DATA (cs_main.OnBetData).
	/// </summary>
	public static class HorseRacing
	{
		public const int CMD_PLAYER_WHR_ADD_BET = 74;     // ProtocolSend
		public const int ACT_HORSERACE_READY = 56;        // CliProtocol.BC_HORSEACE_READY: a table type, b tempo
		public const int ACT_BET_AUTO_SWITCH = 57;        // CliProtocol.CS_BET_AUTO_SWITCH: a auto on, b rounds

		// Replies (ProtocolRecv)
		public const int PRT_PLAYER_CAN_START = 131;
		public const int PRT_GAMBLE_HORSEID = 132;
		public const int PRT_PLAYER_GAMBLE_ODDS = 136;
		public const int PRT_WHR_CALL_BACK_BET_DATA = 137;

		/// <summary>START_HORSE_RACING ready 1: betting is open (0 sends the player back to the lobby).</summary>
		public const int READY = 1;
		/// <summary>The horses of a race (cs_main.OnGambleHorseId), of the HORSE_IDS of data/patch horse_data.xml.</summary>
		public const int HORSES = 6;
		public const int HORSE_IDS = 8;
		/// <summary>Odds of the six singles and fifteen pairs (cs_main.OnGambleOdds), in hundredths.</summary>
		public const int ODDS = 21;
		public const int ODDS_MIN = 150, ODDS_MAX = 2000;

		public static void Register(Server server)
		{
			server.Commands[CMD_PLAYER_WHR_ADD_BET] = OnAddBet;
			server.ClientActions[ACT_HORSERACE_READY] = OnReady;
		}

		// → u8 ready; 6 × u16 horse id; 21 × u16 odds
		private static void OnReady(Session s, int tableType, int tempo)
		{
			s.Send(new Reply(PRT_PLAYER_CAN_START).Byte(READY));
			Reply horses = new Reply(PRT_GAMBLE_HORSEID);
			foreach (int id in GameHandlers.Shuffled(s, HORSE_IDS).GetRange(0, HORSES))
				horses.Short(id + 1);
			s.Send(horses);
			Reply odds = new Reply(PRT_PLAYER_GAMBLE_ODDS);
			for (int i = 0; i < ODDS; i++)
				odds.Short(GameHandlers.Next(s, ODDS_MIN, ODDS_MAX + 1));
			s.Send(odds);
		}

		/// <summary>
		/// u8 table type, u8 total, u8 quick, the bet numbers, the bet counts (as many) →
		/// u8 total, u8 entries, the numbers, the counts.
		/// </summary>
		private static void OnAddBet(Session s, Request r)
		{
			r.ReadByte();
			int total = r.ReadByte();
			r.ReadByte();
			int n = r.Remaining / 2;
			int[] nums = new int[n];
			int[] counts = new int[n];
			for (int i = 0; i < n; i++)
				nums[i] = r.ReadByte();
			for (int i = 0; i < n; i++)
				counts[i] = r.ReadByte();
			Reply m = new Reply(PRT_WHR_CALL_BACK_BET_DATA).Byte(total).Byte(n);
			foreach (int num in nums)
				m.Byte(num);
			foreach (int count in counts)
				m.Byte(count);
			s.Send(m);
		}
	}
}
