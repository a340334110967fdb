/*
 * Turns the server's packed param1 into five baseball pitch results and a matching score for each
 * pitch. During base construction, InitScoreToContainer first decodes the counts of misses, fly
 * balls, grounders and home runs from param1's decimal digits and places them into _resultArray.
 * It then splits the total score over the hits by weight. GetResultType and GetScore read the pair
 * for a given pitch.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:棒球小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardBaseBall : cs_BonusRewardBase
{
    public const int PLAY_RESULT_NONE = 0;
    public const int PLAY_RESULT_HOMERUN = 1;
    public const int PLAY_RESULT_GROUND = 2;
    public const int PLAY_RESULT_FLY = 3;
    public const int PLAY_RESULT_MISS = 4;

    #region private variable
    /// <summary>
    /// Counts decoded from param1, kept as floats so they can weight the score split.
    /// </summary>
    float _homeRun = 0;
    float _ground = 0;
    float _fly = 0;
    float _miss = 0;
    /// <summary>
    /// Next free slot in _resultArray; any results past the fifth are ignored.
    /// </summary>
    int _addSetResultIndex = 0;
    int[] _resultArray = new int[5];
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
    public cs_BonusRewardBaseBall(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }

    public int GetResultType(int index)
    {
        // An out-of-range index reports a miss rather than throwing.
        if (index >= 0 && index < 5)
        {
            return _resultArray[index];
        }
        return PLAY_RESULT_MISS;
    }

    public int GetScore(int index)
    {
        if (index >= 0 && index < 5)
        {
            return _scoreContainer[index];
        }
        return 0;
    }

    /// <summary>
    /// 功用:依據遊戲後台送的參數實作各小遊戲獎勵內容
    /// 初始要放入分數容器內的值，各遊戲分數分配的方式不同
    /// </summary>
    protected override void InitScoreToContainer()
    {
        CreateResultByParams(GetParam1());
        CreateScoreList();
    }

    private void CreateResultByParams(int param)
    {
        // Reads param1 one decimal digit at a time: 1211 gives 1 miss, 1 fly, 2 grounders and 1
        // home run. Digits above the thousands place are ignored.
        _miss = param % 10;
        param /= 10;
        _fly = param % 10;
        param /= 10;
        _ground = param % 10;
        param /= 10;
        _homeRun = param % 10;
        int i = 0;
        for (i = 0; i < _miss; i++)
        {
            AddSetResult(PLAY_RESULT_MISS);
        }
        for (i = 0; i < _fly; i++)
        {
            AddSetResult(PLAY_RESULT_FLY);
        }
        for (i = 0; i < _ground; i++)
        {
            AddSetResult(PLAY_RESULT_GROUND);
        }
        for (i = 0; i < _homeRun; i++)
        {
            AddSetResult(PLAY_RESULT_HOMERUN);
        }
        // Results are stored in the fixed order miss, fly, ground, home run before this call, so
        // when there are more than five in total the home runs are the ones left out.
        cs_random.RandomShuffleVectorInt<int>(_resultArray);
    }

    private void AddSetResult(int result)
    {
        // The array is created with the field, so when param1 is 0 the shuffle and CreateScoreList
        // see five PLAY_RESULT_NONE entries.
        if (_resultArray == null)
        {
            _resultArray = new int[5];
            for (int i = 0; i < 5; i++)
            {
                _resultArray[i] = PLAY_RESULT_NONE;
            }
        }
        if (_addSetResultIndex < 5)
        {
            _resultArray[_addSetResultIndex] = result;
            _addSetResultIndex++;
        }
    }

    private void CreateScoreList()
    {
        // Home runs weigh 2.5 and other hits 1, so ultPoint is the score per unit of weight. A
        // total of 100 with 1 home run, 2 grounders and 1 fly is weight 5.5 and ultPoint about
        // 18.18, giving scores 45, 18, 18, 18, which sum to 99 after flooring.
        float totalWeight = 0.0f;
        totalWeight += _homeRun * 2.5f;
        totalWeight += _ground * 1.0f;
        totalWeight += _fly * 1.0f;

        //每壘得分
        float ultPoint = GetTotalScore() / totalWeight;

        //每一球數的分數
        for (int i = 0; i < 5; i++)
        {
            switch (_resultArray[i])
            {
                case PLAY_RESULT_HOMERUN:
                    _scoreContainer.Add(Mathf.FloorToInt(ultPoint * 2.5f));
                    break;
                case PLAY_RESULT_GROUND:
                    _scoreContainer.Add(Mathf.FloorToInt(ultPoint * 1.0f));
                    break;
                case PLAY_RESULT_FLY:
                    _scoreContainer.Add(Mathf.FloorToInt(ultPoint * 1.0f));
                    break;
                // Misses and unfilled slots score 0. With no hits the weight is 0 and ultPoint is
                // not finite, but only this branch is reached in that case.
                default:
                    _scoreContainer.Add(0);
                    break;
            }
        }
    }
}
