/*
 * Stores a member's club-side fields directly and reads profile values through shareData.
 */
using UnityEngine;

//定義公會類別
/*
ClubClass.MEMBER = 0, 公會會員
ClubClass.LEADER = 1, 公會會長
ClubClass.VLEADER = 2, 公會副會長
ClubClass.DIRECTOR = 3, 公會理事長
ClubClass.VISITOR = 4, 公會訪客
*/

public class ClubMember
{
    public cs_friend_share_data shareData = null;
    public cs_friend_online_info onlineInfo = null;
    public uint acc_id;
    public uint club_id;
    public int _class;
    public uint reputation;
    public double self_today_total;

    /// <summary>
    /// This and the following properties dereference shareData with no null check, so shareData
    /// must be assigned before any of them is read, or a NullReferenceException follows.
    /// </summary>
    public string web_uid
    {
        get { return this.shareData.login_web_UID; }
    }

    public int web_type
    {
        get { return this.shareData.login_web_type; }
    }

    public string nick_name
    {
        get { return this.shareData.nickname; }
    }

    public int profile_image
    {
        get { return this.shareData.profileImage; }
    }

    public double exp
    {
        get { return this.shareData.main_exp; }
    }

    public uint achievement
    {
        get { return this.shareData.ach_points; }
    }
    
    public double money
    {
        get { return this.shareData.money; }
    }
    
}
