/// <summary>
/// Declares the emotion notification channel. EmotionSubject names two kinds and EmotionObs
/// attaches itself to the subject's singleton when first built, both reached through Instance.
/// </summary>
public class EmotionSubject : Subject
{
	/// <summary>
	/// IsOpenEmo uses 999, one below SelectEmo's 1000.
	/// </summary>
	public const int NotifyKind_IsOpenEmo = 999;
	public const int NotifyKind_SelectEmo = 1000;
	
	public EmotionSubject() : base("EmotionSubject")
	{
	}
	
	//SINGLETONE
	public static EmotionSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.EMOTION; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly EmotionSubject instance = new EmotionSubject(); 
	}
}

public class EmotionObs : Observer{
	public EmotionObs(){
		// Attaching happens here, on the first read of EmotionObs.Instance.
		EmotionSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static EmotionObs Instance {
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
 		internal static readonly EmotionObs instance = new EmotionObs(); 
	}
}
