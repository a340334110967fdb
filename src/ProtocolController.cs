/*
 * Declares the top-level message codes shared by client and server: ProtocolSend holds commands
 * going out and ProtocolRecv holds packets coming in. Every entry is a compile-time constant, so
 * each caller keeps its own copy of the number, and changing a value means rebuilding every caller
 * as well as matching the server. The two classes number independently, and within a class the
 * source order does not follow numeric order, so codes must be looked up by value rather than by
 * position. Feature groups such as chat, clubs, bingo, scratch cards and horse racing each sit in
 * their own numeric blocks.
 */
using UnityEngine;

public class ProtocolSend
{
	// send command
    public const int CMD_NOTHING = 0;
    public const int CMD_STRCMD = 1;
    public const int CMD_VALIDLOGIN_GAMESVR = 2;
    public const int CMD_VALIDLOGIN_GAMESVR_BY_EXTERNAL_ACC = 3;
    public const int CMD_LOGIN = 4;
    public const int CMD_RELOGIN = 5;
    public const int CMD_ACTION = 6; //有關遊戲列表的
    public const int CMD_SAY = 7; //講話
    public const int CMD_SENDLOOP = 8; //loop
    public const int CMD_LOGOUT = 9; //logout
    public const int CMD_REG_GAME = 10; //註冊遊戲
    public const int CMD_UNREG_GAME = 11; //取消註冊遊戲
    public const int CMD_REQUEST_GAMETABLELIST = 12; //GameTableList可用資訊
    public const int CMD_JOIN_GAME = 13; //加入遊戲
    public const int CMD_REQUEST_PLAYERLIST = 14; //Playerlist可用資訊
    public const int CMD_PLAY_HOTKEY = 15; //遊戲快捷鍵
    public const int CMD_SAVE_SYSTEMSETTING = 16; //儲存人物系統設定，如說話方式
    public const int CMD_BROADCAST = 17; //跑馬燈
    public const int CMD_GAME_CTRL_HEAD = 18; //運彩猜勝敗等
    public const int CMD_FRIEND_SHARE_WEBUID = 19; //分享遊戲結果至faceBook、moplus、lineBook等
    public const int CMD_SOCIAL_READY = 20; // 整合社群連接進入Lobby或房間
    public const int CMD_FRIEND_GAME_JOIN = 21; // 加入好友的遊戲房間
    public const int CMD_FRIEND_GAME_INVITE = 22; // 邀請好友至遊戲房間
    public const int CMD_STRING_ACTION = 23; // 操作char
    public const int CMD_BUY_IN = 24; // 購買金幣相關(包含光棒購買)
    public const int CMD_PD_SAVE_BUY = 25; // protoDesire儲存購買資訊
    public const int CMD_GIFT_HEAD = 26; // 送禮系統(mail)
    public const int CMD_DBG_SOCIAL = 27; //social debug command
    public const int CMD_JACKPOT_INFO = 28;// 取得slots Jackpot的資訊
    public const int CMD_GET_BIND_TOKEN = 29; //跳到外部網站所需附帶的token
    /// <summary>
    /// This is a real code with the value 30, separate from CMD_NOTHING at 0, so a switch has to
    /// treat the two as different cases.
    /// </summary>
    public const int CMD_NOT_DO_ANY_THING = 30; //告訴server不要做任何事
    /// <summary>
    /// This constant still holds 31. A C# switch cannot list two case constants with the same
    /// value, so giving 31 to a new code as well would fail to compile wherever both appear as
    /// cases.
    /// </summary>
    public const int CMD_UNUSED_31 = 31; // 原試裝間改為免費試玩功能，七月測試
    public const int CMD_FREE_FITTING_ROOM = 32;// 有些試玩裝可以免費使用(使用door方式進來判定)
    public const int CMD_CHANGE_LOC_LANGUAGE = 33; // 最後選擇的語言
    public const int CMD_SAVE_FURNITURE = 34; // 房間風格
    public const int CMD_CHANGE_FURNITURE = 35; // 更換家具(暫時空下，以待未來需求)
    public const int CMD_HOME_LAYOUT = 36; // 首頁點擊
    public const int CMD_RANK_TYPE = 37; // 排行榜
    public const int CMD_FRIEND_SYNC_ADD = 38; // FB雙向好友
    public const int CMD_FRIEND_SHARE_ACCID = 39; // 好友分享

