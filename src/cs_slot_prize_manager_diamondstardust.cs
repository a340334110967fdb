/*
 * Draws the match effects on a slot board. Start fills the prize buffer with ten template objects
 * found under "prize_object" and creates one child layer to hold copies of them.
 * registerMatchPrizeLayer picks winning cells from a spin result, and creatMatchPrizeLayer puts
 * hidden plates on those cells and records each one by cell ID in the dictionary. showMatchPrize
 * then shows the layer and restarts its animations, and clearMatchPrizeLayer destroys every copy.
 * The Play methods add effects straight onto the layer for single cells and skip any cell already
 * recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_prize_manager_diamondstardust : cs_slot_prize_manager
{
    /// <summary>
    /// Board symbols indexed by cell ID. It must be assigned before
    /// playMatchBonusLightningOnEachIcon runs, since that method reads it for each listed cell.
    /// </summary>
    public int[] Symbol
    {
        get { return symbol; }
        set { symbol = value; }
    }

    private int[] symbol;

    #region variable
    /// <summary>
    /// Shared parent of every copied effect, so a single SetActive or DestroyChildren call acts on
    /// all of them at once.
    /// </summary>
    private GameObject _matchPrizeLayer;
    /// <summary>
    /// Maps a cell ID to the plate made by creatMatchPrizeLayer, plus beam keys 20 to 23. Every
    /// Play method checks it, so a cell listed here gets no second effect. Only
    /// clearMatchPrizeLayer empties it.
    /// </summary>
    private Dictionary<int, GameObject> _prizeDic = new Dictionary<int, GameObject>();
    #endregion

    /// <summary>
    /// Runs before the other methods are used; they all read _prize_buffer and _matchPrizeLayer,
    /// which are created here. The base-class _prize_position is indexed by cell ID throughout.
    /// </summary>
    private void Start()
    {
        int prizeBufferLength = 4 + 6;//bonus四個方向(columnLight , rowLight)接上scatter
        GameObject matchPrizeObject = null;

        _matchPrizeLayer = new GameObject();
        _matchPrizeLayer.transform.parent = this.gameObject.transform;
        _matchPrizeLayer.transform.localScale = Vector3.one;
        _matchPrizeLayer.transform.localPosition = new Vector3(0, 0, -20);
        _matchPrizeLayer.name = "matchPrizeLayer";
        _prize_buffer = new GameObject[prizeBufferLength];//爆炸物

        GameObject gamePrizeObject = GameObject.Find("prize_object");

        if (gamePrizeObject == null)
        {
            Debug.LogError("prize_object is null");
        }

        // The rest of the class depends on this slot layout: 0 to 2 hold prize0 to prize2, 3 to 5
        // the row beams, 6 to 8 the column beams, and 9 the crash effect. The two line getters
        // reach the beam slots by adding fixed offsets.
        for (int i = 0; i < prizeBufferLength; i++)
        {
            GameObject prizeAnimationObj = null;

            //prize0 = freespin
            //prize1 = translucent
            //prize2 = bonus

            if (i < 3)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find(string.Format("prize{0}", i)).gameObject;
            }
            else if (i == 3)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_BonusLight_raw_1").gameObject;
            }
            else if (i == 4)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_BonusLight_raw_2").gameObject;
            }
            else if (i == 5)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_BonusLight_raw_3").gameObject;
            }
            else if (i == 6)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_BonusLight_column_1").gameObject;
            }
            else if (i == 7)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_BonusLight_column_2").gameObject;
            }
            else if (i == 8)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_BonusLight_column_3").gameObject;
            }
            else if (i == 9)
            {
                prizeAnimationObj = gamePrizeObject.transform.Find("prize_Crash").gameObject;
            }

            // The templates stay where they are in the scene; every later use instantiates a copy
            // of one of these entries.
            _prize_buffer[i] = prizeAnimationObj;

            if (prizeAnimationObj == null)
            {
                Debug.LogError(string.Format("prize {0} is null : {1}", (i < 4 ? string.Empty : "generic"), i));
            }
        }

        string slotCoin_path = "_prefab/sm2/inGame/other_game_big_win";
        // Coin template for the big-win effect, stored in the base field _effect_coin_org.
        _effect_coin_org = ResourcesBundleLoader.Load(slotCoin_path, typeof(UnityEngine.GameObject)) as GameObject;
    }

    /// <summary>
    /// 註冊遊戲爆炸物
    /// </summary>
    /// <param name="slots_result_data"></param>
    public void registerMatchPrizeLayer(cs_slots_result_data slots_result_data)
    {
        // Three exclusive cases are tried in order. A special event marks only the first win line
        // whose symbol is 1 and ignores scatter and the other lines. Otherwise a scatter marks its
        // own locations. Otherwise every win line is marked. Example: with special_event 1 and
        // lines of symbols 3, 1, 1, only the second line is used, and with no symbol-1 line
        // nothing is marked.
        if (slots_result_data.special_event == 1)
        {
            for (int i = 0; i < slots_result_data.win_line_number; i++)
            {
                SlotsWinLineData winLineData = slots_result_data.win_line_datas[i];

                if (winLineData.win_symbol - 1 == 0)
                {
                    creatMatchPrizeLayer(winLineData.win_symbol_number, slots_result_data.source_symbol_types, winLineData.win_locIDs);
                    break;
                }
            }
        }
        else if (slots_result_data.scatter)
        {
            SlotsWinScatterData winScatterData = slots_result_data.win_scatter_data;
            creatMatchPrizeLayer(winScatterData.loc.Length, slots_result_data.source_symbol_types, winScatterData.loc);
        }
        else if (slots_result_data.win_line_number > 0)
        {
            for (int i = 0; i < slots_result_data.win_line_number; i++)
            {
                SlotsWinLineData winLineData = slots_result_data.win_line_datas[i];
                creatMatchPrizeLayer(winLineData.win_symbol_number, slots_result_data.source_symbol_types, winLineData.win_locIDs);
            }
        }
    }

    #region bonus
    /// <summary>
    /// 設定匹配爆炸
    /// </summary>
    /// <param name="locID"></param>
    public void PlayMatchBonusPrize(int locID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("playMatchBonusPrize___locID : " + locID);
        }

        // The guard only sees cells in _prizeDic. This plate is not added there, so another call
        // for the same cell places another copy.
        if (!_prizeDic.ContainsKey(locID))//不能同一張連續new兩次
        {
            // Slot 2 is the prize2 template. The copy sits on the shared layer, so it shows only
            // while that layer is active and is destroyed by clearMatchPrizeLayer.
            GameObject plate = Instantiate(_prize_buffer[2]) as GameObject;
            plate.transform.parent = _matchPrizeLayer.transform;
            plate.transform.localScale = Vector3.one;
            plate.transform.localPosition = _prize_position[locID];
            plate.SetActive(true);

            PackedSprite ani = plate.GetComponent<PackedSprite>();
            ani.PlayAnim(0);
        }
        else
        {
            Debug.LogError("(playMatchBonusPrize)不適合的bonus位置:" + locID);
        }
    }

    /// <summary>
    /// 設定匹配轉輪爆炸
    /// </summary>
    /// <param name="locID"></param>
    public void PlayMatchFreeSpinPrize(int locID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("PlayMatchFreeSpinPrize___locID : " + locID);
        }

        if (!_prizeDic.ContainsKey(locID))//不能同一張連續new兩次
        {
            // Same steps as PlayMatchBonusPrize, but with the prize1 template at 1.1 scale.
            GameObject plate = Instantiate(_prize_buffer[1]) as GameObject;
            plate.transform.parent = _matchPrizeLayer.transform;
            plate.transform.localScale = Vector3.one * 1.1f;
            plate.transform.localPosition = _prize_position[locID];
            plate.SetActive(true);

            PackedSprite ani = plate.GetComponent<PackedSprite>();
            ani.PlayAnim(0);
        }
        else
        {
            Debug.LogError("(playMatchBonusPrize)不適合的scatter位置:" + locID);
        }
    }
    #endregion

    #region Bomb
    /// <summary>
    /// 設置bonus爆炸閃電
    /// </summary>
    /// <param name="locID">LocID</param>
    public void playMatchBonusLightning(int locID, bool isplayer)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("bonus爆炸閃電___locID : " + locID);
        }

        if (!_prizeDic.ContainsKey(locID))//不能同一張連續new兩次
        {
            // Cell IDs are read as a 4-by-4 board, row by row. Example: locID 6 gives idX 2, idY
            // 1, idRev_X 1 and idRev_Y 2, so all four beams are drawn: column beams 2 and 1 at
            // y-40 and y+40, row beams 1 and 2 at x+40 and x-40. A zero index skips that side, so
            // corner cell 0 gets only the two reverse beams.
            int idX = locID % 4;//x座標idx 0~3
            int idY = locID / 4;//y座標idy 0~3
            int idRev_X = 3 - idX;//反向X座標idx
            int idRev_Y = 3 - idY;//反向Y座標idy

            //上下左右射線恰好指到格子中間
            if (idX != 0)
            {
                GameObject raw_plate = null;
                // getPrizeBonusColumnLine maps an index of 1 to 3 onto column-beam slots 6 to 8.
                raw_plate = getPrizeBonusColumnLine(idX);
                raw_plate.transform.parent = _matchPrizeLayer.transform;
                raw_plate.transform.localScale = Vector3.one * 1.2f;
                raw_plate.transform.localPosition = new Vector3(_prize_position[locID].x, _prize_position[locID].y - 40, _prize_position[locID].z);
                raw_plate.transform.localRotation = new Quaternion(0, 0, 180, 0);
                raw_plate.SetActive(true);
                // The fixed keys 20..23 hold the most recent beams; a later call replaces the
                // entries. clearMatchPrizeLayer empties them.
                _prizeDic[20] = raw_plate;

                PackedSprite animation = raw_plate.GetComponent<PackedSprite>();
                animation.PlayAnim(0);

                Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
                seqShow.AppendInterval(isplayer ? 0.6f : 0.1f);

                seqShow.Play();
            }

            if (idRev_X != 0)
            {
                GameObject raw_plate = null;
                raw_plate = getPrizeBonusColumnLine(idRev_X);
                raw_plate.transform.parent = _matchPrizeLayer.transform;
                raw_plate.transform.localScale = Vector3.one * 1.2f;
                raw_plate.transform.localPosition = new Vector3(_prize_position[locID].x, _prize_position[locID].y + 40, _prize_position[locID].z);
                raw_plate.SetActive(true);
                _prizeDic[21] = raw_plate;

                PackedSprite animation = raw_plate.GetComponent<PackedSprite>();
                animation.PlayAnim(0);

                Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
                seqShow.AppendInterval(isplayer ? 0.6f : 0.1f);
                seqShow.Play();
            }

            if (idY != 0)
            {
                GameObject raw_plate = null;
                // getPrizeBonusRowLine maps an index of 1 to 3 onto row-beam slots 3 to 5.
                raw_plate = getPrizeBonusRowLine(idY);
                raw_plate.transform.parent = _matchPrizeLayer.transform;
                raw_plate.transform.localScale = Vector3.one * 1.2f;
                raw_plate.transform.localPosition = new Vector3(_prize_position[locID].x + 40, _prize_position[locID].y, _prize_position[locID].z);
                raw_plate.SetActive(true);
                _prizeDic[22] = raw_plate;

                PackedSprite animation = raw_plate.GetComponent<PackedSprite>();
                animation.PlayAnim(0);

                Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
                seqShow.AppendInterval(isplayer ? 0.6f : 0.1f);
                seqShow.Play();
            }

            if (idRev_Y != 0)
            {
                GameObject raw_plate = null;
                raw_plate = getPrizeBonusRowLine(idRev_Y);
                raw_plate.transform.parent = _matchPrizeLayer.transform;
                raw_plate.transform.localScale = Vector3.one * 1.2f;
                raw_plate.transform.localPosition = new Vector3(_prize_position[locID].x - 40, _prize_position[locID].y, _prize_position[locID].z);
                raw_plate.transform.localRotation = new Quaternion(0, 180, 0, 0);
                raw_plate.SetActive(true);
                _prizeDic[23] = raw_plate;

                PackedSprite animation = raw_plate.GetComponent<PackedSprite>();
                animation.PlayAnim(0);

                Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
                seqShow.AppendInterval(isplayer ? 0.6f : 0.1f);
                seqShow.Play();
            }
        }
        else
        {
            Debug.LogError("(playMatchBonusLightning)不適合的bonus位置:" + locID);
        }
    }

    /// <summary>
    /// 設置bonus爆炸閃電
    /// </summary>
    /// <param name="data">Data.</param>
    private void hightBonusLightning(TweenEvent data)
    {
        GameObject prize = (GameObject)data.parms[0];
        prize.SetActive(false);
    }

    /// <summary>
    /// 設置每一顆爆炸特效
    /// </summary>
    /// <param name="locList">LocID list</param>
    public void playMatchBonusLightningOnEachIcon(List<int> locList)
    {
        // Each cell not already in _prizeDic gets a copy of the crash effect from slot 9 at its
        // position, whatever its symbol. The Symbol array is still indexed by each ID, so it must
        // be set and must cover every ID in the list.
        for (int i = 0; i < locList.Count; i++)
        {
            int locID = locList[i];

            if (!_prizeDic.ContainsKey(locID))//不能同一張連續new兩次
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("bonus sub icon爆炸閃電___locID : " + locID);
                }
                GameObject prize = null;

                int type = symbol[locList[i]] - 1;//0: HighSymbol1 , 1: HighSymbol2 , 2: HighSymbol3

                prize = Instantiate(_prize_buffer[9]) as GameObject;
                prize.transform.parent = _matchPrizeLayer.transform;
                prize.transform.localScale = Vector3.one;
                prize.transform.localPosition = new Vector3(_prize_position[locID].x, _prize_position[locID].y, _prize_position[locID].z);
                prize.SetActive(true);
                PackedSprite ani = prize.GetComponent<PackedSprite>();

                ani.PlayAnim(0);
            }
        }
    }

    /// <summary>
    /// Sacles the finish.
    /// </summary>
    /// <param name="data">Data.</param>
    private void cbScaleFinish(TweenEvent data)
    {
        GameObject obj = (GameObject)data.parms[0];
        obj.SetActive(false);
    }
    #endregion

    #region major

    /// <summary>
    /// 設定匹配炸彈爆炸
    /// </summary>
    /// <param name="locID"></param>
    public void playMatchBonusBombPrize(int locID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("playMatchBonusBombPrize___locID : " + locID);
        }

        if (!_prizeDic.ContainsKey(locID))//不能同一張連續new兩次
        {
            GameObject plate = null;

            // Cells 0 to 2 are ignored. Any higher cell gets a copy of slot 3, the first row-beam
            // template, at normal scale.
            if (locID > 2)//bonus
            {
                plate = Instantiate(_prize_buffer[3]) as GameObject;
                plate.transform.parent = _matchPrizeLayer.transform;
                plate.transform.localScale = new Vector3(1, 1, 1);
                plate.transform.localPosition = _prize_position[locID];
                plate.SetActive(true);

                PackedSprite ani = plate.GetComponent<PackedSprite>();
                ani.PlayAnim(0);
            }
        }
    }
    #endregion

    #region MatchPrizeLayer

    /// <summary>
    /// 建立匹配的爆炸置物層
    /// </summary>
    private void creatMatchPrizeLayer(int symbol_number, int[] symbol , int[] locIDs)
    {
        // Walks the first symbol_number entries of locIDs, so that count must not exceed the array
        // length. The symbol parameter hides the Symbol field and is indexed by cell ID.
        for (int i = 0; i < symbol_number; i++)
        {
            // A cell repeated in locIDs, or placed by an earlier win line, is skipped, so each
            // cell holds at most one plate.
            if (!_prizeDic.ContainsKey(locIDs[i]))//不能同一張連續new兩次
            {
                GameObject plate = null;

                int type = 0;//0:freespinTimes , 1:prize , 2:prizeBomb , 3:prizeBonus , 9:prizeScatter
                // kind is the symbol value minus one, so symbol 1 reaches case 0 and symbol 4
                // reaches case 3.
                int kind = symbol[locIDs[i]] - 1;

                switch (kind)
                {
                    case 0://scatter
                        {
                            // Uses locIDs[0..3] whatever i is; a win with fewer than four cells
                            // gets the crash effect. If all four cells are symbol
                            // 1, the freespin marker (slot 0) is used instead of the crash effect.
                            if (locIDs.Length >= 4 && symbol[locIDs[0]] == 1 && symbol[locIDs[1]] == 1 && symbol[locIDs[2]] == 1 && symbol[locIDs[3]] == 1) // symbol H1
                            {
                                type = 0;
                            }
                            else
                            {
                                type = 9;
                            }
                            break;
                        }
                    // Symbols 2 and 3 leave the whole method at once. Later cells in the list get
                    // no plate, and the closing SetActive(false) is skipped for that call.
                    case 1:
                        {
                            return;
                        }
                    case 2:
                        {
                            return;
                        }
                    case 3:
                        {
                            type = 9;
                            break;
                        }
                    // Symbol 4 and any other value fall to the crash effect in slot 9.
                    default:
                        type = 9;
                        break;
                }

                // type chooses the template slot: 0 when the first four cells are all symbol 1,
                // otherwise 9.
                plate = Instantiate(_prize_buffer[type]) as GameObject;
                if (plate == null)
                {
                    Debug.LogError("plate is Null");
                    return;
                }
                plate.transform.parent = _matchPrizeLayer.transform;
                plate.transform.localScale = new Vector3(1, 1, 1);
                plate.transform.localPosition = _prize_position[locIDs[i]];
                plate.SetActive(true);
                // Recording the cell here is what lets later calls and the Play methods skip it.
                _prizeDic.Add(locIDs[i], plate);
            }
        }
        // The plates stay hidden until showMatchPrize activates the layer.
        _matchPrizeLayer.SetActive(false);
    }

    /// <summary>
    /// 清除爆炸置物層
    /// </summary>
    public void clearMatchPrizeLayer()
    {
        // _prizeDic is cleared only when the layer had children. The layer is hidden and
        // destroyCoin runs in both cases.
        if (_matchPrizeLayer.transform.childCount != 0)
        {
            NGUITools.DestroyChildren(_matchPrizeLayer.transform);
            _prizeDic.Clear();
        }
        _matchPrizeLayer.SetActive(false);
        destroyCoin();
    }

    /// <summary>
    /// 置物層開關
    /// </summary>
    public void showMatchPrize()
    {
        _matchPrizeLayer.SetActive(true);
        PackedSprite[] allAni = null;
        // Restarts every child animation from clip 0 once the layer is active, including effects
        // added by the Play methods.
        allAni = _matchPrizeLayer.GetComponentsInChildren<PackedSprite>();
        if (allAni != null)
        {
            foreach (PackedSprite item in allAni)
            {
                item.PlayAnim(0);
            }
        }
    }

    public void hideMatchPrizeLayer()
    {
        _matchPrizeLayer.SetActive(false);
    }

    public bool isMatchPrizeLayer()
    {
        // True when the layer holds any child, including beams and Play effects that are not
        // recorded in _prizeDic.
        if (_matchPrizeLayer.transform.childCount > 0)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region class function

    public GameObject getPrizeBonusRowLine(int index)
    {
        GameObject obj = null;
        // An index of 1 to 3 reaches row-beam slots 3 to 5. The copy has no parent until the
        // caller sets one.
        obj = Instantiate(_prize_buffer[index + 2]) as GameObject;
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    public GameObject getPrizeBonusColumnLine(int index)
    {
        //bonus線橫像素符合
        GameObject obj = null;
        // An index of 1 to 3 reaches column-beam slots 6 to 8. Scale is left to the caller, which
        // sets 1.2.
        obj = Instantiate(_prize_buffer[index + 5]) as GameObject;
        return obj;
    }
    #endregion
}
