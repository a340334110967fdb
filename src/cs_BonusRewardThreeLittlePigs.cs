/*
 * Plans a house-building bonus. From the story ID it fixes how many items drop and which of three
 * house types wins, and builds the item-type sequence. It then gives the house a share of the
 * total score and spreads the rest over the items. SetResoultValue must run first, because
 * SetScoreList depends on _totalItem. The getters expose the item count, the house type, item
 * types by index and the house score.
 */
using UnityEngine;
public class cs_BonusRewardThreeLittlePigs : cs_BonusRewardBase
{
    private int _totalItem; //道具總數量
    private int _houseType; //哪個房子成功 0:柿子,1:木頭 2:石頭
    private int _houseScore; //房子分數
    private int[] _resultArray; //道具順序

    public cs_BonusRewardThreeLittlePigs(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {

    }

    protected override void InitScoreToContainer()
    {
        SetResoultValue();
        SetScoreList();
    }

    /// <summary>
    /// 決定結果
    /// </summary>
    private void SetResoultValue()
    {
        switch (GetGameStoryID())
        {
            //故事 1(1A2B) 道具4-7 房子柿子
            case 1:
                // Stories 1 to 3 draw 4 to 7 items (the upper bound is exclusive); stories 4 to 6
                // use exactly 3.
                _totalItem = UnityEngine.Random.Range(4, 8);
                _houseType = 0;
               
                break;
            //故事 2(1A2B) 道具4-7 房子木頭
            case 2:
                _totalItem = UnityEngine.Random.Range(4, 8);
                _houseType = 1;

                break;
            //故事 3(1A2B) 道具4-7 房子石頭
            case 3:
                _totalItem = UnityEngine.Random.Range(4, 8);
                _houseType = 2;

                break;
            //故事 4(2A1B) 道具3 房子 柿子
            case 4:
                _totalItem = 3;
                _houseType = 0;
                
                break;
            case 5:
                _totalItem = 3;
                _houseType = 1;
                
                break;
            case 6:
                _totalItem = 3;
                _houseType = 2;
                
                break;
        }

        _resultArray = new int[_totalItem];
        // Slots 0 and 1 and the final slot always hold the winning house type, so it appears at
        // least three times; with 3 items, every slot is the house type.
        for (int i = 0; i < 2; i++)
        {
            _resultArray[i] = _houseType;
        }
        switch (_totalItem)
        {
            case 4:
            case 5:
                // With 4 or 5 items, each middle slot gets one of the other two types at random,
                // by adding 1 or 2 and wrapping past 2; for example, house 1 gives 2 or 0.
                for (int i = 2; i < (_totalItem - 1); i++)
                {
                    int randomByType = UnityEngine.Random.Range(1, 3);
                    int groupIndex = _houseType + randomByType;
                    if (groupIndex >= 3)
                    {
                        groupIndex = groupIndex - 3;
                    }
                    _resultArray[i] = groupIndex;
                }
                break;
            case 6:
                // With 6 items, middle slots 2 and 3 share one other type and slot 4 gets the
                // remaining one; shuffling {1, 2} decides which is which.
                int[] randomType = new int[2] { 1, 2 };
                ShuffleArrayInt(randomType);
                for (int i = 2; i < (_totalItem - 1); i++)
                {
                    int randomByType = -1;
                    if (i < 4)
                        randomByType = _houseType + randomType[0];
                    else
                        randomByType = _houseType + randomType[1];

                    if (randomByType >= 3)
                    {
                        randomByType = randomByType - 3;
                    }
                    _resultArray[i] = randomByType;
                }
                break;
            case 7:
                // With 7 items, slots 2 and 3 take house + 1 and slots 4 and 5 take house + 2,
                // wrapped. House 2 gives [2, 2, 0, 0, 1, 1, 2] before shuffling.
                for (int i = 2; i < (_totalItem - 1); i++)
                {
                    int randomByType = -1;
                    if (i < 4)
                        randomByType = _houseType + 1;
                    else
                        randomByType = _houseType + 2;
                    if (randomByType >= 3)
                    {
                        randomByType = randomByType - 3;
                    }
                    _resultArray[i] = randomByType;
                }
                break;
            default:
                break;
        }
        _resultArray[_totalItem - 1] = _houseType;

        // The final slot is set before this call, and both bounds passed, 0 and _totalItem - 2,
        // lie below its index.
        RandomShuffleArrayIntByIndex(_resultArray, 0, _totalItem - 2);
        for (int i = 0; i < _totalItem; i++)
        {
            Debug.LogError("劇本 = " + GetGameStoryID() + ",  房子 = " + _houseType+",  道具:"+ _resultArray[i]);
        }
    }

    /// <summary>
    /// 分配分數
    /// </summary>
    private void SetScoreList()
    {
        int singleProp = 0;
        // Each item is worth 5% of the total in stories 1 to 3 and 3% in stories 4 to 6, and the
        // house keeps the rest. For example, 6 items at 5% leave about 70% for the house, and 3
        // items at 3% leave about 91%.
        if (GetGameStoryID() <= 3)
        {
            singleProp = 5;
        }
        else
        {
            singleProp = 3;
        }
        _houseScore = (int)(GetTotalScore() * (100 - (singleProp * _totalItem)) * 0.01f);

        

        int _item = _totalItem;
        int method = 30;
        int[] flashScore = new int[_item];
        // The items share the remainder evenly, using integer division.
        int averageWin = (GetTotalScore() - _houseScore) / _item;
        float WinScore1 = 0.0f;
        float lastWinScore = 0.0f;

        // Each item takes averageWin plus a new random percentage offset, minus the previous
        // item's offset, and the last item adds none. The offsets therefore cancel, and the item
        // scores sum to about the remainder.
        for (int i = 0; i < _item; i++)
        {
      
            WinScore1 = 0.0f;
            if (i != (_item - 1))
                WinScore1 = averageWin * RandomIntBy(-method, method) * 0.01f;

            flashScore[i] = (int)(averageWin + WinScore1 - lastWinScore);
            lastWinScore = WinScore1;

        }
        for (int i = _item; i < flashScore.Length; i++)
        {
            float plus = averageWin + RandomIntBy(-method, method) * 0.01f;
            flashScore[i] = (int)(averageWin + plus);
        }

        //建立獎池
        for (int i = 0; i < _totalItem; i++)
        {
            // One container entry per item, in item order.
            _scoreContainer.Add(flashScore[i]);
        }

        for (int i = 0; i < _scoreContainer.Count; i++)
        {
            Debug.LogError("_scoreContainer_" + i + "   " + _scoreContainer[i]);
        }
        Debug.LogError("房子分數 = " + _houseScore);

    }

    /// <summary>
    /// 獲得道具數量
    /// </summary>
    /// <returns></returns>
    public int GetItemNumber()
    {
        return _totalItem;
    }

    /// <summary>
    /// 獲得房子類型(0:柿子,1:木頭,2:石頭)
    /// </summary>
    /// <returns></returns>
    public int GetHouse()
    {
        return _houseType;
    }

    /// <summary>
    /// 獲得指定道具類型(0:柿子,1:木頭,2:石頭)
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetItem(int index)
    {
        // An out-of-range index returns 0, which is also the first house type.
        if (index >= 0 && index < _totalItem)
            return _resultArray[index];
        else
            return 0;
    }

    /// <summary>
    /// 得到房子分數
    /// </summary>
    /// <returns></returns>
    public int GetHouseScore()
    {
        return _houseScore;
    }
}
