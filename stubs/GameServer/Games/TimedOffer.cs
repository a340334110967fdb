// Stand-in for the game server: the VIP limited-time offer.
namespace GameServer
{
	/// <summary>
	/// The lobby's offer icon asks the sale (client action 80, a = the sale streak id 3): the VIP
	/// limited-time sale is on for OFFER_SEC (VIP_LIMITED_TIME_SALE_DATA: u8 the player's VIP rank,
	/// u32 bonus money, u8 1 = on, u16 phases, u32 seconds of each phase).
	/// </summary>
	public static class TimedOffer
	{
		// Client action type and the sale's id (src/DefFncCtrl.cs CHECK_ACCUMULATED_COIN, DefBillboard.SALE_STREAK_ID)
		public const int ACT_CHECK_ACCUMULATED_COIN = 80;
		public const int SALE_STREAK_ID = 3;

		// Reply (ProtocolRecv)
		public const int PRT_VIP_LIMITED_TIME_SALE_DATA = 78;

		/// <summary>The guest's VIP rank, the sale's bonus and the one phase it runs.</summary>
		public const int VIP_RANK = 0;
		public const int BONUS_MONEY = 0;
		public const int OFFER_SEC = Rewards.OFFER_SEC;

		public static void Register(Server server)
		{
			server.ClientActions[ACT_CHECK_ACCUMULATED_COIN] = (s, a, b) =>
			{
				if (a == SALE_STREAK_ID)
					s.Send(new Reply(PRT_VIP_LIMITED_TIME_SALE_DATA).Byte(VIP_RANK).UInt(BONUS_MONEY).Byte(1).Short(1).UInt(OFFER_SEC));
			};
		}
	}
}
