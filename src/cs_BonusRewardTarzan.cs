/*
 * Plans a banana-collecting bonus. From the story ID it picks a total banana count and a stop
 * turn, then holds back a pass score and spreads the rest of the total score as one score per
 * banana. On request, GetEachTurnBanana splits the banana total into per-turn counts.
 * InitScoreToContainer fills the two combination tables first, then the result values, then the
 * scores. GetEachTurnBanana relies on both the tables and the chosen total. Each story only
 * produces totals and stop turns that have a matching table section, so the chosen combination
 * always sums to _totalBanana.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardTarzan : cs_BonusRewardBase
{
    private int _totalBanana; //香蕉總共個數
    /// <summary>
    /// GetEachTurnBanana hands out _stopTurn + 1 turns, capped at 3. Stop turn 1 draws from the
    /// two-turn table; stop turns 2 and 3 draw from the three-turn table.
    /// </summary>
    private int _stopTurn; //幾次換到其他人3:1 2:2 1:3 回合數
    private int _passScore; //過關分數
    private int[] _turnBananaNum; //每回合獲得的香蕉

    /// <summary>
    /// Both tables are grouped by the sum of their entries, in ascending order. GetEachTurnBanana
    /// picks rows by hard-coded index ranges, so adding, removing or reordering a row shifts every
    /// range after it, and the tables must be filled only once.
    /// </summary>
    private List<int[]> _twoTurnType = new List<int[]>(); //2回合組合列表
    private List<int[]> _threeTurnType = new List<int[]>(); //3回合組合列表

    public cs_BonusRewardTarzan(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {

    }

    protected override void InitScoreToContainer()
    {
        SetResultList();
        SetResoultValue();
        SetScoreList();
    }

    /// <summary>
    /// 建立2回合和3回合可能性
    /// </summary>
    private void SetResultList()
    {
        //*     5,  2-3回合:2回合
        _twoTurnType.Add(new int[] { 1, 4 });
        // Rows 0-1 sum to 5, 2-4 to 6, 5-6 to 7, 7-8 to 8, row 9 to 9 and row 10 to 10; every part
        // is 1 to 5.
        _twoTurnType.Add(new int[] { 2, 3 });
        //*     6,  2-3回合:2回合
        _twoTurnType.Add(new int[] { 1, 5 });
        _twoTurnType.Add(new int[] { 2, 4 });
        _twoTurnType.Add(new int[] { 3, 3 });
        //*     7,  2-3回合:2回合
        _twoTurnType.Add(new int[] { 2, 5 });
        _twoTurnType.Add(new int[] { 3, 4 });
        //*     8,  2-3回合:2回合
        _twoTurnType.Add(new int[] { 3, 5 });
        _twoTurnType.Add(new int[] { 4, 4 });
        //*     9,  2-3回合:2回合
        _twoTurnType.Add(new int[] { 4, 5 });
        //*     10, 2-3回合:2回合
        _twoTurnType.Add(new int[] { 5, 5 });


        //*     8,  2-3回合:3回合
        _threeTurnType.Add(new int[] { 1, 2, 5 });
        // Three-turn rows by sum: 8 at rows 0-3, 9 at 4-8, 10 at 9-12, 11 at 13-16, 12 at 17-19,
        // 13 at 20-21, 14 at 22 and 15 at 23.
        _threeTurnType.Add(new int[] { 1, 3, 4 });
        _threeTurnType.Add(new int[] { 2, 2, 4 });
        _threeTurnType.Add(new int[] { 2, 3, 3 });
        //*     9,  2-3回合:3回合
        _threeTurnType.Add(new int[] { 1, 3, 5 });
        _threeTurnType.Add(new int[] { 1, 4, 4 });
        _threeTurnType.Add(new int[] { 2, 2, 5 });
        _threeTurnType.Add(new int[] { 2, 3, 4 });
        _threeTurnType.Add(new int[] { 3, 3, 3 });
        //*     10, 2-3回合:3回合
        _threeTurnType.Add(new int[] { 1, 4, 5 });
        _threeTurnType.Add(new int[] { 2, 3, 5 });
        _threeTurnType.Add(new int[] { 2, 4, 4 });
        _threeTurnType.Add(new int[] { 3, 3, 4 });
        //*     11, 2-3回合:3回合
        _threeTurnType.Add(new int[] { 1, 5, 5 });
        _threeTurnType.Add(new int[] { 2, 4, 5 });
        _threeTurnType.Add(new int[] { 3, 3, 5 });
        _threeTurnType.Add(new int[] { 3, 4, 4 });
        //*     12, 2-3回合:3回合
        _threeTurnType.Add(new int[] { 2, 5, 5 });
        _threeTurnType.Add(new int[] { 3, 4, 5 });
        _threeTurnType.Add(new int[] { 4, 4, 4 });
        //*     13  2-3回合:3回合
        _threeTurnType.Add(new int[] { 3, 5, 5 });
        _threeTurnType.Add(new int[] { 4, 4, 5 });
        //*     14, 2-3回合:3回合
        _threeTurnType.Add(new int[] { 4, 5, 5 });
        //*     15, 2-3回合:3回合
        _threeTurnType.Add(new int[] { 5, 5, 5 });

    }

    /// <summary>
    /// 決定結果
    /// </summary>
    private void SetResoultValue()
    {
        switch (GetGameStoryID())
        {
            //頭暈暈結局
            case 1:
                // Random.Range with ints excludes the upper bound, so this yields 5 to 10. Totals
                // below 8 get stop turn 1, and totals 8 to 10 get 1 or 2.
                _totalBanana = Random.Range(5, 11);
                if (_totalBanana > 10)
                    _stopTurn = 2;
                else if (_totalBanana < 8)
                    _stopTurn = 1;
                else
                    _stopTurn = Random.Range(1, 3);
                break;
            //超難過結局
            case 2:
                // Totals run 8 to 13. Above 10 forces stop turn 2, otherwise 1 or 2, which keeps
                // every stop-turn-1 total inside the two-turn table's range of 5 to 10.
                _totalBanana = Random.Range(8, 14);
                if (_totalBanana > 10)
                    _stopTurn = 2;
                else
                    _stopTurn = Random.Range(1, 3);
                break;
            //超級贏家(成功)
            case 3:
                _totalBanana = 15;
                _stopTurn = 2;
              
                break;
            //成功
            case 4:
                // 11 to 14 bananas with stop turn 3, all covered by the three-turn table.
                _totalBanana = Random.Range(11, 15);
                _stopTurn = 3;
                break;
            //開心大成功
            case 5:
                _totalBanana = 15;
                _stopTurn = 3;
                break;
        }
        if (GameConfig.DEBUG)
            Debug.LogError("劇本 = " + GetGameStoryID() + ",  香蕉數量 = " + _totalBanana + ",  停止回合:" + _stopTurn);

    }
    /// <summary>
    /// 分配分數
    /// </summary>
    private void SetScoreList()
    {
        //最低過關分數
        if (GetGameStoryID() == 4 || GetGameStoryID() == 5)
            _passScore = (int)(GetTotalScore() * 0.333f);
        else
            _passScore = 0;

        // Stories 4 and 5 hold back about a third of the total as the pass score; the others hold
        // back 0. The rest is divided, with integer division, into averageWin per banana.
        int banana = _totalBanana;
        int method = 30;
        int[] flashScore = new int[banana];
        int averageWin = (GetTotalScore() - _passScore) / banana;
        float WinScore1 = 0.0f;
        float lastWinScore = 0.0f;

        // Each banana gets averageWin plus a fresh random percentage offset, minus the previous
        // banana's offset; the last banana gets no new offset, so the offsets cancel over the run.
        // For example, averageWin 50 with offsets +5 and -10 over three bananas gives 55, 35 and
        // 60.
        for (int i = 0; i < banana; i++)
        {
            WinScore1 = 0.0f;
            if (i != (banana - 1))
                WinScore1 = averageWin * RandomIntBy(-method, method) * 0.01f;

            flashScore[i] = (int)(averageWin + WinScore1 - lastWinScore);
            lastWinScore = WinScore1;
           
        }

        for (int i = banana; i < flashScore.Length; i++)
        {

            float plus = averageWin + RandomIntBy(-method, method) * 0.01f;
            flashScore[i] = (int)(averageWin + plus);
        }


        //建立獎池
       
        for (int i = 0; i < _totalBanana; i++)
        {
               // One container entry per banana, in banana order.
               _scoreContainer.Add(flashScore[i]);
        }

        for (int i = 0; i < _scoreContainer.Count; i++)
        {
            Debug.LogError("_scoreContainer_" + i + "   " + _scoreContainer[i]);
        }

        if (GameConfig.DEBUG)
            Debug.LogError("上岸分數 = " + _passScore);
    }

 /// <summary>
 /// 得到停止回合
 /// </summary>
 /// <returns></returns>
   public int GetStopTurn()
    {
        return _stopTurn;
    }

   /// <summary>
   /// 得到總香蕉數
   /// </summary>
   /// <returns></returns>
   public int GetBananaNum()
   {
       return _totalBanana;
   }
    /// <summary>
    /// 取得每回合會獲得的香蕉
    /// </summary>
    /// <returns></returns>
    public int[] GetEachTurnBanana()
    {

        // Stop turn 1 gives two turns; stop turns 2 and 3 give three.
        int getTurnBanana = _stopTurn + 1;
        if (getTurnBanana >= 3)
            getTurnBanana = 3;

        // Each call allocates a new array and draws again, so repeated calls can return different
        // splits of the same total.
        _turnBananaNum = new int[getTurnBanana];

        int randomIndex = 0;
        int[] turns = new int[3];
        // Each total maps to the rows of the two-turn table with that sum. The exclusive upper
        // bound means Range(2, 5) picks among rows 2 to 4, all of which sum to 6.
        if (_stopTurn == 1)
        {
            if (_totalBanana == 5)
            {
                randomIndex = Random.Range(0, 2);
            }
            else if (_totalBanana == 6)
            {
                randomIndex = Random.Range(2, 5);
            }
            else if (_totalBanana == 7)
            {
                randomIndex = Random.Range(5, 7);
            }
            else if (_totalBanana == 8)
            {
                randomIndex = Random.Range(7, 9);
            }
            else if (_totalBanana == 9)
            {
                randomIndex = 9;
            }
            else if (_totalBanana == 10)
            {
                randomIndex = 10;            
            }
            turns = _twoTurnType[randomIndex];
        }
        else
        {
            // The same lookup in the three-turn table, for totals 8 to 15; Range(4, 9), for
            // example, picks one of the five rows that sum to 9.
            if (_totalBanana == 8)
            {
                randomIndex = Random.Range(0, 4);

            }
            else if (_totalBanana == 9)
            {
                randomIndex = Random.Range(4, 9);

            }
            else if (_totalBanana == 10)
            {
                randomIndex = Random.Range(9, 13);

            }
            else if (_totalBanana == 11)
            {
                randomIndex = Random.Range(13, 17);

            }
            else if (_totalBanana == 12)
            {
                randomIndex = Random.Range(17, 20);

            }
            else if (_totalBanana == 13)
            {
                randomIndex = Random.Range(20, 22);

            }
            else if (_totalBanana == 14)
            {
                randomIndex = 22;

            }
            else if (_totalBanana == 15)
            {
                randomIndex = 23;

            }
            turns = _threeTurnType[randomIndex];
        }



        // turns is the array stored in the table itself, not a copy, so whatever ShuffleArrayInt
        // does to it stays in the table for later calls.
        ShuffleArrayInt(turns);

        for (int i = 0; i < getTurnBanana; i++)
        {
            _turnBananaNum[i] = turns[i];
            if (GameConfig.DEBUG)
                Debug.LogError("回合: " + i + ",  獲得香蕉 = " + _turnBananaNum[i] + ",  randomIndex = " + randomIndex);
        }

        return _turnBananaNum;
    }

    /// <summary>
    /// 得到過關分數
    /// </summary>
    /// <returns></returns>
    public int GetPassScore()
    {
        return _passScore;
    }

}
