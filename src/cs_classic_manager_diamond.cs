/*
 * Drives a nine-plate classic slot board whose middle column doubles as a respin feature with a
 * multiplier shown on the centre plate. initPlate builds the plates and caches the centre one.
 * runSlot stores the result in each plate and picks the end-of-spin callback, and spinPlatePlane
 * then starts the plates column by column. Each plate calls stop when its tween ends; once every
 * plate is counted, afterStop runs the callback and starts prize or jackpot handling, or sends
 * action 9. During free spins the middle column stays still, while _run, spined_count and the
 * effects bound to plate 4 track the respin rounds.
 */
using System.Collections;
using UnityEngine;
public class cs_classic_manager_diamond : cs_classic_manager
{
	/// <summary>
	/// Values are passed as effect ids to cs_classic_main through bindEffectType, so their order
	/// fixes the ids: Jp is 0 and x3 is 6.
	/// </summary>
	private enum EffectType
	{
		Jp,
		Crown,
		Rotate,
		Light,
		Frame,
		x2,
		x3
	}

	/// <summary>
	/// Respin starts at 1, so the members run from 1 to 5, which playSound turns into the sound
	/// names bonus_1 to bonus_5.
	/// </summary>
	private enum SoundType
	{
		Respin = 1,
		x2,
		x3,
		xUp,
		Normal
	}

	/// <summary>
	/// These are animation names on each plate's PackedSprite: the middle column spins with C and
	/// lands on A, the others spin with D and land on B, and start frames for all plates come from
	/// A.
	/// </summary>
	private string showTypeA = "showTypeA";

	private string showTypeB = "showTypeB";

	private string showTypeC = "showTypeC";

	private string showTypeD = "showTypeD";

	private const int init = 0;

	private const int spin_init = 1;

	/// <summary>
	/// Plate indices of the middle column (column 1 when _height is 3); element 1, plate 4, is the
	/// centre plate that every respin effect is bound to.
	/// </summary>
	private int[] _plate_mid;

	/// <summary>
	/// Cached in initPlate and hidden while multiplier effects cover it, so it must be set active
	/// again whenever a respin ends.
	/// </summary>
	private GameObject _classic_plate_mid;

	private cs_classic_plate script_mid;

	/// <summary>
	/// Set by a non-free spin whose result has scatter; it marks the first respin round, where the
	/// crown is shown instead of a multiplier.
	/// </summary>
	private bool _isReSpinBegin;

	/// <summary>
	/// Round counter kept in step with spined_count; a mismatch at the start of a free spin
	/// triggers playPassAnimation.
	/// </summary>
	private int _run;

	/// <summary>
	/// Copied from cs_classic_main's spinedCount on every runSlot; the animations read it to choose
	/// between the x2 and x3 effects.
	/// </summary>
	private int spined_count;

	private Vector3 org_mid = Vector3.zero;

	/// <summary>
	/// Seconds to wait before sending action 9 after a win; afterStop raises it from 0.5 to 1.5
	/// when the result has win lines.
	/// </summary>
	private float _prize_f = 0.5f;

	public override void initPlate(GameObject obj, int[] start_frame)
	{
		// Resolve the slot id from the player's table bet id.
		int a = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		_slot_id = cs_xml_data.getInstance.getSlotID(a);
		cs_changeshow_data_xml vipChangeShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);

