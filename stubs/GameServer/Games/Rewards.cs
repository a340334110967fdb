// Stand-in for the game server: rewards, purchases and tournament replies.
using System.Linq;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The day reward (the first collect of a session counts the reward, the next collects it),
	/// the billing start (MDAP) and the coin bank after the login data, the purchase offer lists
	/// (PAYMENT) and the purchase start (MDP_CREATE; the store then answers unpaid), the
	/// tournament lobby's data (client action 41), the daily login's switch (with the activities'
	/// info) and the daily rank board; coins to win back, the lucky wheel, the lucky box's
	/// progress, the weekly icons promotion, the item card bag (and the own profile it is a tab
	/// of), the deep link bonus, the money rebound.
	/// </summary>
	public static class Rewards
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_MDP_CREATE = 41;
		public const int CMD_GET_URL_BONUS = 49;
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
		public const int PRT_UPDATE_DATA = 20;
		public const int PRT_GET_COINS_TO_WIN_BACK = 53;
		public const int PRT_PROMOEVENT_ACCU_INFO = 67;
		public const int PRT_ST_EVENT_DATA = 77;
		public const int PRT_ITEMCARD_LIST = 249;
		public const int PRT_LUCKY_BOX_INFO = 253;
		public const int PRT_ITEMCARD_INFO = 250;
		public const int PRT_MONEY_REBOUND_INFO = 146;

		// Client action types (src/NetAction.cs, src/cs_InAppPurchase_manager.cs, src/cs_ngui_tournament_lobby.cs)
		public const int ACT_COLLECT_DAY_REWARD = 2;
		public const int ACT_LUCKY_PAYMENT = 23;
		public const int ACT_PAYMENT = 37;
		public const int ACT_TOURNAMENT = 41;
		public const int ACT_COINBANK_PAYMENT = 45;
		public const int ACT_ACTIVITY_INFO = 66;
		public const int ACT_CHARGE = 99;
		public const int ACT_CHARGEACTIVE_COINS_GETDATA = 86;   // DefFncCtrl
		public const int ACT_TURNTABLE = 93;         // CS_OPERATION_CODE.ACTION (1 = spin)
		public const int ACT_LUCKY_BOX = 94;         // enumNetClientAction.LuckyBox (0 = progress)
		public const int ACT_PROMO = 35;             // ActivityDef.CLIENT_ACTION_KIND.SCRATCH (a 0 = info, 2 = take a reward)
		public const int ACT_CHARGEACTIVE_VIP_GETDATA = 87;    // DefFncCtrl: the promotion's window
		public const int PROMO_SUPPLY = 2;           // ActivityDef.CLIENT_ACTION_CONTENT_KIND.SCRATCH_SUPPLY
		public const int REQ_PROMOEVENT_ACCU = 20;   // DefReqType.REQ_TYPE_PROMOEVENT_ACCU (main the item, sub the coins)
		public const int ACT_ITEM_CARD = 91;         // OWN_EVENT.AVATAR_VIEW_ITEMCARD
		public const int ACT_MONEY_REBOUND = 64;     // cs_ngui_activity_money_rebound (a = the row's bit)
		public const int REQ_MONEYREBOUND_ENABLE = 47;   // DefReqType.REQ_TYPE_MONEYREBOUND_ENABLE (main 1 = on)

		// Charge kinds (src/Def.cs ChargeType) and the player's data update kinds (GameConfig.DATA_CHANGE_*).
		public const int CHARGE_RESTORE_COIN = 0;
		public const int UPDATE_MONEY = 0;
		public const int UPDATE_ITEM_CARD = 11;
		public const int REQ_FREE_MONEY = 22;        // CMD_MAIN.CMD_FREE_MONEY (main 1 = paid, sub the coins)

		// The lucky wheel (activity.xml row 0, DefBillboard.ACTIVITY_TURNTABLE_ID): its awards
		// (rule params 1-8) and the spins a player has a day.
		public const int TURNTABLE_ACTIVITY = 2;
		public static readonly int[] TURNTABLE_AWARDS = { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000 };
		public const int TURNTABLE_SPINS = 1;

		// The weekly icons promotion (activity.xml row 4): its items (cs_ngui_activity packs group *
		// 8 + item id), each needing PROMO_GOAL; item PROMO_DONE of the first group is done. A
		// done item's reward, and the time left.
		public const int PROMO_ITEMS = 8;
		public const int PROMO_GOAL = 5;
		public const int PROMO_DONE = 2;
		public const int PROMO_REWARD = 5000;
		public const int PROMO_SEC = 3 * 24 * 60 * 60;

		// The coins a deep link's bonus string gives, once a string.
		public const int URL_BONUS_COINS = 10000;

		// The lucky box (activity_list.xml row 8, luckybox.xml): the player's box level, points,
		// big wins and the event's time left.
		public const int LUCKY_BOX_LEVEL = 1;
		public const long LUCKY_BOX_POINTS = 1500;
		public const int LUCKY_BOX_BIG_WINS = 0;
		public const int LUCKY_BOX_SEC = 3600;

		// The money rebound (activity_list.xml row 6, investmentreward.xml group 1): each row's goal
		// (cash paid) and reward, the cash the player has paid, the event's time left.
		public const int REBOUND_GROUP = 1;
		public static readonly int[] REBOUND_GOALS = { 1, 2 };
		public static readonly int[] REBOUND_REWARDS = { 10000, 20000 };
		public const int REBOUND_PAID = 1;
		public const int REBOUND_SEC = 3600;

		// The item card bag: one card (itemcard.xml row 1), its id, and its time left.
		public const int ITEM_CARD_ID = 7001;
		public const int ITEM_CARD_XML = 1;
		public const int ITEM_CARD_SEC = 3600;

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
		/// <summary>The fan page's bonus on the day reward, for an account that liked the page.</summary>
		public const int FAN_BONUS = 1000;

		// The tournament lobby's three tournaments (tournamentdata.xml ids).
		public const int TOURNAMENTS = 3;
		public const int TOURNAMENT_PERSON = 1;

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
			public bool DayRewardPaid;
			public bool DayRewardLiked;
			public int Trades;
			public double WinBack;
			public bool WinBackOffered;
			public int CardInUse;
			public int TurntableAward;
			public int Spins;
			public int ReboundTaken;
			public readonly System.Collections.Generic.HashSet<int> PromoTaken = new System.Collections.Generic.HashSet<int>();
			public readonly System.Collections.Generic.HashSet<string> UrlBonuses = new System.Collections.Generic.HashSet<string>();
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
			server.ClientActions[ACT_CHARGE] = OnCharge;
			server.ClientActions[ACT_ITEM_CARD] = OnItemCard;
			server.ClientActions[ACT_MONEY_REBOUND] = OnRebound;
			server.ClientActions[ACT_CHARGEACTIVE_COINS_GETDATA] = OnTurntableData;
			server.ClientActions[ACT_TURNTABLE] = OnTurntableSpin;
			server.ClientActions[ACT_PROMO] = OnPromo;
			server.ClientActions[ACT_CHARGEACTIVE_VIP_GETDATA] = (s, a, b) => SendPromo(s, true);
			server.ClientActions[ACT_LUCKY_BOX] = (s, a, b) =>
			{
				if (a == 0)
					SendLuckyBox(s);
			};
			// The own profile, unless the players' replies answer it already.

			server.ClientActions[ACT_COLLECT_DAY_REWARD] = OnCollectDayReward;
			server.ClientActions[ACT_PAYMENT] = (s, a, b) => SendPayment(s, PAY_GENERAL, GROUP_GENERAL, GENERAL_PRICES);
			server.ClientActions[ACT_LUCKY_PAYMENT] = (s, a, b) => SendPayment(s, PAY_LUCKY, GROUP_GENERAL, LUCKY_PRICES);
			server.ClientActions[ACT_COINBANK_PAYMENT] = (s, a, b) => SendPayment(s, PAY_COINBANK, GROUP_COINBANK, COINBANK_PRICES);
			server.Commands[CMD_MDP_CREATE] = OnMdpCreate;
			server.ClientActions[ACT_TOURNAMENT] = OnTournament;
			// The activities' info (asked on entering the lobby or a slot): the daily login is on.
			server.ClientActions[ACT_ACTIVITY_INFO] = (s, a, b) =>
			{
				s.SendRequire(Social.REQ_DAY_LOGIN_ENABLE, 1, 0);
				// In a game, the lucky box's progress.
				if (s.GameId != 0)
					SendLuckyBox(s);
				// Coins lost that the player may win back (settings: coins_to_win_back by account): offered once a session.
				State st = GameHandlers.State<State>(s);
				System.Text.Json.JsonElement winBack = server.ForAccount("coins_to_win_back", s.Account);
				if (winBack.ValueKind == System.Text.Json.JsonValueKind.Number && winBack.GetDouble() > 0 && !st.WinBackOffered)
				{
					st.WinBackOffered = true;
					st.WinBack = winBack.GetDouble();
					s.Send(new Reply(PRT_GET_COINS_TO_WIN_BACK).Double(st.WinBack));
				}
				// The money rebound, on for the accounts the settings name (money_rebound): its switch, then its window.
				if (server.Listed("money_rebound", s.Account))
				{
					s.SendRequire(REQ_MONEYREBOUND_ENABLE, 1, 0);
					SendRebound(s, st);
				}
			};
			server.Commands[CMD_DAILY_BOARD_GET_INFO] = OnDailyBoard;
			server.Commands[CMD_GET_URL_BONUS] = OnUrlBonus;
		}

		/// <summary>
		/// a CHARGE_RESTORE_COIN: the coins offered to win back are given back (UPDATE_DATA money:
		/// u32 net id, u32 acc id, i16 kind, i32, i32, f64 money), once.
		/// </summary>
		private static void OnCharge(Session s, int a, int b)
		{
			State st = GameHandlers.State<State>(s);
			if (a != CHARGE_RESTORE_COIN || st.WinBack <= 0)
				return;
			Coins.Add(s, st.WinBack);
			st.WinBack = 0;
			Coins.Send(s);
		}

		/// <summary>
		/// PROMOEVENT_ACCU_INFO: u8 1 = open the window, u32 seconds left, u8 items, each u8 item
		/// (group * 8 + id), u16 count, u16 goal, u8 1 = taken.
		/// </summary>
		private static void SendPromo(Session s, bool open)
		{
			State st = GameHandlers.State<State>(s);
			Reply m = new Reply(PRT_PROMOEVENT_ACCU_INFO).Byte(open ? 1 : 0).UInt(PROMO_SEC).Byte(PROMO_ITEMS);
			for (int id = 1; id <= PROMO_ITEMS; id++)
				m.Byte(id).Short(id == PROMO_DONE ? PROMO_GOAL : 0).Short(PROMO_GOAL).Byte(st.PromoTaken.Contains(id) ? 1 : 0);
			s.Send(m);
		}

		/// <summary>
		/// a 0: the promotion's items (the window stays shut); a PROMO_SUPPLY, b item: a done
		/// item's reward is paid once (REQUIRE PROMOEVENT_ACCU item, coins; then the money).
		/// </summary>
		private static void OnPromo(Session s, int a, int b)
		{
			if (a == 0)
			{
				SendPromo(s, false);
				return;
			}
			State st = GameHandlers.State<State>(s);
			if (a != PROMO_SUPPLY || b != PROMO_DONE || !st.PromoTaken.Add(b))
				return;
			Coins.Add(s, PROMO_REWARD);
			s.SendRequire(REQ_PROMOEVENT_ACCU, b, PROMO_REWARD);
			Coins.Send(s);
		}

		/// <summary>str bonus (a deep link's "bs"): each string's coins once (then the money).</summary>
		private static void OnUrlBonus(Session s, Request r)
		{
			r.ReadString();
			string bonus = r.Strings()[0];
			State st = GameHandlers.State<State>(s);
			if (string.IsNullOrEmpty(bonus) || !st.UrlBonuses.Add(bonus))
				return;
			Coins.Add(s, URL_BONUS_COINS);
			Coins.Send(s);
		}

		/// <summary>
		/// MONEY_REBOUND_INFO: u8 1 = show, i32 group, u32 cash paid, u32 seconds left, u32 the rows'
		/// states, two bits each from row 0 up, as the window shows them (1 goal not reached, 2 to
		/// take, 3 taken).
		/// </summary>
		private static void SendRebound(Session s, State st)
		{
			uint states = 0;
			for (int i = REBOUND_GOALS.Length - 1; i >= 0; i--)
				states = states << 2 | (uint)((st.ReboundTaken & 1 << i) != 0 ? 3 : REBOUND_PAID >= REBOUND_GOALS[i] ? 2 : 1);
			s.Send(new Reply(PRT_MONEY_REBOUND_INFO).Byte(1).Int(REBOUND_GROUP).UInt(REBOUND_PAID).UInt(REBOUND_SEC).UInt(states));
		}

		/// <summary>a row i's bit (2^i): a reached goal's reward is paid once (then the money and the rows).</summary>
		private static void OnRebound(Session s, int a, int b)
		{
			State st = GameHandlers.State<State>(s);
			for (int i = 0; i < REBOUND_GOALS.Length; i++)
				if (a == 1 << i && REBOUND_PAID >= REBOUND_GOALS[i] && (st.ReboundTaken & a) == 0)
				{
					st.ReboundTaken |= a;
					Coins.Add(s, REBOUND_REWARDS[i]);
					Coins.Send(s);
					SendRebound(s, st);
				}
		}

		/// <summary>LUCKY_BOX_INFO: i32 box level, u64 points, u8 big wins, u32 seconds left.</summary>
		private static void SendLuckyBox(Session s)
		{
			s.Send(new Reply(PRT_LUCKY_BOX_INFO).Int(LUCKY_BOX_LEVEL).Bytes(System.BitConverter.GetBytes(LUCKY_BOX_POINTS))
				.Byte(LUCKY_BOX_BIG_WINS).UInt(LUCKY_BOX_SEC));
		}

		/// <summary>
		/// a TURNTABLE_ACTIVITY: the lucky wheel's state (ST_EVENT_DATA: u8 1 = may spin, u32 the
		/// award the next spin stops on, drawn from the wheel's awards, i32 spins left).
		/// </summary>
		private static void OnTurntableData(Session s, int a, int b)
		{
			if (a != TURNTABLE_ACTIVITY)
				return;
			State st = GameHandlers.State<State>(s);
			bool canSpin = st.Spins < TURNTABLE_SPINS;
			if (canSpin && st.TurntableAward == 0)
				st.TurntableAward = TURNTABLE_AWARDS[GameHandlers.Next(s, 0, TURNTABLE_AWARDS.Length)];
			s.Send(new Reply(PRT_ST_EVENT_DATA).Byte(canSpin ? 1 : 0).UInt((uint)st.TurntableAward).Int(TURNTABLE_SPINS - st.Spins));
		}

		/// <summary>
		/// a 1 (the wheel stopped): the award drawn is paid (REQUIRE CMD_FREE_MONEY 1, the coins;
		/// then the money), or, with no spin left, refused (REQUIRE CMD_FREE_MONEY 0).
		/// </summary>
		private static void OnTurntableSpin(Session s, int a, int b)
		{
			if (a != 1)
				return;
			State st = GameHandlers.State<State>(s);
			if (st.Spins >= TURNTABLE_SPINS || st.TurntableAward == 0)
			{
				s.SendRequire(REQ_FREE_MONEY, 0, 0);
				return;
			}
			st.Spins++;
			Coins.Add(s, st.TurntableAward);
			s.SendRequire(REQ_FREE_MONEY, 1, st.TurntableAward);
			st.TurntableAward = 0;
			Coins.Send(s);
		}

		/// <summary>
		/// a 0: the bag (ITEMCARD_LIST: u8 cards, each u32 id, u16 xml id, u16 count, u8 timed out);
		/// a 1, b card: its info (ITEMCARD_INFO: u32 id, u16 xml id, u16 count, u8 timed out, u32
		/// seconds left, u8 rewards); a 2 / a 4, b card: the card is put in use / out of use
		/// (UPDATE_DATA item card id), then the bag again.
		/// </summary>
		private static void OnItemCard(Session s, int a, int b)
		{
			State st = GameHandlers.State<State>(s);
			switch (a)
			{
				case 0:
					break;
				case 1:
					if (b == ITEM_CARD_ID)
						s.Send(new Reply(PRT_ITEMCARD_INFO).UInt(ITEM_CARD_ID).Short(ITEM_CARD_XML).Short(1).Byte(0)
							.UInt(ITEM_CARD_SEC).Byte(0));
					return;
				case 2:
				case 4:
					if (b != ITEM_CARD_ID)
						return;
					st.CardInUse = a == 2 ? b : 0;
					s.Send(new Reply(PRT_UPDATE_DATA).UInt(s.NetId).UInt(s.AccId).Short(UPDATE_ITEM_CARD).Int(st.CardInUse).Int(0).Double(0));
					break;
				default:
					return;
			}
			s.Send(new Reply(PRT_ITEMCARD_LIST).Byte(1).UInt(ITEM_CARD_ID).Short(ITEM_CARD_XML).Short(1).Byte(0));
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
				// the collect: the day's total paid, once, with the fan bonus where the result said liked, and the
				// VIP part the totals page adds (vipfactor.xml daily_reward_scale percent of the VIP level)
				if (!st.DayRewardPaid)
					Coins.Pay(s, (DAY_BONUS_BASE + (st.DayRewardLiked ? FAN_BONUS : 0))
						* (100 + double.Parse(PlayerReplies.VipRow(s).GetAttribute("daily_reward_scale"))) / 100);
				st.DayRewardPaid = true;
				s.Send(new Reply(PRT_GET_DAY_REWARD));
				return;
			}
			st.DayRewardCounted = true;
			// u8 days, friends, active friends, club level; u32 reputation; u8 the four
			// multipliers; u32 day, friend, active friend, club, reputation bases; u32 total;
			// u8 fan bonus; u32 total with the fan bonus; i32 extras count, the extras.
			const int days = 1;
			uint total = DAY_BONUS_BASE * days;
			bool liked = st.DayRewardLiked = Account.Liked(s.Server, s.Account);
			Reply m = new Reply(PRT_DAY_REWARD_RESULT).Byte(days).Byte(0).Byte(0).Byte(0).UInt(0)
				.Byte(days).Byte(1).Byte(1).Byte(1)
				.UInt(DAY_BONUS_BASE).UInt(0).UInt(0).UInt(0).UInt(0)
				.UInt(total).Byte(liked ? 1 : 0).UInt(total + (liked ? FAN_BONUS : 0u)).Int(DAY_EXTRA_MULTIPLY.Length);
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
		/// The rounds Tournament keeps. a 0: the three tournaments (Tournament.Info each: pool, seconds
		/// left, the top entry (else the asker) leading); a 1, b area (1..3): the player's place there
		/// (TOURNAMENT_INFO_SELF: u16 area, i32 rank (0: not played), u8 1 person, f64 score, f64 rank,
		/// u16 name length, name); a 2: the overall ranking, each player's scores of all rounds summed
		/// (TOURNAMENT_OVERALL_RANK: u8 count, each f64 score, i32 rank, used and total spins, u8 1
		/// person as Tournament.Person writes it).
		/// </summary>
		private static void OnTournament(Session s, int a, int b)
		{
			byte[] name = Encoding.UTF8.GetBytes(s.Account ?? string.Empty);
			Tournament.Entry me;
			switch (a)
			{
				case 0:
					for (int t = 1; t <= TOURNAMENTS; t++)
					{
						Tournament.Round round = Tournament.RoundOf(s.Server, t);
						s.Send(Tournament.Info(t, round, Tournament.Ranked(round, s, out me).FirstOrDefault() ?? me));
					}
					break;
				case 1:
					if (b < 1 || b > TOURNAMENTS)
						break;
					int rank = System.Array.IndexOf(Tournament.Ranked(Tournament.RoundOf(s.Server, b), s, out me), me) + 1;
					s.Send(new Reply(PRT_TOURNAMENT_INFO_SELF).Short(b).Int(rank).Byte(TOURNAMENT_PERSON).Double(me.Score).Double(rank)
						.Short(name.Length).Bytes(name));
					break;
				case 2:
					Tournament.Entry[] all = Enumerable.Range(1, TOURNAMENTS).SelectMany(t => Tournament.Ranked(Tournament.RoundOf(s.Server, t), s, out _))
						.GroupBy(e => e.AccId).Select(g => new Tournament.Entry { AccId = g.Key, Name = g.First().Name, Score = g.Sum(e => e.Score), Spins = g.Sum(e => e.Spins) })
						.OrderByDescending(e => e.Score).ThenBy(e => e.AccId).ToArray();
					Reply list = new Reply(PRT_TOURNAMENT_OVERALL_RANK).Byte(all.Length);
					for (int i = 0; i < all.Length; i++)
						Tournament.Person(list.Double(all[i].Score).Int(i + 1).Int(all[i].Spins).Int(Tournament.ROUND_SPINS * TOURNAMENTS)
							.Byte(TOURNAMENT_PERSON), all[i]);
					s.Send(list);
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
	}
}
