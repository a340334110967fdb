/// <summary>
/// Channel for gift events. Kinds 1000 to 1009 cover received gifts and 1010 to 1015 cover
/// friend-request gifts.
/// </summary>
public class GiftSubject : Subject
{	
	public const int NotifyKind_LoadComplete = 1000;
	public const int NotifyKind_ShowGiftInfo = 1001;
	public const int NotifyKind_HideGiftInfo = 1002;
	public const int NotifyKind_ShowReceiveGift = 1003;
	public const int NotifyKind_InitReceiveGift = 1004;
	public const int NotifyKind_AddReceiveGift = 1005;
	public const int NotifyKind_RemoveReceiveGift = 1006;
	public const int NotifyKind_UpdateReceiveGiftNum = 1007;
	public const int NotifyKind_DisplayHandleGiftResultText = 1008;
	public const int NotifyKind_ReceiveGiftFinish = 1009;

	/// <summary>
	/// The "Firned" spelling is part of the identifier, and callers refer to it exactly as written.
	/// </summary>
	public const int NotifyKind_InitReceiveFirnedRequestGift = 1010;
	public const int NotifyKind_AddReceiveFirnedRequestGift = 1011;
	public const int NotifyKind_RemoveReceiveFirnedRequestGift = 1012;
	public const int NotifyKind_UpdateReceiveFirnedRequestGiftNum = 1013;
	public const int NotifyKind_DisplayHandleFirnedRequestGiftResultText = 1014;
	public const int NotifyKind_ReceiveFirnedRequestGiftFinish = 1015;
	
	public GiftSubject() : base("GiftSubject")
	{
	}

	//SINGLETONE
	public static GiftSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.GIFT; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		/// <summary>
 		/// The static constructor defers creating the instance until Instance is first read. The
 		/// runtime guarantees this happens only once.
 		/// </summary>
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly GiftSubject instance = new GiftSubject(); 
	}
}

/// <summary>
/// Creating this observer attaches it to GiftSubject. Because it is a singleton, it is registered
/// only once.
/// </summary>
public class GiftObs : Observer{
	public GiftObs(){
		GiftSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static GiftObs Instance {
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
 		internal static readonly GiftObs instance = new GiftObs(); 
	}
}
