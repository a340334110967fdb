using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// The three reels of one pachislot board (the player's own board or a neighbour's). Each reel
/// (plate_arrow 0..2) is a strip of symbols read from the pachislot symbol data (by roller, in symbol
/// position order) and an offset: the plate with plate_id k shows strip[offset + 3 - k], so id 3 is
/// the top row, 2 the middle and 1 the bottom of the window, and id 0 the plate waiting above it.
/// Spinning steps every reel's strip on; a stop either keeps the symbol in view (Stop), lands a given
/// symbol on a given row (smoothStop), or, as a cheat, lands on a view that shows none of the
/// symbol/row pairs set beforehand (setCheatIndex...). When a reel of the player's own board stops,
/// the scene moves on to its next button state (nextPrepareBoxColliderState).
/// </summary>
public class cs_pachi_plate_manager
{
	private const int REEL_NUM = 3;
	// Seconds between two symbols while a reel spins.
	private const float SPIN_STEP_TIME = 0.05f;

	public int m_seatID;

	private cs_pachi_plate[][] _plates = new cs_pachi_plate[REEL_NUM][];
	private List<string>[] _strip = new List<string>[REEL_NUM];
	private int[] _offset = new int[REEL_NUM];
	private Sequence[] _spin_seq = new Sequence[REEL_NUM];
	private bool[] _is_spin = new bool[REEL_NUM];
	private int _stop_count;

	// Symbol/row pairs ({symbol, row}) the next cheat stop of each reel must not show.
	private List<int[]>[] _cheat = new List<int[]>[REEL_NUM];

	// Stops of a neighbour's board that are still to come after its spin started.
	private Sequence _open_seq;

	public cs_pachi_plate_manager(GameObject root)
	{
		List<cs_pachi_plate>[] lists = new List<cs_pachi_plate>[REEL_NUM];
		for (int i = 0; i < REEL_NUM; i++)
		{
			lists[i] = new List<cs_pachi_plate>();
			_strip[i] = new List<string>();
			_cheat[i] = new List<int[]>();
		}
		if (root != null)
		{
			cs_pachi_plate[] plates = root.GetComponentsInChildren<cs_pachi_plate>(true);
			for (int i = 0; i < plates.Length; i++)
			{
				if (plates[i].plate_arrow < 0 || plates[i].plate_arrow >= REEL_NUM)
				{
					continue;
				}
				plates[i]._pachislot_manager = this;
				lists[plates[i].plate_arrow].Add(plates[i]);
			}
		}
		for (int i = 0; i < REEL_NUM; i++)
		{
			_plates[i] = lists[i].ToArray();
		}
	}

	/// <summary>
	/// Reads the reel strips of the current theme (the table's slot): the symbols of each roller in
	/// symbol position order.
	/// </summary>
	public void sortData()
	{
		for (int i = 0; i < REEL_NUM; i++)
		{
			_strip[i].Clear();
			_offset[i] = 0;
		}
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		cs_xml_data.getInstance.setPachiSlotSymbolSetting(cs_xml_data.getInstance.getSlotID(betID));
		List<cs_pachislot_symbol_data_xml> data = cs_xml_data.getInstance.getPachiSlotSymbolData();
		if (data == null)
		{
			return;
		}
		List<int> rollers = new List<int>();
		for (int i = 0; i < data.Count; i++)
		{
			if (!rollers.Contains(data[i].ROLLER_NO))
			{
				rollers.Add(data[i].ROLLER_NO);
			}
		}
		rollers.Sort();
		for (int r = 0; r < rollers.Count && r < REEL_NUM; r++)
		{
			List<cs_pachislot_symbol_data_xml> reel = data.FindAll(d => d.ROLLER_NO == rollers[r]);
			reel.Sort((a, b) => a.SYMBOL_POS.CompareTo(b.SYMBOL_POS));
			for (int i = 0; i < reel.Count; i++)
			{
				_strip[r].Add(reel[i].SYMBOL_NO.ToString());
			}
		}
	}

	/// <summary>
	/// Shows every reel at its offset (reading the strips first if they are not read yet).
	/// </summary>
	public void initIcon()
	{
		if (_strip[0].Count == 0)
		{
			sortData();
		}
		for (int i = 0; i < REEL_NUM; i++)
		{
			showReel(i, false);
		}
	}

	private int stripLength(int arrow)
	{
		return _strip[arrow].Count;
	}

	private string iconAt(int arrow, int index)
	{
		int len = stripLength(arrow);
		if (len == 0)
		{
			return string.Empty;
		}
		return _strip[arrow][((index % len) + len) % len];
	}

	/// <summary>
	/// The symbol index-th from the top of the reel (0 = top row).
	/// </summary>
	public string getIconID(int arrow, int index)
	{
		return iconAt(arrow, _offset[arrow] + index);
	}

