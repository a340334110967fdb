namespace GameStructure
{
	/// <summary>
	/// 活動轉盤送給伺服器的 client action 種類.
	/// </summary>
	public static class CS_OPERATION_CODE
	{
		public const uint ACTION = 93;		// 轉盤 (1 = 轉動)
	}
}
