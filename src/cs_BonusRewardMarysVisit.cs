/*
 * Precomputes a food-delivery bonus. initGameScore, run from the constructor, picks the number of
 * foods from the story number, splits the base total into step scores and queues which food cells
 * are served. A caller then calls GetFood until it returns true and draws scores with GetFoodScore
 * until IsGetFoodFinish is true. In story 4 the visit succeeds and an extra end score is kept for
 * GetWinScore. reset clears the score array and lists, so initGameScore must run again before the
 * score getters are used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



// 小魔女出門去 :
// 1.走路位置
// 2.成功次數跟得分

public class cs_BonusRewardMarysVisit : cs_BonusRewardBase
{
    private int m_nGamePlay;

    //------------------------
    private int m_nScoreCount;
    //---------------

    private bool m_bIsVisitSuccess;
    private bool m_bIsVisit;

    private int m_nScoreIndex;

    private int m_nTotalScore;     //totalpay
    private int m_nVisitSuccessScore; //ffff = ffff以外的到家獎勵 

    private int[] m_naryScores;

    private Queue<int> m_queFood; //連續吃幾格
    private List<int> m_lstStop; //會停留在哪一食物格

    public cs_BonusRewardMarysVisit(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_nGamePlay = gamePlay;
        initGameScore();
    }

    /// <summary>
    /// While foods are still queued, each call dequeues one cell and returns false. It also records
    /// that cell and its partner five apart as possible stops: food 7 adds 7 and 2, and food 3 adds
    /// 3 and 8. Once the queue is empty, the call returns true with a random cell from the stop
    /// list, which holds 0 and 5 from CreateFoodList plus every served pair.
    /// </summary>
    public bool GetFood(out int food_idx)
    {
        food_idx = 0;

        //配送食物
        if (m_queFood != null && m_queFood.Count > 0)
        {
            food_idx = m_queFood.Dequeue();
            if (food_idx < 5)
            {
                m_lstStop.Add(food_idx);
                m_lstStop.Add(food_idx + 5);
            }
            else
            {
                m_lstStop.Add(food_idx);
                m_lstStop.Add(food_idx % 5);
            }
            return false;
        }

        //等待時沒安置食物出門了
        if (m_lstStop != null && m_lstStop.Count > 0)
        {
            food_idx = m_lstStop[Random.Range(0, m_lstStop.Count)];
        }

        return true;
    }

    //顯示倍率
    public int GetFoodScore()
    {
        // The index only moves forward, so each score is handed out once and later calls get 0.
        if (m_nScoreIndex < m_naryScores.Length)
        {
            return m_naryScores[m_nScoreIndex++];
        }

        return 0;
    }

    //End meter 的分數
    public int GetWinScore()
    {
        return m_nVisitSuccessScore;
    }

    /// <summary>
    /// 最大分數品項數
    /// </summary>
    /// <returns>最大品項數</returns>
    public int MAX_SCORE()
    {
        return m_nScoreCount;
    }

    /// <summary>
    /// 真的有收到食物嗎
    /// </summary>
    /// <returns>回傳收到食物結果</returns>
    public bool IsVisit
    {
        get
        {
            return m_bIsVisit;
        }
    }

    /// <summary>
    /// 送食物贏了嗎，要不要跳大賽
    /// </summary>
    /// <returns>配送食物成功並可進入大賽</returns>
    public bool IsVisitSuccess
    {
        get
        {
            return m_bIsVisitSuccess;
        }
    }

    public bool IsGetFoodFinish()
    {
        return m_nScoreIndex >= m_naryScores.Length;
    }

    //---------

    public void initGameScore()
    {
        int nGetFoodCount = 0;
        switch (m_nGamePlay) //story
        {
            case 1:
            // Any unlisted story, including 0 after reset, falls back to one food.
            default:
                nGetFoodCount = 1;
                // In every case the score count is one more than the food count, and the extra
                // entry is the score for getting home.
                m_nScoreCount = 1 + nGetFoodCount; //到家一定有一個分數
                m_bIsVisit = false;         //沒有成功
                m_bIsVisitSuccess = false;  //沒有成功
                break;
            case 2:
                nGetFoodCount = 2;
                m_nScoreCount = 1 + nGetFoodCount;
                m_bIsVisit = false;         //沒有成功
                m_bIsVisitSuccess = false;  //沒有成功
                break;
            case 3:
                nGetFoodCount = 3;
                m_nScoreCount = 1 + nGetFoodCount;
                m_bIsVisit = false;         //沒有成功
                m_bIsVisitSuccess = false;  //沒有成功
                break;
            case 4:
                nGetFoodCount = 4;
                m_nScoreCount = 1 + nGetFoodCount;
                m_bIsVisit = true;          //有成功
                m_bIsVisitSuccess = true;   //有成功 
                break;
        }

        int[] totalScore;

        this.m_naryScores = new int[this.m_nScoreCount];


        // On success the total is split into two more parts than there are scores, and the last
        // two parts are summed into the end score. Example: story 4 with a total of 1400 gives 7
        // parts of about 200; the first 5 become step scores, and the last two, with the
        // remainder, make the win score.
        if (this.m_bIsVisitSuccess)
        {
            totalScore = new int[this.m_nScoreCount + 2];
            this.AutoScoreDiv2(this.m_nScoreCount + 2, totalScore, 30, this.GetTotalScore());

            for (int i = 0; i < this.m_nScoreCount; ++i)
            {
                this.m_naryScores[i] = totalScore[i];
            }
            int s_Length = totalScore.Length;
            m_nVisitSuccessScore = totalScore[s_Length - 2] + totalScore[s_Length - 1];
        }
        else
        {
            totalScore = new int[this.m_nScoreCount];
            // Without success the whole total is spread over the step scores alone and the end
            // score is 0.
            this.AutoScoreDiv2(this.m_nScoreCount, totalScore, 30, this.GetTotalScore());

            for (int i = 0; i < this.m_nScoreCount; ++i)
            {
                this.m_naryScores[i] = totalScore[i];
            }
            m_nVisitSuccessScore = 0;
        }
        CreateFoodList(nGetFoodCount);
    }

    //食物數
    public void CreateFoodList(int count)
    {
        // Only four base cells exist, so count must stay at 4 or below; the stories above ask for
        // 1 to 4.
        int[] indexs = new int[] { 1, 2, 3, 4 };
        RandomShuffleArrayIntByIndex(indexs, 0, 3);

        m_queFood = new Queue<int>();
        for (int i = 0; i < count; i++)
        {
            // Random.Range(0, 2) returns 0 or 1, so a base cell 1–4 either stays in the first row
            // or moves to the second row as cell 6–9.
            int food_idx = indexs[i] + Random.Range(0, 2) * 5;
            m_queFood.Enqueue(food_idx);
        }

        m_lstStop = new List<int>();
        // Cells 0 and 5 are possible stops even before any food is served.
        m_lstStop.Add(0);
        m_lstStop.Add(5);
    }

    public void reset()
    {
        m_nGamePlay = 0;

        //------------------------
        m_nScoreCount = 0;
        //---------------

        m_bIsVisitSuccess = false;
        m_bIsVisit = false;

        m_nScoreIndex = 0;

        m_nTotalScore = 0;     //totalpay
        m_nVisitSuccessScore = 0; //ffff = ffff以外的到家獎勵 

        m_naryScores = null;

        m_queFood = null; //連續吃幾格
        m_lstStop = null; //會停留在哪一食物格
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
        // This is the same neighbour-cancelling split: the offsets between consecutive parts
        // cancel, the parts sum to nDivTimes times the integer average, and nScore % nDivTimes
        // goes onto the last element. Here the arrays passed are exactly nDivTimes long.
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
