/*
 * Holds the shared numeric and string codes the client uses for device types, login and its
 * protocol messages, languages, scenes, load actions, game and slot ids, news and shop groups, as
 * constants or static readonly fields on otherwise empty classes. Two members compute something:
 * LOCAL_PATH_URL picks a StreamingAssets bundle path format by runtime platform, and
 * DefGameID.GetGameID looks up a bet id's slot data through cs_xml_data and maps its machine type
 * to a game id. Const values are copied into each use at compile time, so callers see a changed
 * value only after they are rebuilt.
 */
using System;
using UnityEngine;

/// <summary>
/// Device codes step by thousands per platform family, and WebGL sits at 1100 inside the 1000 range
/// next to PC web.
/// </summary>
class DefDeviceType {
    public const int LOGIN_DEVICE_TYPE_ALL               = 0;             //代表任何平台，只有登入Protocol會用到此值
    public const int LOGIN_DEVICE_TYPE_PC_WEB            = 1000;          //PCWeb用戶端
    public const int LOGIN_DEVICE_TYPE_WEBGL             = 1100;          //WebGL用戶端
    public const int LOGIN_DEVICE_TYPE_ANDROID           = 2000;          //Android用戶端
    public const int LOGIN_DEVICE_TYPE_IOS               = 3000;          //IOS用戶端
    public const int LOGIN_DEVICE_TYPE_KINDLE            = 4000;          //Kindle用戶端
}
/*
 * login.lorvonia 白名單
 * */
class DefOnLogAccID {
    //login.lorvonia 白名單
    public static readonly uint[] AccID = { 6, 7, 49, 811410, 4904934 };
}
/*
 * Android 使用到的 app
*/
class DefAndroidApp {
    public const int ANDROID_BOOST_RANKING_NUM = 0;//排行榜版本
    //Prity Apps
    public const int PRITY_TRACK_APP_ID = 0;
    public const string PRITY_TRACK_APP_KEY = "YOUR_PRITY_TRACK_APP_KEY";

    //Login page 是否更換背景圖預設值
    public  static readonly bool IS_CHANGE_LOGIN_BG_IMAGE= false;  
    /// <summary>
    /// Declared static readonly rather than const, like the other flags here, so the compiler does
    /// not treat branches on it as constant conditions.
    /// </summary>
    public static readonly bool IS_SHOW_EX_LOGIN_UI = true;//開啟EX登入UI

    public const int FIRST_TIME_GAME_SLOT = 7; //第一次玩的遊戲

    public static readonly bool IS_FIRST_TIME_GAME_FROM_LOCAL = false;          //本機內建第一次玩的遊戲Assets
    public const int FIRST_TIME_GAME_LOCAL_VERSION = -1;                        //本機內建第一次玩的遊戲version，目前未使用
    public const int FIRST_TIME_GAME_MOVIE_LOCAL_VERSION = -1;                  //本機內建第一次玩的遊戲影片version，目前未使用

