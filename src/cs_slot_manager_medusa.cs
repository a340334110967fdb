/*
 * Drives a five-column slot board whose plates sit in a staggered layout. The layout flips between
 * a front arrangement (columns of 3 to 7 plates) and a back arrangement (7 down to 3) for the
 * player's free spins, and the code draws win lines between symbols on it. runSlot sets each
 * plate's target symbol and picks a spin-end callback, spinPlatePlane spins the plates column by
 * column, and each stopped plate calls stop until all 25 have stopped; afterStop then picks a
 * coroutine name and sets _run_prize_animation. Update starts that coroutine by name, raises
 * notification 1093 when a coroutine sets _addmoney, and starts the big win, jackpot or mega win
 * coin effect after a frame count. point turns a pair of symbol ids into a line sprite, and the
 * recursive path generators extend each win line along every route to the last column using fixed
 * adjacency maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class cs_slot_manager_medusa : cs_slot_manager
{
	protected int[] _final_plate;

	/// <summary>
	/// Scene children found in Start. fire_L and fire_R also play the flip animations: clip 1 when
	/// turning to the back layout, clip 0 when turning back to the front.
	/// </summary>
	private GameObject fire_L;

	private GameObject fire_R;

	private GameObject torch_L;

	private GameObject torch_R;

	/// <summary>
	/// The two backgrounds cross-fade by alpha over 1.5 s when the board flips: background is
	/// opaque in the front layout, background2 in the back layout.
	/// </summary>
	private GameObject background;

	private GameObject background2;

	/// <summary>
	/// Templates line0 to line5 under the line layer, indexed by the line type that point computes
	/// from a pair of symbol ids.
	/// </summary>
	private GameObject[] _linetype;

	/// <summary>
	/// Explosion clones made by showDisEffect, one per plate; only delDisEffect destroys them.
	/// </summary>
	private List<GameObject> boom;

	/// <summary>
	/// Plate prefab handed to initPlate; Start takes its material once and then clears this field.
	/// </summary>
	private GameObject _get_Mat_obj;

	/// <summary>
	/// Every line segment drawn for the current win display; hideAllLine destroys them and empties
	/// the list.
	/// </summary>
	private List<GameObject> _all_line;

	/// <summary>
	/// True while the plates are in the back layout. point only draws when this flag agrees with
	/// _is_free_spin: front layout with neither set, back layout with both set.
	/// </summary>
	private bool _is_turn;

	/// <summary>
	/// One-frame flag set by the prize coroutines and consumed by Update to raise notification
	/// 1093; _is_added limits it to once per spin.
	/// </summary>
	private bool _addmoney;

	private bool _is_added;

	/// <summary>
	/// Set by afterStop on each player free spin that is not the last one; Update then shows the
	/// medusa score with the win value and clears the flag. A jackpot result clears it first.
	/// </summary>
	private bool _is_x2;

	/// <summary>
	/// Front layout: plate count per column, 25 in all. _firstid holds where each column starts in
	/// _plate_id, as running sums: 0, 0+3, 3+4, 7+5, 12+6.
	/// </summary>
	private int[] _numofcol;

	private int[] _firstid;

	/// <summary>
	/// First real symbol id (0 to 19) of each front column. Each column holds one fewer real symbol
	/// than it has plates, so counts of 2, 3, 4, 5, 6 give starts 0, 2, 5, 9, 14.
	/// </summary>
	private int[] _real_firstid;

	/// <summary>
	/// The back layout mirrors the front: 7 down to 3 plates per column, _plate_id offsets 0, 7,
	/// 13, 18, 22, and real symbol starts 0, 6, 11, 15, 18 (6, 5, 4, 3, 2 real symbols).
	/// </summary>
	private int[] _numofcol_back;

	private int[] _firstid_back;

	private int[] _real_firstid_back;

	/// <summary>
	/// Equal to the column index; point subtracts or adds it so that linked ids in adjacent columns
	/// map onto line types 0 to 5.
	/// </summary>
	private int[] _weightofcol;

	/// <summary>
	/// Every path from a win line's last symbol to the last column, filled by the recursive
	/// generators for the front (temp) or back layout, and cleared by hideAllLine.
	/// </summary>
	private List<List<int>> temp_vPaylines;

	private List<List<int>> back_vPaylines;

	/// <summary>
	/// Adjacency maps from a symbol id to the ids it may link to in the next column, with 255 as
	/// the only entry for last-column ids. Both are built once in Start.
	/// </summary>
	private Dictionary<int, List<int>> mapNodeDatas;

	private Dictionary<int, List<int>> mapNodeDatas_back;

	/// <summary>
	/// When afterStop sees this on a player spin with no prize layer, it flips the board back to
	/// the front layout and clears the flag.
	/// </summary>
	public bool _free_spin_end;

	/// <summary>
	/// Reset in each afterStop and set only for jackpot, special_event 2 and big wins; it is sent
	/// with notification 1093.
	/// </summary>
	private bool _any_win;

	public cs_slot_manager_medusa()
	{
		_numofcol = new int[]
		{
			3,
			4,
			5,
			6,
			7
		};
		_firstid = new int[]
		{
			0,
			3,
			7,
			12,
			18
		};
		_real_firstid = new int[]
		{
			0,
			2,
			5,
			9,
			14
		};
		_numofcol_back = new int[]
		{
			7,
			6,
			5,
			4,
			3
		};
		_firstid_back = new int[]
		{
			0,
			7,
			13,
			18,
			22
		};
		_real_firstid_back = new int[]
		{
			0,
			6,
			11,
			15,
			18
		};
		_weightofcol = new int[]
		{
			0,
			1,
			2,
			3,
			4
		};
		this._linetype = new GameObject[6];
		this.boom = new List<GameObject>();
		this._all_line = new List<GameObject>();
		this.temp_vPaylines = new List<List<int>>();
		this.back_vPaylines = new List<List<int>>();
		this.mapNodeDatas = new Dictionary<int, List<int>>();
		this.mapNodeDatas_back = new Dictionary<int, List<int>>();
	}

	/// <summary>
	/// Hides the decorations first. Only if initPlate has already stored a plate prefab does it
	/// show them with that prefab's material, build both adjacency maps and fetch the line
	/// templates; clearing _get_Mat_obj afterwards stops this from running twice. The path
	/// generators read those maps, so initPlate has to run before Start.
	/// </summary>
	private void Start()
	{
		this._is_turn = false;
		this.fire_L = base.transform.Find("fire_L").gameObject;
		this.fire_R = base.transform.Find("fire_R").gameObject;
		this.torch_L = base.transform.Find("torch_L").gameObject;
		this.torch_R = base.transform.Find("torch_R").gameObject;
		this.background = base.transform.Find("ingame_background").gameObject;
		this.background2 = base.transform.Find("ingame_background2").gameObject;
		this.fire_L.SetActive(false);
		this.fire_R.SetActive(false);
		this.torch_L.SetActive(false);
		this.torch_R.SetActive(false);
		this.background.SetActive(false);
		this.background2.SetActive(false);
		if (this._get_Mat_obj != null)
		{
			Material sharedMaterial = this._get_Mat_obj.GetComponent<MeshRenderer>().sharedMaterial;
			this.fire_L.SetActive(true);
			this.fire_R.SetActive(true);
			this.torch_L.SetActive(true);
			this.torch_R.SetActive(true);
			this.background.SetActive(true);
			this.background2.SetActive(true);
			this.fire_L.GetComponent<MeshRenderer>().material = sharedMaterial;
			this.fire_R.GetComponent<MeshRenderer>().material = sharedMaterial;
			this.torch_L.GetComponent<MeshRenderer>().material = sharedMaterial;
			this.torch_R.GetComponent<MeshRenderer>().material = sharedMaterial;
			this.background.GetComponent<MeshRenderer>().material = sharedMaterial;
			this.background2.GetComponent<MeshRenderer>().material = sharedMaterial;
			this.InitPaylineDatas();
			this.InitPayLineBackDatas();
			for (int i = 0; i < this._linetype.Length; i++)
			{
				string str = "line" + i.ToString();
				this._linetype[i] = this._slot_line_layer.transform.Find(str).gameObject;
				this._linetype[i].GetComponent<MeshRenderer>().material = sharedMaterial;
			}
			this._get_Mat_obj = null;
		}
	}

	private void Update()
	{
		// afterStop and playFullPrizeAnimation only set this flag, and the coroutine starts here
		// by name. As a result, playFullPrizeAnimation restarts each time it finishes, looping
		// until initSlotState stops all coroutines and clears _animation_name.
		if (this._run_prize_animation)
		{
			this._run_prize_animation = false;
			base.StartCoroutine(this._animation_name);
		}
		if (this._addmoney)
		{
			this._addmoney = false;
			// Payload order for 1093: seat id, total line win, free-spin flag, and whether
			// afterStop marked the result as a jackpot, special_event 2 or big win.
			ArrayList arrayList = new ArrayList();
			arrayList.Add(this._seat_id);
			arrayList.Add(this._slots_result_data.win_line_value);
			arrayList.Add(this._is_free_spin);
			arrayList.Add(this._any_win);
			GameStateSubject.Instance.SubjectNotify(1093, arrayList);
			if (this.isPlayer())
			{
				cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
			}
			if (this.isPlayer() && this._is_x2)
			{
				this._is_x2 = false;
				cs_slot_main.getInstance.getNguiSlotMenu.showMedusaScore(true, this._slots_result_data.win_line_value);
			}
		}
		// States 2, 3 and 5 are set by afterStop through changeState. Each counts frames while
		// below its threshold and starts its coin coroutine once, on the frame the count reaches
		// 100, 15 or 100; after that the count stops changing.
		switch (this._state)
		{
		case 2:
			if (this._state_frame < 100)
			{
				this._state_frame++;
				if (this._state_frame >= 100)
				{
					if (GameConfig.DEBUG)
					{
						Debug.Log("顯示 big win");
					}
					base.StartCoroutine(this.playBigWinCoin(this.isPlayer()));
				}
			}
			break;
		case 3:
			if (this._state_frame < 15)
			{
				this._state_frame++;
				if (this._state_frame >= 15)
				{
					if (GameConfig.DEBUG)
					{
						Debug.Log("顯示 Jackpot");
					}
					base.StartCoroutine(this.playJackpotCoin(this.isPlayer()));
				}
			}
			break;
		case 5:
			if (this._state_frame < 100)
			{
				this._state_frame++;
				if (this._state_frame >= 100)
				{
					if (GameConfig.DEBUG)
					{
						Debug.Log("顯示 mega win");
					}
					base.StartCoroutine(this.playMegaWinCoin(this.isPlayer()));
				}
			}
			break;
		}
	}

	/// <summary>
	/// Attaches the VIP animation object 25 units along -z under the board and copies the local
	/// positions of the 20 real-symbol plates into its _animPos. initPlate must have built
	/// _slot_plate first; the two flips refresh these positions later.
	/// </summary>
	public override void bindSlotVipAnimManager()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(cs_main.getInstance.getCsAM.data_buffer.getVipAnim);
		gameObject.transform.parent = base.gameObject.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -25f);
		gameObject.transform.name = "_vipShow_object";
		this._vipShow = gameObject.transform.GetComponent<cs_vipShow_base>();
		this._vipShow.initData(this._slot_id);
		this._vipShow.initShow();
		this._vipShow._animPos = new Vector3[20];
		for (int i = 0; i < 20; i++)
		{
			this._vipShow._animPos[i] = this._slot_plate[i].transform.localPosition;
		}
	}

	public override void initPlate(GameObject obj, int[] start_frame)
	{
		this._get_Mat_obj = obj;
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		this._slot_id = cs_xml_data.getInstance.getSlotID(betID);
		this._isVipSlot = ((cs_xml_data.getInstance.isVipSlot(this._slot_id) <= 0) ? false : true);
		this._isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(this._slot_id);
		cs_changeshow_data_xml vipChangeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", this._slot_id);
		if (vipChangeShowData != null)
		{
			this._vipMode = vipChangeShowData.getShowType;
		}
		// (3 + 7) * 5 / 2 = 25, which equals the sum of _numofcol.
		this.MAX_PLATE = (this._numofcol[0] + this._numofcol[4]) * this._numofcol.Length / 2;
		this._slot_plate = new GameObject[this.MAX_PLATE];
		// Position p in column-major order holds plate id _plate_id[p]. Each column starts with a
		// filler id (20 to 24) followed by its real ids in ascending order, so the real ids are
		// met as 0 to 19 in build order.
		this._plate_id = new int[]
		{
			20,
			0,
			1,
			21,
			2,
			3,
			4,
			22,
			5,
			6,
			7,
			8,
			23,
			9,
			10,
			11,
			12,
			13,
			24,
			14,
			15,
			16,
			17,
			18,
			19
		};
		// Column i sits at x = OP_X + i*OFF_X, with its plates OFF_Y apart from the current OP_Y.
		// Example: column 1 covers positions _firstid[1] = 3 to 6, which are plate ids 21, 2, 3
		// and 4.
		for (int i = 0; i < this._numofcol.Length; i++)
		{
			for (int j = 0; j < this._numofcol[i]; j++)
			{
				float num = this.OP_X + this.OFF_X * (float)i;
				float num2 = this.OP_Y + this.OFF_Y * (float)j;
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(obj);
				// Each plate gets the medusa plate component and is told its column's plate count
				// and the column's start height.
				gameObject.AddComponent<cs_slot_plate_medusa>();
				gameObject.GetComponent<cs_slot_plate_medusa>()._col = this._numofcol[i];
				gameObject.GetComponent<cs_slot_plate_medusa>().READY_Y = this.OP_Y;
				gameObject.transform.parent = base.gameObject.transform;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.localPosition = new Vector3(num, num2, 15f);
				gameObject.transform.name = "plate_" + this._plate_id[this._firstid[i] + j];
				gameObject.GetComponent<cs_slot_plate>().addCycleNum(i);
				this._slot_plate[this._plate_id[this._firstid[i] + j]] = gameObject;
				PackedSprite component = gameObject.GetComponent<PackedSprite>();
				if (this._plate_id[this._firstid[i] + j] < 20)
				{
					// start_frame holds 1-based symbol types indexed by real id, hence the -1.
					// Filler plates get a random symbol frame instead.
					component.SetFrame("slot", start_frame[this._plate_id[this._firstid[i] + j]] - 1);
				}
				else
				{
					int frame = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
					component.SetFrame("slot", frame);
				}
				if (this._plate_id[this._firstid[i] + j] < 20)
				{
					// Because real ids are met in ascending order, the index into _prize_position
					// equals the plate id. The flips rely on this when they overwrite entries by
					// id.
					this.getCsSlotPrizeManager()._prize_position.Add(new Vector3(num, num2, 0f));
				}
			}
			// Each column is one plate longer than the one before, so its start moves back by half
			// a step. Its centre, OP_Y + OFF_Y*(n-1)/2, therefore stays level with the previous
			// column's. OP_Y stays changed; the flips reset it to a fixed value before relaying
			// the plates.
			this.OP_Y += this.OFF_Y * -1f / 2f;
		}
	}

	/// <summary>
	/// Acts only when a prize layer from the previous spin is still registered. It cancels the
	/// pending prize start, shows every plate again, removes the lines, clears the prize layer,
	/// resets VIP plate scale and overlays for the player, and stops every coroutine on this
	/// behaviour. runSlot calls it before starting the new spin coroutine, so that coroutine is
	/// unaffected.
	/// </summary>
	public override void initSlotState()
	{
		if (this.getCsSlotPrizeManager().isPrizeLayer())
		{
			this._run_prize_animation = false;
			for (int i = 0; i < this.MAX_PLATE; i++)
			{
				this._slot_plate[i].SetActive(true);
			}
			this.hideAllLine();
			this.getCsSlotPrizeManager().clearPrizeLayer();
			if (this._isChangeShowSlot && this.isPlayer())
			{
				this._vipShow.hideVipAnimLayer();
				this._vipShow.reset();
				for (int j = 0; j < this._slot_plate.Length; j++)
				{
					this._slot_plate[j].transform.localScale = Vector3.one;
					if (this._slot_plate[j].transform.childCount > 0)
					{
						this._slot_plate[j].transform.GetChild(0).gameObject.SetActive(false);
					}
				}
			}
			base.StopAllCoroutines();
			this._animation_name = string.Empty;
		}
	}

	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
	{
		// Reset so the next prize coroutine can raise the win notification once for this spin.
		this._is_added = false;
		this._slots_result_data = null;
		this._is_free_spin = free_spin;
		this._final_plate = new int[slots_result_data.source_symbol_types.Length];
		this.initSlotState();
		this.hideAllLine();
		// The spin-end callback is chosen here and invoked once by afterStop: a free or normal
		// variant, replaced by the jackpot variant when special_event is 1.
		if (!this._is_free_spin)
		{
			this._spinEndCallback = new cs_slot_manager.spinEndCallback(this.onSpinComplete);
			if (slots_result_data.special_event == 1)
			{
				this._spinEndCallback = new cs_slot_manager.spinEndCallback(this.onJackpotSpinComplete);
			}
		}
		else
		{
			this._spinEndCallback = new cs_slot_manager.spinEndCallback(this.onFreeSpinComplete);
			if (slots_result_data.special_event == 1)
			{
				this._spinEndCallback = new cs_slot_manager.spinEndCallback(this.onJackpotFreeSpinComplete);
			}
		}
		this.getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, this.seatID);
		if (this._isChangeShowSlot && slots_result_data.vipAnim > 0 && this.isPlayer())
		{
			this._vipShow.registerVipShow(slots_result_data);
		}
		// For a normal VIP packet, each plate gets its VIP mode plus both its first and its final
		// symbol; otherwise it gets only the final symbol. Server types are 1-based, hence the -1,
		// and result index i goes to plate id i.
		if (this._isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
		{
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
			{
				cs_slot_plate component = this._slot_plate[i].GetComponent<cs_slot_plate>();
				component._vipMode = this._vipMode;
				component._final_plate = slots_result_data.source_symbol_types[i] - 1;
				component._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
			}
		}
		else
		{
			for (int j = 0; j < slots_result_data.source_symbol_types.Length; j++)
			{
				cs_slot_plate component2 = this._slot_plate[j].GetComponent<cs_slot_plate>();
				component2._final_plate = slots_result_data.source_symbol_types[j] - 1;
			}
		}
		// Stored only after the plates are configured; spinPlatePlane, stop and afterStop read it.
		this._slots_result_data = slots_result_data;
		base.StartCoroutine("spinPlatePlane");
		if (this._isChangeShowSlot)
		{
			base.StartCoroutine(this.playVipSubAnimation(this.isPlayer()));
		}
	}

	protected override IEnumerator spinPlatePlane()
	{
		// On the player's first free spin the board flips to the back layout. Plates are hidden
		// and relaid, the fires play clip 1, and _is_turn is set before the plates reappear, so
		// point uses back-layout line types from then on.
		if (this.isPlayer() && this._is_free_spin && !this._is_turn)
		{
			this.turnBackPlate();
			yield return new WaitForSeconds(0.7f);
			this.fire_L.GetComponent<PackedSprite>().PlayAnim(1);
			this.fire_R.GetComponent<PackedSprite>().PlayAnim(1);
			yield return new WaitForSeconds(0.8f);
			this._is_turn = true;
			this.turnPlateEnd();
		}
		bool donotSpin = false;
		bool fastSpin = this._slots_result_data.fastspin;
		int[] num;
		int[] firstid;
		// Other players' free spins do not animate. Each plate goes straight to stop, so the 25th
		// call runs afterStop inside this loop.
		if (this._is_free_spin && this.isPlayer())
		{
			num = this._numofcol_back;
			firstid = this._firstid_back;
		}
		else if (this._is_free_spin && !this.isPlayer())
		{
			donotSpin = true;
			num = this._numofcol;
			firstid = this._firstid;
		}
		else
		{
			num = this._numofcol;
			firstid = this._firstid;
		}
		for (int i = 0; i < num.Length; i++)
		{
			for (int j = firstid[i]; j < firstid[i] + num[i]; j++)
			{
				cs_slot_plate sp = this._slot_plate[this._plate_id[j]].GetComponent<cs_slot_plate>();
				if (!donotSpin)
				{
					// In VIP mode 2, only the column whose index matches the configured special
					// row spins with the extra flag.
					if (this._isChangeShowSlot && this._vipMode == 2)
					{
						cs_changeshow_data_xml vipChangeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", this._slot_id);
						if (vipChangeShowData != null)
						{
							if (i == vipChangeShowData.getSpSymbolRow)
							{
								sp.Spin(fastSpin, true);
							}
							else
							{
								sp.Spin(fastSpin, false);
							}
						}
						else
						{
							sp.Spin(fastSpin, false);
						}
					}
					else
					{
						sp.Spin(fastSpin, false);
					}
				}
				else
				{
					this.stop(this._slot_plate[this._plate_id[j]]);
				}
			}
			// Columns start 0.15 s apart, so the fifth column starts spinning 0.6 s after the
			// first.
			yield return new WaitForSeconds(0.15f);
		}
		yield break;
	}

	protected override IEnumerator playLinePrizeAnimationThenSend()
	{
		int[] win_line = new int[this._slots_result_data.win_line_number];
		float win_line_number = (float)this._slots_result_data.win_line_number;
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = this._slots_result_data.win_line_datas[i].win_line_id;
		}
		yield return new WaitForSeconds(0.1f);
		for (int k = 0; k < win_line.Length; k++)
		{
			if (this.isPlayer())
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
			}
			if (!this._is_free_spin)
			{
				int lay = 0;
				SlotsWinLineData line_data = this._slots_result_data.win_line_datas[k];
				// Solid segments join consecutive win symbols. Dimmed segments (frame 1) then
				// extend from the last win symbol along every path the adjacency map allows to the
				// last column.
				for (int j = 0; j < line_data.win_locIDs.Length - 1; j++)
				{
					this._all_line.Add(this.point(line_data.win_locIDs[j], line_data.win_locIDs[j + 1], true, lay++));
					yield return new WaitForSeconds(0.02f);
				}
				// The generator only appends to temp_vPaylines, so hideAllLine at the end of each
				// line must empty it before the next line's paths are generated.
				this.TempGeneratePaylineDatas(line_data.win_locIDs[line_data.win_locIDs.Length - 1], new List<int>());
				for (int j = 0; j < this.temp_vPaylines.Count; j++)
				{
					for (int m = 0; m < this.temp_vPaylines[j].Count - 1; m++)
					{
						this._all_line.Add(this.point(this.temp_vPaylines[j][m], this.temp_vPaylines[j][m + 1], false, lay++));
						yield return new WaitForSeconds(0.005f);
					}
				}
			}
			else
			{
				int lay = 0;
				SlotsWinLineData line_data = this._slots_result_data.win_line_datas[k];
				for (int j = 0; j < line_data.win_locIDs.Length - 1; j++)
				{
					this._all_line.Add(this.point(line_data.win_locIDs[j], line_data.win_locIDs[j + 1], true, lay++));
					yield return new WaitForSeconds(0.02f);
				}
				this.BackGeneratePaylineDatas(line_data.win_locIDs[line_data.win_locIDs.Length - 1], new List<int>());
				for (int j = 0; j < this.back_vPaylines.Count; j++)
				{
					for (int n = 0; n < this.back_vPaylines[j].Count - 1; n++)
					{
						this._all_line.Add(this.point(this.back_vPaylines[j][n], this.back_vPaylines[j][n + 1], false, lay++));
						yield return new WaitForSeconds(0.00285f);
					}
				}
			}
			// The display time is shared among the lines: with 3 lines, each stays 0.3 s, about
			// 0.9 s in total plus drawing time.
			yield return new WaitForSeconds(0.9f / win_line_number);
			this.hideAllLine();
		}
		// Only the first prize coroutine to get here on this spin raises the flag that Update
		// turns into notification 1093.
		if (!this._is_added)
		{
			this._is_added = true;
			this._addmoney = true;
		}
		yield return new WaitForSeconds(0.8f);
		// Free spins wait an extra 0.8 s before the player's client sends action 9.
		if (this.isPlayer())
		{
			if (this._is_free_spin)
			{
				yield return new WaitForSeconds(0.8f);
			}
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}
		yield break;
	}

	protected override IEnumerator playFreeSpinAnimationThenSend()
	{
		SlotsWinScatterData Scatter_data = this._slots_result_data.win_scatter_data;
		int lay = 0;
		// Links the scatter symbols in order with solid segments, playing one sound per segment
		// for the player.
		for (int i = 0; i < Scatter_data.loc.Length - 1; i++)
		{
			if (this.isPlayer())
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
			}
			this._all_line.Add(this.point(Scatter_data.loc[i], Scatter_data.loc[i + 1], true, lay++));
			yield return new WaitForSeconds(0.02f);
		}
		yield return new WaitForSeconds(1.4f);
		this.hideAllLine();
		if (this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1), false);
		}
		// Scatter plates stay hidden while prize 0 is shown over them, then come back.
		for (int j = 0; j < Scatter_data.loc.Length; j++)
		{
			this._slot_plate[Scatter_data.loc[j]].SetActive(false);
		}
		this.getCsSlotPrizeManager().showPrize(0, 0);
		yield return new WaitForSeconds(1f);
		this.getCsSlotPrizeManager().hidePrize(0);
		for (int k = 0; k < Scatter_data.loc.Length; k++)
		{
			this._slot_plate[Scatter_data.loc[k]].SetActive(true);
		}
		yield return new WaitForSeconds(0.6f);
		// For the player, every plate is blown up and left hidden. On the first free spin,
		// spinPlatePlane flips to the back layout and shows them again through turnPlateEnd.
		if (this.isPlayer())
		{
			this.showDisEffect();
			yield return new WaitForSeconds(0.6f);
			for (int i = 0; i < this._slot_plate.Length; i++)
			{
				this._slot_plate[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.4f);
			this.delDisEffect();
		}
		if (GameConfig.DEBUG)
		{
			Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
		}
		if (this.isPlayer())
		{
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}
		yield break;
	}

	/// <summary>
	/// Runs two passes. A quick pass draws every win line, with sound only until the win is
	/// flagged. A slow pass then draws each line, hides its winning symbols and shows prize l over
	/// them for 0.8 s. Setting _run_prize_animation at the end makes Update restart the coroutine,
	/// and _is_added keeps the notification and sounds to the first run.
	/// </summary>
	protected override IEnumerator playFullPrizeAnimation()
	{
		int[] win_line = new int[this._slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = this._slots_result_data.win_line_datas[i].win_line_id;
		}
		yield return new WaitForSeconds(0.1f);
		for (int l = 0; l < win_line.Length; l++)
		{
			int lay = 0;
			if (this.isPlayer() && !this._is_added)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
			}
			SlotsWinLineData line_data = this._slots_result_data.win_line_datas[l];
			for (int k = 0; k < line_data.win_locIDs.Length - 1; k++)
			{
				this._all_line.Add(this.point(line_data.win_locIDs[k], line_data.win_locIDs[k + 1], true, lay++));
				yield return new WaitForSeconds(0.005f);
			}
			if (!this._is_free_spin)
			{
				this.TempGeneratePaylineDatas(line_data.win_locIDs[line_data.win_locIDs.Length - 1], new List<int>());
				for (int k = 0; k < this.temp_vPaylines.Count; k++)
				{
					for (int m = 0; m < this.temp_vPaylines[k].Count - 1; m++)
					{
						this._all_line.Add(this.point(this.temp_vPaylines[k][m], this.temp_vPaylines[k][m + 1], false, lay++));
						yield return new WaitForSeconds(0.0025f);
					}
				}
			}
			else
			{
				this.BackGeneratePaylineDatas(line_data.win_locIDs[line_data.win_locIDs.Length - 1], new List<int>());
				for (int k = 0; k < this.back_vPaylines.Count; k++)
				{
					for (int n = 0; n < this.back_vPaylines[k].Count - 1; n++)
					{
						this._all_line.Add(this.point(this.back_vPaylines[k][n], this.back_vPaylines[k][n + 1], false, lay++));
						yield return new WaitForSeconds(0.001425f);
					}
				}
			}
			yield return new WaitForSeconds(0.05f);
			this.hideAllLine();
		}
		if (!this._is_added)
		{
			this._is_added = true;
			this._addmoney = true;
		}
		yield return new WaitForSeconds(0.5f);
		for (int l = 0; l < win_line.Length; l++)
		{
			SlotsWinLineData line_data = this._slots_result_data.win_line_datas[l];
			int lay = 0;
			for (int k = 0; k < line_data.win_locIDs.Length - 1; k++)
			{
				this._all_line.Add(this.point(line_data.win_locIDs[k], line_data.win_locIDs[k + 1], true, lay++));
				yield return new WaitForSeconds(0.05f);
			}
			if (!this._is_free_spin)
			{
				this.TempGeneratePaylineDatas(line_data.win_locIDs[line_data.win_locIDs.Length - 1], new List<int>());
				for (int k = 0; k < this.temp_vPaylines.Count; k++)
				{
					for (int m = 0; m < this.temp_vPaylines[k].Count - 1; m++)
					{
						this._all_line.Add(this.point(this.temp_vPaylines[k][m], this.temp_vPaylines[k][m + 1], false, lay++));
						yield return new WaitForSeconds(0.025f);
					}
				}
			}
			else
			{
				this.BackGeneratePaylineDatas(line_data.win_locIDs[line_data.win_locIDs.Length - 1], new List<int>());
				for (int k = 0; k < this.back_vPaylines.Count; k++)
				{
					for (int n = 0; n < this.back_vPaylines[k].Count - 1; n++)
					{
						this._all_line.Add(this.point(this.back_vPaylines[k][n], this.back_vPaylines[k][n + 1], false, lay++));
						yield return new WaitForSeconds(0.01425f);
					}
				}
			}
			yield return new WaitForSeconds(1f);
			this.hideAllLine();
			// The first win_symbol_number entries of win_locIDs are the winning symbols, and only
			// those are hidden.
			for (int i = 0; i < line_data.win_symbol_number; i++)
			{
				this._slot_plate[line_data.win_locIDs[i]].SetActive(false);
			}
			// The player's prize also receives the VIP animation value; other seats get 0.
			if (this.isPlayer())
			{
				this.getCsSlotPrizeManager().alignPosition();
				this.getCsSlotPrizeManager().showPrize(l, this._slots_result_data.vipAnim);
			}
			else
			{
				this.getCsSlotPrizeManager().showPrize(l, 0);
			}
			yield return new WaitForSeconds(0.8f);
			this.getCsSlotPrizeManager().hidePrize(l);
			for (int j = 0; j < line_data.win_symbol_number; j++)
			{
				this._slot_plate[line_data.win_locIDs[j]].SetActive(true);
			}
			yield return new WaitForSeconds(1f);
		}
		this._run_prize_animation = true;
		yield break;
	}

	/// <summary>
	/// For the player: plays the main show, waits for the time given by parameter 1 (parsed as a
	/// float), and hides the plates whose replace entry is not -1 so the plate show plays over
	/// them. After waiting for parameter 2, it shows every plate switched to its final symbol.
	/// Other seats outside free spins get the notification-based version instead. afterStop follows
	/// 1 s later in both cases.
	/// </summary>
	protected override IEnumerator playVipAction_mode1(bool isPlayer)
	{
		if (isPlayer)
		{
			this._needShowVipEndAnim = true;
			int[] replaceAry = this._vipShow.getReplaceSymbolAry();
			this._vipShow.playMainShow();
			yield return new WaitForSeconds(float.Parse(this._vipShow.GetRegistedVipShowParam(1)));
			for (int i = 0; i < replaceAry.Length; i++)
			{
				int num = replaceAry[i];
				if (num != -1)
				{
					this._slot_plate[i].SetActive(false);
				}
			}
			this._vipShow.playPlateShow(false);
			yield return new WaitForSeconds(float.Parse(this._vipShow.GetRegistedVipShowParam(2)));
			for (int i = 0; i < this._slot_plate.Length; i++)
			{
				this._slot_plate[i].SetActive(true);
				this._slot_plate[i].GetComponent<cs_slot_plate>().changeFinalEndPlate();
			}
		}
		else if (!this._is_free_spin)
		{
			base.StartCoroutine(this.playOtherPlayersVipAction());
		}
		yield return new WaitForSeconds(1f);
		this.afterStop();
		yield break;
	}

	/// <summary>
	/// Called once per plate as it stops. When the count reaches 25, filler plates included, it
	/// sends notification 1015, then runs the VIP action that matches _vipMode 1 to 4, or calls
	/// afterStop directly when there is no VIP animation or the mode is 0.
	/// </summary>
	public override void stop(GameObject panel_object)
	{
		this._stop_conut++;
		this.playSound_reelStop();
		if (this._stop_conut >= (this._numofcol[0] + this._numofcol[4]) * this._numofcol.Length / 2)
		{
			GameStateSubject.Instance.SubjectNotify(1015, null);
			if (this._isChangeShowSlot && this._slots_result_data.vipAnim > 0)
			{
				if (this._vipMode != 0)
				{
					switch (this._vipMode)
					{
					case 1:
						base.StartCoroutine(this.playVipAction_mode1(this.isPlayer()));
						break;
					case 2:
						base.StartCoroutine(this.playVipAction_mode2(this.isPlayer()));
						break;
					case 3:
						base.StartCoroutine(this.playVipAction_mode3(this.isPlayer()));
						break;
					case 4:
						base.StartCoroutine(this.playVipAction_mode4(this.isPlayer()));
						break;
					}
				}
				else
				{
					this.afterStop();
				}
			}
			else
			{
				this.afterStop();
			}
		}
	}

	/// <summary>
	/// Ends a spin by running the chosen spin-end callback once. Then, if a prize layer is
	/// registered and there is a line win, bonus or scatter, it picks the prize coroutine and sets
	/// _run_prize_animation so that Update starts it.
	/// </summary>
	protected override void afterStop()
	{
		this._any_win = false;
		if (this._spinEndCallback != null)
		{
			this._spinEndCallback(this._slots_result_data);
			this._spinEndCallback = null;
		}
		if (this.isPlayer() && this._is_free_spin && !this._free_spin_end)
		{
			this._is_x2 = true;
		}
		if (this.getCsSlotPrizeManager().isPrizeLayer())
		{
			// Priority order: bonus, scatter, jackpot (special_event 1, state 3), special_event 2
			// (state 5), big win (state 2), free spin, player autospin, then the plain full
			// display.
			if (this._slots_result_data.win_line_number > 0 || this._slots_result_data.bonus || this._slots_result_data.scatter)
			{
				if (this._slots_result_data.bonus)
				{
					this._animation_name = "playBonusAnimationThenSend";
					this.playSound_winBonus();
				}
				else if (this._slots_result_data.scatter)
				{
					this._animation_name = "playFreeSpinAnimationThenSend";
					if (this.isPlayer())
					{
						this.playSlotAnimation(800, new object[0]);
					}
				}
				else if (this._slots_result_data.special_event == 1)
				{
					this._animation_name = "playFullPrizeAnimation";
					this.changeState(3);
					this._any_win = true;
					this.playSound_winJackpot();
					if (this.isPlayer())
					{
						this.playSlotAnimation(1300, new object[0]);
						this._is_x2 = false;
					}
				}
				else if (this._slots_result_data.special_event == 2)
				{
					this._animation_name = "playFullPrizeAnimation";
					this.changeState(5);
					this._any_win = true;
					if (this.isPlayer())
					{
						this.playSlotAnimation(1200, new object[0]);
					}
				}
				else if (this.isBigWin())
				{
					this._animation_name = "playFullPrizeAnimation";
					this.changeState(2);
					this._any_win = true;
					if (this.isPlayer())
					{
						this.playSlotAnimation(1100, new object[0]);
					}
				}
				else if (this._is_free_spin)
				{
					this._animation_name = "playLinePrizeAnimationThenSend";
				}
				else if (this.isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
				{
					this._animation_name = "playLinePrizeAnimationThenSend";
				}
				else
				{
					// Plain win without autospin: the player sends action 9 at once, and the full
					// display then keeps looping.
					this._animation_name = "playFullPrizeAnimation";
					if (this.isPlayer())
					{
						cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
						this.playSlotAnimation(600, new object[0]);
					}
				}
				this._run_prize_animation = true;
			}
		}
		else if (this.isPlayer())
		{
			if (this._free_spin_end)
			{
				base.StartCoroutine(this.turnFrontPlate());
				this._free_spin_end = false;
			}
			else
			{
				cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			}
		}
		// Reset last, so the next spin's 25 stops count from zero.
		this._stop_conut = 0;
	}

	/// <summary>
	/// Destroys every drawn segment and empties both path lists, which the generators only ever
	/// append to.
	/// </summary>
	public override void hideAllLine()
	{
		for (int i = 0; i < this._all_line.Count; i++)
		{
			UnityEngine.Object.Destroy(this._all_line[i]);
		}
		this.back_vPaylines.Clear();
		this.temp_vPaylines.Clear();
		this._all_line.Clear();
	}

	/// <summary>
	/// Sends notification 1013 that this seat's VIP show starts and switches every plate to its
	/// final symbol. After 1.6 s it sends 1013 again with the same list, its last item changed from
	/// true to false.
	/// </summary>
	protected override IEnumerator playOtherPlayersVipAction()
	{
		ArrayList args = new ArrayList();
		args.Add(this._seat_id);
		args.Add(this._slot_id);
		args.Add(true);
		GameStateSubject.Instance.SubjectNotify(1013, args);
		for (int i = 0; i < this._slot_plate.Length; i++)
		{
			this._slot_plate[i].SetActive(true);
			this._slot_plate[i].GetComponent<cs_slot_plate>().changeFinalEndPlate();
		}
		yield return new WaitForSeconds(1.6f);
		args.RemoveAt(2);
		args.Add(false);
		GameStateSubject.Instance.SubjectNotify(1013, args);
		yield break;
	}

	/// <summary>
	/// Clones the prize6 effect from the scene's prize_object once per plate at the plate's world
	/// position, then sets its local z to 5 under the prize manager. The list is cleared here
	/// without destroying its contents, so delDisEffect has to run before the next call.
	/// </summary>
	public void showDisEffect()
	{
		this.boom.Clear();
		GameObject prizeObject = GameObject.Find("prize_object");
		GameObject effect = prizeObject.transform.Find("prize6").gameObject;
		if (this.isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 2), false);
		}
		for (int i = 0; i < this._slot_plate.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(effect);
			gameObject.transform.parent = this._slot_prize_manager.transform;
			gameObject.transform.position = this._slot_plate[i].transform.position;
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 5f);
			gameObject.SetActive(true);
			gameObject.GetComponent<PackedSprite>().PlayAnim(0);
			this.boom.Add(gameObject);
		}
	}

	public void delDisEffect()
	{
		for (int i = 0; i < this.boom.Count; i++)
		{
			UnityEngine.Object.Destroy(this.boom[i]);
		}
		this.boom.Clear();
	}

	/// <summary>
	/// Flips the board from the back layout to the front after free spins. It blows up and hides
	/// the plates, cross-fades the backgrounds over 1.5 s, and relays every plate with the front
	/// _plate_id. It then updates the prize and VIP positions by id, plays fire clip 0, shows the
	/// plates and sends action 9.
	/// </summary>
	public IEnumerator turnFrontPlate()
	{
		yield return new WaitForSeconds(0.8f);
		this.showDisEffect();
		yield return new WaitForSeconds(0.6f);
		for (int i = 0; i < this._slot_plate.Length; i++)
		{
			this._slot_plate[i].SetActive(false);
		}
		yield return new WaitForSeconds(0.4f);
		this.delDisEffect();
		this.background.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0f);
		this.background2.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 1f);
		HOTween.To(this.background.GetComponent<PackedSprite>(), 1.5f, "Color", new Color(1f, 1f, 1f, 1f));
		HOTween.To(this.background2.GetComponent<PackedSprite>(), 1.5f, "Color", new Color(1f, 1f, 1f, 0f));
		// Cleared before the relay, so point uses the front line types from the next spin on.
		this._is_turn = false;
		this._plate_id = new int[]
		{
			20,
			0,
			1,
			21,
			2,
			3,
			4,
			22,
			5,
			6,
			7,
			8,
			23,
			9,
			10,
			11,
			12,
			13,
			24,
			14,
			15,
			16,
			17,
			18,
			19
		};
		// Fixed start height for the front layout, replacing whatever initPlate or turnBackPlate
		// left in OP_Y.
		this.OP_Y = 132f;
		for (int i = 0; i < this._numofcol.Length; i++)
		{
			for (int j = 0; j < this._numofcol[i]; j++)
			{
				float num = this.OP_X + this.OFF_X * (float)i;
				float num2 = this.OP_Y + this.OFF_Y * (float)j;
				// Same placement as initPlate, but it reuses the existing plates; turnPlate runs
				// after each plate gets its new column count and start height.
				GameObject gameObject = this._slot_plate[this._plate_id[this._firstid[i] + j]];
				gameObject.GetComponent<cs_slot_plate_medusa>()._col = this._numofcol[i];
				gameObject.GetComponent<cs_slot_plate_medusa>().READY_Y = this.OP_Y;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.localPosition = new Vector3(num, num2, 15f);
				gameObject.transform.name = "plate_" + this._plate_id[this._firstid[i] + j];
				gameObject.GetComponent<cs_slot_plate_medusa>().turnPlate();
				gameObject.GetComponent<cs_slot_plate>().addCycleNum(i);
				if (this._plate_id[this._firstid[i] + j] < 20)
				{
					Vector3 localPosition = gameObject.transform.localPosition;
					this.getCsSlotPrizeManager()._prize_position[this._plate_id[this._firstid[i] + j]] = localPosition;
				}
			}
			this.OP_Y += this.OFF_Y * -1f / 2f;
		}
		// The VIP animation positions follow the plates to their new places, so
		// bindSlotVipAnimManager must already have run.
		for (int k = 0; k < 20; k++)
		{
			this._vipShow._animPos[k] = this._slot_plate[k].transform.localPosition;
		}
		yield return new WaitForSeconds(0.7f);
		this.fire_L.GetComponent<PackedSprite>().PlayAnim(0);
		this.fire_R.GetComponent<PackedSprite>().PlayAnim(0);
		yield return new WaitForSeconds(0.8f);
		this.turnPlateEnd();
		cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		yield break;
	}

	/// <summary>
	/// Hides every plate and relays it into the back layout from OP_Y 308, while the backgrounds
	/// cross-fade the opposite way. spinPlatePlane then waits and calls turnPlateEnd to show the
	/// plates.
	/// </summary>
	public void turnBackPlate()
	{
		for (int i = 0; i < this._slot_plate.Length; i++)
		{
			this._slot_plate[i].SetActive(false);
		}
		this.background.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 1f);
		this.background2.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0f);
		HOTween.To(this.background.GetComponent<PackedSprite>(), 1.5f, "Color", new Color(1f, 1f, 1f, 0f));
		HOTween.To(this.background2.GetComponent<PackedSprite>(), 1.5f, "Color", new Color(1f, 1f, 1f, 1f));
		// In the back layout each column again starts with its filler id, followed by its real ids
		// in ascending order (0-5, 6-10, 11-14, 15-17, 18-19), so _prize_position can still be
		// indexed by id.
		this._plate_id = new int[]
		{
			20,
			0,
			1,
			2,
			3,
			4,
			5,
			21,
			6,
			7,
			8,
			9,
			10,
			22,
			11,
			12,
			13,
			14,
			23,
			15,
			16,
			17,
			24,
			18,
			19
		};
		this.OP_Y = 308f;
		for (int i = 0; i < this._numofcol_back.Length; i++)
		{
			for (int j = 0; j < this._numofcol_back[i]; j++)
			{
				float num = this.OP_X + this.OFF_X * (float)i;
				float num2 = this.OP_Y + this.OFF_Y * (float)j;
				GameObject gameObject = this._slot_plate[this._plate_id[this._firstid_back[i] + j]];
				gameObject.GetComponent<cs_slot_plate_medusa>()._col = this._numofcol_back[i];
				gameObject.GetComponent<cs_slot_plate_medusa>().READY_Y = this.OP_Y;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.localPosition = new Vector3(num, num2, 15f);
				gameObject.transform.name = "plate_" + this._plate_id[this._firstid_back[i] + j] + "_back";
				gameObject.GetComponent<cs_slot_plate_medusa>().turnPlate();
				gameObject.GetComponent<cs_slot_plate>().addCycleNum(i);
				if (this._plate_id[this._firstid_back[i] + j] < 20)
				{
					Vector3 localPosition = gameObject.transform.localPosition;
					this.getCsSlotPrizeManager()._prize_position[this._plate_id[this._firstid_back[i] + j]] = localPosition;
				}
			}
			// Columns get shorter here, so the start moves half a step the opposite way from
			// initPlate to keep the columns centred.
			this.OP_Y -= this.OFF_Y * -1f / 2f;
		}
		for (int k = 0; k < 20; k++)
		{
			this._vipShow._animPos[k] = this._slot_plate[k].transform.localPosition;
		}
	}

	public void turnPlateEnd()
	{
		for (int i = 0; i < this._slot_plate.Length; i++)
		{
			this._slot_plate[i].SetActive(true);
		}
	}

	/// <summary>
	/// Returns a line sprite between two real symbol ids in adjacent columns. It returns null when
	/// the ids are not exactly one column apart or the layout flags disagree. Each id's column is
	/// found by scanning the real-id ranges, and an id that is not found keeps column 0. The line
	/// is centred between the two plates, and successive segments step 5 units further along -z.
	/// </summary>
	private GameObject point(int start_id, int end_id, bool connection, int line_num)
	{
		int start_col = 0;
		int end_col = 0;
		if (!this._is_free_spin && !this._is_turn)
		{
			for (int col = 0; col < this._numofcol.Length; col++)
			{
				// A column's real ids run from its start for numofcol-1 ids, leaving out the
				// filler plate.
				for (int id = this._real_firstid[col]; id < this._real_firstid[col] + this._numofcol[col] - 1; id++)
				{
					if (start_id == id)
					{
						start_col = col;
					}
					if (end_id == id)
					{
						end_col = col;
					}
				}
			}
			if (end_col - start_col == 1)
			{
				// Front line type = id gap minus start column. Example: 4 to 5 (columns 1 and 2)
				// gives 5-4-1 = 0, and 0 to 4 gives 4-0-0 = 4. Links allowed by mapNodeDatas give
				// types 0 to 5.
				int type = end_id - start_id - this._weightofcol[start_col];
				Vector3 sum = this._slot_plate[start_id].transform.localPosition + this._slot_plate[end_id].transform.localPosition;
				GameObject line = UnityEngine.Object.Instantiate<GameObject>(this._linetype[type]);
				line.transform.parent = this._slot_line_layer.transform;
				line.transform.localScale = new Vector3(1f, 1f, 1f);
				line.transform.localPosition = new Vector3(sum.x / 2f, sum.y / 2f, (float)(-10 - line_num * 5));
				if (!connection)
				{
					// Frame 1 is the look used for the extension paths; win-line segments keep the
					// template's frame.
					line.GetComponent<PackedSprite>().SetFrame("line", 1);
				}
				return line;
			}
		}
		else if (this._is_free_spin && this._is_turn)
		{
			for (int col = 0; col < this._numofcol_back.Length; col++)
			{
				for (int id = this._real_firstid_back[col]; id < this._real_firstid_back[col] + this._numofcol_back[col] - 1; id++)
				{
					if (start_id == id)
					{
						start_col = col;
					}
					if (end_id == id)
					{
						end_col = col;
					}
				}
			}
			if (end_col - start_col == 1)
			{
				// Back line type = id gap plus start column minus 3. Example: 11 to 15 (columns 2
				// and 3) gives 15-11+2-3 = 3, 14 to 15 gives 0, and 11 to 17 gives 5.
				int type = end_id - start_id + this._weightofcol[start_col] - 3;
				Vector3 sum = this._slot_plate[start_id].transform.localPosition + this._slot_plate[end_id].transform.localPosition;
				GameObject line = UnityEngine.Object.Instantiate<GameObject>(this._linetype[type]);
				line.transform.parent = this._slot_line_layer.transform;
				line.transform.localScale = new Vector3(1f, 1f, 1f);
				line.transform.localPosition = new Vector3(sum.x / 2f, sum.y / 2f, (float)(-10 - line_num * 5));
				if (!connection)
				{
					line.GetComponent<PackedSprite>().SetFrame("line", 1);
				}
				return line;
			}
		}
		return null;
	}

	/// <summary>
	/// Front adjacency: each real id maps to the ids it may link to in the next column, and
	/// last-column ids 14 to 19 map to the single sentinel 255. Some keys share one list instance;
	/// for example, 0 and 1 both reach 2, 3 and 4.
	/// </summary>
	private void InitPaylineDatas()
	{
		List<int> list = new List<int>();
		list.Add(2);
		list.Add(3);
		list.Add(4);
		this.mapNodeDatas.Add(0, list);
		this.mapNodeDatas.Add(1, list);
		list = new List<int>();
		list.Add(5);
		list.Add(6);
		list.Add(7);
		list.Add(8);
		this.mapNodeDatas.Add(2, list);
		this.mapNodeDatas.Add(3, list);
		this.mapNodeDatas.Add(4, list);
		list = new List<int>();
		list.Add(9);
		list.Add(10);
		this.mapNodeDatas.Add(5, list);
		list = new List<int>();
		list.Add(10);
		list.Add(11);
		this.mapNodeDatas.Add(6, list);
		list = new List<int>();
		list.Add(11);
		list.Add(12);
		this.mapNodeDatas.Add(7, list);
		list = new List<int>();
		list.Add(12);
		list.Add(13);
		this.mapNodeDatas.Add(8, list);
		list = new List<int>();
		list.Add(14);
		list.Add(15);
		this.mapNodeDatas.Add(9, list);
		list = new List<int>();
		list.Add(15);
		list.Add(16);
		this.mapNodeDatas.Add(10, list);
		list = new List<int>();
		list.Add(16);
		list.Add(17);
		this.mapNodeDatas.Add(11, list);
		list = new List<int>();
		list.Add(17);
		list.Add(18);
		this.mapNodeDatas.Add(12, list);
		list = new List<int>();
		list.Add(18);
		list.Add(19);
		this.mapNodeDatas.Add(13, list);
		list = new List<int>();
		list.Add(255);
		this.mapNodeDatas.Add(14, list);
		this.mapNodeDatas.Add(15, list);
		this.mapNodeDatas.Add(16, list);
		this.mapNodeDatas.Add(17, list);
		this.mapNodeDatas.Add(18, list);
		this.mapNodeDatas.Add(19, list);
	}

	/// <summary>
	/// Back adjacency with the same shape. Because the columns get shorter, each id reaches at most
	/// three ids in the next column, and 18 and 19 form the last column.
	/// </summary>
	private void InitPayLineBackDatas()
	{
		List<int> list = new List<int>();
		list.Add(6);
		this.mapNodeDatas_back.Add(0, list);
		list = new List<int>();
		list.Add(6);
		list.Add(7);
		this.mapNodeDatas_back.Add(1, list);
		list = new List<int>();
		list.Add(7);
		list.Add(8);
		this.mapNodeDatas_back.Add(2, list);
		list = new List<int>();
		list.Add(8);
		list.Add(9);
		this.mapNodeDatas_back.Add(3, list);
		list = new List<int>();
		list.Add(9);
		list.Add(10);
		this.mapNodeDatas_back.Add(4, list);
		list = new List<int>();
		list.Add(10);
		this.mapNodeDatas_back.Add(5, list);
		list = new List<int>();
		list.Add(11);
		this.mapNodeDatas_back.Add(6, list);
		list = new List<int>();
		list.Add(11);
		list.Add(12);
		this.mapNodeDatas_back.Add(7, list);
		list = new List<int>();
		list.Add(12);
		list.Add(13);
		this.mapNodeDatas_back.Add(8, list);
		list = new List<int>();
		list.Add(13);
		list.Add(14);
		this.mapNodeDatas_back.Add(9, list);
		list = new List<int>();
		list.Add(14);
		this.mapNodeDatas_back.Add(10, list);
		list = new List<int>();
		list.Add(15);
		list.Add(16);
		list.Add(17);
		this.mapNodeDatas_back.Add(11, list);
		this.mapNodeDatas_back.Add(12, list);
		this.mapNodeDatas_back.Add(13, list);
		this.mapNodeDatas_back.Add(14, list);
		list = new List<int>();
		list.Add(18);
		list.Add(19);
		this.mapNodeDatas_back.Add(15, list);
		this.mapNodeDatas_back.Add(16, list);
		this.mapNodeDatas_back.Add(17, list);
		list = new List<int>();
		list.Add(255);
		this.mapNodeDatas_back.Add(18, list);
		this.mapNodeDatas_back.Add(19, list);
	}

	/// <summary>
	/// Depth-first walk over every path from wNextNode to the last front column, adding each
	/// finished path to temp_vPaylines. The incoming path is copied before the node is added, so
	/// sibling branches never share a list. Example: from 13 the map gives 18 and 19, both ending
	/// in 255, so [13,18] and [13,19] are added. From a last-column id, the single path [id] is
	/// added and yields no segment.
	/// </summary>
	private void TempGeneratePaylineDatas(int wNextNode, List<int> vSimplePaylineData)
	{
		List<int> path = new List<int>(vSimplePaylineData);
		List<int> nextNodes = this.mapNodeDatas[wNextNode];
		path.Add(wNextNode);
		if (nextNodes[0] == 255)
		{
			this.temp_vPaylines.Add(path);
		}
		else
		{
			for (int i = 0; i < nextNodes.Count; i++)
			{
				this.TempGeneratePaylineDatas(nextNodes[i], path);
			}
		}
	}

	/// <summary>
	/// Same walk over the back map, filling back_vPaylines. Example: from 15 the map gives 18 and
	/// 19, so [15,18] and [15,19] are added.
	/// </summary>
	private void BackGeneratePaylineDatas(int wNextNode, List<int> vSimplePaylineData)
	{
		List<int> path = new List<int>(vSimplePaylineData);
		List<int> nextNodes = this.mapNodeDatas_back[wNextNode];
		path.Add(wNextNode);
		if (nextNodes[0] == 255)
		{
			this.back_vPaylines.Add(path);
		}
		else
		{
			for (int i = 0; i < nextNodes.Count; i++)
			{
				this.BackGeneratePaylineDatas(nextNodes[i], path);
			}
		}
	}
}
