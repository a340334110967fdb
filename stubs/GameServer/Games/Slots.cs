// Stand-in for the game server: slots, classic slots and nine-square replies.
namespace GameServer
{
	/// <summary>
	/// The slot family of packet 18 (cs_net_sender_slots → cs_game_control, cs_classic_control,
	/// cs_nineSquare_control): join, sit down, spin and fast spin with reels, a line win, a bonus
	/// game and a free-spin game drawn by the seeded random at plain rates (or as Next says), the
	/// stake taken from the player's coins (a stake over them refused) and the win paid, the next state (bonus game, free-spin game, gamble decision or idle),
	/// gamble, bonus collect/leave, the free spins a free-spin game asks for, and the nine-square
	/// stop column.
	/// </summary>
	public static class Slots
	{
		// Game ids of the family (src/cs_device_def.cs DefGameID): slots, match3, payline mag, match4,
		// classic (nine-square and Sherlock: NineSquare.cs).
		public static readonly int[] GAMES = { 3, 10, 13, 17, 14 };
		public const int CLASSIC = 14;
		public const int DIAMOND_STARDUST = 17;    // a 4×4 board
		public const int NINE_SQUARE = 8;
		public const int SHERLOCK = 19;

		// Commands (src/Protocol_Slot_Client.cs ProtocolSlotsSend)
		public const int CMD_ACTION = 1;
		public const int CMD_SPIN = 2;
		public const int CMD_BONUS_COLLECT = 3;
		public const int CMD_BONUS_LEAVE = 4;
		public const int CMD_BONUS_INFO = 5;
		public const int CMD_STOP_COLUMN = 6;
		public const int CMD_SPIN_FAST = 7;
		public const int CMD_SELECT_FREE_SPIN = 9;

		// Replies (ProtocolSlotsRecv)
		public const int PRT_JOIN_GAME_RESPONSE = 1;
		public const int PRT_REQUIRE = 2;
		public const int PRT_SPIN = 3;
		public const int PRT_FREE_SPIN = 4;
		public const int PRT_IDLE = 6;
		public const int PRT_ENTER_GAMBLE = 8;
		public const int PRT_GAMBLE = 9;
		public const int PRT_COLLECT_GAMBLE_BANK = 10;
		public const int PRT_FREE_SPIN_END = 11;
		public const int PRT_STOP_COLUMN = 14;
		public const int PRT_UPDATE_FEVER = 15;
		public const int PRT_SPIN_FAST = 16;
		public const int PRT_BONUS_GAME = 5;
		public const int PRT_GAMBLE_DECISION = 7;
		public const int PRT_FREE_SPIN_GAME = 22;

		// The player's data update (src/ProtocolController.cs PRT_UPDATE_DATA; type 0 = money).
		public const int PRT_UPDATE_DATA = 20;
		public const int UPDATE_MONEY = 0;

		/// <summary>What a spin draws besides its reels: a line win, a bonus game, a free-spin game.</summary>
		public sealed class Outcome
		{
			public double Win;
			public bool Bonus;
			/// <summary>The bonus game's story (1..9), sent with the bonus game: the board's prize it lights.</summary>
			public int Story;
			public bool Scatter;
		}

		/// <summary>The outcome the next spin draws (one spin, then back to the seeded draw); set by a test.</summary>
		public static Outcome Next;

		/// <summary>The plain rates of the seeded draw: one spin in WIN_ODDS wins, one in BONUS_ODDS and one in SCATTER_ODDS brings the game.</summary>
		public const int WIN_ODDS = 4;
		public const int BONUS_ODDS = 15;
		public const int SCATTER_ODDS = 15;
		/// <summary>A line win pays the stake times one of these (25: a big win).</summary>
		public static readonly int[] WIN_TIMES = { 2, 2, 3, 5, 5, 10, 25 };
		/// <summary>Slot 1's bonus board scores (per line bet) when its message's two jackpot fields are 0 (src/cs_BonusReward7Bar.cs).</summary>
		public const int BONUS_SCORE_MIN = 100, BONUS_SCORE_MAX = 500;

		/// <summary>Whether the next gamble wins (one gamble; the seeded draw decides otherwise).</summary>
		public static bool? NextGambleWins;

		/// <summary>The symbols of the last board a spin drew (as sent, 1-based).</summary>
		public static int[] LastBoard;