		MAX_PLATE = _width * _height;
		_classic_plate = new GameObject[MAX_PLATE];
		// Identity map: plate slot n holds plate n. num indexes it, so its nine entries limit the
		// grid to nine plates.
		_plate_id = new int[]
		{
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			8
		};
		_plate_mid = new int[]
		{
			3,
			4,
			5
		};
		for (int i = 0; i < _width; i++)
		{
			for (int j = 0; j < _height; j++)
			{
				// Plates are numbered column by column: with _height 3, column 1 row 2 gives num
				// 5.
				int num = i * _height + j;
				float x = OP_X + OFF_X * (float)i;
				float num2 = OP_Y + OFF_Y * (float)j;
				GameObject gameObject = Object.Instantiate(obj) as GameObject;
				gameObject.AddComponent<cs_classic_plate>();
				gameObject.transform.parent = base.gameObject.transform;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.localPosition = new Vector3(x, num2, 0f);
				gameObject.transform.name = "plate_" + _plate_id[num];
				cs_classic_plate component = gameObject.GetComponent<cs_classic_plate>();
				// Each column adds its index to the normal cycle count, so column 0 spins 2 cycles
				// and column 2 spins 4, and the columns stop from left to right.
				component.addCycleNum(i);
				// For plate 4, k=0 first sets D/B, then k=1 matches and sets C/A before breaking,
				// so a match always wins. Every other plate ends with D/B and 8 random frames.
				for (int k = 0; k < _plate_mid.Length; k++)
				{
					if (num == _plate_mid[k])
					{
						component.setTurnType(showTypeC);
						component.setFinishType(showTypeA);
						component.random_count = 10;
						break;
					}
					component.setTurnType(showTypeD);
					component.setFinishType(showTypeB);
					component.random_count = 8;
				}
				_classic_plate[_plate_id[num]] = gameObject;
				PackedSprite component2 = gameObject.GetComponent<PackedSprite>();
				if (_plate_id[num] < 9)
				{
					int num3 = start_frame[_plate_id[num]];
					// Negative or zero start frames become frame 0.
					num3 = ((num3 <= 0) ? 0 : num3);
					component2.SetFrame(showTypeA, num3);
				}
				if (_plate_id[num] < 9)
				{
					// Positions are appended in plate order, so index n of _prize_position is the
					// position of plate n.
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(x, num2, 0f));
				}
			}
		}
		// Plate 4, the centre of the board.
		_classic_plate_mid = _classic_plate[_plate_mid[1]];
		script_mid = _classic_plate_mid.GetComponent<cs_classic_plate>();
	}

	public override void initSlotState(int state = 0)
	{
		// The previous spin's prize display is torn down first, along with any coroutines still
		// playing it.
		if (getCsSlotPrizeManager().isPrizeLayer())
		{
			_run_prize_animation = false;


			getCsSlotPrizeManager().clearPrizeLayer();
			StopAllCoroutines();
			_animation_name = string.Empty;
		}
		// Only state 0 ends a respin or free-spin round. runSlot passes 1, so a running feature
		// keeps its effects, counters and hidden centre plate.
		if (state == 0 && (_isReSpinBegin || _is_free_spin))
		{
            StopAllCoroutines();
			cs_classic_main.getInstance.destroyAllEffect(_seat_id);
			script_mid.changeFinalEndPlate();
			_classic_plate_mid.SetActive(true);
			_isReSpinBegin = false;
			_stop_conut = 0;
			_run = 0;
			spined_count = 0;
		}
	}

	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
	{
		spined_count = global::cs_main.getInstance.getCsClassic.spinedCount;
		// A change in the scatter flag compared with the previous result means the feature started
		// or ended. Running animations and effects are dropped, the centre plate reappears, and
		// _run catches up with spined_count.
		if (_slots_result_data != null && slots_result_data.scatter != _slots_result_data.scatter)
		{
            StopAllCoroutines();
			cs_classic_main.getInstance.destroyAllEffect(_seat_id);
			_classic_plate_mid.SetActive(true);
			_run = spined_count;
		}
		// Cleared before initSlotState so that nothing reads the old result until the new one is
		// stored below.
		_slots_result_data = null;
		_is_free_spin = free_spin;
		initSlotState(1);
		if (!_is_free_spin)
		{
			// The callback depends on the mode and on whether special_event is 1; afterStop runs
			// it once, when the board has fully stopped.
			_spinEndCallback = onSpinComplete;
			if (slots_result_data.special_event == 1)
			{
				_spinEndCallback = onJackpotSpinComplete;
			}
		}
		else
		{
			_spinEndCallback = onFreeSpinComplete;
			if (slots_result_data.special_event == 1)
			{
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}
		getCsSlotPrizeManager().registerClassicPrizeLayer(slots_result_data);
		// Each plate stores its final frame, and non-positive symbol types become frame 0. The
		// array must not be longer than the plate array.
		for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
		{
			cs_classic_plate component = _classic_plate[i].GetComponent<cs_classic_plate>();
			int num = slots_result_data.source_symbol_types[i];
			if (num > 0)
			{
				component._final_plate = num;
			}
			else
			{
				component._final_plate = 0;
			}
		}
		_slots_result_data = slots_result_data;
		// A scatter on a normal spin opens the respin at round 1; during free spins _isReSpinBegin
		// stays false.
		if (!_is_free_spin && _slots_result_data.scatter)
		{
			_isReSpinBegin = true;
			_run = 1;
		}
		else
		{
			_isReSpinBegin = false;
		}
		// If rounds were missed, _run jumps to spined_count and the middle column is redrawn with
		// its current multiplier.
		if (_is_free_spin && _run != spined_count)
		{
			_run = spined_count;
			StartCoroutine("playPassAnimation");
		}
		// The middle column does not spin in free spins, so _stop_conut starts at _width. On a 3
		// by 3 board the six spinning plates then bring it to nine, which triggers afterStop.
		if (_is_free_spin)
		{
			_stop_conut = _width;
			_run++;
		}
		StartCoroutine("spinPlatePlane");
	}

	protected override IEnumerator spinPlatePlane()
	{
		// In free spins the multiplier animation starts first, and the plates wait one second for
		// it.
		if (_is_free_spin)
		{
			StartCoroutine("playRespinAnimationRun");
			yield return new WaitForSeconds(1f);
		}
		bool fastSpin = _slots_result_data.fastspin;
		float time = 0.15f;
		if (_is_free_spin)
		{
			time = 0f;
		}
		// Columns start 0.15 s apart on normal spins and all at once on free spins; column 1 is
		// skipped in free spins.
		for (int i = 0; i < _width; i++)
		{
			if (i == 1 && _is_free_spin)
			{
				continue;
			}
			for (int j = i * _height; j < _height + i * _height; j++)
			{
				cs_classic_plate component = _classic_plate[_plate_id[j]].GetComponent<cs_classic_plate>();
				component.Spin(fastSpin);
			}
			yield return new WaitForSeconds(time);
		}
	}

	public override void stop(GameObject panel_object)
	{
		// Each plate calls this once when its tween sequence ends. The board is done only when the
		// count reaches every plate, including any counted in advance by runSlot.
		_stop_conut++;
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop", false);
		}
		if (_stop_conut == _width * _height)
		{
			GameStateSubject.Instance.SubjectNotify(1015,null);
			afterStop();
		}
	}

	protected override void afterStop()
	{
		// Nulled after the call, so a second afterStop for the same result does not repeat it.
		if (_spinEndCallback != null)
		{
			_spinEndCallback(_slots_result_data);
			_spinEndCallback = null;
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(_seat_id);
		arrayList.Add(_slots_result_data.win_line_value);
		// Event 999 carries the seat id and the result's win_line_value.
		GameStateSubject.Instance.SubjectNotify(999,arrayList);
		if (getCsSlotPrizeManager().isPrizeLayer())
		{
			bool flag = true;
			bool run_prize_animation = true;
			// With a prize layer but no win lines, none of the win handling below runs and no
			// action is sent here.
			if (_slots_result_data.win_line_number > 0)
			{
				_prize_f = 1.5f;
				if (isPlayer())
				{
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				}
				if (_slots_result_data.scatter)
				{
					run_prize_animation = true;
					flag = true;
				}
				// special_event 1 takes the jackpot path, 2 goes to state 5 and a big win to state
				// 2. Any other win waits _prize_f and then sends action 9, for the local player
				// only.
				if (_slots_result_data.special_event == 1)
				{
					StartCoroutine("playFullDClassicJPAnimation");
					_animation_name = "playFullClassicPrizeAnimation";
					playSound_winJackpot();
				}
				else if (_slots_result_data.special_event == 2)
				{
					_animation_name = "playFullClassicPrizeAnimation";
					changeState(5);
					playSound(SoundType.Normal);
				}
				else if (isBigWin())
				{
					_animation_name = "playFullClassicPrizeAnimation";
					changeState(2);
					playSound(SoundType.Normal);
				}
				else
				{
					_animation_name = "playFullClassicPrizeAnimation";
					if (isPlayer())
					{
						StartCoroutine("delaySendProduct");
						playSound(SoundType.Normal);
					}
				}
				_run_prize_animation = run_prize_animation;
				_run_icon_animation = flag;
			}
		}
		else
		{
			// Nothing won: a free-spin round ends here, so the centre effects are removed and the
			// centre plate gets its final frame back and is shown again.
			if (_is_free_spin)
			{
				_run = 0;
				cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
				cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
				cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
				cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
				cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
				script_mid.changeFinalEndPlate();
				_classic_plate_mid.SetActive(true);
			}
			if (isPlayer())
			{
				cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			}
		}
		// Reset last so that the next runSlot counts from zero, or from _width in free spins.
		_stop_conut = 0;
	}

	private int bindEffectType(EffectType effect)
	{
		return (int)effect;
	}

	private void playSound(SoundType sound)
	{
		// Normal is 5, so it plays bonus_5; only the local player hears it.
		int num = (int)sound;
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", num), false);
		}
	}

	/// <summary>
	/// Marks every winning location with the Jp effect for two seconds (local player only). Then,
	/// for every seat, it moves to state 3 and plays the jackpot sound.
	/// </summary>
	private IEnumerator playFullDClassicJPAnimation()
	{
		if (isPlayer())
		{
			for (int i = 0; i < _slots_result_data.win_line_number; i++)
			{
				SlotsWinLineData lineData = _slots_result_data.win_line_datas[i];
				for (int j = 0; j < lineData.win_symbol_number; j++)
				{
					cs_classic_main.getInstance.createEffect(seatID, lineData.win_locIDs[j], bindEffectType(EffectType.Jp));
					cs_classic_main.getInstance.showEffect(seatID, lineData.win_locIDs[j], bindEffectType(EffectType.Jp));
				}
			}
			yield return new WaitForSeconds(2f);
			for (int k = 0; k < _slots_result_data.win_line_number; k++)
			{
				SlotsWinLineData lineData2 = _slots_result_data.win_line_datas[k];
				for (int l = 0; l < lineData2.win_symbol_number; l++)
				{
					cs_classic_main.getInstance.destroyEffect(seatID, lineData2.win_locIDs[l], bindEffectType(EffectType.Jp));
				}
			}
		}
		changeState(3);
		playSound_winJackpot();
	}

	/// <summary>
	/// Keyed on spined_count itself: 1 shows x2, 2 swaps x2 for x3, and 3 or more shows x3. The
	/// centre plate is hidden while a multiplier is shown, or while the crown is shown on the first
	/// respin round.
	/// </summary>
	private IEnumerator playReSpinAnimation()
	{
		if (getCsSlotPrizeManager().isPrizeLayer())
		{
			yield return new WaitForSeconds(1f);
		}
		cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
		cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
		cs_classic_main.getInstance.createEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
		yield return new WaitForSeconds(0.15f);
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
		if (isPlayer())
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
		}
		// First respin round: no multiplier; the crown appears after the wait below.
		if (_isReSpinBegin)
		{
		}
		else if (spined_count == 1)
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		else if (spined_count == 2)
		{
			cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		else if (spined_count >= 3)
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		float next_time = 0.5f;
		yield return new WaitForSeconds(next_time);
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
		if (_isReSpinBegin)
		{
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		yield return new WaitForSeconds(0.3f);
		cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
	}

	/// <summary>
	/// Redraws the feature at once, without the timed build-up. The middle column is set to frame 0
	/// of its finish type, crown, rotate, light and frame are shown together, and the light is
	/// removed after 0.6 s.
	/// </summary>
	private IEnumerator playPassAnimation()
	{
		for (int i = 0; i < _plate_mid.Length; i++)
		{
			cs_classic_plate plate = _classic_plate[_plate_mid[i]].GetComponent<cs_classic_plate>();
			plate.changePlateIcon(0);
		}
		cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
		cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
		cs_classic_main.getInstance.createEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
		if (isPlayer())
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
		}
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
		// Thresholds here are one higher than in playReSpinAnimation: spined_count 2 shows x2 and
		// 3 or more shows x3. The centre plate stays visible.
		if (_isReSpinBegin)
		{
		}
		else if (spined_count == 2)
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
		}
		else if (spined_count >= 3)
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
		}
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
		yield return new WaitForSeconds(0.6f);
		cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
	}

	private IEnumerator playRespinAnimationRun()
	{
		// count is the number of rounds before this one: spined_count 1 gives 0, the first round.
		int count = spined_count - 1;
		cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
		cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
		cs_classic_main.getInstance.createEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
		yield return new WaitForSeconds(0.15f);
		// The respin sound plays only on the first round; later rounds get multiplier sounds
		// below.
		if (count == 0)
		{
			playSound(SoundType.Respin);
		}
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
		if (isPlayer())
		{
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Frame));
		}
		if (count == 0)
		{
		}
		else if (count == 1)
		{
			playSound(SoundType.x2);
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		else if (count == 2)
		{
			playSound(SoundType.x3);
			cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x2));
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		else if (count >= 3)
		{
			// Round 3 repeats the x3 sound and later rounds play xUp, while the effect stays x3;
			// for example, spined_count 6 gives count 5, xUp and x3.
			if (count == 3)
			{
				playSound(SoundType.x3);
			}
			else
			{
				playSound(SoundType.xUp);
			}
			cs_classic_main.getInstance.createSingleEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.x3));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		float next_time = 0.5f;
		yield return new WaitForSeconds(next_time);
		cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Rotate));
		if (count == 0)
		{
			cs_classic_main.getInstance.showEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Crown));
			_classic_plate[_plate_mid[1]].SetActive(false);
		}
		yield return new WaitForSeconds(0.3f);
		cs_classic_main.getInstance.destroyEffect(seatID, _plate_mid[1], bindEffectType(EffectType.Light));
	}

	/// <summary>
	/// Blinks the prize twice, 0.25 s on and 0.2 s off; then the local player waits _prize_f and
	/// sends action 9.
	/// </summary>
	private IEnumerator playClassicPrizeAnimationAndSend()
	{
		int count = 0;
		while (count < 2)
		{
			getCsSlotPrizeManager().showClassicPrize(0, 0);
			yield return new WaitForSeconds(0.25f);
			getCsSlotPrizeManager().hidePrize(0);
			yield return new WaitForSeconds(0.2f);
			count++;
		}
		if (GameConfig.DEBUG)
		{
			Debug.Log("playClassicPrizeAnimationThenSend 結束準備進入下一個狀態");
		}
		if (isPlayer())
		{
			yield return new WaitForSeconds(_prize_f);
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}
	}

	/// <summary>
	/// Started by afterStop for a plain win; action 9 is the same action afterStop sends when
	/// nothing is won.
	/// </summary>
	private IEnumerator delaySendProduct()
	{
		yield return new WaitForSeconds(_prize_f);
		cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
	}
}
