/*
 * PachiSlot reward numbers from 0 for none up to 13. They cover scatter, five NORMAL entries,
 * three BONUS entries and four JP kinds. The NORMAL suffixes jump from 3 to 9, but the values
 * themselves stay consecutive.
 */
using UnityEngine;

internal class DefPachiSlotReward {
	public const int PACHISLOT_REWARD_NO_NONE 				= 0;
	public const int PACHISLOT_REWARD_NO_SCATTER 			= 1;
	public const int PACHISLOT_REWARD_NO_NORMAL1 			= 2;
	public const int PACHISLOT_REWARD_NO_NORMAL2 			= 3;
	public const int PACHISLOT_REWARD_NO_NORMAL3 			= 4;
	public const int PACHISLOT_REWARD_NO_NORMAL9 			= 5;
	public const int PACHISLOT_REWARD_NO_NORMAL10 			= 6;
	public const int PACHISLOT_REWARD_NO_BONUS1 			= 7;
	public const int PACHISLOT_REWARD_NO_BONUS2 			= 8;
	public const int PACHISLOT_REWARD_NO_BONUS3 			= 9;
	public const int PACHISLOT_REWARD_NO_JP 				= 10;
	public const int PACHISLOT_REWARD_NO_TABLE_JP			= 11;
	public const int PACHISLOT_REWARD_NO_BET_JP				= 12;
	public const int PACHISLOT_REWARD_NO_HIDDEN_JP			= 13;
}
