/*
 * Derives the restaurant round from the story ID and param2: the delivery count, the intersection
 * count, a per-food score and a goal bonus. Their sum is credited once through AddPlayerGotScore.
 * The getters and printDebugLog read the stored results.
 */
using UnityEngine;

public class cs_BonusRewardXmasRestaurant : cs_BonusRewardBase
{
	const int MAX_FOOD_PER_ADD_ROAD = 3;
	const int BASE_SEND_FOOD_CNT = 4;

	const int STORY_CLEAR = 1;	//一般連通
	const int STORY_FORK2 = 2;	//二叉
	const int STORY_FORK0 = 3;	//零叉
	const int STORY_OTHER = 4;	//其他

	int sendFoodCnt = 0;
	int intersectionCnt = 0;
	bool isGoal = false;
	
	int foodScore = 0;
	int goalScore = 0;
	
	public cs_BonusRewardXmasRestaurant (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
			: base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
		
	}

	protected override void InitScoreToContainer()
	{
		InitByStory();
	}
	
	private void InitByStory()
	{
		int _storyID = GetGameStoryID();
		
		isGoal = (_storyID == STORY_CLEAR) ? true : false;
		
		sendFoodCnt = GetParam2();//當初strt沒分清兩個parm，所以這邊只好怪怪的，原本param1 是交食物傳出去的次數
		if (sendFoodCnt < BASE_SEND_FOOD_CNT)	sendFoodCnt = BASE_SEND_FOOD_CNT;
		// param2 is raised to at least 4. Stories 1 and 2 cap it at 11, story 4 caps it at 7,
		// story 3 forces exactly 4, and other stories leave it uncapped.
		switch(_storyID)
		{
			case STORY_CLEAR:
				if (sendFoodCnt > 11) sendFoodCnt = 11;
				break;
			case STORY_FORK2:
				if (sendFoodCnt > 11) sendFoodCnt = 11;
				break;
			case STORY_FORK0:
				if (sendFoodCnt != BASE_SEND_FOOD_CNT)	sendFoodCnt = BASE_SEND_FOOD_CNT;
				break;
			case STORY_OTHER:
				if (sendFoodCnt > 7) sendFoodCnt = 7;
				break;
		}
		
		int foodAcceptCnt = sendFoodCnt;
		if (isGoal) foodAcceptCnt += BASE_SEND_FOOD_CNT;

		// Reaching the goal adds four more shares, and the per-food score is rounded down to tens.
		// A total of 1000 on story 1 with 8 deliveries gives 12 shares, 80 per food and a 320
		// goal, so 960 is credited.
		foodScore = GetTotalScore() / foodAcceptCnt / 10 * 10;
		goalScore = isGoal ? foodScore * BASE_SEND_FOOD_CNT : 0;

		// Every three deliveries beyond four add one intersection, so 8 deliveries give 1.
		intersectionCnt = (sendFoodCnt - BASE_SEND_FOOD_CNT) / MAX_FOOD_PER_ADD_ROAD;
		
		int gotScorePoint = sendFoodCnt * foodScore + goalScore;
		AddPlayerGotScore(gotScorePoint);
		
	}

	//檢查用的log
	public void printDebugLog()
	{
		Debug.Log("storyID = " + GetGameStoryID());
		Debug.Log("this.sendFoodCnt = " + this.sendFoodCnt);
		Debug.Log("this.intersectionCnt = " + this.intersectionCnt);
		Debug.Log("this.foodScore = " + this.foodScore);
		Debug.Log("this.goalScore = " + this.goalScore);
	}

	public int GetSendFoodCnt()
	{
		return sendFoodCnt;
	}
	
	public int GetInterSectionCnt()
	{
		return intersectionCnt;
	}
	
	public bool IsGoal()
	{
		return isGoal;
	}
	
	public int GetFoodScore()
	{
		return foodScore;
	}
	
	public int GetGoalScore()
	{
		return goalScore;
	}
}
