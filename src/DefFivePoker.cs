/*
 * Five-card poker tuning values: the seat count, a cooldown, two card animation times as floats,
 * integer FRAME_ delays for auto spin and congratulations, end-stage codes and gamble result codes
 * 1 to 4.
 */
using UnityEngine;


internal class DefFivePoker
{
	public const int MAXSEATNUM = 5;
	public const int PRECESS_COOLDOWN = 30;
	public const float ANI_TIME_DEAL_CARD = 0.5f;
	public const float ANI_TIME_REMOVE_CARD = 0.4f;
	public const int FRAME_DO_AUTO_SPIN_BEGIN = 35; //34+1
	public const int FRAME_DO_AUTO_SPIN_AFTER_WIN = 40;
	public const int FRAME_DO_AUTO_SPIN_AFTER_BONUS = 15;
	public const int FRAME_DO_AUTO_SPIN_AFTER_NO_WIN = 150;
	public const int FRAME_DO_AUTO_SPIN_BEGIN_WIN = 175;
	public const int FRAME_DO_AUTO_SPIN_NO_WIN = 75;
	public const int FRAME_DO_AUTO_SPIN_HOLD_NO_WIN = 50;
	public const int FRAME_DO_AUTO_SPIN_LITTLE_BEGIN_WIN = 95;
	public const int FRAME_BIG_WIN_CONG_DELAY = 50;
	public const int FRAME_JACKPOT_CONG_DELAY = 50;
	/// <summary>
	/// The end-stage codes do not follow declaration order. GAMEEND is 0, BOUNSGAMEEND is 1,
	/// GAMBLEEND is 2 and REWARDEND is 3, and CARDVISIBLE skips to 5.
	/// </summary>
	public const int GAMEEND = 0;
	public const int GAMBLEEND = 2;
	public const int BOUNSGAMEEND = 1;
	public const int REWARDEND = 3;
	public const int CARDVISIBLE = 5;

	public const int EGAMBLE_RESULT_GAMBLE_L = 1;
	public const int EGAMBLE_RESULT_GAMBLE_D = 2;
	public const int EGAMBLE_RESULT_GAMBLE_W = 3;
	public const int EGAMBLE_RESULT_GAMBLE_W_MAX = 4;
}
