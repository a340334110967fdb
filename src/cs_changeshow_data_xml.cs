/*
 * Holds one row of change-show settings: an id, a theme id, a show type, three pairs of a string
 * and an int symbol value, a row number, a rate and five string parameters. The constructor sets
 * every field once and every member is a get-only property, so a built instance never changes.
 */
using UnityEngine;

public class cs_changeshow_data_xml
{
	// The VIP change-show modes (getShowType) that cs_slot_manager plays: 1 plate, 2 board, 3 freeze.
	public enum changeShow { PLATE = 1, BOARD, FREEZE }

	private int 	_id;		
	private int 	_theme_id;		
	private int 	_type;
	private string	_symbolFake1;		
	private int 	_symbolTrue1;		
	private string	_symbolFake2;		
	private int 	_symbolTrue2;			
	private string	_symbolFake3;		
	private int 	_symbolTrue3;		
	private int 	_spSymbolRow;		
	private int 	_subShowRate;		
	private string 	_param1;
	private string 	_param2;
	private string 	_param3;
	private string 	_param4;
	private string 	_param5;

	/// <summary>
	/// Arguments are positional and alternate string and int across the three symbol pairs.
	/// Swapping two arguments of the same type, such as symbolFake1 and symbolFake2, still compiles
	/// and quietly mixes the pairs.
	/// </summary>
	public cs_changeshow_data_xml (int id, int theme_id, int type, string symbolFake1, int symbolTrue1, string symbolFake2, int symbolTrue2, string symbolFake3, int symbolTrue3, int spSymbolRow, int subShowRate, string param1, string param2, string param3, string param4, string param5) 
	{
		_id				= id;
		_theme_id 		= theme_id;
		_type 			= type;
		_symbolFake1 	= symbolFake1;
		_symbolTrue1 	= symbolTrue1;
		_symbolFake2 	= symbolFake2;
		_symbolTrue2 	= symbolTrue2;
		_symbolFake3 	= symbolFake3;
		_symbolTrue3 	= symbolTrue3;
		_spSymbolRow 	= spSymbolRow;
		_subShowRate 	= subShowRate;
		_param1 		= param1;
		_param2 		= param2;
		_param3 		= param3;
		_param4 		= param4;
		_param5 		= param5;
	}

    public int getId
    {
        get { return _id; }
    }

	public int getThemeID
	{
		get { return _theme_id; }
	}

	/// <summary>
	/// Returns the stored int as is. Nothing checks it against the changeShow enum, so a value
	/// outside 1 to 3 matches none of its members.
	/// </summary>
	public int getShowType
	{
		get { return _type; }
	}

	public string getSymbolFake1
	{
		get { return _symbolFake1; }
	}
	   
	public int getSymbolTrue1
	{
		get { return _symbolTrue1; }
	}

	public string getSymbolFake2
	{
		get { return _symbolFake2; }
	}

	public int getSymbolTrue2
	{
		get { return _symbolTrue2; }
	}

	public string getSymbolFake3
	{
		get { return _symbolFake3; }
	}

	public int getSymbolTrue3
	{
		get { return _symbolTrue3; }
	}

	public int getSpSymbolRow
	{
		get { return _spSymbolRow; }
	}

	public int getSubShowRate
	{
		get { return _subShowRate; }
	}

	public string getShowParam1
	{
		get { return _param1; }
	}

	public string getShowParam2
	{
		get { return _param2; }
	}

	public string getShowParam3
	{
		get { return _param3; }
	}

	public string getShowParam4
	{
		get { return _param4; }
	}

	public string getShowParam5
	{
		get { return _param5; }
	}
}
