/// <summary>
/// Declares the game state notification channel shared by the slot, roulette, baccarat, lottery,
/// match, bingo and poker views. GameStateSubject lists their kinds, and GameStateObs attaches
/// itself to that subject's singleton when first built. SUBJECT_TYPE, GameStateObs's constants and
/// its Notify enum give callers their own names; most of those reuse these numbers, plus three
/// literals (1103-1105) that only the observer side declares. Both classes are lazily created
/// singletons reached through Instance.
/// </summary>
public class GameStateSubject : Subject
{
	/// <summary>
	/// The lottery and bingo kinds by the names cs_main sends them with.
	/// </summary>
	public static class SUBJECT_TYPE
	{
		/// <summary>
		/// Consts here can name outer constants declared further down, because C# resolves
		/// constants by name, not text order. So LotteryWinPrize is 1062 and LotteryFrequency is
		/// 1066.
		/// </summary>
		public const int LotteryWinPrize = NotifyKind_LotteryBettingHistory;
		public const int LotteryFrequency = NotifyKind_LotteryFrequencyChart;
		/// <summary>
		/// BINGO_LOBBY_INFO is 1085. The BINGO_INGAME_* names cover the 1071-1084 bingo kinds,
		/// except NotifyKind_BingoCancelCard (1073), which has no alias here.
		/// </summary>
		public const int BINGO_LOBBY_INFO = NotifyKind_BingoLobbyUpdateData;
		public const int BINGO_INGAME_BASIC_INFO_CHANGE = NotifyKind_BingoInfo;
		public const int BINGO_INGAME_BUY = NotifyKind_BingoBuy;
		public const int BINGO_INGAME_GETCARD = NotifyKind_BingoGetCard;
		public const int BINGO_INGAME_NEW_NUMBER_CALL = NotifyKind_BingoGetBingoNumber;
		public const int BINGO_INGAME_HIT = NotifyKind_BingoGetHitBingoResponce;
		public const int BINGO_INGAME_PLAYER_RANK = NotifyKind_BingoGetBingoPlayerRank;
		public const int BINGO_INGAME_ROUND_RESULT = NotifyKind_BingoGetBingoResult;
		public const int BINGO_INGAME_GET_ITEMS = NotifyKind_BingoGetItemList;
		public const int BINGO_INGAME_BUY_ITEM_INFO = NotifyKind_BingoGetItemPackage;
		public const int BINGO_INGAME_NEXT_ITEM = NotifyKind_BingoGetNextItem;
		public const int BINGO_INGAME_USE_ITEM_INFO = NotifyKind_BingoUseItem;
		public const int BINGO_INGAME_SLOT_SPIN = NotifyKind_BingoJpSlotSpin;
		public const int BINGO_GET_NEW_PRIZE = NotifyKind_BingoGetNewPrize;
	}

	/// <summary>
	/// SpinFinish uses 999, just below the 1000 where the other kinds start.
	/// </summary>
	public const int NotifyKind_SpinFinish = 999;
	
	public const int NotifyKind_Idle = 1000;
	public const int NotifyKind_Spin = 1001;
	public const int NotifyKind_Gamble = 1002;
	public const int NotifyKind_FreeSpin = 1003;
	public const int NotifyKind_FreeSpinEnd = 1004;
	public const int NotifyKind_BonusGame = 1005;
	public const int NotifyKind_BonusGameEnd = 1006;
	public const int NotifyKind_BigWin = 1007;
	public const int NotifyKind_Jackpot = 1008;
	public const int NotifyKind_MegaWin = 1009;
	public const int NotifyKind_EnterGamble = 1010;
	public const int NotifyKind_PlayGamble = 1011;
	public const int NotifyKind_CollectGamble = 1012;
	public const int NotifyKind_VipAnimation = 1013;//when user push vip collect, show animation.  
	public const int NotifyKind_VipSubAnimation = 1014;//用來播放Vip測試Ani
	public const int NotifyKind_VipSubAnimationFinish = 1015;//用來播放Vip測試Ani播完事件
	
	/// <summary>
	/// Kinds are grouped by game with unused numbers between groups: 1016-1019, 1024-1029, 1039,
	/// 1048-1049, 1051-1059 and 1067-1068.
	/// </summary>
	public const int NotifyKind_MarioScater = 1020;
	public const int NotifyKind_MarioTrain = 1021;
	public const int NotifyKind_Mario2SlotSettin = 1022;
	public const int NotifyKind_Mario2SlotDouble = 1023;
	
	public const int NotifyKind_SpinStop = 1030;
	public const int NotifyKind_ColumnStop = 1031;
	public const int NotifyKind_RabbitSpin = 1032;
	public const int NotifyKind_Overall = 1033;
	public const int NotifyKind_FeverAnim = 1034;
	public const int NotifyKind_FeverEnd = 1035;
	public const int NotifyKind_PlayBgLight = 1036;
	public const int NotifyKind_Slot_Overall = 1037;
	public const int NotifyKind_Slot_Overall_Fortune = 1038;
	
	public const int NotifyKind_RouletteBet = 1040;       // 下注
	public const int NotifyKind_RouletteUpdaetClock = 1041;
	public const int NotifyKind_RouletteSpin = 1042;      // 發送開獎通
	public const int NotifyKind_RouletteClearBet = 1043;
	public const int NotifyKind_RouletteFinishBet = 1044; // 下注結束
    public const int NotifyKind_RouletteRebetData = 1045; // 下注重複
    public const int NotifyKind_RouletteNewRound = 1046; // 新回合
    public const int NotifyKind_RouletteSpinFinish = 1047;

