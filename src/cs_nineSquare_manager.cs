/*
 * Runs one seat's 3x3 slot board: it builds nine plates, spins them to the symbols in a server
 * result, counts plate stops, then picks a prize animation and reports spin completion to the
 * server for the local player. Control goes from runSlot(result) to runSlot(int[]...), which spins
 * every plate; each stop() call counts one stop, and the ninth runs the stored end callback, posts
 * notifications and stores a coroutine name that Update starts on the next frame. Big, mega and
 * jackpot coin displays go through the _state counter in Update, and the coin coroutines set it
 * back to 0. initPlate must run before any spin, because Awake leaves the plate arrays null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_nineSquare_manager : MonoBehaviour{
    /// <summary>
    /// Chosen in runSlot by spin kind and run once in stop() after all nine plates stop, then
    /// cleared so it cannot fire twice for one spin.
    /// </summary>
    protected nineSquarreSpinEndCallback _spinEndCallback;

    protected cs_slots_result_data _slots_result_data;
    /// <summary>
    /// -1 means no seat; stop() still runs the end callback but then returns before any
    /// notification or prize animation.
    /// </summary>
    protected int _seat_id = -1;
    protected bool _is_free_spin;
    protected bool _is_bonus_spin;
    protected bool _is_rabbit_spin;
    /// <summary>
    /// Handoff flag to Update: when true, Update clears it and starts the coroutine named by
    /// _animation_name, so each set starts exactly one run.
    /// </summary>
    protected bool _run_prize_animation;
    /// <summary>
    /// Update handles 2 (big win), 3 (jackpot) and 5 (mega win); _state_frame counts frames spent
    /// in that state, or is a 0/1 started flag for overall prizes.
    /// </summary>
    protected int _state;
    protected int _state_frame;

    /// <summary>
    /// Flash cycles in the line-flash loops; each cycle is 0.3 s shown plus 0.1 s hidden, so 3
    /// cycles take 1.2 s.
    /// </summary>
    protected int _show_line_count = 3;
    protected float _show_line_count_time = 0.2f;
    protected GameObject _overallPlate;

    protected string _animation_name = string.Empty;

    protected  int _slot_id = -1;
    protected const int MAX_PLATE = 9;
    /// <summary>
    /// Indexed by creation order, not by board cell; _plate_id gives the cell for each index.
    /// </summary>
    protected GameObject[] _slot_plate = new GameObject[MAX_PLATE];
    protected GameObject[] _slot_plateBg = new GameObject[MAX_PLATE];
    /// <summary>
    /// Counts stop() calls; reset to 0 only on the non-rabbit end path.
    /// </summary>
    protected int _stopCount;
    /// <summary>
    /// Line ids handed to the line layer; set on every runSlot(int[]...) call.
    /// </summary>
    protected int[] _prize_line;
    /// <summary>
    /// Frame positions handed to the prize manager; initSlotState nulls it and runSlot(int[]...)
    /// replaces it only when given a non-null array.
    /// </summary>
    protected int[] _prize_frame;
    protected int[] _plate_id;

    protected bool _isFastSpin;
    protected bool _isSpin;

    protected string _curState = string.Empty;

    protected cs_nineSquare_line_layer _cs_nineSquare_line_layer;
    protected cs_nineSquare_prize_manager _cs_nineSquare_prize_manager;
    protected cs_nineSquare_plate[] _cs_nineSquare_plate = new cs_nineSquare_plate[MAX_PLATE];
    #region 一般方法
    #region public
	//主程式加入場景時，會指定位置
	public  int seatID{
		get{return _seat_id;}
		set{_seat_id = value;}
	}

	public  bool isFastSpin{
		get{return _isFastSpin;}
	}
    //get cs_nineSquare_plate
    public cs_nineSquare_plate[] getCsNineSquarePlate
    {
        // Returns the live array, so changes by callers affect this manager.
        get { return _cs_nineSquare_plate; }
    }
    /// <summary>
    /// Lines the layer.
    /// </summary>
    /// <returns>The layer.</returns>
    public  cs_nineSquare_line_layer getCsNineSquareLineLayer(){
        // Looked up by child name on the first call and cached; the board needs a child named
        // panel_nineSquare_line with this component, or the lookup fails.
        if (_cs_nineSquare_line_layer == null)
        {
	        _cs_nineSquare_line_layer = transform.Find ("panel_nineSquare_line").gameObject.GetComponent<cs_nineSquare_line_layer>();
		    }
		    return _cs_nineSquare_line_layer;
	    }
    public  cs_nineSquare_prize_manager getCsNineSquarePrizeManager(){
        if (_cs_nineSquare_prize_manager == null)
        {
            _cs_nineSquare_prize_manager = transform.Find ("slot_prize_manager").gameObject.GetComponent<cs_nineSquare_prize_manager>();
		}
		return _cs_nineSquare_prize_manager;
        }

    public bool isPlayer()
    {
        // The ternary just returns the comparison; a board counts as the local player's when its
        // seat equals the player's SeatID.
        return _seat_id == cs_player_self_data.getInstance.SeatID ? true : false;
    }
    /// <summary>
    /// Initializes the plate.
    /// </summary>
    public virtual  void initPlate(GameObject obj,int[] start_frame){

	    _curState = "initPlate";
	    getCsNineSquarePrizeManager().seatID = _seat_id;
	    if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        // The slot id is only resolved when cs_main exists; otherwise it stays -1, so the
        // isAnotherPrize check below is false (-1 is below 67 and not 57).
        if (cs_main.getInstance != null)
        {
            int betid = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            _slot_id = cs_xml_data.getInstance.getSlotID(betid);
        }

        _overallPlate = GameObject.Find ("prize_object");
	    // Maps creation index to board cell in column order: index 1 is cell 3 and index 3 is cell
	    // 1. Plate i sits at POSITION[_plate_id[i]] and is named "plate_" plus cell+1, so index 1
	    // becomes plate_4. Arrays passed in later are read by creation index.
	    _plate_id = new int[]{0,3,6,1,4,7,2,5,8};
	    // Row-major cell positions, 261 apart horizontally and 174 vertically, with z rising from
	    // -30 on the top row to 110 on the bottom row.
	    Vector3[] POSITION = new Vector3[]{new Vector3(-261 , 174 , -30),new Vector3( 0 , 174 , -30),new Vector3( 261 , 174 , -30),
										new Vector3(-261 , 0 , 40),     new Vector3( 0 , 0 ,40),      new Vector3( 261 , 0 , 40),
										new Vector3(-261 , -174 , 110) , new Vector3( 0 , -174 ,110), new Vector3( 261 , -174 , 110)};
	    for(int i=0;i<MAX_PLATE;i++){
		    GameObject plateObj = Instantiate(obj) as GameObject;
		    // Parent is set before scale and position, so both are applied relative to this
		    // manager.
		    plateObj.transform.parent = gameObject.transform;
		    plateObj.transform.localScale = new Vector3(1 , 1 , 1);
		    plateObj.transform.localPosition = POSITION[_plate_id[i]];
            plateObj.transform.name = "plate_" + (_plate_id[i] + 1);
		    _slot_plate[i] = plateObj;
		    cs_nineSquare_plate cs_plate = _slot_plate[i].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
		    bool isAnotherPrize = false;
		    if(_slot_id >= 67 || _slot_id == 57)
			    isAnotherPrize = true;
		    // start_frame needs at least nine entries, read by creation index.
		    cs_plate.initSlot(start_frame[i] , _plate_id[i] + 1  , isAnotherPrize);
		    _cs_nineSquare_plate[i] = cs_plate;

		    // Backgrounds are found by creation index under PlateBg, not by cell.
		    _slot_plateBg[i] = transform.Find("PlateBg/UnitPlateBg" + i).gameObject;
	        }
	    }
	//初始化方法
    protected virtual void Awake()
    {
        // Clears the plate slots; initPlate fills them, so plate calls made before initPlate hit
        // null entries.
        for (int i = 0; i < MAX_PLATE; i++)
        {
            _cs_nineSquare_plate[i] = null;
            _slot_plate[i] = null;
            _slot_plateBg[i] = null;
        }
	}

    // Use this for initialization
    protected virtual void Start()
    {

		
	}
	
	// Update is called once per frame
    protected virtual void Update()
    {
		//跑動畫時才執行
        if (_run_prize_animation)
        {
            // Cleared before StartCoroutine so the coroutine starts only once; the string form
            // finds the IEnumerator method on this component by name.
            _run_prize_animation = false;
	        StartCoroutine(_animation_name );
		}

		switch (_state) {
		case 2:
            // Overall prize types 1 to 13 start the coin display on the first frame in this state;
            // other wins wait 100 frames, about 1.7 s at 60 fps. _slots_result_data must already
            // be set by runSlot.
            if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType < 14)
            {
				if(_state_frame==0){
					_state_frame = 1;
                    StartCoroutine(playBigWinCoin(isPlayer ()));
				}
		    }
		    else//連線獎項
		    {
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
					    if(GameConfig.DEBUG)Debug.Log("顯示 big win");
					    StartCoroutine(playBigWinCoin(isPlayer ()));
				    }
			    }
		    }
		    break;
		case 5:
            if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType < 14)
            {
                if (_state_frame == 0)
		        {	
			        _state_frame = 1;
                    StartCoroutine(playMegaWinCoin(isPlayer()));
		        }
            }
            else//連線獎項
            {
                if (_state_frame < 100)
                {
                    _state_frame++;
                    if (_state_frame >= 100)
                    {
				        if(GameConfig.DEBUG)Debug.Log("顯示 mega win");
				        StartCoroutine(playMegaWinCoin(isPlayer ()));
			        }
			    }
		    }
		    break;
		case 3:
		    // Jackpot waits 15 frames, counted the same way, then starts the jackpot coin display
		    // once.
		    if (_state_frame < 15)
            {
			    _state_frame++;
                if (_state_frame >= 15)
                {
				    if(GameConfig.DEBUG)Debug.Log("顯示 Jackpot");
				    StartCoroutine(playJackpotCoin(isPlayer ()));
			    }
			}
			break;
		}

	}
    #endregion
    #region private

	/// <summary>
	/// Flashes lines and frames: with 3 cycles this takes 0.1 + 3 × 0.4 = 1.3 s, then 1.8 s in the
	/// jackpot-icon branch or 1.0 s otherwise. Setting _run_prize_animation at the end makes Update
	/// start this same coroutine again, so it repeats until initSlotState stops coroutines and
	/// clears the name.
	/// </summary>
	IEnumerator playFullPrizeAnimation(){

		_curState = "playFullPrizeAnimation";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        yield return new WaitForSeconds(0.1f);
        int count = 0;
        while (count < _show_line_count)
        {
			getCsNineSquareLineLayer().showLineEffect(_prize_line);
			getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
			yield return new WaitForSeconds(0.3f);
			getCsNineSquareLineLayer().hiddenLine();
			getCsNineSquarePrizeManager().hiddenAllPrize_frame();
			yield return new WaitForSeconds(0.1f);
			count++;
		}
        // The icon branch needs both special_event 1 and an anim_jp child under the prize object.
        if (_slots_result_data.special_event == 1 && GMethod.CheckChildInParent("anim_jp", _overallPlate.transform) )
        {
            setJpFrameShow(false);
            getCsNineSquarePrizeManager().showJpIconAnim();
            yield return new WaitForSeconds(0.8f);
			setJpFrameShow(true);
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
			yield return new WaitForSeconds(1.0f);
		}

        _run_prize_animation = true;
	}

    /// <summary>
    /// Creation indices 0, 2, 4, 6 and 8 map to cells 0, 6, 4, 2 and 8, so this shows or hides the
    /// four corners and the center.
    /// </summary>
    protected void setJpFrameShow(bool show)
    {
        _slot_plate[0].gameObject.SetActive(show);
        _slot_plate[2].gameObject.SetActive(show);
        _slot_plate[4].gameObject.SetActive(show);
        _slot_plate[6].gameObject.SetActive(show);
        _slot_plate[8].gameObject.SetActive(show);
    }

	/// <summary>
	/// Plays the overall prize: after the flashes the local player gets start notifications and
	/// other seats get the prize manager display. After 2.5 s the display is closed, then it moves
	/// on to mega win, big win, or sends SPIN_END; only the last branch sends SPIN_END from here.
	/// </summary>
	IEnumerator playOverallAnimationThenSend(){
		_curState = "playOverallAnimationThenSend";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        yield return new WaitForSeconds(0.1f);
        int count = 0;
        while (count < _show_line_count)
        {
			getCsNineSquareLineLayer().showLineEffect(_prize_line);
			getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
			yield return new WaitForSeconds(0.3f);
			getCsNineSquareLineLayer().hiddenLine();
			getCsNineSquarePrizeManager().hiddenAllPrize_frame();
			yield return new WaitForSeconds(0.1f);
			count++;
		}
        yield return new WaitForSeconds(0.3f);
		int type = _slots_result_data.overallType;
        // Types outside 1 to 13 skip the display but still wait the full 2.5 s below.
        if (type >= 1 && type < 14)
        {
            if (GameConfig.DEBUG) Debug.Log("_______________中獎_seatID = " + _seat_id + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID);
            if(isPlayer()){
                playSound_winOverall();
                System.Collections.ArrayList args=new System.Collections.ArrayList ();
                args.Add(_seat_id);
                args.Add(type);
                args.Add(_overallPlate);
                GameStateSubject.Instance.SubjectNotify(NotifyEvent.SLOT_OVERALL_START, args);
                // Types 12 and 13 post the end notification right after the start, with the same
                // argument list.
                if(type == 12 || type == 13)
                    GameStateSubject.Instance.SubjectNotify(NotifyEvent.SLOT_OVERALL_END, args);
            }else{
				getCsNineSquarePrizeManager().showOverall(type , _overallPlate);
			}
		}
        yield return new WaitForSeconds(2.5f);
		if(isPlayer()){
			cs_nineSquare_main.getInstance.getNguiNineSquareFeverGet.fullAnimEnd();
		}else{
			getCsNineSquarePrizeManager().hideOverall();
		}     
		// special_event 2 is checked before isBigWin, so a mega win takes precedence over a big
		// win.
		if(_slots_result_data.special_event == 2)
		{
            if(GameConfig.DEBUG)Debug.Log("neneSquare________________Mega Win");
            changeState(5);
		}
        else if(isBigWin() )
        {
            if(GameConfig.DEBUG)Debug.Log("neneSquare________________Big Win");
            changeState(2);
        }
        else
        {
            if(GameConfig.DEBUG)Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
            if(isPlayer()){

			    cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SPIN_END , 0 , 0);
		    }
        }
	}
	/// <summary>
	/// Plays one 0.5 s flash, then the local player posts a fever notification with type 1 for
	/// bonus, 2 for scatter or 0 for neither, with bonus checked first. It sends no SPIN_END and
	/// sets no restart flag, so it ends after the final 1 s wait.
	/// </summary>
	IEnumerator playGetFeverAnimationThenSend(){
		
		_curState = "playGetFeverAnimationThenSend";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);

        int feverType = 0;
        //奇數秀line
        yield return new WaitForSeconds(0.1f);
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
        yield return new WaitForSeconds(0.5f);
        //偶數暗line
        getCsNineSquareLineLayer().hiddenLine();
        getCsNineSquarePrizeManager().hiddenAllPrize_frame();
        //喇叭~~
        if (isPlayer())
        {
		    if(_slots_result_data.bonus){
				feverType = 1;
			}else if(_slots_result_data.scatter ){
				feverType = 2;
            }
            ArrayList args = new ArrayList();
            args.Add(_seat_id);
            args.Add(feverType);
            args.Add(_overallPlate);
            GameStateSubject.Instance.SubjectNotify(NotifyEvent.SLOT_FEVER_GET_START, args);
        }

        yield return new WaitForSeconds(1.0f);

		
		
	}

	/// <summary>
	/// Same flash loop, then waits _show_line_count_time (0.2 s) and, for the local player only,
	/// sends SPIN_END; it does not set the restart flag.
	/// </summary>
	IEnumerator playLinePrizeAnimationThenSend(){
		_curState = "playLinePrizeAnimationThenSend";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        yield return new WaitForSeconds(0.1f);
        int count = 0;
        while (count < _show_line_count)
        {
			getCsNineSquareLineLayer().showLineEffect(_prize_line);
			getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
			yield return new WaitForSeconds(0.3f);
			getCsNineSquareLineLayer().hiddenLine();
			getCsNineSquarePrizeManager().hiddenAllPrize_frame();
			yield return new WaitForSeconds(0.1f);
			count++;
		}
		
        //這裡先設等_show_line_count_time秒
        yield return new WaitForSeconds(_show_line_count_time);
            if(GameConfig.DEBUG)Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
            if(isPlayer()){

			    cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SPIN_END , 0 , 0);
		    }
	}

	/// <summary>
	/// Total bet is bet × lines × multiplier: bet 10, 20 lines, multiplier 2 gives 400, and a win
	/// of 6000 gives a ratio of 15. A ratio at or above the silver threshold picks coin 1 and 15 s;
	/// any other ratio keeps coin 0 and 7.5 s. The wait is then 1.1 times that: 16.5 s or 8.25 s.
	/// </summary>
	protected virtual IEnumerator playBigWinCoin(bool isPlayer){
		
		_curState = "playBigWinCoin";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
		double total_bet  = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
		cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);
		int coin_type = 0;
		float wait_time = 7.5f;
		
		if(  (_slots_result_data.win_line_value/total_bet) >= _data.getSilverBigWinMul ){
			coin_type = 1;
			wait_time = 15;
		}else if ( (_slots_result_data.win_line_value/total_bet) >= _data.getCopperBigWinMul ){
			coin_type = 0;
			wait_time = 7.5f;
		}
		ArrayList args=new ArrayList ();
		cs_ngui_message_big_win _cs_ngui_message_big_win=null;
		if(isPlayer){
            if(GameConfig.DEBUG)Debug.LogWarning(_slots_result_data.win_line_value);
			args.Add(_slots_result_data.win_line_value);
            if(GameConfig.DEBUG)Debug.LogWarning(total_bet);
			args.Add(total_bet);
            if(GameConfig.DEBUG)Debug.LogWarning(_slot_id);
			args.Add(_slot_id);
            // For the local player, queues message 61 with win, bet and slot id, then polls every
            // 0.3 s until the message manager's current type is 61, so GetNguiMessageObj returns
            // that message object.
            cs_main.getInstance.getCsMM.addMessage (61, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs ();
            while(cs_main.getInstance.getCsMM.GetMsgType() != 61 ){
				yield return new WaitForSeconds(0.3f);
			}
            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;
			// wait_time is passed on so the sound picks silver when it is above 8 (15) and copper
			// otherwise (7.5).
			playSound_winBigWin(wait_time);

		}else{
			// Other seats show coins on this board's prize manager for the same 1.1 × wait_time
			// the coroutine waits.
			getCsNineSquarePrizeManager().showCoin(coin_type , wait_time*1.1f);
		}
		
        ArrayList tempArgs=new ArrayList ();
        tempArgs.Add(_seat_id);
        // Posted for every seat, whether or not it is the player's.
        GameStateSubject.Instance.SubjectNotify(NotifyEvent.PLAY_BIG_WIN , tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);
		
		if(isPlayer){
            if(GameConfig.DEBUG)Debug.Log("GetMsgType (2) : "+cs_main.getInstance.getCsMM.GetMsgType()+" <------------------------");
            if(GameConfig.DEBUG)Debug.Log("_cs_ngui_message_big_win (2) : "+_cs_ngui_message_big_win+" <------------------------");
            if (_cs_ngui_message_big_win != null)
            {
                
				if(GameConfig.DEBUG)Debug.Log ("停止 big win : (hideCoin now !!)");
				_cs_ngui_message_big_win.hideCoin();
			}else{
				Debug.LogError ("Big win can NOT hideCoin() because the MsgType is : "+cs_main.getInstance.getCsMM.GetMsgType());
			}

			stopSound_winBigWin(wait_time);
		}
		// Setting _state back to 0 ends Update's handling; the 3 s wait afterwards only delays the
		// end of the coroutine.
		_state = 0;
		_state_frame = 0;
        yield return new WaitForSeconds(3.0f);
    }
	/// <summary>
	/// Mega win has a fixed coin type 3 and a 15 s base, so it waits 16.5 s; the player path uses
	/// message 65 and polls for it the same way as big win.
	/// </summary>
	protected virtual IEnumerator playMegaWinCoin(bool isPlayer){
		
		_curState = "playMegaWinCoin";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
		int coin_type = 3;
		float wait_time = 15;
		
		ArrayList args=new ArrayList ();
        cs_ngui_message_mega_win mega_win = null;
		if(isPlayer){

            if(GameConfig.DEBUG)Debug.Log("playMegaWinCoin : "+_slots_result_data.win_line_value+ " [win_line_value]");
            args.Add(_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage (65, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs ();
            while(cs_main.getInstance.getCsMM.GetMsgType() != 65 ){
				yield return new WaitForSeconds(0.3f);
			}
			mega_win=cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_mega_win;
			playSound_winMegaWin();
		}else{
			getCsNineSquarePrizeManager().showCoin(coin_type , wait_time*1.1f);


		}
		
        ArrayList tempArgs=new ArrayList ();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(NotifyEvent.PLAY_MEGA_WIN , tempArgs);
		
		yield return new WaitForSeconds(wait_time*1.1f);
		
		if(isPlayer)
        {
            if (mega_win != null)
            {
				if(GameConfig.DEBUG)Debug.Log ("停止 mega_win : (hideCoin now !!)");
				mega_win.hideCoin();
			}else{
				Debug.LogError ("Jackpot can NOT hideCoin() because the MsgType is : "+cs_main.getInstance.getCsMM.GetMsgType());
			}
			stopSound_winMegaWin();
		}
		_state = 0;
		_state_frame = 0;
        yield return new WaitForSeconds(3.0f);
    }
	/// <summary>
	/// Jackpot has coin type 2 and a 30 s base, so it waits 33 s; the player path uses message 62.
	/// </summary>
	protected virtual IEnumerator playJackpotCoin(bool isPlayer){
		
		_curState = "playJackpotCoin";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        int coin_type = 2;
        float wait_time = 30;
        
        ArrayList args=new ArrayList ();
        cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;
        if(isPlayer)
        {

            if(GameConfig.DEBUG)Debug.Log("playJackpotCoin : "+_slots_result_data.win_line_value+ " [win_line_value]");
            args.Add(_slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage (62, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs ();
            while(cs_main.getInstance.getCsMM.GetMsgType() != 62 ){
				yield return new WaitForSeconds(0.3f);
			}
			_cs_ngui_message_jackpot=cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_jackpot ;
			playSound_winJackpot_sound();
        }
        else
        {
			getCsNineSquarePrizeManager().showCoin(coin_type , wait_time*1.1f);
        }

        ArrayList tempArgs=new ArrayList ();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(NotifyEvent.PLAY_JP_PIRIZE , tempArgs);
		
		yield return new WaitForSeconds(wait_time*1.1f);
		
        if (isPlayer)
        {
            if (_cs_ngui_message_jackpot!= null)
            {
				if(GameConfig.DEBUG)Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				_cs_ngui_message_jackpot.hideCoin();
			}else{
				Debug.LogError ("Jackpot can NOT hideCoin() because the MsgType is : "+cs_main.getInstance.getCsMM.GetMsgType());
			}
			stopSound_winJackpot_sound();
		}

		_state = 0;
		_state_frame = 0;
        yield return new WaitForSeconds(3.0f);
	}
    #endregion
    #endregion
    #region 外部呼叫方法

    /// <summary>
    /// Resets the board's visuals and coroutines before a spin. StopAllCoroutines ends any prize,
    /// coin, fast-stop or rabbit coroutine, but _state and _state_frame are left as they are, so
    /// Update's state handling can still start a coin display afterwards.
    /// </summary>
    public virtual void initSlotState(){
		_curState = "initSlotState 初始遊戲狀態";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        getCsNineSquareLineLayer().hiddenLine();

        getCsNineSquarePrizeManager().hideJpIconAnim ();

        setJpFrameShow(true);

		getCsNineSquarePrizeManager().hiddenAllPrize_frame();
		getCsNineSquarePrizeManager().hideEffect();

        // Called for the local player before coroutines are stopped.
        if(isPlayer())
            cs_nineSquare_main.getInstance.getNguiNineSquareFeverGet.fullAnimEnd();

        StopAllCoroutines();
        _run_prize_animation = false;
        for (int i = 0; i < MAX_PLATE; i++)
        {
	        // Requires initPlate to have filled the plate array.
	        getCsNineSquarePlate[i].resetSpin();
		}
		_is_rabbit_spin = false;
        _animation_name = string.Empty;
        _prize_frame = null;
	}
    public void spin(){
		
		initSlotState();
		
		int[] finalPlate = new int[]{1,11,2,11,11,11,11,11,11};
		int[] prize_line = new int[]{0,6,7};
		int[] prize_pos = new int[]{1,3,4,5,6,7,8};
		runSlot(finalPlate , prize_line , prize_pos);
	}
    
    /// <summary>
    /// Converts a server result into a board, frame positions and prize lines, then calls the array
    /// overload. Bonus is checked before free spin, so bonus wins when both flags are set;
    /// special_event 1 swaps in the jackpot callback for each kind.
    /// </summary>
    public virtual void runSlot(cs_slots_result_data slots_result_data , bool free_spin , bool bonus_spin)
    {
	    _curState = "runSlot_設置盤面";
	    if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);

	    _slots_result_data = null;
	    _slots_result_data = slots_result_data;
	    _is_free_spin = free_spin;
	    _is_bonus_spin = bonus_spin;
	    initSlotState ();

        if(_is_free_spin == false && _is_bonus_spin == false){
	        // Plate type 0 is normal, 1 free spin and 2 bonus; setPlateType treats any type above
	        // 0 alike for the background.
	        setPlateType(0);
	        _spinEndCallback = (nineSquarreSpinEndCallback)onSpinComplete;
            if (slots_result_data.special_event == 1)
            {
		        _spinEndCallback = (nineSquarreSpinEndCallback)onJackpotSpinComplete;
		    }
	    }else if(_is_bonus_spin == true){
		    setPlateType(2);
	        _spinEndCallback = (nineSquarreSpinEndCallback)onBonusSpinComplete;
            if (slots_result_data.special_event == 1)
            {
		        _spinEndCallback = (nineSquarreSpinEndCallback)onJackpotBonusSpinComplete;
		    }
	    }else if(_is_free_spin == true){
		    setPlateType(1);
		    _spinEndCallback =(nineSquarreSpinEndCallback)onFreeSpinComplete;
            if (slots_result_data.special_event == 1)
            {
		        _spinEndCallback = (nineSquarreSpinEndCallback)onJackpotFreeSpinComplete;
		    }
	    }

	    // source_symbol_types needs at least nine entries, because runSlot(int[]...) reads nine.
	    int[] finalPlate = new int[slots_result_data.source_symbol_types.Length];
	    List<int> scatter_posList = new List<int>();
	    for(int i=0;i<slots_result_data.source_symbol_types.Length;i++){
		    int symbol = slots_result_data.source_symbol_types[i];
		    finalPlate[i] = symbol;

            // Normal spins collect cells holding 4 or 5, bonus spins collect every non-zero cell,
            // and free spins collect none.
            if (!_is_bonus_spin && !_is_free_spin)
            {
            //free spin/ bonus spin不顯示scatter/bonus 
                if (symbol == 4 || symbol == 5)
                {//4是bonus,5是scatter
				    scatter_posList.Add(i);
			        }
            }
            else if (_is_bonus_spin)
            {
            //bonus spin只顯示小鳥和兔子
                if (symbol != 0)
                {
					scatter_posList.Add(i);
				}
            }

        }
	    // The bonus flag adds center cell 4 even when it was already collected.
	    if(slots_result_data.bonus){
		    scatter_posList.Add(4);
	    }
	    int[] scatter_plate = scatter_posList.ToArray();
	    scatter_posList.RemoveRange(0 , scatter_posList.Count);
	    // Outside bonus spins, fewer than two collected cells gives null; with the bonus flag the
	    // added 4 is not counted, so [2, 4] gives a count of 1 and becomes {4}. Bonus spins keep
	    // the list as it is, even when empty.
	    if(_is_bonus_spin == false){
		    if(slots_result_data.bonus == false && scatter_plate.Length<2 ) {
			    scatter_plate = null;
		    }else if(slots_result_data.bonus == true && scatter_plate.Length-1 < 2){
			    scatter_plate = null;
			    scatter_plate = new int[]{4};
	    	}
    	}
	    List<int> prizeLineList = new List<int>();
	    // With the scatter flag, line ids whose three cells all hold symbol 2 are collected: 0 =
	    // cells 1,4,7; 1 = 0,3,6; 2 = 2,5,8; 3 = 0,4,8; 4 = 2,4,6; 5 = 0,1,2; 6 = 3,4,5; 7 =
	    // 6,7,8.
	    if(slots_result_data.scatter){
            if (checkLine(1, 4, 7, 2))
            {
				scatter_posList.Add(0);
			}
            if (checkLine(0, 3, 6, 2))
            {
                scatter_posList.Add(1);
			}
			if(checkLine(2 , 5 , 8 , 2)){
				scatter_posList.Add(2);
		    	}
		    if(checkLine(0 , 4 , 8 , 2)){
				    scatter_posList.Add(3);
		    	}
		    if(checkLine(2 , 4 , 6 , 2)){
				    scatter_posList.Add(4);
		    }
		    if(checkLine(0 , 1 , 2 , 2)){
				    scatter_posList.Add(5);
		    	}
		    if(checkLine(3 , 4 , 5 , 2)){
				    scatter_posList.Add(6);
		    	}
		    if(checkLine(6 , 7 , 8 , 2)){
				    scatter_posList.Add(7);
		    }
		    // After this assignment both names refer to one list, so ids appended in the loop are
		    // visited by the outer loop as well. For each visited id, server win line ids before
		    // its first match (all of them when none match) are appended.
		    prizeLineList = scatter_posList;
		    for(int i=0;i<scatter_posList.Count;i++){
			    int scatter_check = scatter_posList[i];
			    for(int j=0;j<slots_result_data.win_line_number;j++){
				    SlotsWinLineData data = slots_result_data.win_line_datas[j];
				    int win_line = data.win_line_id;
				    if(scatter_check == win_line){
					    break;
				    }
				    prizeLineList.Add(win_line);
			    }
		    }
	     }else if(slots_result_data.win_line_number>0){
		    // Without the scatter flag, the server's winning line ids are used in order.
		    for(int i=0;i<slots_result_data.win_line_number;i++){
				    SlotsWinLineData data = slots_result_data.win_line_datas[i];
				    prizeLineList.Add(data.win_line_id);
		    }
	    }else if(slots_result_data.win_line_number==0 && slots_result_data.overallType>=1 && slots_result_data.overallType <14){
		    for(int i=0;i<8;i++){
			    prizeLineList.Add(i);
		    }
	    }

	    int[] prize_line = prizeLineList.ToArray();
	    // prize_line was already copied by ToArray, so clearing the list does not affect it.
	    scatter_posList.RemoveRange(0 , scatter_posList.Count);
	    prizeLineList.RemoveRange(0 , prizeLineList.Count);

	    int rabbitReelPos = slots_result_data.rabbitReelPos;

	    // A rabbit position of 0 to 8 marks a rabbit spin and replaces that cell's first-spin
	    // symbol with 14; rabbitSpin later spins that plate to the real symbol. Any other value,
	    // such as -1, means no rabbit.
	    if(rabbitReelPos>=0 && rabbitReelPos<9){
		    _is_rabbit_spin = true;
			finalPlate[rabbitReelPos] = 14;
	    }
	    runSlot(finalPlate,prize_line,scatter_plate);
	}
    //檢查是否真的有中獎線
    private bool checkLine(int a , int b , int c , int symbol){
	    // Reads server symbols by cell index and is true only when all three cells equal the given
	    // symbol.
	    if(_slots_result_data.source_symbol_types[a] == symbol && _slots_result_data.source_symbol_types[b] == symbol && _slots_result_data.source_symbol_types[c] == symbol){
            return true;
	    }
        return false;
    }

    //開始轉盤
    public virtual void runSlot(int[] final_plate , int[] prize_line , int[] prize_pos){

		_curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
        //開始轉 固定聲音 
        if (isPlayer())
        {
	        cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
        }
        
        for(int i=0;i<MAX_PLATE;i++)
        {
	        getCsNineSquarePlate[i]._endFrame = final_plate[i];
	        getCsNineSquarePlate[i].spin();
	    }
	    _prize_line = prize_line;
	    if(prize_pos != null){
		    _prize_frame = prize_pos;
	    }

	    _isSpin = true;
	    
	    if(_isFastSpin)
        {
		    // Started by name so setFastSpinState can stop it by name.
		    StartCoroutine("fastSpinStop");
	    }
	}
    //快速停止(你按兩下停止後 發生的)
    protected virtual IEnumerator fastSpinStop()
    {
		
		_curState = "fastSpinStop";
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
		
        // After 0.85 s, sends the stop-auto-spin action.
        yield return new WaitForSeconds(0.85f);

        //怕按兩下
		cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SEND_STOP_AUTO_SPIN,0,0);
	}
    //停止
    public virtual void stop(){
		//捲軸停止的聲音
        playSound_reelStop();
		
		_stopCount++;
		
		if(_stopCount >= MAX_PLATE){
			_isSpin = false;
			if(_is_rabbit_spin == false){
				_curState = "stop__is_rabbit_spin";
				if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
				_stopCount = 0;
				// The callback runs before the seat and null checks, so the spin-complete action
				// is still sent when those checks return early.
				if(_spinEndCallback != null){
					_spinEndCallback(_slots_result_data);
					_spinEndCallback = null;
				}
				if(_seat_id == -1){
				    return;
				}
				if(_slots_result_data == null){
				    	Debug.Log("_slots_result_data = null");
				    	return;
				}
                System.Collections.ArrayList tempList = new System.Collections.ArrayList();
				tempList.Add(_seat_id);
				tempList.Add(_slots_result_data.win_line_value);
				tempList.Add(_slots_result_data.bellCount);
				tempList.Add(_slots_result_data.starCount);
				GameStateSubject.Instance.SubjectNotify(NotifyEvent.HANG_SEAT_SLOT_STOP , tempList);
			
 				if(GameConfig.DEBUG)Debug.Log("finish spin, win_line_value = "+_slots_result_data.win_line_value+",   star :"+_slots_result_data.starCount + ",  bell : "+_slots_result_data.bellCount);
				// Any win indicator picks an animation in this order: bonus with 5 bells, scatter
				// with 5 stars, overall type 1 to 13, special_event 1, special_event 2, big win,
				// free spin, bonus spin, local auto spin, then default. With no win the player
				// sends SPIN_END at once.
				if(_slots_result_data.win_line_number>0 || _slots_result_data.win_line_value>0 || _slots_result_data.bonus || _slots_result_data.scatter ){
					
                    if (isPlayer())
                    {
            	        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                    }

					if (_slots_result_data.bonus && _slots_result_data.bellCount == 5) {
							if(GameConfig.DEBUG)Debug.Log("neneSquare________________bonus");
							_animation_name = "playGetFeverAnimationThenSend";
							playSound_getFever();
					} else if (_slots_result_data.scatter  && _slots_result_data.starCount == 5) {
							if(GameConfig.DEBUG)Debug.Log("neneSquare________________free spin");
							_animation_name = "playGetFeverAnimationThenSend";
							playSound_getFever();
					} else if (_slots_result_data.overallType > 0 && _slots_result_data.overallType < 14) {
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________overallType = "+_slots_result_data.overallType);
						_animation_name = "playOverallAnimationThenSend";
						playSound_winLine();
					}else if(_slots_result_data.special_event == 1){
                        // JP獎邏輯針對變成女神的版權 改為在送最後一個停輪封包後才播動畫
                        if (GameConfig.DEBUG) Debug.Log("neneSquare________________JP");
                        _animation_name = "playFullPrizeAnimation";
                        // changeState starts Update's frame counter, which starts the coin display
                        // while playFullPrizeAnimation keeps repeating.
                        changeState (3);
                        playSound_winJackpot();
					}else if(_slots_result_data.special_event == 2){
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________Mega Win");
						_animation_name = "playFullPrizeAnimation";
						changeState(5);
						playSound_winLine();
					}else if(isBigWin()){
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________Big Win");
						_animation_name = "playFullPrizeAnimation";
						changeState(2);
						playSound_winLine();
						playSound_winBigWin();
					}else if(_is_free_spin){
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________free spining");
						_animation_name = "playLinePrizeAnimationThenSend";
						playSound_winLine();
					}else if(_is_bonus_spin){
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________bonus_spin");
						_animation_name = "playLinePrizeAnimationThenSend";
						playSound_winLine();
					}else if(isPlayer() &&  cs_main.getInstance.getCsNSc.AutoSpinSwitch){
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________auto spin");
						_animation_name = "playLinePrizeAnimationThenSend";
						playSound_winLine();
					}else{
						if(GameConfig.DEBUG)Debug.Log("neneSquare________________normal spin(沒特殊事件)");
						_animation_name = "playFullPrizeAnimation";
						if(isPlayer()){
							cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SPIN_END , 0 , 0);
							playSound_winLine();
						}
					}
					// Update starts the chosen coroutine on the next frame.
					_run_prize_animation = true;
				}else{
					if(isPlayer()){
                        cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SPIN_END , 0 , 0);
					}
				}
			}else{
				// Rabbit path: the prize handling above is deferred until the rabbit plate stops
				// again.
				System.Collections.ArrayList tempList = new System.Collections.ArrayList();
				tempList.Add(_seat_id);
				GameStateSubject.Instance.SubjectNotify(NotifyEvent.FREE_SPIN_RABBIT_START , tempList);
				StartCoroutine("rabbitSpin");
			}
		}
	}
	//兔子
	IEnumerator rabbitSpin(){
		// After 0.3 s, spins only the rabbit plate to its true server symbol and clears
		// _is_rabbit_spin, so that plate's next stop() call finishes the spin.
		_curState = "rabbitSpin";

		yield return new WaitForSeconds(0.3f);
		int rabbitPos = _slots_result_data.rabbitReelPos;

		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState+", rabbitPos = "+rabbitPos);

		int finalPlate = _slots_result_data.source_symbol_types[rabbitPos];



		getCsNineSquarePlate[rabbitPos].resetSpin();
		getCsNineSquarePlate[rabbitPos]._endFrame = finalPlate;
		getCsNineSquarePlate[rabbitPos].setRabbitSpin = true;
		getCsNineSquarePlate[rabbitPos].spin() ;
		_is_rabbit_spin = false;
        playSound_rabbitSpin();
	}

	/// <summary>
	/// Shows lines and frames for 1 s, sends SPIN_END for the player, then resets the board, which
	/// also stops this coroutine.
	/// </summary>
	IEnumerator checkLineAndCallNext(){
		yield return new WaitForSeconds(0.5f);
        getCsNineSquareLineLayer().showLineEffect(_prize_line);
        getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
		yield return new WaitForSeconds(1);
        if (isPlayer())
        {
			cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SPIN_END , 0 , 0);
		}
		initSlotState();
		
	}
    //檢查是否能停止
    public virtual bool checkCanStop(){
	    // True only when every plate's _runState is at least 1; the first plate below 1 returns
	    // false.
	    bool state = true;
	    for (int i = 0; i < MAX_PLATE; i++)
        {
		    int runState = getCsNineSquarePlate[i]._runState;
		    if(runState < 1){
			    state = false;
			    break;
		    }
	    }
	    return state;
	}
    //手動停止軸
    public virtual void stopSpinRow(int pos1 , int pos2, int pos3){
	    _curState = "stopSpinRow_手動停止軸";
	    if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
	    // Positions are creation indices, not board cells.
	    getCsNineSquarePlate[pos1]._isStopPressed = true;
	    getCsNineSquarePlate[pos2]._isStopPressed = true;
	    getCsNineSquarePlate[pos3]._isStopPressed = true;
	}
    //手動停止全部
    public virtual void stopSpinAll(){
	    _curState = "stopSpinAll_手動停止全部";
	    if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
	    for (int i = 0; i < MAX_PLATE; i++)
        {
		    bool state = getCsNineSquarePlate[i]._isStopPressed;
		    if(state == false)
            {
			    getCsNineSquarePlate[i]._isStopPressed = true;
		    }
	    }
	}

	public virtual void leaveAndStopSpin(){
		// The literal 9 equals MAX_PLATE.
		for (int i=0; i < 9; i++) {
			getCsNineSquarePlate[i].stopByPlayer();
		}
	}
    //設置盤面性質
    protected void setPlateType(int type)
    {
	    for (int i = 0; i < MAX_PLATE; i++)
        {
	        getCsNineSquarePlate[i].setPlateType(type);
	        // Free and bonus types play background animation 1 and normal plays 0.
	        if(type>0){
				_slot_plateBg[i].GetComponent<PackedSprite>().PlayAnim(0 , 1 );
			}else{
				_slot_plateBg[i].GetComponent<PackedSprite>().PlayAnim(0 , 0 );
			}
	    }
	}
    //快速轉動設置
    public virtual void setFastSpinState(bool enable){
        _curState = "setFastSpinState = " + enable;
		if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);

        // Enabling during a spin sends stop-auto-spin at once and clears _isSpin, so toggling
        // again in that spin does not resend; disabling cancels a pending fastSpinStop.
        _isFastSpin = enable;
	    if(_isSpin){
		    if(_isFastSpin){
			    cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SEND_STOP_AUTO_SPIN , 0 , 0);
			    _isSpin = false;
		    }else if(!_isFastSpin){
			    StopCoroutine("fastSpinStop");
		    }
	    }
	}
    #region 影響遊戲狀態
	public void changeState(int state){
		// Only 1 to 5 are accepted; the frame counter is reset so Update's delay starts over.
		if(state <= 0 || state >= 6){
			return;
		}
		_state = state;
		_state_frame = 0;
	}
    #endregion
    #region 共用判斷方法
    /// <summary>
    /// Determines is big win.
    /// </summary>
    /// <returns><c>true</c> if is big win; otherwise, <c>false</c>.</returns>
    public virtual bool isBigWin(){
		// Compares win / total bet with the machine config copper threshold: 400 bet and 2000 win
		// give 5. playBigWinCoin reads its thresholds from the slot XML data instead.
		double total_bet  = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
		double mul =(_slots_result_data.win_line_value/total_bet);
		if(mul>=cs_main.getInstance.getCsNSc.getMachineConfig.copper_big_win_mul){
			return true;
		}
		return false;
	}
	#endregion
	#region spin 結束後
	//有走到轉線狀態的spin結束
	public void onSpinComplete(cs_slots_result_data spin_result){
		if(isPlayer()){
			_curState = "onSpinComplete";
			if(GameConfig.DEBUG)Debug.Log("_curState = "+_curState);
            // Sent only for the local player; the jackpot variants below delegate here, passing
            // the field rather than their own parameter.
            cs_net_sender_slots.getInstance.sendAction(4 , 0 , 0);
		}
	}

    public void onJackpotSpinComplete(cs_slots_result_data spin_result)
    {
        // JP獎邏輯針對變成女神的版權 改為在送最後一個停輪封包後才播動畫
        onSpinComplete(_slots_result_data);
	}
    public void onFreeSpinComplete(cs_slots_result_data spin_result){
		if(isPlayer()){
			// Free-spin completion action, sent only for the local player.
			cs_net_sender_slots.getInstance.sendAction(5 , 0 , 0);
		}
	}

    public void onJackpotFreeSpinComplete(cs_slots_result_data spin_result)
    {
        onFreeSpinComplete(_slots_result_data);
    }

    public void onBonusSpinComplete(cs_slots_result_data spin_result){
        if (isPlayer()){
            Debug.Log("通知 Server bonus Spin 完成 , 讓 Server 回傳接下來的動作");
			// Bonus-spin completion action, sent only for the local player.
			cs_net_sender_slots.getInstance.sendAction(12 , 0 , 0);
		}
	}
    public void onJackpotBonusSpinComplete(cs_slots_result_data spin_result)
    {
        onBonusSpinComplete(_slots_result_data);
    }
    #endregion
    #region 播放音效
    public void playSound_reelStop(){
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop", false);
        }
	}
    public virtual void playSound_winLine()
    {
        if (isPlayer())
        {
		    // Five or more winning lines play the many-line sound.
		    if(_slots_result_data.win_line_number >= 5){
			    cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line" , false );
		    }else{
			    cs_main.getInstance.getCsAudioM.playEffectSound("slot_win" , false );
		    }
		}
	}
	public void playSound_winJackpot(){
        if (isPlayer())
        {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp" , false );
		}
	}
	public void playSound_getFever(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_feverGet" , false );
		}
	}
	public void playSound_winOverall(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall" , false );
		}
	}
	public void playSound_rabbitSpin(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_rabbitSpin" , false );
		}
	}
	public void playSound_winBigWin(float wait_time = 0){
        if(isPlayer())
        {
			// The default of 0 plays copper, as in stop(); playBigWinCoin passes 15 for silver or
			// 7.5 for copper.
			if(wait_time>8){
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver"  , false);
			}else{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper"  , false);
			}
		}
	}
	public void stopSound_winBigWin(float wait_time = 0){
        if(isPlayer())
        {
			// Copper is always stopped first, then silver or copper again by the same threshold of
			// 8.
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper" );
			if(wait_time>8){
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver" );
			}else{
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper" );
			}
		}
	}
	public void playSound_winMegaWin(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win"  , false);
		}
	}
	public void stopSound_winMegaWin(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win" );
		}
	}
	public void playSound_winJackpot_sound(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win"  , false);
		}
	}
	public void stopSound_winJackpot_sound(){
        if(isPlayer())
        {
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win" );
		}
	}
    #endregion
    #endregion
}
