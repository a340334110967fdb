/*
 * Plain configuration record for a slots machine: theme, machine type, symbols, reel and row
 * counts, maximum bet lines, big-win multipliers, bet buffer, tournament flags, scatter and bonus
 * rules and payout delay. All fields are public and have no checks.
 */
using UnityEngine;
using TcpNet;

/// <summary>
/// 拉霸機種的設定檔
/// </summary>
public class cs_slots_machine_config {

    public string str_game_theme;
    public int machine_type;
    public int symbol_type_num;
    public int[] symbolList;
    public int reel_num;
    public int row_num;
    public int max_bet_line;
    public int copper_big_win_mul;
    public int silver_big_win_mul;
    public uint[] bet_buffer;

    //遊戲戰場, 例如星星賽
    public int tournamentType                   = 0;
    /// <summary>
    /// Stored as an int flag, defaulting to 0 like the rule fields below it.
    /// </summary>
    public int isTournament                     = 0;

    public int scatterRule                      = 0;
    public int bonusRule                        = 0;    
    public int amountPay1ShowNum;    
    public int[] earlyPlaySymbol;//第幾卷就置換成哪組符號
    public int delayPlayPayoutTime              = 0;//预设0秒播放, 若延迟再播放赢分或中奖就不显示小小太阳

    public cs_slots_machine_config() { }
}
