/*
 * Runs a dig bonus round in which each block needs two hoe swings: the first cracks it and the
 * second clears it to reveal a bone or a stone, and sometimes a diamond. A touch goes from
 * TouchAction through a pixel-alpha hit test to TouchBlock, which starts the hoe animation.
 * UnityAnimCompleted then advances that block's state, and when a block is cleared DoBlockDone
 * asks the cs_BonusRewardDinosaur built in Init which reveal and score belong to this clear. Each
 * reveal flies down and back in a HOTween sequence whose callback calls CheckEnd, and once the
 * cleared count reaches the reward's play limit DelayEnd plays the closing effects and calls End.
 * _bIsDigging and _nCurrentBlock are shared by these calls, so only one dig runs at a time, and
 * Init must run before Play and Play before any touch.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_BonusGameDinosaur : cs_BonusGameBase {
	/// <summary>
	/// Number of smash effect templates that Create looks up as Smash0, Smash1 and so on.
	/// </summary>
	public static int MAX_SMASH_NUM = 2;

	private GameObject music;
	private cs_BonusRewardDinosaur _bonusRewardDinosaur;
	private GameObject[] _Block;
	private GameObject[] _BlockBroken;
	/// <summary>
	/// Progress of one block: each finished hoe swing moves it one step, from COMPLETE to BREAK and
	/// then to DONE.
	/// </summary>
	private enum eBlockState {
		BLOCKSTATE_COMPLETE	= 0,
		BLOCKSTATE_BREAK	= 1,
		BLOCKSTATE_DONE		= 2
	}
	private eBlockState[] _nBlockState;
	private GameObject _Hoe;
	private GameObject _Diamond;
	private GameObject _Diamond_Flash;
	private GameObject _Dinosaur_All;
	private GameObject _Dinosaur_All_Flash;
	private GameObject _TotalScore;
	private GameObject _BonusText;

	private GameObject[] _Smash;
	/// <summary>
	/// One bone per possible success. Play reorders them at random, and they are used in order
	/// through _nSuccessTimes.
	/// </summary>
	private GameObject[] _Bone;
	/// <summary>
	/// One stone per possible failure, used in order through _nFailedTimes.
	/// </summary>
	private GameObject[] _Stone;

	/// <summary>
	/// Set from the start of a hoe swing until its crack or reveal is handled; TouchBlock ignores
	/// touches while it is set.
	/// </summary>
	private bool _bIsDigging;
	/// <summary>
	/// Index of the block being dug, or -1 when no dig is running.
	/// </summary>
	private int _nCurrentBlock;
	/// <summary>
	/// Counts blocks whose second swing has started, so _nPlayTimes - 1 is the zero-based index of
	/// the clear being resolved; for example, the third cleared block reads reward entry 2.
	/// </summary>
	private int _nPlayTimes;
	private int _nSuccessTimes;
	private int _nFailedTimes;

	void Start () {
		if(!_isCreate)
		{
			// When no outside caller has initialised the round, it sets itself up with these fixed
			// level, play and reward values.
			int[] aryParams = {6000, 40, 5, 1};
			Init (1, 1, aryParams, cs_BonusRewardDinosaur.TOTAL_BTN_NUM);
		}
	}
	
	/// <summary>
	/// Finds every scene child by name once and puts it in its hidden starting state.
	/// Transform.Find returns null for a missing name, so the .gameObject access throws. Init only
	/// calls this while _isCreate is false.
	/// </summary>
	public override void Create()
	{
		_isStart = false;
		HOTween.Init (true, true, true);
		_Block = new GameObject[cs_BonusRewardDinosaur.TOTAL_BTN_NUM];
		_BlockBroken = new GameObject[cs_BonusRewardDinosaur.TOTAL_BTN_NUM];
		// Block i and its cracked overlay BlockBroken i share an index, which is also the number
		// in the TouchBox collider names.
		for(int i=0; i<cs_BonusRewardDinosaur.TOTAL_BTN_NUM; i++)
		{
			_Block[i] = _middle.transform.Find("Block"+i.ToString()).gameObject;
			_BlockBroken[i] = _Block[i].transform.Find("BlockBroken"+i.ToString()).gameObject;
			_Block[i].SetActive(true);
			_BlockBroken[i].SetActive(false);
		}
		_nBlockState = new eBlockState[cs_BonusRewardDinosaur.TOTAL_BTN_NUM];
		_Hoe = _foreground.transform.Find("Hoe").gameObject;
		_BonusText = _foreground.transform.Find("BonusText").gameObject;
		_BonusText.SetActive(false);
		_Diamond = _foreground.transform.Find("Diamond").gameObject;
		_Diamond_Flash = _Diamond.transform.Find("Diamond_Flash").gameObject;
		_Diamond.SetActive(false);
		_Diamond_Flash.SetActive(false);
		_Dinosaur_All = _middle.transform.Find("Dinosaur_ALL").gameObject;
		_Dinosaur_All_Flash = _Dinosaur_All.transform.Find("Dinosaur_ALL_Flash").gameObject;
		_Dinosaur_All_Flash.SetActive(false);
		_Smash = new GameObject[MAX_SMASH_NUM];
		for(int i=0; i<_Smash.Length; i++)
		{
			_Smash[i] = _foreground.transform.Find("Smash"+i.ToString()).gameObject;
		}
		_Bone = new GameObject[cs_BonusRewardDinosaur.MAX_SUCCESS_TIMES];
		for(int i=0; i<_Bone.Length; i++)
		{
			_Bone[i] = _middle.transform.Find("Bone"+i.ToString()).gameObject;
			_Bone[i].SetActive(false);
		}
		_Stone = new GameObject[cs_BonusRewardDinosaur.MAX_FAILED_TIMES];
		for(int i=0; i<_Stone.Length; i++)
		{
			_Stone[i] = _foreground.transform.Find("Stone"+i.ToString()).gameObject;
			_Stone[i].SetActive(false);
		}
		// The _score template stays hidden; UpdateScore clones it for each per-clear score pop,
		// and the total display starts at 0.
		HideScore(_score, 10);
		_TotalScore = _foreground.transform.Find("TotalScore/Score").gameObject;
		HideScore (_TotalScore, 3);
		ShowScore (_TotalScore, 0);

		_isCreate = true;
	}

	/** game params */
	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum){

		if(!_isCreate) Create();
		Debug.Log ("Play : " + gamePlay);
		// A new reward object on every Init decides the play limit, the outcomes, the diamond and
		// the scores for the round.
		_bonusRewardDinosaur = new cs_BonusRewardDinosaur (gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init (gameLevel, gamePlay, rewardParams, maxContainerNum);
	}
	
	public override void Play()
	{
		for(int i=0; i<_nBlockState.Length; i++)
		{
			_nBlockState[i] = eBlockState.BLOCKSTATE_COMPLETE;
		}
		// Swaps each bone with a randomly chosen one so successes reveal the bones in a different
		// order each round.
		for(int i=0; i<_Bone.Length; i++)
		{
			int nRandom = Random.Range(0, _Bone.Length);
			GameObject Temp = _Bone[nRandom];
			_Bone[nRandom] = _Bone[i];
			_Bone[i] = Temp;
		}
		// Activates each bone briefly to start animation 0 on its sprites, then hides it again;
		// completeBonePlay later plays that animation in reverse.
		for(int i=0; i<_Bone.Length; i++)
		{
			_Bone[i].SetActive(true);
			for(int j=0; j<_Bone[i].transform.childCount; j++)
			{
				PackedSprite Image = (_Bone[i].transform.GetChild(j).gameObject).GetComponent<PackedSprite>();
				Image.PlayAnim(0);
			}
			_Bone[i].SetActive(false);
		}
		_bIsDigging = false;
		_nCurrentBlock = -1;
		_nPlayTimes = 0;
		_nSuccessTimes = 0;
		_nFailedTimes = 0;
		_isStart = true;
	}

	public void TouchBlock(int nIndex)
	{
		if(!_isStart) return;
		if(_bIsDigging) return;
		if(_nBlockState[nIndex] == eBlockState.BLOCKSTATE_DONE) return;
		
		// Once the play limit is reached, every further touch is ignored, including touches on
		// uncracked blocks.
		if(_nPlayTimes >= _bonusRewardDinosaur.GetPlayTimes()) return;
	
		_nCurrentBlock = nIndex;
		_bIsDigging = true;
		// Only a second swing counts as a play, so cracking a block is free and each clear uses up
		// one play.
		if(_nBlockState[nIndex] == eBlockState.BLOCKSTATE_BREAK) _nPlayTimes++;
		Vector3 Pos = _BlockBroken[nIndex].transform.position;
		// Places the hoe at a fixed offset from the block and keeps the hoe's own z, so its draw
		// depth does not change.
		Pos.x += 254;
		Pos.y -= 80;
		Pos.z = _Hoe.transform.position.z;
		_Hoe.transform.position = Pos;
		PackedSprite Sprite = _Hoe.GetComponent<PackedSprite>();
		Sprite.Hide(false);
		// The end of the swing arrives through UnityAnimCompleted for the Hoe object, which
		// continues the dig.
		_Hoe.GetComponent<Animation>().Play("Digging");
	}
	
	/** touch action */
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		switch(Param._mouseMode)
		{
		case "Drag":
			break;
		case "Down":
			// Every collider under the pointer is tried in turn, so a touch on a transparent part
			// of one block can still reach a block behind it.
			RaycastHit[] hits= Physics.RaycastAll( Camera.main.ScreenPointToRay( Input.mousePosition ) );
			foreach(RaycastHit h in hits){
				// The block index comes from the collider name after "TouchBox"; for example,
				// "TouchBox3" gives 3.
				int BoxIndex = int.Parse(h.collider.transform.name.Substring("TouchBox".Length, h.collider.transform.name.Length - "TouchBox".Length));
				// The hit point's offset from the block position is used directly as a pixel
				// offset inside the sprite frame.
				int nPixelDX = (int)(h.point.x - _Block[BoxIndex].transform.position.x);
				int nPixelDY = (int)(h.point.y - _Block[BoxIndex].transform.position.y);
				Texture2D check_texture = _Block[BoxIndex].GetComponent<Renderer>().material.mainTexture as Texture2D;
				if(check_texture.format == TextureFormat.RGBA32){
					PackedSprite psprite = _Block[BoxIndex].GetComponent<PackedSprite>();
					Rect uv_rect = psprite.DefaultFrame.uvs;
					// Converts the frame's UV rect to pixels; for example, a uv x of 0.25 on a
					// 1024-wide texture gives frame_x 256.
					int frame_x = (int)(uv_rect.x * check_texture.width);
					int frame_y = (int)(uv_rect.y * check_texture.height);
					int frame_w = (int)(uv_rect.width * check_texture.width);
					int frame_h = (int)(uv_rect.height * check_texture.height);
					Color[] vertical_flip = null;
					// GetPixels returns rows from the bottom up, so dx + dy * frame_w selects the
					// pixel at that offset; dx 10, dy 2 and frame_w 100 give index 210.
					vertical_flip = check_texture.GetPixels(frame_x, frame_y, frame_w, frame_h);
					if((nPixelDX >= 0 && nPixelDX < frame_w)
					   &&(nPixelDY >= 0 && nPixelDY < frame_h))
					{
						// A fully transparent pixel falls through to the next hit instead of
						// counting as a touch.
						if(vertical_flip[nPixelDX+nPixelDY*frame_w].a > 0.0f){
							TouchBlock(BoxIndex);
							// This break leaves the foreach rather than the switch, so at most one
							// block is dug per touch.
							break;
						}
					}
				}
				else{
					// For textures that are not RGBA32 no pixel test is done, and the box index is
					// read from the touched object passed in Param.
					GameObject Obj = Param._gameObject;
					int nSelectBoxIndex = int.Parse(Obj.name.Substring("TouchBox".Length, Obj.name.Length - "TouchBox".Length));
					TouchBlock(nSelectBoxIndex);
					break;
				}
			}
			break;
		case "Up":
			break;
		}
	}

	private IEnumerator GameAnimationPerformances()
	{							
		yield break;
	}
	
	private void AnimFinished(SpriteBase sp)
	{
	}
	
	public override void UnityAnimCompleted(GameObject GObj)
	{
		if(GObj.name == "Hoe")
		{		
			PackedSprite Sprite = _Hoe.GetComponent<PackedSprite>();
			Sprite.Hide(true);
			
			// Advances the enum by one step; a block that reaches DONE is no longer accepted by
			// TouchBlock.
			_nBlockState[_nCurrentBlock]++;
			// Random.Range with int bounds excludes the maximum, so either template 0 or template
			// 1 is chosen. The clone is named with "(Clone)" and parented to _middle, which lets
			// Reset remove it.
			GameObject Smash = (GameObject)Instantiate(_Smash[Random.Range(0,2)], _BlockBroken[_nCurrentBlock].transform.position, Quaternion.identity);
			Smash.transform.position = new Vector3(Smash.transform.position.x, 
											   Smash.transform.position.y, 
											   _Smash[0].transform.position.z);
			Smash.transform.parent = _middle.transform;	
			Sprite = Smash.GetComponent<PackedSprite>();
			Sprite.PlayAnim(0);				
			// A crack ends the dig here, so the next touch is accepted straight away.
			if(_nBlockState[_nCurrentBlock] == eBlockState.BLOCKSTATE_BREAK)
			{			
				_BlockBroken[_nCurrentBlock].SetActive(true);
				_BlockBroken[_nCurrentBlock].transform.Rotate(new Vector3(0, 0, (float)Random.Range(0, 360)));
				_bIsDigging = false;
				_nCurrentBlock = -1;
			}
			else if(_nBlockState[_nCurrentBlock] >= eBlockState.BLOCKSTATE_DONE)
			{
				_Block[_nCurrentBlock].SetActive(false);
				DoBlockDone();
			}
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);	
		} 
	}
	

	private void DoBlockDone()
	{
		// The diamond is handled first because BonePlay and StonePlay set _nCurrentBlock to -1,
		// and DiamondPlay reads it.
		if(_bonusRewardDinosaur.GetDiamondIndex() == _nPlayTimes - 1
		   && _bonusRewardDinosaur.IsHasDiamond())
		{
			DiamondPlay();
		}
		if(_bonusRewardDinosaur.IsSuccess(_nPlayTimes - 1))
		{
			BonePlay();
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
			
		}
		else
		{
			StonePlay();	
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5), false);	
			
		}
	}	

	/// <summary>
	/// Adds this clear's score to the total even when it is 0, but shows a pop only when the score
	/// is positive. It must run while _nCurrentBlock still points at the cleared block.
	/// </summary>
	private void UpdateScore()
	{
		_bonusRewardDinosaur.AddPlayerGotScore(_bonusRewardDinosaur.GetScore(_nPlayTimes - 1));
		ShowScore (_TotalScore, _bonusRewardDinosaur.GetPlayerGotScore());
		int nScore = _bonusRewardDinosaur.GetScore(_nPlayTimes - 1);
		if(nScore > 0)
		{
			var tempScore = (GameObject)Instantiate (_score);
			tempScore.transform.parent = _middle.transform;
			tempScore.transform.localScale = _score.transform.localScale;
		    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
			ShowScore (tempScore, nScore, "Pop");
			// The pop sits 20 units above the block and 10 units nearer in z.
			tempScore.transform.position = _BlockBroken[_nCurrentBlock].transform.position + new Vector3(0, 20, -10);
		}	
	}

	private void completeBonePlay(TweenEvent e)
	{
		if(e.parms == null) return;
		// The parameters are the index and play count captured when the tween was built, because
		// the live counters have moved on by the time the tween completes.
		int nSuccessTimes = int.Parse(((object[])e.parms)[0].ToString());
		int nPlayTimes = int.Parse(((object[])e.parms)[1].ToString());
		for(int i=0; i<_Bone[nSuccessTimes].transform.childCount; i++)
		{
			PackedSprite Image = (_Bone[nSuccessTimes].transform.GetChild(i).gameObject).GetComponent<PackedSprite>();
			Image.PlayAnimInReverse(0);
		}
		CheckEnd(nPlayTimes);
	}
	
	private void BonePlay()
	{	
		// The starting position is saved so the bone returns to its layout slot after the drop.
		var originPos = _Bone[_nSuccessTimes].transform.position;
		_Bone[_nSuccessTimes].SetActive(true);
		for(int i=0; i<_Bone[_nSuccessTimes].transform.childCount; i++)
		{
			_Bone[_nSuccessTimes].transform.GetChild(i).gameObject.transform.localScale = new Vector3(0.5f, 0.5f,1);
			HOTween.To( _Bone[_nSuccessTimes].transform.GetChild(i).gameObject.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.Linear));
		}
		//Bone play		
		_Bone[_nSuccessTimes].transform.position = new Vector3(_BlockBroken[_nCurrentBlock].transform.position.x, 
		                                       _BlockBroken[_nCurrentBlock].transform.position.y, 
		                                       _Bone[_nSuccessTimes].transform.position.z);
			
		// Keeps x and z and moves y to exactly -380; for example, a block at y 100 gives an offset
		// of -480.
		Vector3 MiddlePos = _Bone[_nSuccessTimes].transform.position + new Vector3(0,  -380 - _Bone[_nSuccessTimes].transform.position.y, 0);		
		
		Sequence mySequence = new Sequence(new SequenceParms()
		                                   .AutoKill(true));
		// The drop lasts distance / 150 seconds, so that 480-unit drop takes 3.2 s.
		mySequence.Append(HOTween.To(_Bone[_nSuccessTimes].transform,
		                             Vector3.Distance(MiddlePos, _Bone[_nSuccessTimes].transform.position)/150,
		                             new TweenParms().Prop("position", MiddlePos).Ease(EaseType.EaseOutBounce)));
		
		mySequence.Append(HOTween.To(_Bone[_nSuccessTimes].transform, 
		                             0.8f, 
		                             new TweenParms ().Prop("position", originPos).Ease(EaseType.EaseOutExpo).OnComplete(completeBonePlay,_nSuccessTimes, _nPlayTimes)));
		
		
		mySequence.autoKillOnComplete = true;
		mySequence.Play();
		
		// The score is updated before the counter moves and before the dig state is cleared, which
		// reopens touches.
		UpdateScore();
		_nSuccessTimes ++;
	
		_bIsDigging = false;
		_nCurrentBlock = -1;
	}

	private void completeStonePlay(TweenEvent e)
	{
		if(e.parms == null) return;
		// Only the play count is needed here; index 0 of the parameters is unused.
		int nPlayTimes = int.Parse(((object[])e.parms)[1].ToString());

		CheckEnd(nPlayTimes);
	}
	
	private void StonePlay()
	{	
		var originPos = _Stone[_nFailedTimes].transform.position;
		_Stone[_nFailedTimes].SetActive(true);
		_Stone[_nFailedTimes].transform.position = _BlockBroken[_nCurrentBlock].transform.position;
		_Stone[_nFailedTimes].transform.localScale = new Vector3(0.5f, 0.5f,1);
		// A stone scales its whole transform, while a bone scales each of its child sprites.
		HOTween.To( _Stone[_nFailedTimes].transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.Linear));
		
		Vector3 MiddlePos = _Stone[_nFailedTimes].transform.position + new Vector3(0,  -380 - _Stone[_nFailedTimes].transform.position.y, 0);		
		
		Sequence mySequence = new Sequence(new SequenceParms()
		                                   .AutoKill(true));
		mySequence.Append(HOTween.To(_Stone[_nFailedTimes].transform,
		                             Vector3.Distance(MiddlePos, _Stone[_nFailedTimes].transform.position)/150,
		                             new TweenParms().Prop("position", MiddlePos).Ease(EaseType.EaseOutBounce)));
		
		mySequence.Append(HOTween.To(_Stone[_nFailedTimes].transform, 
		                             0.8f, 
		                             new TweenParms ().Prop("position", originPos).Ease(EaseType.EaseOutExpo).OnComplete(completeStonePlay,_nFailedTimes, _nPlayTimes)));
		
		
		mySequence.autoKillOnComplete = true;
		mySequence.Play();
		
		
		UpdateScore();
		_nFailedTimes ++;
		
		_bIsDigging = false;
		_nCurrentBlock = -1;
	}

	private void completeDiamondPlay()
	{
		// Shows BonusText, which DelayEnd later bounces.
		_BonusText.SetActive(true);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);	
	}
	
	private void DiamondPlay()
	{			
		var originPos = _Diamond.transform.position;
		_Diamond.SetActive(true);
		_Diamond.transform.position = _BlockBroken[_nCurrentBlock].transform.position;
		_Diamond.transform.localScale = new Vector3(0.5f, 0.5f,1);
		HOTween.To( _Diamond.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.Linear));
		
		Vector3 MiddlePos = _Diamond.transform.position + new Vector3(0,  -380 - _Diamond.transform.position.y, 0);		
		
		Sequence mySequence = new Sequence(new SequenceParms()
		                                   .AutoKill(true));
		mySequence.Append(HOTween.To(_Diamond.transform,
		                             Vector3.Distance(MiddlePos, _Diamond.transform.position)/150,
		                             new TweenParms().Prop("position", MiddlePos).Ease(EaseType.EaseOutBounce)));
		
		mySequence.Append(HOTween.To(_Diamond.transform, 
		                             0.8f, 
		                             new TweenParms ().Prop("position", originPos).Ease(EaseType.EaseOutExpo).OnComplete(completeDiamondPlay)));
		
		
		mySequence.autoKillOnComplete = true;
		mySequence.Play();		
	}

	
	private void CheckEnd(int nPlayTimes)
	{
		// After End sets _isStart to false, late tween callbacks cannot start DelayEnd again.
		if(!_isStart) return;
		if(nPlayTimes >= _bonusRewardDinosaur.GetPlayTimes())
		{
			// Only the reveal whose captured play count reaches the limit starts the closing
			// sequence.
			StartCoroutine("DelayEnd");
		}
	}
	
	private IEnumerator DelayEnd()
	{
		var destinationPos = _BonusText.transform.position + new Vector3(0, 25, 0);
		// Moves the text up 25 units and back again with two yoyo loops of 0.3 s each.
		HOTween.To( _BonusText.transform, 0.3f, new TweenParms().Prop("position", destinationPos).Ease(EaseType.EaseOutBack).Loops(2, LoopType.YoyoInverse));			                                      
		yield return new WaitForSeconds(0.7f);
		if(_bonusRewardDinosaur.IsGetAll())
		{
			_Dinosaur_All_Flash.SetActive(true);	
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);	
			yield return new WaitForSeconds(1.2f);
		}

		if(_bonusRewardDinosaur.IsHasDiamond())
		{			
			_Diamond_Flash.SetActive(true);	
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);	
			Debug.Log(_bonusRewardDinosaur.GetPlayerGotScore() + "<---");
			// Adds half the current total using integer division; for example, 401 becomes 401 +
			// 200 = 601.
			_bonusRewardDinosaur.AddPlayerGotScore(_bonusRewardDinosaur.GetPlayerGotScore() / 2);
			Debug.Log(_bonusRewardDinosaur.GetPlayerGotScore() + "<===");
			yield return new WaitForSeconds(1.2f);
		}	
		
		ShowScore(_TotalScore, _bonusRewardDinosaur.GetPlayerGotScore());
		yield return new WaitForSeconds(0.8f);
		End();
	}
	
	public override void End()
	{		
		_bonusGame_info.SetEndInfo(_bonusRewardDinosaur.GetPlayerGotScore(), _bonusRewardDinosaur.GetLineBet());
		_bonusGame_info.visible = true;
		// Reports the collected reward, then clears _isStart so that no further touches or end
		// checks run.
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardDinosaur.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	public override void Close()
	{
		// After this the reward object is null, so Init must run again before the next Play.
		Reset ();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame (_bonusRewardDinosaur.GetPlayerNowTotalReward ());
		_bonusRewardDinosaur = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	public override void Reset()
	{
		_bonusGame_info.SetStartInfo();
		for(int i=0; i<_Block.Length; i++)
		{
			_Block[i].SetActive(true);
			_BlockBroken[i].SetActive(false);
		}
		_BonusText.SetActive(false);
		_Diamond.SetActive(false);
		_Diamond_Flash.SetActive(false);
		_Dinosaur_All_Flash.SetActive(false);
		for(int i=0; i<_Bone.Length; i++)
		{
			_Bone[i].SetActive(false);
		}
		for(int i=0; i<_Stone.Length; i++)
		{
			_Stone[i].SetActive(false);
		}
		ShowScore(_TotalScore, 0);
		
		// Walks the children backwards because clones are destroyed during the loop; the clones
		// are the smash effects and score pops.
		for (int i = _middle.transform.childCount - 1; i >= 0; i--) 
		{			
			GameObject gChild =  _middle.transform.GetChild(i).gameObject;
			if (gChild.name.EndsWith("(Clone)")) {DestroyObject(gChild);}
		}
	}

	public override void SetAutoEndScore()
	{
		// Hands the automatic end scoring to the reward object.
		_bonusRewardDinosaur.SetPlayerAutoScore ();
	}
}
