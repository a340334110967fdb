/*
 * Shows the other players at a roulette table. Each seat registered through bindFromSeatID gets a
 * menu_info slot, keyed by seat id in _info_buf, that holds its face button, level label,
 * animation root and coloured mask. Observer notifications drive the slots: table notifications
 * fill or clear a seat, player-info notifications forward level and gold changes for players other
 * than the local one, and game-state notifications pop gold gains. Clicking a visible face looks
 * up that seat's player and republishes the account id through CommonSubject. A seat must be bound
 * before notifications for it arrive, or isContainsKey logs an error and the update is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class cs_ngui_roulette_other_menu : cs_ngui_base
{
	/// <summary>
	/// Maps seat id to slot. It is filled only by bindFromSeatID and nothing in this class removes
	/// entries, so when a player leaves, init resets and reuses that seat's slot.
	/// </summary>
	private Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();

	public cs_ngui_roulette_other_menu()
		: base(false, false)
	{
		_prefabName = "inGameRoulette/panel_roulette_other_menu";
		_pixelPerfect = false;
		// Subscribes to the three subjects whose notifications V_OnNguiBridge dispatches on.
		attachObesrvCb(InGameTableObs.Instance);
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		setOrder(DefNguiOrder.ROULETTE_OTHER_MENU);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// Scans every slot for the one whose face button raised the click. The event is
			// reported as handled (true) for any click, whether a slot matched or not.
			using (Dictionary<int, menu_info>.Enumerator enumerator = _info_buf.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, menu_info> current = enumerator.Current;
					if (!e.fromGameObj.Equals(current.Value._btn_face))
					{
						continue;
					}
					// The seat id maps back to a network id to fetch that player's data; a null
					// result sends nothing.
					cs_player_data roulettePlayerData = cs_main.getInstance.getCsRc.getRoulettePlayerData(cs_main.getInstance.getCsRc.getNetIdFromSeatId[current.Key]);
					if (roulettePlayerData != null)
					{
						ArrayList arrayList = new ArrayList();
						arrayList.Add((int)roulettePlayerData.full_show_info.accID);
						// Republishes the player's account id as notification 1000 on
						// CommonSubject for whatever listens there.
						CommonSubject.Instance.SubjectNotify(1000, arrayList);
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Dispatches first by subject, then by notify_kind. The args layout differs per case and each
	/// value is cast directly, so a sender with a different layout throws InvalidCastException.
	/// Seat lookups go through isContainsKey, which logs and skips unbound seats.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			// Level change: args are net id (uint), new level (uint) and XP gained (int). The
			// local player's own net id is ignored.
			if (notify_kind == 1000)
			{
				uint num = (uint)args[0];
				if (num != cs_player_self_data.getInstance.net_id)
				{
					// -1 means the net id has no seat at this table.
					int seatIdFromNetId = cs_main.getInstance.getCsRc.getSeatIdFromNetId(num);
					if (seatIdFromNetId != -1 && isContainsKey(seatIdFromNetId))
					{
						_info_buf[seatIdFromNetId].setLevel((uint)args[1], (int)args[2]);
					}
				}
			}
			else if (notify_kind == 1001)
			{
				// Gold change: args are net id (uint) and amount (double), again skipping the
				// local player.
				uint num2 = (uint)args[0];
				if (num2 != cs_player_self_data.getInstance.net_id)
				{
					int seatIdFromNetId2 = cs_main.getInstance.getCsRc.getSeatIdFromNetId(num2);
					if (seatIdFromNetId2 != -1 && isContainsKey(seatIdFromNetId2))
					{
						_info_buf[seatIdFromNetId2].setGold((double)args[1]);
					}
				}
			}
		}
		else
		{
			// Subjects other than the table and game state are ignored. Game state is handled
			// inside this block and returns, so only table notifications reach the code after it.
			if (suject.getSubjectKind() != SubjectKind.IN_GAME_TABLE)
			{
				if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
				{
					return;
				}
				{
					if (notify_kind == 1001)
					{
						Debug.Log("NotifyKind_Spin");
						int num3 = (int)args[0];
						if (num3 != cs_player_self_data.getInstance.SeatID && isContainsKey(num3) && _info_buf[num3]._btn_face.activeSelf)
						{
						}
					}
					else if (notify_kind == 999)
					{
						// Gold gain 999: args are seat id and amount. It is shown only for another
						// player's seat whose face is currently visible.
						int num4 = (int)args[0];
						if (num4 != cs_player_self_data.getInstance.SeatID)
						{
							double num5 = (double)args[1];
							if (isContainsKey(num4) && _info_buf[num4]._btn_face.activeSelf)
							{
								_info_buf[num4].showAddGold(num5);
							}
						}
					}
					return;
				}
			}
			// Table 1000, a player sat down: args are net id and seat id. The slot gets that
			// player's money, level (with no XP popup) and face.
			if (notify_kind == 1000)
			{
				uint num6 = (uint)args[0];
				int num7 = (int)args[1];
				cs_player_data roulettePlayerData = cs_main.getInstance.getCsRc.getRoulettePlayerData(num6);
				if (roulettePlayerData != null && isContainsKey(num7))
				{
					_info_buf[num7].setGold(roulettePlayerData.full_show_info.money);
					_info_buf[num7].setLevel(roulettePlayerData.full_show_info.main_level, 0);
					_info_buf[num7].showFace(roulettePlayerData.full_show_info.login_web_type, roulettePlayerData.full_show_info.login_web_UID, roulettePlayerData.full_show_info.profileImage, roulettePlayerData.full_show_info.nickname);
				}
			}
			else if (notify_kind == 1001)
			{
				// Table 1001, a seat was vacated: the slot returns to its hidden initial state.
				int num8 = (int)args[0];
				if (isContainsKey(num8))
				{
					_info_buf[num8].init();
				}
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	public void bindFromSeatID(int seat_id, int ui_index)
	{
		// Widget paths use ui_index while the key is seat_id, so a seat can be drawn in any UI
		// slot. Dictionary.Add throws on a seat id that is already bound. seat_id must lie in 0 to
		// 5, because menu_info.init indexes its six mask colours with it.
		_info_buf.Add(seat_id, new menu_info(bindGameObject(string.Format("info_{0}/button_face", ui_index)), bindLabel(string.Format("info_{0}/label_level_num", ui_index)), bindGameObject(string.Format("info_{0}/anim_root", ui_index)), bindSprite(string.Format("Colormask{0}", ui_index)), seat_id));
	}

	/// <summary>
	/// Membership test that logs an error naming the seat id when that seat was never bound.
	/// </summary>
	private bool isContainsKey(int seat_id)
	{
		if (_info_buf.ContainsKey(seat_id))
		{
			return true;
		}
		Debug.LogError("_info_buf overflow : " + seat_id);
		return false;
	}

	private class menu_info
	{
		public GameObject _btn_face;

		private GameObject _face;

		public UILabel _label_level;

		public GameObject _anim_obj;

		public UISprite _color_mask;

		public int _index;

		/// <summary>
		/// Mask colour per seat index; index 0 is plain white.
		/// </summary>
		private Color[] maskColor = new Color[6]
		{
			new Color(1f, 1f, 1f, 1f),
			new Color(187f / 255f, 20f / 255f, 187f / 255f, 1f),
			new Color(22f / 255f, 71f / 255f, 225f / 255f, 1f),
			new Color(21f / 255f, 162f / 255f, 25f / 255f, 1f),
			new Color(235f / 255f, 162f / 255f, 17f / 255f, 1f),
			new Color(187f / 255f, 20f / 255f, 17f / 255f, 1f)
		};

		public menu_info(GameObject btn_face, UILabel label_level, GameObject anim_obj, UISprite color_mask, int index)
		{
			_btn_face = btn_face;
			// The face image is the child named face under the button; the constructor throws if
			// that child is missing.
			_face = _btn_face.transform.Find("face").gameObject;
			_label_level = label_level;
			_anim_obj = anim_obj;
			_color_mask = color_mask;
			_index = index;
			// Slots start hidden, with level 0, until a player is shown.
			init();
		}

		public void init()
		{
			_label_level.text = "0";
			_btn_face.SetActive(false);
			_face.SetActive(false);
			_color_mask.color = maskColor[_index];
			_color_mask.gameObject.SetActive(false);
		}

		public void setGold(double num)
		{
		}

		public void setLevel(uint num, int add_num)
		{
			// The label always shows the new level. A non-zero add_num also spawns a floating XP
			// label; for example, add_num 5 shows "+ 5 XP" in white with a blue outline.
			_label_level.text = string.Empty + num;
			if (add_num != 0)
			{
				string text = "_prefab/jump_label";
				GameObject gameObject = ResourcesBundleLoader.Load(text, typeof(GameObject)) as GameObject;
				if (gameObject == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", text));
				}
				GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
				// Assigning transform.parent keeps the world transform, so the prefab's local
				// scale, position and rotation are copied back to lay the clone out relative to
				// _anim_obj.
				gameObject2.transform.parent = _anim_obj.transform;
				gameObject2.transform.localScale = gameObject.transform.localScale;
				gameObject2.transform.localPosition = gameObject.transform.localPosition;
				gameObject2.transform.localRotation = gameObject.transform.localRotation;
				UILabel component = gameObject2.transform.Find("Label").GetComponent<UILabel>();
				component.color = Color.white;
				component.effectColor = Color.blue;
				component.text = "+ " + add_num + " XP";
			}
		}

		public void showAddGold(double num)
		{
			// A zero amount shows nothing. Otherwise a green "+ amount" label floats up from the
			// same prefab the XP popup uses.
			if (num != 0.0)
			{
				string text = "_prefab/jump_label";
				GameObject gameObject = ResourcesBundleLoader.Load(text, typeof(GameObject)) as GameObject;
				if (gameObject == null)
				{
					Debug.LogError(string.Format("missing prefab: {0}", text));
				}
				GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
				gameObject2.transform.parent = _anim_obj.transform;
				gameObject2.transform.localScale = gameObject.transform.localScale;
				gameObject2.transform.localPosition = gameObject.transform.localPosition;
				gameObject2.transform.localRotation = gameObject.transform.localRotation;
				UILabel component = gameObject2.transform.Find("Label").GetComponent<UILabel>();
				component.color = Color.green;
				component.effectColor = Color.black;
				component.text = "+ " + num;
			}
		}

		public void showFace(int web_type, string uid, int profileImage, string name)
		{
			// Makes the mask and face button visible, then picks the image source.
			_color_mask.gameObject.SetActive(true);
			_btn_face.SetActive(true);
			// web_type 0 renames the face object to the uid and passes it to showProfileImage.
			// Other types compare the name with NUL characters trimmed from both ends: "Guest"
			// gets local image 98, and anyone else gets their profileImage index.
			if (web_type == 0)
			{
				_face.name = uid;
				cs_main.getInstance.getCsWS.showProfileImage(_face);
			}
			else if (name.Trim('\0').CompareTo("Guest") != 0)
			{
				GMethod.showLocalProfileImage(_face, profileImage);
			}
			else
			{
				GMethod.showLocalProfileImage(_face, 98);
			}
		}
	}
}
