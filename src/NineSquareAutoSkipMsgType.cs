/// <summary>
/// Auto-spin-skip ids of the nine-square pop-ups (DefAutoSpinSkipID's).
/// </summary>
public enum NineSquareAutoSkipMsgType
{
	WIN_BIG = DefAutoSpinSkipID.TYPE_BIG_WIN,
	WIN_MEGA = DefAutoSpinSkipID.TYPE_MEGA_WIN,
	JACKPOT = DefAutoSpinSkipID.TYPE_JACKPOT,
	WIN_SUPERHIGH = DefAutoSpinSkipID.TYPE_FREE_SPIN_END,
	FEVER = DefAutoSpinSkipID.TYPE_FEVER_SPIN_END,
	WIN_ALL = DefAutoSpinSkipID.TYPE_LEVEL_UP,
}
