/*
 * Decides in advance the outcome of every button in a ten-button bonus round, plus bone-part order
 * and an optional diamond. InitScoreToContainer calls its steps in a required order: SetGameStory
 * sets success and failure counts from the story ID and reward params, CreateSuccessList turns
 * them into a per-button success array, CreateScoreList reads that array to push one score per
 * button into _scoreContainer, and the diamond index is chosen among played buttons. The first
 * _nPlayTimes buttons are the ones played; the rest are hidden. Across all ten buttons there are
 * exactly MAX_FAILED_TIMES failures.
 */
using UnityEngine;

/// <summary>
/// cs_BonusRewardDinosaur
/// </summary>
public class cs_BonusRewardDinosaur : cs_BonusRewardBase 
{
    /// <summary>
    /// Public and writable statics: changing one affects every instance and the array sizes and
    /// clamps derived from it.
    /// </summary>
    public static int MAX_FAILED_TIMES = 3;
    public static int TOTAL_BTN_NUM = 10;
    /// <summary>
    /// MAX_SUCCESS_TIMES also sets how many bone parts are filled, so it must not exceed the five
    /// slots of _nBoneParts.
    /// </summary>
    public static int MIN_SUCCESS_TIMES = 3;
    public static int MAX_SUCCESS_TIMES = 5;
    //----------------------------------------
    // private parameters
    //----------------------------------------
    private bool _bIsAllGet;
    /// <summary>
    /// Count of played successes: 5 when all parts are got, otherwise 3 or 4.
    /// </summary>
    private int _nSuccessTimes;
    private int _nFailedTimes;
    private int _nPlayTimes;
    /// <summary>
    /// One entry per button, played buttons first in play order, hidden buttons after.
    /// </summary>
    private bool[] _bIsSuccess;
    private bool _bHasDiamond;
    /// <summary>
    /// Only assigned when _bHasDiamond is true.
    /// </summary>
    private int _nDiamondIndex;
    private int[] _nPlayScoreSuccess;
    private int[] _nPlayScoreFailed;
    private int[] _nHiddenScoreSuccess;
    private int[] _nHiddenScoreFailed;
    /// <summary>
    /// Holds the values 1 to 5 once CreateBonePartsList has run.
    /// </summary>
    private int[] _nBoneParts = new int[5];

