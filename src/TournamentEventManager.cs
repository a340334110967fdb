/// <summary>
/// Declares the tournament notification channel. TournamentSubject names kinds for tournament info,
/// rank, rewards and the lucky star round, and TournamentObs attaches itself to the subject's
/// singleton when first built. Both are lazily created singletons reached through Instance.
/// </summary>
public class TournamentSubject : Subject
{
	public const int NotifyKind_UpdateInfo = 1000;
	public const int NotifyKind_UpdateRank = 1001;
	public const int NotifyKind_UpdateSelf = 1002;
	public const int NotifyKind_MsgReward = 1003;
	public const int NotifyKind_UpdateSelfInfo = 1004;
	public const int NotifyKind_UpdateOverRall = 1005;
	public const int NotifyKind_UpdateTurnAward = 1006;
	public const int NotifyKind_CleanTurnAward = 1007;
	/// <summary>
	/// The lucky star kinds continue the same run, 1008 to 1012, so the subject uses every number
	/// from 1000 to 1012.
	/// </summary>
	public const int NotifyKind_LuckyStarGoLobby = 1008;
	public const int NotifyKind_LuckyStarStart = 1009;
	public const int NotifyKind_LcukyStarReady = 1010;
	public const int NotifyKind_LcukyStarEnd = 1011;
	public const int NotifyKind_LuckyStarFreshTime = 1012;
	
	public TournamentSubject() : base("TournamentSubject")
	{
	}
	
	//SINGLETONE
	public static TournamentSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.TOURNAMENT; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly TournamentSubject instance = new TournamentSubject(); 
	}
}

public class TournamentObs : Observer{
	public TournamentObs(){
		// Attaching happens during construction, which first occurs on the first read of
		// TournamentObs.Instance.
		TournamentSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static TournamentObs Instance {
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
 		internal static readonly TournamentObs instance = new TournamentObs(); 
	}
}
