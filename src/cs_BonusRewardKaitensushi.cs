/*
 * Plans a sushi-grabbing bonus round at construction by deciding which grabs succeed and spreading
 * the base total score over the successful ones. The play mode indexes three seven-entry tables,
 * so it must be 0 to 6. _InitialGetSushiList has to run first, because _InitialSushiScore sizes
 * and maps its arrays from the hit/miss list and the updated success count.
 */
using UnityEngine;

public class cs_BonusRewardKaitensushi : cs_BonusRewardBase {
    private int m_nGamePlay;
	private int m_SuccessNumber;
	private int m_FaildNumber;
	private int m_TotalGetFoodNumber;
	private int[] m_GetSushiList;
	private int m_TotalGameScore;
	private int[] m_ScoresList;
    private int m_FinalReservedScore;
    private int[] m_MinSuccessData = new int[] { 0, 2, 2, 3, 4, 4, 4 };
	private int[] m_MaxSuccessData = new int[] { 0, 3, 4, 4, 4, 4, 4 };
	private int[] m_FaildData = new int[] { 0, 2, 2, 2, 1, 2, 0 };

	public cs_BonusRewardKaitensushi (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
		m_nGamePlay = gamePlay;
		m_TotalGameScore = GetTotalScore ();
		_InitialGetSushiList ();
		_InitialSushiScore ();
	}

    public int GetFinalReservedScore() {
        return m_FinalReservedScore;
    }

    public int[] GetSushiResult () {
		return m_GetSushiList;
	}

	public int[] GetScore () {
		return m_ScoresList;
	}

	private void _InitialGetSushiList () {
		// Random.Range with int bounds excludes the maximum, hence the +1 to make the table
		// maximum reachable.
		m_SuccessNumber = Random.Range (m_MinSuccessData[m_nGamePlay], (m_MaxSuccessData[m_nGamePlay]+1));
		m_FaildNumber = m_FaildData [m_nGamePlay]; 
		m_TotalGetFoodNumber = m_SuccessNumber + m_FaildNumber + 1;

		m_GetSushiList = new int[m_TotalGetFoodNumber];
		for (int n = 0; n < m_TotalGetFoodNumber - 1; ++n) { //最後一個獎勵另外決定, 故到-1個
			if (n < m_SuccessNumber) {
				m_GetSushiList [n] = 1;
			} else {
				m_GetSushiList [n] = 0;
			}
		}

		// Modes 4 to 6 force the extra final grab to succeed and lower modes force it to fail.
		// Example: mode 4 draws exactly 4 successes and 1 failure, giving [1,1,1,1,0,1] and a
		// success count of 5.
		if (m_nGamePlay > 3) { //有拿到壽司
			m_GetSushiList [m_TotalGetFoodNumber - 1] = 1; //最後一個獎勵一定要拿到1個壽司
			m_SuccessNumber = m_SuccessNumber + 1;
		} else { 
			m_GetSushiList [m_TotalGetFoodNumber - 1] = 0; 
			m_FaildNumber = m_FaildNumber + 1;
		}
		// The range passed stops at the second-to-last slot, so the fixed final grab stays out of
		// the shuffle.
		RandomShuffleArrayIntByIndex (m_GetSushiList, 0, m_TotalGetFoodNumber - 2);
	}

	private void _InitialSushiScore () {
		int[] tempList = new int[m_SuccessNumber];
		m_ScoresList = new int[m_TotalGetFoodNumber];
		int m_SuccessListIndex = 0;
		int m_ScoreForInitial = 0;

        if (m_nGamePlay > 3) {
            // When the final grab succeeds, 15 percent is held back (150 of 1000) and the
            // remaining 850 is split among the successes.
            m_FinalReservedScore = (int)(m_TotalGameScore * 0.15f);
            m_ScoreForInitial = (m_TotalGameScore - m_FinalReservedScore);
        }
        else {
            m_FinalReservedScore = 0;
            m_ScoreForInitial = m_TotalGameScore;
        }
		AutoScoreDiv2 (m_SuccessNumber, tempList, 30, m_ScoreForInitial, false);

		// Split scores are handed out in order to the slots marked 1, and failed slots score 0.
		for (int i = 0; i < m_TotalGetFoodNumber; ++i) {
			if (m_GetSushiList [i] == 1) {
				m_ScoresList [i] = tempList [m_SuccessListIndex];
				m_SuccessListIndex += 1;
			} else {
				m_ScoresList [i] = 0;
			}
		}
	}

	public void reset () {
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
    private void AutoScoreDiv2(int nDivTimes, int[] aryScores, int nRatePercent, int nScore, bool ignoreModNum = false) {
        // Every part but the last gets a random -30 to +30 percent offset of the integer average,
        // and the next part subtracts that offset, so the parts sum to nDivTimes times the
        // average. The remainder then goes onto the last element. Example: 1000 over 3 gives
        // average 333; offsets 33 and -66 yield 366, 234 and 399, and the remainder 1 makes 400.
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
