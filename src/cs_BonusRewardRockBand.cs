/*
 * Holds the rock band bonus scoreline. setGameRule maps gamePlay 1 to 6 to fixed player and NPC
 * bonus counts and stores the total score, and resetReward sets all three back to zero. The
 * getters return 0 until setGameRule runs.
 */
using UnityEngine;

public class cs_BonusRewardRockBand : cs_BonusRewardBase {

	private int _playerBonus;
	private int _npcBonus;
	private int _totalScore;

	private int m_gamePlay;

	public cs_BonusRewardRockBand(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum){
		m_gamePlay = gamePlay;
	}

	public int getPlayerBonus {
		get {
			return _playerBonus;
		}
	}

	public int getNpcBonus {
		get {
			return _npcBonus;
		}
	}

	public int getPlayerScore {
		get {
			return _totalScore;
		}
	}

	public void setGameRule () {
		switch (m_gamePlay) {
		case 1:
			// A:B = 1:0
			_playerBonus = 1;
			_npcBonus = 0;
			break;
		case 2:
			// A:B = 2:0
			_playerBonus = 2;
			_npcBonus = 0;
			break;
		case 3:
			// A:B = 1:1
			_playerBonus = 1;
			_npcBonus = 1;
			break;
		case 4:
			// A:B = 3:3
			_playerBonus = 3;
			_npcBonus = 3;
			break;
		case 5:
			// A:B = 4:4
			_playerBonus = 4;
			_npcBonus = 4;
			break;
		case 6:
			// A:B = 5:5
			_playerBonus = 5;
			_npcBonus = 5;
			break;
		// Any other gamePlay value gives a 0:0 scoreline.
		default:
			_playerBonus = 0;
			_npcBonus = 0;
			break;
		}

		_totalScore = GetTotalScore();
	}

	public void resetReward () {
		_playerBonus = 0;
		_npcBonus = 0;
		_totalScore = 0;
	}
}
