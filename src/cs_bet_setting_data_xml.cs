/// <summary>
/// Holds one bet option: id, game id, covered theme ids, bet id and amount, plus level, VIP level
/// and condition values; private setters fix them after construction.
/// </summary>
public class cs_bet_setting_data_xml {
    public int id { get; private set; }    
    public int game_id  { get; private set; }
    public int[] theme_list { get; private set; }        
    public int bet_id { get; private set; }    
    public uint bet { get; private set; }    
    public int lv { get; private set; }    
    public int vip_lv  { get; private set; }
    public int condition  { get; private set; }    

    public cs_bet_setting_data_xml(int id,
        int game_id,
        int[] theme_list,
        int bet_id,
        uint bet,
        int lv,
        int vip_lv,
        int condition)
    {            
        this.id = id;        
        this.game_id = game_id;
        // Stores the caller's array itself, not a copy.
        this.theme_list = theme_list;
        this.bet_id = bet_id;
        this.bet = bet;
        this.lv = lv;
        this.vip_lv = vip_lv;
        this.condition = condition;
    }
}
