/*
 * Produces ten ranked scores. Slot 0 holds the total rounded down to a multiple of 20, and the
 * game story decides how many of the other nine slots beat it, each 20 apart. The nine other slots
 * are then shuffled, and all ten go into the score container with slot 0 first.
 */
using System;
using UnityEngine;

public class cs_BonusRewardAztec : cs_BonusRewardBase 
{

	int _fTotalGetScore;
    
	int[] _fScore = new int[10];


    public cs_BonusRewardAztec(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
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
        initTreasure();
        SetScore();
    }
    
    public void initTreasure() 
    {

        // Rounds down to a multiple of 20, e.g. 1234 becomes 1220.
        _fTotalGetScore = Mathf.FloorToInt(GetTotalScore() / 20)*20;
        _fScore[0] = _fTotalGetScore;
        // Story 1 gives rank 10, so slot 0 ranks last, and story 10 gives rank 1; any other ID
        // uses rank 6.
        switch (GetGameStoryID())
        {
            case 1:
                CreateScore(10);
                break;
            case 2:
                CreateScore(9);
                break;
            case 3:
                CreateScore(8);
                break;
            case 4:
                CreateScore(7);
                break;
            case 5:
                CreateScore(6);
                break;
            case 6:
                CreateScore(5);
                break;
            case 7:
                CreateScore(4);
                break;
            case 8:
                CreateScore(3);
                break;
            case 9:
                CreateScore(2);
                break;
            case 10:
                CreateScore(1);
                break;
            default:
                CreateScore(6);
                break;
        }
    }


    private void CreateScore(int nPlayerGetRank)  //nPlayerGetRank 最佳順位
    {
        int i = 0;
        int ScoreStep = 20;
		//Set Up Range

        
        for (i = 1; i < nPlayerGetRank; i++)
        {
            // Rank r means r - 1 slots score above slot 0. With 1000 and rank 3, slots 1 and 2 get
            // 1020 and 1040, and slots 3 to 9 get 980 down to 860.
            _fScore[i] = _fTotalGetScore + i * ScoreStep;
        }
        for (i = nPlayerGetRank; i < 10; i++)
        {
			_fScore[i] = _fTotalGetScore - (i - nPlayerGetRank + 1) * ScoreStep;    
            // A low total can push a lower score below zero, so it stops at 0.
            if(_fScore[i] < 0){
                _fScore[i] = 0;
            }
        }

        
    }

    private void SetScore()
    {
        int i = 1;
        // Swaps each of slots 1 to 9 with a random slot; target is at least 1, so slot 0 never
        // moves.
        for (; i < 10; i++)
        {
            int temp;
            // Swap
            int target = Mathf.FloorToInt(UnityEngine.Random.value * 9 + 1);
			temp = _fScore[target];
			_fScore[target] = _fScore[i];
			_fScore[i] = temp;
        }

        i = 0;
        // Container order: slot 0 first, then the shuffled slots.
        for (; i < _fScore.Length; i++)
        {
            _scoreContainer.Add(_fScore[i]);
        }
    }
}
