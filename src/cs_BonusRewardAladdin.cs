/*
 * Lays out a 10-slot row of hidden items (gold, bomb, key or empty), sets the round at which play
 * ends, and splits the total into gold, bomb and ending scores. InitScoreToContainer runs three
 * builders in order. InitByLv picks the gold count and whether a key is in play from param1.
 * CreateItemList then places the items according to the game story, and CreateScoreList derives
 * the scores from the same gold count. The item, end and ending-score queries read these results
 * afterwards.
 */
using UnityEngine;

public class cs_BonusRewardAladdin : cs_BonusRewardBase
{
    private bool _bKey;
    private int _nGold;
    /// <summary>
    /// Round count at which IsEnd starts reporting true; CreateItemList sets it to one past the
    /// final bomb slot, or to a fixed value for stories 2 and 4.
    /// </summary>
    private int _nLastRound;

    public static int ITEM_BOMB = 1;   
    public static int ITEM_GOLD = 2;   
    public static int ITEM_KEY = 3;  
    /// <summary>
    /// Left at the int default 0, so empty slots and out-of-range lookups both report 0.
    /// </summary>
    public static int ITEM_NONE;    // NONE Item hand code in script

    private int[] _vnItemList;  // item array to be shuffled

    private int _nGoldScore;
    private int _nBombScore;
    private int _nBaseEndingScore;

    public cs_BonusRewardAladdin(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        
    }

    public int GetItemType(int nIndex)
    {
        // _vnItemList exists only after InitScoreToContainer has run CreateItemList.
        if (nIndex >= 0 && nIndex < _vnItemList.Length)
        {
            return _vnItemList[nIndex];
        }
        return ITEM_NONE;
    }

    public int GoldScore
    {
        get { return _nGoldScore; }
    }

    public int BombScore
    {
        get { return _nBombScore; }
    }

    public bool IsEnd(int nRoundNow)
    {
        if (nRoundNow >= _nLastRound)
        {
            return true;
        }
        return false;
    }

    protected override void InitScoreToContainer()
    {
        InitByLv();
        CreateItemList();
        CreateScoreList();

        for (int i = 0; i < _vnItemList.Length; i++ )
        {
            UnityEngine.Debug.Log("Aladdin reward [" + i + "] : " + _vnItemList[i]);
        }
    }

    public void SetGameStory()
    {
        switch (GetGameStoryID())
        {
        }
    }

    private void Init()
    {
    }

    private void InitByLv()
    {
        int nLv = GetParam1();

        // param1 is clamped to 0..100 before the band lookup, e.g. 150 is treated as 100 (key, no
        // gold).
        if (nLv < 0)
        {
            nLv = 0;
        }
        else if (nLv > 100)
        {
            nLv = 100;
        }

        // Each band sets the gold count (0 to 6) and whether a key is placed; e.g. level 8 gives a
        // key and two golds.
        if (nLv <= 1)
        {
            _bKey = false;
            _nGold = 0;
        }
        else if (nLv <= 4)
        {
            _bKey = false;
            _nGold = 2;
        }
        else if (nLv <= 6)
        {
            _bKey = false;
            _nGold = 0;
        }
        else if (nLv <= 9)
        {
            _bKey = true;
            _nGold = 2;
        }
        else if (nLv <= 13)
        {
            _bKey = false;
            _nGold = 3;
        }
        else if (nLv <= 15)
        {
            _bKey = false;
            _nGold = 0;
        }
        else if (nLv <= 21)
        {
            _bKey = true;
            _nGold = 3;
        }
        else if (nLv <= 26)
        {
            _bKey = false;
            _nGold = 4;
        }
        else if (nLv <= 29)
        {
            _bKey = true;
            _nGold = 4;
        }
        else if (nLv <= 37)
        {
            _bKey = false;
            _nGold = 5;
        }
        else if (nLv <= 41)
        {
            _bKey = true;
            _nGold = 0;
        }
        else if (nLv <= 48)
        {
            _bKey = false;
            _nGold = 6;
        }
        else if (nLv <= 54)
        {
            _bKey = true;
            _nGold = 5;
        }
        else if (nLv <= 60)
        {
            _bKey = true;
            _nGold = 6;
        }
        else if (nLv <= 65)
        {
            _bKey = true;
            _nGold = 5;
        }
        else if (nLv <= 72)
        {
            _bKey = true;
            _nGold = 6;
        }
        else if (nLv <= 78)
        {
            _bKey = true;
            _nGold = 5;
        }
        else if (nLv <= 83)
        {
            _bKey = true;
            _nGold = 6;
        }
        else if (nLv <= 90)
        {
            _bKey = true;
            _nGold = 6;
        }
        else if (nLv <= 100)
        {
            _bKey = true;
            _nGold = 0;
        }
        else
        {
            _bKey = false;
            _nGold = 2;
        }

        UnityEngine.Debug.Log("InitByLv [nLv] : " + nLv);
    }

