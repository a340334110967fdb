/*
 * Lays out every roulette bet area on one gap-free ID line. Each bet kind has a BEGIN, a NUM count
 * and an END, and each BEGIN is the previous END plus 1, so IDs run from 0 to 157. nParamNum and
 * nTypeBegin copy the counts and begins into arrays indexed by DefRoulette's BET_TYPE values, and
 * the roulette area helpers read them.
 */
using UnityEngine;
using System.Collections.Generic;


internal class DefRouletteArea
{
	public const int RT_NONE_BEGIN				= 0;
	public const int RT_NONE_NUM				= 1;
	public const int RT_NONE_END				= RT_NONE_BEGIN + RT_NONE_NUM - 1;

	public const int RT_STRAIGHT_UP_0_BEGIN		= 1;
	public const int RT_STRAIGHT_UP_0_NUM		= 1;
	public const int RT_STRAIGHT_UP_0_END		= RT_STRAIGHT_UP_0_BEGIN + RT_STRAIGHT_UP_0_NUM - 1;

	public const int RT_STRAIGHT_UP_00_BEGIN	= RT_STRAIGHT_UP_0_END + 1;
	public const int RT_STRAIGHT_UP_00_NUM		= 1;
	public const int RT_STRAIGHT_UP_00_END		= RT_STRAIGHT_UP_00_BEGIN + RT_STRAIGHT_UP_00_NUM - 1;

	/// <summary>
	/// Straight-up numbers take IDs 3 to 38 (3 + 36 - 1). Changing any NUM shifts the BEGIN and END
	/// of every later block, and with them every later area ID.
	/// </summary>
	public const int RT_STRAIGHT_UP_BEGIN		= RT_STRAIGHT_UP_00_END + 1;
	public const int RT_STRAIGHT_UP_NUM			= 36;
	public const int RT_STRAIGHT_UP_END			= RT_STRAIGHT_UP_BEGIN + RT_STRAIGHT_UP_NUM - 1;

	public const int RT_SPLIT_ROW_00_BEGIN		= RT_STRAIGHT_UP_END + 1;
	public const int RT_SPLIT_ROW_00_NUM		= 1;
	public const int RT_SPLIT_ROW_00_END		= RT_SPLIT_ROW_00_BEGIN + RT_SPLIT_ROW_00_NUM - 1;

	public const int RT_SPLIT_ROW_BEGIN			= RT_SPLIT_ROW_00_END + 1;
	public const int RT_SPLIT_ROW_NUM			= 33;
	public const int RT_SPLIT_ROW_END			= RT_SPLIT_ROW_BEGIN + RT_SPLIT_ROW_NUM - 1;

	public const int RT_SPLIT_COLUMN_BEGIN		= RT_SPLIT_ROW_END + 1;
	public const int RT_SPLIT_COLUMN_NUM		= 24;
	public const int RT_SPLIT_COLUMN_END		= RT_SPLIT_COLUMN_BEGIN + RT_SPLIT_COLUMN_NUM - 1;

	public const int RT_BASKET_BEGIN			= RT_SPLIT_COLUMN_END + 1;
	public const int RT_BASKET_NUM				= 3;
	public const int RT_BASKET_END				= RT_BASKET_BEGIN + RT_BASKET_NUM - 1;

	public const int RT_STREET_BEGIN			= RT_BASKET_END + 1;
	public const int RT_STREET_NUM				= 12;
	public const int RT_STREET_END				= RT_STREET_BEGIN + RT_STREET_NUM - 1;

	public const int RT_CORNER_BEGIN			= RT_STREET_END + 1;
	public const int RT_CORNER_NUM				= 22;
	public const int RT_CORNER_END				= RT_CORNER_BEGIN + RT_CORNER_NUM - 1;

	public const int RT_LINE_BEGIN				= RT_CORNER_END + 1;
	public const int RT_LINE_NUM				= 11;
	public const int RT_LINE_END				= RT_LINE_BEGIN + RT_LINE_NUM - 1;

	public const int RT_TOP_LINE_BEGIN			= RT_LINE_END + 1;
	public const int RT_TOP_LINE_NUM			= 1;
	public const int RT_TOP_LINE_END			= RT_TOP_LINE_BEGIN + RT_TOP_LINE_NUM - 1;

	public const int RT_COLUMN_BEGIN			= RT_TOP_LINE_END + 1;
	public const int RT_COLUMN_NUM				= 3;
	public const int RT_COLUMN_END				= RT_COLUMN_BEGIN + RT_COLUMN_NUM - 1;
		
	public const int RT_DOZEN_BEGIN				= RT_COLUMN_END + 1;
	public const int RT_DOZEN_NUM				= 3;
	public const int RT_DOZEN_END				= RT_DOZEN_BEGIN + RT_DOZEN_NUM - 1;
		
	public const int RT_ODD_BEGIN				= RT_DOZEN_END + 1;
	public const int RT_ODD_NUM					= 1;
	public const int RT_ODD_END					= RT_ODD_BEGIN + RT_ODD_NUM - 1;
		
