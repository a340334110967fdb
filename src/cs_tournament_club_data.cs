/*
 * Carries one club's tournament display data (id, banner, pattern, a 64-bit color, a name length
 * and the name), fixed by the constructor and exposed only through read-only Show properties.
 */
using System;

public class cs_tournament_club_data
{
    private UInt32 _club_id;
    /// <summary>
    /// _clud_banner, spelled this way, backs ShowClubBanner.
    /// </summary>
    private UInt16 _clud_banner;
    private UInt16 _club_pattern;
    private UInt64 _club_color;
    
    /// <summary>
    /// Stored as passed and never compared with _club_name.Length, so the two can disagree.
    /// </summary>
    private UInt16 _club_name_Len;
    private string _club_name;


    public cs_tournament_club_data(UInt32 club_id, UInt16 club_banner, UInt16 club_pattern, UInt64 club_color, UInt16 club_name_len, string club_name)
    {
        _club_id = club_id;
        _clud_banner = club_banner;
        _club_pattern = club_pattern;
        _club_color = club_color;
        // Copied straight from club_name_len; ShowClubNameLen returns this value rather than the
        // string's length.
        _club_name_Len = club_name_len;
        _club_name = club_name;
    }

    public UInt32 ShowClubID
    {
        get
        {
            return _club_id;
        }
    }

    public UInt16 ShowClubBanner
    {
        get
        {
            return _clud_banner;
        }
    }    

    public UInt16 ShowClubPattern
    {
        get
        {
            return _club_pattern;
        }
    }

    public UInt64 ShowClubColor
    {
        get
        {
            return _club_color; 
        }
    }

    public UInt16 ShowClubNameLen
    {
        get
        {
            return _club_name_Len;
        }
    }    

    public string ShowClubName
    {
        get
        {
            return _club_name;
        }
    }   
    
}
