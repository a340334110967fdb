/// <summary>
/// Declares the in-game table notification channel. InGameTableSubject names the join (1000) and
/// leave (1001) kinds, and InGameTableObs attaches itself to the subject's singleton when first
/// built. Both are reached through lazily created Instance properties.
/// </summary>
public class InGameTableSubject : Subject
{
	public const int NotifyKind_JoinTable = 1000;
	public const int NotifyKind_LeaveTable = 1001;

	public InGameTableSubject() : base("InGameTableSubject")
	{
	}
	
	//SINGLETONE
	public static InGameTableSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	public override SubjectKind getSubjectKind() { return SubjectKind.IN_GAME_TABLE; }
	
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly InGameTableSubject instance = new InGameTableSubject(); 
	}
}

public class InGameTableObs : Observer{
	public InGameTableObs(){
		// Attaches during construction, so the observer is attached only after
		// InGameTableObs.Instance is first read.
		InGameTableSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static InGameTableObs Instance {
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
 		internal static readonly InGameTableObs instance = new InGameTableObs(); 
	}
}
