/*
 * Builds a guessing round of successCount winning positions and three losing ones. It picks the
 * winning positions at random, forces the final position to lose, and gives each winning position
 * a score around an even share of the total. initGameRule creates the arrays, so the getters
 * return null before it runs and again after reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_BonusRewardAliens : cs_BonusRewardBase
{
    private int myAllScore = 0;
    private int successCount = 0;
    /// <summary>
    /// Losing positions; three, also after reset.
    /// </summary>
    private int failCount = 3;
    private int TOTAL_GOAL = 6;
    private int m_gamePlay = 0;
    private int[] _beerScore;
    private bool[] _gameRule1;

    private List<int> seedRand = new List<int>();

    public cs_BonusRewardAliens(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
       : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_gamePlay = gamePlay;
        myAllScore = GetTotalScore();
    }

    public int[] getBeerScore
    {
        // Returns the array itself, so callers share it with this object.
        get { return _beerScore; }
    }

    public bool[] getGameRule1
    {
        get { return _gameRule1; }
    }

    public int getPlayTotal
    {
        get { return TOTAL_GOAL; }
    }

    /// <summary>
    /// 以問號格子為主，遊戲規則初始化
    /// </summary>
    public void initGameRule()
    {
        switch (m_gamePlay)
        {
            case 1:
                successCount = 3;
                break;
            case 2:
                successCount = 4;
                break;
            case 3:
                successCount = 5;
                break;
            case 4:
                successCount = 6;
                break;
            case 5:
                successCount = 7;
                break;
            case 6:
                successCount = 8;
                break;
            case 7:
                successCount = 9;
                break;
            default:
                UnityEngine.Debug.Log("it could not access gamePlay!!");
                successCount = 3;
                break;
        }
        // Example: gamePlay 2 gives 4 wins + 3 losses = 7 positions.
        TOTAL_GOAL = successCount + failCount;
        _gameRule1 = new bool[TOTAL_GOAL];
        _beerScore = new int[TOTAL_GOAL];
        setRandGameRule1(successCount);
        setRandGameRuleScore();
    }

    private void setRandGameRule1(int maxNum)
    {
        initGameSeed();
        for(int i=0;i < maxNum; i++)
        {
            // seedRand holds the indices not yet chosen and has TOTAL_GOAL - i entries here; Range
            // excludes that bound, so each pick is a distinct remaining index.
            int randTmp = UnityEngine.Random.Range(0,TOTAL_GOAL-i);
            _gameRule1[seedRand[randTmp]] = true;
            // Remove drops the first matching value; the indices are unique, so exactly the picked
            // one goes.
            seedRand.Remove(seedRand[randTmp]);
        }
        //if you eout include gameplay3,so set lastOneIsFalse method
        lastOneIsFalse(-1);
    }

    private void initGameSeed()
    {
        seedRand.Clear();
        for(int i=0; i < TOTAL_GOAL; i++)
        {
            seedRand.Add(i);
            _gameRule1[i] = false;
            _beerScore[i] = 0;
        }
    }

    /// <summary>
    /// 若都是猜中最後一個是輸,改成接著下一個。
    /// </summary>
    private void lastOneIsFalse(int eout)
    {
        // Finds the highest losing index and swaps it into the last slot, so the last position
        // always loses; with three losses there is always one to find. A gameplay equal to eout
        // skips this.
        int hit = -1;
        bool myTmp = false;
        if (m_gamePlay == eout)
        {
            return;
        }
        for (int i = 0; i < TOTAL_GOAL; i++)
        {
            if (!_gameRule1[i]) { hit = i; }
        }
        myTmp = _gameRule1[TOTAL_GOAL-1];
        _gameRule1[TOTAL_GOAL - 1] = _gameRule1[hit];
        _gameRule1[hit] = myTmp;
    }
    /// <summary>
    /// 需要分數
    /// </summary>
    private void setRandGameRuleScore()
    {
        // Win scores swing 30 percent around the even share scoreTmp: a random draw picks low or
        // high, and the next win starts from the opposite offset. Example: a total of 900 with 3
        // wins gives a share of 300 and an offset of 90; a first draw of 0 gives 210 and holds
        // 390, a next draw of 1 gives 390 + 90 = 480 and holds 210, and the last win takes the
        // held 210.
        int scoreTmp = myAllScore / successCount;
        int scoreHold = 0;
        int scoreAddstep = 0;
        for (int i = 0; i < TOTAL_GOAL; i++)
        {
            // Losing positions keep the 0 set in initGameSeed.
            if (_gameRule1[i]) {
                scoreAddstep++;
                int randTmp = UnityEngine.Random.Range(0,2);
                if (randTmp == 0)
                {
                    if (scoreHold == 0) { _beerScore[i] = scoreTmp - (int)(scoreTmp * 0.3); }
                    else
                    {
                        if (scoreAddstep == successCount) { _beerScore[i] = scoreHold; }
                        else { _beerScore[i] = scoreHold - (int)(scoreTmp * 0.3); }
                    }
                    scoreHold = scoreTmp + (int)(scoreTmp * 0.3);
                }
                else
                {
                    if (scoreHold == 0) { _beerScore[i] = scoreTmp + (int)(scoreTmp * 0.3); }
                    else
                    {
                        if (scoreAddstep == successCount) { _beerScore[i] = scoreHold; }
                        else { _beerScore[i] = scoreHold + (int)(scoreTmp * 0.3); }
                    }
                    scoreHold = scoreTmp - (int)(scoreTmp * 0.3);
                }
            }
        }
    }
    
    public void reset()
    {
        // Zeroes the counters and drops both arrays, so the getters return null until initGameRule
        // runs again.
        myAllScore = 0;
        successCount = 0;
        failCount = 3;
        TOTAL_GOAL = 0;
        m_gamePlay = 0;
        _beerScore = null;
        _gameRule1 = null;
    }
}
