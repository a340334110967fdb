// Stand-in for the game server: the lobby's requests and the table changes.
namespace GameServer
{
	/// <summary>
	/// The lobby's table lists and jackpots, the client actions that change the table (join by
	/// area, join another room, leave), and the game packets routed to GameCommands.
	/// </summary>
	public static class LobbyHandlers
	{
		public const double JACKPOT_BASE = 5000000;

		public static void Register(Server server)
		{
			server.Commands[Cmd.ClientAction] = OnClientAction;
			server.Commands[Cmd.GotoLobby] = OnGotoLobby;
			server.Commands[Cmd.GetNewJackpotInfo] = OnJackpotInfo;
			server.Commands[Cmd.GameCtrlHead] = OnGameCtrlHead;

			// a = area group: game << 16 | type << 12 | country << 8 | bet; b = table id (0 = any)
			server.ClientActions[Act.JoinGameByArea] = (s, a, b) => ChangeTable(s, a >> 16, a & 0xFFFF);
			server.ClientActions[Act.JoinOtherGame] = (s, a, b) => ChangeTable(s, s.GameId, s.PlayAreaId);
			// (3, 0) asks to leave: answered by LEAVE_GAME_RESPONSE; (3, 1) leaves for the lobby.
			server.ClientActions[Act.LeaveGame] = (s, a, b) =>
			{
				if (b == 0)
					s.SendRequire(Req.LeaveGameResponse, 0, 0);
				else
					ChangeTable(s, 0, 0);
			};
		}

		// i16 type, i32 a, i32 b
		private static void OnClientAction(Session s, Request r)
		{
			int type = r.ReadShort();
			int a = r.ReadInt();
			int b = r.ReadInt();
			ActionHandler handler;
			bool found;
			lock (s.Server.ClientActions) found = s.Server.ClientActions.TryGetValue(type, out handler);
			if (found)
				handler(s, a, b);
		}

		// u8 game, i16 sub command, then the game's fields
		private static void OnGameCtrlHead(Session s, Request r)
		{
			int game = r.ReadByte();
			int sub = r.ReadShort();
			Handler handler;
			bool found;
			lock (s.Server.GameCommands) found = s.Server.GameCommands.TryGetValue(Server.GameKey(game, sub), out handler);
			if (found)
				handler(s, r);
			else
				s.Server.Log(string.Format("no handler for game {0} command {1}", game, sub));
		}

		/// <summary>
		/// CHANGE_GAMETABLE into the game: u32 table id, u8 game, u16 play area, u16 address length,
		/// u16 port, u16 code length, address, code. The address stays empty: same server.
		/// </summary>
		public static void ChangeTable(Session s, int game, int playArea)
		{
			s.GameId = game;
			s.PlayAreaId = playArea;
			s.GameTableId = game == 0 ? 0u : (uint)(game * 1000 + (playArea & 0xFF));
			s.Send(new Reply(Msg.ChangeGameTable)
				.UInt(s.GameTableId).Byte(game).Short(playArea)
				.Short(0).Short(0).Short(0));
			s.Server.Log(string.Format("{0} -> game {1}, play area 0x{2:X}", s.Account, game, playArea));
		}

		// u8 enable, u8 game, u8 area, u8 tempo, u8 bet: one table of the game is listed
		private static void OnGotoLobby(Session s, Request r)
		{
			int enable = r.ReadByte();
			int game = r.ReadByte();
			r.ReadByte();
			int tempo = r.ReadByte();
			int bet = r.ReadByte();
			if (enable == 0)
				return;
			int playIds = (1 << 12) | ((tempo & 0xF) << 8) | (bet == 0 ? 1 : bet);
			s.Send(new Reply(Msg.UpdateGameTableList)
				.Byte(1)            // status
				.Byte(0).Byte(0).Byte(0).Byte(0)
				.Short(0)           // winning odds
				.UInt(1)            // slot count
				.Byte(0)            // game mode
				.Byte(game)         // area (the game)
				.Short(playIds)
				.Byte(1)            // minimum coin
				.Short(100)         // tempo (maximum bet)
				.Byte(2)            // exponent
				.Byte(10)           // basic multiple (minimum buy-in)
				.Short(1000)        // maximum buy-in
				.Byte(0));          // free time
		}

		// u8 game, u8 jackpot handle: u8 game, u8 level, f64 coins
		private static void OnJackpotInfo(Session s, Request r)
		{
			int game = r.ReadByte();
			int level = r.ReadByte();
			double coins;
			lock (s.Server.Random) coins = JACKPOT_BASE + s.Server.Random.Next(0, 100000);
			s.Send(new Reply(Msg.Jackpot).Byte(game).Byte(level).Double(coins));
		}
	}
}