    #region 評分連結
    //五星好評連結
    public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.example.slots";
    #endregion

}
//供單機測試讀取用
class DefLocalResources {
    /// <summary>
    /// Returns a format string whose {0} slot takes a bundle file name, and the platform check runs
    /// on every read. For example, on Android string.Format(LOCAL_PATH_URL, "plate12.asset") gives
    /// the StreamingAssets path followed by /android/assetbundle/plate12.asset.
    /// </summary>
    public static string LOCAL_PATH_URL {
        get {
            if (Application.platform == RuntimePlatform.Android) {
                return Application.streamingAssetsPath + "/android/assetbundle/{0}";
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return Application.streamingAssetsPath + "/ios/assetbundle/{0}";
            }
            if (Application.platform == RuntimePlatform.WindowsEditor) {
                return "file://" + Application.streamingAssetsPath + "/android/assetbundle/{0}";
            }
            // Any other platform, including other editors and WebGL, logs an error and gets an
            // empty string back, so callers must check for that before formatting.
            Debug.LogError("LOCAL_PATH_URL: unknown");
            return string.Empty;
        }
    }


}
class DefLoginType {
    public const int LOGIN_WEB_TYPE_FACEBOOK = 0;//舊的類型，現在已無使用
    public const int LOGIN_WEB_TYPE_CONSOLE = 1;
    public const int LOGIN_WEB_TYPE_EXTERNAL_ACC = 2;
    /// <summary>
    /// Counts the login types 0 to 2 above and can serve as an array size or loop bound, so keep it
    /// one past the highest type when adding one.
    /// </summary>
    public const int LOGIN_WEB_TYPE_NUM = 3;
}
/*************Login language***********/
class DefLangusgeType {
    /// <summary>
    /// Language codes run from 0 to 13 with no gaps, so the highest code plus one gives the number
    /// of languages.
    /// </summary>
    public const int CASINO_LANGUAGE_TYPE_US = 0;
    public const int CASINO_LANGUAGE_TYPE_TW = 1;
    public const int CASINO_LANGUAGE_TYPE_DE = 2;
    public const int CASINO_LANGUAGE_TYPE_ES = 3;
    public const int CASINO_LANGUAGE_TYPE_FR = 4;
    public const int CASINO_LANGUAGE_TYPE_IT = 5;
    public const int CASINO_LANGUAGE_TYPE_PT = 6;
    public const int CASINO_LANGUAGE_TYPE_TR = 7;
    public const int CASINO_LANGUAGE_TYPE_CN = 8;
    public const int CASINO_LANGUAGE_TYPE_ID = 9;//印尼
    public const int CASINO_LANGUAGE_TYPE_JP = 10;//日本
    public const int CASINO_LANGUAGE_TYPE_NL = 11;//低地
    public const int CASINO_LANGUAGE_TYPE_PL = 12;//波蘭
    public const int CASINO_LANGUAGE_TYPE_RU = 13;//俄羅斯
}

/*************Login Protocol(Recieve)***********/
class DefLoginProtocolRecv {
    /// <summary>
    /// Each receive code is the matching send code plus one: 2 gives 3, 4 gives 5, 6 gives 7, 10
    /// gives 11 and 100 gives 101.
    /// </summary>
    public const int CREATE_ACCOUNT = 3;               //註冊帳號，回傳帳號、密碼
	public const int EXTERNAL_INFO = 5;                 //外接帳號訊息
	public const int FACEBOOK_INFO = 7;              //帳號認證結果
	public const int GET_RESOURCES_BUNDLE_URL = 11;        //取得Resource Assetbundle Url
    public const int FACEBOOK_BIND_REQUEST = 101;//綁定帳號
}

/*************Login Protocol(Send)***********/
class DefLoginProtocolSend {
    /// <summary>
    /// Pairs with DefLoginProtocolRecv, whose reply code is this value plus one, so keep the two
    /// classes in step when adding a message.
    /// </summary>
    public const int CREATE_ACCOUNT = 2;               //取得包含帳號與密碼的字串
	public const int EXTERNAL_INFO = 4;                 //外接帳號訊息
	public const int FACEBOOK_INFO = 6;                 //FB帳號認證
	public const int GET_RESOURCES_BUNDLE_URL = 10;     //Request Resource Assetbundle Url
    public const int FACEBOOK_BIND_REQUEST = 100;     //綁定帳號

}

class DefGameHouse {
    public const int LOBBY = 0;//大廳
    public const int SLOT = 1;//老虎機
    public const int MARIO = 2;//瑪莉歐
    public const int VIP = 3;//Vip室
}

