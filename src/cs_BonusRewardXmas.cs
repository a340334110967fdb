/*
 * Builds ten bonus item values and appends them to _scoreContainer. InitScoreToContainer resets
 * the flags, then reads the story and param1 into item count and combo settings. Next it clears
 * the flags of slots that carry no score, derives a per-item base, and finally prices the score
 * slots and the trailing egg slots. GetScoreFlag exposes the flags afterwards.
 */
using UnityEngine;

public class cs_BonusRewardXmas : cs_BonusRewardBase
{
	int _nGetScoreCount;		//取得積分次數
	int _nGetScoreCombo;		//可連取透明包次數
	int _nGetScoreBase;			//每一次積分區間
	int	_nMaxShowItem;			//總共顯示次數
	int[] _nScoreFlag;			//積分道具是否顯示標記
	public cs_BonusRewardXmas (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
			: base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}

	/// <summary>
	/// Each step reads fields set by the steps before it, so this order must stay.
	/// </summary>
	protected override void InitScoreToContainer()
	{
		Init();
		SetGameStory();
		SetRewardBase();
		SorceDivide();
		SetScore();
	}

	private void Init()
	{
		_nScoreFlag = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
	}

	private void SetGameStory()
	{
		int _storyID = GetGameStoryID();
		switch (_storyID)
		{
			case 1:	//一般
				_nGetScoreCombo = 0;
				break;
			case 5://2透明
				_nGetScoreCombo = 5;
				break;
			case 6://3透明
				_nGetScoreCombo = 6;
				break;
			case 7://4透明
				_nGetScoreCombo = 7;
				break;
			default:
				_nGetScoreCombo = 0;
				break;
		}
		_nGetScoreCount = GetParam1();//說要多算一次
		// A param1 outside 1 to 7 falls back to 3 items, and a combo above the item count is
		// dropped. The shown slot count is the item count plus three, so 3 items show 6 slots.
		if (_nGetScoreCount < 1 || _nGetScoreCount > 7)
		{
			_nGetScoreCount = 3;
		}
		if (_nGetScoreCombo > _nGetScoreCount)
		{
			_nGetScoreCombo = 0;
		}
		_nMaxShowItem = _nGetScoreCount + 3;
	}

	/// <summary>
	/// A zero flag marks a slot with no score. With fewer than five items, slots 0 and 1 are
	/// cleared before the range helper runs. Slot count+2, the last shown slot, is always cleared.
	/// </summary>
	private void SetRewardBase()
	{
		//分數道具
		if (_nGetScoreCount < 5)
		{
			_nScoreFlag[0] = 0;
			_nScoreFlag[1] = 0;
			RandomIntArrayByRange(_nScoreFlag, 0, _nMaxShowItem - 1);
		}
		else if (_nGetScoreCount < 8)			//連接道具
		{
			int[] _nConnectList = new int[3]; //0不連接,1以上連接

			if (_nGetScoreCombo < 1)
			{
				// The upper bound is always 4 and the lower is count minus 4, so 6 items use
				// RandomIntBy(2, 4).
				int _nMinConnct = _nGetScoreCount - 4;
				int _nMaxConnct = _nGetScoreCount - _nMinConnct;
				_nGetScoreCombo = RandomIntBy(_nMinConnct, _nMaxConnct);
			}
			_nConnectList[0] = _nGetScoreCombo;
			_nConnectList[1] = RandomIntBy(0, _nGetScoreCount - _nConnectList[0]);
			// The third run takes the remainder, so before the helper call the three runs sum to
			// the item count. The first two entries then set the gap slots c0 and c0+c1+1.
			_nConnectList[2] = _nGetScoreCount - _nConnectList[1] - _nConnectList[0];
			RandomIntArrayByRange(_nConnectList, 0, 3);
			//並特別加入連續積分道具
			_nScoreFlag[_nConnectList[0]] = 0;
			_nScoreFlag[_nConnectList[0] + _nConnectList[1] + 1] = 0;
		}
		else		//插入道具
		{
			_nScoreFlag[0] = 0;
			_nScoreFlag[1] = 0;
		}
		//額外多一個積分道具
		_nScoreFlag[_nGetScoreCount + 2] = 0;
	}

	private void SorceDivide()
	{
		//分數一組以2倍獎勵計算。
		_nGetScoreBase = GetTotalScore() / _nGetScoreCount * 2;
	}

