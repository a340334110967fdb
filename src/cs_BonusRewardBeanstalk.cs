/*
 * Plans the beanstalk mini-game: a random number of beans, each with a score, plus an optional
 * clear bonus. The constructor body runs after the base constructor, stores gamePlay and calls
 * initGameScore. initGameScore uses gamePlay to pick the bean count range and whether a bonus is
 * won, sets the bonus aside and splits the rest over the beans. During play, each read of
 * getBeanScore hands out the next bean's score, and leftBeanCount and checkGameScoreCanGoNextStep
 * report progress through the same index. After reset, scores is null, so initGameScore must run
 * again before the bean members are read.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2018/04/11
/// 功用:魔豆種子小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardBeanstalk : cs_BonusRewardBase
{

    private int m_gamePlay;
    private int bean_count;         //種子數量
    private bool win;               //玩家是否贏取額外獎勵

    private int bean_idx = 0;
    private int bean_total_score;   //遊戲後台回傳獎勵的分數
    private int bean_clear_score;   //过关得到的额外分数
    private int[] scores;

    /// <summary>
    /// Reading this property advances bean_idx, so every read consumes a bean. Once all beans are
    /// read it returns 0 and leaves the index unchanged.
    /// </summary>
    public int getBeanScore
    {
        get
        {
            if (bean_idx < scores.Length)
            {
                return scores[bean_idx++];
            }
            return 0;
        }
    }

    public int getWinScore
    {
        get
        {
            return bean_clear_score;
        }
    }

    /// <summary>
    /// True once every bean score has been read through getBeanScore.
    /// </summary>
    public bool checkGameScoreCanGoNextStep()
    {
        if (bean_idx >= scores.Length)
            return true;
        return false;
    }

    public int MAX_SCORE()
    {
        return bean_count;
    }

    #region private variable
    public cs_BonusRewardBeanstalk(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_gamePlay = gamePlay;

        initGameScore();
    }

    /// <summary>
    /// Always overwritten by the switch in initGameScore, whose default covers every gamePlay
    /// value.
    /// </summary>
    int bean_min_count = 3;
    int bean_max_count = 5;

    public void initGameScore()
    {
        // gamePlay 1, any unlisted value, and 0 after reset all use 6 to 10 beans with no bonus;
        // only 4 to 6 win the bonus. The count drawn below adds 1 to the maximum because
        // Random.Range with ints excludes its upper bound.
        switch (m_gamePlay)
        {
            case 1:
            default:
                bean_min_count = 6;
                bean_max_count = 10;
                win = false;
                break;
            case 2:
                bean_min_count = 7;
                bean_max_count = 11;
                win = false;
                break;
            case 3:
                bean_min_count = 8;
                bean_max_count = 12;
                win = false;
                break;
            case 4:
                bean_min_count = 9;
                bean_max_count = 13;
                win = true;
                break;
            case 5:
                bean_min_count = 10;
                bean_max_count = 13;
                win = true;
                break;
            case 6:
                bean_min_count = 12;
                bean_max_count = 15;
                win = true;
                break;
        }

        //要單次結算,
        bean_count = Random.Range(bean_min_count, bean_max_count + 1);

        scores = new int[bean_count];
        if (win)
        {
            int nDivMin = 2;
            int nDivMax = 4;
            int nRandom = Random.Range(nDivMin, nDivMax + 1);

            // The bonus is the total divided by 2, 3 or 4, and the beans share the rest: a total
            // of 120 with divisor 3 gives a bonus of 40 and 80 for the beans. Without a win,
            // bean_clear_score keeps its current value.
            bean_clear_score = this.GetTotalScore() / nRandom;
            bean_total_score = this.GetTotalScore() - bean_clear_score;
        }
        else
        {
            bean_total_score = this.GetTotalScore();
        }

        // scores has exactly bean_count entries, so the bean scores sum to exactly
        // bean_total_score.
        AutoScoreDiv2(bean_count, this.scores, 30, bean_total_score);
    }

    public int leftBeanCount()
    {
        return bean_count - bean_idx;
    }

    public void reset()
    {
        win = false;
        m_gamePlay = 0;

        bean_idx = 0;
        bean_total_score = 0;
        bean_clear_score = 0;

        scores = null;
    }
    #endregion
    #region private function

    /// <summary>
    /// 自動拆分分数（固定球速）
    /// </summary>
    /// <param name="nDivTimes"></param>
    /// <param name="aryScores"></param>
    /// <param name="nScore"></param>
    private void AutoScoreDiv2(int nDivTimes, int[] aryScores, int nRatePercent, int nScore, bool ignoreModNum = false)
    {
        // Same split as in the basketball game: each value's offset is cancelled in the next value
        // and the remainder goes to the last element. With 80 over 6 beans, the average is 13 and
        // the last bean gets 2 extra.
        int avgScore = nScore / nDivTimes;
        int i;
        int divValue = 0;//当前球的数值
        int preDivValue = 0;//前一个球的数值
        int totalValue = 0;//检验是否 = nScore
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
        if (remain > 0 && !ignoreModNum && aryScores.Length > 0)
        {
            aryScores[aryScores.Length - 1] += remain;
        }
    }
    #endregion
}
