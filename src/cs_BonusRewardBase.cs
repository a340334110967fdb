/*
 * Holds the server's reward values for one bonus mini-game, plus shared helpers that split that
 * reward into per-step scores. The constructor copies the four server parameters and derives the
 * total score as reward divided by line bet. It then creates an empty score list and calls the
 * virtual InitScoreToContainer, so a subclass override runs inside the base constructor: after the
 * subclass's field initializers, but before its own constructor body. Subclasses fill
 * _scoreContainer or their own arrays there, using the shuffle, rounding and splitting helpers.
 * During play, earned score is added with AddPlayerGotScore and read back either capped at the
 * total or converted to reward units by GetPlayerNowTotalReward.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:小遊戲獎勵內容產生基底
/// </summary>
public class cs_BonusRewardBase
{
    /// <summary>
    /// Positions of the server values in rewardParams. The constructor reads indexes 0 to 3 in this
    /// order, and MAX_PARAM_NUM is the minimum array length it accepts.
    /// </summary>
    private enum PARAM
    {
        REWARD = 0, //每局下完注玩家會得到遊戲回傳的獎勵分數
        LINE_BET = 1,   //玩家下注的下注額
        PARAM_1 = 2,    //玩家得到小遊戲獎勵的主遊戲拉霸中顯示的獎勵分數
        PARAM_2 = 3,    //玩家得到主遊戲拉霸中獎的種類
        MAX_PARAM_NUM = 4,
    };
    #region public variable
    #endregion
    #region protected variable
    #endregion
    #region private variable
    private int _svrParamReward = 0;   //遊戲後台回傳的獎勵分數
    private int _svrParamLineBet = 0;  //下注分數
    private int _svrParamParam1 = 0;  //遊戲後台回傳的獎勵分數
    private int _svrParamParam2 = 0;  //遊戲後台回傳的獎勵分數

    /// <summary>
    /// Reward expressed in line-bet units (reward / line bet, truncated); every cap and split below
    /// works in these units.
    /// </summary>
    private int _totalScore = 0;    //遊戲後台回傳獎勵的分數
    protected int _playerTotalScore = 0;//玩家遊戲到目前累計得獎總分數
    private int _basicReward = 0;   //後台回傳的獎勵分數本應給玩家的獎勵分數
    /// <summary>
    /// Score earned so far in the mini-game, in the same units as _totalScore. AddPlayerGotScore
    /// grows it, and it is capped only when read through GetPlayerGotScore.
    /// </summary>
    private int _playerGotScore = 0;       //玩家過關後得到的獎勵分數

    private int _gameLevel = 0;
    private int _gameStoryID = 0;
    /// <summary>
    /// Per-step scores. The list starts empty, since the constructor argument only sets its
    /// capacity, and subclasses fill it during InitScoreToContainer.
    /// </summary>
    protected List<int> _scoreContainer = null;
    #endregion
    #region public function
    /*
     * CasinoBonusRewardBase
     * 功用:初始化遊戲獎勵值內容
     */
    public cs_BonusRewardBase(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
    {
        //gamePlay = 隨機劇情ID
        _gameLevel = gameLevel;
        _gameStoryID = gamePlay;
        // With fewer than four values, all four stay 0.
        if (rewardParams.Length >= (int)PARAM.MAX_PARAM_NUM)
        {
            _svrParamReward = rewardParams[0];
            _svrParamLineBet = rewardParams[1];
            _svrParamParam1 = rewardParams[2];
            _svrParamParam2 = rewardParams[3];
        }

        // Integer division: a reward of 1250 on a line bet of 50 gives 25, and 1260 also gives 25
        // because the remainder is dropped.
        _totalScore = _svrParamReward/_svrParamLineBet;
        _scoreContainer = new List<int>(maxContainerNum);
        // Virtual call from the constructor: the subclass override runs before the subclass
        // constructor body, so it must not depend on fields that body assigns.
        InitScoreToContainer();
    }

    /// <summary>
    /// 功用:start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 功用:逐幀更新
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 功用:取得遊戲後台回傳玩家的總得獎分數
    /// </summary>
    /// <returns>總得獎分數</returns>
    public int GetTotalReward()
    {
        return _svrParamReward;
    }

    /// <summary>
    /// 功用:獲得玩家本局下的注的分數
    /// </summary>
    /// <returns>本局下的注的分數</returns>
	public int GetLineBet()
    {
        return _svrParamLineBet;
    }

    /// <summary>
    /// 功用:取得遊戲後台回傳參數
    /// </summary>
    /// <returns>回傳參數</returns>
    public int GetParam1()
    {
        return _svrParamParam1;
    }

    /// <summary>
    /// 功用:取得遊戲後台回傳參數
    /// </summary>
    /// <returns>回傳參數</returns>
    public int GetParam2()
    {
        return _svrParamParam2;
    }

    /// <summary>
    /// 功用:取得小遊戲的總得分
    /// </summary>
    /// <returns>總得分</returns>
    public int GetTotalScore()
    {
        return _totalScore;
    }

    /// <summary>
    /// 功用:取得小遊戲的關卡
    /// </summary>
    /// <returns>小遊戲的關卡</returns>
    public int GetGameLevel()
    {
        return _gameLevel;
    }

    /// <summary>
    /// 功用:取得遊戲小劇情編號
    /// </summary>
    /// <returns>劇情編號</returns>
    public int GetGameStoryID()
    {
        return _gameStoryID;
    }
    #endregion

    #region protected function
    /// <summary>
    /// 創作時間:20160431
    /// 功用:各小遊戲背景內容不同
    /// 初始要放入分數容器內的值，各遊戲分數分配的方式不同
    /// </summary>
    protected virtual void InitScoreToContainer()
    {
    }

    /// <summary>
    /// 功用:把分數容器裡的數值打散
    /// </summary>
    protected void RandomScoreContainer()
    {
        // Shuffles the whole container in place with the same swap scheme as RandomResultByRange.
        RandomResultByRange(0, _scoreContainer.Count);
    }

    /// <summary>
    /// 功用:計算玩家本次得分應該得到的獎勵
    /// 玩家總分 = 玩家從關卡中得到的分數 + 劇情安排的獎勵
    /// 各小遊戲依照遊戲玩法累計各自的分數
    /// </summary>
    protected virtual void CountPlayerGotScore()
    {
    }

    /*
     * SetPlayerTotalScore
     * 功用:玩家總得分
     */
    /// <summary>
    /// 功用:玩家總得分
    /// 玩家總分 = 玩家從關卡中得到的分數 + 劇情安排的獎勵
    /// 各小遊戲依照遊戲玩法累計各自的分數
    /// </summary>
    protected virtual void SetPlayerTotalScore(
        int playerTotalScore)
    {
        _playerTotalScore = playerTotalScore;
    }

    /*
     * AddPlayerGotScore
     * 功用:增加玩家獎勵
     * 參數:gotScore=要增加的獎勵
     */
    public void AddPlayerGotScore(
        int gotScore)
    {
        _playerGotScore += gotScore;
    }

    /*
     * GetPlayerGotScore
     * 功用:取得玩家獎勵
     * 回傳值:gotScore=玩家獎勵
     */
    public int GetPlayerGotScore()
    {
        // Caps the reported score at the total: with a total of 25 and 30 added, this returns 25
        // while GetUnlimitedPlayerGotScore still gives 30.
        if( _playerGotScore > GetTotalScore() )
        {
            return GetTotalScore();
        }

        return _playerGotScore;
    }

    public int GetUnlimitedPlayerGotScore()
    {
        return _playerGotScore;
    }

    public void SetPlayerAutoScore()
    {
        // Sets the earned score straight to the total, so later capped and uncapped reads both
        // return it.
        _playerGotScore = GetTotalScore();
    }

    /*
     * GetPlayerNowTotalReward
     * 功用:取得玩家獎勵
     * 回傳值:gotScore=玩家獎勵
     */
    public virtual double GetPlayerNowTotalReward()
    {
        // Converts the capped score back to reward units. The cast makes the product a double, so
        // 25 points on a line bet of 50 gives 1250.0 without int overflow.
        return (double)GetPlayerGotScore()*GetLineBet();
    }
    #endregion
    #region private function
    /**************************************
     * 功用:分數隨機分佈
     * 參數:(1)start=要被打散的分數容器中第n號位置開始
     * (2)end=要被打散的分數容器中第n號位置結束
     */
    protected void RandomResultByRange(int start , int end)
    {
        int i=0;
        int ranIndex=0;
        int tmpValue=0;
        for( i=start ; i<end ; i++ )
        {
            // Each slot swaps with a random index in [i, end), the part not yet visited.
            // Random.Range(int,int) excludes end.
            ranIndex = UnityEngine.Random.Range( i ,end);
            tmpValue = _scoreContainer[ranIndex];
            _scoreContainer[ranIndex] = _scoreContainer[i];
            _scoreContainer[i] = tmpValue;
        }
    }

    /// <summary>
    /// 指定範圍內隨機分數
    /// </summary>
    /// <param name="start">起始位置</param>
    /// <param name="end">結束位置</param>
    protected void RandomResultIgnoreZeroByRange(int start , int end)
    {
        int i=0;
        int ranIndex=0;
        
        int tmpValue=0;
        // Zero slots are skipped and never chosen as swap partners, so zeros keep their positions
        // and only non-zero values are permuted among themselves within [start, end).
        for( i=start ; i<end ; i++ )
        {
            if( _scoreContainer[i] == 0 )
            {
                continue;
            }
            int tryNum = 0;
            // Draws from the whole range, not just the unvisited part. A swap happens only when
            // the first or second draw lands on a non-zero slot; otherwise the slot keeps its
            // value.
            do
            {
                ranIndex = UnityEngine.Random.Range( start ,end);
                tryNum++;
            }
            while( tryNum <= 2 && _scoreContainer[ranIndex] == 0 );
            if( tryNum <= 2 )
            {
                tmpValue = _scoreContainer[ranIndex];
                _scoreContainer[ranIndex] = _scoreContainer[i];
                _scoreContainer[i] = tmpValue;
            }
        }
    }
    #endregion

    /// <summary>
    /// 取得分數容器中指定位置的分數
    /// </summary>
    /// <param name="index">位置</param>
    /// <returns>分數，超出範圍回傳0</returns>
    public int GetScore(int index)
    {
        // Indexes at or past the end return 0 instead of throwing.
        if (_scoreContainer.Count > index)
        {
            return _scoreContainer[index];
        }
        return 0;
    }

    /// <summary>
    /// 修飾分數，超出的bit數歸類為0
    /// </summary>
    /// <param name="score">分數</param>
    /// <param name="basis">的最小單位</param>
    public int RefineScore( int score , int basis = 0 )
    {
        // digits is the decimal length of the absolute score, and the default basis is 10^digits /
        // 20: 1234 has 4 digits, so the basis is 500 and the result 1000, while 25 gets basis 5
        // and is kept.
        string total_score_text = Mathf.Abs( score ).ToString();
        int digits = total_score_text.Length;

        if( basis == 0 )
        {
            basis = (int)( Mathf.Pow(10 , digits) /20.0f );
        }

        // One-digit scores give 10 / 20 = 0.5, truncated to 0, so the basis falls back to 1 and
        // the score is returned unchanged.
        if( basis == 0 )
        {
            basis = 1;
        }
        // Integer division truncates toward zero, so negative scores move toward zero too: -1234
        // becomes -1000.
        score = ( score / basis ) * basis;
        return score;
    }

    public float RefineScore(float score, int basis = 0)
    {
        // For a float, the string length also counts the decimal separator and any fractional
        // digits, so a non-whole value gets a larger default basis than a whole value of the same
        // size; callers in this class pass basis 5.
        string total_score_text = Mathf.Abs(score).ToString();
        int digits = total_score_text.Length;

        if (basis == 0)
        {
            basis = (int)(Mathf.Pow(10, digits) / 20.0f);
        }

        if (basis == 0)
        {
            basis = 1;
        }
        // The quotient is truncated to int before scaling back: 23.7 with basis 5 gives (int)4.74
        // = 4, so 20.
        score = ((int)(score / basis)) * basis;
        return score;
    }

    public int RandomIntBy( float nFrom , float nTo )
    {
        // Floors nFrom + Random.value * (nTo + 1 - nFrom). Widening the span by one lets nTo
        // itself be returned, so (2, 8) can give 8.
        return Mathf.FloorToInt(nFrom + Random.value * ( nTo + 1.0f - nFrom ));
    }

    public int RandomIntBy(int nFrom, int nTo)
    {
        // Same mapping for int bounds. FloorToInt rounds down for negatives, so (-45, 45) can give
        // -45.
        return Mathf.FloorToInt(nFrom + Random.value * (nTo + 1 - nFrom));
    }

    /// <summary>
    /// 回傳 sourceNumber 去掉除以 timesBase 的餘數後的值
    /// 25 , 10 回傳 20
    /// 25 , 5 回傳 25
    /// </summary>
    /// <param name="sourceNumber"> 基數 </param>
    /// <param name="timesBase"> 除數 </param>
    /// <returns></returns>
    public int TransTimesBy( int sourceNumber , int timesBase )
    {
        // C# % keeps the dividend's sign, so -25 with base 10 gives -20; a base of 0 throws
        // DivideByZeroException.
        return sourceNumber - sourceNumber % timesBase;
    }

    /// <summary>
    /// 指定範圍內隨機分數
    /// </summary>
    /// <param name="start">起始位置</param>
    /// <param name="end">結束位置</param>
    public void RandomIntArrayByRange(int[] intArray , int start , int end)
    {
        int i = 0;
        int ranIndex = 0;

        int tmpValue = 0;
        // In-place shuffle of intArray[start..end): each slot swaps with a random index in [i,
        // end), with Random.Range(int, int) excluding end.
        for (i = start; i < end; i++)
        {
            ranIndex = UnityEngine.Random.Range(i, end);
            tmpValue = intArray[ranIndex];
            intArray[ranIndex] = intArray[i];
            intArray[i] = tmpValue;
        }
    }

    public void ShuffleArrayInt(int[] intArray)
    {
        RandomIntArrayByRange(intArray, 0, intArray.Length);
    }

    public void SwitchIntParam(
        int[] array,
        int indexA,
        int indexB)
    {
        int tmpValue = array[indexA];
        array[indexA] = array[indexB];
        array[indexB] = tmpValue;
    }

    /// <summary>
    /// 指定範圍內隨機分數
    /// </summary>
    /// <param name="start">起始位置</param>
    /// <param name="end">結束位置</param>
    public void RandomFloatArrayByRange( float[] intArray , int start , int end )
    {
        int i = 0;
        int ranIndex = 0;
        float tmpValue = 0.0f;
        // Same in-place shuffle as RandomIntArrayByRange, applied to floats.
        for (i = start; i < end; i++)
        {
            ranIndex = UnityEngine.Random.Range(i, end);
            tmpValue = intArray[ranIndex];
            intArray[ranIndex] = intArray[i];
            intArray[i] = tmpValue;
        }
    }

    /// <summary>
    /// 依據分割次數與各分割的值
    /// 自動細分可得的分數
    /// </summary>
    /// <param name="nDivTimes"> 分割次數 </param>
    /// <param name="vfSocre"> 將隨機後的分數寫入的陣列 </param>
    public void AutoScoreDiv( int nDivTimes , float[] vfSocre)
    {
        //subScore=平均要爆的分數
        float subScore = GetTotalScore() / nDivTimes * 2;
        // subScore above is twice the per-slot average, with the division done in ints first: a
        // total of 100 over 4 slots gives 25 * 2 = 50. Requires nDivTimes > 0 and vfSocre holding
        // at least nDivTimes entries.
        int iTimes = 0;
        //存放累加的分數
        float total = 0.0f ;

        //預先分數隨機分派
        //乘以1投注一局會發生錯誤
        //乘以2投注兩局分數分次會發生錯誤
        for( iTimes = 0; iTimes < nDivTimes; iTimes++ )
        {
            // Each of the first nDivTimes slots gets 20% to 80% of subScore, which is 40% to 160%
            // of the average; with subScore 50 that is 10 to 40.
            vfSocre[iTimes] = subScore * RandomIntBy(2, 8)/10;
            total += vfSocre[iTimes];
        }

        //消除 floor 產生的誤差值
        float diffValue = RefineScore(GetTotalScore(), 5) - total;

        //把誤差平均會配給每個分數
        float avgDiff = diffValue / nDivTimes;
        // Spreads evenly the gap between the total (rounded down to a multiple of 5) and the
        // random sum: four draws of 10 sum to 40, so the gap of 60 adds 15 to each, giving 25 four
        // times.
        for( iTimes = 0; iTimes < nDivTimes; iTimes++ )
        {
            vfSocre[iTimes] += avgDiff;
        }

        //避免分數是 0
        float carry = 0;
        // Raises any slot below 5 up to 5 and takes the shortfall from the next slot. A shortfall
        // left after the last slot stays in carry for the next loop.
        for( iTimes = 0; iTimes < nDivTimes; iTimes++ )
        {
            vfSocre[iTimes] = vfSocre[iTimes] - carry;
            if( vfSocre[iTimes] < 5.0f )
            {
                carry = 5.0f - vfSocre[iTimes];
                vfSocre[iTimes] = 5.0f;
            }
            else
            {
                carry = 0;
            }
        }

        //餘數平均分配給每個分數
        for (iTimes = 0; iTimes < nDivTimes; iTimes++)
        {
            // Removes that leftover carry from the first slot that can lose it and still stay
            // above 5; if no slot can, nothing is removed.
            if (carry > 0.0f)
            {
                if (vfSocre[iTimes] > 5.0f + carry)
                {
                    vfSocre[iTimes] = vfSocre[iTimes] - carry;
                    carry = 0;
                }
            }
        }

        //計算所有分數中最大的值
        float maxScore = 0;
        for (iTimes = 0; iTimes < nDivTimes; iTimes++)
        {
            // Rounds each slot down to a multiple of 5 and records the largest one for the filler
            // slots.
            vfSocre[iTimes] = RefineScore(vfSocre[iTimes], 5);
            if (vfSocre[iTimes] > maxScore)
            {
                maxScore = vfSocre[iTimes];
            }
        }

        //把一般分數多加一些
        for (iTimes = nDivTimes; iTimes < vfSocre.Length; iTimes++)
        {
            // Slots past nDivTimes get filler values. The first gets 40% to 90% of maxScore, and
            // the upper bound rises 30 percentage points for each further slot, rounded to 5:
            // maxScore 40 gives 15 to 35 for the first.
            vfSocre[iTimes] = RefineScore(RandomIntBy(4, 9 + 3 * (iTimes - nDivTimes)) * maxScore / 10, 5);
        }

        //分數打散
        RandomFloatArrayByRange(vfSocre, nDivTimes, vfSocre.Length);
    }

    public void randomStory(int nMin , int nMax)
    {
        // Replaces the story ID chosen at construction; content the constructor already built from
        // the old ID is not rebuilt.
        _gameStoryID = cs_random.RandomInt(nMin, nMax);
    }

    public void RandomShuffleArrayIntByIndex(int[] vnVector, int nFromIndex, int nToIndex)
    {
        int i = 0;
        int nRandomIndex = 0;
        int nTemp = 0;
        // Inclusive range: both nFromIndex and nToIndex are shuffled, and RandomIntBy(i, nToIndex)
        // can also pick the upper index.
        for (i = nFromIndex; i <= nToIndex; i++)
        {
            nRandomIndex = RandomIntBy(i, nToIndex);
            nTemp = vnVector[nRandomIndex];
            vnVector[nRandomIndex] = vnVector[i];
            vnVector[i] = nTemp;
        }
    }

}
