// Stand-in for the game server: rewards, purchases and tournament replies.
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The day reward (the first collect of a session counts the reward, the next collects it),
	/// the billing start (MDAP) and the coin bank after the login data, the purchase offer lists
	/// (PAYMENT) and the purchase start (MDP_CREATE; the store then answers unpaid), the
	/// tournament lobby's data (client action 41), the daily login's switch (with the activities'
	/// info) and the daily rank board.
	/// </summary>
	public static class Rewards
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_MDP_CREATE = 41;
		public const int CMD_DAILY_BOARD_GET_INFO = 141;

		// Replies (ProtocolRecv)
		public const int PRT_PAYMENT = 35;
		public const int PRT_DAY_REWARD_RESULT = 45;
		public const int PRT_GET_DAY_REWARD = 46;
		public const int PRT_MDP_CREATE = 71;
		public const int PRT_MDAP = 73;
		public const int PRT_COINBANK_DATA = 97;
		public const int PRT_TOURNAMENT_INFO = 82;
		public const int PRT_TOURNAMENT_OVERALL_RANK = 105;
		public const int PRT_TOURNAMENT_INFO_SELF = 106;
		public const int PRT_DAILY_BOARD_INFO = 245;
		public const int PRT_DAILY_BOARD_PRIZE_INFO = 246;

		// Client action types (src/NetAction.cs, src/cs_InAppPurchase_manager.cs, src/cs_ngui_tournament_lobby.cs)
		public const int ACT_COLLECT_DAY_REWARD = 2;
		public const int ACT_LUCKY_PAYMENT = 23;
		public const int ACT_PAYMENT = 37;
		public const int ACT_TOURNAMENT = 41;
		public const int ACT_COINBANK_PAYMENT = 45;
		public const int ACT_ACTIVITY_INFO = 66;

		// Offer lists: PAYMENT type, its group, and the prices (cs_InAppPurchase_manager's item lists
		// less their group's offset).
		public const int PAY_GENERAL = 1;
		public const int PAY_LUCKY = 2;
		public const int PAY_COINBANK = 4;
		public const int PAY_DAILYWHEEL = 7;
		public const int GROUP_GENERAL = 1;
		public const int GROUP_COINBANK = 200000004;
		public const int GROUP_DAILYWHEEL = 200000007;
		public static readonly int[] GENERAL_PRICES = { 6500, 3500, 1650, 879, 349, 179, 35 };
		public static readonly int[] LUCKY_PRICES = { 179 };
		public static readonly int[] COINBANK_PRICES = { 249 };
		public static readonly int[] DAILYWHEEL_PRICES = { 879, 1650, 3500 };
		/// <summary>Coins a pack gives per price unit (the buy count), and the offer's time left.</summary>
		public const int COINS_PER_PRICE = 1000;
		public const int OFFER_SEC = 24 * 60 * 60;

		// The day reward: one day in a row, no friends or club; every base counted once.
		public const int DAY_BONUS_BASE = 5000;
		public static readonly int[] DAY_EXTRA_MULTIPLY = { 5, 4, 3, 2, 2, 1, 1, 1 };

		// The tournament lobby's three tournaments (tournamentdata.xml ids), their time left.
		public const int TOURNAMENTS = 3;
		public const int TOURNAMENT_SEC = 1800;
		public const int TOURNAMENT_PERSON = 1;
		public const int NAME_SIZE = 33;

		// The coin bank (coinbank.xml theme 1): empty, filled by play up to its limit; breaking it
		// is bought (pay item 1).
		public const int COINBANK_ID = 0;
		public const int COINBANK_MAX = 1000000;
		public const int COINBANK_PAY_ITEM = 1;

		// The daily board: who has played today ranks; the prizes of the top ranks.
		public const int BOARD_PRIZE_FIRST = 1;
		public const int BOARD_PRIZE_LAST = 10;
		public const double BOARD_PRIZE = 100000;

		private sealed class State
		{
			public bool DayRewardCounted;
			public int Trades;
		}

		public static void Register(Server server)
		{
			// The billing start and the coin bank follow the login data.
			Handler startPlaying = server.Commands[Cmd.StartPlaying];
			server.Commands[Cmd.StartPlaying] = (s, r) =>
			{
				startPlaying(s, r);
				if (!s.LoggedIn)
					return;
				s.Send(new Reply(PRT_MDAP).Short(0));
				SendCoinBank(s);
			};

			server.ClientActions[ACT_COLLECT_DAY_REWARD] = OnCollectDayReward;
			server.ClientActions[ACT_PAYMENT] = (s, a, b) => SendPayment(s, PAY_GENERAL, GROUP_GENERAL, GENERAL_PRICES);
			server.ClientActions[ACT_LUCKY_PAYMENT] = (s, a, b) => SendPayment(s, PAY_LUCKY, GROUP_GENERAL, LUCKY_PRICES);
			server.ClientActions[ACT_COINBANK_PAYMENT] = (s, a, b) => SendPayment(s, PAY_COINBANK, GROUP_COINBANK, COINBANK_PRICES);
			server.Commands[CMD_MDP_CREATE] = OnMdpCreate;
			server.ClientActions[ACT_TOURNAMENT] = OnTournament;
			// The activities' info (asked on entering the lobby or a slot): the daily login is on.
			server.ClientActions[ACT_ACTIVITY_INFO] = (s, a, b) => s.SendRequire(Social.REQ_DAY_LOGIN_ENABLE, 1, 0);
			server.Commands[CMD_DAILY_BOARD_GET_INFO] = OnDailyBoard;
		}

		/// <summary>
		/// COINBANK_DATA: u8 banks, each u8 id, i32 now, i32 max, i32 seconds left, u64 now, u64
		/// max, i32 pay item, i32 multiplier, i32 flag, u8 1 = may be broken.
		/// </summary>
		private static void SendCoinBank(Session s)
		{
			byte[] max = System.BitConverter.GetBytes((ulong)COINBANK_MAX);
			s.Send(new Reply(PRT_COINBANK_DATA).Byte(1).Byte(COINBANK_ID).Int(0).Int(COINBANK_MAX).Int(0)
				.Bytes(new byte[8]).Bytes(max).Int(COINBANK_PAY_ITEM).Int(1).Int(0).Byte(1));
		}

		/// <summary>
		/// The first collect of a session answers the reward counted (DAY_REWARD_RESULT); the
		/// next one takes it (GET_DAY_REWARD).
		/// </summary>
		private static void OnCollectDayReward(Session s, int a, int b)
		{
			State st = GameHandlers.State<State>(s);
			if (st.DayRewardCounted)
			{
				s.Send(new Reply(PRT_GET_DAY_REWARD));
				return;
			}
			st.DayRewardCounted = true;
			// u8 days, friends, active friends, club level; u32 reputation; u8 the four
			// multipliers; u32 day, friend, active friend, club, reputation bases; u32 total;
			// u8 fan bonus; u32 total with the fan bonus; i32 extras count, the extras.
			const int days = 1;
			uint total = DAY_BONUS_BASE * days;
			Reply m = new Reply(PRT_DAY_REWARD_RESULT).Byte(days).Byte(0).Byte(0).Byte(0).UInt(0)
				.Byte(days).Byte(1).Byte(1).Byte(1)
				.UInt(DAY_BONUS_BASE).UInt(0).UInt(0).UInt(0).UInt(0)
				.UInt(total).Byte(0).UInt(total).Int(DAY_EXTRA_MULTIPLY.Length);
			foreach (int x in DAY_EXTRA_MULTIPLY)
				m.Int(x);
			s.Send(m);
		}

		/// <summary>
		/// PAYMENT: i32 type, i32 group, u32 seconds left, u16 background length, u16 items, each
		/// i32 id, pay event, buy type, buy count, bonus, total count, price, u8 on sale, u32
		/// check code; then the background name (none).
		/// </summary>
		public static void SendPayment(Session s, int type, int group, int[] prices)
		{
			Reply m = new Reply(PRT_PAYMENT).Int(type).Int(group).UInt(OFFER_SEC).Short(0).Short(prices.Length);
			for (int i = 0; i < prices.Length; i++)
			{
				int coins = prices[i] * COINS_PER_PRICE;
				m.Int(i + 1).Int(0).Int(12).Int(coins).Int(0).Int(coins).Int(prices[i]).Byte(0).UInt(0);
			}
			s.Send(m);
		}

		/// <summary>
		/// str product, i16 pay item, u32 price, i32 coins → MDP_CREATE: u8 0 (opened), u16
		/// length, the trade id. What the store then answers decides the purchase.
		/// </summary>
		private static void OnMdpCreate(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadString();
			int item = r.ReadShort();
			byte[] trade = Encoding.UTF8.GetBytes(string.Format("{0}-{1}-{2}", s.AccId, item, ++st.Trades));
			s.Send(new Reply(PRT_MDP_CREATE).Byte(0).Short(trade.Length).Bytes(trade));
		}

		/// <summary>
		/// a 0: the three tournaments (TOURNAMENT_INFO each: u16 tournament, u64 prize pool, i32
		/// seconds left, f64 leader's score, u8 1 = a person leads: u32 id, 33-byte name, u8 icon
		/// type, u16 icon URL length); a 1, b area (1..3): the player's place there (TOURNAMENT_INFO_SELF:
		/// u16 area, i32 rank, u8 1 person, f64 score, f64 rank, u16 name length, name); a 2: the
		/// overall ranking (TOURNAMENT_OVERALL_RANK: u8 count, each f64 score, i32 rank, used and
		/// total spins, u8 1 person, as above). Nobody has played, so the asker leads with 0.
		/// </summary>
		private static void OnTournament(Session s, int a, int b)
		{
			byte[] name = Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			switch (a)
			{
				case 0:
					for (int t = 1; t <= TOURNAMENTS; t++)
						s.Send(Person(new Reply(PRT_TOURNAMENT_INFO).Short(t).Bytes(new byte[8]).Int(TOURNAMENT_SEC).Double(0)
							.Byte(TOURNAMENT_PERSON), s, name));
					break;
				case 1:
					if (b < 1 || b > TOURNAMENTS)
						break;
					s.Send(new Reply(PRT_TOURNAMENT_INFO_SELF).Short(b).Int(1).Byte(TOURNAMENT_PERSON).Double(0).Double(1)
						.Short(name.Length).Bytes(name));
					break;
				case 2:
					s.Send(Person(new Reply(PRT_TOURNAMENT_OVERALL_RANK).Byte(1).Double(0).Int(1).Int(0).Int(0)
						.Byte(TOURNAMENT_PERSON), s, name));
					break;
			}
		}

		/// <summary>
		/// u8 day, u8 update, i16 first, i16 last rank → DAILY_BOARD_INFO: u8 state 0, i32 own
		/// rank, f64 own score, u64 own prize, u8 rows, each i32 rank, u32 account, f64 score,
		/// u16 length + nickname (the asker alone, first with 0); then DAILY_BOARD_PRIZE_INFO: u8
		/// rows, each u16 first and last rank, f64 prize.
		/// </summary>
		private static void OnDailyBoard(Session s, Request r)
		{
			r.ReadByte();
			r.ReadByte();
			int first = r.ReadShort();
			byte[] name = Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			Reply board = new Reply(PRT_DAILY_BOARD_INFO).Byte(0).Int(1).Double(0).Bytes(new byte[8]);
			if (first <= 1)
				board.Byte(1).Int(1).UInt(s.AccId).Double(0).Short(name.Length).Bytes(name);
			else
				board.Byte(0);
			s.Send(board);
			s.Send(new Reply(PRT_DAILY_BOARD_PRIZE_INFO).Byte(1).Short(BOARD_PRIZE_FIRST).Short(BOARD_PRIZE_LAST).Double(BOARD_PRIZE));
		}

		private static Reply Person(Reply m, Session s, byte[] name)
		{
			byte[] fixedName = new byte[NAME_SIZE];
			System.Array.Copy(name, fixedName, System.Math.Min(name.Length, NAME_SIZE - 1));
			return m.UInt(s.AccId).Bytes(fixedName).Byte(0).Short(0);
		}
	}
}
