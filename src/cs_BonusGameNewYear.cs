/*
 * Runs a tap-the-fish bonus round. Create wraps the scene's fish buttons and life icons once, Init
 * builds a new reward object for the round, and Play opens input. Each tap asks the reward object
 * whether that jump scores, starts the fish's jump animation, and runs a coroutine that adds
 * score, reveals a lost life, or ends the round. jumpCount is the shared index into the reward's
 * per-jump flags and scores. End reports the result, and Reset rebuilds the board for the next
 * round.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_BonusGameNewYear : cs_BonusGameBase
{

	private cs_BonusRewardNewYear _bonusRewardNewYear;

	/// <summary>
	/// Wraps one fish button and its sprite child. Animation 0 is the idle pose, 1 the jump, 2 the
	/// success ending and 3 the miss ending; the size tables are indexed by that same number.
	/// </summary>
	public class FISH
	{
		private int FISH_TYPE_WAIT = 0;
		private float[] FISH_WIDTH = new float[] {253.4f, 187.6f, 871, 423};
		private float[] FISH_HEIGHT = new float[] {92.4f, 159.6f, 586, 491};

		/// <summary>
		/// Start layout for each fish index, used by reInit; there are eight entries, matching
		/// FISH_NUM.
		/// </summary>
		private float[] FISH_POS_X = new float[] {410.6379f, 598.3568f, 256.2809f, 465.8672f, 288.7631f, 588.5711f, 205.4889f, 462.8402f};
		private float[] FISH_POS_Y = new float[] {44.93528f, -32.02473f, -38.44272f, -102.7274f, -169.6021f, -210.4192f, -292.7127f, -322.9692f};
			
		private GameObject FishBtn;
		private GameObject FishPic;
		private PackedSprite FishScript;
		private Vector3 FishPos;
		
		private bool JumpSuccess;
		private bool JumpFinish;
		
		public FISH ()
		{
		}
		
		public void Init (GameObject Go, int Index)
		{
			FishBtn = Go;
			FishPic = FishBtn.transform.Find ("Fish" + Index.ToString ()).gameObject;
			FishScript = FishPic.GetComponent<PackedSprite>();
			// Animation completion drives the second stage of a jump: when animation 1 ends,
			// AnimFinished picks animation 2 or 3.
			FishScript.SetAnimCompleteDelegate (AnimFinished);
			// World position captured once at Init; score popups use it even after the fish has
			// moved.
			FishPos = FishBtn.transform.position;
			JumpSuccess = false;
			JumpFinish = false;
		}
		
		public void PlayAnime (int AnimeIndex)
		{
			// An index outside the size tables still plays, keeping whatever size the sprite
			// already had.
			if (AnimeIndex >= 0 && AnimeIndex < FISH_WIDTH.Length) {
				FishScript.width = FISH_WIDTH [AnimeIndex];
				FishScript.height = FISH_HEIGHT [AnimeIndex];
			}
			
			FishScript.PlayAnim (AnimeIndex);
		}
		
		public void SetJumpSuccess (bool isSuccess)
		{
			JumpSuccess = isSuccess;
		}

		private void AnimFinished (SpriteBase sp)
		{
			// Only the first completion after Init or reInit acts, so the end of animation 2 or 3
			// does not start another move.
			if (JumpFinish)
				return;

			JumpFinish = true;
			
			if (JumpSuccess) {
				FishBtn.transform.position = new Vector3 (-217, 84, FishBtn.transform.position.z);
				PlayAnime (2);
			} else {
				FishBtn.transform.position = new Vector3 (-16, 16, FishBtn.transform.position.z);
				PlayAnime (3);
			}
		}
		
		public Vector3 GetFishPos ()
		{
			return FishPos;
		}

		/// <summary>
		/// index must be 0–7 to match the position tables.
		/// </summary>
		public void reInit (int index)
		{
			FishBtn.transform.localPosition = new Vector3 (FISH_POS_X [index], FISH_POS_Y [index], -2);
			FishBtn.transform.localEulerAngles = Vector3.zero;
			FishBtn.transform.localScale = Vector3.one;
			FishPic.transform.localPosition = Vector3.zero;
			FishPic.transform.localEulerAngles = Vector3.zero;
			FishPic.transform.localScale = Vector3.one;

			FishScript.width = FISH_WIDTH [FISH_TYPE_WAIT];
			FishScript.height = FISH_HEIGHT [FISH_TYPE_WAIT];
			FishScript.PlayAnim (0);
			
			JumpSuccess = false;
			JumpFinish = false;
		}
	}
	
	/// <summary>
	/// A life icon that reInit turns black and ShowLife fades to opaque white over showLifeTime
	/// seconds.
	/// </summary>
	public class LIFE
	{
		private GameObject LifePic;
		private PackedSprite LifeScript;
		
		private float showLifeTime = 1.0f;
		
		public LIFE ()
		{
		}
		
		public void Init (GameObject Go)
		{
			LifePic = Go;
			LifeScript = LifePic.GetComponent<PackedSprite>();
		}
		
		public void ShowLife ()
		{
			// HOTween looks up the "Color" property by name on the sprite.
			HOTween.To (LifeScript, showLifeTime, new TweenParms ().Prop ("Color", new Color (1f, 1f, 1f, 1f)));
		}

		public void reInit ()
		{
			LifeScript.Color = new Color (0, 0, 0, 1);
		}
	}
	
	private FISH[] Fish;
	private int FISH_NUM = 8;
	
	private LIFE[] Life;
	private int LIFE_NUM = 3;
	
	/// <summary>
	/// Counts down from LIFE_NUM; after a miss it also indexes the icon to reveal, e.g. 3 lives,
	/// first miss gives 2, so Life[2] is shown.
	/// </summary>
	private int nowLife;
	
	/// <summary>
	/// Grows by one per tap and by one per fish that ShowAllScore reveals, so each fish gets the
	/// next reward entry.
	/// </summary>
	private int jumpCount;
	private bool[] isJump;
	
	private GameObject BoardScore;
	
	/// <summary>
	/// Coroutine branch selector: 0 scores, 1 is a miss with lives left, 2 ends the round after a
	/// miss, 3 ends it after all fish have jumped and the last one scored.
	/// </summary>
	private int ANI_PREF_NO = 1;
	private int ANI_PREF_END = 2;
	private int ANI_PREF_OK = 0;
	private int ANI_PREF_BUG = 3;
	private int AniPerfType = -1;

	private int tempIndex;
	
	/// <summary>
	/// While true, taps are ignored; set on a tap and cleared when the coroutine finishes.
	/// </summary>
	private bool animeLock = false;
	

	public override void Create ()
	{	
		_isStart = false;

		HOTween.Init (true, true, true);
		
		Fish = new FISH[FISH_NUM];
		for (int i = 0; i < Fish.Length; i ++) {
			Fish [i] = new FISH ();
			Fish [i].Init (_middle.transform.Find ("FishBtn" + i.ToString ()).gameObject, i);
		}
		
		Life = new LIFE[LIFE_NUM];
		for (int i = 0; i < Life.Length; i ++) {
			Life [i] = new LIFE ();
			Life [i].Init (_foreground.transform.Find ("Life" + i.ToString ()).gameObject);
		}
		nowLife = LIFE_NUM;
		
		jumpCount = 0;
		isJump = new bool[FISH_NUM];
		for (int i = 0; i < isJump.Length; i ++) {
			isJump [i] = false;
		}
		
		// Running-total display copied from the _score template, which is then hidden. The copy's
		// name ends in "(Clone)", so Reset destroys and rebuilds it.
		BoardScore = (GameObject)Instantiate (_score, _score.transform.position, _score.transform.rotation);
		ShowScore (BoardScore, 0);
		BoardScore.transform.parent = _foreground.transform;
		BoardScore.transform.position = _score.transform.position;
		
		HideScore (_score, 10);


		_isCreate = true;
	}

	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		// Creation happens lazily on the first Init only.
		if (!_isCreate) {
			Create ();
		}
		
		if(GameConfig.DEBUG) {
			Debug.Log ("Play : " + gamePlay);
		}
		
		// A fresh reward object per round holds the jump flags, fish scores and the player's
		// total.
		_bonusRewardNewYear = new cs_BonusRewardNewYear (gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		base.Init (gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	public override void Play ()
	{
		_isStart = true;
	}

    /// <summary>
    /// At game over, shows the scores the untapped fish would have given, taking entries from
    /// jumpCount onward in fish order.
    /// </summary>
    private void ShowAllScore()
    {
		for (int i = 0; i < isJump.Length; i ++) {
			if (!isJump [i]) {
				int score = _bonusRewardNewYear.GetFishScore (jumpCount);
				jumpCount ++;
				
				GameObject tempScore = (GameObject)Instantiate (_score, _score.transform.position, _score.transform.rotation);
				ShowScore (tempScore, score, "PopIn");
				tempScore.transform.parent = _foreground.transform;
				tempScore.transform.position = Fish [i].GetFishPos () + new Vector3 (-34, -74, -1);
                tempScore.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				SetScoreColor (tempScore, 2);
			}
		}
    }

	public override void TouchAction (cs_TouchBoxParam Param)
	{
		if (!_isStart)
			return;

		if (animeLock)
			return;
		
		switch (Param._mouseMode) {
		case "Drag":
			break;
		case "Down":
			print ("nowLife : " + nowLife);
			print ("jumpCount : " + jumpCount);

			if (nowLife <= 0)
				return;
			
			// Reads the single digit after "FishBtn" in the touched object's name, e.g. "FishBtn5"
			// gives 5.
			tempIndex = int.Parse (Param._gameObject.name.Substring ("FishBtn".Length, 1));

			if (isJump [tempIndex])
				return;

			animeLock = true;
			isJump [tempIndex] = true;
			
			// Uses jumpCount before the increment below; the coroutine later reads the same entry
			// as jumpCount - 1.
			bool isSuccess = _bonusRewardNewYear.GetScoreFlag (jumpCount);
			
			Fish [tempIndex].SetJumpSuccess (isSuccess);
			Fish [tempIndex].PlayAnime (1);
			
			if (!isSuccess) {
				nowLife --;
				if (nowLife <= 0)
					AniPerfType = ANI_PREF_END;
				else
					AniPerfType = ANI_PREF_NO;
			} else {
				AniPerfType = ANI_PREF_OK;
			}
			
			jumpCount ++;
			// Example: on the eighth tap a hit becomes branch 3 and a miss with lives left becomes
			// 2; a miss that uses the last life is already 2.
			if (jumpCount == FISH_NUM && AniPerfType == ANI_PREF_OK) {
				AniPerfType = ANI_PREF_BUG;
			} else if (jumpCount == FISH_NUM && AniPerfType == ANI_PREF_NO) {
				AniPerfType = ANI_PREF_END;
			}
			
			StartCoroutine ("GameAnimationPerformances");

			break;
		case "Up":
			break;
		}
	}
	
	/// <summary>
	/// The waits let the jump animation play out before the result is shown. In branches 2 and 3
	/// the lock is released only after End has cleared _isStart, so taps stay blocked.
	/// </summary>
	private IEnumerator GameAnimationPerformances ()
	{
		switch (AniPerfType) {
		case (1 - 1) :
			yield return new WaitForSeconds (0.85f);

			cs_main.getInstance.getCsAudioM.playEffectSound ("bonus_get_monay", false);
			int additionScore = _bonusRewardNewYear.GetFishScore (jumpCount - 1);
			GameObject tempScore = (GameObject)Instantiate (_score, _score.transform.position, _score.transform.rotation);
			ShowScore (tempScore, additionScore, "PopIn");
			tempScore.transform.parent = _foreground.transform;
			// The popup is placed at the tapped fish's Init-time position with a fixed offset.
			tempScore.transform.position = Fish [tempIndex].GetFishPos () + new Vector3 (-34, -74, -1);
			tempScore.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
			_bonusRewardNewYear.AddPlayerGotScore (additionScore);
			// The board is repositioned to the template position after each update.
			ShowScore (BoardScore, _bonusRewardNewYear.GetPlayerGotScore ());
			BoardScore.transform.position = _score.transform.position;
				
			break;
		case (1) :
			yield return new WaitForSeconds (0.75f);
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
			// nowLife was already decremented in TouchAction, so this is the icon of the life just
			// lost.
			Life [nowLife].ShowLife ();
			break;
		case (2) :
			yield return new WaitForSeconds (0.75f);
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
			Life [nowLife].ShowLife ();
			
			yield return new WaitForSeconds (0.75f);
			ShowAllScore ();
			
			yield return new WaitForSeconds (1);
			
			End ();
			break;
		case (3) :
			yield return new WaitForSeconds (1);
			// The final fish's score is added to the total without a popup.
			_bonusRewardNewYear.AddPlayerGotScore (_bonusRewardNewYear.GetFishScore (jumpCount - 1));
			ShowScore (BoardScore, _bonusRewardNewYear.GetPlayerGotScore ());
			
			End ();
			break;
		}
		
		animeLock = false;
	}

	private void AnimFinished (SpriteBase sp)
	{
	}
	
	public override void UnityAnimCompleted (GameObject GObj)
	{
	}
	
	

	public override void End ()
	{	
		// End shows the total and line bet, reports the reward to the server, and starts the base
		// class's CheckSkipEnd.
		_bonusGame_info.SetEndInfo (_bonusRewardNewYear.GetPlayerGotScore (), _bonusRewardNewYear.GetLineBet ());
		_bonusGame_info.visible = true;
		
		cs_net_sender_slots.getInstance.sendCollectBonusGame (_bonusRewardNewYear.GetPlayerNowTotalReward ());
		
		_isStart = false;
		StartCoroutine ("CheckSkipEnd");
	}

	public override void Close ()
	{
		// Reset runs before the leave message, but the reward object is still needed there, so it
		// is cleared only afterwards; Close therefore needs a prior Init.
		Reset ();
		
		cs_net_sender_slots.getInstance.sendLeaveBonusGame (_bonusRewardNewYear.GetPlayerNowTotalReward ());
		
		_bonusRewardNewYear = null;
		cs_slot_main.getInstance.ShowSlot ();
	}

	public override void Reset ()
	{
		_bonusGame_info.SetStartInfo ();
		for (int i = 0; i < Fish.Length; i ++) {
			Fish [i].reInit (i);
		}
		
		for (int i = 0; i < Life.Length; i ++) {
			Life [i].reInit ();
		}
		
		nowLife = LIFE_NUM;
		
		jumpCount = 0;
		isJump = new bool[FISH_NUM];
		for (int i = 0; i < isJump.Length; i ++) {
			isJump [i] = false;
		}
		
		GameObject Temp;
		// Removes every "(Clone)" child, meaning all score popups and the old BoardScore, before a
		// new board is made.
		for (int i = _foreground.transform.childCount - 1; i >= 0; i --) {
			Temp = _foreground.transform.GetChild (i).gameObject;
			if (Temp.name.EndsWith ("(Clone)")) {
				Destroy (Temp);
			}
		}
		
		BoardScore = (GameObject)Instantiate (_score, _score.transform.position, _score.transform.rotation);
		ShowScore (BoardScore, 0);
		BoardScore.transform.parent = _foreground.transform;
		BoardScore.transform.position = _score.transform.position;
		
		AniPerfType = -1;
		
		animeLock = false;
		
	}
	
	public override void SetAutoEndScore ()
	{
		// Passed to the reward object so it sets the player's score when the round is ended
		// automatically.
		_bonusRewardNewYear.SetPlayerAutoScore ();
	}
}
