/*
 * Type codes 1 to 11, one for each event such as big win, jackpot, free spin end, bonus game wait,
 * level up or scratch prize.
 */
using UnityEngine;

internal class DefAutoSpinSkipID {
	public const int TYPE_BIG_WIN = 1;
	public const int TYPE_MEGA_WIN = 2;
	public const int TYPE_JACKPOT = 3;
	public const int TYPE_FREE_SPIN_END = 4;
	public const int TYPE_FEVER_SPIN_END = 5;
	public const int TYPE_BOUNSGAME_WAIT_PLAY = 6;
	public const int TYPE_BOUNSGAME_WAIT_END = 7;
	public const int TYPE_SKIP_MENU_IN_GAME = 8;
	public const int TYPE_LEVEL_UP = 9;
	public const int TYPE_SKIP_MENU_IN_GAME_5PK = 10;
	public const int TYPE_SCRATCH_PRIZE = 11;

}