//Def Scene Name
class DefSceneName {
    public const string LOGIN = "_Login";//登入畫面
    public const string LOBBY = "_Lobby";//大廳畫面
    public const string IN_GAME = "_InGame";//老虎機
    public const string IN_GAME_MARIO = "_InGameMario";//瑪莉歐
    public const string IN_GAME_ROULETTE = "_InGameRoulette";//輪盤
    public const string IN_GAME_NINESQUARE = "_InGameNineSquare";//九宮格
    public const string IN_GAME_5POKER = "_InGame5Poker";//五星撲克
    public const string IN_GAME_LOTTERY = "_InGameLottery";//樂透
    public const string LOADING = "_Loading";//loading樂透
    public const string SIMPLE_NEW_CHAR = "_SimpleNewChar";//樂透
    public const string BLACKJACK = "_InGameBlackjack";//21點
    public const string IN_GAME_PACHISLOT = "_InGamePachiSlot";//柏青哥
    public const string IN_GAME_MATCH3 = "_InGameMatch3";//Match3
    public const string IN_GAME_BINGO = "_InGameBingo";//Bingo
    public const string IN_GAME_Classic = "_InGameClassic";//Classic Slot
    public const string IN_GAME_SCRATCH = "_InGameScratch";//刮刮樂
    public const string IN_GAME_HORSERACING = "_InGameHorseRacing";//賽馬
    public const string IN_GAME_HORSEBET = "_InGameHorseBet";//賽馬
    public const string IN_GAME_PAYLINEMAG= "_InGamePaylineMag";//PaylineMag   達文西密碼
    /// <summary>
    /// Named MATCH4 but holds the DiamondStardust scene name, which pairs with
    /// DefLoadAction.SCENE_DIAMONDSTARDUST and with game id MATCH4 (17).
    /// </summary>
    public const string IN_GAME_MATCH4= "_InGameDiamondStardust";//Match4   達文西密碼
    public const string ITEMCARD_CHANGE_SENCE = "_ItemCardChangeSence";//美女轉場
}

//Load Action
class DefLoadAction {
    /// <summary>
    /// Load actions are plain strings, so any code comparing against them must match the text
    /// exactly, case included.
    /// </summary>
    public const string SCENE = "loadScene";//載入單一場景
    public const string SCENE_WITH_XML = "loadSceneWithXML";//用xml載入單一場景
    public const string SCENE_WITH_ASSETBUNDLE = "loadSceneWithAssetbundle";//用Assetbundle載入單一場景
    public const string SCENE_LOTTERY = "loadLotteryWithAssetbundle";//用Assetbundle載入單一場景的樂透
    public const string SCENE_WITH_PACHISLOT = "loadPachislotWithAssetbundle";//用Assetbundle載入單一場景的柏青哥
    public const string SCENE_BINGO = "loadBingoWithAssetbundle";//用Assetbundle載入單一場景的Bingo
    public const string SCENE_HORSEBET = "loadHorseBetWithAssetbundle";//用Assetbundle載入單一場景的賽馬信箱
    public const string SCENE_HORSERACING = "loadHorseRacingWithAssetbundle";//用Assetbundle載入單一場景的賽馬
    public const string SCENE_DIAMONDSTARDUST = "loadDiamondStardustAssetbundle";//用Assetbundle載入單一場景的達文西密碼
}

//GAME_ID
class DefGameID {
    /// <summary>
    /// Game ids are not in numeric order: LOTTERY is 63 while the rest fall between 0 and 19, and
    /// 1, 2, 6 and 18 have no name here.
    /// </summary>
    public const int LOBBY = 0;//大廳

    public const int SLOT = 3;//老虎機遊戲
    public const int BLACKJACK = 4;       //21點
    public const int ROULETTE = 5;		  //輪盤
    public const int SMALLMARIO = 7;		    //小瑪莉歐
    public const int NINESQUARE = 8;      //九宮格
    public const int FIVEPOKER = 9;   //五星撲克
    public const int MATCH3 = 10;//三消遊戲
    public const int PACHISLOT = 12;   //柏青哥
    public const int LOTTERY = 63;   //樂透
    public const int BINGO = 11;   //BINGO
    public const int PAYLINEMAG = 13;   //達文西密碼
    public const int CLASSIC = 14;   //Classic
    public const int SCRATCH = 15;   //刮刮樂
    public const int HORSERACING = 16;   //賽馬
    public const int MATCH4 = 17;   //Match4
    public const int SHERLOCK = 19;   //Sherlock 福爾摩斯

