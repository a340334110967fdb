/*
 * Receives blackjack table packets from the TCP connection, decodes their fields in wire order and
 * forwards them to the cs_blackjack_main singleton that drives the table.
 * initNetBlackjackCallbackFunctions fills a dictionary that maps a packet type to a handler, and
 * onSvrBlackjackCtrlResponse dispatches each incoming packet through it. Two of those handlers
 * switch again on a subtype and pass the values on to small forwarding methods. Most handlers do
 * nothing while the static cs_blackjack_main._prepare flag is false. onNetBankerInfo sets that
 * flag only after it has stored the mode, the banker cards and the table limits, so the banker
 * packet must arrive before other updates take effect. Start-of-round cards are staggered through
 * HOTween sequences, and the class also keeps a per-net-id player map and the change-table flags
 * and messages.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using GameStruct;

using Holoville.HOTween;

// 主要負責 Blackjack_server 的 TCP-Client control
public class cs_blackjack_control
{
	public const int GAME_ID = DefGameID.BLACKJACK;
	// storage

	// request: module callback
	// model: for server response
	private Dictionary<int,ResponseFun> _Bj_ctrl_response_func = new Dictionary<int,ResponseFun>();
    /// <summary>
    /// Value sent by tryJoinOtherRoom. It starts at 1 and grows by 50 per call until it reaches at
    /// least 10000, and resetTryJoinOtherCounter puts it back to 1.
    /// </summary>
    private int _try_join_other_counter = 1;
	private bool _is_sitdown = false;
	/// <summary>
	/// Set true by checkSitDown when a room check is requested; outside code reads and writes it
	/// through isChangeRoom.
	/// </summary>
	private bool _change_room = false;
    /// <summary>
    /// When true, checkSitDown also queues a message through the message manager after marking the
    /// room change.
    /// </summary>
    private bool _joinOtherTable = false;
    /// <summary>
    /// Starts true so the first onNetBankerInfo sets up the bet UI from the table limits. That call
    /// clears it, and needInitial lets a caller set it again to repeat the setup on the next banker
    /// packet.
    /// </summary>
    private bool _needInitial = true;

	// database
	private cs_player_self_data player;
    /// <summary>
    /// Taken from cs_blackjack_main in onNetBankerInfo and null until then.
    /// onNetUpdate_showResultInfo reads its maxBet.
    /// </summary>
    private cs_blackjack_gameInfo gameInfo;

    /// <summary>
    /// Four slots that stay null until init() creates them.
    /// </summary>
    public cs_roulette_game_info[] _bj_game_info = new cs_roulette_game_info[4];

    // 裡面有自己和其他玩家
    private Dictionary<uint, cs_player_data> _blackjack_player_data = new Dictionary<uint, cs_player_data>();

	
    public cs_blackjack_control()
	{

	}

    public bool isSitDown { get { return _is_sitdown; } }

    public bool isChangeRoom { get { return _change_room; } set { _change_room = value; } }

    public bool isJoinOtherTable { get { return _joinOtherTable; } set { _joinOtherTable = value; } }
    public bool needInitial { get { return _needInitial; } set { _needInitial = value; } }

    /// <summary>
    /// Write-only bridge to the static cs_blackjack_main._prepare flag, which most handlers here
    /// check before they touch the table. onNetBankerInfo sets it true as its last step.
    /// </summary>
    public bool bjMainPrepare { set { cs_blackjack_main._prepare = value; } }





    /// <summary>
    /// Stores the player under its net id. An existing entry for the same id is logged in debug
    /// builds and then removed first, so Add never throws on a duplicate id and the newest data
    /// wins.
    /// </summary>
    public void addPlayerData(uint net_id, cs_player_data player_data)
    {
        if (_blackjack_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG) Debug.LogWarning("其他玩家資訊尚未被清除");
            _blackjack_player_data.Remove(net_id);
        }

        _blackjack_player_data.Add(net_id, player_data);
    }

    /// <summary>
    /// Resolves the local player first: if net_id matches the self singleton, that object is
    /// returned without looking at the map. Otherwise the map entry is returned, or null with an
    /// error log when the id was never added.
    /// </summary>
    public cs_player_data getPlayerData(uint net_id)
    {
        cs_player_self_data self = cs_player_self_data.getInstance;

        if (self.net_id == net_id)
        {
            return self;
        }

        if (_blackjack_player_data == null)
        {
            Debug.LogError("_blackjack_player_data is null"); return null;
        }

        if (!_blackjack_player_data.ContainsKey(net_id))
        {
            Debug.LogError(string.Format("_blackjack_player_data unknow key {0}", net_id));
            return null;
        }

        return _blackjack_player_data[net_id];
    }






	/// <summary>
	/// Creates the four _bj_game_info entries; it must run before anything reads them.
	/// </summary>
	public void init()
	{
        for (int i = 0; i < 4; ++i)
        {           
            _bj_game_info[i] = new cs_roulette_game_info();            
        }

	}

	/// <summary>
	/// Dictionary.Add throws if recv_type is already registered, so each packet type can be
	/// registered only once and initNetBlackjackCallbackFunctions must not run twice on the same
	/// instance.
	/// </summary>
	public void setNetBlackjackCtrlCallbackFunc(int recv_type , ResponseFun pCallbackFunc)
	{
		_Bj_ctrl_response_func.Add(recv_type , new ResponseFun(pCallbackFunc));
	}


	/// <summary>
	/// Entry point for a received packet. It looks up the handler by packet type and passes the
	/// packet on; an unregistered type is logged as an error and the packet is dropped unread.
	/// </summary>
	public void onSvrBlackjackCtrlResponse(int Bj_ctrl_prtType, TcpNet.FlashResponseBase prt)
	{
		if (_Bj_ctrl_response_func.ContainsKey(Bj_ctrl_prtType))
		{
			_Bj_ctrl_response_func[Bj_ctrl_prtType](prt);
		}
		else
		{
			Debug.LogError(string.Format("onSvrBlackjackCtrlResponse 尚未註冊[{0}]" , Bj_ctrl_prtType));
		}

	} // 區分 UpdateDf Type



	/// <summary>
	/// Only the numeric enum values act as keys here. Packet types 1 to 10 map, in order, to
	/// onNetServerUpdate, onNetServerUpdateDf, onNetDealCard, onNetSeatInfo, onNetSeatBet,
	/// onNetRebet, onNetBankerInfo, onNetBuyInsurance, onNetStartPlay and onNetSeatLeftTime.
	/// </summary>
	public void initNetBlackjackCallbackFunctions()
	{
		setNetBlackjackCtrlCallbackFunc((int)(onNetServerType.BLACKJACK_UPDATE_SHOW_CARD) , onNetServerUpdate) ;

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_SEAT, onNetServerUpdateDf);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_MODE_ID, onNetDealCard);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_PANEL_ENABLE, onNetSeatInfo);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_CLEAR_INSURE, onNetSeatBet);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_CLEAR_SEAT, onNetRebet);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_LOSE_BET, onNetBankerInfo);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_PUSH_BET, onNetBuyInsurance);

		setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_MI_CARD, onNetStartPlay);

        setNetBlackjackCtrlCallbackFunc((int)onNetServerType.BLACKJACK_UPDATE_SPLIT, onNetSeatLeftTime);

    }


    // 詳細的牌桌資訊
    protected void onNetServerUpdate(TcpNet.FlashResponseBase prt)
    {
        

        // Fixed layout: a 16-bit subtype, then two 32-bit values whose meaning depends on the
        // subtype. The three reads must stay in this order.
        int type = prt.readShort();
        int nA = prt.readInt();
        int nB = prt.readInt();

        // Subtypes with no case here, such as BLACKJACK_UPDATE_M_HOST, reach default and are only
        // logged in debug builds.
        switch (type)
        {
            case (int)onNetServerType.BLACKJACK_UPDATE_SHOW_CARD:
                onNetUpdate_ShowCard(nA, nB);
                break;
            case (int)onNetServerType.BLACKJACK_UPDATE_SEAT:
                setSeatInfo(nA, nB);
                break;
            case (int)onNetServerType.BLACKJACK_UPDATE_MODE_ID:
                setGameMode(nA, nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_PANEL_ENABLE):
                prtPanelEnable(nA, nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_CLEAR_INSURE):
                onNetUpdate_ClearInsure(nA , nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_CLEAR_SEAT):
                onNetUpdate_ClearSeat(nA , nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_LOSE_BET):
                loseBet(nA,nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_PUSH_BET):
                pushBet(nA,nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_MI_CARD):
                onNetUpdate_MiCard(nA,nB);
                break;
            case (int)onNetServerType.BLACKJACK_UPDATE_SPLIT:
                splitCard(nA, nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_TIMER):
                setSeatTimer(nA,nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_M_WAIT_BET):
                onNetUpdate_NewGame(nA , nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_M_PLAYING):
                mode_playing(nA,nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_CLOSE_INSURE_MSG):
                onNetUpdate_CloseAskInsure(nA , nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_ASK_INSURE):
                askInsure(nA,nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_REMOVE_SEAT):
                removeSeat(nA,nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_INFO_HINT):
                onNetUpdate_showResultInfo(nA, nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_CLOSE_DEAL):
                onNetCloseDeal(nA , nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_INIT_DONE):
                onFinishInit(nA, nB);
                break;
            case (int)(onNetServerType.BLACKJACK_UPDATE_BANKER_DONE):
                onBankerDone(nA, nB);
                break;
            default:
                if (GameConfig.DEBUG) Debug.Log("could not find 'onNetServerDfType' Active Type: " + type);
                break;
        }
    } 

    protected void onNetServerUpdateDf(TcpNet.FlashResponseBase prt)
    {
        

        // Layout: three 16-bit values (the subtype, a seat, and a second id that the result
        // handlers treat as a pile tag), followed by a double amount.
        int type = prt.readShort();
        int wSeatID = prt.readShort();
        int wCoinID = prt.readShort();
        double dCoinBet = prt.readDouble();

        switch (type)
        {
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_TABLE_BET):
               
                prtTableBet(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_INSURE):
                
                prtInsure(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT):
                
                onNetUpdate_Result(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT_WIN):
                
                onNetUpdate_Result_Win(wSeatID, wCoinID , dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT_PUSH):
                
                onNetUpdate_Result_Push(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT_BUST):
                
                onNetUpdate_Result_Bust(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT_LOSE):
                
                onNetUpdate_Result_Lose(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT_SURRENDER):
                
                onNetUpdate_Result_Surrender(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_RESULT_BLACKJACK):
                
                onNetUpdate_Result_Blackjack(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_REWARD_ANIPAIR):
                
                onNetUpdate_RewardAnyPair(wSeatID, wCoinID, dCoinBet);
                break;
            case (int)(onNetServerDfType.BLACKJACK_UPDATEDF_DOUBLE):
                
                prtDouble(wSeatID ,wCoinID , dCoinBet);
                break;

            default:
                if (GameConfig.DEBUG) Debug.Log("could not find 'onNetServerUpdateDf' Active Type: " + (int)type);
                break;
        }
    }


    //Protocol : SERVER_CONFIG_SBLACKJACK_DEAL = 11007;//pack: uint64:NetID int16:cardId int16:seat int8:type
    protected void onNetDealCard(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.Log("發牌!!");
        // Before _prepare is set, the packet is ignored without being read.
        if (cs_blackjack_main._prepare == false) { return; }
        else
        {
            // Read order is short id, short card, byte type. The call below passes type before the
            // card id.
            int wNetID = prt.readShort();
            int wCardUid = prt.readShort();//server 已經轉成UI好判斷
            int type = prt.readByte();

            if (GameConfig.DEBUG)
            {
                Debug.Log("onNetDealCard:Deal Card [" + (int)wNetID + "][" + type + "] " + (int)wCardUid);
            }


            cs_blackjack_main.getInstance.onNetDealCard(wNetID, type, wCardUid);
        }

    }


    protected void onNetSeatInfo(TcpNet.FlashResponseBase prt)
    {
        // Rebuilds one seat from a full snapshot. The body is read strictly in sequence: seat
        // short, net id, split byte, two ints, 2 × 19 card shorts, two bet doubles, then the
        // any-pair double. Every field is read even for the banker seat so that the reads stay
        // aligned.
        if (GameConfig.DEBUG) Debug.Log("座位完整資訊!!");
           
        int PILE_COUNT = 2;
        int CARD_COUNT = 19;
        bool isBanker = false;

        int nSeatID = prt.readShort();//this.__wSeatID;
        int netID = (int)prt.readUint();//uint32 内存对齐后是8字节
        bool isSplit = prt.readByte() == 0 ? false : true;
        int[] userID = null;

        // The banker seat gets cards only; the split flag, bets, seat model and any-pair amount
        // are all skipped for it.
        if (nSeatID == (int)(SeatSideUid.BANKER))//means nSeatID==5
        {
            isBanker = true;
        }
        userID = new int[CARD_COUNT];

        if (!isBanker)
        {
            cs_blackjack_main.getInstance.setSplitFlag(nSeatID, isSplit);
        }

        // These two ints must be consumed so that the card reads that follow start at the right
        // place.
        for (int i = 0; i < PILE_COUNT; i++)
        {
            userID[i] = (int)prt.readInt();
        }

        bool addFlag = false;
        // Each pile has 19 slots, and a negative id marks an empty slot. Example: pile 0 holding
        // 12, 40, then -1s gives addCardTo(seat,0,0,12) and addCardTo(seat,0,1,40), and the pile's
        // score is shown once. A pile that is all negative shows no score.
        for (int i = 0; i < PILE_COUNT; i++)
        {
            addFlag = false;
            for (int j = 0; j < CARD_COUNT; j++)
            {
                int wCardID = prt.readShort();
                if (wCardID >= 0)
                {
                    addFlag = true;
                    cs_blackjack_main.getInstance.addCardTo(nSeatID, i, j, wCardID);
                }
            }
            if (addFlag)
            {
                cs_blackjack_main.getInstance.reg_showCardScore(nSeatID, i);
            }
        }

        // Both bets are always read. A split seat puts bet[0] on SPLIT_ONE and bet[1] on
        // SPLIT_TWO, while an unsplit seat places only bet[0] on PILE_ONE. In both branches below,
        // a non-banker seat is registered with MODEL_setSeatInfo whether or not it has a bet.
        double[] bet = new double[2];
        bet[0] = prt.readDouble();
        bet[1] = prt.readDouble();

        if ((!isBanker) && (bet[0] > 0 || bet[1] > 0))
        {
            if (isSplit)
            {
                cs_blackjack_main.getInstance.addBetTo(nSeatID, (int)PileUid.SPLIT_ONE, bet[0]);
                cs_blackjack_main.getInstance.addBetTo(nSeatID, (int)PileUid.SPLIT_TWO, bet[1]);
            }
            else
            {
                cs_blackjack_main.getInstance.addBetTo(nSeatID, (int)PileUid.PILE_ONE, bet[0]);
            }
            cs_blackjack_main.getInstance.MODEL_setSeatInfo(netID, nSeatID);
        }
        else if (!isBanker)
        {
            cs_blackjack_main.getInstance.MODEL_setSeatInfo(netID, nSeatID);
        }

        double AniPair = prt.readDouble();

        if (!isBanker && AniPair > 0)
        {
            // The any-pair amount read here is placed on the ANY_PAIR pile, as subBet is in
            // onNetRebet.
            cs_blackjack_main.getInstance.addBetTo(nSeatID, (int)PileUid.ANY_PAIR, AniPair);
        }

        // Clock visibility follows the current mode. During play every seat's clock is off; in the
        // set-seat mode only the local player's own seat shows it; any other mode hides it.
        int gameMode = cs_blackjack_main.getInstance.GameMode;
        switch (gameMode)
        {
            case (int)(ModeUid.BLACKJACK_MODE_PLAYING):
                cs_blackjack_main.getInstance.enableClock(nSeatID, false);
                break;

            case (int)(ModeUid.BLACKJACK_MODE_SET_SEAT):
                if (cs_blackjack_main.getInstance.getIsSelfSeat(nSeatID))
                    cs_blackjack_main.getInstance.enableClock(nSeatID, true);
                else
                    cs_blackjack_main.getInstance.enableClock(nSeatID, false);
                break;

            default:
                cs_blackjack_main.getInstance.enableClock(nSeatID, false);
                break;
        }

    }

    protected void onNetSeatBet(TcpNet.FlashResponseBase prt)
    {
        // Bet-only seat update. The seat is always registered, even with a zero bet, and only a
        // positive bet goes to PILE_ONE. This handler runs without the _prepare check.
        if (GameConfig.DEBUG) Debug.Log("遊戲尚未開始，只傳賭注!!");

        int netSeatId = prt.readShort();
        int netId = (int)prt.readUint();
        double seatBet = prt.readDouble();

        if (seatBet > 0)
        {
            cs_blackjack_main.getInstance.addBetTo(netSeatId, (int)(PileUid.PILE_ONE), seatBet);
        }

        cs_blackjack_main.getInstance.MODEL_setSeatInfo(netId, netSeatId);
    }

    protected void onNetRebet(TcpNet.FlashResponseBase prt)
    {
        // All four fields are read before the _prepare check. preBet is true only for byte value
        // 1, and the main and side amounts go to PILE_ONE and ANY_PAIR with that same flag.
        int seatID = prt.readShort();
        bool preBet = prt.readByte() == 1 ? true : false;
        double mainBet = prt.readDouble();
        double subBet = prt.readDouble();

        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }
     

        cs_blackjack_main.getInstance.prtAddBetOnTable(seatID, (int)PileUid.PILE_ONE, mainBet, preBet);
        cs_blackjack_main.getInstance.prtAddBetOnTable(seatID, (int)PileUid.ANY_PAIR, subBet, preBet);
    }

    // modified: 首次 , server_id提供 GameMode 初始化 , 網路連線時馬上提供 (available?)
    protected void onNetBankerInfo(TcpNet.FlashResponseBase prt)
    {
        // Table setup packet. It sets the mode, banker cards and limits, then opens the _prepare
        // gate that the other handlers wait on.
        if (GameConfig.DEBUG) Debug.Log("初始化荷官 && server回傳牌桌資訊.....");

        int CARD_COUNT = 19;

        // Layout: mode byte, net id, 19 banker card shorts, tempo byte, tempo seconds int, then
        // min bet, max bet, min buy-in and max buy-in as doubles. GameMode is stored before any
        // card is placed.
        int gameMode = prt.readByte();
        int netID = (int)prt.readUint();
        int[] bankerCard = new int[CARD_COUNT];
        bool trun = false;

        cs_blackjack_main.getInstance.GameMode = gameMode;

        for (int i = 0; i < CARD_COUNT; i++)
        {
            bankerCard[i] = (int)prt.readShort();
            if (bankerCard[i] >= 0)
            {
                if (GameConfig.DEBUG) Debug.Log(("Banker cards: " + bankerCard[i]));
                cs_blackjack_main.getInstance.addCardTo((int)(SeatSideUid.BANKER), (int)(PileUid.PILE_ONE), i, bankerCard[i]);
            }
        }

        // A net id of 0, or one that wraps negative in the int cast, leaves the banker seat info
        // and panel untouched.
        if (netID > 0)
        {
            cs_blackjack_main.getInstance.setSeatInfo(netID, (int)(SeatSideUid.BANKER), trun);
            cs_blackjack_main.getInstance.setShowBankInfo(true);
        }

        // gameInfo must be assigned here, before _prepare becomes true below, because gated
        // handlers such as onNetUpdate_showResultInfo read gameInfo.maxBet.
        gameInfo = cs_blackjack_main.getInstance.gameInfo;

        gameInfo.tempo = prt.readByte();
        gameInfo.tempoSec = prt.readInt();

        gameInfo.minBet = prt.readDouble();
        gameInfo.maxBet = prt.readDouble();
        gameInfo.minBuyin = prt.readDouble();
        gameInfo.maxBuyin = prt.readDouble();

        // 只 接受 一次 ..
        if (_needInitial)
        {
            _needInitial = false;
            if (GameConfig.DEBUG) Debug.Log("minBet: " + gameInfo.minBet);
            if (GameConfig.DEBUG) Debug.Log("maxBet: " + gameInfo.maxBet);
            // The bet UI starts at minBet, and the step addBetValue is set to minBet as well.
            // Later banker packets still overwrite the limits in gameInfo but skip this block.
            cs_blackjack_main.getInstance.initBetUIValue(0, gameInfo.minBet, gameInfo.maxBet);
            gameInfo.addBetValue = gameInfo.minBet;
        }

        // Auto-emotion thresholds are set on every banker packet: index 1 gets -0.5, index 2 gets
        // 0.5, and index 0 gets 1.4 × maxBet, so a maxBet of 1000 gives 1400.
        gameInfo.setAutoEmotion(1, -0.5);
        gameInfo.setAutoEmotion(2, 0.5);
        gameInfo.setAutoEmotion(0, gameInfo.maxBet * 1.4);

        // Opens the gate last. Returning before this line would leave every gated handler ignoring
        // its packets.
        bjMainPrepare = true;
    }

    protected void onNetBuyInsurance(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG) Debug.Log("Is BUY Insurance??");

        int selfInsureCount = 0;
        bool[] hasSeat_array;
        bool[] isInsurance_array;
        double[] netBet;
        // The timer is read before the _prepare check, and the per-seat data is read after it.
        int timer = prt.readInt();

        isInsurance_array = new bool[5];
        hasSeat_array = new bool[5];
        netBet = new double[5];

        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }

        // First pass, one flag byte per seat. Every flagged seat gets its clock enabled and set,
        // whoever sits there, and the clock is shown only when the timer equals 5.
        for (int i = 0; i < (int)SeatUid.MAX_SEAT_COUNT; i++)
        {
            isInsurance_array[i] = prt.readByte() == 1 ? true : false;
            hasSeat_array[i] = cs_blackjack_main.getInstance.getIsSelfSeat(i);

            if (isInsurance_array[i])
            {
                cs_blackjack_main.getInstance.enableClock(i, true);

                cs_blackjack_main.getInstance.setClockTime(i, timer);
                if (timer == 5)
                {
                    cs_blackjack_main.getInstance.showClock(i, timer, true, hasSeat_array[i]);
                }
            }
        }
        // Second pass, one bet double per seat. A seat keeps its flag and bet only if it is both
        // flagged and the local player's. Example: flags 1,0,1,0,0 with the player on seat 2
        // clears seat 0, keeps seat 2 with its bet, and gives selfInsureCount 1.
        for (int i = 0; i < (int)SeatUid.MAX_SEAT_COUNT; i++)
        {
            netBet[i] = prt.readDouble();

            if (GameConfig.DEBUG) Debug.Log("Self [" + i + "]: " + hasSeat_array[i]);

            if ((!hasSeat_array[i]) || (!isInsurance_array[i]))
            {
                netBet[i] = 0;
                isInsurance_array[i] = false;
            }
            else
            {
                selfInsureCount++;
            }
        }

        // 顯示保險單
        cs_blackjack_main.getInstance.INSURE_SET_INFO(selfInsureCount, isInsurance_array, netBet);
    }

    //20140208 - server 已處理 2p not show bettingpanel 發牌必須移除 dirty code
    protected void onNetStartPlay(TcpNet.FlashResponseBase prt)
    {
        // Round-start packet. The voice plays before anything is read, and this handler has no
        // _prepare guard. Indices below MAX_SEAT_COUNT are treated as seats.
        if (GameConfig.DEBUG) Debug.Log("遊戲開始!!");

        
        //server已經轉成UI牌號
        cs_main.getInstance.getCsAudioM.playEffectSound("voice_no_more_bets", false);

        // Layout: six first-card shorts, six second-card shorts, six main-bet doubles and six
        // any-pair doubles, read in that order.
        int PILE_COUNT = 6;

        int pileIdx = 0;
        int [] wCardUID = new int[PILE_COUNT];
        int [] isSplit  = new int[PILE_COUNT];
        int [] pileIdxes = new int[PILE_COUNT];
        double cBet = 0;

        // A non-negative first card marks an entry to deal to, and seat entries also get their bet
        // display switched. If the main instance is gone, that entry is skipped.
        for (int i = 0; i < PILE_COUNT; i++)
        {
            wCardUID[i] = prt.readShort();
            if (wCardUID[i] >= 0)
            {
                if (i < (int)SeatUid.MAX_SEAT_COUNT)//這種判斷處理 2 SEAT MODDI 顯示bug
                {
                    if (cs_blackjack_main.getInstance == null)
                        continue;
                    cs_blackjack_main.getInstance.changeBetShow(i);

                }
                pileIdxes[i] = pileIdx;
                pileIdx++;
            }
        }

        // The second array is read whole; its non-negative values are dealt later as cards.
        for (int i = 0; i < PILE_COUNT; i++)
        {
            isSplit[i] = prt.readShort();
        }


        // Main bets and any-pair amounts are read for all six entries but recorded only for seat
        // indices, so the stream stays aligned either way.
        for (int i = 0; i < PILE_COUNT; i++)
        {
            cBet = prt.readDouble();

            if (i < (int)SeatUid.MAX_SEAT_COUNT)
            {
                if (cs_blackjack_main.getInstance == null)
                    continue;
                    cs_blackjack_main.getInstance.recordBet(i, cBet);
            }
        }

        for (int i = 0; i < PILE_COUNT; i++)
        {
            cBet = prt.readDouble();

            if (i < (int)SeatUid.MAX_SEAT_COUNT)
            {
                if (cs_blackjack_main.getInstance == null)
                    continue;
                cs_blackjack_main.getInstance.recordAnyPair(i, cBet);
            }
        }


        // Deals are staggered from slot 5. First cards take slots 5, 6, 7… in entry order, and
        // second cards pre-increment, which leaves one slot's gap between the rounds. With
        // delay(5, …), slot n fires after (n+1)/6 s: three first cards land at 1.0, 1.17 and 1.33
        // s, and the first second card lands at slot 9, 1.67 s.
        int startDelayIdx = 5;
        for (int i = 0; i < PILE_COUNT; i++)
        {
            if (wCardUID[i] >= 0)
            {
                object[] keyData;
                keyData = new object[]{i , (int)PileUid.PILE_ONE , wCardUID[i]};
                delay(5, "prtDealCard", keyData, startDelayIdx);
                startDelayIdx++;
            }
        }

        for (int i=0;i < PILE_COUNT;i++) {
            if (isSplit[i] >= 0)
            {
                object[] keyData;
                // Second cards are sent to PILE_ONE as well.
                keyData = new object[]{i , (int)PileUid.PILE_ONE , isSplit[i]};

                startDelayIdx++;
                delay(5, "prtDealCard", keyData, startDelayIdx);
            }
        }

    }

    protected void onNetSeatLeftTime(TcpNet.FlashResponseBase prt)
    {
        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }

        // Layout: one timer int, then one byte per seat. The _prepare check above runs first, so
        // an ignored packet is not parsed.
        int leftTimer = prt.readInt();
        int hasLeft = 0;


        for (int i = 0; i < (int)SeatUid.MAX_SEAT_COUNT; i++)
        {

            // A nonzero byte hides that seat's clock. A zero byte enables it, and the clock is
            // shown only when the timer is 12, with the own-seat flag passed along.
            hasLeft = prt.readByte();
            bool leave = (hasLeft == 0 ? false : true);

            if (leave)
            {
                cs_blackjack_main.getInstance.enableClock(i, false);
            }

            // 顯示控制項
            else
            {
                cs_blackjack_main.getInstance.enableClock(i, true);
                if (leftTimer == 12)
                {
                    bool hasSeat = cs_blackjack_main.getInstance.getIsSelfSeat(i);
                    cs_blackjack_main.getInstance.showClock(i, leftTimer, true, hasSeat);
                }
            }
        }
    }

    // 20140318 - 修改成 UI 牌號與動畫匹配
    #region -- raw blackjack function ..

    private void onNetUpdate_ShowCard(int seatID , int cardID)
    {
        // This and the raw handlers below forward their two values to cs_blackjack_main only once
        // _prepare is true; before that the update is dropped.
        if (GameConfig.DEBUG) Debug.Log("翻開荷官底牌 : " + cardID);
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.onNetUpdate_ShowCard(seatID, cardID);
    }

    private void setSeatInfo(int netID, int seatID)
    {
        if (GameConfig.DEBUG) Debug.Log("坐下或離席");

        int netId = netID;
        int nSeatId = seatID;

        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.MODEL_setSeatInfo(netId, nSeatId);

    }

    private void setGameMode(int mode, int nB)
    {
        int inMode = mode;
        int zero = nB;

        if (cs_blackjack_main._prepare == false) { return; }
        cs_blackjack_main.getInstance.MODEL_setGameMode(inMode, zero);
    }


    private void prtPanelEnable(int nA , int nB)
    {
        int nSeatID = nA;
        // The int is reinterpreted as uint, so a negative value arrives as a large token; for
        // example -1 becomes 4294967295.
        uint token = (uint)(nB);


        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.prtPanelEnable(nSeatID , token);
    }



    private void onNetUpdate_ClearInsure(int seatID, int bClear)
    {


        // Any nonzero value means clear.
        bool b_clear = false;
        if (bClear == 0)
            b_clear = false;
        else
            b_clear = true;

        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.prtClearInsure(seatID, b_clear);
    }

    private void onNetUpdate_ClearSeat(int nA, int nB)
    {
        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }
        cs_blackjack_main.getInstance.onNetUpdate_ClearSeat(nA, nB);
    }

    private void loseBet(int seatId, int pileTagId)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.loseBet(seatId, pileTagId);
    }

    private void pushBet(int seatId, int pileTagId)
    { 
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.pushBet(seatId, pileTagId);
    }

    private void onNetUpdate_MiCard(int seatID, int pileTagID)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.miCard(seatID, pileTagID);
    }

    private void splitCard(int seatID, int cards)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.splitCard(seatID, cards);
    }

    // this function is model by server trigger

    private void setSeatTimer(int seatID, int timer)
    {
        int nSeatId = seatID;
        int socketId = timer;

        if (cs_blackjack_main._prepare == false) { return; }
        
        cs_blackjack_main.getInstance.MODEL_setSeatTimer(nSeatId, socketId);
    }

    private void onNetUpdate_NewGame(int gameMode, int valueB)
    {
        
		if(cs_blackjack_main._prepare == false){return;}

        cs_blackjack_main.getInstance.onNetUpdate_NewGame(gameMode , valueB);

    }

    private void mode_playing(int nA = 0, int nB = 0)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        int inParamA = nA;
        int inParamB = nB;
        cs_blackjack_main.getInstance.mode_playing(inParamA, inParamB);

    }



    private void onNetUpdate_CloseAskInsure(int nA, int nB)
    {
		if(cs_blackjack_main._prepare == false){return;}
        //current buyInsure update clock with buy or not
        //無論有或沒有買 將隱藏時間條
        cs_blackjack_main.getInstance.hidePanel(-1);

        // Every seat's clock is switched off, whether or not insurance was bought.
        for (int i = 0; i < (int)SeatUid.MAX_SEAT_COUNT; i++)
        {
                cs_blackjack_main.getInstance.enableClock(i, false);
        }
    }


    //ACTION INSURE ...

    private void askInsure(int nA, int nB)
    {
    }

    private void removeSeat(int seatID, int GameID)
    {
        int nSeatId = seatID;
        int gameId = GameID;

		if(cs_blackjack_main._prepare == false){return;}
        cs_blackjack_main.getInstance.MODEL_removeSeat(nSeatId, gameId);

    }

    private void onNetUpdate_showResultInfo(int token , int hint)
    {
		if(cs_blackjack_main._prepare == false){return;}

        // token formula : nSeatID*2 + "0:clear 1: show"

        int seatID = token / 2;
        // Example: token 7 gives seat 3 with bShow 1, and token 6 gives seat 3 with bShow 0.
        int bShow = token % 2;
        cs_blackjack_main.getInstance.showResultInfo(seatID , bShow , hint);

		
		// A hint of 1 also plays an auto emotion at 1.5 × maxBet, which is 1500 for a maxBet of
		// 1000, using the gameInfo stored by onNetBankerInfo.
		if(hint == 1)
			cs_blackjack_main.getInstance.playAutoEmotion(seatID,  gameInfo.maxBet * 1.5);
    }
    
    private void onNetCloseDeal(int nA , int nB)
    {
        int state = nA;
        int emotion = nB;

        if (cs_blackjack_main._prepare == false) { return; }
        cs_blackjack_main.getInstance.onNetCloseDeal(state, emotion);
    }

    private void onFinishInit(int nA , int nB)
    {
        // Unlike its neighbours, this runs without the _prepare check and assumes the main
        // instance exists.
        cs_blackjack_main.getInstance.bPlaySitDownSound = true;
    }

    private void onBankerDone(int Score , int valueB)
    {
        if (Score < 17)
        {
            delayAudio(30f, "playVoiceNum", Score);
        }
    }

    // 籌碼損益
    private void prtTableBet(int nA , int nB , double nC)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.MODEL_prtTableBet(nA, nB, nC);
    }

    private void prtInsure(int seatID, int pile, double bet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        // The pile argument is not used; insurance always lands on the INSURANCE pile.
        cs_blackjack_main.getInstance.prtInsure(seatID, (int)PileUid.INSURANCE, bet);
    }

    //result
    private void onNetUpdate_Result(int nA , int nB , double nC)
    {
        int isOpenPoker = nA;
        int emotion = nB;
        double pnbMagnRatio = nC;

        if (cs_blackjack_main._prepare == false) { return; }
        cs_blackjack_main.getInstance.onNetUpdate_Result(isOpenPoker, emotion, pnbMagnRatio);
    }

    private void onNetUpdate_Result_Win(int seatID , int pileTagID ,  double addBet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        // Win, push, lose and blackjack only record the reward on the seat's result object with
        // their state. seatID indexes result directly.
        cs_blackjack_main.getInstance.result[seatID].setReward(pileTagID, (int)BlackJackState.STATE_WIN, addBet);
    }

    private void onNetUpdate_Result_Push(int seatID, int pileTagID, double addBet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.result[seatID].setReward(pileTagID, (int)BlackJackState.STATE_PUSH, addBet);
    }

    private void onNetUpdate_Result_Bust(int seatID, int pileTagID, double addBet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        // Bust acts at once instead of recording. The tag is converted to a pile id for the hint,
        // the result animation plays with -1, and the bet is removed with the amount.
        int pileID = cs_blackjack_main.getInstance.pileTagID2PileID(pileTagID);

        cs_blackjack_main.getInstance.playBetResultAnimation(seatID, addBet, -1);
        cs_blackjack_main.getInstance.loseBet(seatID, pileTagID, addBet);
        cs_blackjack_main.getInstance.showResultInfo(seatID, pileID, (int)BlackJackState.STATE_BUST);
    }

    private void onNetUpdate_Result_Lose(int seatID, int pileTagID, double addBet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.result[seatID].setReward(pileTagID, (int)BlackJackState.STATE_LOSE, addBet);
    }

    private void onNetUpdate_Result_Surrender(int seatID, int pileTagID, double addBet)
    {

        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }


        // A non-negative amount is handled as a returned bet through pushBet. A negative one plays
        // the loss animation, records SURRENDER with zero reward and removes the bet. The seat is
        // flagged as surrendered in both cases.
        if (addBet >= 0)
        {
            cs_blackjack_main.getInstance.pushBet(seatID, pileTagID);
        }
        else
        {
            cs_blackjack_main.getInstance.playBetResultAnimation(seatID, addBet, -1);
            cs_blackjack_main.getInstance.result[seatID].setReward(pileTagID, (int)BlackJackState.STATE_SURRENDER, 0);
            cs_blackjack_main.getInstance.loseBet(seatID, pileTagID, addBet);
        }

        cs_blackjack_main.getInstance.IsSurrendered[seatID] = true;
    }

    private void onNetUpdate_Result_Blackjack(int seatID, int pileTagID, double addBet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.result[seatID].setReward(pileTagID, (int)BlackJackState.STATE_BLACKJACK, addBet);
    }

    private void onNetUpdate_RewardAnyPair(int seatID, int pileTagID, double addBet)
    {

        // 尚未初始化
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.onNetUpdate_RewardAnyPair(seatID, pileTagID, addBet);
    }

    private void prtDouble(int seatID, int pileTagID, double addBet)
    {
        if (cs_blackjack_main._prepare == false) { return; }

        cs_blackjack_main.getInstance.prtDouble(seatID, pileTagID, addBet);
    }

    #endregion

    #region -- JOIN OTHER TABLE ?

    /// <summary>
    /// Does nothing unless check_room is true. It then marks a room change and, only when
    /// _joinOtherTable is set, queues a fixed message.
    /// </summary>
    public void checkSitDown(bool check_room = false)
    {
        if (check_room == false) return;

        if (GameConfig.DEBUG) Debug.LogWarning("沒空位了 ,換桌");
        _change_room = true;

        if (_joinOtherTable)
        {
            ArrayList sm_Data = new ArrayList();
            sm_Data.Add(0);
            sm_Data.Add(2040);
            sm_Data.Add(false);
            cs_main.getInstance.getCsMM.addMessage(1, sm_Data, MsgUniqueType.NORMAL);
        }
    }

    public void sendCheckJoinOtherMessage()
    {
        if (GameConfig.DEBUG) Debug.Log("===============產生換桌介面================");

        // Queues the change-table popup under the BLACK_JACK_CHANGE_TABLE unique type, with the
        // same three-item data shape as checkSitDown uses.
        ArrayList sm_Data;
        int _check_message = 9058;
            sm_Data = new ArrayList() { 0, _check_message, false };
        cs_main.getInstance.getCsMM.addMessage((int)MsgCategoryType.SHOW_POP_MSG, sm_Data, MsgUniqueType.BLACK_JACK_CHANGE_TABLE);
    }

    public void resetTryJoinOtherCounter()
    {
        _try_join_other_counter = 1;
    }

    public void tryJoinOtherRoom()
    {   // for try join /*此參數目前尚未提供Server*/
        // Example: starting from 1, successive calls send 51, 101 and so on. The 200th call sends
        // 10001, and every later call sends 10001 again until resetTryJoinOtherCounter runs.
        if (_try_join_other_counter < 10000)
            _try_join_other_counter += 50;

        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }


    #endregion


    //节流發牌流程
	void prtDealCard(int wSeatID,int pileID, int wCardUID) 
	{	
		// fixed destroy by invalid key word ..
		if(cs_blackjack_main.getInstance == null)
			return;
		// Runs later from a HOTween callback, so the main instance may have been destroyed in the
		// meantime; the null check drops the deal in that case.
		cs_blackjack_main.getInstance.onNetDealCard(wSeatID , pileID , wCardUID);
	}

    #region -- delay method

    /// <summary>
    /// Same signature as prtDealCard; delayFunction calls through it.
    /// </summary>
    private delegate void MyCallBackFun(int seat, int pile, int cardId);

    public void delay(int frame, string keyName, object[] data, int ndelay)
    {
        // Treats frame as frames at 30 fps and waits (ndelay + 1) such steps. Example: frame 5
        // with ndelay 7 gives 1/6 × 8 ≈ 1.33 s. AutoKill disposes of the sequence once it
        // completes, so no handle is kept.
        float delay = frame / 30.0f;
        float k = delay + delay * (float)(ndelay);
        Sequence sequence = null;
        sequence = new Sequence(new SequenceParms().AutoKill(true));
        sequence.AppendInterval(k);
        sequence.AppendCallback(delayFunction, data);
        sequence.Play();
    }

    private void delayFunction(TweenEvent dat)
    {
        // data must be an object[] of three boxed ints in seat, pile, card order, as built in
        // onNetStartPlay; any other layout throws on the casts below.
        cs_blackjack_control.MyCallBackFun prtDealCard_rewrited = new cs_blackjack_control.MyCallBackFun(prtDealCard);
        int seat = (int)((object[])dat.parms)[0];
        int pile = (int)((object[])dat.parms)[1];
        int cardId = (int)((object[])dat.parms)[2];
        prtDealCard_rewrited(seat, pile, cardId);
    }

    private void delayAudio(float delay, string funStr, int parms)
    {
    }

    #endregion

    /// <summary>
    /// Subtypes for onNetServerUpdateDf. The MAX entry marks the end of the range and has no case.
    /// </summary>
    private enum onNetServerDfType : int
    {
        BLACKJACK_UPDATEDF_NONE = 0,
        BLACKJACK_UPDATEDF_TABLE_BET = 1,
        BLACKJACK_UPDATEDF_INSURE = 2,
        BLACKJACK_UPDATEDF_RESULT = 3,
        BLACKJACK_UPDATEDF_RESULT_WIN = 4,
        BLACKJACK_UPDATEDF_RESULT_PUSH = 5,
        BLACKJACK_UPDATEDF_RESULT_BUST = 6,
        BLACKJACK_UPDATEDF_RESULT_LOSE = 7,
        BLACKJACK_UPDATEDF_RESULT_SURRENDER = 8,
        BLACKJACK_UPDATEDF_RESULT_BLACKJACK = 9,
        BLACKJACK_UPDATEDF_REWARD_ANIPAIR = 11,
        BLACKJACK_UPDATEDF_DOUBLE = 12,
        MAX_BLACKJACK_UPDATEDF_NUM = 13,
    }

    /// <summary>
    /// Values 1 to 10 serve as packet types in initNetBlackjackCallbackFunctions and also as
    /// subtypes in onNetServerUpdate. The remaining values act only as subtypes, and value 14 has
    /// no case there.
    /// </summary>
    private enum onNetServerType : int
    {
        BLACKJACK_UPDATE_NONE = 0,
        BLACKJACK_UPDATE_SHOW_CARD = 1,
        BLACKJACK_UPDATE_SEAT = 2,
        BLACKJACK_UPDATE_MODE_ID = 3,
        BLACKJACK_UPDATE_PANEL_ENABLE = 4,
        BLACKJACK_UPDATE_CLEAR_INSURE = 5,
        BLACKJACK_UPDATE_CLEAR_SEAT = 6,
        BLACKJACK_UPDATE_LOSE_BET = 7,
        BLACKJACK_UPDATE_PUSH_BET = 8,
        BLACKJACK_UPDATE_MI_CARD = 9,
        BLACKJACK_UPDATE_SPLIT = 10,
        BLACKJACK_UPDATE_TIMER = 11,
        BLACKJACK_UPDATE_M_WAIT_BET = 12,
        BLACKJACK_UPDATE_M_PLAYING = 13,
        BLACKJACK_UPDATE_M_HOST = 14,
        BLACKJACK_UPDATE_CLOSE_INSURE_MSG = 15,
        BLACKJACK_UPDATE_ASK_INSURE = 16,
        BLACKJACK_UPDATE_REMOVE_SEAT = 17,
        BLACKJACK_UPDATE_INFO_HINT = 18,
        BLACKJACK_UPDATE_CLOSE_DEAL = 19,
        BLACKJACK_UPDATE_INIT_DONE = 20,
        BLACKJACK_UPDATE_BANKER_DONE = 21,
        MAX_BLACKJACK_UPDATE_NUM = 22,
    }

}
