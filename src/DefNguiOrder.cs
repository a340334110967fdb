/// <summary>
/// NGUI 視窗的層級. setOrder 把它取負號當作 panel depth, 數字越小越在前面.
/// </summary>
public static class DefNguiOrder
{
	/// <summary>
	/// BASE is the largest value, so at depth -50 it lies behind every other window listed here.
	/// </summary>
	public const int BASE = 50;
	public const int SLOT_MENU = 40;
	public const int CLASSIC_MENU = 40;
	public const int MARIO_MENU = 40;
	public const int MARIO2_MENU = 40;
	/// <summary>
	/// MARIO2_SLOT at 41 sits just behind the menus at 40 (depth -41 against -40).
	/// </summary>
	public const int MARIO2_SLOT = 41;
	public const int NINESQUARE_MENU = 40;
	public const int ROULETTE_MENU = 40;
	public const int LOTTERY_MENU = 40;
	public const int BINGO_MENU = 40;
	/// <summary>
	/// The other-game menus at 42 sit behind MARIO2_SLOT and every game menu.
	/// </summary>
	public const int MARIO2_OTHER_MENU = 42;
	public const int ROULETTE_OTHER_MENU = 42;
	/// <summary>
	/// The tournament, news, paytable and bar levels count down from 35 to 20, so each one is drawn
	/// in front of the game menus.
	/// </summary>
	public const int TOURNAMENT_INGAME = 35;
	public const int SLOT_NEWS = 36;
	public const int PAYTABLE = 30;
	public const int TOURNAMENT_MENU = 25;
	public const int TOP_BAR = 20;
	public const int BINGO_TOP_BAR = 20;
	public const int LOTTERY_TOP_BAR = 20;
	public const int SNS_BAR = 21;
	/// <summary>
	/// Lobby windows from chat (15) down to rename (7) stack in front of the bars. Equal values,
	/// such as the four windows at 12, get equal depth.
	/// </summary>
	public const int CHATROOM = 15;
	public const int GAMBLE = 14;
	public const int BINGO_SHOP = 14;
	public const int PLAYER_INFO = 12;
	public const int CLUB = 12;
	public const int FRIENDS_MENU = 12;
	public const int GIFT = 12;
	public const int DAILYQUEST = 11;
	public const int DAY_REWARD = 11;
	public const int ACTIVITY = 10;
	public const int IN_COIN_BANK = 9;
	public const int IN_APP_PURCHASE = 8;
	public const int RENAME = 7;
	public const int LOTTERY_DRAWING_SHOW = 6;
	public const int BINGO_JP_REWARD = 6;
	public const int WHEEL = 6;
	public const int BONUS_GAME_INFO = 5;
	public const int NINESQUARE_FEVERGET = 5;
	public const int HINT = 3;
	/// <summary>
	/// MESSAGE at 0 gives depth 0, in front of every positive value.
	/// </summary>
	public const int MESSAGE = 0;
	/// <summary>
	/// Negative values become positive depths (-5 gives 5, -10 gives 10), so the web view and the
	/// GM tool lie over message boxes, with the GM tool on top.
	/// </summary>
	public const int WEB_VIEW = -5;
	public const int GM_TOOL = -10;
}