	/// <summary>
	/// The symbol the plate with this plate_id shows.
	/// </summary>
	public string turnIconID(int arrow, int plate_id)
	{
		return iconAt(arrow, _offset[arrow] + 3 - plate_id);
	}

	/// <summary>
	/// Steps the reel one symbol on: every symbol moves one row down and the next one comes in on top.
	/// </summary>
	public void fristTransformData(int arrow)
	{
		int len = stripLength(arrow);
		if (len == 0)
		{
			return;
		}
		_offset[arrow] = (_offset[arrow] - 1 + len) % len;
	}

	private void showReel(int arrow, bool isVFX)
	{
		for (int i = 0; i < _plates[arrow].Length; i++)
		{
			cs_pachi_plate plate = _plates[arrow][i];
			string name = turnIconID(arrow, plate.plate_id);
			if (name.Length > 0)
			{
				plate.setPlate(name, isVFX);
			}
		}
	}

	public void Spin()
	{
		_stop_count = 0;
		for (int i = 0; i < REEL_NUM; i++)
		{
			_cheat[i].Clear();
			startReel(i);
		}
	}

	private void startReel(int arrow)
	{
		stopReel(arrow);
		_is_spin[arrow] = true;
		_spin_seq[arrow] = new Sequence(new SequenceParms().Loops(-1));
		_spin_seq[arrow].AppendInterval(SPIN_STEP_TIME);
		_spin_seq[arrow].AppendCallback(spinStep, arrow);
		_spin_seq[arrow].Play();
	}

	private void spinStep(TweenEvent data)
	{
		int arrow = (int)((object[])data.parms)[0];
		fristTransformData(arrow);
		showReel(arrow, false);
	}

	private void stopReel(int arrow)
	{
		if (_spin_seq[arrow] != null)
		{
			_spin_seq[arrow].Kill();
			_spin_seq[arrow] = null;
		}
	}

	/// <summary>
	/// Stops the reel on the symbols now in view.
	/// </summary>
	public void Stop(int arrow)
	{
		finishStop(arrow, _offset[arrow]);
	}

	/// <summary>
	/// Slows the reel for a long way round: the further the symbol is from the row, the slower the
	/// plates settle.
	/// </summary>
	public void checkSpeed(int arrow, string icon, int row)
	{
		int steps = stepsTo(arrow, icon, row);
		int len = stripLength(arrow);
		float slow = (len > 0 && steps > 0) ? 1.0f + (float)steps / len : 1.0f;
		for (int i = 0; i < _plates[arrow].Length; i++)
		{
			_plates[arrow][i].f_TIMER = 0.0007f * slow;
		}
	}

	// Steps the reel has to go on until icon shows on row (plate_id 3 top .. 1 bottom), -1 if the
	// strip has no such symbol.
	private int stepsTo(int arrow, string icon, int row)
	{
		int len = stripLength(arrow);
		for (int step = 0; step < len; step++)
		{
			int offset = ((_offset[arrow] - step) % len + len) % len;
			if (iconAt(arrow, offset + 3 - row) == icon)
			{
				return step;
			}
		}
		return -1;
	}

	/// <summary>
	/// Stops the reel so that icon lands on row; as a cheat stop it lands on the first view that
	/// shows none of the pairs set by setCheatIndex...
	/// </summary>
	public void smoothStop(int arrow, string icon, int row, bool isCheat)
	{
		int len = stripLength(arrow);
		int offset = _offset[arrow];
		if (len > 0)
		{
			if (isCheat)
			{
				for (int step = 1; step <= len; step++)
				{
					int o = ((_offset[arrow] - step) % len + len) % len;
					if (!showsCheat(arrow, o))
					{
						offset = o;
						break;
					}
				}
			}
			else
			{
				int steps = stepsTo(arrow, icon, row);
				if (steps >= 0)
				{
					offset = ((_offset[arrow] - steps) % len + len) % len;
				}
			}
		}
		_cheat[arrow].Clear();
		finishStop(arrow, offset);
	}

	private bool showsCheat(int arrow, int offset)
	{
		for (int i = 0; i < _cheat[arrow].Count; i++)
		{
			int[] pair = _cheat[arrow][i];
			if (pair[0] != -1 && iconAt(arrow, offset + 3 - pair[1]) == pair[0].ToString())
			{
				return true;
			}
		}
		return false;
	}

	private void finishStop(int arrow, int offset)
	{
		bool wasSpinning = _is_spin[arrow];
		stopReel(arrow);
		_is_spin[arrow] = false;
		_offset[arrow] = offset;
		showReel(arrow, false);

		// The player's own board reports each reel that stops during a spin.
		if (wasSpinning && m_seatID == 0)
		{
			_stop_count++;
			if (cs_pachiSlot_main.getInstance != null)
			{
				// as the first plate's stop callback (cs_pachi_plate.plateBoxColliderCallBack): the scene
				// moves its buttons on and plays the stop's movie (plateToMovie)
				cs_pachiSlot_main.getInstance.nextPrepareBoxColliderState();
			}
		}
	}

