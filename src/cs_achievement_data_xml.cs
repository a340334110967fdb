/// <summary>
/// Holds one achievement definition: identity, icon, classification, sort keys, names, unlock rule
/// and rewards, all read back through getters with no setters. Setup takes two steps. The
/// constructor sets every scalar field, and initRuleParam must then fill the ten rule parameters,
/// because _rule_param stays null until it runs and getRuleParam reads it. The special and hidden
/// flags arrive as integers and become booleans, while the close flag and the new-achievement
/// switch stay raw integers.
/// </summary>
public class cs_achievement_data_xml {           
    private int _id;    
    private int _icon; //成就圖片    
    private int _main_type; //成就類型    
    private string _subtype; // 成就分類    
    private int _ach_level; // 成就等級    
    private int _sort_id; // 排序
    private int _sort_id_tutorial; // 教學裡的排列組合
    private string _full_name; //全程名    
    private string _name; //名稱
    /// <summary>
    /// The constructor takes no hint argument, so this initializer is what getHintText returns
    /// after construction.
    /// </summary>
    private string _hint_text = string.Empty;
    private int _rule_type; //條件
    /// <summary>
    /// Null until initRuleParam runs; after that it holds exactly ten entries, p1 to p10 in order.
    /// </summary>
    private int[] _rule_param;
    private string _reward_crown; //獎勵皇冠    
    private int _reward_money; //獎勵金錢    
    private int _reward_exp; //獎勵經驗    
    private int _reward_item_id; //道具ID    
    private int _reward_item_count; //道具數量    
    private int _ach_points; // 分數
    private bool _is_special; // 稀有
    private bool _is_hide; // 是否隱藏
    /// <summary>
    /// Kept as the raw integer from the constructor, unlike _is_special and _is_hide, which are
    /// reduced to booleans.
    /// </summary>
    private int _is_close; //是否關閉
    private string _description; // 說明
    private int _ach_ctrl_type; //新成就開關 0: 關 1: 開

    public cs_achievement_data_xml(
        int id,
        int icon,
        int main_type,
        string subtype,
        int ach_level,
        int sort_id,
        int sort_id_tutorial,
        string full_name,
        string name,
        int rule_type,
        string reward_crown,
        int reward_money,
        int reward_exp,
        int reward_item_id,
        int reward_item_count,
        int ach_points,
        int is_special,
        int is_hide,
        int is_close,
        string description,
        int ach_ctrl_type
        )
    {            
        _id = id;
        _icon = icon;
        _main_type = main_type;
        _subtype = subtype;
        _ach_level = ach_level;
        _sort_id = sort_id;
        _sort_id_tutorial = sort_id_tutorial;
        _full_name = full_name;
        _name = name;
        _rule_type = rule_type;
        
        _reward_crown = reward_crown;
        _reward_money = reward_money;
        _reward_exp = reward_exp;
        _reward_item_id = reward_item_id;
        _reward_item_count = reward_item_count;
        _ach_points = ach_points;
        // Only the exact value 1 gives true, so 0, 2 and -1 all give false; is_hide on the next
        // line follows the same rule.
        _is_special = (is_special == 1) ? true : false;
        _is_hide = (is_hide == 1) ? true : false;
        _is_close = is_close;
        _description = description;
        _ach_ctrl_type = ach_ctrl_type;
    }

    public int getID
    {
        get { return _id; }
    }

    public int getIcon
    {
        get { return _icon; }
    }

    public int getMainType
    {
        get { return _main_type; }
    }

    public string getSubType
    {
        get { return _subtype; }
    }

    public int getAchLevel
    {
        get { return _ach_level; }
    }

    public int getSortID
    {
        get { return _sort_id; }
    }

    public int getSortIDTutorial
    {
        get { return _sort_id_tutorial; }
    }

    public string getFullName
    {
        get { return _full_name; }
    }

    public string getName
    {
        get { return _name; }
    }

    public string getHintText
    {
        get { return _hint_text; }
    }

    public int getRuleType
    {
        get { return _rule_type; }
    }

    /// <summary>
    /// Indexes 10 and above return 0 instead of throwing, so getRuleParam(12) gives 0 while
    /// getRuleParam(0) gives p1. A call before initRuleParam fails because the array is still null.
    /// </summary>
    public int getRuleParam(int index)
    {
        if (index < _rule_param.Length)
        {
            return _rule_param[index];
        }
        return 0;
    }

    public string getRewardCrown
    {
        get { return _reward_crown; }
    }

    public int getRewardMoney
    {
        get { return _reward_money; }
    }

    public int getRewardExp
    {
        get { return _reward_exp; }
    }

    public int getRewardItemID
    {
        get { return _reward_item_id; }
    }

    public int getRewardItemCount
    {
        get { return _reward_item_count; }
    }

    public int getAchPoints
    {
        get { return _ach_points; }
    }

    public bool getIsSpecial
    {
        get { return _is_special; }
    }

    public bool getIsHide
    {
        get { return _is_hide; }
    }

    public int getIsClose
    {
        get { return _is_close; }
    }

    public string getDescription
    {
        get { return _description; }
    }

    public int getAchCtrlType
    {
        get { return _ach_ctrl_type; }
    }
    
    /// <summary>
    /// Allocates a fresh ten-slot array on every call, discarding earlier values; parameter pN
    /// lands at index N-1.
    /// </summary>
    public void initRuleParam(int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, int p10)
    {
        _rule_param     = new int[10];
        _rule_param[0]  = p1;
        _rule_param[1]  = p2;
       _rule_param[2]   = p3;
        _rule_param[3]  = p4;
        _rule_param[4]  = p5;
        _rule_param[5]  = p6;
        _rule_param[6]  = p7;
        _rule_param[7]  = p8;
        _rule_param[8]  = p9;
        _rule_param[9]  = p10;
    }
}
