// Stand-in for the game server: the bingo tournament ranking reply.
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The bingo ranking page's request (client action 41, a 4, b tournament id;
	/// cs_bingo_main.OpenBingoTournamentRanking and its three-second refresh) is answered by
	/// TOURNAMENT_RANK; the other kinds of action 41 go on to the handler registered before.
	/// </summary>
	public static class BingoTournament
	{
		public const int ACT_TOURNAMENT = 41;
		public const int KIND_RANK = 4;
		public const int PRT_TOURNAMENT_RANK = 80;   // ProtocolRecv
		public const int WEB_UID_BYTES = 33;
		/// <summary>Record type 1: a person (0 is a club).</summary>
		public const int PERSON = 1;

		public static void Register(Server server)
		{
			ActionHandler before;
			server.ClientActions.TryGetValue(ACT_TOURNAMENT, out before);
			server.ClientActions[ACT_TOURNAMENT] = (s, a, b) =>
			{
				if (a == KIND_RANK)
					OnRank(s, b);
				else if (before != null)
					before(s, a, b);
			};
		}

		/// <summary>
		/// u16 tournament, u8 records; each f64 score, i32 rank, i32 used and i32 total spins, u8 type 1,
		/// u32 account, web UID[33] (none), u8 icon type, u16 name length, name. Nobody has played: the
		/// asker alone, first with 0.
		/// </summary>
		private static void OnRank(Session s, int tournament)
		{
			byte[] name = Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			s.Send(new Reply(PRT_TOURNAMENT_RANK).Short(tournament).Byte(1).Double(0).Int(1).Int(0).Int(0).Byte(PERSON)
				.UInt(s.AccId).Bytes(new byte[WEB_UID_BYTES]).Byte(0).Short(name.Length).Bytes(name));
		}
	}
}
