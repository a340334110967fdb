/// <summary>
/// One VIP level row of vipfactor.xml. The VIP pages show the benefits by type number 1..14 (type 4 is the
/// list of VIP machines, shown as icons rather than text).
/// </summary>
public class cs_vip_factor_data_xml
{
	private int		_id;
	private string	_title;
	private int		_threshold;
	private int		_pay_scale;
	private int		_gift_scale;
	private int		_auto_spin_count;
	private int		_daily_reward_scale;
	private int		_coins_to_win_scale;
	private int		_free_chips_scale;
	private int		_time_reward_time;
	private int		_free_spin_bet;
	private int		_exp_scale;
	private int		_jackpot_scale;
	private int		_daily_send;
	private int[]	_vip_machine;
	private double	_saving;
	private double	_saving_max;
	private double	_donate_max;
	private int[]	_slot_bet_max;
	private int		_bingo_auto_times;

	public cs_vip_factor_data_xml (int id, string title, int threshold, int pay_scale, int gift_scale, int auto_spin_count, int daily_reward_scale,
		int coins_to_win_scale, int free_chips_scale, int time_reward_time, int free_spin_bet, int exp_scale, int jackpot_scale, int daily_send,
		int[] vip_machine, double saving, double saving_max, double donate_max, int[] slot_bet_max, int bingo_auto_times)
	{
		_id					= id;
		_title				= title;
		_threshold			= threshold;
		_pay_scale			= pay_scale;
		_gift_scale			= gift_scale;
		_auto_spin_count	= auto_spin_count;
		_daily_reward_scale	= daily_reward_scale;
		_coins_to_win_scale	= coins_to_win_scale;
		_free_chips_scale	= free_chips_scale;
		_time_reward_time	= time_reward_time;
		_free_spin_bet		= free_spin_bet;
		_exp_scale			= exp_scale;
		_jackpot_scale		= jackpot_scale;
		_daily_send			= daily_send;
		_vip_machine		= vip_machine;
		_saving				= saving;
		_saving_max			= saving_max;
		_donate_max			= donate_max;
		_slot_bet_max		= slot_bet_max;
		_bingo_auto_times	= bingo_auto_times;
	}

	public int ID
	{
		get { return _id; }
	}

	public int Threshold
	{
		get { return _threshold; }
	}

	public int PayScale
	{
		get { return _pay_scale; }
	}

	public int GiftScale
	{
		get { return _gift_scale; }
	}

	public int AutoSpinCount
	{
		get { return _auto_spin_count; }
	}

	public int DailyRewardScale
	{
		get { return _daily_reward_scale; }
	}

	public int FreeChipsScale
	{
		get { return _free_chips_scale; }
	}

	public int TimeRewardTime
	{
		get { return _time_reward_time; }
	}

	/// <summary>
	/// Benefit value by type: 1 pay bonus %, 2 gift bonus %, 3 daily reward bonus %, 5 auto spins, 6 coins-to-win
	/// bonus %, 7 free chips bonus %, 8 time reward time, 9 free spin bet, 10 exp bonus %, 11 jackpot bonus %,
	/// 12 daily send, 13 highest slot bet, 14 bingo auto times. Type 4 (the machine list) and unknown types give 0.
	/// </summary>
	public int getFromType(int type)
	{
		switch (type)
		{
		case 1:		return _pay_scale;
		case 2:		return _gift_scale;
		case 3:		return _daily_reward_scale;
		case 5:		return _auto_spin_count;
		case 6:		return _coins_to_win_scale;
		case 7:		return _free_chips_scale;
		case 8:		return _time_reward_time;
		case 9:		return _free_spin_bet;
		case 10:	return _exp_scale;
		case 11:	return _jackpot_scale;
		case 12:	return _daily_send;
		case 13:	return (_slot_bet_max != null && _slot_bet_max.Length > 0) ? _slot_bet_max[_slot_bet_max.Length - 1] : 0;
		case 14:	return _bingo_auto_times;
		}
		return 0;
	}

	public int getFromType(uint type)
	{
		return getFromType((int)type);
	}

	/// <summary>
	/// The list columns by type: 4 the VIP machines, 13 the slot bet limits. Other types give their single value.
	/// </summary>
	public int[] getIntAryFromType(int type)
	{
		if (type == 4)
			return _vip_machine;
		if (type == 13)
			return _slot_bet_max;
		return new int[] { getFromType(type) };
	}

	/// <summary>
	/// The text a VIP page shows for a type: bonus types as "+N%", the others as the plain number, lists
	/// comma-joined.
	/// </summary>
	public string getDisplayStringFromType(int type)
	{
		switch (type)
		{
		case 1:
		case 2:
		case 3:
		case 6:
		case 7:
		case 10:
		case 11:
			return "+" + getFromType(type) + "%";
		case 4:
			return _vip_machine == null ? string.Empty : string.Join(",", _vip_machine);
		}
		return getFromType(type).ToString();
	}

	public string getDisplayStringFromType(uint type)
	{
		return getDisplayStringFromType((int)type);
	}
}
