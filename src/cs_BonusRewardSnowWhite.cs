/*
 * Reads the base reward parameters as the step count (second parameter) and the score per step
 * (first parameter).
 */
using UnityEngine;

public class cs_BonusRewardSnowWhite : cs_BonusRewardBase {

	public cs_BonusRewardSnowWhite(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum){
		
	}

	public int GetTotalSteps () {
		return GetParam2();
	}

	public int GetScorePerStep () {
		return GetParam1();
	}
}
