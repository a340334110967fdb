/// <summary>
/// Coin effects of cs_classic_prize_manager.showCoin; the same numbers the video slots pass to
/// cs_slot_prize_manager.showCoin (0 copper, 1 silver, 2 gold, 3 diamond).
/// </summary>
public enum COIN_GAIN_TYPE
{
	COPPER,
	SILVER,
	GOLD,
	DIAMOND,
}
