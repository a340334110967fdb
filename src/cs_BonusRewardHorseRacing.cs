/*
 * Sets up a five-horse race in which the chosen horse always pays exactly the total score.
 * initGameRule must run first: it fixes the player's finishing rank from gamePlay 1 to 5 and draws
 * base scores. computeMultiRate then shuffles the ranks, puts the player's rank on the chosen
 * track and scales every horse by one rate derived from the chosen horse.
 */
using UnityEngine;
using System;
using System.Collections;

public class cs_BonusRewardHorseRacing : cs_BonusRewardBase {
	private int m_gamePlay;
	private int myAllScore;
	private float m_rewardParams;
	private int _playerRank;

	private int[] _horseBaseScore = new int[5] { 0, 0, 0, 0, 0 };
	private float[] _horseMultiRate = new float[5] { 0, 0, 0, 0, 0 };
	private int[] _horseRank = new int[5] { 0, 0, 0, 0, 0 };
	private int[] _allScore = new int[5] {0, 0, 0, 0, 0};

	public cs_BonusRewardHorseRacing(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
		m_gamePlay = gamePlay;
		myAllScore = GetTotalScore();
		m_rewardParams = GetParam1();
	}

	public int[] HorseBaseScore {
		get {
			return _horseBaseScore;
		}
	}

	public float[] HorseMultiRate {
		get {
			return _horseMultiRate;
		}
	}

	public int PlayerRank {
		get {
			return _playerRank;
		}
	}

	public int[] HorseRank {
		get {
			return _horseRank;
		}
	}

	public int[] AllScore {
		get {
			return _allScore;
		}
	}

	public void sendScore(){
		AddPlayerGotScore(GetTotalScore());
	}

	public void initGameRule() {
		switch (m_gamePlay) {
		case 1:
			_playerRank = 5;
			break;
		case 2:
			_playerRank = 4;
			break;
		case 3:
			_playerRank = 3;
			break;
		case 4:
			_playerRank = 2;
			break;
		case 5:
			_playerRank = 1;
			break;
		}

		float tmpScoreRang = m_rewardParams * 0.8f;
		for (int i = 0; i < 5; i++) {
			// With a first parameter of 1000 the range is 640 to 959, since the upper bound is
			// exclusive.
			_horseBaseScore[i] = UnityEngine.Random.Range((int)(tmpScoreRang * 0.8f), (int)(tmpScoreRang * 1.2f));
			_horseRank[i] = i + 1;
		}
	}

	public void computeMultiRate(int selectHorseIdx){
		float[] nextRate = new float[] { 1f, 0.8f, 0.64f, 0.51f, 0.41f };
		float rate = 0f;
		// Chosen so that base times rate times the rank's factor gives the total. Example: base
		// 800 at rank 3 gives 1000/800/0.64 ≈ 1.95, a multiplier of 1.25.
		rate = (float)myAllScore / (float)_horseBaseScore[selectHorseIdx - 1] / nextRate[_playerRank-1];

		System.Collections.ArrayList tempRank = RandomFunc(selectHorseIdx);
		for( int i=1; i<=5; i++ ){
			// Leaves _horseRank[p] equal to the rank listed at position p.
			_horseRank[tempRank.IndexOf(i)] = i;
		}

		for (int i = 0; i < 5; i++) {
			_horseMultiRate[i] = rate * nextRate[_horseRank[i]-1];
		}

		for (int i = 0; i < 5; i++) {
			// The chosen horse gets the total directly, so float rounding cannot shift it.
			if( i+1 == selectHorseIdx )
				_allScore[i] = myAllScore;
			else
				_allScore[i] = (int)(_horseBaseScore[i] * _horseMultiRate[i]);
		}
	}

	private System.Collections.ArrayList RandomFunc(int trackIdx){
		System.Collections.ArrayList all = new System.Collections.ArrayList();
		System.Collections.ArrayList result = new System.Collections.ArrayList();

		//Create random array list
		for( int i=1; i<=5; i++ ){
			all.Add(i);
		}

		int tempIdx;
		// Draws each of 1 to 5 once. The Contains check always passes because picked values are
		// removed from all.
		for (int i=5; i>0; i--) {
			tempIdx = UnityEngine.Random.Range(1,i+1);
			if (!result.Contains(all[tempIdx-1])) {
				result.Add((int)all[tempIdx-1]);
				all.Remove(all[tempIdx-1]);
			}
		}

		int tempInt0 = result.IndexOf(_playerRank);
		result.Remove(_playerRank);
		// Moves the player's rank to the chosen track, which is 1-based.
		result.Insert(trackIdx-1, _playerRank);

		return result;
	}

	public void reset() {
		for (int i = 0; i < 5; i++) {
			_horseBaseScore[i] = 0;
			_horseMultiRate[i] = 0;
			_playerRank = 0;
			_horseRank[i] = 0;
			_allScore[i] = 0;
		}
	}
}
