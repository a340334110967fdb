/*
 * Splits the total score into four wizard scores, each a multiple of 5. The story ID sets how many
 * scores may share a value, and IDs outside 1 to 4 are treated as 1. Story 4 gives four equal
 * quarters. Otherwise, random rates scale a quarter share, the overshoot is spread back evenly,
 * and duplicates beyond the limit are lowered by 5.
 */
using UnityEngine;
using System;
public class cs_BonusRewardWizard : cs_BonusRewardBase {

    float _fScoreBase;
    float[] _vScore;
    int[]	_vRate;
    int _nSameScoreCount = 1;
    public cs_BonusRewardWizard(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
      
    }
	
    void Start()
    {

    }

    void Update()
    {

    }

   
    protected override void InitScoreToContainer()
    {
        Init();
        SetGameStory();
        SorceDivide();
        
        if(_nSameScoreCount == 4)
        {
            SetScoreAllSame();
        }
        else
        {
            SetRate();
            SetScore();

        }

    }

    //初始化
    void Init()
    {
        _vScore = new float[4];
        _vRate = new int[4];
    }
    void SetGameStory()
    {
        _nSameScoreCount = GetGameStoryID();
        if (_nSameScoreCount < 1 || _nSameScoreCount > 4)
            _nSameScoreCount = 1;
    }
    void SorceDivide()
    {
        _fScoreBase = GetTotalScore() / 4;
    }

    //全部數字相同
    void SetScoreAllSame()
    {
        for(int i = 0 ; i < 4 ; i ++)
        {
            // The integer division runs first, so a total of 1003 gives 250 for each slot.
            _vScore[i] = (float)Mathf.FloorToInt(GetTotalScore() / 4 / 5) * 5;
        }
    }

    //設定分數的權重
    void SetRate()
    {
        int[] vArr = new int[13];

        // Before the RandomIntArrayByRange call, the counts sum to 4: _nSameScoreCount in slot 0
        // plus one in each of slots 1 to 4 - _nSameScoreCount. Story 2, for example, gives 2, 1,
        // 1. Counter slot i becomes rate i + 4, so a count of 2 yields two equal rates, with rates
        // ranging from 4 to 16.
        int nRange = 5 - _nSameScoreCount;
		vArr [0] = _nSameScoreCount;
		for (int i = 1; i < nRange; i++) 
		{
			vArr[i] = 1;
		}

		for (int i = nRange; i < 13; i++) 
		{
			vArr[i] = 0;
		}

		RandomIntArrayByRange (vArr, 0, 13);

		int nIdx = 0;
		for (int i = 0; i < 13; i++) 
		{
			while (vArr [i]-- > 0) 
			{
				_vRate [nIdx++] = i + 4;
			}		
		}

		RandomIntArrayByRange (_vRate, 0, 4);

    }


	//實際分數
	void SetScore()
	{
		float fScoreSum = 0.0f;
		for (int i = 0; i < 4; i++) 
		{
			// A rate of 10 means exactly the quarter share. A total of 1000 with rates 8, 8, 12,
			// 14 gives 200, 200, 300, 350, a sum that is 50 too high. Taking 12.5 from each and
			// flooring to a multiple of 5 leaves 185, 185, 285, 335.
			_vScore [i] = (_vRate [i] * _fScoreBase)/10;
			fScoreSum += _vScore [i];
		}

		float fDiff = ((float)(fScoreSum - GetTotalScore ())) / 4.0f;

		for (int i = 0; i < 4; i++) 
		{
			_vScore[i] = (float)Mathf.FloorToInt((_vScore [i] - fDiff)/5)*5;
		}

		int nSame = 0;
		int nSameMax = 0;

		// When more than _nSameScoreCount values from index i onward equal _vScore[i], each extra
		// one drops by 5.
		for (int i = 0; i < 4; i++) 
		{
			nSame = 0;
			for (int j = i; j < 4; j++) 
			{
				if (_vScore [i] == _vScore [j]) 
				{
					nSame++;
				}

				if (nSame > _nSameScoreCount) 
				{
					_vScore [j] = _vScore [j] - 5;
					nSame--;
				}
			}

			if (nSame > nSameMax) 
			{
				nSameMax = nSame;
			}
		}
	}

	/// <summary>
	/// Gets the wizard score.
	/// </summary>
	/// <returns>The wizard score.</returns>
	/// <param name="index">Index.</param>
	/// 
	public int GetWizardScore(int index)
	{
		// index must be 0 to 3.
		return Mathf.FloorToInt (_vScore [index]);
	}
}
