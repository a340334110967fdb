/// <summary>
/// Declares the player info notification channel. PlayInfoSubject lists kinds for level, money,
/// jackpots, bingo experience, item card effects and the reward video, and PlayInfoObs attaches
/// itself to that subject's singleton when first built. EVENT_ID, eNotifyKind,
/// ACTION_HORSE_INVESTMENT_MONEY and the observer's constants alias those numbers, and PlayInfoObs
/// also borrows one CommonSubject kind. Both classes are lazily created singletons reached through
/// Instance.
/// </summary>
public class PlayInfoSubject : Subject
{
	public const int NotifyKind_SetMainLevel = 1000;
	public const int NotifyKind_SetMoney = 1001;
	public const int NotifyKind_AddMoney = 1002;
	public const int NotifyKind_SetJackpot = 1003;
	public const int NotifyKind_SetLotJackpot = 1004;
	public const int NotifyKind_SetBingoExp = 1005;
	public const int NotifyKind_SetItemCardEffect = 1006;
	/// <summary>
	/// ACTION_HORSE_INVESTMENT_MONEY is 1001, the same as NotifyKind_SetMoney and
	/// EVENT_ID.PLAYINFO_ID_UPDATE_MONEY.
	/// </summary>
	public const int ACTION_HORSE_INVESTMENT_MONEY = NotifyKind_SetMoney;
	public const int SHOW_REWARD_VIDEO = 1007;

	/// <summary>
	/// Kinds by the names cs_main sends them with.
	/// </summary>
	public static class EVENT_ID
	{
		public const int PLAYINFO_ID_UPDATE_GRADE = NotifyKind_SetMainLevel;
		public const int PLAYINFO_ID_UPDATE_MONEY = NotifyKind_SetMoney;
		public const int PLAYINFO_ID_EFFECT_ITEMCARD = NotifyKind_SetItemCardEffect;
	}

	/// <summary>
	/// Kinds by the names the bingo window sends them with.
	/// </summary>
	public enum eNotifyKind
	{
		/// <summary>
		/// The enum values are 1002 and 1005. Compare them with an int kind through an (int) cast.
		/// </summary>
		ADD_PRIZE = NotifyKind_AddMoney,
		ADD_EXP = NotifyKind_SetBingoExp,
	}

	public PlayInfoSubject() : base("PlayInfoSubject")
	{
	}
	
	//SINGLETONE
	public static PlayInfoSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	public override SubjectKind getSubjectKind() { return SubjectKind.PLAYER_INFO; }
	
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly PlayInfoSubject instance = new PlayInfoSubject(); 
	}
}

public class PlayInfoObs : Observer{
	// Kinds as the five-card poker panels read them.
	public const int NOTIFY_UPDATE_LEVEL = PlayInfoSubject.NotifyKind_SetMainLevel;
	public const int NOTIFY_UPDATE_GOLD = PlayInfoSubject.NotifyKind_SetMoney;
	/// <summary>
	/// This name takes CommonSubject's ShowBaseInfo (1000), not a PlayInfoSubject kind. 1000 is
	/// also NOTIFY_UPDATE_LEVEL's value.
	/// </summary>
	public const int NOTIFY_SHOW_PROFILE_INFO = CommonSubject.NotifyKind_ShowBaseInfo;

	public PlayInfoObs(){
		// Attaching happens once, on the first read of PlayInfoObs.Instance.
		PlayInfoSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static PlayInfoObs Instance {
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
 		internal static readonly PlayInfoObs instance = new PlayInfoObs(); 
	}
}
