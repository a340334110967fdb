/*
 * Generates and shows a mahjong-themed scratch card: nine upper areas holding 1 to 4 tiles each,
 * and a lower scratch area whose tiles depend on the prize types the round reports.
 * setComparisonTileData builds a 25-tile container and the per-area tile arrays, for both the
 * current round (_cTile*) and a previewed next round (_nTile*). init creates the sprites for both
 * boards, and callNextScratch moves the next round into current and generates a new next round.
 * setWinTypeAndMoney must run before setAreaResult, showWinMark and showWinMoney, which read
 * _winTypeAry. Every method here skips prize type 10 or gives it no effect, and type 11 is the
 * pure-hand hidden prize.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 刮刮樂-song_majong 區域邏輯
/// 
/// 盤面的圖案有 多，少，有，沒
/// 
/// 隱藏獎花色不能與上方盤面的圖案重複
/// 下方沒中獎的盤面的花色不能與其他項獎項相同
/// 也不能造成清一色
///
/// 下方9格的獎項共紀錄3種數字型態
/// 第一格一定要是贏錢區的花色
/// 第二三格可以是任何花色(文字牌，清一色除外)
/// 
/// 上方的四格抽2格做為只有一格的花色，剩下2格為蒐集區塊的花色
/// </summary>
public class cs_scratch_area_mahjong : cs_scratch_area_base
{
    /// <summary>
    /// Prize types won this round. Values 1 to 9 map to upper areas through _pirze_to_data_index,
    /// 10 is ignored and 11 means the pure-hand result.
    /// </summary>
    private int[] _winTypeAry;
    /// <summary>
    /// Payout for the entry of _winTypeAry at the same index, shown by showWinMoney.
    /// </summary>
    private double[] _winMoneyAry;

    private UISpriteAnimation _hidePrizeAnim;

    /// <summary>
    /// Tiles are numbered 1 to 34. setComparisonTileData treats 1-9, 10-18 and 19-27 as three
    /// suits, and 28-34 as word tiles.
    /// </summary>
    private readonly int TILE_TYPE = 34; // 總共34種花色
    private readonly int NUM_UP_AREA = 9;
    /// <summary>
    /// Tile count of each upper area by data index, 19 cells in total. The first tile generated for
    /// an area is its key tile.
    /// </summary>
    private readonly int[] _ary_obj_num = new int[] { 1, 2, 3, 1, 2, 1, 2, 3, 4 };
    /// <summary>
    /// Maps prize type minus one to an upper-area data index, e.g. type 4 -&gt; index 1. It is the
    /// inverse of _data_to_prize_index.
    /// </summary>
    private readonly int[] _pirze_to_data_index = new int[] { 8, 2, 7, 1, 4, 6, 0, 3, 5 };
    /// <summary>
    /// Maps an upper-area data index to a 1-based prize number, read as _contents[prize - 1]. For
    /// example, index 0 -&gt; prize 7 -&gt; _contents[6].
    /// </summary>
    private readonly int[] _data_to_prize_index = new int[] { 7, 4, 2, 8, 5, 9, 6, 3, 1 };
    /// <summary>
    /// 25-tile pools. The first nine entries are the upper areas' key tiles, and the other 16 are
    /// filler used for extra upper cells and for the lower area.
    /// </summary>
    private List<int> _cTileContainer = new List<int>();
    private List<int> _nTileContainer = new List<int>();
    /// <summary>
    /// Scene bindings, one per upper area: the current board, which has win marks, and the preview
    /// board for the next round, which has none.
    /// </summary>
    private List<ComparisonTile> _curComparisonTileList = new List<ComparisonTile>();
    private List<ComparisonTile> _nextComparisonTileList = new List<ComparisonTile>();

    /// <summary>
    /// Tile arrays per upper area, indexed 0 to 8 and sized by _ary_obj_num.
    /// </summary>
    private List<int[]> _cTileData = new List<int[]>();
    private List<int[]> _nTileData = new List<int[]>();

    /// <summary>
    /// Prize labels keyed by prize type: 1 to 9, and 11.
    /// </summary>
    protected Dictionary<int, GameObject> _winPrizetDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// A value type. Copies share the same sprite array and label references, so editing a copy's
    /// sprites still changes the scene.
    /// </summary>
    struct ComparisonTile
    {
        public int id;
        public int obj_number;
        public UISprite[] sp_title;
        public GameObject obj_win_mark; //沒得獎不會用到
        public UILabel lab_prize;
    }

    public override double[] setContents
    {
        set
        {
            _contents = value;
            // A new bet only updates the preview labels. The current board receives that text when
            // the rounds are exchanged.
            changeBet();
        }
    }

    public override void init(GameObject card_root, GameObject plate,
                            int areaNum, double[] contents, int contentsNum)
    {
        _root = card_root;
        _plateBase = plate;
        _contents = contents;
        _content_count = contentsNum;
        _areaNum = areaNum;

        // Registers labels lab_prize1 to lab_prize11 under their own numbers, skipping 10.
        for (int i = 1; i <= 11; ++i)
        {
            if (i == 10) continue;

            GameObject prize = _root.transform.Find("reward_anchor/lab_prize" + i).gameObject;
            prize.SetActive(false);
            var key = i + 1;
            _winPrizetDic.Add(i, prize);
        }

        GameObject prizeAnim = _root.transform.Find("reward_anchor/prize_anim").gameObject;
        _hidePrizeAnim = prizeAnim.GetComponent<UISpriteAnimation>();
        _hidePrizeAnim.namePrefix = string.Format("Pure Hand_{0}_", GMethod.getLanguageFileNameWithSpecialCase());
        _hidePrizeAnim.gameObject.SetActive(false);

        // Both rounds are generated up front so the next board can be previewed.
        // initComparisonTile below reads these data lists, so they must be filled first.
        setComparisonTileData(_cTileContainer, _cTileData);
        setComparisonTileData(_nTileContainer, _nTileData);

        GameObject goCurParent = _root.transform.Find("main/comparison_tile").gameObject;
        // The preview board sits in the background object two levels above the card root.
        GameObject goNextParent = _root.transform.parent.parent.Find("background/background(Clone)/bg_comparison_tile").gameObject;
        initComparisonTile(_cTileData, goCurParent, false);
        initComparisonTile(_nTileData, goNextParent, true);
    }

    public override void setWinTypeAndMoney(int[] winType, double[] winMoney)
    {
        _winTypeAry = winType;
        _winMoneyAry = winMoney;
    }

    private void changeBet()
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("changeBet");

        for (int i = 0; i < _nextComparisonTileList.Count; i++)
        {
            _nextComparisonTileList[i].lab_prize.text = GMethod.conversionCash(_contents[_data_to_prize_index[i] - 1], 1);
        }
    }

    // <summary>
    // 下一局資料塞到當前局
    // </summary>
    private void exchangeData()
    {
        // Copies element by element, so the current lists keep their counts (25 and 9). The arrays
        // are shared by reference, but setComparisonTileData then clears the next lists and fills
        // them with new arrays, so the current data is not overwritten.
        for (int i = 0; i < _cTileContainer.Count; i++)
            _cTileContainer[i] = _nTileContainer[i];

        for (int i = 0; i < _cTileData.Count; i++)
            _cTileData[i] = _nTileData[i];

        setComparisonTileData(_nTileContainer, _nTileData);
        // Redraws both boards from the swapped data.
        exchangeComparisonTile();
    }

    /// <summary>
    /// 交換資料顯示在場景上的對比盤
    /// </summary>
    private void exchangeComparisonTile()
    {
        for (int i = 0; i < NUM_UP_AREA; i++)
        {
            // These are struct copies, but their sprite arrays and labels point at scene objects,
            // so the assignments below change the display.
            ComparisonTile curTile = _curComparisonTileList[i];
            ComparisonTile nextTile = _nextComparisonTileList[i];

            int[] curData = _cTileData[i];
            int[] nextData = _nTileData[i];
            for (int j = 0; j < curTile.obj_number; j++)
            {
                UISprite curSprite = curTile.sp_title[j];
                curSprite.spriteName = "tile_" + curData[j];
                UISprite nextSprite = nextTile.sp_title[j];
                nextSprite.spriteName = "tile_" + nextData[j];
            }
            // The current board takes over the prize text the preview was showing, which already
            // reflects the latest bet.
            curTile.lab_prize.text = nextTile.lab_prize.text;
        }
    }

    /// <summary>
    /// 設定盤面對應的花
    /// </summary>
    /// <param name="dataList"></param>
    public void setComparisonTileData(List<int> tileContainer, List<int[]> dataList)
    {
        tileContainer.Clear();
        dataList.Clear();

        // Reseeds Unity's global random generator from a new GUID hash on each call.
        UnityEngine.Random.InitState(Guid.NewGuid().GetHashCode());
        int keyNumber = UnityEngine.Random.Range(0, 3);
        // keyNumber picks the excluded suit. For example, keyNumber 2 gives tiles 19 to 27.
        int beginTiles = 1 + 9 * keyNumber;
        int endTiles = 9 + 9 * keyNumber;

        //盤面上方(只有一項的獎項)不可以出現的花色
        //ex. keyNumber =1 即盤面上方(只有一項的獎項)不可以出現的花色會落在第二種花色類型
        //beginTiles=10 ~ endTiles=18
        List<int> prizeTilesExceptArea = new List<int>();
        // The list ends with 25 tiles: the 18 tiles of the other two suits in ascending order,
        // followed by the 7 word tiles 28 to 34.
        for (int i = 0; i < TILE_TYPE; i++)
        {
            int t = i + 1;
            if (t < beginTiles || t > endTiles)
                prizeTilesExceptArea.Add(t);
        }
        if (GameConfig.DEBUG)
            Debug.LogWarning("預備用隱藏獎花色: " + keyNumber + ",  範圍: " + beginTiles + " ~ " + endTiles + "不在列表");

        // 字牌數量: 4~6
        int keyWordTileNum = UnityEngine.Random.Range(4, 7);
        // Key tiles, one per upper area. Slots 0 to keyWordTileNum-1 get distinct word tiles, and
        // the remaining slots get suit tiles.
        int[] wordKeyAry = new int[NUM_UP_AREA]; //中獎區
        for (int i = 0; i < keyWordTileNum; i++)
        {
            // Range's upper bound is exclusive, so values run 28 to 34. The retry loop rejects
            // repeats of earlier slots; at most 6 of the 7 word tiles are drawn, so the loop
            // always ends.
            wordKeyAry[i] = UnityEngine.Random.Range(28, 35);
            while (Array.IndexOf(wordKeyAry, wordKeyAry[i], 0, i) > -1)
            {
                wordKeyAry[i] = UnityEngine.Random.Range(28, 35);
            }
        }
        if (GameConfig.DEBUG)
            Debug.LogWarning("key字牌數 = " + keyWordTileNum);

        // 但字牌 number(28~34)個數未到keyWordTileNum，則進入空作(沒贏款項的陣列)塞字牌
        for (int i = 0; i < wordKeyAry.Length; i++)
        {
            if (i >= keyWordTileNum)
            {
                int key = 0;
                do
                {
                    // Indices 0 to 17 of prizeTilesExceptArea are exactly the 18 allowed suit
                    // tiles. These slots therefore never get a word tile or a tile from the
                    // excluded suit.
                    key = prizeTilesExceptArea[UnityEngine.Random.Range(0, 18)];//剩餘條子 + 柏 + 萬
                    wordKeyAry[i] = key; //預先裝字牌
                } while (Array.IndexOf(wordKeyAry, key, 0, i) > -1); //看0~i間的wordKeyAry是否有重複的字牌

                if (GameConfig.DEBUG)
                    Debug.LogWarning("key = " + key + ", check重複 " + Array.IndexOf(wordKeyAry, key, 0, i));
            }
        }
        if (GameConfig.DEBUG)
        {
            string koo = string.Empty;
            for (int i = 0; i < wordKeyAry.Length; ++i)
                koo += ", " + wordKeyAry[i];
            Debug.Log("key字牌 : " + koo);
        }

        // 塞空作，每個不是贏錢獎項的陣列放入 字牌
        string key_txt = string.Empty;
        // Holds every allowed tile not used as a key. 25 tiles minus the 9 distinct keys leaves
        // exactly 16, so the array is always full. Because keyWordTileNum is at most 6, at least
        // one word tile always ends up here, which getFirstWordInCurContent relies on.
        int[] contentAry = new int[16];
        int number = 0;
        for (int i = 0; i < prizeTilesExceptArea.Count; i++)
        {
            int key = prizeTilesExceptArea[i];
            var index = Array.IndexOf(wordKeyAry, key, 0, wordKeyAry.Length);
            if (index < 0)
            {
                contentAry[number] = key;
                number++;
                key_txt += ", " + key;
            }
        }
        if (GameConfig.DEBUG)
            Debug.Log("contentAry 數量 : " + contentAry.Length + ", content = " + key_txt);

        // Shuffling spreads the word-tile keys across random areas instead of always the first
        // ones.
        setRandomShuffle(wordKeyAry);
        setRandomShuffle(contentAry);

        //1.把wordKeyAry塞進tileContainer
        //2.把contentAry塞進tileContainer
        for (int i = 0; i < wordKeyAry.Length; i++)
        {
            // The container now holds 25 tiles, none from the excluded suit. The pure-hand case in
            // setAreaResult depends on this.
            tileContainer.Add(wordKeyAry[i]);
        }
        for (int i = 0; i < contentAry.Length; i++)
        {
            tileContainer.Add(contentAry[i]);
        }

        key_txt = string.Empty;
        if (GameConfig.DEBUG)
        {
            for (int i = 0; i < tileContainer.Count; i++)
            {
                key_txt += ", " + tileContainer[i];
            }
            Debug.Log("圖案容器: " + key_txt);
        }

        // 隨機塞NUM_UP_AREA個 花(盤面要出現的)
        for (int i = 0; i < NUM_UP_AREA; i++)
        {
            int[] data = new int[_ary_obj_num[i]];
            key_txt = string.Empty;
            for (int j = 0; j < data.Length; j++)
            {
                if (j == 0)
                { //_ary_obj_num，第一格區域的花 一定是 tileContainer裝wordKeyAry的前九個
                    // Key tile i goes only to area i, so a key tile never appears in two areas.
                    data[0] = tileContainer[i];
                    key_txt += data[0];
                }
                else
                { //其餘格子從容器第 NUM_UP_AREA+1 格之後隨機挑選
                    // Draws container indices 10 to 24, which are all filler, so extra cells never
                    // repeat a key tile. The while loop rejects duplicates within the area; at
                    // most 3 extra cells are drawn from 15 candidates, so it ends.
                    data[j] = tileContainer[UnityEngine.Random.Range(NUM_UP_AREA + 1, tileContainer.Count)];
                    while (Array.IndexOf(data, data[j], 0, j) > -1) // 防止陣列重複塞一樣的花
                        data[j] = tileContainer[UnityEngine.Random.Range(NUM_UP_AREA + 1, tileContainer.Count)];
                    key_txt += ", " + data[j];
                }
            }

            // Moves the key tile away from position 0, so its cell on the board is random.
            setRandomShuffle(data); //把NUM_UP_AREA個要印上去的圖案隨機亂數排序
            dataList.Add(data); // 塞到最後完成的盤面清單
        }
    }

    /// <summary>
    /// Creates one plate per cell under areaN/posJ of goParent, binds its sprite and the area's
    /// prize label, and appends the binding to the current or next list. The lists only grow, so
    /// call this once per board.
    /// </summary>
    private void initComparisonTile(List<int[]> dataList, GameObject goParent, bool isNext)
    {
        for (int i = 0; i < NUM_UP_AREA; i++)
        {
            ComparisonTile tile = new ComparisonTile();
            tile.id = i + 1;
            tile.obj_number = _ary_obj_num[i];
            int[] dataAry = dataList[i];

            tile.sp_title = new UISprite[tile.obj_number];
            UISprite sp;

            string path = string.Empty;
            for (int j = 0; j < tile.obj_number; j++)
            {
                path = string.Format("area{0}/pos{1}", i + 1, j);
                GameObject point = goParent.gameObject.transform.Find(path).gameObject;
                GameObject plate = GameObject.Instantiate(_plateBase) as GameObject;
                plate.transform.parent = point.transform;
                plate.transform.localScale = Vector3.one;
                plate.transform.localPosition = Vector3.zero;

                sp = plate.transform.Find("list_img").GetComponent<UISprite>();
                if (isNext)
                {
                    // In NGUI, a higher depth draws on top, so current-board sprites (6) render
                    // above the preview sprites (0).
                    sp.transform.GetComponent<UIWidget>().depth = 0;
                }
                else
                {
                    sp.transform.GetComponent<UIWidget>().depth = 6;
                }

                tile.sp_title[j] = sp;
                tile.sp_title[j].spriteName = "tile_" + dataAry[j];
            }

            path = "area" + (i + 1).ToString() + "/lab_prize";
            tile.lab_prize = goParent.transform.Find(path).gameObject.GetComponent<UILabel>();
            tile.lab_prize.text = GMethod.conversionCash(_contents[_data_to_prize_index[i] - 1], 1);

            path = "area" + (i + 1).ToString() + "/win_mark";
            // Only the current board binds and hides a win mark. Preview entries keep obj_win_mark
            // unset.
            if (!isNext)
            {
                tile.obj_win_mark = goParent.transform.Find(path).gameObject;
                tile.obj_win_mark.SetActive(false);
                _curComparisonTileList.Add(tile);
            }
            else
            {
                _nextComparisonTileList.Add(tile);
            }
        }
    }

    public override void showWinMark()
    {
        // A result that is only the pure hand has no upper area to mark.
        if (_winTypeAry.Length == 1 && _winTypeAry[0] == 11)
        {
            return;
        }

        for (int i = 0; i < _winTypeAry.Length; i++)
        {
            int type = _winTypeAry[i];
            if (_winTypeAry[i] == 10)
                continue;

            // Example: type 4 -> _pirze_to_data_index[3] = 1 -> the second upper area.
            int dataIndex = _pirze_to_data_index[type - 1];
            _curComparisonTileList[dataIndex].obj_win_mark.gameObject.SetActive(true);
        }
    }

    protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
    {
        // Only type 1 areas draw tiles. The result value is the tile number, shown as sprite
        // tile_N.
        if (area.type == 1)
        {
            obj.transform.Find("list_img").gameObject.SetActive(true);
            obj.transform.Find("list_img").transform.GetComponent<UISprite>().spriteName = "tile_" + result;
        }

        return obj;
    }

    protected override void setAreaResult(ScratchAreaInfo area)
    {
        if (GameConfig.DEBUG)
            Debug.Log("贏得獎項數量: " + _winTypeAry.Length);

        // The result is rebuilt from scratch on every call.
        area.resultList.Clear();
        if (_winTypeAry.Length > 0)
        {
            // 特別處理清一色的陣列重塞
            if (_winTypeAry.Length == 1 && _winTypeAry[0] == 11)
            {
                // Collects every tile missing from the current container, which is exactly the
                // nine tiles of the excluded suit, e.g. 19 to 27 when keyNumber was 2. This forms
                // a one-suit hand.
                for (int i = 1; i <= TILE_TYPE; i++)
                {
                    if (_cTileContainer.Contains(i))
                        continue;

                    area.resultList.Add(i);
                }
            }
            else // 正常流程
            {
                // Each winning type adds all tiles of its upper area, skipping duplicates, so the
                // lower area visibly contains that area's tiles.
                for (int i = 0; i < _winTypeAry.Length; i++)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("_winTypeAry[i]: " + _winTypeAry[i]);

                    if (_winTypeAry[i] == 10)
                    {
                        Debug.LogError("備用獎0.0?!");
                        continue;
                    }
                        
                    int dataIndex = _pirze_to_data_index[_winTypeAry[i] - 1]; // 比護盤面的哪區 0~8
                    if (GameConfig.DEBUG)
                        Debug.Log("dataIndex: " + dataIndex + ", _cTileData.Count = " + _cTileData.Count);

                    int[] dataAry = _cTileData[dataIndex];
                    foreach (int tile in dataAry)
                    {
                        if (!area.resultList.Contains(tile))
                            area.resultList.Add(tile);
                    }
                }

                // Tops up with filler tiles when the winning areas give too few. For example, one
                // winning two-tile area with obj_num 5 needs three more.
                if (area.resultList.Count < area.obj_num)
                {
                    // Starting at index 9 takes only filler tiles, so key tiles of non-winning
                    // areas never reach the lower area.
                    int i = NUM_UP_AREA;
                    while (area.resultList.Count < area.obj_num)
                    {
                        int key = _cTileContainer[i];
                        if (!area.resultList.Contains(key))
                            area.resultList.Add(key);
                        i++;
                    }

                    // 防止清一色發生
                    if (!isCurResultHasWordTile(area))
                        area.resultList[area.resultList.Count - 1] = getFirstWordInCurContent();
                }
            }
        }
        else
        {
            // No win: takes the first obj_num filler tiles in order. These come from the shuffled
            // contentAry, so they change every round.
            for (int i = 0; i < area.obj_num; i++)
            {
                int key = _cTileContainer[NUM_UP_AREA + i];
                area.resultList.Add(key);
            }

            // 防止清一色發生
            if (!isCurResultHasWordTile(area))
                area.resultList[area.resultList.Count - 1] = getFirstWordInCurContent();
        }

        string nn = string.Empty;
        for (int i = 0; i < area.resultList.Count; i++)
            nn += ", " + area.resultList[i];
        if (GameConfig.DEBUG)
            Debug.Log("我的麻將: " + nn);
    }

    /// <summary>
    /// Builds _strLog: each upper area's tiles are joined by commas and closed with ';', then every
    /// lower tile is followed by ','. For example, areas {5} and {12,30} start the log as 5;12,30;.
    /// </summary>
    protected override void doSomething()
    {
        _strLog = string.Empty;
        //1 上方盤面
        for (int i = 0; i < NUM_UP_AREA; i++)
        {
            int[] dataAry = _cTileData[i];
            for (int j = 0; j < dataAry.Length; j++)
            {
                if (j != dataAry.Length - 1)
                    _strLog += dataAry[j] + ",";
                else
                    _strLog += dataAry[j];
            }

            _strLog += ";";
        }

        //2 下方盤面
        ScratchAreaInfo area = _areaList[0];
        // Only the first scratch area is logged.
        for (int i = 0; i < area.resultList.Count; i++)
        {
            _strLog += area.resultList[i] + ",";
        }

        if (GameConfig.DEBUG)
            Debug.Log("盤面: " + _strLog);
    }

    /// <summary>
    /// 因為是一起刮開才顯示獎項，顯示贏獎項的這段方法需要遮蔽
    /// 統一整局都刮開時，才執行
    /// </summary>
    public override void showWinMoney()
    {
        for (int i = 0; i < _winTypeAry.Length; ++i)
        {
            if (_winTypeAry[i] == 10)
                continue;

            if (_winTypeAry[i] == 11)
            {
                // Plays the pure-hand animation from its first frame. Its sprite prefix was set
                // per language in init.
                _hidePrizeAnim.gameObject.SetActive(true);
                _hidePrizeAnim.ResetToBeginning();
                _hidePrizeAnim.Play();
                if (GameConfig.DEBUG)
                    Debug.LogWarning("清一色");
            }
            else
            {
                // Type 10 has no dictionary key in init, so it is skipped above.
                GameObject prize = _winPrizetDic[_winTypeAry[i]];
                prize.gameObject.SetActive(true);
                prize.GetComponent<UILabel>().text = "$" + GMethod.conversionCashPoint(_winMoneyAry[i], 3, ",");
                // Pops the label from double size back to normal over 0.3 s with an overshooting
                // ease.
                prize.transform.localScale = new Vector3(2, 2, 2);
                var param = new TweenParms();
                param.Prop("localScale", Vector3.one);
                param.Ease(EaseType.EaseInOutBack);
                HOTween.To(prize.transform, 0.3f, param);
            }
        }
    }

    public override void callNextScratch()
    {
        // Puts the previewed round into play and generates a new preview.
        exchangeData();
    }

    public override void clear()
    {
        // Hides the win marks, scratch objects, prize labels and the pure-hand animation. The
        // generated tile data is kept.
        for (int i = 0; i < _curComparisonTileList.Count; i++)
        {
            ComparisonTile tile = _curComparisonTileList[i];
            if (tile.obj_win_mark != null)
                tile.obj_win_mark.gameObject.SetActive(false);
        }

        for (int i = 0; i < _areaList.Count; i++)
        {
            ScratchAreaInfo area = _areaList[i];
            for (int j = 0; j < area.objList.Count; j++)
            {
                if (area.objList[j] != null)
                    area.objList[j].SetActive(false);
            }
        }

        foreach (var kv in _winPrizetDic)
        {
            if (_winPrizetDic[kv.Key] != null)
                _winPrizetDic[kv.Key].SetActive(false);
        }

        if (_hidePrizeAnim != null)
            _hidePrizeAnim.gameObject.SetActive(false);

        if (GameConfig.DEBUG)
            Debug.Log("============================== clear ================================ ");
    }

    /// <summary>
    /// 盤面要出幾個文字牌
    /// </summary>
    private void setWordTile(List<int> resultList)
    {
        int key = UnityEngine.Random.Range(4, 7);
    }

    private void setRandomShuffle(List<int> resultList)
    {
        // Makes Count swaps between two randomly chosen indices (which may be the same), so the
        // values are reordered but unchanged.
        int number = resultList.Count;
        for (int i = 0; i < number; i++)
        {
            //取兩個亂數值
            var one = UnityEngine.Random.Range(0, number);
            var two = UnityEngine.Random.Range(0, number);
            //交換兩個亂數指向的值
            int key = resultList[one];
            resultList[one] = resultList[two];
            resultList[two] = key;
        }
    }

    private void setRandomShuffle(int[] resultList)
    {
        // The same swap routine as the list version, applied to an array in place.
        int number = resultList.Length;
        for (int i = 0; i < number; i++)
        {
            int one = UnityEngine.Random.Range(0, number);
            int two = UnityEngine.Random.Range(0, number);
            int key = resultList[one];
            resultList[one] = resultList[two];
            resultList[two] = key;
        }
    }

    private bool isCurResultHasWordTile(ScratchAreaInfo area)
    {
        // Returns true as soon as any result tile is 28 or above.
        bool isTrue = false;
        for (int i = 0; i < area.resultList.Count; i++)
        {
            int tile = (int)area.resultList[i];
            if (tile >= 28)// 文字牌起始值28
            {
                isTrue = true;
                break;
            }
        }

        return isTrue;
    }

    private int getFirstWordInCurContent()
    {
        // Scans only the filler part of the container (index 9 onward) and returns the first word
        // tile found, or -1 if there is none. setComparisonTileData always leaves at least one
        // word tile there.
        int key = -1;

        for (int i = 0; i < _cTileContainer.Count; i++)
        {
            if (i >= NUM_UP_AREA)
            {
                int tile = _cTileContainer[i];
                if (tile >= 28)// 文字牌起始值28
                {
                    key = tile;
                    if(GameConfig.DEBUG)
                        Debug.Log("getFirstWordInCurContent ___i = " + i + ",  沒中獎的防清一色字牌: " + key);
                    break;
                }
            }
        }

        return key;
    }
}
