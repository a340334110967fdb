/// <summary>
/// One slot machine row of slots.xml: theme, machine type, bet id and lobby order, plate size, big-win
/// multipliers, tournament and VIP flags, and the rule columns the game control copies into its machine config.
/// </summary>
public class cs_slots_data_xml
{
	private int		_id;
	private string	_theme;
	private int		_mac_type;
	private int		_sp_state;
	private int		_bet;
	private int		_order;
	private int		_level;
	private int		_symbol;
	private int		_reel;
	private int		_row;
	private int		_line;
	private int		_bigwin_mul_copper;
	private int		_bigwin_mul_silver;
	private int		_tournament_id;
	private int		_tournament_machine;
	private int		_vip_machine;
	private int		_vip_lv;
	private int		_club_hot;
	private int		_bonus_game_type;
	private int		_scatter;
	private int		_bonus;
	private int		_amountpay1shownum;
	private int		_delayplaypayouttime;

	private string[]	_paytable;
	private string		_amountpay1;
	private int[]		_early_play_symbol;
	private int[]		_symbol_list;

	public cs_slots_data_xml (int id, string theme, int mac_type, int sp_state, int bet, int order, int level, int symbol, int reel, int row, int line,
		int bigwin_mul_copper, int bigwin_mul_silver, int tournament_id, int tournament_machine, int vip_machine, int vip_lv, int club_hot,
		int bonus_game_type, int scatter, int bonus, int amountpay1shownum, int delayplaypayouttime)
	{
		_id						= id;
		_theme					= theme;
		_mac_type				= mac_type;
		_sp_state				= sp_state;
		_bet					= bet;
		_order					= order;
		_level					= level;
		_symbol					= symbol;
		_reel					= reel;
		_row					= row;
		_line					= line;
		_bigwin_mul_copper		= bigwin_mul_copper;
		_bigwin_mul_silver		= bigwin_mul_silver;
		_tournament_id			= tournament_id;
		_tournament_machine		= tournament_machine;
		_vip_machine			= vip_machine;
		_vip_lv					= vip_lv;
		_club_hot				= club_hot;
		_bonus_game_type		= bonus_game_type;
		_scatter				= scatter;
		_bonus					= bonus;
		_amountpay1shownum		= amountpay1shownum;
		_delayplaypayouttime	= delayplaypayouttime;
	}

	/// <summary>
	/// paytable1..10; an empty column is kept as null.
	/// </summary>
	public void initPaytableInfo(string[] paytable)
	{
		_paytable = paytable;
	}

	public void initAmountPayData(string amountpay1)
	{
		_amountpay1 = amountpay1;
	}

	/// <summary>
	/// earlyplaysymbol is a comma list (one symbol group per reel). An empty column leaves it null, which the
	/// plates read as "no early play".
	/// </summary>
	public void initEarlyPlaySymbolData(string earlyplaysymbol)
	{
		_early_play_symbol = parseIntList(earlyplaysymbol);
	}

	/// <summary>
	/// symbol_list is a comma list of the symbol numbers a plate may show; empty means 1..symbol.
	/// </summary>
	public void initSymbolListData(string symbollist)
	{
		_symbol_list = parseIntList(symbollist);
	}

	private int[] parseIntList(string info)
	{
		if (string.IsNullOrEmpty(info))
			return null;

		string[] tmp = info.Split(',');
		int[] ret = new int[tmp.Length];
		for (int i = 0; i < tmp.Length; i++)
		{
			ret[i] = int.Parse(tmp[i]);
		}
		return ret;
	}

	public int getID
	{
		get { return _id; }
	}

	public string getThemeName
	{
		get { return _theme; }
	}

	public int getMachineType
	{
		get { return _mac_type; }
	}

	public int getSpState
	{
		get { return _sp_state; }
	}

	public int getBet
	{
		get { return _bet; }
	}

	public int getOrder
	{
		get { return _order; }
	}

	public int getLevel
	{
		get { return _level; }
	}

	public int getSymbolTypeNum
	{
		get { return _symbol; }
	}

	public int getReelNum
	{
		get { return _reel; }
	}

	public int getRowNum
	{
		get { return _row; }
	}

	public int getMaxBetLine
	{
		get { return _line; }
	}

	public int getCopperBigWinMul
	{
		get { return _bigwin_mul_copper; }
	}

	public int getSilverBigWinMul
	{
		get { return _bigwin_mul_silver; }
	}

	public int getTournamentType
	{
		get { return _tournament_id; }
	}

	public int getIsTournament
	{
		get { return _tournament_machine; }
	}

	public int getIsVip
	{
		get { return _vip_machine; }
	}

	public int getVipLevel
	{
		get { return _vip_lv; }
	}

	public int ClubHot
	{
		get { return _club_hot; }
	}

	public int getBonusGameType
	{
		get { return _bonus_game_type; }
	}

	public int getScatterRule
	{
		get { return _scatter; }
	}

	public int getBonusRule
	{
		get { return _bonus; }
	}

	public int getAmountPay1ShowNum
	{
		get { return _amountpay1shownum; }
	}

	public int getDelayPlayPayoutTime
	{
		get { return _delayplaypayouttime; }
	}

	/// <summary>
	/// The highest payout on the paytable: every paytable column is a comma list of pays, and the largest one
	/// is the most a line can win (in multiples of the bet).
	/// </summary>
	public int getMaxWinDouble
	{
		get
		{
			int max = 0;
			if (_paytable == null)
				return max;

			for (int i = 0; i < _paytable.Length; i++)
			{
				int[] pays = parseIntList(_paytable[i]);
				if (pays == null)
					continue;

				for (int j = 0; j < pays.Length; j++)
				{
					if (pays[j] > max)
						max = pays[j];
				}
			}
			return max;
		}
	}

	public int[] getEarlyPlaySymbol()
	{
		return _early_play_symbol;
	}

	public int[] getSymbolList()
	{
		if (_symbol_list != null)
			return _symbol_list;

		int[] all = new int[_symbol];
		for (int i = 0; i < all.Length; i++)
		{
			all[i] = i + 1;
		}
		return all;
	}
}
