/*
 * Rolls three dice for a ladder-climbing bonus and prices each ladder cell. InitScoreToContainer
 * runs fixed steps: allocate the dice, choose a dice total and flags from the story number, split
 * the total into three dice, pick a fate ladder cell from the dice positions, then fill the base
 * class's container with per-cell amounts in which the fate cell scores 0. Each step reads fields
 * set by the steps before it, so the order cannot change. Callers read the dice, the fate cell,
 * the heaven flag and per-cell scores.
 */
using UnityEngine;

public class cs_BonusRewardMyth : cs_BonusRewardBase
{
    private int _nDiceTotal;
    private int[] _vDice;

    private int _nFateLadderIndex;
    private bool _bIsPassFate;
    private bool _bHasFate;
    private bool _bWillFall;
    private bool _bWillGoHeaven;

    private int _nTargetLadder;

    private int DICE_NUM = 3;

    public cs_BonusRewardMyth(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {

    }

    int GetTargetLadder()
    {
        return _nTargetLadder;
    }

    //第幾格會抽到幾分，預設是兩分
    public float GetScoreByIndex(int nIndex)
    {
        // Indexes past the end of the container give 0, and the int entry is returned as a float.
        if (nIndex >= _scoreContainer.Count)
        {
            return 0;
        }
        return _scoreContainer[nIndex];
    }

    int GetDiceTotal()
    {
        return _nDiceTotal;
    }

    public int GetDiceNumber(int nIndex)
    {
        return _vDice[nIndex];
    }

    public int GetFateLadderIndex()
    {
        return _nFateLadderIndex;
    }

    bool HasFateSelection()  //命運三階選擇
    {
        return _bHasFate;
    }

    public bool WillGoHeaven()//上天堂
    {
        return _bWillGoHeaven;
    }



    // Use this for initialization
    void Start()
    { }

    // Update is called once per frame
    void Update()
    {

    }



    protected override void InitScoreToContainer()
    {
        Init();
        SetByGameStory();
        SplitDice();
        CalculateFateLadder();
        SetScore();
    }

    private void Init()
    {
        _vDice = new int[DICE_NUM];
    }

    private void SetByGameStory()
    {
        //gameStory <1 do as story 1
        switch (GetGameStoryID())
        {
            case 1://不作弊 50% < 16.表示玩家所骰出來的點數，若落在3-15之間，就是玩家選擇骰出來的點數對不對了，
                //要同時配合fateLanderIndex來看，才是對的。
                //16, 17,18 點數，或fateLanderIndex在兩側出現，都是錯的，代表玩家選錯邊。
                _bWillGoHeaven = false; // 有此參數
                _bWillFall = true;// 有此參數
                _bHasFate = cs_random.RandomBool(20);
                // Without a fate draw the total comes from the 16–18 call instead of the 3–18
                // call; the default case does the same with a fate weight of 50.
                _nDiceTotal = _bHasFate ? cs_random.RandomInt(3, 18) : cs_random.RandomInt(16, 18);

                _nTargetLadder = 1;

                break;
            case 2://作弊定贏
            case 3://作弊機率贏
                _bWillGoHeaven = false;//上天堂
                _bHasFate = false;//先看成沒有命運三階

                _nDiceTotal = 3;
                // Stories 2 and 3 start from a total of 3 and pass with a weight of 3/13*100,
                // about 23. A pass raises the total to 4, which also becomes the target ladder.
                _bIsPassFate = cs_random.RandomBool(_nDiceTotal / 13f * 100);
                _nDiceTotal = _bIsPassFate ? _nDiceTotal + 1 : _nDiceTotal;

                _nTargetLadder = _nDiceTotal;

                break;
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
                _bWillGoHeaven = false;
                _bHasFate = false;

                _nDiceTotal = GetGameStoryID();
                // Example: story 7 passes with a weight of 7/14*100 = 50, giving a total and
                // target of 8 on a pass and 7 otherwise.
                _bIsPassFate = cs_random.RandomBool(_nDiceTotal / 14f * 100);
                _nDiceTotal = _bIsPassFate ? _nDiceTotal + 1 : _nDiceTotal;

                _nTargetLadder = _nDiceTotal;

                break;
            case 14://作弊但會天堂 make them no fate line because of 16areas and 3fate lines
                _bWillGoHeaven = true;
                _bHasFate = cs_random.RandomBool(80);
                // Story 14 aims at ladder 15 and, without a fate draw, fixes the total at 15.
                _nDiceTotal = _bHasFate ? cs_random.RandomInt(3, 18) : 15;

                _nTargetLadder = 15;

                break;

            default:
                _bWillGoHeaven = false;
                _bWillFall = true;
                _bHasFate = cs_random.RandomBool(50);
                _nDiceTotal = _bHasFate ? cs_random.RandomInt(3, 18) : cs_random.RandomInt(16, 18);

                _nTargetLadder = 1;

                break;
        }
    }

    private void SplitDice()
    {
        int temp;
        int n = 0;
        // Dice are set one at a time. If what remains of the total cannot be covered by the dice
        // still to roll (more than 6 or less than 1 per die), i steps back and the previous die is
        // rolled again; n stops the loop after 50 passes. Example: a total of 4 with a first die
        // of 3 leaves 1 for two dice, so the first die is rolled again.
        for (int i = 0; i < DICE_NUM; ++i)
        {
            n += 1;
            if (n > 50)
            {
                break;
            }
            temp = _nDiceTotal;
            for (int j = 0; j < i; ++j)
            {
                temp -= _vDice[j];
            }
            if (temp > 6 * (DICE_NUM - i) || temp < DICE_NUM - i)
            {
                i -= 1;
            }
            if (i < 0)
            {
                break;
            }
            _vDice[i] = cs_random.RandomInt(1, 6);
        }
        // The third die is whatever the first two leave of the total, e.g. 4 - 1 - 2 = 1,
        // replacing the value rolled in the loop.
        _vDice[_vDice.Length - 1] = _nDiceTotal - _vDice[0] - _vDice[1];
    }

    private void CalculateFateLadder()
    {
        // On a pass, dice 2,1,1 are reordered to 1,2,1 or 1,1,2. This moves the reached cells from
        // 2,3,4 to 1,3,4 or 1,2,4 while the total stays 4.
        if (_vDice[0] == 2 && _vDice[1] == 1 && _vDice[2] == 1 && _bIsPassFate)
        {
            if (cs_random.RandomBool(50)) //命運三階與上天堂會結合，命運三階得骰到1, 2, 1或1, 1, 2才能上天堂，這邊隨機重骰出合法的骰子組合。
            {
                _vDice[0] = 1;
                _vDice[1] = 2;
                _vDice[2] = 1;
            }
            else
            {
                _vDice[0] = 1;
                _vDice[1] = 1;
                _vDice[2] = 2;
            }
        }
        // nNum0 to nNum2 are the cells reached after each die, as running sums.
        int nNum0 = _vDice[0];
        int nNum1 = nNum0 + _vDice[1];
        int nNum2 = nNum1 + _vDice[2];
        int[] vCandidate = new int[15]; //最多15個候選格
        int nCandidate = 0;
        if (HasFateSelection())
        {
            if (nNum0 > 1) //2-66的情況沒有2以下的候選格，因不應該有第1格，要跳過。
            {
                vCandidate[nCandidate] = nNum0;
                nCandidate++;
            }
            vCandidate[nCandidate] = nNum1;
            nCandidate++;
            if (nNum2 < 15) //3-16的情況，沒有16以上的候選格，因不應該有17-18格，要跳過。
            {
                vCandidate[nCandidate] = nNum2;
                nCandidate++;
            }
        }
        else
        {
            // Without fate, candidates are cells 2 to 14 that no die lands on. When neither heaven
            // nor fall is set, a pass keeps the cells below the dice total and a miss keeps those
            // above it. Example: dice 2,3,3 passing at 8 land on 2, 5 and 8, leaving 3, 4, 6 and
            // 7.
            for (int i = 2; i < 15; ++i)
            {
                if (i != nNum0 && i != nNum1 && i != nNum2)
                {
                    if (_bWillGoHeaven)
                    {
                        vCandidate[nCandidate] = i;
                        nCandidate++;
                    }
                    else
                    {
                        if (_bWillFall)
                        {
                            vCandidate[nCandidate] = i;
                            nCandidate++;
                        }
                        else
                        {
                            if (_bIsPassFate)  //第1格與17格，不應出現命運三階，骰子又是過的話，絕對落在2-16格的某格上，故從2開始。
                            {

                                if (i < _nDiceTotal)
                                {
                                    vCandidate[nCandidate] = i; //骰子過了，可出現低於骰子數的格子
                                    nCandidate++;
                                }
                            }
                            else
                            {
                                if (i > _nDiceTotal)
                                {
                                    vCandidate[nCandidate] = i; //骰子沒過，可出現高於骰子數的格子
                                    nCandidate++;
                                }
                            }
                        }
                    }

                }
            }
        }

        // The selection is an index into the first nCandidate entries of vCandidate.
        int nFateSelection = cs_random.RandomInt(0, (nCandidate-1));
        _nFateLadderIndex = vCandidate[nFateSelection];
    }

    private void SetScore()
    {
        int firstLadderScore = GetParam1();
        int basicLadderScore = GetParam2();

        if (firstLadderScore <= 50) //程式生出來有需要保險
        {
            firstLadderScore = 100;
        }

        if (basicLadderScore == 0) //程式生出來有需要保險
        {
            basicLadderScore = 500;
        }

        //例如: 基礎2格獎勵是500，第一格獎勵是100，初始加100，每次增長(500-100)/20=20

        _scoreContainer.Add(firstLadderScore);
        int nGetScore = (basicLadderScore - firstLadderScore) / 20;

        // Entries 1 to 13 hold the step amount, except entry fate ladder minus 1, which holds 0.
        // With the first entry and the closing one, 15 entries are added in all.
        for (int i = 1; i < 14; i++)
        {
            if (i != (_nFateLadderIndex - 1))
            {
                _scoreContainer.Add(nGetScore);
            }
            else
            {
                _scoreContainer.Add(0);
            }
        }

        // A fate ladder of 1 points at entry 0, which the loop skips, so entry 0 is zeroed here
        // and the first-ladder amount moves to entry 1. These indexes match the entries added
        // above only if the container started empty.
        if (GetFateLadderIndex() == 1)
        {
            _scoreContainer[1] = firstLadderScore;
            _scoreContainer[0] = 0;
        }
        // The closing entry is five steps, e.g. 100 with a step of 20.
        _scoreContainer.Add(nGetScore * 5);
    }


}
