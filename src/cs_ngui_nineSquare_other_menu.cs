using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The other players of a nine-square table: one info panel ("info_{n}") per other seat with the
/// player's level, money and fever (bell and star) counts. Players come and go through the in-game
/// table notices; level and money follow the player-info notices.
/// </summary>
public class cs_ngui_nineSquare_other_menu : cs_ngui_base
{
	private class menu_info
	{
		public GameObject _root;
		public UILabel _label_level;
		public UILabel _label_gold;
		public UILabel _label_bell;
		public UILabel _label_star;
		public GameObject _fever_icon;

		public void init()
		{
			_label_level.text = "0";
			_label_gold.text = "0";
			_label_bell.text = "0";
			_label_star.text = "0";
		}
	}

	// Seat id -> info panel of that seat.
	private Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();

	public cs_ngui_nineSquare_other_menu() : base(false, false)
	{
		_prefabName = "inGameNineSquare/panel_nineSquare_other_menu";
		_pixelPerfect = false;

		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
	}

	protected override void V_Create()
	{
		setOrder(DefNguiOrder.NINESQUARE_MENU);
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
		{
			if (notify_kind == InGameTableSubject.NotifyKind_JoinTable)
			{
				uint net_id = (uint)args[0];
				int seat_id = (int)args[1];
				cs_player_data player = cs_main.getInstance.getCsNSc.getSlotsPlayerData(net_id);
				if (player != null && _info_buf.ContainsKey(seat_id))
				{
					_info_buf[seat_id]._label_level.text = player.full_show_info.main_level.ToString();
					_info_buf[seat_id]._label_gold.text = GMethod.conversionCashPoint((double)player.full_show_info.money, 3, ",");
				}
			}
			else if (notify_kind == InGameTableSubject.NotifyKind_LeaveTable)
			{
				int seat_id = (int)args[0];
				if (_info_buf.ContainsKey(seat_id))
				{
					_info_buf[seat_id].init();
				}
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			uint net_id = (uint)args[0];
			if (net_id == cs_player_self_data.getInstance.net_id)
			{
				return;
			}
			int seat_id = cs_main.getInstance.getCsNSc.getSeatIdFromNetId(net_id);
			if (!_info_buf.ContainsKey(seat_id))
			{
				return;
			}
			if (notify_kind == PlayInfoSubject.NotifyKind_SetMainLevel)
			{
				_info_buf[seat_id]._label_level.text = args[1].ToString();
			}
			else if (notify_kind == PlayInfoSubject.NotifyKind_SetMoney)
			{
				_info_buf[seat_id]._label_gold.text = GMethod.conversionCashPoint((double)args[1], 3, ",");
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	/// <summary>
	/// Gives seat seat_id the ui_index-th info panel.
	/// </summary>
	public void bindFromSeatID(int seat_id, int ui_index)
	{
		string np = string.Format("info_{0}", ui_index);
		menu_info info = new menu_info();
		info._root = bindGameObject(np);
		info._label_level = bindLabel(np + "/label_level_num");
		info._label_gold = bindLabel(np + "/label_gold_num");
		info._label_bell = bindLabel(np + "/label_bell_num");
		info._label_star = bindLabel(np + "/label_star_num");
		info.init();
		_info_buf[seat_id] = info;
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

	/// <summary>
	/// The full layout has no room for the other players: the panel moves off screen.
	/// </summary>
	public void changeMode(bool isFull)
	{
		_panelGameObj.transform.localPosition = isFull ? new Vector3(0, -1000, 0) : Vector3.zero;
	}
}
