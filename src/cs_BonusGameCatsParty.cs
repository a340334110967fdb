/*
 * Runs a bonus round in which six rats pop out of holes at random intervals and the player taps
 * them with a cat paw. Update starts one idle rat every 0.8 to 2 seconds. A tap on a rising rat
 * goes through TouchAction to RatTouched, which asks the reward object whether the current round
 * succeeds, shows its score and advances _roundNum. Each failed round marks one of three fish, and
 * the third failure calls End 2.5 seconds later. Init calls Create on first use before it builds
 * the reward object, and Reset returns rats, fish and counters to their starting state.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Holoville.HOTween;

public class cs_BonusGameCatsParty : cs_AbstractBonusGameBase {

	// 遊戲中獎勵和分數外觀管理
	private cs_BonusRewardCatsParty _bonusRewardCatsParty = null;
	
	// Object
	private GameObject _boardScore = null;
	private GameObject _catPaws = null;

	// Local
	private int _totalScore = 0;

	private int _roundNum = 0;
	private int _fishNum = 0;
	/// <summary>
	/// Each hole has one rat, and the index i matches both the child name "Mouse"+i and the paw
	/// position _catPawsPos[i].
	/// </summary>
	private Rat[] _allRat = new Rat[6];
	private GameObject[] _allFish = new GameObject[3];
	private Vector3[] _catPawsPos = new Vector3[6];
	private Vector3 _scorePos = Vector3.zero;
	private float _tempTime = 0.0f;
	private float _intervalTime = 0.0f;

	/// <summary>
	/// The value -1 means no animation is playing, and Update and TouchAction use it to tell
	/// whether a rat is free.
	/// </summary>
	private const int ANI_RAT_IDLE = -1;
	private const int ANI_RAT_UP = 0;

	/// <summary>
	/// A state machine that advances on each PackedSprite animation-complete callback. An untouched
	/// rat goes UP, then DOWN, then IDLE. A caught rat goes UP, then OPEN_CATCH, then fades out,
	/// then becomes IDLE. A touched rat that is not caught goes UP, then OPEN_FISH, then
	/// DOWN_NULL_DISH, then IDLE.
	/// </summary>
	class Rat{
		private const int ANI_RAT_DOWN = 1;
		private const int ANI_RAT_DOWN_NULL_DISH = 2;
		private const int ANI_RAT_OPEN_FISH = 3;
		private const int ANI_RAT_OPEN_CATCH = 4;

		private string _name;
		private int _aniIndex = ANI_RAT_IDLE;
		private bool _isTouch = false;
		private bool _isCatched = false;
		private float _ratOriPosX = 0;
		private float _ratCurPosX = 0;
		
		private GameObject _rat;
		private Vector3 _ratPos = new Vector3();
		private GameObject _hole;
		private PackedSprite _ratScript;
		public Vector3 _pos;

		public string name{
			get{ return _name; }
		}
		public int aniIndex{
			get{ return _aniIndex; }
		}
		public bool isTouch{
			get{ return _isTouch; }
		}

		public void Init(GameObject Go){
			_rat = Go;
			_name = _rat.name;

			_ratPos = _rat.transform.localPosition;
			_ratOriPosX = _rat.transform.localPosition.x;
			_ratScript = _rat.GetComponent<PackedSprite>();
			_ratScript.SetAnimCompleteDelegate(AniEnd);
			// This world position is shifted by (165, 60). The jump score spawns there when this
			// rat is tapped.
			_pos = (_rat.transform.position + new Vector3(165, 60, 0));
		}
		public void AniStart(){
			Reset();

			_aniIndex = ANI_RAT_UP;
			// The rising sprite is drawn 13 units left of the rat's original local x.
			_ratPos.x = _ratOriPosX - 13;
			_rat.transform.localPosition = _ratPos;
			_ratScript.PlayAnim(_aniIndex);
		}
		public void RatTouched(bool bCatch){
			_isTouch = true;
			_isCatched = bCatch;
			if (_isCatched) {
				// Jumps to frame 11 and stops, then calls AniEnd directly while _aniIndex is still
				// UP, so a caught rat switches to OPEN_CATCH at once instead of waiting for the
				// rise to finish.
				_ratScript.PlayAnim (ANI_RAT_OPEN_FISH, 11);
				_ratScript.StopAnim ();
				AniEnd (null);
			}
		}
		private void AniEnd(SpriteBase sb){

			// Offsets are measured from the original x each time and never add up. For example,
			// OPEN_CATCH puts the sprite at original x minus 53, and OPEN_FISH at original x minus
			// 8.
			_ratCurPosX = _ratOriPosX;

			switch(_aniIndex){
				case ANI_RAT_UP:
					if(!_isTouch){
						_aniIndex = ANI_RAT_DOWN;
					}else{
						if(_isCatched){
							_aniIndex = ANI_RAT_OPEN_CATCH;
							_ratCurPosX -= 53;
						}else{
							_aniIndex = ANI_RAT_OPEN_FISH;
							_ratCurPosX -= 8;
						}
					}
					break;
				case ANI_RAT_DOWN:
					_aniIndex = ANI_RAT_IDLE;
					_ratCurPosX -= 13;
					break;
				case ANI_RAT_DOWN_NULL_DISH:
					_aniIndex = ANI_RAT_IDLE;
					_ratCurPosX -= 13;
					break;
				case ANI_RAT_OPEN_FISH:
					_aniIndex = ANI_RAT_DOWN_NULL_DISH;
					break;
				case ANI_RAT_OPEN_CATCH:
					TweenParms ratParm = new TweenParms();
					ratParm.Prop("Color", new Color(1, 1, 1, 0));
					ratParm.OnComplete(RatFadeOueEnd);
					// Fades alpha to 0 over 0.5 s and returns before the shared position and play
					// step. The rat stays non-idle until RatFadeOueEnd runs, so Update cannot
					// restart it during the fade.
					HOTween.To(_ratScript, .5f, ratParm);
					return;
			}

			// An idle rat plays nothing and keeps its last position until AniStart or Reset moves
			// it.
			if(_aniIndex != ANI_RAT_IDLE){
				_ratPos.x = _ratCurPosX;
				_rat.transform.localPosition = _ratPos;
				_ratScript.PlayAnim(_aniIndex);
			}
		}
		private void RatFadeOueEnd(){
			_aniIndex = ANI_RAT_IDLE;
		}
		public void Reset(){
			_ratScript.StopAnim();
			_ratScript.RevertToStatic();
			
			_ratPos.x = _ratOriPosX;
			_rat.transform.localPosition = _ratPos;
			_aniIndex = ANI_RAT_IDLE;
			_isTouch = false;
			_isCatched = false;

			// A zero-length tween sets full opacity again, which undoes a finished or running
			// fade.
			HOTween.To(_ratScript, 0, "Color", new Color(1, 1, 1, 1));
		}
	}

	private void Start () {
		if(!_isCreate){
			// Used only when nothing else has created the game: level 1, play 7 and a container
			// count of 10.
			int[] rewardParams = {600, 4, 3, 8};
			Init(1, 7, rewardParams, 10);
		}
	}

	private void Update () {
		if(!_isStart) return;
		// No new rats start once three fish are lost.
		if(_fishNum >= 3) return;

		_tempTime += Time.deltaTime;
		if(_tempTime >= _intervalTime){

			// bStop begins as true only when no rat is idle, and in that case the loop is skipped.
			bool bStop = Array.TrueForAll(_allRat, r => r.aniIndex != ANI_RAT_IDLE);
			// Keeps picking random holes until an idle rat is found. If all six are busy no rat is
			// started and the next Update tries again.
			while(!bStop){
				int index = UnityEngine.Random.Range(0, 6);
				if(_allRat[index].aniIndex == ANI_RAT_IDLE){
					bStop = true;
					_allRat[index].AniStart();
					_tempTime = 0.0f;
					_intervalTime = UnityEngine.Random.Range(0.8f, 2.0f);
				}
			}
		}
	}

	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
		if(!_isCreate){
			Create();
		}

		if(GameConfig.DEBUG) Debug.Log("Play : "+gamePlay);

		// 設定遊戲中獎勵和分數外觀管理
		_bonusRewardCatsParty = new cs_BonusRewardCatsParty(gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	public override void Create (){
		_isStart = false;
		_isCreate = true;

		_tempTime = Time.deltaTime;

		// 老鼠
		for(int i =0; i<_allRat.Length; i++){
			Rat rat = new Rat();
			rat.Init(_middle.transform.Find("Mouse"+i).gameObject);
			_allRat[i] = rat;
		}

		// 魚
		for(int i = 0; i < _allFish.Length; i++){
			_allFish[i] = _foreground.transform.Find("ScoreBoard/Fish"+i).gameObject;
		}

		// 貓掌
		int z = -5;
		// The six paw positions form two rows of three, matching hole order 0 to 5.
		_catPawsPos[0] = new Vector3(-360, 150, z);
		_catPawsPos[1] = new Vector3( -20, 150, z);
		_catPawsPos[2] = new Vector3( 320, 150, z);
		_catPawsPos[3] = new Vector3(-360, -90, z);
		_catPawsPos[4] = new Vector3( -20, -90, z);
		_catPawsPos[5] = new Vector3( 320, -90, z);
		_catPaws = _middle.transform.Find("CatPaws").gameObject;
		_catPaws.SetActive(false);
		
		// 外觀框
		GameObject anchorScore = _foreground.transform.Find("ScoreBoard/AnchorScore").gameObject;
		// A copy of the _score template shows the running total. The template itself is hidden
		// afterward.
		_boardScore = GameObject.Instantiate(_score) as GameObject;
		_boardScore.transform.parent = anchorScore.transform;
		_boardScore.transform.localPosition = Vector3.zero;
		_boardScore.transform.localScale = Vector3.one;
		ShowScore(_boardScore, 0);

		// 隱藏掉遊戲外觀
		HideScore(_score, 10);
	}
	public override void Play(){
		_isStart = true;

	}

	public override void TouchAction(cs_TouchBoxParam Param) {
		if(!_isStart) return;

		GameObject Go = Param._gameObject;
		switch (Param._mouseMode){
			case "Drag":
				break;
			case "Down":
				break;
			case "Up":
				for(int i =0; i<_allRat.Length; i++){
					// Only a rat that matches the touched object's name, is still rising and has
					// not been touched counts. The isTouch flag stops one rat from scoring twice.
					if(_allRat[i].name == Go.name && _allRat[i].aniIndex == ANI_RAT_UP && !_allRat[i].isTouch){
						_scorePos = _allRat[i]._pos;

						RatTouched(i);

						_catPaws.transform.localPosition = _catPawsPos[i];
						_catPaws.SetActive(true);
						// The paw appears at double size, shrinks to normal size over 0.25 s, and
						// then CatPawAniEnd hides it.
						_catPaws.transform.localScale = new Vector3(2, 2, 2);
						TweenParms parm = new TweenParms();
						parm.Prop("localScale", Vector3.one);
						parm.OnComplete(CatPawAniEnd);
						HOTween.To(_catPaws.transform, .25f, parm);
					}
				}
				break;
		}
	}

	private void CatPawAniEnd(){
		_catPaws.SetActive(false);
	}

	private void RatTouched(int ratIndex){

		// 還有RoundNum才會有反應
		if(_roundNum < _bonusRewardCatsParty._totalRound){

			// The reward object decides each round's outcome by index. Taps after _totalRound
			// rounds do nothing.
			bool bSuccess = _bonusRewardCatsParty.IsSuccess(_roundNum);

			// Only the failure that brings _fishNum to 3 schedules GameOver. Rats already moving
			// can still be tapped during the 2.5 s wait.
			if(!bSuccess && _fishNum < 3){
				_fishNum ++;
				StartCoroutine("ChangeFishImage");

				if(_fishNum >= 3){
					StartCoroutine("GameOver");
				}
			}

			// 分數跳動
			ScoreJump();

			// ScoreJump and this line both read _roundNum before the increment below, so they
			// refer to the same round.
			_bonusRewardCatsParty.AddPlayerGotScore(_bonusRewardCatsParty.GetScore(_roundNum));

			_allRat[ratIndex].RatTouched(bSuccess);

			_roundNum ++;
		}
	}

	// 魚的圖片
	IEnumerator ChangeFishImage(){
		// The index is taken before the wait, so a later loss during that second does not change
		// which fish gets marked.
		int index = _fishNum - 1;
		yield return new WaitForSeconds(1.0f);
		// Runs 1 s later and marks the fish that was lost when this coroutine started.
		_allFish[index].GetComponent<PackedSprite>().PlayAnim("fishImage", 1);
	}

	// 分數跳動
	private void ScoreJump(){

		int score = _bonusRewardCatsParty.GetScore(_roundNum);
		// A zero score only plays sound 1. A nonzero score spawns a popping copy at the tapped
		// rat's position with z at -99 and adds to the board total.
		if(score != 0){
			GameObject anchorJumpScore = _foreground.transform.Find("ScoreBoard/AnchorJumpScore").gameObject;
			GameObject jumpScore = GameObject.Instantiate(_score) as GameObject;
			jumpScore.transform.parent = anchorJumpScore.transform;
			jumpScore.transform.localScale = Vector3.one;
			SetScoreColor(jumpScore, 0);
			ShowScore(jumpScore, score, "WestEffectPop");
			
			jumpScore.transform.position = new Vector3(_scorePos.x, _scorePos.y, -99);
			
			_totalScore += score;
			ShowScore(_boardScore, _totalScore);

			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
		}else{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
		}
	}

	// 遊戲結束
	IEnumerator GameOver(){
		yield return new WaitForSeconds(2.5f);
		End();
	}

	public override void End() {
		// Shows the result panel, sends the collected reward, stops input and then starts
		// CheckSkipEnd.
		_bonusGame_info.SetEndInfo(_bonusRewardCatsParty.GetPlayerGotScore(), _bonusRewardCatsParty.GetLineBet());
		_bonusGame_info.visible = true;

		// 送出遊戲結果
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardCatsParty.GetPlayerNowTotalReward());
		
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	public override void Close() {
		// Resets the game, sends the leave message and releases the reward object, so Init must
		// run again before the next play.
		Reset();

		// 送出遊戲Leave
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardCatsParty.GetPlayerNowTotalReward());
		
		_bonusRewardCatsParty = null;

		// Bonus Game Base
		cs_slot_main.getInstance.ShowSlot();
	}

	public override void Reset(){

		for(int i =0; i<_allRat.Length; i++){
			_allRat[i].Reset();
		}

		// Stops any pending fish marking so it cannot mark a fish after the fish sprites are
		// reverted.
		StopCoroutine("ChangeFishImage");
		for(int i = 0; i < _allFish.Length; i++){
			_allFish[i].GetComponent<PackedSprite>().RevertToStatic();
		}

		_totalScore = 0;
		_roundNum = 0;
		_fishNum = 0;
		_tempTime = 0.0f;
		_intervalTime = 0.0f;
		
		// 外觀框
		ShowScore(_boardScore, 0);

		// init endInfo
		_bonusGame_info.SetStartInfo();
	}

	// 設定自動縮分數至某分的分數
	public override void SetAutoEndScore() {
		_bonusRewardCatsParty.SetPlayerAutoScore();
	}
}
