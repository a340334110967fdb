/*
 * Builds a two-value score list for a bonus round when the object is constructed. Slot 0 is always
 * the total score from the base class. Slot 1 is that total moved up or down by a random 30–49
 * percent, and play mode 1 or 2 decides which way. Nothing is recomputed after construction;
 * callers read the pair through GetScore and the mode through GetGamePlay.
 */
using UnityEngine;

public class cs_BonusRewardJinpingmei : cs_BonusRewardBase
{
    private int m_nGamePlay;
    private int m_TotalGameScore;
    private int[] m_ScoresList;
    private int MaxScoreRatePercent = 30;
    private int MinScoreRatePercent = 50; //實測沒有超過50
    private int m_ScoreNumber = 2;

    public cs_BonusRewardJinpingmei(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_nGamePlay = gamePlay;
        // The total has to be read before _InitialGetScore runs, because both slots are derived
        // from it.
        m_TotalGameScore = GetTotalScore();
        _InitialGetScore();
    }

	public int[] GetScore()
	{
        return m_ScoresList;
    }

    public int GetGamePlay()
    {
        return m_nGamePlay;
    }

    //----------------------
    private void _InitialGetScore()
    {
        m_ScoresList = new int[m_ScoreNumber]; // 誰才是大運: 贏了2隻預告隻數
        m_ScoresList[0] = m_TotalGameScore;        //第一個一定是總分. 

        // Random.Range with int bounds excludes the upper bound, so the factor is 30 to 49
        // percent. Example: a total of 1000 with a draw of 40 gives AddScore 400, so mode 1 yields
        // 1400 and mode 2 yields 600.
        int AddScore = (int)(m_TotalGameScore * Random.Range(MaxScoreRatePercent, MinScoreRatePercent) * 0.01f);
        if (m_nGamePlay == 1) //靠夭，反轉押注
        {
            m_ScoresList[1] = (m_TotalGameScore + AddScore);
        }
        else if (m_nGamePlay == 2)
        {
            m_ScoresList[1] = (m_TotalGameScore - AddScore);
        }
        else
        {
            // Any other mode leaves slot 1 at its default of 0.
            Debug.LogError("BonusGame GamePlay Error!");
        }
    }

    public void reset()
    {
        // Only the mode is cleared; the score list built in the constructor keeps its values.
        this.m_nGamePlay = 0;
    }

    /// <summary>
    /// 自動模擬分數，回給玩家的分數拆成ndivtimes份
    /// </summary>
    /// <param name="nDivTimes">拆成幾次</param>
    /// <param name="aryScores">拆出來的分數回傳陣列</param>
    /// <param name="nRatePercent">拆的%數</param>
    /// <param name="nScore">回傳玩家分數</param>
    /// <param name="ignoreModNum">餘數是否要拆到分數中 默認拆</param>
    private void AutoScoreDiv2(int nDivTimes, int[] aryScores, int nRatePercent, int nScore, bool ignoreModNum = false)
    {
        int nAvg = nScore / nDivTimes; //平均，用於以下公式計算
        int i;
        int nScoreLast = 0; //紀錄上回分數
        int nScoreNow = 0; //存取新分數
        int TotalGivingScore = 0; //新生分數加起來總和
        //--------------固定Data
        for (i = 0; i < nDivTimes; ++i)
        {
            nScoreNow = 0;
            if (i != nDivTimes - 1)
            {
                // 介於 -nRatePercent ~ nRatePercent 間，且含nRatePercent
                nScoreNow = (int)(nAvg * Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
            }

            aryScores[i] = nAvg + nScoreNow - nScoreLast;
            nScoreLast = nScoreNow;
            TotalGivingScore += aryScores[i];
        }
        //-----------------隨機Data
        for (i = nDivTimes; i < aryScores.Length; ++i)
        {
            nScoreNow = (int)(nAvg * Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
            aryScores[i] = nAvg + nScoreNow;
            TotalGivingScore += aryScores[i];
        }

        int nModNum = nScore % nDivTimes;
        if (nModNum > 0 && !ignoreModNum && aryScores.Length > 0)
        {
            //多的加在最後
            aryScores[aryScores.Length - 1] += nModNum;
        }
    }
}
