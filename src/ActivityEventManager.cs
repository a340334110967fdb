/// <summary>
/// Defines the activity event channel. ActivitySubject holds the integer kinds for the weekly icon,
/// timed offer, turntable, coin bank limit and daily rank notifications, and ActivityObs attaches
/// itself to that subject. Both are lazily built singletons reached through Instance. The first
/// read of ActivityObs.Instance also builds ActivitySubject.Instance, because the observer's
/// constructor reads it. The UI_* names and the ActivityObs names are aliases of the NotifyKind_*
/// numbers, so each window keeps its own names while the numbers are declared once.
/// </summary>
public class ActivitySubject : Subject
{
	public const int NotifyKind_Open = 1000;
	public const int NotifyKind_TimeOut = 1001;
	public const int NotifyKind_Go = 1010;
	public const int NotifyKind_Collect = 1011;
	public const int NotifyKind_CollectComplete = 1012;
	public const int NotifyKind_CollectFail = 1013;
	public const int NotifyKind_leave = 1014;
	
	/// <summary>
	/// The timed offer, turntable and coin bank limit kinds continue the run after 1014. Within
	/// this subject each number from 1010 to 1029 is used once, along with 1000 and 1001; 1002-1009
	/// are unused.
	/// </summary>
	public const int NotifyKind_Open_TimedOffer = 1015;
	public const int NotifyKind_leave_TimedOffer = 1016;	
	
	public const int NotifiKind_Open_Turntable = 1017;
	public const int NotifyKind_leave_Turntable = 1018;
	public const int NotifyKind_Go_Turntable = 1019;
	public const int NotifyKind_Collect_Turntable = 1020;
	public const int NotifyKind_CollectComplete_Turntable = 1021;
	public const int NotifyKind_CollectFail_Turntable = 1022;
	public const int NotifyKind_TimeOut_Turntable = 1023;
	
	public const int NotifyKind_Open_CoinBank_Limit = 1024;
	public const int NotifyKind_CollectComplete_CoinBank_Limit = 1025;
	public const int NotifyKind_leave_CoinBank_Limit = 1026;
	
	public const int NotifyKind_UpdateData = 1027;
	
	public const int NotifyKind_OpenDailyRank = 1028;
	public const int NotifyKind_UpdateDailyRankRewardList = 1029;

	// 活動事件 (cs_activity_*_event) 送給活動視窗的通知
	public const int UI_WEEKLY_ICON_OPEN = NotifyKind_Open;
	public const int UI_WEEK_ICONS_RECEIVED = NotifyKind_CollectComplete;
	public const int UI_WEEK_ICONS_CLOSE = NotifyKind_leave;
	public const int UI_TIMED_OFFER_OPEN = NotifyKind_Open_TimedOffer;
	public const int UI_TIMED_OFFER_CLOSE = NotifyKind_leave_TimedOffer;
	public const int UI_TURNTABLE_OPEN = NotifiKind_Open_Turntable;
	public const int UI_TURNTABLE_CLOSE = NotifyKind_leave_Turntable;
	public const int UI_TURNTABLE_UPDATE = NotifyKind_Go_Turntable;
	public const int UI_TURNTABLE_GET = NotifyKind_Collect_Turntable;
	public const int UI_TURNTABLE_GET_AWARD = NotifyKind_CollectComplete_Turntable;
	public const int UI_TURNTABLE_NOT_GET_AWARD = NotifyKind_CollectFail_Turntable;

	/// <summary>
	/// Passes the subject's name to the base constructor; getSubjectKind below returns ACTIVITY for
	/// this subject.
	/// </summary>
	public ActivitySubject() : base("ActivitySubject")
	{
	}
	
	//SINGLETONE
	public static ActivitySubject Instance {
		get{
			return Soloist.instance;
		}
	}

	public override SubjectKind getSubjectKind() { return SubjectKind.ACTIVITY; }
	
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		/// <summary>
 		/// The empty static constructor keeps the runtime from building instance early, so it is
 		/// created when Soloist is first touched, which is the first read of Instance. The runtime
 		/// runs this initializer once, so Instance always returns the same object.
 		/// </summary>
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly ActivitySubject instance = new ActivitySubject(); 
	}
}

public class ActivityObs : Observer{
	// Kinds as the turntable window reads them.
	public const int TIME_UP = ActivitySubject.NotifiKind_Open_Turntable;
	public const int TABLE_TIMEOUT = ActivitySubject.NotifyKind_TimeOut_Turntable;
	public const int TABLE_GO = ActivitySubject.NotifyKind_Go_Turntable;
	public const int TABLE_COLLECT = ActivitySubject.NotifyKind_Collect_Turntable;
	public const int TABLE_COLLECT_COMPLETE = ActivitySubject.NotifyKind_CollectComplete_Turntable;
	public const int TABLE_COLLECT_FAIL = ActivitySubject.NotifyKind_CollectFail_Turntable;
	/// <summary>
	/// CLOSE is 1018, the same number as UI_TURNTABLE_CLOSE, and TIME_UP above equals
	/// UI_TURNTABLE_OPEN (1017). A window using these names and one using the UI_* names compare
	/// against identical kinds.
	/// </summary>
	public const int CLOSE = ActivitySubject.NotifyKind_leave_Turntable;

	/// <summary>
	/// Kinds as the coin bank limit window reads them.
	/// </summary>
	public static class notify_kind
	{
		public const int OPEN = ActivitySubject.NotifyKind_Open_CoinBank_Limit;
		public const int COLLECT_COMPLETE = ActivitySubject.NotifyKind_CollectComplete_CoinBank_Limit;
		public const int LEAVE = ActivitySubject.NotifyKind_leave_CoinBank_Limit;
	}

	public ActivityObs(){
		// Attaching happens in the constructor, so the singleton ActivityObs is attached only once
		// ActivityObs.Instance has been read.
		ActivitySubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static ActivityObs Instance {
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
 		internal static readonly ActivityObs instance = new ActivityObs(); 
	}
}
