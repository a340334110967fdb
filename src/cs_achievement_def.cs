/*
 * Holds the numeric achievement category codes and maps them to display string ids and parent
 * codes. The codes fall into three bands: small base categories (0 for all, then 1 to 13), themed
 * categories from 6001 upward, and scratch categories above 9000. getMainTypeName and
 * getParentMainType each branch on those bands. ACHI_UI_DISPLAY_ORDER is a shared, mutable static
 * list giving the order in which categories are laid out in the achievement UI, so a change made
 * through it is seen by every later reader. That list includes 6 (the slots code) but not 0, and
 * it does not follow numeric order.
 */
using UnityEngine;

public class cs_achievement_def
{
	/// <summary>
	/// 附主業類別常數定義
	/// </summary>
	public const int ACHI_MAIN_TYPE_ALL							= 0;
	/// <summary>
	/// The base codes are not contiguous (1, 2, 4, 6, 7, 10 to 13), so stepping through a numeric
	/// range would hit unused values such as 3 or 5; ACHI_UI_DISPLAY_ORDER lists the codes actually
	/// laid out in the UI.
	/// </summary>
	public const int ACHI_MAIN_TYPE_CASINO						= 1;
	public const int ACHI_MAIN_TYPE_BLACKJACK         	 		= 2;
	public const int ACHI_MAIN_TYPE_ROULETTE          	 		= 4;
	public const int ACHI_MAIN_TYPE_SLOTS             	 		= 6;
	public const int ACHI_MAIN_TYPE_SCORE              			= 7;
	public const int ACHI_MAIN_TYPE_VIDEOPOKER        	 		= 10; 
	/// <summary>
	/// Bingo (11) and horse (12) have their own string ids, 255 and 256. In ACHI_UI_DISPLAY_ORDER,
	/// horse is placed after the scratch codes rather than with the other base codes.
	/// </summary>
	public const int ACHI_MAIN_TYPE_BINGO              			= 11;
	public const int ACHI_MAIN_TYPE_HORSE              			= 12;
	/// <summary>
	/// Scratch common (13) has its own fixed string id in getMainTypeName, while the individual
	/// scratch themes below use their own codes as string ids.
	/// </summary>
	public const int ACHI_MAIN_TYPE_SCRATCH_COMMON     			= 13;
//---WEST分類	(6005)--------															//		
	public const int ACHI_MAIN_TYPE_WEST                 		= 6005;			
//---fruit分類	(6001)--------															//
	public const int ACHI_MAIN_TYPE_FRUIT             			= 6001;			
//---CAR分類		(6006)--------															//
	public const int ACHI_MAIN_TYPE_CAR                  		= 6006;			
//---ocean分類	(6002)--------															//
	public const int ACHI_MAIN_TYPE_OCEAN        				= 6002;			
//---EGYPT分類	(6003)--------															//
	public const int ACHI_MAIN_TYPE_EGYPT        				= 6003;			
//---PIRATE分類	(6004)--------															//
	public const int ACHI_MAIN_TYPE_PIRATE    	  				= 6004;			
//---classic3	(6007)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_CLASSIC3    				= 6007;			
//---Aztec		(6008)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_AZTEC    					= 6008;			
//---Xmas		(6009)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_XMAS    					= 6009;			
//---CROWN_TRAIN	(6010)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_CROWN_TRAIN					= 6010;			
//---CH_NEW_YEAR	(6011)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_CH_NEW_YEAR					= 6011;			
//---Fairy		(6012)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_FAIRY						= 6012;			
//---Doggie_Party(6013)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_DOGGIE_PARRY				= 6013;			
//---Mafia		(6014)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MAFIA						= 6014;			
//---Haunted_House(6015)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_HAUNTED_HOUSE				= 6015;			
//---myth		(6016)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MYTH						= 6016;			
//---ZOO			(6017)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_ZOO							= 6017;			
//---BAKERY		(6018)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_BAKERY						= 6018;			
//---SUMR_BEACH	(6019)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SUMR_BEACH					= 6019;			
//---CIRCUS		(6020)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_CIRCUS						= 6020;			
//---LUCK_BAR	(6021)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_LUCK_BAR					= 6021;			
//---AIRPORT		(6022)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_AIRPORT						= 6022;			
//---Halloween	(6023)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_HALLOWEEN					= 6023;			
//---DINOSAUR	(6024)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_DINOSAUR					= 6024;			
// ---XMAS_REST 	(6025)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_XMAS_REST					= 6025;			
// ---NIGHT_CLUB	(6026)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_NIGHT_CLUB					= 6026;			
// ---LUXURY_CASINO	(6027)--------														//---ＧＰ補
	public const int ACHI_MAIN_TYPE_LUXURY_CASINO				= 6027;			
// ---Valentine	(6028)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_VALENTINE					= 6028;			
// ---NINJA		(6029)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_NINJA						= 6029;			
// ---ALADDIN	(6030)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_ALADDIN						= 6030;			
// ---BASEBALL	(6031)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_BASEBALL					= 6031;			
// ---SNOW_WHITE	(6032)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SNOW_WHITE					= 6032;			
// ---NINESQUARE	(6033)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_NINESQUARE					= 6033;			
// ---CATS_PARTY 	(6034)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_CATS_PARTY					= 6034;			
// ---SOCCER	 	(6035)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SOCCER						= 6035;			
// ---ROCK_BAND  	(6036)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_ROCK_BAND					= 6036;			
// ---JAPAN_FESTIVAL(6037)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_JAPAN_FESTIVAL				= 6037;			
// ---WONDER_LAND 	(6038)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_WONDER_LAND					= 6038;			
// ---OKTOBERFEST 	(6039)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_OKTOBERFEST					= 6039;			
// ---ALIENS	 	(6040)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_ALIENS						= 6040;			
// ---POLARAVG	 	(6041)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_POLARAVG					= 6041;			
// ---SUPER_BOWL 	(6042)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SUPER_BOWL					= 6042;			
// ---LUCKY_GREEN 	(6043)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_LUCKY_GREEN					= 6043;			
// ---ZOMBIE	 		(6044)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_ZOMBIE						= 6044;			
// ---MAHJONG	 	(6045)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MAHJONG						= 6045;			
// ---SPRITE_WARS 	(6046)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SPRITE_WARS					= 6046;			
// ---FILMAWARDS 	(6047)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_FILMAWARDS					= 6047;			
// ---LITTLE_PIGS 	(6048)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_LITTLE_PIGS					= 6048;			
// ---DRAGON_BOAT 	(6049)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_DRAGON_BOAT					= 6049;			
// ---DRAGONLAYERS 	(6050)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_DRAGONLAYERS				= 6050;			
// ---THE_BEANSTALK 	(6051)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_THE_BEANSTALK				= 6051;			
// ---HORSE_RACING 	(6052)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_HORSE_RACING				= 6052;			
// ---MONKEYPARTY   	(6053)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_TARZAN						= 6053;			
// ---MOON_FESTIVAL 	(6054)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MOON_FESTIVAL				= 6054;			
// ---THANKSGIVING  	(6055)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_THANKSGIVING				= 6055;			
// ---THE_PHANTOM   	(6056)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_THE_PHANTOM					= 6056;			
// ---THE_Westward_Journey (6057)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_THE_XIYOUJI					= 6057;			
// ---PREHISTORIC   		(6058)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_PREHISTORIC					= 6058;			
// ---THE_PILI     		(6059)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_THE_PILI					= 6059;			
// ---Momotaro    		(6060)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MOMOTARO					= 6060;			
// ---Happy_Easter  	(6061)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_HAPPY_EASTER				= 6061;			
// ---Mary's_Visit		(6062)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MARYS_VISIT					= 6062;			
// ---Candy_Land/Candy_play  	(6063)--------													//---ＧＰ補
	public const int ACHI_MAIN_TYPE_CANDYLAND					= 6063;			
// ---Pachinko&slot_the_Fight_of Westward_Journey (6064)--------									//---ＧＰ補
	public const int ACHI_MAIN_TYPE_PACHISLOT_XIYUFIGHT			= 6064;			
// ---Basketball  	(6065)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_BASKETBALL					= 6065;			
// ---Fantasia  		(6066)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_FANTASIA					= 6066;			
// ---LUCKYDINER  	(6067)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_LUCKYDINER					= 6067;			
// ---KAITENSUSHI  	(6068)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_KAITENSUSHI					= 6068;			
// ---SPACEWARS  	(6069)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SPACEWARS					= 6069;	
// ---HAPPYGYM   	(6070)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_HAPPYGYM					= 6070;	
// ---ITALIAN_CUISINE (6071)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_ITALIAN_CUISINE				= 6071;	
// ---MARIO2        	(6072)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MARIO2						= 6072;	
// ---MAGICMIRROR   	(6073)--------														//---ＧＰ補
	public const int ACHI_MAIN_TYPE_PACHISLOT_PILI				= 6073;	
// ---AROUNDWORLD 	 	(6074)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_AROUNDWORLD					= 6074;	
// ---SANTACLASSIC 	 	(6075)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SANTACLASSIC				= 6075;	
// ---JINPINGMEI 	 	(6076)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_JINPINGMEI					= 6076;	
// ---QUEEN 	 			(6077)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_QUEEN						= 6077;	
// ---MATCH4 	 		(6078)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MATCH4						= 6078;	
// ---MEDUSA 	 		(6079)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_MEDUSA						= 6079;	
// ---FIVEDRAGONS 	 		(6080)--------														//---ＧＰ補
	public const int ACHI_MAIN_TYPE_FIVEDRAGONS					= 6080;
// ---BABYLON 	 			(6081)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_BABYLON						= 6081;	
// ---POSEIDON	 			(6082)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_POSEIDON					= 6082;	
// ---DIAMONDCLASSIC	 	(6083)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_DIAMONDCLASSIC				= 6083;	
// ---FORTUNE	 			(6084)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_FORTUNE						= 6084;	
// ---SHERLOCKS	 		(6085)--------															//---ＧＰ補
	public const int ACHI_MAIN_TYPE_SHERLOCKS					= 6085;	
//---loykrathong to fortune	(6097)---														//---ＧＰ補
	public const int ACHI_MAIN_TYPE_LOYKRATHONG					= 6097;	


//---以上均是主業類別	--------------------------------------------------------------------//
//---以下是 scratch 副業類別 ----------------------------------------------------------------//
	public const int ACHI_MAIN_TYPE_SCRATCH_CHINESE_NEWYEAR		= 9552;
	/// <summary>
	/// The scratch codes run 9552 to 9555 and 9563 to 9566, leaving 9556 to 9562 unassigned.
	/// Because they are above 9000, getParentMainType returns them unchanged.
	/// </summary>
	public const int ACHI_MAIN_TYPE_SCRATCH_ROCK_PAPER_SCISSORS	= 9553;
	public const int ACHI_MAIN_TYPE_SCRATCH_LANTERN_FESTIVAL	= 9554;
	public const int ACHI_MAIN_TYPE_SCRATCH_FOOD_CHAIN			= 9555;
	public const int ACHI_MAIN_TYPE_SCRATCH_DRAGON_BOAT_FESTIVAL= 9563;
	/// <summary>
	/// Scratch mahjong (9564) comes after scratch moon festival (9565) in ACHI_UI_DISPLAY_ORDER, so
	/// display order here does not follow the numbering.
	/// </summary>
	public const int ACHI_MAIN_TYPE_SCRATCH_MAHJONG				= 9564;
	public const int ACHI_MAIN_TYPE_SCRATCH_MOON_FESTIVAL		= 9565;
	public const int ACHI_MAIN_TYPE_SCRATCH_MAZU				= 9566;
	
	
	/// <summary>
	/// 取得主業類別名稱
	/// </summary>
	public static string getMainTypeName( int mainType )
	{
		// Stays 0 for any code that no case or range below matches, including ACHI_MAIN_TYPE_ALL,
		// so the lookup then asks the string table for id 0.
		int str_id = 0;
		// Every case label is one of the constants above, so two constants with the same value
		// would be a compile error here; this keeps each code mapped to at most one branch.
		switch( mainType )
		{
		// Base codes map to hand-picked string ids that do not follow code order; for example,
		// slots (6) uses 253 while score (7) uses 251.
		case ACHI_MAIN_TYPE_CASINO:			str_id = 246;	break;
		case ACHI_MAIN_TYPE_BLACKJACK:		str_id = 247;	break;
		case ACHI_MAIN_TYPE_ROULETTE:		str_id = 249;	break;
		case ACHI_MAIN_TYPE_SLOTS:			str_id = 253;	break;
		case ACHI_MAIN_TYPE_SCORE:			str_id = 251;	break;
		case ACHI_MAIN_TYPE_VIDEOPOKER:		str_id = 254;	break;
		case ACHI_MAIN_TYPE_BINGO:			str_id = 255;	break;
		case ACHI_MAIN_TYPE_HORSE:			str_id = 256;	break;
		case ACHI_MAIN_TYPE_SCRATCH_COMMON:	str_id = 9551;	break;
		// 6097 lies outside the 6001 to 6085 range handled in default, so it needs an explicit
		// case; its value 4097 matches the same minus-2000 rule.
		case ACHI_MAIN_TYPE_LOYKRATHONG:	str_id = 4097;	break;
		// The scratch themes share one branch in which the string id is the category code itself,
		// e.g. 9554 looks up string 9554.
		case ACHI_MAIN_TYPE_SCRATCH_CHINESE_NEWYEAR:
		case ACHI_MAIN_TYPE_SCRATCH_ROCK_PAPER_SCISSORS:
		case ACHI_MAIN_TYPE_SCRATCH_LANTERN_FESTIVAL:
		case ACHI_MAIN_TYPE_SCRATCH_FOOD_CHAIN:
		case ACHI_MAIN_TYPE_SCRATCH_DRAGON_BOAT_FESTIVAL:
		case ACHI_MAIN_TYPE_SCRATCH_MAHJONG:
		case ACHI_MAIN_TYPE_SCRATCH_MOON_FESTIVAL:
		case ACHI_MAIN_TYPE_SCRATCH_MAZU:
			// Adding a new scratch code means adding both a case label here and a string table
			// entry keyed by that code.
			str_id = mainType;
			break;
		// Only codes 6001 to 6085 are shifted down by 2000, e.g. 6020 gives string 4020. A code
		// such as 6090 or 5000 fails the range check and keeps str_id 0.
		default:
			// 6001 ~ 6085 主題對應字串 4001 ~ 4085
			if( mainType >= ACHI_MAIN_TYPE_FRUIT && mainType <= ACHI_MAIN_TYPE_SHERLOCKS )
				str_id = mainType - 2000;
			// After the range check, str_id is either the shifted value or still 0; there is no
			// separate path for unknown codes.
			break;
		}
		// The returned text depends entirely on the string table in cs_xml_data; this method adds
		// nothing of its own for id 0.
		return cs_xml_data.getInstance.getStr( str_id );
	}
	