    // The same game ids by the names the loading scene uses.
    public const int GAME_ID_CSROOT = LOBBY;
    /// <summary>
    /// Each alias is a const bound to a base id above, so changing a base id changes its alias with
    /// it.
    /// </summary>
    public const int GAME_ID_SLOT = SLOT;
    public const int GAME_ID_BLACKJACK = BLACKJACK;
    public const int GAME_ID_ROULETTE = ROULETTE;
    public const int GAME_ID_MARIO_SLOT = SMALLMARIO;
    public const int GAME_ID_NINE_SQUARE = NINESQUARE;
    public const int GAME_ID_5POKER = FIVEPOKER;
    public const int GAME_ID_MATCH4 = MATCH3;
    public const int GAME_ID_BINGO = BINGO;
    public const int GAME_ID_PACHI_SLOT = PACHISLOT;
    public const int GAME_ID_PAYLINE_MAG = PAYLINEMAG;
    public const int GAME_ID_CLASSIC = CLASSIC;
    public const int GAME_ID_SCRATCH = SCRATCH;
    public const int GAME_ID_HORSE = HORSERACING;
    public const int GAME_ID_DIAMOND_LIGHT = MATCH4;
    public const int GAME_ID_NINE_SQUARE_LUCKYDINER = SHERLOCK;
    public const int GAME_ID_HORSE_BET = LOTTERY;

    /// <summary>
    /// Returns the game id for a bet id by looking up its slot id and then its slot data in
    /// cs_xml_data, and mapping the slot's machine type. It returns -1 when no slot data exists for
    /// that slot id.
    /// </summary>
    public static int GetGameID(int bet_id)
    {
        int gameID = -1;
        int slotID = cs_xml_data.getInstance.getSlotID(bet_id);
        cs_slots_data_xml slot = cs_xml_data.getInstance.getSlotData(slotID);
        if (slot != null)
        {
            switch (slot.getMachineType)
            {
                case DefSlotXmlMachineType.MARIO:
                    gameID = SMALLMARIO;
                    break;
                case DefSlotXmlMachineType.NINESQUARE:
                    gameID = NINESQUARE;
                    break;
                case DefSlotXmlMachineType.SHERLOCK:
                    gameID = SHERLOCK;
                    break;
                case DefSlotXmlMachineType.MATCH3:
                    gameID = MATCH3;
                    break;
                case DefSlotXmlMachineType.PACHISLOT:
                    gameID = PACHISLOT;
                    break;
                // Both classic machine types, 2 and 11, map to CLASSIC (14).
                case DefSlotXmlMachineType.CLASS:
                case DefSlotXmlMachineType.DIAMONDCLASS:
                    gameID = CLASSIC;
                    break;
                case DefSlotXmlMachineType.PAYLINEMAG:
                    gameID = PAYLINEMAG;
                    break;
                case DefSlotXmlMachineType.MATCH4:
                    gameID = MATCH4;
                    break;
                // VIDEO (1), MEDUSA (8) and any type not listed fall back to SLOT, so machine type
                // 1 returns 3.
                default:
                    gameID = SLOT;
                    break;
            }
        }
        return gameID;
    }
}

//機台XML的類型
class DefSlotXmlMachineType {
    /// <summary>
    /// Values come from the slot XML machine type. 10 and 12 to 14 have no name, and GetGameID
    /// treats any unnamed value as a plain slot.
    /// </summary>
    public const int VIDEO = 1;
    public const int CLASS = 2;
    public const int MARIO = 3;
    public const int NINESQUARE = 4;
    public const int MATCH3 = 5;
    public const int PACHISLOT = 6;
    public const int PAYLINEMAG = 7;
    public const int MEDUSA = 8;
    public const int MATCH4 = 9;
    public const int DIAMONDCLASS = 11;
    public const int SHERLOCK = 15;
}

