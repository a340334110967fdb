// Stand-in for the game server: the first-pay offer and the daily and level banks.
namespace GameServer
{
	/// <summary>
	/// The first-pay offer (client action 23, a 11 → REQUIRE 14: step 1 = on, the seconds it has left), the
	/// banks' state (client action 84, a the bank: 0 daily, 1 level → REQUIRE 31: the bank, the seconds it
	/// has left, 0 = closed) and the banks' payment lists (client action 55, a the bank → PAYMENT type 5 or 6).
	/// </summary>
	public static class PayOffers
	{
		// Client action types and values (src/cs_InAppPurchase_manager.cs, src/DefFncCtrl.cs)
		public const int ACT_PAY_EVENT = 23;
		public const int PAY_EVENT_FIRST = 11;
		public const int ACT_GET_OPENBANK_DATA = 84;
		public const int ACT_BANK_PAYMENT = 55;

		// REQUIRE codes (src/DefReqType.cs PAYEVENT_FIRST_PAY, INVESTMENT_STATE)
		public const int REQ_FIRST_PAY = 14;
		public const int REQ_BANK_STATE = 31;
		public const int FIRST_PAY_ON = 1;

		// PAYMENT types and groups of the banks (cs_InAppPurchase_manager.onPayment, GetPayitemIDOffset)
		public const int PAY_DAILYBANK = 5;
		public const int PAY_LEVELBANK = 6;
		public const int GROUP_DAILYBANK = 200000005;
		public const int GROUP_LEVELBANK = 200000006;
		public static readonly int[] DAILYBANK_PRICES = { 2300 };
		public static readonly int[] LEVELBANK_PRICES = { 1150 };

		public static void Register(Server server)
		{
			ActionHandler payEvent = server.ClientActions[ACT_PAY_EVENT];
			server.ClientActions[ACT_PAY_EVENT] = (s, a, b) =>
			{
				if (a == PAY_EVENT_FIRST)
					s.SendRequire(REQ_FIRST_PAY, FIRST_PAY_ON, Rewards.OFFER_SEC);
				else
					payEvent(s, a, b);
			};
			server.ClientActions[ACT_GET_OPENBANK_DATA] = (s, a, b) => s.SendRequire(REQ_BANK_STATE, a, Rewards.OFFER_SEC);
			server.ClientActions[ACT_BANK_PAYMENT] = (s, a, b) =>
			{
				if (a == 0)
					Rewards.SendPayment(s, PAY_DAILYBANK, GROUP_DAILYBANK, DAILYBANK_PRICES);
				else
					Rewards.SendPayment(s, PAY_LEVELBANK, GROUP_LEVELBANK, LEVELBANK_PRICES);
			};
		}
	}
}
