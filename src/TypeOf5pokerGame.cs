/// <summary>
/// Five-card poker hands that have their own big-win panel; the numbers are DefFivePokerReward's.
/// </summary>
public enum TypeOf5pokerGame
{
	poker_five_of_a_kind = DefFivePokerReward.Five_Of_A_Kind,
	poker_straight_flush = DefFivePokerReward.Straight_Flush,
}