		// Actions (src/DefSlot.cs SLOTS_ACT_TYPE_*)
		public const int ACT_BUYIN_AND_SITDOWN = 1;
		public const int ACT_JOIN_GAME = 2;
		public const int ACT_STAND_UP = 3;
		public const int ACT_FINISH_SPIN = 4;
		public const int ACT_FINISH_FREE_SPIN = 5;
		public const int ACT_ENTER_GAMBLE = 6;
		public const int ACT_GAMBLE = 7;
		public const int ACT_COLLECT_GAMBLE_BANK = 8;
		public const int ACT_REQUEST_NEXT_STATE = 9;
		public const int ACT_BUY_PLAYBET = 10;
		public const int ACT_FINISH_BONUS_GAME = 12;
		public const int ACT_FINISH_FREE_BONUS_GAME = 13;
		public const int ACT_UPDATE_TRIGGER_SYMBOL_COUNT = 14;

		// Require codes (DefSlot.SLOTS_REQ_TYPE_*)
		public const int REQ_PLAYER_SIT_DOWN = 1;
		public const int REQ_PLAYER_STAND_UP = 2;
		public const int REQ_BONUS_END = 3;
		public const int REQ_BUY_PLAYBET_RESPONSE = 4;

		// The bets of every game's rows in data/patch betsetting.xml (the client plays only bets it has settings for).
		public static readonly uint[] BETS = { 100, 500, 1000 };

		private sealed class State
		{
			public int Seat;
			public uint Bet = 1;
			public int Line = 1;
			public int Mul = 1;
			public double LastWin;
			public double GambleBank;
			public int FreeLeft;
			public int FreeMultiple = 1;
			public double FreeTotal;
			public bool PendingBonus;
			public double BonusWin;
			public int Story;
			public bool PendingScatter;
			public bool BonusOpen;
			public bool InFreeSpins;
			public bool FoundFull;
		}

		public static void Register(Server server)
		{
			foreach (int game in GAMES)
			{
				int g = game;
				GameHandlers.On(server, g, CMD_ACTION, (s, r) => OnAction(s, r, TableGame(s, g)));
				GameHandlers.On(server, g, CMD_SPIN, (s, r) => OnSpin(s, r, TableGame(s, g), false));
				GameHandlers.On(server, g, CMD_SPIN_FAST, (s, r) => OnSpin(s, r, TableGame(s, g), true));
				GameHandlers.On(server, g, CMD_BONUS_COLLECT, (s, r) => OnBonusEnd(s, r, TableGame(s, g)));
				GameHandlers.On(server, g, CMD_BONUS_LEAVE, (s, r) => OnBonusEnd(s, r, TableGame(s, g)));
				GameHandlers.On(server, g, CMD_BONUS_INFO, (s, r) => { });
				GameHandlers.On(server, g, CMD_STOP_COLUMN, (s, r) => OnStopColumn(s, r, TableGame(s, g)));
				GameHandlers.On(server, g, CMD_SELECT_FREE_SPIN, (s, r) => OnSelectFreeSpin(s, r, TableGame(s, g)));
			}
		}

		/// <summary>The game id the client reads the replies by: its table's game, else the request's.</summary>
		private static int TableGame(Session s, int game)
		{
			return s.GameId != 0 ? s.GameId : game;
		}

		private static bool IsNineSquare(int game) { return game == NINE_SQUARE || game == SHERLOCK; }

		// Medusa (79) and Italian Cuisine (71) deal 20 start symbols, Poseidon (82) 18
		private static int SymbolCount(Session s, int game)
		{
			int bet = s.PlayAreaId & 0xFF;
			return game == CLASSIC || IsNineSquare(game) ? 9 : game == DIAMOND_STARDUST ? 16 : bet == 71 || bet == 79 ? 20 : bet == 82 ? 18 : 15;
		}

		private static int SymbolKinds(int game) { return game == CLASSIC || IsNineSquare(game) ? 7 : 10; }

