using UnityEngine;

namespace Game.Gamble
{
	public static class GambleDefine
	{
		/// <summary>
		/// 單注數字相關
		/// </summary>
		public const int STAR_ALONE_RANGE_1 = 7;
		public const int STAR_ALONE_RANGE_2 = 8;
		public const int STAR_ALONE_RANGE_3 = 9;
		public const int STAR_ALONE_RANGE_4 = 10;
		public const int STAR_ALONE_RANGE_5 = 12;
		public const int STAR_ALONE_RANGE_6 = 15;
		public const int STAR_ALONE_RANGE_7 = 18;
		
		/// <summary>
		/// 雙注數字相關
		/// </summary>
		public const int STAR_DOUBLE_RANGE_1 = 14; 
		public const int STAR_DOUBLE_RANGE_2 = 16; 
		public const int STAR_DOUBLE_RANGE_3 = 17; 
		public const int STAR_DOUBLE_RANGE_4 = 19; 
		public const int STAR_DOUBLE_RANGE_5 = 23; 
		public const int STAR_DOUBLE_RANGE_6 = 29; 
		public const int STAR_DOUBLE_RANGE_7 = 36; 
		
		/// <summary>
		/// 星星數量相關
		/// </summary>
		public const string STAR_LEVEL_1 = "000000";
		public const string STAR_LEVEL_2 = "000001";
		public const string STAR_LEVEL_3 = "000011";
		public const string STAR_LEVEL_4 = "000111";
		public const string STAR_LEVEL_5 = "001111";
		public const string STAR_LEVEL_6 = "011111";
		public const string STAR_LEVEL_7 = "111111";
		

		// GameData

		/// <summary>
		/// 賭博最高次數
		/// </summary>
		public const int MAX_BET_QUNATITY = 10;

		// REWARD
		/// <summary>
		/// 完全結束領獎最大時間
		/// </summary>
		public const int REWARD_TIME_GAP_MAX = 3;

		/// <summary>
		/// 每一個racingmod所占用的位置 會乘上 racingmod 再相加
		/// </summary>
		public const ulong RACINGMOD_PLACE = 10000000000000000;

		/// <summary>
		/// 個別位置佔用參數
		/// </summary>
		public const ulong RANK_PLACE =  10000000000;
		
		/// <summary>
		/// 個別位置的相乘數值
		/// </summary>
		public const int ODD_ALONE_WIN_PLACE = 100000;
		
		/// <summary>
		/// 個別位置的相乘數值
		/// </summary>
		public const int ODD_DOUBLE_WIN_PLACE = 1;
		
		/// <summary>
		/// 上一次資料的馬匹的編號
		/// </summary>
		public const int RANK_NUM_PLACE = 100000;
		
		/// <summary>
		/// 每局彈著的歷史開獎數字
		/// </summary>
		public const int HISTORY_NUMBER = 7;
		
		/// <summary>
		/// 播報的日期訂位乘數
		/// </summary>
		public const int DAY_PLACE = 1000000;
		
		public const string SELF_ID_STRING = "用戶代碼：";
		
		public const string NICKNAME_STRING = "暱稱：";
		
		/// <summary>
		/// 每次改變籌碼內部的動作延遲時間
		/// </summary>
		public const float CHANGE_BIT_CD_TIME = 0.5f;
		
		/// <summary>
		/// 等待多少時間後show出升級的訊息
		/// </summary>
		public const float SHOW_LEVELUP_DELAY_TIME = 1.3f;

		/// <summary>
		/// 抽到大於 500 開始拿來計算獎金用
		/// </summary>
		public const int REWARD_BASE = 1000;

		/// <summary>
		/// rate
		/// </summary>
		public const int REWARD_RATE = 500;

		/// <summary>
		/// 馬的總數
		/// </summary>
		public const int MAX_HORSE_NUMBER = 6;
		/// <summary>
		/// 上帝馬號碼
		/// </summary>
		public const int GOD_HORSE_NUMBER = 7;

		/// <summary>
		/// 上帝馬往回走參數
		/// </summary>
		public const int GOD_HORSE_DIFFZ = 50;

		/// <summary>
		/// 上帝馬往回走參數後往前走的參數
		/// </summary>
		public const int GOD_HORSE_FINAL_DIFFZ = 70;

		/// <summary>
		/// jp image 條件
		/// </summary>
		public const int JP_TURN_SHOW_CONDITION = 5;

		/// <summary>
		/// fb連線自己頭貼的 數量
		/// </summary>
		public const int FB_PHOTO_NUMBER = 1;

		/// <summary>
		/// 用來跟fb連線下來的頭貼拼的default頭像數量
		/// </summary>
		public const int DEFAULT_PHOTO_NUMBER = 2;
				
