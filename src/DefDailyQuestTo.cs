/*
 * Target codes 0 to 8 for where a daily quest leads, with 0 as Default.
 */
using UnityEngine;

internal class DefDailyQuestTo {
	public const int Default = 0;
	public const int To_Slot = 1;
	public const int To_Vip_Slot = 2;
	public const int To_Club = 3;
	public const int To_CoinBank = 4;
	public const int To_AddFriend = 5;
	public const int To_SendGift = 6;
    public const int To_Payment = 7;
	public const int To_BindFB = 8;
}
