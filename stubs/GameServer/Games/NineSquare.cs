// Stand-in for the game server: nine-square (fruit) and Sherlock replies.
namespace GameServer
{
	/// <summary>
	/// The nine-square machines of packet 18 (cs_net_sender_slots → cs_nineSquare_control): join with a
	/// start layout for each of the five seats, sit down, spin and fast spin with a 3×3 board and a line
	/// win drawn by the seeded random (or as Slots.Next says), the stake taken from the coins (a stake
	/// over them refused) and the win paid, the fever counts (a star or a bell a spin may bring, the
	/// fifth the fever), the stop of a column, the stop of the spin and the idle that lets the next spin go.
	/// </summary>
	public static class NineSquare
	{
		// Game ids (src/cs_device_def.cs DefGameID): nine-square and Sherlock.
		public static readonly int[] GAMES = { 8, 19 };
		public const int SEATS = 5;
		public const int CELLS = 9;
		public const int SYMBOL_KINDS = 7;

		/// <summary>
		/// A spin brings a star (a bell) to the fever counts one time in FEVER_ODDS (or as Slots.Next's
		/// Scatter (Bonus) says); the FEVER_COUNT-th starts the fever (the client's: cs_nineSquare_manager.stop).
		/// </summary>
		public const int FEVER_ODDS = 4;
		public const int FEVER_COUNT = 5;
		// ACT_STOP_SPIN (DefSlot.SLOTS_ACT_TYPE_STOP_SPIN) is answered by REQUIRE STOP_SPIN (the spin done at once, percent 100).
		public const int ACT_STOP_SPIN = 11;
		public const int REQ_STOP_SPIN = 6;

		// Commands, replies, actions and bets are the slot family's (Slots).
		private sealed class State
		{
			public int Seat;
			public uint Bet = 1;
			public int Line = 1;
			public int Mul = 1;
			public int Star;
			public int Bell;
			public bool Fever;
		}

		public static void Register(Server server)
		{
			foreach (int game in GAMES)
			{
				int g = game;
				GameHandlers.On(server, g, Slots.CMD_ACTION, (s, r) => OnAction(s, r, TableGame(s, g)));
				GameHandlers.On(server, g, Slots.CMD_SPIN, (s, r) => OnSpin(s, r, TableGame(s, g), false));
				GameHandlers.On(server, g, Slots.CMD_SPIN_FAST, (s, r) => OnSpin(s, r, TableGame(s, g), true));
				GameHandlers.On(server, g, Slots.CMD_STOP_COLUMN, (s, r) => OnStopColumn(s, r, TableGame(s, g)));
			}
		}

		private static int TableGame(Session s, int game)
		{
			return s.GameId != 0 ? s.GameId : game;
		}

		// i16 type, i32 a, i32 b
		private static void OnAction(Session s, Request r, int game)
		{
			int type = r.ReadShort();
			int a = r.ReadInt();
			r.ReadInt();
			State st = GameHandlers.State<State>(s);
			switch (type)
			{
				case Slots.ACT_JOIN_GAME:
					Tables.Join(s, seat => Require(game, Slots.REQ_PLAYER_STAND_UP, (int)s.NetId, seat));
					SendJoin(s, game, st);
					break;
				case Slots.ACT_BUYIN_AND_SITDOWN:
					st.Seat = Tables.Sit(s, a, SEATS);
					Tables.Send(s, Require(game, Slots.REQ_PLAYER_SIT_DOWN, (int)s.NetId, st.Seat));
					break;
				case Slots.ACT_STAND_UP:
					s.Send(Require(game, Slots.REQ_PLAYER_STAND_UP, (int)s.NetId, st.Seat));
					Tables.Leave(s);
					break;
				case Slots.ACT_FINISH_SPIN:
				case Slots.ACT_REQUEST_NEXT_STATE:
					// after a spin that starts the fever, play goes on once the fever's show asks for the next state
					if (st.Fever && type == Slots.ACT_FINISH_SPIN)
						break;
					st.Fever = false;
					s.Send(GameHandlers.Ctrl(game, Slots.PRT_IDLE).Byte(st.Seat).Byte(st.Star).Byte(st.Bell));
					break;
				case ACT_STOP_SPIN:
					s.Send(Require(game, REQ_STOP_SPIN, 100, 0));
					break;
				case Slots.ACT_UPDATE_TRIGGER_SYMBOL_COUNT:
					// u8 seat, u8 bell, u8 star
					s.Send(GameHandlers.Ctrl(game, Slots.PRT_UPDATE_FEVER).Byte(st.Seat).Byte(st.Bell).Byte(st.Star));
					break;
			}
		}

		private static Reply Require(int game, int code, int a, int b)
		{
			return GameHandlers.Ctrl(game, Slots.PRT_REQUIRE).Short(code).Int(a).Int(b);
		}

