/*
 * Splits the total score into per-turn amounts for an awards bonus with gamePlay 1 to 5 turns.
 * initGameRule sets the turn count and a divisor, builds one offset per turn but the last, fills
 * and sorts the turn scores, and for plays below 5 moves the smallest to the end. The turn scores
 * sum to the total divided by the divisor, truncated.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// cs_BonusRewardFilmAwards
/// </summary>
public class cs_BonusRewardFilmAwards : cs_BonusRewardBase 
{
    /// <summary>
    /// Multipliers starting at -2, one per turn except the last.
    /// </summary>
    List<int> offsetInt = new List<int>();
    private int myAllScore;
    private int m_gamePlay;
    private int turn;
    private float _doubleRule;
    private List<int> _gameTurnScore = new List<int>();

    public cs_BonusRewardFilmAwards( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum ) : base( gameLevel, gamePlay, rewardParams, maxContainerNum ) 
    {
        m_gamePlay = gamePlay;
        myAllScore = GetTotalScore();
    }

    public float getDoubleRule
    {
        get { return _doubleRule; }
    }

    public List<int> getGameTurnScore
    {
        get { return _gameTurnScore; }
    }

    public void initGameRule()
    {
        switch( m_gamePlay )
        {
            case 1:
                turn = 1;
                _doubleRule = 1.1f;
                break;
            case 2:
                turn = 2;
                _doubleRule = 1.3f;
                break;
            case 3:
                turn = 3;
                _doubleRule = 1.5f;
                break;
            case 4:
                turn = 4;
                _doubleRule = 1.7f;
                break;
            case 5:
                turn = 5;
                _doubleRule = 1.9f;
                break;
            default:
                Debug.LogError( "it could not access gamePlay!!: " + m_gamePlay );
                break;
        }

        // -2 -1 0 1
        for( int i = 0; i < turn - 1; i++ )
        {
            int tempI = -2 + i;
            offsetInt.Add( tempI );
        }

        // Offsets must be built first because setRandGameRule iterates them.
        setRandGameRule();
        _gameTurnScore.Sort();

        // Play 5 keeps ascending order; other plays end with their smallest score.
        if( m_gamePlay < 5 )
        {
            lastScoreMin();
        }
    }

    private void setRandGameRule()
    {
        // Total 1500 in play 3 gives 1000, an average of 333, a step of 111, scores 111 and 222,
        // and a last of 667.
        int twoSocre = (int)((float)myAllScore / _doubleRule);
        int avgScore = twoSocre / turn;
        int randScore = avgScore / turn;
        int usedScore = 0;
        for( int i = 0; i < offsetInt.Count; i++ )
        {
            int randTempScore = ( avgScore + ( offsetInt[ i ] * randScore ) );
            _gameTurnScore.Add( randTempScore );
            usedScore += randTempScore;
        }

        // The last score absorbs all rounding so the list sums exactly to twoSocre.
        int last = twoSocre - usedScore;
        _gameTurnScore.Add( last );
    }

    private void lastScoreMin()
    {
        // After sorting, index 0 is the smallest, so [111, 222, 667] becomes [222, 667, 111].
        int tempSocre = _gameTurnScore[ 0 ];
        _gameTurnScore.RemoveAt( 0 );
        _gameTurnScore.Add( tempSocre );
    }
    public void reset()
    {
        myAllScore = 0;
        m_gamePlay = 0;
        turn = 0;
        _doubleRule = 0f;
        offsetInt.Clear();
        _gameTurnScore.Clear();
        // After reset, getGameTurnScore returns null.
        offsetInt = null;
        _gameTurnScore = null;
    }
}
