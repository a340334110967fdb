/// <summary>
/// Holds one bingo room configuration: ids, open state, bet, cooldown, minimum seconds and players,
/// item and auto-mode flags, slot money and a tournament id. The constructor sets them all, and
/// properties read them back.
/// </summary>
public class cs_bingo_group_info_data_xml {           
    private int _id;    
    private int _bingo_id;    
    private int _openState;    
    private double _bet;
    /// <summary>
    /// Unlike the other fields this one is public, so it can change after construction, and the
    /// cool_down_sec property then returns the new value.
    /// </summary>
    public int _cool_down_sec;
    private int _least_sec;
    private int _least_player;
    /// <summary>
    /// Kept as an int; the isItem property returns it unchanged rather than as a bool.
    /// </summary>
    private int _is_item;
    private int _auto_mode; //1為自動, 2為同步手動
    private double _slot_money;
    private int _tournament_id; //不一定有值

    public cs_bingo_group_info_data_xml(
        int id,    
        int bingo_id,    
        int openState,    
        double bet,
        int cool_down_sec,
        int least_sec,
        int least_player,
        int is_item,
        int auto_mode,
        double slot_money,
        int tournament_id)
    {            
        _id = id;
        _bingo_id = bingo_id;        
        _openState = openState;        
        _bet = bet;
        _cool_down_sec = cool_down_sec;
        _least_sec = least_sec;
        _least_player = least_player;
        _is_item = is_item;
        _auto_mode = auto_mode;
        _slot_money = slot_money;
        _tournament_id = tournament_id;
    }

    public int id
    {
        get { return _id; }
    }

    public int bingo_id
    {
        get { return _bingo_id; }
    }

    public int openState
    {
        get { return _openState; }
    }

    public double bet
    {
        get { return _bet; }
    }

    public int cool_down_sec
    {
        get { return _cool_down_sec; }
    }

    public int least_Sec
    {
        get { return _least_sec; }
    }

    public int least_Player
    {
        get { return _least_player; }
    }

    public int isItem
    {
        get { return _is_item; }
    }

    public int Auto_mode
    {
        get { return _auto_mode; }
    }

    public double slot_money
    {
        get { return _slot_money; }
    }

    public int tournament_id
    {
        get { return _tournament_id; }
    }   
}
