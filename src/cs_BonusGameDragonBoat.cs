/*
 * Runs a three-round tap game: Play raises three boxes and starts looping scenery tweens, and each
 * tap opens one box and starts the Process coroutine, which rolls rice balls into the water and
 * spawns fish from either side. The counts come from the reward object for each round. Fish up to
 * the rice count eat a ball, score and swim away, while any extra fish turn angry, hit the man and
 * cost one of three hearts. Most steps chain through HOTween OnComplete callbacks that pass their
 * objects in the tween's parameter array, and shared per-index position arrays link spawning,
 * eating and leaving. _isPlayAnim blocks taps until every fish is gone; losing all hearts or
 * finishing the third round calls End, and Close resets state and returns to the slot screen.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_BonusGameDragonBoat : cs_AbstractBonusGameBase
{
	/// <summary>
	/// Reactions chosen by RunEvent; Good is raised by Process and Bad by LeaveMan.
	/// </summary>
	private enum EVENT
	{
		Good = 1,
		Bad,
		End
	}
	
	private enum angryState
	{
		Angry = 1,
		Hate
	}
	
	/// <summary>
	/// playSound uses these numeric values as sound clip name suffixes, so their order must not
	/// change.
	/// </summary>
	private enum soundType
	{
		Open = 1,
		Beat,
		Sucess,
		Fail
	}
	
	/// <summary>
	/// Wraps the scoreboard object and its two anchors; Create must run before either anchor
	/// property is read, since both stay null until then.
	/// </summary>
	private class ScoreBoard
	{
		private GameObject _Gobj;
		
		private GameObject _anchorJumpScore;//跳分用錨點
		
		private GameObject _anchorTotalScore;
		
		public ScoreBoard()
		{
			
		}
		
		#region API
		
		public GameObject anchorJumpScore
		{
			get{ return _anchorJumpScore;}
		}
		
		public GameObject anchorTotalScore
		{
			get{ return _anchorTotalScore;}
		}
		
		/// <summary>
		/// Looks up both anchors by child name; Find returns null for a missing child, so the
		/// .gameObject access throws if the prefab lacks either one.
		/// </summary>
		public void Create(GameObject scoreboard)
		{	
			_Gobj = scoreboard;
						
			_anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
			_anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;
			
			Reset();
		}
		
		public void Reset()
		{
			
		}
		
		/// <summary>
		/// Moves only the jump-score anchor, so later pop-up scores spawn at the new spot; Reset
		/// uses (170,-150,-10) and the final win uses (1040,-680,-10).
		/// </summary>
		public void SetJumpScoreboard(Vector3 pos)
		{
			_anchorJumpScore.transform.localPosition = pos;
		}
		#endregion
	}
	
	GameObject	_wave,
		_boat,
		_riceBall,
		_player,
		_ripple,
		_bubble,
		_fish,
		_fishtail,
		_man,
		_signHappy,
		_signSad,
		_fishAngrySymbol,
		_ghost,
		_flash,
		_lightBall,
		_totalScore,
		_arm,
		_tips,
		_message,
		
		_goGhost,
		_goFlash,
		_goBubble,
		_goMessage,
		
		music;
	
	/// <summary>
	/// Three hearts, RedHeart0 to RedHeart2; heart i stays visible while i &lt;= _manLife.
	/// </summary>
	GameObject[] _allHeart;
	
	ScoreBoard _scoreBoard;
	
	/// <summary>
	/// Zero-based round index, 0 to 2, used as the _goBox slot and as the round passed to the
	/// reward object; Process increments it after each round.
	/// </summary>
	int _rounds;
	/// <summary>
	/// Per-round counts set in Process through SetRiceOrFish and read by RiceBallRolling and
	/// CreateFishs; each is 0, 2, 3 or 5, matching at most the five fish rows.
	/// </summary>
	int fishs, getRiceBalls;
	int totalScore;
	/// <summary>
	/// Next index into the reward's score list; every eaten fish and every final bonus uses up one
	/// entry, in order.
	/// </summary>
	int _getScoreTimes;
	
	const float _fishLeavePosX = -800;
	
	/// <summary>
	/// Spawn point of every rice ball before it rolls to its row.
	/// </summary>
	Vector3 _riceBallPos = new Vector3(-170, 300, -1);
	/// <summary>
	/// Attack targets near the man for angry fish, indexed by the angry fish's order within a
	/// round; the right-hand set serves fish from direction 0.
	/// </summary>
	Vector3[] _manPosRight = {new Vector3(45 , -230, 0), new Vector3(105, -280, 0), new Vector3(130 , -295, 0)};
	Vector3[] _manPosLeft = {new Vector3(-175 , -226, 0), new Vector3(-135, -300, 0), new Vector3(-35 , -350, 0)};
	Vector3[] _boxStartPos = {new Vector3(350,100,0), new Vector3(230,100,0), new Vector3(110,100,0)};
	Vector3 _symbolPos = new Vector3(-80,315,0);
	
	float _startPosX = 720;
	/// <summary>
	/// Row heights per fish index; index i also picks _allPos[i], so fish i and rice ball i meet at
	/// (_allPos[i], _startPosY[i]).
	/// </summary>
	float[] _startPosY = {50, 0, -50, -100, -150};
	float _startPosZ = -25;
	
	float[] _allPos = {-170, -210, -250, -290, -330};
	/// <summary>
	/// Path points per fish index, rewritten by CreateFishs each round and read later by the tween
	/// callbacks through the fish index.
	/// </summary>
	Vector3[] _startPos = new Vector3[5];
	Vector3[] _firstPos = new Vector3[5];
	Vector3[] _secondPos = new Vector3[5];
	Vector3[] _endPos = new Vector3[5];
	GameObject[] _box = new GameObject[3];
	/// <summary>
	/// Live fish of the current round; Process polls these until every slot compares equal to null,
	/// which Unity reports once a GameObject is destroyed.
	/// </summary>
	GameObject[] _goFish = new GameObject[5];
	GameObject[] _goBox = new GameObject[3];
	GameObject[] _goFallingRaceBall = new GameObject[5];
	
	PackedSprite _playerSprite;
	PackedSprite _manSprite;

	/// <summary>
	/// Hits left before the man is lost: it starts at 2 and each angry hit subtracts one. The game
	/// ends once it drops below 0, so the third hit loses.
	/// </summary>
	int _manLife = 2;
	
	/// <summary>
	/// True from a tap until Process finishes its round, which blocks further taps in the meantime.
	/// </summary>
	bool _isPlayAnim;
	bool _isPlay;
	
	cs_BonusRewardDragonBoat _bonusRewardDragonBoat;

	/// <summary>
	/// Lets the scene run on its own: if nothing has called Create yet, it initialises with fixed
	/// parameters.
	/// </summary>
	void Start()
	{
		if(!_isCreate)
		{
			int[] testItem = {480, 1, 5000, 30};
			Init(1, 6, testItem, 30);
		}
	}
				
	public override void Create()
	{
		HOTween.Init( true, true, true );
		HideScore(_score, 10);
		
		//Find Object
		_wave = _foreground.transform.Find("Wave").gameObject;
		_ripple = _foreground.transform.Find("Ripple").gameObject;
		_riceBall = _foreground.transform.Find("RiceBall").gameObject;
		_bubble = _foreground.transform.Find("Bubble").gameObject;
		_tips = _foreground.transform.Find("Tips").gameObject;
		_message = _foreground.transform.Find("Message").gameObject;
		_boat = _middle.transform.Find("Boat").gameObject;
		_arm = _middle.transform.Find("ManArm").gameObject;
		_fish = _middle.transform.Find("Fish").gameObject;
		_fishtail = _middle.transform.Find("Tail").gameObject;
		_man = _middle.transform.Find("Man").gameObject;
		_signHappy = _middle.transform.Find("SignHappy").gameObject;
		_signSad = _middle.transform.Find("SignSad").gameObject;
		_fishAngrySymbol = _middle.transform.Find("Angry").gameObject;
		_ghost = _middle.transform.Find("Ghost").gameObject;
		_flash = _middle.transform.Find("Flash").gameObject;
		_lightBall = _middle.transform.Find("LightBall").gameObject;
		// The girl sprite on the boat; animation 1 plays while a box is being opened and 0
		// otherwise.
		_playerSprite = _middle.transform.Find("Boat/Girl").GetComponent("PackedSprite") as PackedSprite;
		_manSprite = _middle.transform.Find("Man").GetComponent("PackedSprite") as PackedSprite;
		_allHeart = new GameObject[3];
		
		for(int i=0;i<_allHeart.Length;i++)
			_allHeart[i] = _foreground.transform.Find("RedHeart"+ i).gameObject;
		
		for(int i=0;i<_box.Length;i++)
		{
			// Boxes start at _boxStartPos and Play raises each one by 135 units; Reset puts them
			// back here before the next game.
			_box[i] = _middle.transform.Find("Boat/DragonBoat_box"+ i).gameObject;
			_box[i].transform.localPosition = _boxStartPos[i];
		}
		
		_scoreBoard = new ScoreBoard();
		_scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);
		
		// A clone of the score template under the total anchor holds the running total; pop-up
		// scores are separate clones made in showScore2.
		_totalScore = Object.Instantiate(_score)as GameObject;
		_totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
		_totalScore.transform.localPosition = Vector3.zero;
		_totalScore.transform.localScale = Vector3.one;
		ShowScore(_totalScore, 0);
		
		_isCreate = true;
	}
		
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if(!_isCreate)
			Create();
		
		// A new reward object per Init supplies the per-round rice and fish counts, score points
		// and life points; Close sets it to null, so Init must run again before another game.
		_bonusRewardDragonBoat = new cs_BonusRewardDragonBoat(gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	public override void Play()
	{
		// The bubble is a child of the man and is destroyed when the ghost appears.
		_goBubble = CreateObject(_bubble, Vector3.up * 120 + Vector3.right * 60, _man);
		
		for(int i=0;i<_box.Length;i++)
			BoxAnimation(_box[i]);
		
		WaveAnimation();
		BoatAnimation();
		ManArmAnimation();
		
		for(int i=0;i<_allHeart.Length;i++)
			HeartAnimation(_allHeart[i]);
		
		_tips.gameObject.SetActive(true);
		_isStart = true;
		_isPlay = true;
	}
	
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		// Reacts only to a press, only between rounds and only while playing, so no box can be
		// opened while the previous round's fish are still moving.
		if(Param._mouseMode.Equals("Down") && !_isPlayAnim && _isPlay)
		{
			_tips.gameObject.SetActive(false);
			_isPlayAnim = true;
			playSound(soundType.Open);
			_goBox[_rounds] = Param._gameObject;
			OpenBoxAnimation(_goBox[_rounds].transform.Find("DragonBoatBoxTop").gameObject);
			RiceBallsAnimation(Param._gameObject.transform.Find("RiceBalls").gameObject, _bonusRewardDragonBoat.GetRiceBallByRound(_rounds));
			DisappearBox(_goBox[_rounds].transform.Find("DragonBoatBoxDown").gameObject);
			DisappearBox(_goBox[_rounds].transform.Find("RiceBalls").gameObject);
			// Disabling the collider stops the box from being tapped again, and CloseBoxAnimation
			// uses this disabled state to find the boxes that were opened.
			Param._gameObject.GetComponent<BoxCollider>().enabled = false;
			
			// Starts the round by name, passing the box as its single argument.
			StartCoroutine("Process", Param._gameObject);
		}
	}
	
	public override void Reset()
	{
		_getScoreTimes = 0;
		totalScore = 0;
		_rounds = 0;
		_manLife = 2;
		
		// CloseBoxAnimation restores only the opened boxes, then all three move back to their
		// lowered start positions.
		for(int i=0;i<_box.Length;i++)
		{
			CloseBoxAnimation(_box[i]);
			_box[i].transform.localPosition = _boxStartPos[i];
		}
		
		for(int i=0;i<_allHeart.Length;i++)
			_allHeart[i].SetActive(true);
			
		_manSprite.PlayAnim(0);
		
		ShowScore(_totalScore, 0);		
		_bonusGame_info.SetStartInfo();
		_isPlayAnim = false;
		
		_scoreBoard.SetJumpScoreboard(new Vector3(170, -150, -10));
	}
	
	public override void End()
	{
		// Stops every running tween first, which halts the looping scenery and any fish or ghost
		// still moving before the result is shown.
		HOTween.Kill();
		_bonusGame_info.SetEndInfo(_bonusRewardDragonBoat.GetPlayerGotScore(), _bonusRewardDragonBoat.GetLineBet());
		_bonusGame_info.visible = true;
		// The collect message uses the total held by the reward object, which includes every score
		// added through AddPlayerGotScore.
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardDragonBoat.GetPlayerNowTotalReward());
		
		_isStart = false;
		_isPlay = false;
		_tips.gameObject.SetActive(false);
		
		StartCoroutine("CheckSkipEnd");
	}
		
	public override void Close()
	{
		// Reset runs first, and the leave message reads the reward object before it is cleared.
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardDragonBoat.GetPlayerNowTotalReward());
		_bonusRewardDragonBoat = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	
	public override void SetAutoEndScore()
	{
		_bonusRewardDragonBoat.SetPlayerAutoScore();
	}
	
	
	private void BoxAnimation(GameObject box)
	{
		TweenParms Tp = new TweenParms();
		// The target is relative to the current position, so a second call without Reset would
		// raise a box 270 units in all.
		Tp.Prop("localPosition", box.transform.localPosition + Vector3.up * 135);
		HOTween.To(box.transform, 0.5f, Tp);
	}
	
	private void CloseBoxAnimation(GameObject box)
	{
		GameObject box_Top = box.transform.Find("DragonBoatBoxTop").gameObject;
		GameObject box_RiceBalls = box.transform.Find("RiceBalls").gameObject;
		GameObject box_Down = box.transform.Find("DragonBoatBoxDown").gameObject;
		float box_TopPosY = box_Top.transform.localPosition.y;

		// Halving the lid's y undoes the doubling in OpenBoxAnimation, e.g. 40 back to 20, with x
		// and z set to 0. Colours return to opaque white and the rice balls go back to the -30
		// start that RiceBallsAnimation uses.
		if(box.GetComponent<BoxCollider>().enabled == false)
		{
			box_Top.transform.localPosition = new Vector3(0, box_TopPosY / 2, 0);
			box.GetComponent<BoxCollider>().enabled = true;
			
			PackedSprite box_TopSprite = box_Top.GetComponent("PackedSprite") as PackedSprite;
			box_TopSprite.Color = new Color(1f,1f,1f,1f);
			PackedSprite box_RiceBallsSprite =box_RiceBalls.GetComponent("PackedSprite") as PackedSprite;
			box_RiceBallsSprite.Color = new Color(1f,1f,1f,1f);
			PackedSprite box_DownSprite =box_Down.GetComponent("PackedSprite") as PackedSprite;
			box_DownSprite.Color = new Color(1f,1f,1f,1f);
			box_RiceBalls.transform.localPosition = new Vector3(0, -30, 1);
		}
	}
	
	private IEnumerator Process(GameObject targetGObj)
	{
		_playerSprite.PlayAnim(1);
		// The first second gives the girl's throw animation time to play before the rice appears.
		yield return new WaitForSeconds(1f);
		
		// Both counts map the reward's value for this round as 1→2, 2→3 and 3→5.
		getRiceBalls = SetRiceOrFish(_bonusRewardDragonBoat.GetRiceBallByRound(_rounds));
		fishs = SetRiceOrFish(_bonusRewardDragonBoat.GetFishByRound(_rounds));
		RiceBallRolling();
		
		yield return new WaitForSeconds(.5f);
		
		// A ripple plays at the rice balls' spawn x, 150 units lower.
		GameObject goRipple = CreateObject(_ripple, new Vector3(_riceBallPos.x, 150f, _riceBallPos.z), _foreground);
		PackedSprite rippleSprite =goRipple.GetComponent("PackedSprite") as PackedSprite;
		rippleSprite.PlayAnim(0,0);
		
		// Fish spawn half a second after the rice starts rolling, so normal fish reach their rice
		// 1.8 to 2.3 seconds after rolling began, close to the 2.0 to 2.4 seconds the balls take.
		CreateFishs(getRiceBalls, fishs);
		
		_playerSprite.PlayAnim(0);
	
		yield return new WaitForSeconds(2f);
		
		// The happy reaction plays only when no angry fish were spawned this round.
		if(getRiceBalls >= fishs)
		RunEvent(EVENT.Good);
		
		yield return new WaitForSeconds(1f);
		// Polls every 0.1 s until each of the five fish slots reads null; the loop moves past a
		// slot only once its fish is destroyed at the end of its exit tween.
		int fishCount = 0;
		while(fishCount<_goFish.Length)
		{
			if(_goFish[fishCount] != null)
			{
				yield return new WaitForSeconds(.1f);
			}
			else 
			{
				fishCount++;
			}
		}
		// Below zero means the third hit landed: the fail sound plays and End shows the result.
		// End does not leave the coroutine, so the steps below still run.
		if(_manLife>=0)
		{
			_playerSprite.PlayAnim(0);
			_manSprite.PlayAnim(0);
		}
		else if(_manLife < 0)
		{
			playSound(soundType.Fail);
			End();
		}
		
		// Surviving round index 2 wins: the jump anchor moves, the ghost sequence starts and each
		// life point pays one more score entry 0.3 s apart. For example, 2 life points use two
		// entries and take 0.6 s before the 3 s pause and End.
		if(_rounds == 2 && _manLife>=0)
		{
			_scoreBoard.SetJumpScoreboard(new Vector3(1040, -680, -10));
			_manSprite.PlayAnim("Serene", 10);
			playSound(soundType.Sucess);
			GhostComeOut();
			int _lifePoint =_bonusRewardDragonBoat.GetLifePoint();
			if(_lifePoint>0)
			{
				for(int i=0;i<_lifePoint;i++)
				{
					ShowScoreOnBonus(_bonusRewardDragonBoat.GetRealScorePoint(_getScoreTimes));
					_getScoreTimes++;
					yield return new WaitForSeconds(.3f);
				}
			}
			yield return new WaitForSeconds(3f);
			End();
		}
		
		// Removes any rice ball still present, such as the extras that no fish ate.
		for(int i=0;i<5;i++)
		{
			if(_goFallingRaceBall[i] != null)
				EffectFinish(_goFallingRaceBall[i]);
		}
		
		// Unlocking and advancing the round come last, so the next tap records into the next
		// _goBox slot.
		_isPlayAnim = false;
		_rounds++;
		
		if(_rounds < 3 && _manLife >= 0)
			_tips.gameObject.SetActive(true);
	}
	
	private void ManArmAnimation()
	{
		TweenParms Tp = new TweenParms();
		// The arm loops forever between its current scale and (1, 0.95, 1).
		Tp.Prop("localScale", new Vector3(1,0.95f,1));
		Tp.Loops(-1, LoopType.Yoyo);//設定動畫為反轉over
		HOTween.To(_arm.transform, 0.5f, Tp);	
	}
	
	private void WaveAnimation()
	{
		TweenParms Tp = new TweenParms();
		// The target is an absolute local position, so the wave swings between its scene position
		// and (100,20,0) for as long as tweens run.
		Tp.Prop("localPosition", new Vector3(100,20,0));
		Tp.Loops(-1, LoopType.YoyoInverse);//設定動畫為小的變大，再變小 (*OK)
		HOTween.To(_wave.transform, 1.8f, Tp);
	}
	
	private void BoatAnimation()
	{
		TweenParms Tp = new TweenParms();
		Tp.Prop("localPosition", new Vector3(0,10,0));
		Tp.Loops(-1, LoopType.YoyoInverse);//設定動畫為小的變大，再變小 (*OK)
		HOTween.To(_boat.transform, 1f, Tp);
	}
	
	private void HeartAnimation(GameObject Heart)
	{
		TweenParms Tp = new TweenParms();
		Tp.Prop("localScale", new Vector3(0.8f, 0.8f, 1));
		Tp.Loops(-1, LoopType.YoyoInverse);//設定動畫為1→ 0.8→1
		HOTween.To(Heart.transform, 0.5f, Tp);	
	}

	private void RiceBallAnimation(GameObject RiceBall , float posX , float poxY, int index)
	{
		TweenParms Tp = new TweenParms();
		Tp.Prop ("localPosition", new Vector3(posX, poxY, _riceBallPos.z));
		Tp.OnComplete(EffectFinish, RiceBall);
		// Ball i lands after 2 + 0.1·i seconds, e.g. 2.3 s for i = 3, and is destroyed on arrival
		// unless FishGoOut already removed it.
		HOTween.To(RiceBall.transform, 2+index*0.1f, Tp);
	}

	private void RiceBallWithoutEatlAnimation(GameObject RiceBall , float posX , float poxY, int index)
	{
		TweenParms Tp = new TweenParms();
		Tp.Prop ("localPosition", new Vector3(posX, poxY, _riceBallPos.z));
		Tp.OnComplete(EffectFinish, RiceBall);
		// Uneaten balls sink much more slowly, over 7 + 0.1·i seconds, and Process destroys any
		// still present when the round ends.
		HOTween.To(RiceBall.transform, 7+index*0.1f, Tp);
	}
	
	private void OpenBoxAnimation(GameObject box)
	{
		TweenParms TpPosTop = new TweenParms();
		TweenParms TpAlpha = new TweenParms();
		float boxPos_Y = box.transform.localPosition.y;
		PackedSprite boxSprite = box.GetComponent("PackedSprite") as PackedSprite;
		
		// Doubles the lid's local y over 1 s, which CloseBoxAnimation undoes by halving, while the
		// lid fades to transparent over the second half.
		TpPosTop.Prop("localPosition", new Vector3(0, boxPos_Y *2 , 0));
		
		TpAlpha.Prop("Color",  new Color(0f, 0f, 0f, 0f));
		TpAlpha.Delay(0.5f);
		
		HOTween.To(box.transform, 1, TpPosTop);
		HOTween.To(boxSprite, 0.5f, TpAlpha);	
	}

	private void DisappearBox(GameObject box)
	{
		PackedSprite box_Sprite = box.GetComponent("PackedSprite") as PackedSprite;
		TweenParms Tp = new TweenParms();
	
		Tp.Prop("Color", new Color(0f, 0f, 0f, 0f));
		// The 1 s delay lets the lid and rice balls show before the base and the rice fade.
		Tp.Delay(1f);
		
		HOTween.To(box_Sprite, 0.5f, Tp);	
	}

	
	private void RiceBallsAnimation(GameObject riceBall, int result)
	{
		PackedSprite riceBallSprite = riceBall.GetComponent("PackedSprite") as PackedSprite;
		
		// Round results 1 to 3 pick frame columns 0 to 2; any other value leaves the sprite's
		// current frame.
		switch(result)
		{
			case 1:
				riceBallSprite.SetFrame(0,0);//int row ,int col
				break;
			case 2:
				riceBallSprite.SetFrame(0,1);//int row ,int col
				break;
			case 3:
				riceBallSprite.SetFrame(0,2);//int row ,int col
				break;
		}
		
		riceBall.transform.localPosition=new Vector3(0,-30,1);
		HOTween.To(riceBall.transform, 1, "localPosition" , new Vector3(0,30,1));
	}

	private void FishAnimation(GameObject fish, Vector3 endPos, int index, int direction)
	{
		TweenParms Tp = new TweenParms();
		Tp.Prop ("localPosition", endPos);
		// A random start delay of up to 0.5 s staggers the fish.
		Tp.Delay(Random.Range(0f, 0.5f));
		// The fish, its index and its direction travel in the tween's parameters, and FishEat
		// reads them back in that order.
		Tp.OnComplete(FishEat, fish, index, direction);
		HOTween.To(fish.transform, 0.3f, Tp);
	}
	
	private void FishEat(TweenEvent data)
	{
		GameObject fish = (GameObject)((object[])data.parms)[0];
		PackedSprite fishSprite = fish.GetComponent("PackedSprite") as PackedSprite;
		fishSprite.PlayAnim(1);
		int fishIndex=(int)((object[])data.parms)[1];
		int _dir=(int)((object[])data.parms)[2];
		
		TweenParms Tp = new TweenParms();
		// Swims to its rice ball's landing point, using the index that CreateFishs wrote this
		// round.
		Tp .Prop ("localPosition", _secondPos[fishIndex]);
		Tp.OnComplete(LightBallAnimation , fish, fishIndex , _dir );
		HOTween.To(fish.transform, 1f, Tp);
	}

	public void LightBallAnimation(TweenEvent data)
	{
		//TweenEvent 是 HOTween的產物  不用理她
		GameObject fish = (GameObject)((object[])data.parms)[0];
		PackedSprite fishSprite = fish.GetComponent("PackedSprite") as PackedSprite;
		int index=(int)((object[])data.parms)[1];
		int _dir=(int)((object[])data.parms)[2];
		
		fishSprite.PlayAnim(0);
	
		GameObject _lightball = CreateObject(_lightBall, new Vector3(-40, 0, -5), fish);
		// Fish from the left are rotated 180° around y, so the light ball gets a different depth
		// and rotation.
		if(_dir != 0)
		{
			_lightball.transform.localPosition=new Vector3(-40, 0, 1);
			_lightball.transform.localRotation = Quaternion.Euler(-40 ,180 , -5);
		}
		
		TweenParms Tp = new TweenParms();
		Tp.Prop("localScale", new Vector3(2, 2, 1));
		Tp.OnComplete(EffectFinish, _lightball);
		HOTween.To(_lightball.transform, 0.5f, Tp);
		
		// Scoring and leaving start as soon as the eat animation ends, not after the light ball
		// finishes.
		FishGoOut(fish, index);
	}
		
	private void FishGoOut(GameObject fish, int index)
	{
		// Each eaten fish pays the next score entry, then its rice ball is destroyed.
		ShowScoreOnTime();
		EffectFinish(_goFallingRaceBall[index]);
		
		TweenParms Tp = new TweenParms();
		Tp.Delay(Random.Range(0f, 1f));
		// Exits 500 units left of the meeting point for fish from the right, or 1000 right of it
		// for fish from the left. The fish is destroyed on arrival, which frees its _goFish slot
		// for Process.
		Tp.Prop("localPosition", _endPos[index]);
		Tp.OnComplete(EffectFinish, fish);
		HOTween.To(fish.transform, 1f, Tp);
	}
	
	private void AngryFishAnimation(GameObject fish, Vector3 endPos, int iPos, int direction)
	{
		TweenParms Tp = new TweenParms();
		Tp.Prop ("localPosition", endPos);
		// iPos is the angry fish's order, not its row; BeatMan uses it to pick the man position.
		Tp.OnComplete(BeatMan, fish, iPos, direction);
		HOTween.To(fish.transform, 1, Tp);
	}
	
	private void BeatMan(TweenEvent data)
	{	
		GameObject fish = (GameObject)((object[])data.parms)[0];
		int fishIndex=(int)((object[])data.parms)[1];//魚的位置陣列index
		int _dir=(int)((object[])data.parms)[2];//方向L or R
		PackedSprite fishSprite = fish.GetComponent("PackedSprite") as PackedSprite;
		fishSprite.PlayAnim(3);
		 
		GameObject _symbol;
		TweenParms Tp = new TweenParms();
		
		// Direction 0 fish came from the right, so they use the right-hand man positions.
		if(_dir == 0)
		{
			Tp.Prop("localPosition", _manPosRight[fishIndex]);
			_symbol = CreateObject(_fishAngrySymbol, new Vector3(-30, 40, -1), fish);
		}
		else 
		{
			Tp.Prop("localPosition", _manPosLeft[fishIndex]);
			_symbol = CreateObject(_fishAngrySymbol, new Vector3(-30, 40, 1), fish);
		}
		Tp.Delay(1.5f);
		Tp.OnComplete(LeaveMan, fish, _dir);

		AngrySymbolAnimation(_symbol, angryState.Angry);
		HOTween.To(fish.transform, 1f, Tp);
		
		// The life is taken when the fish starts its attack; the hearts update only later, in
		// LeaveMan.
		_manLife--;
	}
	
	private void LeaveMan(TweenEvent data)
	{
		RunEvent(EVENT.Bad);
		// Hides hearts after the 1.5 s wait and 1 s charge, by which time BeatMan has already
		// lowered _manLife.
		CheckManLife();		
		playSound(soundType.Beat);

		GameObject fish = (GameObject)((object[])data.parms)[0];
		int _dir=(int)((object[])data.parms)[1];
		PackedSprite fishSprite = fish.GetComponent("PackedSprite") as PackedSprite;
		fishSprite.PlayAnim(4);
		
		TweenParms Tp = new TweenParms();	
		// Swims 1000 units back toward the side the fish came from.
		if(_dir == 0)
		{
			Tp.Prop("localPosition", new Vector3 (fish.transform.localPosition.x - 1000, fish.transform.localPosition.y, fish.transform.localPosition.z));
		}
		else
		{
			Tp.Prop("localPosition",  new Vector3 (fish.transform.localPosition.x + 1000, fish.transform.localPosition.y, fish.transform.localPosition.z));
		}
		Tp.Delay(Random.Range(0f, 1f));
		Tp.OnComplete(EffectFinish, fish);
		
		// The symbol is found by the name that CreateObject copied from the source object.
		AngrySymbolAnimation(fish.transform.Find("Angry").gameObject, angryState.Hate);
		HOTween.To(fish.transform, 2f, Tp);
	}
	
	private void AngrySymbolAnimation(GameObject symbol, angryState status)
	{
		// Angry pulses the symbol's scale and Hate rocks it about z; both loop with no end count.
		TweenParms Tp = new TweenParms();
		
		switch(status)//Angry
		{
			case angryState.Angry:
				Tp.Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f));
				Tp.Loops(-1, LoopType.YoyoInverse);//設定動畫為小的變大，再變小 (*OK)
				break;
			case angryState.Hate:
				Tp.Prop("localRotation", new Vector3(0f, 0f, 30f));
				Tp.Loops(-1, LoopType.Yoyo);//設定動畫為反轉over (*OK)
				break;
			default:
				break;
		}
		
		HOTween.To(symbol.transform, 0.5f, Tp);
	}

	private void CheckManLife()
	{
		for(int i=0;i<_allHeart.Length;i++)
		{
			// Hides heart i when i > _manLife, e.g. _manLife 1 hides heart 2 and -1 hides all
			// three.
			if(i>_manLife)
				_allHeart[i].SetActive(false);
		}
	}	

	private void FishTailAnimation(GameObject tail, int direction)
	{
		TweenParms Tp = new TweenParms();
		// The tail wags between its set rotation and this target, which differs by side because
		// fish from the left are mirrored.
		if(direction == 0)
		{ 
			Tp.Prop ("localRotation", Quaternion.Euler(0, -40, 0));
		}
		else
		{
			Tp.Prop ("localRotation", Quaternion.Euler(0f, 220f, 0f));
		}
		Tp.Loops(-1, LoopType.YoyoInverse);
		HOTween.To(tail.transform, 0.3f, Tp);	
	}
	
	/// <summary>
	/// Clones a template under a parent and places it at posTmp in the parent's space. The clone
	/// keeps the template's name, which LeaveMan relies on to find the angry symbol.
	/// </summary>
	private GameObject CreateObject (GameObject _go, Vector3 posTmp, GameObject _goParent)
	{
		GameObject _goTmp = null;
		
		// create Prefab
		_goTmp = (GameObject)Object.Instantiate (_go, posTmp, Quaternion.identity);
		// set name
		_goTmp.name = _go.name;
		// add to Parent
		_goTmp.transform.parent = _goParent.transform;
		// set local position
		_goTmp.transform.localPosition = posTmp;
		// set local scale
		_goTmp.transform.localScale = Vector3.one;
		// set local rotation
		_goTmp.transform.localRotation = Quaternion.Euler(0,0,0);
		
		return _goTmp;
	}
	
	private void EffectFinish(TweenEvent data)
	{
		// Callback form: the object to destroy is the first tween parameter.
		GameObject _goEx = (GameObject)((object[])data.parms)[0];
		Destroy(_goEx);
	}
			
	private void EffectFinish(GameObject _goEx)
	{
		Destroy(_goEx);
	}
	
	private int SetRiceOrFish(int index)
	{
		// Maps a round result of 1, 2 or 3 to 2, 3 or 5 objects; any other value gives 0.
		switch(index)
		{
			case 1:
				return 2;
			case 2:
				return 3;
			case 3:
				return 5;
		}
		return 0;
	}
			
	private void RiceBallRolling()
	{
		for(int i=0 ; i<getRiceBalls ; i++)
		{
			_goFallingRaceBall[i] = CreateObject(_riceBall, _riceBallPos, _foreground);
			
			// The first fishs balls go to the meeting rows and are eaten, and the rest sink. For
			// example, 5 rice and 3 fish send balls 3 and 4 down to y -550 and -600.
			if(i+1<=fishs)
			{
			RiceBallAnimation(_goFallingRaceBall[i], _allPos[i], _startPosY[i], i);
			}
			else
			{
			RiceBallWithoutEatlAnimation(_goFallingRaceBall[i], _allPos[i], -400-50*i, i);
			}
		}
	}
	
	private GameObject NormalFish(int direction, int index)
	{
		//Fish
		GameObject fish = CreateObject(_fish, _startPos[index], _middle);
		//Fish Tail
		GameObject tail = CreateObject(_fishtail, new Vector3(90,0,0), fish);
		PackedSprite tailSprite = tail.GetComponent("PackedSprite") as PackedSprite;
		
		// Direction 1 fish start on the left and are mirrored around y, and the tail's winding
		// order is switched along with the mirror.
		if(direction != 0)
		{
			fish.transform.localRotation = Quaternion.Euler(0, 180, 0);
			tail.transform.localRotation = Quaternion.Euler(0, 180, 0);
			tailSprite.SetWindingOrder(SpriteRoot.WINDING_ORDER.CCW);
		}
		
		FishAnimation(fish, _firstPos[index], index, direction);
		FishTailAnimation(tail, direction);
		
		return fish;
	}
	
	private GameObject AngryFish(Vector3 startPos, int iPos, int direction)
	{
		GameObject fish = CreateObject(_fish, startPos, _middle);
		PackedSprite fishSprite = fish.GetComponent("PackedSprite") as PackedSprite;
		fishSprite.PlayAnim(2);
		GameObject tail = CreateObject(_fishtail, new Vector3(90,0,0), fish);
		PackedSprite tailSprite = tail.GetComponent("PackedSprite") as PackedSprite;
		
		if(direction != 0) //Left
		{	
			fish.transform.localRotation = Quaternion.Euler(0, 180, 0);
			tail.transform.localRotation = Quaternion.Euler(0, 180, 0);
			tailSprite.SetWindingOrder(SpriteRoot.WINDING_ORDER.CCW);//Right
			// Angry fish first swim 300 units inward from their side, then BeatMan takes over.
			AngryFishAnimation(fish, new Vector3 (fish.transform.localPosition.x + 300, fish.transform.localPosition.y, fish.transform.localPosition.z), iPos, direction);
		}
		else //Right
		{			
			AngryFishAnimation(fish, new Vector3 (fish.transform.localPosition.x - 300, fish.transform.localPosition.y, fish.transform.localPosition.z), iPos, direction);
		}
		
		FishTailAnimation(tail, direction);
		return fish;
	}
		
	private void CreateFishs(int rice, int fish)
	{
		int angryfish = 0;
		
		for(int i=0 ; i<fish ; i++)
		{
			// Each fish picks a side at random: 0 spawns at x 720 on the right, 1 at x -720 on the
			// left, and the first stop is 200 units inward from there.
			int a = Random.Range(0, 2);
			
			if(a == 0)
			{
				_startPos[i] = new Vector3(_startPosX, _startPosY[i], _startPosZ);
				_firstPos[i] = new Vector3(_startPosX - 200, _startPosY[i], _startPosZ);
				_secondPos[i] = new Vector3(_allPos[i], _startPosY[i], _startPosZ);
				_endPos[i] = new Vector3(_allPos[i] - 500, _startPosY[i], _startPosZ);
			}
			else if(a == 1)
			{
				_startPos[i] = new Vector3(-1 * _startPosX, _startPosY[i], _startPosZ);
				_firstPos[i] = new Vector3(-1 * _startPosX + 200, _startPosY[i], _startPosZ);
				_secondPos[i] = new Vector3(_allPos[i], _startPosY[i], _startPosZ);
				_endPos[i] = new Vector3(_allPos[i] + 1000, _startPosY[i], _startPosZ);
			}
			
			// Fish beyond the rice count get no ball and turn angry; when both counts are 2, 3 or
			// 5 this is at most 5 − 2 = 3 fish, one per man position.
			if(i >= rice)
			{
				_goFish[i] = AngryFish(_startPos[i], angryfish, a);
				angryfish++;
			}
			else
			{
				_goFish[i] = NormalFish(a, i);
			}
		}
	}
	
	private void RunEvent(EVENT eventype)
	{	
		switch (eventype)
		{
			case EVENT.Good:
				_playerSprite.PlayAnim("Happy");
				_manSprite.PlayAnim("Serene");
				GameObject sign = CreateObject(_signHappy, _symbolPos, _middle);
				SymbolAnimation(sign);
				break;
			// Runs once per angry hit from LeaveMan, so a round with two angry fish shows two sad
			// signs.
			case EVENT.Bad:
				_playerSprite.PlayAnim("Idle");
				sign = CreateObject(_signSad, _symbolPos, _middle);
				SymbolAnimation(sign);
				_manSprite.PlayAnim(1);
				break;
			case EVENT.End:
				_playerSprite.PlayAnim("Idle");
				_manSprite.PlayAnim(2);
				GhostComeOut();
				playSound(soundType.Fail);
				break;
		}
	}
	
	private void SymbolAnimation(GameObject symbol)
	{	
		TweenParms Tp = new TweenParms();
		// Grows the sign to 8x while moving it 100 units left over 1.5 s, then destroys it.
		Tp.Prop("localScale", new Vector3(8, 8, 1));
		Tp.Prop("localPosition", new Vector3(symbol.transform.localPosition.x-100, symbol.transform.localPosition.y, symbol.transform.localPosition.z));
		Tp.OnComplete(EffectFinish, symbol);
		HOTween.To(symbol.transform, 1.5f, Tp);
	}
	
	private void GhostComeOut()
	{
		// The bubble over the man is removed as the ghost rises from below him.
		EffectFinish(_goBubble);
		_goGhost = CreateObject(_ghost, new Vector3(-10, -300, -25), _middle);
		TweenParms Tp = new TweenParms();
		Tp.Prop("localScale", new Vector3(8, 8, 1));
		Tp.OnComplete(GhostMove, _goGhost);
		HOTween.To(_goGhost.transform, 1.5f, Tp);
	}
	
	private void GhostMove(TweenEvent data)
	{
		_goMessage = CreateObject(_message, new Vector3(135, 20, -25), _middle);
	
		GameObject goGhost = (GameObject)((object[])data.parms)[0];
		
		PackedSprite ghostSprite = goGhost.GetComponent("PackedSprite") as PackedSprite;
		
		TweenParms Tp = new TweenParms();
		TweenParms TpPosY = new TweenParms();
		
		Tp.Delay(0.5f);
		TpPosY.Delay(0.5f);
		Tp.Prop("localPosition", new Vector3(-300, 100, -25));
		TpPosY.Prop("Color",  new Color(0f, 0f, 0f, 0f));
		Tp.Ease(EaseType.AnimationCurve);
		TpPosY.Ease(EaseType.AnimationCurve);
		// Only the fade carries the callback; both tweens share the same delay and length, so
		// FlashOut fires as the ghost reaches its end point.
		TpPosY.OnComplete (FlashOut , goGhost);
		HOTween.To (ghostSprite, 1f, TpPosY);
		HOTween.To(goGhost.transform, 1f, Tp);
	}
	
	private void FlashOut(TweenEvent data)
	{
		GameObject goGhost = (GameObject)((object[])data.parms)[0];
		
		Vector3 _flashVec = new Vector3 (-350, 250, -25);
		_goFlash = CreateObject(_flash, _flashVec, _middle);
		
		// Destroys the ghost passed in the tween's parameters.
		EffectFinish(data);
		
		TweenParms Tp = new TweenParms();
		Tp.Prop("localScale", new Vector3(2, 2, 1));
		Tp.OnComplete(EffectFinish, _goFlash);
		HOTween.To(_goFlash.transform, 0.1f, Tp);
		
		// The message made in GhostMove is removed at the same moment.
		EffectFinish(_goMessage);
	}
	
	private void ShowScoreOnBonus(int bonusScore)
	{
		int _curScore = bonusScore;
		// Entries of zero or less are skipped for display and the total, though the caller still
		// advances _getScoreTimes.
		if(_curScore>0)
		{
			_bonusRewardDragonBoat.AddPlayerGotScore(_curScore);
			totalScore += _curScore;
			showScore2(_curScore, totalScore, true);
		}
	}
	
	private void ShowScoreOnTime()
	{
		// Reads and uses up the next entry even when it is zero or less, so the order of entries
		// stays tied to the order of eaten fish.
		int curScore = _bonusRewardDragonBoat.GetRealScorePoint(_getScoreTimes);
		_getScoreTimes++;
		
		if(curScore > 0)
		{
			_bonusRewardDragonBoat.AddPlayerGotScore(curScore);
			totalScore += curScore;
			showScore2(curScore, totalScore, true);
		}
	}
	
	private void showScore2(int scTmp, int scTmp2, bool flag)
	{
		int _curscore = scTmp;
		int _totalscore = scTmp2;
		
  		// A new pop-up clone under the jump anchor shows this gain, while the separate total clone
  		// is updated to the sum.
  		GameObject _score_Temp = Object.Instantiate(_score)as GameObject;
		
		_score_Temp.transform.parent = _scoreBoard.anchorJumpScore.transform;
		_score_Temp.transform.localPosition = Vector3.zero;
		_score_Temp.transform.localScale = Vector3.one;
		// Both callers pass true, so pop-ups are yellow.
		if(flag)
		SetScoreColorByStr(_score_Temp, "yellow");
		else SetScoreColorByStr(_score_Temp, "purple");
		ShowScore(_score_Temp, _curscore, "WestEffectPop");
		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
		
		ShowScore(_totalScore, _totalscore);
	}
	
	private void playSound(soundType soundId)
	{
		int soundType = (int)soundId;
		
		// The clip name is bonus_ plus the enum value, e.g. Beat gives bonus_2.
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",soundType), false);
	}
}
