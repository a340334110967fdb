namespace cs_user
{
	/// <summary>
	/// 獎勵的遊戲種類, as betsetting.xml keys them.
	/// </summary>
	public enum TYPE_DEF
	{
		加刮卡 = DefGameID.SCRATCH,
	}
}
