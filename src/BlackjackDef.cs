/*
 * Shared numbers for the blackjack table: seat layout, card pile tags, draw plane depths,
 * animation durations, buy-in kinds and hand result codes. Blackjack code elsewhere reads these as
 * fixed values.
 */
using UnityEngine;

internal class BlackjackDef
{
	//实践常量定义;
	public const float cardShiftTime  = 0.5f;
	
	public const string DEAL_STYLE_MOVETO = "bj_deal_style_moveto";
	public const string DEAL_STYLE_FADE_IN = "bj_deal_style_fade_in";
	public const string DEAL_STYLE_MOVETO_TURN = "bj_deal_style_moveto_turn";
	
	public const int GAME_MODE_NONE							    = 0;
	
	public const int GAME_MODE_WAIT_JOIN						= 2;

	/// <summary>
	/// Six seats in all: indices 0 to 4 are players and BankerSeatID 5 is the dealer, so SeatNum is
	/// UserSeatNum plus one.
	/// </summary>
	public const int SeatNum									= 6;
	
	public const int BankerSeatID								= 5;
	
	public const int UserSeatNum								= 5;
	
	public const int HideCardID									= 1;	//庄家底牌ID默认为1;
	
	public const int PileNum									= 2;	//座位上每类牌(庄/闲/对子/对王)的叠数目;
	
	public const int CardDecNum									= 4;	//花色数目;
	
	public const int HandCardNum								= 19;	//一副手牌的数量作为DataModel里预分配的空间;
	
	//Pile的Tag定义;
	public const int PILE_TAG_ID_SEAT_ZERO						= 0;
	public const int PILE_TAG_ID_SEAT_ONE						= 1;
	public const int PILE_TAG_ID_SEAT_TWO						= 2;
	public const int PILE_TAG_ID_BET_BOX						= 4;
	public const int PILE_TAG_ID_INSURE							= 5;
	public const int PILE_TAG_ID_ANYPAIR						= 6;
	
	public const int MAX_TAG_PILE_NUM							= 7;	//最大的牌堆拥有的牌堆数量;

	// 桌面上物体所在平面定义;
	public const uint PLANE_GAME_SCENE							= 10;
    public const uint PLANE_GAME_TABLE							= 20;
	public const uint PLANE_BET_HERE_SIGN						= 25;
    public const uint PLANE_GAME_BET_LIMIT						= 50;

    public const uint PLANE_SCORE_BOARD							= 1;
    public const uint PLANE_CARD								= 10;
    public const uint INFO_PLANE								= 20;
    public const uint PLANE_GAME_BET							= 1000;
    public const uint PLANE_GAME_BET_INFO						= 1700;
    public const uint PLANE_GAME_HINT_SIT_DOWN					= 2000;
	
	public const int TRY_SITDOWN_BUYIN							= 1000;
	
	// 各类动画的时间定义;
	public const float ANI_TIME_BET_LOSE						= 0.9f;
	public const float ANI_TIME_BET_WIN							= 0.6f;
	public const float ANI_TIME_BET_PUSH						= 0.8f;
	public const float ANI_TIME_BET_ADD							= 0.1f;
	public const float ANI_TIME_BET_MOVE						= 0.1f;
	public const float ANI_TIME_BET_DOUBLE						= 0.3f;
	public const float ANI_TIME_BET_SPLIT						= 0.2f;
	public const float ANI_TIME_MI_CARD							= 0.3f;
	public const float ANI_TIME_MI_CARD_HOLD					= 1.0f;
	public const float ANI_TIME_SHOW_CARD						= 0.3f;
	public const float ANI_TIME_DEAL_CARD						= 0.5f;
	public const float ANI_TIME_REMOVE_CARD						= 0.4f;
	
	//下注类型;
	public  const int  BUY_IN_TYPE_NONE							= 0;		//没有下注;
	public  const int  BUY_IN_TYPE_SIT_DOWN						= 1;
	public  const int  BUY_IN_TYPE_CHIP_NOT_ENOUGH				= 2; 		//筹码不足;
	public  const int  BUY_IN_TYPE_BET							= 3;		//下注;
	public  const int  BUY_IN_TYPE_ANYPAIR						= 4;		//对子注
	public  const int  BUY_IN_TYPE_SPLIT						= 5;		//分牌注
	public  const int  BUY_IN_TYPE_DOUBLE						= 6;		//加倍注
	public  const int  BUY_IN_TYPE_INSURE						= 7;		//保险注
	public  const int  BUY_IN_TYPE_REBET						= 8;		//续压
	
	// 官方手牌Info;
	public const int BJ_INFO_NONE								= 0;
	public const int BJ_INFO_BLACKJACK							= 1;    // 21
	public const int BJ_INFO_WIN								= 2;
	public const int BJ_INFO_BUST								= 3;
	public const int BJ_INFO_LOSE								= 4;
	public const int BJ_INFO_SURRENDER							= 5;
	public const int BJ_INFO_PUSH								= 6;
	public const int BJ_INFO_INSURANCE							= 7;

	public const int MAX_BJ_INFO_NUM							= 8;

	public const uint MAX_BET_NUM								= 4;
}
