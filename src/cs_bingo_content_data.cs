/*
 * Holds one card cell: the number it shows and an integer item type.
 */
using UnityEngine;

public class cs_bingo_content_data 
{
	int 		_number;
	int			_itemType;

	public cs_bingo_content_data()
	{

	}

	public int number
	{
		get { return _number;}
		set{ _number = value;}
	}
	public int itemType
	{
		get { return _itemType;}
		set{ _itemType = value;}
	}
}
