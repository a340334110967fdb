/*
 * Roulette constants for a table with the numbers 0 to 36 plus 00: seat and bet-button counts,
 * buy-in kinds, server states, bet types, request and action codes, and results. The three static
 * helpers convert between a bet area ID and a pair of bet type and parameter, using the tables in
 * DefRouletteArea. RT_AREAID packs a pair into an ID, RT_AREATYPE recovers the type, and
 * RT_AREAPARAM recovers the parameter. Each helper falls back to 0 on out-of-range input.
 */
using UnityEngine;



internal class DefRoulette
{
	public const uint MAX_BET_NUM		= 4;//遊戲畫面下方顯示有幾個按鈕
	public const uint MAX_SEAT_NUM 		= 6;			//可坐下的玩家數量
	// Seat roots of the roulette scene, one per seat.
	public const int MAX_PLAYER_OF_PLAYER_UNIT = RT_MAX_SEAT_NUM;
	public const int RT_MAX_RECORD_RESULT_NUM = 10;		// 過去有超過 N 局的結果就自動砍掉
	public const int RT_REMOVE_RECORD_NUM = 1;			// 有超過EVELETORECORD就刪掉幾個，至少刪一個

	public const uint BUY_IN_TYPE_NONE = 0;
	public const uint BUY_IN_TYPE_SIT_DOWN = 1;
	public const uint BUY_IN_TYPE_BET = 2;
	public const uint BUY_IN_TYPE_REBET = 3;


    #region server state

    /// <summary>
    /// MAX_PLAYER_OF_PLAYER_UNIT above can use this const before its declaration, so the two stay
    /// equal at 6. MAX_SEAT_NUM is a separate uint 6 that does not follow this value.
    /// </summary>
    public const int RT_MAX_SEAT_NUM = 6;
    public const int RT_MAX_BET_PLACE_NUM = 6;
	public const int RT_PLACE_VIEWER = 6;		//玩家限制條件-旁觀者
	public const int RT_PLACE_BANKER = 7;		//玩家限制條件-莊家
	/// <summary>
	/// The viewer and banker codes, 6 and 7, sit just past the 0 to 5 span that RT_MAX_SEAT_NUM
	/// covers. RT_PLACE_MAX is one past the largest code, and RT_PLACE_FAILED at -1 matches none of
	/// them.
	/// </summary>
	public const int RT_PLACE_MAX = 8;
	public const int RT_PLACE_FAILED = -1;

    public const int RT_SERVER_STATE_INIT = 0;
    public const int RT_SERVER_STATE_IDLE = 1;
    public const int RT_SERVER_STATE_WAIT = 2;
    public const int RT_SERVER_STATE_SPIN = 3;
    public const int RT_SERVER_STATE_RESULT = 4;
    public const int RT_SERVER_STATE_CLEANUP = 5;

    #endregion


    #region bet type

	/// <summary>
	/// BET_TYPE values 0 to 19 index DefRouletteArea.nParamNum and nTypeBegin, which list the types
	/// in this same order. A new type needs a matching entry in both arrays and a larger
	/// BET_TYPE_NUM.
	/// </summary>
	public const uint BET_TYPE_NONE = 0;
	public const uint BET_TYPE_STRAIGHT_UP_0 = 1;
	public const uint BET_TYPE_STRAIGHT_UP_00 = 2;
	public const uint BET_TYPE_STRAIGHT_UP = 3;
	public const uint BET_TYPE_SPLIT_ROW_00 = 4;
	public const uint BET_TYPE_SPLIT_ROW = 5;
	public const uint BET_TYPE_SPLIT_COLUMN = 6;
	public const uint BET_TYPE_BASKET = 7;
	public const uint BET_TYPE_STREET = 8;
	public const uint BET_TYPE_CORNER = 9;
	public const uint BET_TYPE_LINE = 10;
	public const uint BET_TYPE_TOP_LINE = 11;
	public const uint BET_TYPE_COLUMN = 12;
	public const uint BET_TYPE_DOZEN = 13;
	public const uint BET_TYPE_ODD = 14;
	public const uint BET_TYPE_EVEN = 15;
	public const uint BET_TYPE_RED = 16;
	public const uint BET_TYPE_BLACK = 17;
	public const uint BET_TYPE_1_TO_18 = 18;
	public const uint BET_TYPE_19_TO_36 = 19;
    public const uint BET_TYPE_NUM = 20;

	public const uint BET_PARAM_DEFAULT = 0;

    #endregion


    #region request

    public const uint RT_REQ_TYPE_NONE 			= 0;
	public const uint RT_REQ_TYPE_UPDATE_PLACE	= 1;
	public const uint RT_REQ_TYPE_UPDATE_SEAT_INFO = 2;
	public const uint RT_REQ_TYPE_FINISH_BET = 3;
	public const uint RT_REQ_TYPE_SPIN = 4;
	public const uint RT_REQ_TYPE_CLEANUP = 5;
	public const uint RT_REQ_TYPE_CLEAR_BET = 6;
	public const uint RT_REQ_TYPE_USER_LEAVE = 7;
	public const uint RT_REQ_TYPE_UPDATE_BET_CLOCK = 8;
	public const uint RT_REQ_TYPE_ENABLE_BET_CLOCK = 9;
	public const uint RT_REQ_TYPE_RESET_BET_CLOCK = 10;
	public const uint RT_REQ_TYPE_RESET_ONE_BET_CLOCK = 11;
    public const uint RT_MAX_REQ_NUM = 12;
    public const int RT_ACT_TYPE_NONE				= 0;
	public const int RT_ACT_TYPE_CLEAR_BET			= 1;
	public const int RT_ACT_TYPE_FINISH_BET			= 2;
	public const int RT_ACT_TYPE_FINISH_SPIN		= 3;
	public const int RT_ACT_TYPE_FINISH_INIT		= 4;
	public const int RT_ACT_TYPE_FINISH_SHOW_RESULT = 5;
	public const int RT_ACT_TYPE_FINISH_CLEANUP 	= 6;
	public const int RT_ACT_TYPE_SIT_DOWN			= 7;
	public const int RT_ACT_TYPE_STAND_UP			= 8;
	public const int RT_ACT_TYPE_REBET				= 9;
	public const int RT_ACT_TYPE_BUY_IN_AND_SIT_DOWN= 10;
    public const uint RT_ACT_TYPE_GM_SET_RESULT     = 11;
    public const uint RT_ACT_TYPE_GM_BET_ALL        = 12;
    public const uint RT_ACT_TYPE_PAY               = 13;
    public const uint RT_MAX_ACTION_NUM = 14;

