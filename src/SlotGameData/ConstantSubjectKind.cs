namespace SlotGameData
{
	/// <summary>
	/// Scratch card reward kinds (numbered as their share texts Scratch_share_word_0N) and the common
	/// notification sent when a big win is skipped.
	/// </summary>
	public enum ConstantSubjectKind
	{
		SCRATCH_BUY_WIN_1000 = 1,
		SCRATCH_FREE_WIN_500 = 2,
		SCRATCH_FREE_WIN_1000 = 3,
		SCRATCH_FREE_WIN_PIONEER = 4,
		SCRATCH_FREE_JACKPOT_100 = 6,
		SCRATCH_FREE_JACKPOT_NEW = 7,

		SPIN_SKIP_BIG_WIN_CLEAR = 1063,
	}
}
