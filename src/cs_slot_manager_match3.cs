/*
 * Drives a match-3 slot board: it builds the visible grid plus one hidden extra plate per column,
 * spins or cascades symbols for each result, and then picks the win animation and game state.
 * initPlate creates two plate sets: the main board under anchor_main, and a hidden "ready" set
 * under anchor_ready that later drops in to refill gaps. runSlot either starts a full spin from a
 * fresh result or, for a combo spin on an existing board, keeps the new result in
 * _slots_ready_data and runs dropPlatePlane. The cascade removes winning plates, optionally blasts
 * around a bonus plate, slides surviving plates down and drops ready plates into the gaps.
 * resetPlate then promotes the ready result to _slots_result_data before afterStop runs. afterStop
 * runs the one-shot callback chosen by runSlot, notifies observers and chooses the prize coroutine
 * name from the current result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "% 3" arithmetic in getBonusBombPlateLocs, getFullIndex and checkDelay relies on each
/// column's shown plates being three consecutive ids, as set up by the _plate_id table in
/// initPlate.
/// </summary>
public class cs_slot_manager_match3 : cs_slot_manager
{
    //--- Overwrite cs_slot_manager Member of function ---

    private GameObject[] _slot_plate_ready;  // plates for show prize result
    /// <summary>
    /// Set by runSlot's combo branch and cleared in its full-spin branch; when it is not null,
    /// resetPlate copies it into _slots_result_data.
    /// </summary>
    private cs_slots_result_data _slots_ready_data;  // data for show prize result

    /// <summary>
    /// Number of shown plates, _width * (_height - 1); ids below it are the visible board and the
    /// rest of _slot_plate are the hidden extra plates, e.g. 15 of 20 on a 5x4 grid.
    /// </summary>
    private int MAX_SHOW_PLATE;
    //--- Member of function ---

    private List<Vector3> _startPos = new List<Vector3>();
    /// <summary>
    /// Resting positions of the ready plates, indexed like the board; resetPlate returns each ready
    /// plate here after a drop. _startPos, filled in initPlate, ends up indexed by plate id, so
    /// _startPos[i] is where shown plate i rests.
    /// </summary>
    private List<Vector3> _startPos_ready = new List<Vector3>();

    /// <summary>
    /// Cached match-3 prize manager, filled lazily by getM3PrizeManager.
    /// </summary>
    protected cs_slot_prize_manager_match3 _cs_match3_prize_manager;

    /// <summary>
    /// Fetches the cs_slot_prize_manager_match3 component from _slot_prize_manager on first use and
    /// reuses it afterwards.
    /// </summary>
    protected cs_slot_prize_manager_match3 getM3PrizeManager()
    {
        if (_cs_match3_prize_manager == null)
        {
            _cs_match3_prize_manager = _slot_prize_manager.GetComponent<cs_slot_prize_manager_match3>();
        }

        return _cs_match3_prize_manager;
    }

    public override void bindSlotVipAnimManager(){
        // m3 do nothing, use vip showCoin
    }

    //--- Overwrite cs_slot_manager Member of function ---

    // 初始化盤面
    public override void initPlate(GameObject obj, int[] start_frame)
    {


        // Resolves the slot id from the player's current bet id, then reads the VIP flag and, only
        // when change-show data exists for that slot, the VIP show mode; otherwise _vipMode keeps
        // its previous value.
        int board_config = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        _slot_id = cs_xml_data.getInstance.getSlotID(board_config);

        _isVipSlot = (cs_xml_data.getInstance.isVipSlot(_slot_id) > 0) ? true : false;
        cs_changeshow_data_xml _data = cs_xml_data.getInstance.getVipChangeShowData("slot_id", _slot_id);
        if(_data != null)
        {
            _vipMode = _data.getShowType;
        }

        // On a 5-wide, 4-high grid this gives 15 shown plates and 20 created ones, the extra row
        // supplying one hidden plate per column.
        MAX_SHOW_PLATE = _width * (_height - 1);  // plates that need to show
        MAX_PLATE = _width * _height;   // plates that need to create


        _slot_plate = new GameObject[MAX_PLATE];
        // The ready array is sized from start_frame, so start_frame must hold at least
        // MAX_SHOW_PLATE entries, both for the second loop below and for the start_frame lookups
        // by plate id.
        _slot_plate_ready = new GameObject[start_frame.Length];

        // Maps loop position (w * _height + h) to plate id; its 20 entries fit only a 5x4 grid.
        // For column w, h = 0 gets the hidden id 15 + w and h = 1..3 get 3w, 3w+1, 3w+2, e.g.
        // column 2 holds 6, 7, 8 and hidden 17.
        _plate_id = new int[] {15, 0, 1, 2, 16,
                                 3, 4, 5, 17,
                                 6, 7, 8, 18,
                                 9, 10, 11, 19,
                              12, 13, 14 };

        // 顯示 & 建立 盤面 

        for (int w = 0; w < _width; w++)
        {
            for (int h = 0; h < _height; h++)   // 多新增一個盤面 
            {
                float lx = OP_X + OFF_X * w;
                float ly = OP_Y + OFF_Y * h;
                int index = w * _height + h;

                GameObject new_plate = (GameObject)UnityEngine.Object.Instantiate(obj);
                new_plate.AddComponent<cs_slot_plate_match3>();
                new_plate.transform.parent = this.gameObject.transform.Find("anchor_main").gameObject.transform;

                new_plate.transform.localScale = new Vector3(1f, 1f, 1f);

                new_plate.transform.localPosition = new Vector3(lx, ly, 0f);

                new_plate.transform.name = "plate_" + _plate_id[index];

                new_plate.GetComponent<cs_slot_plate>().addCycleNum(w);


                PackedSprite _packedSprite = new_plate.GetComponent<PackedSprite> ();
                // Shown plates register their position with the prize manager and in _startPos;
                // this loop meets ids 0..14 in ascending order, so the list index equals the plate
                // id. start_frame values are 1-based, hence the minus one.
                if (_plate_id[index] < MAX_SHOW_PLATE )
                {
                    getM3PrizeManager()._prize_position.Add (new Vector3 (lx, ly, 0f));
                    _startPos.Add(new Vector3(lx, ly, 0f));
                    // 進入遊戲 檯面顯示
                    _packedSprite.SetFrame("slot", start_frame[_plate_id[index]] -1);
                }
                else
                {
                    // 給予遊戲進場時 用幾個隨機的符號來 假裝有下層盤面
                    int random_numb = UnityEngine.Random.Range (0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
                    // Hidden plates get a random frame from 0 to symbol_type_num - 1, since the
                    // int overload of Random.Range excludes its upper bound.
                    _packedSprite.SetFrame("slot", random_numb);
                }     
                // Stored by plate id rather than loop index, so _slot_plate[0..MAX_SHOW_PLATE-1]
                // are always the shown plates.
                _slot_plate[_plate_id[index]] = new_plate;
            }
        }

        // 結算的時候會看到盤面又會重轉一次 
        float show_oy = OP_Y - 100;
        // Ready plates start at OP_Y - 100 with row spacing OFF_Y + 50 and stay inactive;
        // dropPlatePlane later reparents them to the board and moves them onto _startPos.
        float show_offy = OFF_Y + 50;

        for (int w = 0; w < _width; w++)
        {
            for (int h = 0; h < _height - 1; h++)   
            {
                float lx = OP_X + OFF_X * w;
                float ly = show_oy + show_offy * h;
                // w * (_height - 1) + h gives the same 3w..3w+2 numbering as the shown plate ids,
                // so ready plate i refills board slot i; _startPos_ready is filled in that same
                // order.
                int index = w * (_height - 1) + h;

                GameObject new_plate = (GameObject)UnityEngine.Object.Instantiate(obj);
                new_plate.AddComponent<cs_slot_plate_match3>();
                new_plate.transform.parent = this.gameObject.transform.Find("anchor_ready").gameObject.transform;

                new_plate.transform.localScale = new Vector3(1f, 1f, 1f);

                new_plate.transform.localPosition = new Vector3(lx, ly, 0f);
                new_plate.transform.name = "plate_" + index;
                new_plate.SetActive (false);
                _slot_plate_ready[index] = new_plate;
                _startPos_ready.Add(new Vector3(lx, ly, 0f));
            }
        }
        

    }

    // 播放 big win
    protected override IEnumerator playBigWinCoin(bool isPlayer)
    {
        // Total bet is bet × lines × multiplier, e.g. 100 × 10 × 1 = 1000; play_bet is cast to
        // ulong and then long before the multiplication.
        double total_bet = (long)((ulong)_slots_result_data.play_bet) * _slots_result_data.play_line * _slots_result_data.play_mul;

        cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);

        int coin_type = 0;
        float wait_time = 7.5f;

        double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id];

        // The tier comes from the win/bet ratio against the slot's XML thresholds: with a bet of
        // 1000 and a win of 20000 the ratio is 20, so a silver multiple of 20 or less gives tier 1
        // with 15 s. Below silver, the copper branch and the default both give tier 0 with 7.5 s.
        if (total_win / total_bet >= _data.getSilverBigWinMul)
        {
            coin_type = 1;
            wait_time = 15f;
        }
        else if (total_win / total_bet >= _data.getCopperBigWinMul)
        {
            coin_type = 0;
            wait_time = 7.5f;
        }

        ArrayList args = new ArrayList();
        cs_ngui_message_big_win _cs_ngui_message_big_win = null;

        // 自己玩家播放大贏得的面板
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.LogWarning("BigWin:" + total_win);
            }
            args.Add(total_win);
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.LogWarning(total_bet);
            }
            args.Add(total_bet);
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.LogWarning(_slot_id);
            }
            args.Add(_slot_id);
            // For the local player the popup is queued as a SMALL_WIN message carrying win, bet
            // and slot id. The loop then polls every 0.3 s, with no time limit, until the message
            // manager reports that type as current, and only then fetches the popup object and
            // starts the sound.
            cs_main.getInstance.getCsMM.addMessage((int)MessageEnum.SMALL_WIN, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MessageEnum.SMALL_WIN)
            {
                yield return new WaitForSeconds(0.3f);
            }

            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;
            playSound_winBigWin(wait_time);
        }
        else
        {
            // Other seats show the coin effect through the prize manager instead, for the same 1.1
            // × wait_time the coroutine waits below.
            getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        // Observers get the seat id whether or not this seat is the local player.
        GameStateSubject.Instance.SubjectNotify(PopupSubject.POPUP_BIG_WIN, tempArgs);

        // After 1.1 × wait_time plus the final 3 s the coroutine ends, e.g. 7.5 × 1.1 + 3 = 11.25
        // s for tier 0.
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.Log("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType().ToString() + " <------------------------");
            }
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.Log("_cs_ngui_message_big_win (2) : " + _cs_ngui_message_big_win + " <------------------------");
            }
            // The popup reference is null when GetNguiMessageObj returned something other than
            // cs_ngui_message_big_win; the error then logs the current message type, and the sound
            // is stopped either way.
            if (_cs_ngui_message_big_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    UnityEngine.Debug.Log("停止 big win : (hideCoin now !!)");
                }
                _cs_ngui_message_big_win.hideCoin();
            }
            else
            {
                UnityEngine.Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winBigWin(wait_time);
        }

        yield return new WaitForSeconds(3f);
    }

    // 播放 mega win
    protected override IEnumerator playMegaWinCoin(bool isPlayer)
    {
        // Fixed tier 3 and 15 s, so once the popup is current the coroutine lasts 16.5 s plus 3 s.
        int coin_type = 3;
        float wait_time = 15f;

        double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id];

        ArrayList args = new ArrayList();
        cs_ngui_message_mega_win mega_win = null;

        // 自己玩家播放大贏得的面板
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.Log("playMegaWinCoin : " + total_win + " [win_line_value]");
            }
            args.Add(total_win);
            // Same polling handshake as playBigWinCoin, here on MEGA_WIN and with only the win
            // amount as argument.
            cs_main.getInstance.getCsMM.addMessage((int)MessageEnum.MEGA_WIN, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MessageEnum.MEGA_WIN)
            {
                yield return new WaitForSeconds(0.3f);
            }

            mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;
            playSound_winMegaWin();
        }
        else
        {
            getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(PopupSubject.POPUP_MEGA_WIN, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (mega_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    UnityEngine.Debug.Log("停止 Mega win : (hideCoin now !!)");
                }
                mega_win.hideCoin();
            }
            else
            {
                UnityEngine.Debug.LogError("Mega win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winMegaWin();
        }

        yield return new WaitForSeconds(3f);
    }

    // 播放 jackpot
    protected override IEnumerator playJackpotCoin(bool isPlayer)
    {
        // Tier 2 with 30 s, giving 33 s of display plus 3 s more.
        int coin_type = 2;
        float wait_time = 30f;

        double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id];

        ArrayList args = new ArrayList();
        cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;

        // 自己玩家播放大贏得的面板
        if (isPlayer)
        {
            if (GameConfig.DEBUG)
            {
                UnityEngine.Debug.Log("playJackpotCoin : " + total_win + " [win_line_value]");
            }
            args.Add(total_win);
            // Queues the BIG_WIN message type and waits for it, then casts the popup to
            // cs_ngui_message_jackpot; hideCoin later runs only if that cast succeeded.
            cs_main.getInstance.getCsMM.addMessage((int)MessageEnum.BIG_WIN, args, MsgUniqueType.NORMAL);
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MessageEnum.BIG_WIN)
            {
                yield return new WaitForSeconds(0.3f);
            }

            _cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot;
            playSound_winJackpot_sound();
        }
        else
        {
            getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_seat_id);
        GameStateSubject.Instance.SubjectNotify(PopupSubject.POPUP_JACKPOT_WIN, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer)
        {
            if (_cs_ngui_message_jackpot != null)
            {
                if (GameConfig.DEBUG)
                {
                    UnityEngine.Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_jackpot.hideCoin();
            }
            else
            {
                UnityEngine.Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            stopSound_winJackpot_sound();
        }

        yield return new WaitForSeconds(3f);
    }


    protected override IEnumerator playFullPrizeAnimation()
    {
        // Copies the ids of the first win_line_number entries of win_line_datas, so win_line_datas
        // must hold at least that many.
        int[] win_line = new int[_slots_result_data.win_line_number];
        
        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        yield return new WaitForSeconds(0.1f);

        int count = 0;
        // Flashes every win line twice (0.25 s on, 0.2 s off); with the leading 0.1 s and trailing
        // 0.2 s the run takes about 1.2 s. With no win lines the coroutine only waits.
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

    }


    protected override IEnumerator playFreeSpinAnimationThenSend()
    {
        // Scatter plates are hidden while the match prize layer plays over them for 1.7 s and are
        // then restored; each loc must be a valid index into _slot_plate.
        SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
        for (int i = 0; i < Scatter_data.loc.Length; i++)
        {
            _slot_plate[Scatter_data.loc[i]].SetActive(false);
        }

        getM3PrizeManager().showMatchPrize();

        yield return new WaitForSeconds(1.7f);

        getM3PrizeManager().hideMatchPrizeLayer();

        for (int i = 0; i < Scatter_data.loc.Length; i++)
        {
            _slot_plate[Scatter_data.loc[i]].SetActive(true);
        }

        yield return new WaitForSeconds(0.8f);

        if (GameConfig.DEBUG)
        {
            UnityEngine.Debug.Log("playFreeSpinAnimation 結束準備進入下一個狀態");
        }

        // Only the local player reports the spin end to the server, after roughly 2.5 s of
        // animation.
        if (isPlayer())
        {
            cs_net_sender_slots.getInstance.sendAction((int)CMD_SLOTS_MESSAGE_TYPE.CS_SPIN_END_WAIT_ACTION, 0, 0);
        }

    }

    protected override IEnumerator playIconPrizeAnimation()
    {
        int[] win_line = new int[_slots_result_data.win_line_number];

        for (int i = 0; i < win_line.Length; i++)
        {
            win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
        }

        // The flash loop runs only when there is at least one win line; otherwise the coroutine
        // goes straight to the match prize display.
        if (win_line.Length > 0)
        {
            yield return new WaitForSeconds(0.1f);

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
        }

        SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
        // The locations of line 0 are read only when there is at least one win line.
        for (int i = 0; win_line.Length > 0 && i < _slots_result_data.win_line_datas[0].win_locIDs.Length; i++)
        {
            _slot_plate[_slots_result_data.win_line_datas[0].win_locIDs[i]].SetActive(false);
        }

        // Runs whether or not any plates were hidden, so a result with no win lines still shows
        // the match prize layer for 1.7 s.
        getM3PrizeManager().showMatchPrize();

        yield return new WaitForSeconds(1.7f);

        getM3PrizeManager().hideMatchPrizeLayer();

        for (int i = 0; win_line.Length > 0 && i < _slots_result_data.win_line_datas[0].win_locIDs.Length; i++)
        {
            _slot_plate[_slots_result_data.win_line_datas[0].win_locIDs[i]].SetActive(true);
        }

        yield return new WaitForSeconds(0.8f);

        if (GameConfig.DEBUG)
        {
            UnityEngine.Debug.Log("playJPWildAnimation 結束準備進入下一個狀態");
        }

    }


    private IEnumerator dropPlatePlane()
    {
        // Fast spins scale several waits by 0.75 instead of 0.9, e.g. the first wait becomes 0.15
        // s rather than 0.18 s, and the fixed waits drop from 0.6 s to 0.5 s.
        bool fastSpin = _slots_result_data.fastspin;
        float timeRate = fastSpin ? 0.75f : 0.9f;
        yield return new WaitForSeconds(0.2f * timeRate);

        // Winning plates are shrunk first; the bonus blast and the slide that follow both depend
        // on which plates are still active.
        deleteWinLinePlate();
        yield return new WaitForSeconds(fastSpin ? 0.5f : 0.6f);

        // The bonus sequence uses only the first bonus location and reads symbols from the board
        // being cleared (_slots_result_data), not from the incoming ready result.
        if (_slots_result_data.bonus && _slots_result_data.win_bonus_data.loc.Length > 0)
        {
            yield return new WaitForSeconds(0.6f);

            int bonusLoc = _slots_result_data.win_bonus_data.loc[0];
            _slot_plate[bonusLoc].SetActive(false);
            getM3PrizeManager().playMatchBonusPrize(bonusLoc);
            yield return new WaitForSeconds(0.8f);

            playSound_winBonus();

            getM3PrizeManager().playMatchBonusLightning(bonusLoc);
            yield return new WaitForSeconds(1.0f);

            List<int> bombLocList = getBonusBombPlateLocs(bonusLoc);

            getM3PrizeManager().playMatchBonusLightningOnEachIcon(bombLocList);
            yield return new WaitForSeconds(0.8f);

            deleteBombWildPlate(bombLocList);
            yield return new WaitForSeconds(0.6f);

            getM3PrizeManager().hideMatchPrizeLayer();

            bombLocList = null;
        }

        // getFullIndex both moves surviving plates down and returns the board slots they will
        // occupy; every other shown slot is a gap to refill.
        List<int> fullList = getFullIndex();
        bool ifDelay = checkDelay(fullList);

        // A delay means some column lost two or more plates; the extra 0.5 or 0.6 s then holds
        // back the falling ready plates.
        if (ifDelay)
        {
            yield return new WaitForSeconds(fastSpin ? 0.5f : 0.6f);
        }

        for (int i = 0; i < MAX_SHOW_PLATE; i++)
        {
            // Every ready plate is moved under the board's parent, but only those for gap slots
            // are shown and given their symbol from _slots_ready_data. Ready plates for filled
            // slots stay inactive, since resetPlate hid them all, yet they are still moved.
            _slot_plate_ready[i].transform.parent = _slot_plate[i].transform.parent;
            if (!fullList.Contains(i))
            {
                _slot_plate_ready[i].SetActive(true);
                PackedSprite _packedSprite = _slot_plate_ready[i].GetComponent<PackedSprite>();

                int frame_num = _slots_ready_data.source_symbol_types[i] - 1;

                _packedSprite.SetFrame("slot", frame_num);
            }
            // Each plate gets a random fall time of 0.5 to 0.6 s scaled by timeRate, e.g. 0.375 to
            // 0.45 s on a fast spin, so the plates land slightly out of step.
            float plateMoveTime = UnityEngine.Random.Range(0.5f, 0.6f) * timeRate;
            _slot_plate_ready[i].GetComponent<cs_slot_plate_match3>().moveDown(_startPos[i], plateMoveTime);
        }

        // After the falls, resetPlate copies the ready result into _slots_result_data and snaps
        // the real plates to it; afterStop then handles that new result the same way it handles a
        // finished full spin.
        yield return new WaitForSeconds(1.0f * timeRate);

        fullList = null;

        resetPlate();

        afterStop();
    }

    /// <summary>
    /// Picks the plates around a bonus plate from its row within its three-plate column, LocID % 3.
    /// For row 0, e.g. LocID 6, the picks are 3, 4, 7, 9 and 10. For row 1, e.g. 7, the picks are
    /// all of 3..11, the bonus plate included. For row 2, e.g. 8, the picks are 4, 5, 7, 10 and 11.
    /// Only loop values 0..MAX_SHOW_PLATE-1 are tested, so edge columns simply lose their outside
    /// neighbours.
    /// </summary>
    private List<int> getBonusBombPlateLocs(int LocID)
    {
        List<int> outList = new List<int>();

        for (int i = 0; i < MAX_SHOW_PLATE; i++)
        {
            bool addBomb = false;

            if (LocID % 3 == 0) {

                if (i == LocID - 3 || i == LocID - 2 
                    || i == LocID + 1
                    || i == LocID + 3 || i == LocID + 4)
                {
                    addBomb = true;
                }

            } else if (LocID % 3 == 1) {

                if (i >= LocID - 4 && i <= LocID + 4)
                {
                    addBomb = true;
                }

            } else {

                if (i == LocID - 4 || i == LocID - 3
                    || i == LocID - 1
                    || i == LocID + 2 || i == LocID + 3)
                {
                    addBomb = true;
                }
            }

            // Only plates whose zero-based symbol index is 2 or more are kept, so symbol indices 0
            // and 1 are never blasted.
            if (addBomb && (_slots_result_data.source_symbol_types[i] - 1 >= 2))
            {
                outList.Add(i);
            }
        }

        return outList;
    }

    /// <summary>
    /// Plays the removal sound once, then for each listed plate plays a bomb effect at its location
    /// and shrinks the plate over 0.35 s.
    /// </summary>
    private void deleteBombWildPlate(List<int> locList)
    {
        playSound_deletePlate();
        for (int i = 0; i < locList.Count; i++)
        {
            int loc = locList[i];
            getM3PrizeManager().playMatchBonusBombPrize(loc);
            _slot_plate[loc].GetComponent<cs_slot_plate_match3>().scaleToZero(0.35f);
        }
    }

    private void deleteWinLinePlate()
    {
        // The array is used only for its length. The method shows the match prize layer and then
        // shrinks the first win_symbol_number locations of every win line over 0.35 s; a plate on
        // two lines gets scaleToZero once per line.
        int[] win_line = new int[_slots_result_data.win_line_number];

        getM3PrizeManager().showMatchPrize();

        playSound_deletePlate();

        for (int j = 0; j < win_line.Length; j++)
        {
            SlotsWinLineData win_linedata = _slots_result_data.win_line_datas[j];
            for (int i = 0; i < win_linedata.win_symbol_number; i++)
            {
                _slot_plate[win_linedata.win_locIDs[i]].GetComponent<cs_slot_plate_match3>().scaleToZero(0.35f);
            }
        }
    }

    /// <summary>
    /// Works column by column in groups of three: a surviving plate in slot 3w or 3w+1 is moved
    /// down over the empty slots beneath it and its destination is recorded, while a plate in slot
    /// 3w+2 stays put. With plate 1 removed, plate 0 moves one step and claims 1, plate 2 claims 2,
    /// and 0 is left as the gap. With only plate 0 left, it moves two steps over 0.6 s and claims
    /// 2, leaving 0 and 1 empty. Empty slots are detected by activeSelf.
    /// </summary>
    private List<int> getFullIndex()
    {
        List<int> outList = new List<int>();

        for (int i = 0; i < MAX_SHOW_PLATE; i++)
        {
            if (_slot_plate[i].activeSelf)
            {
                if (i % 3 != 2)
                {
                    float time = 0.3f;

                    if (i % 3 == 0)
                    {
                        // With both slots below empty, the plate falls 2 × OFF_Y over 0.6 s. With
                        // exactly one empty it always ends in slot i+1: either the gap is at i+1,
                        // or the plate at i+1 itself moves on to i+2.
                        if (!_slot_plate[i+1].activeSelf && !_slot_plate[i+2].activeSelf)
                        {
                            _slot_plate[i].GetComponent<cs_slot_plate_match3>().moveDown(OFF_Y * 2, time * 2);
                            outList.Add(i+2);
                        }
                        else if (!_slot_plate[i+1].activeSelf || !_slot_plate[i+2].activeSelf)
                        {
                            _slot_plate[i].GetComponent<cs_slot_plate_match3>().moveDown(OFF_Y, time);
                            outList.Add(i+1);
                        }
                        else
                        {
                            outList.Add(i);
                        }
                    }
                    else if (i % 3 == 1)
                    {
                        if (!_slot_plate[i+1].activeSelf)
                        {
                            _slot_plate[i].GetComponent<cs_slot_plate_match3>().moveDown(OFF_Y, time);
                            outList.Add(i+1);
                        }
                        else
                        {
                            outList.Add(i);
                        }
                    }
                }
                else
                {
                    outList.Add(i);
                }
            }
        }

        return outList;
    }

    /// <summary>
    /// Returns true when some gap is not the first slot of its column, that is, when a column lost
    /// two or more plates. If column 0 reports {1, 2}, the only gap is 0 and there is no delay. If
    /// it reports {2}, the gaps are 0 and 1, and 1 % 3 != 0 gives a delay.
    /// </summary>
    private bool checkDelay(List<int> fullList)
    {
        bool delay = false;

        List<int> fallList = new List<int>();

        for (int i = 0; i < MAX_SHOW_PLATE; i++)
        {
            if (!fullList.Contains(i))
            {
                fallList.Add(i);
            }
        }

        for (int i = 0; i < fallList.Count; i++)
        {
            int index = fallList[i];
            if (index % 3 != 0)
            {
                delay = true;
                break;
            }
        }

        fallList = null;

        return delay;
    }

    /// <summary>
    /// When ready data exists it becomes _slots_result_data. Each shown plate then gets its symbol,
    /// is activated, and goes back to its start position at full scale, and the match prize layer
    /// is rebuilt for jackpot or scatter results. Without ready data the plates are only
    /// reactivated. Either way, every ready plate goes back under anchor_ready, hidden, at its own
    /// start position.
    /// </summary>
    private void resetPlate()
    {
        if (_slots_ready_data != null)
        {
            _slots_result_data = _slots_ready_data;

            for (int i = 0; i < MAX_SHOW_PLATE; i++)
            {
                PackedSprite _packedSprite = _slot_plate[i].GetComponent<PackedSprite>();

                int frame_num = _slots_result_data.source_symbol_types[i] - 1;
                _packedSprite.SetFrame("slot", frame_num);
                _slot_plate[i].SetActive(true);
                _slot_plate[i].transform.localPosition = _startPos[i];
                _slot_plate[i].transform.localScale = Vector3.one;
            }

            if (_slots_result_data.special_event == 1 || _slots_result_data.scatter)
            {
                getM3PrizeManager().clearMatchPrizeLayer();
                getM3PrizeManager().registerMatchPrizeLayer(_slots_result_data);
            }
        }
        else
        {
            for (int i = 0; i < MAX_SHOW_PLATE; i++)
            {
                _slot_plate[i].SetActive(true);
            }
        }
      
        for (int i = 0; i < MAX_SHOW_PLATE; i++)
        {
            _slot_plate_ready[i].transform.parent = (this.gameObject.transform.Find("anchor_ready").gameObject.transform);
            _slot_plate_ready[i].SetActive(false);
            _slot_plate_ready[i].transform.localPosition = _startPos_ready[i];
        }
    }

    /// <summary>
    /// StopAllCoroutines cancels any drop or prize coroutine still running on this component before
    /// the state is cleared.
    /// </summary>
    public override void initSlotState()
    {
        _run_prize_animation = false;

        hideAllLine();

        getM3PrizeManager().clearMatchPrizeLayer();

        StopAllCoroutines();
        _animation_name = string.Empty;

    }

    // 設定盤面轉動
    public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin)
    {
        // The end-of-spin callback is chosen from the free-spin and combo flags; special_event 1
        // overrides both with the matching jackpot variant.
        _is_free_spin = free_spin;

        initSlotState();

        hideAllLine();

        if (!_is_free_spin)
        {
            if (combo_spin)
            {
                _spinEndCallback = new spinEndCallback(onBonusSpinComplete);
            }
            else
            {
                _spinEndCallback = new spinEndCallback(onSpinComplete);
            }

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new spinEndCallback(onJackpotSpinComplete);
            }
        }
        else
        {
            if (combo_spin)
            {
                _spinEndCallback = new spinEndCallback(onFreeBonusSpinComplete);
            }
            else
            {
                _spinEndCallback = new spinEndCallback(onFreeSpinComplete);
            }

            if (slots_result_data.special_event == 1)
            {
                _spinEndCallback = new spinEndCallback(onJackpotFreeSpinComplete);
            }
        }
        
        // A full spin runs when this is not a combo spin or when there is no earlier result to
        // cascade from. resetPlate runs before _slots_ready_data is cleared, so leftover ready
        // data from a previous cascade is applied to the board first. Each plate's _final_plate is
        // then set from the new 1-based symbols, which must not outnumber _slot_plate.
        if (!combo_spin || _slots_result_data == null)
        {
            if (slots_result_data.special_event == 1 || slots_result_data.scatter)
            {
                getM3PrizeManager().registerMatchPrizeLayer(slots_result_data);
            }

            resetPlate();

            for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
            {
                cs_slot_plate _plate = _slot_plate[i].GetComponent<cs_slot_plate>();
                _plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
            }

            _slots_result_data = null;
            _slots_ready_data = null;
            _slots_result_data = slots_result_data;

            StartCoroutine("spinPlatePlane");
        }
        else
        {
            // In a cascade the new result waits as ready data while _slots_result_data still holds
            // the board being cleared, and that older result is what is registered with the prize
            // layer below; dropPlatePlane promotes the new one through resetPlate.
            _slots_ready_data = null;
            _slots_ready_data = slots_result_data;

            StartCoroutine("dropPlatePlane");

            getM3PrizeManager().registerMatchPrizeLayer(_slots_result_data);

            if (isPlayer())
            {
                ArrayList args = new ArrayList();
                args.Add(_seat_id);
                // The local player also tells observers that result data arrived for this seat.
                GameStateSubject.Instance.SubjectNotify(SpinningSubject.RECEIVE_DATA, args);
            }
        }
    }

    // 設定盤面停止
    public override void stop(GameObject panel_object)
    {
        // Each plate reports its stop here. afterStop runs once all _width * _height plates have
        // stopped, hidden ones included (20 on a 5x4 grid), and afterStop resets the counter.
        _stop_conut++;

        playSound_reelStop();

        if (_stop_conut == (_width*_height))
        {
            afterStop();
        }
    }


    //--- Overwrite cs_slot_manager event of function ---

    // 設定盤面停止後的事件
    protected override void afterStop()
    {
        //--- spin complete ---
        if (_spinEndCallback != null)
        {
            // The callback is cleared after it runs, so a second afterStop for the same spin does
            // not repeat it.
            _spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
        }

        ArrayList spin_end_args = new ArrayList();
        spin_end_args.Add(_seat_id);
        spin_end_args.Add(_slots_result_data.win_line_value);
        // Observers get the seat id and the line win for every spin, winning or not.
        GameStateSubject.Instance.SubjectNotify(SpinningSubject.END, spin_end_args);

        //--- 顯示結果 & 停在免費轉盤的畫面 ---
        if (_slots_result_data.win_line_number > 0 ||
            _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.special_event != 0)
        {
            if (isPlayer() && _slots_result_data.bonus && _slots_result_data.win_bonus_data.level == 1)
            {
                //close-bg-music
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            }

            // When any win flag is set the priority is scatter, then special_event 1 (jackpot
            // state), then special_event 2 (mega win state), and otherwise the line animation. The
            // last three branches differ only in when playSound_winLine is called, and that method
            // itself plays only for the local player on a level-1 bonus.
            if (_slots_result_data.scatter)
            {
                _animation_name = "playFreeSpinAnimationThenSend";
                playSound_winScatter();
            }
            else if (_slots_result_data.special_event == 1)
            {
                _animation_name = "playIconPrizeAnimation";
                changeState(DefSlot.STATE_JACKPOT);
                playSound_winJackpot();
            }
            else if (_slots_result_data.special_event == 2)
            {
                _animation_name = "playFullPrizeAnimation";
                changeState(DefSlot.STATE_MEGA_WIN);
                playSound_winLine();
            }
            else if (_is_free_spin)
            {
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
                _animation_name = "playLinePrizeAnimationThenSend";
                if (isPlayer())
                {
                    playSound_winLine();
                }
            }

            // Marks that the coroutine named in _animation_name is due; the big-win branch below
            // sets the name and the state but leaves this flag unchanged.
            _run_prize_animation = true;

        }
        else if (cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id] > 0 && isBigWin())
        {
            // Reached only when there is no line, bonus, scatter or special win, but the total win
            // is positive and meets the big-win ratio.
            _animation_name = "playFullPrizeAnimation";
            changeState(DefSlot.STATE_BIG_WIN);
            playSound_winLine();
        }
        else if (isPlayer())
        {
            // 設定結果為產生下一步的狀態
            cs_net_sender_slots.getInstance.sendAction((int)CMD_SLOTS_MESSAGE_TYPE.CS_SPIN_END_WAIT_ACTION, 0, 0);
        }
            // Reset in every branch, so the next spin counts plate stops from zero.
            _stop_conut = 0;

    }


    /// <summary>
    /// Combo-spin callback: the local player asks the server to start the bonus game.
    /// </summary>
    public void onBonusSpinComplete(cs_slots_result_data spin_result)
    {
        if (isPlayer())
        {
            // Tell Server - Start BonusGame is true
            cs_net_sender_slots.getInstance.sendAction((int)CMD_SLOTS_MESSAGE_TYPE.CS_CASINO_BUY_BONUS_GAME, 0, 0);
        }
    }

    /// <summary>
    /// Free-spin counterpart of onBonusSpinComplete, sending the free bonus game request.
    /// </summary>
    public void onFreeBonusSpinComplete(cs_slots_result_data spin_result)
    {
        if (isPlayer())
        {
            // Tell Server - Start FreeBonusGame is true
            cs_net_sender_slots.getInstance.sendAction((int)CMD_SLOTS_MESSAGE_TYPE.CS_CASINO_BUY_FREE_BONUS_GAME, 0, 0);
        }
    }

    //--- overwrite _cs_slot_manager event ---

    // 判斷是否為大贏
    public override bool isBigWin()
    {
        // Uses the same total bet as playBigWinCoin but compares against the machine config's
        // copper multiple: a bet of 1000 and a win of 5000 give 5, which is a big win if
        // copper_big_win_mul is 5 or less.
        double total_bet = (long)((ulong)_slots_result_data.play_bet) * _slots_result_data.play_line * _slots_result_data.play_mul;

        double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id];
        double ratio = total_win / total_bet;

        if (ratio >= cs_main.getInstance.getCsGc.getMachineConfig.copper_big_win_mul)
        {
            return true;
        }

        return false;
    }


    public override void playSound_winLine()
    {
        // The line-win sound plays only for the local player during a level-1 bonus; every other
        // call of this override is silent.
        if (isPlayer() && _slots_result_data.bonus && _slots_result_data.win_bonus_data.level == 1)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
        }
    }


    /// <summary>
    /// Removal sound for cleared or blasted plates, heard only by the local player.
    /// </summary>
    private void playSound_deletePlate(){
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
        }
    }
}
