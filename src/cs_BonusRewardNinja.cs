/*
 * Lays out five floors of a bonus climb, each with an item type, a coin count and a score. It also
 * splits the total score into the floor scores plus clear, scroll and base parts.
 * InitScoreToContainer resets the three arrays, then lets the story ID set the coin count, the
 * per-coin score and the scroll flags and call one of two layout routines. It then turns coins
 * into scores. CreateScoreList reads the pass count and scroll flags left by the layout step, so
 * it must run last. The getters return 0 or ITEM_TYPE_NONE for indexes outside the arrays.
 */
using UnityEngine;

public class cs_BonusRewardNinja : cs_BonusRewardBase {

	public static int ITEM_TYPE_NONE = 0;		//什麼都沒有
	public static int ITEM_TYPE_GOLD = 1;		//金錢
	public static int ITEM_TYPE_BOOK = 2;		//書
	public static int ITEM_TYPE_WANA = 3;		//炸彈

	private int _nStory;						//劇情
	private bool _bGetScroll;
	private bool _bUseScroll;
	/// <summary>
	/// Taken from the first reward parameter. Every layout routine distributes exactly this many
	/// coins.
	/// </summary>
	private int _nGold;							//金幣總數
	private int[] _vnGoldNum;					//每格金幣的個數
	private int _nPassFloorNum;					//通過的層數
	private int[] _vnItemList;					//每格獎勵的型態
	private int[] _vnScore;						//每格的分數
	/// <summary>
	/// Taken from the second reward parameter.
	/// </summary>
	private int _nGoldScore;					//每個金幣的分數
	private int _nEndScoreClear;				//通過的分數
	private int _nEndScoreScroll;				//秘笈分數
	private int _nEndScoreBase;					//最終基本分數

	public cs_BonusRewardNinja(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
	}

	/// <summary>
	/// 取得格子的型態
	/// </summary>
	/// <returns>格子的型態</returns>
	/// <param name="nIndex">格子的編號，0 ~ 4</param>
	public int GetItemType(int nIndex)
	{
		if (nIndex >= 0 && nIndex < _vnItemList.Length) {
			return _vnItemList[nIndex];
		}
		return ITEM_TYPE_NONE;
	}

	/// <summary>
	/// 取得格子金幣數量
	/// </summary>
	/// <returns>金幣的數量</returns>
	/// <param name="nIndex">格子的編號，0 ~ 4</param>
	public int GetGoldNum(int nIndex)
	{
		if (nIndex >= 0 && nIndex < _vnGoldNum.Length) {
			return _vnGoldNum [nIndex];
		}
		return 0;
	}

	/// <summary>
	/// 取得格子套用的分數
	/// </summary>
	/// <returns>分數</returns>
	/// <param name="nIndex">格子的編號</param>
	public int GetScore(int nIndex)
	{
		if (nIndex >= 0 && nIndex < _vnScore.Length) {
			return _vnScore[nIndex];
		}
		return 0;
	}

	/// <summary>
	/// 取得通過的分數獎勵
	/// </summary>
	/// <returns>分數</returns>
	public int GetScoreClear()
	{
		return _nEndScoreClear;
	}

	/// <summary>
	/// 取得秘笈分數
	/// </summary>
	/// <returns>分數</returns>
	public int GetScoreScroll()
	{
		return _nEndScoreScroll;
	}

	/// <summary>
	/// 取得基本獎勵分數
	/// </summary>
	/// <returns>分數</returns>
	public int GetScoreBase()
	{
		return _nEndScoreBase;
	}

	//=== ====================
	//初始化分數到容器中
	//=== ====================
	protected override void InitScoreToContainer()
	{
		InitVector ();
		InitByStory ();
		CreateScoreList ();
	}

	public void SetGameStory()
	{
		GetGameStoryID();
	}
		
	private void Init()
	{
	}

	private void InitVector()
	{
		//初始化格子型態
		_vnItemList = new int[5];
		for (int i = 0; i < 5; i ++) {
			_vnItemList[i] = ITEM_TYPE_NONE;
		}

		//初始化金幣數量
		_vnGoldNum = new int[5];
		for (int i = 0; i < 5; i ++) {
			_vnGoldNum[i] = 0;
		}
			
		//初始化分數
		_vnScore = new int[5];
		for (int i = 0; i < 5; i ++) {
			_vnScore[i] = 0;
		}
	}

