/*
 * Builds the space wars bonus result while the object is constructed: a score for each ship and a
 * sequence of hit ships. _InitialPeopleScore gives the player's ship, index gamePlay - 1, exactly
 * the total and spreads the other ships around it in 7% steps. _InitialHitShipArray draws 3 to 11
 * hits in which only the player's ship appears three times. Both methods read m_nGamePlay, which
 * must be 1 to 5 for the mapping lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardSpaceWars : cs_BonusRewardBase {
    public class ShipID
    {
        public int m_ShipID = 0;

        public ShipID(int ID)
        {
            m_ShipID = ID;
        }
    }

    static int SHIP_NUMBER = 5;
    static int MAX_NUMBER = 3;
    //*****************************************
    int m_nGamePlay = 0;
    int m_nTotalScore = 0;
    
    int[] m_HitShipArray;
    int[] m_ScoresArray = new int[SHIP_NUMBER];
    //(Key)OriginalShipID : (Value)MappingShipID
    //Example:
    //    OriginalShipID = 1, MappingShipID = 2
    //    It means Original Ship's id is "1"
    //    But, the ship's id is "2" in the mapping table
    Dictionary<int, int> m_ShipMapping = new Dictionary<int, int>();

    //****************************************

    public cs_BonusRewardSpaceWars(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_nGamePlay = gamePlay;

        _InitialPeopleScore();
        _InitialHitShipArray();

        m_nTotalScore = GetTotalScore();
    }

    /// <summary>
    /// Result data for Calculation and Presentation
    /// </summary>
    /// <returns></returns>
    public int[] GetHitShipResult()
    {
        return m_HitShipArray;
    }

    public int[] GetPeopleScore()
    {
        return m_ScoresArray;
    }

    public int GetPeopleIndex()
    {
        return m_nGamePlay - 1;
    }

    /// <summary>
    /// Auto generate total number of rocket squadron   - 
    /// </summary>
    /// <param name="_RandomRate"> 1~100 random rate for getting the ratio of generating total number </param>
    /// <returns></returns>
    int GetTotalNum(int _RandomRate)
    {
        // The weights add up to 100, so any draw from 1 to 100 lands in a bucket. Example: a draw
        // of 5 passes the weights 1 and 3, then stops at 7 with index 2, which gives 5 ships.
        int[] _Rate = new int[9] { 1, 3, 7, 11, 15, 19, 17, 15, 12 };
        {
            for (int index = 0; index < _Rate.Length; index++)
            {
                int ncurrentRate = _RandomRate - _Rate[index];
                if (ncurrentRate <= 0)
                    return MAX_NUMBER + index;
                else
                    _RandomRate -= _Rate[index];
            }
        }
        Debug.LogWarning("Rate error!");
        return MAX_NUMBER;
    }
    /// <summary>
    /// 初始中奖飞船数组
    /// 有随机决定
    /// 总数的话由比率算出，共九种情况随机变化
    /// 从第1种3个相同的飞船逐层递增
    /// </summary>
    private void _InitialHitShipArray()
    {
        List<ShipID> listShip1 = new List<ShipID>();    //A
        int nShipCount = 0;

        //**********************************************
        //***get a random total number (ex:3~11) *******
        int _RandomRate = UnityEngine.Random.Range(0, 100) + 1;
        int _TotalNum = GetTotalNum(_RandomRate);
        Debug.Log(_TotalNum);

        m_HitShipArray = new int[_TotalNum];

        // Two copies each of ship IDs 0 to 3 make eight entries. At most 8 draws are taken, so
        // none of these IDs can get a third hit.
        for (int i = 0; i < SHIP_NUMBER - 1; i++)
        {
            for (int j = 0; j < MAX_NUMBER - 1; j++)
            {
                listShip1.Add(new ShipID(i));
            }
        }

        int nIndex;
        for (int i = 0; i < _TotalNum - MAX_NUMBER; i++)
        {
            nIndex = UnityEngine.Random.Range(0, listShip1.Count - 0);
            ShipID NewShip = listShip1.ToArray()[nIndex];
            m_HitShipArray[nShipCount++] = NewShip.m_ShipID;
            // Remove matches by reference, so it takes out the exact object that was drawn even
            // though IDs repeat.
            listShip1.Remove(NewShip);
        }
        for (int j = 0; j < MAX_NUMBER; j++)
        {
            // All three guaranteed hits use ID 4 before the remapping.
            m_HitShipArray[nShipCount++] = SHIP_NUMBER - 1;
        }

        //***** mapping ship number *********
        for (int i = 0; i < SHIP_NUMBER; i++)
        {
            m_ShipMapping[i] = i;
        }
        // Swaps the player's index with 4 in the mapping, which moves the triple onto the player's
        // ship. For gamePlay 5 the mapping stays as the identity.
        nIndex = m_ShipMapping[m_nGamePlay - 1];
        m_ShipMapping[m_nGamePlay - 1] = SHIP_NUMBER - 1;
        m_ShipMapping[SHIP_NUMBER - 1] = nIndex;

        int ShipType = 0;
        for (int i = 0; i < _TotalNum; i++)
        {
            ShipType = m_HitShipArray[i];
            m_HitShipArray[i] = m_ShipMapping[ShipType];
        }

        // Randomize values, keeping the very last element at its last place.
        RandomShuffleArrayIntByIndex(m_HitShipArray, 0, _TotalNum - 2);
    }

    /// <summary>
    /// 初始每架飞船得分比例
    /// 有随机决定
    /// 主要区分以玩家为参考,高于玩家1~5架飞船其得分比玩家得分为5%~20%
    /// 剩余飞船比玩家的得分低的依5%~20%浮动
    /// 最小值都会大于5
    /// </summary>
    void _InitialPeopleScore()
    {
        int nMinusSCore, nplusSCore, nScore;
        // The integer Range excludes its maximum, so the reference index is 0 to 3.
        int nRandom = UnityEngine.Random.Range(0, SHIP_NUMBER - 1);
        int nTargetIndex = m_nGamePlay - 1;

        for (int index = 0; index < SHIP_NUMBER; index++)
        {
            // Index nRandom gets exactly the total. Each index below it adds 7% per step, and each
            // index above it subtracts 7% per step. Example: total 1000 with nRandom 1 gives 1070,
            // 1000, 930, 860, 790 before the ±5% jitter on the others.
            nScore = (int)((GetTotalScore()) * (1 + (nRandom - index) * 0.07f));
            if (nRandom != index)
            {
                nScore = (int)(nScore * UnityEngine.Random.Range(0.95f, 1.05f));
            }

            m_ScoresArray[index] = nScore;
        }

        // Moves the total, which was not jittered, onto the player's index.
        if (nRandom != nTargetIndex)
        {
            nScore = m_ScoresArray[nTargetIndex];
            m_ScoresArray[nTargetIndex] = m_ScoresArray[nRandom];
            m_ScoresArray[nRandom] = nScore;
        }

        for (int index = 0; index < SHIP_NUMBER; index++)
        {
            // Makes five tries at swapping two of indices 0 to 3. A try is skipped when the draws
            // match each other or the player's index, so the player's score never moves here.
            nMinusSCore = UnityEngine.Random.Range(0, SHIP_NUMBER - 1);
            nplusSCore = UnityEngine.Random.Range(0, SHIP_NUMBER - 1);
            if (nMinusSCore == nplusSCore || nMinusSCore == nTargetIndex || nplusSCore == nTargetIndex)
                continue;
            nScore = m_ScoresArray[nMinusSCore];
            m_ScoresArray[nMinusSCore] = m_ScoresArray[nplusSCore];
            m_ScoresArray[nplusSCore] = nScore;
        }
    }

    public void reset()
    {
        m_nGamePlay = 0;
        m_nTotalScore = 0;
    }

    // scores that are supposed to be gained even though you've won a lose
    private void AutoScoreDiv2(int nDivTimes, int[] aryScores, int nRatePercent, int nScore, bool ignoreModNum = false) {
		int nScorePerTime = nScore/nDivTimes;		// 2000 / 4 = 500
		int i;
		int nScoreOffset = 0;
		int nOffset = 0;
		int nTotalScore = 0;
		for (i = 0; i < nDivTimes; i++) {
			nOffset = 0;
			if (i != (nDivTimes - 1)) {
				nOffset = (int)(nScorePerTime * UnityEngine.Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
			}
			// Each entry subtracts the previous offset, and the last of the first nDivTimes
			// entries gets no offset, so those entries add up to nScorePerTime * nDivTimes.
			// Example: offsets +50, -20 and 0 over four parts give 550, 430, 520, 500.
			aryScores[i] = nScorePerTime + nOffset - nScoreOffset;		// 500 + 0 - 0 = 500

			nScoreOffset = nOffset;
			nTotalScore += aryScores[i];
		}
		for (i = nDivTimes; i < aryScores.Length; i++) {
			// Entries past nDivTimes get independent offsets that nothing balances out.
			nOffset = (int)(nScorePerTime * UnityEngine.Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
			aryScores[i] = nScorePerTime + nOffset;

            nTotalScore += aryScores[i];
		}

		int nModNum = nScore % nDivTimes;
		if (nModNum > 0 && ignoreModNum == false && aryScores.Length > 0) {
			// The remainder, such as 3 for 2003 over 4, goes on the last array entry, which may
			// lie past nDivTimes.
			aryScores[aryScores.Length - 1] += nModNum;
		}
	}
}
