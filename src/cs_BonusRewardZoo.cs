/*
 * Builds a bonus board of _nTotalRound rounds with five slots each in _scoreContainer. Slot 0 of a
 * round is the true prize and slots 1 to 4 are decoys. SetGameStory sets the pick count and five
 * score levels, and Init fills every slot with a level score. RunScoreList decides how many picks
 * come from each level so their sum is the best one not above the total, or within 5 of it.
 * RandomItemNum then assigns those levels to rounds, and RandomScore moves each round's chosen
 * value into slot 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardZoo : cs_BonusRewardBase
{
	private int _nScoreMin = 10;
	private int _nGetTimes;
	private int[] _nScoreLevel = new int[5];
	private int[] _nItemCount = new int[5];
	private int _nTotalRound;

	private bool bPattern = false;
	private int[] _patternTable = new int[5];
	private List<int> _nItemNumber;
	private List<int[]> _PTList;

	public cs_BonusRewardZoo (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
			: base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}

	public int GetPlayTimes()
	{
		return _nGetTimes;
	}

	/// <summary>
	/// Round r's slots start at r * 5. Slot 0 is the true prize, and nIndex 1 to 4 selects a decoy.
	/// </summary>
	public int GetScoreTrue(int nRound)
	{
		return _scoreContainer[nRound * 5];
	}

	public int GetScoreFake(int nRound, int nIndex)
	{
		return _scoreContainer[nRound * 5 + nIndex];
	}

	public int GetTotalRound()
	{
		return _nTotalRound;
	}

	protected override void InitScoreToContainer()
	{
		SetGameStory();
		Init();
		//先計算Item分配方式
		RunScoreList();
		RandomItemNum();
		RandomScore();
	}

	// 取得難易度設定
	public void SetGameStory()
	{
		switch (GetGameStoryID())
		{
			case 3:
				_nGetTimes = 3;
				break;
			case 4:
				_nGetTimes = 4;
				break;
			case 5:
				_nGetTimes = 5;
				break;
			case 6:
				_nGetTimes = 6;
				break;
			case 7:
				_nGetTimes = 7;
				break;
			case 8:
				_nGetTimes = 8;
				break;
			case 9:
				_nGetTimes = 9;
				break;
			case 10:
				_nGetTimes = 10;
				break;
			case 11:
				_nGetTimes = 11;
				break;
			case 12:
				_nGetTimes = 12;
				break;
			case 13:
				_nGetTimes = 13;
				break;
			case 14:
				_nGetTimes = 14;
				break;
			case 15:
				_nGetTimes = 15;
				break;
			default:
				_nGetTimes = 3;
				break;
		}

		int _nScoreChange = GetParam1();
		int _nScoreStart = GetParam2();
		if (_nScoreStart == 0)
		{
			_nScoreChange = 100;
			_nScoreStart = 500;
		}
		
		int _nStartLevel = _nScoreChange / 10;
		// With the defaults, the start level is 10 and the step (500 * 0.95 / 15 - 10) / 4
		// truncates to 5, giving levels 10, 15, 20, 25 and 30.
		int _nChange = (int)(_nScoreStart * 0.95 / 15 - _nStartLevel) / 4;
		
		for (int i = 0; i < 5; i++)
		{
			_nScoreLevel[i] = _nStartLevel + i * _nChange;
		}
		_nScoreMin = _nStartLevel;
	}

	void Init()
	{
		// This is one round more than the pick count, capped at 15. The container is zero-filled
		// so SetScore can write by index.
		int _nMaxShowItem = (_nGetTimes < 15) ? _nGetTimes + 1 : 15;
		_nTotalRound = _nMaxShowItem;
		_scoreContainer = new System.Collections.Generic.List<int>(_nMaxShowItem * 5);
		_nItemNumber = new System.Collections.Generic.List<int>(_nMaxShowItem);
		_PTList = new List<int[]>();

		//塞符合道具回合數
		for (int i = 0; i < (_nMaxShowItem * 5); i++)
		{
			_scoreContainer.Add(0);
		}

		for (int i = 0; i < _nMaxShowItem; i++)
		{
			_nItemNumber.Add(-1);
			for (int j = 0; j < 5; j++)
			{
				SetScore(i, j, GetRoundScore(i, j));
			}
		}
	}

	private void SetScore(int nRound, int nIndex, int nValue)
	{
		_scoreContainer[nRound * 5 + nIndex] = nValue;
	}

	private int GetRoundScore(int nRound, int nLevel)
	{
		// Round i offers real scores only from level i / 3 upward, and lower slots get the
		// minimum; round 4 has the minimum in slot 0.
		int _nMinLevel = Mathf.FloorToInt(nRound / 3);
		if (nLevel < _nMinLevel)
			return _nScoreMin;
		return GetScoreLevel(nLevel);
	}

	private int GetScoreLevel(int nLevel)
	{
		return _nScoreLevel[nLevel];
	}

	private void RunScoreList()
	{
		//如果轉數不到15,則最後一轉固定為最小值,因此數量要一樣
		int _nTotal = (_nGetTimes < 15) ? (GetTotalScore() - _nScoreMin) : GetTotalScore();

		int _nLevelMax_0 = GetLevelMax(0);
		int _nLevelMax_1 = GetLevelMax(1);
		int _nLevelMax_2 = GetLevelMax(2);
		int _nLevelMax_3 = GetLevelMax(3);
		int _nLevelMax_4 = GetLevelMax(4);

		int _nMax = 0;
		int _nScore = 0;

		// The enumeration caps levels 0 through n at a combined 3, 6, 9 and 12 picks, and each cap
		// is also limited by the pick count. Level 4 takes the rest, so every combination uses
		// exactly _nGetTimes picks.
		for (int i = 0; i <= _nLevelMax_0; i++)
		{
			int _nCycleMax_1 = _nLevelMax_1 - i;
			for (int j = 0; j <= _nCycleMax_1; j++)
			{
				int _nCycleMax_2 = _nLevelMax_2 - i - j;
				for (int h = 0; h <= _nCycleMax_2; h++)
				{
					int _nCycleMax_3 = _nLevelMax_3 - i - j - h;
					for (int k = 0; k <= _nCycleMax_3; k++)
					{
						int _nItem_4 = _nGetTimes - i - j - h - k;
						if (_nItem_4 >= 0 && _nItem_4 <= _nLevelMax_4)
						{
							_nScore = i * GetScoreLevel(0) + j * GetScoreLevel(1) + h * GetScoreLevel(2) + k * GetScoreLevel(3) + _nItem_4 * GetScoreLevel(4);
							// Sums above the total are skipped. A sum within 5 of the best so far
							// joins the list without raising the best, and a higher sum beyond
							// that starts a new list.
							if (_nScore > _nTotal)
							{
								continue;
							}
							else if (Mathf.Abs(_nScore - _nMax) <= 5)
							{
								_patternTable[0] = i;
								_patternTable[1] = j;
								_patternTable[2] = h;
								_patternTable[3] = k;
								_patternTable[4] = _nItem_4;
								_PTList.Add((int[])_patternTable.Clone());
								bPattern = true;
							}
							else if (_nScore > _nMax)
							{
								_nMax = _nScore;
								_PTList = null;
								_PTList = new List<int[]>();
								_patternTable[0] = i;
								_patternTable[1] = j;
								_patternTable[2] = h;
								_patternTable[3] = k;
								_patternTable[4] = _nItem_4;
								_PTList.Add((int[])_patternTable.Clone());
								bPattern = true;
							}
						}
					}
				}
			}
		}

		// When no combination fits, one fewer pick is tried recursively.
		if (!bPattern)
		{
			_nGetTimes--;
			RunScoreList();
			return; //無符合模式重新計算
		}

		int[] _nRandom = _PTList[UnityEngine.Random.Range(0, _PTList.Count)];
		if (_nRandom == null)
		{
			_nGetTimes--;
			RunScoreList();
			return; //無符合模式重新計算
		}

		for (int i = 0; i < 5; i++)
		{
			_nItemCount[i] = _nRandom[i];
		}

	}

	private int GetLevelMax(int nLevel)
	{
		switch (nLevel)
		{
			case 0:
				return (_nGetTimes > 3) ? 3 : _nGetTimes;
			case 1:
				return (_nGetTimes > 6) ? 6 : _nGetTimes;
			case 2:
				return (_nGetTimes > 9) ? 9 : _nGetTimes;
			case 3:
				return (_nGetTimes > 12) ? 12 : _nGetTimes;
			case 4:
				return _nGetTimes;
		}
		return 0;
	}

	///////////////////////////////////////////////////////////////////////////

	// 取得次數道具
	void RandomItemNum()
	{
		for (int i = 0; i < 5; i++)
		{
			RandomFillListByLevel(i);
		}
	}


	///////////////////////////////////////////////////////////////////////////

	// 分配正確道具次數
	void RandomScore()
	{
		for (int i = 0; i < _nGetTimes; i++)
		{
			int _nValue = GetScoreTrue(i);
			// Swaps slot 0 with the slot of the round's assigned level, so that level's score
			// becomes the true prize. The four remaining slots then go to RandomResultByRange.
			SetScore(i, 0, _scoreContainer[i * 5 + _nItemNumber[i]]);
			SetScore(i, _nItemNumber[i], _nValue);
			RandomResultByRange((i * 5 + 1), (i * 5 + 5));
		}
	}

	///////////////////////////////////////////////////////////////////////////

	private void RandomFillListByLevel(int nLevel)
	{
		int[] _nRandom = new int[15];
		int _nMax = GetLevelMax(nLevel);
		int i;
		int _nRandomIndex = 0;
		// Collects unassigned rounds below the level's cap, so level 0 lands only in rounds 0 to
		// 2, where GetRoundScore gives it a real score. Levels are processed from 0 to 4, so the
		// tightest caps are filled first.
		for (i = 0; i < _nMax; i++)
		{
			if (_nItemNumber[i] < 0)
			{
				_nRandom[_nRandomIndex] = i;
				_nRandomIndex++;
			}
		}
		RandomIntArrayByRange(_nRandom, 0, _nRandomIndex);
		for (i = 0; i < _nItemCount[nLevel]; i++)
		{
			_nItemNumber[_nRandom[i]] = nLevel;
		}
	}
}
