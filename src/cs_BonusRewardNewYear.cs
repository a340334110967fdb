/*
 * Builds an eight-slot bonus board by marking which slots fail, spreading the player's total over
 * the successful slots in the shown range, and filling the slots past that range with values
 * scaled from the largest shown score. InitScoreToContainer runs the steps in a fixed chain. Each
 * step reads fields that the step before it wrote: the success count and combo, then the flag
 * array, then the base score. GetScoreFlag and GetFishScore read results by index 0 to 7, and they
 * have data only after InitScoreToContainer has run.
 */
using UnityEngine;

public class cs_BonusRewardNewYear : cs_BonusRewardBase {

	private int _nGetScoreCount;	//成功條件數
	private int _nGetScoreCombo;	//成功連續數
	private int _nGetScoreBase;	//單次成功基礎分數
	private bool[] _bScoreFlag;		//成功表，判斷是否成功
	private int[] nScore;
	private int _nMaxShowItem;		//最大顯示量
	private int MAX_SUCCESS_NUMBER = 5;
	private int MIN_SUCCESS_NUMBER = 2;
	private int TOTAL_REWARD_SIZE = 8;

	public cs_BonusRewardNewYear(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//=== ====================
	//初始化分數至容器中
	//=== ====================
	protected override void InitScoreToContainer()
	{
		// Init must run first because SetRewardFlag writes into the array it allocates. The later
		// steps read _nGetScoreCount, which SetGameStory sets, so this order must not change.
		Init();
		SetGameStory();
		SetRewardFlag();
		SorceDivide();
		SetScore();
	}

	private void Init()
	{
		// Every slot starts as a success. SetRewardFlag turns at most three of them false.
		_bScoreFlag = new bool[TOTAL_REWARD_SIZE];
		for (int i = 0; i < TOTAL_REWARD_SIZE; i++) {
			_bScoreFlag[i] = true;
		}
	}

	//設定劇情
	private void SetGameStory()
	{
		// Stories 2 to 4 force a combo of 3, 4 or 5. Story 1 and unknown IDs leave it at 0, which
		// SetRewardFlag treats as a request to draw the first gap at random.
		switch (GetGameStoryID()) {
		case 1:
			_nGetScoreCombo = 0;
			break;
		case 2:
			_nGetScoreCombo = 3;
			break;
		case 3:
			_nGetScoreCombo = 4;
			break;
		case 4:
			_nGetScoreCombo = 5;
			break;
		default:
			_nGetScoreCombo = 0;
			break;
		}

		_nGetScoreCount = GetParam1();	//成功條件數拿參數
		// Out-of-range parameters fall back to the minimum, so a value of 0 or 7 both become 2.
		if (_nGetScoreCount < MIN_SUCCESS_NUMBER || _nGetScoreCount > MAX_SUCCESS_NUMBER) {	//條件數超過上限，設為下限
			_nGetScoreCount = MIN_SUCCESS_NUMBER;
		}
		// For example, story 4 sets a combo of 5, but with a success count of 3 the combo is reset
		// to 0 and drawn randomly instead.
		if (_nGetScoreCombo > _nGetScoreCount) {	//如果連續數超過成功要求數，設為0
			_nGetScoreCombo = 0;
		}

		// The shown range is the success count plus three, so 5 to 8 of the 8 slots. SetScore
		// treats every index from here up as the tail range.
		_nMaxShowItem = _nGetScoreCount + 3;
	}

	//將成功與否放入陣列中
	private void SetRewardFlag()
	{
		//int[] 0:連續數 1:總成功數 2:總失敗數
		int[] successValue = new int[3];
		// combo is the lower bound of the random first gap. Only a success count of 5 raises it
		// above 0 (5 - 4 = 1).
		int combo = 0;

		if (_nGetScoreCombo == 0) {	//玩家沒有九把連續成功的劇情
			combo = _nGetScoreCount - 4;	//第一次抽取最大成功數為剩下失敗格數(目前最大成功數為5)
			if (combo < 0) {
				combo = 0;
			}
		}
		int MAX_CONSECUTIVE_SUCCESS_VALUE = 2;
		successValue[0] = _nGetScoreCombo;
		// With no fixed combo, the first gap is drawn from combo up to 2. For example, a count of
		// 5 gives a lower bound of 1 and a gap of 1 or 2.
		if (successValue[0] == 0) {
			//隨機抽連續成功分數陣列，第0格
			successValue[0] = Mathf.FloorToInt(Random.value * (MAX_CONSECUTIVE_SUCCESS_VALUE - combo + 1)) + combo;
		}
	
		//計算總成功數endNumber
		successValue[1] = Mathf.FloorToInt(Random.value * (_nGetScoreCount - successValue[0]));	//最大成功數扣除最大連續成功數，該數隨機控制在0到此最大值間
		// The second gap is drawn below the count minus the first gap, then capped by the fixed
		// combo or by 2. For example, with a count of 4 and a first gap of 2 it is 0 or 1.
		if (_nGetScoreCombo != 0 && successValue[1] > _nGetScoreCombo) {	//如果成功連續數給有設定成功連續數的值，總成功數需要限制在設定值以下
			successValue[1] = _nGetScoreCombo;	//修改最大可成功連續分數為使用者設定的成功連續數
		}
		else if (_nGetScoreCombo == 0 && successValue[1] > MAX_CONSECUTIVE_SUCCESS_VALUE) {
			successValue[1] = MAX_CONSECUTIVE_SUCCESS_VALUE;	//修改最大可成功連續分數為暫定的最大成功連續數
		}
		//剩餘失敗數
		successValue[2] = _nGetScoreCount - successValue[1] - successValue[0];
		// The third gap is whatever remains of the count, clamped at 0. When it must be capped,
		// the excess is moved back into the second gap so the three still add up to the count.
		if (successValue[2] < 0) {
			successValue[2] = 0;
		}
		if (_nGetScoreCombo != 0 && successValue[2] > _nGetScoreCombo) {
			successValue[2] = _nGetScoreCombo;
			successValue[1] = _nGetScoreCount - successValue[2] - successValue[0]; //重新計算成功次數
		}
		else if (_nGetScoreCombo == 0 && successValue[2] > MAX_CONSECUTIVE_SUCCESS_VALUE) {
			successValue[2] = MAX_CONSECUTIVE_SUCCESS_VALUE;
			successValue[1] = _nGetScoreCount - successValue[2] - successValue[0]; //重新計算成功次數
		}

		// The gaps are shuffled so the longest run can land first, second or third.
		RandomIntArrayByRange(successValue, 0, successValue.Length);	//混成功亂陣列

		// Starting at -1, each gap of n successes puts the next false flag n+1 slots further on.
		// For example, gaps 2, 1, 0 mark slots 2, 4 and 5 false. Indexes past 7 are skipped.
		int index = -1;
		for (int i = 0; i < successValue.Length; i++) {
			index = index + successValue[i] + 1;
			if (index >= 0 && index < _bScoreFlag.Length)
				_bScoreFlag[index] = false;
		}
	}

	//將玩家總分除以成功次數，丟出計算用的底分
	private void SorceDivide()
	{
		// Integer division drops the remainder before the doubling, so a total of 1003 over a
		// count of 4 gives 250 and then 500. The count is at least 2, so the divisor is never
		// zero.
		_nGetScoreBase = GetTotalScore() / _nGetScoreCount;
		_nGetScoreBase *= 2;
	}
	//將計算出來的分數放入陣列中
	private void SetScore()
	{
		float[] fScore = new float[TOTAL_REWARD_SIZE];
		int i = 0;
		float tmpScore = 0;
		//計算顯示部分
		for (i = 0;i < _nMaxShowItem; i++) {	//匯率為底分*[0.2,0.8]

			// A failed slot gets 0. A successful one gets the base score times RandomIntBy(2, 8)
			// divided by 10, and tmpScore keeps the running sum.
			if (!_bScoreFlag[i]) {
				fScore[i] = 0;
			}
			else {
				float tmpRefine = _nGetScoreBase * RandomIntBy(2, 8) / 10f;//亂數決定幣的匯率
				tmpScore += tmpRefine;	//將文數加進總分數中
				fScore[i] = tmpRefine;	//存進陣列中
			}
		}
		
		// The gap between the total (rounded by RefineScore with step 5) and what was handed out
		// is split by the success count, not by the number of nonzero slots.
		float remainScore = RefineScore(GetTotalScore(), 5) - tmpScore;

		float remainAvgScore = remainScore / _nGetScoreCount;

		// A positive gap is added in equal shares to every nonzero shown slot.
		if (remainScore > 0) {
			for (i = 0;i < _nMaxShowItem; i++) {
				if (fScore[i] > 0)
					fScore[i] += remainAvgScore;
			}
		}
		else {
			// With a negative gap, each nonzero slot takes its share and is floored at 5. The
			// shortfall carried in failScore comes off the next nonzero slot, and a second pass
			// takes whatever shortfall is still left after the last slot.
			float failScore = 0;	//插值分數，用來儲存最大可減分數
			for (i = 0;i < _nMaxShowItem; i++) {
				if (fScore[i] > 0) {
					fScore[i] += remainAvgScore - failScore;
					if (fScore[i] < 5) {
						failScore = 5 - fScore[i];
						fScore[i] = 5;
					}
					else {
						failScore = 0;
					}
				}
			}
			if (failScore > 0) {
				for (i = 0;i < _nMaxShowItem; i++) {
					if (fScore[i] > 0) {
						fScore[i] -= failScore;
						if (fScore[i] < 5) {
							failScore = 5 - fScore[i];
							fScore[i] = 5;
						}
						else {
							failScore = 0;
						}
					}
				}
			}
		}

		//寫入真正分數陣列中
		float maxScore = 0;
		// The shown values are rounded by RefineScore with step 5, and the largest becomes the
		// reference for the tail range.
		for (i = 0;i < _nMaxShowItem; i++) {
			fScore[i] = RefineScore(fScore[i], 5);
			if(fScore[i] > maxScore)
				maxScore = fScore[i];
		}



		//計算失敗部分
		int nCount = 0;
		// Each still-successful tail slot gets the largest shown score times a rate from 0.4 up to
		// 1.2, 1.8 or 2.4 for the first, second and third such slot (RandomIntBy / 10). The result
		// is rounded and never below 5.
		for (i = _nMaxShowItem; i < TOTAL_REWARD_SIZE; i++) {
			if (!_bScoreFlag[i]) {
				fScore[i] = 0;
			}
			else {
				nCount++;
				int min = 0;
				int max = 0;
				switch (nCount) {
				case 1:
					min = 4;
					max = 12;
					break;
				case 2:
					min = 4;
					max = 18;
					break;
				case 3:
					min = 4;
					max = 24;
					break;
				default:
					min = 4;
					max = 12;
					break;
				}
				float rate = RandomIntBy(min, max) / 10f;
				float refineScore = RefineScore( maxScore * rate, 5);
				if (refineScore < 5)
					refineScore = 5;
				fScore[i] = refineScore;
			}
		}

		// Only the tail range is shuffled. The shown slots keep the positions set by the flags.
		RandomFloatArrayByRange(fScore, _nMaxShowItem, TOTAL_REWARD_SIZE);

		nScore = new int[fScore.Length];
		for (i = 0; i < nScore.Length; i++) {
			nScore[i] = Mathf.RoundToInt(fScore[i]);
		}
	}

	/// <summary>
	/// Both getters index the arrays directly, so an index outside 0 to 7 throws.
	/// </summary>
	public bool GetScoreFlag(int nIndex)
	{
		return _bScoreFlag[nIndex];
	}

	public int GetFishScore(int nIndex)
	{
		return nScore[nIndex];
	}
}
