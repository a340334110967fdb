// Stand-in for the game server: pachislot replies.
namespace GameServer
{
	/// <summary>
	/// Pachislot (cs_net_sender_pachiSlot → cs_pachiSlot_control): table info, sit down, a spin
	/// that plays the plain state with no prize, the spin finish and the idle that lets the next
	/// spin go.
	/// </summary>
	public static class Pachislot
	{
		public const int GAME = 12;

		// Commands (src/cs_net_sender_pachiSlot.cs)
		public const int CMD_ACTION = 1;
		public const int CMD_SPIN = 2;
		public const int CMD_LEAVE = 4;

		// Replies (cs_pachiSlot_control.initNetPachiSlotCallbackFunctions)
		public const int PRT_INIT_INFO = 1;
		public const int PRT_REQUIRE = 2;
		public const int PRT_SPIN = 3;
		public const int PRT_FINISH_SPIN = 4;
		public const int PRT_IDLE = 7;

		// Actions (src/DefPachiSlot.cs PACHISLOT_ACT_TYPE_*)
		public const int ACT_JOIN_GAME = 1;
		public const int ACT_SITDOWN = 2;
		public const int ACT_STAND_UP = 3;
		public const int ACT_FINISH_SPIN = 4;
		public const int ACT_REQUEST_NEXT_STATE = 9;

		public const int REQ_SITDOWN = 1;
		public const int REQ_STANDUP = 2;
		/// <summary>The plain state of a spin (cs_pachiSlot_control: 1 normal).</summary>
		public const int STATE_NORMAL = 1;
		public static readonly uint[] BETS = { 1, 2, 3 };

		private sealed class State
		{
			public int Seat;
			public uint Bet = 1;
		}

		public static void Register(Server server)
		{
			GameHandlers.On(server, GAME, CMD_ACTION, OnAction);
			GameHandlers.On(server, GAME, CMD_SPIN, OnSpin);
			GameHandlers.On(server, GAME, CMD_LEAVE, (s, r) =>
				s.Send(Require(REQ_STANDUP, (int)s.NetId, GameHandlers.State<State>(s).Seat)));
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
				case ACT_JOIN_GAME:
				{
					// u8 layout type, u8 bet count, 5 × u32 seat net ids (all free), the bets
					Reply m = GameHandlers.Ctrl(GAME, PRT_INIT_INFO).Byte(0).Byte(BETS.Length);
					for (int i = 0; i < 5; i++)
						m.UInt(0);
					foreach (uint bet in BETS)
						m.UInt(bet);
					s.Send(m);
					break;
				}
				case ACT_SITDOWN:
					st.Seat = a >= 0 && a < 5 ? a : 0;
					s.Send(Require(REQ_SITDOWN, (int)s.NetId, st.Seat));
					break;
				case ACT_STAND_UP:
					s.Send(Require(REQ_STANDUP, (int)s.NetId, st.Seat));
					break;
				case ACT_FINISH_SPIN:
					// u8 seat, u8 show event, u16 multiple, u16 lines, u16 bet level, u16 time index
					s.Send(GameHandlers.Ctrl(GAME, PRT_FINISH_SPIN).Byte(st.Seat).Byte(0)
						.Short(0).Short(1).Short((int)st.Bet).Short(0));
					SendIdle(s, st);
					break;
				case ACT_REQUEST_NEXT_STATE:
					SendIdle(s, st);
					break;
			}
		}

		// u8 seat, u8 cast type, u8 remove, i32 action done
		private static void SendIdle(Session s, State st)
		{
			s.Send(GameHandlers.Ctrl(GAME, PRT_IDLE).Byte(st.Seat).Byte(0).Byte(0).Int(1));
		}

		/// <summary>
		/// u32 bet, u8 auto → u8 seat, u32 game id, u8 lines, u8 bet level, u8 state count,
		/// per state (u8 state, f64 money, i32 next index), u8 card.
		/// </summary>
		private static void OnSpin(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			st.Bet = r.ReadUInt();
			s.Send(GameHandlers.Ctrl(GAME, PRT_SPIN).Byte(st.Seat).UInt(GAME).Byte(1).Byte((int)st.Bet)
				.Byte(1).Byte(STATE_NORMAL).Double(0).Int(STATE_NORMAL + 1)
				.Byte(GameHandlers.Next(s, 0, 5)));
		}
	}
}
