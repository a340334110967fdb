using UnityEngine;
using System;

/// <summary>
/// cs_BonusRewardDog
/// </summary>
public class cs_BonusRewardDog : cs_BonusRewardBase
{
    /// <summary>
    /// Eaten foods fill slots 0.._nEatTimes-1, and the remaining slots up to 8 are decoys.
    /// </summary>
    private int FOOD_NUM = 8;

    private int _nEatTimes;
    private float[] _fScore;
    private int[] _nScore;

    //----------------------------------------
    // Constructor
    //----------------------------------------
    public cs_BonusRewardDog( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum )
            : base( gameLevel, gamePlay, rewardParams, maxContainerNum ) { }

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

        // init
        Init();

        // Sorce Divide
        SorceDivide();

        // Set the score to the container
        SetScore();
    }

    /// <summary>
    /// Set GameStory
    /// </summary>
    public void SetGameStory()
    {
        // Stories 3..8 set the eat count directly; any other ID falls back to 4.
        switch( GetGameStoryID() )
        {
            case 3:
                _nEatTimes = 3;
                break;
            case 4:
                _nEatTimes = 4;
                break;
            case 5:
                _nEatTimes = 5;
                break;
            case 6:
                _nEatTimes = 6;
                break;
            case 7:
                _nEatTimes = 7;
                break;
            case 8:
                _nEatTimes = 8;
                break;
            default:
                _nEatTimes = 4;
                break;
        }
    }

    /// <summary>
    /// Init 
    /// </summary>   
    private void Init()
    {
        // 8Food
        _fScore = new float[ FOOD_NUM ];
        // Food before Shuffle Array
        _nScore = new int[ FOOD_NUM ];
    }

    private void SorceDivide()
    {
        //Set array of max value for random num
        float fMaxValue = ( GetTotalScore() / _nEatTimes ) * 2;
        float fUsedScore = 0;

        // Get Food Random Score
        for( int i = 0; i < _nEatTimes; i++ )
        {
            _fScore[ i ] = ( fMaxValue * randomIntBy( 2, 8 ) / 10f );
            fUsedScore += _fScore[ i ];
        }

        // The variance of Used and Total Score
        float usedDifferent = RefineScore( GetTotalScore(), 5 ) - fUsedScore;

        // The degree of overage or default
        float fTimeAverage = usedDifferent / _nEatTimes;

        #region is > 0
        // A shortfall is spread evenly over every food; an excess is taken off instead, with each
        // score floored at 5.
        if( usedDifferent > 0 )
            for( int i = 0; i < _nEatTimes; i++ )
            {
                if( _fScore[ i ] > 0 )
                    _fScore[ i ] += fTimeAverage;
            }
        #endregion

        #region is <= 0
        else
        {
            float unusedDiff = 0;

            for( int i = 0; i < _nEatTimes; i++ )
            {
                if( _fScore[ i ] > 0 )
                {
                    _fScore[ i ] += fTimeAverage - unusedDiff;
                    if( _fScore[ i ] < 5 )
                    {
                        unusedDiff = 5 - _fScore[ i ];
                        _fScore[ i ] = 5;
                    }
                    else
                    {
                        unusedDiff = 0;
                    }
                }
            }

            for( int i = 0; i < _nEatTimes; i++ )
            {
                // Whatever the floor at 5 could not absorb comes off the first food that stays
                // above 5 afterwards.
                if( unusedDiff > 0 && _fScore[ i ] > 5 + unusedDiff )
                {
                    _fScore[ i ] -= unusedDiff;
                    unusedDiff = 0;
                }
            }
        }
        #endregion


        float maxScore = 0;

        //Refine the score as the multiple of 5
        float minScore = GetTotalScore();
        int minScoreIndex = 0;
        float sumScore = 0;


        for( int i = 0; i < _nEatTimes; i++ )
        {
            // i < _nEatTimes Score 
            _fScore[ i ] = RefineScore( Mathf.FloorToInt( _fScore[ i ] ), 5 );
            sumScore += _fScore[ i ];
            if( _fScore[ i ] > maxScore )
            {
                maxScore = _fScore[ i ];
            }
            if( _fScore[ i ] < minScore )
            {
                minScore = _fScore[ i ];
                minScoreIndex = i;
            }
        }

        // Rounding drift goes to the smallest food, so the eaten scores add up exactly to the
        // total.
        _fScore[ minScoreIndex ] += ( GetTotalScore() - sumScore );
        // Food Bottom3 Score
        // i >= _nEatTimes Score  
        for( int i = _nEatTimes; i < FOOD_NUM; i++ )
        {
            // Each later decoy may draw a higher factor, e.g. 0.4..0.9 then up to 1.2, times the
            // top eaten score.
            _fScore[ i ] = RefineScore( Mathf.FloorToInt( ( randomIntBy( 4, 9 + 3 * ( i - _nEatTimes ) ) / 10.0f ) * maxScore ), 5 );
        }

        for( int i = 0; i < _fScore.Length; i++ )
        {
            _nScore[ i ] = Mathf.FloorToInt( _fScore[ i ] );      
        }

        // random array by range _nEatTimes, FOOD_NUM
        RandomIntArrayByRange( _nScore, _nEatTimes, FOOD_NUM );
    }

    private void SetScore()
    {
        for( int i = 0; i < _fScore.Length; i++ )
        {
            _scoreContainer.Add( _nScore[i] );
        }
    }


    /// <summary>   
    /// ex: 1~12
    /// randomIntBy( 1, 13 );
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    private int randomIntBy( int min, int max )
    {
        //Random.value returns [0.0, 1.0]
        //+1 means if Random.value = 1, then it would get 12.99 -> 12
        return Mathf.FloorToInt( UnityEngine.Random.value * ( max + 1 - min ) + min );
    }

    public int getEatTime()
    {
        return _nEatTimes;
    }
}
