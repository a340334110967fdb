/*
 * Drives a 24-plate ring board. initPlate builds the plates around the edge of a grid and dims
 * them. StartTween then tweens the now_plate property toward each planned stop in turn, and the
 * now_plate setter relights the plates and their prize sprites as the value climbs. now_plate is
 * not wrapped, so it can pass 24, and each array access reduces it with % 24. startTrain,
 * _body_length and _train_ready_time are shared between StartTween and the setter to grow a lit
 * trail of up to six plates, and plates flagged in _light_lock are never dimmed.
 */
using System.Reflection;
using Holoville.HOTween;
using UnityEngine;

public class cs_mario_manager : cs_mario_manager_base
{
	public override int now_plate 
    { 
		get 
        {
			return _now_plate;
		}
		set
        {
			// Equal and negative values are ignored, so the board is only redrawn on a real
			// forward or backward move.
			if (_now_plate == value)
            {
				return;
			}

            int now_plate = _now_plate;
			if (value < 0)
            {
				return;
			}
			_now_plate = value;

            // During a train the trail stays at its current length until _train_ready_time passes
            // 4. It then grows by one plate per set until it is six long. The train sound and Wait
            // animation fire only as it grows from one plate to two.
            if(startTrain && _body_length < 6)
            {
                if (_train_ready_time > 4)
                {
                    if (_body_length == 1)
                    {
                        playSound_Train();
                        playMarioAnim("Wait");
                    }

                    _body_length++;
                }

                _train_ready_time++;
            }

			// Any move other than exactly one plate forward can't be handled by shifting the
			// trail. All unlocked plates are dimmed and the whole trail is redrawn forward from
			// _now_plate.
			if (value - 1 != now_plate)
            {
                for (int i = 0; i < 24; i++)
                {
                    if (_light_lock[i] == false)
                    {
						_mario_plate_ps[i].Color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f);
                        getCsMarioPrizeManager()._prize_buffer[i].SetActive(false);
                    }
                }

                for (int i = 0; i < _body_length; i++)
                {
                    int offset = (_now_plate + i) % 24;
                    _mario_plate_ps[offset].Color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
                    this.getCsMarioPrizeManager()._prize_buffer_sp[offset].Color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
                    this.getCsMarioPrizeManager()._prize_buffer[offset].SetActive(true);
                }
			}
            else
            {
                // For a single step, the plate that falls off the tail is dimmed and the new head
                // is lit. Adding 24 keeps the index non-negative: with _now_plate 30 and
                // _body_length 3, plate 51 % 24 = 3 is dimmed and 30 % 24 = 6 is lit. If
                // _body_length has just grown, the old tail sits one further back and stays lit,
                // which is how the trail lengthens.
                int colorIndex = _now_plate + 24 - _body_length;
                if (_light_lock[colorIndex % 24] == false)
                {
                    _mario_plate_ps[colorIndex % 24].Color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f);
                    this.getCsMarioPrizeManager()._prize_buffer[colorIndex % 24].SetActive(false);
                }

                int index = _now_plate % 24;
                _mario_plate_ps[index].Color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
                this.getCsMarioPrizeManager()._prize_buffer_sp[index].Color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
                this.getCsMarioPrizeManager()._prize_buffer[index].SetActive(true);
            }

