// Stand-in for the game server: the bingo tournament ranking reply.

namespace GameServer
{
	/// <summary>
	/// The bingo ranking page's request (client action 41, a 4, b tournament id;
	/// cs_bingo_main.OpenBingoTournamentRanking and its three-second refresh) is answered by
	/// that tournament's round (Tournament.SendRound: TOURNAMENT_INFO, the page's notify 1000, and
	/// TOURNAMENT_RANK); the other kinds of action 41 go on to the handler registered before.
	/// </summary>
	public static class BingoTournament
	{
		public const int ACT_TOURNAMENT = 41;
		public const int KIND_RANK = 4;

		public static void Register(Server server)
		{
			ActionHandler before;
			server.ClientActions.TryGetValue(ACT_TOURNAMENT, out before);
			server.ClientActions[ACT_TOURNAMENT] = (s, a, b) =>
			{
				if (a == KIND_RANK)
					Tournament.SendRound(s, b);
				else if (before != null)
					before(s, a, b);
			};
		}
	}
}
