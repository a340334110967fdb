/*
 * Runs a three-round Halloween bonus game: in each round a girl walks to a door, the player taps
 * one of three items, she knocks, and the round ends in success or failure with a score. The
 * coroutine GameAnimationPerformances is a state machine driven by eNowDramaState. Each state does
 * its animation work, sets the next state and starts a fresh copy of itself by name. The SELECT
 * state stops without restarting and waits for a tap: TouchAction starts Process, which stores the
 * tapped item name in sSelectItem and resumes at SELECTEND. nMischiefNum is the round index used
 * for walk clips, doors, result icons, success checks and scores. After three rounds the machine
 * reaches ENDING and calls End.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Halloween遊戲
/// </summary>
public class cs_BonusGameHalloween : cs_BonusGameBase
{
	// 動畫延遲時間單位.為Frame
	public enum AnimationDelayEnum
	{
		// 女孩走動的動畫時間.第一次走動長度15Frame.
		GIRLWALK1 = 15,
		// 女孩走動的動畫時間.第二次走動長度30Frame.
		GIRLWALK2 = 30,
		// 女孩走動的動畫時間.第三次走動長度30Frame.
		GIRLWALK3 = 30,
		// 選擇物品後到亮燈的時間.
		SELECTENDEFFECT = 2,
		// 選擇物後,變成正常圖的時間
		SELECTEND = 5,
		// 敲門動畫時間
		KNOCK = 7,
		// 開門動畫時間
		OPENDOOR = 5,
		// 關門動畫時間
		CLOSEDOOR = 3,
		// 開門後女孩打招呼動畫時間
		GREET = 5,
		// 親手時,顯示提示文字的動畫時間
		FAILTIP = 5,
	}
	/// <summary>
	/// Normal flow is NONE, WALK, SELECT, then a tap leads to SELECTEND, MISCHIEF, SUCCESS or FAIL,
	/// FINAL and back to NONE. NONE goes to ENDING once three rounds are done.
	/// </summary>
	public enum DrmaStateEnum
	{
		// 開始
		NONE,
		// 走動
		WALK,
		// 選擇物品
		SELECT,
		// 選擇物品結束
		SELECTEND,
		// 鬧你
		MISCHIEF,
		// 鬧你失敗
		FAIL,
		// 鬧你成功
		SUCCESS,
		// 結尾
		FINAL,
		// 遊戲結束
		ENDING,
	}

	
	// Halloween分數運算
	cs_BonusRewardHalloween _bonusRewardHalloween;
	
	// 遊戲需要的物件參照列表
	GameObject _Scene1;
	GameObject _Wall;
	GameObject _House;
	GameObject _Back2;
	GameObject _Floor;
	GameObject _AllGirl;
	GameObject _Girl;
	GameObject _Girl2;
	GameObject _Door;
	GameObject _Door2;
	GameObject _Man;
	/// <summary>
	/// Per-round score pop. Init creates it under _AllGirl so it moves with the girl's walk, and
	/// FINAL hides it.
	/// </summary>
	GameObject SingleScore;
	GameObject _HelpText;
	GameObject _KanbanScore;
	GameObject _totalScore;
	GameObject _SignSuccess;
	GameObject _SignFail;
	GameObject _SignEffect;
	/// <summary>
	/// One result icon per round, indexed by nMischiefNum, so only rounds 0 to 2 have an icon.
	/// </summary>
	GameObject[] _Brand;
	GameObject[] _Item;

	/// <summary>
	/// Set on the first "Down" touch and cleared only in FINAL, so only one tap per round is acted
	/// on.
	/// </summary>
	bool isPlayAnim = false;

	int nState; 
	// 完成選擇與惡作劇個數
	int nMischiefNum = 0;

	PackedSprite _innText;
	PackedSprite _kanban;

	/// <summary>
	/// Initializes itself with fixed default parameters when nothing else has created the game
	/// before Start runs.
	/// </summary>
	void Start()
	{
		if (_isCreate == false)
		{
			int[] rewardParams = { 200, 1, 0, 0 };
			Init(1, 3, rewardParams, 10);
		}
	}

	/// <summary>
	/// Caches scene objects by path under the foreground, middle and background roots. If a path is
	/// missing, Find returns null and the .gameObject access throws.
	/// </summary>
	public override void Create()
	{	
		// 啟動DOTween
		Holoville.HOTween.HOTween.Init(true,true,true);
		
		HideScore(_score, 10);
		
		_SignSuccess = _foreground.transform.Find("SignSuccess").gameObject;
		_SignFail = _foreground.transform.Find("SignFail").gameObject;
		_SignEffect = _SignSuccess.transform.Find("SignEffect").gameObject;
		
		// 步驟提示
		_HelpText = _foreground.transform.Find("HelpText").gameObject;
		
		// 得分看版
		_totalScore = _foreground.transform.Find("KanbanScore/AnchorTotalScore").gameObject;
		
		// Clone of the _score template for the running total. Local position and scale are reset
		// so it sits exactly on the anchor, wherever the template was.
		_KanbanScore = (GameObject)Object.Instantiate(_score);
		_KanbanScore.transform.parent = _totalScore.transform;
		_KanbanScore.transform.localPosition = Vector3.zero;
		_KanbanScore.transform.localScale = Vector3.one;
		
		// 惡作劇結果
		_Brand = new GameObject[3];
		for (int i = 0; i < _Brand.Length; i++)
		{
			// Names Brand0 to Brand2 must exist under "Brand".
			_Brand[i] = _foreground.transform.Find("Brand/Brand" + i.ToString()).gameObject;
			_Brand[i].SetActive(false);
		}
		
		// 可選物品
		_Item = new GameObject[3];
		for (int i = 0; i < _Item.Length; i++)
		{
			// Item object names matter: Process copies the tapped name into sSelectItem, and the
			// item, girl, man and sound branches compare it against "Item0", "Item1" and "Item2".
			_Item[i] = _foreground.transform.Find("Item/Item" + i.ToString()).gameObject;
			// Colliders stay off until PlaySelectItemAnimation turns them on, so taps outside the
			// SELECT state cannot hit the items.
			_Item[i].GetComponent<BoxCollider>().enabled = false;
		}
		
		_Man = _middle.transform.Find("Man").gameObject;
		_AllGirl = _middle.transform.Find("AllGirl").gameObject;
		_Girl = _AllGirl.transform.Find("Girl").gameObject;
		_Girl2 = _AllGirl.transform.Find("Girl2").gameObject;
		
		_Back2 = _background.transform.Find("Back2").gameObject;
		_Scene1 = _background.transform.Find("Scene1").gameObject;
		_Door = _Scene1.transform.Find("Door").gameObject;
		_Door2 = _Scene1.transform.Find("Door2").gameObject;


		_innText = _HelpText.transform.Find ("innerHelpText").GetComponent<PackedSprite> ();
		_kanban = _foreground.transform.Find ("KanbanScore").GetComponent<PackedSprite> ();

		// Set last so that neither Start nor Init runs Create a second time.
		_isCreate = true;
	}
	
	// 初始與讀取參數
	// gameLevel : 遊戲難度
	// gamePlay : 遊戲次數
	// rewardParams : 遊戲中有可能會影響倍率的變數( int[4] )
	// maxContainerNum : 最大轉輪次數
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		// Lets Init be called before Start by creating the scene references on demand.
		if (_isCreate == false)
		{
			Create();
		}
		if (GameConfig.DEBUG)
		{
			Debug.Log("Play : " + gamePlay);
		}
		// A fresh reward object each time. IsSuccess and GetScore are queried by round index, and
		// the player's running total lives here.
		_bonusRewardHalloween = new cs_BonusRewardHalloween(gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		sSelectItem = string.Empty;
		
		nMischiefNum = 0;
		
		// Puts the state machine back at its start so the next Play begins with round 0's walk.
		eNowDramaState = DrmaStateEnum.NONE;
		
		_HelpText.SetActive(false);
		_SignSuccess.SetActive(false);
		_SignFail.SetActive(false);
		_SignEffect.SetActive(false);

		// 總得分	
		HideScore(_KanbanScore, 3);
		ShowScore(_KanbanScore, 0);
		
		// 每一個場景顯示的即時得分
		SingleScore = (GameObject)Object.Instantiate(_score);
		SingleScore.transform.parent = _AllGirl.transform;
		// Offset from the girl's group, so the pop appears above her during each walk.
		SingleScore.transform.localPosition = new Vector3(65,190,0);
		SingleScore.transform.localScale = Vector3.one;
		
		// Base initialization runs only after this class's own state has been prepared.
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}
	
	// 進行遊戲
	public override void Play()
	{	
		//遊戲動畫
		PlayOpeningAnimation();
	}


	public override void TouchAction(cs_TouchBoxParam param)
	{
		// Only "Down" touches count, and only while no round is in progress.
		if (param._mouseMode.Equals("Down") && isPlayAnim == false)
		{
			isPlayAnim = true;
			if (GameConfig.DEBUG)
			{
				Debug.Log("!!!!!!!!!!!!!!!!!!!!Down~~~");
			}
			// Disables the tapped object's collider so the same item cannot fire twice.
			param._gameObject.GetComponent<BoxCollider>().enabled = false;
			// Started by name, so it can also be stopped by name.
			StartCoroutine("Process",param._gameObject);
		}
	}

	// 結束遊戲
	public override void End()
	{
		// Reports the player's got score and line bet to the info panel, then sends the total
		// reward to the server.
		_bonusGame_info.SetEndInfo(_bonusRewardHalloween.GetPlayerGotScore(), _bonusRewardHalloween.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardHalloween.GetPlayerNowTotalReward());
		
		_isStart = false;

		StartCoroutine("CheckSkipEnd");
	}

	// 回復起始狀態
	public override void Reset()
	{
		// 開始起始訊息
		_bonusGame_info.SetStartInfo();
		
		// Restores the start positions that the walk and scene-scroll steps change: the man's
		// round 0 spot, the door moved in round 2, and the scrolled Scene1 and Back2.
		_Door.GetComponent<PackedSprite>().RevertToStatic();
		_Man.GetComponent<PackedSprite>().RevertToStatic();
		_Girl.GetComponent<PackedSprite>().RevertToStatic();
		_Girl2.GetComponent<PackedSprite>().RevertToStatic();
		
		_AllGirl.transform.localPosition = new Vector3(492, -157, _AllGirl.transform.localPosition.z);
		_Man.transform.localPosition = new Vector3(70, -35, _Man.transform.localPosition.z);
		_Door.transform.localPosition = new Vector3((float)-103.1, -(float)10.43, _Door.transform.localPosition.z);
		_Door2.transform.localPosition = new Vector3((float)-893.13, -(float)60.08, _Door2.transform.localPosition.z);
		_Scene1.transform.localPosition = new Vector3(0, 0, 0);
		_Back2.transform.localPosition = new Vector3(-134, _Back2.transform.localPosition.y, _Back2.transform.localPosition.z);
		
		for (int i = 0; i < _Brand.Length; i++)
		{
			_Brand[i].SetActive(false);
		}
		
		nMischiefNum = 0;
		
		ShowScore(_KanbanScore, 0);
	}

	// 關閉遊戲
	public override void Close()
	{
		// Reset and the leave message both run before the reward object is nulled, because the
		// message reads the total from it. After this, End or SetAutoEndScore would fail until
		// Init runs again.
		Reset();

		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardHalloween.GetPlayerNowTotalReward());
		
		_bonusRewardHalloween = null;
		

		cs_slot_main.getInstance.ShowSlot();
	}
	
	// 自動結束遊戲所要呼叫的function
	public override void SetAutoEndScore()
	{
		_bonusRewardHalloween.SetPlayerAutoScore();
	}
	
	public override void UnityAnimCompleted(GameObject GObj)
	{
	}
	
	//Bonus開始動畫
	private void PlayOpeningAnimation()
	{
		// Resumes from whatever eNowDramaState holds; Init sets it to NONE.
		StartCoroutine("GameAnimationPerformances");
		
	}
	
	// 走動Animation跑完會呼叫的fun.
	private void PlayGirlWalkAnimation()
	{

		// Each round picks its own walk clip and places the man beside that round's door. Rounds 1
		// and 2 also scroll the scenery.
		PlayGilrAnime("a1_Walk");

		if (nMischiefNum == 0)
		{
			_AllGirl.GetComponent<Animation>().Play("Halloween_GirlWalk1");
			_Man.transform.localPosition = new Vector3(70, -35, _Man.transform.localPosition.z);
		}
		else if (nMischiefNum == 1)
		{
			PlaySceneMoveAnimation();
			_AllGirl.GetComponent<Animation>().Play("Halloween_GirlWalk2");
			_Man.transform.localPosition = new Vector3(60, -84, _Man.transform.localPosition.z);
		}
		else if (nMischiefNum == 2)
		{
			PlaySceneMoveAnimation();
			_AllGirl.GetComponent<Animation>().Play("Halloween_GirlWalk3");
			_Man.transform.localPosition = new Vector3(47, -35, _Man.transform.localPosition.z);
			// In round 2 the first door is moved far left to serve as the third house's door.
			_Door.transform.localPosition = new Vector3((float)-1725.18, _Door.transform.localPosition.y, _Door.transform.localPosition.z);
		}
		// Leaves the man on the first frame of "Success1" as his resting pose until the result
		// animation.
		_Man.GetComponent<PackedSprite>().SetFrame("Success1",0);
	}
	
	// 選擇項目
	private void PlaySelectItemAnimation()
	{

		PlayGilrAnime("a0_Still");

		GameObject ItemAll = _foreground.transform.Find("Item").gameObject;
		ItemAll.SetActive(true);
		// Places the item group 65 units below the girl's world position, keeping the foreground's
		// depth.
		ItemAll.transform.position = new Vector3(_AllGirl.transform.position.x, _AllGirl.transform.position.y - 65, _foreground.transform.position.z);
		for (int i = 0; i < _Item.Length; i++)
		{
			if (i == 0)
			{
				// Over 1 second the three items fan out into left, top and right slots, and their
				// colliders are enabled so a tap can pick one.
				Holoville.HOTween.HOTween.To(_Item[i].transform, 1, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-145, 130, 0)));
			}
			else if (i == 1)
			{
				Holoville.HOTween.HOTween.To(_Item[i].transform, 1, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(20, 220, 0)));
			}
			else
			{
				Holoville.HOTween.HOTween.To(_Item[i].transform, 1, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(170, 130, 0)));
			}
			_Item[i].GetComponent<BoxCollider>().enabled = true;
		}
		PlaySelectItemEffect();
		// Cleared so that a stale choice from the previous round cannot be used.
		sSelectItem = string.Empty;
	}
	
	// 選擇項目時的文字呼吸效果.
	private void PlaySelectItemEffect()
	{
		for (int i = 0; i < _Item.Length; i++)
		{
			// A loopCycles of -1 keeps the pulse looping until PlaySelectEndItemEffect sets it
			// back to 0 and stops it.
			_Item[i].GetComponent<PackedSprite>().GetAnim("ItemEffect").loopCycles = -1;
			_Item[i].GetComponent<PackedSprite>().PlayAnim("ItemEffect");
		}
	}
	
	// 選擇後的項目會停在原地且亮燈.
	private void PlaySelectEndItemEffect()
	{
		GameObject Select = null;
		// Any name other than Item0 or Item1, including an empty one, falls through to the third
		// item.
		if (sSelectItem == "Item0")
		{
			Select = _Item[0];
		}
		else if (sSelectItem == "Item1")
		{
			Select = _Item[1];
		}
		else
		{
			Select = _Item[2];
		}
		for (int i = 0; i < _Item.Length; i++)
		{
			_Item[i].GetComponent<PackedSprite>().GetAnim("ItemEffect").loopCycles = 0;
			_Item[i].GetComponent<PackedSprite>().StopAnim();
		}
		if (Select != null)
		{
			// Frame 1 of "ItemEffect" is held as the lit look of the chosen item.
			Select.GetComponent<PackedSprite>().SetFrame("ItemEffect", 1);
		}
	}
	
	// 選擇後的項目會收回去
	private void PlayEndSelectItemAnimation()
	{
		for (int i = 0; i < _Item.Length; i++)
		{
			// Tweens every item back to the group's origin over 1 second; this runs during the
			// SELECTEND wait.
			Holoville.HOTween.HOTween.To(_Item[i].transform, 1, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0, 0, 0)));
		}
	}
	
	// 敲門的動畫
	private void PlayGirlKnockAnimation()
	{
		GameObject ItemAll = _foreground.transform.Find("Item").gameObject;
		// Hides the item group during the knock; PlaySelectItemAnimation re-activates it next
		// round.
		ItemAll.SetActive(false);

		PlayGilrAnime("a2_Knock");

	}
	
	// 開門後的動畫
	private void PlayGirlGreetAnimation()
	{

		PlayGilrAnime("Hello");
	}
	
	// 開門
	private void PlayOpenDoorAnimation()
	{
		// Round 1 uses the second door; rounds 0 and 2 use the first door, which was moved for
		// round 2.
		if (nMischiefNum == 1)
		{
			_Door2.GetComponent<PackedSprite>().PlayAnim("Door");
		}
		else
		{
			_Door.GetComponent<PackedSprite>().PlayAnim("Door");
		}
	}
	
	// 關門
	private void PlayCloseDoorAnimation()
	{
		// This runs in FINAL after nMischiefNum has been incremented. After round 0 the count is 1
		// (odd), so the first door closes; after round 1 it is 2 (even), so the second door
		// closes; after round 2 it is 3, so the first door closes. Each time this matches the door
		// that was opened.
		if (nMischiefNum % 2 == 0)
		{
			_Door2.GetComponent<PackedSprite>().PlayAnimInReverse("Door");
		}
		else
		{
			_Door.GetComponent<PackedSprite>().PlayAnimInReverse("Door");
		}
	}
	
	// 惡作劇成功或失敗時的女孩動畫
	private void PlayMischiefGirlAnimation(bool bSuccess)
	{
		// Picks the girl's clip from the chosen item and outcome. An unrecognized sSelectItem
		// plays nothing.
		if (bSuccess)
		{
			if (sSelectItem == "Item0")
			{

				PlayGilrAnime("a_play1");

			}
			else if (sSelectItem == "Item1")
			{

				PlayGilrAnime("a_play2");

			}
			else if (sSelectItem == "Item2")
			{

				PlayGilrAnime("a_play3");

			}
		}
		else
		{
			if (sSelectItem == "Item0")
			{

				PlayGilrAnime("a_play1_bad");

			}
			else if (sSelectItem == "Item1")
			{

				PlayGilrAnime("a_play2_bad");

			}
			else if (sSelectItem == "Item2")
			{
				
				PlayGilrAnime("a_play3_bad");

			}
		}
	}
	
	// 惡作劇成功或失敗時的男人動畫
	private void PlayMischiefManAnimation(bool bSuccess)
	{
		// Man's reaction per item; on success, Item1 and Item2 both play "Success2".
		if (bSuccess)
		{
			if (sSelectItem == "Item0")
			{
				_Man.GetComponent<PackedSprite>().PlayAnim("Success1");
			}
			else if (sSelectItem == "Item1")
			{
				_Man.GetComponent<PackedSprite>().PlayAnim("Success2");
			}
			else if (sSelectItem == "Item2")
			{
				_Man.GetComponent<PackedSprite>().PlayAnim("Success2");
			}
		}
		else
		{
			if (sSelectItem == "Item0")
			{
				_Man.GetComponent<PackedSprite>().PlayAnim("a_play1_fail");
			}
			else if (sSelectItem == "Item1")
			{
				_Man.GetComponent<PackedSprite>().PlayAnim("a_play2_fail");
			}
			else if (sSelectItem == "Item2")
			{
				_Man.GetComponent<PackedSprite>().PlayAnim("a_play3_fail");
			}
		}
	}
	
	// 惡作劇成功或失敗時的女孩音效
	private void PlayMischiefGirlMusic(bool bSuccess)
	{
		// Success sounds are bonus_2, bonus_4 and bonus_6, and failure sounds are bonus_3, bonus_5
		// and bonus_7, for Item0, Item1 and Item2.
		if (bSuccess)
		{
			if (sSelectItem == "Item0")
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",2), false);
			}
			else if (sSelectItem == "Item1")
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",4), false);
			}
			else if (sSelectItem == "Item2")
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",6), false);
			}
		}
		else
		{
			if (sSelectItem == "Item0")
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",3), false);
			}
			else if (sSelectItem == "Item1")
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",5), false);
			}
			else if (sSelectItem == "Item2")
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",7), false);
			}
		}
	}
	
	// 惡作劇後判定成功或失敗
	private void PlayMischiefResultAnimation()
	{
		// Called before FINAL increments the round, so the index is 0 to 2. Frame 0 of the icon
		// marks success and frame 1 marks failure.
		_Brand[nMischiefNum].SetActive(true);
		
		// 決定Sign
		Transform objTraSign = null;
		if (_bonusRewardHalloween.IsSuccess(nMischiefNum))
		{
			_Brand[nMischiefNum].GetComponent<PackedSprite>().SetFrame("BrandIcon", 0);
			_SignSuccess.SetActive(true);
			_SignFail.SetActive(false);
			objTraSign = _SignSuccess.transform;
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",8), false);
		}
		else
		{
			_Brand[nMischiefNum].GetComponent<PackedSprite>().SetFrame("BrandIcon", 1);
			_SignSuccess.SetActive(false);
			_SignFail.SetActive(true);
			objTraSign = _SignFail.transform;
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",9), false);
		}
		
		// 放大縮小動畫
		if (objTraSign != null)
		{
			// Four 0.2-second tweens start 0.2 seconds apart, scaling the sign to 2, 1.5, 1.8 and
			// then 1.5. This makes a pulse that settles at 1.5 after 0.8 seconds.
			Holoville.HOTween.HOTween.To(objTraSign.transform, (float)0.2, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localScale", new Vector3(2, 2, 0)));
			Holoville.HOTween.HOTween.To(objTraSign.transform, (float)0.2, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localScale", new Vector3((float)1.5, (float)1.5, 0))
			                             .Delay((float)0.2));
			Holoville.HOTween.HOTween.To(objTraSign.transform, (float)0.2, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localScale", new Vector3((float)1.8, (float)1.8, 0))
			                             .Delay((float)0.4));
			Holoville.HOTween.HOTween.To(objTraSign.transform, (float)0.2, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localScale", new Vector3((float)1.5, (float)1.5, 0))
			                             .Delay((float)0.6));
		}
	}
	
	// 惡作劇成功時的特效
	private void PlayMischiefEffect(bool bPlay)
	{
		if (bPlay)
		{
			// Shows the burst, grows it to 2.2 over 0.6 seconds and plays sound bonus_10. Passing
			// false only hides it.
			_SignEffect.SetActive(true);
			_SignEffect.GetComponent<PackedSprite>().PlayAnim("SuccessEffect");
			Holoville.HOTween.HOTween.To(_SignEffect.transform, 0.6f,
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localScale", new Vector3((float)2.2, (float)2.2, (float)2.2)));
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",10), false);
		}
		else
		{
			_SignEffect.SetActive(false);
		}
	}
	
	// 場景隨著角色走動的動畫時間
	private void PlaySceneMoveAnimation()
	{
		// Scrolls the scenery over 3.3 seconds. In round 1 Scene1 moves to x 465 and Back2 to 75;
		// in round 2 they move to 945 and 135, so Back2 moves a shorter distance.
		if (nMischiefNum == 1)
		{
			Holoville.HOTween.HOTween.To(_Scene1.transform, (float)3.3, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localPosition", new Vector3(465, _Scene1.transform.localPosition.y, _Scene1.transform.localPosition.z)));
			Holoville.HOTween.HOTween.To(_Back2.transform, (float)3.3, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localPosition", new Vector3(75, _Back2.transform.localPosition.y, _Back2.transform.localPosition.z)));
		}
		else if (nMischiefNum == 2)
		{
			Holoville.HOTween.HOTween.To(_Scene1.transform, (float)3.3, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localPosition", new Vector3(945, _Scene1.transform.localPosition.y, _Scene1.transform.localPosition.z)));
			Holoville.HOTween.HOTween.To(_Back2.transform, (float)3.3, 
			                             new Holoville.HOTween.TweenParms()
			                             .Prop("localPosition", new Vector3(135, _Back2.transform.localPosition.y, _Back2.transform.localPosition.z)));
		}
	}
	
	// 得分動畫
	private void PlayScoreAnimation(int setColor = 0)
	{
		// A round score of zero or less adds nothing and shows no pop; positive scores update both
		// the total board and the pop.
		int nScore = _bonusRewardHalloween.GetScore(nMischiefNum);
		if (nScore > 0)
		{
			_bonusRewardHalloween.AddPlayerGotScore(nScore);
			ShowScore(_KanbanScore, _bonusRewardHalloween.GetPlayerGotScore());
			if (GameConfig.DEBUG)
			{
				Debug.Log("Score : " + nScore.ToString());
			}
			SingleScore.SetActive(true);
			ShowScore(SingleScore, nScore, "Pop");
			SetScoreColor(SingleScore, setColor);
		}
	}

	DrmaStateEnum eNowDramaState = DrmaStateEnum.NONE;
	
	// 選擇的Item，查詢用
	string sSelectItem;
	
	GameObject music;

	// Frame數轉換成秒數
	private float GetAniDelayTime(AnimationDelayEnum eDelayTime)
	{
		// Enum values are frames at 10 per second. For example, GIRLWALK2 = 30 gives 3.0 seconds
		// and SELECTENDEFFECT = 2 gives 0.2 seconds.
		float fSPF = (int)eDelayTime;
		return fSPF / 10;
	}
	
	// 走動結束時應等待的時間( 延遲 )
	private float GetWalkEndDelayTime()
	{
		float fWalkEndDelayTime = 0;

		// Round 0 waits 1.5 seconds, rounds 1 and 2 wait 3.0 seconds, and any other count returns
		// 0.
		if (nMischiefNum == 0)
		{
			// 第一次走完的秒數
			fWalkEndDelayTime = GetAniDelayTime(AnimationDelayEnum.GIRLWALK1);
		}
		else if (nMischiefNum == 1)
		{
			// 第二次走完的秒數
			fWalkEndDelayTime = GetAniDelayTime(AnimationDelayEnum.GIRLWALK2);
		}
		else if (nMischiefNum == 2)
		{
			// 第三次走完的秒數
			fWalkEndDelayTime = GetAniDelayTime(AnimationDelayEnum.GIRLWALK2);
		}
		return fWalkEndDelayTime;
	}

	IEnumerator GameAnimationPerformances()
	{
		// Each case finishes by starting a new instance for the next state, so only one instance
		// is advancing at a time. SELECT is the exception and stops until Process restarts the
		// chain.
		switch (eNowDramaState)
		{
		case DrmaStateEnum.NONE:
			// Rounds 0, 1 and 2 are played; once the count reaches 3 the game ends.
			if (nMischiefNum < 3)
			{
				eNowDramaState = DrmaStateEnum.WALK;
			}
			else
			{
				eNowDramaState = DrmaStateEnum.ENDING;
			}
			StartCoroutine("GameAnimationPerformances");
			
			break;
		case DrmaStateEnum.WALK:
			// 女孩走動的動畫
			PlayGirlWalkAnimation();
			// The man stays hidden while the girl walks and appears when the door opens.
			_Man.SetActive(false);
			
			// 等女孩走到門口的時間.
			yield return new WaitForSeconds(GetWalkEndDelayTime());
			eNowDramaState = DrmaStateEnum.SELECT;
			StartCoroutine("GameAnimationPerformances");
			break;
		case DrmaStateEnum.SELECT:
			//提示玩家要選一個項目來惡作劇
			_HelpText.SetActive(true);
			//動畫開始
			PlaySelectItemAnimation();

			break;
		case DrmaStateEnum.SELECTEND:
			
			//提示玩家要選一個項目來惡作劇
			_HelpText.SetActive(false);
			//項目確認選取
			PlaySelectEndItemEffect();
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.SELECTENDEFFECT));
			//項目都被收走了
			PlayEndSelectItemAnimation();
			//項目收完後,進選項的下一動畫
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.SELECTEND));
			
			eNowDramaState = DrmaStateEnum.MISCHIEF;
			StartCoroutine("GameAnimationPerformances");
			
			break;
		case DrmaStateEnum.MISCHIEF:
			
			// 敲門的動畫
			PlayGirlKnockAnimation();
			// The knock lasts 0.7 seconds in total, with the knock sound 0.5 seconds in.
			yield return new WaitForSeconds(0.5F);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",1), false);
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.KNOCK) - 0.5F);
			// 開門
			_Man.SetActive(true);
			PlayOpenDoorAnimation();
			// 一開門,女孩打招呼的動畫
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.SELECTEND));
			
			
			// 女孩打招呼動畫
			PlayGirlGreetAnimation();
			//女孩打招呼結束
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.SELECTEND));
			
			// 判斷成功或失敗
			if (_bonusRewardHalloween.IsSuccess(nMischiefNum))
			{
				eNowDramaState = DrmaStateEnum.SUCCESS;
			}
			else
			{
				eNowDramaState = DrmaStateEnum.FAIL;
			}
			StartCoroutine("GameAnimationPerformances");
			
			break;
		case DrmaStateEnum.FAIL:
			
			// 惡作劇失敗的動畫
			PlayMischiefGirlAnimation(false);
			PlayMischiefManAnimation(false);
			
			// Failure timeline: the girl and man clips start, the sound follows at 0.3 seconds,
			// and the result and score appear 0.5 seconds later. They stay for 2 seconds.
			yield return new WaitForSeconds(0.3F);
			
			PlayMischiefGirlMusic(false);
			
			// 惡作劇結果時間Delay
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.SELECTEND));
			
			PlayMischiefResultAnimation();
			PlayScoreAnimation();
			//顯示惡作劇失敗結果2秒
			yield return new WaitForSeconds(2.0F);
			
			
			eNowDramaState = DrmaStateEnum.FINAL;
			StartCoroutine("GameAnimationPerformances");
			
			break;
		case DrmaStateEnum.SUCCESS:
			// 惡作劇成功的動畫
			PlayMischiefGirlAnimation(true);
			//女孩親手音效隨著動作延遲
			yield return new WaitForSeconds(0.3F);
			PlayMischiefGirlMusic(true);
			//0.7秒後 男人被親到的饅頭表情時間延遲
			yield return new WaitForSeconds(0.7F);
			
			PlayMischiefManAnimation(true);
			PlayScoreAnimation();
			PlayMischiefResultAnimation();
			
			// 心心飛起來
			PlayMischiefEffect(true);
			yield return new WaitForSeconds(1.0F);
			PlayMischiefEffect(false);
			yield return new WaitForSeconds(1.0F);

			eNowDramaState = DrmaStateEnum.FINAL;
			StartCoroutine("GameAnimationPerformances");
			
			break;
		case DrmaStateEnum.FINAL:
			
			//成功,失敗Call當次結束
			nMischiefNum += 1;
			
			_SignSuccess.SetActive(false);
			_SignFail.SetActive(false);
			SingleScore.SetActive(false);
			PlayCloseDoorAnimation();
			
			// Clearing this here re-enables touch handling for the next round's selection.
			isPlayAnim = false;
			
			// 動畫結束
			yield return new WaitForSeconds(GetAniDelayTime(AnimationDelayEnum.CLOSEDOOR));
			
			// Returning to NONE either starts the next round's walk or ends the game.
			eNowDramaState = DrmaStateEnum.NONE;
			StartCoroutine("GameAnimationPerformances");
			
			break;
		case DrmaStateEnum.ENDING:
			End();
			break;
		}
	}

	
	IEnumerator Process(GameObject targetGObj)
	{
		// Only children of the "Item" group advance the game; other tapped objects leave the state
		// unchanged. The trailing 2-second wait has no effect after it.
		if (targetGObj.transform.parent.name == "Item")
		{
			sSelectItem = targetGObj.name;
			eNowDramaState = DrmaStateEnum.SELECTEND;
			StartCoroutine("GameAnimationPerformances");
		}
		yield return new WaitForSeconds(2);
	}

	int id_language;

	/// <summary>
	/// The girl has two sprite objects and only one is active at a time. Walk, knock, still and
	/// greet clips run on _Girl, and the mischief clips on _Girl2. Unknown names fall back to
	/// "a0_Still".
	/// </summary>
	void PlayGilrAnime(string animName)
	{
		switch (animName) 
		{
			case "a0_Still": 
			case "a1_Walk": 
			case "a2_Knock": 
			case "Hello":
				_Girl.SetActive (true);
				_Girl2.SetActive (false);
				_Girl.GetComponent<PackedSprite> ().PlayAnim (animName);

				break;
		    case "a_play1":
		    case "a_play2":
		    case "a_play3":
			case "a_play1_bad":
			case "a_play2_bad":
			case "a_play3_bad":
				_Girl.SetActive (false);
				_Girl2.SetActive (true);
				_Girl2.GetComponent<PackedSprite> ().PlayAnim (animName);
				break;
		    default:
				_Girl.SetActive (true);
				_Girl2.SetActive (false);
				_Girl.GetComponent<PackedSprite> ().PlayAnim ("a0_Still");
				break;
		}
	}
}
