/// <summary>
/// Holds one activity definition: an id, a state, a lobby icon name, three page names and ten
/// integer rule parameters. The constructor sets only the scalar fields. initRuleParam fills the
/// parameters and must run before getRuleParam, which reads an array that starts out null.
/// </summary>
public class cs_activity_data_xml {           
    private int _id;    
    private int _state;
    private string _lobby_icon;
    private string _page_name1;
    private string _page_name2;
    private string _page_name3;
    private int[] _rule_param;


    public cs_activity_data_xml(
        int id,
        int state,
        string lobby_icon,
        string page_name1,
        string page_name2,
        string page_name3
        )
    {
        _id = id;
        _state = state;
        _lobby_icon = lobby_icon;
        _page_name1 = page_name1;
        _page_name2 = page_name2;
        _page_name3 = page_name3;
    }

    public int getID
    {
        get { return _id; }
    }

    public int getState
    {
        get { return _state; }
    }

    public string getLobbyIcon
    {
        get { return _lobby_icon; }
    }

    public string getPageName1
    {
        get { return _page_name1; }
    }

    public string getPageName2
    {
        get { return _page_name2; }
    }

    public string getPageName3
    {
        get { return _page_name3; }
    }
    
    /// <summary>
    /// Indexes 10 and above return 0, so getRuleParam(10) gives 0 and getRuleParam(9) gives p10.
    /// </summary>
    public int getRuleParam(int index)
    {
        if (index < _rule_param.Length)
        {
            return _rule_param[index];
        }
        return 0;
    }

    /// <summary>
    /// Each call allocates a new ten-slot array, so values from an earlier call are discarded.
    /// </summary>
    public void initRuleParam(int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
    {
        _rule_param = new int[10];
        _rule_param[0] = p1;
        _rule_param[1] = p2;
        _rule_param[2] = p3;
        _rule_param[3] = p4;
        _rule_param[4] = p5;
        _rule_param[5] = p6;
        _rule_param[6] = p7;
        _rule_param[7] = p8;
        _rule_param[8] = p9;
        _rule_param[9] = p10;
    }
}
