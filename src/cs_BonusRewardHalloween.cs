/*
 * Decides which of three tries succeed from the story id and splits the total score over them, a
 * success weighing twice a failure.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardHalloween : cs_BonusRewardBase
{
	private List<bool> _bIsSuccess;

	public cs_BonusRewardHalloween(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {}

	public bool IsSuccess(int nTimes){
		if (nTimes >= 0 && nTimes < 3) {
			return _bIsSuccess[nTimes];
		}
		return false;
	}

	public int GetScore(int nTimes) {
		if (nTimes >= 0 && nTimes < 3) {
			return _scoreContainer[nTimes];
		}
		return 0;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	protected override void InitScoreToContainer()
	{
		CreatSuccessListByStory();
		SplitScoreBySuccessTimes();
	}

	private void CreatSuccessListByStory() {
		_bIsSuccess = new List<bool>(3) {false, false, false};
		// Story 4 marks exactly one try: a below 30 picks the first, 30 to 90 the second and above
		// 90 the third. Story 3 always marks the second try and exactly one of the others.
		int a = cs_random.RandomInt(0, 100);
		switch (GetGameStoryID()) {
			case 1:
				_bIsSuccess[0] = true;
				_bIsSuccess[1] = true;
				_bIsSuccess[2] = true;
				break;
			case 2:
				_bIsSuccess[0] = false;
				_bIsSuccess[1] = false;
				_bIsSuccess[2] = false;
				break;
			case 3:
				_bIsSuccess[0] = (a < 50);
				_bIsSuccess[1] = true;
				_bIsSuccess[2] = (a >= 50);
				break;
			case 4:
				_bIsSuccess[0] = (a < 30);
				_bIsSuccess[1] = ((a >= 30) && !(a > 90));
				_bIsSuccess[2] = (a > 90);
				break;
			case 5:
				_bIsSuccess[0] = true;
				_bIsSuccess[1] = false;
				_bIsSuccess[2] = true;
				break;
			default:
				_bIsSuccess[0] = false;
				_bIsSuccess[1] = false;
				_bIsSuccess[2] = false;
				break;
		}
	}

	private void SplitScoreBySuccessTimes(){
		int baseTotal = 0;
		for (int i = 0; i < 3; i++) {
			if (_bIsSuccess[i]) {
				baseTotal += 2;
			} else {
				baseTotal += 1;
			}
		}
		// The integer division happens before the float conversion. Story 5 weights 2, 1, 2, so
		// 1000 gives 200 and slots of 400, 200, 400. With a weight total of 6 the slots sum to
		// 996.
		float baseScore = GetTotalScore() / baseTotal;
		// Replaces the container with exactly three slots, which GetScore reads.
		_scoreContainer = new List<int>(3) {0, 0, 0};
		for (int i = 0; i < 3; i++) {
			if (_bIsSuccess[i]) {
				_scoreContainer[i] = (int)(baseScore * 2);
			} else {
				_scoreContainer[i] = (int)baseScore;
			}
		}
	}
}