    public const int CMD_FRIEND_SYNC_DEL = 40; // 取消FB雙向好友

    /// <summary>
    /// Codes 41 and 42 bracket a manual transaction. The receive class has matching names at 71 and
    /// 72, so the numbers differ between the two directions.
    /// </summary>
    public const int CMD_MDP_CREATE = 41; // manual force transaction begin
    public const int CMD_MDP_FINISH = 42; // manual force transaction end
    /// <summary>
    /// Its counterpart by name on the receive side is PRT_CHECK_PUSH_KEY_PTR, which has the value
    /// 83.
    /// </summary>
    public const int CMD_CHECK_PUSH_KEY = 44;

    /// <summary>
    /// This code and the three friend-search codes after it are declared uint, while their
    /// neighbours are int. Comparing one of them with an int still works, because both sides widen
    /// to long. Using one as a case label in a switch on an int, or passing it as an int argument,
    /// needs an explicit cast, since C# has no implicit conversion from a uint constant to int.
    /// </summary>
    public const uint CMD_FRIENDS_ADD = 45; // 征友功能: 加好友
	public const uint CMD_FRIENDS_DEL = 46; // 征友功能: 刪好友
    public const uint CMD_GET_GID = 47; // 征友功能: 由ID取得 GID
    public const uint CMD_SEARCH_PLAYER = 48; // 征友功能: 搜尋玩家
    /// <summary>
    /// From this code on, the constants are declared int again.
    /// </summary>
    public const int CMD_GET_URL_BONUS = 49; // GET URL BONUS
    public const int CMD_REQUEST_LOTTERY_BETTING = 50; // 樂透下注
    public const int CMD_GET_LOTTERY_PAST_RESULTS = 51; // 取得過期開獎結果
    public const int CMD_GET_LOTTERY_BETTING_HISTORY = 52; // 取得自己的下注紀錄
    public const int CMD_COINBANK_BREAK = 53;
    public const int CMD_GET_LOTTERY_FREQUENCY_CHART = 54; // 取得期數走勢圖資料
    public const int CMD_WALKCASH_LOG = 56;
    /// <summary>
    /// Code 57 is the automatic form of the lottery bet at 50. The receive side reports the two
    /// through separate codes, PRT_LOTTERY_BETTING_RESULT at 89 and PRT_LOTTERY_AUTO_BETTING_RESULT
    /// at 92.
    /// </summary>
    public const int CMD_REQUEST_AUTO_LOTTERY_BETTING = 57; // 樂透下注（for auto bet）
    //Bingo begin
    public const int CMD_GET_BINGO_INFO = 58;
    /// <summary>
    /// The bingo send codes run from 58 to 66 in order, while the bingo codes on the receive side
    /// sit at 108 to 122. The same numbers therefore mean different things in each direction: 108
    /// is a club application here but bingo info when received.
    /// </summary>
    public const int CMD_BINGO_BUY_CARD = 59;
    public const int CMD_BINGO_CANCEL_CARD = 60;
    public const int CMD_BINGO_HIT_NUMBER = 61;
    public const int CMD_BINGO_HIT_BINGO = 62;
    public const int CMD_GET_BINGO_ITEM_INFO = 63;
    public const int CMD_BUY_BINGO_ITEM = 64;
    public const int CMD_USE_BINGO_ITEM = 65;
    public const int CMD_BINGO_INGAME_EXIT = 66;//在遊戲執行過程中離開
    //Bingo end