	public const int RT_EVEN_BEGIN				= RT_ODD_END + 1;
	public const int RT_EVEN_NUM				= 1;
	public const int RT_EVEN_END				= RT_EVEN_BEGIN + RT_EVEN_NUM - 1;
		
	public const int RT_RED_BEGIN				= RT_EVEN_END + 1;
	public const int RT_RED_NUM					= 1;
	public const int RT_RED_END					= RT_RED_BEGIN + RT_RED_NUM - 1;
		
	public const int RT_BLACK_BEGIN				= RT_RED_END + 1;
	public const int RT_BLACK_NUM				= 1;
	public const int RT_BLACK_END				= RT_BLACK_BEGIN + RT_BLACK_NUM - 1;
		
	public const int RT_1_TO_18_BEGIN			= RT_BLACK_END + 1;
	public const int RT_1_TO_18_NUM				= 1;
	public const int RT_1_TO_18_END				= RT_1_TO_18_BEGIN + RT_1_TO_18_NUM - 1;
		
	public const int RT_19_TO_36_BEGIN			= RT_1_TO_18_END + 1;
	public const int RT_19_TO_36_NUM			= 1;
	public const int RT_19_TO_36_END			= RT_19_TO_36_BEGIN + RT_19_TO_36_NUM - 1;
		
	/// <summary>
	/// ID 0 is the single RT_NONE area. The last block, 19_TO_36, is ID 157, so RT_AREAID_NUM is
	/// 158, one past the highest ID and the bound that RT_AREATYPE checks.
	/// </summary>
	public const int RT_AREAID_NONE				= 0;
	public const int RT_AREAID_NUM				= RT_19_TO_36_END + 1;

	/// <summary>
	/// Entry i must be the NUM of bet type i, because RT_AREAID uses it as the exclusive limit for
	/// the parameter. Both arrays have twenty entries, matching BET_TYPE_NUM.
	/// </summary>
	public static int[] nParamNum = { 
		RT_NONE_NUM,
		RT_STRAIGHT_UP_0_NUM,
		RT_STRAIGHT_UP_00_NUM,
		RT_STRAIGHT_UP_NUM,
		RT_SPLIT_ROW_00_NUM,
		RT_SPLIT_ROW_NUM,
		RT_SPLIT_COLUMN_NUM,
		RT_BASKET_NUM,
		RT_STREET_NUM,
		RT_CORNER_NUM,
		RT_LINE_NUM,
		RT_TOP_LINE_NUM,
		RT_COLUMN_NUM,
		RT_DOZEN_NUM,
		RT_ODD_NUM,
		RT_EVEN_NUM,
		RT_RED_NUM,
		RT_BLACK_NUM,
		RT_1_TO_18_NUM,
		RT_19_TO_36_NUM
	};

	/// <summary>
	/// Holds the first ID of each bet type at the same index as nParamNum. The values rise
	/// strictly, which the downward scan in RT_AREATYPE relies on.
	/// </summary>
	public static int[] nTypeBegin = { 
		RT_NONE_BEGIN,
		RT_STRAIGHT_UP_0_BEGIN,
		RT_STRAIGHT_UP_00_BEGIN,
		RT_STRAIGHT_UP_BEGIN,
		RT_SPLIT_ROW_00_BEGIN,
		RT_SPLIT_ROW_BEGIN,
		RT_SPLIT_COLUMN_BEGIN,
		RT_BASKET_BEGIN,
		RT_STREET_BEGIN,
		RT_CORNER_BEGIN,
		RT_LINE_BEGIN,
		RT_TOP_LINE_BEGIN,
		RT_COLUMN_BEGIN,
		RT_DOZEN_BEGIN,
		RT_ODD_BEGIN,
		RT_EVEN_BEGIN,
		RT_RED_BEGIN,
		RT_BLACK_BEGIN,
		RT_1_TO_18_BEGIN,
		RT_19_TO_36_BEGIN
	};
	
	
	/// <summary>
	/// Eighteen results. Because RT_RESULT_n equals n for 1 to 36, the list holds the numbers
	/// themselves, and neither 0 nor 00 (37) appears.
	/// </summary>
	public static List<int> RT_RED_ARRAY = new List<int>{ 
													DefRoulette.RT_RESULT_1, 
													DefRoulette.RT_RESULT_3, 
													DefRoulette.RT_RESULT_5, 
													DefRoulette.RT_RESULT_7, 
													DefRoulette.RT_RESULT_9, 
													DefRoulette.RT_RESULT_12, 
													DefRoulette.RT_RESULT_14, 
													DefRoulette.RT_RESULT_16, 
													DefRoulette.RT_RESULT_18, 
													DefRoulette.RT_RESULT_19, 
													DefRoulette.RT_RESULT_21, 
													DefRoulette.RT_RESULT_23, 
													DefRoulette.RT_RESULT_25, 
													DefRoulette.RT_RESULT_27, 
													DefRoulette.RT_RESULT_30, 
													DefRoulette.RT_RESULT_32, 
													DefRoulette.RT_RESULT_34, 
													DefRoulette.RT_RESULT_36
	                                             };

}
