/*
 * Scripts the sprite war bonus fight: damage per turn on the enemy and on the hero, plus a final
 * reward. initGameRule uses gamePlay 1 to 7 to pick the turn count, how much of each health bar is
 * lost and the hero's damage budget, and then splits the budgets into per-turn lists. In gamePlay
 * 1 to 3 the enemy loses only part of its bar. In gamePlay 4 to 7 the hero does, and a tenth of
 * the total is kept back as _rewardFinal. The two getPercentBlood methods turn a list entry into a
 * percent of a bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardSpriteWar : cs_BonusRewardBase {

	int myAllScore;
	int myHeroAllScore;
	int m_gamePlay;
	int turn;
	int totalEnemyLoseHp;
	int totalHeroLoseHp;
    int offsetS;

    public int avgHeroDam;

	/// <summary>
	/// Stays 0 for gamePlay 1 to 3 unless it is set through rewardFinal, so in those stories the
	/// whole total goes to enemy damage.
	/// </summary>
	int _rewardFinal;

	List<int> _squelchData = new List<int>(); 
	List<int> _enemyLoseHp = new List<int>();
	List<int> _heroLoseHp = new List<int>();

	public cs_BonusRewardSpriteWar(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum){
		m_gamePlay = gamePlay;
		myAllScore = GetTotalScore();
	}

	public int rewardFinal {
		get {
			return _rewardFinal;
		}set {
			_rewardFinal = value;
		}
	}

	public List<int> squelchData {
		get {
			return _squelchData;
		}
	}
	public List<int> enemyLoseHp {
		get {
			return _enemyLoseHp;
		}
	}
	public List<int> heroLoseHp {
		get {
			return _heroLoseHp;
		}
	}

	public void initGameRule() {

		switch (m_gamePlay) {
			case 1 :
				turn = 4;
				//70~85
				totalEnemyLoseHp = 100 - UnityEngine.Random.Range(70, 86);
				totalHeroLoseHp = 100;
				// The hero's budget is twice the total in gamePlay 1 and 2, the total in 3 and 4,
				// half the total in 5 and 6, and a fifth in 7.
				myHeroAllScore = myAllScore * 2;
				break;
			case 2 :
				turn = 4;
				//30~70
				totalEnemyLoseHp = 100 - UnityEngine.Random.Range(30, 71);
				totalHeroLoseHp = 100;
				myHeroAllScore = myAllScore * 2;
				break;
			case 3 :
				turn = 6;
				//10~30
				totalEnemyLoseHp = 100 - UnityEngine.Random.Range(10, 31);
				totalHeroLoseHp = 100;
				myHeroAllScore = myAllScore;
				break;
			case 4 :
				turn = 5;
				totalEnemyLoseHp = 100;
				//10~25
				totalHeroLoseHp = 100 - UnityEngine.Random.Range(10, 26);
				myHeroAllScore = myAllScore;
				_rewardFinal = myAllScore / 10;
				break;
			case 5 :
				turn = 5;
				totalEnemyLoseHp = 100;
				//25~50
				totalHeroLoseHp = 100 - UnityEngine.Random.Range(25, 51);
				myHeroAllScore = myAllScore / 2;
				_rewardFinal = myAllScore / 10;
				break;
			case 6 :
				turn = 5;
				totalEnemyLoseHp = 100;
                 //50~75
				totalHeroLoseHp = 100 - UnityEngine.Random.Range(50, 76);
				myHeroAllScore = myAllScore / 2;
				_rewardFinal = myAllScore / 10;
				break;
			case 7 :
				turn = 3;
				totalEnemyLoseHp = 100;
				//75~95
				totalHeroLoseHp = 100 - UnityEngine.Random.Range(75, 96);
				myHeroAllScore = myAllScore / 5;
				_rewardFinal = myAllScore / 10;
				break;
			default :
			Debug.LogError("it could not access gamePlay!!: " + m_gamePlay);
				break;
		}

		setRandGameRuleEnemyLoseHp();
        setRandGameRuleHeroLoseHp();
    }

	private void setRandGameRuleEnemyLoseHp() {
		if (m_gamePlay > 0) {
			//對敵人造成的傷害只要扣除了FinalScore的獎勵即可
			int tmpScore = myAllScore - _rewardFinal;
			//平均一回合的傷害量
			int average = tmpScore / turn;
			//所有回合的總傷害量
			int allDamage = 0;

            //平均傷害
            avgHeroDam = average;
            
			// Each of the first turn - 1 turns takes the average, 10 less or 10 more. The last
			// turn takes what is left, so the list adds up to tmpScore. Example: total 1000 at
			// gamePlay 4 gives 900 over 5 turns with an average of 180, and 170, 190, 180, 180
			// leave 180.
			for (int i = 0 ; i < turn -1 ; i++) {
				int rand = UnityEngine.Random.Range(0, 3);
                if (rand == 0)
                {
                    _enemyLoseHp.Add(average - 10);
					allDamage += (average - 10);
                } else if (rand == 1)
                {
                    _enemyLoseHp.Add(average + 10);
					allDamage += (average + 10);
                } else if (rand == 2)
				{
					_enemyLoseHp.Add(average);
					allDamage += (average);
				} else if (rand == 3)
				{
					_enemyLoseHp.Add(0);
				}
			}
			_enemyLoseHp.Add (tmpScore - allDamage);
		}
	}

    private void setRandGameRuleHeroLoseHp()
    {
        // The ±30 offset is kept in offsetS so that getPercentBloodForHero divides by the same
        // budget.
        offsetS = UnityEngine.Random.Range(-30, 31);
        int tmpScore = myHeroAllScore + offsetS;
        int average = tmpScore / turn;
        int allDamage = 0;
        for (int i = 0; i < turn - 1; i++)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                _heroLoseHp.Add(average - 10);
                allDamage += (average - 10);
            }
            else if (rand == 1)
            {
                _heroLoseHp.Add(average + 10);
                allDamage += (average + 10);
            }
            else if (rand == 2)
            {
                _heroLoseHp.Add(average);
                allDamage += (average);
            }
            else if (rand == 3)
            {
                _heroLoseHp.Add(0);
            }
        }
        _heroLoseHp.Add(tmpScore - allDamage);
    }

	public int getPercentBloodForEnemy(int _turn) {
		int ret = 0;
        //減去獎勵金額
        int tmpScore = myAllScore - _rewardFinal;
        // Integer percent of the bar for this turn, such as 100 * 180 / 900 = 20. Truncation can
        // make the turns add up to slightly less than totalEnemyLoseHp.
        ret = (totalEnemyLoseHp * _enemyLoseHp[_turn]) / tmpScore;
		return ret;
	}

    public int getPercentBloodForHero(int _turn)
    {
        int ret = 0;
        int tmpScore = myHeroAllScore + offsetS;
        // Same scaling against the hero's budget, and it must run after initGameRule sets offsetS.
        // _turn runs from 0 to turn - 1.
        ret = (totalHeroLoseHp * _heroLoseHp[_turn]) / tmpScore;
        return ret;
    }

	public void reset () {
		myAllScore = 0;
		myHeroAllScore = 0;
		m_gamePlay = 0;
		turn = 0;
		totalEnemyLoseHp = 0;
		totalHeroLoseHp = 0;
        _rewardFinal = 0;
        offsetS = 0;
        avgHeroDam = 0;
		_enemyLoseHp.Clear();
		_heroLoseHp.Clear();
		_enemyLoseHp = null;
		_heroLoseHp = null;
	}
}
