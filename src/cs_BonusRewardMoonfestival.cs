/*
 * Splits the base total score for an arrow-shooting bonus at construction. The story number sets
 * the arrow count, the win flag, and how much of the total moves from stage 1 into stages 2 and 3.
 * The stage 1 amount is then split across the arrows, and the getters expose the arrow count,
 * per-arrow scores and the three stage amounts.
 */
using UnityEngine;

public class cs_BonusRewardMoonfestival : cs_BonusRewardBase {
	private int m_gamePlay;
	private bool win;
	private int arrownum;
	private int stage1score;
	private int stage2score;
	private int stage3score;
	private int score_idx;
	private int[] scores;


	public cs_BonusRewardMoonfestival (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
		m_gamePlay = gamePlay;
		initGameScore ();
	}

	/// <summary>
	/// 初始化遊戲分數
	/// </summary>
	public void initGameScore () {
		switch ( m_gamePlay ) { //story
		case 1:
		// Story 0 after reset, or any number above 7, falls back to the 3-arrow setup of story 1.
		default:
			win = false;      //有沒有大賽
			arrownum = 3;     //箭數量
			stage1score = GetTotalScore (); //第一階段金額
			break;
		case 2:
			win = false;
			arrownum = 5;
			stage1score = GetTotalScore ();
			break;
		case 3:
			win = false;
			arrownum = 7;
			stage1score = GetTotalScore ();
			break;
		case 4:
			win = true;
			arrownum = 9;
			// Integer percentages round down, and stage 1 is found by subtraction, so it absorbs
			// any rounding. Example: a total of 1001 in story 4 gives stage 2 200 and stage 1 801.
			stage2score = (GetTotalScore () * 20) / 100;
			stage1score = GetTotalScore () - stage2score;
			break;
		case 5:
			win = false;
			arrownum = 9;
			stage2score = (GetTotalScore () * 20) / 100;
			stage1score = GetTotalScore () - stage2score;
			break;
        case 6:
            win = false;
            arrownum = 9;
            stage2score = (GetTotalScore() * 15) / 100;
            // Example: a total of 1000 in story 6 or 7 gives stage 2 150, stage 3 200 and stage 1
            // 650.
            stage3score = (GetTotalScore() * 20) / 100;
            stage1score = GetTotalScore() - stage2score - stage3score;
            break;
        case 7:
			win = true;
			arrownum = 9;
			stage2score = (GetTotalScore () * 15) / 100;
			stage3score = (GetTotalScore () * 20) / 100;
			stage1score = GetTotalScore () - stage2score - stage3score;
			break;
		}

		Debug.LogError ("story:" + m_gamePlay);
		Debug.LogError ("stage1score:" + stage1score);
		Debug.LogError ("stage2score:" + stage2score);
		Debug.LogError ("stage3score:" + stage3score);
		Debug.LogError ("totalscore:" + GetTotalScore ());

		scores = new int[arrownum];
		// With 9 arrows and 650 points the average is 72, and the remainder 2 is added to the last
		// arrow, so the arrows sum back to 650.
		AutoScoreDiv2 (arrownum, scores, 30, stage1score, false);

	}

	/// <summary>
	/// get arrownum
	/// </summary>
	/// <returns>the arrownum</returns>
	public int getarrownum () {
		return arrownum;
	}

	/// <summary>
	/// get every arrow scores
	/// </summary>
	/// <returns>scores of the arrows</returns>
	public int[] getscores () {
		return scores;
	}
	/// <summary>
	/// get score of stage 1
	/// </summary>
	/// <returns>score of stage 1</returns>
	public int getstage1score () {
		return stage1score;
	}

	/// <summary>
	/// get score of stage 2
	/// </summary>
	/// <returns>score of stage 2</returns>
	public int getstage2score () {
		return stage2score;
	}

	/// <summary>
	/// get score of stage 3
	/// </summary>
	/// <returns>score of stage 3</returns>
	public int getstage3score () {
		return stage3score;
	}

	/// <summary>
	/// reset member
	/// </summary>
	public void reset () {
		// Only the win flag, mode and arrow scores are cleared; arrownum and the stage amounts
		// keep their values, and getscores returns null until initGameScore runs again.
		this.win = false;
		this.m_gamePlay = 0;
		this.scores = null;
	}

    /// <summary>
    /// 自動模擬分數，回給玩家的分數拆成ndivtimes份
    /// </summary>
    /// <param name="nDivTimes">拆成幾次</param>
    /// <param name="aryScores">拆出來的分數回傳陣列</param>
    /// <param name="nRatePercent">拆的%數</param>
    /// <param name="nScore">回傳玩家分數</param>
    /// <param name="ignoreModNum">餘數是否要拆到分數中 默認拆</param>
    private void AutoScoreDiv2(int nDivTimes, int[] aryScores, int nRatePercent, int nScore, bool ignoreModNum = false) {
        // Each part but the last gets a -30 to +30 percent offset of the average, which the
        // following part subtracts, so the randomness leaves the sum unchanged. The remainder
        // keeps integer division from losing points.
        int nAvg = nScore / nDivTimes; //平均，用於以下公式計算
        int i;
        int nScoreLast = 0; //紀錄上回分數
        int nScoreNow = 0; //存取新分數
        int TotalGivingScore = 0; //新生分數加起來總和
        //--------------固定Data
        for (i = 0; i < nDivTimes; ++i)
        {
            nScoreNow = 0;
            if (i != nDivTimes - 1)
            {
                // 介於 -nRatePercent ~ nRatePercent 間，且含nRatePercent
                nScoreNow = (int)(nAvg * Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
            }

            aryScores[i] = nAvg + nScoreNow - nScoreLast;
            nScoreLast = nScoreNow;
            TotalGivingScore += aryScores[i];
        }
        //-----------------隨機Data
        for (i = nDivTimes; i < aryScores.Length; ++i)
        {
            nScoreNow = (int)(nAvg * Random.Range(-nRatePercent, nRatePercent + 1) * 0.01f);
            aryScores[i] = nAvg + nScoreNow;
            TotalGivingScore += aryScores[i];
        }

        int nModNum = nScore % nDivTimes;
        if (nModNum > 0 && !ignoreModNum && aryScores.Length > 0)
        {
            //多的加在最後
            aryScores[aryScores.Length - 1] += nModNum;
        }
    }
}
