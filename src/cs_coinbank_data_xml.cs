/*
 * Holds one coin bank record: an id and two strings, bottle1 and littleTexture. They are set once
 * by the constructor and read through get-only properties.
 */
using UnityEngine;

public class cs_coinbank_data_xml  
{
	private int		_id;			
	private string	_bottle1;		
	private string	_littleTexture;	

	public cs_coinbank_data_xml (int id, string bottle1, string littleTexture) 
	{
		_id				= id;
		_bottle1 		= bottle1;
		_littleTexture 	= littleTexture;
	}
	
    public int getID
    {
        get { return _id; }
    }

	public string getBottle1 
	{
		get { return _bottle1; }
	}

	public string getLittleTexture
	{
		get { return _littleTexture; }
	}

	public void initCoinbankInfo(string[] info)
	{
	}
}
