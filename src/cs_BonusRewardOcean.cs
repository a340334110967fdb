/*
 * Builds three rounds of seven bubble scores and adjusts the rounds' main scores so they add up to
 * the player's total. InitScoreToContainer takes the number of successful rounds from the story ID
 * and draws each round's main score in slot 0. It derives the other bubbles from that main score,
 * zeroes the main score of forced failures, and then moves the remaining main scores in steps of 5
 * toward the total. GetShowScore reads the table directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardOcean : cs_BonusRewardBase {

	private const int MAX_ROUND_NUM = 3;
	private const int MAX_BUBBLE_NUM = 7;
	private Dictionary<int, int[]> _scoreTable = new Dictionary<int, int[]>();

	public cs_BonusRewardOcean(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//=== ====================
	//初始化分數至容器中
	//=== ====================
	protected override void InitScoreToContainer()
	{
		bool bIsAutoFail0	= false;
		bool bIsAutoFail1 = false;
		int successNum = 1;

		// Story 1 makes rounds 1 and 2 fail, and story 2 only round 2. Story 3 and other IDs keep
		// all three rounds, but only story 3 raises successNum to 3.
		switch (GetGameStoryID()) {
		case 1:
			successNum = 1;
			bIsAutoFail0 = true;
			bIsAutoFail1 = true;
			break;
		case 2:
			successNum = 2;
			bIsAutoFail1 = true;
			break;
		case 3:
			successNum = 3;
			break;
		default:
			break;
		}

		//宣告分數表
		int nRound, i;
		for (nRound = 0; nRound < MAX_ROUND_NUM; nRound++) { 	//取3回合
			// Dictionary.Add throws on an existing key, so the table can be built only once per
			// instance.
			_scoreTable.Add(nRound, new int[MAX_BUBBLE_NUM]);	//每回合有七個泡泡放分數
		}

		// The base score is the total divided by the success count and then doubled, using integer
		// division. For example, 1000 over 2 successes gives 1000.
		int myAllScore = GetTotalScore();
		//給底分等於用戶分數除以成功數量
		int baseScore = myAllScore / (successNum) * 2;

		//取得第一項的分數 = 基礎分數 * 隨機拉20~80%的分數
		_scoreTable[0][0] = TransTimesBy(UnityEngine.Random.Range((int)(0.2 * baseScore), (int)(0.8 * baseScore) + 1), 5);
		// Unity's integer Random.Range excludes its upper bound, hence the +1. Each draw is passed
		// through TransTimesBy with 5.
		_scoreTable[1][0] = TransTimesBy(UnityEngine.Random.Range((int)(0.2 * baseScore), (int)(0.8 * baseScore) + 1), 5);
		_scoreTable[2][0] = TransTimesBy(UnityEngine.Random.Range((int)(0.2 * baseScore), (int)(0.8 * baseScore) + 1), 5);

		//設泡泡的分數陣列，
		float[] _leastRate = new float[]{1, 0.2f, 0.4f, 0.6f, 0.8f, 0.6f, 0.4f};
		//設泡泡的最大分數陣列
		float[] _maxRate = new float[]{1, 0.6f, 1, 1.4f, 1.6f, 1.4f, 1};

		for (nRound = 0; nRound < MAX_ROUND_NUM; nRound++) {
			int refrenceValue = _scoreTable[nRound][0];		//基礎分數
			// Round n fills bubbles 1 to 6 - n, each drawn between the paired least and max rates
			// times the round's main score. The remaining bubbles are set to -1, and only the
			// filled range is shuffled.
			int needSuccess = 7 - nRound;					//題目數
			
			for (i = 1; i < MAX_BUBBLE_NUM; i++) {
				if (i < needSuccess) {
					_scoreTable[nRound][i] = TransTimesBy(UnityEngine.Random.Range((int)(_leastRate[i] * refrenceValue), (int)(_maxRate[i] * refrenceValue) + 1), 5);
				}
				else {
					_scoreTable[nRound][i] = -1;					
				}
			}
			RandomIntArrayByRange(_scoreTable[nRound], 1, needSuccess);
		}

		if (bIsAutoFail0) {
			_scoreTable[1][0] = 0;
		}
		if (bIsAutoFail1) {
			_scoreTable[2][0] = 0;
		}

		// A negative gap is pushed 5 further before the loop. For example, -3 becomes -8, one main
		// score drops by 5, and the loop stops at -3.
		int remainScore = myAllScore - _scoreTable[0][0] - _scoreTable[1][0] - _scoreTable[2][0];

		if (remainScore < 0) {
			remainScore -= 5;
		}

		//至零為止
		while (Mathf.Abs(remainScore) >= 5) {
			int refrence = 5;

			if (remainScore < 0) { //是負的，加錢
				refrence = -5;
			}

			if (_scoreTable[0][0] > 0 && Mathf.Abs(remainScore) >= 5) {
				_scoreTable[0][0] += refrence;
				remainScore -= refrence;
			}

			if (_scoreTable[1][0] > 0 && Mathf.Abs(remainScore) >= 5) {
				_scoreTable[1][0] += refrence;
				remainScore -= refrence;
			}

			if (_scoreTable[2][0] > 0 && Mathf.Abs(remainScore) >= 5) {
				_scoreTable[2][0] += refrence;
				remainScore -= refrence;
			}
		}
	}

	private void CountPlayerGetScore()
	{
		//2. 計算三個的總和
		float nTotalScore = 0;
		for (int nRound = 0; nRound < MAX_ROUND_NUM; nRound ++) {
			nTotalScore += _scoreTable[nRound][0];
		}
		//3. 寫進父類別的報獎分數
		SetPlayerTotalScore((int)nTotalScore);
	}

	/// <summary>
	/// Passes the round's row, slot 0 and the target to SwitchIntParam.
	/// </summary>
	public void ChangeScoreToTarget(int round, int target)
	{
		SwitchIntParam(_scoreTable[round], 0, target);
	}

	/// <summary>
	/// Gets the seting score.
	/// </summary>
	/// <returns>The seting score.</returns>
	/// <param name="round">回合數0、1、2</param>
	/// <param name="ID">物件ID</param>
	public int GetShowScore(int round, int ID)
	{
		return _scoreTable[round][ID];
	}

}
