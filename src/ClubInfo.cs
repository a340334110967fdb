/*
 * Carries one club's identity, funds, flag appearance and size, plus display strings and a rank
 * for views.
 */
using UnityEngine;

public class ClubInfo
{
    public cs_friend_share_data club_president_data = null;
    public uint club_id;
    public int level;
    public string title;
    public string purpose;
    public string announcement;
    public double property_money;
    public int banner;
    public int apply;
    public int club_size;
    public uint club_president_acc_id;
    public int flag_style;
    public int flag_pattern;
    public uint flag_color;
    /// <summary>
    /// True exactly when club_president_data has been set to a non-null value; it starts null.
    /// </summary>
    public bool president_data_ready
    {
        get
        {
            if (this.club_president_data == null) return false;
            return true;
        }
    }
    //view data
    public string club_size_view;
    public string club_title_view;
    //ranking data
    public uint rank;
}
