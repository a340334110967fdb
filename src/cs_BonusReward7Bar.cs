/*
 * Fills the score container with nine descending values between two parameters, and uses the game
 * story to pick one of those nine positions as the result. The InitScoreToContainer override first
 * sets the position and the range, then computes the scores from that range.
 */
using UnityEngine;

public class cs_BonusReward7Bar : cs_BonusRewardBase 
{
    private int _nGetItemIndex;
    private float _fGetScoreMin;
    private float _fGetScoreMax;

    public cs_BonusReward7Bar(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
	}
	
	void Start () 
    {
        
	}  

    void Update()
    {
    }
    protected override void InitScoreToContainer()
    {
        Init();
    }

    private void Init()
    {
        SetByGameStory();

        SetScore();
    }
    public int GetItemIndex()
    {
        return _nGetItemIndex;
    }

    private void SetByGameStory()
    {
        // Story IDs 1 to 9 map to indexes 8 down to 0; any other ID falls back to 8, the same as
        // story 1.
        switch (GetGameStoryID())
        {
            case 1 :
                _nGetItemIndex = 8;
                break;
            case 2:
                _nGetItemIndex = 7;
                break;
            case 3:
                _nGetItemIndex = 6;
                break;
            case 4:
                _nGetItemIndex = 5;
                break;
            case 5:
                _nGetItemIndex = 4;
                break;
            case 6:
                _nGetItemIndex = 3;
                break;
            case 7:
                _nGetItemIndex = 2;
                break;
            case 8:
                _nGetItemIndex = 1;
                break; 
            case 9:
                _nGetItemIndex = 0;
                break;   
            default:
                _nGetItemIndex = 8;
                break;
        }
        
       
        _fGetScoreMin = GetParam1();
        _fGetScoreMax = GetParam2();
        // A zero max means no range was given, so both bounds fall back to 100 and 500 and param1
        // is ignored.
        if(_fGetScoreMax == 0)
        {
            _fGetScoreMin = 100;
            _fGetScoreMax = 500;
        }
    }
    private void SetScore()
    {
        for (int i = 0; i < 9; i++)
        {
            // Each step is a tenth of the range, so with 100 and 500, position 0 gets 100 + 8 * 40
            // = 420 and position 8 gets exactly 100; the max itself is never reached.
            _scoreContainer.Add( Mathf.FloorToInt( ( _fGetScoreMin + (8 - i) * (_fGetScoreMax - _fGetScoreMin) / 10 ) ) );  
        }
    }
}
