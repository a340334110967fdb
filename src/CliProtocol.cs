/// <summary>
/// Client action types (cs_net_sender.sendClientAction) of the horse race. 41 and 58 are the types the other
/// scenes send for the same requests (tournament info, leaving the race for the lobby); the two the code sends
/// nowhere else take free numbers below them.
/// </summary>
public enum CliProtocol
{
	CS_TOURNAMENT_PRIZE_UPDATE = 41,
	BC_HORSEACE_READY = 56,
	CS_BET_AUTO_SWITCH = 57,
	CS_HORSERACE_OUT = 58,
}
