/// <summary>
/// Action types carried by the client action packet (NetCmd.FlashClientAction, cs_net_sender.sendClientAction).
/// No table in src holds these; they take the free numbers below the literal action types the
/// code sends (9, 23, 34, 35, 37, 38, 41-43, 45, 50-52, 55, 58-66, 72), in declared order.
/// </summary>
public class NetAction
{
	public const uint JoinOtherGame = 1;
	public const uint CollectDayReward = 2;
	public const uint ClickFbLike = 3;
	public const uint CtsGetNewsList = 4;
	public const uint JoinGameByArea = 5;
	public const uint ClientGoToLobby = 6;
	public const uint ClientBigWinAccuPromotion = 7;
	public const uint PingResponse = 8;
	public const uint RankActType = 10;
	public const uint ShareAchievement = 11;
	public const uint C_WATCH_AD_VIDEO_TYPE = 12;
	public const uint C_SCRATCH_START = 13;
	public const uint C_SELECT_MONEY_CHEST_REWARD = 14;
}
