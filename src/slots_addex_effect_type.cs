/// <summary>
/// Coin effects of cs_slot_prize_manager.showCoin: 0 copper (big win), 1 silver (big win),
/// 2 gold (jackpot), 3 diamond (mega win), as cs_slot_manager passes them.
/// </summary>
public enum slots_addex_effect_type
{
	silver_copper,
	silver,
	gold,
	diamond,
}
