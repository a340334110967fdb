/// <summary>
/// One row of tournamentdata.xml: a tournament's run and cool-down times, open flag, bonus and lucky-star
/// rates (percent), topic, map and type, and which games (slot, bingo, horse racing, scratch) take part.
/// </summary>
public class cs_tournament_data_xml
{
	private int	_id;
	private int	_tournament_id;
	private int	_running_sec;
	private int	_cool_down_sec;
	private int	_is_open;
	private int	_activity_multiple;
	private int	_lucky_multiple;
	private int	_activity_id;
	private int	_land_id;
	private int	_type_id;
	private int	_game_slot;
	private int	_game_bingo;
	private int	_game_horse;
	private int	_game_scratch;

	/// <summary>
	/// Each argument is copied unchanged into the field of the same position, with no range or sign
	/// check, so a zero or negative column value reaches the getters as it is.
	/// </summary>
	public cs_tournament_data_xml (int id, int tournament_id, int running_sec, int cool_down_sec, int is_open, int activity_multiple,
		int lucky_multiple, int activity_id, int land_id, int type_id, int game_slot, int game_bingo, int game_horse, int game_scratch)
	{
		_id					= id;
		_tournament_id		= tournament_id;
		_running_sec		= running_sec;
		_cool_down_sec		= cool_down_sec;
		_is_open			= is_open;
		_activity_multiple	= activity_multiple;
		_lucky_multiple		= lucky_multiple;
		_activity_id		= activity_id;
		_land_id			= land_id;
		_type_id			= type_id;
		_game_slot			= game_slot;
		_game_bingo			= game_bingo;
		_game_horse			= game_horse;
		_game_scratch		= game_scratch;
	}

	public int getTournamentId
	{
		get { return _tournament_id; }
	}

	public int getRunSec
	{
		get { return _running_sec; }
	}

	public int getCDSec
	{
		get { return _cool_down_sec; }
	}

	/// <summary>
	/// The open flag stays the column's int rather than a bool, and the class does no test on it.
	/// </summary>
	public int getIsOpen
	{
		get { return _is_open; }
	}

	/// <summary>
	/// The getter names differ from the column names: getBonusRate reads activity_multiple,
	/// getLuckystarRate reads lucky_multiple and getTopicType reads activity_id.
	/// </summary>
	public int getBonusRate
	{
		get { return _activity_multiple; }
	}

	public int getLuckystarRate
	{
		get { return _lucky_multiple; }
	}

	public int getTopicType
	{
		get { return _activity_id; }
	}

	public int getLandId
	{
		get { return _land_id; }
	}

	public int getTypeId
	{
		get { return _type_id; }
	}

	/// <summary>
	/// Each of the four game getters returns its game's column as a plain int, which this class
	/// never turns into a yes or no.
	/// </summary>
	public int getGameSlot
	{
		get { return _game_slot; }
	}

	public int getGameBingo
	{
		get { return _game_bingo; }
	}

	public int getGameHorseRacing
	{
		get { return _game_horse; }
	}

	public int getGameScratch
	{
		get { return _game_scratch; }
	}
}