	/// <summary>
	/// Maps a code to a parent code by shifting everything from 99 to 9000 down by 2000, leaving
	/// base and scratch codes as they are.
	/// </summary>
	public static int getParentMainType( int mainType )
	{
		// Both comparisons are strict, so 99 and 9000 themselves are shifted. For example, 13 and
		// 9552 come back unchanged, while 6005 returns 4005 and 6097 returns 4097, the same
		// numbers getMainTypeName uses as string ids for those themes.
		if( mainType < 99 || mainType > 9000 )
			return mainType;
		
		// Unlike getMainTypeName, this shift applies to every code in the band, not only the
		// defined constants, so an unassigned code such as 6090 becomes 4090.
		return mainType - 2000;
	}
	
	
	/// <summary>
	/// achievement 顯示版配的順序
	/// </summary>
	/// <value>The ahc ui to display order.</value>
	public static System.Collections.Generic.List<int> ACHI_UI_DISPLAY_ORDER = 
		new System.Collections.Generic.List<int>() { 
			1,7,
			2,4,
			10,
			11,
			13,
			// SCRATCH分類
			9552,
			9553,
			9554,
			9555,
			//ＧＰ補　新增第三期
			9563,
			9565,
			9564,
			9566,		

			12,
			6,6005,6001,6006,6002,6003,6004,
			//ＧＰ補　新增第二期
			6007,6008,6009,6010,6011,6012,6013,6014,
			//ＧＰ補　新增第三期
			6015,6016,6017,6018,6019,6020,6021,6022,
			//ＧＰ補　新增第四期
			6023,6024,6025,

			//ＧＰ補　新增第６期  改變順序
			6026,6027,6028,6029,6030,6031,6032,
			6034,6035,6036,6037,6038,6039,6033,
			6040,
			6041,

			//ＧＰ補　新增第７期
            6042,
            6043,
            6045,
			//ＧＰ補　新增第８期
			6044,6046,6047,6048,6049,6050,6051,6052,
			//ＧＰ補　新增第９期
			6054,6053,6055,6056,6059,6058,6060,6061,6062,6065,6064,6063,6073,6057,
			//ＧＰ補　新增第１０期
			6072,6067,6075,6076,6074,6068,6066,
			//ＧＰ補　新增第１１期
			6077,6078,
            6079,
            6069,6070,
			//ＧＰ補　新增第１２期
			6080,
			6081,
			6082,
			6083,
			6084,
			6071,
			6085,
			//ＧＰ补		Hong Kong projct
			
			6097
		};
};