    // Scratch begin
    public const int CMD_SCRATCH_ALL_INFO = 68; // 刮刮卡全部資訊
    /// <summary>
    /// The scratch send codes run from 68 to 73, but the layout code is placed at 142, after the
    /// club and daily board codes, not next in line.
    /// </summary>
    public const int CMD_SCRATCH_JOIN = 69; // 刮刮卡遊戲開始
    public const int CMD_SCRATCH_LEAVE = 70; // 刮刮卡遊戳離開
    public const int CMD_SCRATCH_UPDATE_REMAIN = 71; // 刮刮卡更新剩餘可購買量
    public const int CMD_SCRATCH_RESULT = 72; // 刮刮卡結果
    public const int CMD_SCRATCH_CLAIM = 73; // 領獎
    public const int CMD_SCRATCH_LAYOUT = 142; // Scratch layout id send to server
                                               // Scratch End

    // WHOOO_HORSERACE
    public const int CMD_PLAYER_WHR_ADD_BET      = 74; // 購買refund mode騎師卡


    //聊天室
    public const int CMD_CHANNEL_SAY = 100;						// 對頻道說話
	/// <summary>
	/// The chat-channel send codes start at 100, and their receive counterparts sit in the 200s.
	/// The language setting is 102 going out and 202 coming in, but silent time is 103 going out
	/// and 204 coming in, so the offset between the two sides is not a fixed 100.
	/// </summary>
	public const int CMD_CHANNEL_CHANGE = 101;					// 進入或離開頻道
	public const int CMD_CHANNEL_LANGALLOWSTATE = 102;			// 設定允許可說的語言
    public const int CMD_CHANNEL_SILENTTIME = 103;               // 設定或查閱小遊客間發言限制

    //ClubSystem Protocal
    public const int CMD_GET_CLUB_MEMBERS = 104;			// 盟的成員
    /// <summary>
    /// The club commands occupy every value from 104 through 131, one code per value. Any new club
    /// command therefore has to take a value outside that run.
    /// </summary>
    public const int CMD_GET_CLUB_MEMBER_INFO = 105;			// 盟的成員資料
    public const int CMD_GET_SELF_CLUB_INFO = 106;			// 自己盟的資訊
    public const int CMD_CREATE_CLUB = 107;               //創建盟的協定
	public const int CMD_APPLY_FOR_CLUB_JOIN = 108;    //申請加入盟
    public const int CMD_GET_CLUB_APPLICATION = 109;     //是否有盟申請
	public const int CMD_GET_APPLY_PLAYER_DATA = 110;         //取得盟申請名單
	public const int CMD_MODIFY_APPLY_PLAYER = 111;          //處理盟申請
	public const int CMD_CLUB_FAST_JOIN = 112;                  //快速加入盟，挑等級最低的盟玩家
    public const int CMD_QUIT_CLUB = 113;                  //退出盟
	public const int CMD_DISMISS_CLUB = 114;              //解散盟
	public const int CMD_MODIFY_CLUB_CLASS = 115;        //修改職位(會長，盟員)
	public const int CMD_CLUB_DONATE = 116;                        //*捐贈
	public const int CMD_CLUB_LEVEL_UP = 117;                  //*升級
	public const int CMD_CLUB_APPLY_SETTING = 118;  //加入條件
	public const int CMD_GET_RANDOM_CLUB_FOR_JOIN = 119;          //*快速加入的資訊
	public const int CMD_GET_CLUB_PRESIDENT_INFO = 120;              //*會長資訊
	public const int CMD_CLUB_INVITE = 121;             //邀請  
    public const int CMD_GET_CLUB_INVITATIONS = 122;   //被邀請名單  
	public const int CMD_MODIFY_INVITATIONS = 123;        //被邀請名單
    public const int CMD_GET_INVITE_CLUB_INFO = 124;   //被邀請的盟資料
	public const int CMD_MODIFY_ANNOUNCEMENT = 125;       //*公告
	public const int CMD_SEARCH_CLUB_BY_ID = 126;       //*用ID搜尋盟
	public const int CMD_GET_PLAYER_INFO_FOR_CLUB_INVITE = 127; //*取得盟邀請界面可用資訊
	public const int CMD_GET_CLUB_LADDER = 128;    //*盟排行
    public const int CMD_HAVE_CLUB_LADDER_REWARD = 129;       //*是否有盟獎勵
	public const int CMD_GET_CLUB_LADDER_REWARD = 130;
    public const int CMD_GET_ONE_CLUB_RANK = 131;