	private void InitByStory()
	{
		_nStory = GetGameStoryID();
		_nGold = GetParam1();
		_nGoldScore = GetParam2();

		// Stories 1 and 2 fill floors from the coin count. Story 3 puts every coin on floor 0 with
		// a bomb on floor 1 and a pass count of 1. Stories 4 and 5 put coins on all five floors
		// with a pass count of 5. Story 4 gets and uses the scroll on a RandomBool(50) draw, and
		// story 5 gets it without using it. Other IDs set no layout here.
		switch (_nStory) {
		case 1:
			_bGetScroll = false;
			_bUseScroll = false;
			CreateItemListByGold();
			break;
		case 2:
			_bGetScroll = true;
			_bUseScroll = true;
			CreateItemListByGold();
			break;
		case 3:
			_bGetScroll = false;
			_bUseScroll = false;
			_nPassFloorNum = 1;
			_vnGoldNum[0] = _nGold;
			_vnItemList[0] = ITEM_TYPE_GOLD;
			_vnItemList[1] = ITEM_TYPE_WANA;
			break;
		case 4:
			if (cs_random.RandomBool(50)) {
				_bGetScroll = true;
				_bUseScroll = true;
			}
			else {
				_bGetScroll = false;
				_bUseScroll = false;
			}
			_nPassFloorNum = 5;
			CreateItemListByFloor();
			break;
		case 5:
			_bGetScroll = true;
			_bUseScroll = false;
			_nPassFloorNum = 5;
			CreateItemListByFloor();
			break;
		}
	}

	//依金幣數把金幣分到前面的格子中，之後放炸彈
	private void CreateItemListByGold()
	{
		int i;
		int nRemainGold = _nGold;
		int nRandGold;
		int nLastRewardPos = 0;
		int nLoopNum;

		// With a scroll, one floor is held back for the book, so coins fill at most three floors
		// instead of four.
		if (_bGetScroll) {
			nLoopNum = 3;
		}
		else {
			nLoopNum = 4;
		}

		for (i = 0; i < nLoopNum; i ++) {
			if (nRemainGold <= 0) {
				break;
			}

			// The first floor gets RandomInt(1, 3) coins and later floors get RandomInt(1, 4),
			// capped by what is left. nLastRewardPos ends at the last floor that received coins.
			nRandGold = i == 0 ? cs_random.RandomInt(1, 3) : cs_random.RandomInt(1, 4);
			if (nRandGold > nRemainGold) {
				nRandGold = nRemainGold;
			}
			_vnGoldNum[i] = nRandGold;
			_vnItemList[i] = ITEM_TYPE_GOLD;
			nRemainGold -= nRandGold;
			nLastRewardPos = i;
		}

		int nAddNum = 0;
		// Leftover coins are added from the last coin floor backwards, raising floors toward 4.
		// Floor 0 is never topped up here.
		for (i = nLastRewardPos; i > 0; i --) {
			if (nRemainGold <= 0) {
				break;
			}
			if (_vnGoldNum[i] < 4) {
				nAddNum = 4 - _vnGoldNum[i];
			}
			if (nAddNum > nRemainGold) {
				nAddNum = nRemainGold;
			}
			_vnGoldNum[i] += nAddNum;
			nRemainGold -= nAddNum;
		}

		//新增秘笈
		if (_bGetScroll) {

			// Floor 0 loses its gold type but keeps its coins, and only the types are shuffled.
			// The first empty floor becomes the book and the next the bomb. If a gold or book
			// floor is left without coins, the bomb floor's coins are moved onto it.
			_vnItemList[0] = ITEM_TYPE_NONE;
			RandomShuffleArrayIntByIndex(_vnItemList, 0, nLastRewardPos + 1);

			bool bHasBook = true;
			int nNoGoldRewardPos = -1;
			int nNoRewardPos = -1;

			//空的格子依序放書、炸彈
			for (i = 0; i < 5; i ++) {
				if (_vnItemList[i] == ITEM_TYPE_NONE) {
					if (bHasBook) {
						_vnItemList[i] = ITEM_TYPE_BOOK;
						bHasBook = false;
					}
					else if (nNoGoldRewardPos == -1) {
						_vnItemList[i] = ITEM_TYPE_WANA;
						nNoGoldRewardPos = i;
					}
				}

				if (_vnItemList[i] == ITEM_TYPE_GOLD || _vnItemList[i] == ITEM_TYPE_BOOK) {
					if (_vnGoldNum[i] <= 0) {
						nNoRewardPos = i;
					}
				}
			}

			if (nNoRewardPos != -1) {
				_vnGoldNum[nNoRewardPos] = _vnGoldNum[nNoGoldRewardPos];
				_vnGoldNum[nNoGoldRewardPos] = 0;
			}

			// The closing bomb goes two floors after the last coin floor, and that index becomes
			// the pass count. For example, coins on floors 0 to 2 put the bomb on floor 4 with a
			// pass count of 4.
			_vnItemList[nLastRewardPos + 2] = ITEM_TYPE_WANA;
			_nPassFloorNum = nLastRewardPos + 2;
		}
		else {
			// Without a scroll, the bomb sits right after the last coin floor and the pass count
			// is left as it was.
			_vnItemList[nLastRewardPos + 1] = ITEM_TYPE_WANA;
			nLastRewardPos ++;
		}
	}

