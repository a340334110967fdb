/*
 * Builds a six-step payout table for the casino game and picks which containers show amounts.
 * During base construction, InitScoreToContainer clamps param1 to 0..5 as the number of hits. It
 * then scales the total so that the entry for that hit count matches it, and fills _vnScoreList
 * with multiples of 10. Later, SetSelection takes the containers the caller marks as showing a
 * value, chooses _nGetNum of them plus some zero-showing ones, and returns them shuffled.
 * GetScoreList and GetPlayScore read the table and the earned entry.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:賭場小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardCasino : cs_BonusRewardBase
{
    #region private variable
    private int _nGetNum = 0;   //玩家得到的金額數
    private int _nGetScore = 0;
    private int[] _vnScoreList = null;  //獎勵的分數列表
    private int[] _vnResultNumber = null; //呈現後的數字顯示
    #endregion

    /*
     * CasinoBonusRewardBase
     * 功用:初始化遊戲獎勵值內容
     */
    /// <summary>
    /// 功用:初始化遊戲獎勵值內容
    /// </summary>
    /// <param name="gameLevel">小遊戲關卡等級</param>
    /// <param name="rewardParams">參數</param>
    /// <param name="maxContainerNum">容器容量</param>
    public cs_BonusRewardCasino(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }

    public int GetScoreList(
        int nIndex)
    {
        // Indexes outside 0..5 return 0. The table always exists after construction because
        // InitScoreToContainer runs in the base constructor.
        if( nIndex >= 0 && nIndex < 6 ) 
        {
            return _vnScoreList[nIndex];
        }
        return 0;
    }

    public int GetNum
    {
        get{return _nGetNum;}
    }
    #region
    /// <summary>
    /// 功用:依據遊戲後台送的參數實作各小遊戲獎勵內容
    /// 初始要放入分數容器內的值，各遊戲分數分配的方式不同
    /// </summary>
    protected override void InitScoreToContainer()
    {
        _nGetNum = GetParam1();
        if (_nGetNum < 0)
        {
            _nGetNum = 0;
        }
        else if (_nGetNum > 5)
        {
            _nGetNum = 5;
        }

        int totalScore = GetTotalScore();
        float subScore = 0;

        // Divides by the chosen entry's ratio so that entry lands back near the total; with 5 hits
        // the ratio is 1 and subScore equals the total.
        switch (_nGetNum)
        {
            case 0:
                subScore = totalScore / 0.40f;
                break;
            case 1:
                subScore = totalScore / 0.55f;
                break;
            case 2:
                subScore = totalScore / 0.65f;
                break;
            case 3:
                subScore = totalScore / 0.75f;
                break;
            case 4:
                subScore = totalScore / 0.85f;
                break;
            case 5:
                subScore = totalScore / 1.00f;
                break;
        }

        // 由於 ceil floor 的計算 會造成結果不正確
        int newSubScore = Mathf.FloorToInt(subScore / 10) * 10;

        // newSubScore above is subScore floored to a multiple of 10, and each entry is its share
        // floored to a multiple of 10. A total of 130 with 5 hits gives 50, 70, 80, 90, 110, 130,
        // while a total of 125 gives a top entry of 120.
        _vnScoreList = new int[6];

        _vnScoreList[0] = Mathf.FloorToInt((newSubScore * 0.40f) * 0.1f) * 10;
        _vnScoreList[1] = Mathf.FloorToInt((newSubScore * 0.55f) * 0.1f) * 10;
        _vnScoreList[2] = Mathf.FloorToInt((newSubScore * 0.65f) * 0.1f) * 10;
        _vnScoreList[3] = Mathf.FloorToInt((newSubScore * 0.75f) * 0.1f) * 10;
        _vnScoreList[4] = Mathf.FloorToInt((newSubScore * 0.85f) * 0.1f) * 10;
        _vnScoreList[5] = Mathf.FloorToInt((newSubScore * 1.00f) * 0.1f) * 10;

        // The earned score is the table entry for the hit count, which the flooring can leave
        // below the total.
        _nGetScore = _vnScoreList[_nGetNum];
    }

    /// <summary>
    /// 功用:各小遊戲背景內容不同
    /// 設置信封內含的金額及顯示用的數字
    /// </summary>
    /// <param name="vbSelection">數字顯示的陣列，陣列長度為容器數量變化，若裡面都是false就表示全部呈現0</param>
    /// <param name="nSelectNum">選擇的容器數量，陣列裡面有幾個true</param>
    /// <param name="nShowNum">數字顯示的陣列的長度</param>
    /// <returns>回傳 數字顯示的陣列 = vResultNumber </returns>
    public int[] SetSelection(
        bool[] vbSelection,
        int nSelectNum,
        int nShowNum)
    {
        if (vbSelection == null)
        {
            return null;
        }

        // Clamping writes back to _nGetNum, so GetNum reports at most nSelectNum after this call.
        if (_nGetNum < 0)
        {
            _nGetNum = 0;
        }
        else if (_nGetNum > nSelectNum)
        {
            _nGetNum = nSelectNum;
        }

        // nSelectNum must equal the number of true entries, because selectList and nullList are
        // sized from it.
        int arrayLength = vbSelection.Length;
        int diff = arrayLength - nSelectNum;

        int[] selectList = new int[nSelectNum];
        int[] nullList = new int[diff];

        int i = 0;

        int selectIndex = 0;
        int nullIndex = 0;
        for (i = 0; i < arrayLength; i++)
        {
            if (vbSelection[i]) //顯示數值
            {
                selectList[selectIndex] = i;
                selectIndex++;
            }
            else  //顯示0
            {
                nullList[nullIndex] = i;
                nullIndex++;
            }
        }

        //添加array打亂
        ShuffleArrayInt(selectList);
        ShuffleArrayInt(nullList);

        _vnResultNumber = new int[nShowNum];

        // The result holds container indexes: the first _nGetNum are random value-showing ones and
        // the rest random zero-showing ones, so nShowNum - _nGetNum must not exceed the number of
        // false entries. Marks T,F,T,F,F,T with 3 selected, 4 shown and 2 hits give two of 0, 2, 5
        // and two of 1, 3, 4.
        for (i = 0; i < _nGetNum; i++)
        {
            _vnResultNumber[i] = selectList[i];
        }

        int arrayNullIndex = 0;
        for (i = _nGetNum; i < nShowNum; i++)
        {
            _vnResultNumber[i] = nullList[arrayNullIndex];
            arrayNullIndex++;
        }

        // Mixes value and zero indexes so the hits are not grouped at the front; the stored array
        // itself is returned.
        ShuffleArrayInt(_vnResultNumber);

        return _vnResultNumber;
    }

    public int GetPlayScore()
    {
        return _nGetScore;
    }
}
#endregion
