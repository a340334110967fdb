using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The other players of a table: one info panel ("info_{n}") per other seat with the player's level
/// and money. Players come and go through the in-game table notices; level and money follow the
/// player-info notices. The game gives the players and their seats.
/// </summary>
public abstract class cs_ngui_seat_other_menu : cs_ngui_base
{
	protected class menu_info
	{
		public GameObject _root;
		public UILabel _label_level;
		public UILabel _label_gold;
		public UILabel _label_bell;
		public UILabel _label_star;
		public GameObject _fever_icon;
	}

	// Seat id -> info panel of that seat.
	protected Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();

	protected cs_ngui_seat_other_menu(string prefabName) : base(false, false)
	{
		_prefabName = prefabName;
		_pixelPerfect = false;

		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
	}

	protected abstract cs_player_data getPlayerData(uint net_id);

	protected abstract int getSeatIdFromNetId(uint net_id);

	/// <summary>Empties a seat's panel.</summary>
	protected virtual void init(menu_info info)
	{
		info._label_level.text = "0";
		info._label_gold.text = "0";
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
		{
			if (notify_kind == InGameTableSubject.NotifyKind_JoinTable)
			{
				uint net_id = (uint)args[0];
				int seat_id = (int)args[1];
				cs_player_data player = getPlayerData(net_id);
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
					init(_info_buf[seat_id]);
				}
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO
			&& (notify_kind == PlayInfoSubject.NotifyKind_SetMainLevel || notify_kind == PlayInfoSubject.NotifyKind_SetMoney))
		{
			uint net_id = (uint)args[0];
			if (net_id == cs_player_self_data.getInstance.net_id)
			{
				return;
			}
			int seat_id = getSeatIdFromNetId(net_id);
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
		bindInfo(info, np);
		init(info);
		_info_buf[seat_id] = info;
	}

	/// <summary>Binds a game's own labels of the panel at path np.</summary>
	protected virtual void bindInfo(menu_info info, string np)
	{
	}

	/// <summary>
	/// The full layout has no room for the other players: the panel moves off screen.
	/// </summary>
	public void changeMode(bool isFull)
	{
		_panelGameObj.transform.localPosition = isFull ? new Vector3(0, -1000, 0) : Vector3.zero;
	}
}
