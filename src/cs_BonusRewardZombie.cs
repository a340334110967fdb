/*
 * Chooses a rate band from story IDs 1 to 5, rising from 40–50 to 90–99, and derives decAvgHp from
 * it. The three getters read the results. Other story IDs leave the fields at their previous
 * values.
 */
using UnityEngine;

public class cs_BonusRewardZombie : cs_BonusRewardBase
{
	private int minRate = 0;
	private int maxRate = 0;
	private int decAvgHp = 0;
	public cs_BonusRewardZombie (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
			: base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
		
	}

	protected override void InitScoreToContainer()
	{
		SetResoultValue();
	}

	private void SetResoultValue()
	{
		switch (GetGameStoryID())
		{
			case 1:
				maxRate = 50;
				minRate = 40;
				break;
			case 2:
				maxRate = 60;
				minRate = 50;
				break;
			case 3:
				maxRate = 75;
				minRate = 60;
				break;
			case 4:
				maxRate = 90;
				minRate = 75;
				break;
			case 5:
				maxRate = 99;
				minRate = 90;
				break;
		}
		// This is a quarter of the span above minRate: story 1 gives (100 - 40) / 4 = 15.
		decAvgHp = (100 - minRate) / 4;
	}

	public int getRateMin()
	{
		return minRate;
	}

	public int getRateMax()
	{
		return maxRate;
	}

	public int getDecAvgHp()
	{
		return decAvgHp;
	}
}
