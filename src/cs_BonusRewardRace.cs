/*
 * Sets up the race bonus by filling _scoreContainer and the fake reward tables for both rounds.
 * SetRewardRateByLv adds five rates at indices 0 to 4. InitScoreToContainer then adds the
 * round-one place (index 5), the round-two place (index 6, which is -1 when there is no second
 * round) and the player's summed reward (index 7). The index constants only line up with that
 * order of Add calls. The getters read those entries and the fake reward arrays.
 */
using UnityEngine;
using System;

public class cs_BonusRewardRace : cs_BonusRewardBase {
    private const int PARAM_0_RATE = 0;

    private const int PLACE_ROUND_1 = 5;
    private const int PLACE_ROUND_2 = 6;
    private const int SCORE = 7;

    private const int MAX_SCORE_NUM = 8;

    private int[,] _arrayRateParams = new int[,] { {2, 2, 3, 3, 4}
        , {4, 4, 6, 6, 8}
        , {6, 6, 8, 8, 10} };

    private int[] _fakeReward1Param = new int[] { 4, 4, 4, 2, 2 };
    private int[] _fakeReward2Param = new int[] { 12, 8, 6, 6, 6 };

    private int[] _fakeReward1 = new int[5];
    private int[] _fakeReward2 = new int[5];

	public cs_BonusRewardRace(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    :base(gameLevel, gamePlay, rewardParams, maxContainerNum){
		
    }

	private void Start () {
		
	}
	
	private void Update () {
		
	}

    /**
     * 保證前面那4隻都至少是2的時候，會是根據當前玩家的數字來設定。 
        params[0 - 19]  => [2 2 3 3 4]
        params[20 - 39] => [4 4 6 6 8]
       params[40 - 50] => [6 6 8 8 10]
     */
    private void SetRewardRateByLv() {
        // Game level 1 to 3 selects a row of _arrayRateParams.
        int level = GetGameLevel() - 1;
        int i = 0;

        int[] vValue = new int[5];

        for (i = 0; i < 5; i++) {
            vValue[i] = _arrayRateParams[level,i];
        }

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("Race Bonus Game Param1 : " + GetParam1());
        }

        int param1 = GetParam1();
        // Example: row {2,2,3,3,4} with param1 45 gives pos1 2. The player's rate 3 goes first,
        // and the rest follow in order, skipping pos1, so indices 0 to 4 hold 3,2,2,3,4. Results
        // below 0 clamp to 0 and results above 4 clamp to 4.
        int pos1 = (param1 - 1)/20;

        if (pos1 >= vValue.Length) {
            pos1 = vValue.Length - 1;
        }else if (pos1 < 0) {
            pos1 = 0;
        }
        
        _scoreContainer.Add(vValue[pos1]);

        int k = 0;
        for (i = 1; i < vValue.Length; i++) {
			// Skips the entry that was already placed at index 0.
			if( k == pos1 ) {
				k++;

			}
            _scoreContainer.Add(vValue[k]);
            k++;
		}
    
        RandomResultByRange(1, 5);
    }

    // 0 : me - NOT USE.
    // 1 ~ 4 : Others
    public int getOthersRate(int place)
    {
        return _scoreContainer[place];
    }

    // NOT USE.
    public int getMyRate() {
        return _scoreContainer[0];
    }

    public int getOthersReward(int round, int place)
    {
        if (round == 0)
        {
            return _fakeReward1[place];
        }
        // Any round other than 0 reads the second-round table.
        return _fakeReward2[place];
    }

    public int getMyReward(int round)
    {
        if (round == 0)
        {
            return _fakeReward1[_scoreContainer[PLACE_ROUND_1]];
        }

        // A place of -1 means there was no second round, so this returns 0.
        if (_scoreContainer[PLACE_ROUND_2] == -1)
        {
            return 0;
        }

        return _fakeReward2[_scoreContainer[PLACE_ROUND_2]];
    }

    public int getMyPlace(int round)
    {
        if (round == 0)
        {
            return _scoreContainer[PLACE_ROUND_1];
        }
        return _scoreContainer[PLACE_ROUND_2];
    }

