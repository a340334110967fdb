/*
 * Builds the round-by-round score plan for a six-story bonus game. The story ID first fixes the
 * round count and which rounds fail, then the total score is split between a touchdown share and
 * the successful rounds. SetResoultValue must run before SetScoreList, because SetScoreList reads
 * _totalRound, _falseNum and _resultArray. The public getters then read those results by round
 * index.
 */
using UnityEngine;

public class cs_BonusRewardSuperBowl : cs_BonusRewardBase
{
    private int _totalRound; //總回合數
    private int[] _resultArray; //成功失敗的陣列
    private int _scoreTouchDown; //Touch Down分數
    /// <summary>
    /// Must equal the number of zeros SetResoultValue writes into _resultArray, because
    /// SetScoreList sizes the success scores as _totalRound minus _falseNum.
    /// </summary>
    private int _falseNum; //輸的總數量
    public cs_BonusRewardSuperBowl(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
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
        // Stories 1 to 4 play 3 to 6 rounds with two failures, story 5 plays 6 rounds with one
        // failure, and story 6 plays 6 rounds with none.
        switch (GetGameStoryID())
        {
            case 1:
                _totalRound = 3;
                _falseNum = 2;
                break;
            case 2:
                _totalRound = 4;
                _falseNum = 2;
            break;
            case 3:
                _totalRound = 5;
                _falseNum = 2;
                break;
            case 4:
                _totalRound = 6;
                _falseNum = 2;
                break;
            case 5:
                _totalRound = 6;
                _falseNum = 1;
                break;
            case 6:
                _totalRound = 6;
                _falseNum = 0;
                break;
        }

        _resultArray = new int[_totalRound];
        for (int i = 0; i < _totalRound; i++)
        {
            _resultArray[i] = 1;
        }
        // Every round starts as a success (1). Round 0 is never made to fail, because both integer
        // Random.Range calls below start at 1 and exclude their upper bound.
        if (GetGameStoryID() != 6)
        {
            int _failIndex = 0;
            if (GetGameStoryID() == 5)
            {
                // Story 5 fails one random round in 1 to _totalRound - 1.
                _failIndex = Random.Range(1, _totalRound);
                _resultArray[_failIndex] = 0;
            }
            else
            {
                // Stories 1 to 4 always fail the last round plus one more round in 1 to
                // _totalRound - 2, so the two zeros never coincide; story 1, with 3 rounds, always
                // yields [1, 0, 0].
                _resultArray[_totalRound - 1] = 0;
                _failIndex = Random.Range(1, _totalRound - 1);
                _resultArray[_failIndex] = 0;
            }
                
        }

        for (int i = 0; i < _totalRound; i++)
        {
             
                Debug.LogError("劇本:"+GetGameStoryID()+"  result_"+ i + " = " + _resultArray[i]);
            
        }
    }

    /// <summary>
    /// 分配分數
    /// </summary>
    private void SetScoreList()
    {
        int method = 30;
        int successRound = _totalRound - _falseNum;
        if (GetGameStoryID() == 6)
        {
            // Stories 6 and 5 reserve 40% and 30% of the total as the touchdown score; other
            // stories leave _scoreTouchDown at its default of 0.
            _scoreTouchDown = (int)(GetTotalScore() * 0.4f);
        }
        else if (GetGameStoryID() == 5)
        {
            _scoreTouchDown = (int)(GetTotalScore() * 0.3f);
        }

        int[] _flashScore = new int[successRound];
        // The rest of the total is split evenly over the successful rounds, using integer
        // division.
        int averageWin = (GetTotalScore() - _scoreTouchDown) / successRound;
        float WinScore1 = 0.0f;

        for (int i = 0; i < successRound; i++)
        {
            // Each round adds a fresh random percentage offset of averageWin and subtracts the
            // previous round's offset, and the last round adds none, so the offsets cancel. With
            // averageWin 100 and offsets +10 and -20, three rounds get 110, 70 and 120, a total of
            // 300. Float-to-int truncation can shave a point off a round.
            float plus1 = 0.0f;
            if (i != (successRound - 1))
                plus1 = averageWin * RandomIntBy(-method, method) * 0.01f;
            _flashScore[i] = (int)(averageWin + plus1 - WinScore1);
            WinScore1 = plus1;

        }
        for (int i = successRound; i < _flashScore.Length; i++)
        {
            float plus = averageWin + RandomIntBy(-method, method) * 0.01f;
            _flashScore[i] = (int)(averageWin + plus);
        }

        //建立獎池
        int index = 0;

        // Appends one entry per round, in round order: the next success score for a 1 and zero for
        // a 0. This lets GetScore(i) line up with round i.
        for (int i = 0; i < _totalRound; i++)
        {
            if (_resultArray[i] == 1)
            {
                _scoreContainer.Add(_flashScore[index++]);
               
            }
            else
            {
                _scoreContainer.Add(0);
                continue;
            }

        }

        for (int i = 0; i < _scoreContainer.Count; i++)
        {
            Debug.LogError("_scoreContainer_"+ i +"   "+_scoreContainer[i]);
        }
        Debug.LogError("_scoreTouchDown = " + _scoreTouchDown);

    }

    /// <summary>
    /// 判斷成功或失敗(0:失敗,1:成功)
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int IsSuccess(int index)
    {
        // An out-of-range index reports failure (0) instead of throwing.
        if (index >= 0 && index < _totalRound)
            return _resultArray[index];
        else
            return 0;
    }

    /// <summary>
    /// 獲得分數(只有得分第一名才需呼叫)
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetScore(int index)
    {
        if (index >= 0 && index < _totalRound)
            return _scoreContainer[index];
        else
            return 0;
    }

    /// <summary>
    /// 得到Touch Down分數，呼叫1次就好
    /// </summary>
    /// <returns></returns>
    public int GetTouchDownScore()
    {
        
        
            return _scoreTouchDown;
    }
}
