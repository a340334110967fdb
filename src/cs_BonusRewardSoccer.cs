/*
 * Lays out five shots for the soccer bonus from the number of goals. setRewardRule resets the
 * state, marks the scoring shots in _gameRule1 and sets each shot's score in _gameRule2. A goal
 * pays six times a miss, so the shots add up to about the total.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardSoccer : cs_BonusRewardBase {

	public const int TOTAL_GOAL = 5;

	public int missBall;
	
	List<int> seedRand = new List<int>();
	
	bool[] _gameRule1 = new bool[TOTAL_GOAL];
	int[] _gameRule2 = new int[TOTAL_GOAL]; 

	int totalScore;
	int missScore;
	int successScore;
	
	public cs_BonusRewardSoccer(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum){
		
	}
	
	public bool[] gameRule1 {
		get {
			return _gameRule1;
		}
	}

	public int[] gameRule2 {
		get {
			return _gameRule2;
		}
	}
	
	public void setRewardRule(int gamePlayTmp) {

		initGameRule();

		int gamePlay = gamePlayTmp;
		totalScore = GetTotalScore();

		missBall = (TOTAL_GOAL - gamePlay);
		if (gamePlay >= TOTAL_GOAL) {
			successScore = totalScore / TOTAL_GOAL;
			for (int i = 0 ; i < TOTAL_GOAL ; i++) {
				_gameRule1[i] = true;
				_gameRule2[i] = successScore;
            }
		} else if (missBall >= TOTAL_GOAL) {
			for (int i = 0 ; i < TOTAL_GOAL ; i++) {
				_gameRule1[i] = false;
				_gameRule2[i] = 10;
            }
		} else {
			// Example: a total of 1000 with 3 goals gives 1000 / (18 + 2) = 50 per miss and 300
			// per goal, and 3*300 + 2*50 = 1000.
			missScore = totalScore / ((6 * gamePlay) + missBall);
			successScore = (6 * missScore);
			
			setRandGameRule1(gamePlay);
			setRandGameRule2();
		}
	}

	private void initGameRule() {
		seedRand.Clear();
		for (int i = 0 ; i < TOTAL_GOAL ; i++) {
			seedRand.Add(i);
            _gameRule1[i] = false;
			_gameRule2[i] = 0;
		}
	}

	private void setRandGameRule1(int maxNum) {
		for (int i = 0 ; i < maxNum ; i++) {
			// seedRand loses one entry per pick, so the range TOTAL_GOAL - i always matches its
			// count and no slot is picked twice.
			int id = Random.Range(0, TOTAL_GOAL - i);
			_gameRule1[seedRand[id]] = true;
            seedRand.Remove(seedRand[id]);
		}
	}
	
	private void setRandGameRule2() {
		for (int i = 0 ; i < TOTAL_GOAL ; i++) {
			if (_gameRule1[i]) {
				_gameRule2[i] = successScore;
			}else {
				_gameRule2[i] = missScore;
			}
		}
	}
}
