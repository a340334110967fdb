using UnityEngine;

/// <summary>
/// One row of a club ranking list; the meaning of score1 and score2 depends on the ranking type.
/// </summary>
public class ClubInfoRank
{
    //type
    public const int typeThisWeek   = 0; 
    public const int typeLastWeek   = 1;
    public const int typeLevel      = 2;
    public const int typeTotal      = 3;

    //club member number key
    public const int keyTop1            = 0;
    public const int keyTop2            = 1;
    public const int keyTop3            = 2;
    public const int keyMiddle          = 3;
    public const int keyUpper           = 4;
    public const int keyBottom          = 5;
    /// <summary>
    /// keyTopTotal equals keyMiddle by value, so the two constants are easy to confuse.
    /// </summary>
    public const int keyTopTotal        = 3;
    public const int keyAroundTotal     = 3;
    public const int keyTotal           = keyTopTotal + keyAroundTotal;

    public uint rank_number;
    //some rank key values for corresponding type.
    public double score1; //thisweek, lastweek:score of this club; level,total:total experience
    public double score2; //thisweek, lastweek:score of last week reward gets divided; level, total:total asset
    public uint club_id;
    public string club_name;
    public int club_level;
    public int club_avatar_baner;
    public int club_avatar_pattern;
    public uint club_avatar_color;
}
