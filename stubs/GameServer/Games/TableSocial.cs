// Stand-in for the game server: what players do together at a table (emotions, the club table).
namespace GameServer
{
	/// <summary>
	/// A played emotion is shown to everyone at the table (REQUIRE EMOTION: the player's net id and the item);
	/// the club table joined (a new one made when the table id is 0).
	/// </summary>
	public static class TableSocial
	{
		// Client action types (src/ClientGameAction.cs, src/DefClientAction.cs)
		public const int ACT_PLAY_EMOTION = 73;
		public const int ACT_CLUB_TABLE_JOIN = 96;
		public const int ACT_CLUB_TABLE_KICK = 97;

		/// <summary>REQUIRE code of an emotion played (DefReqType.REQ_TYPE_EMOTION).</summary>
		public const int REQ_EMOTION = 2;

		public static void Register(Server server)
		{
			// a = the emotion item
			server.ClientActions[ACT_PLAY_EMOTION] = (s, a, b) => Tables.Send(s, new Reply(Msg.Require).Short(REQ_EMOTION).Int((int)s.NetId).Int(a));
			server.ClientActions[ACT_CLUB_TABLE_JOIN] = OnClubTableJoin;
			server.ClientActions[ACT_CLUB_TABLE_KICK] = OnClubTableKick;
		}

		/// <summary>
		/// a = the area group (game &lt;&lt; 16 | type &lt;&lt; 12 | country &lt;&lt; 8 | bet), b = the club's
		/// table (0: make one for that bet). A free seat is taken: the table's game is joined
		/// (CHANGE_GAMETABLE) and the club's info tells the table.
		/// </summary>
		private static void OnClubTableJoin(Session s, int a, int b)
		{
			SocialData d = SocialData.Of(s.Server);
			d.See(s);
			Club c = d.ClubOf(s.AccId);
			if (c == null)
				return;
			lock (d)
			{
				if (b == 0 && c.Table == 0)
				{
					c.Table = (uint)GameHandlers.Next(s, 1, 1000000);
					c.TableBet = a & 0xFF;
				}
				else if (b == 0 || (uint)b != c.Table)
					return;
				if (!c.TableSeats.Contains(s.AccId))
				{
					if (c.TableSeats.Count >= ClubReplies.TABLE_SLOTS)
						return;
					c.TableSeats.Add(s.AccId);
				}
			}
			LobbyHandlers.ChangeTable(s, a >> 16, a & 0xFFFF);
			ClubReplies.SendSelfClub(s);
		}

		/// <summary>a = the account kicked, b = its seat: the president takes it off the club table; the club's info tells the table.</summary>
		private static void OnClubTableKick(Session s, int a, int b)
		{
			SocialData d = SocialData.Of(s.Server);
			Club c = d.ClubOf(s.AccId);
			if (c == null || c.President != s.AccId)
				return;
			lock (d)
				c.TableSeats.Remove((uint)a);
			ClubReplies.SendSelfClub(s);
		}
	}
}