    /// <summary>
    /// The values 141 and 143 come after the club block, and 142 between them is already taken by
    /// CMD_SCRATCH_LAYOUT, so none of the three can be reassigned without a duplicate.
    /// </summary>
    public const int CMD_DAILY_BOARD_GET_INFO = 141;
    public const int CMD_SET_AD_SOURCE = 143;
}

public class ProtocolRecv
{
	// receive command
    public const  int PRT_NONE = 0;
	public const  int PRT_PLAYER = 1;
	public const  int PRT_SELF = 2;
	public const  int PRT_DESTROY = 3;
	public const  int PRT_CHAR = 4;
	public const  int PRT_OBJECT = 5;
	public const  int PRT_CHANGEGAMETABLE = 6;
	public const  int PRT_NOTE = 7;
    public const  int PRT_MESSAGEBOX = 8; //錯誤訊息
    public const  int PRT_SERVER_TIME = 9; // 和server時間間隔
    public const  int PRT_UPDATE_GAMETABLELIST = 10; // 遊戲列表可用資訊
    public const  int PRT_ENTER_PLAY_AREA = 11; // 進入上排區域 對應CmdEnterPlayArea(一股腦的把自己(CmdPlayerList)和三個上排區域資料(CmdPlayAreaInfoClient)下放)
    public const  int PRT_UPDATE_PLAY_AREA_INFO = 12; // 單一區域資訊 對應CmdPlayAreaInfoClient
    public const  int PRT_REG_GAME = 13; // 回覆是否成功註冊遊戲
    public const  int PRT_UPDATE_PLAYERLIST = 14; // 某ㄧ玩家資料 對應CmdPlayerList
    public const  int PRT_SEARCH_PLAYERLIST = 15; // 搜尋某ㄧ玩家資料 對應CmdPlayerList
    public const  int PRT_REQUEST_PLAYERINFO = 16; // 回應查詢玩家 對應CmdRequirePlayerInfoAck
    public const  int PRT_PLAY_HOTKEY = 17; // 遊戲快捷鍵
    public const  int PRT_REQUIRE = 18; // 回答server需求
    public const  int PRT_SAY = 19; // 聊天
    public const  int PRT_UPDATE_DATA = 20; // 更新SystemInfoDb
    public const  int PRT_OPEN_HITPARADE = 21; // Cam了那把的連動獎
    public const  int PRT_HITPARADEDATA = 22; // HitParade
    public const  int PRT_BROADCAST = 23; // 跑馬燈
    public const  int PRT_GAME_CTRL_HEAD = 24;
    public const  int PRT_FRIEND_SHARE = 25; // 分享遊戲結果
    public const  int PRT_FRIEND_ONLINE_LIST = 26; // 好友上線名單
    public const  int PRT_FRIEND_ONLINE_UPDATE = 27;
    public const  int PRT_FRIEND_GAME_INVITE = 28;
    public const  int PRT_UPDATE_ALL_ITEM = 29;
    public const  int PRT_UPDATE_ITEM = 30;
    public const  int PRT_SHOP_ITEM_INFO = 31;
    public const  int PRT_OPEN_BUY_IN = 32;
    public const  int PRT_BUY_IN_RESULT = 33;
    public const  int PRT_GIFT_HEAD = 34;
    public const  int PRT_PAYMENT = 35;
    public const  int PRT_JACKPOT_INFO = 36;
    /// <summary>
    /// This code keeps 37 occupied on the receive side, just as its send-side counterpart keeps 31,
    /// so neither value can be given to another code in the same switch.
    /// </summary>
    public const  int PRT_UNUSED_37 = 37; // 原試裝間改為免費試玩功能，七月測試
    public const  int PRT_SLOTS_EVENT_LV_LIMIT = 38;
    public const  int PRT_GET_BIND_TOKEN = 39;
    public const  int PRT_COMPETITION_EVENT = 40;
    public const  int PRT_SYSTEM_SAY = 41;
    
