namespace Game.Design{
	public static class DesignDefine  
	{
		/// <summary>
		/// テーブルのvip_state判定を何秒で行うか
		/// </summary>
		public const float	tableCkeckTime = 300;		// テーブルのvip_state判定条件
		/// <summary>
		/// Types 2 and 3 are matched as plain ints, so these numbers must stay fixed.
		/// </summary>
		public const int	NAME_AUTO_TYPE_2	= 2;		// ユーザー名自動変更タイプ（バベル対策ハード統計選択ニックネーム）
		public const int	NAME_AUTO_TYPE_3	= 3;		// ユーザー名自動変更タイプ（バベル対策 ハード倍率選択ニックネーム）
	}
}
