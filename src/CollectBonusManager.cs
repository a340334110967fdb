/// <summary>
/// Declares the collect bonus notification channel. CollectBonusSubject names three kinds, 1000 to
/// 1002, and CollectBonusObs attaches itself to the subject's singleton in its constructor. Both
/// are created lazily through their Instance properties.
/// </summary>
public class CollectBonusSubject : Subject
{
	public const int NotifyKind_SetTimer = 1000;		// 設定現在時間
	public const int NotifyKind_ReadyTake = 1001;			// 準備可領取
	public const int NotifyKind_CoinEffect = 1002;			// 獲得錢幣特效

	public CollectBonusSubject() : base("CollectBonusSubject")
	{
	}
	
	//SINGLETONE
	public static CollectBonusSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.COLLECT_BONUS; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly CollectBonusSubject instance = new CollectBonusSubject(); 
	}
}

public class CollectBonusObs : Observer{
	public CollectBonusObs(){
		// The first read of CollectBonusObs.Instance builds this object, and this line then builds
		// CollectBonusSubject.Instance if nothing has read it yet.
		CollectBonusSubject.Instance.attachObserver( this );
	}
	
	//SINGLETONE
	public static CollectBonusObs Instance {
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
 		internal static readonly CollectBonusObs instance = new CollectBonusObs(); 
	}
}
