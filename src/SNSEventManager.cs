/// <summary>
/// Declares the social info notification channel. SNSInfoSubject names six kinds, 1000 to 1005, and
/// SNSInfoObs attaches itself to the subject's singleton when first built. SNSInfoObs also gives
/// three of those kinds the names its callers use. Both are lazily created singletons reached
/// through Instance.
/// </summary>
public class SNSInfoSubject : Subject
{
	public const int NotifyKind_DataLoadFinish = 1000;
	public const int NotifyKind_SetOnlineInfo = 1001;
	public const int NotifyKind_ShowFriendsMenu = 1002;
	public const int NotifyKind_UpdateFriendsMenuEffect = 1003;
	public const int NotifyKind_UpdateRecommendFriend = 1004;
	public const int NotifyKind_UpdateSNSInfo = 1005;

	public SNSInfoSubject() : base("SNSInfoSubject")
	{
	}
	
	//SINGLETONE
	public static SNSInfoSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	public override SubjectKind getSubjectKind() { return SubjectKind.SNS_INFO; }

	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly SNSInfoSubject instance = new SNSInfoSubject(); 
	}
}

public class SNSInfoObs : Observer{
	public const int InfoCount = SNSInfoSubject.NotifyKind_UpdateFriendsMenuEffect;		// 好友邀請數 ("0" = 無)
	/// <summary>
	/// _DONE_SNS_INFO is 1002 (ShowFriendsMenu) and _DONE_SNS_DEL_FRIEND is 1005 (UpdateSNSInfo).
	/// </summary>
	public const int _DONE_SNS_INFO = SNSInfoSubject.NotifyKind_ShowFriendsMenu;
	public const int _DONE_SNS_DEL_FRIEND = SNSInfoSubject.NotifyKind_UpdateSNSInfo;

	public SNSInfoObs(){
		// The observer is attached only when SNSInfoObs.Instance is first read.
		SNSInfoSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static SNSInfoObs Instance {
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
 		internal static readonly SNSInfoObs instance = new SNSInfoObs(); 
	}
}
