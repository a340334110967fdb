// Stand-in for the game server: the tournament's lucky star.
namespace GameServer
{
	/// <summary>
	/// The lucky star (client action 61): a = 1 asks its state (REQUIRE TLUCKYSTAR_NOTIFY: the
	/// state), a = 0 its info (TLUCKYSTAR_INFO: u8 state, u32 seconds its bonus has left). The star
	/// opens at the session's first tournament spin (Open) and its bonus counts down LUCKY_STAR_SEC,
	/// then it is closed.
	/// </summary>
	public static class LuckyStar
	{
		// Client action type (src/E_TournamentClientAction.cs): a = 0 info (E_Tournament_testgame.check), 1 state
		public const int ACT_LUCKY_STAR = 61;
		public const int LUCKY_STAR_INFO = 0;
		public const int LUCKY_STAR_STATE = 1;

		// Reply (ProtocolRecv) and REQUIRE code (DefReqType.REQ_TYPE_TLUCKYSTAR_NOTIFY)
		public const int PRT_TLUCKYSTAR_INFO = 145;
		public const int REQ_TLUCKYSTAR_NOTIFY = 42;

		/// <summary>DefTournamentData's states: 0 closed, 2 counting down (the star's bonus running), 3 time up.</summary>
		public const int STATE_CLOSED = 0;
		public const int STATE_COUNTING = 2;
		public const int LUCKY_STAR_SEC = 600;

		/// <summary>When the session's star opened (null: not yet).</summary>
		private sealed class State
		{
			public System.DateTime? Opened;
		}

		/// <summary>A tournament spin: the session's star opens, once.</summary>
		public static void Open(Session s)
		{
			State st = GameHandlers.State<State>(s);
			if (st.Opened == null)
				st.Opened = System.DateTime.UtcNow;
		}

		/// <summary>The seconds the session's star's bonus has left (0: it holds none).</summary>
		public static int Left(Session s)
		{
			System.DateTime? opened = GameHandlers.State<State>(s).Opened;
			return opened == null ? 0 : System.Math.Max(0, LUCKY_STAR_SEC - (int)(System.DateTime.UtcNow - opened.Value).TotalSeconds);
		}

		public static void Register(Server server)
		{
			server.ClientActions[ACT_LUCKY_STAR] = (s, a, b) =>
			{
				int left = Left(s);
				int state = left > 0 ? STATE_COUNTING : STATE_CLOSED;
				if (a == LUCKY_STAR_STATE)
					s.SendRequire(REQ_TLUCKYSTAR_NOTIFY, state, 0);
				else if (a == LUCKY_STAR_INFO)
					s.Send(new Reply(PRT_TLUCKYSTAR_INFO).Byte(state).UInt((uint)left));
			};
		}
	}
}
