/*
 * Holds one pachislot symbol row: an id, a theme id, a roller number, a symbol position and a
 * symbol number. Every property has a public setter, so these values can change after
 * construction.
 */
using UnityEngine;

public class cs_pachislot_symbol_data_xml  
{
	private int _id;
	private int _theme_id;
	private int _roller_no;
	private int _symbol_pos;
	private int _symbol_no;

	public cs_pachislot_symbol_data_xml (int id, int themeid ,int rollerno,int symbolpos,int symbolno) 
	{
		_id           = id;
		_theme_id     = themeid;
		_roller_no    = rollerno;
		_symbol_pos   = symbolpos;
		_symbol_no    = symbolno;				
	}

	public int ID
	{
		get{return this._id;}
		set{this._id = value;}
	}

	public int THEME_ID
	{
		get{return this._theme_id;}
		set{this._theme_id = value;}
	}

	public int ROLLER_NO
	{
		get{return this._roller_no;}
		set{this._roller_no = value;}
	}

	public int SYMBOL_POS
	{
		get{return this._symbol_pos;}
		set{this._symbol_pos = value;}
	}

	public int SYMBOL_NO
	{
		get{return this._symbol_no;}
		set{this._symbol_no = value;}
	}
}
