/*
 * Precomputes a dice round on an 18-cell looping board. It works out how many dice there are and
 * which are change (1), normal (4) or fortune (5) dice, then shuffles that order. It then walks a
 * position round the board so each die lands on a matching cell, and records the distance moved as
 * that die's value. Each normal die drops the next score from a shuffled list onto a free cell,
 * and the free cells left over get random filler values. The constructor reads the rounded total
 * and param1, and initGameRule builds every list. Every list only grows, so reset must run before
 * initGameRule is called again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_BonusReward5Poker : cs_BonusRewardBase
{
    private int m_allScore;     //總分數
    private int m_gamePlay;     //玩法 
    private int m_diceCount;    //骰子數
    private int m_initGamePlay; //game play given at construction
    private int m_fortune;      //幸運數
    private int m_change;       //變壓數
    private int m_normal;       //普通數
    private int m_step = 0;     //位移數
    /// <summary>
    /// Board cell the previous die ended on; gameRuleProcress subtracts it from m_step to get each
    /// die value.
    /// </summary>
    private int lastStep = 0;
    /// <summary>
    /// Next unused entry of m_rewardScore, advanced once per normal die.
    /// </summary>
    private int m_scoreIndex = 0;
    private List<int> m_rewardType = new List<int>();   //格子類型
    private List<int> m_rewardScore = new List<int>();  //格子分數
    /// <summary>
    /// After initMapInfo this holds 18 cells: 5 and 1 mark fortune and change targets, 0 marks a
    /// free cell, and any other value is a placed score.
    /// </summary>
    private List<int> _maps = new List<int>();          //地圖格子類型

    private List<int> _diceNum = new List<int>();          //骰子點數
    private List<int> _changeNumUI = new List<int>();      //骰子是否要變壓後數字往左正負顯示 -1或1

    public cs_BonusReward5Poker(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_gamePlay = gamePlay;
        m_initGamePlay = gamePlay;
        // Rounds the total down to a multiple of 10, e.g. 1234 becomes 1230, so every score
        // setRandGameRule derives from it is also a multiple of 10.
        m_allScore = GetTotalScore() / 10 * 10;
        UnityEngine.Debug.Log("m_allScore: "+m_allScore);
        m_fortune = GetParam1();
    }

    public int diceCount
    {
        get { return m_diceCount; }
    }

    public int fortuneScoreIndex
    {
        // Returns m_normal, the number of normal (type 4) dice worked out in initGameRule.
        get { return m_normal; }
    }

    public List<int> rewardType
    {
        get { return m_rewardType; }
    }

    public List<int> rewardScore
    {
        get { return m_rewardScore; }
    }

    public List<int> maps
    {
        get { return _maps; }
    }

    public List<int> diceNum
    {
        get { return _diceNum; }
    }

    public List<int> changeNumUI
    {
        get { return _changeNumUI; }
    }

    /// <summary>
    /// 以骰子為主，遊戲規則初始化.裡面考慮分數有沒有被配含，擲骰籌碼的位置(步數)是否正確
    /// param1: 幸運數
    /// </summary>
    public void initGameRule()
    {
        // initMapInfo appends 18 cells, so the board list must be empty here; reset clears it.
        initMapInfo();
        switch (m_gamePlay)
        {
            case 1:
                m_diceCount = 2;
                m_change = 1;
                // Normal dice are whatever is left after change and fortune dice; with param1 = 1
                // this case gives 2 - 1 - 1 = 0 normal dice.
                m_normal = m_diceCount-m_change-m_fortune;
                // One UI entry is added per change die; cases 4 and 5 add one or two entries to
                // match m_change.
                _changeNumUI.Add(-1);
                break;
            case 2:
                m_diceCount = 3;
                m_change = 0;
                m_normal = m_diceCount-m_change-m_fortune;
                break;
            case 3:
                m_diceCount = 4;
                m_change = 1;
                m_normal = m_diceCount - m_change - m_fortune;
                _changeNumUI.Add(1);
                break;
            case 4:
                // Random.Range with int arguments excludes the upper bound, so tmp4 is 0 or 1 and
                // picks one or two change dice.
                int tmp4 = (UnityEngine.Random.Range(0, 2));
                m_diceCount = 5;
                if (tmp4 == 0)
                {
                    m_change = 1;
                    m_normal = m_diceCount - m_change - m_fortune;
                    _changeNumUI.Add(2);
                }
                else
                {
                    m_change = 2;
                    m_normal = m_diceCount - m_change - m_fortune;
                    _changeNumUI.Add(1);
                    _changeNumUI.Add(1);
                }
                break;
            case 5:
                int tmp5 = (UnityEngine.Random.Range(0, 2));
                m_diceCount = 6;
                if (tmp5 == 0)
                {
                    m_change = 1;
                    m_normal = m_diceCount - m_change - m_fortune;
                    _changeNumUI.Add(3);
                }
                else
                {
                    m_change = 2;
                    m_normal = m_diceCount - m_change - m_fortune;
                    _changeNumUI.Add(2);
                    _changeNumUI.Add(1);
                }
                break;
            case 6:
                break;
            case 7:
                break;
            default:
                UnityEngine.Debug.Log("it could not access gamePlay!!");
                break;
        }
        setRandGameRule();
    }

    /// <summary>
    /// 初始化地圖
    /// </summary>
    private void initMapInfo()
    {
        // Cells 0 and 9 get the fortune marker 5 and cells 5 and 14 the change marker 1; each pair
        // sits 9 cells apart, which gameRuleProcress relies on to always find a marker.
        for (int i = 0; i < 18; i++)
        {
            if (i == 0 || i == 9) { _maps.Add(5); }
            else if(i == 5 || i == 14) { _maps.Add(1); }
            else { _maps.Add(0); }
        }
    }

    private void setRandGameRule()
    {
        // Types are added in blocks (change, normal, fortune) and shuffled later; their count
        // equals m_diceCount as long as m_normal is not negative.
        for (int i=0; i < m_change; i ++)
        {
            m_rewardType.Add(1);
        }
        for(int i=0;i < m_normal; i++)
        {
            m_rewardType.Add(4);
        }
        for(int i=0;i < m_fortune;i++)
        {
            m_rewardType.Add(5);
        }

        //扣變壓位 (N+1)等份，(N+1)個丟骰位
        int tmpDice = m_diceCount - m_change; //5 - 1 = 4

        // Every slot but the last gets the per-die share rounded down to 10, and the last takes
        // the remainder so the slots sum to m_allScore. Example: 1010 over 4 slots gives 1010 / 4
        // / 10 = 25, so three slots of 250 and a last slot of 1010 - 750 = 260.
        int scoreTmp = m_allScore / tmpDice / 10;

        UnityEngine.Debug.Log("scoreTmp: "+scoreTmp);

        int scoreDisplay = scoreTmp * 10;
        int scoreAdd = 0;
        for(int i=0;i < tmpDice; i++)
        {
            if(i == tmpDice-1)
            {
                int sc = m_allScore - scoreAdd;
                m_rewardScore.Add(sc);
            }
            else
            {
                m_rewardScore.Add(scoreDisplay);
                scoreAdd += scoreDisplay;
            }
        }

        //list 隨機
        m_rewardType = ListRandom(m_rewardType);   
        // Both checks edit m_rewardType in place after the shuffle; the score list is shuffled on
        // its own because normal dice take scores in list order.
        listException(m_rewardType);                //若最後一個變壓造成法條例外，需換序。
        // This only moves a change die into slot 1 and a non-change die out of it, so the last
        // slot that listException just cleared of change dice stays clear.
        changeExpection(m_rewardType);              //五個骰子以上不可有兩個變壓骰子連續
        m_rewardScore = ListRandom(m_rewardScore);  //分數 list 隨機

        //遊戲前先 配成 shell... hit 地圖
        gameRuleProcress(); 

        //把格子數字補完
        int[] tmp = {10,20,30,40,50};
        // Only cells still 0 are free; markers and placed scores keep their values. Range(0,5)
        // yields 0 to 4, one of the five entries of tmp.
        for (int i=0;i < maps.Count; i++)
        {
            if(maps[i] == 0)
            {
                int tmpRand = UnityEngine.Random.Range(0,5);
                maps[i] = tmp[tmpRand];
            }
        }
    }

    /// <summary>
    /// Shuffles in place and returns the same list. Range(0, Count - 1) excludes its bound, so each
    /// position swaps with an index from 0 to Count - 2, and a one-element list is left as is.
    /// </summary>
    private List<int> ListRandom(List<int> myList)
    {
        int swapIndex = 0;
        int swapValue = 0;

        for (int i = 0; i < myList.Count; i++)
        {
            swapIndex = UnityEngine.Random.Range(0, myList.Count - 1);
            if (swapIndex != i)
            {
                swapValue = myList[i];
                myList[i] = myList[swapIndex];
                myList[swapIndex] = swapValue;
            }
        }
        return myList;
    }

    /// <summary>
    /// 若五個骰子以上,不可有兩個連續變壓骰子,要換序骰子位置
    /// </summary>
    /// <param name="myList"></param>
    private void changeExpection(List<int> myList)
    {
        // Applies only with 5 or 6 dice. It returns as soon as one of the first three slots is a
        // change die; otherwise the first change die at slot 3 or later is swapped into slot 1,
        // e.g. 4,4,5,1,4 becomes 4,1,5,4,4.
        if(m_diceCount > 4)
        {
            int hit = 0;
            for (int i = 0; i < myList.Count; i++)
            {
                if (i < 3)
                {
                    if (myList[i] == 1) { return; }
                    hit++;
                }
                if(hit == 3 && myList[i] == 1)
                {
                    int tmp1 = myList[i];
                    myList[i] = myList[1];
                    myList[1] = tmp1;
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// 骰子數不為2隻.必須避免最後骰子(第N個)會為變壓，特殊法條檢查，若有需要，交換調整位置。
    /// </summary>
    /// <param name="myList"></param>
    private void listException(List<int> myList)
    {
        // If the last slot is a change die, it trades places with the first non-change die, e.g.
        // 4,1,1 becomes 1,1,4; a list of only change dice is left unchanged.
        if(myList[myList.Count - 1] == 1)
        {
            for(int i=0;i < myList.Count;i++)
            {
                if(myList[i] != 1)
                {
                    int tmp = myList[myList.Count - 1];
                    myList[myList.Count - 1] = myList[i];
                    myList[i] = tmp;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 骰子數為2隻.必須確認第二個骰子為變壓，特殊法條檢查，若有需要，交換調整位置。
    /// </summary>
    /// <param name="myList"></param>
    private void listOneException(List<int> myList)
    {
        // Mirror of listException: if the last slot is not a change die, it trades places with the
        // first change die, e.g. 1,4 becomes 4,1; with no change die nothing moves.
        if (myList[myList.Count - 1] != 1)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                if (myList[i] == 1)
                {
                    int tmp = myList[myList.Count - 1];
                    myList[myList.Count - 1] = myList[i];
                    myList[i] = tmp;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 遊戲的規則
    /// </summary>
    private void gameRuleProcress()
    {
        // Reads m_rewardType in order, one entry per die. Each die searches cells 2 to 12 ahead of
        // m_step, wrapping past 17 back to 0, then moves m_step to the chosen cell and records the
        // forward distance in _diceNum.
        for(int i=0;i < m_diceCount; i++)
        {
            if(m_rewardType[i] == 1)
            {
                // Change die: stop on the first change marker in the window. Markers 5 and 14 are
                // 9 apart and are never overwritten, so one always lies 2 to 12 cells ahead; e.g.
                // from cell 0 the search reaches cell 5.
                for(int j=m_step+2; j < 13+m_step ;j++)
                {
                    int stepTmp = j;
                    // m_step is at most 17, so j is at most 29, and one subtraction of 18 keeps
                    // stepTmp in 0..17.
                    if(j > 17)
                    {
                        stepTmp = j - 18;
                    }
                    if(_maps[stepTmp] == 1)
                    {
                        m_step = stepTmp;
                        break;
                    }
                }
            }
            else if(m_rewardType[i] == 4)
            {
                // Normal die: gather every free cell in the window, pick one at random and write
                // the next score there, so that cell is no longer free for later dice.
                List<int> mapPoints = new List<int>();
                for(int j = m_step + 2; j < 13 + m_step; j++)
                {
                    int stepTmp = j;
                    if(j > 17)
                    {
                        stepTmp = j - 18;
                    }
                    if(_maps[stepTmp] == 0)
                    {
                        mapPoints.Add(stepTmp);
                    }
                }
                //骰子
                int mapSize = mapPoints.Count;
                int randTmp = UnityEngine.Random.Range(0,mapSize);
                int myConMap = mapPoints[randTmp];

                // Running out of scores stops the whole pass, not just this die, so the remaining
                // dice get no _diceNum entry.
                if(m_scoreIndex >= m_rewardScore.Count)
                {
                    UnityEngine.Debug.Log("index error !!: " + m_scoreIndex);
                    return;
                }
                _maps[myConMap] = m_rewardScore[m_scoreIndex];
                m_scoreIndex++;
                m_step = myConMap;
            }
            else if(m_rewardType[i] == 5)
            {
                // Fortune die: stop on the first fortune marker (cell 0 or 9), which is always in
                // the window by the same 9-apart spacing.
                for(int j=m_step+2;j < 13+m_step; j++)
                {
                    int stepTmp = j;
                    if(j > 17)
                    {
                        stepTmp = j - 18;
                    }
                    if(_maps[stepTmp] == 5)
                    {
                        m_step = stepTmp;
                        break;
                    }
                }
            }

            // Forward distance from the previous cell, wrapped round the 18-cell loop; e.g. from
            // cell 14 to cell 3 gives 3 - 14 = -11, then 18 - 11 = 7. When a cell was found in the
            // window, the value is 2 to 12.
            int mySpace = m_step - lastStep;
            if(mySpace < 0)
            {
                //精確地指到第幾格,讓程式好算位置
                mySpace = 18 + mySpace;
            }
            lastStep = m_step;
            _diceNum.Add(mySpace);
        }
    }

    /// <summary>
    /// Clears every list so that initGameRule can rebuild the board. m_scoreIndex is also cleared
    /// here.
    /// </summary>
    public void reset()
    {
        // Re-reads the total and param1 from the base so the next initGameRule starts from the
        // same inputs as a new instance.
        m_allScore = GetTotalScore() / 10 * 10;     //總分數
        m_gamePlay = m_initGamePlay;     //玩法 
        m_diceCount = 0;    //骰子數
        m_fortune = GetParam1();      //幸運數
        m_change = 0;       //變壓數
        m_normal = 0;       //普通數
        m_step = 0;         //位移數
        lastStep = 0;
        m_scoreIndex = 0;
        m_rewardType.Clear();   //格子類型
        m_rewardScore.Clear();  //格子分數
        _maps.Clear();          //地圖格子類型
        _diceNum.Clear();       //骰子點數
        _changeNumUI.Clear();      //骰子是否要變壓後數字往左正負顯示 -1或1
    }
}
