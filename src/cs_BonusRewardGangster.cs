/*
 * Lays out 18 drawers of six item types for a story and prices each type. SetGameStory picks the
 * player's type from the story id. SetItemOrder puts that type's third copy at the drawer index
 * GetLastIndex derives from the total score, with its two other copies before it. SetItemScore
 * spreads six prices between two reward parameters, and the getters return types zero-based.
 */
using UnityEngine;

public class cs_BonusRewardGangster : cs_BonusRewardBase {

	private int[] _nItemType; 
	private int _nEndIndex; 
	private int _nPlayerGetItemType; 
	private float[] _fItemScore;
	/// <summary>
	/// One-based item types in story order; position i also sets the type's price step in
	/// SetItemScore.
	/// </summary>
	private int[] _nItemMap = new int[] {3, 1, 4, 2, 6, 5 }; 
	/// <summary>
	/// Each type appears twice in the first 12 entries and once in the last 6. Skipping the
	/// player's type therefore leaves exactly the 15 fillers the layout needs.
	/// </summary>
	private int[] _nBaseItemType = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6,
		1, 2, 3, 4, 5, 6 };
	private int DRAWER_NUM = 18; 

	public cs_BonusRewardGangster(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	protected override void InitScoreToContainer()
	{
		Init();
		SetGameStory();
		SetItemScore();
	}
	
	private void Init() {
		_fItemScore = new float[6];
	}
	
	void SetItemScore() {
		int bottomScore = GetParam1();
		int topScore = GetParam2();
		if (topScore == 0) {
			bottomScore = 100;
			topScore = 340;
		}
		if (topScore < bottomScore) {
			int tmpScore = bottomScore;
			bottomScore = topScore;
			topScore = tmpScore;
		}
		for (int i = 0; i < 6; i++) {
			// The integer step is taken before scaling. With the defaults 100 and 340 the step is
			// 40, so type 3 gets 100 and type 5 gets 300; the top value itself is never reached.
			_fItemScore[_nItemMap[i] - 1] = bottomScore + (topScore - bottomScore) / 6 * i;
		}
	}
	
	public void SetGameStory() {
		switch (GetGameStoryID()) {
			case 1:
				_nPlayerGetItemType = _nItemMap[0];
				break;
			case 2:
				_nPlayerGetItemType = _nItemMap[1];
				break;
			case 3:
				_nPlayerGetItemType = _nItemMap[2];
				break;
			case 4:
				_nPlayerGetItemType = _nItemMap[3];
				break;
			case 5:
				_nPlayerGetItemType = _nItemMap[4];
				break;
			case 6:
				_nPlayerGetItemType = _nItemMap[5];
				break;
			default:
				_nPlayerGetItemType = _nItemMap[0];
				break;
		}
		SetItemOrder(_nPlayerGetItemType);
	}
	
	private void SetItemOrder(int nGetItemType) {
		int nIndex = 0; 
		_nEndIndex = GetLastIndex(); 
		RandomIntArrayByRange(_nBaseItemType, 0, 12); 
		RandomIntArrayByRange(_nBaseItemType, 12, 18); 
		int[] tmpItems = new int[DRAWER_NUM];
		int n = 0; 
		tmpItems[n] = nGetItemType;
		n++; 
		tmpItems[n] = nGetItemType;
		n++; 
		int nCount = 2; 
		// Fills drawers up to _nEndIndex with other types, and the helper is then applied to that
		// prefix. The third copy goes at index n, which by then equals _nEndIndex.
		while (nCount < _nEndIndex) {
			if (_nBaseItemType[nIndex] == nGetItemType) {
				nIndex++;
				continue;
			}
			
			tmpItems[n] = _nBaseItemType[nIndex];
			n++;
			nCount++;
			nIndex++;
		}
		RandomIntArrayByRange(tmpItems, 0, n);
		
		tmpItems[n] = nGetItemType;
		n++;
		nCount++;
		while(nCount < DRAWER_NUM) {
			if (_nBaseItemType[nIndex] == nGetItemType) {
				nIndex++;
				continue;
			}
			
			tmpItems[n] = _nBaseItemType[nIndex];
			n++;
			nCount++;
			nIndex++;
		}
		_nItemType = tmpItems;
	}

	public int GetLastIndex() {
		int totalScore = GetTotalScore();
		int lastIndex = 8;
		// Example: a total of 1000 leaves residue 40, which falls in bucket 6 and is returned as
		// 5. Results range from 2 to 12.
		int nResidue = totalScore % 240;
		if (nResidue < 3) {
			lastIndex = 3;
		} else if (nResidue < 10) {
			lastIndex = 4;
		} else if (nResidue < 30) {
			lastIndex = 5;
		} else if (nResidue < 60) {
			lastIndex = 6;
		} else if (nResidue < 100) {
			lastIndex = 7;
		} else if (nResidue < 140) {
			lastIndex = 8;
		} else if (nResidue < 180) {
			lastIndex = 9;
		} else if (nResidue < 210) {
			lastIndex = 10;
		} else if (nResidue < 230) {
			lastIndex = 11;
		} else if (nResidue < 237) {
			lastIndex = 12;
		} else {
			lastIndex = 13;
		}
		
		return lastIndex- 1 ; 
	}

	public int getPlayerGetItemType() {
		return _nPlayerGetItemType - 1;
	}
	public int getItemType(int i) {
		return _nItemType[i] - 1;
	}

	public int getItemScore(int type) {
		return Mathf.FloorToInt(_fItemScore[type]);
	}
}
