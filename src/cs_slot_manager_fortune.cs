/*
 * Drives one seat's slot display for a layout of twenty plates: it builds the plates, applies a
 * server spin result to them, counts plate stops, and then picks and runs the win presentation.
 * runSlot resets the board through initSlotState, copies the result's symbols and stacked-icon
 * flags onto each plate, chooses the end-of-spin callback and starts the spin coroutine. Each
 * plate stop calls stop, and once every plate has stopped it runs a VIP animation, the
 * stacked-icon display, or afterStop directly. afterStop fires the callback, notifies listeners,
 * and either stores a prize coroutine name with _run_prize_animation set or sends action 9 when
 * nothing is won. Many steps act only when isPlayer() is true, so other seats run the same flow
 * without the player-only sounds, animations and sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_slot_manager_fortune : cs_slot_manager
{
    private GameObject _bg_in;
	private GameObject _bg_out;
	private GameObject _get_Mat_obj;
	/// <summary>
	/// Set when a spin has at least two full groups of three stacked icons. Only runSlot writes it,
	/// so it stays set across spins until a spin also pays over 1000 times the bet and the trailer
	/// is shown.
	/// </summary>
	private bool stack_icon_show_bigwin=false;

	private bool reset_stop_count = false;

    public cs_slot_manager_fortune()
    {
		
    }

	void Start()
	{
        // Both branches look up the "background_in" child. Other seats hide it. The player's seat
        // instead gets a clone of the fever object's own background_in, parented under it, scaled
        // and pushed back on z.
        if (!isPlayer())
        {
            _bg_in = transform.Find("background_in").gameObject;
            _bg_in.gameObject.SetActive(false);
        }

        //自己
        if (isPlayer())
        {
            _bg_in = transform.Find("background_in").gameObject;
            GameObject tmpSlotBGObj = GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("background_in").gameObject) as GameObject;
            tmpSlotBGObj.transform.parent = _bg_in.transform;
            tmpSlotBGObj.transform.localScale = new Vector3(1.18f, 1.19f, 1.0f);
            tmpSlotBGObj.transform.localPosition = new Vector3(0, 0, -35);
        }
	}

	//////////////////////////////////////////////////////////////
	/// override function 								        //
	//////////////////////////////////////////////////////////////
	public override void initPlate(GameObject obj, int[] start_frame)
	{
		// The bet id selects the slot id, which drives the VIP flags and _vipMode. _vipMode keeps
		// its previous value when the slot has no change-show data.
		int bet_id = (int)(cs_player_self_data.getInstance.table_Info.getBetID());
		_slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
		//是否是有VIP機制的slot
        _isVipSlot = cs_xml_data.getInstance.isVipSlot(_slot_id) > 0 ? true : false;
		//是否換圖
        _isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);
        //Vip換圖部分
        cs_changeshow_data_xml changShowData = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
		if (changShowData != null)
		{
			_vipMode = changShowData.getShowType;
		}

		// The 20-entry _plate_id table maps grid order (column c, row d, index c*_height+d) to
		// plate id, so _width*_height must be 20. Entries at grid indices 0, 4, 8, 12 and 16 are
		// 15 to 19. With a _height of 4, the first cell of each column is an extra plate, and ids
		// 0 to 14 fill the other cells column by column. Example: c=1, d=0 gives index 4 and id
		// 16; c=1, d=1 gives index 5 and id 3.
		MAX_PLATE = _width*_height;
		_slot_plate = new GameObject[MAX_PLATE];
		_plate_id = new int[]{15, 0, 1, 2, 16, 
							  3, 4, 5, 17, 6, 
							  7, 8, 18, 9, 10, 
							  11, 19, 12, 13, 14};
		
		for (int c = 0; c < _width; c++)
		{
			for (int d = 0; d < _height; d++)
            {
                // Column c steps along the horizontal offset and row d along the vertical one.
                // Despite the names, py holds the x coordinate and px the y coordinate.
                float py = OP_X + OFF_X * c;
				float px = OP_Y + OFF_Y * d;
				GameObject newObj = GameObject.Instantiate(obj) as GameObject;
				newObj.AddComponent<cs_slot_plate_fortune>();
				newObj.transform.parent = base.gameObject.transform;
                newObj.transform.localScale = new Vector3(1,1,1);
				newObj.transform.localPosition = new Vector3(py, px, 0);
				newObj.name = "plate_" + _plate_id[c*_height+d];
				// Each plate receives its column index. _slot_plate is indexed by plate id, not by
				// grid order.
				newObj.GetComponent<cs_slot_plate_fortune>().addCycleNum(c);
				_slot_plate[_plate_id[c*_height+d]] = newObj;
				
				PackedSprite extendPackedSprite = newObj.GetComponent<PackedSprite>();
				// Plates 0 to 14 show their start frame, which is one-based in start_frame and so
				// shifted down by one. The extra plates 15 to 19 get a random symbol from 0 to
				// symbol_type_num minus one, because the integer Random.Range excludes its upper
				// bound.
				if (_plate_id[c*_height+d] < 15)
                {
                    extendPackedSprite.SetFrame("slot", start_frame[_plate_id[c*_height + d]] - 1);
				}
                else
                {
                    int tmp = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    extendPackedSprite.SetFrame("slot", tmp);
				}

                //init iicon show prize point
				if (_plate_id[c*_height+d] < 15)
				{
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(py, px, 0));
				}
			}
		}
		//set guid id
		getCsSlotPrizeManager().seatID = _seat_id;
	}
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
	{
        // The previous result is dropped first. The new one is stored only after the plates have
        // their final symbols, just before spinPlatePlane starts.
        _slots_result_data = null;
		_is_free_spin = free_spin;
        // initSlotState stops every coroutine on this component, so it must run before any
        // coroutine of the new spin is started below.
        initSlotState();
        hideAllLine();


        //特殊中獎符號組設定
        if (slots_result_data.ShowTypeSize > 0)
        {
            //先取得點數
            int[] thisSpinIcon = GMethod.getShowDataFromResult(slots_result_data.ShowDataB[0], 2);
            // stack_icon takes one flag per position from ShowDataB[0]. When ShowTypeSize is 0,
            // nothing is copied and the count below uses values left from earlier spins.
            for (int i = 0; i < stack_icon.Length; i++)
            {
                stack_icon[i] = thisSpinIcon[i];
            }
        }

        int symbolShowsTypeCount = 0;
        //計算此局symbol的種類
        for (int i = 0; i < stack_icon.Length; i+=3)
        {
            if (stack_icon[i] == 1 && stack_icon[i + 1] == 1 && stack_icon[i + 2] == 1)
            {
                symbolShowsTypeCount++;
            }
        }

        //超過兩組特殊的點數才會出動畫
        if (symbolShowsTypeCount >= 2)
        {
            stack_icon_show_bigwin = true;
        }

        //符號類型超過兩種提前預告大賽車演出
        if (slots_result_data.win_line_value / slots_result_data.play_bet > 1000 && stack_icon_show_bigwin)
        {
            if (isPlayer())
                cs_main.getInstance.getCsAudioM.playEffectSound("effect_big_win_predict", false);
            getCsSlotPrizeManager().showBigWinTrailer();
            stack_icon_show_bigwin = false;
        }
        
        // The callback fired in afterStop depends on whether this is a free spin. A special_event
        // of 1 swaps in the jackpot variant of either.
        if (! _is_free_spin){
            _spinEndCallback = onSpinComplete;
            if (slots_result_data.special_event == 1)
                _spinEndCallback = onJackpotSpinComplete;
        } else {
            _spinEndCallback = onFreeSpinComplete;
            if (slots_result_data.special_event == 1)
                _spinEndCallback = onJackpotFreeSpinComplete;
        }
        
		getCsSlotPrizeManager().registerPrizeLayer(slots_result_data,seatID);

        //Vip訊息過來時註冊vip換圖
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
        {
            _vipShow.registerVipShow(slots_result_data);
        }

        //Vip換圖
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            //取代原本icon
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate _cs_slot_plate = _slot_plate[i].GetComponent<cs_slot_plate>();
                _cs_slot_plate._vipMode = _vipMode;
                _cs_slot_plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }
        else
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate _cs_slot_plate = _slot_plate[i].GetComponent<cs_slot_plate>();
                _cs_slot_plate._final_plate = slots_result_data.source_symbol_types[i] - 1;

                // Plates flagged in stack_icon are marked stock_icon only on spins that carry
                // show-type data.
                if (slots_result_data.ShowTypeSize > 0 && stack_icon[i] == 1)
                {
                    _cs_slot_plate.stock_icon = true;
                }
            }
        }

		_slots_result_data = slots_result_data;	
		StartCoroutine("spinPlatePlane");
        
        //vip換圖
        if(_isChangeShowSlot)
        {
            // The VIP sub-animation runs alongside the spin for every seat of a change-show slot,
            // with isPlayer() passed in.
            StartCoroutine(playVipSubAnimation(isPlayer()));
        }
	}
    
    /// <summary>
    /// Shows the overall-pay layer after the configured payout delay and holds it for 2 seconds. It
    /// then enters BONUS or BIGWIN if either applies, otherwise lets the player's seat send action
    /// 9, and hides the layer one second later. BONUS wins over BIGWIN because special_event 2 is
    /// checked first.
    /// </summary>
    IEnumerator playOverallAnimationThenSend()
    {
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);
        getCsSlotPrizeManager().showOtherOverall();
        yield return new WaitForSeconds(2.0f);

        if (_slots_result_data.special_event == 2)
            changeState(GameState.BONUS);
        else if (isBigWin())
            changeState(GameState.BIGWIN);
        else
        {
			if (GameConfig.DEBUG)
				Debug.Log ("playOverallAnimationThenSend 結束準備進入下一個狀態");
            if (isPlayer())
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        yield return new WaitForSeconds(1.0f);
        getCsSlotPrizeManager().hideOtherOverall();
        yield break;
    }

    /// <summary>
    /// Makes the same state decision as playOverallAnimationThenSend after the payout delay, but
    /// shows and hides no overall layer.
    /// </summary>
    IEnumerator playNormalOverallAnimationThenSend()
    {
        yield return new WaitForSeconds(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);

        if (_slots_result_data.special_event == 2)
            changeState(GameState.BONUS);
        else if (isBigWin())
            changeState(GameState.BIGWIN);
        else
        {
			if (GameConfig.DEBUG)
				Debug.Log ("playOverallAnimationThenSend 結束準備進入下一個狀態");
            if (isPlayer())
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
        }

        yield break;

    }

	/// <summary>
	/// Called from stop, or from playSpecailShowTypeAnimation after its one-second display.
	/// </summary>
	protected override void afterStop()
	{
        // Nulling the callback after the call makes it fire at most once per spin, even if
        // afterStop runs again.
        if (_spinEndCallback != null)
        {
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        // Event 999 carries the seat id and then the line win value.
        ArrayList arrayList = new ArrayList();
        arrayList.Add(_seat_id);
        arrayList.Add(_slots_result_data.win_line_value);
        GameStateSubject.Instance.SubjectNotify(999, arrayList);

        //amount bet
        if (_slots_result_data.AmounPayCount >= cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum && cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum != 0)
        {
            StartCoroutine("playOverallAnimationThenSend");
            _animation_name = "playFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
            playSound_winOverall();
        }   else if (_slots_result_data.AmounPayCount == 0 && _slots_result_data.win_line_datas.Length > 0 && _slots_result_data.win_line_datas[0].win_line_id == 255) {
            StartCoroutine("playNormalOverallAnimationThenSend");
            _animation_name = "playNormalFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
        } else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0){
            if (_slots_result_data.win_line_number > 0 ||
                _slots_result_data.bonus ||
                _slots_result_data.scatter ||
                _slots_result_data.AmounPayCount > 0){

				if (isPlayer()) {
                    cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				}
				
                if (_slots_result_data.bonus){
					_animation_name = "playBonusAnimationThenSend";
                    playSound_winBonus();
                } else if (_slots_result_data.scatter){
					_animation_name = "playFreeSpinAnimationThenSend";
                    playSound_winScatter();
                    if (isPlayer())
                        playSlotAnimation(800);
                } else if (_slots_result_data.special_event == 1){
                    _animation_name = "playFullPrizeAnimation";
                    changeState(GameState.JACKPOT);
                    playSound_winJackpot();
                    if (isPlayer())
                        playSlotAnimation(1300);
                } else if (_slots_result_data.special_event == 2) {
                    _animation_name = "playFullPrizeAnimation";
                    changeState(GameState.BONUS);
                    playSound_winLine();
                    if (isPlayer())
                        playSlotAnimation(1200);
                } else if (isBigWin()){
                    _animation_name = "playFullPrizeAnimation";
                    changeState(GameState.BIGWIN);
                    playSound_winLine();
                    if (isPlayer())
                        playSlotAnimation(1100);
				}else  if (_is_free_spin)
				{
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();
				}  
                  else if(isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                {
                    _animation_name = "playLinePrizeAnimationThenSend";
                    playSound_winLine();
                }else{
                    _animation_name = "playFullPrizeAnimation";
                    if (isPlayer())
                    {
                        cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
                        playSound_winLine();
                        playSlotAnimation(600);
                    }
                }

                // When none of the four conditions above holds, no animation name or flag is set
                // and nothing is sent.
                _run_prize_animation = true;
            }
        } else {
            // With no win and no prize layer, the player's seat sends action 9 at once.
            if (isPlayer()){
                cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
            }
        }

		if( isPlayer() &&
			_slots_result_data.FreeSpinMultiple > 1 && 
			_slots_result_data.win_line_value>0.0)
		{
			showGetMultipleCoin();
		}

        // When the result has show-type data, the counter is not reset here. On the stacked-icon
        // path, stop has already reset it before this method is reached.
        if (_slots_result_data.ShowTypeSize == 0)
        {
            _stop_conut = 0;
        }
	}
    

    /// <summary>
    /// 會帶特殊圖示(ex.satvia)的slot的獎勵流程
    /// </summary>
    private IEnumerator playSpecailShowTypeAnimation()
    {
        // Each flagged plate gets the special icon shown and its flag cleared, so that position is
        // not shown again without new data. The one-second wait lets the icons play before the win
        // flow continues in afterStop.
        for (int i = 0; i < _slot_plate.Length; i++)
        {
            if (_slots_result_data.ShowTypeSize > 0 && i < stack_icon.Length && stack_icon[i] == 1)
            {
                getCsSlotPrizeManager().ShowSpecailIcon(_slot_plate[i], isPlayer());
                stack_icon[i] = 0;
            }
        }

        yield return new WaitForSeconds(1.0f);

        afterStop();
    }

	/// <summary>
	/// Flashes all win lines together twice (0.25 s on, 0.2 s off) and plays an all-reel prize for
	/// 1 s if present. Each line in turn then hides its winning plates, shows its prize and flashes
	/// three times (0.3 s on, 0.5 s off, 2.4 s in all). Finally it restores the plates and pauses
	/// 0.5 s.
	/// </summary>
	protected override IEnumerator playFullPrizeAnimation()
	{
		// hideReelEffect runs in parallel. It hides the all-reel layer once the payout delay has
		// passed, apart from this coroutine's own timing.
		if (getCsSlotPrizeManager().isAllReelPrize())
		{
			StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
		}
	
		// Only the first win_line_number entries of win_line_datas are read, so that array must
		// hold at least that many.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		yield return new WaitForSeconds(0.1f);
		
		//時間就由主機決定花的特效時間
		int count = 0;
		while (count < 2)
		{
			for (int i = 0; i < win_line.Length; i++)
			{
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.25f);
			for (int i = 0; i < win_line.Length; i++)
			{
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.2f);
			count++;
		}

		yield return new WaitForSeconds(0.2f);

		if(getCsSlotPrizeManager().isAllReelPrize())
		{
			for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
			{
				// Plates showing symbol 15 are hidden so the all-reel prize layer shows in their
				// place. Every plate, the extra ones included, is reactivated afterwards.
				if (_slots_result_data.source_symbol_types[i] == 15)
				{
					_slot_plate[i].SetActive(false);
				}
			}
			
			getCsSlotPrizeManager().showAllReelPrize();
			yield return new WaitForSeconds(1);
			getCsSlotPrizeManager().hideAllReelPrize();

			for (int i = 0; i < _slot_plate.Length; i++)
			{
				_slot_plate[i].SetActive(true);
			}
		}
		

		for (int i = 0; i < win_line.Length; i++)
		{
			var line_data = _slots_result_data.win_line_datas[i];
			for (int j = 0; j < line_data.win_symbol_number; j++)
			{
				_slot_plate[line_data.win_locIDs[j]].SetActive(false);

                if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
                {
                    _vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
                }
			}
			
			if(isPlayer())
				getCsSlotPrizeManager().showPrize(i,_slots_result_data.vipAnim);
			else
				getCsSlotPrizeManager().showPrize(i);
			
			// count is reused from the opening flash loop, so it must be reset to zero here.
			count = 0;
			while (count < 3)
			{
				showPrizelLine(win_line[i]);
				yield return new WaitForSeconds(0.3f);
				hidePrizelLine(win_line[i]);
				yield return new WaitForSeconds(0.5f);
				count++;
			}
			
			getCsSlotPrizeManager().hidePrize(i);

			for (int j = 0; j < line_data.win_symbol_number; j++)
			{
				_slot_plate[line_data.win_locIDs[j]].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		
		_run_prize_animation = true;
	}
	
	/// <summary>
	/// Shorter variant used for the win-line-255 case. The opening flashes have no waits, so every
	/// line is shown and hidden within one frame. The per-line flashes use 0.1 s on and 0.1 s off.
	/// </summary>
	protected IEnumerator playNormalFullPrizeAnimation()
	{
		if (getCsSlotPrizeManager().isAllReelPrize())
		{
			StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
		}
		
		//此局有畫哪些線
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		//時間就由主機決定花的特效時間
		for (int k = 0; k < 2; k++)
		{
			for (int i = 0; i < win_line.Length; i++)
			{
				showPrizelLine(win_line[i]);
			}
			for (int i = 0; i < win_line.Length; i++)
			{
				hidePrizelLine(win_line[i]);
			}
		}

		if(getCsSlotPrizeManager().isAllReelPrize())
		{
			for (int i = 0; i < _slots_result_data.source_symbol_types.Length; i++)
			{
				if (_slots_result_data.source_symbol_types[i] == 15)
				{
					_slot_plate[i].SetActive(false);
				}
			}
			
			getCsSlotPrizeManager().showAllReelPrize();
			yield return new WaitForSeconds(1);
			getCsSlotPrizeManager().hideAllReelPrize();

			for (int i = 0; i < _slot_plate.Length; i++)
			{
				_slot_plate[i].SetActive(true);
			}
		}
		
		for (int i = 0; i < win_line.Length; i++)
		{
			var line_data = _slots_result_data.win_line_datas[i];
			for (int j = 0; j < line_data.win_symbol_number; j++)
			{
				_slot_plate[line_data.win_locIDs[j]].SetActive(false);

				if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
				{
					_vipShow.onPlateShowByIndex(line_data.win_locIDs[j]);
				}
			}

			if(isPlayer())
				getCsSlotPrizeManager().showPrize(i,_slots_result_data.vipAnim);
			else
				getCsSlotPrizeManager().showPrize(i);
			
			for (int k = 0; k < 3; k++)
			{
				showPrizelLine(win_line[i]);
				yield return new WaitForSeconds(0.1f);
				hidePrizelLine(win_line[i]);
				yield return new WaitForSeconds(0.1f);
			}
			
			getCsSlotPrizeManager().hidePrize(i);

			for (int j = 0; j < line_data.win_symbol_number; j++)
			{
				_slot_plate[line_data.win_locIDs[j]].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
		_run_prize_animation = true;
	}

	/// <summary>
	/// Waits delayTime seconds, then hides the all-reel prize layer.
	/// </summary>
	IEnumerator hideReelEffect(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		getCsSlotPrizeManager().hideAllReelPrize();
		yield break;
	}
	
	/// <summary>
	/// Resets the board before a spin by reactivating every plate. When a prize layer exists, it
	/// also stops the prize animation and clears the lines and prize layers.
	/// </summary>
	public override void initSlotState()
	{
		if(getCsSlotPrizeManager().isPrizeLayer())
		{
			_run_prize_animation = false;
			for (int i = 0; i < MAX_PLATE; i++)
			{
				_slot_plate[i].SetActive(true);
			}
			hideAllLine();
			getCsSlotPrizeManager().clearPrizeLayer();
			getCsSlotPrizeManager().clearReelPrizeLayer();
		}else{
			for (int i = 0; i < MAX_PLATE; i++)
			{
				_slot_plate[i].SetActive(true);
			}
		}
	
		// For the player's seat on a change-show slot, the VIP layer is hidden and reset. Each
		// plate's scale and first child, if any, are put back.
		if( _isChangeShowSlot &&
            isPlayer() )
		{
			_vipShow.hideVipAnimLayer();
            _vipShow.reset();

            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i].transform.localScale = Vector3.one;
                if (_slot_plate[i].transform.childCount > 0)
                {
                    _slot_plate[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
		}

		// This stops any prize or spin coroutine left from the previous spin. Clearing the
		// animation name keeps an old prize animation from being picked up again.
		StopAllCoroutines();
        _animation_name = string.Empty;
	}
	
    public override void showReelStopShow(GameObject objPlate)
    {
        // Called once per stopped plate. index is the plate's id in _slot_plate.
        int index = System.Array.IndexOf(_slot_plate, objPlate);
        int finalplatform = _cs_slot_prize_manager.getFinalplateIndex();

        //播獎勵訊息聲音
        if (isPlayer() && index == finalplatform && _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_icon_{0}", false);
            _cs_slot_prize_manager.resetFinalplateIndex();
        }

        // Only ids below 15 carry result symbols. A plate showing symbol 15 is hidden at once, and
        // EnableSlotPlate shows the reel prize layer there for half a second before restoring it.
        if (index < 15 && _slots_result_data.source_symbol_types[index] == 15)
        {
            _slot_plate[index].SetActive(false);
            StartCoroutine("EnableSlotPlate", index);
        }
    }

	IEnumerator EnableSlotPlate(int order)
	{
		_cs_slot_prize_manager.showReelPrizeLayer(order);
		yield return new WaitForSeconds(0.5f);
		_slot_plate[order].SetActive(true);
		_cs_slot_prize_manager.stopReelPrizeLayer(order);
	}
    
    public override void stop(GameObject panel_object)
    {
        // The spin ends when the count reaches _width*_height, so the extra plates 15 to 19 must
        // stop too.
        _stop_conut++;
		playSound_reelStop();

        ///////////////////check spin complete///////////////////////////
        if(_stop_conut >= (_width*_height))
        {
            GameStateSubject.Instance.SubjectNotify(1015, null);

			// VIP modes 1 to 4 each start their own coroutine, and mode 0 goes straight to
			// afterStop. Any other mode value does nothing here.
			if (_isChangeShowSlot && _slots_result_data.vipAnim > 0)
			{
                if (_vipMode != 0)
				{
					switch (_vipMode)
					{
						case 1:
							StartCoroutine(playVipAction_mode1(isPlayer()));
							break;
						case 2:
							StartCoroutine(playVipAction_mode2(isPlayer()));
							break;
						case 3:
							StartCoroutine(playVipAction_mode3(isPlayer()));
							break;
						case 4:
							StartCoroutine(playVipAction_mode4(isPlayer()));
							break;
					}
				}else{
                    afterStop();
				}
			}
            else if (_slots_result_data.ShowTypeSize > 0)
            {
                //停輪瞬間紀錄
                for (int i = 0; i < 15; i += 3)
                {
                    if (stack_icon[i] == 1)
                    {
                        last_spin_icon[i / 3] = _slots_result_data.source_symbol_types[i];
                    }
                    else
                    {
                        last_spin_icon[i / 3] = 0;
                    }

                }

                // The counter is reset before the display starts. afterStop resets it only when
                // there is no show-type data, so this path needs its own reset.
                _stop_conut = 0;
                StartCoroutine("playSpecailShowTypeAnimation");
            }else{
				afterStop();
			}
		}
	}
}