	private void SetScore()
	{
		float[] _fPlusItems = new float[10];
		float _fTemp = 0;

		// 並先決定各積分道具值
		int i = 0;
		for (i = 0; i < _nMaxShowItem; i++)
		{
			if (_nScoreFlag[i] == 0)
			{
				_fPlusItems[i] = 0;
			}
			else
			{
				// For example, a base of 200 and a draw of 5 gives 100. _fTemp sums all score
				// slots.
				int _nRandScore = _nGetScoreBase * RandomIntBy(2, 8) / 10; //設定分數浮動範圍為0.2~0.8倍.
				_fTemp += _nRandScore;
				_fPlusItems[i] = _nRandScore;
			}
		}

		// 先去除餘數
		float _nTotalSoce = RefineScore(GetTotalScore(), 5);

		// 與設定總積分對比
		float _fDiffPoitn = _nTotalSoce - _fTemp;

		// 並算出平均差異
		float _fAvgDiff = _fDiffPoitn / _nGetScoreCount;

		// A positive gap is spread evenly over the score slots. Otherwise the average is
		// subtracted with a floor of 5: a slot raised to 5 passes its shortfall to the next score
		// slot, and a second pass absorbs any shortfall left after the last slot.
		if (_fDiffPoitn > 0)//還有多的
		{
			for (i = 0; i < _nMaxShowItem; i++)
			{
				if (_fPlusItems[i] > 0)
				{
					_fPlusItems[i] = _fPlusItems[i] + _fAvgDiff;
				}
			}
		}
		else
		{
			float _fExcess = 0.0f;
			for (i = 0; i < _nMaxShowItem; i++)
			{
				if (_fPlusItems[i] > 0)
				{
					_fPlusItems[i] = _fPlusItems[i] + _fAvgDiff - _fExcess;
					if (_fPlusItems[i] < 5)
					{
						_fExcess = 5.0f - _fPlusItems[i];
						_fPlusItems[i] = 5;
					}
					else
					{
						_fExcess = 0;
					}
				}
			}

			if (_fExcess > 0)
			{
				for (i = 0; i < _nMaxShowItem; i++)
				{
					if (_fPlusItems[i] > 0)
					{
						_fPlusItems[i] = _fPlusItems[i] - _fExcess;
						if (_fPlusItems[i] < 5)
						{
							_fExcess = 5.0f - _fPlusItems[i];
							_fPlusItems[i] = 5;
						}
						else
						{
							_fExcess = 0;
						}
					}
				}
			}
		}

		int _nMaxScore = 0;

		// 去除餘數
		for (i = 0; i < _nMaxShowItem; i++)
		{
			_fPlusItems[i] = RefineScore(_fPlusItems[i], 5);
			if (_fPlusItems[i] > _nMaxScore)
			{
				// The largest rounded score item becomes the unit for pricing eggs.
				_nMaxScore = Mathf.FloorToInt(_fPlusItems[i]); //取得道具內最大分數
			}
		}

		//餘下扭蛋道具
		int _nEggs = 0; //有幾個扭蛋
		for (i = _nMaxShowItem; i < 10; i++)
		{
			if (_nScoreFlag[i] == 0)
			{
				_fPlusItems[i] = 0;
			}
			else
			{
				_nEggs++;
				int _nMinRate = 0;
				int _nMaxRate = 0;
				// Later eggs get a wider rate range. For example, a largest item of 160 and a draw
				// of 15 prices an egg at 240 before RefineScore; no egg falls below 5.
				switch (_nEggs)
				{
					case 1:
						_nMinRate = 4;
						_nMaxRate = 20;
						break;
					case 2:
						_nMinRate = 4;
						_nMaxRate = 22;
						break;
					case 3:
						_nMinRate = 4;
						_nMaxRate = 24;
						break;
					case 4:
						_nMinRate = 4;
						_nMaxRate = 26;
						break;
					case 5:
						_nMinRate = 4;
						_nMaxRate = 30;
						break;
					default:
						_nMinRate = 4;
						_nMaxRate = 22;
						break;
				}
				int _nRandScore = RefineScore((_nMaxScore * RandomIntBy(_nMinRate, _nMaxRate) / 10), 5); //設定分數浮動範圍為0.4~3.0倍.
				if (_nRandScore < 5)
				{
					_nRandScore = 5;
				}
				_fPlusItems[i] = _nRandScore;
			}
		}

		// Only the egg slots, from _nMaxShowItem to 10, go to the float range helper.
		RandomFloatArrayByRange(_fPlusItems, _nMaxShowItem, 10);
		for (i = 0; i < _fPlusItems.Length; i++)
		{
			// All ten slots are appended, including the zero ones, each floored to int.
			_scoreContainer.Add(Mathf.FloorToInt(_fPlusItems[i]));
		}
	}

	/// <summary>
	/// nIndex must be 0 to 9. The result is true for a slot that was given a score or egg.
	/// </summary>
	public bool GetScoreFlag(int nIndex)
	{
		return _nScoreFlag[nIndex] == 0 ? false : true;
	}
}
