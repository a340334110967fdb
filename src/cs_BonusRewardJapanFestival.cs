/*
 * Runs a fish-catching bonus. initGameRule prices each fish as the total divided by the average
 * fish count for gamePlay. IsCatchFish then decides each catch, adding caught scores to
 * addFishScore and counting misses in failCount up to two.
 */
using UnityEngine;
using System;

public class cs_BonusRewardJapanFestival : cs_BonusRewardBase {
	private int minFishCount;
	private int maxFishCount;
	private int addFishScore;
	private int myAllScore;
	private int failCount;
	private int[] _fishScore = new int[3] { 0, 0, 0 };

	private int m_gamePlay;

	public cs_BonusRewardJapanFestival(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
		m_gamePlay = gamePlay;
		myAllScore = GetTotalScore();
	}

	public int[] getFishScore {
		get {
			return _fishScore;
		}
	}

	public void initGameRule() {
		int avgFishCount = 0;
		switch (m_gamePlay) {
		case 1:
			minFishCount = 4;
			maxFishCount = 5;
			break;
		case 2:
			minFishCount = 4;
			maxFishCount = 5;
			break;
		case 3:
			minFishCount = 5;
			maxFishCount = 6;
			break;
		case 4:
			minFishCount = 6;
			maxFishCount = 8;
			break;
		case 5:
			minFishCount = 7;
			maxFishCount = 8;
			break;
		case 6:
			minFishCount = 9;
			maxFishCount = 10;
			break;
		case 7:
			minFishCount = 10;
			maxFishCount = 12;
			break;
		case 8:
			minFishCount = 12;
			maxFishCount = 15;
			break;
		case 9:
			minFishCount = 14;
			maxFishCount = 17;
			break;
		case 10:
			minFishCount = 15;
			maxFishCount = 20;
			break;
		default:
			Debug.Log ("it could not access gamePlay!!");
			minFishCount = 4;
			maxFishCount = 5;
			break;
		}
		// Integer average: gamePlay 4 gives 7, so a total of 700 prices every fish at 100.
		avgFishCount = (minFishCount + maxFishCount)/2;

		_fishScore[1] = myAllScore / avgFishCount;
		_fishScore[0] = _fishScore[1];
		_fishScore[2] = _fishScore[1];
	}

	public bool IsCatchFish(int ss) {
		bool isSuccess = false;
		if (failCount == 0) {
			int tmpScore = addFishScore;
			tmpScore += ss;
			// A catch that would push the sum past the total is always a miss.
			if (tmpScore > myAllScore) {
				failCount ++;
				isSuccess = false;
				return isSuccess;
			}

			bool isFish = randomFail(20);
			if (isFish) {
				failCount ++;
				isSuccess = false;				
				return isSuccess;
			} else {
				addFishScore += ss;
				isSuccess = true;
				return isSuccess;
			}
		} else if (failCount == 1) {
			int tmpScore = addFishScore;
			tmpScore += ss;
			if (tmpScore > myAllScore) {
				failCount ++;
				isSuccess = false;
				return isSuccess;
			}

			// Integer division keeps the quotient at 0 while addFishScore is below myAllScore, so
			// the seed is 10. At exact equality it becomes 110, and every draw misses.
			int seedFish = 10 + addFishScore / myAllScore * 100;
			bool isFish = randomFail(seedFish);
			if (isFish) {
				failCount ++;
				isSuccess = false;				
				return isSuccess;
			} else {
				addFishScore += ss;
				isSuccess = true;
				return isSuccess;
			}
		} else if (failCount == 2) {
			// After two misses no random miss remains, and catches count until the sum passes the
			// total. The score stays added even on that final miss.
			addFishScore += ss;
			if (addFishScore > myAllScore) {
				isSuccess = false;
				return isSuccess;
			} else {
				isSuccess = true;
				return isSuccess;
			}
		}
		return isSuccess;
	}

	private bool randomFail(int seed) {
		// The draw covers 0 to 100, so seed s misses on s+1 of 101 outcomes, which is 21 in the
		// first stage.
		int temp = UnityEngine.Random.Range (0, 100 + 1);
		if (seed >= temp) {
			return true;
		} else {
			return false;
		}
	}

	public void reset() {
		_fishScore[0] = 0;
		_fishScore[1] = 0;
		_fishScore[2] = 0;
		minFishCount = 0;
		maxFishCount = 0;
		addFishScore = 0;
		failCount = 0;
	}
}
