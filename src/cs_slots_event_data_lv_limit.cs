/// <summary>
/// Plain public fields for one slot event level limit: game, theme, level limit, icon and bet ids.
/// </summary>
public class cs_slots_event_data_lv_limit
{    
    public int cGameID;        
    public int dwThemeID; 
    public int dwLvLimit;    
    public int dwIconID;    
    
    public int nBetID;
}