    public const  int PRT_ACHIEVEMENT_DATA = 42;
    public const  int PRT_FRIEND_SHARE_FAILED = 43; // 分享遊戲結果失敗，改顯示error message
    
    public const  int PRT_GAMETABLE_PREVIEW_DATA = 44;
    public const  int PRT_DAY_REWARD_RESULT = 45;
    public const  int PRT_GET_DAY_REWARD = 46;
    public const  int PRT_TIME_REWARD_REMAIN_TIME = 47;
    public const  int PRT_GET_TIME_REWARD = 48;
    public const  int PRT_PLAYER_EX_FLAGS_DATA = 49;
    /// <summary>
    /// It is paired by name with CMD_NOT_DO_ANY_THING, but its receive value is 50, while the send
    /// value is 30.
    /// </summary>
    public const  int PRT_NOT_DO_ANY_THING = 50; // 告訴client不要做任何事
    public const  int PRT_DISPLAY_SHARE_REWARD = 51; // 顯示分享後的獎勵
    public const  int PRT_GM_GRIDDATA = 52;
    public const  int PRT_GET_COINS_TO_WIN_BACK = 53; // 取值coinsToWinBack ( old(8/30) 是從 CMD_AWARD_CHECK拿的，由server丟回，但原基礎建設的模式server需要LOOP才送的上來 )
    public const  int PRT_FURNITURE = 54; // 房間風格
    public const  int PRT_UPDATE_FURNITURE = 55; // 可用的房間風格

    public const  int PRT_UPDATE_NEWS = 56; // GameTable的新消息
    public const  int PRT_GM_DEBUG_INFO = 57;
    public const  int PRT_ANNOUNCE = 58; // 公告
    public const  int PRT_RANK_LADDER = 59;
    public const  int PRT_RANK_PERSONAL = 60;
    public const  int PRT_FRIEND_ROSTER = 61;
    public const  int PRT_FRIEND_SYNC = 62; // doFB->動態更新好友名單
    public const  int PRT_SETTIN_SOUND_MUSIC = 63;
    public const  int PRT_RANK_PLAYER_INFO = 64;
    
    public const  int PRT_RANK_SELF_INFO = 65;
    public const  int PRT_RANK_OVERTAKE = 66;
    public const  int PRT_PROMOEVENT_ACCU_INFO = 67; // 一次送完該玩家所有事件
    public const  int PRT_VIP_LEVEL_UP = 68;
    public const  int PRT_PROMOEVENT_ACCU_INC_ACCU = 69; // 若該促銷會增加累積，則拿到之後要加上去
    
    public const  int PRT_SHARES_DATA = 70;
    public const  int PRT_MDP_CREATE = 71; // Manual Transaction Protocol Created
    public const  int PRT_MDP_FINISH = 72; // Manual Transaction Protocol Finished
    /// <summary>
    /// The manual transaction receive codes are 71 to 73, plus 93 further down. The 93 code is the
    /// create form with app data and has its own value, separate from 71.
    /// </summary>
    public const  int PRT_MDAP = 73; // Manual Transaction Protocol Acception of adding

    public const int PRT_LOGIN_EXTRA_INFO = 74;
    public const  int PRT_GID = 75; // (征友功能)玩家ID對應到的GID
    
    public const  int PRT_ST_EVENT_DATA        = 77; // slot tourniment event
    public const  int PRT_VIP_LIMITED_TIME_SALE_DATA = 78;
    public const  int PRT_LOTTERY_TICKET_INFO = 79; //樂透彩卷等資料數值
    
    public const  int PRT_TOURNAMENT_RANK = 80; // Tournament階段內，個人該階段的排名與剩餘次數
    public const  int PRT_TOURNAMENT_SELF = 81; // 個人在Tournament內的資料
    public const  int PRT_TOURNAMENT_INFO = 82; // Tournament內的所有可顯示資料
    public const  int PRT_CHECK_PUSH_KEY_PTR = 83;

    public const  int PRT_TOURNAMENT_REWARD = 84; // Tournament結算後，個人拿到的獎勵
    
