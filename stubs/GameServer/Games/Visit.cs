// Stand-in for the game server: a visit to a friend's table.
namespace GameServer
{
	/// <summary>
	/// Visit a friend's game (CMD_FRIEND_GAME_JOIN: u32 friend account) → CHANGE_GAMETABLE into the
	/// friend's game and play area: the friend's connection's table, else the table a test seated
	/// the player at (Player.GameId/PlayAreaId). A friend at no table gets no answer.
	/// </summary>
	public static class Visit
	{
		public static void Register(Server server)
		{
			server.Commands[Cmd.VisitFriendGame] = OnVisit;
		}

		private static void OnVisit(Session s, Request r)
		{
			uint acc = r.ReadUInt();
			SocialData d = SocialData.Of(s.Server);
			int game = 0, area = 0;
			lock (d)
			{
				Session friend;
				Player p;
				if (d.Online.TryGetValue(acc, out friend) && friend.GameId != 0)
				{
					game = friend.GameId;
					area = friend.PlayAreaId;
				}
				else if (d.Players.TryGetValue(acc, out p))
				{
					game = p.GameId;
					area = p.PlayAreaId;
				}
			}
			if (game == 0)
				s.Server.Log(string.Format("{0} visits {1}: not at a table", s.Account, acc));
			else
				LobbyHandlers.ChangeTable(s, game, area);
		}
	}
}