		/// <summary>
		/// 一般分秒的等待時間
		/// </summary>
		public const long PHR_RED_WAIT_TIME_MAX = 5L;
		
		/// <summary>
		/// 等待牽引時間
		/// </summary>
		public const long WHR_RED_WAIT_TIME_MAX = 5L;
		
		
		/// <summary>
		/// 馬匹資料群的最大值
		/// </summary>
		public const int HORSE_ONE_GROUP_MAX = 20;
		
		/// <summary>
		/// Index 0 is empty, so valid entries start at 1.
		/// </summary>
		public static string[] GAMBLE_BG_NAME = {"","bg_world","Asia_TW","Asia_HK","Asia_KR","Asia_JP",
			"Europe_CA","Europe_UK","Europe_FR","Europe_US","bg_world"};

		public static string[] ADD_NAME = {"","W","K","K"};

		/// <summary>
		/// 開始擊破下注最低籌碼級數
		/// </summary>
		public const int MIN_STAKE_RATE_ALLOW_PLAY = 15;
		
		/// <summary>
		/// 最高的自動下注設置次數
		/// </summary>
		public const int MAX_AUTO_BET_QUANTITY = 999;

		/// <summary>
		/// 等待狀態
		/// </summary>
		public const int WAIT_STATE = 0;

		/// <summary>
		/// 賭博中的狀態
		/// </summary>
		public const int GAMBLE_STATE = 1;

		/// <summary>
		/// A賭博後等十秒再開始的狀態
		/// </summary>
		public const int WAIT_TEN_SEC_STATE = 2;

		/// <summary>
		/// 賽車狀態
		/// </summary>
		public const int RACING_STATE = 3;

		/// <summary>
		/// 結果出來後等待退場的狀態
		/// </summary>
		public const int RESULT_STATE = 4;

		/// <summary>
		/// 一萬定義
		/// </summary>
		public const int TNE_THOUSAND = 10000;

		/// <summary>
		/// 一千定義
		/// </summary>
		public const int ONE_THOUSAND = 1000;

		/// <summary>
		/// 籌碼5000
		/// </summary>
		public const int STAKE_VALUE_5000 = (5 * ONE_THOUSAND);
		/// <summary>
		/// Only the 5,000, 50,000, 100,000, 500,000, 1,000,000 and 3,000,000 values map to a stake
		/// level; the others are not reachable through SetBetState.
		/// </summary>
		public const int STAKE_VALUE_10000 = TNE_THOUSAND;
		public const int STAKE_VALUE_20000 = (2 * TNE_THOUSAND);
		public const int STAKE_VALUE_30000 = (3 * TNE_THOUSAND);
		public const int STAKE_VALUE_50000 = (5 * TNE_THOUSAND);
		public const int STAKE_VALUE_100000 = (10 * TNE_THOUSAND);
		public const int STAKE_VALUE_500000 = (50 * TNE_THOUSAND);
		public const int STAKE_VALUE_1000000 = (100 * TNE_THOUSAND);
		/// <summary>
		/// 300 x 10,000 = 3,000,000.
		/// </summary>
		public const int STAKE_VALUE_3000000 = (300 * TNE_THOUSAND);
		
		/// <summary>
		/// 水餃圖的組合方式
		/// </summary>
		public const string STAKE_NAME = "UImoney{0}{1}";

		/// <summary>
		/// Jackpot簡寫
		/// </summary>
		public const string JP_NAME = "jp_{0}k";



		/// <summary>
		/// 用來設定自動下注是否可以回傳server
		/// </summary>
		public const int AUTO_BET_ENABLE_FALSE = 0;

		/// <summary>
		/// 用來設定自動下注是否可以回傳server
		/// </summary>
		public const int AUTO_BET_ENABLE_TRUE = 1;
		
		/// <summary>
		/// 賭博呆多久回大廳+GM彩金
		/// </summary>
		public const int WHR_GAMBLE_STATE_KICK_TIME_MIN = 5;

		/// <summary>
		/// WHR中的排行榜activeIndex
		/// </summary>
		public const int WHR_GAMBLE_RANKING_INDEX = 3;
		
		/// <summary>
		/// 馬匹資訊Index
		/// </summary>
		public const int HORSE_INFO_INDEX = 0;
		

		/// <summary>
		/// 背景的COLOR數值
		/// </summary>
		public static Color COLOR_GRAY = new Color(0.5f, 0.5f, 0.5f, 1f);

		/// <summary>
		/// WHR中玩家停留太久時踢回大廳的秒數
		/// </summary>
		public const long WHR_STOP_TOO_LONG_KICK_TIME = 30;

		public const int HORSE_LV_SIZE = 15;
	}
}
