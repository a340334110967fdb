/*
 * Scatters the total score over a shuffled row of low, high and optional basket boxes, keeping a
 * quarter aside as the end grade. getStory, run from the constructor, picks box-count ranges by
 * gamePlay 1 to 6; other values leave the lists unset. getRandomList shuffles the box kinds and
 * splits scores with computeScore, and setScore pairs each box with its score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cs_BonusRewardHappyeaster : cs_BonusRewardBase
{
	public int m_gamePlay;
	public int myAllScore;
	public int endGrade;
	public int basketGrade;
	private List<int> indexofScore;
	private List<int> indexofItem; 
	private List<int> HighScore;
	private List<int> LowScore;
	public int[] ArrayOfscore = new int[5];

	public cs_BonusRewardHappyeaster(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
		m_gamePlay = gamePlay;
		myAllScore = GetTotalScore();
		getStory();
	}

	public List<int> GetNumScore () {
		return indexofScore;
	}

	public int getEnd () {
		return m_gamePlay;
	}

	public List<int> GetItem() {
		return indexofItem;
	}

	public int GetEndScore() {
		return endGrade;
	}

	void getStory () {
		bool isFail = false;
		bool isSuccess = false;
		switch (m_gamePlay){
		case 1:
			getRandomList(isFail,isSuccess,3,7,1,3);
			break;
		case 2:
			getRandomList(isFail,isSuccess,4,8,2,4);
			break;
		case 3:
			getRandomList(isFail,isSuccess,5,9,3,5);
			break;
		case 4:
			isFail = true;
			getRandomList(isFail,isSuccess,4,6,1,3);
			break;
		case 5:
			isFail = true;
			getRandomList(isFail,isSuccess,2,5,3,5);
			break;
		case 6:
			isSuccess = true;
			getRandomList(isFail,isSuccess,2,5,1,4);
			break;
		}
	}

		void getRandomList(bool isFail,bool isSuccess,int rangeOfLow,int rangeOfLowH,int rangeOfHigh,int rangeOfHighH){
		int i,n;//n中間變數用於交換
		int baseScore = 0;
		int addGetScore = 0;
		// Example: a total of 1000 gives an end grade of 250. Without a basket, the remaining 750
		// puts 150 in low boxes and 600 in high ones. With a basket, it takes 150, and low and
		// high boxes get 120 and 480.
		endGrade = Mathf.CeilToInt(myAllScore * 25 * 0.01f);
		//基礎分數
		if (isSuccess) {
			basketGrade = Mathf.CeilToInt(myAllScore * 15 * 0.01f);
			baseScore = myAllScore - endGrade - basketGrade;
		} else {
			baseScore = myAllScore - endGrade;
		}

		//獲得盒子隨機數量
		int hexNumOfLow = UnityEngine.Random.Range (rangeOfLow, rangeOfLowH);
		// Upper bounds are exclusive and every lower bound is at least 1, so computeScore never
		// divides by zero.
		int hexNumOfHigh = UnityEngine.Random.Range (rangeOfHigh, rangeOfHighH);

		//將盒子的高低順序隨機放置
		indexofItem = new List<int> ();
		for (i=0;i<hexNumOfLow;i++){
			indexofItem.Add(0);
		}
		for (i=0;i<hexNumOfHigh;i++){
			indexofItem.Add(1);
		}
		if (isSuccess) {
			indexofItem.Add (2);
		}
		int count = indexofItem.Count;
		int RandomIdx;
		// A Fisher–Yates shuffle: each position is swapped with a random one at or after it.
		for (i=0 ; i<count ; i++){
			RandomIdx = UnityEngine.Random.Range (i,count);
			if (i == RandomIdx){
				continue;
			}
			n = indexofItem[i];
			indexofItem[i] = indexofItem[RandomIdx];
			indexofItem[RandomIdx] = n;
		}
		addGetScore = Mathf.CeilToInt (baseScore * 20 * 0.01f);
		baseScore = baseScore - addGetScore;

		LowScore = new List<int> ();
		HighScore = new List<int> ();
		LowScore = computeScore (LowScore,addGetScore,hexNumOfLow);
		HighScore = computeScore (HighScore,baseScore,hexNumOfHigh);

		setScore ();
	}


	void setScore(){
		int endI,NarrToList=0,NarrToList1=0;
		int Top = indexofItem.Count;
		indexofScore = new List<int>();

		for (int i=0;i<Top;i++){
			endI = indexofItem[i];
			// Separate cursors walk the high and low lists in the order their boxes appear.
			if (endI == 1) {
				indexofScore.Add (HighScore [NarrToList]);
				NarrToList++;
			}else if (endI == 2){
				indexofScore.Add (basketGrade);
			}else if (endI == 0){
				indexofScore.Add (LowScore [NarrToList1]);
				NarrToList1++;
			}
		}
	}

	List<int> computeScore(List<int> ScoreList , int AllScore,int num){
		int CeilNum = -30;
		int FloorNum = 30;
		int RandomScore,addScore,i;
		// The average is an integer. Draws start at -30 to 29 percent and then narrow: a positive
		// draw lowers the top by that much, a non-positive one raises the bottom. Example: average
		// 100 and draw 20 give 120, and the range becomes -30 to 9.
		int AvgScore = Mathf.CeilToInt (AllScore / num); //平均分數
		
		for (i=0;i<num-1;i++){ //給原分數做隨機數值的變化
			RandomScore = UnityEngine.Random.Range (CeilNum,FloorNum);
			addScore = Mathf.CeilToInt (AvgScore * RandomScore * 0.01f);
			ScoreList.Add (AvgScore + addScore);
			AllScore = AllScore - ScoreList [i];
			if(RandomScore > 0){ //改變數值
				FloorNum = FloorNum - RandomScore;
			}else if(RandomScore <= 0){
				CeilNum = CeilNum - RandomScore;
			}
		}
		// The last box takes whatever is left, so the list always sums to AllScore.
		ScoreList.Add (AllScore);  //最後補上剩餘分數
		
		return ScoreList;
	}

	public void sendScore(){
		// Hands the base the whole total, not the sum of the box scores.
		AddPlayerGotScore(GetTotalScore());

	}
}
