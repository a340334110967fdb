/*
 * Splits a bonus total across a random number of key doors. The total is read once at
 * construction. initGameRule, keyed by gamePlay, draws the door count and sets keyDoor,
 * keyDoorScore, processScore and IsProcess. reset clears those four but keeps the stored total.
 */
using System;
using UnityEngine;

public class cs_BonusRewardWonderLand : cs_BonusRewardBase
{
	private int m_gamePlay;
	private int myAllScore;

	private int _keyDoorScore;//單一房間的鑰匙 = myAllScore * (2/3) / keydoor
	private int _keyDoor;
	private int _processScore;//多的那些獎勵別的房間
	private bool _IsProcess;
	public cs_BonusRewardWonderLand(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
			: base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
		m_gamePlay = gamePlay;
		myAllScore = GetTotalScore();
	}

	public int keyDoorScore
	{
		get
		{
			return _keyDoorScore;
		}
		set
		{
			_keyDoorScore = value;
		}
	}

	public int keyDoor
	{
		get
		{
			return _keyDoor;
		}
		set
		{
			_keyDoor = value;
		}

	}

	public int processScore
	{
		get
		{
			return _processScore;
		}
		set
		{
			_processScore = value;
		}

	}

	public bool IsProcess
	{
		get
		{
			return _IsProcess;
		}
		set
		{
			_IsProcess = value;
		}

	}

	public void initGameRule()
	{
		bool _IsProcess = false;
		int _rangeMin = 0;
		int _rangeMax = 0;
		switch (m_gamePlay)
		{
			case 1:
				_rangeMin = 10;
				_rangeMax = 12;
				break;
			case 2:
				_rangeMin = 11;
				_rangeMax = 14;
				break;
			case 3:
				_rangeMin = 12;
				_rangeMax = 16;
				break;
			case 4:
				_rangeMin = 10;
				_rangeMax = 14;
				_IsProcess = true;
				break;
			case 5:
				_rangeMin = 17;
				_rangeMax = 24;
				break;
			case 6:
				_rangeMin = 15;
				_rangeMax = 21;
				_IsProcess = true;
				break;
			case 7:
				_rangeMin = 17;
				_rangeMax = 24;
				_IsProcess = true;
				break;
		}
		// Random.Range with int bounds excludes the upper bound, hence the +1: gamePlay 2 yields
		// 11 to 14 doors.
		keyDoor = UnityEngine.Random.Range(_rangeMin, _rangeMax + 1);
		IsProcess = _IsProcess;
		if (IsProcess == true)
		{
			// Process modes give two thirds of the total to the doors and the rest to
			// processScore: a total of 900 with 12 doors gives 600, which is 50 per door, with 300
			// left over.
			float _threeFive = (float) myAllScore * 2 / 3;
			int _twoThreeFive = (int) _threeFive;
			keyDoorScore = _twoThreeFive / keyDoor;
			processScore = myAllScore - _twoThreeFive;
		}
		else
		{
			// Integer division drops the remainder: 900 over 14 doors gives 64 each.
			keyDoorScore = myAllScore / keyDoor;
			processScore = 0;
		}
	}

	public void reset()
	{
		keyDoorScore = 0;
		keyDoor = 0;
		processScore = 0;
		IsProcess = false;
	}
}
