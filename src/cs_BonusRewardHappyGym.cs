/*
 * Plans a rock-paper-scissors bonus whose round count, last result and score split follow gamePlay
 * 1 to 4; gamePlay indexes the tables directly. The constructor fixes the per-round results, then
 * derives a base score from the total and a helper ratio. It splits that score by the play's
 * partition and jitters the parts while keeping their sum.
 */
using UnityEngine;
using System;

public class cs_BonusRewardHappyGym : cs_BonusRewardBase
{
	private int m_nGamePlay;
	private int m_PlayTimes;
	private int[] m_GameResultList;
	private int m_TotalGameScore;
	private int m_BaseGetScore;
	private int[] m_ScoresList;
	private float[] m_ScorePartition;
	private int m_HelperRatio;

	/// <summary>
	/// Rounds per play and the result of the last round; every earlier round is 1.
	/// </summary>
	private int[] m_PlayTimesData = { 1, 2, 3, 3 };
	private int[] m_FinalChoiceData = { 0, 0, 0, 1 };
	private float[] m_Story1ScorePartition = { 1 };
	private float[] m_Story2ScorePartition = { 0.7f, 0.3f };
	private float[] m_Story3ScorePartition = { 0.3f, 0.5f, 0.2f };
	private float[] m_Story4ScorePartition = { 0.2f, 0.3f, 0.5f };
	private int[] m_Story1HelperRatio = { 200 };
	private int[] m_Story2HelperRatio = { 130, 200 };
	private int[] m_Story3HelperRatio = { 130, 170, 200 };
	private int[] m_Story4HelperRatio = { 170, 200 };

	private int m_ScoreRandomRange = 15;

	public cs_BonusRewardHappyGym(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
		m_nGamePlay = gamePlay;
		// A nonzero first parameter overrides the random pick in setHelperRatio.
		m_HelperRatio = GetParam1();
		m_TotalGameScore = GetTotalScore();
		
		_InitialGetameResult();
		_InitialGameScore();
	}
	
	/**
	 * 取得剪刀石頭布的玩法結果
	 */
	public int[] GetGameResult() {
		return m_GameResultList;
	}
	
	/**
	 * 取得任務總分
	 */
	public int GetGameTotalScore() {
		return m_TotalGameScore;
	}
	
	/**
	 * 取得助攻比例
	 */
	public int GetHelpRatio(){
		return m_HelperRatio;
	}
	
	/**
	 * 取得各分數 
	 */
	public int[] GetScore() {
		return m_ScoresList;
	}

	/**
	 * 取得玩法結果
	 */
	private void _InitialGetameResult() {
		
		m_PlayTimes = m_PlayTimesData[m_nGamePlay - 1];
		// 剪刀石頭布玩法的劇本次數
		m_GameResultList = new int[m_PlayTimes];
		for (int i = 0; i < m_PlayTimes; i++) {
			m_GameResultList[i] = 1;
			
			if (i == m_PlayTimes - 1) {
				m_GameResultList[i] = m_FinalChoiceData[m_nGamePlay - 1];
			}
		}
	}
	
	/**
	 * 計算玩家最終得到的分數
	 */
	private void _InitialGameScore() {
		InitialScoreData();
		
		AutoScoreDiv3(m_ScoresList, m_ScoreRandomRange, m_HelperRatio, m_BaseGetScore);
	}

	/**
	 * 取得基本分數與相對比例
	 */
	private void InitialScoreData() {
		switch (m_nGamePlay) {
			case 1:
				m_ScorePartition = m_Story1ScorePartition;
				m_HelperRatio = setHelperRatio(m_Story1HelperRatio);
				break;
			case 2:
				m_ScorePartition = m_Story2ScorePartition;
				m_HelperRatio = setHelperRatio(m_Story2HelperRatio);
				break;
			case 3:
				m_ScorePartition = m_Story3ScorePartition;
				m_HelperRatio = setHelperRatio(m_Story3HelperRatio);
				break;
			case 4:
				m_ScorePartition = m_Story4ScorePartition;
				m_HelperRatio = setHelperRatio(m_Story4HelperRatio);
				break;
		}
		
		m_ScoresList = new int[m_ScorePartition.Length];
		for (int i = 0; i < m_ScorePartition.Length; i++) {
			// Same value on every pass. Example: a total of 1000 at ratio 200 gives 500, which
			// play 3 splits into 150, 250 and 100.
			m_BaseGetScore = (int)((float)m_TotalGameScore / (float)m_HelperRatio * 100);
			m_ScoresList[i] = (int)(m_BaseGetScore * m_ScorePartition[i]);
		}
		
	}

	/**
	 * 取得相對應比例陣列
	 */
	private int setHelperRatio(int[] RatioArray) {
		if (m_HelperRatio != 0) {
			return m_HelperRatio;
		}

		int idx = UnityEngine.Random.Range(0, RatioArray.Length);
		return RatioArray[idx];
	}
	
	/**
	 * 釋放本身佔用資源
	 */
	public void reset() {
		m_nGamePlay = 0;
		m_HelperRatio = 0;
	}


	/**
	 * 計算最後分數並排列
	 * 此函數是用於單人分數
	 * @param aryScores int[]
	 * @param nRatePercent int
	 * @param nScore int
	 * @param ignoreModNum boolean
	 */
	private void AutoScoreDiv3(int[] aryScores, int nRatePercent, float GameRatio, int nScore, bool ignoreModNum = false)
	{
		int i;
		int temp = 0;
		int tempRandomScore = 0;
		int tempAllScore= 0;

		// Each slot except the last takes a random offset of up to nRatePercent of itself and
		// gives back the previous slot's offset, so the offsets cancel. Example: 150, 250, 100
		// with offsets +15 and -25 become 165, 210, 125, still 500.
		for (i=0; i < aryScores.Length; i++)
		{
			tempRandomScore = 0;
			if (i != aryScores.Length - 1)
			{
				tempRandomScore = (int)(aryScores[i] 
				                        * UnityEngine.Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
			}
			aryScores[i] += tempRandomScore - temp;
			temp = tempRandomScore;
			tempAllScore += aryScores[i];
		}

		//餘數直接塞在最後一個。
		int nMod = nScore  - tempAllScore;
		if (nMod > 0 && ! ignoreModNum && aryScores.Length > 0)
		{
			aryScores[aryScores.Length - 1] += nMod;
		}

	}
	
}