    public const  int PRT_FRIEND_MODIFY_RESPONSE = 85; // (征友功能) 加減好友結果
    public const  int PRT_SEARCH_PLAYER = 86;
    
    //樂透
    public const  int PRT_RECOMMEND_PLAYER = 87;              // (征友功能)玩家ID對應到的PlayerInfo
    /// <summary>
    /// The lottery receive codes are spread over 88 to 92, 95, 96, 99 and 102, mixed in with
    /// unrelated codes at 93, 94, 97 and 98. A range test on the number cannot identify the lottery
    /// feature.
    /// </summary>
    public const  int PRT_LOTTERY_INFO = 88;	               // send 樂透相關資訊給client
    public const  int PRT_LOTTERY_BETTING_RESULT = 89;        // 樂透下注結果
    public const  int PRT_LOTTERY_WINNING_NUMBERS = 90;       // 樂透所開出的中獎號碼
    public const  int PRT_LOTTERY_FINAL_WINNING_INFO = 91;    // 樂透玩家獎金資料
    public const  int PRT_LOTTERY_AUTO_BETTING_RESULT = 92;   // 樂透下注結果2
    public const  int PRT_MDP_CREATE_WITH_APPDATA = 93;            //  Manual Transaction Protocol Created with AppData
    public const  int PRT_MAX_VIP_LEVEL = 94;                 // 玩家可提升的最高等級
    public const  int PRT_LOTTERY_PAST_RESULTS = 95;          // 樂透歷史開獎紀錄
    public const  int PRT_LOTTERY_BETTING_HISTORY = 96;       //  自己的下注紀錄
    public const  int PRT_COINBANK_DATA = 97;				   //  send 零錢罐相關資訊給client
    public const  int PRT_COINBANK_BREAK_RESULT = 98;		   //  送給client 哪些金幣是新的部分
    public const  int PRT_LOTTERY_FREQUENCY_CHART = 99;       // 樂透期數走勢圖
    public const int PRT_LOTTERY_REWARD = 102; //CMD回傳樂透獲獎資料


