/*
 * Splits the total score over a row of fruit slots, two of which pay nothing. InitScoreToContainer
 * has SetWormForStory fill _wormIndex from the story id, then builds _scoreContainer from it.
 * CountPlayerGotScore sums the slots afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cs_BonusRewardFruit : cs_BonusRewardBase {
	/// <summary>
	/// Three ascending indices: entries 0 and 1 are the zero-score slots, and entry 2 is the slot
	/// count, one past the last slot.
	/// </summary>
	List<int> _wormIndex = new List<int>(3) {0, 0, 0};

	/// <summary>
	/// Passes a fixed 100 to the base in place of maxContainerNum.
	/// </summary>
	public cs_BonusRewardFruit(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, 100) {}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Upper bounds of Random.Range are exclusive. Story 2 gives first index 1 and a count of 28 to
	/// 32. Later stories widen the first-index range and shift the count range up five per story.
	/// Unknown ids fall back to first index 1 and three slots.
	/// </summary>
	void SetWormForStory() {
		int gameStoryID = GetGameStoryID();
		if (gameStoryID >= 1 && gameStoryID <= 5) {
			_wormIndex[0] = gameStoryID - 1;
			if (gameStoryID <= 3) {
				_wormIndex[2] = UnityEngine.Random.Range(28, 33);
			} else {
				_wormIndex[2] = UnityEngine.Random.Range(33, 38);
			}
		} else {
			switch (gameStoryID) {
				case 6:
					_wormIndex[0] = UnityEngine.Random.Range(5, 10);
					_wormIndex[2] = UnityEngine.Random.Range(38, 43);
					break;
				case 7:
					_wormIndex[0] = UnityEngine.Random.Range(5, 15);
					_wormIndex[2] = UnityEngine.Random.Range(43, 48);
					break;
				case 8:
					_wormIndex[0] = UnityEngine.Random.Range(5, 20);
					_wormIndex[2] = UnityEngine.Random.Range(48, 53);
					break;
				case 9:
					_wormIndex[0] = UnityEngine.Random.Range(5, 25);
					_wormIndex[2] = UnityEngine.Random.Range(53, 58);
					break;
				case 10:
					_wormIndex[0] = UnityEngine.Random.Range(5, 30);
					_wormIndex[2] = UnityEngine.Random.Range(58, 63);
					break;
				default:
					_wormIndex[0] = 1;
					_wormIndex[2] = 3;
					break;
			}
		}
		// Always lies strictly between the other two entries, so the fallback case yields exactly
		// 2 and leaves slot 0 as the only paid one.
		_wormIndex[1] = UnityEngine.Random.Range(_wormIndex[0] + 1, _wormIndex[2]);
	}

	protected override void CountPlayerGotScore()
	{
		int score = 0;
		for (int i = 0; i < _wormIndex[2]; i++) {
			score += _scoreContainer[i];
		}
		SetPlayerTotalScore(score);
	}

	protected override void InitScoreToContainer()
	{
		SetWormForStory();
		int totalScore = GetTotalScore();
		// The slot count is at least 3, so this is at least 1 and the division below never divides
		// by zero.
		int normalNum = _wormIndex[2] - 2;
		int baseScore = totalScore / normalNum;
		int maxScore = baseScore * 2;
		int max2lScore = (int)(maxScore * 0.8f);
		int lScore = (int)(maxScore * 0.2f);
		// Reserves lScore for every paid slot up front. Example: 1000 over 10 paid slots gives
		// base 100, max2l 160 and lScore 40, leaving 600 to spend.
		totalScore -= normalNum * lScore;
		int j = 0;
		int containerCount = normalNum + 2;
		for (int i = 0; i < containerCount; i++) {
			if (_wormIndex[j] != i) {
				if (totalScore >= max2lScore) {
					_scoreContainer.Add(UnityEngine.Random.Range(lScore, max2lScore + 1));
					// Only the part above the reserved lScore is charged against the remainder.
					// This relies on the container being empty on entry, so that index i is the
					// value just added.
					totalScore = totalScore - _scoreContainer[i] + lScore;
				} else {
					_scoreContainer.Add(lScore);
				}
			} else {
				_scoreContainer.Add(0);
				j++;
			}

		}
		// Leftover is handed out one point at a time to small paid slots, from the end, for
		// ten passes; any remainder then goes one point at a time to every paid slot.
		for (int r = 0; totalScore > 0; r ++) {
			for (int i = containerCount - 1; totalScore > 0 && i >= 0; i--) {
				if (r < 10 ? (_scoreContainer[i] > 0 && _scoreContainer[i] <= baseScore) : !_wormIndex.Contains(i)) {
					int tempScore = 1;
					if (tempScore > totalScore) {
						tempScore = totalScore;
					}
					_scoreContainer[i] += tempScore;
					totalScore -= tempScore;
				}
			}
		}
		RandomResultIgnoreZeroByRange(0, containerCount);
	}
}
