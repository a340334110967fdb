/// <summary>
/// Declares the hint notification channel. HintSubject names two kinds, 1000 and 1001, and HintObs
/// attaches itself to the subject's singleton when first built, both reached through Instance.
/// </summary>
public class HintSubject : Subject
{
	public const int NotifyKind_ShowOverRankHint = 1000;
	public const int NotifyKind_ShowAchiHint = 1001;
	
	public HintSubject() : base("HintSubject")
	{
	}
	
	//SINGLETONE
	public static HintSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.HINT; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly HintSubject instance = new HintSubject(); 
	}
}

public class HintObs : Observer{
	public HintObs(){
		// The first read of HintObs.Instance runs this constructor, which also builds
		// HintSubject.Instance if needed.
		HintSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static HintObs Instance {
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
 		internal static readonly HintObs instance = new HintObs(); 
	}
}
