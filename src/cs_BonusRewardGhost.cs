/*
 * Builds a row of ten beds holding gold, ghosts or hidden gold for a story and answers per-bed
 * queries. InitScoreToContainer lays out _vnIsGold through StoryCreate or StoryCreateSpecial, then
 * passes the gold count and _vfScore to the base divider. GetGhostScore maps a bed to its score by
 * counting the non-ghost beds up to it.
 */
using UnityEngine;
using System;

public class cs_BonusRewardGhost : cs_BonusRewardBase
{
	private int TYPE_GOLD = 1;
	/// <summary>
	/// Never assigned, so it is 0, the same value a new int array starts with.
	/// </summary>
	private int TYPE_GHOST;
	private int TYPE_HIDDEN_GOLD = 2;
	private int BED_NUM = 10;
	
	private int _nPlayerGetGoldTimes;
	private int _nLestGoldIndex;
	private int[] _vnIsGold;
	private float[] _vfScore;
	
	public cs_BonusRewardGhost(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {}
	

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
		SorceDivide();
	}

	private void Init() {
		_vnIsGold = new int[BED_NUM];
		_vfScore = new float[BED_NUM];
	}
	
	private void SetGameStory() {
		
		if (GetGameStoryID() >= 2 && GetGameStoryID() <= 7){
			StoryCreate(GetGameStoryID());
		} else if (GetGameStoryID() == 10){ //特殊模式
			StoryCreateSpecial();
		} else {
			StoryCreate(2);
		}
	}
	
	private void SorceDivide(){
		AutoScoreDiv(_nPlayerGetGoldTimes, _vfScore);
	}

	private void StoryCreate(int nPlayGetGoldTimes)
	{
		_nPlayerGetGoldTimes = nPlayGetGoldTimes;
		int i; //基本循环参数
		// nPos1 picks one of the first nPlayGetGoldTimes golds to precede with a ghost. nPos2 may
		// also equal that count, which puts its ghost after the last of them.
		int nPos1 = Mathf.FloorToInt(UnityEngine.Random.value * nPlayGetGoldTimes);
		int nPos2 = Mathf.FloorToInt(UnityEngine.Random.value * (nPlayGetGoldTimes + 1));
		
		int n = 0;  //顺序排列指针
		
		for (i=0; i<nPlayGetGoldTimes; i++)
		{
			if (i == nPos1)
			{
				_vnIsGold[n] = TYPE_GHOST;
				n++;
			}
			if (i == nPos2)
			{
				_vnIsGold[n] = TYPE_GHOST;
				n++;
			}
			_vnIsGold[n] = TYPE_GOLD;
			n++;
		}
		if (i == nPos2)
		{
			_vnIsGold[n] = TYPE_GHOST;
			n++;
		}
		
		// A third ghost always follows those golds, and the remaining beds are gold. Example with
		// three golds, nPos1=1, nPos2=3: gold, ghost, gold, gold, ghost, ghost, then four golds.
		_vnIsGold[n] = TYPE_GHOST;
		n++;
		for (; n<10; n++)
		{
			_vnIsGold[n] = TYPE_GOLD;
		}
		
		_nLestGoldIndex = 9;
		for (i=9; _vnIsGold[i] == TYPE_GHOST; i--)
		{
			_nLestGoldIndex -= 1;
		}
	}

	private void StoryCreateSpecial()
	{
		_nPlayerGetGoldTimes = 10; 
		int i;
		// nPos, from 0 to 7, places the block of three hidden golds before gold number nPos, or
		// after all seven when it is 7, filling all ten beds.
		int nPos = Mathf.FloorToInt(UnityEngine.Random.value * 8); 
		int n = 0; 
		for (i=0; i<7; i++)
		{
			if (i == nPos)
			{
				_vnIsGold[n] = TYPE_HIDDEN_GOLD;
				n++;
				_vnIsGold[n] = TYPE_HIDDEN_GOLD;
				n++;
				_vnIsGold[n] = TYPE_HIDDEN_GOLD;
				n++;
			}
			
			_vnIsGold[n] = TYPE_GOLD;
			n++;
		}
		if (i == nPos)
		{
			_vnIsGold[n] = TYPE_HIDDEN_GOLD;
			n++;
			_vnIsGold[n] = TYPE_HIDDEN_GOLD;
			n++;
			_vnIsGold[n] = TYPE_HIDDEN_GOLD;
			n++;
		}
		
		_nLestGoldIndex = 9;
		for (i=9; _vnIsGold[i] == TYPE_HIDDEN_GOLD; i--)
		{
			_nLestGoldIndex -= 1;
		}
	}

	public int GetGhostScore(int index, bool isHide = false) {
		if (_vnIsGold[index] != TYPE_GOLD && !isHide) {
			return 0;
		}
		int goldIndex = -1;
		// goldIndex ends as the zero-based rank of this bed among gold and hidden beds. A zero
		// score at that rank is replaced by 5 and stored back.
		for (int i = 0; i <= index; i++) {
			if (_vnIsGold[i] != TYPE_GHOST) {
				goldIndex ++;
			}
		}
		if (_vfScore[goldIndex] == 0) {
			_vfScore[goldIndex] = 5;
		}
		return Mathf.FloorToInt(_vfScore[goldIndex]);
	}

	public bool GetIsHidden() {
		if (GetGameStoryID() == 10) {
			return true;
		}
		return false;
	}

	public bool GetIsGold(int index) {
		if (_vnIsGold[index] == TYPE_GOLD) {
			return true;
		}
		return false;
	}
}
