namespace blackjackData
{
	/// <summary>
	/// Who sits on a blackjack seat: the player's net id (0 = empty), whether it is this player
	/// (bSelf), whether the seat is marked taken on the table (markSelf), and the insurance this seat
	/// still has to pay.
	/// </summary>
	public class cs_blackjack_seat_data
	{
		public int playerNetID;
		public bool markSelf;
		public double needChip;

		private bool _self;

		public bool bSelf
		{
			get { return _self; }
		}

		public void setSeatInfo(int netID, bool isSelf)
		{
			playerNetID = netID;
			_self = isSelf;
		}

		public bool isEmpty()
		{
			return playerNetID <= 0;
		}

		public void reset()
		{
			playerNetID = 0;
			_self = false;
			markSelf = false;
			needChip = 0;
		}
	}
}
