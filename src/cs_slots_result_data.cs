/*
 * Holds one slots spin result as public fields with no logic; the constructor calls reset, which
 * clears win amounts, bonus and scatter flags, counters and array references.
 */
using UnityEngine;

public class cs_slots_result_data
{
	public uint play_bet;
	public int play_line;
	public int play_mul;
	public double win_line_value; 
	public double win_bonus_value;
	public double win_scatter_value;
	public int special_event;
	public bool bonus;
	public bool scatter;
	public int win_line_number;
	public int[] source_symbol_types; 
	
	public SlotsWinLineData[] win_line_datas;
	public SlotsWinBonusData win_bonus_data;
	public SlotsWinScatterData win_scatter_data;
	public bool fastspin;
	public int WildWinScale;
	public int vipAnim;
	public VIPPacketType vipPacketType;
	public int[] source_symbol_types_first;
	public SlotsVIPReelChangeInfo reelChangeInfo;
	public int[] symbol_rate;
	public int start_pos;
	public int step_num;
	public double ori_win;
	
    /// <summary>
    /// 增加连线数据类型 
    /// </summary>
    public int overallType;
	public int starCount;
	public int bellCount;
	public int rabbitReelPos;
	public int comboMul;
	public double winComboMulMoney;
	public double comboTotalWinMoney;
	public int AmounPayCount;
	public int AmounPayMultiple;
	public int FreeSpinMultiple;
	
	
    public int ShowTypeSize;  //数组长度
	public int[] ShowType;   //类型
	public long[] ShowDataA;
	public long[] ShowDataB;
	
	
	/// <summary>
	/// Starting from reset gives a new instance the same state as one that was reset for reuse.
	/// </summary>
	public cs_slots_result_data()
	{
		reset();
	}

	/// <summary>
	/// Leaves play_bet, play_line, play_mul, special_event, fastspin, vipAnim, vipPacketType,
	/// source_symbol_types_first and reelChangeInfo untouched, so a reused instance keeps their
	/// earlier values.
	/// </summary>
	public void reset()
	{
		win_line_value = 0;
		win_bonus_value = 0; 
		win_scatter_value = 0;
		bonus = false;
		scatter = false;
		win_line_number = 0; 
		// Arrays and nested win data are set to null rather than emptied, so readers must check
		// for null after a reset.
		source_symbol_types = null; 
		
		win_line_datas = null;
		win_bonus_data = null;
		win_scatter_data = null;
		WildWinScale = 0;
		
		overallType = 0;
		starCount = 0;
		bellCount = 0;
		// Set to -1 rather than 0 so a cleared value stays apart from reel position 0.
		rabbitReelPos = -1;
		
		symbol_rate = null;
		start_pos = 0;
		step_num = 0;
		
		ori_win = 0;

		comboMul = 0;                      //连线次数
		winComboMulMoney = 0;              //单次连线金额
		comboTotalWinMoney = 0;            //多次连线总金额

		AmounPayCount = 0;     //低爆参数  jackpot合集发奖次数
	    AmounPayMultiple = 0;  //jackpot合集单次中奖倍数
	    FreeSpinMultiple = 0;  //freespin总倍数

		ShowTypeSize = 0;
		ShowType = null;
		ShowDataA = null;
		ShowDataB = null;
	}
}
