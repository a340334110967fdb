/*
 * Shows the end-of-round bingo result as either a win panel (the player has ranks) or a lose
 * panel, animates it with HOTween and lets the player continue or share. V_postVisible picks the
 * panel, writes the reward labels and starts a tween chain; the chain's completion callbacks
 * reveal the buttons, play the sound, pop in the reward icons and, for a win only, post a
 * screenshot. _tempTime is a countdown that is idle at -1: showing the panel starts it, and every
 * continue path resets it. Update uses it in robot mode to return to the selection page by itself
 * after ten seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;


public class cs_ngui_bingo_result : cs_ngui_base
{
	private GameObject _panelResultContent;

	private GameObject _goBadResult;

	private GameObject _goBadResultBackGround;

	private GameObject _goBadResultTitle;

	private GameObject _goGoodResult;

	private GameObject _btnBadResultContinue;

	private GameObject _btnGoodResultContinue;

	private GameObject _btnShareResult;

	private UILabel _lbrankPlace;

	private GameObject _badResultItemRedStar;

	private GameObject _badResultItemExp;

	private GameObject _badResultItemCoin;

	private GameObject _badResultCoinLabel;

	private GameObject _goodResultItemRedStar;

	private GameObject _goodResultItemExp;

	private GameObject _goodResultItemCoin;

	private GameObject _goodResultCoinLabel;

	private bool _screenShot;

	/// <summary>
	/// -1 means idle; 0 or more is seconds since the panel was shown, used only for robot mode.
	/// </summary>
	private float _tempTime = -1f;

	public cs_ngui_bingo_result() : base(false, false)
	{
		base._prefabName = "inGameBingo/panel_bingo_result";
		base._pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_panelResultContent = base.bindGameObject("content");
		_goBadResult = base.bindGameObject("content/badResult");
		_goBadResultTitle = base.bindGameObject("content/badResult/title");
		_goBadResultBackGround = base.bindGameObject("content/badResult/background");
		_badResultItemRedStar = base.bindGameObject("content/badResult/background/bingo_item_redstar");
		_badResultItemExp = base.bindGameObject("content/badResult/background/bingo_item_exp");
		_badResultItemCoin = base.bindGameObject("content/badResult/background/bingo_item_coin");
		_badResultCoinLabel = base.bindGameObject("content/badResult/background/label_coinBonus");
		_goGoodResult = base.bindGameObject("content/goodResult");
		_goodResultItemRedStar = base.bindGameObject("content/goodResult/bingo_item_redstar");
		_goodResultItemExp = base.bindGameObject("content/goodResult/bingo_item_exp");
		_goodResultItemCoin = base.bindGameObject("content/goodResult/bingo_item_coin");
		_goodResultCoinLabel = base.bindGameObject("content/goodResult/label_coinBonus");
		_btnBadResultContinue = base.bindGameObject("content/badResult/button_continue");
		_btnGoodResultContinue = base.bindGameObject("content/goodResult/button_continue");
		_btnShareResult = base.bindGameObject("content/goodResult/button_share");
		_lbrankPlace = base.bindGameObject("content/goodResult/label_rankPlace").GetComponent<UILabel>();
		setOrder(DefNguiOrder.BINGO_SHOP);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btnBadResultContinue))
			{
				// Moves the lose background and title back to their off-screen start, so the next
				// BadResultAnimation can tween them down to zero again.
				_goBadResultBackGround.transform.localPosition = new Vector3(0f, 1000f, 0f);
				_goBadResultTitle.transform.localPosition = new Vector3(0f, 1000f, 0f);
				cs_bingo_main.getInstance.GotoSelectionPage();
				_tempTime = -1f;
			}
			else if (e.fromGameObj.Equals(_btnGoodResultContinue))
			{
				cs_bingo_main.getInstance.GotoSelectionPage();
				// Stops the robot countdown so Update does not navigate a second time.
				_tempTime = -1f;
			}
			else if (e.fromGameObj.Equals(_btnShareResult))
			{
				cs_game_social csGs = cs_main.getInstance.getCsGs;
				// Without a Facebook login it just leaves; otherwise it posts the image or first
				// asks for publish permissions.
				if (!csGs.isFacebookLogin())
				{
					cs_bingo_main.getInstance.GotoSelectionPage();
					return true;
				}
				if (csGs.checkPublishPermissions())
				{
					csGs.postImageToSN();
				}
				else
				{
					csGs.LogInWithPublishPermissions();
				}
				cs_bingo_main.getInstance.GotoSelectionPage();
				_tempTime = -1f;
			}
			return true;
		}
		if (e.evnetType == NguiEventType.onPress)
		{
			return (bool)e.value;
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
	}

	/// <summary>
	/// A non-empty PlayerSelfRank selects the win panel with ranks and total prize; otherwise the
	/// lose panel is used. The bingo request for the current bet group is sent on both show and
	/// hide.
	/// </summary>
	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{
			_goGoodResult.SetActive(value: false);
			_goBadResult.SetActive(value: false);
			List<int> playerSelfRank = cs_main.getInstance.getCsBingo.PlayerSelfRank;
			if (playerSelfRank.Count > 0)
			{
				SetRankPlace(playerSelfRank);
				_goGoodResult.transform.Find("label_gold").GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("40153"), GMethod.conversionCash(cs_main.getInstance.getCsBingo.MyTotalPrize, 2));
				RewriteResultData(_goodResultItemRedStar, _goodResultItemExp, _goodResultItemCoin, _goodResultCoinLabel);
				GoodResultAnimation();
			}
			else
			{
				RewriteResultData(_badResultItemRedStar, _badResultItemExp, _badResultItemCoin, _badResultCoinLabel);
				BadResultAnimation();
			}
			// Starts the robot auto-continue countdown.
			_tempTime = 0f;
		}
		cs_net_sender_bingo.getInstance.SendBingoRequest(0, cs_main.getInstance.getCsBingo.BetSelection);
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	/// <summary>
	/// In robot mode, after more than 10 seconds it waits while the jackpot reward panel is
	/// visible, then stops the countdown and goes back to selection. A play counter at 0 first ends
	/// the robot run and resets the counter to 999.
	/// </summary>
	public void Update()
	{
		if (!cs_main.getInstance.getCsBingo.BingoRobot)
		{
			return;
		}
		if (_tempTime > -1f)
		{
			_tempTime += Time.deltaTime;
		}
		if (!(_tempTime > 10f))
		{
			return;
		}
		if (cs_bingo_main.getInstance.getNguiBingoJPreward.visible)
		{
			return;
		}
		_tempTime = -1f;
		if (cs_main.getInstance.getCsBingo.BingoRobotPlayTimes == 0)
		{
			cs_main.getInstance.getCsBingo.StartBingoRobot = false;
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 999;
		}
		cs_bingo_main.getInstance.GotoSelectionPage();
	}

	/// <summary>
	/// Chinese and Simplified join the numbers with ", " inside template 40151; other languages add
	/// a suffix to each rank, so [1, 3] becomes "1ST, 3RD".
	/// </summary>
	private void SetRankPlace(List<int> rank)
	{
		string text = string.Empty;
		if (Localization.language == "Chinese" || Localization.language == "Simplified")
		{
			for (int i = 0; i < rank.Count; i++)
			{
				text += rank[i].ToString();
				if (i < rank.Count - 1)
				{
					text += ", ";
				}
			}
			text = string.Format(GMethod.getLocalizeString("40151"), text);
		}
		else
		{
			for (int j = 0; j < rank.Count; j++)
			{
				text = text + rank[j] + GetRankPlaceString(rank[j]);
				if (j < rank.Count - 1)
				{
					text += ", ";
				}
			}
		}
		_lbrankPlace.text = text;
	}

	/// <summary>
	/// Gives four x offsets, spaced 135 apart and centred on zero, for one to four entries; unused
	/// slots are 0, and any other count returns null.
	/// </summary>
	private float[] GetRankPlacePos(int count)
	{
		switch (count)
		{
		case 1:
			return new float[4];
		case 2:
			return new float[4]
			{
				-67.5f,
				67.5f,
				0f,
				0f
			};
		case 3:
			return new float[4]
			{
				-135f,
				0f,
				135f,
				0f
			};
		case 4:
			return new float[4]
			{
				-202.5f,
				-67.5f,
				67.5f,
				202.5f
			};
		default:
			return null;
		}
	}

	/// <summary>
	/// Only 1, 2 and 3 get their own suffix; every other rank gets "TH".
	/// </summary>
	private string GetRankPlaceString(int rank)
	{
		switch (rank)
		{
		case 1:
			return "ST";
		case 2:
			return "ND";
		case 3:
			return "RD";
		default:
			return "TH";
		}
	}

	private void BadResultAnimation()
	{
		_screenShot = false;
		_btnBadResultContinue.gameObject.SetActive(value: false);
		_goBadResult.SetActive(value: true);
		// Step one of the lose sequence: the background slides in over 0.5 s, then the title
		// bounces in.
		HOTween.To(_goBadResultBackGround.transform, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).OnComplete(AfterBadTitleMove));
	}

	private void AfterBadTitleMove()
	{
		HOTween.To(_goBadResultTitle.transform, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutBounce).OnComplete(AfterBadImageMove));
	}

	/// <summary>
	/// End of the lose sequence: the continue button appears only now, followed by the lose sound
	/// and the reward pop-in.
	/// </summary>
	private void AfterBadImageMove()
	{
		_btnBadResultContinue.gameObject.SetActive(value: true);
		cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Lose);
		ResultGetItem(_badResultItemRedStar, _badResultItemExp, _badResultItemCoin, _badResultCoinLabel);
	}

	private void GoodResultAnimation()
	{
		// Only a win sets the flag that ScreenShot checks.
		_screenShot = true;
		_btnGoodResultContinue.SetActive(value: false);
		_btnShareResult.SetActive(value: false);
		_goGoodResult.transform.localScale = Vector3.zero;
		_goGoodResult.SetActive(value: true);
		// The win panel scales from 0 to 1 over 1 s, and its buttons stay hidden until that
		// finishes.
		HOTween.To(_goGoodResult.transform, 1f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack).OnComplete(AfterGoodResultAnimation));
	}

	private void AfterGoodResultAnimation()
	{
		cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Win);
		ResultGetItem(_goodResultItemRedStar, _goodResultItemExp, _goodResultItemCoin, _goodResultCoinLabel);
		_btnGoodResultContinue.SetActive(value: true);
		_btnShareResult.SetActive(value: true);
	}

	/// <summary>
	/// Shrinks the four reward items to zero scale so ResultGetItem can pop them in, and writes
	/// their counts; a money reward of exactly 0 shows "+ 0".
	/// </summary>
	private void RewriteResultData(GameObject goRedStar, GameObject goExp, GameObject goCoin, GameObject goCoinLabel)
	{
		goRedStar.transform.localScale = Vector3.zero;
		goExp.transform.localScale = Vector3.zero;
		goCoin.transform.localScale = Vector3.zero;
		goCoinLabel.transform.localScale = Vector3.zero;
		goRedStar.transform.Find("sprite_count/label_count").GetComponent<UILabel>().text = "+" + cs_main.getInstance.getCsBingo.SlotItemRedStar;
		goExp.transform.Find("sprite_count/label_count").GetComponent<UILabel>().text = "+" + cs_main.getInstance.getCsBingo.SlotItemExp;
		if (cs_main.getInstance.getCsBingo.SlotItemMoney != 0.0)
		{
			string text = "+ " + GMethod.conversionCash(cs_main.getInstance.getCsBingo.SlotItemMoney);
			goCoinLabel.GetComponent<UILabel>().text = text;
		}
		else
		{
			goCoinLabel.GetComponent<UILabel>().text = "+ 0";
		}
	}

	/// <summary>
	/// Each item takes 0.2 s, started 0.2 s apart, so the coin label finishes at 0.8 s and then
	/// triggers ScreenShot.
	/// </summary>
	private void ResultGetItem(GameObject goRedStar, GameObject goExp, GameObject goCoin, GameObject goCoinLabel)
	{
		HOTween.To(goRedStar.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
		HOTween.To(goExp.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack).Delay(0.2f));
		HOTween.To(goCoin.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack).Delay(0.4f));
		HOTween.To(goCoinLabel.transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack).Delay(0.6f).OnComplete(ScreenShot));
	}

	private void ScreenShot()
	{
		if (_screenShot)
		{
			cs_main.getInstance.getCsGs.screenPostImage();
		}
	}
}
