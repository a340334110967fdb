/*
 * Runs a drawer-picking mini-game with 18 drawers. The total win is added in Init, before any
 * pick, from the player's item type. Play starts the catwoman intro, and two flags wait for both
 * her sprite and Unity animations to finish before isStart allows picks. Each pick reveals the
 * next item type in the reward sequence, indexed by nDrawTime, and records its light per type. The
 * third drawer of one type starts spinning circles, blocks input and then opens every remaining
 * drawer, and End follows 2.5 s later. Reset undoes the reveals, the lights, the tweens and the
 * counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_BonusGameGangster : cs_BonusGameBase
{
	/// <summary>
	/// Wraps the catwoman object, driving its PackedSprite by index and its Unity Animation clips
	/// by name.
	/// </summary>
	class CATWOMAN
	{
		GameObject		_Catwoman ;
		PackedSprite	_CatwomanScript ;

		public CATWOMAN()
		{
		}

		public void Init( GameObject Go )
		{
			_Catwoman = Go ;
			_CatwomanScript = _Catwoman.GetComponent<PackedSprite>();
		}

		public void setAnime( int i )
		{
			_CatwomanScript.PlayAnim( i );
		}

		/// <summary>
		/// Stops the clip and rewinds it to time 0, so the named clip always plays from its start.
		/// </summary>
		public void setAnime( string s )
		{
			_Catwoman.GetComponent<Animation>().Stop();
			_Catwoman.GetComponent<Animation>()[s].time = 0;
			_Catwoman.GetComponent<Animation>().Play( s );
		}

		public PackedSprite getScript()
		{
			return _CatwomanScript ;
		}

		public void reInit()
		{
			_Catwoman.transform.localPosition = new Vector3( 895.1004f,-788.4933f,-11.29324f );
			_CatwomanScript.StopAnim();
		}
	}

	GameObject smallLight;
	GameObject textBar;
	GameObject BoardText;

	private CATWOMAN catwoman;
	private bool unityAnimeDone;
	private bool scriptAnimeDone;
	
	private cs_BonusRewardGangster _bonusRewardGangster;
	
	/// <summary>
	/// Maps an item type from 0 to 5 to the sprite frame shown for it. For example, type 2 shows
	/// frame 0.
	/// </summary>
	private int[] _nItemMapInverse = new int[]{1, 3, 0, 2, 5, 4};
	/// <summary>
	/// Per item type, the lights and score objects of up to three picked drawers, filled in pick
	/// order, with the slot counts kept in _nLightNum.
	/// </summary>
	private GameObject[,] _nLightObject = new GameObject[6,3];
	private GameObject[,] _nScoreObject = new GameObject[6, 3];
	
	private int[] _nLightNum = new int[6];
	
	/// <summary>
	/// Marks drawers opened by the player; drawers opened by openAllDrawer are not marked.
	/// </summary>
	private bool[] isDraw;
	/// <summary>
	/// Number of drawers revealed so far. It indexes the reward's item sequence, so it must advance
	/// once per reveal.
	/// </summary>
	private int nDrawTime = 0;
	
	/// <summary>
	/// Set when the intro has finished. Picks need both this and the base _isStart.
	/// </summary>
	private bool isStart;

	private List<Tweener> TurnCircleTweeners = new List<Tweener>();

	private int DRAWER_NUM = 18;


	public cs_BonusGameGangster() {}
	
	public override void Create()
	{
		_isStart = false;

		HOTween.Init(true, true, true);
		isDraw = new bool[DRAWER_NUM];
		for (int i = 0; i < isDraw.Length; i++)
		{
			isDraw[i] = false;
		}

		catwoman = new CATWOMAN();
		catwoman.Init(_background.transform.Find("Catwoman").gameObject);
		// The sprite callback and UnityAnimCompleted together form a handshake: whichever of the
		// two finishes second starts the swing and enables picking.
		catwoman.getScript().SetAnimCompleteDelegate(AnimFinished);

		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				_nLightObject[i, j] = null;
				_nScoreObject[i, j] = null;
			}
		}

		drawScore = new GameObject[DRAWER_NUM];
		smallLight = _middle.transform.Find("SmallLight").gameObject;

		_isCreate = true;
	}

	public override void Init(int gameLevel, int gamePlay, int[] rewardParams,int maxContainerNum)
	{
		if (!_isCreate)
		{
			Create();
		}

		if(GameConfig.DEBUG)
			Debug.Log("Play : " + gamePlay);
		_bonusRewardGangster = new cs_BonusRewardGangster(gameLevel, gamePlay, rewardParams,maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams,maxContainerNum);

		textBar = _background.transform.Find("textBar").gameObject;
		textBar.SetActive(false);

		BoardText = _foreground.transform.Find("BoardText").gameObject;
		BoardText.SetActive(false);
		
		// The win is fixed up front from the player's item type, before any drawer is picked.
		_bonusRewardGangster.AddPlayerGotScore(_bonusRewardGangster.getItemScore(_bonusRewardGangster.getPlayerGetItemType()));
	}

	public override void Play()
	{
		_isStart = true;
		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_"+1, false);
		catwoman.setAnime(0);
		catwoman.setAnime("CatwomanJump");
	}

	private void DrawByIndex(GameObject tempScore, int index, int colorIndex = 0)
	{
		GameObject draw = (GameObject)_middle.transform.Find("Draw" + index).gameObject;
		GameObject drawer = (GameObject)draw.transform.Find("Drawer" + index).gameObject;
		PackedSprite drawerSP = drawer.GetComponent<PackedSprite>();
		drawerSP.PlayAnim(0);
		
		GameObject jump = (GameObject)draw.transform.Find("Jump" + index).gameObject;
		GameObject treasure = (GameObject)jump.transform.Find("Treasure" + index).gameObject;
		PackedSprite treasureSP = treasure.GetComponent<PackedSprite>();
		
		// Reads the item type at the current nDrawTime. Callers increment nDrawTime only after
		// this call.
		int n = _bonusRewardGangster.getItemType(nDrawTime);

		jump.GetComponent<Animation>().Stop();
		jump.GetComponent<Animation>()["Jump"].time = 0;
		jump.GetComponent<Animation>().Play("Jump");
		
		treasure.GetComponent<Animation>().Stop();
		treasure.GetComponent<Animation>()["FadeIn"].time = 0;
		treasure.GetComponent<Animation>().Play("FadeIn");

		treasureSP.PlayAnim(0, _nItemMapInverse[n]);
		
		{
			// Random.value lies in [0,1], so time is usually 3 to 5. The loop is inclusive, so it
			// spawns time + 1 sparkles: a value of 0.5 gives time 4 and five sparkles.
			int time = Mathf.FloorToInt(Random.value * 3.0f + 3.0f);
			for (int i = 0; i <= time; i++)
			{
				GameObject lightObject = (GameObject)Instantiate(smallLight, Vector3.zero, new Quaternion(0, 0, 0, 0)) ;
				PackedSprite lightSP = lightObject.GetComponent<PackedSprite>();
				lightObject.transform.parent = draw.transform;
				lightObject.transform.localPosition = new Vector3(Random.value * 100 - 50, - Random.value * 50 - 10, -25);
				lightSP.PlayAnim(0, Mathf.FloorToInt(Random.value * 8));
			}
		}

		tempScore.transform.parent = draw.transform;
		ShowScore(tempScore, _bonusRewardGangster.getItemScore(n));
		tempScore.transform.localPosition = new Vector3(50, -75, -2);

		if (colorIndex != 0)
			SetScoreColor(tempScore, colorIndex);
	}

	private void unDrawByIndex(GameObject tempScore, int index)
	{
		Destroy(tempScore);

		GameObject draw = (GameObject)_middle.transform.Find("Draw" + index).gameObject;
		GameObject drawer = (GameObject)draw.transform.Find("Drawer" + index).gameObject;
		PackedSprite drawerSP = drawer.GetComponent<PackedSprite>();
		drawerSP.StopAnim();
		
		GameObject jump = (GameObject)draw.transform.Find("Jump" + index).gameObject;
		GameObject treasure = (GameObject)jump.transform.Find("Treasure" + index).gameObject;
		PackedSprite treasureSP = treasure.GetComponent<PackedSprite>();

        // Each drawer's jump goes back to its resting place, with z offset by a quarter unit per
        // index. For example, index 4 gives z = -7.822266.
        jump.transform.localPosition = new Vector3(0, -26.4f, -8.822266f + index * 0.25f);
		treasureSP.Color = new Color(1,1,1,0f);
		treasureSP.StopAnim();

		// Removes every child named with the "(Clone)" suffix, which covers the sparkle copies
		// spawned by DrawByIndex.
		for(int i = draw.transform.childCount - 1; i >= 0; i--)
		{
			GameObject obj = draw.transform.GetChild(i).gameObject;

			if (obj.name.EndsWith("(Clone)"))
			{
				Destroy(obj);
			}
		}
	}
	
	GameObject[] drawScore;
	
	/// <summary>
	/// Reveals every drawer the player left shut, with each one taking the next item type in
	/// sequence, then ends the game through the timed coroutine.
	/// </summary>
	private void openAllDrawer()
	{
		for (int i = 0; i < DRAWER_NUM; i++)
		{
			if (!isDraw[i])
			{
				drawScore[i] = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
				drawScore[i].transform.localScale = new Vector3(0.8f,0.8f,1);
				DrawByIndex(drawScore[i], i, 2);
				
				nDrawTime++;
			}
		}
		
		StartCoroutine("GameAnimationPerformances");
	}

	public override void TouchAction(cs_TouchBoxParam Param)
	{
		if (!isStart) return;
		if (!_isStart) return;

		switch (Param._mouseMode)
		{
		case "Drag":
			break;
				
		case "Down":
			{
				GameObject thisObj = Param._gameObject;
				// The index comes from the name after "Draw". For example, "Draw7" gives drawer 7.
				int index = int.Parse(thisObj.name.Substring("Draw".Length, thisObj.name.Length -  "Draw".Length));

				if (isDraw[index]) return;
				isDraw[index] = true;
				cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
				drawScore[index] = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
				drawScore[index].transform.localScale = new Vector3(0.8f,0.8f,1);
				DrawByIndex(drawScore[index], index, 2);

				// SHOW LIGHT 
				GameObject jump = (GameObject)thisObj.transform.Find("Jump" + (index).ToString()).gameObject;
				
				// Matches the item type DrawByIndex just used, because nDrawTime has not been
				// incremented yet.
				int n = _bonusRewardGangster.getItemType(nDrawTime);
				
				nDrawTime++;
				
				_nLightObject[n, _nLightNum[n]] = (GameObject)jump.transform.Find("Light" + (index)).gameObject;
				_nScoreObject[n, _nLightNum[n]] = drawScore[index];
				_nLightNum[n]++;
				
				// From the second match of a type onward, every light of that type loops its fade
				// and shows the item's frame.
				if (_nLightNum[n] >= 2)
				{
					for (int i = 0; i < 3; i++)
					{
						if (_nLightObject[n, i] != null)
						{
							_nLightObject[n, i].GetComponent<Animation>().Stop();
							_nLightObject[n, i].GetComponent<Animation>()["FadeLoop"].time = 0;
							_nLightObject[n, i].GetComponent<Animation>().Play("FadeLoop");
							PackedSprite _lightSprite = _nLightObject[n, i].GetComponent<PackedSprite>();
							
							_lightSprite.PlayAnim(0, _nItemMapInverse[n]);
						}
					}
				}
				
				// The third match of a type ends picking by clearing _isStart, so no type ever
				// needs a fourth slot.
				if (_nLightNum[n] == 3)
				{
					cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 2, false);
					catwoman.setAnime(2);
					
					for (int i = 0; i < 3; i++)
					{
						if (_nLightObject[n, i] != null)
						{
							_nLightObject[n, i].GetComponent<Animation>().Stop();
							_nLightObject[n, i].GetComponent<Animation>()["FadeLoop"].time = 0;
							_nLightObject[n, i].GetComponent<Animation>().Play("FadeLoop");
							GameObject TurnCircle = (GameObject)_middle.transform.Find("TurnCircle" + i).gameObject;
							TurnCircle.transform.position = new Vector3(_nLightObject[n, i].transform.position.x, _nLightObject[n, i].transform.position.y, TurnCircle.transform.position.z);
							// Each circle spins 360 degrees every 2.5 s, looping forever, and is
							// kept in the list so Reset can kill it.
							TurnCircleTweeners.Add( HOTween.To( TurnCircle.transform,
							                                    2.5f,
							                                    new TweenParms()
							                                    .Prop("eulerAngles", new Vector3(0, 0, 360))
							                                    .Ease(EaseType.Linear)
							                                    .Loops(-1)
							                                    ) );
							
							GameObject CircleLight = (GameObject)TurnCircle.transform.Find("CircleLight" + i).gameObject;
							// Only the last circle's pulse, 0.7 s out and back, calls
							// openAllDrawer when it completes, so the remaining drawers open once
							// after the pulses.
							if (i == 2)
							{
								_isStart = false;
								HOTween.To(CircleLight.transform,
								           0.7f,
								           new TweenParms()
								           .Prop("localScale", new Vector3(2f, 2f, 0f))
								           .Ease(EaseType.Linear)
								           .Loops(2, LoopType.YoyoInverse)
								           .OnComplete(openAllDrawer));
							}
							else
							{
								HOTween.To(CircleLight.transform,
								           0.7f,
								           new TweenParms()
								           .Prop("localScale", new Vector3(2f, 2f, 0f))
								           .Ease(EaseType.Linear)
								           .Loops(2, LoopType.YoyoInverse));
							}
						}
						if (_nScoreObject[n, i] != null)
						{
							SetScoreColor(_nScoreObject[n, i], 0);
						}
					}
				}
			}
			break;
				
		case "Up":
			break;
				
		default:
			break;
		}
	}

	private IEnumerator GameAnimationPerformances()
	{
		textBar.SetActive(false);
		BoardText.SetActive(false);

		yield return new WaitForSeconds(2.5f);
		End();
	}

	void AnimFinished(SpriteBase sp)
	{
		// Sprite side of the intro handshake. If the Unity animation already finished, picking
		// starts now; otherwise this records that the sprite is done.
		if (unityAnimeDone)
		{
			catwoman.setAnime(1);
			catwoman.setAnime("CatwomanSwing");

			isStart = true;
			
			textBar.SetActive(true);
			BoardText.SetActive(true);
		}
		else
		{
			scriptAnimeDone = true;
		}
	}
	
	public override void UnityAnimCompleted(GameObject GObj)
	{
		// Unity side of the same handshake as AnimFinished.
		if (scriptAnimeDone)
		{
			catwoman.setAnime(1);
			catwoman.setAnime("CatwomanSwing");

			isStart = true;

			textBar.SetActive(true);
			BoardText.SetActive(true);
		}
		else
		{
			unityAnimeDone = true;
		}
	}

	public override void End()
	{
		_bonusGame_info.SetEndInfo(_bonusRewardGangster.GetPlayerGotScore(),
			                          _bonusRewardGangster.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardGangster.GetPlayerNowTotalReward());
		// Clearing _isStart here rejects any late picks.
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}
	
	public override void Close()
	{
		Reset();

		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardGangster.GetPlayerNowTotalReward());
		
		_bonusRewardGangster = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	public override void Reset()
	{
		_bonusGame_info.SetStartInfo();
		catwoman.reInit();
		int i = 0;
		
		// Reverts all 18 drawers, whether the player opened them or not.
		for (i = 0; i < DRAWER_NUM; i++)
		{
			unDrawByIndex(drawScore[i], i);
		}

		for (i = 0; i < 3; i++)
		{
			for (int j = 0; j < 6; j++)
			{
				if (_nLightObject[j,i] != null)
				{
				    _nLightObject[j,i].GetComponent<Animation>().Stop();
					PackedSprite _lightSprite = _nLightObject[j, i].GetComponent<PackedSprite>();
					// Lights are hidden by setting alpha to 0 rather than being deactivated.
					_lightSprite.Color = new Color(1,1,1, 0);
				}
			}
		}
		
		for (i = 0; i < 3; i++)
		{
			GameObject circleObject = _middle.transform.Find("TurnCircle" + i).gameObject;
			circleObject.transform.localPosition = new Vector3(-186.0525f, 784.8044f, -2);
		}
		
		// Killing the looping spin tweens is needed because they never complete on their own.
		for (i = 0; i < TurnCircleTweeners.Count; i++)
		{
			TurnCircleTweeners[i].Kill();
		}
		TurnCircleTweeners.Clear();

		for (i = 0; i < isDraw.Length; i++)
		{
			isDraw[i] = false;
		}

		for (i = 0; i < 6; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				_nLightObject[i, j] = null;
				_nScoreObject[i, j] = null;
			}
		}

		nDrawTime = 0;
		isStart = false;
		// Clearing both handshake flags makes the next Play wait for both intro animations again.
		unityAnimeDone = false;
		scriptAnimeDone = false;
		
		_nLightObject = new GameObject[6, 3];
		_nScoreObject = new GameObject[6, 3];
		
		_nLightNum = new int[6];
	}

	public override void SetAutoEndScore()
	{
		_bonusRewardGangster.SetPlayerAutoScore();
	}
}
