/*
 * Decides which cat party catch rounds succeed and splits the total score over the successful
 * ones. During base construction, InitScoreToContainer first marks the failed rounds from param1
 * and param2. It then fills _scoreContainer with one entry per round, using 0 for failures.
 * IsSuccess and GetScore read these per round, with range checks.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:貓咪派對小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardCatsParty : cs_BonusRewardBase
{
    #region private variable
    public int _totalRound = 0;
    private bool[] _catchSuccess = null;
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
    public cs_BonusRewardCatsParty(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }

    /// <summary>
    /// 功用:start
    /// </summary>
    void Start()
    {
    }

    #region
    /// <summary>
    /// 功用:依據遊戲後台送的參數實作各小遊戲獎勵內容
    /// 初始要放入分數容器內的值，各遊戲分數分配的方式不同
    /// 判斷接到魚的狀態並設置分數列表
    /// </summary>
    protected override void InitScoreToContainer()
    {
        SetResoultValue();
        SetScoreList();
    }

    /// <summary>
    /// 依伺服器的 param 判斷 接到魚的狀態
    /// </summary>
    private void SetResoultValue()
    {
        // param2 is both the number of rounds and the 1-based last round, which always fails.
        // param1 is the 1-based first failed round, and a third failure is drawn between the two.
        _totalRound = GetParam2();
        _catchSuccess = new bool[_totalRound];

        int fastFish = GetParam1();
        int finalFish = GetParam2();
        // Random.Range with ints excludes its maximum, so middleFish falls in param1 + 1 to param2
        // - 1. Keeping param1 + 1 < param2 makes the three failures distinct, matching the
        // _totalRound - 3 scores SetScoreList builds. With 2 and 8, rounds 2, one of 3 to 7, and 8
        // fail.
        int middleFish = Random.Range(fastFish + 1, finalFish);

        for (int i = 0; i < _totalRound; i++)
        {
            _catchSuccess[i] = true;
        }
        _catchSuccess[fastFish - 1] = false;
        _catchSuccess[middleFish - 1] = false;
        _catchSuccess[finalFish - 1] = false;
    }

    /// <summary>
    /// 設置分數列表
    /// </summary>
    private void SetScoreList()
    {
        int nSuccessTimes = _totalRound - 3;
        int nDiffAvgValue = 45;

        int[] nSuccessScores = new int[nSuccessTimes];

        // Average per successful round, by integer division. Each offset of up to ±45% is
        // cancelled by the next round and the last round has none, so the values sum to about
        // nSuccessTimes * aveOnce, each between roughly 10% and 190% of it.
        int aveOnce = this.GetTotalScore() / nSuccessTimes;
        int i;
        float divValue = 0.0f;
        float preDivValue = 0.0f;

        for (i = 0; i < nSuccessTimes; i++)
        {
            divValue = 0;
            if (i != nSuccessTimes - 1)
            {
                divValue = aveOnce * RandomIntBy(-nDiffAvgValue, nDiffAvgValue) * 0.01f;
            }

            nSuccessScores[i] = (int)(aveOnce + divValue - preDivValue);
            preDivValue = divValue;
        }
        for (i = nSuccessTimes; i < nSuccessScores.Length; i++)
        {
            divValue = aveOnce + RandomIntBy(-nDiffAvgValue, nDiffAvgValue) * 0.01f;
            nSuccessScores[i] = (int)(aveOnce + divValue);
        }

        // Successful rounds take the split values in order and failed rounds get 0, so the
        // container holds one entry per round.
        int countCatchSuccess = 0;
        for (i = 0; i < _totalRound; i++)
        {
            if (_catchSuccess[i])
            {
                _scoreContainer.Add(nSuccessScores[countCatchSuccess++]);
            }
            else
            {
                _scoreContainer.Add(0);
            }
        }
    }

    /// <summary>
    /// 功用:判斷接到魚的狀態
    /// </summary>
    /// <param name="index">第n關</param>
    /// <returns>成功or失敗</returns>
    public bool IsSuccess(
        int index)
    {
        if (index >= 0 && index < _totalRound)
        {
            return _catchSuccess[index];
        }
        return false;
    }

    /// <summary>
    /// 功用:取得分數
    /// </summary>
    /// <param name="index">第n關</param>
    /// <returns>第n關的分數</returns>
    public int GetScore(
        int index)
    {
        if (index >= 0 && index < _totalRound)
        {
            return _scoreContainer[index];
        }
        return 0;
    }
    #endregion
}