    private void CreateItemList()
    {
        _vnItemList = new int[10];

        // None initial, all lucky :)
        for (int i = 0; i < _vnItemList.Length; i++)
        {
            _vnItemList[i] = ITEM_NONE;
        }

        int i1;
        int nLen = _vnItemList.Length;
        int nStoryID = GetGameStoryID();

        // The number of gold slots placed after the final bomb in story 3.
        int nCountDownGold = 6 - _nGold;
        int nKeepGoldNum = 0;

        // Story 2: three bombs come first and play ends after round 3; the remaining slots stay
        // empty.
        if (nStoryID == 2)
        {
            _vnItemList[0] = ITEM_BOMB;
            _vnItemList[1] = ITEM_BOMB;
            _vnItemList[2] = ITEM_BOMB;
            _nLastRound = 3;
        }
        else if (nStoryID == 4)
        {
            // Story 4: the key comes first and play ends after round 1; three bombs follow.
            _vnItemList[0] = ITEM_KEY;
            _nLastRound = 1;

            _vnItemList[1] = ITEM_BOMB;
            _vnItemList[2] = ITEM_BOMB;
            _vnItemList[3] = ITEM_BOMB;
        }
        else 
        {
            if (nStoryID == 3)
            {
                // Story 3 puts golds before the key, fills the slots between the key and the final
                // bomb with golds until _nGold is reached and bombs after that, and shuffles only
                // that middle stretch.
                int nKeyIndex = cs_random.RandomInt(1, _nGold);

                _vnItemList[nKeyIndex] = ITEM_KEY;
                for (i1 = 0; i1 < nKeyIndex; i1++)
                {
                    _vnItemList[i1] = ITEM_GOLD;
                    nKeepGoldNum++;
                }

                // nBombIndex = 10 - (6 - _nGold) - 1 = _nGold + 3. Example with 3 golds and the
                // key at slot 2: G,G,K, then slots 3 to 5 as G,B,B before shuffling, a bomb at 6,
                // golds at 7 to 9, and a last round of 7.
                int nBombIndex = nLen - nCountDownGold - 1;
                _vnItemList[nBombIndex] = ITEM_BOMB;
                for (i1 = nBombIndex + 1; i1 < nLen; i1++)
                {
                    _vnItemList[i1] = ITEM_GOLD;
                }

                for (i1 = nKeyIndex + 1; i1 < nBombIndex; i1++)
                {
                    if (nKeepGoldNum >= _nGold)
                    {
                        _vnItemList[i1] = ITEM_BOMB;
                    }
                    else
                    {
                        _vnItemList[i1] = ITEM_GOLD;
                        nKeepGoldNum++;
                    }
                }

                RandomShuffleArrayIntByIndex(_vnItemList, nKeyIndex + 1, nBombIndex - 1);

                _nLastRound = nBombIndex + 1;
            }
            else 
            {
                // Other stories: golds start in the first slots and are shuffled among the opening
                // slots, leaving ITEM_NONE gaps that the next step fills.
                for (i1 = 0; i1 < _nGold; i1++)
                {
                    _vnItemList[i1] = ITEM_GOLD;
                }

                RandomShuffleArrayIntByIndex(_vnItemList, 0, _bKey ? _nGold + 2 : _nGold + 1);

                int nEndStopIndex;
                if (_bKey)
                {
                    // With a key, the gaps below _nGold + 3 take bomb, then key or bomb, then
                    // bomb; entry 0 of anItemTmp is always a bomb, so the key is never the first
                    // gap filled.
                    int[] anItemTmp = new int[3];
                    for (i1 = 0; i1 < 3; i1++)
                    {
                        anItemTmp[i1] = ITEM_BOMB;
                    }

                    anItemTmp[RandomIntBy(1, 2)] = ITEM_KEY;

                    nEndStopIndex = _nGold + 3;
                    int itemTmpIndex = 0;
                    for (i1 = 0; i1 < nEndStopIndex; i1++)
                    {
                        if (_vnItemList[i1] == ITEM_NONE)
                        {
                            _vnItemList[i1] = anItemTmp[itemTmpIndex];
                            itemTmpIndex++;
                        }
                    }
                }
                else 
                {
                    // Without a key, every gap below _nGold + 2 becomes a bomb.
                    nEndStopIndex = _nGold + 2;
                    for (i1 = 0; i1 < nEndStopIndex; i1++)
                    {
                        if (_vnItemList[i1] == ITEM_NONE)
                        {
                            _vnItemList[i1] = ITEM_BOMB;
                        }
                    }
                }

                int nBombIndex = nEndStopIndex;
                // A bomb always sits right after the opening block, and play ends on that round.
                _vnItemList[nBombIndex] = ITEM_BOMB;
                
                if (_bKey)
                {
                    // With the key already placed, every later slot is gold.
                    for (i1 = nBombIndex + 1; i1 < nLen; i1++)
                    {
                        _vnItemList[i1] = ITEM_GOLD;
                    }
                }
                else
                {
                    // Without a key, the later slots are gold with the key last, and that tail is
                    // then shuffled; e.g. with 2 golds, the bomb is at 4, golds at 5 to 8 and the
                    // key at 9 before shuffling, and the last round is 5.
                    for (i1 = nBombIndex + 1; i1 < nLen - 1; i1++)
                    {
                        _vnItemList[i1] = ITEM_GOLD;
                    }
                    _vnItemList[nLen - 1] = ITEM_KEY;

                    RandomShuffleArrayIntByIndex(_vnItemList, nBombIndex + 1, nLen - 1);
                }

                _nLastRound = nBombIndex + 1;
            }
        }
    }

    private void CreateScoreList()
    {
        _nGoldScore = GetParam2();
        // The bomb score is a third of the gold score by integer division, e.g. 90 gives 30.
        _nBombScore = _nGoldScore / 3;

        if (GetGameStoryID() == 4)
        {
            // Story 4 deducts no bomb scores; other stories also deduct three bomb scores.
            _nBaseEndingScore = GetTotalScore() - _nGold * _nGoldScore;
        }
        else
        {
            // Example: a total of 1000 with 3 golds at 90 and bombs at 30 gives 1000 - 270 - 90 =
            // 640.
            _nBaseEndingScore = GetTotalScore() - _nGold * _nGoldScore - 3 * _nBombScore;
        }
        
    }

    public int GetEndingScore(int nNowScore, int nGoldNum, int nBombNum, bool bOpenDoor)
    {
        if (bOpenDoor)
        {
            // Each gold not collected adds two thirds of the gold score, multiplied before
            // dividing; with 3 golds at 90 and 1 collected, 640 + 2 * 90 * 2 / 3 = 760.
            return _nBaseEndingScore + (_nGold - nGoldNum) * _nGoldScore * 2 / 3;
        }
        return _nBaseEndingScore;
    }
}
