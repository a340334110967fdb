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
			// Mario's tiles ask at their slots.xml bet (201...), answered less 200, which the client adds (cs_main.onChangeGameTable)
			server.ClientActions[Act.JoinGameByArea] = (s, a, b) => ChangeTable(s, a >> 16,
				(a >> 16) == GAME_MARIO && (a & 0xFF) > MARIO_BET_BASE ? (a & 0xFFFF) - MARIO_BET_BASE : a & 0xFFFF);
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
		/// u16 port, u16 code length, address, code. The address stays empty: same server. The player's friends online are told its place.
		/// </summary>
		public static void ChangeTable(Session s, int game, int playArea)
		{
			Tables.Leave(s);
			s.GameId = game;
			s.PlayAreaId = playArea;
			s.GameTableId = game == 0 ? 0u : (uint)(game * 1000 + (playArea & 0xFF));
			s.Send(new Reply(Msg.ChangeGameTable)
				.UInt(s.GameTableId).Byte(game).Short(playArea)
				.Short(0).Short(0).Short(0));
			s.Server.Log(string.Format("{0} -> game {1}, play area 0x{2:X}", s.Account, game, playArea));
			SocialData.Of(s.Server).TellFriends(s);
		}

		/// <summary>
		/// u8 enable, u8 game, u8 area, u8 tempo, u8 bet: a table of each machine of slots.xml whose
		/// game is the one asked (by its mac_type as DefGameID.GetGameID reads it; sherlock, which the
		/// lobby never asks, with nine-square's), at the machine's bet (mario's less 200); a card game one
		/// table a room (below); another game one table at the bet asked.
		/// </summary>
		private static void OnGotoLobby(Session s, Request r)
		{
			int enable = r.ReadByte();
			int game = r.ReadByte();
			r.ReadByte();
			int tempo = r.ReadByte();
			int bet = r.ReadByte();
			if (enable == 0)
				return;
			bool listed = false;
			foreach (System.Xml.XmlElement m in PlayerReplies.Rows(s.Server, "common/setting/slots.xml", "slot"))
			{
				int machineGame = GameOfMachine(int.Parse(m.GetAttribute("mac_type")));
				if (machineGame != game && !(machineGame == GAME_SHERLOCK && game == GAME_NINESQUARE))
					continue;
				int machineBet = int.Parse(m.GetAttribute("bet"));
				SendTable(s, machineGame, tempo, machineGame == GAME_MARIO ? machineBet - MARIO_BET_BASE : machineBet);
				listed = true;
			}
			// a card game's rooms: one for each of its level.xml entries (the room's limit: its maximum bet), as many
			// as the client's room list shows (Level_List); a game with none one table at the bet asked
			if (listed)
				return;
			int room = 0;
			for (int max; room < CARD_ROOMS && (max = RoomMaxBet(s.Server, game, room + 1)) > 0; )
				SendTable(s, game, tempo, ++room, max);
			if (room == 0)
				SendTable(s, game, tempo, bet == 0 ? 1 : bet);
		}

		public const int CARD_ROOMS = 4;

		/// <summary>A card game's room's maximum bet: the limit of the game's room-th level.xml entry (0: none).</summary>
		public static int RoomMaxBet(Server server, int game, int room)
		{
			foreach (System.Xml.XmlElement l in PlayerReplies.Rows(server, "common/setting/level.xml", "level"))
				for (int j = 1; j <= 4; j++)
					if (int.Parse(l.GetAttribute("game" + j)) == game && --room == 0)
						return int.Parse(l.GetAttribute("limit" + j));
			return 0;
		}

		public const int GAME_SLOT = 3, GAME_MARIO = 7, GAME_NINESQUARE = 8, GAME_MATCH3 = 10, GAME_PACHISLOT = 12,
			GAME_PAYLINEMAG = 13, GAME_CLASSIC = 14, GAME_MATCH4 = 17, GAME_SHERLOCK = 19;
		/// <summary>Mario's bet ids in slots.xml are its table's bet plus 200 (cs_main.onUpdateGameTableList).</summary>
		public const int MARIO_BET_BASE = 200;

		/// <summary>The game of a slots.xml mac_type (DefSlotXmlMachineType → DefGameID, as DefGameID.GetGameID).</summary>
		public static int GameOfMachine(int macType)
		{
			switch (macType)
			{
				case 3: return GAME_MARIO;
				case 4: return GAME_NINESQUARE;
				case 15: return GAME_SHERLOCK;
				case 5: return GAME_MATCH3;
				case 6: return GAME_PACHISLOT;
				case 2:
				case 11: return GAME_CLASSIC;
				case 7: return GAME_PAYLINEMAG;
				case 9: return GAME_MATCH4;
				default: return GAME_SLOT;
			}
		}

		// UPDATE_GAMETABLELIST: one table of the game at the bet; below its maximum bet (three digits and an
		// exponent) bets from a hundredth, buy-ins of ten times the bets
		private static void SendTable(Session s, int game, int tempo, int bet, int maxBet = 10000)
		{
			int exponent = maxBet.ToString().Length - 3, max = maxBet / (int)System.Math.Pow(10, exponent);
			int playIds = (1 << 12) | ((tempo & 0xF) << 8) | bet;
			s.Send(new Reply(Msg.UpdateGameTableList)
				.Byte(1)            // status
				.Byte(0).Byte(0).Byte(0).Byte(0)
				.Short(0)           // winning odds
				.UInt(1)            // slot count
				.Byte(0)            // game mode
				.Byte(game)         // area (the game)
				.Short(playIds)
				.Byte(max / 100)    // minimum coin
				.Short(max)         // tempo (maximum bet)
				.Byte(exponent)
				.Byte(max / 10)     // basic multiple (minimum buy-in)
				.Short(max * 10)    // maximum buy-in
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