    //聊天室 --------------
    public const  int PRT_MESSAGEBOX_STRING = 104; // 餡字串型態的error_message
    public const  int PRT_TOURNAMENT_OVERALL_RANK = 105; //Tournament積分，該Player的server排名
    public const  int PRT_TOURNAMENT_INFO_SELF = 106; //Tournament積分，該Player的數據資訊
    public const  int PRT_TOURNAMENT_CLUB_RANK = 107; //Tournament積分盟排名
    /// <summary>
    /// The channel codes 200 to 204 are the receive side of the channel send commands 100 to 103 in
    /// ProtocolSend.
    /// </summary>
    public const int PRT_CHANNEL_CHAT = 200;					//收到說話的人與訊息
    public const int PRT_CHANNEL_ENTERCHL = 201;				//表示是誰從哪個頻道進來或離開出去
    public const int PRT_CHANNEL_LANGALLOWSTATE = 202;		    //告知頻道裡玩家所能說的語言
    public const int PRT_CHANNEL_LEAVECHL = 203;				//自己離開頻道
    public const int PRT_CHANNEL_SILENTTIME = 204;               //設定或查閱小遊客間發言限制
    //Club System protocal
    public const int PRT_GET_CLUB_MEMBERS = 205;				//回傳對應盟的成員
    public const int PRT_GET_CLUB_MEMBER_INFO = 206;			//回傳自己盟的成員資訊
    public const int PRT_GET_SELF_CLUB_INFO = 207;			    //回傳自己盟的資訊
    public const int PRT_CREATE_CLUB_FAILED = 208;           //建立盟失敗
    public const int PRT_CREATE_CLUB_SUCCESS = 209;           //建立盟成功
    public const int PRT_ADD_CLUB_MEMBER_RESULT = 210;	    //加入該盟成功或不成功
    public const int PRT_APPLY_FOR_CLUB_RESULT = 211;	    //申請加入盟成功或不成功
    public const int PRT_GET_CLUB_APPLICATION = 212;            //是否有需要會長審核的盟成員名單
	public const int PRT_GET_APPLY_PLAYER_DATA = 213;             //盟申請名單
	public const int PRT_QUIT_CLUB = 214;            //回傳退出盟結果:判斷式
	public const int PRT_DISMISS_CLUB = 215;        //回傳解散盟結果:判斷式
	public const int PRT_MODIFY_CLUB_CLASS = 216;  
	public const int PRT_CLUB_DONATE = 217;          //回傳捐贈或撥款結果
	public const int PRT_CLUB_LEVEL_UP= 218;       //*升級
	public const int PRT_CLUB_APPLY_SETTING = 219;      //*加入條件
	public const int PRT_GET_RANDOM_CLUB_FOR_JOIN = 220;         //*快速加入的資訊
	public const int PRT_GET_CLUB_PRESIDENT_INFO = 221;         //*傳會長資訊
	public const int PRT_EXPIRED_DISMISS = 222;   //*盟保留過期
	public const int PRT_CLUB_JOIN_COOLDOWN = 223;     //*盟零用金冷卻時間
	public const int PRT_CLUB_INVITE = 224;            //盟邀請
	public const int PRT_GET_CLUB_INVITATIONS = 225;   //被邀請名單存在否
	public const int PRT_GET_INVITE_CLUB_INFO = 226;    //取得被邀請名單的盟資料
	public const int PRT_MODIFY_ANNOUNCEMENT = 227;      //*公告同步至gametable
	public const int PRT_SEARCH_CLUB_BY_ID = 228;          //*搜尋盟id
	public const int PRT_GET_PLAYER_INFO_FOR_CLUB_INVITE = 229; //盟邀請界面可用資訊
	public const int PRT_IS_CLUB_SYSTEM_OPEN = 230;  //盟開放通知
	public const int PRT_CLUB_RANK_LADDER = 231;           //*前幾名的盟
	public const int PRT_CLUB_RANK_AROUND = 232;             //*自己周圍的盟
    /// <summary>
    /// This is the second grid-data code; the first one is PRT_GM_GRIDDATA, with the value 52.
    /// </summary>
    public const int PRT_GM_GRIDDATA2 = 233;
	public const int PRT_HAVE_CLUB_LADDER_REWARD = 234;       //*是否有盟獎勵
	public const int PRT_GET_CLUB_LADDER_REWARD = 235; //CMD回傳盟排行資料
	public const int PRT_SHOW_PLAYER_CLUB_INFO = 236;
    public const int PRT_GET_ONE_CLUB_RANK = 237;
    public const int PRT_GET_CLUB_INVITATIONS_COUNT = 238;
    /// <summary>
    /// The day login, quiz, investment and daily board codes continue the sequence from 239 to 247.
    /// </summary>
    public const int PRT_DAY_LOGIN_INFO = 239;
    public const int PRT_DAY_LOGIN_WHEEL_INFO = 240;
	public const int PRT_DAY_QUIZ_INFO = 241;
	public const int PRT_DAY_QUIZ_UPDATE_PTR = 242;

    public const int PRT_INVESTMENTSTATE = 243;
    public const int PRT_INVESTMENTMONEY= 244;

