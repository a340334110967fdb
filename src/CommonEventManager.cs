/// <summary>
/// Declares the shared UI notification channel. CommonSubject lists the kinds for the profile,
/// rank, purchase, VIP, coin bank, daily reward, money rebound, item card, lucky box and investment
/// windows, and CommonObs attaches itself to that subject's singleton when first built. The SUBJ_*
/// kinds, eNotifyCode, EVENT_ID and the CommonObs constants mostly reuse the NotifyKind_* numbers,
/// so each caller can keep its own naming. Both classes are lazily built singletons reached through
/// Instance.
/// </summary>
public class CommonSubject : Subject
{
	/// <summary>
	/// The NotifyKind_* values are distinct and run from 1000 to 1062. Gaps at 1008-1012,
	/// 1015-1024, 1027-1029, 1037-1039, 1061 and 1063-1098 hold no NotifyKind_* constant. The
	/// SUBJ_* kinds use 1063-1064 and 1099-1100.
	/// </summary>
	public const int NotifyKind_ShowBaseInfo = 1000;
	public const int NotifyKind_ShowRankInfo = 1001;
	public const int NotifyKind_ShowInAppPurchase = 1002;
	public const int NotifyKind_hideInAppPurchase = 1003;
	public const int NotifyKind_CreatePurchaseList = 1004;
	public const int NotifyKind_ShowVipInfo = 1005;
	public const int NotifyKind_UpdateVipInfo = 1006;
	public const int NotifyKind_AppLovinClose = 1007;
	public const int NotifyKind_ShowDayReward = 1013;
	public const int NotifyKind_hideDayReward = 1014;
	public const int NotifyKind_OnReturnBaseInfo = 1025;
	public const int NotifyKind_OnReturnRankInfo = 1026;
	public const int NotifyKind_SetLuckyPayTime = 1030;
	public const int NotifyKind_SetFirstPayTime = 1031;
	public const int NotifyKind_ShareCoin = 1032;
	public const int NotifyKind_ShowCoinBank = 1033;
	public const int NotifyKind_ShowCoinBankIcon = 1034;
	public const int NotifyKind_HideCoinBankIcon = 1035;
	public const int NotifyKind_OnRecieveState = 1036;
	public const int NotifyKind_ShowDailyQuest = 1040;
	public const int NotifyKind_ShowDailyLogin = 1041;
	public const int NotifyKind_SaveDailyBankData = 1042;
	public const int NotifyKind_SaveLevelBankData = 1043;
	public const int NotifyKind_ShowDailyBank = 1044;
	public const int NotifyKind_ShowLevelBank = 1045;
	public const int NotifyKind_RemoveActiveIcon = 1046;
	public const int NotifyKind_CloseInformation = 1047;
	public const int NotifyKind_CloseActivitySub = 1048;
	public const int NotifyKind_MoneyReboundData = 1049;
	public const int NotifyKind_IsOpenMoneyRebound = 1050;
	public const int NotifyKind_ShowMoneyRebound = 1051;
	public const int NotifyKind_CloseMoneyRebound = 1052;
	public const int NotifyKind_ShowItemCardBag = 1053;
	public const int NotifyKind_ShowItemCardInfo = 1054;
	public const int NotifyKind_ClosePlayerInfo = 1055;
	public const int NotifyKind_OpenItemBag = 1056;
	public const int NotifyKind_IsOpenLuckyBox = 1057;
	public const int NotifyKind_ShowLuckyBox = 1058;
	public const int NotifyKind_UpdateLuckyBoxInfo = 1059;
	public const int NotifyKind_GetLuckyBoxReward = 1060;
	public const int NotifyKind_LuckyBoxBigWinOverCheck = 1062;
	public const int SUBJ_ITEM_CARD_LIST = 1063;
	public const int SUBJ_ITEM_CARD_INFO = 1064;
	public const int SUBJ_INVESTMENT_ENTER = 1099;
	public const int SUBJ_INVESTMENT_LEAVE = 1100;
	/// <summary>
	/// These three SUBJ_* names are aliases, not new kinds: SUBJ_MONEY_REBOUND is 1049,
	/// SUBJ_LUCKY_BOX is 1059 and SUBJ_VIP_LEVEL_UP is 1006.
	/// </summary>
	public const int SUBJ_MONEY_REBOUND = NotifyKind_MoneyReboundData;
	public const int SUBJ_LUCKY_BOX = NotifyKind_UpdateLuckyBoxInfo;
	public const int SUBJ_VIP_LEVEL_UP = NotifyKind_UpdateVipInfo;

	/// <summary>
	/// Kinds by the names cs_main sends them with.
	/// </summary>
	/// <summary>
	/// Kinds by the names the chat window sends them with.
	/// </summary>
	public enum eNotifyCode
	{
		/// <summary>
		/// This is an enum member, so comparing it with an int kind needs an explicit (int) cast.
		/// </summary>
		SHOW_PROFILE_PAGE = CommonNotify.COME_INTO_PLAYER_INFO,	// 開啟玩家資料 (acc id)
	}

	public static class EVENT_ID
	{
		/// <summary>
		/// COMMON_ID_CHECK_MESSAGE (1101) is a literal above every other kind here.
		/// COMMON_ID_HEAD_SHOT_INFO is just NotifyKind_OnReturnBaseInfo, 1025.
		/// </summary>
		public const int COMMON_ID_CHECK_MESSAGE = 1101;
		public const int COMMON_ID_HEAD_SHOT_INFO = NotifyKind_OnReturnBaseInfo;
	}

	public CommonSubject() : base("CommonSubject")
	{
	}

	//SINGLETONE
	public static CommonSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.COMMON; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly CommonSubject instance = new CommonSubject(); 
	}
}

public class CommonObs : Observer{
	// Kinds as the purchase and coin bank windows read them.
	public const int NOTIFY_SHOW_IAP = CommonSubject.NotifyKind_ShowInAppPurchase;
	public const int NOTIFY_HIDE_IAP = CommonSubject.NotifyKind_hideInAppPurchase;
	public const int NOTIFY_UPDATE_IAP = CommonSubject.NotifyKind_CreatePurchaseList;
	/// <summary>
	/// open_coin_bank_panel is the subject's 1033. The other coin bank kinds below are literals,
	/// 1094-1098, that CommonSubject does not declare; they fall in its unused range below
	/// SUBJ_INVESTMENT_ENTER's 1099.
	/// </summary>
	public const int open_coin_bank_panel = CommonSubject.NotifyKind_ShowCoinBank;
	public const int close_coin_bank_panel = 1094;
	public const int open_coin_bank_ui = 1095;
	public const int check_coin_bank_result = 1096;
	public const int fake_close_coin_bank_result = 1097;
	public const int coin_bank_change_vip_was_upgraded = 1098;

	/// <summary>
	/// Kinds as the VIP window reads them.
	/// </summary>
	public static class NotifyKind
	{
		/// <summary>
		/// PAYMENT_SUCCESS is 1005 and REFRESH_MONEY is 1006. REFRESH_MONEY is the same number as
		/// CommonSubject.SUBJ_VIP_LEVEL_UP.
		/// </summary>
		public const int PAYMENT_SUCCESS = CommonSubject.NotifyKind_ShowVipInfo;
		public const int REFRESH_MONEY = CommonSubject.NotifyKind_UpdateVipInfo;
	}

	public CommonObs(){
		// The observer is attached only once CommonObs.Instance is first read. That read also
		// forces CommonSubject.Instance into existence.
		CommonSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static CommonObs Instance {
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
 		internal static readonly CommonObs instance = new CommonObs(); 
	}
}
