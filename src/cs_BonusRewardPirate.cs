/*
 * Builds the pirate bonus game's scores from the story ID: five sail scores, one jump score and
 * five box scores. InitScoreToContainer sets bEndOnR1 from the story first, and then Init draws
 * the numbers. Story 1 ends on the first sail, and stories 2 to 5 open story minus one boxes. Each
 * branch then runs a loop that shifts the paid scores in steps of 5 until they match the total to
 * within 5. The getters only read the arrays that Init filled.
 */
using UnityEngine;

public class cs_BonusRewardPirate : cs_BonusRewardBase {

	private int[] nSailsScore;
	private int nJumpScore;
	private int[] nBoxScore;

	private int maxScore;
	private int M;
	private int scoreParamBase;
	
	private int SAILS_NUM = 5;
	private int BOX_NUM = 5;

	private bool bEndOnR1 = true;	// 根據input的遊戲進度修改byte

	/// <summary>
	/// Indexed by story ID 1 to 5, so entry 0 is never read. Story 2 gives 3 and story 5 gives 12.
	/// </summary>
	private int[] vScoreParamBase = new int[]{1,3,6,8,10,12};
	/// <summary>
	/// Low and high multipliers for scores that are shown but not paid. Sails 1 to 4 scale sail 0,
	/// and the boxes after the empty one scale the highest opened box.
	/// </summary>
	private float[] vNoHitScoreMin = new float[]{1.0f,0.6f,0.6f,0.6f,0.6f};
	private float[] vNoHitScoreMax = new float[]{1.0f,1.4f,1.6f,1.8f,1.4f};

	public cs_BonusRewardPirate(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum){
		
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	protected override void InitScoreToContainer ()
	{
		// Must run before Init, because Init branches on bEndOnR1.
		SetGameStory();

		// Initialize.
		Init();
	}

	// 初始化
	private void Init()
	{
		// Outside stories 1 to 5 the arrays are never allocated and every score stays 0.
		if( GetGameStoryID() < 1 || GetGameStoryID() > 5 ) return;

		nSailsScore = new int[SAILS_NUM];
		nBoxScore = new int[BOX_NUM];

		scoreParamBase = vScoreParamBase[GetGameStoryID()];
		
		maxScore = GetTotalScore();
		// Example: a total of 600 at story 2 gives scoreParamBase 3 and M = 1200 / 3 = 400, so
		// sail 0 is drawn from 240 to 560 before TransTimesBy.
		M = maxScore * 2 / scoreParamBase;	// M is used to determine the scale of the numbers.

		// First sail Score
		nSailsScore[0] = TransTimesBy( RandomIntBy( (0.6f)*M, (1.4f)*M ), 5 );
		// Sails Score
		for(int i = 1; i < SAILS_NUM; i++)
			nSailsScore[i] = TransTimesBy( RandomIntBy(vNoHitScoreMin[i]*nSailsScore[0], vNoHitScoreMax[i]*nSailsScore[0]), 5 );

		// Score on sail or box
		if( bEndOnR1 )	// Jump failed.
		{
			nJumpScore = TransTimesBy( RandomIntBy( (0.2f)*M, (0.8f)*M ), 5 );
			// remain is how far sail 0 plus the jump falls short of, or goes past, the total. The
			// loop nudges the jump first and then sail 0.
			int remain = maxScore - nSailsScore[0] - nJumpScore;

			// Random noise.
			while ( Mathf.Abs( remain ) >= 5 ) {
				int randNoise = 0;
				if( remain < 0 ) 	randNoise = -5;
				else	randNoise = 5;

				if( nJumpScore > 0 && Mathf.Abs(remain) >= 5 ){
					nJumpScore = nJumpScore + randNoise;
					remain = remain - randNoise;
				}

				if( nSailsScore[0] > 0 && Mathf.Abs(remain) >= 5 ){
					nSailsScore[0] = nSailsScore[0] + randNoise;
					remain = remain - randNoise;
				}
			}

		}
		else // score on boxes.
		{
			nJumpScore = TransTimesBy( RandomIntBy( (0.6f)*M, (1.4f)*M ), 5 );

			// 開幾箱
			int maxNum = 0;
			int i = 0;
			for(i = 0; i < GetBoxOpenNum(); i++)
			{
				nBoxScore[i] = TransTimesBy( RandomIntBy( (0.6f)*M, (1.4f)*M ), 5 );
				if( nBoxScore[i] > maxNum ) maxNum = nBoxScore[i];
			}
			// i already equals the open count here, so this sets exactly one box, the one at that
			// index, to 0.
			for( ; i <= GetBoxOpenNum(); i++)
			{
				nBoxScore[i] = 0;
			}
			for(; i < BOX_NUM; i++)
			{
				// The table index i minus the open count starts at 1 in this loop.
				nBoxScore[i] = TransTimesBy( RandomIntBy( vNoHitScoreMin[i-GetBoxOpenNum()]*maxNum, vNoHitScoreMax[i-GetBoxOpenNum()]*maxNum ), 5 );
				if( nBoxScore[i] == 0 ) nBoxScore[i] = 5; // 避免非開箱項目為0分
			}

			// Score on boxes.
			int remain = maxScore - nSailsScore[0] - nJumpScore;
			// Only the opened boxes count toward the paid total, along with sail 0 and the jump.
			for(i = 0; i < GetBoxOpenNum(); i++) remain -= nBoxScore[i];
			if( remain < 0 )
			{
			}

			// Random noise.
			while ( Mathf.Abs( remain ) >= 5 ) {
				int randNoise = 0;
				if( remain < 0 ) 	randNoise = -5;
				else	randNoise = 5;

				// Already open boxes will be added/substracted first.
				for(i = 0; i < GetBoxOpenNum(); i++){
					if( Mathf.Abs( remain ) >= 5 ){
						nBoxScore[i] = nBoxScore[i] + randNoise;
						remain = remain - randNoise;
					}else{
						break;
					}
				}
			}
		}
	}
	
	// Set "bEndOnR1" from the inputs(GameStoryID)
	public void SetGameStory()
	{
		if( GetGameStoryID() == 1 )		bEndOnR1 = true;
		else							bEndOnR1 = false;
	}
	
	// 每個浮冰可得分數都不同
	// index: 0 ~ 4
	public int GetSailsScore(int index)
	{
		return nSailsScore[index];
	}

	// 在冰塊上得分
	public int GetJumpScore()
	{
		return nJumpScore;
	}
	
	// 開箱得分
	// index : 0 ~ 4
	public int GetBoxScore(int index)
	{
		return nBoxScore[index];
	}
	
	// 開箱數
	public int GetBoxOpenNum()
	{
		// Story 1 opens no boxes and story 5 opens four.
		return GetGameStoryID() - 1;
	}
	
	// 完全沒進去
	public bool GetJumpFail()
	{
		return bEndOnR1;
	}
}
