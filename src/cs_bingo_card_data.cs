/*
 * Holds one bingo card as an ID plus a fixed 25-cell array, and finds a cell by its number.
 */
using UnityEngine;

public class cs_bingo_card_data 
{
	double		_cardID;
	cs_bingo_content_data[]	_bingoCard = new cs_bingo_content_data[25];

	public cs_bingo_card_data()
	{

	}

	public double cardID
	{
		get { return _cardID;}
		set{ _cardID = value;}
	}
	public cs_bingo_content_data[] bingoCard
	{
		get { return _bingoCard;}
		set{ _bingoCard = value;}
	}

	public cs_bingo_content_data GetContentByNumber( int value )
	{
		for( int i =0; i < _bingoCard.Length; i++ )
		{
			if( _bingoCard[i].number == value )
			{
				return _bingoCard[i];
			}
		}
		// Null means no cell on the card holds that number.
		return null;
	}
}