class DefProcID {
    public const uint PROC_MAIN_LOBBY = 5;        //遊戲主選單
    public const uint PROC_LOBBY_SLOTS = 10;      //主選單
    public const uint PROC_GAME_SLOTS = 15;       //遊戲主體Loop
    public const uint PROC_TEACH_SLOTS = 23;      //遊戲教學
    public const uint PROC_SIMPLE_NEWCHAR = 31;   //只有性別選擇的建角
}

//九宮格滿版Bonus判定專用
class DefNineSquareSlotID {
    public const int NS_FRUIT = 33;
    public const int NS_MAHJONG = 45;
    public const int NS_XIYOUJI = 57;
    public const int NS_PILI = 59;
    public const int NS_LUCKYDINER = 67;
    public const int NS_SHERLOCK = 85;
    public const int NS_LOYKRATHONG = 97;
}

//特殊遊戲ＩＤ
class DefSpecialSlotID {
    public const int MEDUSA = 79;
    public const int POSEIDON = 82;
    public const int ITALIAN_CUISINE = 71;
	/// <summary>
	/// Same value, 84, as DefSpecialPaytableID.SP_FORTUNE.
	/// </summary>
	public const int FORTUNE = 84;//過年
}

//柏青哥用
class DefPachiSlotID {
    public const int XIYU = 64;//西遊記
    public const int PILI = 73;//霹靂迷情夜

}

class DefClassicSlotID {
    public const int CS_CLASSIC = 7;//Classic
    public const int CS_SANTACLASSIC = 75;//SantaClassic
    public const int CS_DIAMONDCLASSIC = 83;//DiamondClassic
}

class DefSpecialPaytableID {
    public const int SP_FIVEDRAGONS = 80;//五龍
	public const int SP_FORTUNE = 84;//過年
}

/*************刮刮樂的類型***********/
class DefScratchType {
    /// <summary>
    /// Scratch types run from 1 to 6 with no zero, so a zero value matches none of them.
    /// </summary>
    public const int MATCH_AND_WIN = 1;         //對獎2星
    public const int LUCKY_SYMBOL = 2;          //幸運符號3星
    public const int PAIRING = 3;               //成雙4星
    public const int TIC_TAC_TOE = 4;           //5星九宮格
    public const int LARGER_NUMBER_WINS = 5;    //十宮格
    public const int MULTIPLIER = 6;            //倍率十宮格
}
class DefInvestmentType {
    public const int MONEY_REBOUND_WEEK = 3;
    public const int MONEY_REBOUND_DAILY = 4;
}

/*************bonus的類型***********/
class DefBonusGameType {
    public const int Normal = 1;//一般
    public const int Simplify = 2;//簡化
}

/*************Scatter開獎的類型***********/
class DefScatterType {
    public const int ThreeScatterInLine = 1;            //行上三個Scatter
    public const int ThreeScatterInLineWithGame = 2;    //行上三個Scatter且連動其他遊戲
}

class DefItemType {
    public const int ItemTypeMoney = 1;    // 金幣
    public const int ItemTypeExp = 2;      //經驗值
}

/********* 全區公告系統通知Type ********/
class DefAllAreaNews
{
    public const UInt32 NEWS_ALLAREA_GAMEID_4_ALL_AREA = 0;                     //所有跑馬燈公告(不分遊戲，以播放區分)

