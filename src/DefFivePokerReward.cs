/*
 * Poker reward codes, running from 3 for Royal_Flush up to 13 for None in declaration order, with
 * BonusGame set apart at 30.
 */
using UnityEngine;

internal class DefFivePokerReward {
	public const int Royal_Flush = 3;
	public const int Five_Of_A_Kind = 4;
	public const int Straight_Flush = 5;
	public const int Four_Of_A_Kind = 6;
	public const int Full_House = 7;
	public const int Flush = 8;
	public const int Straight = 9;
	public const int Three_Of_A_Kind = 10;
	public const int Two_Pair = 11;
	public const int One_Pair = 12;
	public const int None = 13;
	public const int BonusGame = 30;
}
