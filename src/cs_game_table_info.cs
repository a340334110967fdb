/*
 * Holds a table id, a game id and a packed play-area id; the three getters unpack the area, tempo
 * and bet parts through cs_main helpers.
 */
using UnityEngine;

public class cs_game_table_info {
	public uint game_table_id;//牌桌id
	public int game_id;//遊戲id
	public uint play_area_id;//玩法id
  public cs_game_table_info(){}
  public uint getAreaID () {
    return cs_main.splitPlayAreaIDToAreaID(play_area_id);
  }
  public uint getTempoID () {
    return cs_main.splitPlayAreaIDToTempoID(play_area_id);
  }
  public uint getBetID () {
    return cs_main.splitPlayAreaIDToBetID(play_area_id);
  }
}
