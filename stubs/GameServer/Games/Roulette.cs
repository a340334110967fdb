// Stand-in for the game server: roulette replies.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// Roulette (cs_net_sender_roulette → cs_roulette_control): join the table, sit down, bets
	/// confirmed, the spin drawn by the seeded random (or as Next says; each area covering the number
	/// pays by its ratio, the stake back),
	/// clear, rebet and the next round.
	/// </summary>
	public static class Roulette
	{
		public const int GAME = 5;

		// Commands (src/ProtocolRouletteController.cs)
		public const int CMD_TEST = 1;
		public const int CMD_ACTION = 2;
		public const int CMD_BET = 3;
		public const int CMD_EXCHANGE = 4;

		// Replies
		public const int PRT_REQUIRE = 2;
		public const int PRT_JOIN_GAME = 3;
		public const int PRT_CONFIRM_BET = 4;
		public const int PRT_RESULT = 6;
		public const int PRT_NEW_ROUND = 7;
		public const int PRT_REBET = 8;
		public const int PRT_BET_CLOCK = 9;
		// The player's data update (src/ProtocolController.cs PRT_UPDATE_DATA; type 0 = money).
		public const int PRT_UPDATE_DATA = 20;
		public const int UPDATE_MONEY = 0;
		public const int BET_SEC = 30;            // under the clock's 40 seconds (cs_ngui_roulette_menu COUNT_DOWN.MAX_SEC)

		// Actions (src/DefRoulette.cs RT_ACT_TYPE_*)
		public const int ACT_CLEAR_BET = 1;
		public const int ACT_FINISH_BET = 2;
		public const int ACT_FINISH_CLEANUP = 6;
		public const int ACT_SIT_DOWN = 7;
		public const int ACT_STAND_UP = 8;
		public const int ACT_REBET = 9;
		public const int ACT_BUY_IN_AND_SIT_DOWN = 10;

		// Require codes (cs_roulette_control.initSvrRequire)
		public const int REQ_UPDATE_PLACE = 1;
		public const int REQ_UPDATE_SEAT_INFO = 2;
		public const int REQ_FINISH_BET = 3;
		public const int REQ_SPIN = 4;
		public const int REQ_CLEAR_BET = 6;
		public const int REQ_USER_LEAVE = 7;

		public const int SERVER_STATE_IDLE = 1;   // RT_SERVER_STATE_IDLE
		public const int SEATS = 6;
		public const int VIEWER = 6;
		public const int NUMBERS = 37;
		public const int AREAS = 157;
		public const int HISTORY = 10;           // cs_ngui_roulette_menu.HISTORY_NUM
		public const double BASE_CHIP = 10;

		private sealed class State
		{
			public int Place = VIEWER;
			public List<KeyValuePair<int, uint>> Bets = new List<KeyValuePair<int, uint>>();
			public List<KeyValuePair<int, uint>> LastBets = new List<KeyValuePair<int, uint>>();
			public List<int> History = new List<int>();
		}

		public static void Register(Server server)
		{
			GameHandlers.On(server, GAME, CMD_TEST, (s, r) => { });
			GameHandlers.On(server, GAME, CMD_ACTION, OnAction);
			GameHandlers.On(server, GAME, CMD_BET, OnBet);
			GameHandlers.On(server, GAME, CMD_EXCHANGE, (s, r) => { });
		}

		// i32 seconds left to bet
		private static Reply BetClock()
		{
			return GameHandlers.Ctrl(GAME, PRT_BET_CLOCK).Int(BET_SEC);
		}

		/// <summary>The straight-up bet area of a number (DefRouletteArea: 0 at 1, 00 at 2, 1..36 at 3..38).</summary>
		private static int StraightUpArea(int number)
		{
			return number == 0 ? 1 : number == 37 ? 2 : number + 2;
		}

		/// <summary>The number the next spin draws (one spin, then back to the seeded draw); set by a test.</summary>
		public static int? Next;

		public static readonly int[] RED = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

		/// <summary>
		/// Whether a bet area covers a number's straight-up area (light), as the client lights the areas
		/// (cs_ngui_roulette_menu.initBackground): splits, streets, corners, six-lines, 0-00-1-2-3 (145),
		/// columns, dozens, odd, even, red, black, 1-18, 19-36.
		/// </summary>
		private static bool Covers(int area, int light)
		{
			int n = light - 2, k;
			if (area <= 38) return light == area;
			if (area == 39) return light <= 2;
			if (area <= 72) return light == area - 37 || light == area - 34;
			if (area <= 96) { k = (area - 73) / 2 * 3 + 3 + (area + 1) % 2; return light == k || light == k + 1; }
			if (area <= 99) return new[] { new[] { 1, 3, 4 }, new[] { 1, 2, 4 }, new[] { 2, 4, 5 } }[area - 97].Contains(light);
			if (area <= 111) { k = (area - 100) * 3 + 3; return light >= k && light <= k + 2; }
			if (area <= 133) { k = (area - 112) / 2 * 3 + 3 + area % 2; return light == k || light == k + 1 || light == k + 3 || light == k + 4; }
			if (area <= 144) { k = (area - 134) * 3 + 3; return light >= k && light <= k + 5; }
			if (area == 145) return light <= 5;
			if (n < 1) return false;
			if (area <= 148) return n % 3 == (area - 145) % 3;
			if (area <= 151) return (n - 1) / 12 == area - 149;
			if (area <= 153) return n % 2 == (area - 151) % 2;
			if (area <= 155) return RED.Contains(n) == (area == 154);
			return n <= 18 == (area == 156);
		}

		/// <summary>What a winning area pays on each coin staked, its stake back included (GetWinRatio + 1).</summary>
		private static int Pays(int area)
		{
			return 1 + (area <= 38 ? 35 : area <= 96 ? 17 : area <= 111 ? 11 : area <= 133 ? 8 : area <= 144 ? 5 : area == 145 ? 6 : area <= 151 ? 2 : 1);
		}

		private static Reply Require(int code, int a, int b)
		{
			return GameHandlers.Ctrl(GAME, PRT_REQUIRE).Short(code).Int(a).Int(b);
		}

		// i16 type, i32 a, i32 b
		private static void OnAction(Session s, Request r)
		{
			int type = r.ReadShort();
			int a = r.ReadInt();
			r.ReadInt();
			State st = GameHandlers.State<State>(s);
			switch (type)
			{
				case ACT_SIT_DOWN:
					Tables.Join(s, seat => Require(REQ_USER_LEAVE, seat, 0));
					SendJoin(s, st);
					break;
				case ACT_BUY_IN_AND_SIT_DOWN:
					st.Place = Tables.Sit(s, a, SEATS);
					s.Send(Require(REQ_UPDATE_PLACE, st.Place, 0));
					Tables.Send(s, Require(REQ_UPDATE_SEAT_INFO, st.Place, (int)s.NetId));
					s.Send(BetClock());
					break;
				case ACT_STAND_UP:
					s.Send(Require(REQ_USER_LEAVE, st.Place, 0));
					Tables.Leave(s);
					st.Place = VIEWER;
					break;
				case ACT_CLEAR_BET:
					foreach (KeyValuePair<int, uint> bet in st.Bets)
						Coins.Add(s, bet.Value);
					st.Bets.Clear();
					s.Send(Require(REQ_CLEAR_BET, st.Place, 0));
					Coins.Send(s);
					break;
				case ACT_FINISH_BET:
					Spin(s, st);
					break;
				case ACT_FINISH_CLEANUP:
					SendNewRound(s, st);
					break;
				case ACT_REBET:
				{
					st.Bets = new List<KeyValuePair<int, uint>>(st.LastBets);
					Reply m = GameHandlers.Ctrl(GAME, PRT_REBET).Byte(st.Place).Byte(0).Int(st.Bets.Count);
					foreach (KeyValuePair<int, uint> bet in st.Bets)
					{
						Coins.Add(s, -bet.Value);
						m.Byte(bet.Key).UInt(bet.Value);
					}
					s.Send(m);
					Coins.Send(s);
					break;
				}
			}
		}

		/// <summary>
		/// u8 place (viewer), i32 server state, u8 game type, u32 banker net id, u8 tempo, f64 max
		/// bet, min bet, max buy-in, min buy-in, base chip, 6 × u32 seat net ids (the seats others at the table
		/// hold), i32 history count, the history bytes, oldest first (the idle state carries nothing more).
		/// </summary>
		private static void SendJoin(Session s, State st)
		{
			// The table's past results (oldest first), as many as the screen shows.
			while (st.History.Count < HISTORY)
				st.History.Insert(0, GameHandlers.Next(s, 0, NUMBERS));
			// the room's stakes as the lobby lists them (LobbyHandlers.SendTable): bets from a hundredth, buy-ins ten times the bets
			double max = LobbyHandlers.RoomMaxBet(s.Server, GAME, s.PlayAreaId & 0xFF);
			Reply m = GameHandlers.Ctrl(GAME, PRT_JOIN_GAME).Byte(VIEWER).Int(SERVER_STATE_IDLE).Byte(0).UInt(0).Byte(1)
				.Double(max).Double(max / 100).Double(max * 10).Double(max / 10).Double(BASE_CHIP);
			foreach (uint seat in Tables.Seats(s, SEATS))
				m.UInt(seat);
			m.Int(st.History.Count);
			foreach (int number in st.History)
				m.Byte(number);
			s.Send(m);
		}

		// u8 area, u32 value → u8 place, u8 area, u32 value, u8 confirmed
		private static void OnBet(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			int area = r.ReadByte();
			uint value = r.ReadUInt();
			st.Bets.Add(new KeyValuePair<int, uint>(area, value));
			Coins.Add(s, -value);
			s.Send(GameHandlers.Ctrl(GAME, PRT_CONFIRM_BET).Byte(st.Place).Byte(area).UInt(value).Byte(1));
			Coins.Send(s);
		}

		/// <summary>
		/// FINISH_BET, SPIN (the number), then RESULT: i32 number, 6 × (u8 place, f64 income),
		/// i32 win area count, the win areas.
		/// </summary>
		private static void Spin(Session s, State st)
		{
			int number = Next ?? GameHandlers.Next(s, 0, NUMBERS);
			Next = null;
			double income = 0;
			foreach (KeyValuePair<int, uint> bet in st.Bets)
				if (Covers(bet.Key, StraightUpArea(number)))
					income += (double)bet.Value * Pays(bet.Key);
			Coins.Add(s, income);
			st.History.Add(number);
			st.LastBets = new List<KeyValuePair<int, uint>>(st.Bets);
			st.Bets.Clear();
			s.Send(Require(REQ_FINISH_BET, 0, 0));
			s.Send(Require(REQ_SPIN, number, 0));
			Reply m = GameHandlers.Ctrl(GAME, PRT_RESULT).Int(number);
			for (int i = 0; i < SEATS; i++)
				m.Byte(i).Double(i == st.Place ? income : 0);
			List<int> won = Enumerable.Range(1, AREAS).Where(a => Covers(a, StraightUpArea(number))).ToList();
			m.Int(won.Count);
			foreach (int area in won)
				m.Byte(area);
			s.Send(m);
			Coins.Send(s);
		}

		// 6 × u32, u8 rebet possible
		private static void SendNewRound(Session s, State st)
		{
			Reply m = GameHandlers.Ctrl(GAME, PRT_NEW_ROUND);
			for (int i = 0; i < SEATS; i++)
				m.UInt(0);
			s.Send(m.Byte(st.LastBets.Count > 0 ? 1 : 0));
			s.Send(BetClock());
		}
	}
}
