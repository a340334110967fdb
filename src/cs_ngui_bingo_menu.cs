/*
 * Drives the bingo lobby menu: it binds the prefab's buttons and labels, picks the card count and
 * sends the buy request, and shows one of three auto-play widgets depending on the bet group's
 * Auto_mode (_autoType). Nearly all state lives on the shared cs_main bingo controller
 * (BetSelection, CardAmount, AutoPlay, AutoTimes and the robot fields), so this class mostly reads
 * and writes that object and then redraws. V_Create must run before the other handlers because it
 * fills every widget field. GameStateObs notifications drive the per-second label refresh in
 * Update and react to buy results. In robot mode, Update buys cards on its own near the end of the
 * wait.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;


public sealed class cs_ngui_bingo_menu : cs_ngui_base
{
	private const int NO_AUTO = 0;

	private const int CAN_AUTO = 1;

	private const int ALAWYS_AUTO = 2;

	private const int ROBOT_PLAY = 3;

	/// <summary>
	/// Auto_mode copied from the bet group in V_Create; 0 to 3 match the constants above, and -1
	/// only remains until V_Create runs.
	/// </summary>
	private int _autoType = -1;

	private int _curTime = 3;

	private GameObject _btnBack;

	private GameObject _btnContinue;

	private GameObject _btnAutoPlay;

	private GameObject _btnInfo;

	private GameObject _btnLeaderBoard;

	private GameObject _btnShop;

	private GameObject[] _btnCardSelection = new GameObject[4];

	private UILabel _labelJackPotPrize;

	private UILabel _labelTimer;

	private UILabel _labelCardsStandBy;

	private UILabel _labelAutoTimer;

	private GameObject _goAutoTimer;

	private UILabel _labelAutos;

	private GameObject _allAuto;

	private UILabel _labelAllAutoTimes;

	private GameObject _btnAllAuto;

	private UILabel _labelAllAuto;

	private GameObject _btnMinus;

	private GameObject _btnPlus;

	/// <summary>
	/// Seconds accumulated by Update; once past one second the labels are refreshed and one second
	/// is taken off.
	/// </summary>
	private float _tempTime;

	public cs_ngui_bingo_menu() : base(false, false)
	{
		base._prefabName = "inGameBingo/panel_bingo_menu";
		base._pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_labelTimer = base.bindGameObject("Label_timer").gameObject.GetComponent<UILabel>();
		_labelCardsStandBy = base.bindGameObject("Label_cardsInGame").gameObject.GetComponent<UILabel>();
		_btnBack = base.bindGameObject("button_back");
		_btnContinue = base.bindGameObject("button_continue");
		_btnAutoPlay = base.bindGameObject("button_auto");
		_btnInfo = base.bindGameObject("button_info");
		_btnLeaderBoard = base.bindGameObject("button_leaderborad");
		_btnShop = base.bindGameObject("button_shop");
		_goAutoTimer = base.bindGameObject("auto_timer");
		_labelAutoTimer = base.bindGameObject("auto_timer/label_auto").gameObject.GetComponent<UILabel>();
		_labelAutos = _btnAutoPlay.transform.Find("label_auto").GetComponent<UILabel>();
		// The group is found by BetSelection here, while Update and the bridge handler look it up
		// by BetSelection - 1 through getBingoGroupInfoData.
		cs_bingo_group_info_data_xml bingoGroupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
		bool flag = cs_xml_data.getInstance.getTournamentGame(bingoGroupInfoDataByGroupIndex.tournament_id, 1) == 1;
		_autoType = bingoGroupInfoDataByGroupIndex.Auto_mode;
		for (int i = 0; i < 4; i++)
		{
			string aTempStr = $"button_cards_{i + 1}";
			_btnCardSelection[i] = base.bindGameObject(aTempStr);
			if (bingoGroupInfoDataByGroupIndex != null)
			{
				// Button i buys i + 1 cards, so its price label is bet × (i + 1); with a bet of
				// 50, the four buttons read 50, 100, 150 and 200 as formatted by conversionCash.
				_btnCardSelection[i].transform.Find("label_cardsPrice").GetComponent<UILabel>().text = GMethod.conversionCash(bingoGroupInfoDataByGroupIndex.bet * (i + 1));
			}
		}
		_labelTimer.text = cs_main.getInstance.getCsBingo.ShowGameStateInfoString(cs_main.getInstance.getCsBingo.GameState, cs_main.getInstance.getCsBingo.GameStateParam1);
		_allAuto = base.bindGameObject("allAuto");
		_labelAllAutoTimes = base.bindGameObject("allAuto/label_allAutoTimes").GetComponent<UILabel>();
		_btnAllAuto = base.bindGameObject("allAuto/button_allAuto");
		_btnMinus = base.bindGameObject("allAuto/button_minus");
		_btnPlus = base.bindGameObject("allAuto/button_plus");
		_labelAllAuto = _btnAllAuto.transform.Find("label_auto").GetComponent<UILabel>();
		// Mode 2 turns auto-play on before InitAutoPlayBtn draws the button, so it starts in its
		// pressed look; clicks on it are ignored later.
		if (_autoType == 2)
		{
			cs_main.getInstance.getCsBingo.AutoPlay = 1;
		}
		InitAutoPlayBtn();
		InitCardsButton();
		_btnLeaderBoard.gameObject.SetActive(value: false);
		if (cs_xml_data.getInstance.isTournamentOpen() && flag)
		{
			_btnLeaderBoard.gameObject.SetActive(value: true);
		}
		// Mode 3 marks the session as robot-capable and forces AutoPlay to 1; the shop is hidden
		// while the robot is running.
		if (_autoType == 3)
		{
			cs_main.getInstance.getCsBingo.BingoRobot = true;
			cs_main.getInstance.getCsBingo.AutoPlay = 1;
			bool active = !cs_main.getInstance.getCsBingo.StartBingoRobot;
			_btnShop.SetActive(active);
		}
		setOrder(DefNguiOrder.BINGO_MENU);
	}

	/// <summary>
	/// Every click returns true, and a press returns the event's own bool value; any other event
	/// type returns false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btnBack))
			{
				cs_main.getInstance.getCsBingo.quitBingoGame();
				return true;
			}
			if (e.fromGameObj.Equals(_btnAutoPlay))
			{
				cs_bingo_group_info_data_xml bingoGroupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
				// Re-reads Auto_mode from the group rather than _autoType, so an always-auto group
				// cannot be switched off from this button.
				if (bingoGroupInfoDataByGroupIndex.Auto_mode == 2)
				{
					return true;
				}
				ClickAutoPlayBtn();
			}
			else if (e.fromGameObj.Equals(_btnInfo))
			{
				cs_bingo_main.getInstance.OpenBingoInformationPage();
			}
			else if (e.fromGameObj.Equals(_btnLeaderBoard))
			{
				cs_bingo_main.getInstance.OpenBingoTournamentRanking();
			}
			else if (e.fromGameObj.Equals(_btnShop))
			{
				cs_bingo_main.getInstance.OpenBingoShopPage();
			}
			else if (e.fromGameObj.Equals(_btnAllAuto))
			{
				SettingOfBingoRobot();
			}
			else if (e.fromGameObj.Equals(_btnMinus))
			{
				UpdateAllAutoPlayTime(-1);
			}
			else if (e.fromGameObj.Equals(_btnPlus))
			{
				UpdateAllAutoPlayTime(1);
			}
			else
			{
				cs_bingo_group_info_data_xml bingoGroupInfoDataByGroupIndex2 = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
				for (int i = 0; i < 4; i++)
				{
					// A card button both selects the amount and buys at once; ChooseCard must run
					// first because BuyCards reads CardAmount.
					if (e.fromGameObj.Equals(_btnCardSelection[i]))
					{
						ChooseCard(i);
						BuyCards();
					}
				}
			}
			return true;
		}
		if (e.evnetType == NguiEventType.onPress)
		{
			return (bool)e.value;
		}
		return false;
	}

	/// <summary>
	/// Only GAME_STATE notifications are handled: 1071 runs the timed refresh, and 1072 carries a
	/// result code in args[0].
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
		{
			return;
		}
		switch (notify_kind)
		{
		case 1071:
			Update();
			break;
		case 1072:
			switch ((int)args[0])
			{
			case 0:
			{
				int num = cs_main.getInstance.getCsBingo.BetSelection - 1;
				cs_bingo_group_info_data_xml bingoGroupInfoData = cs_xml_data.getInstance.getBingoGroupInfoData(num);
				// For an item group, the shop opens instead of stand-by, and in game state 2 the
				// bought card count is first taken back out of GameStateParam1.
				if (bingoGroupInfoData.isItem == 1)
				{
					if (cs_main.getInstance.getCsBingo.GameState == 2)
					{
						cs_main.getInstance.getCsBingo.GameStateParam1 -= cs_main.getInstance.getCsBingo.CardAmount;
					}
					cs_bingo_main.getInstance.OpenBingoShopPage();
				}
				else
				{
					cs_bingo_main.getInstance.GotoStandBy();
				}
				break;
			}
			// Codes 1 to 4 each post a type-1 message whose first argument is 2, carrying its own
			// localized text; other codes do nothing.
			case 1:
			{
				ArrayList arrayList3 = new ArrayList();
				arrayList3.Add(2);
				arrayList3.Add(GMethod.getLocalizeString("40141"));
				ArrayList args2 = arrayList3;
				cs_main.getInstance.getCsMM.addMessage(1, args2);
				break;
			}
			case 2:
			{
				ArrayList arrayList2 = new ArrayList();
				arrayList2.Add(2);
				arrayList2.Add(GMethod.getLocalizeString("40142"));
				ArrayList args3 = arrayList2;
				cs_main.getInstance.getCsMM.addMessage(1, args3);
				break;
			}
			case 3:
			{
				ArrayList arrayList5 = new ArrayList();
				arrayList5.Add(2);
				arrayList5.Add(GMethod.getLocalizeString("40143"));
				ArrayList args6 = arrayList5;
				cs_main.getInstance.getCsMM.addMessage(1, args6);
				break;
			}
			case 4:
			{
				ArrayList arrayList4 = new ArrayList();
				arrayList4.Add(2);
				arrayList4.Add(GMethod.getLocalizeString("40144"));
				ArrayList args5 = arrayList4;
				cs_main.getInstance.getCsMM.addMessage(1, args5);
				break;
			}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// On show, it redraws the auto widgets, clears the cached tournament ranking and the previous
	/// result, and refreshes the robot counter. The panel's active state follows isVisible in both
	/// directions.
	/// </summary>
	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{
			InitAutoPlayBtn();
			if (_autoType == 3)
			{
				bool active = !cs_main.getInstance.getCsBingo.StartBingoRobot;
				_btnShop.SetActive(active);
			}
			cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
			cs_main.getInstance.getCsBingo.RemoveResult();
			UpdateLabelAllAuto();
		}
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	/// <summary>
	/// Clears the selected marker on all four buttons and stores index + 1 as CardAmount; the
	/// marker itself is not turned back on here.
	/// </summary>
	private void ChooseCard(int index)
	{
		InitCardsButton();
		cs_main.getInstance.getCsBingo.CardAmount = index + 1;
	}

	private void InitCardsButton()
	{
		for (int i = 0; i < 4; i++)
		{
			_btnCardSelection[i].transform.Find("sprite_Selected").gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Hides all three auto widgets first, so only the one that matches _autoType shows; mode 0
	/// leaves everything hidden.
	/// </summary>
	private void InitAutoPlayBtn()
	{
		UISlicedSprite component = _btnAutoPlay.transform.Find("sprite_Background").GetComponent<UISlicedSprite>();
		UISlicedSprite component2 = _btnAllAuto.transform.Find("sprite_Background").GetComponent<UISlicedSprite>();
		_allAuto.SetActive(value: false);
		_btnAutoPlay.SetActive(value: false);
		_goAutoTimer.SetActive(value: false);
		switch (_autoType)
		{
		case 0:
			break;
		case 1:
			_btnAutoPlay.SetActive(value: true);
			// With no auto rounds left, auto-play is forced off before the button is drawn.
			if (cs_main.getInstance.getCsBingo.AutoTimes == 0)
			{
				cs_main.getInstance.getCsBingo.AutoPlay = 0;
			}
			_labelAutos.text = string.Format(GMethod.getLocalizeString("40140"), cs_main.getInstance.getCsBingo.AutoTimes);
			// Pressed look: the label drops to -6 with a darker outline and the down sprite. The
			// normal look uses -4, a green outline and the normal sprite.
			if (cs_main.getInstance.getCsBingo.AutoPlay == 1)
			{
				_labelAutos.gameObject.transform.localPosition = Vector3.up * -6f;
				_labelAutos.effectColor = new Color32(138, 107, 43, byte.MaxValue);
				component.spriteName = "bingo_button_auto_down";
			}
			else if (cs_main.getInstance.getCsBingo.AutoPlay == 0)
			{
				_labelAutos.gameObject.transform.localPosition = Vector3.up * -4f;
				_labelAutos.effectColor = new Color32(26, 214, 107, byte.MaxValue);
				component.spriteName = "bingo_button_auto_normal";
			}
			break;
		case 2:
			_btnAutoPlay.SetActive(value: true);
			if (cs_main.getInstance.getCsBingo.AutoPlay == 1)
			{
				_labelAutos.text = GMethod.getLocalizeString("40162");
				_labelAutos.gameObject.transform.localPosition = Vector3.up * -6f;
				_labelAutos.effectColor = new Color32(138, 107, 43, byte.MaxValue);
				component.spriteName = "bingo_button_auto_down";
			}
			else if (cs_main.getInstance.getCsBingo.AutoPlay == 0)
			{
				_labelAutos.text = GMethod.getLocalizeString("40162");
				_labelAutos.gameObject.transform.localPosition = Vector3.up * -4f;
				_labelAutos.effectColor = new Color32(26, 214, 107, byte.MaxValue);
				component.spriteName = "bingo_button_auto_normal";
			}
			break;
		case 3:
			_allAuto.SetActive(value: true);
			if (cs_main.getInstance.getCsBingo.StartBingoRobot)
			{
				_labelAllAuto.text = cs_xml_data.getInstance.getStr(7959);
				component2.spriteName = "bingo_button_auto_down";
			}
			else if (!cs_main.getInstance.getCsBingo.StartBingoRobot)
			{
				_labelAllAuto.text = cs_xml_data.getInstance.getStr(7971);
				component2.spriteName = "bingo_button_auto_normal";
				// Stopping the robot also clears any pending robot purchase, so Update will not
				// buy again.
				cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = 0;
			}
			UpdateLabelAllAuto();
			break;
		}
	}

	/// <summary>
	/// Toggles AutoPlay between 0 and 1; any other value becomes 1. It then redraws the button.
	/// </summary>
	private void ClickAutoPlayBtn()
	{
		if (cs_main.getInstance.getCsBingo.AutoPlay == 1)
		{
			cs_main.getInstance.getCsBingo.AutoPlay = 0;
		}
		else
		{
			cs_main.getInstance.getCsBingo.AutoPlay = 1;
		}
		InitAutoPlayBtn();
	}

	/// <summary>
	/// Toggles the robot on or off and hides the shop while it runs.
	/// </summary>
	private void SettingOfBingoRobot()
	{
		cs_main.getInstance.getCsBingo.StartBingoRobot = !cs_main.getInstance.getCsBingo.StartBingoRobot;
		bool active = !cs_main.getInstance.getCsBingo.StartBingoRobot;
		_btnShop.SetActive(active);
		InitAutoPlayBtn();
	}

	/// <summary>
	/// A CardAmount of 0 shows a fixed message instead of sending; otherwise the bet group, card
	/// count and AutoPlay flag go to the server.
	/// </summary>
	private void BuyCards()
	{
		int cardAmount = cs_main.getInstance.getCsBingo.CardAmount;
		if (cardAmount == 0)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(2);
			arrayList.Add("請選擇要玩的卡片張數");
			ArrayList args = arrayList;
			cs_main.getInstance.getCsMM.addMessage(1, args);
		}
		else
		{
			cs_net_sender_bingo.getInstance.SendBingoBuy(cs_main.getInstance.getCsBingo.BetSelection, cs_main.getInstance.getCsBingo.CardAmount, cs_main.getInstance.getCsBingo.AutoPlay);
		}
	}

	/// <summary>
	/// Called once a second from Update. In mode 1 it shows the remaining auto count while it is
	/// above 0 and swaps in the cooldown timer (AutoCD) at exactly 0; negative counts change
	/// nothing.
	/// </summary>
	private void ShowAutoTimer()
	{
		switch (_autoType)
		{
		case 1:
		{
			int autoTimes = cs_main.getInstance.getCsBingo.AutoTimes;
			if (autoTimes > 0)
			{
				_goAutoTimer.SetActive(value: false);
				_btnAutoPlay.SetActive(value: true);
				UILabel obj = _labelAutos;
				string text3 = (_labelAutos.text = string.Format(GMethod.getLocalizeString("40140"), autoTimes));
				obj.text = text3;
			}
			else if (cs_main.getInstance.getCsBingo.AutoTimes == 0)
			{
				_goAutoTimer.SetActive(value: true);
				_btnAutoPlay.SetActive(value: false);
				_labelAutoTimer.text = GMethod.getTimeFromSec(cs_main.getInstance.getCsBingo.AutoCD);
			}
			break;
		}
		case 2:
			_labelAutoTimer.text = GMethod.getLocalizeString("40162");
			break;
		}
	}

	/// <summary>
	/// Runs on notification 1071 rather than on its own. For example, 0.95 s plus a 0.1 s frame
	/// gives 1.05 &gt; 1, so the labels refresh and 0.05 s carries over.
	/// </summary>
	public void Update()
	{
		_tempTime += Time.deltaTime;
		if (_labelCardsStandBy != null && _labelTimer != null && _tempTime > 1f)
		{
			_tempTime -= 1f;
			_labelTimer.text = cs_main.getInstance.getCsBingo.ShowGameStateInfoString(cs_main.getInstance.getCsBingo.GameState, cs_main.getInstance.getCsBingo.GameStateParam1);
			int index = cs_main.getInstance.getCsBingo.BetSelection - 1;
			cs_bingo_group_info_data_xml bingoGroupInfoData = cs_xml_data.getInstance.getBingoGroupInfoData(index);
			// String 7954 gets the current player count in %1 and the group's least_Player in %2.
			_labelCardsStandBy.text = cs_xml_data.getInstance.getStr(7954).Replace("%1", cs_main.getInstance.getCsBingo.TotalPlayers.ToString()).Replace("%2", bingoGroupInfoData.least_Player.ToString());
			ShowAutoTimer();
		}
		// The robot acts only in game state 1 with GameStateParam1 below 10, a pending
		// BingoRobotBuyCardAmount, and either this menu or the tournament ranking visible.
		if (cs_main.getInstance.getCsBingo.StartBingoRobot && cs_main.getInstance.getCsBingo.BingoRobot && cs_main.getInstance.getCsBingo.GameState == 1 && cs_main.getInstance.getCsBingo.GameStateParam1 < 10 && cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount != 0 && (cs_bingo_main.getInstance.getNguiBingoMenu.visible || cs_bingo_main.getInstance.getNguiBingoTournamentRanking.visible))
		{
			// A counter at 0 ends the robot run and resets the counter to 999 for the next run.
			if (cs_main.getInstance.getCsBingo.BingoRobotPlayTimes == 0)
			{
				cs_main.getInstance.getCsBingo.StartBingoRobot = false;
				cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 999;
				InitAutoPlayBtn();
			}
			else
			{
				BingoRobotBuyCard();
				// Zeroing the pending amount makes this fire once per round, until something sets
				// the amount again.
				cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = 0;
			}
		}
	}

	/// <summary>
	/// Buys only if money stays strictly above zero afterwards. With 100 money, a bet of 25 and 4
	/// cards, the result is 0, so nothing is bought and message 7929 is posted.
	/// </summary>
	private void BingoRobotBuyCard()
	{
		double num = cs_player_self_data.getInstance.full_show_info.money;
		cs_bingo_group_info_data_xml bingoGroupInfoDataByGroupIndex = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
		double num2 = bingoGroupInfoDataByGroupIndex.bet * cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount;
		num -= num2;
		if (num > 0.0)
		{
			cs_main.getInstance.getCsBingo.CardAmount = cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount;
			BuyCards();
		}
		else
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(1);
			arrayList.Add(7929);
			arrayList.Add(false);
			ArrayList args = arrayList;
			cs_main.getInstance.getCsMM.addMessage(1, args);
		}
	}

	private void UpdateLabelAllAuto()
	{
		_labelAllAutoTimes.text = cs_main.getInstance.getCsBingo.BingoRobotPlayTimes.ToString();
	}

	/// <summary>
	/// Steps the robot play counter and wraps it in the range 1..999: 999 + 1 becomes 1, and 1 - 1
	/// becomes 999.
	/// </summary>
	private void UpdateAllAutoPlayTime(int value)
	{
		int num = cs_main.getInstance.getCsBingo.BingoRobotPlayTimes;
		num += value;
		if (num > 999)
		{
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 1;
		}
		else if (num < 1)
		{
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 999;
		}
		else
		{
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = num;
		}
		UpdateLabelAllAuto();
	}
}
