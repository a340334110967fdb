using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The other players of a pachislot table: one info panel per other seat with the player's level and money.
/// </summary>
public class cs_ngui_pachiSlot_other_menu : cs_ngui_seat_other_menu
{
	public cs_ngui_pachiSlot_other_menu() : base("inGame/panel_pachiSlot_other_menu")
	{
	}

	protected override cs_player_data getPlayerData(uint net_id)
	{
		return cs_main.getInstance.getCsPachiSlot.getPlayerData(net_id);
	}

	protected override int getSeatIdFromNetId(uint net_id)
	{
		return cs_main.getInstance.getCsPachiSlot.getSeatIdFromNetId(net_id);
	}
}