		// i16 type, i32 a, i32 b
		private static void OnAction(Session s, Request r, int game)
		{
			int type = r.ReadShort();
			int a = r.ReadInt();
			r.ReadInt();
			State st = GameHandlers.State<State>(s);
			switch (type)
			{
				case ACT_JOIN_GAME:
					Tables.Join(s, seat => Require(game, REQ_PLAYER_STAND_UP, (int)s.NetId, seat));
					SendJoin(s, game);
					break;
				case ACT_BUYIN_AND_SITDOWN:
					st.Seat = Tables.Sit(s, a, 5);
					Tables.Send(s, Require(game, REQ_PLAYER_SIT_DOWN, (int)s.NetId, st.Seat));
					break;
				case ACT_STAND_UP:
					s.Send(Require(game, REQ_PLAYER_STAND_UP, (int)s.NetId, st.Seat));
					Tables.Leave(s);
					break;
				case ACT_FINISH_SPIN:
					// Slots ask for the next state (9) once the spin's show is over, a free spin's too
					// (after its finish, 5); nine-square goes on at once.
					if (IsNineSquare(game))
						SendIdle(s, game, st);
					break;
				case ACT_REQUEST_NEXT_STATE:
				case ACT_FINISH_BONUS_GAME:
				case ACT_FINISH_FREE_BONUS_GAME:
					SendNextState(s, game, st);
					break;
				case ACT_ENTER_GAMBLE:
					s.Send(GameHandlers.Ctrl(game, PRT_ENTER_GAMBLE).Byte(st.Seat).Double(st.GambleBank));
					break;
				case ACT_GAMBLE:
				{
					bool win = NextGambleWins ?? GameHandlers.Next(s, 0, 2) == 1;
					NextGambleWins = null;
					Coins.Add(s, -st.GambleBank);
					st.GambleBank = win ? st.GambleBank * 2 : 0;
					Coins.Add(s, st.GambleBank);
					s.Send(GameHandlers.Ctrl(game, PRT_GAMBLE).Byte(st.Seat).Byte(win ? 1 : 0).Byte(0).Double(st.GambleBank));
					Coins.Send(s);
					break;
				}
				case ACT_COLLECT_GAMBLE_BANK:
					s.Send(GameHandlers.Ctrl(game, PRT_COLLECT_GAMBLE_BANK).Byte(st.Seat).Double(st.GambleBank));
					st.GambleBank = 0;
					st.LastWin = 0;
					SendIdle(s, game, st);
					break;
				case ACT_BUY_PLAYBET:
					s.Send(Require(game, REQ_BUY_PLAYBET_RESPONSE, a, 0));
					break;
				case ACT_UPDATE_TRIGGER_SYMBOL_COUNT:
					s.Send(GameHandlers.Ctrl(game, PRT_UPDATE_FEVER).Byte(st.Seat).Byte(0).Byte(0));
					break;
			}
		}

		private static Reply Require(int game, int code, int a, int b)
		{
			return GameHandlers.Ctrl(game, PRT_REQUIRE).Short(code).Int(a).Int(b);
		}

		/// <summary>
		/// u8 bet size (classic: slot id), u8 bet count, 5 × u32 seat net ids (the seats others at the table hold;
		/// all taken at the first join of a session of an account the settings name in full_tables), the bets, u8 machine count (one a seat), per machine
		/// u8 layout size + symbols; nine-square then adds per machine u8 star, u8 bell.
		/// </summary>
		private static void SendJoin(Session s, int game)
		{
			Reply m = GameHandlers.Ctrl(game, PRT_JOIN_GAME_RESPONSE).Byte(BETS.Length).Byte(BETS.Length);
			State st = GameHandlers.State<State>(s);
			bool full = !st.FoundFull && s.Server.Listed("full_tables", s.Account);
			st.FoundFull = true;
			uint[] seats = Tables.Seats(s, 5);
			for (int i = 0; i < 5; i++)
				m.UInt(full ? s.Server.NewNetId() : seats[i]);
			foreach (uint bet in BETS)
				m.UInt(bet);
			m.Byte(5);
			for (int i = 0; i < 5; i++)
				AddSymbols(s, m, game);
			if (IsNineSquare(game))
				for (int i = 0; i < 5; i++)
					m.Byte(0).Byte(0);
			s.Send(m);
		}

		/// <summary>u8 count, the symbols; a winning board shows one symbol on line 1 (plates 0, 3, 6).</summary>
		private static int[] AddSymbols(Session s, Reply m, int game, bool lineWon = false)
		{
			int n = SymbolCount(s, game);
			int[] board = new int[n];
			for (int i = 0; i < n; i++)
				board[i] = GameHandlers.Next(s, 1, SymbolKinds(game) + 1);
			if (lineWon)
				board[3] = board[6] = board[0];
			m.Byte(n);
			foreach (int symbol in board)
				m.Byte(symbol);
			return board;
		}

		/// <summary>
		/// The seeded draw of a spin: a line win, a bonus game (its prize) and a free-spin game, each at
		/// its plain rate where the machine's data give that game (a free spin draws only a line win).
		/// </summary>
		private static Outcome Draw(Session s, double stake, bool games)
		{
			Outcome o = new Outcome();
			if (GameHandlers.Next(s, 0, WIN_ODDS) == 0)
				o.Win = stake * WIN_TIMES[GameHandlers.Next(s, 0, WIN_TIMES.Length)];
			if (!games)
				return o;
			if (Gives(s, "bonus") && GameHandlers.Next(s, 0, BONUS_ODDS) == 0)
			{
				o.Bonus = true;
				o.Story = GameHandlers.Next(s, 1, 10);
			}
			o.Scatter = Gives(s, "scatter") && GameHandlers.Next(s, 0, SCATTER_ODDS) == 0;
			return o;
		}

