//--------------------------
// for FB Friends play info
//--------------------------
public class cs_friend_online_info
{
	//------------------
	public uint acc_id;
	//------------------
	public uint game_table_id;
	//------------------
	public int game_id;
	public int area_id;
	public int tempo;

	//------------------
	public int bet;
	/// <summary>
	/// A plain data holder. Nothing here checks that bet_min stays at or below bet_max.
	/// </summary>
	public int bet_min;
	public int bet_max;
	public int bet_base;
}
