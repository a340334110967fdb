/*
 * Chooses the rice and fish items for each round of a boat bonus and divides the total score into
 * equal-sum random pieces. DecideResult maps the story ID to item arrays, a count of effective
 * rounds and remaining life points; the score unit is the total divided by their sum. SetScoreList
 * then makes that many scores whose sum is exactly unit times count, and stores them sorted
 * ascending for GetRealScorePoint. The item getters read the arrays by round index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// cs_BonusRewardDragonBoat
/// </summary>
public class cs_BonusRewardDragonBoat : cs_BonusRewardBase 
{
    private enum story { PlayDragonBoatDeadInFirstRound = 1, PlayDragonBoatDeadInSecondRound, PlayDragonBoatDeadInThirdRound, PlayDragonBoatHasOneHeartInYheEnd, PlayDragonBoatHasTwoHeartInTheEnd, PlayDragonBoatHasNoHurtInTheEnd }
    public enum riceOrFish { Two = 1, Three, Five}
    private int _scorePoint;
    private int _effective;
    /// <summary>
    /// Hearts left at the end: 0 for stories 1 to 3, then 1 to 3 for stories 4 to 6.
    /// </summary>
    private int _lifePoint;
    /// <summary>
    /// One entry per round; rounds not set by a drama stay 0.
    /// </summary>
    private int[] _riceballs = new int[3];
    private int[] _fishs = new int[3];
    /// <summary>
    /// Drama assigns these by reference and shuffles them in place, so after it runs they hold the
    /// permuted order.
    /// </summary>
    private int[] _dramaThreeRice = new int[]{ 1, 3, 2 };
    private int[] _dramaThreeFish = new int[]{ 2, 1, 3 };
    private int[] _dramaFourRice = new int[]{ 2, 1, 3 };
    private int[] _dramaFourFish = new int[]{ 3, 1, 2 };
    private int[] _dramaFiveRice = new int[]{ 1, 3, 2 };
    private int[] _dramaFiveFish = new int[]{ 2, 3, 1 };
    private int[] _dramaSixRice = new int[]{ 1, 2, 3 };
    private int[] _dramaSixFish = new int[]{ 1, 2, 3 };
    private List<int> _scoreList = new List<int>();

    public cs_BonusRewardDragonBoat( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum ) : base( gameLevel, gamePlay, rewardParams, maxContainerNum ) 
    {
    }

    /// <summary>
    /// Init Score To Container
    /// </summary>
    protected override void InitScoreToContainer()
    {
        DecideResult();
    }

    /// <summary>
    /// Decide Result
    /// 1. 所有遊戲共用 總分/回合得分=n，所以總得分/回合得分數一定為整數
    /// 2. 第一個story是回合得分剛好是該局的3倍(2/3) 如果下一回合被淘汰那麼剩下的道具得分平均 ex (2,2,16)
    /// 3. 第二個story是有兩倍獎勵的組合 分別是 (4/3/2)(3/1/2)(2/3/1)，再隨機挑一組
    /// 4. 第三、四、五、六個story都有5倍獎勵(道具組合使用燒餅=3、魚=2)
    /// </summary>
    private void DecideResult()
    {
        switch( GetGameStoryID() )
        {
            case 1://DeadInFirstRound
                DramaOne();
                _effective = 2;
                _lifePoint = 0;
                break;
            case 2://DeadInSecondRound
                DramaTwo();
                _effective = 5;
                _lifePoint = 0;
                break;
            case 3://DeadInThirdRound
                Drama( GetGameStoryID() );
                _effective = 7;
                _lifePoint = 0;
                break;
            case 4://HasOneHeartInYheEnd
                Drama( GetGameStoryID() );
                _effective = 8;
                _lifePoint = 1;
                break;
            case 5://HasTwoHeartInTheEnd
                Drama( GetGameStoryID() );
                _effective = 9;
                _lifePoint = 2;
                break;
            case 6://HasNoHurtInTheEnd
                Drama( GetGameStoryID() );
                _effective = 10;
                _lifePoint = 3;
                break;
        }

        // Integer division; a total of 1000 for story 1 gives 1000 / 2 = 500.
        _scorePoint = GetTotalScore() / ( _effective + _lifePoint );
        SetScoreList();
    }
    
    /// <summary>
    /// (1,3)
    /// </summary>
    private void DramaOne()
    {
        // Only round 0 is set; rounds 1 and 2 keep 0.
        _riceballs[ 0 ] = 1;
        _fishs[ 0 ] = 3;
    }

    /// <summary>
    /// 1.(1,3),(2,1/2)
    /// 2.(1,2),(2,3)
    /// 3.(2,3),(1,2)
    /// </summary>
    private void DramaTwo()
    {
        // Int Range excludes 3, so one of three combinations.
        switch( UnityEngine.Random.Range( 0, 3 ) )
        {
            case 0:
                int riceBoll = UnityEngine.Random.Range( 0, 1 );
                if( riceBoll == 0 )
                {
                    _riceballs[ 0 ] = 2;
                    int fish = UnityEngine.Random.Range( 0, 1 );
                    if( fish == 0 )
                    {
                        _fishs[ 0 ] = 1;
                    }
                    else
                    {
                        _fishs[ 0 ] = 2;
                    }
                }
                else
                {
                    _riceballs[ 0 ] = 3;
                    int fish = UnityEngine.Random.Range( 0, 1 );
                    if( fish == 0 )
                    {
                        _fishs[ 0 ] = 1;
                    }
                    else
                    {
                        _fishs[ 0 ] = 2;
                    }
                }
                _riceballs[ 1 ] = 1;
                _fishs[ 1 ] = 3;
                break;
            case 1:
                _riceballs[ 0 ] = 1;
                _fishs[ 0 ] = 2;
                _riceballs[ 1 ] = 2;
                _fishs[ 1 ] = 3;
                break;
            case 2:
                _riceballs[ 0 ] = 2;
                _fishs[ 0 ] = 3;
                _riceballs[ 1 ] = 1;
                _fishs[ 1 ] = 2;
                break;
        }
    }

    private void Drama( int DramaNumber)
    {
        switch( DramaNumber )
        {
            case 3:
                _riceballs = _dramaThreeRice;
                _fishs = _dramaThreeFish;
                break;
            case 4:
                _riceballs = _dramaFourRice;
                _fishs = _dramaFourFish;
                break;
            case 5:
                _riceballs = _dramaFiveRice;
                _fishs = _dramaFiveFish;
                break;
            case 6:
                _riceballs = _dramaSixRice;
                _fishs = _dramaSixFish;
                break;
        }

        int temp;
        int temp2;
        int index;
        // Rice and fish are swapped with the same index, so each round's pair moves as a unit;
        // story 3's pairs (1,2), (3,1), (2,3) are only reordered.
        for( int i = 0; i < _riceballs.Length; i++ )
        {
            // Int Range excludes Length, so every position can be chosen.
            index = UnityEngine.Random.Range( 0, _riceballs.Length );
            temp = _riceballs[ i ];
            _riceballs[ i ] = _riceballs[ index ];
            _riceballs[ index ] = temp;

            temp2 = _fishs[ i ];
            _fishs[ i ] = _fishs[ index ];
            _fishs[ index ] = temp2;
        }
    }
    public int GetRiceBallByRound( int index )
    {
        // No bounds check; valid rounds are 0 to 2.
        return _riceballs[ index ];
    }
    public int GetFishByRound( int index )
    {
        return _fishs[ index ];
    }

    public int GetScorePoint()
    {
        return _scorePoint;
    }

    public int GetLifePoint()
    {
        return _lifePoint;
    }

    private void SetScoreList()
    {
        _scoreList.Clear();
        float temp = 0;
        int a = 0;
        int b = 0;
        // The loop makes one score per effective round plus life point.
        for( int i = 0; i < ( _effective + _lifePoint ); i++ )
        {           
                if( i != ( _effective + _lifePoint - 1 ) )
                {
                 // Float Range is inclusive, so each factor is 0.7 to 1.3.
                 temp = 1f + UnityEngine.Random.Range( -0.3f, 0.3f );
                 // Adds the shortfall or excess carried from the previous score so the amounts
                 // telescope.
                 a = ( int )( GetScorePoint() * temp )+b;
                 b = GetScorePoint() - ( int )( GetScorePoint() * temp );
                }
                else
                {
                 // The last score takes the unit plus the carry, so the list sums to exactly unit
                 // times count; unit 500 with factor 1.2 gives 600, then 500 - 100 = 400.
                 a = GetScorePoint() + b;
                }
                _scoreList.Add( a );
                Debug.Log( "RealScore:" + a );
            
        }
        // Sorting ascending means indexes follow score size, not generation order.
        _scoreList.Sort();
        for( int i = 1; i < _scoreList.Count; i++ )
        {
            Debug.Log( "RealScoreSort:" + _scoreList[i] );
        }
    }

    public int GetRealScorePoint( int index )
    {
        // Out-of-range indexes give 0.
        if( index >= 0 && index < _scoreList.Count )
        {
            return _scoreList[ index ];
        }
        return 0;
    }
}