		/// <summary>
		/// u8 (unused), u8 bet count, 5 × u32 seat net ids (the seats others at the table hold), the bets,
		/// u8 machine count (one a seat), per machine u8 layout size + symbols, then per machine u8 star, u8 bell.
		/// </summary>
		private static void SendJoin(Session s, int game, State st)
		{
			Reply m = GameHandlers.Ctrl(game, Slots.PRT_JOIN_GAME_RESPONSE).Byte(Slots.BETS.Length).Byte(Slots.BETS.Length);
			foreach (uint seat in Tables.Seats(s, SEATS))
				m.UInt(seat);
			foreach (uint bet in Slots.BETS)
				m.UInt(bet);
			m.Byte(SEATS);
			for (int i = 0; i < SEATS; i++)
				AddBoard(s, m);
			for (int i = 0; i < SEATS; i++)
				m.Byte(st.Star).Byte(st.Bell);
			s.Send(m);
		}

		/// <summary>u8 cells, the symbols; a winning board shows one symbol on line 1 (cells 0, 3, 6).</summary>
		private static int[] AddBoard(Session s, Reply m, bool lineWon = false)
		{
			int[] board = new int[CELLS];
			for (int i = 0; i < CELLS; i++)
				board[i] = GameHandlers.Next(s, 1, SYMBOL_KINDS + 1);
			if (lineWon)
				board[3] = board[6] = board[0];
			m.Byte(CELLS);
			foreach (int symbol in board)
				m.Byte(symbol);
			return board;
		}

		/// <summary>
		/// u8 lines, u32 bet, u8 bet multiple, u8 auto → u8 seat, u32 bet, u8 lines, u8 multiple, the
		/// board, f64 line win, u8 special event, u8 bonus, u8 scatter, u8 win lines (the lines), with a
		/// bonus and with a scatter each u8 level, u8 cells (the cells), u32 VIP show,
		/// u8 amount pay count, u8 show types, u8 overall type, u8 rabbit reel, u8 star, u8 bell.
		/// </summary>
		private static void OnSpin(Session s, Request r, int game, bool fast)
		{
			State st = GameHandlers.State<State>(s);
			st.Line = r.ReadByte();
			st.Bet = r.ReadUInt();
			st.Mul = r.ReadByte();
			double stake = (double)st.Bet * st.Line * st.Mul;
			if (!Coins.Take(s, stake))
			{
				Coins.Send(s);
				s.Send(GameHandlers.Ctrl(game, Slots.PRT_IDLE).Byte(st.Seat).Byte(st.Star).Byte(st.Bell));
				GameHandlers.FeedJackpot(s, game, 0);
				return;
			}
			Slots.Outcome o = Slots.Next;
			Slots.Next = null;
			double win = o != null ? o.Win : GameHandlers.Next(s, 0, Slots.WIN_ODDS) == 0 ? stake * Slots.WIN_TIMES[GameHandlers.Next(s, 0, Slots.WIN_TIMES.Length)] : 0;
			if (o != null ? o.Scatter : GameHandlers.Next(s, 0, FEVER_ODDS) == 0)
				st.Star++;
			if (o != null ? o.Bonus : GameHandlers.Next(s, 0, FEVER_ODDS) == 0)
				st.Bell++;
			// the fifth bell (bonus) or star (scatter) starts the fever, and its count starts again
			bool bonus = st.Bell == FEVER_COUNT, scatter = st.Star == FEVER_COUNT;
			st.Fever = bonus || scatter;
			Reply m = GameHandlers.Ctrl(game, fast ? Slots.PRT_SPIN_FAST : Slots.PRT_SPIN).Byte(st.Seat)
				.UInt(st.Bet).Byte(st.Line).Byte(st.Mul);
			int[] board = AddBoard(s, m, win > 0);
			m.Double(win).Byte(0).Byte(bonus ? 1 : 0).Byte(scatter ? 1 : 0).Byte(win > 0 ? 1 : 0);
			if (win > 0)
				m.Byte(1).Byte(board[0]).Byte(3).Byte(0).Byte(3).Byte(6);   // line 1, its symbol, cells 0, 3, 6
			if (bonus)
				m.Byte(1).Byte(0);   // u8 level, u8 cells (none)
			if (scatter)
				m.Byte(1).Byte(0);
			m.UInt(0).Byte(0).Byte(0);
			m.Byte(0).Byte(0).Byte(st.Star).Byte(st.Bell);
			Tables.Send(s, m);
			Coins.Pay(s, win);
			// the fever counts: u8 seat, u8 bell, u8 star (the spin and its counts go to everyone at the table)
			Tables.Send(s, GameHandlers.Ctrl(game, Slots.PRT_UPDATE_FEVER).Byte(st.Seat).Byte(st.Bell).Byte(st.Star));
			if (bonus)
				st.Bell = 0;
			if (scatter)
				st.Star = 0;
			GameHandlers.FeedJackpot(s, game, stake);
		}

		// i32 column → u8 seat, i32 column
		private static void OnStopColumn(Session s, Request r, int game)
		{
			int column = r.ReadInt();
			s.Send(GameHandlers.Ctrl(game, Slots.PRT_STOP_COLUMN).Byte(GameHandlers.State<State>(s).Seat).Int(column));
		}
	}
}
