// Stand-in for the game server: Little Mary (Mario) replies.
namespace GameServer
{
	/// <summary>
	/// Little Mary (cs_net_sender_mario → cs_mario_control): table info, sit down, a spin whose
	/// light stops on a seeded random lamp (its stakes, the bet times the nine stakes, taken from the
	/// coins; a stake over them refused), paid at the light's end (the stake on the lamp's icon
	/// times its odds times the bet; icons past the nine stakes pay nothing), and the gamble
	/// open/select/get/end on that win (the win staked again, the bank paid).
	/// </summary>
	public static class Mario
	{
		public const int GAME = 7;

		// Commands (src/ProtocolMarioController.cs GAMECMD_MARIO_*)
		public const int CMD_REQ_INIT_INFO = 1;
		public const int CMD_TRY_SIT_DOWN = 2;
		public const int CMD_TRY_STAND_UP = 3;
		public const int CMD_ON_SPIN = 4;
		public const int CMD_ON_SPIN_END = 5;
		public const int CMD_ON_GAMBLE_OPEN = 6;
		public const int CMD_ON_GAMBLE_SELECT = 7;
		public const int CMD_ON_GAMBLE_GET = 8;
		public const int CMD_ON_GAMBLE_END = 9;
		public const int CMD_ON_BIG_WIN_END = 10;

		// Replies (GAMEPRT_MARIO_*)
		public const int PRT_INFO_INIT = 1;
		public const int PRT_STATE_WAIT = 3;
		public const int PRT_SIT_DOWN = 4;
		public const int PRT_STAND_UP = 5;
		public const int PRT_SPIN_NOTHING = 7;
		public const int PRT_SPIN_END = 11;
		public const int PRT_GAMBLE_OPEN = 12;
		public const int PRT_GAMBLE_RESULT = 13;
		public const int PRT_GAMBLE_END = 14;
		public const int PRT_GET_MONEY = 15;
		// the others at the table: u32 net id, then as the player's own
		public const int PRT_OTHER_SIT_DOWN = 16;
		public const int PRT_OTHER_STAND_UP = 17;
		public const int PRT_OTHER_SPIN_NOTHING = 19;
		public const int PRT_OTHER_GET_MONEY = 25;

		public const int LAMPS = 24;
		public const int ODDS = 11;
		// The bets of betsetting.xml's Little Mary rows (the client plays only bets it has settings for).
		public static readonly uint[] BETS = { 100, 500, 1000 };

		/// <summary>Whether the next gamble wins (one gamble; the seeded draw decides otherwise).</summary>
		public static bool? NextGambleWins;

		/// <summary>The lamp the next spin's light stops on (one spin; the seeded draw decides otherwise).</summary>
		public static int? NextLamp;

		private sealed class State
		{
			public int Seat;
			public double Bank;
			public double Win;
		}

		public static void Register(Server server)
		{
			GameHandlers.On(server, GAME, CMD_REQ_INIT_INFO, OnInitInfo);
			GameHandlers.On(server, GAME, CMD_TRY_SIT_DOWN, OnSitDown);
			GameHandlers.On(server, GAME, CMD_TRY_STAND_UP, (s, r) => { s.Send(GameHandlers.Ctrl(GAME, PRT_STAND_UP)); Tables.Leave(s); });
			GameHandlers.On(server, GAME, CMD_ON_SPIN, OnSpin);
			GameHandlers.On(server, GAME, CMD_ON_SPIN_END, OnSpinEnd);
			GameHandlers.On(server, GAME, CMD_ON_GAMBLE_OPEN, OnGambleOpen);
			GameHandlers.On(server, GAME, CMD_ON_GAMBLE_SELECT, OnGambleSelect);
			GameHandlers.On(server, GAME, CMD_ON_GAMBLE_GET, OnGambleGet);
			GameHandlers.On(server, GAME, CMD_ON_GAMBLE_END, (s, r) => s.Send(GameHandlers.Ctrl(GAME, PRT_GAMBLE_END)));
			GameHandlers.On(server, GAME, CMD_ON_BIG_WIN_END, (s, r) => s.Send(GameHandlers.Ctrl(GAME, PRT_STATE_WAIT)));
		}

