/*
 * Decides how many pies appear, which of them are hits, and what each one pays. The game story
 * sets the hit count, the params set the hit and miss scores, and the pie count comes from what
 * the total leaves after the hits. The hit flags are then shuffled, and one score per pie goes
 * into the container. InitScoreToContainer runs these steps in a fixed order because each one
 * reads fields set by the step before.
 */
using UnityEngine;

public class cs_BonusRewardBakery : cs_BonusRewardBase
{
    private int _nHitTimes;

    private int _nScoreHit;
    private int _nScoreMiss;

    /// <summary>
    /// One flag per pie, built by SetIsHit.
    /// </summary>
    private bool[] _nIsPieHit;

    public cs_BonusRewardBakery(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }  

    public int _nPieNum { get; private set; }
    public int nFakeStoryID { get; private set; }

    public bool IsPieHit(int index)
    {
        // Valid after InitScoreToContainer, for an index of 0 to _nPieNum - 1.
        return _nIsPieHit[index];
    }

    void Start()
    {
    }

    void Update()
    {
    }

    protected override void InitScoreToContainer()
    {
        SetGameStory();
        Init();
        SetIsHit();
        SetScore();
    }

    public void SetGameStory()
    {
       // Stories 1 to 6 give 0 to 5 hits; any other ID gives 0.
       switch (GetGameStoryID())
        {
            case 1:
                SetByHitTimes(0);
                break;
            
            case 2:
                SetByHitTimes(1);
                break;
            
            case 3:
                SetByHitTimes(2);
                break;
            
            case 4:
                SetByHitTimes(3);
                break;
            
            case 5:
                SetByHitTimes(4);
                break;
            
            case 6:
                SetByHitTimes(5);
                break;

            default:
                SetByHitTimes(0);
                break;  
        }
    }

    private void Init()
    {
    }

    private void SetByHitTimes(int nHitTimes)
    {

        _nHitTimes = nHitTimes;

        int nMax = GetParam1();
        int nMiss = GetParam2();
        int nTotal = GetTotalScore();

        // Without a positive miss score, both scores fall back to 100 per hit and 30 per miss,
        // which also keeps the divisor below from being zero.
        if (nMiss <= 0)
        {
            nMiss = 30;
            nMax = 100;
        }

        _nScoreHit = nMax;
        _nScoreMiss = nMiss;

        nTotal -= nHitTimes * _nScoreHit;

        // Pies are the hits plus as many misses as the remaining total buys, then clamped to 3..5.
        // Example: a total of 400 with 2 hits of 100 and misses of 30 gives 2 + 200 / 30 = 8,
        // clamped to 5.
        _nPieNum = nHitTimes + Mathf.FloorToInt(nTotal / _nScoreMiss);


        if (_nPieNum < 3)
        {
            _nPieNum = 3;
        }

        if (_nPieNum > 5)
        {
            _nPieNum = 5;
        }
    }

    private void SetIsHit()
    {
        int[] nHitPie = new int[_nPieNum];

        for (int i2 = 0; i2 < _nPieNum; i2++)
        {
            // The first _nHitTimes entries are hits before shuffling; if the clamp left fewer pies
            // than hits, every pie is a hit.
            nHitPie[i2] = i2 < _nHitTimes ? 1 : 0;
        }

        _nIsPieHit = new bool[_nPieNum];

        RandomIntArrayByRange(nHitPie, 0, _nPieNum);

        for (int i = 0; i < _nPieNum; i++)
        {
            if (nHitPie[i] == 1)
            {
                _nIsPieHit[i] = true;
            }
            else
            {
                _nIsPieHit[i] = false;
            }
        }
    }

    private void SetScore()
    {
        // The container holds one score per pie in pie order, so index i matches IsPieHit(i).
        for (int i = 0; i < _nPieNum; i++)
        {
            if (_nIsPieHit[i])
            {
                _scoreContainer.Add(_nScoreHit);
            }
            else
            {
                _scoreContainer.Add(_nScoreMiss);
            }
        }
    }
    
}
