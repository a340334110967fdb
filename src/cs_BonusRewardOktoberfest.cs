/*
 * Chooses which of up to six beer rounds succeed and the score shown for each. The constructor
 * stores the play mode and the player's total. initGameRule then sets the success and fail counts
 * from the mode, sizes the rule and score arrays, marks the successful rounds at random, and
 * spreads the total over them. The three properties expose the two arrays and the round count, and
 * reset zeroes the counts and drops both arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cs_BonusRewardOktoberfest : cs_BonusRewardBase
{
	private int failCount = 3;		//失敗次數
    private int TOTAL_GOAL = 6;		//總次數
	private int myAllScore;			//玩家分數
	private int successCount ;		//成功次數
	private int[] _beerScore;		//秀給玩家看的啤酒分數
	private List<int> seedRand = new List<int>();	//亂數陣列
	private bool[] _gameRule1;		//遊戳規則的下一題規則
	private int m_gamePlay; 		//玩法組合

	public int[] getBeerScore{ get { return _beerScore; }}
	public bool[] getGameRule1{ get { return _gameRule1; }}
	public int getPlayTotal{ get { return TOTAL_GOAL; }}

	public cs_BonusRewardOktoberfest(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
		m_gamePlay = gamePlay;
		myAllScore = GetTotalScore ();
	}

	//設置遊戳規則玩法
	public void initGameRule(){
		// Modes 1 to 3 need 2, 3 or 4 successes out of the success count plus the fail count,
		// capped at 6. With 3 failures, mode 1 gives 5 rounds and modes 2 and 3 give 6. Modes 4, 5
		// and the default keep TOTAL_GOAL as it stands and set failures to what remains.
		switch (m_gamePlay) {
		case 1:
			successCount = 2;
			TOTAL_GOAL = successCount + failCount;
			if (TOTAL_GOAL > 6) {
				TOTAL_GOAL = 6;		//最大6次攻
			}
			failCount = TOTAL_GOAL - successCount;	//重設失敗次數
			break;
		case 2:
			successCount = 3;
			TOTAL_GOAL = successCount + failCount;
			if (TOTAL_GOAL > 6) {
				TOTAL_GOAL = 6;		//最大6次攻
			}
			failCount = TOTAL_GOAL - successCount;	//重設失敗次數
			break;
		case 3:
			successCount = 4;
			TOTAL_GOAL = successCount + failCount;
			if (TOTAL_GOAL > 6) {
				TOTAL_GOAL = 6;		//最大6次攻
			}
			failCount = TOTAL_GOAL - successCount;	//重設失敗次數
			break;
		case 4:
			successCount = 5;
			if (TOTAL_GOAL > 6) {
				TOTAL_GOAL = 6;		//最大6次攻
			}
			failCount = TOTAL_GOAL - successCount;	//重設失敗次數
			break;
		case 5:
			successCount = 6;
			if (TOTAL_GOAL > 6) {
				TOTAL_GOAL = 6;		//最大6次攻
			}
			failCount = TOTAL_GOAL - successCount;	//重設失敗次數
			break;
		default:
			Debug.Log("it could not access gamePlay!!");
			successCount = 3;
			if (TOTAL_GOAL > 6) {
				TOTAL_GOAL = 6;		//最大6次攻
			}
			failCount = TOTAL_GOAL - successCount;	//重設失敗次數
			break;
	}
		_gameRule1 = new bool[TOTAL_GOAL];
		_beerScore = new int[TOTAL_GOAL];
		setRandGameRule1(successCount);	//產生遊戳規則的下一題規則
		setRandGameRuleScore();	//產生啤酒分數
	}

	//設遊戳規則的下一個規則
	private void setRandGameRule1(int maxNum){
		initGameSeed();
		//設定需要成功次數的格子為true
		for(int i=0;i<maxNum;i++){
			// r indexes the indexes still left in seedRand, and the chosen one is removed, so
			// exactly maxNum distinct rounds become true. This needs maxNum to be no more than
			// TOTAL_GOAL.
			int r = UnityEngine.Random.Range (0, TOTAL_GOAL-i);
			_gameRule1[seedRand[r]] = true;
			seedRand.Remove (seedRand [r]);
		}

		// Only a fail count above 2 (mode 1 with 3 failures) moves a false round to the end.
		if (failCount > 2) {
			lastOneIsFalse (5);
		}
	}
	//初始化陣列亂數變數
	private void initGameSeed(){
		for (int i = 0; i < TOTAL_GOAL; i++) {
			seedRand.Add (i);
			_gameRule1 [i] = false;
			_beerScore [i] = 0;
		}
	}
	//如果不是第五把遊戲，那麼最後一個格子的規則必定是FALSE
	private void lastOneIsFalse(int eout){
		int n = -1;
		bool boole = false;
		
		//如果是第5把遊戲則跳出
		if (m_gamePlay == eout) {
			return;
		}
		
		// n ends as the highest false index. Swapping it with the final slot makes the last round
		// false, and nothing changes if n is already last.
		for (int i = 0; i < TOTAL_GOAL; i++) {
			if (!_gameRule1 [i]) {
				n = i;
			}
		}


		boole = _gameRule1 [TOTAL_GOAL-1];
		_gameRule1 [TOTAL_GOAL-1] = _gameRule1 [n];
		_gameRule1 [n] = boole;
	}
	//設分數
	private void setRandGameRuleScore(){
		// c is the even share. The first success gets c minus or plus 30% of c, temp holds the
		// opposite offset, and the last success takes temp exactly. For example, a total of 1000
		// over 2 successes gives 350 and 650.
		int c = myAllScore / successCount;		//均分玩家的分數
		int temp = 0;	//位於前面的分數
		int _scoreCount = 0;
			for (int i = 0; i < TOTAL_GOAL; i++) {
				
				if (_gameRule1 [i]) {
					_scoreCount++;
					int s = UnityEngine.Random.Range (0, 2);
					if (s == 0) {
						if (temp == 0) {
							_beerScore [i] = c - (int)(c * 0.3);
						} else if(_scoreCount == successCount){
							_beerScore[i] = temp;
						}else {
							_beerScore [i] = temp - (int)(c * 0.3);
						}
						temp = c + (int)(c * 0.3);
					} else {
						if (temp == 0) {
							_beerScore [i] = c + (int)(c * 0.3);
						} else if(_scoreCount == successCount){
							_beerScore[i] = temp;	
						}else{
							_beerScore [i] = temp + (int)(c * 0.3);
						}
						temp = c - (int)(c * 0.3);
					}
				}
			}
	}
	
	//重置
	public void reset(){
		myAllScore = 0;		//玩家分數
		successCount = 0;		//成功次數
		failCount = 3;		//失敗次數
		TOTAL_GOAL = 0;		//總次數
		m_gamePlay = 0; 	//玩法組合
		_beerScore = null;		//秀給玩家看的啤酒分數
		_gameRule1 = null;		//遊戳規則的下一題規則
	}
}
