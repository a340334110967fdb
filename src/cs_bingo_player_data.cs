/*
 * Holds a player's account number, web UID, integer profile image and name as settable properties.
 */
using UnityEngine;

public class cs_bingo_player_data  
{
	uint 		_accid;
	/// <summary>
	/// Both strings start empty, not null, until a setter assigns otherwise.
	/// </summary>
	string		_web_UID = string.Empty;
	int			_profileImage;
	string		_name = string.Empty;

	public cs_bingo_player_data()
	{

	}

	public uint Accid
    {
        get { return _accid; }
        set { _accid = value; }
    }

    public string WebUID
    {
        get { return _web_UID; }
        set { _web_UID = value; }
    }

    public int ProfileImage
    {
        get { return _profileImage; }
        set { _profileImage = value; }
    }
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
}