		/// <summary>
		/// u8 bet count, u8 layout type, 5 × u32 seat net ids (the seats others at the table hold), 5 × 3
		/// light bytes, 24 lamp icons, 11 × u16 odds, u32 bet limit, the bets.
		/// </summary>
		private static void OnInitInfo(Session s, Request r)
		{
			Tables.Join(s, seat => GameHandlers.Ctrl(GAME, PRT_OTHER_STAND_UP).UInt(s.NetId).Byte(seat));
			Reply m = GameHandlers.Ctrl(GAME, PRT_INFO_INIT).Byte(BETS.Length).Byte(0);
			foreach (uint seat in Tables.Seats(s, 5))
				m.UInt(seat);
			for (int i = 0; i < 5 * 3; i++)
				m.Byte(0);
			for (int i = 0; i < LAMPS; i++)
				m.Byte(i % ODDS);
			for (int i = 0; i < ODDS; i++)
				m.Short((i + 1) * 2);
			m.UInt(BETS[BETS.Length - 1]);
			foreach (uint bet in BETS)
				m.UInt(bet);
			s.Send(m);
		}

		// u8 seat
		private static void OnSitDown(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			st.Seat = Tables.Sit(s, r.ReadByte(), 5);
			s.Send(GameHandlers.Ctrl(GAME, PRT_SIT_DOWN).Byte(st.Seat));
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_OTHER_SIT_DOWN).UInt(s.NetId).Byte(st.Seat), true);
		}

		/// <summary>
		/// u32 bet, 9 line bytes, u8 auto → SPIN_NOTHING (u8 lamp, u8 odds type, u16 show seed,
		/// 3 slot icons), the others at the table OTHER_SPIN_NOTHING (u32 net id, the same). The lamp's
		/// icon (OnInitInfo: lamp % ODDS) pays its stake × its odds × the bet.
		/// </summary>
		private static void OnSpin(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			uint bet = r.ReadUInt();
			int[] stakes = new int[9];
			int staked = 0;
			for (int i = 0; i < 9; i++)
				staked += stakes[i] = r.ReadByte();
			if (!Coins.Take(s, (double)bet * staked))
			{
				st.Win = 0;
				Coins.Send(s);
				s.Send(GameHandlers.Ctrl(GAME, PRT_STATE_WAIT));
				return;
			}
			int lamp = NextLamp ?? GameHandlers.Next(s, 0, LAMPS), icon = lamp % ODDS;
			NextLamp = null;
			st.Win = icon < stakes.Length ? (double)bet * stakes[icon] * (icon + 1) * 2 : 0;
			int seed = GameHandlers.Next(s, 0, 0x8000);
			byte[] icons = new byte[3];
			for (int i = 0; i < 3; i++)
				icons[i] = (byte)GameHandlers.Next(s, 0, 8);
			s.Send(GameHandlers.Ctrl(GAME, PRT_SPIN_NOTHING).Byte(lamp).Byte(0).Short(seed).Bytes(icons));
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_OTHER_SPIN_NOTHING).UInt(s.NetId).Byte(lamp).Byte(0).Short(seed).Bytes(icons), true);
		}

		// u8 stop lamp, u8 left odds, u8 right odds → GET_MONEY (f64 win, u8 big-win page), the others
		// OTHER_GET_MONEY (u32 net id, u8, u8 big-win page, f64 win), then SPIN_END (u8 can gamble: a win, u8 flag)
		private static void OnSpinEnd(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			st.Bank = st.Win;
			s.Send(GameHandlers.Ctrl(GAME, PRT_GET_MONEY).Double(st.Win).Byte(0));
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_OTHER_GET_MONEY).UInt(s.NetId).Byte(0).Byte(0).Double(st.Win), true);
			Coins.Pay(s, st.Win);
			st.Win = 0;
			s.Send(GameHandlers.Ctrl(GAME, PRT_SPIN_END).Byte(st.Bank > 0 ? 1 : 0).Byte(0));
		}

		// → f64 the win the gamble stakes
		private static void OnGambleOpen(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			Coins.Pay(s, -st.Bank);
			s.Send(GameHandlers.Ctrl(GAME, PRT_GAMBLE_OPEN).Double(st.Bank));
		}

		// u8 item, f64 money (the client sends 0) → u8 result code (2 lost, 3 won), f64 the bank
		private static void OnGambleSelect(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadByte();
			bool win = NextGambleWins ?? GameHandlers.Next(s, 0, 2) == 1;
			NextGambleWins = null;
			st.Bank = win ? st.Bank * 2 : 0;
			s.Send(GameHandlers.Ctrl(GAME, PRT_GAMBLE_RESULT).Byte(win ? 3 : 2).Double(st.Bank));
		}

		// f64 money → f64 the bank paid, u8 page
		private static void OnGambleGet(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadDouble();
			s.Send(GameHandlers.Ctrl(GAME, PRT_GET_MONEY).Double(st.Bank).Byte(0));
			Coins.Pay(s, st.Bank);
			st.Bank = 0;
		}
	}
}