		/// <summary>Whether the machine's row of slots.xml (by its bet id) gives it the game ("bonus", "scatter").</summary>
		private static bool Gives(Session s, string game)
		{
			foreach (System.Xml.XmlElement row in PlayerReplies.Rows(s.Server, "common/setting/slots.xml", "slot"))
				if (row.GetAttribute("bet") == (s.PlayAreaId & 0xFF).ToString())
					return row.GetAttribute(game) == "1";
			return false;
		}

		// u8 lines, u32 bet, u8 bet multiple, u8 auto [, u8 fast]: the fast-spin command carries
		// whether the reels run fast
		private static void OnSpin(Session s, Request r, int game, bool fastCmd)
		{
			State st = GameHandlers.State<State>(s);
			st.Line = r.ReadByte();
			st.Bet = r.ReadUInt();
			st.Mul = r.ReadByte();
			r.ReadByte();
			bool fast = fastCmd && r.ReadByte() != 0;
			Reply m = GameHandlers.Ctrl(game, fast ? PRT_SPIN_FAST : PRT_SPIN).Byte(st.Seat);
			double stake = (double)st.Bet * st.Line * st.Mul;
			// a stake over the player's coins is refused: no spin, the player stays idle with the coins it has
			if (!Coins.Take(s, stake))
			{
				Coins.Send(s);
				SendIdle(s, game, st);
				GameHandlers.FeedJackpot(s, game, 0);
				return;
			}
			AddSpinResult(s, m, game, st, stake);
			Coins.Add(s, st.LastWin);
			Tables.Send(s, m);
			Coins.Send(s);
			Tournament.OnSpin(s, stake);
			PlayerReplies.OnSpinPlayed(s, stake);
			GameHandlers.FeedJackpot(s, game, stake);
		}

		/// <summary>
		/// After a spin's show: in a free-spin round its next free spin, or its end (u8 seat, i32 multiple,
		/// f64 total win); the bonus game (u8 seat, u32 bet, u8 multiple, f64 win, u8 story,
		/// i32 jackpot type, i32 jackpot bet), the free-spin game (u8 seat), the gamble decision
		/// after a win (u8 seat), else idle.
		/// </summary>
		private static void SendNextState(Session s, int game, State st)
		{
			if (st.InFreeSpins && st.FreeLeft > 0)
				SendFreeSpin(s, game, st);
			else if (st.InFreeSpins)
			{
				st.InFreeSpins = false;
				st.LastWin = 0;
				s.Send(GameHandlers.Ctrl(game, PRT_FREE_SPIN_END).Byte(st.Seat).Int(st.FreeMultiple).Double(st.FreeTotal));
			}
			else if (st.PendingBonus)
			{
				st.PendingBonus = false;
				st.BonusOpen = true;
				s.Send(GameHandlers.Ctrl(game, PRT_BONUS_GAME).Byte(st.Seat).UInt(st.Bet).Byte(st.Mul).Double(st.BonusWin).Byte(st.Story).Int(0).Int(0));
			}
			else if (st.PendingScatter)
			{
				st.PendingScatter = false;
				s.Send(GameHandlers.Ctrl(game, PRT_FREE_SPIN_GAME).Byte(st.Seat));
			}
			else if (st.LastWin > 0 && !st.InFreeSpins)
			{
				st.GambleBank = st.LastWin;
				st.LastWin = 0;
				s.Send(GameHandlers.Ctrl(game, PRT_GAMBLE_DECISION).Byte(st.Seat));
			}
			else
				SendIdle(s, game, st);
		}

