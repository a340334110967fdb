/*
 * Drives one seat's reels. It builds two sets of 35 plate objects, switches sets on each spin,
 * hands server results to the plates and, once every plate has stopped, picks the win, bonus,
 * free-spin, jackpot or VIP presentation. The local player's results run at once, while other
 * seats' results are queued and drained from Update. Before each spin, same-symbol squares among
 * the 20 result cells are matched against a bitmask table and drawn as enlarged icons, with the
 * covered plates hidden. Prize animations start indirectly: afterStop sets a coroutine name and a
 * flag, and Update starts that coroutine on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on base-class state such as _width, _height, _slot_plate, _stop_conut and _state.
/// initPlate sets MAX_PLATE to _width * _height, and that product must not exceed the 35 plates
/// built there.
/// </summary>
public class cs_slot_manager_italiancuisine : cs_slot_manager {

	/// <summary>
	/// Spin counter kept in 1..100, and its parity picks which plate set is live. Because 100 is
	/// even and the counter wraps to the odd value 1, parity still alternates across the wrap (99,
	/// 100, 1, 2, ...).
	/// </summary>
	private int _count = 0;
    /// <summary>
    /// Masks from RectangleLocation found by CheckRectangleLocation. CreatRectangle reads them and
    /// each caller clears the list right afterwards, so it only holds matches for the current
    /// result.
    /// </summary>
    private List<int> CanBeRectangle = new List<int>();

    /// <summary>
    /// Two full plate sets indexed [set, plate id]. Set _count % 2 is live, and set (_count - 1) %
    /// 2 is the one just left, which spinPlatePlane resets.
    /// </summary>
    private GameObject[,] _slot_plate_temp = new GameObject[2, 35];
    /// <summary>
    /// Object handed to initPlate whose shared material Start copies onto block_top and block_bot.
    /// It is released after use.
    /// </summary>
    private GameObject _get_Mat_obj;

    /// <summary>
    /// Latest 1-based symbol ids per plate. It is replaced by reference with start_frame or with
    /// the result's array, and only its first 20 entries feed rectangle detection.
    /// </summary>
    private int[] _temp_slot_result = new int[20];
    /// <summary>
    /// Maps each RectangleLocation mask to its shape code and anchor cell. Keys must be unique, or
    /// the Add call in Start throws.
    /// </summary>
    private Dictionary<int, Rectangle_info> Rectangle_dic = new Dictionary<int, Rectangle_info>();
    private Queue<result> dataqueue = new Queue<result>();

    /// <summary>
    /// True while another seat's result is being shown. It blocks dequeuing and defers ExitTable
    /// until afterStop or ExitTable clears it.
    /// </summary>
    private bool _run_anim_other = false;
    /// <summary>
    /// Set by initSlotState so that Update runs ExitTable only once no other-seat animation is in
    /// progress.
    /// </summary>
    private bool _exit_table = false;

    /// <summary>
    /// Parallel to RectangleShape and RectanglePosition (52 entries each), and Start pairs them by
    /// index. Each value is a 20-bit mask in which cell i is bit 19 - i, and a mask matches when
    /// one symbol covers every set bit. The table is scanned in order and RectangleShape lists
    /// larger codes first, so larger squares claim cells before smaller ones.
    /// </summary>
    private int[] RectangleLocation = new int[] { 1048560, 65535, 978656, 489328, 61166, 30583, 838848, 209712,
                                                  52428, 13107, 559232, 69904, 34952, 4369, 978432, 61152,
                                                  3822, 489216, 30576, 1911, 838656, 52416, 3276, 209664,
                                                  13104, 819, 559104, 34944, 2184, 69888, 4368, 273,
                                                  835584, 52224, 3264, 204, 417792, 26112, 1632, 102,
                                                  208896, 13056, 816, 51, 557056, 34816, 2176, 136,
                                                  69632, 4352, 272, 17 };

    /// <summary>
    /// Shape codes. The tens digit is the square's side length used by Hideicon (44 gives 4), and
    /// the full code selects the extra-row offset in CreatRectangle.
    /// </summary>
    private int[] RectangleShape = new int[]{44,44,43,43,43,43,42,42,42,42,41,41,41,41,33,33,
                                             33,33,33,33,32,32,32,32,32,32,31,31,31,31,31,31,
                                             22,22,22,22,22,22,22,22,22,22,22,22,21,21,21,21,
                                             21,21,21,21};

    /// <summary>
    /// Anchor cell (0..15) whose symbol the enlarged icon shows. CreatRectangle moves anchors 3, 7,
    /// 11 and 15 onto extra-row plates for some shapes.
    /// </summary>
    private int[] RectanglePosition = new int[]{3,7,2,3,6,7,1,3,5,7,0,3,4,7,2,6,10,3,7,11,1,5,9,3,7,11,0,4,8,3,
                                                7,11,1,5,9,13,2,6,10,14,3,7,11,15,0,4,8,12,3,7,11,15}; //Get Rectangle Position
    /// <summary>
    /// Grid of plate ids, 7 rows by 5 columns. Rows 0-3 hold the 20 result cells and rows 4-6 hold
    /// ids 20-34. In initPlate the column index drives x and the row index drives y. Hideicon's
    /// column-4 bound and Respin's column 4 depend on this shape.
    /// </summary>
    public int[,] plate_number = new int[,] { {0, 4, 8, 12, 16}, {1, 5, 9, 13, 17}, {2, 6, 10, 14, 18}, {3, 7, 11, 15, 19},
                                              {20, 23, 26, 29, 32}, {21, 24, 27, 30, 33}, {22, 25, 28, 31, 34} };

    /// <summary>
    /// Builds the rectangle lookup and shows block_top and block_bot only if initPlate has already
    /// stored a material source. Rectangle setup is deferred to afterStart.
    /// </summary>
    protected void Start(){

        for (int i = 0; i < RectangleLocation.Length; i++)
        {
            Rectangle_dic.Add(RectangleLocation[i], new Rectangle_info(RectangleShape[i], RectanglePosition[i]));
        }

        GameObject CT = this.gameObject.transform.Find("block_top").gameObject;
        GameObject CB = this.gameObject.transform.Find("block_bot").gameObject;

        CT.SetActive(false);
        CB.SetActive(false);

        // If initPlate has not run before Start, both blocks stay hidden for this instance.
        if (_get_Mat_obj != null)
        {
            CT.SetActive(true);
            CB.SetActive(true);
            Renderer MatR = _get_Mat_obj.GetComponent<MeshRenderer>();
            Material shareMat = MatR.sharedMaterial;

            CT.GetComponent<MeshRenderer>().material = shareMat;
            CB.GetComponent<MeshRenderer>().material = shareMat;

            _get_Mat_obj = null;
        }
        StartCoroutine("afterStart");
	}

    //=====================================================
	protected void Update(){

        // Starts the prize coroutine chosen by afterStop or re-armed by playFullPrizeAnimation.
        // Clearing the flag first makes each request start exactly one coroutine.
        if(_run_prize_animation) 
        {
            _run_prize_animation = false;
            StartCoroutine(_animation_name);
        }

        // When more than one other-seat result is waiting, the oldest is dropped each frame
        // without being shown and the lock is released, so a backlog shrinks until only the newest
        // remains. That last one goes to runOtherSlot, which holds _run_anim_other until afterStop
        // clears it.
        if (!_run_anim_other && dataqueue.Count > 0)
        {
            _run_anim_other = true;
            if (dataqueue.Count > 1)
            {
                result StateData = dataqueue.Dequeue();

                _run_anim_other = false;
            }
            else
            {
                result StateData = dataqueue.Dequeue();

                runOtherSlot(StateData.getResult_Data, StateData.getisfreespin);
            }

        }

        // The exit requested by initSlotState waits while another seat's animation runs, then
        // happens once.
        if (_exit_table && !_run_anim_other)
        {
            _exit_table = false;
            ExitTable();
        }

        // _state_frame counts up each frame. Big win (2) and mega win (5) wait 100 frames and
        // jackpot (3) waits 15, and the coin effect starts on the frame the counter reaches the
        // limit. The counter stops there, so the effect cannot start again until _state_frame is
        // lowered elsewhere.
        switch (_state)
        {
            case 2:
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 big win");
                        }
                        StartCoroutine(playBigWinCoin(isPlayer()));
                    }
                }
                break;

            case 5:
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 mega win");
                        }
                        StartCoroutine(playMegaWinCoin(isPlayer()));
                    }
                }
                break;

            case 3:
                if (_state_frame < 15)
                {
                    _state_frame++;
                    if (_state_frame >= 15)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 Jackpot");
                        }
                        StartCoroutine(playJackpotCoin(isPlayer()));
                    }
                }
                break;
        }
    }

    //=====================================================
    protected IEnumerator afterStart()
    {
        //簡單試童等一禎執行
        yield return new WaitForEndOfFrame();
        // Runs on the start result stored by initPlate. CheckRectangleLocation must fill
        // CanBeRectangle before CreatRectangle reads it, and clearing the list afterwards keeps
        // these matches out of the first spin.
        CheckRectangleLocation();
        CreatRectangle();
        CanBeRectangle.Clear();
    }

    //=====================================================
    public override void stop(GameObject panel_object){

		// Counts stop calls, and only the call that brings the count to _width * _height goes on.
		// afterStop sets the count back to 0.
		_stop_conut++;

		if(_stop_conut == (_width * _height)){

			if(isPlayer()){
                cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
            }

			GameStateSubject.Instance.SubjectNotify( 1015, null );	// 輪子滾完

			// Seats with alternate shows use the VIP mode to decide what runs before the normal
			// result handling.
			if (_isChangeShowSlot && _slots_result_data.vipAnim > 0) 
			{
                // Mode 0 and the normal path both go to the special show when ShowTypeSize is
                // positive and to afterStop otherwise. Modes 1-4 hand over to their VIP
                // coroutines; mode 1's ends with that same choice. Any other mode value starts
                // nothing here.
                switch(_vipMode)
				{
                    case 0:
                        if (_slots_result_data.ShowTypeSize > 0)
                        {
                            StartCoroutine("playSpecailShowTypeAnimation");
                        }
                        else
                        {
                            afterStop();
                        }
                        break;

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
			}
			else //非改演出回歸原本流程
			{
				if (_slots_result_data.ShowTypeSize > 0)
				{
					StartCoroutine ("playSpecailShowTypeAnimation");
				}
				else
				{
					afterStop ();
				}
			}
		}
	}

	/// <summary>
	/// Runs once per spin after all plates stop. It fires and clears the spin-end callback, tells
	/// listeners to remove the last prize layer, chooses the prize animation for Update to start,
	/// and resets the stop counter. For another seat it also releases _run_anim_other so the next
	/// queued result can run.
	/// </summary>
	protected override void afterStop(){

        if( _spinEndCallback != null )
        {
            _spinEndCallback( _slots_result_data );
            // Cleared after the call so that a later afterStop in the same spin cannot invoke it
            // twice.
            _spinEndCallback = null;
        }

        ArrayList list = new ArrayList();
		list.Add (_seat_id);
		list.Add (_slots_result_data.win_line_value);
		GameStateSubject.Instance.SubjectNotify( 999, list );		//remove last prize layer

        // An amount-pay count at or above the configured threshold takes precedence over every
        // other outcome. A threshold of 0 disables this branch.
        if (_slots_result_data.AmounPayCount >= cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum && cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum != 0)
        {
            // Starts the overall animation directly and also queues playFullPrizeAnimation through
            // Update, so both run together.
            StartCoroutine("playOverallAnimationThenSend");
            _animation_name = "playFullPrizeAnimation";
            _run_prize_animation = true;
            playSound_winLine();
            playSound_winOverall();

        }
        else
        {
            if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0)
            {
                // Branches are checked in this order, and the first match wins: bonus, scatter,
                // special_event 1 (state 3, jackpot coins), special_event 2 (state 5, mega coins),
                // big win (state 2), free spin, the player's auto spin, then the default. For
                // example, a bonus that is also a big win only gets the bonus animation.
                if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0)
                {
                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                    }
                    if (_slots_result_data.bonus)
                    {
                        _animation_name = "playBonusAnimationThenSend";
                        playSound_winBonus();
                    }
                    else if (_slots_result_data.scatter)
                    {
                        _animation_name = "playFreeSpinAnimationThenSend";
                        playSound_winScatter();
                        if(isPlayer()){
                            playSlotAnimation(800);
                        }
                    }
                    else if (_slots_result_data.special_event == 1)
                    {
                        _animation_name = "playFullPrizeAnimation";
                        changeState(3);
                        playSound_winJackpot();
                        if(isPlayer()){
                            playSlotAnimation(1300);
                        }
                    }
                    else if (_slots_result_data.special_event == 2)
                    {
                        _animation_name = "playFullPrizeAnimation";
                        changeState(5);
                        playSound_winLine();
                        if(isPlayer()){
                            playSlotAnimation(1200);
                        }
                    }
                    else if (isBigWin())
                    {
                        _animation_name = "playFullPrizeAnimation";
                        changeState(2);
                        playSound_winLine();
                        if(isPlayer()){
                            playSlotAnimation(1100);
                        }
                    }
                    else if (_is_free_spin)
                    {
                        // Free spins and auto spins use the ThenSend animation, which sends action
                        // 9 only after it finishes. The default branch sends action 9 immediately
                        // and then loops playFullPrizeAnimation.
                        _animation_name = "playLinePrizeAnimationThenSend";
                        playSound_winLine();
                    }
                    else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
                    {
                        _animation_name = "playLinePrizeAnimationThenSend";
                        playSound_winLine();
                    }
                    else
                    {
                        _animation_name = "playFullPrizeAnimation";
                        if(isPlayer())
                        {
                            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                            playSound_winLine();
                            playSlotAnimation(600);
                        }
                        
                    }
                    // Only reached when one of the prize conditions held, so _animation_name is
                    // always set before Update reads the flag.
                    _run_prize_animation = true;
                }
            }
            else
            {
                // With no prize layer and no line win, the player acknowledges immediately with
                // action 9.
                if(isPlayer())
                    cs_net_sender_slots.getInstance.sendAction(9, 0, 0);

            }
        }

		_stop_conut = 0;

        // Only other seats hold this lock; the player's spins never set it.
        if (!isPlayer())
        {
            _run_anim_other = false;
        }
	}

    /// <summary>
    /// Reads the slot and VIP show settings for the table's bet, then instantiates two copies of
    /// every plate, places them on the OP/OFF grid and seeds their icons. Set 0 becomes the live
    /// _slot_plate and supplies _prize_position, and set 1 starts marked as back. Must run before
    /// Start for the block material, and before bindSlotVipAnimManager, which reads _slot_plate.
    /// </summary>
    public override void initPlate(GameObject obj, int[] start_frame)
    {
        _get_Mat_obj = obj;
        

        int _get_bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		_slot_id = cs_xml_data.getInstance.getSlotID(_get_bet_id);
		// The slot counts as VIP when isVipSlot returns a positive value.
		_isVipSlot = (cs_xml_data.getInstance.isVipSlot(_slot_id) > 0)? true: false;
		_isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot (_slot_id);
		cs_changeshow_data_xml _get_changeshow_data = cs_xml_data.getInstance.getVipChangeShowData ("slot_id", _slot_id);
		if (_get_changeshow_data != null) 
		{
			// Without show data, _vipMode keeps whatever value it already had.
			_vipMode = _get_changeshow_data.getShowType;
		}

        MAX_PLATE = _width * _height;
        _slot_plate = new GameObject[35];

        // Plate ids in creation order, column by column. With 7 rows, entry j * 7 + k equals
        // plate_number[k, j], so the plate for column j and row k lands at the x from j and the y
        // from k. Ids below 20 are result cells, and 20-34 are the extra rows.
        _plate_id = new int[]{0,1,2,3,20,21,22,       //偶數&& allway spning 9
                              4,5,6,7,23,24,25,       //奇數&& allway spning 1
                              8,9,10,11,26,27,28,    //偶數
                              12,13,14,15,29,30,31, //奇數 
                              16,17,18,19,32,33,34}; //偶數


        for (int i = 0; i < 2; ++i)
        {
            for (int j = 0; j < _width; ++j)
            {
                for (int k = 0; k < _height; ++k)
                {
                    float _pos_x = OP_X + (OFF_X * j);
                    float _pos_y = OP_Y + (OFF_Y * k);
                    GameObject _plate_init = GameObject.Instantiate(obj);
                    _plate_init.AddComponent<cs_slot_plate_italiancuisine>();
                    _plate_init.transform.parent = this.gameObject.transform;
                    _plate_init.transform.localScale = new Vector3(1, 1, 1);
                    _plate_init.transform.localPosition = new Vector3(_pos_x, _pos_y, 0);
                    // The name is the plate id followed by the set index, so id 12 in set 1
                    // becomes plate_121.
                    _plate_init.transform.name = "plate_" + _plate_id[j * _height + k] + i;
                    _slot_plate_temp[i, _plate_id[j * _height + k]] = _plate_init;
                    PackedSprite _plate_icon = _plate_init.GetComponent<PackedSprite>();
                    //if the plate is allway,put the icon equal to the routine result,other wise random decide.
                    if (_plate_id[j * _height + k] < 20)
                    {
                        // Result cells show the start result. Symbol ids are 1-based and frames
                        // 0-based, so symbol 5 shows frame 4.
                        _plate_icon.SetFrame("slot", start_frame[_plate_id[j * _height + k]] - 1);
                    }
                    else
                    {
                        // Extra plates get a random frame from 0 to symbol_type_num - 1, because
                        // the integer Random.Range excludes its upper bound.
                        int _get_random = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                        _plate_icon.SetFrame("slot", _get_random);
                    }

                    //建立兩個物件交錯執行來解決UI太久沒更新的問題
                    if (i == 0)
                    {
                        // Only set 0 starts live. Ids below 20 are created in ascending order
                        // (0-3, then 4-7, and so on), so with an empty list the _prize_position
                        // index equals the plate id.
                        _slot_plate[_plate_id[j * _height + k]] = _plate_init;
                        if (_plate_id[j * _height + k] < 20)
                        {
                            getCsSlotPrizeManager()._prize_position.Add(new Vector3(_pos_x, _pos_y, 0));
                        }
                    }

                }
            }
        }

        /////////////////////////////////////////////////////////////
        //起始畫面
        for (int j = _height - 1; j >= 0; --j)
        {
            for (int k = 0; k < _width; ++k)
            {
                // Marks every plate of set 1 as a back plate, since plate_number covers all 35
                // ids.
                cs_slot_plate_italiancuisine _get_script = _slot_plate_temp[1, plate_number[j, k]].GetComponent<cs_slot_plate_italiancuisine>();

                _get_script.isback = true;
            }
        }
        /////////////////////////////////////////////////////////////
        _temp_slot_result = start_frame;

        getCsSlotPrizeManager().seatID = _seat_id;

	}

	/// <summary>
	/// Only flags the exit; Update calls ExitTable once no other-seat animation is running.
	/// </summary>
	public override void initSlotState(){
        _exit_table = true;
	}

    /// <summary>
    /// Restores each live plate's visibility from its hideicon flag, clears prize lines and layers
    /// if present, and resets the player's VIP show. It then resets the stop count and the queue
    /// lock and stops every coroutine on this component, including a running spin or prize loop.
    /// </summary>
    public void ExitTable()
    {
        for (int i = 0; i < MAX_PLATE; ++i)
        {

            if (_slot_plate[i].GetComponent<cs_slot_plate>().hideicon)
            {
                _slot_plate[i].SetActive(false);
            }
            else
            {
                _slot_plate[i].SetActive(true);
            }
        }


        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            _run_prize_animation = false;
            hideAllLine();
            getCsSlotPrizeManager().clearPrizeLayer();
            getCsSlotPrizeManager().clearReelPrizeLayer();
        }

        if (_isChangeShowSlot && isPlayer())
        {
            _vipShow.hideVipAnimLayer();
            _vipShow.reset();
        }
        _stop_conut = 0;
        _run_anim_other = false;
        StopAllCoroutines();
        _animation_name = string.Empty;
    }

	//初始化輪子
    public void InitRunSlots()
    {
        // Does the same cleanup as ExitTable but leaves _stop_conut and _run_anim_other alone, so
        // a running other-seat display keeps its lock. Every spin calls it first.
        for (int i = 0; i < MAX_PLATE; ++i)
        {

            if (_slot_plate[i].GetComponent<cs_slot_plate>().hideicon)
            {
                _slot_plate[i].SetActive(false);
            }
            else
            {
                _slot_plate[i].SetActive(true);
            }
        }


        if (getCsSlotPrizeManager().isPrizeLayer())
        {
            // Clearing the flag keeps Update from restarting the looping playFullPrizeAnimation.
            _run_prize_animation = false;
            hideAllLine();
            getCsSlotPrizeManager().clearPrizeLayer();
            getCsSlotPrizeManager().clearReelPrizeLayer();
        }

        if (_isChangeShowSlot && isPlayer())
        {
            _vipShow.hideVipAnimLayer();
            _vipShow.reset();
        }
        StopAllCoroutines();
        _animation_name = string.Empty;
    }
    //=====================================================
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {

        // The player's result runs now; other seats' results go to dataqueue for Update.
        if (isPlayer())
        {
            // For example, _count 100 becomes 101 and wraps to 1, so the live set moves from 0 to
            // 1, just as on any even-to-odd step.
            _count++;
            if (_count == 101)
            {
                _count = 1;
            }
            // Switches _slot_plate to the other set; spinPlatePlane resets the set that was just
            // shown.
            for (int i = 0; i < _slot_plate.Length; i++)
            {
                _slot_plate[i] = _slot_plate_temp[_count % 2, i];
            }
            // Cleared before InitRunSlots and set again once the plates have their targets.
            _slots_result_data = null;
            _is_free_spin = free_spin;
            InitRunSlots();
            hideAllLine();
            
            // The callback depends on the spin kind, and a jackpot (special_event 1) overrides the
            // normal choice.
            if (!_is_free_spin)
            {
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
            
            getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

			if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer ()) 
			{
				_vipShow.registerVipShow (slots_result_data);
			}

			// 改演出機台須把vip icon 機率 帶入台面belt ; vip 演出參數帶入台面belt
			if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL) 
			{
				// VIP normal packets also give each plate the VIP mode and a first-stage target.
				// Symbol ids become 0-based frames. source_symbol_types indexes _slot_plate, so it
				// must not be longer than 35.
				for(int i = 0; i < slots_result_data.source_symbol_types.Length; i++){
					cs_slot_plate _get_obj = _slot_plate [i].GetComponent<cs_slot_plate> ();
					_get_obj._vipMode = (int)_vipMode;
					_get_obj._final_plate = slots_result_data.source_symbol_types[i] - 1;
					_get_obj._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
				}
			} 
			else //非改演出回歸原本流程
			{
				for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
					cs_slot_plate _get_obj = _slot_plate [i].GetComponent<cs_slot_plate> ();
					_get_obj._final_plate = slots_result_data.source_symbol_types [i] - 1;
				}
			}

            _slots_result_data = slots_result_data;
            // Rectangle detection must see the new result before spinPlatePlane calls
            // CreatRectangle. StartCoroutine runs the coroutine up to its first yield right away,
            // so the reset and the rectangle creation finish before this method returns.
            _temp_slot_result = _slots_result_data.source_symbol_types;
            CheckRectangleLocation();
            StartCoroutine("spinPlatePlane");

			if (_isChangeShowSlot)
			{
				StartCoroutine (playVipSubAnimation (isPlayer ()));
			}
        }
        else
        {
            dataqueue.Enqueue(new result(slots_result_data, free_spin));
        }
		
	}

    /// <summary>
    /// Does the same work as the player branch of runSlot for a queued other-seat result. It holds
    /// _run_anim_other so Update takes nothing more from dataqueue until afterStop or ExitTable
    /// clears it, and the VIP registration still requires isPlayer.
    /// </summary>
    public void runOtherSlot(cs_slots_result_data slots_result_data, bool free_spin)
    {

        _run_anim_other = true;
        _count++;
        if (_count == 101)
        {
            _count = 1;
        }
        for (int i = 0; i < _slot_plate.Length; i++)
        {
            _slot_plate[i] = _slot_plate_temp[_count % 2, i];
        }
        _slots_result_data = null;
        _is_free_spin = free_spin;
        InitRunSlots();
        hideAllLine();

        if (!_is_free_spin)
        {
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

        getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer())
        {
            _vipShow.registerVipShow(slots_result_data);
        }

        // 改演出機台須把vip icon 機率 帶入台面belt ; vip 演出參數帶入台面belt
        if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate _get_obj = _slot_plate[i].GetComponent<cs_slot_plate> ();
                _get_obj._vipMode = (int)_vipMode;
                _get_obj._final_plate = slots_result_data.source_symbol_types[i] - 1;
                _get_obj._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
            }
        }
        else //非改演出回歸原本流程
        {
            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate _get_obj = _slot_plate[i].GetComponent<cs_slot_plate>();
                _get_obj._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }
        }

        _slots_result_data = slots_result_data;
        _temp_slot_result = _slots_result_data.source_symbol_types;
        CheckRectangleLocation();
        StartCoroutine("spinPlatePlane");

        if (_isChangeShowSlot)
        {
            StartCoroutine(playVipSubAnimation(isPlayer()));
        }
    }

    //===================================================== 輪子滾動
    protected override IEnumerator spinPlatePlane()
    {
        // Resets the set just left, builds enlarged icons on the live set for the coming result,
        // waits 0.25 s, then starts the live plates spinning row by row from the last row of
        // plate_number to the first. Fast spin skips the 0.015 s gap between plates, but the 0.05
        // s gap between rows always applies.
        bool _fastSpin = _slots_result_data.fastspin;

        //復歸起始台面
        for (int k = _height - 1; k >= 0; --k)
        {
            for (int j = 0; j < _width; ++j)
            {
                // (_count - 1) % 2 is the set that was live before the switch in runSlot or
                // runOtherSlot.
                cs_slot_plate_italiancuisine _get_temp_slot = _slot_plate_temp[(_count - 1) % 2, plate_number[k, j]].GetComponent<cs_slot_plate_italiancuisine>();

                _get_temp_slot.Clearplane(_fastSpin);

               
            }
        }
        CreatRectangle();
        // Cleared after use so that CreatRectangle never sees a previous spin's masks.
        CanBeRectangle.Clear();

        yield return new WaitForSeconds(0.25f);

        getCsSlotPrizeManager().hideOtherShow(_count - 1);

        for(int k = _height - 1; k >= 0; --k)
        {
			for(int j = 0; j < _width; ++j)
			{
                // Makes the previous set's plates visible and clears their hidden flags, undoing
                // Hideicon from the spin before.
                _slot_plate_temp[(_count - 1) % 2, plate_number[k, j]].SetActive(true);
                _slot_plate_temp[(_count - 1) % 2, plate_number[k, j]].GetComponent<cs_slot_plate>().hideicon = false;

                cs_slot_plate_italiancuisine _script = _slot_plate[plate_number[k,j]].GetComponent<cs_slot_plate_italiancuisine>();
                //假圖示
                if (_slots_result_data.ShowTypeSize > 0)
                {
                    switch (plate_number[k, j])
                    {
                        case 16:
                            _script._final_plate_fake = (int)(((_slots_result_data.ShowDataA[0] & 0xFF000000) >> 24) - 1);
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log(" plate" + plate_number[k, j] + " fake icon : " + _script._final_plate_fake);
                            }
                            break;
                        case 17:
                            _script._final_plate_fake = (int)(((_slots_result_data.ShowDataA[0] & 0x00FF0000) >> 16) - 1);
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log(" plate" + plate_number[k, j] + " fake icon : " + _script._final_plate_fake);
                            }
                            break;
                        case 18:
                            _script._final_plate_fake = (int)(((_slots_result_data.ShowDataA[0] & 0x0000FF00) >> 8) - 1);
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log(" plate" + plate_number[k, j] + " fake icon : " + _script._final_plate_fake);
                            }
                            break;
                        case 19:
                            _script._final_plate_fake = (int)((_slots_result_data.ShowDataA[0] & 0x000000FF) - 1 );
                            if (GameConfig.DEBUG)
                            {
                                Debug.Log(" plate" + plate_number[k, j] + " fake icon : " + _script._final_plate_fake);
                            }
                            break;
                    }
                }
                
                //fs改演出
				if (_isChangeShowSlot && _vipMode == 2) {

					cs_changeshow_data_xml _get_changeshow_data = cs_xml_data.getInstance.getVipChangeShowData ("slot_id", _slot_id);
                    if(_get_changeshow_data != null)
                    {
                        if (j == _get_changeshow_data.getSpSymbolRow)
                        {
                            _script.Spin(_fastSpin, true);
                        }
                        else
                        {
                            _script.Spin(_fastSpin, false);
                        }
					}
                    else
                    {
                        _script.Spin(_fastSpin, false);
                    }
				} else 
				{
					_script.Spin (_fastSpin, false);
				}

				if(_fastSpin == false)
				{
					yield return new WaitForSeconds (0.015f);
				}

			}
            yield return new WaitForSeconds (0.05f);
        }
	}

	//=====================================================
	protected override IEnumerator playFullPrizeAnimation(){
        
        //一般中獎動畫

		// Line: 獎線ID, Way: 最終輪帶位置; 第N獎線就是第N輪帶
		int[] win_line = new int[_slots_result_data.win_line_number];
		// First shows all winning lines together (plates raised, prizes shown, one 0.25 s flash),
		// then each line alone with three blinks. It ends by setting _run_prize_animation, so
		// Update restarts it on the next frame; the loop continues until InitRunSlots or ExitTable
		// clears the flag or stops coroutines.
		for (int i = 0; i < win_line.Length; i++) {
			// 從得獎資料中取得 第n個獎線ID
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}

		//打光
		yield return new WaitForSeconds(0.1f);

		for(int i =0; i < win_line.Length; ++i)
		{
			SlotsWinLineData _line_data = _slots_result_data.win_line_datas[i];
			for(int j =0; j < _line_data.win_symbol_number; ++j)
			{
                // A winning plate with a child icon has the child moved to z 8, and one without is
                // re-enabled. Either way the plate comes forward to z -10.
                if (_slot_plate[_line_data.win_locIDs[j]].transform.childCount > 0)
                {
                    _slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition.x, _slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition.y, 8);
                }
                else
                {
                    _slot_plate[_line_data.win_locIDs[j]].SetActive(true);
                }
                _slot_plate[_line_data.win_locIDs[j]].transform.localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[j]].transform.localPosition.x, _slot_plate[_line_data.win_locIDs[j]].transform.localPosition.y, -10);
			}

			if (isPlayer())
			{
				// Prizes for other seats always pass 0 as the VIP level.
				getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
			}
			else
			{
				getCsSlotPrizeManager().showPrize(i, 0);
			}
		}
        for (int i = 0; i < win_line.Length; i++)
        {
			showPrizelLine(win_line [i]);
		}
		
		yield return new WaitForSeconds(0.25f);
		for (int i = 0; i < win_line.Length; i++)
        {
			hidePrizelLine (win_line [i]);
		}

        yield return new WaitForSeconds(0.2f);
		
		for (int i = 0; i < win_line.Length; i++)
        {
			SlotsWinLineData _line_data = _slots_result_data.win_line_datas [i];
			hidePrizelLine (win_line [i]);
			getCsSlotPrizeManager().hidePrize(i);
			for(int j =0; j < _line_data.win_symbol_number; ++j)
			{
                if (_slot_plate[_line_data.win_locIDs[j]].transform.childCount > 0)
                {
                    // Moves the child back to z -2, hides again any plate covered by an enlarged
                    // icon, and returns the plate to z 0.
                    _slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition.x, _slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition.y, -2);
                }
				if (_slot_plate [_line_data.win_locIDs [j]].GetComponent<cs_slot_plate> ().hideicon) {
					_slot_plate [_line_data.win_locIDs [j]].SetActive (false);
				}
                _slot_plate[_line_data.win_locIDs[j]].transform.localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[j]].transform.localPosition.x, _slot_plate[_line_data.win_locIDs[j]].transform.localPosition.y, 0);
			}

		}
		//打光
		yield return new WaitForSeconds(0.5f);

		//依照得獎獎線跑得獎動畫
		for (int w = 0; w < win_line.Length; w++)
        {
			SlotsWinLineData _line_data = _slots_result_data.win_line_datas [w];
			for(int i =0; i < _line_data.win_symbol_number; ++i)
			{
                if (_slot_plate[_line_data.win_locIDs[i]].transform.childCount > 0)
                {
                    _slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition.x, _slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition.y, 8);
                }
                else
                {
                    _slot_plate[_line_data.win_locIDs[i]].SetActive(true);
                }
                _slot_plate[_line_data.win_locIDs[i]].transform.localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[i]].transform.localPosition.x, _slot_plate[_line_data.win_locIDs[i]].transform.localPosition.y, -10);
			}

			if (isPlayer())
			{
				getCsSlotPrizeManager().showPrize(w, _slots_result_data.vipAnim);
			}
			else
			{
				getCsSlotPrizeManager().showPrize(w, 0);
			}

			// Three blinks of 0.3 s on and 0.5 s off, about 2.4 s per line before the 0.5 s pause.
			for (int i = 0; i < 3; ++i)
			{
				showPrizelLine (win_line [w]);
				yield return new WaitForSeconds(0.3f);
				hidePrizelLine (win_line [w]);
				yield return new WaitForSeconds(0.5f);
			}
			getCsSlotPrizeManager().hidePrize(w);
			for(int i =0; i < _line_data.win_symbol_number; ++i)
			{
                if (_slot_plate[_line_data.win_locIDs[i]].transform.childCount > 0)
                {
                    _slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition.x, _slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition.y, -2);
                }
				if (_slot_plate [_line_data.win_locIDs [i]].GetComponent<cs_slot_plate> ().hideicon) {
					_slot_plate [_line_data.win_locIDs [i]].SetActive (false);
				}
                _slot_plate[_line_data.win_locIDs[i]].transform.localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[i]].transform.localPosition.x, _slot_plate[_line_data.win_locIDs[i]].transform.localPosition.y, 0);
			}

			yield return new WaitForSeconds(0.5f);

		}
		_run_prize_animation = true;
	}

	/// <summary>
	/// Shows prize 0 for 1.7 s, hides it, waits another 0.8 s, and for the player sends action 9,
	/// about 2.5 s in all.
	/// </summary>
	protected override IEnumerator playFreeSpinAnimationThenSend(){

		// Line: 獎線ID, Way: 最終輪帶位置; 第N獎線就是第N輪帶
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			// 從得獎資料中取得 第n個獎線ID
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}

        SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;

        getCsSlotPrizeManager().showPrize(0, 0);

		// 播放 Free Sprin win scatter symbol 動畫
		yield return new WaitForSeconds(1.7f);
		getCsSlotPrizeManager().hidePrize(0);

		// 輸出一個字 -> 準備進入下一個狀態
		yield return new WaitForSeconds(0.8f);
		if (GameConfig.DEBUG) {
			Debug.Log ("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
		}

        if(isPlayer())
		    cs_net_sender_slots.getInstance.sendAction(9,0,0);
	}

	/// <summary>
	/// Flashes all winning lines together twice (0.25 s on, 0.2 s off), restores the plates, waits
	/// 0.2 s, and for the player sends action 9. Unlike playFullPrizeAnimation, it runs only once.
	/// </summary>
	protected override IEnumerator playLinePrizeAnimationThenSend(){
       
		//一般中獎動畫

		// Line: 獎線ID, Way: 最終輪帶位置; 第N獎線就是第N輪帶
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++) {
			// 從得獎資料中取得 第n個獎線ID
			win_line [i] = _slots_result_data.win_line_datas [i].win_line_id;
		}
		//打光
		yield return new WaitForSeconds(0.1f);

		for(int i =0; i < win_line.Length; ++i){
			SlotsWinLineData _line_data = _slots_result_data.win_line_datas[i];
			for(int j =0; j < _line_data.win_symbol_number; ++j){
                if (_slot_plate[_line_data.win_locIDs[j]].transform.childCount > 0)
                {
                    _slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition.x, _slot_plate[_line_data.win_locIDs[j]].transform.GetChild(0).localPosition.y, 8);
                }
                else
                {
                    _slot_plate[_line_data.win_locIDs[j]].SetActive(true);
                }
                _slot_plate[_line_data.win_locIDs[j]].transform.localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[j]].transform.localPosition.x, _slot_plate[_line_data.win_locIDs[j]].transform.localPosition.y, -10);
			}
			
			if (isPlayer())
			{
				getCsSlotPrizeManager().showPrize(i, _slots_result_data.vipAnim);
			}
			else
			{
				getCsSlotPrizeManager().showPrize(i, 0);
			}
		}
		//依照連線讀獎線2秒滅燈

		for (int i = 0; i < 2; ++i) {
			for (int j = 0; j < win_line.Length; j++) {
				showPrizelLine (win_line [j]);
			}
			yield return new WaitForSeconds(0.25f);
			for (int j = 0; j < win_line.Length; j++) {
				hidePrizelLine (win_line [j]);
			}
			yield return new WaitForSeconds(0.2f);
		}
		//滅燈 & 關閉獎項
		for (int j = 0; j < win_line.Length; j++) {
			SlotsWinLineData _line_data = _slots_result_data.win_line_datas [j];
			hidePrizelLine (win_line [j]);
			getCsSlotPrizeManager().hidePrize(j);
			for(int i =0; i < _line_data.win_symbol_number; ++i){
                if (_slot_plate[_line_data.win_locIDs[i]].transform.childCount > 0)
                {
                    _slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition.x, _slot_plate[_line_data.win_locIDs[i]].transform.GetChild(0).localPosition.y, -2);
                }
				if (_slot_plate [_line_data.win_locIDs [i]].GetComponent<cs_slot_plate> ().hideicon) {
					_slot_plate [_line_data.win_locIDs [i]].SetActive (false);
				}
                _slot_plate[_line_data.win_locIDs[i]].transform.localPosition = new Vector3(_slot_plate[_line_data.win_locIDs[i]].transform.localPosition.x, _slot_plate[_line_data.win_locIDs[i]].transform.localPosition.y, 0);
			}
		}

		// 輸出一個字 -> 準備進入下一個狀態
		yield return new WaitForSeconds(0.2f);
		if (GameConfig.DEBUG) {
			Debug.Log ("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
		}

        if(isPlayer())
		    cs_net_sender_slots.getInstance.sendAction(9,0,0);
	}

    /// <summary>
    /// Creates the VIP show object under this seat at z -25 and records the local positions of
    /// plates 0-19 for its effects. _slot_plate must already exist from initPlate, and the
    /// positions come from whichever set is live at the time.
    /// </summary>
    public override void bindSlotVipAnimManager()
    {
        GameObject __vipShow = GameObject.Instantiate(cs_main.getInstance.getCsAM.data_buffer.getVipAnim);
        __vipShow.transform.parent = this.gameObject.transform;
        __vipShow.transform.localScale = Vector3.one;
        __vipShow.transform.localPosition = new Vector3(0, 0, -25);
        __vipShow.transform.name = "_vipShow_object";

        _vipShow = __vipShow.transform.GetComponent<cs_vipShow_base>();
        _vipShow.initData(_slot_id);
        _vipShow.initShow();


        //先拿到台面圖示位置及vip特效動畫位置
        _vipShow._animPos = new Vector3[(int)(20)];
        for (int i = 0; i < 20; i++)
        {
            _vipShow._animPos[i] = _slot_plate[i].transform.localPosition;
        }

    }

    /// <summary>
    /// For the player, plays the main and plate VIP shows with delays read from the registered show
    /// parameters, then lets every live plate switch to its final end icon. For another seat, it
    /// starts playOtherPlayersVipAction without waiting. Either way, after 1 s it continues like
    /// the normal path in stop.
    /// </summary>
    protected override IEnumerator playVipAction_mode1(bool isPlayer)
    {

        if (isPlayer)
        {
            _needShowVipEndAnim = true;

            int[] replaceAry = _vipShow.getReplaceSymbolAry();
            _vipShow.playMainShow();
            // float.Parse throws if the parameter text is not a number in the current culture.
            yield return new WaitForSeconds(float.Parse(_vipShow.GetRegistedVipShowParam(1)));
            _vipShow.playPlateShow(false);
            yield return new WaitForSeconds(float.Parse(_vipShow.GetRegistedVipShowParam(2)));
            for (int i = 0; i < _slot_plate.Length; ++i)
            {
                cs_slot_plate _get_script = _slot_plate[i].GetComponent<cs_slot_plate>();
                _get_script.changeFinalEndPlate();             
            }
        }
        else
        {
            StartCoroutine(playOtherPlayersVipAction());
        }

        //原定等待下個狀態時間
        yield return new WaitForSeconds(1f);
       
        if (_slots_result_data.ShowTypeSize > 0)
        {
            StartCoroutine("playSpecailShowTypeAnimation");
        }
        else
        {
            afterStop();
        }
    }

    IEnumerator playSpecailShowTypeAnimation()
    {

		// Highlights two plates and respins column 4 of plate_number, then waits 1.7 s. When the
		// scatter cells were used and this is the player, a second sound and 1 s more follow.
		// Finally it removes the show and runs afterStop.
		GameObject[] plate = new GameObject[2];
		if (_slots_result_data.ShowDataB [0] == 0) {
			plate[0] = _slot_plate [_slots_result_data.win_scatter_data.loc [0]];
			plate[1] = _slot_plate [_slots_result_data.win_scatter_data.loc [1]];
		} else {
			// Otherwise the plate indexes come from bits 0-3 and bits 8-11 of ShowDataB[0], so
			// 0x0305 selects plates 5 and 3. Each index is therefore between 0 and 15.
			plate [0] = _slot_plate [_slots_result_data.ShowDataB [0] & 0x0f];
			plate [1] = _slot_plate [((_slots_result_data.ShowDataB [0] & 0x0f00)>>8)];
		}

        getCsSlotPrizeManager().showScatterShow(plate);

        Respin();
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1), false);
        }

        yield return new WaitForSeconds(1.7f);
        if (_slots_result_data.ShowDataB[0] == 0 && isPlayer())
        { 
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 2), false);
            yield return new WaitForSeconds(1f);
        }

        getCsSlotPrizeManager().hideScatterShow();

        afterStop();
    }

    /// <summary>
    /// Re-enables and respins the column-4 plate of every row below _height; with 7 rows these are
    /// 16 to 19, then 32 to 34.
    /// </summary>
    public void Respin()
    {
        for (int l = _height - 1; l >= 0; --l)
        {
            _slot_plate[plate_number[l, 4]].SetActive(true);
            cs_slot_plate_italiancuisine _slot_plate_Chagne = _slot_plate[plate_number[l, 4]].GetComponent<cs_slot_plate_italiancuisine>();
            _slot_plate_Chagne.Respin();
        }
    }

    //CheckLocation
    private void CheckRectangleLocation()
    {
        //將現有圖示的Int轉乘一個Int 如果有圖片就為1 沒有則為0
        int iconcount = 20;
        // Builds one 20-bit mask per symbol value: cell i sets bit 19 - i in the entry keyed by
        // its symbol, and only symbols 4 to 13 count. For example, symbol 6 in cells 0 and 1 gives
        // entry 6 the value 786432 (bits 19 and 18). Keys run from 0 to the result length - 1, so
        // symbol values must stay below that length.
        Dictionary<int, int> TempnumberPosition = new Dictionary<int, int>();
        for (int N = 0; N < _temp_slot_result.Length; N++)
        {
            TempnumberPosition.Add(N, 0);
        }
        for (int i = 0; i < iconcount; i++)
        {
            if (_temp_slot_result[i] > 3 && _temp_slot_result[i] < 14)
            {
                TempnumberPosition[_temp_slot_result[i]] = TempnumberPosition[_temp_slot_result[i]] | (1 << (iconcount - (i + 1)));
            }
        }

        //將轉換後的數值跟表格做比對 如果有符合表格數值則把他放入一個List準備出其位置
        for (int i = 0; i < TempnumberPosition.Count; i++)
        {
            // Tests each symbol's mask against every table entry in order. A full match adds the
            // entry to CanBeRectangle and removes its bits, so a cell joins at most one rectangle
            // and earlier, larger entries win. Several symbols can produce matches in one call.
            for (int j = RectangleLocation.Length, N = 0; N < j; N++)
            {
                int a = TempnumberPosition[i];
                int b = RectangleLocation[N];
                if ((a & b) == b)
                {
                    CanBeRectangle.Add(b);
                    TempnumberPosition[i] = a & (~b);
                }
            }
        }
    }
    /// <summary>
    /// For each match, picks the plate that will carry the enlarged icon, has the prize manager
    /// show the shape there for this _count, hides the other plates the square covers, and sets the
    /// carrier's icon to the anchor cell's symbol. It reads CanBeRectangle, so
    /// CheckRectangleLocation must run first.
    /// </summary>
    private void CreatRectangle()
    {
        //得到矩形的大小並且放大他
        //確定在下輪之前台面有沒有矩形
        for (int i = 0; i < CanBeRectangle.Count; i++)
        {
            //讀取範圍及位置
            int shape = Rectangle_dic[CanBeRectangle[i]].getshape;
            int position = Rectangle_dic[CanBeRectangle[i]].getposition;
            int plateposition = position;
            //用位置判斷可能會在來到第兩輪時位置超出範圍 將局需偏移至正確位置
            if (position == 3 || position == 7 || position == 11 || position == 15)
            {
                int position_extra = 0;
                switch (position)
                {
                    case 3:
                        position_extra = 0;
                        break;
                    case 7:
                        position_extra = 1;
                        break;
                    case 11:
                        position_extra = 2;
                        break;
                    case 15:
                        position_extra = 3;
                        break;

                }
                switch (shape)
                {
                    case 43:
                    case 32:
                    case 21:
                        plateposition = position + 17 - position_extra;
                        break;
                    case 42:
                    case 31:
                        plateposition = position + 18 - position_extra;
                        break;
                    case 41:
                        plateposition = position + 19 - position_extra;
                        break;
                }

            }

            //將矩形在第下輪呈現正確傳入位置及偏移量
            getCsSlotPrizeManager().showOtherShow(shape,_count, _slot_plate[plateposition]);

            //隱藏不需要的圖示
            Hideicon(shape, plateposition);
            // The carrier's first child takes the anchor cell's symbol, converted from 1-based to
            // a 0-based frame.
            PackedSprite new_plate_icon = _slot_plate[plateposition].transform.GetChild(0).GetComponent<PackedSprite>();

            new_plate_icon.SetFrame("slot", _temp_slot_result[position] - 1);
        }
    }

    /// <summary>
    /// Hides every plate of a side x side square that starts at position and extends toward lower
    /// rows and higher columns of plate_number, except position itself. Each hidden plate is
    /// flagged hideicon so later restores keep it hidden, and cells past row 0 or column 4 are
    /// skipped. For example, shape 43 at plate 20 (row 4, column 0) hides rows 1-4 by columns 0-3
    /// except plate 20: fifteen plates, including 3, 13 and 23.
    /// </summary>
    public void Hideicon(int shape, int position)
    {
        int x = 0;
        int y = 0;
        // Finds the row and column that hold position; an id not in the grid leaves both at 0.
        for (int xcount = 0; xcount < 7; xcount++)
        {
            for (int ycount = 0; ycount < 5; ycount++)
            {
                if (position == plate_number[xcount, ycount])
                {
                    x = xcount;
                    y = ycount;
                }
            }
        }

        // Only the tens digit sets the side, so codes 43 and 41 both hide a 4 x 4 square.
        for (int templongplus = 0; templongplus < shape / 10; templongplus++)
        {
            for (int tempheightplus = 0; tempheightplus < shape / 10; tempheightplus++)
            {
                if (templongplus != 0 || tempheightplus != 0)
                {
                    if (x - templongplus >= 0 && y + tempheightplus <= 4)
                    {
                        _slot_plate[plate_number[x - templongplus, y + tempheightplus]].SetActive(false);

                        _slot_plate[plate_number[x - templongplus, y + tempheightplus]].GetComponent<cs_slot_plate>().hideicon = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs a queued other-seat result with its free-spin flag for dataqueue.
    /// </summary>
    public class result
    {
        cs_slots_result_data _resultData;
        bool _isfreeSpin;
        public result(cs_slots_result_data resultData, bool isfreeSpin)
        {
            _resultData = resultData;
            _isfreeSpin = isfreeSpin;
        }

        public cs_slots_result_data getResult_Data
        {
            get { return _resultData; }
        }
        public bool getisfreespin
        {
            get { return _isfreeSpin; }
        }
    }

    /// <summary>
    /// Shape code and anchor cell for one RectangleLocation mask, as paired by Start.
    /// </summary>
    public class Rectangle_info
    {
        int _shape;
        int _position;
        public Rectangle_info(int shape, int position)
        {
            _shape = shape;
            _position = position;
        }

        public int getshape
        {
            get { return _shape; }
        }

        public int getposition
        {
            get { return _position; }
        }
    }

    
}
