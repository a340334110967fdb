/// <summary>
/// Declares the news notification channel. NewsSubject has a single kind, ShowNews (1000), and
/// NewsObs attaches itself to the subject's singleton when first built, both reached through
/// Instance.
/// </summary>
public class NewsSubject : Subject
{	
	public const int NotifyKind_ShowNews = 1000;
	
	public NewsSubject() : base("NewsSubject")
	{
	}

	//SINGLETONE
	public static NewsSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.NEWS; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly NewsSubject instance = new NewsSubject(); 
	}
}

public class NewsObs : Observer{
	public NewsObs(){
		// Reading NewsObs.Instance for the first time runs this and, with it,
		// NewsSubject.Instance.
		NewsSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static NewsObs Instance {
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
 		internal static readonly NewsObs instance = new NewsObs(); 
	}
}
