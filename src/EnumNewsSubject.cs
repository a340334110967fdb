/// <summary>
/// NewsSubject 的通知代碼.
/// </summary>
public enum EnumNewsSubject
{
	NEWS_SUBJECT_ADD_NEWS_CONTENT = NewsSubject.NotifyKind_ShowNews,
}
