namespace cs_user
{
	/// <summary>
	/// 每日登入送給伺服器的 client action 種類.
	/// </summary>
	public enum PROTOCOL : ushort
	{
		C_DAILYLOGIN = 98,
	}
}
