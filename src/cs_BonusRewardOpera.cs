/*
 * Sets up a bonus round of treasures, candles and an optional key, and splits the total score into
 * a few shares. The constructor stores the play mode and calls initGameRule immediately.
 * initGameRule sets the treasure, success and compute counts and the key flag for the mode, draws
 * a candle count, sizes the score array and calls computeScore. Getters read the results, and
 * reset zeroes them and drops the score array.
 */
using UnityEngine;

public class cs_BonusRewardOpera : cs_BonusRewardBase {

	private int treasure_min_Count;
	private int treasure_max_Count = 3;
	private int treasure_Count;
	private int defaultCandle_Count = 4;
	private int candle_Count;
	private int m_gamePlay;
	private int success_Count = 2;
	private int compute_Count;
	private int treasure_Scoue;
	private bool IsKey;
	private int[] scores;

	public cs_BonusRewardOpera(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
		m_gamePlay = gamePlay;
		initGameRule ();
	}
		
	//---	solt game rule	--
	public void initGameRule(){
		// Modes 1, 5 and 6 fix every count. Modes 2 to 4 set only a treasure range and the key
		// flag, and the block below derives the rest. Other modes keep the field defaults.
		switch (m_gamePlay) {
		case 1:	//	FALSE,FALSE,FALSE,FALSE/FALSE,FALSE
			treasure_Count = 0;
			success_Count = 2;
			compute_Count = 2;
			IsKey = false;
			break;
		case 2:	//	FALSE,FALSE,FALSE or FALSE,TRUE,FALSE,FALSE/FALSE,FALSE,FALSE or FALSE,FALSE
			treasure_min_Count = 1;
			treasure_max_Count = 2;
			IsKey = false;
			break;
		case 3:	//	FALSE,FALSE,FALSE or FALSE,TRUE,FALSE,FALSE or FALSE,FALSE,TRUE,FALSE/FALSE,FALSE,FALSE or FALSE,FALSE or FALSE,FALSE
			treasure_min_Count = 2;
			treasure_max_Count = 3;
			IsKey = false;
			break;
		case 4:	//	FALSE,FALSE,FALSE,FALSE or FALSE,TRUE,FALSE,FALSE/TRUE,FALSE,FALSE or TRUE,FALSE
			treasure_min_Count = 1;
			treasure_max_Count = 2;
			IsKey = true;
			break;
		case 5:	//	FALSE,FALSE,FALSE,TRUE or FALSE,FALSE,TRUE,FALSE/TRUE,FALSE,FALSE,FALSE or TRUE,FALSE,FALSE or TRUE,FALSE
			treasure_Count = 3;
			success_Count = 5;
			compute_Count = 5;
			IsKey = true;
			break;
		case 6:	//	TRUE,FALSE,FALSE,FALSE,FALSE/TRUE,FALSE
			treasure_Count = 0;
			success_Count = 6;
			compute_Count = 2;
			IsKey = true;
			break;
		}

		if (m_gamePlay != 1 && m_gamePlay != 5 && m_gamePlay != 6) {
			// Random.Range with integer bounds excludes the upper bound, hence the +1. For
			// example, mode 3 draws 2 or 3 treasures, making success 4 or 5 from the initial 2.
			treasure_Count = Random.Range (treasure_min_Count, treasure_max_Count+1);
			success_Count += treasure_Count;
			compute_Count = success_Count;
		}

		if (IsKey) {	//	--	have a key	-- 
			// With a key, the key counts as one more item. One or two items give 2–4 candles,
			// three give 3–4, and four or more give 4.
			switch (treasure_Count+1) {
			case 1:
				candle_Count = Random.Range (2, defaultCandle_Count+1);
				break;
			case 2:
				candle_Count = Random.Range (2, defaultCandle_Count+1);
				break;
			case 3:
				candle_Count = Random.Range (3, defaultCandle_Count+1);
				break;
			case 4:
				candle_Count = defaultCandle_Count;
				break;
			default:
				candle_Count = defaultCandle_Count;
				break;
			}
		} else {	//	--	not have a key	-- 
			switch (treasure_Count) {
			case 1:
				candle_Count = Random.Range (2, defaultCandle_Count+1);
				break;
			case 2:
				candle_Count = Random.Range (2, defaultCandle_Count+1);
				break;
			case 3:
				candle_Count = Random.Range (3, defaultCandle_Count+1);
				break;
			default:
				candle_Count = defaultCandle_Count;
				break;
			}
		}

		// There is one slot per success, but computeScore fills only compute_Count of them. For
		// example, mode 6 fills 2 of 6, and the rest stay 0.
		scores = new int[success_Count];
		computeScore ();
	}

	//----	compute score	----
	public void computeScore(){
		// count is the integer average, and rand1 and rand2 are each within ±30% of it. The last
		// filled slot takes whatever remains, so the filled slots add up exactly to the total. For
		// example, with a total of 1000, 2 slots and rand1 = 60, the slots are 560 and 440.
		int count = GetTotalScore () / success_Count;	//	--	平均分數	--
		int rand1 = 0;
		int rand2 = 0;

		rand1 = (int)(count * Random.Range (-30, 31) * 0.01f);
		rand2 = (int)(count * Random.Range (-30, 31) * 0.01f);

		if (compute_Count == 2) {
			scores[0] = count+rand1;
			scores [1] = GetTotalScore () - scores [0];
		} else if (compute_Count == 3) {
			scores[0] = count+rand1;
			scores[1] = count-rand1;
			scores [2] = GetTotalScore () - scores [0] - scores[1];
		} else if (compute_Count == 4) {
			scores[0] = count+rand1;
			scores[1] = count-rand1;
			scores[2] = scores[1]+rand2;
			scores [3] = GetTotalScore () - scores [0] - scores[1] - scores [2];
		} else if (compute_Count == 5) {
			scores[0] = count+rand1;
			scores[1] = count-rand1;
			scores[2] = scores[1]+rand2;
			scores[3] = scores[2]-rand2;
			scores [4] = GetTotalScore () - scores [0] - scores[1] - scores [2] - scores [3];
		}
	}
		
	public int getNumScores(int num){
		return scores [num];
	}

	public int getCandleCount(){
		return candle_Count;
	}

	public int getTreasureCount(){
		return treasure_Count;
	}

	public bool getKey(){
		return IsKey;
	}

	public void reset(){
		IsKey = false;
		m_gamePlay = 0;
		success_Count = 0;
		treasure_Count = 0;
		candle_Count = 0;
		compute_Count = 0;
		scores = null;
	}
}