    //公告類型，一個公告只會有一種類型，每個公告重複顯示次數為1
    /*************prewin***********/
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_BULLETIN = 1;
    /// <summary>
    /// Announcement types run from 1 to 20 without gaps, grouped by game, so new types go after 20
    /// to leave existing values unchanged.
    /// </summary>
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_COPPER_BIGWIN = 2;               //銅::BigWin
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SILVER_BIGWIN = 3;               //銀::BigWin
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_GOLD_JACKPOT = 4;                //金::JackPot
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_PLATIUM_MEGAWIN = 5;             //白金::MegaWin
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_NINESQUARE_OVERALL_BLUE7 = 6;    //雙線夥伴遊戲,全區跑馬燈公告::藍7
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_NINESQUARE_OVERALL_RED7 = 7;     //雙線夥伴遊戲,全區跑馬燈公告::紅7
    //樂透
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_RESULT = 8;      //開婎結果
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_WINNER = 9;      //得獎者
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LOTTERY_CD = 10;         //倒數公告
    //柏青哥
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_PACHISLOT_SUPER_BONUS = 11;      //西遊記 and 霹靂
    //Bingo
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_BINGO_JP = 12;           //Bingo JP
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_BINGO_WINNER = 13;       //Bingo Winner
    //刮刮樂
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_SPECIAL = 14;    //Scratch Special
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_FIRST = 15;      //Scratch 1st Place
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_SECOND = 16;     //Scratch 2nd Place
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_SCRATCH_HIDE = 17;       //Scratch hide
    //賽馬
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_HORSE_JP = 18;       //銅金銀JP
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_HORSE_BIGWIN = 19;   //Mega win
    //幸運箱
    public const UInt32 NEWS_ALLAREA_PLAYAREA4TYPE_LUCKY_BOX = 20;   //幸運箱
}

/********* 權重固定，方便Server判斷不同公告方式 ********/
class DefNewsWeight {
    public const UInt32 NEWS_WEIGHT_NONE = 0;       //意外權限，直接跳過
    public const UInt32 NEWS_WEIGHT_1 = 1;          //全區跑馬燈公告權限
    public const UInt32 NEWS_WEIGHT_2 = 2;          //遊戲區跑馬燈公告權限
    public const UInt32 NEWS_WEIGHT_3 = 3;          //對話框公告權限
    public const UInt32 NEWS_WEIGHT_4 = 4;          //對話框公告加跑馬燈公告權限

}

/********News Action********/
class DefNewsAction {
    public const int NEWS_ACT_NONE = 0;     //0:無效封包
    public const int NEWS_ACT_GET_ALL_NEWS = 1;     //1:取得公告
}


/********Shop Page Group********/
class DefShopPageGroup {
	/// <summary>
	/// Page groups run from 0 to 3, and SHOP_PAGE_GROUP_NUM is one past the last.
	/// </summary>
	public const int SHOP_PAGE_GROUP_PD = 0;     //PD sale
	public const int SHOP_PAGE_GROUP_ITEM = 1;      //道具

    public const int SHOP_PAGE_GROUP_FREE_GIFT = 2;      //免費禮物

    public const int SHOP_PAGE_GROUP_SLOTS_PLAYBET = 3;      //遊戲體驗券

    /// <summary>
    /// Must stay one above the highest group value, so a loop from 0 up to it covers every group.
    /// </summary>
    public const int SHOP_PAGE_GROUP_NUM = 4;       //用來視佈局組別的上限數值
}

class DefShopType {
	/// <summary>
	/// Shop types step by hundreds, and ITEM_TYPE_SYSTEM (301) sits just above the lucky bag value.
	/// </summary>
	public const int SHOP_TYPE_FUNCTION = 200;
	public const int SHOP_TYPE_LUCKY_BAG = 300;
	public const int ITEM_TYPE_SYSTEM = 301;
	public const int SHOP_TYPE_PD = 500;
	public const int SHOP_TYPE_FURNITURE = 600;
    public const int SHOP_TYPE_FREE_GIFT = 700;
    public const int SHOP_TYPE_SLOTS_PLAYBET = 800;
}
