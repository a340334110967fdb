/*
 * Builds a nine-entry score board and chooses which board entries the player's three hits land on.
 * InitScoreToContainer fills the board first, because the hit choice compares against board
 * values. Entry 8 is derived from the total score or the first parameter, and entries 7 down to 0
 * each shrink from the entry above. The story ID then picks the three hit indexes. GetHitArea and
 * GetAreaScore read the two arrays and return 0 for indexes outside 0–2 and 0–8.
 */
using UnityEngine;

public class cs_BonusRewardNightclub : cs_BonusRewardBase {

	/// <summary>
	/// Values grow with the index, so entry 0 is the smallest and entry 8 the largest.
	/// </summary>
	private int[] _nScoreBoardList;		//九宮格的分數牌
	/// <summary>
	/// A value of 8 here means that hit takes board entry 8.
	/// </summary>
	private int[] _nGetTypeList;			//玩家能拿的分數類型，0~7配對_nScoreBoardList中的數字，8為銅板

	public cs_BonusRewardNightclub(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{

	}

	/// <summary>
	/// Gets the hit area.
	/// </summary>
	/// <returns>The hit area.</returns>
	/// <param name="nIndex">玩家拿到的分數，連續3次，編號0 ~ 2</param>
	public int GetHitArea(int nIndex)
	{
		if (nIndex < 0 || nIndex >= 3) {
			return 0;
		}
		return _nGetTypeList[nIndex];
	}

	/// <summary>
	/// Gets the area score.
	/// </summary>
	/// <returns>The area score.</returns>
	/// <param name="nArea">Area.</param>
	public int GetAreaScore(int nArea)
	{
		if (nArea < 0 || nArea >= 9) {
			return 0;
		}
		return _nScoreBoardList[nArea];
	}

	//=== ====================
	//初始化分數至容器中
	//=== ====================
	protected override void InitScoreToContainer()
	{
		CreateScoreBoardList();
		CreatePlayerGetScore();
	}

	//產生分數牌列表
	private void CreateScoreBoardList()
	{
		int nGameStoryID = GetGameStoryID();
		_nScoreBoardList = new int[9];

		int minScore = 0;

		//根據參數算出最大值
		if (nGameStoryID == 1) {
			// The division is integer division, so a total of 3000 gives 100, which becomes 1000.
			minScore = Mathf.FloorToInt(GetTotalScore()/30) * 10;
		}
		else {
			minScore = Mathf.FloorToInt(GetParam1()/30) * 10;
		}
		_nScoreBoardList[8] = minScore;

		for (int i = 7 ; i >= 0 ; i --){
			// Each entry is about six sevenths of the next one, rounded down to a multiple of 10.
			// Below 10 it is retried as a multiple of 5, then left unrounded, and finally floored
			// at 1. For example, 1000 gives 850, and 850 gives 720.
			_nScoreBoardList[i] = Mathf.FloorToInt((_nScoreBoardList[i + 1] * 6) / 70) * 10;
			if (_nScoreBoardList[i] < 10) {
				_nScoreBoardList[i] = Mathf.FloorToInt((_nScoreBoardList[i + 1] * 6) / 35) * 5;
			}
			if (_nScoreBoardList[i] < 5) {
				_nScoreBoardList[i] = Mathf.FloorToInt((_nScoreBoardList[i + 1] * 6) / 7);
			}
			if (_nScoreBoardList[i] < 1) {
				_nScoreBoardList[i] = 1;
			}
		}
	}


	//整理出玩家會抽到的10分、100分、1000分的格子 
	private void CreatePlayerGetScore()
	{
		_nGetTypeList = new int[3];

		int nGameStoryID = GetGameStoryID();
		int nMyTotalScore = GetTotalScore();
		int nCheckScore = 0;
		switch (nGameStoryID) {
		case 1:
			_nGetTypeList[0] = 8;
			_nGetTypeList[1] = 8;
			_nGetTypeList[2] = 8;
			break;
		case 2:
			_nGetTypeList[0] = 8;
			_nGetTypeList[1] = 8;
			_nGetTypeList[2] = 0;

			// The third hit takes the highest index 0–7 whose value fits in what is left after two
			// entry-8 hits, or stays 0 if none fits. For example, a total of 2300 gives entry 8 =
			// 760, leaving 780, and entry 7 = 650 fits.
			int maxValue = _nScoreBoardList[8] * 2;
			nCheckScore = nMyTotalScore - maxValue;

			for (int i = 0; i < 8; i++) {
				if (_nScoreBoardList[i] <= nCheckScore) {
					_nGetTypeList[2] = i;
				}
			}
			break;
		case 3:
			_nGetTypeList[0] = 8;
			_nGetTypeList[1] = 0;
			_nGetTypeList[2] = 0;
			// After one entry-8 hit, the second hit is drawn between two indexes. The lower one is
			// the highest index that still leaves room for entry 7; the upper one is the highest
			// that still leaves room for entry 0. The third hit then takes the highest entry that
			// fits what remains.
			nCheckScore = nMyTotalScore - _nScoreBoardList[8];
			int tmpMinCheckMo = 0;
			int tmpMaxCheckMo = 0;

			for (int i = 0; i < 8; i++) {
				if (_nScoreBoardList[i] + _nScoreBoardList[7] <= nCheckScore) {
					tmpMinCheckMo = i;
				}
				if (_nScoreBoardList[i] + _nScoreBoardList[0] <= nCheckScore) {
					tmpMaxCheckMo = i;
				}
			}

			_nGetTypeList[1] = cs_random.RandomInt(tmpMinCheckMo, tmpMaxCheckMo);

			nCheckScore -= _nScoreBoardList[_nGetTypeList[1]];
			for (int i = 0; i < 8; i++) {
				if (_nScoreBoardList[i] <= nCheckScore) {
					_nGetTypeList[2] = i;
				}
			}
			break;
		case 4:
			int[] playerGetScore = new int[3];
			int random10ToTotalScore = 0;
			int maxPlayer = 0;		//玩家拿到最多分數的格子編號
			int minPlayer = 0;		//玩家拿到最少分數的格子編號

			//先把3格平均總分數 * 一個不爆表的值，爆表的由後面處理
			for (int i = 0; i < 3; i ++) {
				// Each hit starts at a third of the total times RandomInt(5, 15) / 10. maxPlayer
				// and minPlayer track the largest and smallest of these draws.
				playerGetScore[i] = Mathf.FloorToInt( nMyTotalScore / 3f * (cs_random.RandomInt(5, 15) * 0.1f));
				random10ToTotalScore += playerGetScore[i];

				if (playerGetScore[i] > playerGetScore[maxPlayer]) {
					maxPlayer = i;
				}
				if (playerGetScore[i] < playerGetScore[minPlayer]) {
					minPlayer = i;
				}
			}
			// The difference from the total is added in equal shares to each draw. A draw below
			// entry 0 or above entry 7 is clamped, and the clamped amount is moved onto the
			// largest or smallest draw so the sum is kept.
			float tmpRefine = (nMyTotalScore - random10ToTotalScore) / 3f;
			int iRefine = Mathf.FloorToInt(tmpRefine);
			for (int i = 0; i < 3; i ++) {
				//redress跟failper相減的差值，先補進去，因為可能玩家4拿到的怎麼加補償都不足，需要扣掉大的格子
				playerGetScore[i] = playerGetScore[i] + iRefine ;
				if (playerGetScore[i] < _nScoreBoardList[0]) {
					playerGetScore[maxPlayer] -= _nScoreBoardList[0] - playerGetScore[i];
					playerGetScore[i] = _nScoreBoardList[0];
				}

				if (playerGetScore[i] > _nScoreBoardList[7]) {
					playerGetScore[minPlayer] += playerGetScore[i] - _nScoreBoardList[7];
					playerGetScore[i] = _nScoreBoardList[7];
				}
			}

			//將玩家拿到的分數跟分數牌配對
			int addNextGetScore = 0;
			// Each hit takes the highest entry not above its score plus the carry, and the
			// leftover carries to the next hit. For example, a score of 700 against an entry of
			// 650 carries 50.
			for (int i = 0; i < 3; i ++ ){
				for (int j = 0 ; j < 8; j++) {
					if (_nScoreBoardList[j] <= playerGetScore[i] + addNextGetScore) {
						_nGetTypeList[i] = j;
					}
				}
				addNextGetScore = playerGetScore[i] + addNextGetScore - _nScoreBoardList[_nGetTypeList[i]];		//下一個格子拿到的分數
			}					
			break;
		}
	}
}
