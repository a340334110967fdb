/*
 * Bingo constants grouped by use: the card count, page indices 0 to 4, round states 0 to 3, play
 * modes, item-game flags and request codes.
 */
using UnityEngine;

internal class DefBingo  {

	public const int NUMBERS_OF_CARD = 4;
	
	public const int PAGE_SELECTION = 0;
	public const int PAGE_MATCH = 1;
	public const int PAGE_RESULT = 2;
	public const int PAGE_SHOP = 3;
	public const int PAGE_STANDBY = 4;
	
	public const int STATE_NOT_OPEN = 0;
	public const int STATE_WAIT_FOR_TIME = 1;
	public const int STATE_WAIT_FOR_CARD = 2;
	public const int STATE_GAME_START = 3;
	
	public const int MANUALLY = 0;
	public const int AUTOPLAY = 1;
	public const int ALAWYS_AUTO = 2;
	public const int ROBOT_PLAY = 3;
	
	public const int NO_ITEMGAME = 0;
	public const int HAVE_ITEMGAME = 1;
	
	public const int JP_NUMBERS = 5;

	public const int BINGO_REQ_INFO = 0;
	public const int BINGO_REQ_LOBBY_INFO = 1;
	
	/// <summary>
	/// Shares the value 0 with BINGO_REQ_INFO, so a request code only has a meaning inside its own
	/// group.
	/// </summary>
	public const int BINGO_REQ_ITEM_INDEX = 0;

	public const int BINGO_LINE_CONTENTS = 5;
	public const int BINGO_PRIZE_TOTAL = 200;
}
