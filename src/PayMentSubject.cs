/// <summary>
/// Declares the payment notification subject. It is a lazily created singleton reached through
/// Instance, with one kind, 1000, and getSubjectKind returns PAY_MENT.
/// </summary>
public class PayMentSubject : Subject
{
	public const int NotifyKind_ClosePayMent = 1000;// 關閉讀取

	public PayMentSubject() : base("PayMentSubject")
	{
	}
	
	//SINGLETONE
	public static PayMentSubject Instance {
		get{
			return Soloist.instance;
		}
	}

	//目標庫
	public override SubjectKind getSubjectKind() { return SubjectKind.PAY_MENT; }
	
	//******************
	//SINGLETONE SOLOIST 
	//******************
	private class Soloist{
 		static Soloist() {}
 		//變數/方法必須是static的才能從static method來存取
 		internal static readonly PayMentSubject instance = new PayMentSubject(); 
	}
}
