/// <summary>
/// Coin effect of a classic win, passed to cs_classic_prize_manager.showCoin. As on the video
/// slots (cs_slot_manager), mega win shows diamonds and jackpot gold.
/// </summary>
public enum PRIZE_COIN_TYPE
{
	COPPER = COIN_GAIN_TYPE.COPPER,
	SILVER = COIN_GAIN_TYPE.SILVER,
	JACKPOT = COIN_GAIN_TYPE.GOLD,
	MEGA = COIN_GAIN_TYPE.DIAMOND,
}