    protected override void InitScoreToContainer ()
    {
        // 任一場次如果bet出來為1至15，先計算出最大的倍率是多少，然後用該倍率去堆其它4間成績。
        // 所以其它4個比較基本數 像是 2,2,3,3 的這個值會跟遊戲內圖表參數 * 每局獎池大小 / (倍率 + 2) 等於一局獎金金額
        SetRewardRateByLv();

        int range0 = 1; // 0號玩家在round1的運算比重
        int range1 = 1; // 0號玩家在round2的運算比重

        switch (GetGameStoryID()) {
            case 1:
                //  第1關(玩家第1名):玩家與其他玩家的搶分參數比例為 1:6，
                //  玩家前兩輪參數加總如果有為5或6，前兩輪賽道隨機號碼為0-2
                _scoreContainer.Add(UnityEngine.Random.Range(0, 3));
                _scoreContainer.Add(0);
                range0 = 4;
                range1 = 12;
                break;
            case 2:
                //  第2關(玩家第2名):玩家與其他玩家的搶分參數比例為 1:4，
                //  玩家前兩輪參數加總如果有為5或6，前兩輪賽道隨機號碼為0-2
                _scoreContainer.Add(UnityEngine.Random.Range(0, 3));
                _scoreContainer.Add(1);
                range0 = 4;
                range1 = 8;
                break;
            case 3:
                //  第3關(玩家第3名):玩家與其他玩家的搶分參數比例為 1:3，
                //  玩家前兩輪參數加總如果有為5或6，前兩輪賽道隨機號碼為0-2
                _scoreContainer.Add(UnityEngine.Random.Range(0, 3));
                _scoreContainer.Add(2);
                range0 = 4;
                range1 = 6;
                break;
            default:
                //  第四關(玩家第4或5名):玩家與其他玩家的搶分參數比例為 1:2，
                //  玩家前兩輪參數加總如果有為5或6，前兩輪賽道隨機號碼為3-4。
                _scoreContainer.Add(UnityEngine.Random.Range(3, 5));
                _scoreContainer.Add(-1);
                range0 = 6;
                range1 = 2;
                break;
        }
        
        // Reward at round 1. 
        float rate = (float)GetTotalScore() / (float)_scoreContainer[0];
        float total0 = rate * ((float)range0 / (float)(range0 + range1));

        // 4個假的名次依照一定比例分配分數
        // Place 1 : 4
        // Place 2 : 4
        // Place 3 : 4
        // Place 4 : 2
        // Place 5 : 2
        float max_fake_reward1 = total0 / (float)(_fakeReward1Param[_scoreContainer[PLACE_ROUND_1]]);
        if (max_fake_reward1 > 1.0f) {
            max_fake_reward1 = RefineScore((int)max_fake_reward1, 0);
        }

        for (int i = 0;i < 5 ; i ++ ) {
            // 分數 = 序號 * 分數倍數權重
            _fakeReward1[i] = (int)(_fakeReward1Param[i] * max_fake_reward1);

            // 假的避免分數為00
            if (_fakeReward1[i] == 0) {
                _fakeReward1[i] = 1;
            }
        }
        
        // Reward at round 2
        float total1 = rate - total0;
        float max_fake_reward2;

        if (_scoreContainer[PLACE_ROUND_2] >= 0 && _scoreContainer[PLACE_ROUND_2] < 5)
        {
            max_fake_reward2 = total1 / (float)(_fakeReward2Param[_scoreContainer[PLACE_ROUND_2]]);
        }
        else
        {
            // For story 4 and up the round-two place is -1, so every round-two reward falls to the
            // floor of 1.
            max_fake_reward2 = 0;
        }
        

        if (max_fake_reward2 > 1)
        {
            max_fake_reward2 = RefineScore((int)max_fake_reward2, 0);
        }

        for (int i = 0; i < 5; i++)
        {
            // 分數 = 序號 * 分數倍數權重
            _fakeReward2[i] = (int)(_fakeReward2Param[i] * max_fake_reward2);

            // 假的避免分數為00
            if (_fakeReward2[i] == 0)
            {
                _fakeReward2[i] = 1;
            }
        }

        // 0號玩家兩次加總獎勵
        if (_scoreContainer[PLACE_ROUND_2] >= 0 && _scoreContainer[PLACE_ROUND_2] < 5) {
            // In the example this is 100 + 300 = 400, which equals rate before rounding.
            _scoreContainer.Add(_fakeReward1[_scoreContainer[PLACE_ROUND_1]] + _fakeReward2[_scoreContainer[PLACE_ROUND_2]]);
        } else {
            _scoreContainer.Add(_fakeReward1[_scoreContainer[PLACE_ROUND_1]]);
        }
        
        CountPlayerGotScore();
    }

    /// <summary>
    /// 為避免遊戲中會動到 _scoreContainer ， 故覆寫 ，直接計算分數直
    /// </summary>
    public override double GetPlayerNowTotalReward()
    {
        // getMyReward(1) adds 0 when the player had no second round.
        return getMyRate() * ((double)getMyReward(0) + getMyReward(1)) * GetLineBet();
    }

    protected override void CountPlayerGotScore() {
        // 將本次中獎分數加入GameState之累計；由於多次呼叫此Function，須有獨立的紀錄變數
        SetPlayerTotalScore(_scoreContainer[0] * _scoreContainer[SCORE]);
    }
}
