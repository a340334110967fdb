// Stand-in for the game server: horse racing bet replies.
namespace GameServer
{
	/// <summary>
	/// Horse racing bets (GambleBase.SendBetData, raw command 74 → cs_main.OnBetData): the bet
	/// slip is accepted and sent back as BET_DATA.
	/// </summary>
	public static class HorseRacing
	{
		public const int CMD_PLAYER_WHR_ADD_BET = 74;     // ProtocolSend
		public const int PRT_WHR_CALL_BACK_BET_DATA = 137; // ProtocolRecv

		public static void Register(Server server)
		{
			server.Commands[CMD_PLAYER_WHR_ADD_BET] = OnAddBet;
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
