/*
 * Runs a number-match scratch card. Each area shows a target number and a multiplier (X1, X2, X5
 * or X10), and its cells show numbers with prices; cells carrying the area's number are the
 * winners. callNextScratch shuffles cell positions and the number pool, then draws each area's
 * number and rate. setAreaResult needs that rate data and stores per-cell data in _normalDataBuf,
 * which createObject later reads by area id and cell index. clear empties both buffers so the next
 * round can add entries again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A parent, B child
/// 
/// 3~6倍贏就是 贏錢。金額一律為 100萬
/// 因為金額只是種象徵意義，可以照50, 100, 200, 500 倍的大小。
/// 而不是原本規劃的1~1000倍，不過要注意數字不能取00結尾。
/// 例如要玩1個200倍：
/// (需要有 1個A + 其他4個A或B), (盤面上 其他4個A或B 任何數量, 例如 1個A+1個B / 2個A…) 任何倍率小於200倍，且倍率不是X1的 皆可。
/// 
/// A區，如果贏錢額為 100萬：
/// 3個：
/// 1個AX1 +2個(單價25萬，倍率隨機挑選5、10、25、50)。
/// 1個AX2 + 2個(單價12.5萬，倍率隨機挑選5、10、25、50)。
/// 1個AX5 + 2個(單價5萬，倍率隨機挑選2、5、10、25)。
/// 1個AX10 + 2個(單價2.5萬，倍率隨機挑選1、2、5、10)。
/// 4個：
/// 1個AX1 + 3個(單價20萬，倍率隨機挑選2、5、10、25)。
/// 1個AX2 + 3個(單價10萬，倍率隨機挑選1、2、5、10)。
/// 1個AX5 + 3個(單價4萬，倍率隨機挑選1、2、5、10)。
/// 1個AX10 + 3個(單價2萬，倍率隨機挑選1、2、5、10)。
///
/// AX1 = AX1 (5/10/25/50倍) + 其他的4個 (隨機挑選) 隨機倍率 + 1個AX1原本的金額。
/// BX5 = BX5 (5/10/25/50倍) + 其他的4個 (隨機挑選) 隨機倍率
/// </summary>
public class cs_scratch_area_mazu : cs_scratch_area_base
{
    /// <summary>
    /// Next slot of _posAry used by createObject. clear resets it.
    /// </summary>
    private int _posIndex;
    private UILabel[] _labAreaRateNumAry;
    private UILabel[] _labAareaRateAry;
    private GameObject[] _goAareRateWinMarkAry;
    private int _usedWinNum; // 用了多少中獎數量
    /// <summary>
    /// A permutation of 1 to 25. Slots 0 to areaNum-1 give the area numbers; slots 3 onward give
    /// cell numbers, three per area. With at most three areas, a non-winning cell therefore never
    /// repeats an area number.
    /// </summary>
    private int[] _randomNumAry;
    private List<AreaRateData> _rateDataBuf = new List<AreaRateData>();
    private Dictionary<int, AreaNormalData[]> _normalDataBuf = new Dictionary<int, AreaNormalData[]>();
    /// <summary>
    /// Local positions of all cells, captured once in createAreaObject and shuffled each round so
    /// the cells trade places. There are 9 slots for the total cell count.
    /// </summary>
    private Vector3[] _posAry = new Vector3[9];
    /// <summary>
    /// Unit that win_money is divided by before choosing how many cells share the win.
    /// </summary>
    private static int SHOW_PRIZE_MIN_UNIT = 1000000; // 中獎金額最小單位

    private class AreaRateData
    {
        public int Num;
        public int Rate;

        public AreaRateData(int n, int r)
        {
            Num = n;
            Rate = r;
        }
    }

    private class AreaNormalData
    {
        public int Id;
        public int Num;
        public double Prize;
        public bool IsWin;

        public AreaNormalData(int id, int n, double p, bool win)
        {
            Id = id;
            Num = n;
            Prize = p;
            IsWin = win;
        }
    }

    public override void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum)
    {
        base.init(card_root, plate, areaNum, contents, contentsNum);

        _labAreaRateNumAry = new UILabel[areaNum];
        _labAareaRateAry = new UILabel[areaNum];
        _goAareRateWinMarkAry = new GameObject[areaNum];
        for (int i = 0; i < areaNum; i++)
        {
            _labAreaRateNumAry[i] = _root.transform.Find("content_anchor/area_rate/pos" + i + "/label_num").gameObject.GetComponent<UILabel>();
            _labAareaRateAry[i] = _root.transform.Find("content_anchor/area_rate/pos" + i + "/label_rate").gameObject.GetComponent<UILabel>();
            _goAareRateWinMarkAry[i] = _root.transform.Find("content_anchor/area_rate/pos" + i + "/win_mark").gameObject;
        }

        // Fills 1 to 25 before the first shuffle.
        _randomNumAry = new int[25];
        for (int i = 0; i < _randomNumAry.Length; i++)
        {
            _randomNumAry[i] = i + 1;
        }
        resetRandomNumAry();
    }

    private void resetRandomNumAry()
    {
        randomShuffleArray<int>(_randomNumAry);
    }

    private void resetRateBuf()
    {
        _rateDataBuf.Clear();
        _strLog = string.Empty;
        int[] rateAry = new int[] { 1, 2, 5, 10 };
        for (int i = 0; i < _areaNum; i++)
        {
            int n = _randomNumAry[i];
            // Each area's rate is drawn uniformly from the four multipliers.
            int rate = rateAry[UnityEngine.Random.Range(0, 4)];
            AreaRateData data = new AreaRateData(n, rate);
            _rateDataBuf.Add(data);

            // [u]...[-] is NGUI markup that underlines the number.
            _labAreaRateNumAry[i].text = "[u]" + n + "[-]";
            _labAareaRateAry[i].text = "X" + rate;
            _goAareRateWinMarkAry[i].SetActive(false);
            _strLog += n + "(" + "X" + rate + "),";
        }
        _strLog += ";";
    }

    /// <summary>
    /// 刮刮樂格子
    /// </summary>
    /// <param name="areaNum"></param>
    protected override void createAreaObject(int areaNum)
    {
        base.createAreaObject(areaNum);

        int n = 0;
        for (int i = 0; i < areaNum; i++)
        {
            ScratchAreaInfo area = _areaList[i];
            for (int j = 0; j < area.obj_num; j++)
            {
                string path = string.Format("content_anchor/area{0}/pos{1}", i + 1, j);
                GameObject goPos = _root.transform.Find(path).gameObject;
                // Positions are stored area by area, so _posAry[n] is the nth cell overall.
                _posAry[n] = goPos.transform.localPosition;
                n++;
            }
        }
    }

    /// <summary>
    /// 贏獎時亂數選1~3個中獎格，獎項為金額除以(個數*倍率)；
    /// 剩下的區塊隨機號碼與獎項
    /// </summary>
    /// <param name="area"></param>
    protected override void setAreaResult(ScratchAreaInfo area)
    {
        // Reseeds Unity's global random generator from a new GUID hash.
        UnityEngine.Random.InitState(Guid.NewGuid().GetHashCode());
        int[] rate = new int[] { 1, 2, 5, 10 };
        AreaNormalData[] resultData = new AreaNormalData[area.obj_num];

        if (area.win_money != 0) // 贏獎
        {
            int number = 1; // 中獎格數
            int serial = 0; // 倍率為數，金額除數後的尾數
            float temp;
            int _try = 0;

            // 亂數挑選要獲勝的個數
            do
            {
                // After 30 failed tries, falls back to a single winning cell, which always divides
                // evenly.
                if (_try < 30)  //剔除需要30次以上的亂數 可能出現的未知bug狀態
                {
                    number = UnityEngine.Random.Range(1, 4);
                    temp = (float)(area.win_money / SHOW_PRIZE_MIN_UNIT);
                    // Example: win_money 1,000,000 gives temp 1 and temp*100 = 100. 100 % 3 = 1
                    // rejects three cells, while one or two cells pass.
                    serial = (int)(temp * 100f) % number;
                }
                else
                {
                    number = 1;
                    serial = 0;
                }
                _try++;
            } while (serial != 0); // 倍率不能為尾數

            // Reads the number and rate drawn by resetRateBuf, so callNextScratch must run before
            // this. It assumes area.id is the area's index.
            AreaRateData data = _rateDataBuf[area.id];

            // 亂數挑選各區數字
            for (int i = 0; i < area.obj_num; i++)
            {
                double price = 0;
                int n = 0;
                bool isWin = false;

                if (i < number)
                {
                    // The winning cells split the win so that price * number * rate equals
                    // win_money. For example, 1,000,000 with 2 cells at X5 gives 100,000 per cell.
                    price = (float)area.win_money / (number * data.Rate);
                    n = data.Num;
                    isWin = true;
                }
                else // 亂數挑選獎項
                {
                    price = _contents[UnityEngine.Random.Range(0, _content_count)] / rate[UnityEngine.Random.Range(0, 4)];
                    // Example: for area id 1, cell 2 reads slot 1*3+3+2 = 8.
                    n = _randomNumAry[area.id * 3 + 3 + i]; // 前面已經隨機過，直接依序取；每三個一組，盤面數字編號由 3（起始位置）+ 3(本來的_areaList)
                }

                resultData[i] = new AreaNormalData(i, n, price, isWin);
                // resultList only records win_money once per cell. The displayed number and price
                // come from _normalDataBuf.
                area.resultList.Add(area.win_money);
                _strLog += n + "(" + GMethod.conversionCash(price, 2) + "),";
            }
        }
        else // 未贏獎
        {
            for (int i = 0; i < area.obj_num; i++)
            {
                // 亂數挑選獎項
                double price = _contents[UnityEngine.Random.Range(0, _content_count)] / rate[UnityEngine.Random.Range(0, 4)];
                int n = _randomNumAry[area.id * 3 + 3 + i]; // 前面已經隨機過，直接依序取；每三個一組，盤面數字編號由 3（起始位置）+ 3(本來的_areaList)

                AreaNormalData data = new AreaNormalData(i, n, price, false);
                resultData[i] = data;
                area.resultList.Add(area.win_money);
                _strLog += n + "(" + GMethod.conversionCash(price, 2) + "),";
            }
        }

        _strLog += ";";
        // Dictionary.Add throws on an existing key, so clear must empty _normalDataBuf before this
        // area is set again.
        _normalDataBuf.Add(area.id, resultData);
    }

    protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
    {
        if (area.type == 0)
        {
            //刮刮樂實體化的物件
            obj.transform.parent.transform.localPosition = _posAry[_posIndex];
            _posIndex++;

            // 盤面格子的數字
            obj.transform.Find("list_label").gameObject.SetActive(true);
            UILabel labelNum = obj.transform.Find("list_label").gameObject.GetComponent<UILabel>(); //盤面格子的數字
            UILabel labelPrice = obj.transform.Find("list_label/list_label_value").gameObject.GetComponent<UILabel>(); //盤面格子的價格
            // Uses the data setAreaResult stored for this area and cell index.
            AreaNormalData[] resultData = _normalDataBuf[area.id];
            AreaNormalData data = resultData[objIndex]; //數量，獎項
            labelNum.text = "[u]" + data.Num + "[-]";
            labelPrice.text = GMethod.conversionCash(data.Prize, 2);
        }

        return obj;
    }

    public override void showWinMark()
    {
        for (int i = 0; i < _areaList.Count; ++i)
        {
            ScratchAreaInfo area = _areaList[i];
            if (area.win_money > 0)
            {
                _goAareRateWinMarkAry[i].SetActive(true);
                // Uses the list index as the area id, consistent with how setAreaResult keys
                // _normalDataBuf.
                AreaNormalData[] resultData = _normalDataBuf[i];
                for (int j = 0; j < area.obj_num; j++)
                {
                    AreaNormalData data = resultData[j];
                    if (!data.IsWin)
                        continue;

                    GameObject obj = area.objList[j]; // 從刮刮樂實化的物件往下找派彩獎項
                    obj.transform.Find("win_mark").gameObject.SetActive(true);
                }
            }
        }
    }

    public override void callNextScratch()
    {
        // Order matters: reshuffle positions and the number pool first, then resetRateBuf takes
        // fresh area numbers from the reshuffled pool.
        randomShuffleArray<Vector3>(_posAry);
        resetRandomNumAry();
        resetRateBuf();
    }

    public override void clear()
    {
        base.clear();
        // Lets createObject start from the first position slot again.
        _posIndex = 0;
        _normalDataBuf.Clear();
        _rateDataBuf.Clear();
        for (int i = 0; i < _areaNum; i++)
        {
            if (_labAreaRateNumAry[i] != null)
            {
                _labAreaRateNumAry[i].text = string.Empty;
            }

            if (_labAareaRateAry[i] != null)
            {
                _labAareaRateAry[i].text = string.Empty;
            }

            if(_goAareRateWinMarkAry[i] != null)
            {
                _goAareRateWinMarkAry[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Makes Length swaps between two random indices (which may be the same), reordering the array
    /// in place.
    /// </summary>
    private void randomShuffleArray<T>(T[] array)
    {
        int number = array.Length;
        for (int i = 0; i < number; i++)
        {
            int one = UnityEngine.Random.Range(0, number);
            int two = UnityEngine.Random.Range(0, number);
            T key = array[one];
            array[one] = array[two];
            array[two] = key;
        }
    }
}
