/// <summary>
/// Declares the daily login notification channel. DailyLoginSubject names the timer, button info,
/// reward id, reward, payment, guest and open kinds, and DailyLoginObs attaches itself to the
/// subject's singleton when first built. Both are lazily created singletons reached through
/// Instance.
/// </summary>
public class DailyLoginSubject : Subject
{
	public const int NotifyKind_SetTimer = 1000;		// 設定現在時間
	public const int NotifyKind_FreshTime = 1001;			
	public const int NotifyKind_SetInfo = 1002;			// 設置兩個按鈕資訊
	public const int NotifyKind_Reward_id = 1003;		// 設置獲獎Id	
	public const int NotifyKind_GetReward = 1004;			// 領取獎勵  
	
	/// <summary>
	/// 1005 has no kind in this subject, so the numbering resumes at 1006.
	/// </summary>
	public const int NotifyKind_PayMoney = 1006;			// 接收是否有儲值
	public const int NotifyKind_IsGuest = 1007;				// 是否為訪客，是就關閉View
	
	public const int NotifyKind_IsOpen = 1008;			// 是否開啟

	public DailyLoginSubject() : base("DailyLoginSubject")
	{
	}
	
	//SINGLETONE
	public static DailyLoginSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.DAILYLOGIN; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly DailyLoginSubject instance = new DailyLoginSubject(); 
	}
}

public class DailyLoginObs : Observer{
	public DailyLoginObs(){
		// Attaches during construction, which first happens on the first read of
		// DailyLoginObs.Instance.
		DailyLoginSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static DailyLoginObs Instance {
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
 		internal static readonly DailyLoginObs instance = new DailyLoginObs(); 
	}
}
