/// <summary>
/// Declares the daily quest notification channel. DailyQuestSubject names six kinds, 1000 to 1005
/// with no gaps, and DailyQuestObs attaches itself to the subject's singleton when first built.
/// Both are lazily created singletons reached through Instance.
/// </summary>
public class DailyQuestSubject : Subject
{
	public const int NotifyKind_SetTimer = 1000;		// 設定現在時間
	public const int NotifyKind_FreshTime = 1001;			
	public const int NotifyKind_SetInfo = 1002;			// 設置info
	public const int NotifyKind_FreshInfo = 1003;			// 更新info
	public const int NotifyKind_GetReward = 1004;			// 領取獎勵
	public const int NotifyKind_CloseLoading = 1005;			// 關閉讀取

	public DailyQuestSubject() : base("DailyQuestSubject")
	{
	}
	
	//SINGLETONE
	public static DailyQuestSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.DAILYQUEST; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly DailyQuestSubject instance = new DailyQuestSubject(); 
	}
}

public class DailyQuestObs : Observer{
	public DailyQuestObs(){
		// Reading DailyQuestObs.Instance for the first time runs this constructor, which also
		// builds DailyQuestSubject.Instance if needed.
		DailyQuestSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static DailyQuestObs Instance {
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
 		internal static readonly DailyQuestObs instance = new DailyQuestObs(); 
	}
}
