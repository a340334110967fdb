/// <summary>
/// Shared payment observer reached through Instance that attaches itself to PayMentSubject when
/// built. CHECK_RECEIPT_OK reuses that subject's ClosePayMent kind number.
/// </summary>
public class PayMentObs : Observer
{
	public const int CHECK_RECEIPT_OK = PayMentSubject.NotifyKind_ClosePayMent;	// 儲值活動結束

	public PayMentObs()
	{
		PayMentSubject.Instance.attachObserver(this);
	}	
	
    public static PayMentObs Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly PayMentObs instance = new PayMentObs();
    }
}
