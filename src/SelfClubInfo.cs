/*
 * Extends ClubInfo with the caller's own membership and club-table state; _class and reputation
 * read and write through the composed me member.
 */
using UnityEngine;

//select club return
public class SelfClubInfo : ClubInfo
{
    public int result;

    //composition
    public ClubMember me = new ClubMember();
    public int _class
    {
        get { return this.me._class;}
        set { this.me._class = value; }
    }
    public uint reputation
    {
        get { return this.me.reputation; }
        set { this.me.reputation = value; }
    }

    //club table
    public uint club_table = 0;
    public static bool DefaultNotifyClubTable = false;
    public cs_friend_share_data[] club_table_member = new cs_friend_share_data[5];
    public int club_betID = 0;
    public int club_table_count = 0;
    public GameTimerSimple club_table_time;

    public SelfClubInfo()
        : base()
    {
        //in case there is no club table info from server
        this.club_table = 0;
        // Fills all five club_table_member slots with empty objects, so code that indexes them
        // before server data arrives finds no null entries.
        for ( int i = 0 ; i < 5 ; ++i ) 
        {
            if (this.club_table_member[i] == null) this.club_table_member[i] = new cs_friend_share_data();
        }
    }

}