    //baccarat 
    public const int NotifyKind_CHANGEANYPAIRCOLL = 1050;

	//Lottery
	public const int NotifyKind_LotteryResult = 1060;
	public const int NotifyKind_LotteryPastResult = 1061;
	public const int NotifyKind_LotteryBettingHistory = 1062;
	public const int NotifyKind_LotteryInfo = 1063;
	public const int NotifyKind_LotteryWinningNumbers = 1064;
	public const int NotifyKind_LotteryWinningInfo = 1065;
	public const int NotifyKind_LotteryFrequencyChart = 1066;

    public const int NotifyKind_Match3SetComboUI_Add = 1069;
    public const int NotifyKind_Match3SetComboUI = 1070;


    //Bingo
    public const int NotifyKind_BingoInfo = 1071;
    public const int NotifyKind_BingoBuy = 1072;
    public const int NotifyKind_BingoCancelCard = 1073;
    public const int NotifyKind_BingoGetCard  = 1074;
    public const int NotifyKind_BingoGetBingoNumber  = 1075;
    public const int NotifyKind_BingoGetHitBingoResponce  = 1076;
    public const int NotifyKind_BingoGetBingoPlayerRank = 1077;
    public const int NotifyKind_BingoGetBingoResult = 1078;
    public const int NotifyKind_BingoGetItemList = 1079;
    public const int NotifyKind_BingoGetItemPackage = 1080;
    public const int NotifyKind_BingoGetNextItem = 1081;
    public const int NotifyKind_BingoUseItem = 1082;
    public const int NotifyKind_BingoJpSlotSpin = 1083;
    public const int NotifyKind_BingoGetNewPrize = 1084;

    public const int NotifyKind_BingoLobbyUpdateData = 1085;

    public const int NotifyKind_Match4SetComboUI_Add = 1086;
    public const int NotifyKind_Match4SetComboUI = 1087;
    public const int NotifyKind_Match4ShowComboUI = 1088;
    public const int NotifyKind_Match4FreeSpinEnd = 1089;
    /// <summary>
    /// Match4Winning is 1092, numbered after the FreeSpinGame pair (1090-1091) declared below it.
    /// The values stay unique whatever order the lines are in.
    /// </summary>
    public const int NotifyKind_Match4Winning = 1092;

    public const int NotifyKind_FreeSpinGame = 1090;
    public const int NotifyKind_FreeSpinGameEnd = 1091;

    public const int NotifyKind_MedusaSpinEnd = 1093;

    /// <summary>
    /// 1094 is the highest kind GameStateSubject declares.
    /// </summary>
    public const int NotifyKind_StopSpinByItemCard = 1094;

    public GameStateSubject() : base("GameStateSubject")
	{
	}
	
	//SINGLETONE
	public static GameStateSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.GAME_STATE; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly GameStateSubject instance = new GameStateSubject(); 
	}
}

public class GameStateObs : Observer{
	// Kinds as the five-card poker panels read them (GameStateSubject's kinds; 1103-1105 are the
	// next free numbers after the 1095-1102 that the Mario and nine-square panels use).
	public const int NOTIFY_CHANGE_CARD = GameStateSubject.NotifyKind_Spin;
	public const int NOTIFY_ADD_GOLD = GameStateSubject.NotifyKind_Gamble;
	/// <summary>
	/// NOTIFY_ADD_GOLD_JUMP is a literal with no NotifyKind_* counterpart. The names around it
	/// reuse subject kinds, e.g. NOTIFY_CHANGE_CARD is 1001 (Spin) and NOTIFY_ADD_GOLD is 1002
	/// (Gamble).
	/// </summary>
	public const int NOTIFY_ADD_GOLD_JUMP = 1103;
	public const int NOF_WIN_GAME_KIND_SPIN = GameStateSubject.NotifyKind_BonusGame;
	public const int NOF_WIN_GAME_KIND_ELECTION = GameStateSubject.NotifyKind_BigWin;
	public const int NOF_WIN_GAME_KIND_JACKPOT = GameStateSubject.NotifyKind_Jackpot;
	public const int NOF_WIN_GAME_KIND_SLOT = GameStateSubject.NotifyKind_MegaWin;
	public const int GS_GAME_5pk_START = GameStateSubject.NotifyKind_EnterGamble;
	public const int GS_GAME_5pk_LOSE = GameStateSubject.NotifyKind_PlayGamble;
	public const int GS_GAME_5pk_OVER = GameStateSubject.NotifyKind_CollectGamble;
	/// <summary>
	/// GS_GAME_SLOTS_STATE_OVER is 1000, the same number as Notify.rev_game_state below, so both
	/// names match the Idle kind.
	/// </summary>
	public const int GS_GAME_SLOTS_STATE_OVER = GameStateSubject.NotifyKind_Idle;

	/// <summary>
	/// These enum members are ints taken from subject kinds plus two literals. A handler holding an
	/// int kind must cast to compare, e.g. (int)Notify.cmd_close_bonus, which is 1006.
	/// </summary>
	public enum Notify {
		rev_game_state = GameStateSubject.NotifyKind_Idle,
		rev_winning_info = GameStateSubject.NotifyKind_Spin,
		cmd_close_bonus = GameStateSubject.NotifyKind_BonusGameEnd,
		pre_rev_game_state = 1104,
		rev_game_err_state = 1105,
	}

	public GameStateObs(){
		// The observer is attached on the first read of GameStateObs.Instance and not before.
		GameStateSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static GameStateObs Instance {
		get{
			return Soloist.instance;
		}
	}
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly GameStateObs instance = new GameStateObs(); 
	}
}
