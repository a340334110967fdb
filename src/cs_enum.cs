/// <summary>
/// 共用列舉
/// </summary>
public class cs_enum
{
	/// <summary>
	/// 伺服器動作: joining (ASJOIN) or leaving a club.
	/// </summary>
	public enum ACTION_SERVER
	{
		ASJOIN = 0,
	}
}
