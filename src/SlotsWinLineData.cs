/*
 * Plain record of one winning line: line id, symbol, symbol count and locations.
 */
using UnityEngine;

/// <summary>
/// 紀錄獲得的線獎結果
/// </summary>
public class SlotsWinLineData {
    public int win_line_id;
    public int win_symbol;
    public int win_symbol_number;
    public int[] win_locIDs;
}
