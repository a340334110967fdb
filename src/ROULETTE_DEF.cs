/// <summary>
/// Roulette actions the table menu sends (DefRoulette's RT_ACT_TYPE codes: clear the bets, bets done
/// and spin, the wheel stopped, the win shown, the table cleaned up, bet again as last round) and the
/// server table states it checks (DefRoulette's RT_SERVER_STATE codes).
/// </summary>
public class ROULETTE_DEF
{
	public const int ACTION_CANCEL_BETCHIP = DefRoulette.RT_ACT_TYPE_CLEAR_BET;
	public const int ACTION_SPIN = DefRoulette.RT_ACT_TYPE_FINISH_BET;
	public const int ACTION_PLAY_WIN_EFFECT = DefRoulette.RT_ACT_TYPE_FINISH_SPIN;
	public const int ACTION_PLAY_WIN_CHIP_EFFECT = DefRoulette.RT_ACT_TYPE_FINISH_SHOW_RESULT;
	public const int ACTION_PLAY_LIGHT_EFFECT = DefRoulette.RT_ACT_TYPE_FINISH_CLEANUP;
	public const int ROU_USR_REUSE = DefRoulette.RT_ACT_TYPE_REBET;

	public const int ROU_TABLE_INIT = DefRoulette.RT_SERVER_STATE_INIT;
	public const int ROU_TABLE_PAYOUT = DefRoulette.RT_SERVER_STATE_RESULT;
}
