/// <summary>
/// Declares the gift notification channel. GiftSubject lists kinds for the gift inbox and the
/// friend request gift list, and GiftObs attaches itself to that subject's singleton when first
/// built. GiftObs maps both the receive button names and the friend menu names onto those kinds, so
/// two names can carry one number. Both are lazily created singletons reached through Instance.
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
	/// The friend request kinds mirror the gift kinds above, offset by six. InitReceiveGift (1004)
	/// pairs with 1010, and ReceiveGiftFinish (1009) pairs with 1015.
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
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly GiftSubject instance = new GiftSubject(); 
	}
}

public class GiftObs : Observer{
	// 禮物系統送出的通知 (cs_gift_system)
	public const int RecvBtn_Alert = GiftSubject.NotifyKind_ShowReceiveGift;				// 收到禮物
	public const int RecvBtn_clearItem = GiftSubject.NotifyKind_InitReceiveGift;
	public const int RecvBtn_addItem = GiftSubject.NotifyKind_AddReceiveGift;				// (gift)
	public const int RecvBtn_removeItemInstently = GiftSubject.NotifyKind_RemoveReceiveGift;	// (gift id)
	public const int RecvBtn_setGiftNum = GiftSubject.NotifyKind_UpdateReceiveGiftNum;		// (數量字串)
	public const int RecvBtn_setLastRow = GiftSubject.NotifyKind_DisplayHandleGiftResultText;	// (gift id, 訊息)
	public const int RecvBtn_removeItem = GiftSubject.NotifyKind_ReceiveGiftFinish;			// (gift id)
	/// <summary>
	/// The friend request names run 1010-1015 in the same order as the gift names 1004-1009 above.
	/// </summary>
	public const int RecvBtn_clearFriendRequestItem = GiftSubject.NotifyKind_InitReceiveFirnedRequestGift;
	public const int RecvBtn_addFriendRequestItem = GiftSubject.NotifyKind_AddReceiveFirnedRequestGift;
	public const int RecvBtn_removeFriendRequestItemInstently = GiftSubject.NotifyKind_RemoveReceiveFirnedRequestGift;
	public const int RecvBtn_setFriendRequestGiftNum = GiftSubject.NotifyKind_UpdateReceiveFirnedRequestGiftNum;
	public const int RecvBtn_acceptResult = GiftSubject.NotifyKind_DisplayHandleFirnedRequestGiftResultText;
	public const int RecvBtn_removeFriendRequestItem = GiftSubject.NotifyKind_ReceiveFirnedRequestGiftFinish;

	// 好友選單收到的通知
	public const int _NTF_DONE_GIFT = GiftSubject.NotifyKind_InitReceiveFirnedRequestGift;
	/// <summary>
	/// These friend menu names repeat RecvBtn values. _NTF_DONE_GIFT equals
	/// RecvBtn_clearFriendRequestItem (1010), this one equals RecvBtn_addFriendRequestItem (1011),
	/// and the next equals RecvBtn_removeFriendRequestItemInstently (1012). A handler cannot tell
	/// them apart by number.
	/// </summary>
	public const int _NTF_RECEVIE_GIFT = GiftSubject.NotifyKind_AddReceiveFirnedRequestGift;
	public const int _NTF_REMOVE_RECEIVE_GIFT = GiftSubject.NotifyKind_RemoveReceiveFirnedRequestGift;

	public GiftObs(){
		// Attaching happens once, when GiftObs.Instance is first read.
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
