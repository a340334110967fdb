/*
 * Decides which of three beach rounds succeed and what each round is worth. During base
 * construction, InitScoreToContainer maps the story ID to a success pattern. It then gives each
 * successful round param1 and each failed round param2. Rounds 0 to 2 are read through IsSuccess
 * and GetRoundScore, which do no range check.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:沙灘小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardBeach : cs_BonusRewardBase
{
    #region private variable
    private const int ROUND_TIMES = 3;
    /// <summary>
    /// Field initializers run before the base constructor calls InitScoreToContainer, so these
    /// arrays are ready when it writes them.
    /// </summary>
    private bool[] _bSuccess = new bool[ROUND_TIMES];
    private int _nScoreMin = 0;
    private int _nScoreMax = 0;
    private float[] Score = new float[ROUND_TIMES];
    #endregion
    #region public function


    public cs_BonusRewardBeach(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }

    public int Roundimes
    {
        get { return ROUND_TIMES; }
    }
    public bool IsSuccess(int nRound)
    {
        return _bSuccess[nRound];
    }

    public float GetRoundScore(int nRound)
    {
        return Score[nRound];
    }

    #endregion

    #region
    /// <summary>
    /// 創作時間:20160431
    /// 功用:各小遊戲背景內容不同
    /// 初始要放入分數容器內的值，各遊戲分數分配的方式不同
    /// </summary>
    protected override void InitScoreToContainer()
    {
        SetByGameStory();
        SetScore();
    }
    private void SetByGameStory()
    {
        int nPlay = GetGameStoryID();
        // Story IDs not listed here, such as 7, leave every round failed, the same as story 1.
        switch (nPlay)
        {
            case 1:
                _bSuccess[0] = false;
                _bSuccess[1] = false;
                _bSuccess[2] = false;
                break;
            case 2:
                _bSuccess[0] = true;
                _bSuccess[1] = false;
                _bSuccess[2] = false;
                break;
            case 3:
                _bSuccess[0] = false;
                _bSuccess[1] = true;
                _bSuccess[2] = false;
                break;
            case 4:
                _bSuccess[0] = false;
                _bSuccess[1] = false;
                _bSuccess[2] = true;
                break;
            case 6:
                _bSuccess[0] = true;
                _bSuccess[1] = false;
                _bSuccess[2] = true;
                break;
            case 8:
                _bSuccess[0] = true;
                _bSuccess[1] = true;
                _bSuccess[2] = true;
                break;
            case 5:
                _bSuccess[0] = false;
                _bSuccess[1] = true;
                _bSuccess[2] = false;
                break;
            default:
                _bSuccess[0] = false;
                _bSuccess[1] = false;
                _bSuccess[2] = false;
                break;
        }

        // Story 5 already has round 1 won; this adds round 0 or round 2 with equal chance, giving
        // two wins.
        if (nPlay == 5)
        {
            if (UnityEngine.Random.value < 0.5)
            {
                _bSuccess[0] = true;
            }
            else
            {
                _bSuccess[2] = true;
            }
        }
        _nScoreMin = GetParam2();
        _nScoreMax = GetParam1();
        // A param2 of 0 replaces both bounds with 40 and 160, whatever param1 held.
        if (_nScoreMin == 0)
        {
            _nScoreMin = 40;
            _nScoreMax = 160;
        }
    }

    private void SetScore()
    {
        // Each round takes the maximum on success and the minimum otherwise: story 6 with the
        // default bounds gives 160, 40, 160.
        for (int i = 0; i < ROUND_TIMES; i++)
        {
            if (_bSuccess[i])
            {
                Score[i] = _nScoreMax;
            }
            else
            {
                Score[i] = _nScoreMin;
            }
        }
    }
    #endregion
}