		/// <summary>
		/// The spin result every slot control reads: u32 bet, u8 lines, u8 multiple, the board,
		/// f64 line win, u8 special event, u8 bonus, u8 scatter, u8 win lines, u32 VIP show,
		/// u8 amount pay count, u8 show types, then the game's own tail.
		/// </summary>
		private static void AddSpinResult(Session s, Reply m, int game, State st, double stake)
		{
			Outcome o = Next ?? Draw(s, stake, !st.InFreeSpins);
			Next = null;
			if (o.Bonus && o.Win == 0)
				o.Win = stake * WIN_TIMES[0];     // the bonus comes with its line's win
			st.LastWin = o.Win * (st.InFreeSpins ? st.FreeMultiple : 1);     // a free spin's win times the pick's multiplier
			Social.OnQuestWin(s, st.LastWin);
			st.PendingBonus = o.Bonus;
			st.Story = o.Story;
			st.BonusWin = BonusScore(o.Story) * st.Bet;
			st.PendingScatter = o.Scatter;
			m.UInt(st.Bet).Byte(st.Line).Byte(st.Mul);
			LastBoard = AddSymbols(s, m, game, o.Win > 0);
			// A win is paid on line 1 by the symbols of the first three reels' top row (plates 0, 3, 6).
			m.Double(st.LastWin).Byte(0).Byte(o.Bonus ? 1 : 0).Byte(o.Scatter ? 1 : 0).Byte(o.Win > 0 ? 1 : 0);
			if (o.Win > 0)
				m.Byte(1).Byte(LastBoard[0]).Byte(3).Byte(0).Byte(3).Byte(6);    // line 1, its symbol, plates 0, 3, 6
			// u8 level, u8 count, the plates showing the symbol
			if (o.Bonus)
				m.Byte(1).Byte(3).Byte(1).Byte(4).Byte(7);
			if (o.Scatter)
				m.Byte(3).Byte(3).Byte(2).Byte(5).Byte(8);
			m.UInt(0).Byte(0).Byte(0);
			if (game == 13)
				m.Bytes(new byte[8]).Int(0).Int(0).Double(st.LastWin);   // multiplier, start, steps, original win (the menu's win label)
			else if (game == 17)
				m.Byte(0).Double(0).Double(0);                      // combo multiple, combo win, combo total
			else if (game == CLASSIC)
				m.Byte(0);                                          // wild win scale
			else if (IsNineSquare(game))
				m.Byte(0).Byte(0).Byte(0).Byte(0);                  // overall type, rabbit reel, star, bell
		}

		/// <summary>
		/// The board's score a story lights, per line bet, as the client counts it (cs_BonusReward7Bar:
		/// story s is item 9 - s, item i scores min + (8 - i) tenths of the range; another story item 8).
		/// </summary>
		private static double BonusScore(int story)
		{
			int item = story >= 1 && story <= 9 ? 9 - story : 8;
			return System.Math.Floor(BONUS_SCORE_MIN + (8 - item) * (BONUS_SCORE_MAX - BONUS_SCORE_MIN) / 10.0);
		}

		private static void SendIdle(Session s, int game, State st)
		{
			Reply m = GameHandlers.Ctrl(game, PRT_IDLE).Byte(st.Seat);
			if (IsNineSquare(game))
				m.Byte(0).Byte(0);                                  // star, bell
			s.Send(m);
		}

		// f64 win money: the prize collected, up to the story's prize sent with the bonus game, is paid once
		// (collect, or leave without collecting); the bonus is over and the client asks for the next state
		private static void OnBonusEnd(Session s, Request r, int game)
		{
			double won = r.ReadDouble();
			State st = GameHandlers.State<State>(s);
			if (!st.BonusOpen)
				return;
			st.BonusOpen = false;
			st.LastWin = 0;
			won = System.Math.Min(won, st.BonusWin);
			Coins.Pay(s, won);
			Social.OnQuestWin(s, won);
			s.Send(Require(game, REQ_BONUS_END, 0, 0));
		}

		// i32 column
		private static void OnStopColumn(Session s, Request r, int game)
		{
			int column = r.ReadInt();
			s.Send(GameHandlers.Ctrl(game, PRT_STOP_COLUMN).Byte(GameHandlers.State<State>(s).Seat).Int(column));
		}

		// u8 spin times, u8 multiplier: the free spins begin
		private static void OnSelectFreeSpin(Session s, Request r, int game)
		{
			State st = GameHandlers.State<State>(s);
			st.FreeLeft = r.ReadByte();
			st.FreeMultiple = r.ReadByte();
			st.FreeTotal = 0;
			st.InFreeSpins = st.FreeLeft > 0;
			if (st.FreeLeft > 0)
				SendFreeSpin(s, game, st);
		}

		/// <summary>u8 seat, i32 free spins left after this one, u8 multiple (nine-square: type), the spin result.</summary>
		private static void SendFreeSpin(Session s, int game, State st)
		{
			st.FreeLeft--;
			Reply m = GameHandlers.Ctrl(game, PRT_FREE_SPIN).Byte(st.Seat).Int(st.FreeLeft).Byte(st.FreeMultiple);
			AddSpinResult(s, m, game, st, (double)st.Bet * st.Line * st.Mul);
			st.FreeTotal += st.LastWin;
			Coins.Add(s, st.LastWin);
			s.Send(m);
			Coins.Send(s);
		}
	}
}
