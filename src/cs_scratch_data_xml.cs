/*
 * Holds one scratch entry's settings as plain values that are set once through the constructor and
 * read back through get-only properties with no setters, so an instance does not change after it
 * is built. Every field is an int except the theme name and the play parameter string, and nothing
 * is checked or converted on the way in.
 */
using UnityEngine;

public class cs_scratch_data_xml
{
	int _id;
	int _action;
	int _sp_state;
	int _order;
	string _str_theme_name;
	int _name_id;
	int _play_type;
    string _str_play_para;
	
    int _area_num;                         // 스크래치를 몇개의 square로 나누어 할것인다.
    int _area_obj_type;				/// buy  버튼에 표시되는 small slot 화면
	int _level;                            // 스크래치를 시작하는 최소 레벨
	int _vipLevel;
    int _cumulation_num;			        // 적립 횟수
	int _present_num;			        // 월정액 선물
	int _layout_type;					// HIR의 layout type에 사용
	int _is_tournament;				    // 토너먼트에 사용되는 scratch인지 아닌지, 아니면 HIR layout 용인지
	int _tournament_type;			    // 토너먼트 타입 1차? 2차?

    /// <summary>
    /// Arguments are positional and mostly int, so a caller that swaps two of them still compiles;
    /// area_num comes before area_obj_type here, and vip_level lands in _vipLevel.
    /// </summary>
    public cs_scratch_data_xml(int id, int action, int sp_state, int order, string str_theme_name, int name_id, int play_type, string str_play_para, int area_num, int area_obj_type, int level, int vip_level, int cumulation_num, int present_num, int layout_type, int is_tournament, int tournament_type)
    {
		_id = id;
        _action = action;
        _sp_state = sp_state;
        _order = order;
		_str_theme_name = str_theme_name;
		_name_id = name_id;
		_play_type = play_type;
        _str_play_para = str_play_para;
		_area_obj_type = area_obj_type;
		_level = level;
		_vipLevel = vip_level;
        // Assigned later than its parameter position, but each assignment stands alone, so the
        // order has no effect.
        _area_num = area_num;
        _cumulation_num = cumulation_num;
        _present_num = present_num;
		_layout_type = layout_type;
		_is_tournament = is_tournament;
		_tournament_type = tournament_type;
    }

    public int getId { get { return _id; } }
    public int getAction { get { return _action; } }
    public int getSpState { get { return _sp_state; } }
    public int getOrder { get { return _order; } }
    public string getThemeName { get { return _str_theme_name; } }
    public int getNameId { get { return _name_id; } }
	public int getPlayType { get { return _play_type; } }
	public string getPlayPara { get { return _str_play_para; } }

	public int getAreaNum { get { return _area_num; } }
	public int getAreaObjType { get { return _area_obj_type; } }

	public int getLevel { get { return _level; } }
	public int getVipLevel { get { return _vipLevel; } }

	public int getCumulationNum { get { return _cumulation_num; } }
    public int getPresentNum { get { return _present_num; } }

	public int getLayoutType { get { return _layout_type; } }
	/// <summary>
	/// Returned as an int, not a bool, so callers compare it to a number themselves.
	/// </summary>
	public int getIsTournament { get { return _is_tournament; } }
	public int getTournamentType { get { return _tournament_type; } }
}
