/*
 * Runs the in-game bingo screen. V_Create builds up to four cards, a strip of drawn-number balls,
 * a seven-row rank board, a three-column jackpot slot and an item button, all under one panel.
 * Showing the panel calls StartGame, which resets every widget and fills the cards from the shared
 * bingo state in cs_main.getInstance.getCsBingo. Server notifications reach V_OnNguiBridge and
 * drive the play: drawn numbers, rank updates, good and bad bingo, item effects and slot results.
 * User clicks and drags arrive in V_OnNguiWndEvent, which mark blocks, claim bingo or page the
 * cards, and these send network messages. Update ticks the freeze masks, the tournament clock, the
 * item charge bar, the staged slot stop and robot play, with _startGame gating input and
 * _stopRolling with slotStopIndex gating the slot stop.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Controller for one bingo round. Per-round values such as card count, held item, charge clicks
/// and drawn numbers live in the shared getCsBingo object, not in this instance.
/// </summary>
public class cs_ngui_bingo_inGame : cs_ngui_base
{
	/// <summary>
	/// Per-rank prize weights read only in AddRankInfoAtBegin, where entry i is divided by 100000
	/// and scaled by _totalPrize to give the prize shown for rank i+1.
	/// </summary>
	private int[] _bingo_prize;
	/// <summary>
	/// Total prize pool from notification 1074, used to turn the weights in _bingo_prize into
	/// amounts.
	/// </summary>
	private double _totalPrize;
	/// <summary>
	/// When the draw count in notification 1075 equals this value, the round ends and the result
	/// page opens.
	/// </summary>
	private const int TOTAL_NUMBER = 75;
	/// <summary>
	/// Exactly this many card objects are built in V_Create; CardAmount indexes _bingoCards, so it
	/// must not exceed this.
	/// </summary>
	private const int MAX_CARD = 4;
	private const int ROW = 5;
	private const int COLUMN = 5;
	/// <summary>
	/// Equals ROW times COLUMN; each card's block list and click-state list hold this many entries.
	/// </summary>
	private const int NUMBERS_OF_BINGOCARD_BLOCKS = 25;
	private const int CLICK_STATE_FALSE = 0;
	private const int CLICK_STATE_TURE = 1;
	/// <summary>
	/// Number of balls created up front, and the highest slot index a ball may reach is this minus
	/// one.
	/// </summary>
	private const int TOTAL_SHOW_NUMBER = 7;
	/// <summary>
	/// X position for each ball slot index, 120 apart; a ball sent past 600 (to slot 6 at 720)
	/// fades out and is recycled.
	/// </summary>
	private int[] BingoMoveEndPoint = new int[]{ 0, 120, 240, 360, 480, 600, 720};	//風船動畫位移量
	private int _curTime = 3; //將提示用的時間存於這裡 倒數計時

	/// <summary>
	/// Frame counter 0 to 9 for the jackpot bar animation in JpHolderMove; it wraps to 0 after
	/// frame 9.
	/// </summary>
	private int jpStep,		//JP長條圖變化的進度標記
		slotResult;				//JP Slot結果
	/// <summary>
	/// Prize amount from notification 1083, added to SlotItemMoney when the slot result is the
	/// money reward.
	/// </summary>
	private double slotPrize;	//JP Slot得到的獎金
	
	/// <summary>
	/// Slot result codes: 0 shows three random faces; 1 lights all columns and shows the jackpot
	/// reward; 2, 3 and 4 show a flying gift and raise the matching counter.
	/// </summary>
	private const int SLOT_NO_REWARD = 0;
	private const int SLOT_GET_JP = 1;
	private const int SLOT_GET_EXP = 2;
	private const int SLOT_GET_MONEY = 3;
	private const int SLOT_GET_STAR = 4;
	
	/// <summary>
	/// Pool of ball objects for drawn numbers; ShowBingoNumber grows it by one when every ball is
	/// on screen.
	/// </summary>
	private List<BingoShowNumber> _bingoShowNumber = new List<BingoShowNumber>();	//顯示開出號碼
	/// <summary>
	/// Every rank notification is appended here; ReLoadRankInfoList reads the last three entries
	/// when it refills rows 3 to 5.
	/// </summary>
	private List<BingoRankInfo> _rankList = new List<BingoRankInfo>();
	
	/// <summary>
	/// Three final-face sprites, one per slot column, shown when a column stops rolling.
	/// </summary>
	private GameObject[] _goJackPotSlots = new GameObject[3];			//JP Slots
	private GameObject[] _goJackPotSlotlight = new GameObject[3];		//JP Slots light
	/// <summary>
	/// Rolling sprites, one per column, shown while the slot spins and hidden column by column in
	/// Update.
	/// </summary>
	private GameObject[] _goJackPotRollings = new GameObject[3];	//JP Slots 捲動的對象
	/// <summary>
	/// Random face indexes 1 to 4, one per column, used when the slot result is no reward.
	/// </summary>
	private int[] _slotResult = new int[3];		//JP Slot 顯是狀態	SlotResultItem 2->exp 3->money 4->redStar
	private int _curPage;
	private List<int> _jpNumbers = new List<int>();
	
	/// <summary>
	/// Built once in V_Create with MAX_CARD entries; only the first CardAmount are active in a
	/// round.
	/// </summary>
	private List<BingoCard> _bingoCards = new List<BingoCard>();
	private GameObject[] _goInfoNumber = new GameObject[75];
	private List<GameObject> _goInfoRank = new List<GameObject>();
	/// <summary>
	/// Rows 0 to 5 show ranks 1 to 6; row 6 is a staging row used when a rank above 6 slides in.
	/// </summary>
	private int _numberOfInfoRank = 7; 
	/// <summary>
	/// Account id shown in each rank row, 0 meaning empty; clicking a non-empty row broadcasts that
	/// id with notify kind 1000.
	/// </summary>
	private List<int> _uRank = new List<int>();
	
	private int _curCurrentClick;
	
	/// <summary>
	/// Index of the next slot column to stop, 0 to 2; reaching 3 finishes the stop sequence.
	/// </summary>
	private int slotStopIndex;	//JP Slots變化讀秒
	/// <summary>
	/// Set when a slot result arrives or the round ends; while true, Update stops one column per
	/// second.
	/// </summary>
	private bool _stopRolling;	//JP Slots可以變化
	/// <summary>
	/// Set by ShowSlotReward and acted on once in Update after the last column stops, then reset to
	/// 0.
	/// </summary>
	private int _jpSlotResult;	//JP Slot結果
	/// <summary>
	/// While false, V_OnNguiWndEvent ignores every UI event.
	/// </summary>
	private bool _startGame = false;	//開始遊戲
	private bool _endGame = false;	//遊戲結束
	/// <summary>
	/// One-based page of cards; each page shows two cards, so page p holds cards 2(p-1) and 2p-1.
	/// </summary>
	private int _curPageOfCard = 1;	//當前卡頁面
	
	//[purpose] bingo tournament
	private int _curTournamentTimer = 0;		//目前的tournament timer
	/// <summary>
	/// Decided once in V_Create from the current bet group; it switches the info area between
	/// next-reward and timer modes.
	/// </summary>
	private bool _isBingoTournament = false;	//判斷是不是bingo tournament開啟
	private int tournament_id;					//tournament id
	
	private GameObject _panelMatch = null;		//inGame panel
	private GameObject _cardGroup = null;		//bingo卡群組
	
	private UILabel _labelInfo = null;			//目前的號碼
	private UILabel _labelNextReward = null;	//目前的獎金
	private UILabel _labelTimer = null;			//tournament倒數計時
	private UILabel _labelCardsInGame = null;	//卡片數量
	
	private GameObject _goGameStart = null;		//開始遊戲的動畫
	private GameObject _numberGroup = null;		//showNumber群組
	private UILabel _labelofBtnRank = null;		//排名的title
	private bool _showRank = true;				//是否要顯示rank
	
	
	private GameObject _goJackPotGroup = null;	//Jack pot的Master
	private GameObject _goSlotGift = null;		//SLOT獎品
	private UISprite _spSlotGift = null;		//Slot獎品
	
	//[purpose] GameControl
	private GameObject _btnUp = null;
	private GameObject _goBtnUpGlow = null;		//提示可以要做捲動
	private GameObject _btnDown = null;
	private GameObject _goBtnDownGlow = null;	//提示可以要做捲動
	private GameObject _btnInfo = null;
	private GameObject _btnUseItem = null;
	private UISprite _spItemTitle = null;
	private UISprite _spItemCharge = null;
	private GameObject _goItemCharge = null;
	private GameObject _goItemGlow = null;
	private GameObject _goItemBox = null;
	private GameObject _goItemIcon = null;
	private UISprite _spItemIcon = null;
	private bool _itemColdDown = false;
	
	private GameObject _goRankInfo = null;
	private GameObject _goAirBalloons=null;	//氣球動畫
	private GameObject _goSpriteNextBingo =null;	//字樣
	/// <summary>
	/// True while the rank rows slide up after a rank above 6; ranks above 6 that arrive meanwhile
	/// are stored in _rankList but not animated.
	/// </summary>
	private bool _isRankMove = false;
	
	//[purpose] Slot的停止讀秒
	float stopRollingTimer = 0f;
	
	//[purpose] Tournament的倒數計時
	float tournamentClock = 0f;

	/// <summary>
	/// Group data loaded in StartGame from BetSelection minus one; its isItem field hides or shows
	/// the item button and gates the power-up sound.
	/// </summary>
	private cs_bingo_group_info_data_xml groupData;
	
	
	private GameObject _panelDrag = null;

	/// <summary>
	/// Number of two-card pages, set only when there are more than two cards.
	/// </summary>
	private int _maxPageOfCard = 0;
	
	/// <summary>
	/// Sets the prefab to load and registers for game-state and tournament notifications, which
	/// arrive later in V_OnNguiBridge.
	/// </summary>
	public cs_ngui_bingo_inGame() : base(false, false){
		
		_prefabName = "inGameBingo/panel_bingo_inGame";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
		attachObesrvCb(TournamentObs.Instance);
	}
	
	/// <summary>
	/// Builds the widget tree once by binding prefab children by path; StartGame later resets and
	/// reuses all of these objects for each round.
	/// </summary>
	protected override void V_Create() 
	{
		_panelMatch = bindGameObject("panel_bingo_match");
		_cardGroup = bindGameObject("panel_bingo_match/card/content");
		_labelInfo = bindGameObject("panel_bingo_match/game_info/label_info").GetComponent<UILabel>();
		_labelNextReward = bindGameObject ("panel_bingo_match/game_info/label_next_reward").GetComponent<UILabel>();
		_labelTimer = bindGameObject("panel_bingo_match/game_info/label_timer").GetComponent<UILabel>();

		_goAirBalloons = bindGameObject("panel_bingo_match/airBalloons");
		_goSpriteNextBingo = bindGameObject("panel_bingo_match/game_info/sprite_nextbingo");
		_labelCardsInGame = bindGameObject("panel_bingo_match/game_info/label_cards").GetComponent<UILabel>();
		_goGameStart = bindGameObject("panel_bingo_match/StartGame");
		_labelofBtnRank = bindGameObject("panel_bingo_match/button_rank/label").GetComponent<UILabel>();
		_numberGroup = bindGameObject("panel_bingo_match/showNumber");
		
		// All seven balls start hidden; ShowBingoNumber activates one per drawn number.
		for(int i = 0; i < TOTAL_SHOW_NUMBER; i++)
		{
			BingoShowNumber item = new BingoShowNumber(CreateBingoShowCards(_numberGroup, i));
			_bingoShowNumber.Add(item);
		}
		
		for(int i = 0; i < MAX_CARD; i++)
		{
			GameObject card = new GameObject();
			card.name = "Card" + i.ToString();
			card.transform.parent = _cardGroup.transform;
			
			// Two cards per row, 515 apart, rows 550 apart: card 0 at (-245,20), 1 at (270,20), 2
			// at (-245,-530), 3 at (270,-530). The 550 row height matches the page offset used in
			// SwitchCards.
			int xPos = -245 + (i % 2) * 515;
			int yPos = 20 - (i / 2) * 550;
			card.transform.localPosition = new Vector3(xPos, yPos, 0f);
			card.transform.localScale = Vector3.one;
			card.SetActive(false);
			
			// The blocks, star button and mask must exist before the BingoCard constructor runs,
			// because its Init call configures them.
			List<GameObject> blocks = CreateBingoCards(card);
			GameObject click = CreateBingoButton(card);
			GameObject masker = CreateMasker(card);
			BingoCard tmp = new BingoCard(card, blocks, click, masker);
			_bingoCards.Add(tmp);
		}
		
		//欄位出場時間、重新抓位
		_goRankInfo = bindGameObject("panel_bingo_match/rank_info");
		//排名
		for(int i = 0; i < _numberOfInfoRank; i++)
		{
			_goInfoRank.Add(CreateRankInfo(_goRankInfo, i));
			_uRank.Add(0);
		}
		
		_goJackPotGroup = bindGameObject ("panel_bingo_match/jackpot");
		_panelDrag = bindGameObject("panel_drag");
		
		_btnUp = bindGameObject("panel_bingo_match/button_up");
		_goBtnUpGlow = bindGameObject("panel_bingo_match/button_up/sprite_glow");
		_btnDown = bindGameObject("panel_bingo_match/button_down");
		_goBtnDownGlow = bindGameObject("panel_bingo_match/button_down/sprite_glow");
		_btnInfo = bindGameObject("panel_bingo_match/button_info");
		_btnUseItem = bindGameObject("panel_bingo_match/button_use_item");
		_goItemIcon = bindGameObject("panel_bingo_match/button_use_item/sprite_itemIcon");
		_goItemCharge = bindGameObject("panel_bingo_match/button_use_item/sprite_midground");
		_spItemCharge = _goItemCharge.gameObject.GetComponent<UISprite>();
		_spItemTitle = bindGameObject("panel_bingo_match/button_use_item/sprite_title").gameObject.GetComponent<UISprite>();
		_spItemIcon = _goItemIcon.gameObject.GetComponent<UISprite>();
		_goItemGlow = bindGameObject("panel_bingo_match/button_use_item/sprite_item_glow");
		_goItemBox = bindGameObject("panel_bingo_match/button_use_item/giftbox");
		
		// Slot sprites are bound as Sprite01 to Sprite03, with lights starting hidden.
		for(int i = 0; i <  _goJackPotSlots.Length; i++)
		{		
			string path = string.Format("panel_bingo_match/jackpot/slot/Sprite0{0}", i+1);
			_goJackPotSlots[i] = bindGameObject(path);
			
			path = string.Format("panel_bingo_match/jackpot/slot/Sprite_light_0{0}", i+1);
			_goJackPotSlotlight[i] = bindGameObject(path);
			_goJackPotSlotlight[i].SetActive(false);
			
		}
		
		for(int i = 0; i <  _goJackPotRollings.Length; i++)
		{		
			string path = string.Format("panel_bingo_match/jackpot/slotRolling/Sprite0{0}", i+1);
			_goJackPotRollings[i] = bindGameObject(path);
		}
		
		_goSlotGift = bindGameObject("panel_bingo_match/jackpot/slotGift");
		_spSlotGift = _goSlotGift.GetComponent<UISprite>();
		
		//[purpose] 確認是否是正在進行的bingo tournament
		cs_bingo_group_info_data_xml temp = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex (cs_main.getInstance.getCsBingo.BetSelection);
		
		//是否為bingo tournament
		bool isBingoTournament = cs_xml_data.getInstance.getTournamentGame(temp.tournament_id, (int)eTournamentGameId.BINGO) == (int)eTournament_game_index.NGUI_INGAME_BINGO;
		// Tournament mode starts with the next-bingo sprite and reward label hidden and the timer
		// shown; switchInfo later flips all three every five seconds.
		if(cs_xml_data.getInstance.isTournamentOpen() && isBingoTournament){
			_isBingoTournament = true;
			tournament_id = temp.tournament_id;
			_goSpriteNextBingo.SetActive(false);
			_labelNextReward.gameObject.SetActive(false);
			_labelTimer.gameObject.SetActive(true);
		
		}else {
			_isBingoTournament = false;
			_goSpriteNextBingo.SetActive(true);
			_labelNextReward.gameObject.SetActive(true);
			_labelTimer.gameObject.SetActive(false);
		}
		
		this.setOrder(DefNguiOrder.BINGO_MENU);
	}
	
	/// <summary>
	/// Before _startGame is set, every event is swallowed by returning true. Clicks are matched
	/// against the page buttons, the info button, the item button, the card blocks, the star
	/// buttons and the rank rows in that order.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if(!_startGame)
		{
			return true;
		}
		
		if(e.evnetType == NguiEventType.onClick)
		{
			if(e.fromGameObj.Equals(_btnUp))
			{			
				SwitchCards("up");
			}
			else if(e.fromGameObj.Equals(_btnDown))
			{
				SwitchCards("down");
			}
			else if(e.fromGameObj.Equals(_btnInfo))
			{
				cs_bingo_main.getInstance.OpenBingoInformationPage();
			}
			else if (e.fromGameObj.Equals(_btnUseItem))
	        {
				// An ItemIndex of 0 means no item is held, so the button opens the shop instead of
				// using an item.
				if(cs_main.getInstance.getCsBingo.ItemIndex == 0)
				{
					cs_bingo_main.getInstance.OpenBingoShopPageInGame();
					return true;
				}
				
				// In robot mode manual item use is ignored; Update fires the item itself once it
				// is charged.
				if(cs_main.getInstance.getCsBingo.BingoRobot)
				{
					return true;
				}
				
				UseItem(cs_main.getInstance.getCsBingo.ItemIndex);
	        }
			else 
			{
				// Only active cards are searched; the inner loop compares the clicked object with
				// each of the 25 blocks.
				for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
				{
					for(int j = 0; j < NUMBERS_OF_BINGOCARD_BLOCKS; j++)
					{
						if(e.fromGameObj.Equals(_bingoCards[i].GetBlock(j)))
						{
							if(cs_main.getInstance.getCsBingo.BingoRobot)
							{
								return true;
							}
							
							// Click toggles the mark and sends the hit to the server before the
							// answer check below.
							_bingoCards[i].Click(j);
							
							//判斷是否block被點中
							if(cs_main.getInstance.getCsBingo.CheckAnswer(_bingoCards[i].GetBlockNumber(j)) && _bingoCards[i].GetState(j))
							{
								//讓blocl顯示為粉紅
								_bingoCards[i].ClikckCurrent(j);
								
								//道具累積
								if(!cs_main.getInstance.getCsBingo.ItemColdDown && cs_main.getInstance.getCsBingo.ItemIndex != 0)
								{
									cs_main.getInstance.getCsBingo.CurrentClick += 1;
									ShowItemIcon();
								}
							}
						}
					}
					
					//這個跟點中block完全是兩回事
					if(e.fromGameObj.Equals(_bingoCards[i].GetClickButton()))
					{
						if(cs_main.getInstance.getCsBingo.BingoRobot)
						{
							return true;
						}
						
						_bingoCards[i].CheckWin();
					}
				}
				
				for(int i = 0; i < _goInfoRank.Count; i++)
				{
					if(e.fromGameObj.Equals(_goInfoRank[i]))
					{
						if(_uRank[i] != 0)
						{
							ArrayList args = new ArrayList();
							args.Add(_uRank[i]);
							CommonSubject.Instance.SubjectNotify(1000, args);
						}
					}
					
				}
				
			}
			
			return true;
		}
		else if(e.evnetType == NguiEventType.onPress)
		{
			// Press events return the pressed state carried in the event.
			return (bool)e.value;
		}
		else if(e.evnetType == NguiEventType.onDrag)
		{
			// Dragging only pages when there are three or more cards, that is, more than one page.
			if(cs_main.getInstance.getCsBingo.CardAmount < 3)
			{
				return false;
			}
			
			Vector2 dragValue = (Vector2)e.value;
			
			// Drags shorter than 5 units are swallowed without paging.
			if(dragValue.magnitude < 5f)
			{
				return true;
			}
			
			// The unit vertical component is subtracted from the raw one: a drag of (0,-10) gives
			// -9 and pages up, (0,10) gives 9 and pages down, while a mostly sideways (20,1) gives
			// about 0.95 and does nothing.
			float value = dragValue.y - dragValue.normalized.y;
			
			if(e.fromGameObj.Equals(_panelDrag))
			{
				
				if(value < -1f)
				{
					// Paging up by drag is skipped when GameConfig.ROLL_MODE is set; paging down
					// is not affected.
					if(!GameConfig.ROLL_MODE) SwitchCards("up");
				}
				else if(value > 1f)
				{
					SwitchCards("down");
				}
			}
			else
			{
				// A drag that starts on a card's mask also pages, since the mask covers the blocks
				// while it is shown.
				for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
				{
					if(e.fromGameObj.Equals(_bingoCards[i].GetBingoMasker()))
					{
						if(value < -1f)
						{
							if(!GameConfig.ROLL_MODE) SwitchCards("up");
						}
						else if(value > 1f)
						{
							SwitchCards("down");
						}
					}
				}
			}
		}
		
		return false;
	}
	
	#region BridgevBuy
	/// <summary>
	/// Handles server notifications by kind; game-state kinds cover room info, drawn numbers, bingo
	/// results, rank updates, items and the slot, and tournament updates drive the countdown.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.GAME_STATE)
		{
			switch (notify_kind)
			{
				//all player info
			case 1074:
					// Kind 1074 carries player count, total prize, next bingo number, jackpot flag
					// and next prize in that order.
					int playerAmount = (int)args[0];
					double totalPrize = (double)args[1];
					int nextBingoNumber = (int)args[2];
					int jpNumber = (int)args[3];
					double nextPrize = (double)args[4];
					
					// A nonzero jackpot value shows the jackpot group and starts the bar
					// animation, which chains through JpHolderMoveFinish into SoltAnimation.
					if(jpNumber != 0)
					{
						_goJackPotGroup.SetActive(true);
						JpHolderMove();
					}
					else
					{
						_goJackPotGroup.SetActive(false);
					}
					
					_totalPrize = totalPrize; //Rank需要
					
					_labelCardsInGame.text = string.Format("{0} Cards", playerAmount);
					_labelInfo.text = nextBingoNumber.ToString();
					_labelNextReward.text = GMethod.conversionCash(nextPrize, 1);
					
				break;
				
				//接收到開出的號碼
			case 1075:
						
					// Kind 1075 carries the draw count so far and the newly drawn number.
					int count = (int)args[0];
					int drawNumber = (int)args[1];
						
					// The ball is shown before cards react so the number strip updates even when
					// every card already has bingo.
					ShowBingoNumber(drawNumber);
					
					// For each card without bingo: HelpToBingo lights the star hint, AutoPlay 1
					// marks the number unless the card's mask is up (bingo or freeze), Helper
					// tints unmarked drawn numbers, and robot mode claims any finished line.
					for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
					{
						if(!_bingoCards[i].IsBingo)
						{
							_bingoCards[i].HelpToBingo();
						}
						
						if(cs_main.getInstance.getCsBingo.AutoPlay == 1 && !_bingoCards[i].IsBingo && !_bingoCards[i].GetBingoMaskState())
						{
							_bingoCards[i].AutoClick(drawNumber);
							ShowItemIcon();
						}
		                if (cs_main.getInstance.getCsBingo.Helper && !_bingoCards[i].IsBingo)
						{
			                _bingoCards[i].Helper(cs_main.getInstance.getCsBingo.GetAllResult());
		                }
		                if (!_bingoCards[i].IsBingo && cs_main.getInstance.getCsBingo.BingoRobot)
						{
			                _bingoCards[i].RobotBingo();
		                }
					}
					
					// The page-arrow glows are refreshed after every card has handled the new
					// number.
					ArrowHelper();
					
					// The draw that brings the count to TOTAL_NUMBER ends the round and stops the
					// slot.
					if(count == TOTAL_NUMBER)
					{
						_endGame = true;
						_stopRolling = true;
						cs_bingo_main.getInstance.GotoResultPage();
					}
					
			break;
				
				//玩家bad bingo
			case 1076:
					
					// Kind 1076 gives a card id and a value; the card with that id shows the
					// freeze mask only when the value is nonzero.
					double cardID = (double)args[0];
					int prize = (int)args[1];

					for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
					{
						if(_bingoCards[i].CardID == cardID)
						{
							if (prize != 0)
							{
								_bingoCards[i].SetBadResult();								
							}
						}
					}
			break;
				
				//接收到場上玩家排名資訊
			case 1077:
						
					// Kind 1077 carries rank, remaining count, account id, web uid, image, name,
					// prize and next-rank prize; the six display fields are repacked in the order
					// SetRankInfo reads them.
					ArrayList rankArgs = new ArrayList();
						
					int rank = (int)args[0];
					int remainder = (int)args[1];
					uint accid = (uint)args[2];
					string web_uid = (string)args[3];
					int profileImage = (int)args[4];
					string name = (string)args[5];
					double playerPrize = (double)args[6];
					double nextRankPrize = (double)args[7];
						
					rankArgs.Add(rank);
					rankArgs.Add(accid);
					rankArgs.Add(web_uid);
					rankArgs.Add(profileImage);
					rankArgs.Add(name);
					rankArgs.Add(playerPrize);
						
					SetRankInfo(rankArgs);
					
					// The info label switches from the next bingo number to the remaining count
					// once ranks start arriving.
					_labelInfo.text = remainder.ToString();
					_labelNextReward.text = GMethod.conversionCash(nextRankPrize, 1);
					
				// Fewer than 5 remaining plays the countdown sound; otherwise the someone-bingo
				// sound.
				if(remainder < 5)
				{
				    cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.RankCountDown);
				}
				else
				{
				    cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.SomeOneBingo);
				}
						
				// With 0 remaining the round ends; the result page opens here only if at least one
				// of this player's cards lacks bingo.
				if(remainder == 0)
				{
					int totalBingoCard = 0;
					
					for(int j = 0; j < cs_main.getInstance.getCsBingo.CardAmount; j++)
					{
						if(_bingoCards[j].IsBingo)
						{
							totalBingoCard++;
						}
					}
							
					_endGame = true;
					_stopRolling = true;
					
					if(totalBingoCard < cs_main.getInstance.getCsBingo.CardAmount)
					{
						cs_bingo_main.getInstance.GotoResultPage();
					}
				}
					
			break;
				
				//玩家good bingo
			case 1078:
					
					// Kind 1078 gives card id, prize and rank; the count includes the card just
					// updated, so with two cards the second confirmed bingo makes 2 of 2 and ends
					// the round.
					double cId = (double)args[0];
					double prizeAmount = (double)args[1];
					int currentRank = (int)args[2];
					int bingoCards = 0;
					
					for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
					{
						if(_bingoCards[i].CardID == cId)
						{
							_bingoCards[i].SetBingoResult(currentRank, prizeAmount);
						}
						
						if(_bingoCards[i].IsBingo)
						{
							bingoCards += 1;
						}
					}
					
					if(bingoCards == cs_main.getInstance.getCsBingo.CardAmount)
					{
						_endGame = true;
						_stopRolling = true;
						cs_bingo_main.getInstance.GotoResultPage();
					}
					
			break;
				
				//bingo jp
			case 1081:
				// Kind 1081 only refreshes the item button's title and widgets.
				ItemTitleSetting();
			break;
				
				//item use
			case 1082:
					
					// Kind 1082 carries card index, block value and item type.
					int cardIndex = (int)args[0];
					int blockNumber = (int)args[1];
					int itemType = (int)args[2];
					
					// A block value of 6 skips the single-card effect and instead refreshes helper
					// tints on every card without bingo.
					if(blockNumber != 6)
					{
						// args[1] is the item type and args[2] the block index (cs_main), which is
						// the order GetItemEffect(type, blockindex) takes.
						_bingoCards[cardIndex].GetItemEffect(blockNumber, itemType);
						// The special number is also recorded in the shared bingo state with the
						// same card index, block value and type.
						cs_main.getInstance.getCsBingo.SetSpecailNumber(cardIndex, blockNumber, itemType);
					}
					else
					{
						for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
						{
							if(cs_main.getInstance.getCsBingo.Helper && !_bingoCards[i].IsBingo)
							{
				                _bingoCards[i].Helper(cs_main.getInstance.getCsBingo.GetAllResult());
			                }
						}
					}
					
					// After either branch the current item index is requested again, which later
					// refreshes the button through 1081.
					cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest(cs_main.getInstance.getCsBingo.BetSelection);
					
			break;
				
				//接收JP slot獎品
			case 1083:

					// Kind 1083 stores the spin result and prize, paints the slot faces, and sets
					// _stopRolling so Update starts stopping the columns.
					cs_main.getInstance.getCsBingo.SpinResult = (int)args[0];
					slotPrize = (double)args[1];
					
					ShowSlotResult((int)args[0]);
					
					_stopRolling = true;
					
			break;
				
				//refresh 
			case 1084:
					// Kind 1084 refreshes the player count, the current number and the prize
					// label.
					int playerNumber = (int)args[0];
					int nowBingoNumber = (int)args[1];
					double prizeNumber = (double)args[2];
					_labelCardsInGame.text = string.Format("{0} Cards", playerNumber);
					_labelInfo.text = nowBingoNumber.ToString();
					_labelNextReward.text = GMethod.conversionCash(prizeNumber, 1);
					
			break;			
			}
		}
		
		if(suject.getSubjectKind() == SubjectKind.TOURNAMENT)
		{
			switch(notify_kind){
			//bingo tournament
			case (int)TournamentSubjectMsg.UPDATE_NOW_DATA:
				int id = (int)args[0];
				double pool = (double)args[1];
				int timer = (int)args[2];
				
				//bingo Tournament用來檢查是否結束
				if(id == tournament_id)
				{
					// Only updates for this tournament are used; a timer of 0 shows the pending
					// text instead of a countdown.
					if(timer != 0){
						updateTimer(timer);	
					}else{
						//這邊會有timer停止出現
						pending();
					}	
				}
				
				break;
			default :
				
				break;
			}	
		}
	}
	
	/// <summary>
	/// StartGame runs before the panel is activated, so the first visible frame already shows the
	/// reset round.
	/// </summary>
	protected override void V_postVisible(bool isVisible) 
	{
		if(isVisible)
		{
			StartGame();
		}
		
		_panelGameObj.SetActive(isVisible);
	}
	
	#endregion
	
	protected override void V_Destroy()
	{
	}
	
	/// <summary>
	/// Runs every frame once cards exist: freeze timers, tournament countdown, item charge, staged
	/// slot stop, item title and robot play, in that order.
	/// </summary>
	public void Update()
	{	
		if(cs_main.getInstance.getCsBingo.CardAmount == 0)
		{
			return ;
		}

		for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
		{
			if(_bingoCards[i] != null)
			{
				_bingoCards[i].timeupdate();
			}				
		}
		
		// The countdown only runs while seconds remain. Frame times gather in tournamentClock and
		// one second is taken off when it passes 1, so 0.6 plus 0.6 ticks once and leaves 0.2.
		// Every tick that lands on a multiple of 5 flips the info labels.
		if(_curTournamentTimer != 0){
			tournamentClock += Time.deltaTime;
			if(_isBingoTournament && tournamentClock > 1)
			{
				_curTournamentTimer --;
				_labelTimer.text = GMethod.getTimeFromSec(_curTournamentTimer);
				tournamentClock -= 1 ;
				if(_curTournamentTimer % 5 == 0)
				{
					switchInfo();
				}

			}
		}
		
		// The charge bar only moves toward its target while no cooldown runs.
		if(!cs_main.getInstance.getCsBingo.ItemColdDown)
		{
			ItemChargeSetting();
		}
		
		// Stops one column per second: after 1 second column 0 shows its final face, after 2
		// seconds column 1, and on the third stop slotStopIndex becomes 3 and the finish step
		// below runs in the same frame.
		if(_stopRolling)
		{
			stopRollingTimer += Time.deltaTime;

			if(stopRollingTimer > 1.0f)
			{
				_goJackPotSlots[slotStopIndex].SetActive(true);
				_goJackPotRollings[slotStopIndex].SetActive(false);
				
				slotStopIndex ++;
				stopRollingTimer -= 1.0f;
			}
			
			if( slotStopIndex > 2)
			{
				// In tournament mode, finishing the slot also requests fresh tournament data.
				if(_isBingoTournament)
				{
					cs_net_sender.getInstance.sendClientAction((uint)enumClientActionKind.TOURNAMENT_DATA_REQUEST, 0, cs_main.getInstance.getCsBingo.BetSelection);
				}
				
				_stopRolling  = false;
				slotStopIndex = 0;
				stopRollingTimer = 0f;
				
				// Jackpot lights all columns and shows the reward; results 2 to 4 show the gift; 0
				// shows nothing extra.
				switch(_jpSlotResult)
				{
					//JP
					case SLOT_GET_JP:
						
						for(int i = 0; i < _goJackPotSlotlight.Length; i++)
						{
							_goJackPotSlotlight[i].SetActive(true);
						}
						
						cs_bingo_main.getInstance.ShowJPreward(true);
						cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.JP);
						
					break;
					
					case SLOT_GET_EXP:
					case SLOT_GET_MONEY:
					case SLOT_GET_STAR:
						
						ShowSlotGift();
						
					break;
				}
			
				_jpSlotResult = 0;
				
				// Unless the round has ended, JpHodlerStay waits one second and then
				// DisableSoltGift restarts the jackpot bar animation.
				if(!_endGame)
				{
					JpHodlerStay();
				}
				
				// Returning here skips the item title and robot steps for this frame.
				return ;
			}
		}
		
		ItemTitleCharging();
		
		// In robot mode an item is used once the charge sprite has shrunk to height 2, the same
		// height UseItem accepts without three hits.
		if(cs_main.getInstance.getCsBingo.BingoRobot && cs_main.getInstance.getCsBingo.ItemIndex != 0 && _spItemCharge.height == 2)
		{
			UseItem(cs_main.getInstance.getCsBingo.ItemIndex);
		}

		// Robot mode tries to claim a finished line on every card without bingo each frame.
		for(int i = 0; i < cs_main.getInstance.getCsBingo.CardAmount; i++)
		{	
			if(!_bingoCards[i].IsBingo && cs_main.getInstance.getCsBingo.BingoRobot)
			{
				_bingoCards[i].RobotBingo();
			}	
		}
	}
	
	/// <summary>
	/// Creates one ball at the group origin; MoveBingoItem later moves it along BingoMoveEndPoint.
	/// Returns null if the prefab does not load.
	/// </summary>
	private GameObject CreateBingoShowCards(GameObject parent, int index)
	{
		string path = "_prefab/ngui/inGameBingo/item_bingo_number";
		GameObject goRes = GMethod.loadPrefab(path);

		if(goRes != null)
		{
			GameObject go = GameObject.Instantiate(goRes) as GameObject;
			go.transform.parent = parent.transform;
			go.name = "number" + index.ToString();
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.transform.localScale = Vector3.one;
			
			return go;
		}
		
		return null;
	}
	
	/// <summary>
	/// Places the card background, then 25 blocks in column order: i/5 picks the column (x step 89)
	/// and i%5 the row (y step -77), so block 7 sits at (63,-143).
	/// </summary>
	private List<GameObject> CreateBingoCards(GameObject card)
	{
		string path = "_prefab/ngui/inGameBingo/bingo_card_background";
		GameObject goRes = GMethod.loadPrefab(path);
		
		if(goRes != null)
		{
			GameObject go = GameObject.Instantiate(goRes) as GameObject;
			go.transform.parent = card.transform;
			go.transform.localPosition = new Vector3(150f, -140f, 0f);
			go.name = "Background";
			go.transform.localScale = Vector3.one;
		}
		
		List<GameObject> blocks = new List<GameObject>();
		
		for(int i = 0; i < NUMBERS_OF_BINGOCARD_BLOCKS; i++)
		{
			path = "_prefab/ngui/inGameBingo/button_bingo_block";
			goRes = GMethod.loadPrefab(path);

			if(goRes != null)
			{
				GameObject go = GameObject.Instantiate(goRes) as GameObject;
				go.transform.parent = card.transform;
				
				int xPos = -26 + (i / COLUMN) * 89;
				int yPos = 11 - (i % COLUMN) * 77;
				go.transform.localPosition = new Vector3(xPos, yPos, 0f);
				go.name = "Block" + i.ToString();
				go.transform.localScale = Vector3.one;
				
				blocks.Add(go);
			}
		}
		
		return blocks;
	}
		
	/// <summary>
	/// The star button that claims bingo sits below the 5 by 5 grid at (148,-375).
	/// </summary>
	private GameObject CreateBingoButton(GameObject card)
	{
		string path = "_prefab/ngui/inGameBingo/button_bingo_click";
		GameObject goRes = GMethod.loadPrefab(path);

		if(goRes != null)
		{
			GameObject go = GameObject.Instantiate(goRes) as GameObject;
			go.transform.parent = card.transform;
			go.name = "button_bingo_click";
			go.transform.localPosition = new Vector3(148f, -375f, 0f);
			go.transform.localScale = Vector3.one;
			
			return go;
		}
		
		return null;
	}
	
	/// <summary>
	/// The mask sits over the grid at (148,-160) and is used for both the good and bad result
	/// overlays.
	/// </summary>
	private GameObject CreateMasker(GameObject card)
	{
		string path = "_prefab/ngui/inGameBingo/sprite_mask";
		GameObject goRes = GMethod.loadPrefab(path);

		if(goRes != null)
		{
			GameObject go = GameObject.Instantiate(goRes) as GameObject;
			go.transform.parent = card.transform;
			go.name = "sprite_mask";
			go.transform.localPosition = new Vector3(148f, -160f, 0f);
			go.transform.localScale = Vector3.one;
			
			return go;
		}
		
		return null;
	}
	
	//預留：之後要增加之last number click 的資訊看版使用
	private GameObject CreateBingoInformationNumber(GameObject parent, int number)
	{
		string path = "_prefab/ngui/inGameBingo/sprite_info_number";
		GameObject goRes = GMethod.loadPrefab(path);

		if(goRes != null)
		{
			GameObject go = GameObject.Instantiate(goRes) as GameObject;
			go.transform.parent = parent.transform;
			go.name = "info_number" + number.ToString();
			go.transform.localPosition = new Vector3(- 80 + (number / 15) * 40, 140 - 20 * (number % 15), 0f);
			go.transform.localScale = Vector3.one;
			go.transform.Find("Label").GetComponent<UILabel>().text = (number + 1).ToString();
			
			return go;
		}
		
		return null;
	}
	
	/// <summary>
	/// Row i sits at y = 118 - 50i, so row 0 is at 118 and row 6 at -182; rows start hidden until
	/// ResetRankInfo.
	/// </summary>
	private GameObject CreateRankInfo(GameObject parent, int index)
	{
		string path = "_prefab/ngui/inGameBingo/item_rank_info";
		GameObject goRes = GMethod.loadPrefab(path);
		
		if(goRes != null)
		{
			GameObject go = GameObject.Instantiate(goRes) as GameObject;
			go.transform.parent = parent.transform;
			go.name = "rank_info" + index.ToString();

			go.transform.localPosition = new Vector3(80, 118 - 50 * index, 0f);
			go.transform.localScale = Vector3.one;
			go.SetActive(false);
			return go;
		}
		
		return null;
	}
	#region BingoCardSwitch
	
	/// <summary>
	/// Pairs one ball object with the slot index it is moving toward in BingoMoveEndPoint; the
	/// constructor hides the ball.
	/// </summary>
	class BingoShowNumber
	{
		private GameObject _goShowNumber;	//show number的對象
		private int _tragetPosIndex;		//看地幾格表單要跑
		
		public BingoShowNumber(GameObject goShowNumber)
		{
			_goShowNumber = goShowNumber;
			_goShowNumber.SetActive(false);
		}
		
		public GameObject goShowNumber{
			get{return _goShowNumber;}
			set{_goShowNumber = value;}
		}
		
		public int tragetPosIndex{
			get{return _tragetPosIndex;}
			set{_tragetPosIndex = value;}
		}
	}
	
	/// <summary>
	/// Read-only snapshot of one rank notification, kept in _rankList so the rows can be redrawn
	/// after a slide.
	/// </summary>
	class BingoRankInfo
	{
		private int _rank;
		private uint _accid;
		private string _web_uid;
		private int _profileImage;
		private string _name;
		private double _prize;
	
		public BingoRankInfo(int rank, uint accid, string web_uid, int profileImage, string name, double prize)
		{
			_rank = rank;
			_accid = accid;
			_web_uid = web_uid;
			_profileImage = profileImage;
			_name = name;
			_prize = prize;
		}
		
		public int Rank
		{
			get{return _rank;}
		}
		
		public uint AccID
		{
			get{return _accid;}
		}
		
		public string Web_UID
		{
			get{return _web_uid;}
		}
		
		public int ProfileImage
		{
			get{return _profileImage;}
		}
		
		public string Name
		{
			get{return _name;}
		}
		
		public double Prize
		{
			get{return _prize;}
		}	
	}
	
	/// <summary>
	/// "up" lowers the page and "down" raises it; going past either end restores the page and
	/// returns without any tween. Otherwise the card group tweens to y = (page - 1) * 550, so page
	/// 2 lifts cards 2 and 3 from y -530 to 20.
	/// </summary>
	private void SwitchCards(string rightorleft)
	{
		switch(rightorleft)
		{
			case "up":
				_curPageOfCard --;
				if(_curPageOfCard == 0)
				{
					_curPageOfCard = 1;
					return ;
				}
			break;
			
			case "down":
				_curPageOfCard ++;
				if(_curPageOfCard > _maxPageOfCard)
				{
					_curPageOfCard = _maxPageOfCard;
					return ;
				}
			break;
		}
		
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localPosition", new Vector3(0f, (_curPageOfCard - 1) * 550, 0f));
		HOTween.To(_cardGroup.transform, 0.5f, tweenParms);
		
		ResetButtonDownUp();
	}
	
	/// <summary>
	/// Shows both arrows, then hides up on page 1 or down on the last page, and re-evaluates the
	/// arrow glows.
	/// </summary>
	private void ResetButtonDownUp()
	{
		_btnUp.SetActive(true);
		_btnDown.SetActive(true);
		
		if(_curPageOfCard == 1)
		{
			_btnUp.SetActive(false);
		}
		else if(_curPageOfCard == _maxPageOfCard)
		{
			_btnDown.SetActive(false);
		}
		
		ArrowHelper();
	}
	
	/// <summary>
	/// Target height is 100 * (1 - 0.33 * hits): about 100, 67 and 34 for 0, 1 and 2 hits, and 0
	/// from three hits on, which also lights the glow. The bar shrinks one unit per frame and never
	/// grows here; UseItem's tween refills it.
	/// </summary>
	private void ItemChargeSetting()
	{
		if(_spItemCharge == null)
		{
			return ;
		}
		
		if(cs_main.getInstance.getCsBingo.ItemColdDown)
		{
			return ;
		}
		
		int tempCurrentClick = cs_main.getInstance.getCsBingo.CurrentClick;
		int targetHeight;
		
		if(tempCurrentClick < 3)
		{
			targetHeight = (int)(100 * (1 - 0.33f * tempCurrentClick));
		}
		else
		{
				// The power-up sound plays only on the frame the glow turns on, and only for
				// groups that have items.
				if(!_goItemGlow.activeSelf && groupData.isItem != 0)
				{
									cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.PowerUp);

				}
			
			_goItemGlow.SetActive(true);
			
			targetHeight = 0;	
		}
		
		if(_spItemCharge.height > targetHeight)
		{
			_spItemCharge.height -= 1;
		}	
	}
	
	/// <summary>
	/// The icon shows once at least one hit is charged; with no item held it shows a fixed sprite,
	/// otherwise the sprite for the held item index.
	/// </summary>
	private void ShowItemIcon()
	{
		if(_spItemIcon == null)
		{
			return ;
		}
		
		if(cs_main.getInstance.getCsBingo.CurrentClick > 0)
		{
			_spItemIcon.gameObject.SetActive(true);
		}
		else
		{
			_spItemIcon.gameObject.SetActive(false);
		}
		
		UISprite iconIcon = _spItemIcon.GetComponent<UISprite>();
		
		if(cs_main.getInstance.getCsBingo.ItemIndex == 0)
		{
			iconIcon.spriteName = "item_09_red";
		}
		else
		{
			iconIcon.spriteName = cs_main.getInstance.getCsBingo.GetItemSpriteNameByIndex(cs_main.getInstance.getCsBingo.ItemIndex);
		}
	}
	
	/// <summary>
	/// Proceeds with three or more hits or when the bar sits at height 2. It sends the use request,
	/// clears hits, starts cooldown, disables the button and tweens the bar back to 100 before
	/// ItemColdDownFinish runs.
	/// </summary>
	private void UseItem(int index)
	{
		if(cs_main.getInstance.getCsBingo.CurrentClick < 3 && _spItemCharge.height != 2)
		{
			return ;
		}
		
		cs_net_sender_bingo.getInstance.SendBingoUseItem(cs_main.getInstance.getCsBingo.BetSelection, index);
		cs_main.getInstance.getCsBingo.CurrentClick = 0;

		_spItemTitle.spriteName = subTitleSetting("item_title_cooling");
		cs_main.getInstance.getCsBingo.ItemColdDown = true;
		
		_btnUseItem.GetComponent<UIButton>().isEnabled = false;
		_spItemIcon.gameObject.SetActive(false);
		_goItemGlow.SetActive(false);
		
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("height", 100);
		tweenParms.OnComplete(ItemColdDownFinish);
		
		// The refill takes 10 seconds when items have cooldown and the item index is not 5,
		// otherwise 0.5 seconds, with a different sound for each.
		if(cs_main.getInstance.getCsBingo.ItemsHaveColdDown && cs_main.getInstance.getCsBingo.ItemIndex != 5)
		{
			HOTween.To(_spItemCharge, 10f, tweenParms);	
			cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Wave);
		}
		else
		{
			HOTween.To(_spItemCharge, 0.5f, tweenParms);
			cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Cooling);
		}
	}
	
	/// <summary>
	/// Ends cooldown, re-enables the button and redraws the title for the current item.
	/// </summary>
	private void ItemColdDownFinish()
	{
		cs_main.getInstance.getCsBingo.ItemColdDown = false;
		_btnUseItem.GetComponent<UIButton>().isEnabled = true;
		ItemTitleSetting();
	}
	
	/// <summary>
	/// Skipped during cooldown. With no item the button shows the buy title and gift box; with an
	/// item it shows the charge bar and icon.
	/// </summary>
	private void ItemTitleSetting()
	{
		if(cs_main.getInstance.getCsBingo.ItemColdDown)
		{
			return ;
		}
	
		if(cs_main.getInstance.getCsBingo.ItemIndex == 0)
		{
			_spItemTitle.spriteName = subTitleSetting("item_title_buy");
			_goItemBox.SetActive(true);
			_goItemCharge.SetActive(false);
			_goItemIcon.SetActive(false);
		}
		else
		{
			_spItemTitle.spriteName = subTitleSetting("item_title_charging");
			_goItemBox.SetActive(false);
			_goItemCharge.SetActive(true);
			_goItemIcon.SetActive(true);
		}
	}
	
	/// <summary>
	/// Runs each frame outside cooldown and switches the title between charging and power-up at
	/// three hits.
	/// </summary>
	public void ItemTitleCharging()
	{
		if(cs_main.getInstance.getCsBingo.ItemColdDown)
		{
			return ;
		}
		
		if(cs_main.getInstance.getCsBingo.CurrentClick < 3)
		{
			_spItemTitle.spriteName = subTitleSetting("item_title_charging");
		}
		else if(cs_main.getInstance.getCsBingo.CurrentClick >= 3)
		{	
			_spItemTitle.spriteName = subTitleSetting("item_title_powerup");
		}
	}
	#endregion BingoCardSwitch
	
	#region BingoInfoMove
	/// <summary>
	/// StartGame calls this and then shows the board again further down.
	/// </summary>
	private void HiedInfo()
	{
		_goRankInfo.SetActive(false);
	}
	
	#endregion BingoInfoMove
	
	#region BingoNumber
	
	/// <summary>
	/// Returns every ball to the origin, hidden, fully opaque and at slot index 0.
	/// </summary>
	private void ResetBingoNumber()
	{
		for(int i = 0; i < _bingoShowNumber.Count; i ++)
		{
			_bingoShowNumber[i].tragetPosIndex = 0;
			_bingoShowNumber[i].goShowNumber.transform.localPosition = Vector3.zero;
			_bingoShowNumber[i].goShowNumber.SetActive(false);
			
			for(int j = 0; j < _bingoShowNumber[i].goShowNumber.transform.childCount; j ++)
			{
				_bingoShowNumber[i].goShowNumber.transform.GetChild(j).GetComponent<UISprite>().alpha = 1f;
			}
		}
	}
	
	/// <summary>
	/// Moves each visible ball one slot to the right, capped at slot 6. Called right after
	/// ShowBingoNumber shows the new ball at slot 0, so the newest ball ends at x 120.
	/// </summary>
	private void BingoNumberMove()
	{
		for(int i = 0; i < _bingoShowNumber.Count; i ++)
		{
			if(_bingoShowNumber[i].goShowNumber.activeSelf)
			{
				HOTween.Kill(_bingoShowNumber[i].goShowNumber);
				_bingoShowNumber[i].tragetPosIndex ++;
				
				if(_bingoShowNumber[i].tragetPosIndex > TOTAL_SHOW_NUMBER - 1)
				{
					_bingoShowNumber[i].tragetPosIndex = TOTAL_SHOW_NUMBER - 1;
				}
				
				MoveBingoItem(_bingoShowNumber[i]);
			}
		}
	}
	
	/// <summary>
	/// A ball already past x 480 (at 600 or 720) starts fading while it moves; one moving from 480
	/// to 600 stays visible, so at most five balls stay in view.
	/// </summary>
	private void MoveBingoItem(BingoShowNumber item)
	{
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localPosition", new Vector3(BingoMoveEndPoint[item.tragetPosIndex], 0, 0));
		
		if(item.goShowNumber.transform.localPosition.x + 120f > 600f)
		{
			BingoItemDisappear(item);
		}
		
		tweenParms.OnComplete(MoveFinish, item);
		HOTween.To(item.goShowNumber.transform, 0.5f, tweenParms);
	}
	
	/// <summary>
	/// The ball arrives as element 0 of the callback parameters; one that landed past 600 is hidden
	/// and reset to slot 0.
	/// </summary>
	private void MoveFinish(TweenEvent data)
	{
		BingoShowNumber item = (BingoShowNumber)((object[])data.parms)[0];
		
		if(item.goShowNumber.transform.localPosition.x > 600f)
		{
			item.goShowNumber.transform.localPosition = Vector3.zero;
			
			item.goShowNumber.SetActive(false);
			item.tragetPosIndex = 0;
		}
		
	}
	
	/// <summary>
	/// Fades every child sprite to alpha 0 over 0.5 seconds; only the last child's tween carries
	/// the reset callback, so the reset runs once.
	/// </summary>
	private void BingoItemDisappear(BingoShowNumber item)
	{

		for(int i = 0; i < item.goShowNumber.transform.childCount; i ++)
		{
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("alpha", 0);
			
			if(i == item.goShowNumber.transform.childCount - 1)
			{
				tweenParms.OnComplete(ResetBingoItem, item);
			}
			
			HOTween.To(item.goShowNumber.transform.GetChild(i).GetComponent<UISprite>(), 0.5f, tweenParms);
		}
	}
	
	/// <summary>
	/// Fades every child sprite of the object back to alpha 1 over 0.5 seconds.
	/// </summary>
	private void BingoItemVisable(GameObject obj)
	{
		for(int i = 0; i < obj.transform.childCount; i ++)
		{
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("alpha", 1);
				
			HOTween.To(obj.transform.GetChild(i).GetComponent<UISprite>(), 0.5f, tweenParms);
		}
	}
	
	/// <summary>
	/// Hides the ball, restores full alpha on its children and returns it to the origin so
	/// ShowBingoNumber can reuse it.
	/// </summary>
	private void ResetBingoItem(TweenEvent data)
	{
		BingoShowNumber item = (BingoShowNumber)((object[])data.parms)[0];
		item.goShowNumber.SetActive(false);
		item.tragetPosIndex = 0;
		
		for(int i = 0; i < item.goShowNumber.transform.childCount; i ++)
		{
			item.goShowNumber.transform.GetChild(i).GetComponent<UISprite>().alpha = 1f;
		}
		
		item.goShowNumber.transform.localPosition = Vector3.zero;
	}
	#endregion BingoNumber
	
	#region BingoRankInfo
	
	/// <summary>
	/// Args must be rank, account id, web uid, image, name and prize in that order. Ranks 1 to 6
	/// fill row rank - 1 with a pop-in, rank 1 using face style 2. A rank above 6 starts the slide
	/// only when no slide is running.
	/// </summary>
	private void SetRankInfo(ArrayList args)
	{
		int rank = (int)args[0];
		uint accid = (uint)args[1];
		string web_uid = (string)args[2];
		int profileImage = (int)args[3];
		string name = (string)args[4];
		double prize = (double)args[5];
		
		BingoRankInfo rankInfo = new BingoRankInfo(rank, accid, web_uid, profileImage, name, prize);
		_rankList.Add(rankInfo);

		if(rank <= 6)
		{
			if(rank == 1)
			{
				ShowFace(web_uid, name, profileImage, _goInfoRank[rank - 1].transform.GetChild(0).gameObject, 2);
			}
			else
			{
				ShowFace(web_uid, name, profileImage, _goInfoRank[rank - 1].transform.GetChild(0).gameObject, 0);
			}
		
			_goInfoRank[rank - 1].transform.Find("label_title").GetComponent<UILabel>().text = name;	
			
			_goInfoRank[rank - 1].transform.Find("label_gold").GetComponent<UILabel>().text = GMethod.conversionCash(prize, 1);
			
			_goInfoRank[rank - 1].SetActive(true);
			
			_uRank[rank - 1] = (int)accid;
			
			ScaleRankInfo(_goInfoRank[rank - 1]);
		}
		else if(rank > 6 && !_isRankMove)
		{
			_isRankMove = true;
			AddRankDataToInfoUI();
		}
	}
	
	/// <summary>
	/// Writes the newest stored rank into staging row 6, then fades row 3 out; completion of the
	/// gold label fade starts MoveRankInfoAnimation.
	/// </summary>
	private void AddRankDataToInfoUI()
	{
		BingoRankInfo temp = _rankList[_rankList.Count - 1];
		
		for(int j = 0; j < _goInfoRank.Count; j++)
		{
			ShowFace(temp.Web_UID, temp.Name, temp.ProfileImage, _goInfoRank[6].transform.GetChild(0).gameObject, 0);
			_goInfoRank[6].transform.Find("label_rank").gameObject.SetActive(true);
			_goInfoRank[6].transform.Find("label_rank").GetComponent<UILabel>().text = temp.Rank.ToString();
			_goInfoRank[6].transform.Find("label_title").GetComponent<UILabel>().text = temp.Name;
			_goInfoRank[6].transform.Find("label_gold").GetComponent<UILabel>().text = GMethod.conversionCash(temp.Prize, 1);
			
			_uRank[6] = (int)temp.AccID;
			
			_goInfoRank[6].SetActive(true);
			
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("alpha", 0);
			
			HOTween.To(_goInfoRank[3].transform.GetChild(0).GetComponent<UITexture>(), 0.5f, tweenParms);
			HOTween.To(_goInfoRank[3].transform.Find("label_rank").GetComponent<UILabel>(), 0.5f, tweenParms);
			HOTween.To(_goInfoRank[3].transform.Find("label_title").GetComponent<UILabel>(), 0.5f, tweenParms);
			
			TweenParms tweenGoldParms = new TweenParms();
			tweenGoldParms.Prop("alpha", 0);
			tweenGoldParms.OnComplete(MoveRankInfoAnimation);
			HOTween.To(_goInfoRank[3].transform.Find("label_gold").GetComponent<UILabel>(), 0.5f, tweenGoldParms);
		}
	}
	
	/// <summary>
	/// Hides the faded row 3 and slides rows 4, 5 and 6 up by one row each.
	/// </summary>
	private void MoveRankInfoAnimation()
	{
		_goInfoRank[3].SetActive(false);
		MoveRankInfo(_goInfoRank[4]);
		MoveRankInfo(_goInfoRank[5]);
		MoveRankInfo(_goInfoRank[6]);
	}
	
	/// <summary>
	/// Moves a row up 50 units, one row height; only row 6's tween triggers the list reload when it
	/// finishes.
	/// </summary>
	private void MoveRankInfo(GameObject obj)
	{
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localPosition", new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + 50f, obj.transform.localPosition.z));
		
		if(obj.Equals(_goInfoRank[6]))
		{
			tweenParms.OnComplete(ReLoadRankInfoList);
		}
		
		HOTween.To(obj.transform, 0.5f, tweenParms);
	}
	
	/// <summary>
	/// Pops a row in by scaling from 3 to 1 over half a second.
	/// </summary>
	private void ScaleRankInfo(GameObject obj)
	{
		obj.transform.localScale = Vector3.one * 3f;
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", Vector3.one);		
		HOTween.To(obj.transform, 0.5f, tweenParms);
	}
	
	/// <summary>
	/// Callback form that reads the row from the tween parameters, pops it in and reloads the list
	/// afterwards.
	/// </summary>
	private void ScaleRankInfoAfterMoving(TweenEvent data)
	{
		GameObject obj = (GameObject)((object[])data.parms)[0];
		obj.transform.localScale = Vector3.one * 3f;
		
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", Vector3.one);
		tweenParms.OnComplete(ReLoadRankInfoList);
		
		HOTween.To(obj.transform, 0.5f, tweenParms);
	}
	
	
	
	/// <summary>
	/// Redraws one row from a stored rank, with its rank shown as a label.
	/// </summary>
	private void ReWriteRankInfoData(GameObject obj, BingoRankInfo data)
	{
		ShowFace(data.Web_UID, data.Name, data.ProfileImage, obj.transform.GetChild(0).gameObject, 0);
		obj.transform.Find("label_rank").gameObject.SetActive(true);
		obj.transform.Find("label_rank").GetComponent<UILabel>().text = data.Rank.ToString();
		obj.transform.Find("label_title").GetComponent<UILabel>().text = data.Name;
		obj.transform.Find("label_gold").GetComponent<UILabel>().text = GMethod.conversionCash(data.Prize, 1);
	}
	
	/// <summary>
	/// Snaps rows 3 to 6 back to their home positions and fills rows 3, 4 and 5 with the last three
	/// stored ranks: with 9 entries, indexes 6, 7 and 8. Row 3 gets full alpha again and row 5 pops
	/// in.
	/// </summary>
	private void ReLoadRankInfoList()
	{
		_goInfoRank[6].SetActive(false);
		for(int i = 3; i < 7; i ++)
		{
			_goInfoRank[i].transform.localPosition = new Vector3(80, 118 - 50 * i, 0);
		}
		
		ReWriteRankInfoData(_goInfoRank[3], _rankList[_rankList.Count - 3]);
		ReWriteRankInfoData(_goInfoRank[4], _rankList[_rankList.Count - 2]);
		ReWriteRankInfoData(_goInfoRank[5], _rankList[_rankList.Count - 1]);
		
		_uRank[3] = (int)_rankList[_rankList.Count - 3].AccID;
		_uRank[4] = (int)_rankList[_rankList.Count - 2].AccID;
		_uRank[5] = (int)_rankList[_rankList.Count - 1].AccID;
		
		_goInfoRank[3].transform.GetChild(0).GetComponent<UITexture>().alpha = 1f;
		_goInfoRank[3].transform.Find("label_title").GetComponent<UILabel>().alpha = 1f;
		_goInfoRank[3].transform.Find("label_gold").GetComponent<UILabel>().alpha = 1f;
		_goInfoRank[3].transform.Find("label_rank").GetComponent<UILabel>().alpha = 1f;	
		_goInfoRank[3].SetActive(true);
		_goInfoRank[6].SetActive(false);
		
		ScaleRankInfoAfterMoving();
	}
	
	/// <summary>
	/// Pops row 5 in and clears the slide flag when done.
	/// </summary>
	private void ScaleRankInfoAfterMoving()
	{
		_goInfoRank[5].transform.localScale = Vector3.one * 3f;
		
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", Vector3.one);
		tweenParms.OnComplete(FinishRankMoveAnimation);
		
		HOTween.To(_goInfoRank[5].transform, 0.5f, tweenParms);
	}
	
	private void FinishRankMoveAnimation()
	{
		_isRankMove = false;
	}
	
	/// <summary>
	/// A web uid whose first character is not NUL names the face object after that uid and loads
	/// the remote picture. Otherwise a name other than "Guest" after trimming NULs uses the local
	/// image by index, and a guest uses local image 98.
	/// </summary>
	public void ShowFace(string web_UID, string name, int profileImage, GameObject face, int faceStyle = 0)
	{
		if(web_UID.Length>0 && web_UID[0] != '\0')
		{
			face.name = web_UID;
			cs_main.getInstance.getCsWS.showProfileImage(face, faceStyle );
		}
		else if(name.Trim(new char[]{'\x0000'}).CompareTo("Guest") != 0)
		{
			GMethod.showLocalProfileImage(face, profileImage, faceStyle);
		}
		else
		{
			GMethod.showLocalProfileImage(face, 98, faceStyle);
		}
	}
	
	/// <summary>
	/// Clears stored ranks and ids and redraws every row empty in its home slot. Rows 0 to 2 use
	/// rank sprites numbered 01 to 03; later rows show the numeric label i + 1. Only row 0 keeps
	/// its crown, and row 6 is hidden again at the end.
	/// </summary>
	private void ResetRankInfo()
	{
		_isRankMove = false;
		_rankList.Clear();
		for(int i = 0; i < _goInfoRank.Count; i ++)
		{
			_goInfoRank[i].SetActive(true);
			_goInfoRank[i].transform.GetChild(0).GetComponent<UITexture>().name = string.Empty;
			_goInfoRank[i].transform.GetChild(0).GetComponent<UITexture>().alpha = 1f;
			
			GMethod.showLocalProfileImage(_goInfoRank[i].transform.GetChild(0).gameObject, 98, 1);
			
			_goInfoRank[i].transform.Find("label_title").GetComponent<UILabel>().text = string.Empty;
			_goInfoRank[i].transform.Find("label_title").GetComponent<UILabel>().alpha = 1f;
			
			_goInfoRank[i].transform.Find("label_gold").GetComponent<UILabel>().text = string.Empty;
			_goInfoRank[i].transform.Find("label_gold").GetComponent<UILabel>().alpha = 1f;
			
			if(i != 0)
			{
				_goInfoRank[i].transform.Find("sprite_crown").gameObject.SetActive(false);
			}
			
			if(i < 3)
			{
				_goInfoRank[i].transform.Find("label_rank").gameObject.SetActive(false);
				
				GameObject spriteRank = _goInfoRank[i].transform.Find("sprite_rank").gameObject;
				spriteRank.GetComponent<UISprite>().spriteName = string.Format("bg_purple_leaderboard_0{0}", i + 1);
				spriteRank.SetActive(true);
			}
			else
			{
				_goInfoRank[i].transform.Find("sprite_rank").gameObject.SetActive(false);
				
				GameObject labelRank = _goInfoRank[i].transform.Find("label_rank").gameObject;
				labelRank.GetComponent<UILabel>().text = (i + 1).ToString();
				labelRank.GetComponent<UILabel>().alpha = 1f;
				
				labelRank.SetActive(true);
			}
			
			_goInfoRank[i].transform.Find("sprite_background").GetComponent<UISprite>().spriteName = RankBackGroundSetting(i + 1);
			_goInfoRank[i].transform.localPosition = new Vector3(80, 118 - 50 * i, 0);
			
			if(i > 5)
			{
				_goInfoRank[i].SetActive(false);
			}
		}
		
		for(int i = 0; i < _uRank.Count; i ++)
		{
			_uRank[i] = 0;
		}
	}
	
	/// <summary>
	/// Seeds the board from the winner list, giving entry i rank i + 1 and prize _bingo_prize[i] /
	/// 100000 * _totalPrize; a weight of 30000 with a pool of 2000 gives 600. _bingo_prize needs at
	/// least as many entries as the winner list.
	/// </summary>
	private void AddRankInfoAtBegin()
	{
		cs_bingo_player_data[] tempList = cs_main.getInstance.getCsBingo.TotalWinners;
		
		for(int i = 0; i < tempList.Length; i++)
		{
			ArrayList args = new ArrayList();
			
			args.Add(i + 1);
			args.Add(tempList[i].Accid);
			args.Add(tempList[i].WebUID);
			args.Add(tempList[i].ProfileImage);
			args.Add(tempList[i].Name);
			args.Add( (_bingo_prize[i] / 100000f) 
				* _totalPrize);
			
			SetRankInfo(args);
		}
	}
	
	/// <summary>
	/// Only ranks 1 to 3 get a background name; any other index returns the text "null".
	/// </summary>
	private string RankBackGroundSetting(int index)
	{
		switch(index)
		{
			case 1:
				return "bg_purple_leaderboard_1st_bg";
			
			case 2:
				return "bg_purple_leaderboard_2nd_bg";
			
			case 3:
				return "bg_purple_leaderboard_3rd_bg";
		}
		
		return "null";
	}
	#endregion BingoRankInfo
	
	#region BingoCard
	
	/// <summary>
	/// One card's widgets plus its marked flags. _clickList[i] is true when block i is marked, and
	/// the center block is always marked.
	/// </summary>
	class BingoCard
	{
		//顏色設定
		private Color32 _colorClick = new Color32(76, 35, 49, 255);
		private Color32 _colorPink = new Color32(153, 0, 153, 255);
		
		private double _cardID;								//卡片ID
		/// <summary>
		/// Seconds since the freeze mask appeared; timeupdate uses it to step through the freeze
		/// phases.
		/// </summary>
		private float _curTime;								//freeze時間
		private float _tempAutoPlayCheckTime;				//autoPlay 機械人防呆
		private bool _isBingo;								//這張卡片是否已經Bingo
		
		private GameObject _goBingoCard;					//卡片Object
		private GameObject _btnBingoClick;					//卡片中心星號Button
		private GameObject _goBingoMasker;					//蓋在卡片上Object
		private List<bool> _clickList = new List<bool>();	//每個卡片上號碼的狀態
		private List<int> _redStarItemList = new List<int>();
		
		private cs_bingo_card_data _bingoData = new cs_bingo_card_data();
		
		private List<GameObject> _bingoBlocks = new List<GameObject>();
		
		/// <summary>
		/// Flags for whether the implosion and explosion phases have played in the current freeze.
		/// </summary>
		private bool _bFreezeImplo;
		private bool _bFreezeExplo;
		private int nFreezeEffect;
		/// <summary>
		/// Sprite animations on the bad-result background; timeupdate uses element 0 for implosion
		/// and element 1 for explosion.
		/// </summary>
		private UISpriteAnimation[] _freeze;
		
		public BingoCard(GameObject card, List<GameObject> blocks, GameObject click, GameObject masker)
		{
			_goBingoCard = card;	
			_bingoBlocks = blocks;
			_btnBingoClick = click;
			_goBingoMasker = masker;	
			
			Init();
		}
		
		public double CardID{
			get{return _cardID;}
			set{_cardID = value;}
		}
		
		public bool IsBingo
		{
			get{return _isBingo;}
		}
		
		public GameObject goBingoCard{
			get{return _goBingoCard;}
		}
		
		public List<GameObject> BingoBlocks
		{
			get{return _bingoBlocks;}
		}
		
		public GameObject GetBlock(int index)
		{
			return _bingoBlocks[index];	
		}
		
		public GameObject GetBingoMasker()
		{
			return _goBingoMasker;
		}
		
		//以點到的數字搜尋該數字於卡片中的索引值
		public int GetBlockIndexByContentNumber(int value)
		{
			for(int i = 0; i < _bingoData.bingoCard.Length; i ++)
			{
				if(_bingoData.bingoCard[i].number == value)
				{
					return i;
				}
			}
			
			return 0;
		}
		
		//取得指定列的數字
		public int GetBlockNumber(int index)
		{
			return _bingoData.bingoCard[index].number;
		}
		
		public bool GetState(int index)
		{
			return _clickList[index];
		}
		
		public GameObject GetClickButton()
		{
			return _btnBingoClick;
		}
		
		/// <summary>
		/// Rebuilds the 25 click flags. The center block is marked with a star and cannot be
		/// clicked; every other block is unmarked, shows no icon, is tinted dark and is clickable.
		/// It also hides the star hint and the mask, assigns the freeze atlas and clears the bingo
		/// flag.
		/// </summary>
		private void Init()
		{
			_redStarItemList.Clear();
			_clickList.Clear();
			
			for(int i = 0; i < NUMBERS_OF_BINGOCARD_BLOCKS; i ++)
			{
				if(i != cs_main.getInstance.getCsBingo.Center)
				{
					_clickList.Add(false);

					_bingoBlocks[i].transform.Find("Background").gameObject.SetActive(false);
					_bingoBlocks[i].transform.Find("sprite_click_icon").gameObject.SetActive(false);
					_bingoBlocks[i].transform.Find("sprite_click_icon").transform.localScale = Vector3.one;
					_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<TweenScale>().enabled = false;
					_bingoBlocks[i].transform.Find("sprite_star_icon").gameObject.SetActive(false);
					_bingoBlocks[i].transform.Find("sprite_coin").gameObject.SetActive(false);
					_bingoBlocks[i].transform.Find("sprite_coin").localPosition = Vector3.zero;

					_bingoBlocks[i].transform.Find("sprite_tens").GetComponent<UISprite>().color = _colorClick;
					_bingoBlocks[i].transform.Find("sprite_digits").GetComponent<UISprite>().color = _colorClick;	
					
					_bingoBlocks[i].transform.Find("sprite_tens").GetComponent<TweenAlpha>().enabled = false;
					_bingoBlocks[i].transform.Find("sprite_digits").GetComponent<TweenAlpha>().enabled = false;
					
					_bingoBlocks[i].GetComponent<UIButton>().enabled = true;
					_bingoBlocks[i].GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					_clickList.Add(true);
					_bingoBlocks[i].transform.Find("sprite_click_icon").gameObject.SetActive(true);
					_bingoBlocks[i].transform.Find("sprite_star_icon").gameObject.SetActive(true);
					_bingoBlocks[i].transform.Find("sprite_coin").gameObject.SetActive(false);
					_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<TweenScale>().enabled = false;
					_bingoBlocks[i].GetComponent<UIButton>().enabled = false;
					_bingoBlocks[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			_btnBingoClick.transform.GetChild(1).gameObject.SetActive(false);
			_goBingoMasker.transform.Find("label_prize").gameObject.SetActive(false);
			
			_freeze = _goBingoMasker.transform.Find("BadResult/sprite_background").gameObject.GetComponents<UISpriteAnimation>();
			_goBingoMasker.transform.Find("BadResult/sprite_background").GetComponent<UISlicedSprite>().atlas = cs_main.getInstance.getCsAM.getUIAssetbundle("_bingo_effect_2dui").GetComponent<UIAtlas>();
			
			InitMask();
			_isBingo = false;
		}
		
		/// <summary>
		/// Toggles a block. Marking shows the red icon and white numbers and stops any blink;
		/// unmarking shows the icon for the block's item type, where NONE hides it and REDSTAR
		/// pulses, and tints the numbers dark again.
		/// </summary>
		public void Click(int index)
		{
			GameObject clickIcon = _bingoBlocks[index].transform.Find("sprite_click_icon").gameObject;
			UISprite clickSprite = clickIcon.GetComponent<UISprite>();
			
			if(!_clickList[index])
			{
				clickIcon.GetComponent<TweenScale>().enabled = false;
				clickIcon.transform.localScale = Vector3.one;
				clickSprite.spriteName = "mobile_card_red";
				clickIcon.SetActive(true);
				_bingoBlocks[index].transform.Find("Background").gameObject.SetActive(false);
				UISprite spriteTens = _bingoBlocks[index].transform.Find("sprite_tens").GetComponent<UISprite>();
				UISprite spriteDigits = _bingoBlocks[index].transform.Find("sprite_digits").GetComponent<UISprite>();
				
				_bingoBlocks[index].transform.Find("sprite_tens").GetComponent<TweenAlpha>().enabled = false;
				_bingoBlocks[index].transform.Find("sprite_digits").GetComponent<TweenAlpha>().enabled = false;
				
				spriteTens.alpha = 1f;
				spriteDigits.alpha = 1f;
				spriteTens.color = Color.white;
				spriteDigits.color = Color.white;
			}
			else if(_clickList[index])
			{
				switch (_bingoData.bingoCard[index].itemType)
				{
				case eBINGO_ITEM_TYPE.NONE:
					clickIcon.SetActive(false);
				break;
				case eBINGO_ITEM_TYPE.EXP:
					clickSprite.spriteName = "mobile_card_xp";
				break;
				case eBINGO_ITEM_TYPE.TOKEN:
					clickSprite.spriteName = "mobile_card_coin";
				break;
				case eBINGO_ITEM_TYPE.REDSTAR:
					clickSprite.spriteName = "mobile_card_star_red";
					clickIcon.GetComponent<TweenScale>().enabled = true;
				break;
				}
				_bingoBlocks[index].transform.Find("sprite_tens").GetComponent<UISprite>().color = _colorClick;
				_bingoBlocks[index].transform.Find("sprite_digits").GetComponent<UISprite>().color = _colorClick;	
			}
			
			// The server receives the state before the toggle: 0 when this click marks the block,
			// 1 when it unmarks it.
			cs_net_sender_bingo.getInstance.SendBingoHitNumber(cs_main.getInstance.getCsBingo.BetSelection, _cardID, index, _clickList[index] ? 1 : 0);
			
			_clickList[index] = !_clickList[index];
			
			cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.ClickNumber);
		}
		
		/// <summary>
		/// Checks every line from getBingoLines; a fully marked line gives its numbers, skipping
		/// the center and BARN blocks, to CheckBingo. The first valid line sends a good bingo with
		/// its line id and returns; if none is valid, a bad bingo with id 0 is sent.
		/// </summary>
		public void CheckWin()
		{
			for(int i = 0; i < cs_main.getInstance.getCsBingo.maxLine; i ++)
			{
				int[] indicate = cs_xml_data.getInstance.getBingoLines(i);
				
				if(_clickList[indicate[0]] && _clickList[indicate[1]] && _clickList[indicate[2]] && _clickList[indicate[3]] && _clickList[indicate[4]])
				{
					List<int> listpickNumber = new List<int>();

					for(int j = 0; j < 5; j ++)
					{
						int index = indicate[j];
						
						if(index != cs_main.getInstance.getCsBingo.Center && _bingoData.bingoCard[index].itemType != eBINGO_ITEM_TYPE.BARN)
						{
							listpickNumber.Add(_bingoData.bingoCard[indicate[j]].number);
						}
					}
					
					if(cs_main.getInstance.getCsBingo.CheckBingo(listpickNumber))
					{
						GoodBingo(cs_xml_data.getInstance.getBingoLineID(i));
						return ;
					}
				}
			}
			
			BadBingo();
		}
		
		public void GoodBingo(int bingoID)
		{
			cs_net_sender_bingo.getInstance.SendBingoHitBingo(cs_main.getInstance.getCsBingo.BetSelection, _cardID, bingoID);
		}
		
		/// <summary>
		/// Shows the good result: rank text, prize with three decimals, a mask scaled from 0 with
		/// an elastic ease, the bingo sound and an add-money notice. _isBingo set here stops
		/// further auto play on this card.
		/// </summary>
		public void SetBingoResult(int rank, double prize)
		{
			_goBingoMasker.transform.Find("GoodResult").gameObject.SetActive(true);
			_goBingoMasker.transform.localScale = Vector3.zero;
			_goBingoMasker.transform.Find("GoodResult/rankContent").gameObject.SetActive(true);
			_goBingoMasker.transform.Find("GoodResult/rankContent/label_Rank").GetComponent<UILabel>().text = GetRankContentString(rank);
			
			_goBingoMasker.SetActive(true);
			_isBingo = true;
			_goBingoMasker.transform.Find("label_prize").GetComponent<UILabel>().text = GMethod.conversionCashPoint (prize, 3, ",");
			_goBingoMasker.transform.Find("label_prize").gameObject.SetActive(true);
			
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("localScale", Vector3.one);
			tweenParms.Ease(EaseType.EaseOutElastic);
			
			HOTween.To(_goBingoMasker.transform, 0.5f, tweenParms);
			
			cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Bingo);

			PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.NotifyKind_AddMoney, new ArrayList(){prize});
			_btnBingoClick.transform.GetChild(1).gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Restarts the freeze timer and shows the bad-result mask; timeupdate then plays the
		/// freeze sequence and hides the mask after about 10 seconds.
		/// </summary>
		public void SetBadResult()
		{
			_curTime = 0f;
			_goBingoMasker.SetActive(true);
			
			_goBingoMasker.transform.Find("BadResult").gameObject.SetActive(true);

			MaskFreezeAnimation();
		}
		
		private void MaskFreezeAnimation()
		{
		}
		
		/// <summary>
		/// The mask is up both after bingo and during a freeze; auto play checks this to skip the
		/// card.
		/// </summary>
		public bool GetBingoMaskState()
		{
			return _goBingoMasker.activeSelf;
		}
		
		public void BadBingo()
		{
			cs_net_sender_bingo.getInstance.SendBingoHitBingo(cs_main.getInstance.getCsBingo.BetSelection, _cardID, 0);
		}
		
		/// <summary>
		/// Resets the card, then draws each non-center number as sprites: 7 hides the tens and
		/// centers "number_07"; 42 puts "number_04" at x -12 and "number_02" at x 12.
		/// </summary>
		public void InitCard(cs_bingo_card_data temp)
		{
			Init();
			_bingoData = temp;
			
			for(int i = 0; i < NUMBERS_OF_BINGOCARD_BLOCKS; i ++)
			{
				if(i != cs_main.getInstance.getCsBingo.Center)
				{
					int tens = _bingoData.bingoCard[i].number / 10;
					int digits = _bingoData.bingoCard[i].number % 10;
					
					if(tens < 1)
					{
						_bingoBlocks[i].transform.Find("sprite_tens").gameObject.SetActive(false);
						_bingoBlocks[i].transform.Find("sprite_digits").gameObject.SetActive(true);
						
						_bingoBlocks[i].transform.Find("sprite_digits").localPosition = Vector3.zero;
					}
					else
					{
						_bingoBlocks[i].transform.Find("sprite_tens").gameObject.SetActive(true);
						_bingoBlocks[i].transform.Find("sprite_digits").gameObject.SetActive(true);
						
						_bingoBlocks[i].transform.Find("sprite_tens").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", tens);
						_bingoBlocks[i].transform.Find("sprite_tens").localPosition = new Vector3(- 12, 0, 0);
						
						_bingoBlocks[i].transform.Find("sprite_digits").localPosition = new Vector3(12, 0, 0);						
					}
					
					//sprite_digits更名 以 number_tens number_digits 區分
					_bingoBlocks[i].transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", digits);	
				}
			}
		}
		
		/// <summary>
		/// Applies item types to unlocked non-center blocks. A marked block is first unmarked
		/// through Click, which also notifies the server. BARN then marks and locks the block and
		/// swaps its number for a star; the other types only set the icon.
		/// </summary>
		public void InputItem(cs_bingo_card_data temp)
		{
			_bingoData = temp;
			
			for(int i = 0; i < NUMBERS_OF_BINGOCARD_BLOCKS; i ++)
			{
				if(i != cs_main.getInstance.getCsBingo.Center && 
					_bingoData.bingoCard[i].itemType != eBINGO_ITEM_TYPE.NONE &&
					_bingoBlocks[i].GetComponent<UIButton>().enabled == true)
				{
					if(_clickList[i])
					{
						Click(i);
					}
					
					_bingoBlocks[i].transform.Find("sprite_click_icon").gameObject.SetActive(true);
					switch (_bingoData.bingoCard[i].itemType)
					{
					case eBINGO_ITEM_TYPE.BARN:
						
						Click(i);
						ClikckCurrent(i);
						_bingoBlocks[i].transform.Find("sprite_tens").gameObject.SetActive(false);
						_bingoBlocks[i].transform.Find("sprite_digits").gameObject.SetActive(false);
						_bingoBlocks[i].transform.Find("sprite_star_icon").gameObject.SetActive(true);
						_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_red";

						PlayItemEffectAnimation(_bingoBlocks[i].transform.Find("sprite_star_icon"));
						break;
					case eBINGO_ITEM_TYPE.EXP:
						_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_xp";
						break;
					case eBINGO_ITEM_TYPE.TOKEN:
						_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_coin";
						break;
					case eBINGO_ITEM_TYPE.REDSTAR:
						_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_star_red";
						_bingoBlocks[i].transform.Find("sprite_click_icon").GetComponent<TweenScale>().enabled = true;
						break;
					}
					
					PlayItemEffectAnimation(_bingoBlocks[i].transform.Find("sprite_click_icon"));
				}
			}
		}
		
		/// <summary>
		/// Pops the transform from scale 0 to 1 with an elastic ease over half a second.
		/// </summary>
		private void PlayItemEffectAnimation(Transform trans)
		{
			trans.localScale = Vector3.zero;
			
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("localScale", Vector3.one);
			tweenParms.Ease(EaseType.EaseOutElastic);
			
			HOTween.To(trans, 0.5f, tweenParms);
		}
		
		/// <summary>
		/// Locks the block so it can no longer be unmarked. A TOKEN block grants the item value for
		/// index 1 as money and an EXP block sends the exp notice. A background pops in, then
		/// ShowBingoStar hides it and floats the coin up 60 units before hiding it.
		/// </summary>
		public void ClikckCurrent(int index)
		{
			_bingoBlocks[index].GetComponent<UIButton>().enabled = false;
			_bingoBlocks[index].GetComponent<BoxCollider>().enabled = false;
			
			if(_bingoData.bingoCard[index].itemType == eBINGO_ITEM_TYPE.TOKEN)
			{
				double money = cs_xml_data.getInstance.GetBingoItemTypeValue(1);
				PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.NotifyKind_AddMoney, new ArrayList(){money});
			}
			else if (_bingoData.bingoCard[index].itemType == eBINGO_ITEM_TYPE.EXP)
			{
				//exp
				PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.NotifyKind_SetBingoExp, null);
			}
			
			GameObject bground = _bingoBlocks[index].transform.Find("Background").gameObject;
			GameObject sprite_coin = _bingoBlocks[index].transform.Find("sprite_coin").gameObject;
			
			bground.gameObject.SetActive(true);
			bground.transform.localScale = Vector3.zero;
			
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("localScale", Vector3.one);
			
			tweenParms.OnComplete(ShowBingoStar, bground, sprite_coin);
			
			
			HOTween.To(bground.transform, 0.5f, tweenParms);
		}
		
		//丟出代幣：拉出表現動畫
		private void ShowBingoStar(TweenEvent data)
		{ 
			
			GameObject block = (GameObject)(((object[])data.parms)[0]);
			GameObject star = (GameObject)(((object[])data.parms)[1]);
			
			block.SetActive(false);
			star.SetActive(true);
			
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop("localPosition", Vector3.up * 60f);
			tweenParms.OnComplete(EffectFinish, star);
			
			HOTween.To(star.transform, 0.3f, tweenParms);
		}
		
		private void EffectFinish(TweenEvent data)
		{
			((GameObject)((object[])data.parms)[0]).SetActive(false);			
		}
		
		/// <summary>
		/// Runs only while the mask is up on a card without bingo. The first frame plays the freeze
		/// sound and implosion; from 0.25 to 9.75 seconds the frozen sprite shows; after 9.75 the
		/// explosion plays once; after 10 seconds the flags reset and the mask hides.
		/// </summary>
		public void timeupdate()
		{
			if(!_goBingoMasker.activeSelf)
			{
				return ;
			}
			
			if(_isBingo)
			{
				return ;
			}
			else
			{
				_curTime += Time.deltaTime;

				if(_curTime > 0f && !_bFreezeImplo)
				{
					cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Freeze);
					_goBingoMasker.transform.Find("BadResult/sprite_freeze").gameObject.SetActive(false);
					if(!_freeze[0].enabled)
					{
						_freeze[0].enabled = true;
					}
					else
					{
						_freeze[0].Play();
					}

					_bFreezeImplo = true;
					
				}
				else if(_curTime > 0.25f && _curTime < 9.75f)
				{

					_goBingoMasker.transform.Find("BadResult/sprite_background").GetComponent<UISlicedSprite>().spriteName = "freeze";
					_goBingoMasker.transform.Find("BadResult/sprite_freeze").gameObject.SetActive(true);
				}
				else if(_curTime > 9.75f && !_bFreezeExplo)
				{
					_goBingoMasker.transform.Find("BadResult/sprite_freeze").gameObject.SetActive(false);
					_goBingoMasker.transform.Find("BadResult/sprite_background").GetComponent<UISlicedSprite>().spriteName = "freeze_explo000";
					if(!_freeze[1].enabled )
					{
						_freeze[1].enabled = true;
					}
					else
					{
						_freeze[1].Play();
					}
					_bFreezeExplo = true;

				}
				else if(_curTime > 10f)//bad bing動畫後會停在此 調整為10秒
				{
					_curTime = 0f;
					_bFreezeImplo = false;
					_bFreezeExplo = false;
					InitMask();
				}
			}
		}
		
		/// <summary>
		/// Steps the background sprite through frames 0 to 3, 0.1 seconds each, choosing implosion
		/// or explosion names from the phase flags and chaining itself until frame 3.
		/// </summary>
		private void FreezeEffect()
		{
			TweenParms tweenParms = new TweenParms();
			UISlicedSprite spriteBG = _goBingoMasker.transform.Find("BadResult/sprite_background").GetComponent<UISlicedSprite>();
			
			if (_bFreezeImplo && !_bFreezeExplo)
			{
				tweenParms.Prop("spriteName", string.Format ("freeze_implo00{0}", nFreezeEffect));
			}
			else if (_bFreezeImplo && _bFreezeExplo)
			{
				tweenParms.Prop("spriteName", string.Format ("freeze_explo00{0}", nFreezeEffect));
			}
			
			if(nFreezeEffect < 3)
			{
				nFreezeEffect++;
				tweenParms.OnComplete(FreezeEffect);
			}
			else
			{
				nFreezeEffect = 0;
			}
			
			HOTween.To(spriteBG, 0.1f, tweenParms);
		}
		
		public void DisableCard()
		{
			_goBingoCard.SetActive(false);
		}
		
		/// <summary>
		/// For each non-center, non-BARN block showing the drawn number: marks it if still
		/// unmarked, locks it and adds one charge hit when allowed.
		/// </summary>
		public void AutoClick(int content)
		{
			for(int i = 0; i < _bingoData.bingoCard.Length; i ++)
			{
				if(_bingoData.bingoCard[i].number == content && i != cs_main.getInstance.getCsBingo.Center && _bingoData.bingoCard[i].itemType != eBINGO_ITEM_TYPE.BARN)
				{
					if(!_clickList[i])
					{
						Click(i);
					}
					
					ClikckCurrent(i);
					//道具累積
					if(!cs_main.getInstance.getCsBingo.ItemColdDown && cs_main.getInstance.getCsBingo.ItemIndex != 0)
					{
						cs_main.getInstance.getCsBingo.CurrentClick += 1;
					}
				}
			}
		}
		
		/// <summary>
		/// Marks and locks every block whose number is already drawn. Click toggles, so this relies
		/// on the blocks being unmarked, as they are right after InitCard.
		/// </summary>
		public void HelpToClick(int[] drawNumber)
		{
			for(int i = 0; i < drawNumber.Length; i ++)
			{
				for(int j = 0; j < _bingoData.bingoCard.Length; j ++)
				{
					if(_bingoData.bingoCard[j].number == drawNumber[i] && j != cs_main.getInstance.getCsBingo.Center && _bingoData.bingoCard[j].itemType != eBINGO_ITEM_TYPE.BARN)
					{
						Click(j);
						ClikckCurrent(j);
						
						//道具累積
						if(!cs_main.getInstance.getCsBingo.ItemColdDown && cs_main.getInstance.getCsBingo.ItemIndex != 0)
						{
							cs_main.getInstance.getCsBingo.CurrentClick += 1;
						}
					}
				}
			}
		}
		
		//輔助
		public void Helper(List<int> resultList)
		{
			for(int i = 0; i < resultList.Count; i ++)
			{
				for(int j = 0; j < _bingoData.bingoCard.Length; j ++)
				{
					if(_bingoData.bingoCard[j].number == resultList[i] && j != cs_main.getInstance.getCsBingo.Center && !_clickList[j])
					{
						_bingoBlocks[j].transform.Find("sprite_tens").GetComponent<UISprite>().color = _colorPink;
						_bingoBlocks[j].transform.Find("sprite_digits").GetComponent<UISprite>().color = _colorPink;
						
						_bingoBlocks[j].transform.Find("sprite_tens").GetComponent<TweenAlpha>().enabled = true;
						_bingoBlocks[j].transform.Find("sprite_digits").GetComponent<TweenAlpha>().enabled = true;
					}
				}
			}
		}
		
		/// <summary>
		/// True when any unmarked, non-center, non-BARN block holds a number from the list;
		/// ArrowHelper uses it to decide whether an arrow should glow.
		/// </summary>
		public bool Assistant(List<int> resultList)
		{
			bool tmp = false;
			
			for(int i = 0; i < resultList.Count; i ++)
			{
				for(int j = 0; j < _bingoData.bingoCard.Length; j ++)
				{
					if(_bingoData.bingoCard[j].number == resultList[i] && j != cs_main.getInstance.getCsBingo.Center  && _bingoData.bingoCard[j].itemType != eBINGO_ITEM_TYPE.BARN && !_clickList[j])
					{
						tmp = true;
					}
				}
			}
			
			return tmp;
		}
		
		/// <summary>
		/// Hides the mask and both result overlays.
		/// </summary>
		public void InitMask()
		{
			_goBingoMasker.SetActive(false);
			_goBingoMasker.transform.Find("BadResult").gameObject.SetActive(false);
			_goBingoMasker.transform.Find("GoodResult").gameObject.SetActive(false);
			
		}
		
		private string GetRealRankName(int index)
		{
			switch(index)
			{
				case 1:
					return "mobile_card_bingo_word_1st";
				
				case 2:
					return "mobile_card_bingo_word_2nd";
				
				case 3:
					return "mobile_card_bingo_word_3rd";
				
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Returns 1st, 2nd and 3rd; any other rank just gets "th", so 11 gives "11th" and 22 gives
		/// "22th".
		/// </summary>
		private string GetRankContentString(int index)
		{
			switch(index)
			{
				case 1:
					return "1st";
				
				case 2:
					return "2nd";
				
				case 3:
					return "3rd";
				
				default:
					return index.ToString() + "th";
			}
		}
		
		/// <summary>
		/// Acts only on a non-center block that is still clickable; a marked block is unmarked
		/// first. BARN sets the flag directly, with no hit message, then locks the block and shows
		/// the star; the other types set the icon and play their sound.
		/// </summary>
		public void GetItemEffect(int type, int blockindex)
		{
			if(blockindex != cs_main.getInstance.getCsBingo.Center && _bingoBlocks[blockindex].GetComponent<UIButton>().enabled == true)
			{
				if(_clickList[blockindex])
				{
					Click(blockindex);
				}
				
				_bingoBlocks[blockindex].transform.Find("sprite_click_icon").gameObject.SetActive(true);
				switch (type)
				{
				case (int)eBINGO_ITEM_TYPE.BARN:
						_clickList[blockindex] = true;
						_bingoBlocks[blockindex].GetComponent<UIButton>().enabled = false;
						_bingoBlocks[blockindex].GetComponent<BoxCollider>().enabled = false;
					
						_bingoBlocks[blockindex].transform.Find("sprite_tens").gameObject.SetActive(false);
						_bingoBlocks[blockindex].transform.Find("sprite_digits").gameObject.SetActive(false);
						_bingoBlocks[blockindex].transform.Find("sprite_star_icon").gameObject.SetActive(true);
						_bingoBlocks[blockindex].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_red";
	
						PlayItemEffectAnimation(_bingoBlocks[blockindex].transform.Find("sprite_star_icon"));
					
						
						break;
				case (int)eBINGO_ITEM_TYPE.EXP:
						_bingoBlocks[blockindex].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_xp";
					cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Xp);
						break;
				case (int)eBINGO_ITEM_TYPE.TOKEN:
						_bingoBlocks[blockindex].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_coin";
					cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Prize);
						break;
				case (int)eBINGO_ITEM_TYPE.REDSTAR:
						_bingoBlocks[blockindex].transform.Find("sprite_click_icon").GetComponent<UISprite>().spriteName = "mobile_card_star_red";
						_bingoBlocks[blockindex].transform.Find("sprite_click_icon").GetComponent<TweenScale>().enabled = true;
					cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Instant);
						break;
				}
				PlayItemEffectAnimation(_bingoBlocks[blockindex].transform.Find("sprite_click_icon"));
			}
		}
		
		//機械人helper判斷
		public void HelpToBingo()
		{
			for(int i = 0; i < cs_main.getInstance.getCsBingo.maxLine; i ++)
			{
				int[] indicate = cs_xml_data.getInstance.getBingoLines(i);
				
				if(_clickList[indicate[0]] && _clickList[indicate[1]] && _clickList[indicate[2]] && _clickList[indicate[3]] && _clickList[indicate[4]])
				{
					List<int> listpickNumber = new List<int>();

					for(int j = 0; j < 5; j ++)
					{
						int index = indicate[j];
						
						if(index != cs_main.getInstance.getCsBingo.Center && _bingoData.bingoCard[index].itemType != eBINGO_ITEM_TYPE.BARN)
						{
							listpickNumber.Add(_bingoData.bingoCard[indicate[j]].number);
						}
					}
					
					if(cs_main.getInstance.getCsBingo.CheckBingo(listpickNumber))
					{
						_btnBingoClick.transform.GetChild(1).gameObject.SetActive(true);
					}
				}
			}
		}
		
		//機械人checkWin判斷
		public void RobotBingo()
		{
			for(int i = 0; i < cs_main.getInstance.getCsBingo.maxLine; i ++)
			{
				int[] indicate = cs_xml_data.getInstance.getBingoLines(i);
				
				if(_clickList[indicate[0]] && _clickList[indicate[1]] && _clickList[indicate[2]] && _clickList[indicate[3]] && _clickList[indicate[4]])
				{
					List<int> listpickNumber = new List<int>();

					for(int j = 0; j < 5; j ++)
					{
						int index = indicate[j];
						
						if(index != cs_main.getInstance.getCsBingo.Center && _bingoData.bingoCard[index].itemType != eBINGO_ITEM_TYPE.BARN)
						{
							listpickNumber.Add(_bingoData.bingoCard[indicate[j]].number);
						}
					}
					
					if(cs_main.getInstance.getCsBingo.CheckBingo(listpickNumber))
					{
						CheckWin();
					}
				}
			}
		}
		
	}
	#endregion BingoCard
	
	#region JackPot
	
	/// <summary>
	/// The tween scales the group to 1, which it already is, so it only delays DisableSoltGift by
	/// one second.
	/// </summary>
	private void JpHodlerStay()
	{	
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", Vector3.one);
		tweenParms.OnComplete(DisableSoltGift);
		
		HOTween.To(_goJackPotGroup.transform, 1f, tweenParms);
	}
	
	/// <summary>
	/// Sets the bar sprite to frames 0 to 9 in 0.04-second steps, each tween chaining the next,
	/// then hands off to JpHolderMoveFinish.
	/// </summary>
	private void JpHolderMove()
	{
		TweenParms tweenParms = new TweenParms();
		
		UISprite sprite = _goJackPotGroup.transform.Find("backGround/sprite_backGround_bar").GetComponent<UISprite>();
		
		tweenParms.Prop("spriteName", string.Format("JPholder_0000{0}", jpStep));
		
		if(jpStep < 9)
		{
			jpStep ++;
			tweenParms.OnComplete(JpHolderMove);
		}
		else
		{
			jpStep = 0;
			tweenParms.OnComplete(JpHolderMoveFinish);
		}
		
		HOTween.To(sprite, 0.04f, tweenParms);
	}
	
	/// <summary>
	/// Shows bar frame 10 and, when it finishes, starts the slot.
	/// </summary>
	private void JpHolderMoveFinish()
	{
		TweenParms tweenParms = new TweenParms();
		
		UISprite sprite = _goJackPotGroup.transform.Find("backGround/sprite_backGround_bar").GetComponent<UISprite>();
		
		tweenParms.Prop("spriteName", string.Format("JPholder_000{0}", 10));
		tweenParms.OnComplete(SoltAnimation);
		
		HOTween.To(sprite, 0.04f, tweenParms);
	}
	
	/// <summary>
	/// Hides the final faces, paints them for slotResult, shows the rolling sprites and bounces the
	/// group from 0.8 to full scale.
	/// </summary>
	private void SoltAnimation()
	{
		for(int i = 0; i < _goJackPotSlots.Length; i ++)
		{
			_goJackPotSlots[i].SetActive(false);
		}
		
		ShowSlotResult(slotResult);
		
		for(int i = 0; i < _goJackPotRollings.Length; i ++)
		{
			_goJackPotRollings[i].SetActive(true);
		}
		
		_goJackPotGroup.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localScale", Vector3.one);
		tweenParms.Ease(EaseType.EaseOutElastic);
		
		HOTween.To(_goJackPotGroup.transform, 0.5f, tweenParms);
	}
	
	
	/// <summary>
	/// Result 0 paints random faces; any other result paints matching faces and applies the gift
	/// counters.
	/// </summary>
	private void ShowSlotResult(int result)
	{
		//隨機讀取圖片
		if(result == SLOT_NO_REWARD)
		{	
			ShowSlotNoReward();
		}
		//顯示資源
		else
		{	
			ShowSlotReward(result);
			GetSlotGift(result);
		}
	}

	//取得隨機slot結果
	private void ShowSlotNoReward()
	{
		GetSlotFakeResult();
		
		for(int i = 0; i < _goJackPotSlots.Length; i ++)
		{
			_goJackPotSlots[i].GetComponent<UISprite>().spriteName = string.Format("jackpot_item0{0}", _slotResult[i]);
		}	
	}
	
	//取得隨機數字
	private void GetSlotFakeResult()
	{
		for(int i = 0; i < _slotResult.Length; i ++)
		{
			_slotResult[i] = Random.Range(1, 5);
		}
		
		//避免同號 重取
		if(_slotResult[0] == _slotResult[1] && _slotResult[1] == _slotResult[2])
		{
			List<int> tempList = new List<int>();
			
			for(int i = 1; i < 5; i ++)
			{
				if(i != _slotResult[0])
				{
					tempList.Add(i);
				}
			}
			
			_slotResult[2] = tempList[Random.Range(0, tempList.Count)];
		}
	}
	
	/// <summary>
	/// Paints all three columns and their lights with the result's sprites and records the result
	/// for Update's finish step.
	/// </summary>
	private void ShowSlotReward(int index)
	{
		_jpSlotResult = index;
		
		for(int i = 0; i < _goJackPotSlots.Length; i ++)
		{
			_goJackPotSlots[i].GetComponent<UISprite>().spriteName = string.Format("jackpot_item0{0}", index);
			_goJackPotSlotlight[i].GetComponent<UISprite>().spriteName = string.Format("jackpot_item0{0}_light", index);
		}
	}
	
	//取得對應slot獎勵
	private void GetSlotGift(int index)
	{
		_spSlotGift.spriteName = string.Format("jackpot_item0{0}", index);
		
		switch (index) {
		case SLOT_GET_EXP:
			cs_main.getInstance.getCsBingo.SlotItemExp ++;
			break;
		case SLOT_GET_STAR:
			cs_main.getInstance.getCsBingo.SlotItemRedStar ++;
			break;
		case SLOT_GET_MONEY:
			cs_main.getInstance.getCsBingo.SlotItemMoney += slotPrize;
			break;
		}
	}
	
	//顯示JP屬性
	private void ShowSlotGift()
	{
		_goSlotGift.SetActive(true);
		
		for(int i = 0; i < _goJackPotSlotlight.Length; i ++)
		{
			_goJackPotSlotlight[i].SetActive(true);
		}
		
		if(_goJackPotSlotlight[0].GetComponent<UISprite>().spriteName == "jackpot_item03_light")
		{
			return ;
		}
		
		//動畫銜接
		Vector3[] positions = new Vector3[3];
		positions[0] = Vector3.zero;
		positions[1] = new Vector3(150f, 100f, 0f);
		positions[2] = new Vector3(300f, 0f, 0f);
		
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localPosition", new PlugVector3Path( positions , PathType.Linear));
		tweenParms.Ease(EaseType.Linear);
		
		HOTween.To(_goSlotGift.transform, 1f, tweenParms);
	}

	//重置
	private void DisableSoltGift()
	{
		_goSlotGift.SetActive(false);
		_goSlotGift.transform.localPosition = Vector3.zero;
		
		for(int i = 0; i < _goJackPotSlotlight.Length; i ++)
		{
			_goJackPotSlotlight[i].SetActive(false);
		}
		
		JpHolderMove();
	}
	
	#endregion JackPot
	
	#region bingo tournament
	
	/// <summary>
	/// Update counts the stored seconds down once per second.
	/// </summary>
	private void updateTimer(int sec){
		_curTournamentTimer = sec;
	}
	
	//server暫時沒有tournament時間， 傳 0 是 server正在準備下輪初始化tournament。
	private void pending(){
		_labelTimer.text = string.Format(GMethod.getLocalizeString("285"));
	}

	/// <summary>
	/// Flips the visibility of the next-bingo sprite, the reward label and the timer; since
	/// tournament mode starts with only the timer visible, the two views alternate.
	/// </summary>
	private void switchInfo()
	{
		_goSpriteNextBingo.SetActive(!_goSpriteNextBingo.gameObject.activeSelf);
		_labelNextReward.gameObject.SetActive(!_labelNextReward.gameObject.activeSelf);
		_labelTimer.gameObject.SetActive(! _labelTimer.gameObject.activeSelf);
	}
	#endregion
	
	#region Other
	
	/// <summary>
	/// Clears both glows, then lights down if any card without bingo on a later page has an
	/// unmarked drawn number, or else lights up for earlier pages. On page 1 with four cards, cards
	/// 2 and 3 are checked for down.
	/// </summary>
	private void ArrowHelper()
	{
		_goBtnDownGlow.SetActive(false);
		_goBtnUpGlow.SetActive(false);
		
		int totalCards = cs_main.getInstance.getCsBingo.CardAmount;
		if(totalCards < 2)
		{
			return ;
		}
		
		if(_curPageOfCard < _maxPageOfCard)
		{
			for(int i = 2 * _curPageOfCard; i < totalCards; i++)
			{
				if(!_bingoCards[i].IsBingo && _bingoCards[i].Assistant(cs_main.getInstance.getCsBingo.GetAllResult()))
				{
					_goBtnDownGlow.SetActive(true);
					return ;
				}
			}
		}
		
		if(_curPageOfCard > 1)
		{
			for(int i = 0; i < 2 * (_curPageOfCard - 1); i++)
			{
				if(!_bingoCards[i].IsBingo && _bingoCards[i].Assistant(cs_main.getInstance.getCsBingo.GetAllResult()))
				{
					_goBtnUpGlow.SetActive(true);
					return ;
				}
			}
		}
	}
	
	/// <summary>
	/// Appends "_tw" to the sprite name when the language is Chinese or Simplified.
	/// </summary>
	string subTitleSetting(string temp)
	{
		string _title = temp;
		if (Localization.language == "Chinese" || Localization.language == "Simplified")
		{
			_title += "_tw";
		}
		
		return _title;
	}
	
	#endregion HelpRegion
	
	/// <summary>
	/// Catches up on numbers drawn before the screen opened by marking and locking them on every
	/// card, then sets _startGame, enabling input.
	/// </summary>
	void HelpToClickAfterStartGame()
	{
		int[] currentNumber = cs_main.getInstance.getCsBingo.DrawNumbers;
		
		if(currentNumber.Length > 0)
		{	
			for(int j = 0; j < cs_main.getInstance.getCsBingo.CardAmount; j ++)
			{
				_bingoCards[j].HelpToClick(currentNumber);
			}	
			
			//開賽時也必須一併將號碼存入，不然每次出新號碼進來都會全部出現到超出k式限制
			for(int i = 0; i < currentNumber.Length; i ++)
			{
				cs_main.getInstance.getCsBingo.AddNewNumber(currentNumber[i]);
			}
		}
		
		_startGame = true;
	}
	
	/// <summary>
	/// Resets the round: loads group data, clears the slot, item and rank state, builds the active
	/// cards, catches up on drawn numbers, requests the held item and starts the title intro.
	/// Catch-up must follow ShowBingoCards, because it needs the cards' numbers.
	/// </summary>
	void StartGame()
	{
		int tempGroup = cs_main.getInstance.getCsBingo.BetSelection - 1;
		groupData = cs_xml_data.getInstance.getBingoGroupInfoData(tempGroup);
		
		cs_main.getInstance.getCsBingo.SlotItemMoney = 0f;
	
		HiedInfo();
		DisableSoltGift();
		_showRank = true;
		_stopRolling = false;
		_endGame = false;
		_startGame = false;
		slotStopIndex = 0;
		stopRollingTimer = 0f;
		jpStep = 0;
		slotResult = 0;
		
		for(int i = 0; i < _goJackPotSlots.Length; i ++)
		{
			_goJackPotSlots[i].SetActive(true);
			_goJackPotRollings[i].SetActive(false);
		}
				
		_labelofBtnRank.text = "ALL";
		_goRankInfo.SetActive(true);
		
		cs_main.getInstance.getCsBingo.CurrentClick = 0;	//道具有設定累積的次數
		
		_goItemGlow.SetActive(false);		
		
		_goItemBox.SetActive(false);	
		_spItemCharge.height = 100;
		cs_main.getInstance.getCsBingo.Helper = false;
		cs_main.getInstance.getCsBingo.ItemColdDown = false;
		cs_main.getInstance.getCsBingo.ItemsHaveColdDown = true;
		
		// Groups with isItem 0 hide the item button for the whole round.
		if(groupData.isItem == 0)
		{
			_btnUseItem.SetActive(false);
		}
		else
		{
			_btnUseItem.SetActive(true);
		}
		
		
		ResetAllBingoCards();
		ShowBingoCards(cs_main.getInstance.getCsBingo.CardAmount);
	
		HelpToClickAfterStartGame();
		
		//查詢目前道具
		cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest(cs_main.getInstance.getCsBingo.BetSelection);
		
		// Joining mid-round, with numbers already drawn, uses a 0.5-second intro instead of 1.5
		// seconds.
		if(cs_main.getInstance.getCsBingo.DrawNumbers.Length > 0)
		{
			GameStartTitleMove(0.5f);
		}
		else
		{
			GameStartTitleMove(1.5f);
		}
		
		ResetBingoNumber();
		ResetRankInfo();
		
		// The card group goes back to page 1's position.
		_cardGroup.transform.localPosition = Vector3.zero;
		
		cs_main.getInstance.getCsBingo.SlotItemExp = 0;
		cs_main.getInstance.getCsBingo.SlotItemRedStar = 0;
		cs_main.getInstance.getCsBingo.SlotItemMoney = 0f;
	}
	
	#region GameStart
	
	/// <summary>
	/// Slides the title to the center over sec seconds, then GameBegin fades it out over the same
	/// time, passed along in the callback parameters.
	/// </summary>
	void GameStartTitleMove(float sec)
	{
		_goGameStart.SetActive(true);
		
		TweenParms moveToCenter = new TweenParms();
		moveToCenter.Prop("localPosition", new Vector3(0, 0, 0));
		moveToCenter.OnComplete(GameBegin, sec);
		
		HOTween.To( _goGameStart.transform, sec, moveToCenter);
	}
	
	/// <summary>
	/// Plays the start sound; in tournament mode it zeroes the timer label and requests tournament
	/// data before the fade.
	/// </summary>
	void GameBegin(TweenEvent data)
	{
		cs_main.getInstance.getCsBingo.playSound(cs_bingo_control.soundType.Start);
	
		//bing_tournament
		if(_isBingoTournament)
		{
			_labelTimer.text = GMethod.getTimeFromSec(0);
			cs_net_sender.getInstance.sendClientAction((uint)enumClientActionKind.TOURNAMENT_DATA_REQUEST, 0, cs_main.getInstance.getCsBingo.BetSelection);
		}
		
		float sec = (float)((object[])data.parms)[0];

		_goGameStart.GetComponent<UIPanel>().alpha = 1f;
		
		TweenParms fadeOut = new TweenParms();
		fadeOut.Prop("alpha", 0);
		fadeOut.OnComplete(hideGameTitle);
		
		HOTween.To(_goGameStart.GetComponent<UIPanel>(), sec, fadeOut);
	}
	
	/// <summary>
	/// Parks the title off screen at x -1185 with full alpha. Only a round with no drawn numbers
	/// goes on to the balloons and the item effects.
	/// </summary>
	void hideGameTitle()
	{
		_goGameStart.SetActive(false);
		_goGameStart.transform.localPosition = new Vector3(- 1185, 0, 0);
		_goGameStart.GetComponent<UIPanel>().alpha = 1f;
		
		if(cs_main.getInstance.getCsBingo.DrawNumbers.Length > 0)
		{
			return ;
		}
		
		MoveAirBalloon();
	}
	
	/// <summary>
	/// Flies the balloons from y -770 to 650 over two seconds, then applies the card items.
	/// </summary>
	void MoveAirBalloon()
	{
		_goAirBalloons.transform.localPosition = new Vector3(0, -770, 0);
		
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localPosition", new Vector3(0, 650, 0));
		tweenParms.OnComplete(InputItemEffectAtStartGame);
		
		HOTween.To(_goAirBalloons.transform, 2f, tweenParms);
	}
	
	/// <summary>
	/// Applies each active card's item layout from the shared card data and enables input.
	/// </summary>
	void InputItemEffectAtStartGame()
	{
		int totalCards = cs_main.getInstance.getCsBingo.CardAmount;
		
		for(int i = 0; i < totalCards; i ++) 
		{
			cs_bingo_card_data temp = cs_main.getInstance.getCsBingo.GetCardInformation(i);
			
			_bingoCards[i].InputItem(temp);
		}
		
		_startGame = true;
	}
	
	#endregion GameStart
	
	#region BingoShowNumber
	
	/// <summary>
	/// If every ball is on screen, one more is created, so the strip never lacks a free ball. The
	/// first hidden ball gets the number's background and digits, with 5 drawn as one centered
	/// digit and 63 as "number_06" plus "number_03" at x 16. Its sound plays and every visible ball
	/// shifts one slot.
	/// </summary>
	void ShowBingoNumber(int content)
	{	
		bool tmp = true;
		
		for(int i = 0; i < _bingoShowNumber.Count; i ++)
		{
			if(!_bingoShowNumber[i].goShowNumber.activeSelf)
			{
				tmp = false;
				break;
			}
		}
		
		if(tmp)
		{
			BingoShowNumber item = new BingoShowNumber(CreateBingoShowCards(_numberGroup, _bingoShowNumber.Count));
			_bingoShowNumber.Add(item);
		}
		
		for(int i = 0; i < _bingoShowNumber.Count; i ++)
		{	
			//判斷出新號碼是否還能額外顯示，從第i個開始檢查若沒有顯示則秀出 剛開出的號碼
			if(!_bingoShowNumber[i].goShowNumber.activeSelf)
			{
				UISprite itemBackGround = _bingoShowNumber[i].goShowNumber.transform.Find("sprite_Background").GetComponent<UISprite>();
				
				itemBackGround.spriteName = cs_main.getInstance.getCsBingo.GetBingoNumberBackGround(content);
				int tempTens = content / 10;
				int tempDigits = content % 10;
				
				if(tempTens < 1)
				{
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_tens").gameObject.SetActive(false);
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_digits").localPosition = Vector3.zero;	//移動數字位置
					
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", tempDigits);
				}
				else
				{
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_tens").gameObject.SetActive(true);
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_digits").localPosition = new Vector3(16, 0, 0);
					
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_tens").GetComponent<UISprite>().spriteName = string.Format("number_0{0}",tempTens);
					_bingoShowNumber[i].goShowNumber.transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", tempDigits);
					
				}
								
				_bingoShowNumber[i].goShowNumber.SetActive(true);
				
				cs_main.getInstance.getCsBingo.playNumberSound(content);
				
				break;
			}
		}
		
		BingoNumberMove();
	}

	#endregion BingoShowNumber
    
    /// <summary>
    /// Hides all four cards; ShowBingoCards then shows only the active ones.
    /// </summary>
    void ResetAllBingoCards()
    {
        for (int i = 0; i < MAX_CARD; i++) 
        {
            _bingoCards[i].goBingoCard.SetActive(false);
        }
    }
    
	/*
	 * 	NUMBER : 顯示「卡片」數字
	 */
	void DisableNumber(GameObject target)
	{
		target.transform.Find("Label").GetComponent<UILabel>().color = new Color32(111, 162, 132, 255);	//用綠色
	}
	
	/*
	 * 	CREATE : 建立卡片
	 */
	private void ShowBingoCards(int cards)
	{
		for(int i = 0; i < cards; i ++)
		{
			cs_bingo_card_data temp = cs_main.getInstance.getCsBingo.GetCardInformation(i);
			_bingoCards[i].CardID = temp.cardID;
			_bingoCards[i].InitCard(temp);
			_bingoCards[i].goBingoCard.SetActive(true);
		}
		
		_btnUp.SetActive(false);
		_btnDown.SetActive(false);
	
		if(cards > 2)
		{
			_panelDrag.SetActive(true);
		
			if(cards % 2 == 0)
			{
				_maxPageOfCard = cards / 2;
			}
			else
			{
				_maxPageOfCard = cards / 2 + 1;
			}
			
			_curPageOfCard = 1;
			ResetButtonDownUp();
		}
	}
}