            playSound_Run();
		}
	}

	/// <summary>
	/// 初始化Plate
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="slot"></param>
	override public void initPlate(GameObject obj, GameObject slot = null)
	{
		// Counts the cells on the grid's border; a 7 by 7 grid gives 28 - 4 = 24, which must match
		// the 24 entries of _plate_id and the fixed 24 used elsewhere.
		MAX_PLATE = (_width + _height) * 2 - 4;
		_mario_plate = new GameObject[MAX_PLATE];
		_mario_plate_ps = new PackedSprite[MAX_PLATE];
		// The loops visit border cells column by column, in ascending j. This table maps that
		// visit order to the plate id used as the array index, so ids follow the ring rather than
		// the scan.
		_plate_id = new int[] { 23, 22, 21, 20, 19, 0, 18, 1, 17, 2, 16, 3, 15, 4, 14, 5, 13, 6, 12, 7, 8, 9, 10, 11 };

		int plateIndex = 0;
		for (int i = 0; i < _width; i++)
		{
			for (int j = 0; j < _height; j++)
			{
				if (i != 0 && j != 0 && i != _width - 1 && j != _height - 1)
				{
					continue;
				}
				float xPos = OP_X + OFF_X * i;
				float yPos = OP_Y + OFF_Y * j;

				// Each border cell gets two clones of obj: a background at z 1 and the plate
				// itself at z 0, both placed at the same grid offset from OP_X, OP_Y.
				GameObject bg = GameObject.Instantiate(obj) as GameObject;
				bg.transform.parent = this.gameObject.transform;
				bg.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
				bg.transform.localPosition = new UnityEngine.Vector3(xPos, yPos, 1.0f);
				bg.transform.name = "plateBg_" + _plate_id[plateIndex];
				bg.GetComponent<PackedSprite>().PlayAnim("bg");

				GameObject ob = GameObject.Instantiate(obj) as GameObject;
				ob.transform.parent = this.gameObject.transform;
				ob.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
				ob.transform.localPosition = new UnityEngine.Vector3(xPos, yPos, 0.0f);
				ob.transform.name = "plate_" + _plate_id[plateIndex];
				_mario_plate[_plate_id[plateIndex]] = ob;
				_mario_plate_ps[_plate_id[plateIndex]] = _mario_plate[_plate_id[plateIndex]].GetComponent<PackedSprite>();

				PackedSprite plate_ps = ob.GetComponent<PackedSprite>();

				// The icon is read by reflection from a DefMario field whose name ends in the
				// plate id, so a missing field for an id leaves info null and fails here.
				FieldInfo info = DefMario.tempDefMario().GetType().GetField("SMALLMARIO_LAYOUT_ICON_" + _plate_id[plateIndex]);
				int icon = int.Parse(info.GetValue(DefMario.tempDefMario()).ToString());

				string language = Localization.language;
				int index = 1;
				// Frame index 0 is used for Chinese or Simplified, 1 for every other language.
				if (language == "Chinese" || language == "Simplified")
				{
					index = 0;
				}
				plate_ps.SetFrame("slot" + icon.ToString(), index);
				plateIndex++;
			}
		}

		// Positions are added in plate-id order, so _prize_position[k] is the spot of plate k;
		// this must run after the scan has filled every id.
		for (int i = 0; i < _mario_plate.Length; i++)
		{
			getCsMarioPrizeManager()._prize_position.Add(new Vector3(_mario_plate[i].transform.localPosition.x, _mario_plate[i].transform.localPosition.y, 0.0f));
			_mario_plate_ps[i].Color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f);
		}

		// The int overload of Random.Range excludes its upper bound, so the start plate is 0 to
		// 22.
		_now_plate = UnityEngine.Random.Range(0, 23);
		getCsMarioPrizeManager().InitPrizePos(_now_plate, false);
		_mario_plate_ps[_now_plate].Color = new UnityEngine.Color(1, 1, 1, 1);

        if(isPlayer())
            _flash_time_to_unity = 15;
        else
            _flash_time_to_unity = 14;
    }

    override public void initMarioChar()
    {
        GameObject obj = GameObject.Find("prize_object");
        if(obj == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }
        // Clones the child prize1 as the character and parents it beside this board; only the
        // player seat keeps it.
        GameObject prize = obj.transform.Find(string.Format("prize{0}", 1)).gameObject;
        _mario_char_ctrl = Instantiate(prize) as GameObject;
        _mario_char_ctrl.transform.parent = base.transform.parent;
        _mario_char_ctrl.name = "mario_char";

        if (isPlayer())
            _mario_char_ctrl.SetActive(true);
        else
            Destroy(_mario_char_ctrl);
    }

	public override void runMario(int[] final_plate, int[] prize_line, int[][] prize_pos)
	{
	}

	public override void StartTween()
	{
		// _nTweenStep indexes _nPrepareStopIndex, _nLeftRunTimes and _nSetRunRound together; once
		// it reaches the end of the stops, the run ends instead of tweening.
		if (_nTweenStep >= _nPrepareStopIndex.Length)
		{
			EndTween();
			return;
		}
		EaseType eEaseType = EaseType.Linear;

        FloorNowPlate();

        // Step 0 costs 0.07 s per plate and step 1 onward 0.03 s, so 30 plates take 2.1 s first
        // and 0.9 s later.
        float duration = _nLeftRunTimes[_nTweenStep] * 0.07f;
        // Rounds beyond the first add full laps: a round count of 3 gives loop 2, and counts of 0
        // or below clamp to 0.
        int loop = (_nSetRunRound[_nTweenStep] - 1) >= 0 ? (_nSetRunRound[_nTweenStep] - 1) : 0;

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("time = " + duration + ",  cycle = " + loop);
        }

		if (_nTweenStep == 0)
		{
			isTweening = true;

            if (startShineSeq != null)
                startShineSeq.Pause();

            eEaseType = EaseType.EaseInOutCubic;

            for (int i = 0; i < 24; i++)
            {
                if (i != now_plate)
                {
                    getCsMarioPrizeManager()._prize_buffer[i].SetActive(false);
                    _mario_plate_ps[i].Color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f);
                }
                else
                {
                    getCsMarioPrizeManager()._prize_buffer[i].SetActive(true);
                    getCsMarioPrizeManager()._prize_buffer_sp[i].Color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
            }
		}
        else
        {
            if (_nTweenStep == 1 && _mario_result_data.ShowType == 3)
            {
                playMarioAnim("Wait");
            }

            duration = _nLeftRunTimes[_nTweenStep] * 0.03f;

            playSound_ScatterStart();
        }

        // The trail only grows on the final step of a ShowType 4 result; this step count comes
        // from _nLeftRunTimes, not _nPrepareStopIndex.
        if(_mario_result_data.ShowType == 4 && _nTweenStep == _nLeftRunTimes.Length-1) // Train and last step
        {
            startTrain = true;
        }
        else
        {
            startTrain = false;
        }

		// The previous tween is paused and dropped so that two tweens never drive now_plate at
		// once.
		if (twStart != null)
		{
			if (twStart.hasStarted)
			{
				twStart.Pause();
			}

			twStart = null;
		}

        // The target is the stop plate plus 24 per extra lap, so stop 5 with loop 2 gives 53; the
        // setter wraps that back to plate 5 with % 24.
        int plateIndex = _nPrepareStopIndex[_nTweenStep] + 24 * loop;
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("_______________________time = " + duration + ",  iconIndex = " + plateIndex);
        }

		// HOTween looks up the now_plate property by its name string, so the two must stay in
		// step; StartShine runs when the tween completes.
		twStart = HOTween.To(this, duration, new TweenParms().Prop("now_plate", plateIndex).Ease(eEaseType).OnComplete(StartShine));
	}

	override public void playMarioAnim(string anim)
    {
        // a Little Mary 2 seat has no character (only type 1 makes one, cs_mario_main.loadPatchData)
        if (isPlayer() && getCsMarioCharCtrl() != null)
        {
            getCsMarioCharCtrl().PlayMarioAnim(anim);
        }
	}

	override public void playEffectAnim(string anim)
    {
        // a Little Mary 2 seat has no character (only type 1 makes one, cs_mario_main.loadPatchData)
        if (isPlayer() && getCsMarioCharCtrl() != null)
        {
            getCsMarioCharCtrl().PlayEffectAnim(anim);
        }
    }
}