	//劇情5必拿秘笈，劇情4有50%機率拿到秘笈
	private void CreateItemListByFloor()
	{
		//把金幣放入格子中
		int i;
		int nRemainGold = _nGold;
		// When the scroll is used, one floor from RandomInt(1, 4) becomes the bomb with no coin.
		// Every other floor starts with one coin.
		int nWanaPos = _bUseScroll ? cs_random.RandomInt(1, 4) : -1;
		for (i = 0; i < 5; i ++) {
			if (i == nWanaPos) {
				_vnGoldNum[i] = 0;
				_vnItemList[i] = ITEM_TYPE_WANA;
			}
			else {
				_vnGoldNum[i] = 1;
				_vnItemList[i] = ITEM_TYPE_GOLD;
				nRemainGold -= 1;
			}
		}

		//把剩下的幣塞進去
		int nRandNum;
		int nLoopPreventNum = 0;
		// Each pass places one leftover coin, and nLoopPreventNum ends placement after 1000
		// passes.
		while (nRemainGold > 0 && nLoopPreventNum < 1000) {
			nLoopPreventNum ++;
			nRandNum = cs_random.RandomInt(0, 4);

			int nLoopTimes = 0;
			// Full floors (4 or more coins) and the bomb floor are stepped over; after 10 steps
			// the coin falls to nWanaPos, or stays on the current floor when there is no bomb.
			while (nLoopTimes < 10 && (_vnGoldNum[nRandNum] >= 4 || nRandNum == nWanaPos)) {
				nLoopTimes ++;
				nRandNum ++;
				if (nRandNum > 4) {
					nRandNum = 0;
				}
				if (nLoopTimes >= 10 && nWanaPos != -1) {
					nRandNum = nWanaPos;
				}
			}

			_vnGoldNum[nRandNum] ++;
			nRemainGold --;
		}

		int nBookPos;
		// With a used scroll, the book replaces the type of a floor below the bomb but keeps its
		// coins. With a scroll that is got but not used, the book can be on any floor.
		if (_bUseScroll) {
			nBookPos = cs_random.RandomInt(0, nWanaPos - 1);
			_vnItemList[nBookPos] = ITEM_TYPE_BOOK;
		}
		else if (_bGetScroll) {
			nBookPos = cs_random.RandomInt(0, 4);
			_vnItemList[nBookPos] = ITEM_TYPE_BOOK;
		}
	}

	//產生每格應有的分數
	private void CreateScoreList()
	{
		//算每格有多少分數	分數 = 金幣數 * 預設的金幣分數
		for (int i = 0; i < 5; i ++) {
			// Gold and book floors score their coins times the per-coin score. Empty and bomb
			// floors score 0.
			switch (_vnItemList[i]) {
			case 1:
			case 2:
				_vnScore[i] = _nGoldScore * _vnGoldNum[i];
				break;
			case 0:
			case 3:
				_vnScore[i] = 0;
				break;
			}
		}

		//算最後成功的獎勵分數 = 總分數 * 0.25f，如果沒有過關代表隨機選到了炸彈，故沒有此分數
		if (_nPassFloorNum >= 5) {
			_nEndScoreClear = Mathf.FloorToInt(GetTotalScore() * 0.25f);
		}
		else {
			_nEndScoreClear = 0;
		}

		//如果有拿到秘笈且沒用，秘笈的分數為一個金幣的分數
		if (_bGetScroll && !_bUseScroll) {
			_nEndScoreScroll = _nGoldScore;
		}
		else {
			_nEndScoreScroll = 0;
		}

		//基本分數為總分減掉金幣分數、過關獎勵、秘笈獎勵
		int nEndScoreTotal = GetTotalScore();
		// The base part is what remains after the clear and scroll parts and the value of every
		// coin, so all the parts add back to the total. For example, a total of 1000 with 6 coins
		// at 50, cleared and no spare scroll, gives 1000 - 250 - 0 - 300 = 450.
		_nEndScoreBase = nEndScoreTotal - _nEndScoreClear - _nEndScoreScroll - _nGold * _nGoldScore;
	}
}
