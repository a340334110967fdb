/*
 * Runs one blackjack table scene in Unity. Awake builds the shared and blackjack NGUI panels.
 * Start wires per-seat controllers to those panels, creates the bet and card managers, and sends
 * the initial activation packet. After that, server callbacks (the MODEL_*, onNet* and prt*
 * methods) update seatDataModel, the chips, the cards and the dialogs. Player input goes back out
 * through cs_net_sender_blackjack. seatDataModel decides which seats are occupied and which belong
 * to the local player, and GameMode decides whether betting commands are accepted. _instance is
 * set at the end of Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;
using blackjackData;






/// <summary>
/// Scene controller for the table. A single live instance is reached through getInstance, and the
/// other components call its public methods.
/// </summary>
public class cs_blackjack_main : cs_proc_base
{

	public cs_ngui_hint getNguiHint
	{ 
		get { return _cs_ngui_hint; }
	}
	public cs_ngui_top_bar getNguiTopBar
	{ 
		get { return _cs_ngui_top_bar; }
	}
	public cs_ngui_player_info getNguiPlayerInfo
	{ 
		get { return _cs_ngui_player_info; }
	}
	public cs_ngui_rename getNguiRename
	{ 
		get { return _cs_ngui_rename; }
	}
	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{ 
		get { return _cs_ngui_InAppPurchase; }
	}
	public cs_ngui_club getNguiClub
	{ 
		get { return _cs_ngui_club; }
	}
	
	/// <summary>
	/// Returns null before Awake finishes and after OnDestroy. In debug builds it only logs the
	/// null; it does not create an instance.
	/// </summary>
	public static cs_blackjack_main getInstance {
		get { 
			if (_instance == null) if (GameConfig.DEBUG) Debug.LogError("blackjack main instance == null");
			return _instance; 
		}
	}

	/// <summary>
	/// _gameInfo is created in Start, so this returns null if read earlier.
	/// </summary>
	public cs_blackjack_gameInfo gameInfo
	{
		get {
			if (_instance == null) if (GameConfig.DEBUG) Debug.LogError("blackjack gameinfo instance == null");
			return _gameInfo; 
		}
	}

	public int MaxUserNum
	{
		get { return _maxUserNum;}
		set{_maxUserNum=value;}
	}
	
	public bool bankBlackjack
	{
		get{return _bankerBlakcjack;}
		set{_bankerBlakcjack =value;}
	}

	/// <summary>
	/// Six results, one per seat index, created in Start. onNetUpdate_Result reads them and
	/// onNetUpdate_ClearSeat resets them.
	/// </summary>
	public cs_blackjack_result[] result
	{
		get{return _result;}
	}

		public bool bPlaySitDownSound
	{
		get{return _bPlaySitDownSound;}
		set{_bPlaySitDownSound=value;}
	}

	/// <summary>
	/// One flag per seat. onNetUpdate_Result skips a flagged seat once and clears its flag, so the
	/// flag must be set again each round.
	/// </summary>
	public bool[] IsSurrendered
	{
		get {return _isSurrendered;}
		set {_isSurrendered = value;}
	}

	/// <summary>
	/// Seat whose turn the server announced through prtPanelEnable. -1 means no seat is targeted;
	/// mode_waitBet and MODEL_removeSeat restore that value.
	/// </summary>
	public int targetSeatID
	{
		get	{return _targetSeatID;}
	}

	/// <summary>
	/// Pile index derived from the last token's tag through pileTagID2PileID. cmdCtrl combines it
	/// with targetSeatID.
	/// </summary>
	public int targetPileID
	{
		get	{return _targetPileID;}
	}

	private cs_ngui_hint 		_cs_ngui_hint;
	private cs_ngui_top_bar 	_cs_ngui_top_bar;
	private cs_ngui_player_info _cs_ngui_player_info;
	private cs_ngui_rename 		_cs_ngui_rename;
	private cs_ngui_InAppPurchase 		_cs_ngui_InAppPurchase;
	private cs_ngui_club				_cs_ngui_club;
	private cs_blackjack_gameInfo 		_gameInfo;
	public static bool 					_prepare = false;
	private cs_player_data 				player;
	public cs_ngui_blackjack_bgInfo 	_cs_ngui_blackjack_bgInfo;
	public cs_ngui_blackjack_emotion 	_cs_ngui_blackjack_emotion;
	public cs_ngui_blackjack_game		_cs_ngui_blackjack_game;
	public cs_ngui_blackjack_description _description;
	private cs_blackjack_poker_manager 		_blackjackPokerManager;
	private cs_blackjack_tablebet_manager 	_tableBets;

	private bool 		_bankerBlakcjack = false;
	/// <summary>
	/// Loop bound for the insurance arrays, rebet totals and panel hiding. The game-mode loops use
	/// _maxUserNum instead.
	/// </summary>
	private int 		_userSeatNum = 5; //開放座位數
	/// <summary>
	/// A seat index equal to this value is ignored by MODEL_setSeatInfo, and prtPanelEnable returns
	/// early when it targets this index.
	/// </summary>
	private int 		_maxUserNum = 5;
	/// <summary>
	/// Set back to true by onNetUpdate_NewGame. onNetUpdate_RewardAnyPair clears it after
	/// scheduling its screenshot, so only the first any-pair reward of a game posts one.
	/// </summary>
	private bool  		_bFirstScreenShot = true;
	private PanelSeatControl[] 			_vSeatControl;
	private PanelPlayerInfoControl[] 	_vPlayerInfoControl;
	private cs_blackjack_seat_data[] 	seatDataModel;
	private cs_blackjack_player_data[] 	playerDataModel;
	private cs_emotion_data 	_cs_emotion_data;
	private cs_blackjack_result[] _result;
	/// <summary>
	/// Held by reference from INSURE_SET_INFO, so hidePanel writes into the caller's array.
	/// </summary>
	private bool[] 	_vShowPnl;
	private double[] 	_vNeedChip;
	// #2
	private bool[] 	_isSurrendered = new bool[5];
	private bool 	_bPlaySitDownSound = false;
	private int 	_targetPileID   = 0;
	
	private int 	_targetSeatID   = -1;
	/// <summary>
	/// Remainder of the last token divided by TOKEN_ID_FACT: tag 0 or 1 is the first pile and tag 2
	/// is the second.
	/// </summary>
	private int 	_targetPileTagID   = 0;

	/// <summary>
	/// Last mode applied by MODEL_setGameMode. Only WAIT_BET allows hitBetArea, hitAnyPair,
	/// clearAllBet and cmdBetDeal to act.
	/// </summary>
	public int GameMode = 0;
	private cs_audio_manager 	_audio;
	private GameObject 			_musicGO = null;


	
	private static cs_blackjack_main 	_instance = null;



	/// <summary>
	/// View state of one seat. _myselfNID of -1 marks the seat empty, and isSeatFull relies on
	/// that. Only MODEL_setSeatInfo sets the net id; reset clears it.
	/// </summary>
	class PanelSeatControl
	{
		protected int _myselfSID;

		public cs_ngui_blackjack_bgInfo bgInfoUI;
		public cs_ngui_blackjack_game gameUI;
		
		private int _myselfNID = -1;
		
		public int myselfSID
		{
			set
			{ _myselfSID = value; }
			get
			{ return _myselfSID; }
		}

		public int myselfNID
		{
			set
			{ _myselfNID = value; }
			get
			{ return _myselfNID; }
		}


		public void setEnable(bool isEnable)
		{
			// Shows or hides the "sit here" marker for this seat.
			bgInfoUI.showSitHere(_myselfSID, isEnable);
		}

		public bool isEmpty()
		{
			return ( _myselfNID == -1 )? true: false;
		}

		public void setSeatInfo(int dwNetID, bool i_bSelf)
		{
		}

		/// <summary>
		/// Marks the seat empty, hides the sit-down button and the X box, and shows the "sit here"
		/// marker again. initAllSeatCtrls calls it so every seat starts free.
		/// </summary>
		public void reset()
		{
			_myselfNID = -1;
			gameUI.setBtnSitDown(_myselfSID, false);
			gameUI.showXbox(_myselfSID, false);
			bgInfoUI.showSitHere(_myselfSID, true);
		}
	}
	


	/// <summary>
	/// Per-seat player badge. _baseIcon remembers whether the sit-down button is currently shown.
	/// </summary>
	class PanelPlayerInfoControl
	{
		protected int _myselfSID;

		protected bool _baseIcon = false;

		
		public cs_ngui_blackjack_bgInfo bgInfoUI;
		public cs_ngui_blackjack_game gameUI;
		
		public int myselfSID
		{
			set
			{ _myselfSID = value; }
			get
			{ return _myselfSID; }
		}

		public void setVisible(bool bShow)
		{
			// The flag is stored only when it changes, but the line after it always pushes the
			// value to the UI, so repeated calls re-sync the button.
			if (_baseIcon != bShow)
			{
				_baseIcon = bShow;
			}
			gameUI.setBtnSitDown(_myselfSID, _baseIcon);
		}

		public bool getVisible()
		{
			return _baseIcon;
		}

		/// <summary>
		/// _play must not be null, because its full_show_info is dereferenced to fill level, money,
		/// name and face.
		/// </summary>
		public void setPlayerObject(cs_player_data _play)
		{
			int level 		= (int)_play.full_show_info.main_level;
			double money 	= _play.full_show_info.money;
			string nickname = _play.full_show_info.nickname;
			
			int web_type 	= _play.full_show_info.login_web_type;
			string web_uid 	= _play.full_show_info.login_web_UID;
			int profileImage = _play.full_show_info.profileImage;
			
			gameUI.setPlayLevel(_myselfSID, level);
			gameUI.setPlayMoeny(_myselfSID, money);
			gameUI.setPlayName(_myselfSID, nickname);
			gameUI.showFace(_myselfSID,web_type,web_uid,profileImage,_play.full_show_info.nickname);
		}

		public void reset()
		{
		}
		
	}
	
	private void Awake()
	{
		// HOTween is initialised before any panel is built, so tweens created during panel setup
		// have a running engine.
		HOTween.Init(true, true, true);
		
		_cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
		_cs_ngui_hint.create(DefNguiNameID.HINT, true);
		
		_cs_ngui_top_bar = new cs_ngui_top_bar(true);
		_cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);
		_cs_ngui_top_bar._jpGO.SetActive(false);//Jackpot截圖用
		_cs_ngui_top_bar._jpTextGO.SetActive(false);//Jackpot截圖用
		_cs_ngui_top_bar._jpNumGO.enabled=false;//Jackpot截圖用
		
		_cs_ngui_player_info = new cs_ngui_player_info();
		_cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

		_cs_ngui_rename = new cs_ngui_rename();
		_cs_ngui_rename.create(DefNguiNameID.RENAME,false);

		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE,true);

		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create(DefNguiNameID.CLUB, true);
		
		// Loads the music patch and assigns _audio. This has to happen before Start, which plays
		// and binds sounds through _audio.
		loadPatchData();


		_cs_ngui_blackjack_bgInfo = new cs_ngui_blackjack_bgInfo();
		_cs_ngui_blackjack_bgInfo.create(DefNguiNameID.BLACKJACK_BGINFO, true);
		
		_cs_ngui_blackjack_game = new cs_ngui_blackjack_game();
		_cs_ngui_blackjack_game.create(DefNguiNameID.BLACKJACK_GAME, true);

		_cs_ngui_blackjack_emotion = new cs_ngui_blackjack_emotion();
		_cs_ngui_blackjack_emotion.create(DefNguiNameID.EMOTION, true);

		_description = new cs_ngui_blackjack_description();
		_description.create(DefNguiNameID.BLACKJACK_DESCRIPTION, true);
		
		// Registers this scene with the process manager as the current proc. onSvrConnectSuccess
		// is the override it can call.
		cs_main.getInstance.getPM.objProcNow = this; 
		
		// _instance is assigned last, so getInstance still returns null to any code that runs
		// during the panel creation above.
		_instance = gameObject.GetComponent<cs_blackjack_main>();
	}
	
	private void Start () 
	{
		// Daily rewards are turned off while the player is at the table.
		cs_player_self_data.getInstance.canGetDayReward=false;
		
		cs_main.getInstance.getCsHm.start(true);

		// The seat and player-info controllers take the blackjack panels built in Awake, so those
		// panels must already exist.
		initAllSeatCtrls();
		initAllPlayerInfoCtrls();

		// The table-bet manager draws chips through the game UI, so GameUI is assigned right after
		// construction.
		_tableBets = new cs_blackjack_tablebet_manager(6, 7);
		_tableBets.GameUI = _cs_ngui_blackjack_game;

		_blackjackPokerManager = new cs_blackjack_poker_manager(4, 6, 2);
		_blackjackPokerManager.initScore();

		player = cs_player_self_data.getInstance;
		
		_gameInfo = new cs_blackjack_gameInfo();
		_cs_emotion_data = new cs_emotion_data();

		// Each result is built with its own seat index, from 0 to 5.
		_result = new cs_blackjack_result[6];
		for (int i=0; i< _result.Length; i++)
		{
			_result[i] = new cs_blackjack_result(i);
		}

		// Uses _audio, which loadPatchData assigns only when the asset bundle manager exists.
		_audio.playBGMusic(3);
		_audio.bindSound("voice_blackjack",null,string.Empty);
		_audio.bindSound("voice_dealer_has",null,string.Empty);	
		_audio.bindSound("voice_no_more_bets",null,string.Empty);	
		_audio.bindSound("voice_place_your_bets",null,string.Empty);	
		_audio.bindSound("voice_push",null,string.Empty);	
		_audio.bindSound("voice_you_win",null,string.Empty);	
		// Sends the player's net id and money to PlayInfoSubject under code 1001. The next block
		// sends net id, main level and 0 under code 1000.
		System.Collections.ArrayList _ar1 = new System.Collections.ArrayList();
		_ar1.Add(player.net_id);
		_ar1.Add(player.full_show_info.money);
		
		PlayInfoSubject.Instance.SubjectNotify(1001,_ar1);
		
		System.Collections.ArrayList _ar2 = new System.Collections.ArrayList();
		_ar2.Add(player.net_id);
		_ar2.Add(player.full_show_info.main_level);
		_ar2.Add(0);
		PlayInfoSubject.Instance.SubjectNotify(1000,_ar2);
		
		//#2 [重連]送出遊戲開始訊息。
		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackClientAction.HOST_ACTIVE_INIT,0,0);
	}


	/// <summary>
	/// Tears down every panel created in Awake and stops the voices bound in Start and the big-win
	/// and jackpot effects. It then pauses and kills all tweens and clears _instance so later
	/// getInstance calls see null.
	/// </summary>
	private void OnDestroy()
	{
		_cs_ngui_top_bar.destroy();
		_cs_ngui_player_info.destroy();
		_cs_ngui_rename.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_hint.destroy();
		_cs_ngui_club.destroy();

		_cs_ngui_blackjack_bgInfo.destroy();
		_cs_ngui_blackjack_emotion.destroy();
		_cs_ngui_blackjack_game.destroy();
		_description.destroy();

		cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getCsAudioM.unloadPatchData();
		_audio.breakSound("voice_blackjack");
		_audio.breakSound("voice_dealer_has");	
		_audio.breakSound("voice_no_more_bets");	
		_audio.breakSound("voice_place_your_bets");	
		_audio.breakSound("voice_push");	
		_audio.breakSound("voice_you_win");	
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		cs_main.getInstance.getCsAudioM.stopEffectSound("effect_jackpot_sound");

		HOTween.Pause();
		HOTween.Kill();
		
		
		_instance = null;
		
		if ( GameConfig.DEBUG ) Debug.Log("in game was destroyed");
	}

	private void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The client action is sent only when no message box is active and the network is
			// connected; otherwise Escape does nothing.
			if(!cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
			{
				cs_net_sender.getInstance.sendClientAction((uint)9, 3, 0);
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Menu))
		{
			_cs_ngui_top_bar.setMenuActive();
		}

		// Club and player-info panels receive per-frame updates; both calls are guarded against
		// null.
		if (_cs_ngui_club != null)
		{
			_cs_ngui_club.Update();
		}

		if (_cs_ngui_player_info != null)
		{
			_cs_ngui_player_info.Update();
		}
	}

	private void FixedUpdate()
	{
		// Unlike Update, these calls have no null checks and depend on Awake having built both
		// panels.
		_cs_ngui_player_info.FixedUpdate();
		_cs_ngui_hint.FixedUpdate();
	}

	
	private void loadPatchData()
	{
		// When the asset bundle manager is missing, nothing is loaded and _audio stays unassigned.
		cs_g_assetbundle_manager _csASSM = cs_main.getInstance.getCsAM;
		if (_csASSM != null)
		{
			cs_main.getInstance.getCsAudioM.loadPatchData(_csASSM.data_buffer.getMusicPatch);
			_audio = cs_main.getInstance.getCsAudioM;
			// The buffer is cleared after the music patch has been handed to the audio manager.
			_csASSM.clearBuffer();
		}
	}

	private void initAllSeatCtrls()
	{
		// Seat controls and seat data share the MAX_MALL_ROBOT length. getNetIDOnSeat relies on
		// this when it checks the range on one array and indexes the other.
		_vSeatControl = new PanelSeatControl[(int)BlackjackConst.MAX_MALL_ROBOT];
		seatDataModel = new cs_blackjack_seat_data[(int)BlackjackConst.MAX_MALL_ROBOT];
		for (int i = 0; i < _vSeatControl.Length; i++)
		{
			_vSeatControl[i] = new PanelSeatControl();
			_vSeatControl[i].myselfSID = i;
			_vSeatControl[i].bgInfoUI = _cs_ngui_blackjack_bgInfo;
			_vSeatControl[i].gameUI = _cs_ngui_blackjack_game;
			_vSeatControl[i].reset();
			
			seatDataModel[i] = new cs_blackjack_seat_data();
		}
	}

	private void initAllPlayerInfoCtrls()
	{
		// Same sizing as the seat controls, so seat i maps to controller i and data entry i in
		// both sets.
		_vPlayerInfoControl = new PanelPlayerInfoControl[(int)BlackjackConst.MAX_MALL_ROBOT];
		playerDataModel = new cs_blackjack_player_data[(int)BlackjackConst.MAX_MALL_ROBOT];
		
		for (int i = 0; i < _vPlayerInfoControl.Length; i++)
		{
			_vPlayerInfoControl[i] = new PanelPlayerInfoControl();
			_vPlayerInfoControl[i].myselfSID = i;
			_vPlayerInfoControl[i].bgInfoUI = _cs_ngui_blackjack_bgInfo;
			_vPlayerInfoControl[i].gameUI = _cs_ngui_blackjack_game;
			playerDataModel[i] = new cs_blackjack_player_data();

			_vPlayerInfoControl[i].reset();
		}
	}

	private int getNetIDOnSeat(int nSeatID)
	{
		// An out-of-range seat returns 0, which callers treat as "nobody seated". For example,
		// seat -1 gives 0 and skips the occupied-seat paths.
		if ( nSeatID < 0 || nSeatID >= _vSeatControl.Length )
		{
			return 0;
		}
		return seatDataModel[nSeatID].playerNetID;
	}

	private void prtSelfSitDown(int nSeatID)
	{
		// Shows the badge, hides "sit here" and marks the seat. The X box, shown only for the
		// local player, lets them leave.
		_vPlayerInfoControl[nSeatID].setVisible(true);
		_vSeatControl[nSeatID].setEnable(false);
		seatDataModel[nSeatID].markSelf = true;
		_cs_ngui_blackjack_game.showXbox(nSeatID, true);
	}

	private void prtOthersSitDown(int nSeatID)
	{
		// Same as prtSelfSitDown except that the X box is not shown for another player's seat.
		_vPlayerInfoControl[nSeatID].setVisible(true);
		_vSeatControl[nSeatID].setEnable(false);
		seatDataModel[nSeatID].markSelf = true;
	}

	private void hintSitDown(bool bShowHint)
	{
		// _in is the inverse of bShowHint. setSeatInfo passes false, so _in is true, and during
		// WAIT_BET each of the player's own seats lights its bet-here glow. In every other case
		// the bet-here marker and glow are hidden.
		bool _in = (bShowHint == false)? true: false;
		bool _b = (GameMode == (int)BlackjackGameMode.WAIT_BET)? true: false;

		for (int i = 0; i < _vSeatControl.Length; i++)
		{
			bool _isSelf = getIsSelfSeat(i); // self == true && other == false
			
			if (_in && _isSelf && _b )	//如果下注回合&&該坐下隱藏生之提示 &&目前狀態是押注狀態
			{
				_cs_ngui_blackjack_game.showBetHereLight(i,_in);
			}
			
			else
			{
				_cs_ngui_blackjack_game.showBetHere(i,false);
				_cs_ngui_blackjack_game.showBetHereLight(i,false);
			}
		}
	}

	private void stopHintSitDown(int nSeatID)
	{
	}

	public void setSeatInfo(int dwNetID, int nSeatID, bool bPlaySound = true)
	{
		// These null checks only log and do not return, so execution continues past them.
		if ( _vSeatControl == null )
		{
			Debug.LogError("_vSeatControl: null");
		}
		if ( seatDataModel[nSeatID] == null )
		{
			Debug.LogError("seatData: " + nSeatID + "is null");
		}

		if ( nSeatID < 0 || nSeatID >= _vSeatControl.Length )
		{
			return;
		}
		// ----離開或是沒有人坐下------
		if ( dwNetID == 0 )
		{
			if ( getNetIDOnSeat(nSeatID) > 0 && bPlaySound)
			{
				_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.LEAVE), false);
			}
			_vSeatControl[nSeatID].reset();
			seatDataModel[nSeatID].reset();
			_vPlayerInfoControl[nSeatID].reset();
			_vPlayerInfoControl[nSeatID].setVisible(false);
			return;
		}
		// ----離開或是沒有人坐下------
		
		// ----換人坐下------
		if (bPlaySound)
		{
			// The sit-down sound plays only when a different net id takes the seat, so re-sending
			// the same occupant stays silent.
			int holderNetID = seatDataModel[nSeatID].playerNetID;
			if (holderNetID != dwNetID)
			{
				_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.SIT_DOWN), false);
			}
		}
		// ----換人坐下------
		
		uint nSelfNetID = cs_player_self_data.getInstance.net_id;
		
		// The dwNetID > 0 test stops a negative id from being cast to a large uint and compared
		// with the local player's id.
		bool bSelfSitDown = (dwNetID > 0 && nSelfNetID == (uint)dwNetID )? true: false;
		seatDataModel[nSeatID].setSeatInfo(dwNetID, bSelfSitDown);
		// Player data is looked up by net id; setPlayerObject then needs it to be non-null.
		cs_player_data _play = cs_main.getInstance.getCsBjc.getPlayerData((uint)dwNetID);
		_vPlayerInfoControl[nSeatID].setPlayerObject(_play);
		_vPlayerInfoControl[nSeatID].setVisible(true);
		
		if (bSelfSitDown)
		{
			if (GameConfig.DEBUG) Debug.Log("自己坐下: " + nSeatID );
			//無論何時自己坐下都要隱藏座位箭頭
			prtSelfSitDown(nSeatID);
			hintSitDown(false);
			// Once the local player is seated, the counter for attempts to join another table is
			// reset.
			cs_main.getInstance.getCsBjc.resetTryJoinOtherCounter();
		}
		else
		{
			if (GameConfig.DEBUG) Debug.Log("某人坐下: " + nSeatID);
			prtOthersSitDown(nSeatID);
			stopHintSitDown(nSeatID);
		}

		// Runs after the seat data is updated, so the full-table check sees the new occupant.
		updateChangeRoomUI();
	}

	//----- game state -----
	private void mode_waitBet()
	{
		// Starts a betting round. It hides the dealer cards, picks a card colour, clears the
		// targeted seat, resets every seat's bet area, and announces "place your bets".
		_blackjackPokerManager.setHostHide(true);

		if (GameConfig.DEBUG) Debug.Log("------------------- [ mode_waitBet ] -------------------  ");

		// Random.Range with int arguments excludes the upper bound, so this yields 1 to 3 and then
		// adds 1, giving 2, 3 or 4.
		int _color = UnityEngine.Random.Range(1,4) + 1;
		_blackjackPokerManager.setColor(_color);

		_targetSeatID = -1;

		for ( int i = 0; i < _maxUserNum; i++ )
		{
			bool _isSelf = getIsSelfSeat(i);

			resetBetArea( i );

			if (_isSelf)
			{
				_cs_ngui_blackjack_game.setLeaveBtn(i, true);
			}
			
			// Rebet is enabled only when the player's recorded rebet amount is above zero. The
			// value does not depend on i, so each iteration sets the same state.
			bool _m = (getRebetTotal() > 0d)? true:false;
			_cs_ngui_blackjack_game.enableRebet(_m);

			_cs_ngui_blackjack_game.showControlBox(false);
			
			_cs_ngui_blackjack_game.once[i] = true;
		}
		
		_audio.playEffectSound("voice_place_your_bets", false);
	}

	private void resetBetArea(int seatID)
	{
		// Only the player's own seats get the bet-here marker and glow. Chips are removed before
		// selfBetSum is read, so the displayed total no longer includes this seat.
		bool _isSelf = getIsSelfSeat(seatID);
		
		_cs_ngui_blackjack_game.enableBetHere(seatID, _isSelf);
		_cs_ngui_blackjack_game.showBetHere(seatID, _isSelf);
		_cs_ngui_blackjack_game.showBetHereLight(seatID, _isSelf);

		_tableBets.removeSeatBets(seatID);
		
		_cs_ngui_blackjack_emotion.setTotalBet(_tableBets.selfBetSum());
		
		_tableBets.resetBetVect(seatID);
	}

	public void sendActivePacketToServer(int activeType, int nA, int nB)
	{
		// Forwards the arguments unchanged to sendActive.
		int actType = activeType;
		int vA 	= nA;
		int vB 	= nB;
		cs_net_sender_blackjack.getInstance.sendActive(actType, vA, vB);
	}
	

	public void mode_playing( int vA, int vB )
	{
		// Entering play hides the bet and control boxes and both dialogs. For each seat up to
		// _maxUserNum it stops the clock, hides the bet-here elements and clears the any-pair
		// markers.
		if (GameConfig.DEBUG) Debug.Log("------------------- [ mode_playing ] -------------------");
		
		_cs_ngui_blackjack_game.showBetBox(false);
		_cs_ngui_blackjack_game.showControlBox(false);
		_cs_ngui_blackjack_emotion.showDlgBox(false);
		_cs_ngui_blackjack_emotion.showDlgInsurranceBox(false);
		
		for ( int i = 0; i < _maxUserNum; i++ )
		{
			enableClock( i, false );
			
			_cs_ngui_blackjack_bgInfo.setBetNoWord(i,false);
			
			_cs_ngui_blackjack_game.enableBetHere(i,false);
			_cs_ngui_blackjack_game.showBetHere(i,false);
			_cs_ngui_blackjack_game.showBetHereLight(i,false);
			
			_cs_ngui_blackjack_bgInfo.resetAnyPair(i);
		}
	}

	
	public void MODEL_setGameMode(int mode, int nB)
	{
		// Repeating the current mode is ignored, so each mode's entry actions run once per
		// transition. START only records the mode.
		if ( GameMode == mode )
		{
			// same mode, do nothing.
			return;
		}

		GameMode = mode;
		switch (mode)
		{
		case (int)BlackjackGameMode.START:
			break;
		case (int)BlackjackGameMode.WAIT_BET:
			{
				mode_waitBet();
			}
			break;
		case (int)BlackjackGameMode.PLAY:
			{
				mode_playing(mode, nB);
			}
			break;
		}
	}

	// 有人坐下
	public void MODEL_setSeatInfo(int netID, int seatID)
	{
		// A net id of 0 is rejected here, so vacating a seat must go through MODEL_removeSeat or
		// setSeatInfo.
		if (netID == 0)
		{
			Debug.LogError("Error setSeatInfo> seatid == 0");
			return;
		}
		
		if(GameConfig.DEBUG) Debug.Log("setSeatInfo seat[" + seatID + "] netID: " + netID);
		
		if(seatID == _maxUserNum)
			return;
		// ----- get seat info ------
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		
		bool isSelfPlayer = (self_data.net_id == netID)? true:false;
		
		//------ 自己如果是遊戲時坐下要把下注區塊顯示 -----
		if (isSelfPlayer)
		{
			bool _b = (GameMode == (int)BlackjackGameMode.WAIT_BET)? true: false;
			
			_cs_ngui_blackjack_game.showBetBox(_b);

			_cs_ngui_blackjack_game.showBetHere(seatID, _b);
			_cs_ngui_blackjack_game.enableBetHere(seatID, _b);
		}
		// The net id is stored on the seat control before setSeatInfo runs, so isSeatFull in
		// updateChangeRoomUI already counts this seat.
		_vSeatControl[seatID].myselfNID = netID;
		_cs_ngui_blackjack_game.setClockState(seatID, true);
		setSeatInfo(netID, seatID, bPlaySitDownSound);
	}

	public void MODEL_removeSeat(int seatID, int GameID)
	{
		// GameID is only logged.
		if ( GameConfig.DEBUG ) Debug.Log("--- 有人離席  -- " + seatID + ", " + GameID);
		
		// If the leaving seat was the one acting, the target is cleared so cmdCtrl cannot send for
		// it.
		if (_targetSeatID == seatID)
		{
			_targetSeatID = -1;
			_targetPileID = 0;
		}
		_tableBets.removeSeatBets(seatID);
		clearSeat(seatID);
		_vSeatControl[seatID].reset();
		seatDataModel[seatID].reset();
		_cs_ngui_blackjack_game.showBetHere(seatID, false);
		_cs_ngui_blackjack_game.showBetHereLight(seatID, false);
		
		// Recorded main and any-pair bets are zeroed so a later rebet does not include the
		// departed seat.
		_tableBets.recordBet(seatID, 0.0d);
		_tableBets.recordAnyPair(seatID, 0.0d);
		
		updateChangeRoomUI();
	}


	public void MODEL_setSeatTimer(int seatID, int timer)
	{
		// A seatID of MAX_SEAT_COUNT means every seat. A negative seatID also fails the first test
		// and takes the all-seats branch. A negative timer hides clocks instead of showing them.
		bool bSelf = false;

		int AllSeat = (int)BlackjackConst.MAX_SEAT_COUNT;
		
		if ( seatID >= 0 && seatID != AllSeat)
		{
			
			// A single seat's clock is shown only when the seat is occupied and the timer is not
			// negative; otherwise it is turned off.
			if ( getNetIDOnSeat(seatID) > 0 && timer >= 0 )
			{
				bSelf = getIsSelfSeat(seatID);
				_cs_ngui_blackjack_game.showClock(seatID, timer, true, bSelf);
			}
			else
			{
				getInstance.enableClock(seatID, false);	
			}
		}
		
		else
		{
			if ( timer >= 0 )
			{
				for(int i=0;i<_maxUserNum;i++)
				{		
					bSelf = getIsSelfSeat(i);
					_cs_ngui_blackjack_game.showClock(i, timer, true, bSelf);
				}
			}
			else
			{
				for(int i=0;i<_maxUserNum;i++)
				{		
					getInstance.enableClock(i, false);	
				}
			}
		}
	}

	public void MODEL_prtTableBet(int seatID, int pileTagID, double bet)
	{
		// Server-reported table bets never come with a deal, so the bet dialog may be shown.
		prtAddBetOnTable(seatID, pileTagID, bet, false);
	}

	/// <summary>
	/// Applies a bet from the server to a seat. Tag 0 is the main bet, 6 is any pair and 5 is
	/// insurance, and any other tag returns before any UI change. For the local player it also
	/// records the bet, toggles the bet dialog, rebet and leave button, and finally shows the local
	/// player's summed bet.
	/// </summary>
	public void prtAddBetOnTable(int _seatID, int _pileTagID, double _bet, bool _bWithDeal)
	{
				//========================接收別人的押注============================
		if ( _pileTagID == 0 )
		{
			_tableBets.onSetBet(_seatID, _bet);
		}
		//20130509 Any pair
		else if( _pileTagID == 6)
		{
			_tableBets.onSetAnyPair(_seatID,_bet);
		}
		
		else if( _pileTagID == 5)
		{
			_tableBets.onSetInsure(_seatID,_bet);
		}
		
		else  	//split == 1
		{
			return;
		}

		bool bSelf = getIsSelfSeat(_seatID);
		if ( bSelf )
		{

			// Only main and any-pair bets are copied into the player's own bet record; insurance
			// is not.
			if(_pileTagID == 0)
			{
				_tableBets.setSelfBet(_seatID, _bet);
			}
			//20130509 Any pair
			else if(_pileTagID == 6)
			{
				_tableBets.setSelfAnyPair(_seatID,_bet);
			}
			
			double _total = _tableBets.selfBetSum();
			_cs_ngui_blackjack_emotion.setTotalBet(0d);
			// The bet dialog opens only when the player has chips down and this update did not
			// come with a deal.
			if ( _total > 0d && !_bWithDeal)
			{
				_cs_ngui_blackjack_emotion.showDlgBox(true);
			}
			else
			{
				_cs_ngui_blackjack_emotion.showDlgBox(false);
			}
			
			bool _m = (getRebetTotal() > 0d)? true:false;
			// Rebet is offered only when a rebet amount exists and this update cleared the bet to
			// 0. A positive bet disables it.
			if (_m==true && _bet == 0d) 
			{
				_cs_ngui_blackjack_game.enableRebet(_m);
			}
			else
			{
				_cs_ngui_blackjack_game.enableRebet(false);
			}
			
			// While a main bet above zero is on the seat the player cannot leave. Clearing the bet
			// to 0 restores the leave button.
			if (_pileTagID==0 && _bet > 0d)
			{
				_cs_ngui_blackjack_game.setLeaveBtn(_seatID, false);
			}
			if (_pileTagID==0 && _bet == 0d)
			{
				_cs_ngui_blackjack_game.setLeaveBtn(_seatID, true);
			}
		}
		
		//------ 顯示其他人的下注 -----
		if (_pileTagID == 0 && _bet > 0d)
		{
			_cs_ngui_blackjack_game.showBetHereLight(_seatID, false);
		}

		// A bet cleared to 0 on the player's own seat shows and enables bet-here again so they can
		// re-bet.
		if (_bet == 0d && bSelf)
		{
			_cs_ngui_blackjack_game.showBetHere(_seatID, true);
			_cs_ngui_blackjack_game.enableBetHere(_seatID, true);
			_cs_ngui_blackjack_game.showBetHereLight(_seatID, true);
		}

		double _total2 = _tableBets.selfBetSum();
		_cs_ngui_blackjack_emotion.setTotalBet(_total2);
	}
	
	//20131030
	public void prtPanelEnable(int tokenID, uint dwAvaliable)
	{
		// Unpacks the acting seat and pile tag from the token. For example, tokenID = 3 *
		// TOKEN_ID_FACT + 2 gives seat 3, tag 2, pile 1. A dwAvaliable of 0 hides the control box.
		// Otherwise the box is shown only on the player's own seat, with the buttons the mask
		// allows.
		if (GameConfig.DEBUG) Debug.Log("------------------- [ prtPanelEnable ] -------------------");
		_targetSeatID = tokenID / (int)BlackjackConst.TOKEN_ID_FACT;
		_targetPileTagID = tokenID % (int)BlackjackConst.TOKEN_ID_FACT;
		_targetPileID = pileTagID2PileID(_targetPileTagID);
		
		bool _havePanel = (dwAvaliable == 0)? true: false;

		bool _isSpleet = _blackjackPokerManager.getSplitCard(_targetSeatID);

		// The target arrow is drawn only when the seat has split, because that is the only case
		// with a second pile to point at.
		if( _isSpleet )
		{
			_cs_ngui_blackjack_game.setArrowTarget(_targetSeatID, _targetPileTagID);
		}
		else
		{
			_cs_ngui_blackjack_game.resetArrow();
		}
				
		_cs_ngui_blackjack_bgInfo.showSplot(_targetSeatID);

		//Enable自己的面板，並取消其他面板的計時器
		for ( int i = 0; i < _targetSeatID; i++ )
		{
			_cs_ngui_blackjack_game.setClockState(i, false);
		}
		
		// Returns after the arrow and clock updates, so for this index the control box is left
		// unchanged.
		if ( _targetSeatID == _maxUserNum)
		{
			return;
		}
		
		bool _isSelfSeat = getIsSelfSeat(_targetSeatID);
		
		if (_havePanel)
		{
			_cs_ngui_blackjack_game.showControlBox(false);
			_cs_ngui_blackjack_game.setAvalibleBtns(0);
		}
		else
		{
			// A mask other than MASK_NONE stops the target seat's clock before the buttons are
			// shown.
			if ( dwAvaliable != (int)BlackjackMask.MASK_NONE )
			{
				_cs_ngui_blackjack_game.setClockState(_targetSeatID, false);
			}
			
			_cs_ngui_blackjack_game.showControlBox(_isSelfSeat);
			
			_cs_ngui_blackjack_game.setAvalibleBtns(dwAvaliable);
		}
	}

	public int pileTagID2PileID(int pileTagID)
	{
		// Tags 0 and 1 map to pile 0 and tag 2 maps to pile 1. Any other tag returns -1; for
		// example, tag 6 (any pair) gives -1.
		switch(pileTagID)
		{
			case 0:
			case 1:
				return 0;
			case 2:
				return 1;
			default:
				if (GameConfig.DEBUG) Debug.Log("Can't match this tag id to pile id: " + pileTagID);
				return -1;
		}
	}
	
	//========================接收別人加倍============================
	public void prtDouble(int seatID, int pileTagID, double addBet)
	{
		// A double adds to the pile named by the tag.
		_tableBets.onAddBet(seatID, pileTagID, addBet);
	}

	//======================= insure ====================
	public void prtInsure(int seatID, int pileTagID, double addBet)
	{
		// Always credits the insurance pile; the pileTagID argument is not used.
		_tableBets.onAddBet(seatID, (int)BlackjackConst.PILE_INSURANCE, addBet);
	}
	
	public void prtClearInsure(int seatID, bool bClear)
	{
		// uid > 0 means insurance chips are on the table for this seat.
		uint uid = _tableBets.getBetUID(seatID, (int)BlackjackConst.PILE_INSURANCE);
		
		if(bClear)
		{	
			if ( uid > 0 )
			{
				// When no insurance amount was recorded, the table minimum is used as the lost
				// amount. For example, a recorded 0 with minBet 50 loses 50.
				double _nBet = getInsuValue(seatID);
				if (_nBet == 0)
				{
					_nBet = gameInfo.minBet;
				}

				_tableBets.loseBet(seatID, (int)BlackjackConst.PILE_INSURANCE, -_nBet);
				_cs_ngui_blackjack_game.resetChipsDown2Text(seatID);

				playBetResultAnimation(seatID, -_nBet);
			}
		}
		else
		{
			// Without bClear, the insurance stake is pushed back rather than lost.
			_tableBets.pushBet(seatID, (int)BlackjackConst.PILE_INSURANCE);  //clear chipmanager
			_cs_ngui_blackjack_game.resetChipsDown2Text(seatID);
		}
	}
	
	// 場景Slot【結果】
	public void onNetUpdate_Result(int _bEnd, int _valueB, double _valueC)
	{
		// START clears every seat's result. Any other value settles the round. Each seat that did
		// not surrender animates its total, plays a voice, shows a hint per pile and wins, pushes
		// or loses each pile by the sign of its reward. A screenshot follows after 0.3 seconds.
		if(_bEnd == (int)BlackjackGameMode.START)
		{
			for(int i=0; i<(int)BlackjackConst.MAX_SEAT_COUNT; i++)
			{
				_result[i].reset();
			}
		}
		else
		{
			// #2 [棄牌]$放牌區演分。
			for(int i=0; i<(int)BlackjackConst.MAX_SEAT_COUNT; i++)
			{
				// #2 [棄牌]$更新桌面泡泡。
				if ( _isSurrendered[i] )	// #2: 放棄牌by座
				{
					_isSurrendered[i] = false;
					continue;
				}

				double _total = _result[i].getTotal();

				// The animation and voices run only when at least one of the three result hints is
				// positive. The win voice plays only for the player's own seat, while the push
				// voice plays for any seat.
				if ( _result[i].getResult(0) > 0 || _result[i].getResult(1) > 0 || _result[i].getResult(2) > 0 )
				{
					playBetResultAnimation(i, _total);
					
					if (_total > 0 )
					{
						if (getIsSelfSeat(i))
						{
							_audio.playEffectSound("voice_you_win", false);
						}
					}
					else if (_total == 0)
					{
						_audio.playEffectSound("voice_push", false);
					}
				}

				// Hints are shown with the mapped pile id, so k = 0 and 1 both display on pile 0
				// and k = 2 on pile 1. Chips are still settled per tag k.
				for(int k=0; k<=2; k++)
				{
					int _hint = _result[i].getResult(k);
					double _bet = _result[i].getReward(k);
					int _pileTagID = pileTagID2PileID(k);

					if ( _hint > 0 )
					{
						showResultInfo(i, _pileTagID, _hint);
					}

					if ( _bet > 0 )
					{
						winBet(i, k, _bet);
					}
					else if ( _bet == 0 )
					{
						pushBet(i, k);
					}
					else
					{
						loseBet(i, k, _bet, 0);
					}
				}
			}

			// #2 [取代]$下一局開始時再截圖。
			if(_bFirstScreenShot)
			{
				StartCoroutine(IEScreenPost(0.3f));
			}
			else
			{
				StartCoroutine(IEScreenPost(0.3f));
			}
		}	
	}

	public void playBetResultAnimation(int _seatID, double _nValue, int _emotionID = -1)
	{
		// A negative seat is ignored because it would index outside seatDataModel.
		if ( _seatID < 0 )
		{
			return;
		}
		


		// The money animation is shown only on an occupied seat. The auto emotion below can play
		// whether or not the seat is occupied.
		if ( !(seatDataModel[_seatID].isEmpty()) )
		{
			//#2$
			_cs_ngui_blackjack_emotion.setAddMoneyAnime(_seatID, _nValue, (int)BlackjackAniLabel.WINNING_LABEL); //add money on bar
		}
		
		if(gameInfo.getAutoEmotion.Length >0)
		{
			playAutoEmotion(_seatID, _nValue);
		}
	}
	
	//#3 點數顯示在桌面後, 發牌區演分, 放牌區清理移除 .
	// 場景Slot【清理牌局】
	public void onNetUpdate_ClearSeat(int valueA, int valueB)
	{
		// The loop runs to MAX_SEAT_COUNT inclusive, so that extra index also has its cards and
		// result cleared. Chips are pushed only where getNetIDOnSeat reports a player.
		for(int i=0; i<(int)BlackjackConst.MAX_SEAT_COUNT + 1; i++)
		{
			// #3 [pushBet]$ 每次Dealer結束, 將正在等賠的bet sync to chip manager.
			if ( getNetIDOnSeat(i) > 0 )
			{
				pushBet(i, (int)BlackjackPokerPileID.MAIN_BET);
				pushBet(i, (int)BlackjackPokerPileID.SPLIT_BET);
				pushBet(i, (int)BlackjackPokerPileID.INSURANCE);
			}
				// #4 [Clean Deal] 清除座位
			clearSeat(i);
			// #5$ [Emotion] 資訊文字結算
			_result[i].reset();
		}
	}

	public void clearSeat(int seatID)
	{
		// Both piles are cleared: pile 0 is the main hand and pile 1 is the split hand.
		_blackjackPokerManager.clearCard(seatID, 0);
		_blackjackPokerManager.clearCard(seatID, 1);
	}

	System.Collections.IEnumerator IEScreenPost(float delay)
	{
		// Waits the given seconds before asking the global screenshot service to post an image.
		yield return new WaitForSeconds(delay);

		cs_main.getInstance.getCsGs.screenPostImage();
	}

	//=================== 20131025 AnyPair reward certificate.
	public void onNetUpdate_RewardAnyPair(int seatID, int pileTagID, double addBet)
	{
		// Plays the result animation first. A win is awarded immediately and pushed back one
		// second later by IEpushBet, which then resets the chip text. A loss uses loseBet type 1,
		// which never creates extra chips, and resets the chip text at once.
		playBetResultAnimation(seatID, addBet);		//#2
		if ( addBet > 0 )
		{
			winBet(seatID, pileTagID, addBet);

			StartCoroutine(IEpushBet(1.0f, seatID, pileTagID));
		}
		else
		{
			loseBet(seatID, pileTagID, addBet, 1);

			_cs_ngui_blackjack_game.resetChipsDownText(seatID);
			_cs_ngui_blackjack_game.resetChipAnyPairType(seatID);
		}

		if(_bFirstScreenShot)
		{
			_bFirstScreenShot = false;
			StartCoroutine(IEScreenPost(0.6f));
		}
	}

	System.Collections.IEnumerator IEpushBet(float delay, int seatID, int pileTagID)
	{
		// After the delay, it pushes the pile and resets the seat's chip text and any-pair type.
		yield return new WaitForSeconds(delay);

		pushBet(seatID, pileTagID);
		_cs_ngui_blackjack_game.resetChipsDownText(seatID);
		_cs_ngui_blackjack_game.resetChipAnyPairType(seatID);


	}


	// 場景Slot【清理牌局】
	public void onNetUpdate_NewGame(int mode,int valueB)
	{
		// #9
		_bFirstScreenShot = true;
		// Calls mode_waitBet directly without changing GameMode. A later
		// MODEL_setGameMode(WAIT_BET) therefore still runs mode_waitBet again unless GameMode
		// already equals WAIT_BET.
		mode_waitBet();
		
		//#2 新局開始直接攜帶監看回合中途上桌功能。
		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackClientAction.CLIENT_ACTIVE_INIT,0,0);
	}
	
	//===========
	public void playAutoEmotion(int seatID, double income)
	{
		// Checks the thresholds in order and plays only the first match. A positive threshold
		// fires when income is above it, a negative one when income is below it, and a zero
		// threshold never fires. With thresholds [100, -100], income 150 plays emoType[0], -200
		// plays emoType[1] and 50 plays nothing. emoType must have at least as many entries as the
		// threshold array.
		for(int count=gameInfo.getAutoEmotion.Length, n=0; n<count; n++)
		{
			double threshold = gameInfo.getAutoEmotion[n];
			
			if(threshold > 0.0d && income > threshold)
			{
				int emo_type = gameInfo.emoType[n];
				
				_cs_ngui_blackjack_emotion.playAutoEmotion(seatID, emo_type);
				
				return;
			}
			
			if(threshold < 0.0d && income < threshold)
			{
				int emo_type = gameInfo.emoType[n];
				
				_cs_ngui_blackjack_emotion.playAutoEmotion(seatID, emo_type);
				
				return;
			}
		}
	}
	//==========

	public void onNetCloseDeal(int nA, int nB)
	{
			
		// Closing the deal hides the bet dialog and the bet box, and hides and disables bet-here
		// on the first five seats when they belong to the player.
		_cs_ngui_blackjack_emotion.showDlgBox(false);
		
		for(int i=0;i<5;i++)
		{
			bool _isSelf = getIsSelfSeat(i);
			
			if ( _isSelf )
			{
				_cs_ngui_blackjack_game.showBetHere(i,false);
				_cs_ngui_blackjack_game.enableBetHere(i,false);
			}
			
			_cs_ngui_blackjack_game.showBetBox(false);
		}
	}

	// 場景Slot【發牌】
	public void onNetDealCard(int seatID, int pileID, int wCardID)
	{
		// Dealing is passed straight to the poker manager, which owns card state and animation.
		_blackjackPokerManager.dealCard(seatID, pileID, wCardID);
	}
	
	// 場景Slot【顯示牌】
	public void onNetUpdate_ShowCard(int seat,int cardPID)
	{
		_blackjackPokerManager.showCard(seat, cardPID);
	}
	//============

	//============================== rebet control =======================
	public void resetRebet()
	{
		 // Clears the amounts stored for rebet in the table-bet manager.
		 _tableBets.resetRebet();
	}

	public void recordBet(int seat, double bet)
	{
		// Only the player's own seats record bets for rebet, so getRebetTotal sums the local
		// player's stakes only.
		if (getIsSelfSeat(seat))
		{
			_tableBets.recordBet(seat, bet);
		}
	}
	
	public void recordAnyPair(int seat, double bet)
	{
		
		if (getIsSelfSeat(seat))
		{
			_tableBets.recordAnyPair(seat, bet);
		}
	}
	//============================= Insure method ======================

	public void INSURE_SET_INFO(int seatNum, bool[] vShowPnl, double[] needChip)
	{
		// Stores both arrays by reference and opens the insurance dialog. With seatNum above 1,
		// every seat that has a panel and a positive need gets its own prompt and the need is
		// copied into seat data. With exactly 1 the per-seat prompts are hidden and the dialog
		// switches to single. With 0 or less the dialog is hidden. Both arrays need at least
		// _userSeatNum entries.
		_vShowPnl = vShowPnl;
		_vNeedChip = needChip;

		_cs_ngui_blackjack_emotion.setDlgAllInsurrance("All");
		_cs_ngui_blackjack_emotion.showDlgInsurranceBox(true);

		//audio
		if(seatNum > 1)
		{
			for(int i=0; i<_userSeatNum; i++)
			{
				if(_vShowPnl[i] == true &&  _vNeedChip[i]>0)
				{
					seatDataModel[i].needChip =  needChip[i];
					
					_cs_ngui_blackjack_emotion.showSingleInsurrance(i, true);
				}
			}
			
			_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.INSUER_ALL), false);
		}
		
		else if(seatNum == 1)
		{
			for(int i=0; i<_userSeatNum; i++)
			{
				_cs_ngui_blackjack_emotion.showSingleInsurrance(i, false);
			}
			
			_cs_ngui_blackjack_emotion.setDlgAllInsurrance("Single");
			_cs_ngui_blackjack_emotion.showDlgInsurranceBox(true);
				
			_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.INSUER_ALL), false);
		}
		
		else
		{
				_cs_ngui_blackjack_emotion.showDlgInsurranceBox(false);
		}
	}
	
	/// <summary>
	/// Sums the needed chips of seats whose panel is still shown. It returns 0 before
	/// INSURE_SET_INFO has stored an array.
	/// </summary>
	private double totalNeedChip()
	{
		double _total = 0d;
		
		if (_vNeedChip == null)
		{
			return 0;
		}
		
		for(int i=0; i<_userSeatNum; i++)
		{
			if(_vShowPnl[i] == true)
			{
				_total = _total + _vNeedChip[i];
			}
		}
		
		return  _total;
	}
	
	public void hidePanel(int hideID)
	{
		if (_vShowPnl == null)
		{
			return;
		}
		
		// A valid index hides only that seat's panel. Any other value, for example -1, hides the
		// dialog and every panel and then returns.
		if(hideID>=0 && hideID<_userSeatNum)
		{
			_vShowPnl[hideID] = false;
			_cs_ngui_blackjack_emotion.showSingleInsurrance(hideID, false);
		}
		
		else
		{
				_cs_ngui_blackjack_emotion.showDlgInsurranceBox(false);
			for(int i=0; i<_userSeatNum; i++)
			{
				_vShowPnl[i] = false;
				_cs_ngui_blackjack_emotion.showSingleInsurrance(i, false);
			}
			
			return;
		}
		
		// Counts the remaining panels. One left switches the dialog to single, none hides it, and
		// two or more leave it unchanged. Example: shown [true, true, false, false, false] and
		// hidePanel(0) leaves 1, so the dialog becomes single.
		int _total = 0;
		for(int i=0; i<_userSeatNum; i++)
		{
			if(_vShowPnl[i] == true)
			{
				_total = _total + 1;
			}
		}
		
		
		if(_total == 1)
		{
			_cs_ngui_blackjack_emotion.setDlgAllInsurrance("Single");
			_cs_ngui_blackjack_emotion.showDlgInsurranceBox(true);
		}
		
		else if(_total <=0)
		{
			_cs_ngui_blackjack_emotion.showDlgInsurranceBox(false);
		}
	}
	

	//=============================================initBetShow(betState==false 卡片動畫部份會用到) 卡片區一會要改掉
	public void winBet(int seatID, int pileTagID, double addBet)
	{
		// Awards the amount on the given pile.
		_tableBets.award(seatID, pileTagID, addBet);
	}

	public void loseBet(int seatID, int pileTagID, double bet = 0.0d, int type = 0)
	{
		// Works with the amount's absolute value, so -200 and 200 lose the same chips.
		double _val = (bet < 0)? -bet: bet;

		if (type == 0)
		{
			// When the loss equals the main bet or twice it (a doubled hand), the chips already on
			// the table cover it. Any other amount first creates the needed chips. Example: with a
			// main bet of 100, losing 200 goes straight to loseBet, while losing 150 calls
			// createNeedChip first. Type 1 always loses directly, and any other type does nothing.
			double __nBetVal = getBetValue(seatID);
			if ( (__nBetVal == _val) || (__nBetVal * 2 == _val) )
			{
				_tableBets.loseBet(seatID, pileTagID, _val);
			}
			else
			{
				_cs_ngui_blackjack_game.createNeedChip(seatID, pileTagID, _val);
				_tableBets.loseBet(seatID, pileTagID, _val);
			}
		}

		if (type == 1)
		{
			_tableBets.loseBet(seatID, pileTagID, _val);
		}
	}

	public void pushBet(int seatID, int pileTagID)
	{
		_tableBets.pushBet(seatID, pileTagID);
	}

	public void addBetTo(int seatID, int pileTagID, double bet)
	{
		//===========別人的押注=============

		if ( bet <= 0d )
		{
			return;
		}
		
		_cs_ngui_blackjack_game.createNeedChip(seatID, pileTagID, bet);
		
		// 分牌的位置
		if ( pileTagID == 2 )
		{
			_cs_ngui_blackjack_game.setGameBetPos(seatID, pileTagID);
		}
		
		// 顯示其他人的籌碼
		_tableBets.showOtherPlayerBet(seatID, pileTagID, bet);
	}

	//=============
	public void setSplitFlag(int seatID, bool bSplit)
	{
		// Stores the split flag; prtPanelEnable reads it to decide whether to draw the target
		// arrow.
		_blackjackPokerManager.setSplitCard(seatID, bSplit);
	}

	public void splitCard(int seatID, int cards)
	{
		// cards packs two ids as first * 100 + second. For example, 1207 gives card 12 for pile 0
		// and card 7 for pile 1.
		int _cardID1 = cards/100;
		int _cardID2 = cards%100;
		
		_blackjackPokerManager.splitCard(seatID);
		
		// Staggered sequence: scores at 0.2 seconds, pile 0 dealt at 0.33, pile 1 dealt at 0.5,
		// then both scores again at 0.5. onSplitBet runs immediately, before any of these
		// coroutines.
		StartCoroutine(IEshowCardScore(0.2f, seatID, 0));
		StartCoroutine(IEshowCardScore(0.2f, seatID, 1));
		
		StartCoroutine(IEdealCard(0.33f, seatID, 0, _cardID1));
		StartCoroutine(IEdealCard(0.50f, seatID, 1, _cardID2));
		
		StartCoroutine(IEshowCardScore(0.5f, seatID, 0));
		StartCoroutine(IEshowCardScore(0.5f, seatID, 1));
		
		_tableBets.onSplitBet(seatID);
	}
	
	// 顯示點數
	System.Collections.IEnumerator IEshowCardScore(float delay, int seatID, int idx)
	{
		// Shows the pile's score once the delay has passed.
		yield return new WaitForSeconds(delay);
		_blackjackPokerManager.showCardScore(seatID, idx);
	}

	//  發牌ＸＸ秒
	System.Collections.IEnumerator IEdealCard(float delay, int seatID, int idx, int cards)
	{
		// Deals the card once the delay has passed, so split piles animate one after the other.
		yield return new WaitForSeconds(delay);
		_blackjackPokerManager.dealCard(seatID, idx, cards);
	}

	 //=============
	public void addCardTo(int seatID, int pileID, int cardIndex, int cardPID)
	{
		_blackjackPokerManager.addCardTo(seatID, pileID, cardIndex, cardPID);
	}

	public void showResultInfo(int seat, int pileID, int hint)
	{
		_cs_ngui_blackjack_emotion.showInfo(seat,pileID,hint);
	}

	public void miCard(int seat, int cardID)
	{
		_blackjackPokerManager.miCard(seat, cardID);

		// A positive card id sets the dealer-blackjack flag; 0 or less clears it.
		if (cardID > 0)
		{
			_bankerBlakcjack = true;
		}
		else
		{
			_bankerBlakcjack = false;
		}
	}

	//==============
	public bool getIsSelfSeat(int seatID)
	{
		// There is no range check, so callers must pass an index inside seatDataModel.
		bool _isSelf = seatDataModel[seatID].bSelf;
		return _isSelf;
	}


	public void setShowBankInfo(bool bShow)
	{
		bool _show = bShow;
		_cs_ngui_blackjack_bgInfo.setBankerVisible(_show);
	}
	public void updateChangeRoomUI() 
	{
		
		if(GameConfig.DEBUG) Debug.Log("===================isSeatFull===================== "+isSeatFull());
		
		// When every seat is taken and the local player holds none of them, it asks to move to
		// another table.
		if (isSeatFull() && !IsHaveSeat()) 
		{
			cs_main.getInstance.getCsBjc.sendCheckJoinOtherMessage();
			return;
		}
	}
	
	private bool isSeatFull()
	{
		// Checks only the first five seat controls, by their net id. An empty control returns
		// false at once.
		for(int i=0;i<5;i++)
		{
			if (_vSeatControl[i].isEmpty())
			{
				return false;
			}
		}
		
		return true;
	}

	public List<int> getSeatIdFromNetId(uint net_id)
	{
		// Collects every seat held by this net id, because one player may occupy several. It
		// returns an empty list when there is none.
		List<int> _v = new List<int>();

		for (int i = 0; i < seatDataModel.Length; i++)
		{
			if (seatDataModel[i].playerNetID == net_id)
			{
				_v.Add(i);
			}
		}

		return _v;
	}

	public double getRebetTotal()
	{
		// Adds main and any-pair rebet amounts over the player's own seats. For example, 100 + 20
		// on one seat and 50 + 0 on another give 170.
		double _t = 0d;
		
		for (int i = 0; i < _userSeatNum; i++)
		{
			if ( getIsSelfSeat(i) )
			{
				_t += _tableBets.getRebetValue(i);
				_t += _tableBets.getRebetAniPairValue(i);
			}
		}
		
		return _t;
	}
	
	public int IsFreeSeatTable(int iSeat)
	{
		// Returns the seat's net id, where 0 means the seat is free.
		return seatDataModel[iSeat].playerNetID;
	}
	
	public bool IsHaveSeat()
	{
		// Returns true as soon as any seat index below MAX_SEAT_COUNT belongs to the local player.
		for(uint i=0; i<(int)BlackjackConst.MAX_SEAT_COUNT; i++)
		{
			if(getIsSelfSeat((int)i))
				return true;
		}
		
		return false;
	}

	public void sendMyEmotion(int id)
	{
		// id is an index into the emotion item table, and the item id found there is what gets
		// sent.
		int itemID = _cs_emotion_data.ItemID[id];
		cs_net_sender.getInstance.sendClientAction((uint)ClientGameAction.PlayEmotion, itemID, 0);
	}

	public void showMyEmotion(int NetID, int ItemID)
	{
		// Plays the emotion on every one of the first five seats held by that net id.
		for ( int i = 0; i < 5; i++ )
		{
			int _netid = seatDataModel[i].playerNetID;

			if ( NetID.Equals(_netid) )
			{
				_cs_ngui_blackjack_emotion.showMyEmotion(i, ItemID);
			}
		}
	}
	
	public void hitBetArea(int _index)		//hit seat BetHere
	{
		// Rejected outside WAIT_BET, or when the seat's current bet exactly equals maxBet. The
		// increment sent is addBetValue truncated to int, so 250.7 sends 250.
		if (GameMode != (int)BlackjackGameMode.WAIT_BET || getNowBet(_index) == gameInfo.maxBet || _index < 0)
		{
			return;
		}
		
		//ButtonMainSound
		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.HIT_AREA), false);
		int addBet = (int)gameInfo.addBetValue;
		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackServerAction.GAME_ACTIVE_PLAY_TABLE_BET, _index, addBet);
	}
	
	public void hitAnyPair(int _index)		//hit seat BetHere
	{
		// Only the player's own seat can take an any-pair bet. targetSeatID is updated before the
		// mode and max checks, so a rejected tap still moves it.
		if (!getIsSelfSeat(_index))
		{
			return;
		}

		_targetSeatID = _index;
		
		if (GameMode != (int)BlackjackGameMode.WAIT_BET || getNowAnyPair(_index) == gameInfo.maxBet || _index < 0)
		{
			return;
		}
		
		// An any-pair bet needs main-bet chips on the table and a positive main bet first.
		uint __uidBetValue = _tableBets.getBetUID(_targetSeatID, (int)BlackjackPokerPileID.MAIN_BET);
		if ( __uidBetValue == 0 || getBetValue(_index) <= 0 )
		{	// 尚未下注，主注區沒有籌碼。
			if (GameConfig.DEBUG) Debug.Log("尚未下注!!");
			return;
		}
		
		//ButtonMainSound
		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.HIT_AREA), false);
		int addBet = (int)gameInfo.addBetValue;
		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackServerAction.GAME_ACTIVE_PLAY_ANY_PAIR, _index, addBet);
	}
	
	public void clearAllBet()
	{
		// 自己[getIsSelfSeat]的[setVisible]和[showBetHere]以及[enableBetHere]顯示，
		// 並[_tableBets.resetSelfBet]
		if ( GameMode != (int)BlackjackGameMode.WAIT_BET )
		{
			return;
		}

		// Resets the player's own bet visuals, records and clock locally before asking the server
		// to clear, so the table empties without waiting for the reply.
		for(int i=0; i<(int)BlackjackConst.MAX_SEAT_COUNT; i++)
		{
			if( getIsSelfSeat(i) )
			{	//自己＝可見，所以下注按鈕可以enable
				setVisible(i,true);
				_cs_ngui_blackjack_game.showBetHere(i, true);
				_cs_ngui_blackjack_game.enableBetHere(i, true);
				
				_tableBets.resetSelfBet(i);

				//clear text
				_cs_ngui_blackjack_emotion.addTotalBet(0d);
				_cs_ngui_blackjack_emotion.showDlgBox(false);

				_cs_ngui_blackjack_game.resetClock(i);
			}
		}

		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.CLEAN_BET), false);

		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackServerAction.GAME_ACTIVE_CLEAR_BET, 0, 0);
	}

	private void setVisible(int _seatID, bool _bVisible)
	{
	}
	
	public double getSelfBet(int seat)
	{
		// Returns the amount recorded for rebet, not the live bet; getNowBet returns the live one.
		if ( getIsSelfSeat(seat) )
		{
			return _tableBets.getRebetValue(seat);
		}
		return 0d;
	}

	public double getSelfAnyPairBet(int seat)
	{
		if ( getIsSelfSeat(seat) )
		{
			return _tableBets.getRebetAniPairValue(seat);
		}
		return 0d;
	}

	public double getNowBet(int seat)
	{
		// Live main bet for the player's own seat, or 0 for anyone else's seat.
		if ( getIsSelfSeat(seat) )
		{
			return _tableBets.getBetData(seat);
		}
		return 0d;
	}

	public double getNowAnyPair(int seat)
	{
		if ( getIsSelfSeat(seat) )
		{
			return _tableBets.getPairData(seat);
		}
		return 0d;
	}

	public void cmdBetDeal()
	{
		if ( GameMode != (int)BlackjackGameMode.WAIT_BET )
		{
			return;
		}

		// Resets the player's clocks before telling the server that betting is done.
		for(int i=0; i<_maxUserNum; i++)
		{
			if( getIsSelfSeat(i) )
			{
				_cs_ngui_blackjack_game.resetClock(i);
			}
		}
		
		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.CLEAN_BET), false);

		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackServerAction.GAME_ACTIVE_BET_DEAL, 0, 0);
	}

	public void cmdCtrl(int actType)
	{
		int _seat = targetSeatID;
		int _pileID = targetPileID;
		// Packs seat and pile as seat * 2 + pile. For example, seat 2 with pile 1 sends token 5.
		int token = _seat * 2 + _pileID;
		
		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.CLEAN_BET), false);
		cs_net_sender_blackjack.getInstance.sendActive(5, token, actType);
	}
	
	public void onRebet()
	{
		int mode = 1; 	//client mode

		// Gathers the total and the per-seat arrays before checking, and sends nothing when the
		// total is 0 or less.
		double _total = this.getRebetTotal();
		double[] bet = this.getRebetBet();
		double[] anypair = this.getRebetAnyPair();
		
		if ( _total <= 0d )
			return;
		
		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.CLEAN_BET), false);

		cs_net_sender_blackjack.getInstance.sendRebet(_total, (int)BlackjackConst.MAX_SEAT_COUNT, bet, anypair, mode);
	}

	/*
	 以遊戲開始時的下注狀態回復下注
	*/
	public double[] getRebetBet()
	{
		// Returns the per-seat main bets recorded for rebet.
		return _tableBets.getRebetBet();
	}

	/*
	 以遊戲開始時的下注狀態回復下次
	*/
	public double[] getRebetAnyPair()
	{
		return _tableBets.getRebetAnyPair();
	}
	
	public void cmdTryStandUp(int _seatID)
	{
		// Asks the server to stand the player up from this seat; the seat is freed only when the
		// server's removal callback arrives.
		cs_net_sender_blackjack.getInstance.sendActive((int)BlackjackServerAction.HOST_ACTIVE_TRYOUT_TABLE, _seatID, 0);
	}

	//===========================================================================
	public void initBetUIValue(int _nBetType, double _minBet, double _maxBet)
	{
		// Only BASE_CHIP is handled: it loads chip symbols scaled from the minimum bet. Other
		// types do nothing.
		switch(_nBetType)
		{
		case (int)BlackjackBetType.BASE_CHIP:
			_tableBets.loadSymbol_BaseChip(_minBet);
			break;
		}
	}

	public void setAddBetValue(double _addBet)
	{
		_audio.playEffectSound(string.Format("bonus_{0}", (int)BlackjackAudioFilename.SELECT_BET), false);
		// Sets the per-tap increment that hitBetArea and hitAnyPair send.
		gameInfo.addBetValue = _addBet;
	}

	public void enableClock(int _index, bool _bShow)
	{
		_cs_ngui_blackjack_game.setClockState(_index, _bShow);
	}

	public void setClockTime(int _index, int _sec)
	{
		// Writes the countdown straight into the game panel's per-seat array, so the index must be
		// a valid seat.
		_cs_ngui_blackjack_game.coolDown[_index] = _sec;
	}

	public void showClock(int _idx, int _coolDown, bool _bShow, bool _self)
	{
		_cs_ngui_blackjack_game.showClock(_idx, _coolDown, _bShow, _self);
	}

	public GameObject creatPokerModelToNGUI(int _id)
	{
		return _cs_ngui_blackjack_game.createPokerModel(_id);
	}
	
	//==============================================================
	public void setScoreBoardsText(int idx, string text)
	{
		_cs_ngui_blackjack_game.setScoreBoardsText(idx, text);
	}
	
	public void setScoreBoardsShow(int idx, bool bShow)
	{
		_cs_ngui_blackjack_game.setScoreBoardsEnable(idx, bShow);
	}
	
	public void resetBetShow(int seatID)
	{
		_cs_ngui_blackjack_game.resetBetShow(seatID);
	}

	public void reg_showCardScore(int seatID, int pileID)
	{
		_blackjackPokerManager.showCardScore(seatID, pileID);
	}

	public void reg_miCardTween(int seatID, int pileID)
	{
		// Plays the card tween and then refreshes the pile's score.
		_blackjackPokerManager.miCardTween(seatID, pileID);
		_blackjackPokerManager.showCardScore(seatID, pileID);
	}
	
	public void changeBetShow(int seatID)
	{
		_cs_ngui_blackjack_game.changeBetShow(seatID);
	}
	
	public double getBetValue(int _seatID)
	{
		// Live main bet for any seat, unlike getNowBet, which returns it only for the player's own
		// seat.
		return _tableBets.getBetData(_seatID);
	}
	
	public double getInsuValue(int _seatID)
	{
		return _tableBets.getInsuData(_seatID);
	}
	
	public void openBook()
	{
		_description.open();
	}
	
	//=================
	public override void onSvrConnectSuccess()
	{
		// After a server switch it logs in and then loads the lobby or reloads the blackjack scene
		// with its asset bundle, depending on next_scene. Any other target only logs in.
		if ( GameConfig.DEBUG )
			Debug.Log("從遊戲聽切換server : LOGIN OK");
		cs_net_sender.getInstance.sendLogin();

		if ( cs_main.getInstance.getPM.next_scene.Equals( DefGameSceneString.LOBBY ))
		{
			cs_main.getInstance.getPM.runScene(DefProcName.LOAD_SCENE);
		}
		else if ( cs_main.getInstance.getPM.next_scene.Equals( DefGameSceneString.SCENE_BLACKJACK))
		{
			cs_main.getInstance.getPM.runScene(DefProcName.LOAD_SCENE_WITH_ASSETBUNDLE);
		}
	}
}