    //----------------------------------------
    // Constructor
    //----------------------------------------
    public cs_BonusRewardDinosaur(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
                                 : base(gameLevel, gamePlay, rewardParams, maxContainerNum) { }


    /// <summary>
    /// Check the result is Success or Failed
    /// </summary>
    /// <param name="nIndex">to be checked index</param>
    /// <returns>if success -> true. if failed -> false</returns>
    public bool IsSuccess( int nIndex )
    {
        // Hidden buttons report false here even though _bIsSuccess holds a result for them.
        if( nIndex >= 0 && nIndex < _nPlayTimes )
        {
            return _bIsSuccess[ nIndex ];
        }
        return false;
    }

    /// <summary>
    /// Get Play Times
    /// </summary>
    /// <returns>play times</returns>
    public int GetPlayTimes()
    {
        return _nPlayTimes;
    }

    /// <summary>
    /// GetBoneParts
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public int GetBoneParts( int nIndex )
    {
        // Out-of-range indexes yield 0, a value the list itself never contains.
        if( nIndex >= 0 && nIndex < _nBoneParts.Length )
        {
            return _nBoneParts[ nIndex ];
        }
        return 0;
    }

    /// <summary>
    /// is diamond appear in the result
    /// </summary>
    /// <returns></returns>
    public bool IsHasDiamond()
    {
        return _bHasDiamond;
    }

    /// <summary>
    /// get diamond index
    /// </summary>
    /// <returns></returns>
    public int GetDiamondIndex()
    {
        return _nDiamondIndex;
    }

    /// <summary>
    /// get all bone parts
    /// </summary>
    /// <returns></returns>
    public bool IsGetAll()
    {
        // True only for stories 1 and 2, because the other branch clamps successes to at most
        // MAX_SUCCESS_TIMES - 1.
        return _nSuccessTimes == MAX_SUCCESS_TIMES;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Init Score To Container
    /// </summary>
    protected override void InitScoreToContainer()
    {
        // set game story
        SetGameStory();

        // create success list
        CreateSuccessList();

        // create score list
        CreateScoreList();

        // create bone parts list
        CreateBonePartsList();

        // decide diamond index
        DecideDiamondIndex();
    }

    /// <summary>
    /// Set GameStory
    /// </summary>
    private void SetGameStory()
    {
        // Story 1: diamond and all parts; 2: all parts; 3: diamond only; 4 and any other ID:
        // neither.
        switch( GetGameStoryID() )
        {
            case 1:
                _bHasDiamond = true;
                _bIsAllGet = true;
                break;
            case 2:
                _bHasDiamond = false;
                _bIsAllGet = true;
                break;
            case 3:
                _bHasDiamond = true;
                _bIsAllGet = false;
                break;
            case 4:
                _bHasDiamond = false;
                _bIsAllGet = false;
                break;
            default:
                _bHasDiamond = false;
                _bIsAllGet = false;
                break;
        }

        if( _bIsAllGet )
        {
            // Full success means the round never reaches its last allowed failure, so failures
            // from param 2 are clamped to 0..2; param 2 of 7 gives 2 failures and 7 plays.
            _nSuccessTimes = MAX_SUCCESS_TIMES;
            _nFailedTimes = GetParam2();
            // range check: [0 , MAX_FAILED_TIMES - 1]
            if( _nFailedTimes < 0 )
            {
                _nFailedTimes = 0;
            }
            else if( _nFailedTimes >= MAX_FAILED_TIMES )
            {
                _nFailedTimes = MAX_FAILED_TIMES - 1;
            }
        }
        else
        {
            // Partial success clamps param 1 to 3..4 and plays until all three failures; param 1
            // of 10 gives 4 successes, 3 failures and 7 plays.
            _nSuccessTimes = GetParam1();
            // range check: [MIN_SUCCESS_TIMES , MAX_SUCCESS_TIMES - 1]
            if( _nSuccessTimes >= MAX_SUCCESS_TIMES )
            {
                _nSuccessTimes = MAX_SUCCESS_TIMES - 1;
            }
            else if( _nSuccessTimes < MIN_SUCCESS_TIMES )
            {
                _nSuccessTimes = MIN_SUCCESS_TIMES;
            }
            _nFailedTimes = MAX_FAILED_TIMES;
        }
    }

    /// <summary>
    /// Create Success List
    /// </summary>
    private void CreateSuccessList()
    {
        _bIsSuccess = new bool[ TOTAL_BTN_NUM ];
        // Plays range from 5 to 7, leaving 3 to 5 hidden buttons.
        _nPlayTimes = _nSuccessTimes + _nFailedTimes;
        // Decide which to be played -> bPlayResult[]
        int i1;
        bool[] bPlayResult;
        bool bTemp;
        int nRandomNumber;
        // Failures reached the limit, so the final play must be the third failure.
        if( _nFailedTimes == MAX_FAILED_TIMES )
        {
            // set bPlayResult[]
            bPlayResult = new bool[ _nPlayTimes ];
            for( i1 = 0; i1 < _nPlayTimes - 1; i1++ )
            {
                // Only the first _nPlayTimes - 1 slots are filled: two failures then successes;
                // with 4 successes that is F F T T T T before the forced final F.
                bPlayResult[ i1 ] = i1 >= MAX_FAILED_TIMES - 1;
            }
            // shuffle
            for( i1 = 0; i1 < _nPlayTimes - 1; i1++ )
            {
                // Int Range excludes _nPlayTimes - 1, so the shuffle never moves the fixed last
                // play.
                nRandomNumber = Random.Range( 0, _nPlayTimes - 1 );
                bTemp = bPlayResult[ nRandomNumber ];
                bPlayResult[ nRandomNumber ] = bPlayResult[ i1 ];
                bPlayResult[ i1 ] = bTemp;
            }
            // last one is the final failure, so isSuccess = false;
            bPlayResult[ _nPlayTimes - 1 ] = false;
        }
        else
        {
            // set bPlayResult[]
            bPlayResult = new bool[ _nPlayTimes ];
            for( i1 = 0; i1 < _nPlayTimes - 1; i1++ )
            {
                // Successes minus one trues then failures; with 5 successes and 2 failures, T T T
                // T F F, then the last play is forced true.
                bPlayResult[ i1 ] = i1 < _nSuccessTimes - 1;
            }
            // shuffle
            for( i1 = 0; i1 < _nPlayTimes - 1; i1++ )
            {
                nRandomNumber = Random.Range( 0, _nPlayTimes - 1 );
                bTemp = bPlayResult[ nRandomNumber ];
                bPlayResult[ nRandomNumber ] = bPlayResult[ i1 ];
                bPlayResult[ i1 ] = bTemp;
            }
            // last one has to get diamond, so isSuccess = true;
            bPlayResult[ _nPlayTimes - 1 ] = true;
        }

        // Decide which hidden buttons to be shuffled -> bHiddenResult[]
        int nHiddenTimes = TOTAL_BTN_NUM - _nPlayTimes;
        bool[] bHiddenResult = new bool[ nHiddenTimes ];
        // Hidden buttons carry whatever failures were not played, keeping the total at three; 2
        // played failures leave one hidden failure, e.g. F T T.
        int nHiddenFailedTimes = MAX_FAILED_TIMES - _nFailedTimes;
        // set bHiddenResult
        for( i1 = 0; i1 < nHiddenTimes; i1++ )
        {
            bHiddenResult[ i1 ] = i1 >= nHiddenFailedTimes;
        }
        // shuffle
        for( i1 = 0; i1 < nHiddenTimes; i1++ )
        {
            // Here the range covers every hidden slot, as none is fixed.
            nRandomNumber = Random.Range( 0, nHiddenTimes );
            bTemp = bHiddenResult[ nRandomNumber ];
            bHiddenResult[ nRandomNumber ] = bHiddenResult[ i1 ];
            bHiddenResult[ i1 ] = bTemp;
        }

        // re-arrange all & save it to _bIsSuccess[]
        for( i1 = 0; i1 < _nPlayTimes; i1++ )
        {
            _bIsSuccess[ i1 ] = bPlayResult[ i1 ];
        }
        for( i1 = 0; i1 < nHiddenTimes; i1++ )
        {
            // Hidden results are appended after the played ones.
            _bIsSuccess[ i1 + _nPlayTimes ] = bHiddenResult[ i1 ];
        }
    }

    /// <summary>
    /// Create Score List
    /// </summary>
    private void CreateScoreList()
    {
        // first decide all score -> _nPlayScoreSuccess, _nPlayScoreFailed, _nHiddenScoreSuccess, _nHiddenScoreFailed
        int nScoreNum = _nSuccessTimes;
        // All failures share one extra average unit; 5 successes with 2 failures and a total of
        // 1200 gives 6 units of 200.
        if( _nFailedTimes > 0 )
        {
            nScoreNum++;
        }
        int nAverageScore = GetTotalScore() / nScoreNum;
        if( _bHasDiamond )
        {
            // With a diamond the unit shrinks to two thirds, e.g. 200 becomes 133, matching the
            // 1.5 multiplier applied to the shown total below.
            nAverageScore = ( int )( nAverageScore / 1.5f );
        }
    
        int[] nPlayScoreSuccess = new int[ _nSuccessTimes ];
        int[] nPlayScoreFailed = new int[ _nFailedTimes ];

        int i1;
        int nBalance = 0;
        int nDiffTemp = 0;
        for( i1 = 0; i1 < nPlayScoreSuccess.Length; i1++ )
        {
            nDiffTemp = 0;
            if( i1 != nPlayScoreSuccess.Length - 1 )
            {
                // Every score but the last gets a random offset from cs_random.RandomInt(-30, 30)
                // percent of the average.
                nDiffTemp = ( int )( nAverageScore * cs_random.RandomInt( -30, 30 ) * 0.01 );
            }
            // Subtracting the previous offset cancels it, so the scores sum to average times
            // count; offsets +20 and -10 on 200 give 220, 170, 210, summing 600.
            nPlayScoreSuccess[ i1 ] = nAverageScore + nDiffTemp - nBalance;
            // The last entry has no offset, so nBalance ends each loop at 0.
            nBalance = nDiffTemp;
        }
        int nAverageFailedScore = 0;
        if( _nFailedTimes != 0 )
        {
            // One average unit is split among the played failures; 200 over 2 failures gives 100
            // each.
            nAverageFailedScore = nAverageScore / _nFailedTimes;
        }
        for( i1 = 0; i1 < nPlayScoreFailed.Length; i1++ )
        {
            nDiffTemp = 0;
            if( i1 != nPlayScoreFailed.Length - 1 )
            {
                nDiffTemp = ( int )( nAverageFailedScore * cs_random.RandomInt( -30, 30 ) * 0.01 );
            }
            nPlayScoreFailed[ i1 ] = nAverageFailedScore + nDiffTemp - nBalance;
            nBalance = nDiffTemp;
        }

        // Hidden successes are the hidden buttons left after the hidden failures, matching the
        // count of true entries placed after _nPlayTimes.
        int nHiddenSuccessTimes = TOTAL_BTN_NUM - _nPlayTimes - ( MAX_FAILED_TIMES - _nFailedTimes );
        int nHiddenFailedTimes = MAX_FAILED_TIMES - _nFailedTimes;
        int[] nHiddenScoreSuccess = new int[ nHiddenSuccessTimes ];
        int[] nHiddenScoreFailed = new int[ nHiddenFailedTimes ];
        for( i1 = 0; i1 < nHiddenScoreSuccess.Length; i1++ )
        {
            // nBalance is 0 here, so hidden scores are independent offsets whose sum is not
            // balanced.
            nDiffTemp = ( int )( nAverageScore * cs_random.RandomInt( -30, 30 ) * 0.01 );
            nHiddenScoreSuccess[ i1 ] = nAverageScore + nDiffTemp - nBalance;
        }
        for( i1 = 0; i1 < nHiddenScoreFailed.Length; i1++ )
        {
            nDiffTemp = ( int )( nAverageFailedScore * cs_random.RandomInt( -30, 30 ) * 0.01 );
            nHiddenScoreFailed[ i1 ] = nAverageFailedScore + nDiffTemp;
        }

        // Save _bIsSuccess & Score To _scoreContainer
        int nSuccessIndex = 0;
        int nFailedIndex = 0;
        int nHiddenSuccessIndex = 0;
        int nHiddenFailedIndex = 0;
        int nScore = 0;
        int nTotalShow = 0;
        // Buttons are walked in order, taking the next score from the list matching each button's
        // played or hidden status and result, so the container ends with ten scores aligned with
        // _bIsSuccess.
        for( i1 = 0; i1 < TOTAL_BTN_NUM; i1++ )
        {
            if( i1 < _nPlayTimes )
            {
                if( _bIsSuccess[ i1 ] )
                {
                    nScore = nPlayScoreSuccess[ nSuccessIndex ];
                    nSuccessIndex++;
                }
                else
                {
                    nScore = nPlayScoreFailed[ nFailedIndex ];
                    nFailedIndex++;
                }
                // Only played buttons count toward the shown total.
                nTotalShow += nScore;
            }
            else
            {
                if( _bIsSuccess[ i1 ] )
                {
                    nScore = nHiddenScoreSuccess[ nHiddenSuccessIndex ];
                    nHiddenSuccessIndex++;
                }
                else
                {
                    nScore = nHiddenScoreFailed[ nHiddenFailedIndex ];
                    nHiddenFailedIndex++;
                }
            }
            _scoreContainer.Add( nScore );
        }

        if( _bHasDiamond )
        {
            // The diamond adds half again to the played total, which is then compared with the
            // full total.
            nTotalShow = ( int )( nTotalShow * 1.5f );
        }
        if( nTotalShow > GetTotalScore() )
        {
            Debug.Log( "ERROR" );
        }
    }

    /// <summary>
    /// Create Bone Pieces List
    /// </summary>
    private void CreateBonePartsList()
    {
        for( int i1 = 0; i1 < MAX_SUCCESS_TIMES; i1++ )
        {
            // Fills parts 1 to 5 before the array is passed to ShuffleArrayInt.
            _nBoneParts[ i1 ] = i1 + 1;
        }
        ShuffleArrayInt( _nBoneParts );
    }

    /// <summary>
    /// Decide Diamond Index
    /// </summary>
    private void DecideDiamondIndex()
    {
        if( _bHasDiamond )
        {
            // Bounds are 0 and _nPlayTimes - 1, limiting the diamond to played positions.
            _nDiamondIndex = cs_random.RandomInt( 0, _nPlayTimes - 1 );
        }
    }

    private void Init()
    {
    }

}