	// The left reel must not complete any of these lines ({symbol, row}).
	public void setCheatIndexL(List<int[]> list)
	{
		_cheat[0].AddRange(list);
	}

	// The right reel must not complete any of these lines ({symbol, row}).
	public void setCheatIndexR(List<int[]> list)
	{
		_cheat[2].AddRange(list);
	}

	// The middle reel must not show this symbol on its middle row.
	public void setCheatIndex(string icon)
	{
		_cheat[1].Add(new int[] { int.Parse(icon), 2 });
	}

	// The middle reel must not show the symbols that would complete the diagonal or middle lines
	// (they all cross its middle row), nor the top/bottom line symbols on their rows.
	public void setCheatIndexForMiddle(int[] middle, List<int[]> upDown)
	{
		for (int i = 0; i < middle.Length; i++)
		{
			if (middle[i] != -1)
			{
				_cheat[1].Add(new int[] { middle[i], 2 });
			}
		}
		_cheat[1].AddRange(upDown);
	}

	/// <summary>
	/// The nine symbols in view, reel by reel from the top row down (cells 1..9 of the bingo lines).
	/// </summary>
	public int[] getAllPlate()
	{
		int[] plate = new int[REEL_NUM * 3];
		for (int arrow = 0; arrow < REEL_NUM; arrow++)
		{
			for (int r = 0; r < 3; r++)
			{
				string name = getIconID(arrow, r);
				int value = 0;
				int.TryParse(name, out value);
				plate[arrow * 3 + r] = value;
			}
		}
		return plate;
	}

	/// <summary>
	/// Where the reel shows the symbol, as a row index (0 bottom .. 2 top: plate_id - 1, as
	/// cs_pachi_plate_check.setPlateData and the main's isBingoIndex take it), -1 if it is not in view.
	/// </summary>
	public int checkBingoPlate(int arrow, string icon)
	{
		for (int row = 3; row >= 1; row--)
		{
			if (turnIconID(arrow, row) == icon)
			{
				return row - 1;
			}
		}
		return -1;
	}

	/// <summary>
	/// The board as a key: each reel's offset + 1 in two decimal digits (reel 0 highest).
	/// </summary>
	public int getAllPlateKey()
	{
		return (_offset[0] + 1) * 10000 + (_offset[1] + 1) * 100 + (_offset[2] + 1);
	}

	/// <summary>
	/// Splits a board key into its three reel positions (0 = no board).
	/// </summary>
	public int[] reCodeKey(int key)
	{
		return new int[] { key / 10000, (key / 100) % 100, key % 100 };
	}

	/// <summary>
	/// Shows a neighbour's board at the reel positions of its key.
	/// </summary>
	public void setOtherPlayerPlate(int a, int b, int c)
	{
		int[] key = new int[] { a, b, c };
		for (int i = 0; i < REEL_NUM; i++)
		{
			stopReel(i);
			_is_spin[i] = false;
			if (key[i] > 0)
			{
				_offset[i] = key[i] - 1;
			}
			showReel(i, false);
		}
	}

	/// <summary>
	/// A neighbour's board has started spinning: its reels stop one after another on its key.
	/// </summary>
	public void setOtherPlayerPlateForSpin(int a, int b, int c)
	{
		stopOpenSeq();
		_open_seq = new Sequence(new SequenceParms());
		int[] key = new int[] { a, b, c };
		for (int i = 0; i < REEL_NUM; i++)
		{
			_open_seq.AppendInterval(i == 0 ? 1.0f : 0.3f);
			_open_seq.AppendCallback(otherStop, i, key[i]);
		}
		_open_seq.Play();
	}

	private void otherStop(TweenEvent data)
	{
		int arrow = (int)((object[])data.parms)[0];
		int pos = (int)((object[])data.parms)[1];
		finishStop(arrow, pos > 0 ? pos - 1 : _offset[arrow]);
	}

	public void stopOpenSeq()
	{
		if (_open_seq != null)
		{
			_open_seq.Kill();
			_open_seq = null;
		}
	}

	/// <summary>
	/// Lights the plates of the winning line (cells 1..9, reel by reel from the top row).
	/// </summary>
	public void bingoTweenColor(int[] cells)
	{
		for (int i = 0; i < cells.Length; i++)
		{
			int cell = cells[i] - 1;
			if (cell < 0 || cell >= REEL_NUM * 3)
			{
				continue;
			}
			int arrow = cell / 3;
			int plate_id = 3 - cell % 3;
			for (int j = 0; j < _plates[arrow].Length; j++)
			{
				if (_plates[arrow][j].plate_id == plate_id)
				{
					_plates[arrow][j].setPlate(turnIconID(arrow, plate_id), true);
				}
			}
		}
	}

	public void resetTweenColor()
	{
		for (int i = 0; i < REEL_NUM; i++)
		{
			showReel(i, false);
		}
	}
}
