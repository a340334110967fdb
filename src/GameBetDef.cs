/*
 * Chip denominations for betting. Twenty chip type indices, 0 to 19, each select one entry in a
 * value list and one in a texture-name list.
 */
using System.Collections.Generic;

/// <summary>
/// 게임에서 배팅을 관련된 레벨/금액/이미지등을 정의하는 class.
/// 지금 카니발코인의 아주 본질적적인 부분을 건드리는 클래스이므로, 수정에 수정을 더할 가능성이 아주 높습니다.
///  
/// </summary>

internal class GameBetDef  {
    
    public const int CHIP_TYPE_1 = 0;
    public const int CHIP_TYPE_2 = 1;
    public const int CHIP_TYPE_3 = 2;
    public const int CHIP_TYPE_4 = 3;
    public const int CHIP_TYPE_5 = 4;
    public const int CHIP_TYPE_6 = 5;
    public const int CHIP_TYPE_7 = 6;
    public const int CHIP_TYPE_8 = 7;
    public const int CHIP_TYPE_9 = 8;
    public const int CHIP_TYPE_10 = 9;
    public const int CHIP_TYPE_11 = 10;
    public const int CHIP_TYPE_12 = 11;
    public const int CHIP_TYPE_13 = 12;
    public const int CHIP_TYPE_14 = 13;
    public const int CHIP_TYPE_15 = 14;
    public const int CHIP_TYPE_16 = 15;
    public const int CHIP_TYPE_17 = 16;
    public const int CHIP_TYPE_18 = 17;
    public const int CHIP_TYPE_19 = 18;
    public const int CHIP_TYPE_20 = 19;
    /// <summary>
    /// CHIP_TYPE_NUM 20 is the length of both lists below. An index past 19 makes the List indexer
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public const int CHIP_TYPE_NUM = 20;
        
    //                                          0           1            2            3          4         5       6       7      8       9       10       11       12       13        14        15        16       17        18        19
    public static readonly List<double> BASE_CHIP_VALUE        = new List<double>() { 1,           5,          10,          25,        50,      100,    500,    1000,  5000,  10000,  50000,   100000,  250000,  500000,  1000000, 5000000, 10000000, 50000000, 100000000, 500000000 };
    
    //                                          0           1            2            3          4         5       6       7      8       9       10       11       12       13        14        15        16       17        18        19
    public static readonly List<string> BASE_CHIP_TEXTURE      = new List<string>() { "NULL",      "NULL",     "NULL",      "NULL",     "NULL",     "100",  "500",  "1K", "5K", "10K", "50K",  "100K", "250K", "500K", "1M", "5M", "10M", "NULL", "NULL", "NULL" };
}
