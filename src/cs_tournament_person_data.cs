/*
 * Carries one player's tournament display data (numeric id, web UID string, profile image number,
 * name length and name), set once by the constructor and read through Show properties.
 */
using System;

public class cs_tournament_person_data
{
    private UInt32 _id;
    private string _web_UID;
    private int _profileImage;
    private UInt16 _name_Len;
    private string _name;

    public cs_tournament_person_data(UInt32 id, string web_UID, int profileImage, UInt16 name_Len, string name)
    {
        _id = id;
        _web_UID = web_UID;
        _profileImage = profileImage;
        // Taken as given; nothing ties it to _name.Length.
        _name_Len = name_Len;
        _name = name;
    }

    public UInt32 ShowID
    {
        get
        {
            return _id;
        }
    }

    public string ShowUID
    {
        get
        {
            return _web_UID;
        }
    }

    public int ShowProfileImage
    {
        get
        {
            return _profileImage;
        }
    }

    public UInt16 ShowNameLen
    {
        get
        {
            return _name_Len;
        }
    }

    public string ShowName
    {
        get
        {
            return _name;
        }
    }
}