    #endregion


    #region result

    public const int RT_RESULT_NONE = -1;
	public const int RT_RESULT_0	= 0;
	public const int RT_RESULT_1	= 1;	
	public const int RT_RESULT_2	= 2;	
	public const int RT_RESULT_3	= 3;	
	public const int RT_RESULT_4	= 4;	
	public const int RT_RESULT_5	= 5;	
	public const int RT_RESULT_6	= 6;	
	public const int RT_RESULT_7	= 7;	
	public const int RT_RESULT_8	= 8;	
	public const int RT_RESULT_9	= 9;	
	public const int RT_RESULT_10	= 10;	
	public const int RT_RESULT_11	= 11;	
	public const int RT_RESULT_12	= 12;	
	public const int RT_RESULT_13	= 13;	
	public const int RT_RESULT_14	= 14;	
	public const int RT_RESULT_15	= 15;	
	public const int RT_RESULT_16	= 16;	
	public const int RT_RESULT_17	= 17;	
	public const int RT_RESULT_18	= 18;	
	public const int RT_RESULT_19	= 19;	
	public const int RT_RESULT_20	= 20;	
	public const int RT_RESULT_21	= 21;	
	public const int RT_RESULT_22	= 22;	
	public const int RT_RESULT_23	= 23;	
	public const int RT_RESULT_24	= 24;	
	public const int RT_RESULT_25	= 25;	
	public const int RT_RESULT_26	= 26;	
	public const int RT_RESULT_27	= 27;	
	public const int RT_RESULT_28	= 28;	
	public const int RT_RESULT_29	= 29;	
	public const int RT_RESULT_30	= 30;	
	public const int RT_RESULT_31	= 31;	
	public const int RT_RESULT_32	= 32;	
	public const int RT_RESULT_33	= 33;	
	public const int RT_RESULT_34	= 34;	
	public const int RT_RESULT_35	= 35;	
	public const int RT_RESULT_36	= 36;	
	public const int RT_RESULT_00	= 37;	
	/// <summary>
	/// Results 0 to 36 take their own number and 00 takes 37, which gives 38 results.
	/// RT_RESULT_NONE at -1 lies outside that range.
	/// </summary>
	public const int RT_RESULT_NUM	= 38;

    #endregion



    /// <summary>
    /// Both range checks must pass, or the result is 0, the same ID that RT_AREAID(0, 0) returns.
    /// For example, type 3 with param 5 passes 5 &lt; nParamNum[3] = 36 and returns nTypeBegin[3] +
    /// 5 = 3 + 5 = 8.
    /// </summary>
    public static uint RT_AREAID( int nType, int nParam )
	{
		if( nType >= 0 && nType < BET_TYPE_NUM )
		{
			int nMaxParamNum = DefRouletteArea.nParamNum[nType];

			if( nParam >= 0 && nParam < nMaxParamNum )
			{
				return (uint)( DefRouletteArea.nTypeBegin[nType] + nParam );
			}
		}

		return 0;
	}

	public static int RT_AREATYPE( int nAreaID )
	{
		if( nAreaID >= DefRouletteArea.RT_AREAID_NUM )
			return 0;

		// Scans the begins from the highest type index, 19, downward and takes the first one not
		// above the ID, which is right only because nTypeBegin rises strictly. For ID 8, begins
		// 157 down to 39 are too high and nTypeBegin[3] = 3 is not, so the type is 3. An ID of 0
		// or below matches nothing and falls through to return 0.
		for( int i=RT_RESULT_19 ; i>0 ; --i )
		{
			if( nAreaID >= DefRouletteArea.nTypeBegin[i] )
			{
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Reverses RT_AREAID by subtracting the type's first ID, so ID 8 gives type 3 and param 8 - 3
	/// = 5. Type 0 keeps the param at 0; this covers ID 0, IDs of 158 and up, and uint values above
	/// int.MaxValue, which turn negative in an unchecked cast.
	/// </summary>
	public static int RT_AREAPARAM( uint nAreaID )
	{
		int nType = RT_AREATYPE((int)nAreaID);
		int nParam = 0;

		if( nType != 0 )
		{
			nParam = (int)( (int)nAreaID - DefRouletteArea.nTypeBegin[nType] );
		}

		return nParam;
	}

	/// <summary>
	/// Coin effects of a win, as the other prize managers number them: -1 none, then copper, silver,
	/// gold and diamond.
	/// </summary>
	public enum COIN_TYPE
	{
		NONE = -1,
		COPPER = 0,
		SILVER = 1,
		GOLD = 2,
		DIAMONG = 3,
	}
}