	public const int PRT_DAILY_BOARD_INFO = 245; // 對應每日任務的序數與狀態
    public const int PRT_DAILY_BOARD_PRIZE_INFO = 246; // 完成每日任務後的獎勵資訊
    public const int PRT_DAILY_BOARD_UPDATE = 247; // 更新完成任務狀態
    //BINDO
    public const int PRT_BINGO_INFO = 108;//遊戲初始化
    public const int PRT_BINGO_BUY_CARD = 109;//購買號碼
    public const int PRT_BINGO_CANCEL_CARD = 110;//刪除號碼
    public const int PRT_BINGO_CARD_INFO = 111;//已購買卡片資訊
    public const int PRT_BINGO_NUMBER = 112;//遊戲開球數字
    public const int PRT_BINGO_HIT_BINGO = 113;//賓果了
    public const int PRT_BINGO_PLAYER_RANK = 114;//player rank
    public const int PRT_BINGO_CARD_RESULT = 115;//自己有中的卡片
    public const int PRT_BINGO_SLOT_SPIN = 116;//slot轉輪結果
    public const int PRT_BINGO_ALL_ITEM = 117;//道具資訊
    public const int PRT_BUY_BINGO_ITEM = 118;//買道具
    public const int PRT_NEXT_BINGO_ITEM = 119;//以金幣購買刷新道具
    public const int PRT_USE_BINGO_ITEM = 120;//使用道具結果
    public const int PRT_BINGO_LOBBY_INFO = 121;//Lobby圖片更新
    public const int PRT_BINGO_NEW_PRIZE = 122;//新獎品
    /// <summary>
    /// The value 130 falls between the scratch code 129 and the code 131, even though it is listed
    /// here with bingo.
    /// </summary>
    public const int PRT_TOURNAMENT_SPIN = 130;//賽場子遊戲Slot的ptr。
    //SCRATCH
    public const int PRT_SCRATCH_ALL_INFO = 123; // 刮刮卡全部相關資訊
    public const int PRT_SCRATCH_JOIN = 124; // 刮刮卡遊戲開始
    public const int PRT_SCRATCH_LEAVE = 125; // 刮刮卡遊戳離開
    public const int PRT_SCRATCH_RESULT = 127; // 刮刮卡結果
    public const int PRT_SCRATCH_CLAIM = 128; // 領獎
    public const int PRT_SCRATCH_INFO = 129; // 刮刮卡資訊
    public const int PRT_SCRATCH_UPDATE_REMAIN = 126; // 刮刮卡更新剩餘可購買量
    //光棒 begin
    public const int PRT_PLAYER_CAN_START = 131; // 判斷玩家是否能加入遊戲？
    //光棒 end

    // WHOOO_HORSERACE

    public const int PRT_GAMBLE_HORSEID          = 132; // 當天賽事的勝馬ID
    public const int PRT_NOW_GAMBLE_LAST_TIME    = 133;
    public const int PRT_PLAYER_RANK_HISTORY     = 134;
    public const int PRT_WHR_HORSE_INFO_SESSION_TEXT = 135;
    public const int PRT_PLAYER_GAMBLE_ODDS      = 136;
    public const int PRT_WHR_CALL_BACK_BET_DATA  = 137;
    public const int PRT_PLAYER_GAMBLE_JP_RANK   = 138;
    public const int PRT_WILL_WIN_MONEY          = 139;
    public const int PRT_RACING_END_DATAS        = 140;
    public const int PRT_AUTO_BET_DATA_PTR       = 141;
    public const int PRT_WHR_SERIALNO            = 142;
    public const int PRT_RACING_PROCESS_DATAS    = 143;
    public const int PRT_WHR_JP_SERIALNO         = 144;

    // MySTery Box!
    public const int PRT_TLUCKYSTAR_INFO         = 145;
    public const int PRT_MONEY_REBOUND_INFO      = 146;

    // Whooooo
    public const int PRT_PLAYER_AWARD_SHOW_MSG   = 997;
    public const int PRT_WHR_OPEN_TIME           = 998; // 賽馬停止下注時間
    public const int PRT_RANKST_DATA             = 999;

    /// <summary>
    /// The item card codes run from 249 to 252, followed by 253 to 255.
    /// </summary>
    public const  int PRT_ITEMCARD_LIST = 249; // 道具卡序號列表
    public const  int PRT_ITEMCARD_INFO = 250; // 道具卡資訊封包
    public const  int PRT_ITEMCARD_USE_RESULT = 251; // 使用道具卡之結果
    public const  int PRT_ITEMCARD_XML_INFO = 252; // 道具卡使用設定封包
    public const int PRT_LUCKY_BOX_INFO = 253;
    public const  int PRT_IP_ADDRESS = 254;
    /// <summary>
    /// This pairs by name with CMD_SET_AD_SOURCE, whose value is 143 on the send side.
    /// </summary>
    public const  int PRT_SET_AD_SOURCE = 255;
}
