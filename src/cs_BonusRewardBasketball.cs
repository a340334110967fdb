/*
 * Builds the outcome of five basketball shots: gamePlay sets how many go in, a shuffle decides
 * which ones, and the total score is split over the made shots. Everything is built in the
 * constructor body, after the base constructor, because this class does not override
 * InitScoreToContainer. _InitialBallList must run before _InitialBallScore, which sizes its split
 * from m_GetScoreCount and reads m_BallArray. GetBallResult and GetScore hand out the arrays
 * themselves.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:籃球小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardBasketball : cs_BonusRewardBase
{
    #region private variable
    static int BASKETBALL_NUMBER = 5;
    private int[] m_BallArray = new int[BASKETBALL_NUMBER];
    private int[] m_ScoresArray = new int[BASKETBALL_NUMBER];
    private int m_nGamePlay;
    private int m_GetScoreCount;
    private int m_nVisitSuccessScore;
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
    public cs_BonusRewardBasketball(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_nGamePlay = gamePlay;
        _InitialBallList();
        _InitialBallScore();
        // Kept so GetWinScore returns the total as it stood at construction.
        m_nVisitSuccessScore = GetTotalScore();
    }

    /// <summary>
    /// 取得總得分
    /// </summary>
    /// <returns></returns>
    public int GetWinScore()
    {
        return m_nVisitSuccessScore;
    }

    public int[] GetBallResult()
    {
        return m_BallArray;
    }

    public int[] GetScore()
    {
        return m_ScoresArray;
    }

    /// <summary>
    /// 投籃結果初始化
    /// </summary>
    private void _InitialBallList()
    {
        //得分次數
        m_GetScoreCount = m_nGamePlay;

        // Marks the first gamePlay shots as made (1) and the rest as missed (0); a gamePlay of 5
        // or more makes all five.
        for (int ball_index = 0; ball_index < BASKETBALL_NUMBER; ball_index++)
        {
            if (ball_index < m_GetScoreCount)
            {
                m_BallArray[ball_index] = 1;
            }
            else
            {
                m_BallArray[ball_index] = 0;
            }
        }
        // Shuffles indexes 0 through 4 inclusive, which is the whole array.
        RandomShuffleArrayIntByIndex(m_BallArray, 0, 4);
    }

    /// <summary>
    /// 投籃得分數初始化
    /// </summary>
    private void _InitialBallScore()
    {
        // m_GetScoreCount must be positive, because AutoScoreDiv2 divides by it.
        int[] scores = new int[m_GetScoreCount];
        int index = 0;
        AutoScoreDiv2(m_GetScoreCount, scores, 30, GetTotalScore());
        //依據投籃結果 對應得分發放
        for (int ball_index = 0; ball_index < BASKETBALL_NUMBER; ball_index++)
        {
            // Made shots take the split scores in array order; missed shots score 0.
            if (m_BallArray[ball_index] == 1)
            {
                m_ScoresArray[ball_index] = scores[index];
                index++;
            }
            else
            {
                m_ScoresArray[ball_index] = 0;
            }
        }
    }

    public void reset()
    {
        // Clears only the counters; the result and score arrays keep their values.
        m_nGamePlay = 0;
        m_GetScoreCount = 0;
    }

    /// <summary>
    /// 自動拆分分数（固定球速）
    /// </summary>
    /// <param name="nDivTimes"></param>
    /// <param name="aryScores"></param>
    /// <param name="nScore"></param>
    private void AutoScoreDiv2(int nDivTimes, int[] aryScores, int nRatePercent, int nScore, bool ignoreModNum = false)
    {
        // Each of the first nDivTimes values is the average, plus its own random offset of up to
        // ±nRatePercent%, minus the previous value's offset. The last value has no offset, so the
        // offsets cancel and these values sum to nDivTimes * avgScore; with 30%, each lies between
        // 40% and 160% of the average.
        int avgScore = nScore / nDivTimes;
        int i;
        int divValue = 0;//当前球的数值
        int preDivValue = 0;//前一个球的数值
        int totalValue = 0;//检验是否= nScore
        for (i = 0; i < nDivTimes; i++)
        {
            //前随机球
            divValue = 0;
            if (i != nDivTimes - 1)
            {
                divValue = (int)(avgScore * Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
            }
            aryScores[i] = avgScore + divValue - preDivValue;
            preDivValue = divValue;
            totalValue += aryScores[i];
        }
        //设置后面所有空的球（添加一些随机）
        for (i = nDivTimes; i < aryScores.Length; i++)
        {
            divValue = (int)(avgScore * Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
            aryScores[i] = avgScore + divValue;
            totalValue += aryScores[i];
        }
        //多余分数添加到最后一个球
        int remain = nScore % nDivTimes;
        // Adds the division remainder to the last element. 103 over 3 averages 34; offsets might
        // give 40, 25, 37, and the remainder of 1 makes the last 38, totalling 103.
        if (remain > 0 && !ignoreModNum && aryScores.Length > 0)
        {
            aryScores[aryScores.Length - 1] += remain;
        }
    }
}
