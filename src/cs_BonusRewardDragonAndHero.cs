/*
 * Scripts a hero-versus-enemy bonus battle from the gamePlay value 1 to 7 and splits the total
 * score across its turns. After construction, initGameRule sets turns and how much HP each side
 * loses, then fills enemyLoseHp with per-turn enemy damage and sets the hero's average loss per
 * turn. Plays 1 to 3 leave the enemy alive and the hero losing all 100 HP; plays 4 to 7 kill the
 * enemy and reserve a tenth of the total as rewardFinal. getTurnSocre converts a turn's damage
 * into its share of the remaining score, and reset clears the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardDragonAndHero : cs_BonusRewardBase
{
    /// <summary>
    /// Captured once in the constructor from the base total score.
    /// </summary>
    private int myAllScore;
    private int m_gamePlay;
    private int turn;
    private int totalEnemyLoseHp;
    private int totalHeroLoseHp;
    private int _rewardFinal;
    private int enemyTotalLose;
    private int _heroAvgLoseHp;
    private enum POWER {MAGIC = 50, ARROW = 30, SWORD = 20, DRAGON = 1 };
    /// <summary>
    /// Damage values in descending order; the branches in setRandGameRule rely on index 0 being the
    /// largest.
    /// </summary>
    private int[] playerPower = new int[]{50, 30, 20};
    /// <summary>
    /// Enemy damage per turn in play order; in plays 1 to 3 an entry of 1 is not added to
    /// enemyTotalLose.
    /// </summary>
    private List<int> _enemyLoseHp = new List<int>();
    private List<int> _heroLoseHp = new List<int>();

    public cs_BonusRewardDragonAndHero( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum ) : base( gameLevel, gamePlay, rewardParams, maxContainerNum )
    {
        m_gamePlay = gamePlay;
        myAllScore = GetTotalScore();
    }

    public int rewardFinal
    {
        get { return _rewardFinal; }
        set { _rewardFinal = value; }
    }

    public List<int> enemyLoseHp
    {
        get { return _enemyLoseHp; }
    }

    public List<int> heroLoseHp
    {
        get { return _heroLoseHp; }
    }

    public int heroAvgLoseHp
    {
        get { return _heroAvgLoseHp; }
        set { _heroAvgLoseHp = value; }
    }

    public void initGameRule()
    {

        switch( m_gamePlay )
        {
            case 1:
                turn = 2;
                totalEnemyLoseHp = 20;
                totalHeroLoseHp = 100;
                break;
            case 2:
                turn = 3;
                // Int Range excludes 71, so the enemy loses 30 to 70 HP.
                totalEnemyLoseHp = 100 - UnityEngine.Random.Range( 30, 71 );
                totalHeroLoseHp = 100;
                break;
            case 3:
                turn = 4;
                // The enemy loses 70 to 90 HP.
                totalEnemyLoseHp = 100 - UnityEngine.Random.Range( 10, 31 );
                totalHeroLoseHp = 100;
                break;
            case 4:
                turn = 4;
                totalEnemyLoseHp = 100;
                // The hero loses 70 to 90 HP while the enemy loses all 100.
                totalHeroLoseHp = 100 - UnityEngine.Random.Range( 10, 31 );
                // A tenth of the total is held back, and getTurnSocre divides only the rest among
                // turns.
                _rewardFinal = myAllScore / 10;
                break;
            case 5:
                turn = 3;
                totalEnemyLoseHp = 100;
                // The hero loses 40 to 70 HP.
                totalHeroLoseHp = 100 - UnityEngine.Random.Range( 30, 61 );
                _rewardFinal = myAllScore / 10;
                break;
            case 6:
                turn = 2;
                totalEnemyLoseHp = 100;
                // The hero loses 5 to 40 HP.
                totalHeroLoseHp = 100 - UnityEngine.Random.Range( 60, 96 );
                _rewardFinal = myAllScore / 10;
                break;
            case 7:
                turn = 1;
                totalEnemyLoseHp = 100;
                totalHeroLoseHp = 0;
                _rewardFinal = myAllScore / 10;
                break;
            default:
                Debug.LogError( "it could not access gamePlay!!: " + m_gamePlay );
                break;
        }
        // Runs after the switch because it reads turn and both HP totals.
        setRandGameRule();
    }

    private void setRandGameRule()
    {
        int usedTurn = 0;
        // Each turn picks a damage no larger than the enemy HP still to lose, so the remainder
        // never goes negative.
        if( m_gamePlay < 4 )//1~3
        {
            int leftLoseHpLeft = totalEnemyLoseHp;
            for( int i = 0; i < turn; i++ )
            {
                if( leftLoseHpLeft >= playerPower[ 0 ] )
                {
                    // With 50 or more left, any of 50, 30 or 20.
                    int killMonster0 = UnityEngine.Random.Range( 0, 3 );
                    leftLoseHpLeft -= playerPower[ killMonster0 ];
                    _enemyLoseHp.Add( playerPower[ killMonster0 ] );
					usedTurn++;
					enemyTotalLose += playerPower[ killMonster0 ];
                }
                else if( leftLoseHpLeft < playerPower[ 0 ] && leftLoseHpLeft >= playerPower[ 1 ] )
                {
                    // With 30 to 49 left, 30 or 20.
                    int killMonster1 = UnityEngine.Random.Range( 1, 3 );
                    leftLoseHpLeft -= playerPower[ killMonster1 ];
                    _enemyLoseHp.Add( playerPower[ killMonster1 ] );
					usedTurn++;
					enemyTotalLose += playerPower[ killMonster1 ];
                }
                else if( leftLoseHpLeft < playerPower[ 1 ] && leftLoseHpLeft >= playerPower[ 2 ] )
                {
                    int killMonster2 = 2;
                    leftLoseHpLeft -= playerPower[ killMonster2 ];
                    _enemyLoseHp.Add( playerPower[ killMonster2 ] );
					usedTurn++;
					enemyTotalLose += playerPower[ killMonster2 ];
                }
                else
                {
                    // With under 20 left the turn counts double; play 1 needs 20 HP over 2 turns,
                    // giving entries 20 and 1, usedTurn 3 and a hero average of 33.
                    _enemyLoseHp.Add( 1 );
					usedTurn += 2;
                }
            }
			// Integer division, so 100 over 3 turns is 33.
			_heroAvgLoseHp = 100 / usedTurn;
            // The list is shuffled in place; the returned reference is not needed.
            ListRandom( _enemyLoseHp );

        }
        else if( m_gamePlay == 4 )
        {
            // One of three fixed sequences; usedTurn need not equal the number of entries, e.g. 5
            // for four entries.
            int gameCall = UnityEngine.Random.Range( 0, 3 );
            if( gameCall == 0 )
            {
                _enemyLoseHp.Add( 50 );//magic
                _enemyLoseHp.Add( 1 );
                _enemyLoseHp.Add( 30 );
                _enemyLoseHp.Add( 20 );
                usedTurn = 4;
            }
            else if( gameCall == 1 )
            {
                _enemyLoseHp.Add( 1 );
                _enemyLoseHp.Add( 50 );
                _enemyLoseHp.Add( 1 );
                _enemyLoseHp.Add( 50 );
                usedTurn = 5;

            }
            else if( gameCall == 2 )
            {
                _enemyLoseHp.Add( 30 );//arrow
                _enemyLoseHp.Add( 20 );
                _enemyLoseHp.Add( 20 );
                _enemyLoseHp.Add( 30 );
                usedTurn = 3;
            }
            // enemyTotalLose is fixed at 100 here, the divisor getTurnSocre uses, whatever the
            // entries add up to.
            _heroAvgLoseHp = totalHeroLoseHp / usedTurn;
            enemyTotalLose = 100;
        }
        else if( m_gamePlay == 5 )
        {
            // Int Range excludes 2, so one of two sequences.
            int gameCall = UnityEngine.Random.Range( 0, 2 );
            if( gameCall == 0 )
            {
                _enemyLoseHp.Add( 50 );//magic
                _enemyLoseHp.Add( 30 );
                _enemyLoseHp.Add( 20 );
                usedTurn = 2;
            }
            else if( gameCall == 1 )
            {
                _enemyLoseHp.Add( 1 );
                _enemyLoseHp.Add( 50 );
                _enemyLoseHp.Add( 50 );
                usedTurn = 3;

            }
            _heroAvgLoseHp = totalHeroLoseHp / usedTurn;
            enemyTotalLose = 100;
        }
        else if( m_gamePlay == 6 )
        {
            _enemyLoseHp.Add( 50 );//magic
            _enemyLoseHp.Add( 50 );
            usedTurn = 1;
            // A single turn, so the hero average equals the whole HP loss.
            _heroAvgLoseHp = totalHeroLoseHp / usedTurn;
            enemyTotalLose = 100;
        }
        else if( m_gamePlay == 7 )
        {
            // One 100-damage hit and no hero loss.
            _enemyLoseHp.Add( 100 );//magic
            _heroAvgLoseHp = 0;
            enemyTotalLose = 100;
        }
    }

    private List<int> ListRandom( List<int> myList )
    {
        int randomIndex = 0;
        int temp = 0;
        for( int i = 0; i < myList.Count - 1; i++ )
        {
            // The partner index stays below Count - 2 and i stops at Count - 2, so the final entry
            // stays in place.
            randomIndex = UnityEngine.Random.Range( 0, myList.Count - 1 - 1 ); //turn-1-1
            if( randomIndex != i )
            {
                temp = myList[ i ];
                myList[ i ] = myList[ randomIndex ];
                myList[ randomIndex ] = temp;
            }
        }
        return myList;
    }

    public int getTurnSocre( int _precentS )
    {
        int turnScore = 0;
        // Multiplication happens before integer division; total 1000 in play 4 with 50 damage
        // gives 900 * 50 / 100 = 450.
        turnScore = ( myAllScore - _rewardFinal ) * _precentS / enemyTotalLose;
        return turnScore;
    }

    public void reset()
    {
        myAllScore = 0;
        m_gamePlay = 0;
        turn = 0;
        enemyTotalLose = 0;
        totalEnemyLoseHp = 0;
        totalHeroLoseHp = 0;
        _heroAvgLoseHp = 0;
        _rewardFinal = 0;
        _enemyLoseHp.Clear();
        _heroLoseHp.Clear();
        // After reset, enemyLoseHp and heroLoseHp return null.
        _enemyLoseHp = null;
        _heroLoseHp = null;
    }
}
