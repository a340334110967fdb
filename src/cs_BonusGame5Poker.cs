/*
 * Runs a dice-board bonus round. Each press of the roll button spends one prepared roll, animates
 * two dice whose faces add up to a preset step count, walks the player token around an 18-square
 * loop, then shows that roll's reward before the button comes back. Outcomes are not decided here:
 * Init copies the dice totals, reward types and scores from a cs_BonusReward5Poker object, and
 * indexStep walks those lists one roll at a time. ChangeStep is the state machine, and tween and
 * sequence callbacks set m_state and call it again. The cycle runs start, roll, wonder once per
 * square, exffect, idle and back to start, or to gameover when no rolls remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Uses _isCreate, _isStart, _score and _bonusGame_info from cs_AbstractBonusGameBase.
/// </summary>
public class cs_BonusGame5Poker : cs_AbstractBonusGameBase
{
	private ROLLBTN _rollBtn;
	private MAPS _maps;
	private MAPUI _mapUI;
	private CARDS _cards;
	private GameObject _playerObj;
	private GameObject _btn_face;
	private GameObject _face;
	private UISprite _arrowSprite;
	private GameObject _changeEx;
	private GameObject _fortuneEx;
	private GameObject music;
	
	/// <summary>
	/// Two dice animated in parallel; their faces together show chessStep.
	/// </summary>
	private Dice _diceOne = new Dice();
	private Dice _diceTwo = new Dice();
	/// <summary>
	/// Stays non until Play and again after resetOther.
	/// </summary>
	private action m_state = action.non;
	/// <summary>
	/// Entry 0 is TopMark and entry 1 is spotlight; setSpotLigth always switches both together.
	/// </summary>
	private UISprite [] _spotLigthSprite = new UISprite[2];
	
	/// <summary>
	/// Board indices of the four corner squares. Entry i pairs with _targetExPos[i], so titleAni
	/// can turn the token's square into a screen position for the effect.
	/// </summary>
	private int [] _targetExIndex = new int[]{ 0, 5, 9, 14 };
	private Vector3 [] _targetExPos = new Vector3[4];
	/// <summary>
	/// Cursor into rewardScore for fortune rewards (type 5). It starts at the value the reward
	/// object gives, so fortune scores sit from that index on, while money rewards (type 4) read
	/// through scoreIndex from 0.
	/// </summary>
	private int fortuneScoreIndex = 0;
	private int scoreIndex = 0;
	/// <summary>
	/// Cursor into changeNumUI, advanced once per chance reward.
	/// </summary>
	private int changeNumUICount = 0;
	/// <summary>
	/// Rolls remaining, taken from the reward object; in idle only this value decides whether the
	/// button returns or the game ends.
	/// </summary>
	private int totalCount = 0;		//肚子有幾次骰子
	/// <summary>
	/// Displayed count only: TouchAction subtracts one per roll, cardAni adds chance card values,
	/// and resetOther puts it back to 3.
	/// </summary>
	private int initCount = 3;		//一開始角色有幾個骰子
	/// <summary>
	/// Running total shown in the title; money and fortune rewards add to it.
	/// </summary>
	private double initScore = 0;
	/// <summary>
	/// Squares still to walk for the current roll; diceAni sets it from diceNumber and
	/// chessMoveCallBack counts it down.
	/// </summary>
	private int chessStep = 0;
	/// <summary>
	/// Captured in Create so resetOther can return the token.
	/// </summary>
	private Vector3 orgPlayerPos = Vector3.zero;							//角色position
	
	/// <summary>
	/// These lists come from the reward object in Init. diceNumber and rewardType are read at
	/// indexStep; rewardScore and changeNumUI are read through their own cursors.
	/// </summary>
	private List<int> diceNumber = new List<int>();							//旋轉骰子次數
	private List<int> rewardScore = new List<int>();						//獲得金額
	private List<int> rewardType = new List<int>();							//獲得類型
	private List<int> changeNumUI = new List<int>();						//獲得額外骰子次數
	/// <summary>
	/// Holds -1 before any roll. TouchAction increments it before the dice run, so the first roll
	/// reads entry 0.
	/// </summary>
	private int indexStep = -1;												//步驟
	
	//title ui
	private UILabel titleCount;
	private cs_scroll_value titleScoreAni;
	/// <summary>
	/// Built fresh in each Init call and set to null in Close.
	/// </summary>
	private cs_BonusReward5Poker _bonusReward5Poker;
	
	//骰子路徑
	private Vector3 [,] _hitTablePosForDiceOne = new Vector3[5, 3];
	/// <summary>
	/// Like dice one's table, indexed [segment, point]; followingPath reads rows 0 to 4.
	/// </summary>
	private Vector3 [,] _hitTablePosForDiceTwo = new Vector3[6, 3];
	/// <summary>
	/// Calls Init with fixed arguments when Init has not yet run Create before the first frame.
	/// </summary>
	void Start()
	{
		if(!_isCreate)
		{
			int [] reward = new int[4]{ 60, 1, 1, 30 };
			Init(1, 3, reward, 30);
		}
	}
	
	/// <summary>
	/// Has no yield before its end, so StartCoroutine runs the whole switch at once. Each case
	/// either acts directly or starts a tween whose callback calls back in with the next state.
	/// </summary>
	IEnumerator ChangeStep(action step)
	{		
		m_state = step;
		switch(m_state)
		{
			case action.start:
				_rollBtn._boxColl.enabled = true;
			break;
			
			case action.idle:
				// With rolls left, the button is shown again and its animation callback moves to
				// start, which re-enables the collider.
				if(totalCount > 0)
				{
					appearAni();
				}
				else
				{
					// With no rolls left, this nested call runs gameover, which calls End.
					m_state = action.gameover;
					StartCoroutine(ChangeStep(m_state));
				}				
			break;
			
			// Timing: titleAni at 0 s, cardAni at 1.5 s and resetAni2 at 2.7 s, which hands back
			// to idle.
			case action.exffect:
				Sequence s = null;
				s = new Sequence(new SequenceParms().AutoKill(true));
				s.AppendCallback(titleAni);
				s.AppendInterval(1.5f);
				s.AppendCallback(cardAni);
				s.AppendInterval(1.2f);
				s.AppendCallback(resetAni2);
				s.Play();
			break;
			
			case action.wonder:
				// getNextPos reads the current index and chessMoveCallBack advances it afterwards,
				// so the first wonder tween goes to the square the token already stands on.
				Vector3 localTarget = _maps.getNextPos();
				chessMoveAni(localTarget);
			break;
			
			// diceAni starts both dice paths, whose longest run is 0.5+0.3+0.2+0.2+0.4 = 1.6 s;
			// resetAni fires at 3.0 s and returns both dice to their start.
			case action.roll:
				Sequence p = null;
				p = new Sequence(new SequenceParms().AutoKill(true));
				p.AppendCallback(diceAni);
				//--骰子跑動時間//
				p.AppendInterval(3.0f);
				p.AppendCallback(resetAni);
				p.Play();
			break;
			
			case action.gameover:
				End();
			break;
		}
		yield break;
	}
	
	/// <summary>
	/// web_type 0 shows the web profile image, with the uid set as the face object's name. Any
	/// other type shows a local image id, and a fixed id is used instead when the nickname, trimmed
	/// of NUL characters, is exactly Guest.
	/// </summary>
	public void showFace(int web_type, string uid, int profileImage, string name)
	{
		_btn_face.SetActive(true);
		_face.SetActive(false);
		
		if(web_type == 0)
		{
			_face.SetActive(true);
			_face.name = uid;
			cs_main.getInstance.getCsWS.showProfileImage(_face, 0);
		}
		else
		{
			if(name.Trim('\0').CompareTo("Guest") != 0)
			{
				GMethod.showLocalProfileImage(_face, profileImage, 0);
			}
			else
			{
				GMethod.showLocalProfileImage(_face, 98, 0);
			}
		}
	}
	
	/// <summary>
	/// 角色移動特效
	/// </summary>	
	private void chessMoveAni(Vector3 nextPos)
	{
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", nextPos);
		parms.OnComplete(chessMoveCallBack);
		
		HOTween.To(_playerObj.transform, 0.3f, parms);
	}
	
	/// <summary>
	/// Example: with chessStep 3 at index 16, the token advances through 17, 0 and 1. The wrap
	/// after 17 keeps the index inside the 18 map positions.
	/// </summary>
	private void chessMoveCallBack()
	{
		if(chessStep > 0)
		{
			chessStep--;
			_maps.index++;
			if(_maps.index > 17)
			{
				_maps.index = 0;
			}
			
			m_state = action.wonder;
		}
		else
		{
			m_state = action.exffect;
		}
		
		StartCoroutine(ChangeStep(m_state));
		
	}
	
	/// <summary>
	/// Fades the arrow over 1 s and the button art over 0.7 s to transparent, and after 0.2 s
	/// slides the collider's object to y -10 over 1 s. Only the slide's completion moves on to
	/// roll, so the dice start about 1.2 s after the press.
	/// </summary>
	private void disappearAni()
	{
		TweenParms tweenParas = new TweenParms();
		tweenParas.Prop("color", new Color(1f, 1f, 1f, 0f));
		
		TweenParms tweenParas2 = new TweenParms();
		tweenParas2.Prop("localPosition", new Vector3(0f, -10f, 0f));
		tweenParas2.Delay(0.2f);
		tweenParas2.OnComplete(disCallBack);
				
		HOTween.To(_arrowSprite, 1f, tweenParas);
		HOTween.To(_rollBtn._background, 0.7f, tweenParas);
		HOTween.To(_rollBtn._txt, 0.7f, tweenParas);
		HOTween.To(_rollBtn._boxColl.gameObject.transform, 1f, tweenParas2);
	}
	
	private void disCallBack()
	{
		m_state = action.roll;
		StartCoroutine(ChangeStep(m_state));
	}
	
	/// <summary>
	/// Reverses the button part of disappearAni: the art returns to alpha 1 after 0.2 s, and the
	/// collider object returns to local origin over 1 s, whose end enters start.
	/// </summary>
	private void appearAni()
	{
		TweenParms tweenParas = new TweenParms();
		tweenParas.Prop("color", new Color(1f, 1f, 1f, 1f));
		tweenParas.Delay(0.2f);
		
		TweenParms tweenParas2 = new TweenParms();
		tweenParas2.Prop("localPosition", new Vector3(0f, 0f, 0f));
		tweenParas2.OnComplete(appearCallBack);
		
		HOTween.To(_rollBtn._background, 0.7f, tweenParas);
		HOTween.To(_rollBtn._txt, 0.7f, tweenParas);
		HOTween.To(_rollBtn._boxColl.gameObject.transform, 1f, tweenParas2);
	}
	
	private void appearCallBack()
	{
		m_state = action.start;
		StartCoroutine(ChangeStep(m_state));
	}
	
	/// <summary>
	/// The path is relative to this object's transform, for example "vpk_bonus_animate/spotlight".
	/// </summary>
	private GameObject bindGameObject(string path)
    {
		Transform ts = transform;
        if (ts == null)
        {
            return null;
        }
        return gameObject.transform.Find(path).gameObject;
    }
	
	/// <summary>
	/// 結果出來，秀出倍數UI
	/// </summary>
	
	void titleAni()
	{
		int nowState = rewardType[indexStep];
		int standID = 0;
		
		for(int i = 0; i < _targetExIndex.Length; i++)
		{
			if(_targetExIndex[i] == _maps.index)
			{
				standID = i;
				break;
			}
		}
		
		if(nowState == 1)
		{
			showExffect(standID, _changeEx);
		}
		else if(nowState == 4)
		{			
			// Money is read through scoreIndex, a cursor kept apart from the fortune cursor.
			double get = rewardScore[scoreIndex];
			initScore += get;
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
			setAddMoneyAnime(get);
			_bonusReward5Poker.AddPlayerGotScore((int)get);
			
			showTitleScore(initScore);
			scoreIndex++;
		}
		else if(nowState == 5)
		{
			showExffect(standID, _fortuneEx);
		}
	}
	
	/// <summary>
	/// Runs 1.5 s after titleAni. Type 1 adds changeNumUI[changeNumUICount] to the displayed count
	/// and flips the chance card. Type 5 adds rewardScore[fortuneScoreIndex] to the total, flips
	/// the fortune card and credits the reward object. Each cursor advances only on its own type,
	/// so each list needs one entry per roll of that type, in roll order.
	/// </summary>
	void cardAni()
	{
		int nowState = rewardType[indexStep];
		
		if(nowState == 1)
		{
			setSpotLigth(true);
			int get = changeNumUI[changeNumUICount];
			initCount += get;
			
			_cards.turnChangeCard(get);
			showTitleCount(initCount);
			changeNumUICount++;
		}
		else if(nowState == 4)
		{
			
		}
		else if(nowState == 5)
		{
			setSpotLigth(true);
			int get = rewardScore[fortuneScoreIndex];
			initScore += get;
			
			_cards.turnFortuneCard(get);
			_bonusReward5Poker.AddPlayerGotScore(get);
			
			showTitleScore(initScore);
			fortuneScoreIndex++;
		}
	}
	
	/// <summary>
	/// 聚光燈開關
	/// </summary>
	void setSpotLigth(bool bShow)
	{
		_spotLigthSprite[0].enabled = bShow;
		_spotLigthSprite[1].enabled = bShow;
	}
	
	void showTitleScore(double score)
	{
		titleScoreAni.PlayScrollValue(score);
	}

	void showTitleCount(int count)
	{
		titleCount.text = string.Empty + count;
	}
	
	/// <summary>
	/// Kills the card tweens and restores both cards before idle decides between the next roll and
	/// the end.
	/// </summary>
	void resetAni2()
	{
		_cards.reset();
		setSpotLigth(false);
		
		m_state = action.idle;
		StartCoroutine(ChangeStep(m_state));
	}
		
	/// <summary>
	/// 特效的表演
	/// </summary>
	void showExffect(int _targetID, GameObject _go)
	{
		GameObject animate = null;
		Vector3 targetPos = _targetExPos[_targetID];
		animate = (GameObject)Instantiate(_go, Vector3.zero, Quaternion.identity);
		animate.SetActive(true);
		animate.transform.parent = transform.Find("vpk_bonus_animate").transform;
		animate.transform.localPosition = targetPos;				
		if(_targetID == 2 || _targetID == 3)
		{
			animate.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else
		{
			animate.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		}
		
		Destroy(animate, 2f);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 10), false);
	}
	
	/// <summary>
	/// Builds a floating amount from a prefab beside the token and gives its sprites the arrow
	/// sprite's atlas. Amounts below 1000 use two digit sprites: 60 gives num/10 = 6 and num%10 =
	/// 0, so Num6 and Num0, with Num2 hidden. Larger amounts set all three sprites from num/100,
	/// num/10%10 and num%100.
	/// </summary>
	void setAddMoneyAnime(double num, double ratio = 1.0f)
	{
		string s = "_prefab/ngui/inGame5Poker/jump_score";
		GameObject obj = GMethod.loadPrefab(s);
		GameObject numAni = (GameObject)Instantiate(obj);
		numAni.transform.parent = gameObject.transform.parent.transform;
		numAni.transform.localPosition = _playerObj.transform.localPosition + new Vector3(50,0, -65);
		numAni.transform.localScale = Vector3.one;
		
		UISprite spriteArrow = numAni.transform.Find("tween/Sprite (vpk_BounsPoker_NumPlus)").GetComponent<UISprite>();
		if (spriteArrow != null)
			spriteArrow.atlas = _arrowSprite.atlas;
		for(int i=0;i<2;i++)
		{
			UISprite spriteNum = numAni.transform.Find("tween/vpk_BounsPoker_Num" + i).GetComponent<UISprite>();
			if (spriteNum != null)
				spriteNum.atlas = _arrowSprite.atlas;
		}
		
		if(num - 1000 < 0)
		{
			double n0 = num/10;
			double n1 = num%10;
			numAni.transform.Find("tween/vpk_BounsPoker_Num2").gameObject.SetActive(false);
			numAni.transform.Find("tween/vpk_BounsPoker_Num0").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n0;
			numAni.transform.Find("tween/vpk_BounsPoker_Num1").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n1;
		}
		else
		{
			double n0 = num/100;
			double n1 = num/10%10;
			double n2 = num%100;
			
			numAni.transform.Find("tween/vpk_BounsPoker_Num2").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n2;
			numAni.transform.Find("tween/vpk_BounsPoker_Num0").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n0;
			numAni.transform.Find("tween/vpk_BounsPoker_Num1").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n1;
		}
		
		FenmeRel_HOTweenAnimation ani = numAni.GetComponent<FenmeRel_HOTweenAnimation>();
		// The prefab's tween animation runs and hands its object to onCompleteDelay when done.
		ani.showTween(onCompleteDelay, null);
	}
	
	/// <summary>
	/// Destroys the animation's source object 0.5 s after its tween finishes.
	/// </summary>
	void onCompleteDelay(HOTweenAnimEvent e)
	{
		Destroy(e.sourse, 0.5f);
	}
	
	/// <summary>
	/// Picks one of two endings for the dice paths, then splits chessStep into two faces, num1 and
	/// num2. Above 7, num2 is kept at 6 or less: for 11 with a random num1 of 2, 11-2 = 9 &gt; 6,
	/// so num1 becomes 5 and num2 becomes 6. At 7 or below, num1 is drawn from 1 to chessStep-1, so
	/// both faces are at least 1; for 5 with num1 3, the dice show 3 and 2.
	/// </summary>
	void diceAni()
	{		
		int chooseWay = UnityEngine.Random.Range(0, 2);		
		setHitTableWay(chooseWay);
		
		float [] time = new float[2];
		time = setHitTableTime(chooseWay);
		
		// The preset total for this roll, also the number of squares chessMoveCallBack walks.
		chessStep = diceNumber[indexStep];
		int num1 = 0;
		int num2 = 0;
		if(chessStep > 7)
		{
			// The integer Range excludes its upper bound, so this gives 1 to 6.
			num1 = UnityEngine.Random.Range(1, 7);
			if(chessStep - num1 > 6)
			{
				num1 = chessStep - 6;
			}
		}
		else
		{
			num1 = UnityEngine.Random.Range(1, chessStep);
		}
		
		num2 = chessStep- num1;
		
		_diceOne.setResultNum(num1);
		_diceOne.followingPath(_hitTablePosForDiceOne, time[0]);
		
		_diceTwo.setResultNum(num2);
		_diceTwo.followingPath(_hitTablePosForDiceTwo, time[1]);
	}
	
	/// <summary>
	/// Returns the dice to their start and hides the result faces before the token starts walking.
	/// </summary>
	void resetAni()
	{
		_diceOne.reset();
		_diceTwo.reset();
		
		m_state = action.wonder;
		StartCoroutine(ChangeStep(m_state));
	}
		
	/// <summary>
	/// Each row's last point equals the next row's first, so the five segments join into one
	/// continuous path. Row 4 here matches way 0 of setHitTableWay.
	/// </summary>
	void setDicePath()
	{
		_hitTablePosForDiceOne[0,0] = new Vector3(-819f,82f,-100f);
		_hitTablePosForDiceOne[0,1] = new Vector3(-566f,140f,-100f);
		_hitTablePosForDiceOne[0,2] = new Vector3(-326f,-11f,-100f);
		
		_hitTablePosForDiceOne[1,0] = new Vector3(-326f,-11f,-100f);
		_hitTablePosForDiceOne[1,1] = new Vector3(-222f,102f,-100f);
		_hitTablePosForDiceOne[1,2] = new Vector3(-64f,104f,-100f);
		
		_hitTablePosForDiceOne[2,0] = new Vector3(-64f,104f,-100f);
		_hitTablePosForDiceOne[2,1] = new Vector3(-11f,164f,-100f);
		_hitTablePosForDiceOne[2,2] = new Vector3(50f,190f,-100f);
		
		_hitTablePosForDiceOne[3,0] = new Vector3(50f,190f,-100f);
		_hitTablePosForDiceOne[3,1] = new Vector3(85f,136f,-100f);
		_hitTablePosForDiceOne[3,2] = new Vector3(91f,107f,-100f);
		
		_hitTablePosForDiceOne[4,0] = new Vector3(91f,107f,-100f);
		_hitTablePosForDiceOne[4,1] = new Vector3(50f,112f,-100f);
		_hitTablePosForDiceOne[4,2] = new Vector3(10f,111f,-100f);		
		
		
		_hitTablePosForDiceTwo[0,0] = new Vector3(-819f,-256f,0);
		_hitTablePosForDiceTwo[0,1] = new Vector3(-622f,-58f,0);
		_hitTablePosForDiceTwo[0,2] = new Vector3(-360f,-83f,0);
		
		_hitTablePosForDiceTwo[1,0] = new Vector3(-360f,-83f,0);
		_hitTablePosForDiceTwo[1,1] = new Vector3(-240f,49f,0);
		_hitTablePosForDiceTwo[1,2] = new Vector3(-47f,58f,0);
		
		_hitTablePosForDiceTwo[2,0] = new Vector3(-47f,58f,0);
		_hitTablePosForDiceTwo[2,1] = new Vector3(87f,136f,0);
		_hitTablePosForDiceTwo[2,2] = new Vector3(213f,192f,0);
		
		_hitTablePosForDiceTwo[3,0] = new Vector3(213f,192f,0);
		_hitTablePosForDiceTwo[3,1] = new Vector3(246f,83f,0);
		_hitTablePosForDiceTwo[3,2] = new Vector3(97f,95f,0);
		
		_hitTablePosForDiceTwo[4,0] = new Vector3(97f,95f,0);
		_hitTablePosForDiceTwo[4,1] = new Vector3(135f,35f,0);
		_hitTablePosForDiceTwo[4,2] = new Vector3(188f,8f,0);
	}
	
	/// <summary>
	/// Rewrites only the last segment, and both ways start at row 3's end point so the join holds.
	/// Any value other than 0 or 1 leaves the row as it was.
	/// </summary>
	void setHitTableWay(int _way)
	{
		if(_way == 0)
		{
			_hitTablePosForDiceOne[4,0] = new Vector3(91f,107f,-100f);
			_hitTablePosForDiceOne[4,1] = new Vector3(50f,112f,-100f);
			_hitTablePosForDiceOne[4,2] = new Vector3(10f,111f,-100f);
			
			_hitTablePosForDiceTwo[4,0] = new Vector3(97f,95f,0);
			_hitTablePosForDiceTwo[4,1] = new Vector3(135f,35f,0);
			_hitTablePosForDiceTwo[4,2] = new Vector3(188f,8f,0);	
		}
		else if(_way == 1)
		{
			_hitTablePosForDiceOne[4,0] = new Vector3(91f,107f,-100f);
			_hitTablePosForDiceOne[4,1] = new Vector3(0f,124f,-100f);
			_hitTablePosForDiceOne[4,2] = new Vector3(-5f,132f,-100f);
			
			_hitTablePosForDiceTwo[4,0] = new Vector3(97f,95f,0);
			_hitTablePosForDiceTwo[4,1] = new Vector3(115f,75f,0);
			_hitTablePosForDiceTwo[4,2] = new Vector3(143f,59f,0);						
		}
	}
	
	/// <summary>
	/// Sets the last segment's duration for each die: way 0 gives 0.2 s to dice one and 0.4 s to
	/// dice two, and way 1 the reverse. Any other value leaves both at 0.
	/// </summary>
	float[] setHitTableTime(int _way)
	{
		float [] time = new float[2];
		
		if(_way == 0)
		{
			time[0] = 0.2f;
			time[1] = 0.4f;		
		}
		else if(_way == 1)
		{
			time[0] = 0.4f;
			time[1] = 0.2f;	
		}
		
		return time;	
	}
	
	/// <summary>
	/// Restores the counters and title to the starting state and the token to its original spot.
	/// fortuneScoreIndex, totalCount and the map index are not touched here; Init reloads the first
	/// two and builds a new MAPS at index 0.
	/// </summary>
	void resetOther()
	{
		indexStep = -1;
		scoreIndex = 0;
		changeNumUICount = 0;
		initCount = 3;
		initScore = 0;
		
		showTitleCount(initCount);
		showTitleScore(initScore);
		_playerObj.transform.localPosition = orgPlayerPos;
		
		m_state = action.non;
	}
	
	/// <summary>
	/// Spends one roll: totalCount and the displayed initCount drop by one, and indexStep moves to
	/// this roll's entries before the button hides. The collider is disabled at once so a second
	/// press can't repeat this before start re-enables it.
	/// </summary>
	protected void TouchAction()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)soundType.FAILTOFLOOR), false);
		
		totalCount--;
		indexStep++;
		// Compound assignment: initCount becomes one less and after takes that new value, so 3
		// becomes 2 on the first roll.
		int after = initCount -= 1;
		showTitleCount(after);
		disappearAni();
		
		_rollBtn._boxColl.enabled = false;
	}
	
	/// <summary>
	/// Creates the scene objects once, then builds a fresh reward object on every call and copies
	/// its per-roll lists and counts. When gamePlay is 2, changeNumUI keeps its previous list.
	/// </summary>
	public override void Init(int gameLevel, int gamePlay, int [] rewardParams, int maxContainerNum)
	{		
		if(!_isCreate)
		{
			Create();
			StartCoroutine("CheckSkipStart");
		}
		_bonusReward5Poker = new cs_BonusReward5Poker(gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
                
		_bonusReward5Poker.initGameRule();		
		
		this.totalCount = _bonusReward5Poker.diceCount;
		this.diceNumber = _bonusReward5Poker.diceNum;
		this.fortuneScoreIndex = _bonusReward5Poker.fortuneScoreIndex;
		this.rewardScore = _bonusReward5Poker.rewardScore;
		this.rewardType = _bonusReward5Poker.rewardType;
		
		if(gamePlay != 2)
			this.changeNumUI = _bonusReward5Poker.changeNumUI;
		
		_maps = new MAPS();
		_maps._score = _bonusReward5Poker.maps;
		// MAPUI holds 14 score sprites. Entries equal to 1 or 5 are skipped and j packs the rest
		// into sprites 0 to 13 in order.
		int j = 0;
		for(int i = 0; i < _maps._score.Count; i++)
		{						
			if(_maps._score[i] == 1 || _maps._score[i] == 5) continue;
			_mapUI.setMapTex(j, _maps._score[i]);
			j++;
		}
	}
	
	/// <summary>
	/// Looks up every child object the game uses and stores start positions for later resets. The
	/// roll collider starts disabled so nothing can be pressed until Play. _isCreate is set last,
	/// and Start and Init check it so this runs only once.
	/// </summary>
	override public void Create()
    {
		_isStart = false;
		HOTween.Init(true, true, true);
        HideScore(_score, 10);
		
		_rollBtn = new ROLLBTN();
		_rollBtn._boxColl = transform.Find("vpk_bonus_bg/vpk_btn_bonus").GetComponent<BoxCollider>();
		_rollBtn._background = transform.Find("vpk_bonus_bg/vpk_btn_bonus/Background").GetComponent<UISprite>();
		_rollBtn._txt =  transform.Find("vpk_bonus_bg/vpk_btn_bonus/vpk_btn_Roll_tw").GetComponent<UISprite>();
		_rollBtn._boxColl.enabled = false;
				
		_diceOne.create(bindGameObject("Dice_1"), bindGameObject("DiceShadow_1"));
		_diceTwo.create(bindGameObject("Dice_2"), bindGameObject("DiceShadow_2"));
		_playerObj = transform.Find("vpk_bonus_bg/vpk_playerBox").gameObject;
				
		orgPlayerPos = _playerObj.transform.localPosition;
		
		//顯示玩家頭像
		_btn_face = _playerObj.transform.Find("button_face").gameObject;
		_face = _btn_face.transform.Find("face").gameObject;
		
		_arrowSprite = (transform.Find("vpk_bonus_bg/vpk_Arrow_blue")).GetComponent<UISprite>();
		
		_mapUI = new MAPUI(this.gameObject);
		
		//碎牌
		_cards = new CARDS();
		_cards.create(bindGameObject("vpk_bonus_animate/bonus_card_fortune"), bindGameObject("vpk_bonus_animate/bonus_card_chance"));
		
		_changeEx = transform.Find("vpk_bonus_animate/bonus_chance").gameObject;
		_fortuneEx = transform.Find("vpk_bonus_animate/bonus_fortune").gameObject;
		
		_changeEx.SetActive(false);
		_fortuneEx.SetActive(false);
		
		//聚光燈
		_spotLigthSprite[0] = bindGameObject("TopMark").transform.GetComponent<UISprite>();
		_spotLigthSprite[1] = bindGameObject("vpk_bonus_animate/spotlight").transform.GetComponent<UISprite>();
		setSpotLigth(false);
		
		//骰子次數
		titleCount = bindGameObject("vpk_bonus_bg/bonus_dice_num").GetComponent<UILabel>();
		titleCount.text = string.Empty + initCount;
		
		//金額
		titleScoreAni = bindGameObject("vpk_bonus_bg/bonus_score_num").GetComponent<cs_scroll_value>();
		titleScoreAni.PlayScrollValue(0);
		
		cs_player_data data = cs_player_self_data.getInstance;		
		showFace(data.full_show_info.login_web_type, data.full_show_info.login_web_UID, data.full_show_info.profileImage, data.full_show_info.nickname);
		
		// Effect positions for the corners, in the same order as the board squares 0, 5, 9 and 14
		// in _targetExIndex.
		_targetExPos[0] = new Vector3(-473.77f, 271.73f, 0.0f);	
		_targetExPos[1] = new Vector3(487.77f, 270.86f, 0.0f);
		_targetExPos[2] = new Vector3(524.67f, -251.10f, 0.0f);	
		_targetExPos[3] = new Vector3(-538.28f, -251.10f, 0.0f);
		
		setDicePath();
		_isCreate = true;
    }
	
	/// <summary>
	/// Enters start, which enables the roll button.
	/// </summary>
	override public void Play ()
	{
		_isStart = true;
		m_state = action.start;
		StartCoroutine(ChangeStep(m_state));
	}
	
	/// <summary>
	/// Shows the end panel with the reward object's score and line bet, then may clear the panel
	/// after a delay through CheckSkipEnd.
	/// </summary>
	override public void End ()
	{		
		_bonusGame_info.SetEndInfo(_bonusReward5Poker.GetPlayerGotScore(), _bonusReward5Poker.GetLineBet());
        _bonusGame_info.visible = true;
        
        _isStart = false;
        StartCoroutine("CheckSkipEnd");
	}
	
	/// <summary>
	/// The collected total is sent first, because the reward object is reset and set to null
	/// further down and can't be read after that.
	/// </summary>
	override public void Close()
	{
		//when close send net to set player money
		cs_net_sender_5Poker.getInstance.sendCollectBonusGame(_bonusReward5Poker.GetPlayerNowTotalReward());
		
		Reset();
		
		_bonusReward5Poker.reset();
		_bonusReward5Poker = null;
		
		//暫時處理 Gamble 顯示狀況
		cs_5Poker_main.getInstance.setGambleBtn(false);
		cs_5Poker_main.getInstance.ShowGame();
		
		cs_main.getInstance.getCs5Poker.isInBonus = false;
		
		cs_net_sender_5Poker.getInstance.sendDisplayEnd(1);
	}
	
	/// <summary>
	/// Resets local state and then the base info panel.
	/// </summary>
	override public void Reset()
	{
		resetOther();
		_bonusGame_info.SetStartInfo();
	}
	
	public override void SetAutoEndScore()
	{
		_bonusReward5Poker.SetPlayerAutoScore();	
	}
	
	/// <summary>
	/// Only when auto spin is on and all the listed skip settings allow it, waits the configured
	/// start delay and then calls goSkipStart; otherwise it ends at once.
	/// </summary>
	private IEnumerator CheckSkipStart()
    {
		if(cs_main.getInstance.getCs5Poker.AutoSpinSwitch &&
        cs_main.getInstance.getCsGc.isAutoSpinSkipMsg &&
        cs_main.getInstance.getCsGc.isAutoSpinSkip[6] &&
        cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0)
        {
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
            goSkipStart();
		}
    }
    
    /// <summary>
    /// Under the same kind of checks with the end delay, waits and then clears the bonus info
    /// panel.
    /// </summary>
    public IEnumerator CheckSkipEnd()
    {
    	if(cs_main.getInstance.getCs5Poker.AutoSpinSwitch &&
           cs_main.getInstance.getCsGc.isAutoSpinSkipMsg &&
           cs_main.getInstance.getCsGc.isAutoSpinSkip[7] &&
           cs_main.getInstance.getCsGc.BonusGameEndSkipTime > 0)
        {
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
            _bonusGame_info.clearBonusGameInfo();
        }
    }
    
    /// <summary>
    /// ChangeStep states: exffect shows the landing reward, wonder moves one square, and non marks
    /// that the game is not running.
    /// </summary>
    enum action
	{
		idle        = 0,
		start       = 1,
		wonder      = 2,
		roll        = 3,
		exffect  	= 4,		
		gameover    = 11,
		non			= 99,
	}
	
	/// <summary>
	/// Values map to sound names bonus_&lt;value&gt;, so FAILTOFLOOR gives bonus_4.
	/// </summary>
	private enum soundType
    {
        UFOCUTESENCE = 1,
        ATTACK		 = 2,
        FAIL		 = 3,
		FAILTOFLOOR	 = 4
    }
	
	
	/// <summary>
	/// One die plus its shadow. create records both start positions and must run first, since the
	/// other methods use what it finds; reset returns both there and hides the result face.
	/// </summary>
	private class Dice
	{
		private GameObject dice;
		private GameObject diceShader;
		private UISprite dice_ResultNum;
		private UISprite dice_ResultTurn;
		
		private Vector3 orgVec = Vector3.zero;
		private Vector3 orgShaodwVec = Vector3.zero;
		
		public Dice()
		{
			
		}
		
		public void create(GameObject _go, GameObject _goShader)
		{
			dice = _go;
			diceShader = _goShader;
			dice_ResultNum = _go.transform.Find("resultNum").GetComponent<UISprite>();
			dice_ResultTurn = _go.transform.Find("resultTurn").GetComponent<UISprite>();
			
			orgVec = dice.transform.localPosition;
			orgShaodwVec = diceShader.transform.localPosition;
			reset();
		}
		
		/// <summary>
		/// The face sprite is named from the value, so 3 gives vpk_dice03.
		/// </summary>
		public void setResultNum(int _str)
		{
			string s = "vpk_dice0" + _str;
			dice_ResultNum.spriteName = s;
		}
		
		/// <summary>
		/// 骰子的動畫
		/// </summary>
		public void followingPath(Vector3[,] pathList, float slowTime) 
	    {
			// Shows the spinning face while the die travels. The die and its shadow run two
			// parallel sequences of five segments with matching durations: 0.5, 0.3, 0.2 and 0.2
			// s, then slowTime. The shadow sits 60 units below at each segment's ends and 110 at
			// its middle point, so it drops away while the die is in the air; the last segment
			// uses 30 at its ends.
			dice_ResultTurn.enabled = true;
			
			Sequence s = new Sequence(new SequenceParms().AutoKill(true));
			Sequence s2 = new Sequence(new SequenceParms().AutoKill(true));
			
			Vector3[] path1 = new Vector3[3];
			Vector3[] path1Shadow = new Vector3[3];
			path1[0] = pathList[0,0];
			path1[1] = pathList[0,1];
			path1[2] = pathList[0,2];
			
			path1Shadow[0] = pathList[0,0] + new Vector3(0f, -60f, 0f);
			path1Shadow[1] = pathList[0,1] + new Vector3(0f, -110f, 0f);
			path1Shadow[2] = pathList[0,2] + new Vector3(0f, -60f, 0f);
			
			// Each die segment plays the bounce sound when it ends.
			Tweener tween = HOTween.To(dice.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path1, PathType.Linear))
									  .Ease(EaseType.Linear)
									  .OnComplete(playSound));	
			s.Append(tween);
			
			Tweener tween2 = HOTween.To(diceShader.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path1Shadow, PathType.Linear))
									  .Ease(EaseType.Linear));	
			s2.Append(tween2);
			
			Vector3[] path2 = new Vector3[3];
			Vector3[] path2Shadow = new Vector3[3];
			path2[0] = pathList[1,0];
			path2[1] = pathList[1,1];
			path2[2] = pathList[1,2];
			
			path2Shadow[0] = pathList[1,0] + new Vector3(0f, -60f, 0f);
			path2Shadow[1] = pathList[1,1] + new Vector3(0f, -110f, 0f);
			path2Shadow[2] = pathList[1,2] + new Vector3(0f, -60f, 0f);
			
			Tweener tween3 = HOTween.To(dice.transform, 0.3f, new TweenParms().Prop("localPosition", new PlugVector3Path(path2, PathType.Linear))
									  .Ease(EaseType.Linear).OnComplete(playSound));
			s.Append(tween3);
			
			Tweener tween4 = HOTween.To(diceShader.transform, 0.3f, new TweenParms().Prop("localPosition", new PlugVector3Path(path2Shadow, PathType.Linear))
									  .Ease(EaseType.Linear));
			s2.Append(tween4);
			
			Vector3[] path3 = new Vector3[3];
			Vector3[] path3Shadow = new Vector3[3];
			path3[0] = pathList[2,0];
			path3[1] = pathList[2,1];
			path3[2] = pathList[2,2];
			
			path3Shadow[0] = pathList[2,0] + new Vector3(0f, -60f, 0f);
			path3Shadow[1] = pathList[2,1] + new Vector3(0f, -110f, 0f);
			path3Shadow[2] = pathList[2,2] + new Vector3(0f, -60f, 0f);
			
			Tweener tween5 = HOTween.To(dice.transform, 0.2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path3, PathType.Linear))
									  .Ease(EaseType.Linear).OnComplete(playSound));
			s.Append(tween5);
			
			Tweener tween6 = HOTween.To(diceShader.transform, 0.2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path3Shadow, PathType.Linear))
									  .Ease(EaseType.Linear));
			s2.Append(tween6);
			
			Vector3[] path4 = new Vector3[3];
			Vector3[] path4Shadow = new Vector3[3];
			path4[0] = pathList[3,0];
			path4[1] = pathList[3,1];
			path4[2] = pathList[3,2];
			
			path4Shadow[0] = pathList[3,0] + new Vector3(0f, -60f, 0f);
			path4Shadow[1] = pathList[3,1] + new Vector3(0f, -110f, 0f);
			path4Shadow[2] = pathList[3,2] + new Vector3(0f, -60f, 0f);
			
			Tweener tween7 = HOTween.To(dice.transform, 0.2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path4, PathType.Linear))
									  .Ease(EaseType.Linear).OnComplete(playSound));
			s.Append(tween7);			
			
			Tweener tween8 = HOTween.To(diceShader.transform, 0.2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path4Shadow, PathType.Linear))
									  .Ease(EaseType.Linear));
			s2.Append(tween8);
			
			
			Vector3[] path5 = new Vector3[3];
			Vector3[] path5Shadow = new Vector3[3];
			path5[0] = pathList[4,0];
			path5[1] = pathList[4,1];
			path5[2] = pathList[4,2];
			
			path5Shadow[0] = pathList[4,0] + new Vector3(0f, -30f, 0f);
			path5Shadow[1] = pathList[4,1] + new Vector3(0f, -110f, 0f);
			path5Shadow[2] = pathList[4,2] + new Vector3(0f, -30f, 0f);
			
			Tweener tween9 = HOTween.To(dice.transform, slowTime, new TweenParms().Prop("localPosition", new PlugVector3Path(path5, PathType.Linear))
									  .Ease(EaseType.Linear).OnComplete(playSound));
			s.Append(tween9);
			
			Tweener tween10 = HOTween.To(diceShader.transform, slowTime, new TweenParms().Prop("localPosition", new PlugVector3Path(path5Shadow, PathType.Linear))
									  .Ease(EaseType.Linear));
			s2.Append(tween10);
			
			// After the last segment, showResult receives dice_ResultNum as its parameter, shows
			// that face and hides the spinning one.
			s.AppendCallback(showResult, dice_ResultNum);
			s.Play();
			s2.Play();
			
			HOTween.showPathGizmos = true;
		}
		
		private void showResult(TweenEvent data)
		{
			UISprite numsp = (UISprite)((object [])data.parms)[0];
			numsp.enabled = true;
			dice_ResultTurn.enabled = false;
		}
		
		private void playSound()
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8), false);
		}
				
		/// <summary>
		/// Leaves dice_ResultTurn as it is; followingPath turns it on again at the next roll.
		/// </summary>
		public void reset()
		{
			dice.transform.localPosition = orgVec;
			diceShader.transform.localPosition = orgShaodwVec;
			dice_ResultNum.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Positions of the 18 squares, going clockwise: top row 0-5, right side 6-9, bottom 10-14 and
	/// left side 15-17. _index is the token's square.
	/// </summary>
	private class MAPS
	{
		private int _index;
		
		private float offsetUX = 0;
		private float offsetRX = 0;
		private float offsetLX = 0;
		private float offsetDX = 0;
		private float offsetY = 0;
		private float offsetY2 = 0;
		/// <summary>
		/// Lifts the top row and the base of the left column by 53.
		/// </summary>
		private float halfObjHigh = 53f;
				
		public Vector3 [] mapData = new Vector3[18];
		public List<int> _score = new List<int>();		
		
		public MAPS()
		{			
			for(int i = 0; i < 6; i++)
			{
				if(i == 0)			mapData[i] = new Vector3(-475.77f, 282.86f + halfObjHigh, 0f);
				else if(i == 5)		mapData[i] = new Vector3(475.77f, 282.86f + halfObjHigh, 0f);				
				else
				{
					// Squares 1-4 are 205 apart: x -305.07, -100.07, 104.93 and 309.93.
					mapData[i] = new Vector3(-305.07f + offsetUX, 282.86f + halfObjHigh, 0f);
					offsetUX += 205f;
				}
			}
			
			for(int i = 6; i < 10; i++)
			{
				if(i == 9)			mapData[i] = new Vector3(515.77f, -220.10f, 0f);				
				else
				{
					// Squares 6-8 each step down 133 and right 10, giving y 202.86, 69.86 and
					// -63.14.
					offsetY += 133f;
					offsetRX += 10f;
					mapData[i] = new Vector3(475.77f + offsetRX, 282.86f + halfObjHigh - offsetY, 0f);
				}
			}
			
			for(int i = 10; i < 15; i++)
			{
				if(i == 14)			mapData[i] = new Vector3(-543.77f, -200.10f, 0f);
				else if(i == 10)
				{
					// offsetDX accumulates 185, 390, 625 and 880, giving x 330.77, 125.77, -109.23
					// and -365.23 for squares 10-13.
					offsetDX += 185f;
					mapData[i] = new Vector3(515.77f - offsetDX, -220.10f, 0f);
				}
				else if(i == 11)
				{
					offsetDX += 205f;
					mapData[i] = new Vector3(515.77f - offsetDX, -220.10f, 0f);
				}
				else if(i == 12)
				{
					offsetDX += 235f;
					mapData[i] = new Vector3(515.77f - offsetDX, -220.10f, 0f);
				}
				else if(i == 13)
				{
					offsetDX += 255f;
					mapData[i] = new Vector3(515.77f - offsetDX, -220.10f, 0f);
				}
			}
			
			for(int i = 15; i < 18; i++)
			{
				// Squares 15-17 rise 133 each from y -167.10 to -34.10, 98.90 and 231.90, with x
				// moving 10 to the right each time.
				offsetY2 += 133f;
				offsetLX += 10f;
				mapData[i] = new Vector3(-543.77f + offsetLX, -220.10f + halfObjHigh + offsetY2, 0f);
			}
		}
		
		public int index
		{
			get
			{
				return _index;
			}
			
			set
			{
				_index = value;
			}
		}
		
		/// <summary>
		/// Returns the square at the current index, not the one after it; the caller advances index
		/// itself and must keep it between 0 and 17.
		/// </summary>
		public Vector3 getNextPos()
		{
			return mapData[_index];
		}
		
		public void reset()
		{
			_index = 0;
		}
	}
	
	private class MAPUI
	{
		private UISprite [] mapScore = new UISprite[14];
		
		/// <summary>
		/// Finds the score sprites of bonus_bg_score_1 to bonus_bg_score_14 in order.
		/// </summary>
		public MAPUI(GameObject _go)
		{
			for(int i = 0; i < 14; i++)
			{
				mapScore[i] = _go.transform.Find("vpk_bonus_bg/bonus_bg_score_"+(i+1)+"/vpk_BonusNum1").GetComponent<UISprite>();
			}
		}
		
		/// <summary>
		/// score/10 is integer division, so 60 and 65 both pick vpk_BonusNum6; MakePixelPerfect
		/// then resizes the sprite to the new image.
		/// </summary>
		public void setMapTex(int _index, int score)
		{
			int _setIndex = _index;
			int setNum = score/10;
			
			mapScore[_setIndex].spriteName = "vpk_BonusNum" + setNum;
			mapScore[_setIndex].MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Index 0 is the fortune card and index 1 the chance card, each with a back and a front. A
	/// flip squeezes the back to 10% width over 0.5 s, swaps to the front at 10%, then widens it to
	/// full over 0.5 s.
	/// </summary>
	private class CARDS
	{		
		private GameObject [] _cardGo;
		private GameObject [] _cardBack;
		private GameObject [] _cardForward;
		private GameObject number;
		private GameObject count;
		
		private Vector3 [] orgPos = new Vector3[2];
		/// <summary>
		/// Cards are moved to their local origin for the flip; reset puts them back at orgPos.
		/// </summary>
		private Vector3 targetPos = Vector3.zero;
		
		public CARDS()
		{
			
		}
		
		public void create(GameObject _fortuneCard, GameObject _changeCard)
		{
			_cardGo = new GameObject[2];
			_cardBack = new GameObject[2];
			_cardForward = new GameObject[2];
			
			_cardGo[0] = _fortuneCard;
			_cardGo[1] = _changeCard;
			
			_cardBack[0] = _cardGo[0].transform.Find("vpk_BounsPoker_fortune1").gameObject;
			_cardBack[1] = _cardGo[1].transform.Find("vpk_BounsPoker_fortune1").gameObject;
			
			_cardForward[0] = _cardGo[0].transform.Find("vpk_BounsPoker_fortune2").gameObject;
			number = _cardForward[0].transform.Find("score").gameObject;
			_cardForward[0].SetActive(false);
			
			_cardForward[1] = _cardGo[1].transform.Find("vpk_BounsPoker_fortune2").gameObject;
			count = _cardForward[1].transform.Find("vpk_1bounspoker_num_1").gameObject;
			_cardForward[1].SetActive(false);
			
			orgPos[0] = _cardGo[0].transform.localPosition;
			orgPos[1] = _cardGo[1].transform.localPosition;
		}
		
		public void turnFortuneCard(int _score)
		{
			_cardGo[0].transform.localPosition = targetPos;
			
			TweenParms tweenParas = new TweenParms();
			tweenParas.Prop("localScale", new Vector3(0.1f, 1f, 1f)); 
			tweenParas.Ease(EaseType.Linear);
			// The score rides along as the callback parameter and is read back from data.parms.
			tweenParas.OnComplete(cardCallBack1, _score);
			
			HOTween.To(_cardBack[0].transform, 0.5f, tweenParas);
		}
		
		void cardCallBack1(TweenEvent data)
		{
			int _setInfo = (int)((object [])data.parms)[0];
			showScore(_setInfo);
			
			TweenParms tweenParas = new TweenParms();
			_cardForward[0].transform.localScale = new Vector3(0.1f, 1f, 1f);
			_cardForward[0].SetActive(true);
			_cardBack[0].SetActive(false);
			
			tweenParas.Prop("localScale", new Vector3(1f, 1f, 1f));
			tweenParas.Ease(EaseType.Linear);
			
			HOTween.To(_cardForward[0].transform, 0.5f, tweenParas);
		}
		
		public void turnChangeCard(int _num)
		{
			_cardGo[1].transform.localPosition = targetPos;
			
			TweenParms tweenParas = new TweenParms();
			tweenParas.Prop("localScale", new Vector3(0.1f, 1f, 1f));
			tweenParas.Ease(EaseType.Linear);
			tweenParas.OnComplete(cardCallBack2, _num);
			
			HOTween.To(_cardBack[1].transform, 0.5f, tweenParas);
		}
		
		void cardCallBack2(TweenEvent data)
		{
			int _setInfo = (int)((object [])data.parms)[0];
			showCount(_setInfo);
			
			TweenParms tweenParas = new TweenParms();
			_cardForward[1].transform.localScale = new Vector3(0.1f, 1f, 1f);
			_cardForward[1].SetActive(true);
			_cardBack[1].SetActive(false);
			
			tweenParas.Prop("localScale", new Vector3(1f, 1f, 1f));
			tweenParas.Ease(EaseType.Linear);
			
			HOTween.To(_cardForward[1].transform, 0.5f, tweenParas);
		}
		
		/// <summary>
		/// num is an int, so the divisions happen on integers before widening: 60 gives 6 and 0.
		/// The three-digit layout shifts the number group 20 units to the left.
		/// </summary>
		void showScore(int num)
		{
			if(num - 1000 < 0)
			{
				double n0 = num / 10;
				double n1 = num % 10;
				number.transform.localPosition = new Vector3(46.54f, 76.98f, 0f);
				number.transform.Find("vpk_BounsPoker_Num2").gameObject.SetActive(false);
				number.transform.Find("vpk_BounsPoker_Num0").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n0;
				number.transform.Find("vpk_BounsPoker_Num1").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n1;
			}
			else
			{
				double n0 = num / 100;
				double n1 = num / 10 % 10;
				double n2 = num % 100;
				number.transform.localPosition = new Vector3(26.54f, 76.98f, 0f);
				number.transform.Find("vpk_BounsPoker_Num2").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n2;
				number.transform.Find("vpk_BounsPoker_Num0").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n0;
				number.transform.Find("vpk_BounsPoker_Num1").GetComponent<UISprite>().spriteName = "vpk_BounsPoker_Num" + n1;
			}
		}
		
		void showCount(int num)
		{
			// A value of -1 shows the sprite numbered 4.
			if(num == -1) num = 4;
			count.GetComponent<UISprite>().spriteName = "vpk_1bounspoker_num_" + num;
		}
		
		/// <summary>
		/// Kills any running flip first so a late tween or its callback can't undo the restored
		/// scales and active states.
		/// </summary>
		public void reset()
		{
			HOTween.Kill(_cardBack[0].transform);
			HOTween.Kill(_cardBack[1].transform);
			HOTween.Kill(_cardForward[0].transform);
			HOTween.Kill(_cardForward[1].transform);
			
			
			_cardGo[0].transform.localPosition = orgPos[0];
			_cardGo[1].transform.localPosition = orgPos[1];
			
			_cardBack[0].transform.localScale = Vector3.one;
			_cardBack[1].transform.localScale = Vector3.one;
			_cardForward[0].transform.localScale = Vector3.one;
			_cardForward[1].transform.localScale = Vector3.one;
			
			_cardBack[0].SetActive(true);
			_cardBack[1].SetActive(true);
			_cardForward[0].SetActive(false);
			_cardForward[1].SetActive(false);
		}
	}	
	
	/// <summary>
	/// The collider allows presses; the background and text sprites are faded by the button
	/// animations.
	/// </summary>
	private struct ROLLBTN
	{
		public BoxCollider _boxColl;
		public UISprite _background;
		public UISprite _txt;
	}
}
