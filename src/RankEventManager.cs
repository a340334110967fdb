/// <summary>
/// Declares the rank notification channel. RankSubject names five kinds, 1000 to 1004, and RankObs
/// attaches itself to the subject's singleton when first built, both reached through Instance.
/// </summary>
public class RankSubject : Subject
{
	public const int NotifyKind_RankSelf = 1000;
	public const int NotifyKind_OpenRank = 1001;
	public const int NotifyKind_UpdateLadder = 1002;
	public const int NotifyKind_UpdatePersonal = 1003;
	public const int NotifyKind_GottenAward = 1004;

	public RankSubject() : base("RankSubject")
	{
	}
	
	//SINGLETONE
	public static RankSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.RANK; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly RankSubject instance = new RankSubject(); 
	}
}

public class RankObs : Observer{
	public RankObs(){
		// The first read of RankObs.Instance runs this constructor, which also builds
		// RankSubject.Instance if needed.
		RankSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static RankObs Instance {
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
 		internal static readonly RankObs instance = new RankObs(); 
	}
}
