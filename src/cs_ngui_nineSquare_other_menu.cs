using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The other players of a nine-square table: one info panel per other seat with the player's level,
/// money and fever (bell and star) counts.
/// </summary>
public class cs_ngui_nineSquare_other_menu : cs_ngui_seat_other_menu
{
	public cs_ngui_nineSquare_other_menu() : base("inGameNineSquare/panel_nineSquare_other_menu")
	{
	}

	protected override void V_Create()
	{
		setOrder(DefNguiOrder.NINESQUARE_MENU);
	}

	protected override cs_player_data getPlayerData(uint net_id)
	{
		return cs_main.getInstance.getCsNSc.getSlotsPlayerData(net_id);
	}

	protected override int getSeatIdFromNetId(uint net_id)
	{
		return cs_main.getInstance.getCsNSc.getSeatIdFromNetId(net_id);
	}

	protected override void init(menu_info info)
	{
		base.init(info);
		info._label_bell.text = "0";
		info._label_star.text = "0";
	}

	protected override void bindInfo(menu_info info, string np)
	{
		info._label_bell = bindLabel(np + "/label_bell_num");
		info._label_star = bindLabel(np + "/label_star_num");
	}

	/// <summary>
	/// Puts the machine's fever symbol plate on the seat's panel and shows its start counts.
	/// </summary>
	public void setFeverIconObj(int seat_id, GameObject plate, int bellCount, int starCount)
	{
		if (!_info_buf.ContainsKey(seat_id))
		{
			return;
		}
		menu_info info = _info_buf[seat_id];
		if (plate != null && info._fever_icon == null)
		{
			info._fever_icon = (GameObject)GameObject.Instantiate(plate);
			info._fever_icon.transform.parent = info._root.transform;
			info._fever_icon.transform.localPosition = Vector3.zero;
			info._fever_icon.transform.localScale = Vector3.one;
		}
		setFeverCount(seat_id, starCount, bellCount);
	}

	public void setFeverCount(int seat_id, int star, int bell)
	{
		if (!_info_buf.ContainsKey(seat_id))
		{
			return;
		}
		_info_buf[seat_id]._label_star.text = star.ToString();
		_info_buf[seat_id]._label_bell.text = bell.ToString();
	}
}
