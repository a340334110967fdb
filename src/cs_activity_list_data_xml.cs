/// <summary>
/// Holds one activity list row (id, state, icon name and sort key), each set once by the
/// constructor and read back through getters with no setters.
/// </summary>
public class cs_activity_list_data_xml {           
    private int _id;    
    private int _state;
    private string _activity_icon;
    private int _sort_id;


    public cs_activity_list_data_xml(
        int id,
        int state,
        string activity_icon,
        int sort_id
        )
    {
        _id = id;
        _state = state;
        _activity_icon = activity_icon;
        _sort_id = sort_id;
    }

    public int getID
    {
        get { return _id; }
    }

    public int getState
    {
        get { return _state; }
    }

    public string getActivityIcon
    {
        get { return _activity_icon; }
    }

    public int getSort_ID
    {
        get { return _sort_id; }
    }
}
