/// <summary>
/// 遊戲的建置與功能設定. 多數是常數 (switch/case 會用到), GM 工具可切換的項目是可寫的欄位.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// Static and writable, so it can change while the game runs, whereas GM below is const and any
	/// branch on it is settled when the code is compiled.
	/// </summary>
	public static bool DEBUG = false;
	public const bool GM = false;
	/// <summary>
	/// 0: 正式, 1: 測試, 2: 開發, 3: 審核
	/// </summary>
	public const int ENVIRONMENT = 0;
	public const string VERSION = "1.0.0";
	/// <summary>
	/// This is a property, not a field: every read passes VERSION to GMethod.VersionToInt again and
	/// nothing is kept, so a caller that reads it often repeats the call each time.
	/// </summary>
	public static int VERSION_TO_INT { get { return GMethod.VersionToInt(VERSION); } }
	/// <summary>
	/// 上架的商店: 0 是 Google Play; 2 是另一個 Android 商店 (用 5000 平台的資料, 有 FreeMyCard)
	/// </summary>
	public const int OPEN_TARGET = 0;
	public const string BUNDLE_UNITY_VERSION = "5.6";
	public const string BUNDLE_PLATFOR = "android";
	public const string BUNDLE_PLATFOR_POSTFIX = "";
	/// <summary>
	/// Patch 伺服器上的專案路徑, GM 工具可切換
	/// </summary>
	public static string SUB_PATH = "casino";

	public const bool TOURNAMENT_LOBBY = true;
	public const bool VIPSLOTS_OPEN = true;
	public const bool AUTO_STYLE_ALL_CHANGE = false;
	public const bool BETA_TESTACH_OPEN = false;
	public const bool INDEPENDENT_FRIENDS = true;
	public const bool MULTI_LANG_LOAD_BONUSGAME = false;
	public const bool SPEED_DRAG_MODE = false;
	/// <summary>
	/// From here the flags are static fields that can change at run time; the seven flags above are
	/// const.
	/// </summary>
	public static bool FACEBOOK_PUBLISH = true;
	public static bool VIRTUAL_IAP_LIST = false;
	public static bool SHOWFLAG = false;
	public static bool ROLL_MODE = false;

	// 遊戲 id (與 DefGameID 相同)
	public const int GID_LOBBY = DefGameID.LOBBY;
	/// <summary>
	/// Several of these names differ from the DefGameID member they equal: GID_NINJA_SQUARE is
	/// NINESQUARE, GID_STEEL_BALL is PACHISLOT, GID_DiamondStardust is MATCH4 and GID_FORMAL is
	/// SHERLOCK.
	/// </summary>
	public const int GID_FLASH_SLOTS = DefGameID.SLOT;
	public const int GID_BLACKJACK = DefGameID.BLACKJACK;
	public const int GID_ROULETTE = DefGameID.ROULETTE;
	public const int GID_MARIO = DefGameID.SMALLMARIO;
	public const int GID_NINJA_SQUARE = DefGameID.NINESQUARE;
	public const int GID_FIVE_POKER = DefGameID.FIVEPOKER;
	public const int GID_Match3 = DefGameID.MATCH3;
	public const int GID_BINGO = DefGameID.BINGO;
	public const int GID_STEEL_BALL = DefGameID.PACHISLOT;
	public const int GID_PaylineM = DefGameID.PAYLINEMAG;
	public const int GID_CLASSIC_SLOTS = DefGameID.CLASSIC;
	public const int GID_HorseBet = DefGameID.HORSERACING;
	public const int GID_DiamondStardust = DefGameID.MATCH4;
	public const int GID_FORMAL = DefGameID.SHERLOCK;

	// 網路物件更新的類型 (與 DefEnNetObjectUpdateType 相同)
	public const uint DATA_CHANGE_MONEY = (uint)DefEnNetObjectUpdateType.MONEY;
	public const uint DATA_CHANGE_MISSION = (uint)DefEnNetObjectUpdateType.FINISH_ACHIEVEMENT;
	public const uint DATA_CHANGE_GRADE = (uint)DefEnNetObjectUpdateType.MAIN_EXP;
	/// <summary>
	/// This is the only member of this group given as a literal; the others are
	/// DefEnNetObjectUpdateType members cast to uint.
	/// </summary>
	public const uint DATA_CHANGE_DIVINATION_ITEM_NO = 9;
	public const uint DATA_CHANGE_ITEM_CARD = (uint)DefEnNetObjectUpdateType.ITEM_CARD_ID;

	/// <summary>
	/// 是否為 FreeMyCard 商店的版本
	/// </summary>
	public static bool IsFC()
	{
		// Both sides are constants, so the build fixes the answer: with OPEN_TARGET at 0 this
		// returns false, and it returns true only in a build that sets 2.
		return OPEN_TARGET == 2;
	}
}
